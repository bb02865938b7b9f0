/*
 * Shows a kiosk setup screen that asks the user to insert install media, then passes detection and
 * navigation to a controller. The layout holds three labels and two image buttons, and their text
 * comes from database keys. When the view becomes active, the controller is notified. The check
 * button shows a wait dialog while the controller scans for media, then hands the detected list to
 * NavigateInstall and shows an alert when that call returns true. Cancel is forwarded straight to
 * the controller, and the previous, start-over and action buttons are hidden.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Config;


namespace Velneto.PM.Views.Setup
{
	public class FormInstallSoftwareXL : SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings
    {

		#region Private Fields
		private System.ComponentModel.Container components = null; 
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        private TransparentLabel softwareInstall_lbl;
        private TransparentLabel insertMedia_lbl;
        private ImageButtonWithLabel cancel_btnWLbl;
        private TransparentLabel licensedText;
        private ImageButtonWithLabel checkMedia_btnWLbl;
		#endregion
		
		#region Private Methods

		/// <summary>
		/// Gets the form's controller.
		/// </summary>
		private FormInstallSoftware.IController2 MyController
		{
            // Controller must implement FormInstallSoftware.IController2, because the "as" cast
            // gives null otherwise and every call made through this property would then throw.
            get { return Controller as FormInstallSoftware.IController2; }
		}
		#endregion
		#region Construction and finalization
	
		/// <summary>
        /// Initializes a new instance of the <see cref="FormInstallSoftwareXL"/> class.
        /// </summary>
        /// <param name="viewSettings">The view settings.</param>
        public FormInstallSoftwareXL(ViewSettings viewSettings)
		 : base(viewSettings)
		{
			// The designer controls must exist before anything touches them, so this runs ahead of
			// the rest of construction.
			InitializeComponent();

			//set up the logger
			_logger = new LoggingHelper("FormInstallSoftware");
  		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose; the finalizer path
			// passes false and skips them.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}
		#endregion Construction and finalization
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.softwareInstall_lbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.checkMedia_btnWLbl = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.insertMedia_lbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.cancel_btnWLbl = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.licensedText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // softwareInstall_lbl
            // 
            this.softwareInstall_lbl.BackColor = System.Drawing.Color.Transparent;
            this.softwareInstall_lbl.DatabaseKey = "FormInstallSoftware.SoftwareInstall";
            this.softwareInstall_lbl.Font = new System.Drawing.Font("Arial", 10F);
            this.softwareInstall_lbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle_Quality;
            this.softwareInstall_lbl.ForeColor = System.Drawing.Color.White;
            this.softwareInstall_lbl.IdentifierForControl = null;
            this.softwareInstall_lbl.Location = new System.Drawing.Point(244, 100);
            this.softwareInstall_lbl.Name = "softwareInstall_lbl";
            this.softwareInstall_lbl.Size = new System.Drawing.Size(1035, 76);
            this.softwareInstall_lbl.StaticContentControl = true;
            this.softwareInstall_lbl.TabIndex = 36;
            this.softwareInstall_lbl.Text = "label";
            this.softwareInstall_lbl.TextAlignLocked = false;
            this.softwareInstall_lbl.TextColorKey = null;
            this.softwareInstall_lbl.TextDatabaseKey = "FormInstallSoftware.SoftwareInstall";
            this.softwareInstall_lbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Subtitle_Quality;
            this.softwareInstall_lbl.TextMargin = 0;
            this.softwareInstall_lbl.TextOpacity = 255;
            this.softwareInstall_lbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.softwareInstall_lbl.TextUseParentText = true;
            this.softwareInstall_lbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // checkMedia_btnWLbl
            // 
            this.checkMedia_btnWLbl.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Button_Clicks;
            this.checkMedia_btnWLbl.BackColor = System.Drawing.Color.Transparent;
            this.checkMedia_btnWLbl.ButtonSize = new System.Drawing.Size(128, 128);
            this.checkMedia_btnWLbl.Checked = false;
            this.checkMedia_btnWLbl.DatabaseKey = "FormCopyright.Accept";
            this.checkMedia_btnWLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.checkMedia_btnWLbl.Hilighted = false;
            this.checkMedia_btnWLbl.IdentifierForControl = null;
            this.checkMedia_btnWLbl.Location = new System.Drawing.Point(412, 684);
            this.checkMedia_btnWLbl.Name = "checkMedia_btnWLbl";
            this.checkMedia_btnWLbl.SecureLogging = false;
            this.checkMedia_btnWLbl.Size = new System.Drawing.Size(183, 196);
            this.checkMedia_btnWLbl.StaticContentControl = true;
            this.checkMedia_btnWLbl.TabIndex = 41;
            this.checkMedia_btnWLbl.Text = "agreeButton";
            this.checkMedia_btnWLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.checkMedia_btnWLbl.TextAlignLocked = false;
            this.checkMedia_btnWLbl.TextColorKey = null;
            this.checkMedia_btnWLbl.TextDatabaseKey = "FormInstallSoftware.CheckForMedia";
            this.checkMedia_btnWLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.checkMedia_btnWLbl.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.checkMedia_btnWLbl.TextMargin = 0;
            this.checkMedia_btnWLbl.TextOpacity = 255;
            this.checkMedia_btnWLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.checkMedia_btnWLbl.TextUseParentText = false;
            this.checkMedia_btnWLbl.Trimming = System.Drawing.StringTrimming.Word;
            this.checkMedia_btnWLbl.UseVisualStyleBackColor = false;
            this.checkMedia_btnWLbl.Click += new System.EventHandler(this.checkMedia_btn_Click);
            // 
            // insertMedia_lbl
            // 
            this.insertMedia_lbl.BackColor = System.Drawing.Color.Transparent;
            this.insertMedia_lbl.DatabaseKey = "FormInstallSoftware.InsertMedia";
            this.insertMedia_lbl.Font = new System.Drawing.Font("Arial", 10F);
            this.insertMedia_lbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Info_Text;
            this.insertMedia_lbl.ForeColor = System.Drawing.Color.White;
            this.insertMedia_lbl.IdentifierForControl = null;
            this.insertMedia_lbl.Location = new System.Drawing.Point(244, 170);
            this.insertMedia_lbl.Name = "insertMedia_lbl";
            this.insertMedia_lbl.Size = new System.Drawing.Size(980, 80);
            this.insertMedia_lbl.StaticContentControl = true;
            this.insertMedia_lbl.TabIndex = 37;
            this.insertMedia_lbl.Text = "label";
            this.insertMedia_lbl.TextAlignLocked = false;
            this.insertMedia_lbl.TextColorKey = null;
            this.insertMedia_lbl.TextDatabaseKey = "FormInstallSoftware.InsertMedia";
            this.insertMedia_lbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Info_Text;
            this.insertMedia_lbl.TextMargin = 0;
            this.insertMedia_lbl.TextOpacity = 255;
            this.insertMedia_lbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.insertMedia_lbl.TextUseParentText = true;
            this.insertMedia_lbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // cancel_btnWLbl
            // 
            this.cancel_btnWLbl.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Button_Clicks;
            this.cancel_btnWLbl.BackColor = System.Drawing.Color.Transparent;
            this.cancel_btnWLbl.ButtonSize = new System.Drawing.Size(128, 128);
            this.cancel_btnWLbl.Checked = false;
            this.cancel_btnWLbl.DatabaseKey = "FormCopyright.DoNotAccept";
            this.cancel_btnWLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.cancel_btnWLbl.Hilighted = false;
            this.cancel_btnWLbl.IdentifierForControl = null;
            this.cancel_btnWLbl.Location = new System.Drawing.Point(846, 684);
            this.cancel_btnWLbl.Name = "cancel_btnWLbl";
            this.cancel_btnWLbl.SecureLogging = false;
            this.cancel_btnWLbl.Size = new System.Drawing.Size(183, 196);
            this.cancel_btnWLbl.StaticContentControl = true;
            this.cancel_btnWLbl.TabIndex = 40;
            this.cancel_btnWLbl.Text = "disagreeButton";
            this.cancel_btnWLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cancel_btnWLbl.TextAlignLocked = false;
            this.cancel_btnWLbl.TextColorKey = null;
            this.cancel_btnWLbl.TextDatabaseKey = "Common.Cancel";
            this.cancel_btnWLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.cancel_btnWLbl.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.cancel_btnWLbl.TextMargin = 0;
            this.cancel_btnWLbl.TextOpacity = 255;
            this.cancel_btnWLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.cancel_btnWLbl.TextUseParentText = false;
            this.cancel_btnWLbl.Trimming = System.Drawing.StringTrimming.Word;
            this.cancel_btnWLbl.UseVisualStyleBackColor = false;
            this.cancel_btnWLbl.Click += new System.EventHandler(this.cancel_btn_Click);
            // 
            // licensedText
            // 
            this.licensedText.BackColor = System.Drawing.Color.Transparent;
            this.licensedText.DatabaseKey = "MarketingMessage.EULA";
            this.licensedText.Font = new System.Drawing.Font("Arial", 10F);
            this.licensedText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DataEntryKeypads;
            this.licensedText.ForeColor = System.Drawing.Color.White;
            this.licensedText.IdentifierForControl = null;
            this.licensedText.Location = new System.Drawing.Point(244, 267);
            this.licensedText.Name = "licensedText";
            this.licensedText.Size = new System.Drawing.Size(1126, 240);
            this.licensedText.StaticContentControl = true;
            this.licensedText.TabIndex = 42;
            this.licensedText.Text = "label";
            this.licensedText.TextAlignLocked = false;
            this.licensedText.TextColorKey = null;
            this.licensedText.TextDatabaseKey = "MarketingMessage.EULA";
            this.licensedText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DataEntryKeypads;
            this.licensedText.TextMargin = 0;
            this.licensedText.TextOpacity = 255;
            this.licensedText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.licensedText.TextUseParentText = true;
            this.licensedText.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormInstallSoftwareXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.licensedText);
            this.Controls.Add(this.checkMedia_btnWLbl);
            this.Controls.Add(this.cancel_btnWLbl);
            this.Controls.Add(this.insertMedia_lbl);
            this.Controls.Add(this.softwareInstall_lbl);
            this.MessageTextKey = "";
            this.Name = "FormInstallSoftwareXL";
            this.ShowInTaskbar = false;
            this.Text = "FormInstallSoftware";
            this.Controls.SetChildIndex(this.softwareInstall_lbl, 0);
            this.Controls.SetChildIndex(this.insertMedia_lbl, 0);
            this.Controls.SetChildIndex(this.cancel_btnWLbl, 0);
            this.Controls.SetChildIndex(this.checkMedia_btnWLbl, 0);
            this.Controls.SetChildIndex(this.licensedText, 0);
            this.ResumeLayout(false);

		}
		#endregion

		#region IKioskViewTransition members
		#region Events
        #endregion
		#region Properties
        #endregion
		#region Methods
        /// <summary>
        /// This form has become active on the screen.
        /// </summary>
        public void KioskViewActivated()
        {
            // Runs each time the view becomes active, so the controller's entry logic repeats on
            // every visit.
            MyController.EnteringForm();
        }
		#endregion
		#endregion

        #region SetupKioskForm Abstract Overrides and implementation
        /// <summary>
        /// A check to make sure that the form is OK to perform a startover
        /// </summary>
        /// <returns></returns>
        protected override bool VerifyStartOver()
        {
            // Start-over is always permitted here, even though StartOverVisible keeps its button
            // hidden.
            return true;
        }

        #endregion

        #region IKioskActionSettings Members

        public bool ActionVisible
        {
            // Hides the action button; its graphic and text keys are still supplied to the
            // framework.
            get { return false; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey //text to appear on button;
        {
            get { return "PM2K_CONTINUE_LBL"; }
        }

        public override bool PreviousVisible
        {
            get { return false; }
        }

        public override  bool StartOverVisible
        {
            get { return false; }
        }

        #endregion
        /// <summary>
        /// This method is called when checkMedia_btnWLbl is clicked by the user.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkMedia_btn_Click(object sender, EventArgs e)
        {
            // The wait dialog is made visible, brought forward and repainted before the media
            // check, which runs on the UI thread and blocks further painting until it returns.
            PleaseWaitDialogXL dlgWaitBox = new PleaseWaitDialogXL();
            dlgWaitBox.Visible = true;
            dlgWaitBox.SetLabelText("Dialog.PleaseWait");
            dlgWaitBox.BringToFront();
            dlgWaitBox.Update();
            List<InstallMediaType> detectedMedia = MyController.CheckForInstalledMedia();

            // The dialog is hidden and disposed before navigation so it does not stay over the
            // next view.
            dlgWaitBox.Visible = false;
            dlgWaitBox.Dispose();
            Boolean result = MyController.NavigateInstall(detectedMedia);
            
            // A true result means navigation did not proceed, so the user gets an alert that no
            // media was loaded.
            if (result)// this indicates something went wrong
            {
                KioskMessageBoxXL dlg = new KioskMessageBoxXL();
                dlg.LabelDatabaseKeys = "Common.OK";
                dlg.ButtonDatabaseKeys = "Common.SmallDone";
                dlg.MessageDatabaseKey = "FormInstallSoftware.Error.NoMediaLoaded";
                dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";


                // Modal, so the handler waits until the user dismisses the alert before disposing
                // it.
                dlg.ShowDialog();
                dlg.Dispose();
                dlg = null;

            }

        }
        private void cancel_btn_Click(object sender, EventArgs e)
        {
            // Cancel does no local cleanup and leaves all navigation to the controller.
            MyController.CancelClicked();
        }
    }
}
