/*
 * Runs a calibration print from a kiosk view and shows what happened. When the view is activated,
 * KioskViewActivated subscribes to the controller's OnOrderFinish, asks it to print and shows a
 * blocking wait dialog. If that dialog fails, the fail dialog is shown at once; otherwise a
 * looping progress animation starts. When the controller raises OnOrderFinish with a result code
 * and a HOP-error flag, controllerOrderFinish moves onto the UI thread, unsubscribes, stops the
 * animation and calls the controller's complete, cancel or fail method. The controller comes from
 * the base class, or from a shared DummyController when the form is in debug mode and has none.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Media;
using AxShockwaveFlashObjects;

namespace Velneto.PM.Views.Calibration
{
	public class FormCalibrationPrintCalImage : SetupKioskFormBase, IKioskViewTransition
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Result codes that arrive as printResult in controllerOrderFinish. Only 0 and 1 are
        /// matched explicitly; any other value takes the failure branch.
        /// </summary>
        public static int resultCompleted = 0, resultCancelled = 1, resultFailed = 2;

		#region Class members
		#region Access Controller

		/// <summary>
		/// Define it as the specified zone
		/// </summary>
		public interface IController
		{
			void EnteringForm();
            bool MakePrint();

            /// <summary>
            /// Called after the proof is completed, fails, or is cancelled
            /// </summary>
            event OrderFinishHandler OnOrderFinish;
            bool afterOrderFinish();
			void doOrderComplete();
			void doOrderCancel();
			void doOrderFail();
		}
        public interface IController2
        {
            /// <summary>
            /// Same members as IController, plus a MakePrint overload that reports a HOP error
            /// through an out parameter.
            /// </summary>
            void EnteringForm();
            bool MakePrint();
            bool MakePrint(out bool isHOPError);

            /// <summary>
            /// Called after the proof is completed, fails, or is cancelled
            /// </summary>
            event OrderFinishHandler OnOrderFinish;
            bool afterOrderFinish();
            void doOrderComplete();
            void doOrderCancel();
            void doOrderFail();
        }
		/// <summary>
		/// A dummy controller that will be used to provide the outer wrapper path
		/// when the form is in debugging state
		/// </summary>
		public class DummyController : KioskFormController, IController2
		{
            public DummyController(Navigator navigator) : base(navigator) { }
            public void EnteringForm() { }
            public bool MakePrint() { return true; }
            public bool MakePrint(out bool isHOPError) {isHOPError = false; return true; }
            public event OrderFinishHandler OnOrderFinish;
            public bool afterOrderFinish() { return true; }
            public void doOrderComplete() { }
            public void doOrderCancel() { }
            public void doOrderFail() { }
		}
		/// <summary>
		/// Created lazily by the first accessor that needs it and then reused, so every debug-mode
		/// access returns this one instance.
		/// </summary>
		private DummyController _dummy;
		/// <summary>
		/// An acceess to the current controller
		/// </summary>
		private IController MyController
		{
			get
			{
				// If we are in debugging state and we was not assigned with any controller
				// we'll assign our dummy controller to be used for testing
				if (base.Controller == null && this.DebugMode)
				{
					if (_dummy == null)
						_dummy = new DummyController(null);
					return _dummy as IController;
				}
				else
					return base.Controller as IController;
			}
		}
        /// <summary>
        /// Yields null when a controller is assigned but does not implement IController2, so every
        /// caller checks for null before use.
        /// </summary>
        private IController2 MyController2
        {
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
                    return base.Controller as IController2;
            }
        }
		#endregion Access Controller

		/// <summary>
		/// Is the progress animation is open or not
		/// </summary>
		private bool isWaiting = false;
		private AxShockwaveFlashObjects.AxShockwaveFlash ProgressAnimation;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel panelMain;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel panelProgess;
        Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		#endregion

		/// <summary>
		/// Builds the main panel, the progress frame panel and a hidden Flash control laid over the
		/// frame. StartWaiting later makes that control visible.
		/// </summary>
		private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormCalibrationPrintCalImage));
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
            // FormCalibrationPrintCalImage
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.ProgressAnimation);
            this.Controls.Add(this.panelProgess);
            this.Controls.Add(this.panelMain);
            this.MessageTextKey = "PrinterSetup.FormPrinting";
            this.Name = "FormCalibrationPrintCalImage";
            this.ShowInTaskbar = false;
            this.Text = "FormCalibrationPrintCalImage";
            this.Controls.SetChildIndex(this.panelMain, 0);
            this.Controls.SetChildIndex(this.panelProgess, 0);
            this.Controls.SetChildIndex(this.ProgressAnimation, 0);
            ((System.ComponentModel.ISupportInitialize)(this.ProgressAnimation)).EndInit();
            this.ResumeLayout(false);
        }

        public FormCalibrationPrintCalImage(ViewSettings viewSettings): base(viewSettings)
        {
            InitializeComponent();

            ButtonPlatformVisible = false;

            // One logger per form instance; it records each outcome path of the print.
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormCalibrationPrintCalImage");
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
        }

        /// <summary>
        /// Called when the Kiosk view is activated
        /// </summary>
        public void KioskViewActivated()
        {
            if (MyController2 != null)
            {
                this.MyController2.EnteringForm();
                // Subscribe to the order completion event
                MyController2.OnOrderFinish += new OrderFinishHandler(controllerOrderFinish);

                bool isHOPError = false;
                // The return value and out flag are not examined here; the outcome is decided by
                // the wait dialog and later by the OnOrderFinish arguments.
                this.MyController2.MakePrint(out isHOPError);

                DialogCalibrationWait _dialogCalibrationWait = new DialogCalibrationWait();
                // Blocks this method until the dialog closes. A false Result takes the immediate
                // failure path with dialog code 1.
                _dialogCalibrationWait.ShowDialog();
                if (!_dialogCalibrationWait.Result)
                {
                    _logger.LogInfo("Calibration print failed.");

                    DialogCalibrationDone _dialogCalibrationDone = new DialogCalibrationDone(1, "");
                    _dialogCalibrationDone.ShowDialog();
                    MyController2.doOrderFail();
                }
                else
                {
                    waitingDelegate _startWaiting = new waitingDelegate(StartWaiting);
                    // Posts StartWaiting to the form's message queue, so the animation starts
                    // after this method returns rather than inside it.
                    IAsyncResult _iAsyncResult = this.BeginInvoke(_startWaiting);
                    _logger.LogInfo("Start calibration print.");
                    // no EndInvoke: under Mono it waits on the UI thread for the call posted to that same thread, forever
                }

            }
        }

        public delegate void waitingDelegate();

        public override bool PreviousVisible
        {
            get { return false; }
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }
        
        /// <summary>
        /// Loads the movie registered under "Setup.Progress", qualifies it to a full path and plays
        /// it in a loop with a wait cursor until StopWaiting.
        /// </summary>
        private void StartWaiting()
		{
			if (isWaiting)
				return;

			this.Cursor = Cursors.WaitCursor;
			isWaiting = true;
					
			string mediaFilePath = MediaSupport.Instance.GetMultiMedia("Setup.Progress");
			mediaFilePath = PathAccessor.Qualify(mediaFilePath);

			ProgressAnimation.LoadMovie(0, mediaFilePath);
			ProgressAnimation.Loop = true;
			ProgressAnimation.Show();
			ProgressAnimation.Play();
		}
		
		/// <summary>
		/// Undoes StartWaiting: it hides and stops the movie and restores the default cursor, but
		/// only if waiting had started.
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

        /// <summary>
        /// One signature serves both the controller's event and the handler's re-posting of itself
        /// onto the UI thread.
        /// </summary>
        public delegate void OrderFinishHandler(int printResult, bool isHOPError);
        private void controllerOrderFinish(int printResult, bool isHOPError)
        {
            // If we are in a different thread invoke the function in
            // our context
            if (this.InvokeRequired)
            {
                // Re-queues this same handler with the same two arguments on the form's thread and
                // returns. Everything below therefore runs only on the UI thread.
                OrderFinishHandler d = new OrderFinishHandler(this.controllerOrderFinish);
                this.BeginInvoke(d, new object[] { printResult, isHOPError } );
                return;
            }

            // Delete the event handler
            if (MyController2 != null)
            {
			    // Removing a freshly created delegate still detaches the earlier one, because
			    // delegates compare equal by target and method.
			    MyController2.OnOrderFinish -= new OrderFinishHandler(controllerOrderFinish);

                StopWaiting();
                
                // Built once for every outcome, but it is shown only in the HOP-error branch,
                // which sets the message key.
                KioskMessageBox _messageBox = new KioskMessageBox();
                _messageBox.TextColor = Color.White;
                _messageBox.LabelDatabaseKeys = "Common.OK";
                _messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                _messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                _messageBox.MessageDatabaseKey = "";
                _messageBox.TopMost = true;

                // A HOP error wins over everything else: printResult is ignored, afterOrderFinish
                // is never called, and the order is cancelled.
                if (isHOPError)
                {
                    _logger.LogInfo("Reset calibration can't start. Printer is in an error state");
                    _messageBox.MessageDatabaseKey = "PrinterSetup.MessageCalPrinterNotReady";
                    _messageBox.ShowDialog();
                    MyController2.doOrderCancel();
                    return;
                }

                // If this returns false, the print result is overridden. Even a completed print
                // shows dialog code 4 and ends in doOrderFail.
                if (this.MyController2.afterOrderFinish() == true)
                  {
                    // Worked example: 0 completes with no dialog, 1 shows dialog code 2 then
                    // cancels, and 2 or any other value shows dialog code 3 then fails.
                    if (printResult == resultCompleted)
                    {
                        _logger.LogInfo("Calibration print completed.");
		                MyController2.doOrderComplete( );
                    }
                    else if (printResult == resultCancelled)
                    {
                        _logger.LogInfo("Calibration print cancelled.");

			            DialogCalibrationDone _dialogCalibrationDone = new DialogCalibrationDone(2, ""); 
			            _dialogCalibrationDone.BringToFront();
			            _dialogCalibrationDone.ShowDialog();

                        MyController2.doOrderCancel();
                    }
                    else
                    {
                        // printResult == resultFailed:
                        _logger.LogInfo("Calibration print failed.");

			            DialogCalibrationDone _dialogCalibrationDone = new DialogCalibrationDone(3, ""); 
			            _dialogCalibrationDone.BringToFront();
			            _dialogCalibrationDone.ShowDialog();

                        MyController2.doOrderFail();
                    }
                }
                else
                {
                    _logger.LogInfo("Calibration print completed but old LUT was not restrored.");

			        DialogCalibrationDone _dialogCalibrationDone = new DialogCalibrationDone(4, ""); 
			        _dialogCalibrationDone.BringToFront();
			        _dialogCalibrationDone.ShowDialog();

                    MyController2.doOrderFail();
                }
		    }
        }
	}
}
