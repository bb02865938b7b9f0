/*
 * Runs a printer test print from a kiosk setup screen and turns its outcome into a message and a
 * navigation call. On activation it first shows a calibration wait dialog. If that dialog reports
 * failure, it shows an alert and calls doOrderFail. Otherwise it loads a looping progress movie
 * and shows it with a wait cursor, subscribes to the controller's OnOrderFinish event and calls
 * MakePrint. When the event arrives, controllerOrderFinish moves to the UI thread, stops the
 * animation, asks the controller to resume and finish, shows a message chosen from the result code
 * and then calls doOrderComplete, doOrderCancel or doOrderFail. In debug mode with no controller
 * set, a do-nothing DummyController stands in.
 */
using System;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Printer
{
	public class FormSetupGreetingCardTestPrint : SetupKioskFormBase, IKioskViewTransition
	{		
		private System.ComponentModel.Container components = null;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel panelMain;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel panelProgess;
		private AxShockwaveFlashObjects.AxShockwaveFlash ProgressAnimation;
		#region Virtual Controller
		private DummyController _dummy;
		/// <summary>
		/// In debug mode with no controller, one DummyController is created lazily and reused on
		/// every read. Otherwise base.Controller is cast with "as", so a controller that does not
		/// implement IController yields null, and both KioskViewActivated and controllerOrderFinish
		/// then do nothing.
		/// </summary>
		private IController MyController
		{
			get 
			{
				if (base.Controller == null && base.DebugMode)
				{
					if(_dummy == null)
						_dummy = new DummyController(null);
					return _dummy;
				}
				else
					return base.Controller as IController;
			}
		}
		#endregion

		public FormSetupGreetingCardTestPrint(ViewSettings viewSettings) : base(viewSettings)
		{			
			InitializeComponent();
			base.ButtonPlatformVisible = false;
			_logger = new LoggingHelper(nameof(FormSetupGreetingCardTestPrint));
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormSetupGreetingCardTestPrint));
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
			// FormSetupGreetingCardTestPrint
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.ProgressAnimation);
			this.Controls.Add(this.panelProgess);
			this.Controls.Add(this.panelMain);
			this.MessageTextKey = "PrinterSetup.FormPrinting";
			this.Name = "FormSetupGreetingCardTestPrint";
			this.ShowInTaskbar = false;
			this.Text = "FormSetupGreetingCardTestPrint";
			this.Controls.SetChildIndex(this.panelMain, 0);
			this.Controls.SetChildIndex(this.panelProgess, 0);
			this.Controls.SetChildIndex(this.ProgressAnimation, 0);
			((System.ComponentModel.ISupportInitialize)(this.ProgressAnimation)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region IKioskViewTransition Members
		/// <summary>
		/// Calibration is checked first. The progress animation, the event subscription and
		/// MakePrint are reached only when the calibration dialog's Result is true.
		/// </summary>
		public void KioskViewActivated()
		{
			if(MyController != null)
			{
				//check if calibration printed
				Velneto.PM.Views.Calibration.DialogCalibrationWait dlgCalWait = new Velneto.PM.Views.Calibration.DialogCalibrationWait();
				dlgCalWait.ShowDialog();
				bool calOk = dlgCalWait.Result;
				// The dialog is disposed only after Result has been read from it.
				dlgCalWait.Dispose();
				dlgCalWait = null;

				if(!calOk)
				{
					KioskMessageBox kmb = new KioskMessageBox();
					kmb.TextColor = System.Drawing.Color.White;
					kmb.LabelDatabaseKeys   = "Common.OK";
					kmb.ButtonDatabaseKeys  = "Dialog.Button.OK";
					kmb.BackgroundDatabaseKey = "Dialog.Background.Alert";   
					kmb.MessageDatabaseKey  = "PrinterSetup.MessageCalNotStart";
					kmb.ShowDialog();
					kmb.Dispose();
					kmb = null;

					//move to next screen
					MyController.doOrderFail();
					return; 
				}

				//get the progress animation
				MyController.EnteringForm();
				string strPathMedia1 = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetMultiMedia("Setup.Progress");
				strPathMedia1 = Velneto.RetailPlatform.Config.PathAccessor.Qualify(strPathMedia1);
				// The movie is loaded into layer 0 from the qualified media path. Loop keeps it
				// repeating until StopWaiting hides and stops it.
				this.ProgressAnimation.LoadMovie(0, strPathMedia1);
				this.ProgressAnimation.Loop = true;

				this.StartWaiting();
				// The handler is attached before MakePrint, so a finish event raised during that
				// call still reaches this form. Each activation adds one subscription, and
				// controllerOrderFinish removes it.
				MyController.OnOrderFinish +=new OrderFinishHandler(this.controllerOrderFinish);

				_logger.LogInfo("Start greeting card test print.");
				// The boolean returned by MakePrint is not used; the outcome reaches this form
				// only through OnOrderFinish.
				MyController.MakePrint();
			}
		}
		/// <summary>
		/// This property and StartOverVisible return false, which keeps the previous and start-over
		/// choices hidden on this screen.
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
		/// isWaiting makes StartWaiting and StopWaiting idempotent, so a repeated call does not
		/// restart or re-hide the animation.
		/// </summary>
		private bool isWaiting = false;
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

		private void StartWaiting()
		{
			if ( this.isWaiting == true) return;
			this.isWaiting = true;

			this.Cursor = Cursors.WaitCursor;
			this.ProgressAnimation.Show();
			this.ProgressAnimation.Play();
		}

		private void StopWaiting()
		{
			if (this.isWaiting == false) return;
			this.ProgressAnimation.Hide();
			this.ProgressAnimation.Stop();
			this.Cursor = Cursors.Default;
			this.isWaiting = false;
		}

		/// <summary>
		/// Only 0 and 1 are tested in controllerOrderFinish. Any other value, such as 2 or 7, takes
		/// the failure branch.
		/// </summary>
		public static int resultCompleted = 0;
		public static int resultCancelled = 1;
		public static int resultFailed = 2;

		private void controllerOrderFinish(int printResult)
		{
			// The event can be raised off the UI thread. Invoke re-enters this method on the UI
			// thread with printResult boxed in a one-element array and blocks until it finishes;
			// the original call then returns.
			if (InvokeRequired)
			{
				OrderFinishHandler o= new OrderFinishHandler(this.controllerOrderFinish);
				object [] a=new object[1];
				a[0]=printResult;
				this.Invoke(o, a); 
				return;
			}

			if(MyController != null)
			{
				//stop show progress animation, stop hide form
				MyController.OnOrderFinish -=new OrderFinishHandler(this.controllerOrderFinish);
				StopWaiting();

				//send message to resume print queue
				MyController.sendMessageResume();

				//pop up message dialog box
				KioskMessageBox dlgMessage = new KioskMessageBox();
				dlgMessage.TextColor = System.Drawing.Color.White;
				dlgMessage.LabelDatabaseKeys   = "Common.OK";
				dlgMessage.ButtonDatabaseKeys  = "Dialog.Button.OK";
				dlgMessage.BackgroundDatabaseKey = "Dialog.Background.Alert"; 
				dlgMessage.MessageDatabaseKey = "";

				// A false result overrides printResult. With printResult 0 and afterOrderFinish
				// false, the user still sees the print-fail message and doOrderFail is called.
				bool bPauseQueueOK = MyController.afterOrderFinish();
				if(bPauseQueueOK)
				{
					if(printResult == resultCompleted)
					{
						_logger.LogInfo("Greeting Card test print completed.");
						dlgMessage.MessageDatabaseKey = "PrinterSetup.MessageGreetingcardTestPrintSuccess";
					}
					else if(printResult == resultCancelled)
					{
						_logger.LogInfo("Greeting Card test print cancelled.");
						dlgMessage.MessageDatabaseKey = "PrinterSetup.MessageGreetingCardTestPrintCancel";
					}
					else 
					{
						_logger.LogInfo("Greeting Card test print failed.");
						dlgMessage.MessageDatabaseKey  = "PrinterSetup.MessagePrintFail";
					}
				}
				else
				{
					_logger.LogInfo("Greeting Card test print failed.");
					dlgMessage.MessageDatabaseKey  = "PrinterSetup.MessagePrintFail";
				}
			
				// ShowDialog blocks, so navigation happens only after the user dismisses the
				// message.
				dlgMessage.ShowDialog();
				dlgMessage.Dispose();
				dlgMessage = null;

				//move to next screen
				if(bPauseQueueOK)
				{
					if(printResult == resultCompleted)
						MyController.doOrderComplete();
					else if(printResult == resultCancelled)
						MyController.doOrderCancel();
					else 
						MyController.doOrderFail();
				}
				else
					MyController.doOrderFail();
			}
		}
		#region dummy and controller interface
		/// <summary>
		/// Every member does nothing or returns true, and OnOrderFinish is never raised. In debug
		/// mode, the animation therefore keeps playing after MakePrint.
		/// </summary>
		public class DummyController: KioskFormController, IController
		{
			#region IMyController Members

			public DummyController(Navigator navigator) : base(navigator)
			{
			}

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
			{ }
			
			public void doOrderCancel()
			{ }

			public void doOrderFail()
			{ }

			public bool sendMessageResume()
			{
				return true;
			}
			#endregion	
			#region IMyController Members

			public event OrderFinishHandler OnOrderFinish;

			#endregion
		}

		/// <summary>
		/// This is the full set of controller calls the form makes. A controller must implement it,
		/// or MyController returns null.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			bool MakePrint();
			event OrderFinishHandler OnOrderFinish;
			bool afterOrderFinish();
			void doOrderComplete();
			void doOrderCancel();
			void doOrderFail();
			bool sendMessageResume();
		}

		/// <summary>
		/// The int is compared against resultCompleted and resultCancelled; any other value counts
		/// as failure.
		/// </summary>
		public delegate void OrderFinishHandler(int printResult);
		#endregion
	}
}
