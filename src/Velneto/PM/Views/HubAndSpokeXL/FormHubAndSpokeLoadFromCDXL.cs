/*
 * A kiosk setup screen that plays an instructional Flash movie and imports a catalog through its
 * controller when the action button is pressed. Activation sets the Flash variables, loads the
 * movie named by the controller's video key, starts it and has the controller set the import
 * folder. The action runs StartImport, which shows a please-wait dialog, checks the catalog
 * version, asks the user whether to go on if the import file is older, loads the catalog and
 * reports success or the error. Only an acknowledged success passes control to the base action
 * handling, and the back and start-over paths stop the movie before deferring to the base form.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Velneto.PM.HubCatalogManagement;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.CommonForms;
using Velneto.PM.Views.HubAndSpoke;

namespace Velneto.PM.Views.HubAndSpokeXL {
	/// <summary>
	/// FormHubAndSpokeLoadFromCDXL.
	/// </summary>
	public class FormHubAndSpokeLoadFromCDXL : SetupKioskFormBaseXL, Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition {
		
		#region Private Data Members

		private ImageBox flashPanel;
        protected AxShockwaveFlashObjects.AxShockwaveFlash flashViewer;
        private ArrayList labelControls = new ArrayList();
        private ArrayList dataControls = new ArrayList();
        /// <summary>
        /// Media source that FlashVars.GetMultiMedia uses to resolve the movie for the controller's
        /// video key.
        /// </summary>
        private IMediaSupport databaseAccessor = MediaSupport.Instance;

		#endregion Private Data Members

		#region Component Designer Generated Code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		#endregion Component Designer Generated Code

		#region Constructors

		/// <summary>
        /// Constructor
		/// </summary>
        public FormHubAndSpokeLoadFromCDXL( Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings ) : base( viewSettings ) {
			this.ButtonPlatformVisible = true;
			InitializeComponent();
        }

		/// <summary>
		/// Cleanup any resources being used.
		/// </summary>
        /// <param name="disposing">Dispose managed and unmanaged</param>
        protected override void Dispose( bool disposing ) {
            if ( disposing && components != null )
                components.Dispose();

            base.Dispose( disposing );
        }

        #endregion Constructors

        #region Interface

        #region Interface Properties

        /// <summary>
		/// Property to get at strongly typed controller
		/// </summary>
        private FormHubAndSpokeLoadFromCD.IController MyController {
			// The as-cast yields null when the base Controller does not implement this interface.
			get { return Controller as FormHubAndSpokeLoadFromCD.IController; }
        }

        #endregion Interface Properties

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormHubAndSpokeLoadFromCD));
            this.flashViewer = new AxShockwaveFlashObjects.AxShockwaveFlash();
            this.flashPanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            ((System.ComponentModel.ISupportInitialize)(this.flashViewer)).BeginInit();
            this.SuspendLayout();
            // 
            // flashViewer
            // 
            this.flashViewer.Enabled = true;
            this.flashViewer.Location = new System.Drawing.Point(300, 300);
            this.flashViewer.Name = "flashViewer";
            this.flashViewer.Size = new System.Drawing.Size(705, 633);
            this.flashViewer.TabIndex = 4;
            // 
            // FormHubAndSpokeLoadFromCDXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.MessageTextKey = " ";
            this.Name = "FormHubAndSpokeLoadFromCDXL";
            this.ScreenTitleTextKey = " ";
            this.Text = "FormHubAndSpokeLoadFromCDXL";
            this.Controls.Add(this.flashViewer);
            this.Controls.SetChildIndex(this.flashViewer, 0);
            ((System.ComponentModel.ISupportInitialize)(this.flashViewer)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion Windows Form Designer generated code
        #region IKioskActionSettings Members

        /// <summary>
        /// The action button's text and graphic keys both come from the controller, so the same
        /// form can show different wording per controller.
        /// </summary>
        public string ActionTextKey {
            get {
                return this.MyController.GetActionTextKey();
            }
        }

        public string ActionGraphicKey {
            get {
                return this.MyController.GetActionGraphicKey();
            }
        }
        /// <summary>
        /// The action button is shown at all times, even before an import is possible.
        /// </summary>
        public bool ActionVisible {
            get {
                return true;
            }
        }

        #endregion

        #endregion Interface
        #region Base Overrides

        /// <summary>
        /// Stops the movie first so it does not keep playing after this screen is left.
        /// </summary>
        public override void HandlePrevious() {
            if (flashViewer != null)
                flashViewer.StopPlay();
            base.HandlePrevious();
        }

        public override bool HandleStartOver() {
            if (flashViewer != null)
                flashViewer.StopPlay();
            return base.HandleStartOver();
        }

        /// <summary>
        /// Does not call base.HandleAction here; the base action runs only from
        /// SuccessfulImportDialog once the user acknowledges a successful import.
        /// </summary>
        public override void HandleAction() {
            this.StartImport();
        }

        #endregion Base Overrides

        #region Interface
        #region IKioskViewTransition Members

        public void KioskViewActivated() {
            FlashVars.SetFlashVars(flashViewer);
            // Flash variables are set before Movie is assigned so the movie starts with them in
            // place.
            flashViewer.Movie = FlashVars.GetMultiMedia(databaseAccessor, MyController.GetVideoKey());
            flashViewer.ScaleMode = 2; //noborder
            flashViewer.Play();
            // Runs after playback has started, so the movie is already showing while the import
            // folder is set.
            MyController.SetImportFolder();
        }
        #endregion

        /// <summary>
        /// Starts the process to import a catalog.
        /// </summary>
        private void StartImport() {
            // Placeholder that the version check always overwrites.
            HcmErrorCode ec = HcmErrorCode.UNKNOWN_ERROR;

            Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL theMessageBox;

            PleaseWaitDialogXL pwDlg = new PleaseWaitDialogXL();
            pwDlg.SetLabelText("Dialog.PleaseWait");
            pwDlg.SetLabelFontCategory(TextCategory.ProductPriceOneCaption);
            pwDlg.Visible = true;
            // Update forces the wait dialog to paint now, because the import that follows runs on
            // this thread and blocks repainting.
            pwDlg.Update();

            bool olderVersion = false;
            // Three outcomes: no error and current version loads directly; no error and older
            // version asks the user; any error skips loading and shows the version check's own
            // error code.
            ec = MyController.CatalogVersionCheck(out olderVersion);

            if (ec == HcmErrorCode.NO_ERROR && !olderVersion) {
                ec = MyController.LoadCatalog();
            } else if (ec == HcmErrorCode.NO_ERROR) {
                // If Catalog Import file is an older version
                if (olderVersion == true) {
                    theMessageBox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
                    // Yes loads anyway; No closes the wait dialog and returns with no message at
                    // all.
                    if (this.OlderVersionDialog(theMessageBox) == true) {
                        // User selected yes. So attempt to continue anyway
                        ec = MyController.LoadCatalog();
                    } else {
                        //User selected no, dont continue
                        pwDlg.Visible = false;
                        pwDlg.Dispose();
                        pwDlg = null;
                        return;
                    }
                }
            }

            // ec now holds the LoadCatalog result, or the version check result if that failed.
            if (ec == HcmErrorCode.NO_ERROR) {
                pwDlg.Visible = false;
                pwDlg.Dispose();
                pwDlg = null;
                theMessageBox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
                SuccessfulImportDialog(theMessageBox, ec);
            } else { //Error
                pwDlg.Visible = false;
                pwDlg.Dispose();
                pwDlg = null;
                theMessageBox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();

                // GetErrorText maps the error code to a text key, which is resolved to text before
                // being set as the message.
                theMessageBox.MessageDatabaseKey = MediaSupport.Instance.GetTextString(MyController.GetErrorText(ec));
                theMessageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                theMessageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                theMessageBox.LabelDatabaseKeys = "Common.OK";
                theMessageBox.ShowDialog();

                theMessageBox.Dispose();
                theMessageBox = null;
            }
        }


        private void SuccessfulImportDialog(Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL _dlg, HcmErrorCode _catalogStatus) {
            // Appending the enum uses its name, so a status of NO_ERROR gives
            // "Setup.HubAndSpoke.CatalogConfig.ImportNO_ERROR".
            _dlg.MessageDatabaseKey = MediaSupport.Instance.GetTextString("Setup.HubAndSpoke.CatalogConfig.Import" + _catalogStatus);
            _dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
            _dlg.LabelDatabaseKeys = "Common.OK";
            _dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
            // After 60 seconds the dialog closes as if button 0 (OK) were pressed, so the screen
            // advances even with no one at the kiosk.
            _dlg.AutoDismissSeconds = 60;
            _dlg.AutoDismissButtonIndex = 0;
            _dlg.ShowDialog();

            // OK
            if (_dlg.ButtonPressed == 0) {
                if ((flashViewer != null))
                    flashViewer.StopPlay();
                // Calls the base form's action handling directly, bypassing this class's
                // HandleAction override, which would start another import.
                base.HandleAction();
            }
            _dlg.Dispose();
            _dlg = null;
        }

        /// <returns>true - User selected yes. false - User selected no</returns>
        private bool OlderVersionDialog(Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL _dlg) {
            _dlg = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
            _dlg.MessageDatabaseKey = MediaSupport.Instance.GetTextString("Setup.HubAndSpoke.CatalogConfig.VersionAlert");
            _dlg.BackgroundDatabaseKey = "Dialog.Background.Question";
            _dlg.LabelDatabaseKeys = "Common.Yes,Common.No";
            _dlg.ButtonDatabaseKeys = "Dialog.Button.Yes,Dialog.Button.No";
            _dlg.ShowDialog();

            // Yes
            if (_dlg.ButtonPressed == 0) {
                return true;
            }
            return false; // No or other.
        }

		#endregion Interface
	}
}
