/*
 * Runs a printer test print from a kiosk setup screen. When the view is activated it first shows a
 * calibration wait dialog. If that dialog returns false, it shows an alert and reports failure to
 * the controller. Otherwise it starts a looping Flash progress animation, subscribes to the
 * controller's OnOrderFinish event and calls MakePrint. The event handler moves onto the UI
 * thread, unsubscribes, stops the animation, shows a message picked from the result code and
 * afterOrderFinish, and then calls the matching doOrder method.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using AxShockwaveFlashObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.Media;	//for MultiMedia
using Velneto.RetailPlatform.Config;	//for PathAccessor
using AppObjects = Velneto.PM.AppObjects;
using Velneto.PM.Views;
using Velneto.PM.Views.Printer;
using Velneto.PM.Views.Calibration;

namespace Velneto.PM.Views.Printer
{
	/// <summary>
	/// FormSetupTestPrint.
	/// </summary>
    public class FormSetupTestPrintXL : SetupKioskFormBaseXL, IKioskViewTransition
	{
		/// <summary>
		/// Result codes matched against printResult in controllerOrderFinish; any value other than
		/// 0 or 1 is handled as a failure there.
		/// </summary>
		public static int resultCompleted = 0;
		public static int resultCancelled = 1;
		public static int resultFailed = 2;
		
		private System.ComponentModel.Container components = null;

		private DummyController _dummy;

		#region Controller access
        /// <summary>
        /// Yields null when Controller is not a FormSetupTestPrint.IController and debug mode is
        /// off, and the callers then do nothing.
        /// </summary>
        private FormSetupTestPrint.IController MyController
		{
			get
			{
				// If we are in debug mode return dummy controller if we don't have one already
				if ((Controller == null) && DebugMode)
				{
					if (_dummy == null)
					{
						// Created once and cached, so subscribing and unsubscribing OnOrderFinish
						// both act on the same instance.
						_dummy = new DummyController(null);
					}
					return _dummy;
				}

				// return our real controller
				return Controller as FormSetupTestPrint.IController;			
			}
		}
		#endregion

		#region DummyController 
		/// <summary> A dummy controller for testing purposes</summary>
		public class DummyController : KioskFormController, FormSetupTestPrint.IController
		{
			#region events implementation
			// Event that fires when the print finishes
			public event FormSetupTestPrint.OrderFinishHandler OnOrderFinish;
			#endregion

			#region Controller overload
			// constructor
			public DummyController (Navigator navigator) : base(navigator)
			{
			}
			#endregion

			/// <summary>
			/// The dummy's methods do nothing or return true, and it never raises OnOrderFinish, so
			/// with it the form stays in its waiting state.
			/// </summary>
			public void EnteringForm()
			{
			}
			public bool MakePrint()
			{
				return true;
			}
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
		}	// end of DummyController class
		#endregion

		private BorderPanel panelProgess;
        private AxShockwaveFlash ProgressAnimation;
		/// <summary>
		/// Tracks whether the animation and wait cursor are active, so StartWaiting and StopWaiting
		/// act only once each.
		/// </summary>
		private bool isWaiting = false;

		private LoggingHelper _logger;

        //constructor
        public FormSetupTestPrintXL(ViewSettings viewSettings)
            : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			ButtonPlatformVisible = false;

			_logger = new LoggingHelper("FormSetupTestPrintXL");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetupTestPrintXL));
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
			// FormSetupTestPrintXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.ProgressAnimation);
			this.Controls.Add(this.panelProgess);
			this.MessageTextKey = "PrinterSetup.FormPrinting";
			this.Name = "FormSetupTestPrintXL";
			this.ShowInTaskbar = false;
			this.Text = "FormSetupTestPrint";
			this.Controls.SetChildIndex(this.panelProgess, 0);
			this.Controls.SetChildIndex(this.ProgressAnimation, 0);
			((System.ComponentModel.ISupportInitialize)(this.ProgressAnimation)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		// IKioskViewTransition.KioskViewActivated 
		#region IKioskViewTransition Members
		public void KioskViewActivated()
		{
			if ( MyController != null )
			{
// calibration
				DialogCalibrationWait MyDialogWait = new DialogCalibrationWait();
				MyDialogWait.ShowDialog();
				// Read before Dispose. A false result skips printing and goes straight to
				// doOrderFail.
				Boolean bSelectCancel = MyDialogWait.Result;
				MyDialogWait.Dispose();
				MyDialogWait = null;

				if(bSelectCancel == false)
				{
					// show custom message box
					KioskMessageBoxXL msgCalFail = new KioskMessageBoxXL();
					msgCalFail.TextColor = Color.White;
					msgCalFail.LabelDatabaseKeys = "Common.OK";
					msgCalFail.ButtonDatabaseKeys = "Dialog.Button.OK";
					msgCalFail.BackgroundDatabaseKey = "Dialog.Background.Alert";
					msgCalFail.MessageDatabaseKey = "PrinterSetup.MessageCalNotStart";

					msgCalFail.ShowDialog();
					msgCalFail.Dispose();
					msgCalFail = null;
			
					MyController.doOrderFail();
				}
				else
				{

					MyController.EnteringForm();

					// The media key resolves to a file path, which is qualified and then loaded
					// into Flash layer 0 as a looping movie.
					string sFile = MediaSupport.Instance.GetMultiMedia("Setup.Progress");
					sFile = PathAccessor.Qualify(sFile);
					ProgressAnimation.LoadMovie(0, sFile);
					ProgressAnimation.Loop = true;

					// Started before MakePrint so the animation is already showing while the print
					// runs.
					StartWaiting();

					// Subscribed before MakePrint so that a finish raised during the call still
					// reaches the handler.
					MyController.OnOrderFinish+=new FormSetupTestPrint.OrderFinishHandler(this.controllerOrderFinish);
					_logger.LogInfo("Start test print.");
					// The return value is ignored; the outcome arrives only through OnOrderFinish.
					MyController.MakePrint();
				}
			}
		}

		#endregion	// IKioskViewTransition Members

		#region SetupKioskFormBase overrides

		/// <summary>
		/// Both navigation buttons are hidden, so the controller's doOrder calls are the only way
		/// to leave the screen.
		/// </summary>
		public override bool PreviousVisible
		{
			get { return false; }
		}

		public override bool StartOverVisible
		{
			get { return false; }
		}

		#endregion

		private void StartWaiting()
		{
			// Repeat calls do nothing while already waiting.
			if (isWaiting == true)
				return;

			isWaiting = true;
			this.Cursor = Cursors.WaitCursor;
			ProgressAnimation.Show();
			ProgressAnimation.Play();
		}

		private void StopWaiting()
		{
			if (isWaiting == false)
				return;

			ProgressAnimation.Hide();
			ProgressAnimation.Stop();
			this.Cursor = Cursors.Default;

			isWaiting = false;
		}		

		
		private void controllerOrderFinish(int printResult)
		{
			// The event can arrive on a non-UI thread. Invoke calls this method again
			// synchronously on the UI thread, with printResult boxed as the only argument.
			if (this.InvokeRequired)
			{
				//threading handling
				FormSetupTestPrint.OrderFinishHandler oPrintFinishHandler =
					new FormSetupTestPrint.OrderFinishHandler(this.controllerOrderFinish);
				object[] oParams = new object[1];
				oParams[0] = printResult;
				this.Invoke (oPrintFinishHandler, oParams);
				return;
			}

			
			if ( MyController != null )
			{
				// we no longer need the signal events we recorded earlier
				MyController.OnOrderFinish-=new FormSetupTestPrint.OrderFinishHandler(this.controllerOrderFinish);

				StopWaiting();

				MyController.sendMessageResume();

				KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
				messageBox.TextColor = System.Drawing.Color.White;
				messageBox.LabelDatabaseKeys = "Common.OK";
				messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
				messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				// Placeholder only; every branch below sets the real key.
				messageBox.MessageDatabaseKey = "";

				// A false result overrides printResult. For example, printResult 0 with false
				// still shows MessagePrintFail and ends in doOrderFail.
				bool result = MyController.afterOrderFinish();

                if (result)
                {
                    // For example, printResult 2, or an unknown value such as 5, falls through to
                    // the failure message.
                    if( printResult == resultCompleted )
                    {
                        _logger.LogInfo("Test print completed.");
                        messageBox.MessageDatabaseKey = "PrinterSetup.MessagePrintSuccess";
                    }
                    else if( printResult == resultCancelled )
                    {
                        _logger.LogInfo("Test print cancelled.");
                        messageBox.MessageDatabaseKey = "PrinterSetup.MessagePrintCancel";
                    }
                    else
                    {
                        _logger.LogInfo("Test print failed.");
                        messageBox.MessageDatabaseKey = "PrinterSetup.MessagePrintFail";
                    }
                }
                else
                {
                    _logger.LogInfo("Test print failed.");
                    messageBox.MessageDatabaseKey = "PrinterSetup.MessagePrintFail";
                }

				// The dialog is modal, so the controller's doOrder call runs only after the user
				// closes it.
				messageBox.ShowDialog();
				messageBox.Dispose();
				messageBox = null;

                // Repeats the message decision so the controller action always agrees with the
                // message shown.
                if (result)
                {
					if(printResult == resultCompleted)
                        MyController.doOrderComplete();
                    else if( printResult == resultCancelled)
                        MyController.doOrderCancel();
                    else
						MyController.doOrderFail();
				}
				else
				{
					MyController.doOrderFail();
				}
			}
		}
	}
}
