using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

using ApplicationBlocks = Microsoft.ApplicationBlocks;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;


namespace Velneto.DPS.Admin.Printers
{
	/// <summary>
	/// This form is used by various printer setup views.  It will start time consuming print processes
	/// on a background thread and wait for its completion.  The setup maitenance page can display the 
	/// following printer processes in this form:
	///		calibration in progress (calls printer controller's DoCalibration method)
	///		reset factory calibration in progress (calls printer controller's DoResetCalibration method)
	///		print color sample in progress (calls the printer controller's DoPrintTest method)
	/// </summary>
	public class FormSetupPrinterProgress : FormSetupBase, ApplicationBlocks.UIProcess.IKioskViewTransition
	{
		#region Fields

		private LoggingHelper _log = new LoggingHelper("FormSetupPrinterProgress");
		private System.ComponentModel.Container components = null;
		private TransparentLabel txtInstructionTitle;
		private TransparentLabel txtInstructions;
		private ImageBox panelSide;
		private RpMediaElement mediaElement;
		private System.Windows.Forms.Integration.ElementHost elementHost;
		private BorderPanel borderPanel1;

		private System.Windows.Forms.Timer _timerTimeout;
		private bool isHOPError = false;

		/// <summary>
		/// The result of the printer work.
		/// </summary>
		public enum PrinterWorkResult { workCompleted, workCancelled, workFailed };

		public delegate void PrinterWorkFinishedHandler(PrinterWorkResult result);

		/// <summary>
		/// Defines an interface for the controller object to work with
		/// this form.
		/// </summary>
		public interface IController
		{
			void EnteringForm();
			void DoWork();
			
			void CancelWork();
			
			void DoNavigateComplete();
			void DoNavigateCancel();
			
			string GetInstructionsKey();
			string GetErrorTextKey();
			string GetTitle();

			event PrinterWorkFinishedHandler OnPrinterWorkFinished;
		}

		#endregion


		
		#region Constructor

