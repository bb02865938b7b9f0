/*
 * Drives a greeting card test print on a kiosk setup screen. Activating the view first waits, in a
 * modal dialog, for calibration to start. On failure it shows an alert and reports a failed order
 * to the controller; on success it shows a looping progress animation, hooks the controller's
 * OnOrderFinish event and requests the print. The finish handler moves to the UI thread, detaches
 * itself, stops the animation, shows a message picked from the result code and afterOrderFinish,
 * and after the user closes it calls doOrderComplete, doOrderCancel or doOrderFail. The controller
 * comes from the base form, or in debug mode with none attached, from a nested controller that
 * does nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;


namespace Velneto.PM.Views.Printer
{
    /// <summary>
    /// FormSetupGreetingCardTestPrint
    /// </summary>
    public class FormSetupGreetingCardTestPrintXL : SetupKioskFormBaseXL, IKioskViewTransition
    {
        #region Windows.Forms members

        private System.ComponentModel.Container components = null;

        #endregion

        #region Global Variables

        /// <summary>
        /// Only 0 and 1 are matched in controllerOrderFinish; any other code, 2 among them, is
        /// handled as a failure.
        /// </summary>
        public static int resultCompleted = 0;
        public static int resultCancelled = 1;
        public static int resultFailed = 2;
        #endregion

        /// <summary>
        /// Every member returns true or does nothing, and OnOrderFinish is never raised. With this
        /// controller the animation keeps running after MakePrint.
        /// </summary>
        public class DummyController : KioskFormController, FormSetupGreetingCardTestPrint.IController
        {
            #region IController Members

            public DummyController(Navigator navigator) : base(navigator) { }

            public void EnteringForm()
            {
            }

            public bool MakePrint()
            {
                return true;
            }

            public event FormSetupGreetingCardTestPrint.OrderFinishHandler OnOrderFinish;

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

            public bool sendMessageResume()
            {
                return true;
            }
            #endregion
        }

        #region Properties
        private BorderPanel panelProgess;
        private AxShockwaveFlashObjects.AxShockwaveFlash ProgressAnimation;
        private bool isWaiting = false;

        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        // Controller
        DummyController _dummy = null;
        /// <summary>
        /// A null base.Controller with DebugMode on yields a single lazily created DummyController.
        /// In all other cases the result is base.Controller cast with 'as', so a missing controller
        /// or one of another type gives null.
        /// </summary>
        private FormSetupGreetingCardTestPrint.IController MyController
        {
            get
            {
                if (base.Controller == null && base.DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy;
                }
                else
                    return base.Controller as FormSetupGreetingCardTestPrint.IController;
            }
        }



        #endregion

        public FormSetupGreetingCardTestPrintXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();
            ButtonPlatformVisible = false;

            _logger = new LoggingHelper("FormSetupGreetingCardTestPrintXL");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetupGreetingCardTestPrintXL));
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
            // FormSetupGreetingCardTestPrintXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.ProgressAnimation);
            this.Controls.Add(this.panelProgess);
            this.MessageTextKey = "PrinterSetup.FormPrinting";
            this.Name = "FormSetupGreetingCardTestPrintXL";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupGreetingCardTestPrint";
            this.Controls.SetChildIndex(this.panelProgess, 0);
            this.Controls.SetChildIndex(this.ProgressAnimation, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressAnimation)).EndInit();
            this.ResumeLayout(false);

        }


        #region IKioskViewTransition members

        public void KioskViewActivated()
        {
            // Start Calibration
            if (MyController != null)
            {
                // ShowDialog blocks until the calibration dialog closes; its Result gates the rest
                // of activation.
                Velneto.PM.Views.Calibration.DialogCalibrationWait wait = new Velneto.PM.Views.Calibration.DialogCalibrationWait();
                wait.ShowDialog();
                bool result = wait.Result;
                wait.Dispose();
                wait = null;
                if (result == false)
                {
                    KioskMessageBoxXL message = new KioskMessageBoxXL();
                    message.TextColor = Color.White;
                    message.LabelDatabaseKeys = "Common.OK";
                    message.ButtonDatabaseKeys = "Dialog.Button.OK";
                    message.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    message.MessageDatabaseKey = "PrinterSetup.MessageCalNotStart";
                    message.ShowDialog();
                    message.Dispose();
                    message = null;
                    // With calibration not started, the order is failed without EnteringForm or
                    // MakePrint being called.
                    MyController.doOrderFail();
                }
                else
                {
                    MyController.EnteringForm();

                    // The animation file is looked up by media key and turned into a qualified
                    // path, then loaded into layer 0 and set to loop.
                    string aniString = MediaSupport.Instance.GetMultiMedia("Setup.Progress");
                    aniString = Velneto.RetailPlatform.Config.PathAccessor.Qualify(aniString);
                    ProgressAnimation.LoadMovie(0, aniString);
                    ProgressAnimation.Loop = true;
                    StartWaiting();

                    // Hooked before MakePrint so a result raised during that call is not missed.
                    // The handler unhooks itself, so there is one subscription per run.
                    MyController.OnOrderFinish += controllerOrderFinish;
                    _logger.LogInfo("Start greeting card test print.");
                    // The boolean returned here is not used; success or failure arrives later
                    // through OnOrderFinish.
                    MyController.MakePrint();
                }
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
            get { return false; }
        }

        #endregion

        #region Waiting Icon Functions

        private void StartWaiting()
        {
            // Guarded by isWaiting so StartWaiting and StopWaiting each act only on a real change
            // of state.
            if (isWaiting) return;

            isWaiting = true;
            this.Cursor = Cursors.WaitCursor;
            ProgressAnimation.Show();
            ProgressAnimation.Play();
        }

        private void StopWaiting()
        {
            if (!isWaiting) return;

            ProgressAnimation.Hide();
            ProgressAnimation.Stop();
            this.Cursor = Cursors.Default;
            isWaiting = false;
        }

        #endregion

        /// <summary>
        /// May be raised from a worker thread. Invoke then calls this method again on the UI thread
        /// with the same printResult, waiting until it completes, because the controls and dialogs
        /// below must be touched only on that thread.
        /// </summary>
        private void controllerOrderFinish(int printResult)
        {
            if (this.InvokeRequired)
            {
                FormSetupGreetingCardTestPrint.OrderFinishHandler ofh = new FormSetupGreetingCardTestPrint.OrderFinishHandler(controllerOrderFinish);
                this.Invoke(ofh, new object[] { printResult });
            }
            else
            {
                if (MyController != null)
                {
                    // Detaching before anything else keeps further finish events away from this
                    // form.
                    MyController.OnOrderFinish -= controllerOrderFinish;
                    StopWaiting();
                    // The boolean result is not checked.
                    MyController.sendMessageResume();

                    KioskMessageBoxXL message = new KioskMessageBoxXL();
                    message.TextColor = Color.White;
                    message.LabelDatabaseKeys = "Common.OK";
                    message.ButtonDatabaseKeys = "Dialog.Button.OK";
                    message.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    message.MessageDatabaseKey = "";

                    // If this returns false, the fail message and doOrderFail are used whatever
                    // printResult says. For example, printResult 1 with false gives
                    // MessagePrintFail rather than the cancel message.
                    bool bResult = MyController.afterOrderFinish();

                    if (bResult)
                    {
                        if (printResult == resultCompleted)
                        {
                            _logger.LogInfo("Greeting card test print completed.");
                            message.MessageDatabaseKey = "PrinterSetup.MessageGreetingcardTestPrintSuccess";
                        }
                        else if (printResult == resultCancelled)
                        {
                            _logger.LogInfo("Greeting card test print cancelled.");
                            message.MessageDatabaseKey = "PrinterSetup.MessageGreetingCardTestPrintCancel";
                        }
                        else
                        {
                            _logger.LogInfo("Greeting card test print failed.");
                            message.MessageDatabaseKey = "PrinterSetup.MessagePrintFail";
                        }
                    }
                    else
                    {
                        _logger.LogInfo("Greeting card test print failed.");
                        message.MessageDatabaseKey = "PrinterSetup.MessagePrintFail";
                    }

                    // The message box is modal, so the controller's completion call waits until
                    // the user presses OK. The same mapping as above applies: 0 calls
                    // doOrderComplete, 1 calls doOrderCancel, anything else calls doOrderFail.
                    message.ShowDialog();
                    message.Dispose();
                    message = null;
                    if (bResult)
                    {
                        if (printResult == resultCompleted)
                        {
                            MyController.doOrderComplete();
                        }
                        else if (printResult == resultCancelled)
                        {
                            MyController.doOrderCancel();
                        }
                        else
                        {
                            MyController.doOrderFail();
                        }
                    }
                    else
                    {
                        MyController.doOrderFail();
                    }
                }
            }
        }
    }
}
