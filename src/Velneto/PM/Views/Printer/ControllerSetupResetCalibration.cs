/*
 * Resets the printer's calibration to factory defaults from a setup form. ResetCalibration first
 * asks the HOP manager for the printer's current error code and stops unless that code shows no
 * error, reporting that case through isHOPError. It then resets both page sides through the duplex
 * interface when the printer name is "4000", or uses the single-sided interface otherwise. Single
 * and maintenance mode are on only while the reset runs. sendMessageResume posts a Resume task to
 * the print gate worker's queue, and Complete navigates onward.
 */
using System;

using Velneto.PM.GUIComponents;
using Velneto.PM.CalibrationInterface;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using EPXHOPMANAGERLib;

namespace Velneto.PM.Views.Printer
{
	public class FormSetupResetCalibrationController : SetupKioskFormController
		, FormSetupResetCalibration.IController
		, FormSetupResetCalibration.IController2
	{
		private ICalibrationInterface _cal;
		private IDuplexCalibrationInterface _dcal;

		private RetailPlatform.Logging.LoggingHelper _logger;

		public FormSetupResetCalibrationController(Navigator navigator)
			: base(navigator)
		{
			_logger = new RetailPlatform.Logging.LoggingHelper("FormSetupResetCalibrationController");
		}

		bool _bDuplex;

		public virtual void EnteringForm()
		{
			// Picks the calibration path for this visit, so EnteringForm must run before
			// ResetCalibration; otherwise the flag keeps its earlier value, which is false for a
			// new controller.
			_bDuplex = PrinterSetupSettings.Instance.PrinterName == "4000";
		}

		[Obsolete("ResetCalibration() is deprecated - please use IController2.ResetCalibration(out bool isHOPError) instead")]
		public virtual bool ResetCalibration()
		{
			bool _bIsHOPError;
			// Keeps the old signature working by discarding the HOP flag, so its callers get false
			// for a HOP failure and for any other failure alike.
			return ResetCalibration(out _bIsHOPError);
		}

		public virtual bool sendMessageResume()
		{
			try
			{
				EPXCONFIGLib.IEpxConfig _config = new EPXCONFIGLib.EpxConfigClass();

				EPXWORKMSGLib.EpxWorkMsg msg = new EPXWORKMSGLib.EpxWorkMsgClass();
				msg.AsyncOpCookie = 1;
				msg.OrderId = 0;
				// Any exception from reading the queue name or from sending goes to the catch,
				// which logs it and returns false.
				msg.TargetQueue = (string)_config.GetValue(@"\COMPONENTS\OTHER_WORKERS\RpPrintGateWorker\WorkQueue");
				msg.TaskInfo = "Resume";
				msg.NotifyTaskInfo();
			}
			catch (Exception ex)
			{
				_logger.LogErr("Can't send message to RpPrintGateWorker's message queue." + ex.Message);
				return false;
			}

			return true;
		}

		public virtual void Complete()
		{
			this.Navigate("continue");
		}

		/// <summary>
		/// Removes itself from the interface this visit used, so each subscription is dropped after
		/// one completion.
		/// </summary>
		private void myCalibrationCompletionHandler()
		{
			if (_bDuplex)
			{
				_dcal.OnCalibrationCompletion -= myCalibrationCompletionHandler;
				return;
			}
			_cal.OnCalibrationCompletion -= myCalibrationCompletionHandler;
		}

		public virtual bool ResetCalibration(out bool isHOPError)
		{
			isHOPError = false;
			try
			{
				_logger.LogWarn(string.Format("ResetCalibration for PrinterPhysicalName: {0}", PrinterSetupSettings.Instance.PrinterPhysicalName));
				EPXHOPMANAGERLib.EpxHopManager epxHopMgr = PrinterSetupSettings.Instance.PrinterHOPManager;
				EPXHOPMANAGERLib.IEpxPrinterDeviceInfo epxPDIntf = (EPXHOPMANAGERLib.IEpxPrinterDeviceInfo)epxHopMgr;

				{
					String sAlarmCode = "";
					int iHopCode = 0;
					epxPDIntf.GetCurrentHopErrorCode(PrinterSetupSettings.Instance.PrinterPhysicalName, ref iHopCode, ref sAlarmCode);
					// The log text labels 600 as the no-error code. Any other code stops here,
					// before either mode is switched on.
					if (iHopCode == 600)
					{
						_logger.LogWarn("GetCurrentHopErrorCode = KIOSK_DEVICE_HOP_NO_ERR");
					}
					else
					{
						_logger.LogErr(String.Format("Cannot calibrate printer when it is not ready -- Hop error code = {0}, Alarm code = '{1}'", iHopCode.ToString(), sAlarmCode));
						// Indicate that we have failed due to some HOP error
						isHOPError = true;

						return false;
					}
				}

				if (_bDuplex)
				{
					_dcal = new DuplexCalibrationInterfaceObject();
					_dcal.prepareCalibration();

					_dcal.OnCalibrationCompletion += myCalibrationCompletionHandler;
					// Both modes stay on only while the side resets run; the catch below also
					// clears them if a reset throws.
					PrinterSetupSettings.Instance.PrinterSingleMode = true;
					PrinterSetupSettings.Instance.PrinterMaintenanceMode = true;
					_dcal.resetToFactoryDefault(DuplexCalibrationInterfaceObject.PageSide.Side1);
					_dcal.resetToFactoryDefault(DuplexCalibrationInterfaceObject.PageSide.Side2);
					PrinterSetupSettings.Instance.PrinterSingleMode = false;
					PrinterSetupSettings.Instance.PrinterMaintenanceMode = false;
				}
				else
				{
					_cal = new CalibrationInterfaceObject();
					_cal.prepareCalibration();

					_cal.OnCalibrationCompletion += myCalibrationCompletionHandler;
					PrinterSetupSettings.Instance.PrinterSingleMode = true;
					PrinterSetupSettings.Instance.PrinterMaintenanceMode = true;
					_cal.resetToFactoryDefault();
					PrinterSetupSettings.Instance.PrinterSingleMode = false;
					PrinterSetupSettings.Instance.PrinterMaintenanceMode = false;
				}

			}
			catch (System.Exception e)
			{
				// Clearing the modes here means a failure partway through does not leave the
				// printer in maintenance mode.
				_logger.LogErr("Error occured when setting default calibration.", e.Message);

				PrinterSetupSettings.Instance.PrinterSingleMode = false;
				PrinterSetupSettings.Instance.PrinterMaintenanceMode = false;
				return false;
			}

			// Since now we've done a factory reset, update PrinterCalibrationState to true factory default
			PrinterSetupSettings.Instance.PrinterCalibrationState = CalibrationState.Instance.CalStateDefault;

			return true;
		}
	}
}