		public FormSetupPrinterProgress(ApplicationBlocks.UIProcess.ViewSettings viewSettings)
			: base(viewSettings)
		{
			InitializeComponent();

			// We want to start the timeout as soon as the form gets loaded.
			// If the printer never returns (e.g. calibration), we don't want to hang UI
			try
			{
				int printTargetTimeout = Cfg.GetInt("CalibrationPrivate", "PrintTargetTimeoutSeconds", 120);

				_timerTimeout = new System.Windows.Forms.Timer();
				// Warning: Timer resolution is in Milliseconds!
				_timerTimeout.Interval = 1000*printTargetTimeout;
				_timerTimeout.Tick += new EventHandler(OnTimerTick);
			}
			catch (Exception ex)
			{
				_log.LogErr("An error occurred while setting up the timer. {0}", ex.ToString());
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				// This Dispose() shouldn't be called normally
				// Instead, DoNavigateCancel() or DoNavigateComplete() should be called.
				// If in case they somehow don't get called, it seems to cause problem with elementHost to not have stop() 
				// called on it for the last time so it keeps on playing the animation.
				// (See: Bugzilla IT #4061)
				// Therefore, MediaElement timeline is never updated after the SetupPrinter page shows the tiff animation.
				// (See: Bugzilla IT #4407)
				// So let's call Dispose() on the object since we are disposing them anyway if that's the case.
				DisposeElementHostControls();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Private Properties

		private IController MyController
		{
			get
			{
				return ( IController )base.Controller;
			}
		}

		#endregion
		

		
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSetupPrinterProgress));
			this.elementHost = new System.Windows.Forms.Integration.ElementHost();
			this.txtInstructionTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.txtInstructions = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.panelSide = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.DatabaseKey = "FormCalibratePrinter.lblTitle";
			this.lblTitle.TextDatabaseKey = "FormCalibratePrinter.lblTitle";
			// 
			// lblSave
			// 
			this.lblSave.DatabaseKey = "FormCalibratePrinter.lblCalibrate";
			this.lblSave.TextDatabaseKey = "FormCalibratePrinter.lblCalibrate";
			// 
			// txtInstructionTitle
			// 
			this.txtInstructionTitle.DatabaseKey = "FormCalibratePrinter.lblInstructions";
			this.txtInstructionTitle.Font = new System.Drawing.Font("Arial", 10F);
			this.txtInstructionTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.txtInstructionTitle.ForeColor = System.Drawing.Color.Black;
			this.txtInstructionTitle.IdentifierForControl = null;
			this.txtInstructionTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.txtInstructionTitle.Location = new System.Drawing.Point(674, 76);
			this.txtInstructionTitle.Name = "txtInstructionTitle";
			this.txtInstructionTitle.Size = new System.Drawing.Size(331, 24);
			this.txtInstructionTitle.StaticContentControl = true;
			this.txtInstructionTitle.TabIndex = 198;
			this.txtInstructionTitle.Text = "label";
			this.txtInstructionTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.txtInstructionTitle.TextAlignLocked = false;
			this.txtInstructionTitle.TextColorKey = null;
			this.txtInstructionTitle.TextDatabaseKey = "FormCalibratePrinter.lblInstructions";
			this.txtInstructionTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.txtInstructionTitle.TextMargin = 0;
			this.txtInstructionTitle.TextOpacity = 255;
			this.txtInstructionTitle.TextTrimming = System.Drawing.StringTrimming.Word;
			this.txtInstructionTitle.TextUseParentText = true;
			this.txtInstructionTitle.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// txtInstructions
			// 
			this.txtInstructions.DatabaseKey = "PrinterCal.PrintRequest";
			this.txtInstructions.Font = new System.Drawing.Font("Arial", 10F);
			this.txtInstructions.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.txtInstructions.ForeColor = System.Drawing.Color.Black;
			this.txtInstructions.IdentifierForControl = null;
			this.txtInstructions.Location = new System.Drawing.Point(686, 115);
			this.txtInstructions.Name = "txtInstructions";
			this.txtInstructions.Size = new System.Drawing.Size(306, 310);
			this.txtInstructions.StaticContentControl = true;
			this.txtInstructions.TabIndex = 190;
			this.txtInstructions.Text = "label";
			this.txtInstructions.TextAlignLocked = false;
			this.txtInstructions.TextColorKey = null;
			this.txtInstructions.TextDatabaseKey = "PrinterCal.PrintRequest";
			this.txtInstructions.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
			this.txtInstructions.TextMargin = 0;
			this.txtInstructions.TextOpacity = 255;
			this.txtInstructions.TextTrimming = System.Drawing.StringTrimming.Word;
			this.txtInstructions.TextUseParentText = true;
			this.txtInstructions.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// panelSide
			// 
			this.panelSide.DatabaseKey = "FormScanFilm.TabBase-long";
			this.panelSide.Location = new System.Drawing.Point(657, 60);
			this.panelSide.Name = "panelSide";
			this.panelSide.Size = new System.Drawing.Size(367, 690);
			this.panelSide.TabIndex = 199;
			// 
			// elementHost
			// 
			this.elementHost.Location = new System.Drawing.Point(28, 68);
			this.elementHost.Name = "elementHost";
			this.elementHost.Size = new System.Drawing.Size(625, 469);
			this.elementHost.TabIndex = 1;
			this.elementHost.Text = "elementHost";
			this.elementHost.Visible = false;
			// 
			// borderPanel1
			// 
			this.borderPanel1.DatabaseKey = "FormScanFilm.InstructionBox";
			this.borderPanel1.Location = new System.Drawing.Point(673, 108);
			this.borderPanel1.Name = "borderPanel1";
			this.borderPanel1.Size = new System.Drawing.Size(333, 317);
			this.borderPanel1.TabIndex = 347;
			// 
			// FormSetupPrinterProgress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.txtInstructions);
			this.Controls.Add(this.borderPanel1);
			this.Controls.Add(this.elementHost);
			this.Controls.Add(this.txtInstructionTitle);
			this.Controls.Add(this.panelSide);
			this.Name = "FormSetupPrinterProgress";
			this.Text = "FormSetupPrinterProgress";
			this.Controls.SetChildIndex(this.lblSave, 0);
			this.Controls.SetChildIndex(this.btnSave, 0);
			this.Controls.SetChildIndex(this.lblCancel, 0);
			this.Controls.SetChildIndex(this.btnCancel, 0);
			this.Controls.SetChildIndex(this.panelSide, 0);
			this.Controls.SetChildIndex(this.txtInstructionTitle, 0);
			this.Controls.SetChildIndex(this.elementHost, 0);
			this.Controls.SetChildIndex(this.rule, 0);
			this.Controls.SetChildIndex(this.lblTitle, 0);
			this.Controls.SetChildIndex(this.borderPanel1, 0);
			this.Controls.SetChildIndex(this.txtInstructions, 0);
			this.ResumeLayout(false);

		}

