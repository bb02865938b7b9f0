/*
 * Runs a printer calibration that uses a spectrophotometer, as the controller behind a setup form.
 * On entry it checks whether the device is enabled and live. It then steps a calibration manager
 * through three phases: initialize and start, continue, and finalize. Each phase runs on a new
 * thread and reports its result through its own event. The flag, error-key and LUT fields are
 * shared between the form's calls, the worker threads and the read-only properties the form polls.
 * While work runs, the printer is put into single mode and maintenance mode, and both modes are
 * cleared on leaving or continuing.
 */
using System;
using System.Threading;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.GenericUSBDevice;
using InstrumentedCalibration = Velneto.RetailPlatform.InstrumentedCalibration;
using Velneto.RetailPlatform.Logging;

using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;

using Velneto.DPS.AppObjects;

namespace Velneto.DPS.Admin.Printers
{
	internal class FormInstrumentedCalibrationController : SetupKioskFormController, FormInstrumentedCalibration.IController
	{
		LoggingHelper	_log = new LoggingHelper("FormInstrumentedCalibration");

		public event FormInstrumentedCalibration.CalibrationEventHandler			OnCalibrationComplete;
		public event FormInstrumentedCalibration.DownloadEventHandler				OnDownloadComplete;
		public event FormInstrumentedCalibration.InitXriteEventHandler				OnInitXriteComplete; 
		/// <summary>
		/// Set from the enabler check, so it is true only when the device is enabled for this
		/// kiosk, whether or not it is attached.
		/// </summary>
		private bool				_bSpectrophotometerExists = false;
		/// <summary>
		/// True only once the device has been obtained and has reported IsLive.
		/// </summary>
		private bool				_bSpectrophotometerFound = false;
		/// <summary>
		/// Picks the LUT that calibration starts from: true selects the current LUT, false selects
		/// the default LUT, when InitXriteThread initializes the manager.
		/// </summary>
		private bool				_bUseCurrentLut = true;
		/// <summary>
		/// Set by HandleCalibrationError when the error code is not one it recognizes; only
		/// EnteringForm clears it.
		/// </summary>
		private bool				_bFatalError = false;
		private bool				_bCalibrationStarted = false;
		/// <summary>
		/// Raised by CalibrationTimedOut so that a start failure caused by that cancel is not
		/// reported as a calibration error.
		/// </summary>
		private bool				_bCalibrationTimedOut = false;
		/// <summary>
		/// Resource key of the error text to show; empty means no error has been recorded since
		/// entry.
		/// </summary>
		private string				_strCalError = "";
		
		public FormInstrumentedCalibrationController(Navigator navigator) : base(navigator)
		{
		}

		/// <summary>
		/// Resets the state for each visit and probes the device. If GetDevice throws, the
		/// exception is swallowed and the device simply counts as not found.
		/// </summary>
		public void EnteringForm()
		{
			try
			{
				_bUseCurrentLut = true;
				_strCalError = "";
				_bFatalError = false;
				_bSpectrophotometerExists = false;
				_bSpectrophotometerFound = false;
				_bSpectrophotometerExists = Velneto.PM.EnablerManagement.EnablerManager.IsDeviceEnabled("XRITEi1");
				if (_bSpectrophotometerExists)
				{
					IDevice i1Device = null;
					try
					{
						i1Device = DeviceManager.Instance.GetDevice("X-Rite-i1");
					}
					catch (Exception)
					{
					}
					if (i1Device != null)
					{
						// The cast assumes the device manager returns a GenericUSB for this name;
						// any other type throws and is logged by the outer catch.
						GenericUSB deviceI1 = (GenericUSB) i1Device;
						_bSpectrophotometerFound = deviceI1.IsLive();
					}
				}
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred while initializing the form. {0}", new object[]{e.ToString()});
			}
		}

