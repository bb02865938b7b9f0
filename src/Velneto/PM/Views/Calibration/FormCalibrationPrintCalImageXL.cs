/*
 * Runs the calibration-print step. On activation it subscribes to the controller's order-finish
 * event, requests the print and blocks on a modal wait dialog. If the wait dialog reports failure,
 * it shows dialog 1 and calls doOrderFail; otherwise it starts the progress animation. When the
 * order finishes, controllerOrderFinish moves to the UI thread, unsubscribes and stops the
 * animation. It then maps the HOP flag, the LUT restore result and the print result code to a
 * dialog and one of doOrderComplete, doOrderCancel or doOrderFail. In debug mode with no
 * controller, a DummyController whose members do nothing and report success is used instead.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Velneto.PM.CalibrationInterface;
using Velneto.PM.GUIComponents;
using Velneto.PM.OrderManagementSupport;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Calibration
{
    public class FormCalibrationPrintCalImageXL : SetupKioskFormBaseXL, IKioskViewTransition 
    {
        /// <summary>
        /// Result codes compared with printResult in controllerOrderFinish; any value other than
        /// these first two is handled as a failure.
        /// </summary>
        public static int resultCompleted = 0;
        public static int resultCancelled = 1;
        public static int resultFailed = 2;



        private FormCalibrationPrintCalImage.IController2 MyController2
        {
            get
            {
                // With no controller and DebugMode set, a single DummyController is created on
                // first use and returned on every later read.
                if ((Controller == null) && (DebugMode))
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy;
                }
                else
                {
                    return Controller as FormCalibrationPrintCalImage.IController2;
                }
            }
        }

        private System.ComponentModel.Container components = null;
        private BorderPanel panelProgess;
        private AxShockwaveFlashObjects.AxShockwaveFlash ProgressAnimation;
        private bool isWaiting = false;// to indicate the progress animation state
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        private DummyController _dummy;
        public FormCalibrationPrintCalImageXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormCalibrationPrintCalImageXL");
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                } 
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelProgess = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.ProgressAnimation = new AxShockwaveFlashObjects.AxShockwaveFlash();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressAnimation)).BeginInit();
            this.SuspendLayout();
            // 
            // panelProgess
            // 
            this.panelProgess.DatabaseKey = "FormOutputProgress.AnimationFrame";
            this.panelProgess.Location = new System.Drawing.Point(441, 253);
            this.panelProgess.Name = "panelProgess";
            this.panelProgess.Size = new System.Drawing.Size(631, 475);
            this.panelProgess.TabIndex = 2;
            // 
            // ProgressAnimation
            // 
            this.ProgressAnimation.Enabled = true;
            this.ProgressAnimation.Location = new System.Drawing.Point(444, 256);
            this.ProgressAnimation.Name = "ProgressAnimation";
            this.ProgressAnimation.Size = new System.Drawing.Size(625, 469);
            this.ProgressAnimation.TabIndex = 3;
            this.ProgressAnimation.Visible = false;
            // 
            // FormCalibrationPrintCalImageXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.ProgressAnimation);
            this.Controls.Add(this.panelProgess);
            this.MessageTextKey = "PrinterSetup.FormPrinting";
            this.Name = "FormCalibrationPrintCalImageXL";

            this.ShowInTaskbar = false;
            this.Text = "FormCalibrationPrintCalImageXL";
            this.Controls.SetChildIndex(this.panelProgess, 0);
            this.Controls.SetChildIndex(this.ProgressAnimation, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressAnimation)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region IKioskViewTransition Members

        public void KioskViewActivated()
        {
            if (MyController2 != null)
            {
                MyController2.EnteringForm();
                // The handler is attached before MakePrint so that a finish raised while the print
                // is being requested is still received.
                MyController2.OnOrderFinish += new FormCalibrationPrintCalImage.OrderFinishHandler(this.controllerOrderFinish);
                bool hopErr = false;
                MyController2.MakePrint(out hopErr);
                // ShowDialog blocks until the wait dialog closes, and its Result decides whether
                // the step continues or fails with dialog 1.
                DialogCalibrationWaitXL dlgWait = new DialogCalibrationWaitXL();
                dlgWait.ShowDialog();
                if (!dlgWait.Result)
                {
                    _logger.LogInfo("Calibration print failed.");
                    DialogCalibrationDoneXL errorDlg = new DialogCalibrationDoneXL(1, "");
                    errorDlg.ShowDialog();
                    MyController2.doOrderFail();
                    return;
                }//only proceed when the completionToken is got.
                // On the UI thread, EndInvoke runs the queued StartWaiting if it has not run yet,
                // so the animation is showing before this method returns.
                waitingDelegate d = new waitingDelegate(this.StartWaiting);
                IAsyncResult result = this.BeginInvoke(d);   
                _logger.LogInfo("Start calibration print.");
                this.EndInvoke(result);

            }
            
        }

        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        public override bool StartOverVisible
        {
            get
            {
                return false;
            }
        }

        public delegate void waitingDelegate();
        public delegate void OrderFinishHandler(int printResult, bool isHOPError);

        private void StartWaiting()
        {
            if (isWaiting) return;//already waiting
            isWaiting = true;
            this.Cursor = Cursors.WaitCursor;//change to waiting cursor
            string mediaFilename = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetMultiMedia("Setup.Progress");
            mediaFilename = Velneto.RetailPlatform.Config.PathAccessor.Qualify(mediaFilename);
            ProgressAnimation.LoadMovie(0, mediaFilename);
            ProgressAnimation.Loop = true;
            ProgressAnimation.Show();
            ProgressAnimation.Play();

        }

        private void StopWaiting()
        {
            if (!isWaiting) return;//already not waiting.
            ProgressAnimation.Hide();
            ProgressAnimation.Stop();
            this.Cursor = Cursors.Default;//change to default cursor
            isWaiting = false;
        }

        #endregion


        /// <summary>
        /// All members are empty or return true, and it never raises OnOrderFinish, so
        /// controllerOrderFinish is not reached through it.
        /// </summary>
        public class DummyController : KioskFormController, FormCalibrationPrintCalImage.IController2
        {
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }
            #region IController2 Members

            public void EnteringForm()
            {
            }

            public bool MakePrint()
            {
                return true;
            }

            public bool MakePrint(out bool isHOPError)
            {
                isHOPError = false;
                return true;
            }

            public event FormCalibrationPrintCalImage.OrderFinishHandler OnOrderFinish;

            #endregion

            #region IController2 Members

            public bool afterOrderFinish()
            {
                return true;
            }

            public void doOrderComplete()
            {
            }

            public void doOrderCancel()
            {
            }

            public void doOrderFail()
            {
            }

            #endregion
        }

        /// <summary>
        /// Handles the controller's finish event, which may arrive on another thread. It re-posts
        /// itself with both arguments before doing any UI work.
        /// </summary>
        private void controllerOrderFinish(int printResult, bool isHOPError)
        {
            if (this.InvokeRequired)
            {
                OrderFinishHandler d = new OrderFinishHandler(controllerOrderFinish);
                object[] o = new object[2] { printResult, isHOPError };
                this.BeginInvoke(d, o);
                return;
            }
            if (MyController2 != null)
            {
                // Unsubscribes first, so only one finish is handled for this print.
                MyController2.OnOrderFinish -= new FormCalibrationPrintCalImage.OrderFinishHandler(this.controllerOrderFinish);
                StopWaiting();

                KioskMessageBox mb = new KioskMessageBox();
                mb.TextColor = System.Drawing.Color.White;
                mb.LabelDatabaseKeys = "Common.OK";
                mb.ButtonDatabaseKeys = "Dialog.Button.OK";
                mb.BackgroundDatabaseKey = "Dialog.Background.Alert";
                // The message key starts empty and is set only on the HOP branch. mb is shown only
                // there; the other outcomes use DialogCalibrationDoneXL.
                mb.MessageDatabaseKey = "";
                mb.TopMost = true;
                // A HOP error cancels the order before afterOrderFinish is called, so no LUT
                // restore is attempted.
                if (isHOPError)
                {
                    _logger.LogInfo("Reset calibration can't start. Printer is in an error state");
                    mb.MessageDatabaseKey = "PrinterSetup.MessageCalPrinterNotReady";
                    mb.ShowDialog();
                    MyController2.doOrderCancel();
                    return;
                }

                // afterOrderFinish runs for every non-HOP finish. A false result overrides
                // printResult, so even a completed print ends in dialog 4 and doOrderFail.
                bool lutRestored = MyController2.afterOrderFinish();
                if (lutRestored)
                {
                    // 0 completes with no dialog; 1 shows dialog 2 and cancels; any other value,
                    // for example 2 or -1, shows dialog 3 and fails.
                    if (printResult == resultCompleted)
                    {
                        _logger.LogInfo("Calibration print completed.");
                        MyController2.doOrderComplete();

                    }
                    else if (printResult == resultCancelled)
                    {
                        _logger.LogInfo("Calibration print cancelled.");
                        DialogCalibrationDoneXL doneDlg = new DialogCalibrationDoneXL(2, "");
                        doneDlg.BringToFront();
                        doneDlg.ShowDialog();
                        MyController2.doOrderCancel();
                    }
                    else
                    {
                        _logger.LogInfo("Calibration print failed.");
                        DialogCalibrationDoneXL doneDlg = new DialogCalibrationDoneXL(3, "");
                        doneDlg.BringToFront();
                        doneDlg.ShowDialog();
                        MyController2.doOrderFail();
                    }
                }
                else
                {
                    //print completed but old LUT not restored.
                    _logger.LogInfo("Calibration print completed but old LUT was not restrored.");
                    DialogCalibrationDoneXL doneDlg = new DialogCalibrationDoneXL(4, "");
                    doneDlg.BringToFront();
                    doneDlg.ShowDialog();
                    MyController2.doOrderFail();

                    
                }
            }
        }

    }
}
