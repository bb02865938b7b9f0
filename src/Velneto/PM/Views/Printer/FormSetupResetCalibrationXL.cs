/*
 * A kiosk setup screen that asks the operator to confirm a printer calibration reset, runs the
 * reset on a worker thread behind a looping Flash progress animation, and then shows the outcome.
 * KioskViewActivated drives the flow: a confirmation box, then DialogCalibrationWait, then
 * EnteringForm on the controller, then it queues StartWaiting and starts ThreadProc. ThreadProc
 * calls the controller's ResetCalibration and passes the result to FinishResetCalibration. That
 * method moves back to the UI thread, stops the animation, calls sendMessageResume, shows the
 * result and calls Complete. Every controller call goes through MyController2.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using AxShockwaveFlashObjects;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Printer
{
    /// <summary>
    /// XL version of FormSetupResetCalibration
    /// </summary>
    public class FormSetupResetCalibrationXL : SetupKioskFormBaseXL, IKioskViewTransition
    {
        private System.ComponentModel.Container components = null;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel panelProgess;
        private AxShockwaveFlashObjects.AxShockwaveFlash ProgressAnimation;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        /// <summary>
        /// Returns a Dummy 
        /// </summary>
        private DummyController _dummy = null;
        /// <summary>
        /// Resolves the controller on each access. It substitutes a DummyController when no
        /// Controller is attached and DebugMode is on, so the screen can run without the real flow.
        /// </summary>
        private Velneto.PM.Views.Printer.FormSetupResetCalibration.IController2 MyController2
        {
            get
            {
                if (this.Controller == null && DebugMode)
                {
                    // The dummy is created only once, on first use, and later accesses reuse it.
                    if (this._dummy == null)
                    {
                        this._dummy = new DummyController(null);
                    }

                    // The as cast yields null instead of throwing when the object lacks
                    // IController2. KioskViewActivated and ThreadProc test for null before doing
                    // any work.
                    return (this._dummy as Velneto.PM.Views.Printer.FormSetupResetCalibration.IController2);
                }
                // Outside debug mode, or once a Controller is set, this returns that controller
                // cast. The result is null if there is none.
                return this.Controller as Velneto.PM.Views.Printer.FormSetupResetCalibration.IController2;
            }
        }

        public FormSetupResetCalibrationXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Hide the platform button
            ButtonPlatformVisible = false;
            // The logger is created after InitializeComponent, so the designer code never touches
            // it. It must exist before ThreadProc or FinishResetCalibration log.
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSetupResetCalibrationXL");

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetupResetCalibrationXL));
            this.panelProgess = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.ProgressAnimation = new AxShockwaveFlashObjects.AxShockwaveFlash();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressAnimation)).BeginInit();
            this.SuspendLayout();
            // 
            // panelProgess
            // 
            this.panelProgess.DatabaseKey = "FormOutputProgress.AnimationFrame";
            this.panelProgess.Location = new System.Drawing.Point(431, 368);
            this.panelProgess.Name = "panelProgess";
            this.panelProgess.Size = new System.Drawing.Size(631, 475);
            this.panelProgess.TabIndex = 2;
            // 
            // ProgressAnimation
            // 
            this.ProgressAnimation.Enabled = true;
            this.ProgressAnimation.Location = new System.Drawing.Point(434, 371);
            this.ProgressAnimation.Name = "ProgressAnimation";
            this.ProgressAnimation.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("ProgressAnimation.OcxState")));
            this.ProgressAnimation.Size = new System.Drawing.Size(625, 469);
            this.ProgressAnimation.TabIndex = 3;
            this.ProgressAnimation.Visible = false;
            // 
            // FormSetupResetCalibrationXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.ProgressAnimation);
            this.Controls.Add(this.panelProgess);
            this.MessageTextKey = "PrinterSetup.FormResetCal";
            this.Name = "FormSetupResetCalibrationXL";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupResetCalibrationXL";
            this.Controls.SetChildIndex(this.panelProgess, 0);
            this.Controls.SetChildIndex(this.ProgressAnimation, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressAnimation)).EndInit();
            this.ResumeLayout(false);

        }

        #region IKioskViewTransition Members
        public void KioskViewActivated()
        {
            // If no controller resolves, activation shows nothing and starts no reset.
            if (MyController2 != null)
            {
                KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
                messageBox.TextColor = Color.White;
                messageBox.LabelDatabaseKeys = "Common.Yes,Common.No";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.Yes,Dialog.Button.Cancel";
                messageBox.MessageDatabaseKey = "PrinterSetup.MessageResetCal";
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBox.ShowDialog();
                int code = messageBox.ButtonPressed;
                // ButtonPressed is read before Dispose because the box is released right after.
                messageBox.Dispose();
                messageBox = null;
                // A ButtonPressed of 1 ends the form through Complete without resetting. Any other
                // value goes on to the wait dialog.
                if (code == 1)
                {
                    MyController2.Complete();
                }
                else
                {

                    Velneto.PM.Views.Calibration.DialogCalibrationWait form = new Velneto.PM.Views.Calibration.DialogCalibrationWait();
                    form.ShowDialog();
                    // If the wait dialog reports false, an OK box is shown and the form completes
                    // early. No worker thread is started in that case.
                    if (form.Result == false)
                    {
                        KioskMessageBoxXL messageBox1 = new KioskMessageBoxXL();
                        messageBox1.TextColor = Color.White;
                        messageBox1.LabelDatabaseKeys = "Common.OK";
                        messageBox1.ButtonDatabaseKeys = "Dialog.Button.OK";
                        messageBox1.BackgroundDatabaseKey = "Dialog.Background.Alert";
                        messageBox1.MessageDatabaseKey = "PrinterSetup.MessageCalNotStart";
                        messageBox1.ShowDialog();
                        messageBox1.Dispose();
                        messageBox1 = null;
                        MyController2.Complete();
                        return;
                    }
                    MyController2.EnteringForm();
                    waitingDelegate handle = new waitingDelegate(StartWaiting);
                    // BeginInvoke posts StartWaiting to the UI thread's queue, and it runs after
                    // this handler returns. The worker's finish callback is posted later, so
                    // StopWaiting always runs after StartWaiting.
                    this.BeginInvoke(handle);
                    thread = new Thread(new ThreadStart(ThreadProc));
                    // The reset runs off the UI thread, so the dialog loop and the animation keep
                    // running while ResetCalibration blocks.
                    thread.Start();
                }
            }
        }
        #endregion IKioskViewTransition Members

        #region cancel/startover

        /// <summary>
        /// Both navigation overrides return false unconditionally, for the whole life of this form,
        /// including while the reset runs.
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
        /// Runs on the worker thread. It waits for the controller's blocking ResetCalibration, then
        /// hands both flags to FinishResetCalibration, which handles the move to the UI thread.
        /// </summary>
        private void ThreadProc()
        {
            if (MyController2 != null)
            {
                _logger.LogInfo("Start resetting calibration.");
                bool is_hop_error = false;
                bool success = MyController2.ResetCalibration(out is_hop_error);
                FinishResetCalibration(success, is_hop_error);
            }
        }
        public delegate void waitingDelegate();
        private Thread thread;
        /// <summary>
        /// Guards StartWaiting and StopWaiting so that a repeated call is a no-op. It is only read
        /// and written on the UI thread.
        /// </summary>
        private bool isWaiting;
        private void StartWaiting()
        {
            if (isWaiting)
            {
                return;
            }

            isWaiting = true;
            this.Cursor = Cursors.WaitCursor;

            // The media key is looked up and qualified into a path, then loaded into movie layer
            // 0. Loop keeps the animation repeating until StopWaiting hides and stops it.
            string file = MediaSupport.Instance.GetMultiMedia("Setup.Progress");
            file = PathAccessor.Qualify(file);
            ProgressAnimation.LoadMovie(0, file);
            ProgressAnimation.Loop = true;
            ProgressAnimation.Show();
            ProgressAnimation.Play();
        }

        private void StopWaiting()
        {
            if (!isWaiting)
            {
                return;
            }

            ProgressAnimation.Hide();
            ProgressAnimation.Stop();
            this.Cursor = Cursors.Default;
            isWaiting = false;
        }

        private delegate void FinishDelegate(bool success, bool isHOPError);
        private void FinishResetCalibration(bool success, bool isHOPError)
        {
            // When called from the worker, the method re-posts itself to the UI thread with the
            // same arguments and returns. For example, a call with (false, true) from ThreadProc
            // comes back on the UI thread as a second call and takes the else branch.
            if (this.InvokeRequired)
            {
                FinishDelegate handle = new FinishDelegate(FinishResetCalibration);
                this.BeginInvoke(handle, success, isHOPError);
            }
            else
            {
                StopWaiting();
                // sendMessageResume is called before any dialog appears. Its return value is
                // ignored.
                MyController2.sendMessageResume();

                KioskMessageBoxXL msgBox = new KioskMessageBoxXL();
                msgBox.TextColor = Color.White;
                msgBox.LabelDatabaseKeys = "Common.OK";
                msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                msgBox.MessageDatabaseKey = "";
                // TopMost keeps the result box above the form and its animation.
                msgBox.TopMost = true;
                if (success == true)
                {
                    _logger.LogInfo("Reset calibration completed.");
                    msgBox.MessageDatabaseKey = "PrinterSetup.MessageResetSuccess";
                    msgBox.ShowDialog();
                }
                else
                {
                    // On failure, isHOPError picks the message. With success=false and
                    // isHOPError=true, the key is PrinterSetup.MessageCalPrinterNotReady. With
                    // both false, it is PrinterSetup.MessageResetFail.
                    if (isHOPError)
                    {
                        _logger.LogInfo("Reset calibration can't start. Printer is in an error state");
                        msgBox.MessageDatabaseKey = "PrinterSetup.MessageCalPrinterNotReady";

                    }
                    else
                    {
                        _logger.LogInfo("Reset calibration failed.");
                        msgBox.MessageDatabaseKey = "PrinterSetup.MessageResetFail";
                    }
                    msgBox.ShowDialog();
                }
                // Complete runs after the result box closes, in all three outcomes.
                MyController2.Complete();
            }
        }


        #region Inner type DummyController

        /// <summary>
        /// A stub controller whose members do nothing. Both ResetCalibration overloads report
        /// success at once, and isHOPError comes out false, so a debug run ends with the success
        /// message.
        /// </summary>
        public class DummyController : KioskFormController, FormSetupResetCalibration.IController
        {
            /// <summary>
            /// MyController2 constructs it with a null navigator.
            /// </summary>
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }
            #region IController Members
            public void EnteringForm()
            {
            }

            /// <summary>
            /// The parameterless overload exists only to satisfy IController. It always returns
            /// true.
            /// </summary>
            [Obsolete("IController.ResetCalibration() is deprecated - please use IController2.ResetCalibration(out bool isHOPError) instead")]
            public bool ResetCalibration()
            {
                return true;
            }
            public bool ResetCalibration(out bool isHOPError)
            {
                isHOPError = false;
                return true;
            }

            public bool sendMessageResume()
            {
                return true;
            }

            public void Complete()
            {
            }

            #endregion
        }

        #endregion
    }
}
