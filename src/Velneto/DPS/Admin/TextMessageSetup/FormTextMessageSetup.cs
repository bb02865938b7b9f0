/*
 * Edits one setting, whether messages include the store name, and sends test messages through a
 * controller that implements the nested IController. Activation loads the flag into the toggle and
 * disables Save. Clicking the toggle enables Save, and Save hands the toggle's state to the
 * controller before calling its Save. The send buttons pass the raw text of the phone or e-mail
 * box and show a succeeded or failed text key, chosen by the controller's bool result.
 */
using System;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Admin.TextMessageSetup
{
	/// <summary>
	/// The text message setup: whether the messages sent to the customers name the store
	/// (MessageServices\AppSettings IncludeRetailerNameInUserMsg), and a test message sent to a phone or an e-mail address.
	/// </summary>
	public class FormTextMessageSetup : FormSetupBase, IKioskViewTransition
	{
		private ImageToggleButton btnIncludeStoreName;
		private TransparentLabel lblIncludeStoreName;
		private TransparentLabel lblPhone;
		private ColorfulTextInput txtPhone;
		private ImageButton btnSendText;
		private TransparentLabel lblEmail;
		private ColorfulTextInput txtEmail;
		private ImageButton btnSendEmail;
		private TransparentLabel lblResult;

		public FormTextMessageSetup(ViewSettings vs) : base(vs)
		{
			InitializeComponent();
		}

		/// <summary>
		/// A direct cast, so this throws InvalidCastException when Controller does not implement
		/// IController.
		/// </summary>
		private IController MyController
		{
			get { return (IController)Controller; }
		}

		public void KioskViewActivated()
		{
			MyController.EnteringForm();
			btnIncludeStoreName.Checked = MyController.IncludeStoreNameInMessage;
			lblResult.TextDatabaseKey = "";
			// Save starts disabled, and only a click on the toggle enables it.
			btnSave.Enabled = false;
		}

		protected override void btnSave_Click(object sender, EventArgs e)
		{
			// The controller's Save takes no arguments, so the flag must be set on the controller
			// first.
			MyController.IncludeStoreNameInMessage = btnIncludeStoreName.Checked;
			MyController.Save();
		}

		protected override void btnCancel_Click(object sender, EventArgs e)
		{
			MyController.Cancel();
		}

		/// <summary>
		/// Any click enables Save, even one that puts the toggle back to its loaded state.
		/// </summary>
		private void btnIncludeStoreName_Click(object sender, EventArgs e)
		{
			btnSave.Enabled = true;
		}

		private void btnSendText_Click(object sender, EventArgs e)
		{
			// The box's text goes to the controller unchecked, and the form shows only whether the
			// send succeeded.
			ShowResult(MyController.SendTextMessage(txtPhone.Text));
		}

		private void btnSendEmail_Click(object sender, EventArgs e)
		{
			ShowResult(MyController.SendEmail(txtEmail.Text));
		}

		private void ShowResult(bool success)
		{
			lblResult.TextDatabaseKey = success ? "FormTextMessageSetup.SendSucceeded" : "FormTextMessageSetup.SendFailed";
		}

		/// <summary>
		/// Uses one key for both the look and the text, with a fixed white Arial 9.75 bold font and
		/// a height of 43.
		/// </summary>
		private TransparentLabel NewLabel(string name, string key, int x, int y, int width)
		{
			TransparentLabel label = new TransparentLabel();
			label.Name = name;
			label.DatabaseKey = key;
			label.TextDatabaseKey = key;
			label.FontCategory = TextCategory.NoCategory;
			label.Font = new Font("Arial", 9.75F, FontStyle.Bold);
			label.ForeColor = Color.White;
			label.TextAlign = ContentAlignment.MiddleLeft;
			label.Location = new Point(x, y);
			label.Size = new Size(width, 43);
			return label;
		}

		private ColorfulTextInput NewInput(string name, int x, int y)
		{
			ColorfulTextInput input = new ColorfulTextInput();
			input.InitializeColorfulText();
			input.Name = name;
			input.Location = new Point(x, y);
			input.Size = new Size(300, 30);
			return input;
		}

		/// <summary>
		/// All buttons share the CommonAdminForm.Button look and differ only in their text key.
		/// </summary>
		private ImageButton NewButton(string name, string key, int x, int y, EventHandler click)
		{
			ImageButton button = new ImageButton();
			button.Name = name;
			button.DatabaseKey = "CommonAdminForm.Button";
			button.TextDatabaseKey = key;
			button.Location = new Point(x, y);
			button.Size = new Size(150, 43);
			button.Click += click;
			return button;
		}

		/// <summary>
		/// The rows sit at y 95, 170, 230 and 290. Each input is 6 pixels lower than its row, which
		/// roughly centres a box 30 high in a row 43 high ((43 - 30) / 2 = 6.5).
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			this.lblTitle.DatabaseKey = "FormTextMessageSetup.lblTitle";
			this.lblTitle.TextDatabaseKey = "FormTextMessageSetup.lblTitle";

			this.btnIncludeStoreName = new ImageToggleButton();
			this.btnIncludeStoreName.Name = "btnIncludeStoreName";
			this.btnIncludeStoreName.DatabaseKey = "CommonAdminForm.Checkbox";
			this.btnIncludeStoreName.Location = new Point(21, 95);
			this.btnIncludeStoreName.Size = new Size(43, 43);
			this.btnIncludeStoreName.Click += new EventHandler(this.btnIncludeStoreName_Click);
			this.lblIncludeStoreName = NewLabel("lblIncludeStoreName", "FormTextMessageSetup.lblIncludeStoreName", 80, 95, 600);

			this.lblPhone = NewLabel("lblPhone", "FormTextMessageSetup.lblPhone", 21, 170, 200);
			this.txtPhone = NewInput("txtPhone", 230, 176);
			this.btnSendText = NewButton("btnSendText", "FormTextMessageSetup.btnSendText", 550, 170, new EventHandler(this.btnSendText_Click));
			this.lblEmail = NewLabel("lblEmail", "FormTextMessageSetup.lblEmail", 21, 230, 200);
			this.txtEmail = NewInput("txtEmail", 230, 236);
			this.btnSendEmail = NewButton("btnSendEmail", "FormTextMessageSetup.btnSendEmail", 550, 230, new EventHandler(this.btnSendEmail_Click));
			this.lblResult = NewLabel("lblResult", "", 21, 290, 680);

			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.btnIncludeStoreName, this.lblIncludeStoreName, this.lblPhone, this.txtPhone, this.btnSendText,
				this.lblEmail, this.txtEmail, this.btnSendEmail, this.lblResult });
			foreach (System.Windows.Forms.Control control in new System.Windows.Forms.Control[] {
				this.btnIncludeStoreName, this.lblIncludeStoreName, this.lblPhone, this.txtPhone, this.btnSendText,
				this.lblEmail, this.txtEmail, this.btnSendEmail, this.lblResult })
			{
				this.Controls.SetChildIndex(control, 0);
			}
			this.Name = "FormTextMessageSetup";
			this.ResumeLayout(false);
		}

		#region IController
		public interface IController
		{
			void EnteringForm();
			void Save();
			void Cancel();
			bool IncludeStoreNameInMessage { get; set; }
			bool SendTextMessage(string phone);
			bool SendEmail(string email);
		}
		#endregion
	}
}
