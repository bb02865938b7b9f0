using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.GUIComponents;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Output
{
	/// <summary>
	/// The form contains buttons that allow user to select whether the prints get a white border
	/// </summary>
	public class FormSelectWhiteBordersXL : KioskFormBaseXL, IKioskViewTransition
	{
		/// <summary>
		/// Interface defining controller functionality
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			ViewChange ShouldShowForm();

			/// <summary>
			/// Save work flow info and indicate destination
			/// </summary>
			/// <param name="index">button index</param>
			void ButtonSelected(int index);

			/// <summary>
			/// Label to be displayed on the button
			/// </summary>
			string LabelDatabaseKey(int index);
			/// <summary>
			/// DatabaseKey for the button Image state for one button
			/// </summary>
			string ButtonDatabaseKey(int index);

			int ButtonCount
			{
				get;
			}
		}

		/// <summary>
		/// Handle to my underlying Controller
		/// </summary>
		private IController MyController
		{
			get { return base.Controller as IController; }
		}

		/// <summary>
		/// Number of buttons on the form
		/// </summary>
		private int _buttonCount;

		/// <summary>
		/// Array of buttons that the form uses for display
		/// </summary>
		private ImageButtonWithLabel[] _buttons;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel imageButton1;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel imageButton2;

		/// <summary>
		/// Logger to log errors
		/// </summary>
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger=null;
		
		public FormSelectWhiteBordersXL(ViewSettings viewSettings) : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSelectWhiteBordersXL");

			_buttons = new ImageButtonWithLabel[]{imageButton1, imageButton2};
            
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.imageButton1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.imageButton2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.SuspendLayout();
			// 
			// imageButton1
			// 
			this.imageButton1.ButtonSize = new System.Drawing.Size(180, 180);
			this.imageButton1.Checked = false;
			this.imageButton1.DatabaseKey = "FormKioskMenu.Blank";
			this.imageButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenSmall;
			this.imageButton1.Hilighted = false;
			this.imageButton1.IdentifierForControl = null;
			this.imageButton1.Location = new System.Drawing.Point(481, 359);
			this.imageButton1.Name = "imageButton1";
			this.imageButton1.SecureLogging = false;
			this.imageButton1.Size = new System.Drawing.Size(280, 260);
			this.imageButton1.StaticContentControl = true;
			this.imageButton1.TabIndex = 17;
			this.imageButton1.Text = "imageButton1";
			this.imageButton1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.imageButton1.TextAlignLocked = false;
			this.imageButton1.TextColorKey = "Form.BigButtonLabel";
			this.imageButton1.TextDatabaseKey = null;
			this.imageButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenSmall;
			this.imageButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.imageButton1.TextMargin = 0;
			this.imageButton1.TextOpacity = 255;
			this.imageButton1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButton1.TextUseParentText = false;
			this.imageButton1.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButton1.UseVisualStyleBackColor = true;
			this.imageButton1.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// imageButton2
			// 
			this.imageButton2.ButtonSize = new System.Drawing.Size(180, 180);
			this.imageButton2.Checked = false;
			this.imageButton2.DatabaseKey = "FormKioskMenu.Blank";
			this.imageButton2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenSmall;
			this.imageButton2.Hilighted = false;
			this.imageButton2.IdentifierForControl = null;
			this.imageButton2.Location = new System.Drawing.Point(821, 359);
			this.imageButton2.Name = "imageButton2";
			this.imageButton2.SecureLogging = false;
			this.imageButton2.Size = new System.Drawing.Size(280, 260);
			this.imageButton2.StaticContentControl = true;
			this.imageButton2.TabIndex = 18;
			this.imageButton2.Text = "imageButton2";
			this.imageButton2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.imageButton2.TextAlignLocked = false;
			this.imageButton2.TextColorKey = "Form.BigButtonLabel";
			this.imageButton2.TextDatabaseKey = null;
			this.imageButton2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenSmall;
			this.imageButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.imageButton2.TextMargin = 0;
			this.imageButton2.TextOpacity = 255;
			this.imageButton2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButton2.TextUseParentText = false;
			this.imageButton2.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButton2.UseVisualStyleBackColor = true;
			this.imageButton2.Click += new System.EventHandler(this.menuButton_Click);
			// 
			// FormSelectWhiteBordersXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.imageButton2);
			this.Controls.Add(this.imageButton1);
			this.MessageTextKey = "FormSelectPrintFinish.Message";
			this.Name = "FormSelectWhiteBordersXL";
			this.ShowInTaskbar = false;
			this.Text = "FormSelectPrintFinish";
			this.Controls.SetChildIndex(this.imageButton1, 0);
			this.Controls.SetChildIndex(this.imageButton2, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Called when any control is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void menuButton_Click(object sender, System.EventArgs e)
		{
			int index = (int)((Control) sender).Tag;

			MyController.ButtonSelected(index);
			MyController.LabelDatabaseKey(index);
			HandleAction();

		}

		#region IKioskViewTransition Members

		/// <summary>
		/// Called when the KioskView is activated.
		/// </summary>
		public void KioskViewActivated()
		{
			ViewBusy = true;

			MyController.EnteringForm();
			_buttonCount = MyController.ButtonCount;
			DisplayButtons();
			
			ViewBusy = false;
		}

		/// <summary>
		/// Display buttons on the form
		/// </summary>
		private void DisplayButtons()
		{
			SuspendLayout();

			for(int i=0; i< _buttonCount;i++)
			{
				SetupButton(i);
			}

			ResumeLayout();
		}

		/// <summary>
		/// Setup the button for display
		/// </summary>
		/// <param name="index">Index of the button array</param>
		private void SetupButton(int index)
		{
			//Get the button based on the name
            _buttons[index].TextDatabaseKey = MyController.LabelDatabaseKey(index);
            _buttons[index].DatabaseKey = MyController.ButtonDatabaseKey(index);
			_buttons[index].Tag = index;
			
			// Show the button on the form
			ShowButton(index, true);
		}

		/// <summary>
		/// Show or hide the button on the form
		/// </summary>
		/// <param name="index"></param>
		/// <param name="show"></param>
		private void ShowButton(int index, bool show)
		{
			//Get the button based on the name
            _buttons[index].Visible = show;
		}

		#endregion

		#region IKioskViewTransition Members

		public override ViewChange InitializeKioskFormView()
		{
			return MyController.ShouldShowForm();
		}

		#endregion
	}
}
