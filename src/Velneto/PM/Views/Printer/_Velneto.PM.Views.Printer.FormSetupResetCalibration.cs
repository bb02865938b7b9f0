/*
 * Runs a printer calibration reset from a kiosk setup screen: it asks the operator to confirm,
 * shows a calibration-wait dialog, then runs the reset on a worker thread while a looping Flash
 * progress animation plays, and finally reports the outcome in a message box. KioskViewActivated
 * drives the dialogs on the UI thread. ThreadProc calls the controller's ResetCalibration off the
 * UI thread and passes the result to FinishResetCalibration, which moves itself back onto the UI
 * thread through BeginInvoke. The controller comes from the base Controller property, or from a
 * shared DummyController when none is set and DebugMode is on. Each outcome of the confirm, wait
 * and reset steps ends with a call to Complete.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using AxShockwaveFlashObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Calibration;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Printer
{
    public class FormSetupResetCalibration : SetupKioskFormBase, IKioskViewTransition
    {
        public interface IController
        {
            void EnteringForm();
            /// <summary>
            /// IController.ResetCalibration() is deprecated - please use IController2.ResetCalibration(out bool isHOPError) instead
            /// </summary>
            [Obsolete("IController.ResetCalibration() is deprecated - please use IController2.ResetCalibration(out bool isHOPError) instead")]
            bool ResetCalibration();
            bool sendMessageResume();
            void Complete();
        }

        public interface IController2
        {
            void EnteringForm();
            /// <summary>
            /// ResetCalibration() is deprecated - please use ResetCalibration(out bool isHOPError) instead
            /// </summary>
            [Obsolete("ResetCalibration() is deprecated - please use ResetCalibration(out bool isHOPError) instead")]
            bool ResetCalibration();
            /// <summary>
            /// The out flag lets the form tell a failed reset apart from one refused because the
            /// printer is in an error state, as FinishResetCalibration's messages show.
            /// </summary>
            bool ResetCalibration(out bool isHOPError);
            bool sendMessageResume();
            void Complete();
        }

        /// <summary>
        /// Debug-mode controller whose methods do nothing and report success, so the form can run
        /// without a real controller; the out overload always reports no printer error.
        /// </summary>
        public class DummyController : KioskFormController, IController, IController2
        {
            public DummyController(Navigator navigator) : base(navigator) { }
            public void EnteringForm() {}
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
            public bool sendMessageResume() { return true; }
            public void Complete() { }
        }

        public delegate void waitingDelegate();
        /// <summary>
        /// Matches FinishResetCalibration's own signature so that method can re-post itself to the
        /// UI thread.
        /// </summary>
        private delegate void FinishDelegate(bool success, bool isHOPError);

        private Container components = null;
        private BorderPanel panelMain;
        private BorderPanel panelProgess;
        private AxShockwaveFlash ProgressAnimation;
        /// <summary>
        /// Guards StartWaiting and StopWaiting so a repeated call neither reloads nor re-stops the
        /// animation; only touched on the UI thread.
        /// </summary>
        private bool isWaiting;
        private Thread thread;
        private LoggingHelper _logger;

        [Obsolete("IController is deprecated - please use IController2 instead")]
        private IController MyController
        {
            get 
            {
                // Only when no controller is attached and DebugMode is on is the dummy returned;
                // otherwise the cast yields null if Controller lacks the interface.
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                }
                return Controller as IController; 
            }
        }

        private IController2 MyController2
        {
            get
            {
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                }
                return Controller as IController2;
            }
        }

        /// <summary>
        /// Created lazily on first use and then shared by both controller properties, so they
        /// return the same instance.
        /// </summary>
        private DummyController _dummy = null;

        public FormSetupResetCalibration(ViewSettings viewSettings)
            : base(viewSettings)
		{
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            ButtonPlatformVisible = false;
            _logger = new LoggingHelper("FormSetupResetCalibration");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ResourceManager resources = new ResourceManager(typeof(FormSetupResetCalibration));
            panelMain = new BorderPanel();
            panelProgess = new BorderPanel();
            ProgressAnimation = new AxShockwaveFlash();
            ((ISupportInitialize)ProgressAnimation).BeginInit();
            SuspendLayout();
            // 
            // panelMain
            // 
            panelMain.DatabaseKey = "Setup.Panel";
            panelMain.Location = new Point(0, 81);
            panelMain.Name = "panelMain";
            panelMain.Size = new Size(704, 679);
            panelMain.TabIndex = 1;
            // 
            // panelProgess
            // 
            panelProgess.DatabaseKey = "FormOutputProgress.AnimationFrame";
            panelProgess.Location = new Point(41, 102);
            panelProgess.Name = "panelProgess";
            panelProgess.Size = new Size(631, 475);
            panelProgess.TabIndex = 2;
            // 
            // ProgressAnimation
            // 
            ProgressAnimation.Enabled = true;
            ProgressAnimation.Location = new Point(44, 105);
            ProgressAnimation.Name = "ProgressAnimation";
            ProgressAnimation.OcxState = (AxHost.State)resources.GetObject("ProgressAnimation.OcxState");
            ProgressAnimation.Size = new Size(625, 469);
            ProgressAnimation.TabIndex = 3;
            ProgressAnimation.Visible = false;
            // 
            // FormSetupResetCalibration
            // 
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(1024, 768);
            Controls.Add(ProgressAnimation);
            Controls.Add(panelProgess);
            Controls.Add(panelMain);
            MessageTextKey = "PrinterSetup.FormResetCal";
            Name = "FormSetupResetCalibration";
            ShowInTaskbar = false;
            Text = "FormSetupResetCalibration";
            Controls.SetChildIndex(panelMain, 0);
            Controls.SetChildIndex(panelProgess, 0);
            Controls.SetChildIndex(ProgressAnimation, 0);
            ((ISupportInitialize)ProgressAnimation).EndInit();
            ResumeLayout(false);
        }

        /// <summary>
        /// If MyController2 is null, nothing is shown and the form stays as it is.
        /// </summary>
        public void KioskViewActivated()
        {
            if (MyController2 != null)
            {
                KioskMessageBox messageBox = new KioskMessageBox();
                messageBox.TextColor = Color.White;
                messageBox.LabelDatabaseKeys = "Common.Yes,Common.No";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.Yes,Dialog.Button.Cancel";
                messageBox.MessageDatabaseKey = "PrinterSetup.MessageResetCal";
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBox.ShowDialog();

                // Read before Dispose, since the box is released immediately afterwards.
                int iBtn = messageBox.ButtonPressed;

                messageBox.Dispose();
                messageBox = null;

                // A value of 1 skips the reset and completes at once; any other value goes on to
                // the calibration wait dialog.
                if (iBtn == 1)
                {
                    MyController2.Complete();
                }
                else
                {
                    DialogCalibrationWait waitDialog = new DialogCalibrationWait();
                    waitDialog.ShowDialog();

                    // If the wait dialog reports no result, a not-started notice is shown and the
                    // flow completes without resetting.
                    if (!waitDialog.Result)
                    {
                        KioskMessageBox messageBoxNotStart = new KioskMessageBox();
                        messageBoxNotStart.TextColor = Color.White;
                        messageBoxNotStart.LabelDatabaseKeys = "Common.OK";
                        messageBoxNotStart.ButtonDatabaseKeys = "Dialog.Button.OK";
                        messageBoxNotStart.BackgroundDatabaseKey = "Dialog.Background.Alert";
                        messageBoxNotStart.MessageDatabaseKey = "PrinterSetup.MessageCalNotStart";
                        messageBoxNotStart.ShowDialog();

                        messageBoxNotStart.Dispose();
                        messageBoxNotStart = null;

                        MyController2.Complete();
                    }
                    else
                    {
                        // StartWaiting is queued on the UI thread before the worker starts, so any
                        // FinishResetCalibration the worker posts is queued after it and
                        // StopWaiting cannot run before the animation has started.
                        MyController2.EnteringForm();
                        waitingDelegate myDelegate = new waitingDelegate(StartWaiting);
                        BeginInvoke(myDelegate);
                        
                        thread = new Thread(new ThreadStart(ThreadProc));
                        thread.Start();
                        
		            }
                }
            }
        }

        // Disable the "Previous" button.
        public override bool PreviousVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Hidden as well, like the Previous button.
        /// </summary>
        public override bool StartOverVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Runs on the worker thread and blocks for as long as the controller's reset takes; the
        /// result is handed on without touching any controls here.
        /// </summary>
        void ThreadProc()
        {
            if (MyController2 != null)
            {
                _logger.LogInfo("Start resetting calibration.");
                bool bErrorIsHOP = false;
                bool bSuccess = MyController2.ResetCalibration(out bErrorIsHOP);
                FinishResetCalibration(bSuccess, bErrorIsHOP);
            }
        }

        // Progress animation display
        void StartWaiting()
        {
            if (isWaiting)
            {
                return;
            }

            isWaiting = true;
            Cursor = Cursors.WaitCursor;
            // The media path is looked up by key and qualified before loading into layer 0; the
            // movie loops until StopWaiting hides and stops it.
            string filename = MediaSupport.Instance.GetMultiMedia("Setup.Progress");
            filename = PathAccessor.Qualify(filename);
            ProgressAnimation.LoadMovie(0, filename);
            ProgressAnimation.Loop = true;
            ProgressAnimation.Show();
            ProgressAnimation.Play();
        }

        void StopWaiting()
        {
            if (!isWaiting)
            {
                return;
            }

            ProgressAnimation.Hide();
            ProgressAnimation.Stop();
            Cursor = Cursors.Default;
            isWaiting = false;
        }

        void FinishResetCalibration(bool success, bool isHOPError)
        {
            // When called from the worker, InvokeRequired is true: the call is re-posted with its
            // two flags boxed and returns, so everything below runs only on the UI thread.
            if (InvokeRequired)
            {
                BeginInvoke(new FinishDelegate(FinishResetCalibration), new object[] { success, isHOPError });
                return;
            }


            StopWaiting();

            // The animation is stopped first, then the controller is told to resume before any
            // result dialog is shown.
            MyController2.sendMessageResume();

            KioskMessageBox messageBox = new KioskMessageBox();
            messageBox.TextColor = Color.White;
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageBox.MessageDatabaseKey = "";
            // Kept on top so the result box is not hidden behind the kiosk form.
            messageBox.TopMost = true;

            // Success is checked first, so the error flag only matters on failure; for example,
            // success false with isHOPError true shows the printer-not-ready message, while both
            // false shows the failure message.
            if (success)
            {
                _logger.LogInfo("Reset calibration completed.");
                messageBox.MessageDatabaseKey = "PrinterSetup.MessageResetSuccess";
                messageBox.ShowDialog();
            }
            else if (isHOPError)
            {
                _logger.LogInfo("Reset calibration can't start. Printer is in an error state");
                messageBox.MessageDatabaseKey = "PrinterSetup.MessageCalPrinterNotReady";
                messageBox.ShowDialog();
            }
            else
            {
                _logger.LogInfo("Reset calibration failed.");
                messageBox.MessageDatabaseKey = "PrinterSetup.MessageResetFail";
                messageBox.ShowDialog();
            }
           
            // Called only after the result dialog has been closed, so the operator always sees the
            // outcome before the flow moves on.
            MyController2.Complete();
        }
    }
}
