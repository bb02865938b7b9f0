/*
 * Drives an instrumented printer calibration from a kiosk form, then downloads the resulting LUT
 * to the printer, with all device work done by the controller reached through MyController.
 * KioskViewActivated, Save and Rescan all go through StartCalibration, which subscribes
 * OnCalibrationComplete and then asks the controller to calibrate. Each completion handler first
 * moves itself onto the UI thread, removes its own subscription and then decides which buttons and
 * instruction text to show. The _bTargetScanned flag links the handlers to btnSave_Click and
 * decides whether Save recalibrates or starts the download. Each handler catches and logs its
 * exceptions instead of letting them propagate.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.DPS.Admin.Printers
{
    /// <summary>
    /// The form does no calibration itself: it reacts to the controller's completion events by
    /// switching which buttons are visible and which text keys are shown.
    /// </summary>
    public class FormInstrumentedCalibration : FormSetupBase, IKioskViewTransition
    {
        #region Constructor

        public FormInstrumentedCalibration(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
        }

        #endregion

        #region UI Events

        /// <summary>
        /// Clears _bTargetScanned so Save keeps acting as "Calibrate" until a successful result
        /// arrives, and informs the controller before starting the run.
        /// </summary>
        public void KioskViewActivated()
        {
            try
            {
                _bTargetScanned = false;
                MyController.EnteringForm();
                MyController.CalibrationStarted = true;

                txtInstructions.DatabaseKey = "FormInstrumentedCalibration.WaitCalibrating";
                StartCalibration();
            }
            catch (System.Exception ex) { _log.LogErr("Exception occurred while initializing the form for instrumented calibration. {0}", new object[] { ex.ToString() }); }
        }

        /// <summary>
        /// When the event is raised off the UI thread, the call is re-posted with BeginInvoke and
        /// the method returns, so controls are only touched on their owning thread.
        /// </summary>
        public void OnCalibrationComplete(CalibrationResult result)
        {
            if (InvokeRequired)
            {
                base.BeginInvoke(new CalibrationEventHandler(OnCalibrationComplete), new object[] { result });
                return;
            }
            try
            {
                // A fresh delegate instance still removes the earlier subscription, because
                // delegates compare equal by target and method; without this line, each later
                // StartCalibration would add another handler.
                MyController.OnCalibrationComplete -= new CalibrationEventHandler(OnCalibrationComplete);
                StopProgressAnimation();

                // Cancel and Save are shown for every outcome, and the failure branch then hides
                // Save again.
                btnCancel.Visible = true;
                lblCancel.Visible = true;
                btnSave.Visible = true;
                lblSave.Visible = true;

                switch (result)
                {
                    // Setting the flag makes the next Save click start the download, and Save is
                    // relabelled "Continue".
                    case CalibrationResult.operationCompleted:
                        _bTargetScanned = true;
                        txtInstructions.DatabaseKey = "FormInstrumentedCalibration.CalibrationComplete";
                        lblSave.DatabaseKey = "Common.Continue";
                        btnRescan.Visible = true;
                        lblRescan.Visible = true;
                        break;
                    // operationCancelled has no case of its own and lands here too. Rescan is
                    // offered only for a non-fatal error, so a fatal one leaves Cancel as the only
                    // way out.
                    case CalibrationResult.operationFailed:
                    default:
                        txtInstructions.DatabaseKey = MyController.ErrorTextKey;
                        btnSave.Visible = false;
                        lblSave.Visible = false;

                        if (MyController.FatalError == false)
                        {
                            btnRescan.Visible = true;
                            lblRescan.Visible = true;
                        }
                        break;
                }
            }
            catch (System.Exception ex) { _log.LogErr("Exception occurred while handling a calibration event. {0}", new object[] { ex.ToString() }); }
        }

        /// <summary>
        /// Uses the same thread marshalling and self-unsubscribe as OnCalibrationComplete, but for
        /// the download result.
        /// </summary>
        public void OnDownloadComplete(CalibrationResult result)
        {
            if (InvokeRequired)
            {
                base.BeginInvoke(new DownloadEventHandler(OnDownloadComplete), new object[] { result });
                return;
            }
            try
            {
                MyController.OnDownloadComplete -= new DownloadEventHandler(OnDownloadComplete);
                StopProgressAnimation();

                switch (result)
                {
                    case CalibrationResult.operationCompleted:
                        HandlePrevious();
                        break;
                    case CalibrationResult.operationFailed:
                    // Rescan stays hidden from ShowProgressAnimation, so after a failed download
                    // only Cancel remains.
                    default:
                        btnCancel.Visible = true;
                        lblCancel.Visible = true;

                        btnSave.Visible = false;
                        lblSave.Visible = false;

                        txtInstructions.DatabaseKey = "FormInstrumentedCalibration.errDownload";
                        break;
                }
            }
            catch (System.Exception ex) { _log.LogErr("Exception occurred while handling a download event. {0}", new object[] { ex.ToString() }); }
        }

        /// <summary>
        /// Whatever it does, Save first checks _bTargetScanned, which only a successful calibration
        /// result sets.
        /// </summary>
        protected override void btnSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                //If the target produced errors, this button will be "Calibrate"
                if (_bTargetScanned == false)
                    StartCalibration();
                //Otherwise this button will be "Save"
                else
                {
                    // Display the progress animation.
                    txtInstructions.DatabaseKey = "FormInstrumentedCalibration.WaitDownloading";
                    // Cancel stays hidden for the whole download. StopProgressAnimation shows it
                    // again once OnDownloadComplete runs.
                    btnCancel.Visible = false;
                    lblCancel.Visible = false;
                    ShowProgressAnimation();

                    // Asynchronously download the LUT to the selected printer.
                    MyController.OnDownloadComplete += new DownloadEventHandler(OnDownloadComplete);
                    // The handler is subscribed on the line above, before this call, so a
                    // completion raised during the call itself is still caught.
                    MyController.DoDownload();
                }
            }
            catch (System.Exception ex) { _log.LogErr("Exception occurred while downloading the LUT to the printer. {0}", new object[] { ex.ToString() }); }
        }

        /// <summary>
        /// Hides the progress image, which shows Cancel again, then hands cancellation to the
        /// controller.
        /// </summary>
        protected override void btnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                StopProgressAnimation();
                MyController.CancelCalibration();
            }
            catch (System.Exception ex) { _log.LogErr("Exception occurred while cancelling the calibration operation. {0}", new object[] { ex.ToString() }); }
        }

        /// <summary>
        /// Has no try/catch of its own, because StartCalibration logs its own failures.
        /// </summary>
        private void btnRescan_Click(object sender, System.EventArgs e)
        {
            txtInstructions.DatabaseKey = "FormInstrumentedCalibration.WaitCalibrating";
            _bTargetScanned = false;
            StartCalibration();
        }

        #endregion

        #region Calibration & Animation

        /// <summary>
        /// Shows the scan-target image, makes Cancel available and hides Save and Rescan before
        /// starting, so a second run can't be started on top of a running one.
        /// </summary>
        public void StartCalibration()
        {
            try
            {
                StillImgBox.DatabaseKey = "FormInstrumentedCalibration.i1ScanTarget";
                btnCancel.Visible = true;
                lblCancel.Visible = true;
                ShowProgressAnimation();

                // Asynchronously perform calibration operation.
                DoCalibration();
            }
            catch (System.Exception ex) { _log.LogErr("Exception occurred while starting instrumented calibration. {0}", new object[] { ex.ToString() }); }
        }

        /// <summary>
        /// The "animation" is the still image StillImgBox. Hiding Save and Rescan here is what
        /// blocks overlapping operations.
        /// </summary>
        private void ShowProgressAnimation()
        {
            try
            {
                StillImgBox.Visible = true;
                btnSave.Visible = false;
                lblSave.Visible = false;
                btnRescan.Visible = false;
                lblRescan.Visible = false;
            }
            catch (System.Exception ex) { _log.LogErr("An error occurred while starting the animation. {0}", new object[] { ex.ToString() }); }
        }

        /// <summary>
        /// Only hides the image and shows Cancel. The caller decides whether Save and Rescan come
        /// back.
        /// </summary>
        private void StopProgressAnimation()
        {
            try
            {
                StillImgBox.Visible = false;
                btnCancel.Visible = true;
                lblCancel.Visible = true;
            }
            catch (System.Exception ex) { _log.LogErr("Exception occurred while stopping the animation. {0}", new object[] { ex.ToString() }); }
        }

        /// <summary>
        /// Each call adds exactly one subscription, and OnCalibrationComplete removes it when it
        /// runs.
        /// </summary>
        private void DoCalibration()
        {
            try
            {
                // Asynchronously perform calibration operation.
                MyController.OnCalibrationComplete += new CalibrationEventHandler(OnCalibrationComplete);
                MyController.DoCalibration();
            }
            catch (System.Exception ex) { _log.LogErr("Exception occurred while calibrating a printer. {0}", new object[] { ex.ToString() }); }
        }

        /// <summary>
        /// If the constructor throws, the method returns null. If a later setter throws, it returns
        /// a partly configured box.
        /// </summary>
        private KioskMessageBox GetMessageBox(string strMsg)
        {
            KioskMessageBox messageBox = null;

            try
            {
                messageBox = new KioskMessageBox();
                // Gray 72,72,72 is the same color as lblRescan's text.
                messageBox.TextColor = System.Drawing.Color.FromArgb(72, 72, 72);
                messageBox.LabelDatabaseKeys = "Dialog.Button.OK";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBox.MessageDatabaseKey = strMsg;
                messageBox.TopMost = true;
            }
            catch (System.Exception ex) { _log.LogErr("Exception occurred while setting up a message box. {0}", new object[] { ex.ToString() }); }

            return messageBox;
        }

        #endregion

        #region Private Data Members

        private LoggingHelper _log = new LoggingHelper("FormInstrumentedCalibration");
        /// <summary>
        /// True only between a successful calibration result and the next activation or rescan.
        /// </summary>
        private bool _bTargetScanned;
        private IContainer components = null;
        private TransparentLabel txtInstructions;
        private ImageBox imageBox3;
        private TransparentLabel txtInstructionTitle;
        private ImageButton btnRescan;
        private TransparentLabel lblRescan;
        private BorderPanel borderPanel1;
        private ImageBox StillImgBox;

        #endregion

        #region Controller Properties

        /// <summary>
        /// This is an explicit cast, so it throws InvalidCastException when the base Controller
        /// doesn't implement IController.
        /// </summary>
        private IController MyController
        {
            get { return (IController)Controller; }
        }

        #endregion

        #region Controller Interface

        /// <summary>
        /// All three delegates have the same signature, but each is a separate type so that each
        /// event has its own type.
        /// </summary>
        public delegate void CalibrationEventHandler(CalibrationResult result);
        public delegate void InitXriteEventHandler(CalibrationResult result);
        public delegate void DownloadEventHandler(CalibrationResult result);

        /// <summary>
        /// The handlers branch only on operationCompleted. Every other value takes the failure
        /// path.
        /// </summary>
        public enum CalibrationResult
        {
            operationCompleted,
            operationCancelled,
            operationFailed
        };

        /// <summary>
        /// Of these members, the form uses only EnteringForm, CalibrationStarted, DoCalibration,
        /// CancelCalibration, DoDownload, ErrorTextKey, FatalError and the calibration and download
        /// events.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            bool UseCurrentLut { get; set; }
            bool CalibrationStarted { get; set; }
            void CalibrateXrite();
            void CalibrationTimedOut();
            void DoCalibration();
            void CancelCalibration();
            void DoDownload();
            void Continue(bool bInstrumented);
            string ErrorTextKey { get; }
            bool FatalError { get; }
            bool SpectrophotometerExists { get; }
            bool SpectrophotometerFound { get; }
            event CalibrationEventHandler OnCalibrationComplete;
            event InitXriteEventHandler OnInitXriteComplete;
            event DownloadEventHandler OnDownloadComplete;
        }

        #endregion
        
        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// StillImgBox starts hidden until ShowProgressAnimation shows it. Each SetChildIndex(x, 0)
        /// moves x to the front, so StillImgBox, moved last, ends up on top of the z-order.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtInstructions = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.txtInstructionTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnRescan = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblRescan = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.StillImgBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // Setting defaults for Velneto.RetailPlatform.Gui.WinForm.KioskForm
            // 
            lblTitle.DatabaseKey = "FormCalibratePrinter.lblTitle";
            lblTitle.TextDatabaseKey = "FormCalibratePrinter.lblTitle";
            // 
            // txtInstructions
            // 
            this.txtInstructions.DatabaseKey = "FormInstrumentedCalibration.WaitCalibrating";
            this.txtInstructions.Font = new System.Drawing.Font("Arial", 10F);
            this.txtInstructions.FontCategory = TextCategory.Body;
            this.txtInstructions.ForeColor = System.Drawing.Color.Black;
            this.txtInstructions.IdentifierForControl = null;
            this.txtInstructions.Location = new System.Drawing.Point(683, 118);
            this.txtInstructions.Name = "txtInstructions";
            this.txtInstructions.Size = new System.Drawing.Size(323, 365);
            this.txtInstructions.StaticContentControl = true;
            this.txtInstructions.TabIndex = 202;
            this.txtInstructions.Text = "label";
            this.txtInstructions.TextAlignLocked = false;
            this.txtInstructions.TextColorKey = null;
            this.txtInstructions.TextDatabaseKey = "FormInstrumentedCalibration.WaitCalibrating";
            this.txtInstructions.TextFontCategory = TextCategory.Body;
            this.txtInstructions.TextMargin = 0;
            this.txtInstructions.TextOpacity = 255;
            this.txtInstructions.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtInstructions.TextUseParentText = true;
            this.txtInstructions.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox3
            // 
            this.imageBox3.DatabaseKey = "FormScanFilm.TabBase-long";
            this.imageBox3.IdentifierForControl = null;
            this.imageBox3.ImageFilePath = null;
            this.imageBox3.Location = new System.Drawing.Point(657, 60);
            this.imageBox3.Name = "imageBox3";
            this.imageBox3.Size = new System.Drawing.Size(367, 690);
            this.imageBox3.StaticContentControl = false;
            this.imageBox3.TabIndex = 203;
            // 
            // txtInstructionTitle
            // 
            this.txtInstructionTitle.DatabaseKey = "FormCalibratePrinter.lblInstructions";
            this.txtInstructionTitle.Font = new System.Drawing.Font("Arial", 10F);
            this.txtInstructionTitle.FontCategory = TextCategory.Body;
            this.txtInstructionTitle.ForeColor = System.Drawing.Color.Black;
            this.txtInstructionTitle.IdentifierForControl = null;
            this.txtInstructionTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtInstructionTitle.Location = new System.Drawing.Point(674, 76);
            this.txtInstructionTitle.Name = "txtInstructionTitle";
            this.txtInstructionTitle.Size = new System.Drawing.Size(331, 24);
            this.txtInstructionTitle.StaticContentControl = true;
            this.txtInstructionTitle.TabIndex = 205;
            this.txtInstructionTitle.Text = "label";
            this.txtInstructionTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtInstructionTitle.TextAlignLocked = false;
            this.txtInstructionTitle.TextColorKey = null;
            this.txtInstructionTitle.TextDatabaseKey = "FormCalibratePrinter.lblInstructions";
            this.txtInstructionTitle.TextFontCategory = TextCategory.Body;
            this.txtInstructionTitle.TextMargin = 0;
            this.txtInstructionTitle.TextOpacity = 255;
            this.txtInstructionTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.txtInstructionTitle.TextUseParentText = true;
            this.txtInstructionTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnRescan
            // 
            this.btnRescan.BorderColor = System.Drawing.Color.Red;
            this.btnRescan.BorderVisible = false;
            this.btnRescan.BorderWidth = 1;
            this.btnRescan.DatabaseKey = "FormInstrumentedCalibration.btnRescan";
            this.btnRescan.FontCategory = TextCategory.Head2;
            this.btnRescan.Hilighted = false;
            this.btnRescan.IdentifierForControl = null;
            this.btnRescan.Location = new System.Drawing.Point(746, 527);
            this.btnRescan.Name = "btnRescan";
            this.btnRescan.SecureLogging = false;
            this.btnRescan.Size = new System.Drawing.Size(56, 56);
            this.btnRescan.StaticContentControl = true;
            this.btnRescan.TabIndex = 212;
            this.btnRescan.Text = null;
            this.btnRescan.TextAlignLocked = false;
            this.btnRescan.TextColorKey = null;
            this.btnRescan.TextDatabaseKey = "";
            this.btnRescan.TextFontCategory = TextCategory.Head2;
            this.btnRescan.TextMargin = 0;
            this.btnRescan.TextOpacity = 255;
            this.btnRescan.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnRescan.TextUseParentText = false;
            this.btnRescan.Trimming = System.Drawing.StringTrimming.Word;
            this.btnRescan.Click += new System.EventHandler(this.btnRescan_Click);
            // 
            // lblRescan
            // 
            this.lblRescan.DatabaseKey = "FormInstrumentedCalibration.btnRescan";
            this.lblRescan.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRescan.FontCategory = TextCategory.Head2;
            this.lblRescan.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblRescan.IdentifierForControl = null;
            this.lblRescan.Location = new System.Drawing.Point(727, 586);
            this.lblRescan.Name = "lblRescan";
            this.lblRescan.Size = new System.Drawing.Size(94, 45);
            this.lblRescan.StaticContentControl = true;
            this.lblRescan.TabIndex = 281;
            this.lblRescan.Text = "label";
            this.lblRescan.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblRescan.TextAlignLocked = false;
            this.lblRescan.TextColorKey = null;
            this.lblRescan.TextDatabaseKey = "FormInstrumentedCalibration.btnRescan";
            this.lblRescan.TextFontCategory = TextCategory.Head2;
            this.lblRescan.TextMargin = 1;
            this.lblRescan.TextOpacity = 255;
            this.lblRescan.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblRescan.TextUseParentText = true;
            this.lblRescan.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "FormScanFilm.InstructionBox";
            this.borderPanel1.Location = new System.Drawing.Point(673, 108);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(333, 375);
            this.borderPanel1.TabIndex = 282;
            // 
            // StillImgBox
            // 
            this.StillImgBox.DatabaseKey = "FormInstrumentedCalibration.i1ScanTarget";
            this.StillImgBox.IdentifierForControl = "FormInstrumentedCalibration.i1ScanTarget";
            this.StillImgBox.ImageFilePath = null;
            this.StillImgBox.Location = new System.Drawing.Point(28, 68);
            this.StillImgBox.Name = "StillImgBox";
            this.StillImgBox.Size = new System.Drawing.Size(625, 469);
            this.StillImgBox.StaticContentControl = false;
            this.StillImgBox.TabIndex = 201;
            this.StillImgBox.Visible = false;
            // 
            // FormInstrumentedCalibration
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.StillImgBox);
            this.Controls.Add(this.txtInstructions);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.lblRescan);
            this.Controls.Add(this.btnRescan);
            this.Controls.Add(this.txtInstructionTitle);
            this.Controls.Add(this.imageBox3);
            this.Name = "FormInstrumentedCalibration";
            this.Controls.SetChildIndex(this.platform, 0);
            this.Controls.SetChildIndex(this.VersionLabel, 0);
            this.Controls.SetChildIndex(this.imageBox3, 0);
            this.Controls.SetChildIndex(this.txtInstructionTitle, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.btnRescan, 0);
            this.Controls.SetChildIndex(this.lblRescan, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.txtInstructions, 0);
            this.Controls.SetChildIndex(this.StillImgBox, 0);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
