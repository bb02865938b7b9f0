/*
 * Shows a kiosk message box that asks how to add a page, with two toggle buttons (blank page or
 * new layout) and their text labels. The constructor builds the controls in InitializeComponent,
 * then myInitialize groups the buttons and places the message text, so that order must hold. When
 * a dialog button is pressed, button_Click first lets the base record the choice and then turns it
 * into the answer: a NO press becomes CANCEL, otherwise YES means a blank page and NO means a new
 * layout. SetupButtonsAndCoordinates pins the dialog to a fixed screen spot.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;



namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Dialog asking whether to add a blank page or a page with a new layout.
	/// </summary>
	public class FormAddPageDialogXL : KioskMessageBoxXL
	{
        private ViewSettings mViewSettings;

		private ImageToggleButton addBlank; 
		private ImageToggleButton addBalance;
		private RadioGroup radioGroup;
		private TransparentLabel addBlankLabel;
        private TransparentLabel addBalanceLabel;

        private System.ComponentModel.Container components;

        /// <summary>
        /// Uses the buttons created by InitializeComponent, so it must run after that call or the
        /// array holds nulls.
        /// </summary>
        private void myInitialize()
		{
			ImageToggleButton[] rb = new ImageToggleButton[]{addBlank, addBalance};
			// Checks the blank-page button before grouping, making it the default choice.
			rb[0].Checked = true;

			radioGroup = new RadioGroup(rb);
			radioGroup.AlwaysOneChecked = true;
			radioGroup.Initialize();

            messageLabel.Location = new Point(118, 45);
			messageLabel.Size = new Size(500, 52);
			messageLabel.TextAlign = ContentAlignment.TopCenter;
            // The designer leaves these keys null, so the label text comes from these keys set
            // here.
            addBlankLabel.TextDatabaseKey = "PhotoBook.AddBlankPage";
            addBalanceLabel.TextDatabaseKey = "PhotoBook.AddPageDoLayout";
			AllowBaselineToMove = true;
			BaselineOffsetFromHeight = 54;
			
		}

		public FormAddPageDialogXL()
		{
			m_EventLogger = new LoggingHelper("FormAddPageDialog");
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			myInitialize();
		}

		public FormAddPageDialogXL(ViewSettings viewSettings) : base(viewSettings)
		{
			m_EventLogger = new LoggingHelper("FormAddPageDialog");
			InitializeComponent();

			myInitialize();

			mViewSettings = viewSettings;
		}

		protected override void Dispose(bool disposing)
		{
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void button_Click(object sender, EventArgs e)
		{
			base.button_Click(sender, e);

			// The base sets ButtonPressed. For example, pressing YES with the new-layout button
			// checked ends as NO, while pressing NO ends as CANCEL whichever option is checked.
			if( ButtonPressed == PM.MIKEObjects.Constants.UserChoice.NO){
				ButtonPressed = PM.MIKEObjects.Constants.UserChoice.CANCEL;
			} else if (addBlank.Checked){
				ButtonPressed = PM.MIKEObjects.Constants.UserChoice.YES;
			} else {
				ButtonPressed = PM.MIKEObjects.Constants.UserChoice.NO;
			}
		}

		protected override void SetupButtonsAndCoordinates()
		{
			base.SetupButtonsAndCoordinates();

            // Set after the base call, so this fixed position replaces whatever the base chose.
            this.StartPosition = FormStartPosition.Manual;
            this.Location = new Point(74, 315);
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.addBlank = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.addBalance = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.addBlankLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.addBalanceLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // addBlank
            // 
            this.addBlank.Checked = false;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBlank)).DatabaseKey = "Common.Radio";
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBlank)).FontCategory = Velneto.RetailPlatform.Media.TextCategory.LatinSmall;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBlank)).Hilighted = false;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBlank)).IdentifierForControl = null;
            this.addBlank.Location = new System.Drawing.Point(387, 121);
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBlank)).Name = "addBlank";
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBlank)).SecureLogging = false;
            this.addBlank.Size = new System.Drawing.Size(62, 62);
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBlank)).StaticContentControl = true;
            this.addBlank.TabIndex = 2;
            this.addBlank.Text = "addBlank";
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBlank)).TextAlignLocked = false;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBlank)).TextColorKey = null;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBlank)).TextDatabaseKey = null;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBlank)).TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LatinSmall;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBlank)).TextMargin = 0;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBlank)).TextOpacity = ((byte)(255));
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBlank)).TextTrimming = System.Drawing.StringTrimming.Word;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBlank)).TextUseParentText = false;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBlank)).Trimming = System.Drawing.StringTrimming.Word;
            // 
            // addBalance
            // 
            this.addBalance.Checked = false;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBalance)).DatabaseKey = "Common.Radio";
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBalance)).FontCategory = Velneto.RetailPlatform.Media.TextCategory.LatinSmall;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBalance)).Hilighted = false;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBalance)).IdentifierForControl = null;
            this.addBalance.Location = new System.Drawing.Point(387, 208);
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBalance)).Name = "addBalance";
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBalance)).SecureLogging = false;
            this.addBalance.Size = new System.Drawing.Size(62, 62);
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBalance)).StaticContentControl = true;
            this.addBalance.TabIndex = 2;
            this.addBalance.Text = "addBalance";
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBalance)).TextAlignLocked = false;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBalance)).TextColorKey = null;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBalance)).TextDatabaseKey = null;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBalance)).TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.LatinSmall;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBalance)).TextMargin = 0;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBalance)).TextOpacity = ((byte)(255));
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBalance)).TextTrimming = System.Drawing.StringTrimming.Word;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBalance)).TextUseParentText = false;
            ((Velneto.RetailPlatform.Gui.WinForm.ImageButton)(this.addBalance)).Trimming = System.Drawing.StringTrimming.Word;
            // 
            // addBlankLabel
            // 
            this.addBlankLabel.DatabaseKey = null;
            this.addBlankLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.addBlankLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.addBlankLabel.ForeColor = System.Drawing.Color.White;
            this.addBlankLabel.IdentifierForControl = null;
            this.addBlankLabel.Location = new System.Drawing.Point(463, 113);
            this.addBlankLabel.Name = "addBlankLabel";
            this.addBlankLabel.Size = new System.Drawing.Size(584, 78);
            this.addBlankLabel.StaticContentControl = true;
            this.addBlankLabel.TabIndex = 3;
            this.addBlankLabel.Text = "addBlankLabel";
            this.addBlankLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.addBlankLabel.TextAlignLocked = false;
            this.addBlankLabel.TextColorKey = null;
            this.addBlankLabel.TextDatabaseKey = null;
            this.addBlankLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.addBlankLabel.TextMargin = 0;
            this.addBlankLabel.TextOpacity = ((byte)(255));
            this.addBlankLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.addBlankLabel.TextUseParentText = true;
            this.addBlankLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // addBalanceLabel
            // 
            this.addBalanceLabel.DatabaseKey = null;
            this.addBalanceLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.addBalanceLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.addBalanceLabel.ForeColor = System.Drawing.Color.White;
            this.addBalanceLabel.IdentifierForControl = null;
            this.addBalanceLabel.Location = new System.Drawing.Point(463, 200);
            this.addBalanceLabel.Name = "addBalanceLabel";
            this.addBalanceLabel.Size = new System.Drawing.Size(584, 78);
            this.addBalanceLabel.StaticContentControl = true;
            this.addBalanceLabel.TabIndex = 2;
            this.addBalanceLabel.Text = "addBalanceLabel";
            this.addBalanceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.addBalanceLabel.TextAlignLocked = false;
            this.addBalanceLabel.TextColorKey = null;
            this.addBalanceLabel.TextDatabaseKey = null;
            this.addBalanceLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
            this.addBalanceLabel.TextMargin = 0;
            this.addBalanceLabel.TextOpacity = ((byte)(255));
            this.addBalanceLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.addBalanceLabel.TextUseParentText = true;
            this.addBalanceLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormAddPageDialogXL
            // 
            this.ClientSize = new System.Drawing.Size(1330, 452);
            this.Controls.Add(this.addBalanceLabel);
            this.Controls.Add(this.addBlankLabel);
            this.Controls.Add(this.addBalance);
            this.Controls.Add(this.addBlank);
            this.Name = "FormAddPageDialogXL";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormAddPageDialogXL";
            this.Controls.SetChildIndex(this.messageLabel, 0);
            this.Controls.SetChildIndex(this.addBlank, 0);
            this.Controls.SetChildIndex(this.addBalance, 0);
            this.Controls.SetChildIndex(this.addBlankLabel, 0);
            this.Controls.SetChildIndex(this.addBalanceLabel, 0);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