		#endregion
		
		#region Private Methods

		public void KioskViewActivated()
		{
			try
			{
				MyController.EnteringForm();
				// Update the instruction text (since it could be different depending on what 
				// action to do - cal vs. cal reset)
				txtInstructions.TextDatabaseKey = MyController.GetInstructionsKey();

				lblTitle.TextDatabaseKey = MyController.GetTitle();
				StartWaiting();
				if(!isHOPError)
				{
					StartWork();
				}
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while initializing the form. {0}", ex.ToString());
			}
		}


		/// <summary>
		/// Handles the PrinterWorkFinished event
		/// </summary>
		/// <param name="result">Whether the printer work was completed or cancelled</param>
		private void MyPrinterWorkFinished(PrinterWorkResult result)
		{
			if (InvokeRequired)
			{
				// This method is being called on a different thread (the background thread doing the work)
				// so call the main GUI thread to stop the progress and continue
				BeginInvoke(new PrinterWorkFinishedHandler(MyPrinterWorkFinished), new object[] {result});
				return;
			}

			try
			{
				StopWaiting();

				switch (result)
				{
					case PrinterWorkResult.workCompleted:
						MyController.DoNavigateComplete();
						return;

					case PrinterWorkResult.workCancelled:
						MyController.DoNavigateCancel();
						return;

					case PrinterWorkResult.workFailed:
						// Fall through
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while handling the printer work complete event handler. {0}", ex.ToString());
				// Fall through
			}

			// The printer work failed, so let the user retry or cancel
			RetryOrCancel();
		}
		
		/// <summary>
		/// Handle a timer tick event
		/// </summary>
		/// <param name="myObject"></param>
		/// <param name="myEventArgs"></param>
		private void OnTimerTick(Object myObject, EventArgs myEventArgs)
		{
			try
			{
				StopWaiting();

				// Cancel the background printer work
				MyController.CancelWork();
				RetryOrCancel();
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while handling the timeout timer tick. {0}", ex.ToString());
			}
		}


		/// <summary>
		/// Start the calibration in progress
		/// </summary>
		private void StartWork()
		{
			try
			{
				MyController.OnPrinterWorkFinished += new PrinterWorkFinishedHandler(MyPrinterWorkFinished);
				// Create a thread to do the printer work so we wouldn't block this UI thread
				MyController.DoWork();
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while starting the printer work. {0}", ex.ToString());
			}
		}


		/// <summary>
		/// Show the calibration progress animation.
		/// </summary>
		private void StartWaiting()
		{
			EPXHOPMANAGERLib.IEpxPrinterDeviceInfo printerHopInfo;
			int hopCode = 0;

			try
			{
				// Make sure the HOP is ready and no errors.
				_log.LogWarn(string.Format("ResetCalibration for PrinterPhysicalName: {0}", PrinterSetupSettings.Instance.PrinterPhysicalName));
				printerHopInfo = (EPXHOPMANAGERLib.IEpxPrinterDeviceInfo)PrinterSetupSettings.Instance.PrinterHOPManager;
				string alarmCode = "";
				// US14311 - HOP: Need to log alarm codes when a print calibration fails
				// This line is required for that log.
				printerHopInfo.GetCurrentHopErrorCode(PrinterSetupSettings.Instance.PrinterPhysicalName, ref hopCode, ref alarmCode);
				ApplicationBlocks.UIProcess.KioskMessageBox msg = new ApplicationBlocks.UIProcess.KioskMessageBox();
				msg.TextColor = Color.White;
				msg.LabelDatabaseKeys = "Common.OK";
				msg.ButtonDatabaseKeys = "Dialog.Button.OK";
				msg.BackgroundDatabaseKey = "Dialog.Background.Alert";
				msg.MessageDatabaseKey = "";
				msg.TopMost = true;
				if (hopCode != 600) // KIOSK_DEVICE_HOP_NO_ERR
				{
					// Some kind of error..
					_log.LogErr(string.Format("Cannot calibrate printer when it is not ready -- Hop error code = {0}, Alarm code = '{1}'", hopCode.ToString(), alarmCode));
					msg.MessageDatabaseKey = "PrinterSetup.MessageCalPrinterNotReady";
					msg.ShowDialog();
					isHOPError = true;
					MyController.DoNavigateCancel();			// close form and return to setup screen
					return;
				}
				else
				{
					_log.LogWarn("GetCurrentHopErrorCode = KIOSK_DEVICE_HOP_NO_ERR");
				}
				_timerTimeout.Start();

				if (mediaElement == null)
				{
					mediaElement = new RpMediaElement();
					mediaElement.Height = elementHost.Height;
					mediaElement.Width = elementHost.Width;
				}

				mediaElement.FileName = FlashVars.GetMultiMedia(MediaSupport.Instance, "Setup.Progress");

				elementHost.Child = mediaElement;
				elementHost.Visible = true;
				elementHost.BringToFront();

			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while starting the progress animation. {0}", ex.ToString());
			}
		}

		
		/// <summary>
		/// Stop the calibration progress animation.
		/// </summary>
		private void StopWaiting()
		{
			try
			{
				_timerTimeout.Stop();
				MyController.OnPrinterWorkFinished -= new PrinterWorkFinishedHandler(MyPrinterWorkFinished);

				elementHost.Visible = false;
				elementHost.Child = null;

				if (mediaElement != null)
				{
					mediaElement.Stop();
					mediaElement = null;
				}
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while cleaning up when no longer waiting on an event. {0}", ex.ToString());
			}
		}


		/// <summary>
		/// When the printer work fails, try again.
		/// </summary>
		private void RetryOrCancel()
		{
			// This scenario happens when the operator pulls out some printer connection
			// while printing some work (calibration, reset calibration, or test print).
			// 429 (Printer not plugged in) - Application not found
			// 432 (Timeout occurred waiting for target) - Printer turned off (offline)
			try
			{
				ApplicationBlocks.UIProcess.KioskMessageBox msg = new ApplicationBlocks.UIProcess.KioskMessageBox();
				msg.TextColor = Color.FromArgb(72, 72, 72);
				msg.LabelDatabaseKeys = "Common.Cancel,Common.Retry";
				msg.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Retry";
				msg.BackgroundDatabaseKey = "Dialog.Background.Alert";
				msg.MessageDatabaseKey = MyController.GetErrorTextKey();
				msg.TopMost = true;
				msg.ShowDialog();

				// If the user selects to cancel instead of retry, then 
				// cancel and go back to previous form
				if (msg.ButtonPressed == 0)
				{
					MyController.DoNavigateCancel();
					return;
				}
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while setting up a message box. {0}", ex.ToString());
			}

			StartWaiting();
			if (!isHOPError)
			{
				StartWork();
			}
		}


		/// <summary>
		/// Dispose elementHost-related controls
		/// See: Bugzilla IT #4407
		/// </summary>
		private void DisposeElementHostControls()
		{
			try
			{
				if (elementHost != null)
				{
					System.Windows.FrameworkElement childFrameworkElement = elementHost.Child as System.Windows.FrameworkElement;
					if (childFrameworkElement != null)
					{
						System.Windows.SizeChangedEventHandler sizeChangedEventHandler = (System.Windows.SizeChangedEventHandler)Delegate.CreateDelegate(typeof(System.Windows.SizeChangedEventHandler), elementHost, "childFrameworkElement_SizeChanged");
						childFrameworkElement.SizeChanged -= sizeChangedEventHandler;
					}

					elementHost.Child = null;
					elementHost.Dispose();
					elementHost.Parent = null;
					elementHost = null;
				}
			}
			catch (Exception ex)
			{
				_log.LogErr("Error disposing ElementHost and associated controls: " + ex.Message);
			}
		}
		#endregion
	}
}
