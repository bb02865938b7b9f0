/*
 * Runs a kiosk setup screen that waits for printer calibration, then starts a blank test print
 * while a looping Flash progress animation plays, and reports the outcome in a message box.
 * KioskViewActivated shows the calibration wait dialog, calls EnteringForm, starts the animation,
 * subscribes to OnOrderFinish and calls MakePrint. When the controller raises OnOrderFinish,
 * controllerOrderFinish moves to the UI thread, unsubscribes, stops the animation, shows a message
 * and calls one of doOrderComplete, doOrderCancel or doOrderFail. If no controller is set and
 * DebugMode is on, a DummyController with empty bodies is used.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Calibration;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Printer
{
	/// <summary>
	/// Summary description for FormSetupBlankTestPrint.
	/// </summary>
	public class FormSetupBlankTestPrint : SetupKioskFormBase, IKioskViewTransition
	{
		/// <summary>
		/// Codes compared against the printResult passed through OnOrderFinish; any value other
		/// than 0 or 1 falls into the failure branch.
		/// </summary>
		public static int resultCompleted = 0;
		public static int resultCancelled = 1;
		public static int resultFailed    = 2;

		private System.ComponentModel.Container components = null;
        private BorderPanel panelMain;
        private BorderPanel panelProgess;
		// this is for animation of Progress Bar
		private AxShockwaveFlashObjects.AxShockwaveFlash ProgressAnimation;
		/// <summary>
		/// Set only by StartWaiting and cleared only by StopWaiting, so repeated calls to either
		/// one return early instead of showing, playing or hiding the animation again.
		/// </summary>
		private bool isWaiting;
        private LoggingHelper _logger = null;

        // Dummy Controller Class
        public class DummyController : KioskFormController, FormSetupBlankTestPrint.IController
        {
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }

            public void EnteringForm()
            {
            }

            /// <summary>
            /// Returns true without raising OnOrderFinish, so with this controller the form stays
            /// in its waiting state with the animation playing.
            /// </summary>
            public bool MakePrint()
            {
                return true;
            }

            public event OrderFinishHandler OnOrderFinish;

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
        }

        // End DummyController

        private DummyController _dummy;

        /// <summary>
        /// Uses the navigator's Controller cast with "as", which yields null when it does not
        /// implement IController. If Controller is null and DebugMode is on, one DummyController is
        /// created on first use and reused afterwards.
        /// </summary>
        private FormSetupBlankTestPrint.IController MyController
        {
            get
            {
                if (Controller == null && DebugMode)
                {
                    if (null == _dummy)
                        _dummy = new DummyController(null);

                    return _dummy;
                }
                else
                    return Controller as FormSetupBlankTestPrint.IController;
            }
        }


		public FormSetupBlankTestPrint(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();

            ButtonPlatformVisible = false;
            _logger = new LoggingHelper("FormSetupBlankTestPrint");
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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormSetupBlankTestPrint));
            this.panelMain = new BorderPanel();
            this.panelProgess = new BorderPanel();
            this.ProgressAnimation = new AxShockwaveFlashObjects.AxShockwaveFlash();
            ((System.ComponentModel.ISupportInitialize)(this.ProgressAnimation)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMain - Includes Background.Setup (matches FormSetupPrinterSelectPrinter)
            // DO NOT MOVE UNLESS MATCHES Right panel of FormSetupPrinterSelectPrinter.cs
            // 
            this.panelMain.DatabaseKey = "Setup.Panel";
            this.panelMain.Location = new System.Drawing.Point(0, 81);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(704, 679);
            this.panelMain.TabIndex = 1;
            // 
            // panelProgess - Includes ProgressBar.AnimationFrame
            //
            this.panelProgess.DatabaseKey = "FormOutputProgress.AnimationFrame";
            this.panelProgess.Location = new System.Drawing.Point(41, 102);
            this.panelProgess.Name = "panelProgess";
            this.panelProgess.Size = new System.Drawing.Size(631, 475);
            this.panelProgess.TabIndex = 2;
            // 
            // ProgressAnimation - this is for Animation of Progress Bar
            // 
            this.ProgressAnimation.Enabled = true;
            this.ProgressAnimation.Location = new System.Drawing.Point(44, 105);
            this.ProgressAnimation.Name = "ProgressAnimation";
            this.ProgressAnimation.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("ProgressAnimation.OcxState")));
            this.ProgressAnimation.Size = new System.Drawing.Size(625, 469);
            this.ProgressAnimation.TabIndex = 3;
            this.ProgressAnimation.Visible = false;
            // 
            // FormSetupBlankTestPrint
            //
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.ProgressAnimation);
            this.Controls.Add(this.panelProgess);
            this.Controls.Add(this.panelMain);
            this.MessageTextKey = "PrinterSetup.FormPrinting";
            this.Name = "FormSetupBlankTestPrint";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupBlankTestPrint";
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.Controls.SetChildIndex(this.panelProgess, 0);
            this.Controls.SetChildIndex(this.ProgressAnimation, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressAnimation)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

		#region IKioskViewTransition
		/// <summary>
		/// Waits for calibration, then starts the blank test print.
		/// </summary>
		public void KioskViewActivated()
		{
			// With no controller, the calibration dialog is not shown and no print starts.
			if (MyController != null)
			{
                {
                    DialogCalibrationWait dialog = new DialogCalibrationWait();
                    dialog.ShowDialog();
                    // The result is read before Dispose so the dialog's answer is kept.
                    bool calibrationFinish = dialog.Result;
                    dialog.Dispose();
                    dialog = null;

                    // When calibration did not finish, an alert is shown and doOrderFail is
                    // called. EnteringForm, the animation and MakePrint are all skipped.
                    if (!calibrationFinish)
                    {
                        KioskMessageBox dlg = new KioskMessageBox();
                        dlg.TextColor = Color.White;
                        dlg.LabelDatabaseKeys = "Common.OK";
                        dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
                        dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
                        dlg.MessageDatabaseKey = "PrinterSetup.MessageCalNotStart";
                        dlg.ShowDialog();
                        dlg.Dispose();
                        dlg = null;

                        MyController.doOrderFail();
                        return;  // cancel EnteringForm and MakePrint.
                    }
                }

				MyController.EnteringForm();

                // The media key is resolved to a file and qualified to a full path before the
                // Flash control loads it into layer 0. Loop keeps it repeating until StopWaiting
                // hides it.
                string animationFile1 = MediaSupport.Instance.GetMultiMedia("Setup.Progress");
                animationFile1 = PathAccessor.Qualify(animationFile1);
                ProgressAnimation.LoadMovie(0, animationFile1);
                ProgressAnimation.Loop = true;
				StartWaiting();

				// set event of order finish after calling EnteringForm().
				// because this controller will be cleared if redirect a form.
				MyController.OnOrderFinish += new OrderFinishHandler(controllerOrderFinish);

                _logger.LogInfo("Start blank test print.");
				// The handler is attached before this call, so a finish event raised during or
				// after MakePrint reaches controllerOrderFinish.
				MyController.MakePrint();
			}
		}
		#endregion


		/// <summary>
		/// Determines if the PreviousButton is Visible
		/// </summary>
		public override bool PreviousVisible
		{
			get { return false;  }
		}

		/// <summary>
		/// Determines if the StartOverButton is Visible
		/// </summary>
		public override bool StartOverVisible
		{
            get { return false; }
		}

		private void StartWaiting()
		{
			if (isWaiting)
				return;
			isWaiting = true;
			Cursor = Cursors.WaitCursor;
			// do animtion of Progress Bar
			ProgressAnimation.Show();
			ProgressAnimation.Play();
		}

		private void StopWaiting()
		{
			if (!isWaiting)
				return;
			// stop animtion of Progress Bar
			ProgressAnimation.Hide();
			ProgressAnimation.Stop();
			Cursor = Cursors.Default;
			isWaiting = false;
		}

		private void controllerOrderFinish(int printResult)
		{
			// The finish event may come from a worker thread. Invoke runs this same method
			// synchronously on the UI thread with the same result, and the return keeps the body
			// from running twice.
			if (this.InvokeRequired)
			{
				OrderFinishHandler del = new OrderFinishHandler(controllerOrderFinish);
				object[] para = new object[] { printResult };
				this.Invoke(del, para);

				return;
			}

			if (MyController != null)
			{
				// Removing a new delegate instance works because delegate equality compares the
				// target and the method. Unsubscribing first means a later finish event does not
				// open a second dialog.
				MyController.OnOrderFinish -= new OrderFinishHandler(controllerOrderFinish);
				StopWaiting();
				MyController.sendMessageResume();

				// do notice
				KioskMessageBox dlg = new KioskMessageBox();
				dlg.TextColor = Color.White;
				dlg.LabelDatabaseKeys = "Common.OK";
				dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
				dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
				dlg.MessageDatabaseKey = "";

				// When this returns true, the message and final call follow printResult. For
				// example, printResult 1 gives the cancel message and doOrderCancel, while 2 or 5
				// gives the fail path. When it returns false, the fail message and doOrderFail are
				// used whatever printResult is.
				bool hasError = MyController.afterOrderFinish();

				if (hasError)
				{
					if (printResult == resultCompleted)
					{
                        _logger.LogInfo("Blank test print completed.");
						dlg.MessageDatabaseKey = "PrinterSetup.MessageBlankTestPrintSuccess";
					}
					else if (printResult == resultCancelled)
					{
                        _logger.LogInfo("Blank test print cancelled.");
						dlg.MessageDatabaseKey = "PrinterSetup.MessageBlankTestPrintCancel";
					}
					else
					{
                        _logger.LogInfo("Blank test print failed.");
						dlg.MessageDatabaseKey = "PrinterSetup.MessagePrintFail";
					}
				}
				else
				{
                    _logger.LogInfo("Blank test print failed.");
					dlg.MessageDatabaseKey = "PrinterSetup.MessagePrintFail";
				}

				// ShowDialog blocks until the user presses OK, so the do* navigation calls run
				// only after the message is dismissed.
				dlg.ShowDialog();
				dlg.Dispose();
				dlg = null;

				// do final back
				if (hasError)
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

		public delegate void OrderFinishHandler(int printResult);

		/// <summary>
		/// The form calls EnteringForm before subscribing to OnOrderFinish and calling MakePrint.
		/// After the event it calls sendMessageResume, then afterOrderFinish, then exactly one of
		/// the three do* methods.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			bool MakePrint();
			event OrderFinishHandler OnOrderFinish; // printResult
			bool afterOrderFinish();
			void doOrderComplete();
			void doOrderCancel();
			void doOrderFail();
			bool sendMessageResume();
		}
	}
}
