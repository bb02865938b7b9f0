/*
 * Runs a kiosk setup screen that plays a video and, when its action button is pressed, imports a
 * hub catalog through the view's controller. When the view is activated it loads and plays the
 * movie, then asks the controller to set the import folder. The action runs a version check first.
 * If the incoming catalog is older, it asks the user before loading, then reports success or a
 * translated error in a kiosk message box. Going back or starting over stops the video before
 * handing control to the base form.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.HubAndSpoke
{
	/// <summary>
	/// Setup form that loads the hub catalog from a CD.
	/// </summary>
	public class FormHubAndSpokeLoadFromCD : SetupKioskFormBase, IKioskActionSettings, IKioskViewTransition
	{
	    /// <summary>
	    /// Contract the form expects from its controller; the form reaches it only through
	    /// MyController, so every member used below must be implemented there.
	    /// </summary>
	    public interface IController
		{
			// All functions of an interface need to public !!! By design of Microsoft !!!
			string GetActionTextKey();
			string GetActionGraphicKey();
			string GetVideoKey();
            Velneto.PM.HubCatalogManagement.HcmErrorCode LoadCatalog();
            Velneto.PM.HubCatalogManagement.HcmErrorCode ExportCatalog();
            bool GetIncludeStatus();
            bool GetProductEnablerStatus();
            string GetLastLoadDate();
            string GetLastExportDate();
            void ChangeIncludeStatus(bool status);
            void ChangeProductEnablerStatus(bool status);
            void SetOutputFolder();
            void SaveTo();
            void SetDestinationMediaChoiceCD();
            void SetImportFolder();
            void Import();
            string GetErrorText(Velneto.PM.HubCatalogManagement.HcmErrorCode catalogError);
            /// <summary>
            /// Reports through versionOlder whether the incoming catalog is older than the
            /// installed one; StartImport reads that flag only when the returned code is SUCCESS.
            /// </summary>
            Velneto.PM.HubCatalogManagement.HcmErrorCode CatalogVersionCheck(out bool versionOlder);
        }

        #region Private Variables/Controls
        private BorderPanel panelMain;
        private ImageBox flashPanel;
        protected AxShockwaveFlashObjects.AxShockwaveFlash flashViewer;
        private System.Windows.Forms.Label label2;
        private BorderPanel borderPanel1;
        ArrayList labelControls = new ArrayList();
        ArrayList dataControls = new ArrayList();

        /// <summary>
        /// Media source passed to FlashVars.GetMultiMedia when the video is resolved in
        /// KioskViewActivated.
        /// </summary>
        IMediaSupport databaseAccessor = MediaSupport.Instance;
        #endregion

        #region Constructor
        public FormHubAndSpokeLoadFromCD(  ViewSettings  viewSettings )
            : base( viewSettings )
		{
            // Set before InitializeComponent so the base form's platform button is already flagged
            // visible when the designer layout runs.
            base.ButtonPlatformVisible = true;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
        #endregion

        #region Public Methods
        public bool ActionVisible { get { return true; } }
        #endregion

        #region Form Overrides
        /// <summary>
        /// Clean up any resources being used
        /// </summary>
		protected override void Dispose( bool disposing )
		{
            base.Dispose( disposing );
		}
		#endregion

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormHubAndSpokeLoadFromCD));
            this.flashViewer = new AxShockwaveFlashObjects.AxShockwaveFlash();
            this.flashPanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.panelMain = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            ((System.ComponentModel.ISupportInitialize)(this.flashViewer)).BeginInit();
            this.SuspendLayout();
            // 
            // flashViewer
            // 
            this.flashViewer.Enabled = true;
            this.flashViewer.Location = new System.Drawing.Point(0, 112);
            this.flashViewer.Name = "flashViewer";
            this.flashViewer.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("flashViewer.OcxState")));
            this.flashViewer.Size = new System.Drawing.Size(705, 633);
            this.flashViewer.TabIndex = 4;
            // 
            // flashPanel
            // 
            this.flashPanel.DatabaseKey = null;
            this.flashPanel.IdentifierForControl = null;
            this.flashPanel.Location = new System.Drawing.Point(0, 42);
            this.flashPanel.Name = "flashPanel";
            this.flashPanel.Size = new System.Drawing.Size(109, 74);
            this.flashPanel.StaticContentControl = false;
            this.flashPanel.TabIndex = 9;
            // 
            // panelMain
            // 
            this.panelMain.DatabaseKey = "Setup.Panel";
            this.panelMain.Location = new System.Drawing.Point(-317, 92);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(1026, 676);
            this.panelMain.TabIndex = 3;
            this.panelMain.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(-140, 872);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "label2";
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "Setup.Panel";
            this.borderPanel1.Location = new System.Drawing.Point(-317, 80);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(1026, 676);
            this.borderPanel1.TabIndex = 3;
            this.borderPanel1.TabStop = false;
            // 
            // FormHubAndSpokeLoadFromCD
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.flashViewer);
            this.Controls.Add(this.flashPanel);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.label2);
            this.MessageTextKey = " ";
            this.Name = "FormHubAndSpokeLoadFromCD";
            this.Text = "FormHubAndSpokeLoadFromCD";
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.flashPanel, 0);
            this.Controls.SetChildIndex(this.flashViewer, 0);
            ((System.ComponentModel.ISupportInitialize)(this.flashViewer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Private Properties
        private IController MyController
        {
            get
            {
                // The "as" cast yields null if the assigned controller does not implement
                // IController, and every member call below would then throw a
                // NullReferenceException.
                return Controller as IController;
            }
        }

        #endregion

        #region IKioskActionSettings Members
        public string ActionTextKey
        {
            get { return MyController.GetActionTextKey(); }
        }

        public string ActionGraphicKey
        {
            get { return MyController.GetActionGraphicKey(); }
        }

        #endregion
        #region Form Overrides

        /// <summary>
        /// Override HandlePrevious to stop the video before leaving.
        /// </summary>
        public override void HandlePrevious()
        {
            if (flashViewer != null)
            {
                // Stops the movie so it does not keep playing after the view is left.
                flashViewer.StopPlay();
            }

            base.HandlePrevious();
        }

        public override bool HandleStartOver()
        {
            if (flashViewer != null)
            {
                flashViewer.StopPlay();
            }
            return base.HandleStartOver();
        }

        public override void HandleAction()
        {
            // The action button starts the import flow instead of the base action;
            // base.HandleAction is reached only from SuccessfulImportDialog.
            StartImport();
        }
        #endregion

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            // Flash variables are applied before Movie is assigned, so the movie starts with them
            // already in place.
            FlashVars.SetFlashVars(flashViewer);

            flashViewer.Movie = FlashVars.GetMultiMedia(databaseAccessor, MyController.GetVideoKey());
            // enables use of full screen interface
            flashViewer.ScaleMode = 2;
            flashViewer.Play();
            // Runs after playback starts; StartImport later relies on the import folder this call
            // sets.
            MyController.SetImportFolder();
        }
        #endregion

        private void StartImport()
        {
            // Starts as FAILURE so any path that skips a successful load falls into the error
            // dialog.
            Velneto.PM.HubCatalogManagement.HcmErrorCode hcmError = Velneto.PM.HubCatalogManagement.HcmErrorCode.FAILURE;

            // Display please wait dialog
            KioskMessageBox dlg;
            Velneto.PM.CommonForms.PleaseWaitDialog pleaseWaitMessageDlg = new Velneto.PM.CommonForms.PleaseWaitDialog();
            pleaseWaitMessageDlg.SetLabelText("Dialog.PleaseWait");
            pleaseWaitMessageDlg.SetLabelFontCategory(TextCategory.ActionButton);
            pleaseWaitMessageDlg.Visible = true;
            pleaseWaitMessageDlg.Update();
            
            bool older = false;

            // check the version of the catalog from the CD to see if they want to move forward
            hcmError = MyController.CatalogVersionCheck(out older);

            // SUCCESS with older false loads at once. SUCCESS with older true asks the user first.
            // Any other code skips loading and is shown as an error below.
            if (Velneto.PM.HubCatalogManagement.HcmErrorCode.SUCCESS == hcmError && !older)
            {
                // if the version is not older, import the catalog
                hcmError = MyController.LoadCatalog();
            }
            else if (Velneto.PM.HubCatalogManagement.HcmErrorCode.SUCCESS == hcmError)
            {
                // the version of the catalog on the CD is older than what is installed
                if (older)
                {
                    dlg = new KioskMessageBox();

                    // give the user the chance to cancel if the version is
                    // older than what is currently installed
                    if (OlderVersionDialog(dlg))
                    {
                        hcmError = MyController.LoadCatalog();
                    }
                    else
                    {
                        // On decline the wait dialog is hidden and disposed, and the method
                        // returns without showing any result dialog.
                        pleaseWaitMessageDlg.Visible = false;
                        pleaseWaitMessageDlg.Dispose();
                        pleaseWaitMessageDlg = null;
                        return;
                    }
                }
            }

            if (Velneto.PM.HubCatalogManagement.HcmErrorCode.SUCCESS == hcmError)
            {
                // Hide preparing message
                pleaseWaitMessageDlg.Visible = false;
                pleaseWaitMessageDlg.Dispose();
                pleaseWaitMessageDlg = null;
                
                // show successfull message
                dlg = new KioskMessageBox();
                // Reached only when hcmError is SUCCESS, so the message key resolves to
                // "Setup.HubAndSpoke.CatalogConfig.ImportSUCCESS".
                SuccessfulImportDialog(dlg, hcmError);
            }
            else
            {
                // Hide preparing message
                pleaseWaitMessageDlg.Visible = false;
                pleaseWaitMessageDlg.Dispose();
                pleaseWaitMessageDlg = null;
                
                // display the error message on the screen to the user
                dlg = new KioskMessageBox();
                // The controller maps the error code to a text key, which is then resolved through
                // MediaSupport and used as the message.
                dlg.MessageDatabaseKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(MyController.GetErrorText(hcmError));
                dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
                dlg.LabelDatabaseKeys = "Common.OK";
                dlg.ShowDialog();
                dlg.Dispose();
                dlg = null;
            }
        }

        private void SuccessfulImportDialog(KioskMessageBox _dlg, Velneto.PM.HubCatalogManagement.HcmErrorCode _catalogStatus)
        {
            // Concatenating the enum appends its member name to the prefix, giving the key of the
            // success text.
            _dlg.MessageDatabaseKey =     Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("Setup.HubAndSpoke.CatalogConfig.Import" + _catalogStatus);
            _dlg.BackgroundDatabaseKey =  "Dialog.Background.Alert";
            _dlg.ButtonDatabaseKeys =     "Dialog.Button.OK";
            _dlg.LabelDatabaseKeys =      "Common.OK";
            // After 60 seconds the box closes as if button 0 were pressed, so the OK path below
            // also runs on timeout.
            _dlg.AutoDismissSeconds = 60;
            _dlg.AutoDismissButtonIndex = 0;
            _dlg.ShowDialog();
            if (_dlg.ButtonPressed == 0)
            {
                if (flashViewer != null)
                {
                    flashViewer.StopPlay();
                }
                // Calls the base action directly, because this class overrides HandleAction to
                // restart the import.
                base.HandleAction();
            }
            _dlg.Dispose();
            _dlg = null;
        }
        private bool OlderVersionDialog(KioskMessageBox _dlg)
        {
            // A fresh box replaces the one passed in, so the caller's instance is never shown.
            _dlg = new KioskMessageBox();
            _dlg.MessageDatabaseKey =   Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("Setup.HubAndSpoke.CatalogConfig.VersionAlert");
            _dlg.BackgroundDatabaseKey ="Dialog.Background.Question";
            _dlg.LabelDatabaseKeys =    "Common.Yes,Common.No";
            _dlg.ButtonDatabaseKeys =   "Dialog.Button.Yes,Dialog.Button.No";
            _dlg.ShowDialog();
            // Button 0 is Yes, the first entry in the label and button key lists, so only Yes
            // returns true and lets the older catalog load.
            if (_dlg.ButtonPressed == 0)
            {
                return true;
            }
            return false;
        }
    }
}
