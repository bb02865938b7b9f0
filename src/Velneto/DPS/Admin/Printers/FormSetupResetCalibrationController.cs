using System;
using System.Drawing;
using System.Threading;

using ApplicationBlocks = Microsoft.ApplicationBlocks;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;

using DpsEnums = Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.InstrumentedCalibration;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.CalibrationInterface;


namespace Velneto.DPS.Admin.Printers
{
	/// <summary>
	/// Controller object for the printer calibration reset screen
	/// </summary>
	public class FormSetupResetCalibrationController : SetupKioskFormController, FormSetupPrinterProgress.IController
	{
		#region Fields

		private ICalibrationInterface	_cal;			// Handle through which we can "talk to" the printer:
		private Velneto.PM.CalibrationInterface.DuplexCalibrationInterfaceObject _duplexCal;
		private bool _bConfirmed;						// Has the user already confirmed this action?
		private LoggingHelper			_log;
		private bool					_bDuplex;		// Is this a duplex printer?
		private Velneto.PM.CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide _duplexSide;				// Page side currently being reset
		#endregion


		#region	Constructor and Public Methods

		/// <summary>
		/// Initializes a new instance of the FormSetupResetCalibrationController class
		/// </summary>
		/// <param name="navigator">The navigator that is used to move between screens.</param>
		public FormSetupResetCalibrationController( ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator)
		{
			_log = new LoggingHelper("FormSetupResetCalibrationController");
		}

		public virtual void EnteringForm()
		{
			_bDuplex = PrinterSetupSettings.Instance.PrinterName == "4000";
			_duplexSide = Velneto.PM.CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide.TOP;
		}

		// IController interface implementation		
		public virtual void DoWork()
		{
			try
			{
				if(! _bConfirmed)
				{
					ApplicationBlocks.UIProcess.KioskMessageBox msg = new ApplicationBlocks.UIProcess.KioskMessageBox();
					msg.TextColor = Color.FromArgb(72,72,72);
					msg.LabelDatabaseKeys = "Common.No,Common.Yes";
					msg.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
					msg.BackgroundDatabaseKey = "Dialog.Background.Alert";
					msg.MessageDatabaseKey = "PrinterSetup.MessageResetCal";
					msg.TopMost = true;

					// After the message box is closed, check to see if user pressed Yes
					msg.ShowDialog();
					if (msg.ButtonPressed == 0)
					{
						FinishPrintOrder(FormSetupPrinterProgress.PrinterWorkResult.workCancelled);
						return;
					}

					_bConfirmed = true;
				}


				// Start the calibration on a separate thread
				Thread calThread = new Thread(new ThreadStart(StartCalibration));
				calThread.Start();
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception while starting a thread to reset the printer calibration {0}.", ex.ToString());
				FinishPrintOrder(FormSetupPrinterProgress.PrinterWorkResult.workFailed);
			}
		}

		public virtual void CancelWork()
		{
			// No specific cancel behavior here.
			return;
		}

		public virtual void DoNavigateComplete()
		{
			// Reset the input variables, so the user can begin a new calbiration 
			// without exiting this form.
			_bConfirmed = false;

			_log.LogInfo("The printer calibration is complete.");

			Navigate("continue");
		}

		public virtual void DoNavigateCancel()
		{
			// Reset the input variables, so the user can begin a new calbiration 
			// without exiting this form.
			_bConfirmed = false;

			_log.LogInfo("The printer calibration was cancelled.");
			HandlePrevious();
		}

		public virtual string GetTitle()
		{
			return "FormSetupResetCalibration.lblTitle";
		}

		public virtual string GetErrorTextKey()
		{
			return "FormSetupResetCalibration.CalibrationFailed";
		}

		public virtual string GetInstructionsKey()
		{
			return "PrinterCal.PleaseWait";
		}

		public event FormSetupPrinterProgress.PrinterWorkFinishedHandler	OnPrinterWorkFinished;
		#endregion
		