		/// <summary>
		/// Returns at once. The result arrives through OnInitXriteComplete, which is raised on the
		/// worker thread rather than the caller's thread.
		/// </summary>
		public void CalibrateXrite()
		{
			try
			{
				Thread threadXrite = new Thread(new ThreadStart(InitXriteThread));
				threadXrite.Start();
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred while downloading a new LUT to the printer. {0}", new object[]{e.ToString()});
			}
		}

		/// <summary>
		/// Runs the continue phase; OnCalibrationComplete is raised on the worker thread.
		/// </summary>
		public void DoCalibration()
		{
			try
			{	
				Thread threadCalibrate = new Thread(new ThreadStart(CalibrateThread));
				threadCalibrate.Start();
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred while calibrating a printer. {0}", new object[]{e.ToString()});
			}
		}

		/// <summary>
		/// Cancels the manager only if a start succeeded. It always restores the printer modes and
		/// navigates back, even when the cancel throws.
		/// </summary>
		public void CancelCalibration()
		{
			if (CalibrationStarted)
			{
				try
				{
					InstrumentedCalibration.CalibrationManager.Instance.CancelCalibration();
					CalibrationStarted = false;
				}
				catch (Exception e)
				{
					_log.LogErr("Exception occurred while cancelling instrumented printer calibration. {0}", new object[]{e.ToString()});
					HandleCalibrationError(e.Message);
				}
			}
			CleanupAndLeave();
		}

		/// <summary>
		/// Unlike CancelCalibration, this stays on the form. The flag is set before cancelling, so
		/// a StartCalibration that then throws in InitXriteThread stays silent.
		/// </summary>
		public void CalibrationTimedOut()
		{
			try
			{
				_bCalibrationTimedOut = true;
				InstrumentedCalibration.CalibrationManager.Instance.CancelCalibration();
				CalibrationStarted = false;
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred while cancelling instrumented printer calibration. {0}", new object[]{e.ToString()});
				HandleCalibrationError(e.Message);
			}
		}

		public void DoDownload()
		{
			try
			{
				Thread threadDownload = new Thread(new ThreadStart(DownloadThread));
				threadDownload.Start();
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred while downloading a new LUT to the printer. {0}", new object[]{e.ToString()});
			}
		}

		/// <summary>
		/// Clears both printer modes, then stores the caller's choice under the state key,
		/// replacing any earlier value, before navigating on.
		/// </summary>
		public void Continue(bool bInstrumented)
		{
			PrinterSetupSettings.Instance.PrinterSingleMode = false;
			PrinterSetupSettings.Instance.PrinterMaintenanceMode = false;
			if (State.Contains("INSTRUMENTED_CALIBRATION"))
			{
				State.Remove("INSTRUMENTED_CALIBRATION");
			}
			State["INSTRUMENTED_CALIBRATION"] = bInstrumented;
			Navigate("continue");
		}

		#region Accessor methods

		public bool SpectrophotometerExists
		{
			get
			{
				return _bSpectrophotometerExists;
			}
		}
		
		/// <summary>
		/// While the device has not been found, each read probes it again, so the form can poll for
		/// a late attach. Once the device is found, the result is cached until EnteringForm resets
		/// it.
		/// </summary>
		public bool SpectrophotometerFound
		{
			get
			{
				if (!_bSpectrophotometerFound)
				{
					IDevice i1Device = null;
					try
					{
						i1Device = DeviceManager.Instance.GetDevice("X-Rite-i1");
						if (i1Device != null)
						{
							GenericUSB deviceI1 = (GenericUSB) i1Device;
							_bSpectrophotometerFound = deviceI1.IsLive();
						}
					}
					catch (Exception)
					{
					}
				}
				return _bSpectrophotometerFound;
			}
		}

		public bool UseCurrentLut
		{
			set
			{
				_bUseCurrentLut = value;
			}

			get
			{
				return _bUseCurrentLut;
			}
		}

