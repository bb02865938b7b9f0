using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.CommonForms
{
	/// <summary>
	/// A borderless "please wait" window shown over the kiosk while a long job runs: its message is the
	/// text of a key (SetLabelText) drawn on the "Dialog.Background.Wait" graphic.
	/// </summary>
	public class PleaseWaitDialog : Form
	{
		protected ImageBox backgroundImageBox;
		protected TransparentLabel messageLabel;

		public PleaseWaitDialog()
		{
			InitializeComponent();
		}

		protected virtual Size DialogSize
		{
			get { return new Size(666, 300); }
		}

		private void InitializeComponent()
		{
			backgroundImageBox = new ImageBox();
			messageLabel = new TransparentLabel();
			SuspendLayout();
			backgroundImageBox.DatabaseKey = "Dialog.Background.Wait";
			backgroundImageBox.Location = new Point(0, 0);
			backgroundImageBox.Name = "backgroundImageBox";
			backgroundImageBox.Size = DialogSize;
			messageLabel.DatabaseKey = "Common.PleaseWait";
			messageLabel.ForeColor = Color.White;
			messageLabel.FontCategory = TextCategory.FONTCAT_DIALOG_MESSAGE;
			messageLabel.Location = new Point(40, 40);
			messageLabel.Name = "messageLabel";
			messageLabel.Size = new Size(DialogSize.Width - 80, DialogSize.Height - 80);
			messageLabel.TextAlign = ContentAlignment.MiddleCenter;
			backgroundImageBox.Controls.Add(messageLabel);
			ClientSize = DialogSize;
			Controls.Add(backgroundImageBox);
			FormBorderStyle = FormBorderStyle.None;
			Name = "PleaseWaitDialog";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			TopMost = true;
			ResumeLayout(false);
		}

		/// <summary>
		/// Shows the text of the key as the message.
		/// </summary>
		public void SetLabelText(string databaseKey)
		{
			messageLabel.TextDatabaseKey = databaseKey;
			messageLabel.Refresh();
		}

		public void SetLabelFontCategory(TextCategory category)
		{
			messageLabel.FontCategory = category;
			messageLabel.Refresh();
		}
	}

	/// <summary>
	/// The "please wait" window at the XL screen size.
	/// </summary>
	public class PleaseWaitDialogXL : PleaseWaitDialog
	{
		protected override Size DialogSize
		{
			get { return new Size(1100, 420); }
		}
	}
}