		#region	Private Methods
		private void myCalibrationCompletionHandler()
		{
			if (_bDuplex)
			{
				if (_duplexSide == Velneto.PM.CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide.TOP)
				{
					_duplexSide = Velneto.PM.CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide.BOTTOM;
					_duplexCal.resetToFactoryDefault(Velneto.PM.CalibrationInterface.DuplexCalibrationInterfaceObject.PageSide.BOTTOM);
					return;
				}
				else
				{
					_duplexCal.OnCalibrationCompletion -= new CalibrationCompletionHandler(myCalibrationCompletionHandler);
					_duplexCal = null;
				}
			}
			else
			{
				_cal.OnCalibrationCompletion -= new CalibrationCompletionHandler(myCalibrationCompletionHandler);
				_cal = null;
			}
			// Update the calibration info in the registry 
			try
			{
				string printer = "";
				switch (PrinterSetupSettings.Instance.PrinterName)
				{
					case "7000":
						printer = "7000 Photo Printer";
						break;

					case "7005":
						printer = "7005 Photo Printer";
						break;

					case "7010":
						printer = "7010 Photo Printer";
						break;

					case "7015":
						printer = "7015 Photo Printer";
						break;

					case "8800":
						printer = "Photo Printer 8800";
						break;

					case "8810":
						printer = "8810 Photo Printer";
						break;

					case "4000":
						// Not used for duplex printer
						break;
				}
				if (PrinterSetupSettings.Instance.PrinterName != "4000")	// != DuplexPrinter
				{
					String printerSerialNumber = PrinterSetupSettings.Instance.GetPrinterSerialNumber;
					CalibrationManager.Instance.InitializeCalibration(printer, PrinterSetupSettings.Instance.GetPrinterSerialNumber, CalibrationManager.LutUsed.Factory);
					CalibrationManager.Instance.ResetCalibration();
				}
				PrinterSetupSettings.Instance.PrinterCalibrationType = CalibrationTypeValue.Factory;
				PrinterSetupSettings.Instance.PrinterCalibrationTime = Velneto.DPS.AppObjects.DateTimeHelper.I18Ndate(DateTime.Now);
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception occurred while handling a reset calibration completion event. {0}", ex.ToString());
				ApplicationBlocks.UIProcess.KioskMessageBox msg = new ApplicationBlocks.UIProcess.KioskMessageBox();
				msg.TextColor = Color.FromArgb(72,72,72);
				msg.LabelDatabaseKeys = "Common.OK";
				msg.ButtonDatabaseKeys = "Dialog.Button.OK";
				msg.BackgroundDatabaseKey = "Dialog.Background.Alert";
				msg.MessageDatabaseKey = "PrinterSetup.MessageResetFail";
				msg.ShowDialog();
			}

			FinishPrintOrder(FormSetupPrinterProgress.PrinterWorkResult.workCompleted);
		}

		/// <summary>
		/// Finish the calibration/calibration reset request.
		/// </summary>
		/// <param name="result"></param>
		private void FinishPrintOrder(FormSetupPrinterProgress.PrinterWorkResult result)
		{
			try
			{
				PrinterSetupSettings.Instance.PrinterSingleMode = false;
				PrinterSetupSettings.Instance.PrinterMaintenanceMode = false;
			}
			catch (Exception ex)
			{
				_log.LogErr("Exception while resetting the printer after resetting printer calibration. {0}", ex.ToString());
				// Fall through - Even if resetting the printer didn't succeed, still should 
				// relay back to the UI thread that printer work was finished.
			}

			if (OnPrinterWorkFinished != null)
				OnPrinterWorkFinished(result);
		}


		/// <summary>
		/// Start the calibration process on printer
		/// </summary>
		private void StartCalibration()
		{
			try
			{
				PrinterSetupSettings.Instance.PrinterSingleMode = true;
				PrinterSetupSettings.Instance.PrinterMaintenanceMode = true;

				if (!PrinterSetupSettings.Instance.PrinterSingleMode || !PrinterSetupSettings.Instance.PrinterMaintenanceMode)
				{
					_log.LogErr("Unable to set single print mode and maintenance mode on printer.");

					FinishPrintOrder(FormSetupPrinterProgress.PrinterWorkResult.workFailed);
					return;
				}

				if (_bDuplex)
				{
					_duplexCal = new DuplexCalibrationInterfaceObject();
					_duplexCal.prepareCalibration();
					_duplexCal.OnCalibrationCompletion += new CalibrationCompletionHandler(myCalibrationCompletionHandler);
					_duplexCal.resetToFactoryDefault(DuplexCalibrationInterfaceObject.PageSide.TOP);
				}
				else
				{
					_cal = new CalibrationInterfaceObject();
					_cal.prepareCalibration();
					_cal.OnCalibrationCompletion += new CalibrationCompletionHandler(myCalibrationCompletionHandler);
					_cal.resetToFactoryDefault();
				}
			}
			catch (Exception ex)
			{
				_log.LogErr("Error occured while resetting printer calibration to factory default settings. {0}", ex.ToString());
				FinishPrintOrder(FormSetupPrinterProgress.PrinterWorkResult.workFailed);
			}
		}
		#endregion
	}
}