		public bool CalibrationStarted
		{
			get
			{
				return _bCalibrationStarted;
			}

			set
			{
				_bCalibrationStarted = value;
			}
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Start phase. It reports operationCompleted only if StartCalibration returns without
		/// throwing.
		/// </summary>
		private void InitXriteThread()
		{
			try
			{
				FormInstrumentedCalibration.CalibrationResult	calResult = FormInstrumentedCalibration.CalibrationResult.operationFailed;
				// Reset here, so a timeout from an earlier attempt does not hide errors in this
				// one.
				_bCalibrationTimedOut = false;
				PrinterSetupSettings.Instance.PrinterSingleMode = true;
				PrinterSetupSettings.Instance.PrinterMaintenanceMode = true;
				// The modes are read back after being set. If either did not take, the method
				// returns without raising the event, so the form gets no completion.
				if (PrinterSetupSettings.Instance.PrinterSingleMode == false || PrinterSetupSettings.Instance.PrinterMaintenanceMode == false)
				{
					_log.LogErr("Unable to set single print mode and reset maintenance mode on printer.");
					return;
				}
				string printerType = "";
				string printerName = PrinterSetupSettings.Instance.PrinterName;
				// Maps the configured printer name to the type string handed to the manager. A
				// name not listed leaves the type empty and it is passed on as is.
				switch (printerName)
				{
					case "6800":
						printerType = "Photo Printer 6800";
						break;
					case "7000":
						printerType = "7000 Photo Printer";
						break;
					case "7010":
						printerType = "7010 Photo Printer";
						break;
					case "7015":
						printerType = "7015 Photo Printer";
						break;
					case "8800":
						printerType = "Photo Printer 8800";
						break;
					case "8810":
						printerType = "8810 Photo Printer";
						break;
				}
				string strPrinterSerialNumber = PrinterSetupSettings.Instance.GetPrinterSerialNumber;
				InstrumentedCalibration.CalibrationManager.LutUsed lutUsed = UseCurrentLut ? InstrumentedCalibration.CalibrationManager.LutUsed.currentLut : InstrumentedCalibration.CalibrationManager.LutUsed.defaultLut;
				InstrumentedCalibration.CalibrationManager.Instance.InitializeCalibration(printerType, strPrinterSerialNumber, lutUsed);
				try
				{
					InstrumentedCalibration.CalibrationManager.Instance.StartCalibration();
					CalibrationStarted = true;
					calResult = FormInstrumentedCalibration.CalibrationResult.operationCompleted;
				}
				catch (Exception e)
				{
					if (_bCalibrationTimedOut == false)
					{
						_log.LogErr("Exception occurred while initiating instumented printer calibration. {0}", new object[]{e.ToString()});
						HandleCalibrationError(e.Message);
						if (_strCalError.Length == 0)
						{
							_strCalError = "FormInstrumentedCalibration.errGeneralCalibration";
						}
					}
				}
				if (OnInitXriteComplete != null)
				{
					OnInitXriteComplete(calResult);
				}
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred while initializing and calibrating the XRite i1 {0}", new object[]{e.ToString()});
			}
		}

		/// <summary>
		/// Continue phase. If the mode read-back fails, it logs only, leaves no error key, and
		/// still raises OnCalibrationComplete with operationFailed.
		/// </summary>
		private void CalibrateThread()
		{
			try
			{
				FormInstrumentedCalibration.CalibrationResult	calResult = FormInstrumentedCalibration.CalibrationResult.operationFailed;
				try
				{
					PrinterSetupSettings.Instance.PrinterSingleMode = true;
					PrinterSetupSettings.Instance.PrinterMaintenanceMode = true;
					if (PrinterSetupSettings.Instance.PrinterSingleMode == false || PrinterSetupSettings.Instance.PrinterMaintenanceMode == false)
					{
						_log.LogErr("Unable to set single print mode and maintenance mode on printer.");
					}
					else
					{
						InstrumentedCalibration.CalibrationManager.Instance.ContinueCalibration();
						calResult = FormInstrumentedCalibration.CalibrationResult.operationCompleted;
					}
				}
				catch (Exception e)
				{
					_log.LogErr("Exception occurred while continuing the instrumented printer calibration. {0}", new object[]{e.ToString()});
					HandleCalibrationError(e.Message);
				}
				if (OnCalibrationComplete != null)
				{
					OnCalibrationComplete(calResult);
				}
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred while performing instrumented printer calibration. {0}", new object[]{e.ToString()});
			}
		}

		/// <summary>
		/// Finalize phase. On success it records the calibration type as Unknown and the current
		/// time.
		/// </summary>
		public void DownloadThread()
		{
			try
			{
				FormInstrumentedCalibration.CalibrationResult	calResult = FormInstrumentedCalibration.CalibrationResult.operationFailed;
				try
				{
					InstrumentedCalibration.CalibrationManager.Instance.FinalizeCalibration();
					calResult = FormInstrumentedCalibration.CalibrationResult.operationCompleted;
					PrinterSetupSettings.Instance.PrinterCalibrationType = CalibrationTypeValue.Unknown;
					PrinterSetupSettings.Instance.PrinterCalibrationTime = DateTimeHelper.I18Ndate(System.DateTime.Now);
				}
				catch (Exception e)
				{
					_log.LogErr("Exception occurred while downloading a new printer LUT. {0}", new object[]{e.ToString()});
					HandleCalibrationError(e.Message);
				}
				// On failure it leaves the form from this worker thread and never raises
				// OnDownloadComplete, so the form only ever hears of success here.
				if (calResult == FormInstrumentedCalibration.CalibrationResult.operationFailed)
				{
					CleanupAndLeave();
					return;
				}
				if (OnDownloadComplete != null)
				{
					OnDownloadComplete(calResult);
				}
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred.", new object[]{e.ToString()});
			}
		}

		public string ErrorTextKey
		{
			get
			{
				return _strCalError;
			}
		}

		public bool FatalError
		{
			get
			{
				return _bFatalError;
			}
		}

		/// <summary>
		/// Sets the general error key first, so the key is never empty after this call. It then
		/// refines the key from the leading four characters of the message. For example, "1234:
		/// text" becomes "1234", which is parsed as a number and matched against the manager's
		/// error enum. Enum.Parse accepts a numeric string even when that value is not a named
		/// member, so an unknown code reaches the default branch and is marked fatal. A message
		/// shorter than four characters, or one with a non-numeric prefix, throws; that also marks
		/// the error fatal and keeps the general key.
		/// </summary>
		private void HandleCalibrationError(string strError)
		{
			_strCalError = "FormInstrumentedCalibration.errGeneralCalibration";
			int actualError = -1;
			try
			{
				// Get hold of the actual error which will be in string
				// format "nnnn: text description".
				actualError = Convert.ToInt32(strError.Substring(0,4));

				// Translate the actual error to an enum value
				InstrumentedCalibration.CalibrationManager.Errors	errorReported = (InstrumentedCalibration.CalibrationManager.Errors)Enum.Parse(typeof(InstrumentedCalibration.CalibrationManager.Errors), actualError.ToString());
				switch (errorReported)
				{
					case InstrumentedCalibration.CalibrationManager.Errors.XriteCalibrationFailed:
						_strCalError = "FormInstrumentedCalibration.errXriteCalibration";
						break;
					case InstrumentedCalibration.CalibrationManager.Errors.XriteInitializationFailed:
					case InstrumentedCalibration.CalibrationManager.Errors.XriteMeasurementFailed:
						_strCalError = "FormInstrumentedCalibration.errXriteScan";
						break;
					default:
						_bFatalError = true;
						break;
				}
			}
			catch (Exception)
			{
				_bFatalError = true;
			}
		}

		/// <summary>
		/// Shared exit path for cancel and for a failed download: it restores normal printer
		/// operation, then returns to the previous form.
		/// </summary>
		private void CleanupAndLeave()
		{
			PrinterSetupSettings.Instance.PrinterSingleMode = false;
			PrinterSetupSettings.Instance.PrinterMaintenanceMode = false;
			HandlePrevious();
		}

		#endregion
	}
}
