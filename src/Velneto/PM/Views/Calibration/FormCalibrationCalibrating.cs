/*
 * Runs one printer calibration pass when the kiosk view is activated. The controller is told the
 * form is entering; if no print scanner is configured, the user is asked for patch numbers. A
 * looping progress animation is then queued. With a scanner, the form subscribes to the
 * controller's scan events and starts a scan; without one, DoCalibration runs on a worker thread.
 * Every result is brought back to the UI thread with BeginInvoke before result dialogs are shown
 * and Complete or FailCloseLoopCal is called. StartWaiting and StopWaiting share the isWaiting
 * flag, so repeated calls do not restart or re-stop the animation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.CalibrationInterface;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using AxShockwaveFlashObjects;

namespace Velneto.PM.Views.Calibration
{
    /// <summary>
    /// The kiosk framework starts the form's work through KioskViewActivated, which
    /// IKioskViewTransition requires.
    /// </summary>
    public class FormCalibrationCalibrating : SetupKioskFormBase, IKioskViewTransition
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Class members

        /// <summary>
        /// The controller may raise this with no thread guarantee, so the handler re-posts itself
        /// to the UI thread.
        /// </summary>
        public delegate void ScanCompleteEventHandler();
        public delegate void ScanErrorEventHandler(string errorMessage);
        /// <summary>
        /// Lets KioskViewActivated queue StartWaiting through BeginInvoke instead of calling it
        /// directly.
        /// </summary>
        public delegate void waitingDelegate();

        #region Access Controller

        /// <summary>
        /// Define it as the specified zone
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            void SetPatchNumber(int patchNumber);
            /// <summary>
            /// A false return means the scan could not start: the form unsubscribes, stops waiting
            /// and calls NavigateOnLostScanner.
            /// </summary>
            bool StartScan();
            /// <summary>
            /// The string "0" means success; any other value is shown in the error dialog and
            /// logged.
            /// </summary>
            string DoCalibration();
            void Complete();
            void FailCloseLoopCal();
            void NavigateOnLostScanner();
            /// <summary>
            /// IsDuplex and DuplexSide pick the patch-number prompt titles and decide whether the
            /// success dialog is shown.
            /// </summary>
            bool IsDuplex
            {
                get;
            }
            DuplexCalibrationInterfaceObject.PageSide DuplexSide
            {
                get;
            }

            event ScanCompleteEventHandler ScanCompleteEvent;
            event ScanErrorEventHandler ScanErrorEvent;
        }
        /// <summary>
        /// A dummy controller that will be used to provide the outer wrapper path
        /// when the form is in debugging state
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            /// <summary>
            /// Each member is a no-op, and nothing here raises the events. Example: with no
            /// scanner, DoCalibration returns "", which is not "0", so FinishCalibration takes its
            /// error branch with dialog code 6.
            /// </summary>
            public DummyController(Navigator navigator) : base(navigator) { }
            public void EnteringForm() { }
            public void SetPatchNumber(int patchNumber) { }
            public bool StartScan() { return true; }
            public string DoCalibration() { return ""; }
            public void Complete() { }
            public void FailCloseLoopCal() { }
            public void NavigateOnLostScanner() { }
            public bool IsDuplex
            {
                get { return false; }
            }
            public DuplexCalibrationInterfaceObject.PageSide DuplexSide
            {
                get { return default(DuplexCalibrationInterfaceObject.PageSide); }
            }

            public event ScanCompleteEventHandler ScanCompleteEvent;
            public event ScanErrorEventHandler ScanErrorEvent;
        }
        /// <summary>
        /// Created lazily by MyController and reused on later reads.
        /// </summary>
        private DummyController _dummy;
        /// <summary>
        /// An acceess to the current controller
        /// </summary>
        private IController MyController
        {
            // The dummy is returned only when no controller is assigned and DebugMode is on.
            // Otherwise the "as" cast yields null if the controller does not implement
            // IController, which is why every caller checks for null.
            get
            {
                // If we are in debugging state and we was not assigned with any controller
                // we'll assign our dummy controller to be used for testing
                if (base.Controller == null && this.DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy;
                }
                else
                    return base.Controller as IController;
            }
        }

        #endregion Access Controller


        /// <summary>
        /// Set by StartWaiting and cleared by StopWaiting, so each of them acts only once per
        /// waiting period.
        /// </summary>
        private bool isWaiting = false;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel panelMain;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel panelProgess;
        private AxShockwaveFlashObjects.AxShockwaveFlash ProgressAnimation;

        /// <summary>
        /// Worker used only when there is no print scanner; it runs ThreadProc.
        /// </summary>
        Thread thread;

        Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        #endregion Class members

        /// <summary>
        /// Each SetChildIndex(..., 0) moves a control to the front, so the last call leaves
        /// ProgressAnimation above panelProgess, which sits above panelMain. The animation starts
        /// hidden until StartWaiting shows it.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormCalibrationCalibrating));
            this.panelMain = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.panelProgess = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.ProgressAnimation = new AxShockwaveFlashObjects.AxShockwaveFlash();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressAnimation)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.DatabaseKey = "Setup.Panel";
            this.panelMain.Location = new System.Drawing.Point(0, 81);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(704, 679);
            this.panelMain.TabIndex = 1;
            // 
            // panelProgess
            // 
            this.panelProgess.DatabaseKey = "FormOutputProgress.AnimationFrame";
            this.panelProgess.Location = new System.Drawing.Point(41, 102);
            this.panelProgess.Name = "panelProgess";
            this.panelProgess.Size = new System.Drawing.Size(631, 475);
            this.panelProgess.TabIndex = 2;
            // 
            // ProgressAnimation
            // 
            this.ProgressAnimation.Enabled = true;
            this.ProgressAnimation.Location = new System.Drawing.Point(44, 105);
            this.ProgressAnimation.Name = "ProgressAnimation";
            this.ProgressAnimation.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("ProgressAnimation.OcxState")));
            this.ProgressAnimation.Size = new System.Drawing.Size(625, 469);
            this.ProgressAnimation.TabIndex = 3;
            this.ProgressAnimation.Visible = false;
            // 
            // FormCalibrationCalibrating
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.ProgressAnimation);
            this.Controls.Add(this.panelProgess);
            this.Controls.Add(this.panelMain);
            this.MessageTextKey = "PrinterSetup.FormCalibrating";
            this.Name = "FormCalibrationCalibrating";
            this.ShowInTaskbar = false;
            this.Text = "FormCalibrationCalibrating";
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.Controls.SetChildIndex(this.panelProgess, 0);
            this.Controls.SetChildIndex(this.ProgressAnimation, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressAnimation)).EndInit();
            this.ResumeLayout(false);
        }

        public FormCalibrationCalibrating(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
                        
            ButtonPlatformVisible = false;

            // The logger name tags every LogInfo line written by this form.
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormCalibrationCalibrating");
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
        

        /// <summary>
        /// Called when the Kiosk view is activated
        /// </summary>
        public void KioskViewActivated()
        {
            if (MyController != null)
            {
                MyController.EnteringForm();

                // Manual patch entry happens only when no print scanner is configured.
                if (PrinterSetupSettings.Instance.HasPrintScanner == false)
                {
                    DialogCalibrationEnterCalNumber _dialogCalibrationEnterCalNumber = new DialogCalibrationEnterCalNumber();

                    if (MyController.IsDuplex == false)
                    {
                        _dialogCalibrationEnterCalNumber.TitleDatabaseKey = "PrinterSetup.EnterPatchNumber";
                    }

                    // A single-sided job gets the plain title and a duplex front side gets the A
                    // title. For a duplex back side, the first prompt keeps the dialog's own
                    // title, and a second prompt titled B follows, so SetPatchNumber is called
                    // twice.
                    if (MyController.IsDuplex == true && MyController.DuplexSide == DuplexCalibrationInterfaceObject.PageSide.FRONT_PAGE_SIDE)
                    {
                        _dialogCalibrationEnterCalNumber.TitleDatabaseKey = "PrinterSetup.EnterPatchNumberA";
                    }

                    // A cancel shows result code 2 and completes the controller. It returns before
                    // any waiting animation or calibration starts.
                    if (_dialogCalibrationEnterCalNumber.ShowDialog() != DialogResult.OK)
                    {
                        _logger.LogInfo("Patch number input canceled by user.");

                        DialogCalibrationDone _dialogCalibrationDone = new DialogCalibrationDone(2, ""); 
                        _dialogCalibrationDone.ShowDialog();

                        MyController.Complete(  );
                        return;
                    }
                    else
                    {
                        MyController.SetPatchNumber(_dialogCalibrationEnterCalNumber.patchNumber);
                    }

                    if (MyController.IsDuplex == true && MyController.DuplexSide == DuplexCalibrationInterfaceObject.PageSide.BACK_PAGE_SIDE)
                    {
                        _dialogCalibrationEnterCalNumber.TitleDatabaseKey = "PrinterSetup.EnterPatchNumberB";

                        if (_dialogCalibrationEnterCalNumber.ShowDialog() != DialogResult.OK)
                        {
                            _logger.LogInfo("Patch number input canceled by user.");

                            DialogCalibrationDone _dialogCalibrationDone = new DialogCalibrationDone(2, ""); 
                            _dialogCalibrationDone.ShowDialog();

                            MyController.Complete(  );
                            return;
                        }
                        else
                        {
                            MyController.SetPatchNumber(_dialogCalibrationEnterCalNumber.patchNumber);
                        }
                    }
                }

                // BeginInvoke posts StartWaiting to the UI message loop, so the animation starts
                // after the message is processed, not during this call.
                waitingDelegate _startWaiting = new waitingDelegate(StartWaiting);
                this.BeginInvoke(_startWaiting);
                
                // start calibration
                if (PrinterSetupSettings.Instance.HasPrintScanner == true)
                {
                    // The handlers are attached before StartScan so that events raised as soon as
                    // the scan begins reach the form.
                    MyController.ScanCompleteEvent += new ScanCompleteEventHandler(MyScanCompleteEvent);
                    MyController.ScanErrorEvent += new ScanErrorEventHandler(MyScanErrorEvent);

                    _logger.LogInfo("Start scanning.");

                    if (MyController.StartScan() == false)
                    {
                        // Removing works with new delegate instances because delegates compare
                        // equal when the target and method match.
                        MyController.ScanCompleteEvent -= new ScanCompleteEventHandler(MyScanCompleteEvent);
                        MyController.ScanErrorEvent -= new ScanErrorEventHandler(MyScanErrorEvent);

                        _logger.LogInfo("Could not start the scan.");
                        StopWaiting();
                        MyController.NavigateOnLostScanner(  );
                    }

                    // The thread will continue while we return now to form life cycle
                    // Note that completed/error event will occur now without our control
                    // on what thread he occures
                }
                else
                {
                    // DoCalibration runs off the UI thread here, so the animation keeps playing
                    // while it works.
                    thread = new Thread(new ThreadStart(ThreadProc));
                    thread.Start();
                }
            }
        }

        /// <summary>
        /// The Previous and Start Over buttons stay hidden while a calibration is in progress.
        /// </summary>
        public override bool PreviousVisible
        {
            get { return false; }
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }



        private void ThreadProc()
        {
            if (MyController != null)
            {
                // The scanner check is repeated here, so ThreadProc does nothing if the setting
                // reads true.
                if (PrinterSetupSettings.Instance.HasPrintScanner == false)
                {
                    _logger.LogInfo("Start calibration for side: " + MyController.DuplexSide.ToString());
                    // do calibration		
                    string _calResult = MyController.DoCalibration();

                    FinishCalibration(_calResult);
                }
            }
        }

        delegate void FinishDelegate(string errorCode);

        /// <summary>
        /// When called from the worker thread, the method re-posts itself with the same errorCode
        /// and returns. The dialogs and controller calls then run only on the UI thread.
        /// </summary>
        private void FinishCalibration(string errorCode)
        {
            if (this.InvokeRequired)
            {
                FinishDelegate d = new FinishDelegate(this.FinishCalibration);
                this.BeginInvoke(d, new object[] { errorCode } );
                return;
            }

            // 0.ToString() is "0", so success is an exact string match. Example: "0" passes, while
            // "" or "12" take the error branch.
            if (errorCode == 0.ToString())
            {
                _logger.LogInfo("Calibration completed for side: " + MyController.DuplexSide.ToString());
                StopWaiting();

                DialogCalibrationDone _dialogCalibrationDone = new DialogCalibrationDone(0, ""); 
                _dialogCalibrationDone.TopMost = true;
                // On a duplex front side no success dialog is shown, and Complete is called
                // straight away. The dialog appears only for single-sided jobs or after the back
                // side.
                if (MyController.IsDuplex == false)
                {
                    _dialogCalibrationDone.ShowDialog();
                }
                else
                {
                    if (MyController.IsDuplex == true && MyController.DuplexSide == DuplexCalibrationInterfaceObject.PageSide.BACK_PAGE_SIDE)
                    {
                        _dialogCalibrationDone.ShowDialog();
                    }
                }

                MyController.Complete();
            }
            else
            {
                _logger.LogInfo("Error occurred when calibrating.");
                StopWaiting();

                // Result code 6 shows the returned error string. Unlike a scanner failure, this
                // path still ends with Complete and not FailCloseLoopCal.
                DialogCalibrationDone _dialogCalibrationDone = new DialogCalibrationDone(6, errorCode); 
                _dialogCalibrationDone.TopMost = true;
                _dialogCalibrationDone.ShowDialog();

                MyController.Complete();
            }
        }

        /// <summary>
        /// The media key is resolved to a file, qualified to a full path and loaded into movie
        /// layer 0 to loop until StopWaiting hides it.
        /// </summary>
        private void StartWaiting()
        {
            if (isWaiting)
                return;

            isWaiting = true;
            this.Cursor = Cursors.WaitCursor;

            string mediaFilePath = MediaSupport.Instance.GetMultiMedia("Setup.Progress");
            mediaFilePath = PathAccessor.Qualify(mediaFilePath);

            ProgressAnimation.LoadMovie(0, mediaFilePath);
            ProgressAnimation.Loop = true;
            ProgressAnimation.Show();
            ProgressAnimation.Play();

        }

        /// <summary>
        /// Hides and stops the animation, clears the flag and restores the default cursor. It has
        /// no effect when waiting was never started.
        /// </summary>
        private void StopWaiting()
        {
            if (isWaiting == false)
                return;

            ProgressAnimation.Hide();
            ProgressAnimation.Stop();
            isWaiting = false;
            this.Cursor = Cursors.Default;
        }


        private void MyScanCompleteEvent()
        {
            // The handler re-posts itself to the UI thread and returns, so everything below runs
            // on the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ScanCompleteEventHandler(this.MyScanCompleteEvent));
                return;
            }

            if (MyController != null)
            {
                _logger.LogInfo("Scan completed for side: " + MyController.DuplexSide.ToString());
                // Both handlers are detached first, so one scan produces at most one calibration
                // through this form.
                MyController.ScanCompleteEvent -= new ScanCompleteEventHandler(MyScanCompleteEvent);
                MyController.ScanErrorEvent -= new ScanErrorEventHandler(MyScanErrorEvent);

                _logger.LogInfo("Start calibration for side: " + MyController.DuplexSide.ToString());

                // do calibration
                string _calResult = MyController.DoCalibration();

                if (_calResult == 0.ToString())
                {
                    _logger.LogInfo("Calibration completed for side: " + MyController.DuplexSide.ToString());
                    StopWaiting();

                    DialogCalibrationDone _dialogCalibrationDone = new DialogCalibrationDone(0, ""); 

                    if (MyController.IsDuplex == false)
                    {
                        _dialogCalibrationDone.ShowDialog();
                    }
                    else
                    {
                        if (MyController.IsDuplex == true && MyController.DuplexSide == DuplexCalibrationInterfaceObject.PageSide.BACK_PAGE_SIDE)
                        {
                            _dialogCalibrationDone.ShowDialog();
                        }
                    }

                    MyController.Complete();
                }
                else
                {
                    _logger.LogInfo("Error occurred when calibrating.");
                    StopWaiting();

                    // Result code 7 shows the calibration result string, and the controller is
                    // told to fail the closed-loop calibration instead of completing it.
                    DialogCalibrationDone _dialogCalibrationDone = new DialogCalibrationDone(7, _calResult); 
                    _dialogCalibrationDone.ShowDialog();

                    MyController.FailCloseLoopCal();
                }
            }
        }

        private void MyScanErrorEvent(string errorMessage)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ScanErrorEventHandler(this.MyScanErrorEvent), new object[] { errorMessage } );
                return;
            }

            if (MyController != null)
            {
                // Both handlers are detached so that a later completion event from the same scan
                // is not handled.
                MyController.ScanCompleteEvent -= new ScanCompleteEventHandler(MyScanCompleteEvent);
                MyController.ScanErrorEvent -= new ScanErrorEventHandler(MyScanErrorEvent);

                _logger.LogInfo("Could not perform the scan. " + errorMessage);

                // Result code 5 is shown without the error text; the errorMessage appears only in
                // the log line above.
                DialogCalibrationDone _dialogCalibrationDone = new DialogCalibrationDone(5, ""); 
                _dialogCalibrationDone.ShowDialog();

                MyController.FailCloseLoopCal();
            }
        }
    }

}
