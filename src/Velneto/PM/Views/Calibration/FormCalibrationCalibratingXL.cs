/*
 * Runs the calibrating step. Without a print scanner it asks for one patch number, or two for a
 * duplex second side, then runs DoCalibration on a worker thread. With a scanner it subscribes to
 * the controller's scan events and starts a scan, and the completion handler then runs
 * DoCalibration. Both paths start the progress animation through BeginInvoke and end in a result
 * dialog followed by Complete or FailCloseLoopCal. Callbacks from the worker or the scan events
 * re-post themselves to the UI thread before touching controls, and isWaiting keeps the animation
 * start and stop from repeating.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using Velneto.PM.CalibrationInterface;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Calibration
{
    public class FormCalibrationCalibratingXL : SetupKioskFormBaseXL, IKioskViewTransition 
    {
        // Presentation Controller

        private FormCalibrationCalibrating.IController MyController
        {
            // Yields null when the assigned controller does not implement this interface, which is
            // why each entry point checks MyController for null first.
            get
            {
                return Controller as FormCalibrationCalibrating.IController;
            }
        }

        private System.ComponentModel.Container components = null;
        private BorderPanel panelProgess;
        private AxShockwaveFlashObjects.AxShockwaveFlash ProgressAnimation;
        private bool isWaiting = false;// to indicate the progress animation state
        /// <summary>
        /// Worker that runs ThreadProc; it is created only on the path without a print scanner.
        /// </summary>
        private Thread thread = null;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        public FormCalibrationCalibratingXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormCalibrationCalibratingXL");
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCalibrationCalibratingXL));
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
            this.ProgressAnimation.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("ProgressAnimation.OcxState")));
            this.ProgressAnimation.Size = new System.Drawing.Size(625, 469);
            this.ProgressAnimation.TabIndex = 3;
            this.ProgressAnimation.Visible = false;
            // 
            // FormCalibrationCalibratingXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.ProgressAnimation);
            this.Controls.Add(this.panelProgess);
            this.MessageTextKey = "PrinterSetup.FormCalibrating";
            this.Name = "FormCalibrationCalibratingXL";

            this.ShowInTaskbar = false;
            this.Text = "FormCalibrationCalibratingXL";
            this.Controls.SetChildIndex(this.panelProgess, 0);
            this.Controls.SetChildIndex(this.ProgressAnimation, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressAnimation)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// Entry point when the view is shown. Patch number prompts, if any, run modally here
        /// before the animation and the calibration or scan are started.
        /// </summary>
        public void KioskViewActivated()
        {
            if( MyController != null)
            {
                MyController.EnteringForm();
                // Without a print scanner, the operator types the patch numbers on the numeric
                // dialog.
                if (!Velneto.PM.AppObjects.PrinterSetupSettings.Instance.HasPrintScanner)
                {
                    DialogCalibrationEnterCalNumberXL getCalNumberDlg = new DialogCalibrationEnterCalNumberXL();
                    // Simplex uses the plain title and a duplex first side uses the A title. For a
                    // duplex second side neither branch sets a title, so the first prompt keeps
                    // the dialog's default title.
                    if (!MyController.IsDuplex)
                    {
                        getCalNumberDlg.TitleDatabaseKey = "PrinterSetup.EnterPatchNumber";
                    }
                    if (MyController.IsDuplex && MyController.DuplexSide == DuplexCalibrationInterfaceObject.PageSide.FirstPage)
                    {
                        getCalNumberDlg.TitleDatabaseKey = "PrinterSetup.EnterPatchNumberA";
                    }
                    // Cancelling shows result dialog 2 and completes the step without any
                    // calibration.
                    if (getCalNumberDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    {
                        _logger.LogInfo("Patch number input canceled by user.");
                        DialogCalibrationDoneXL errorDlg = new DialogCalibrationDoneXL(2, "");
                        errorDlg.ShowDialog();
                        MyController.Complete();
                        return;
                    }
                    // The first accepted number is stored at once. For a duplex second side, the
                    // same dialog instance is shown again under the B title, and its second
                    // accepted value is passed by another SetPatchNumber call.
                    MyController.SetPatchNumber(getCalNumberDlg.patchNumber);
                    if (MyController.IsDuplex && MyController.DuplexSide == DuplexCalibrationInterfaceObject.PageSide.SecondPage)
                    {
                        getCalNumberDlg.TitleDatabaseKey = "PrinterSetup.EnterPatchNumberB";
                        if (getCalNumberDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        {
                            _logger.LogInfo("Patch number input canceled by user.");
                            DialogCalibrationDoneXL errorDlg = new DialogCalibrationDoneXL(2, "");
                            errorDlg.ShowDialog();
                            MyController.Complete();
                            return;
                        }
                        MyController.SetPatchNumber(getCalNumberDlg.patchNumber);
                    }
                }
                // Called on the UI thread, BeginInvoke queues StartWaiting on the message loop, so
                // the animation starts after this method returns rather than inline.
                waitingDelegate d = new waitingDelegate(this.StartWaiting);
                    this.BeginInvoke(d);
                    if (Velneto.PM.AppObjects.PrinterSetupSettings.Instance.HasPrintScanner)
                    {
                        // Handlers are attached before StartScan so that events raised by the scan
                        // reach this form.
                        MyController.ScanCompleteEvent += new FormCalibrationCalibrating.ScanCompleteEventHandler(this.MyScanCompleteEvent);
                        MyController.ScanErrorEvent += new FormCalibrationCalibrating.ScanErrorEventHandler(this.MyScanErrorEvent);
                        _logger.LogInfo("Start scanning.");
                        if (!MyController.StartScan())
                        {
                            // When the scan cannot start, both handlers are removed by creating
                            // equal delegates, because delegate equality compares the target and
                            // the method. The animation is then stopped and the controller
                            // navigates away.
                            MyController.ScanCompleteEvent -= new FormCalibrationCalibrating.ScanCompleteEventHandler(this.MyScanCompleteEvent);
                            MyController.ScanErrorEvent -= new FormCalibrationCalibrating.ScanErrorEventHandler(this.MyScanErrorEvent);
                            _logger.LogInfo("Could not start the scan.");
                            StopWaiting();
                            MyController.NavigateOnLostScanner();
                            return;
                        }

                    }
                    else
                    {
                        // DoCalibration runs on this worker, so the UI thread stays free to play
                        // the animation while calibration blocks.
                        thread = new Thread(new ThreadStart(ThreadProc));
                        thread.Start();
                    }
            }
        }

        /// <summary>
        /// Hides the previous and start-over navigation while this step runs.
        /// </summary>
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
        #endregion


        /// <summary>
        /// Worker thread body. It runs DoCalibration off the UI thread and hands the returned code
        /// string to FinishCalibration, which switches back to the UI thread.
        /// </summary>
        private void ThreadProc()
        {
            if ((this.MyController != null) && (!Velneto.PM.AppObjects.PrinterSetupSettings.Instance.HasPrintScanner))
            {
                _logger.LogInfo("Start calibration for side: " + MyController.DuplexSide.ToString());
                String returncode = MyController.DoCalibration();
                FinishCalibration(returncode);
            }
        }

        private void FinishCalibration(String errorCode)
        {
            // When called from the worker, it re-posts itself to the UI thread with the code
            // packed in a one-element array and returns; the posted call then runs the body below.
            if (this.InvokeRequired)
            {
                FinishDelegate d = new FinishDelegate(FinishCalibration);
                object[] o = new object[1] { errorCode };
                this.BeginInvoke(d, o);
                return;
            }
            // Success is the string "0". Any other string is treated as an error code, which is
            // shown in dialog 6 before Complete.
            if (errorCode == 0.ToString())
            {
                _logger.LogInfo("Calibration completed for side: " + MyController.DuplexSide.ToString());
                StopWaiting();
                DialogCalibrationDoneXL doneDlg = new DialogCalibrationDoneXL(0, "");
                doneDlg.TopMost = true;
                // For duplex, the done dialog appears only after the second side; a successful
                // first side completes without a dialog.
                if (!MyController.IsDuplex)
                {
                    doneDlg.ShowDialog();
                }
                else if (MyController.IsDuplex && MyController.DuplexSide == DuplexCalibrationInterfaceObject.PageSide.SecondPage)
                {
                    doneDlg.ShowDialog();
                }
                MyController.Complete();
                
            }
            else
            {
                _logger.LogInfo("Error occurred when calibrating.");
                StopWaiting();
                DialogCalibrationDoneXL doneDlg = new DialogCalibrationDoneXL(6, errorCode);
                doneDlg.TopMost = true;
                doneDlg.ShowDialog();
                MyController.Complete();
            }
 
        }

        public delegate void waitingDelegate();
        private delegate void FinishDelegate(string errorCode);
        public delegate void ScanCompleteEventHandler();
        /// <summary>
        /// Used by MyScanErrorEvent to re-post itself; its one-string signature must match that
        /// method.
        /// </summary>
        public delegate void ScanErrorEventHandler(string errorMessage);

        /// <summary>
        /// Resolves the Setup.Progress media name to a qualified path, loads it into the animation
        /// control, and plays it in a loop with a wait cursor.
        /// </summary>
        private void StartWaiting()
        {
            // The guard turns a repeated call into a no-op, so the movie is not reloaded.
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

        /// <summary>
        /// Reverses StartWaiting. The guard lets failure paths call it even if the animation never
        /// started.
        /// </summary>
        private void StopWaiting()
        {
            if (!isWaiting) return;//already not waiting.
            ProgressAnimation.Hide();
            ProgressAnimation.Stop();
            this.Cursor = Cursors.Default;//change to default cursor
            isWaiting = false;
        }



        /// <summary>
        /// Raised by the controller when the scan finishes. After the re-post, DoCalibration runs
        /// here on the UI thread rather than on a worker.
        /// </summary>
        private void MyScanCompleteEvent()
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new FormCalibrationCalibrating.ScanCompleteEventHandler(this.MyScanCompleteEvent));
                return;
            }
            if (MyController != null)
            {
                _logger.LogInfo("Scan completed for side: " + MyController.DuplexSide.ToString());
                // Both handlers are removed first, so later scan events no longer reach this form.
                MyController.ScanCompleteEvent -= new FormCalibrationCalibrating.ScanCompleteEventHandler(this.MyScanCompleteEvent);
                MyController.ScanErrorEvent -= new FormCalibrationCalibrating.ScanErrorEventHandler(this.MyScanErrorEvent);
                _logger.LogInfo("Start calibration for side: " + MyController.DuplexSide.ToString());
                string doCalResult = MyController.DoCalibration();
                if (doCalResult == 0.ToString())
                {
                    _logger.LogInfo("Calibration completed for side: " + MyController.DuplexSide.ToString());
                    StopWaiting();
                    DialogCalibrationDoneXL doneDlg = new DialogCalibrationDoneXL(0, "");
                    if (!MyController.IsDuplex)
                    {
                        doneDlg.ShowDialog();
                    }
                    else if (MyController.IsDuplex && MyController.DuplexSide == DuplexCalibrationInterfaceObject.PageSide.SecondPage)
                    {
                        doneDlg.ShowDialog();
                    }
                    MyController.Complete();
                }
                else
                {
                    _logger.LogInfo("Error occurred when calibrating.");
                    StopWaiting();
                    // A failure on this path uses dialog 7 with the returned code and calls
                    // FailCloseLoopCal instead of Complete.
                    DialogCalibrationDoneXL doneDlg = new DialogCalibrationDoneXL(7, doCalResult);
                    doneDlg.ShowDialog();
                    MyController.FailCloseLoopCal();
                }
            }
        }

        /// <summary>
        /// Reports a failed scan with dialog 5 and FailCloseLoopCal. The error message is written
        /// only to the log.
        /// </summary>
        private void MyScanErrorEvent(string errorMessage)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ScanErrorEventHandler(this.MyScanErrorEvent), new object[] { errorMessage });
                return;
            }
            if (MyController != null)
            {
                MyController.ScanCompleteEvent -= new FormCalibrationCalibrating.ScanCompleteEventHandler(this.MyScanCompleteEvent);
                MyController.ScanErrorEvent -= new FormCalibrationCalibrating.ScanErrorEventHandler(this.MyScanErrorEvent);
                _logger.LogInfo("Could not perform the scan. " + errorMessage);
                DialogCalibrationDoneXL errorDlg = new DialogCalibrationDoneXL(5, "");
                errorDlg.ShowDialog();
                MyController.FailCloseLoopCal();
            }
        }

    }
}
