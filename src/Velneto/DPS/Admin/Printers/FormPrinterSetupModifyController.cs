/*
 * Backs a kiosk form that shows and edits one printer's setup: serial number, output location,
 * priority and large-volume flag. EnteringForm reloads output-location config, resets the
 * attributes helper's demo data and subscribes to the tray sensor device if the device manager
 * yields one, while LeavingForm unsubscribes and clears the last signal. Each sensor signal change
 * is remembered and re-raised through SignalChanged, and a later SetOutputLocationIndex uses that
 * remembered signal to bind the chosen location to the sensor. Priority values go through a
 * printer attributes helper taken from shared State or created on first use.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.SensorDevice;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.DPS.AppObjects;


namespace Velneto.DPS.Admin.Printers
{
	public class FormPrinterSetupModifyController : SetupKioskFormController, FormPrinterSetupModify.IController
	{
		#region fields

		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		private Velneto.DPS.AppObjects.PrinterAttributesHelper _attsHelper;
		private Velneto.RetailPlatform.SensorDevice.ISensorDevice _traySensorDevice;
		/// <summary>
		/// Set by each sensor signal change while the form is open and cleared on leaving; when
		/// non-null it ties the next chosen output location to this signal.
		/// </summary>
		private Velneto.RetailPlatform.SensorDevice.SignalInfo _lastSignalToChange;
		#endregion

		#region constructors
		public FormPrinterSetupModifyController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FormPrinterSetupModifyController");
		}
		#endregion

		#region form event handlers
		public virtual void EnteringForm()
		{
			OutputLocationHelper.Instance.ReloadConfigData();
			MyPrinterAttsObj.Demo_ResetData();

			try
			{
				// A failing lookup is treated like an absent device, which turns off
				// TraySensorAvailable and the signal binding.
				_traySensorDevice = DeviceManager.Instance.GetDevice("TRAYSENSORDEVICE") as ISensorDevice;
			}
			catch (Exception)
			{
				_traySensorDevice = null;
			}

			if (_traySensorDevice != null)
			{
				_traySensorDevice.SignalChanged += new SignalChangedEventHandler(_traySensorDevice_SignalChanged);
			}
		}

		public virtual void LeavingForm()
		{
			if (_traySensorDevice != null)
			{
				// Removal by a new delegate instance works because delegates compare by target and
				// method, so this detaches the handler added on entry and keeps repeated visits
				// from stacking handlers.
				_traySensorDevice.SignalChanged -= new SignalChangedEventHandler(_traySensorDevice_SignalChanged);
			}

			_lastSignalToChange = null;
		}
		#endregion

		#region FormPrinterSetupModify.IController members

		public event SignalChangedEventHandler SignalChanged; 

		public void SaveBtnClicked()
		{
			// Output location and priority changes are already written by their setters, so Save
			// differs from Cancel only by this call.
			SaveData(false);
			HandlePrevious();
		}

		public void CancelBtnClicked()
		{
			HandlePrevious();
		}

		public virtual int NumPrinters
		{
			get 
			{
				int n = 0;
				// Gives 0 when State holds no printer count.
				if (State.Contains("CURRENT-NUM-PRINTERS"))
				{
					n = (int)State["CURRENT-NUM-PRINTERS"];
				}
				return n;
			}
		}

		public virtual string PrinterName
		{
			get
			{
				return PrinterSetupSettings.Instance.PrinterDeviceName;
			}
		}

		public virtual string SerialNumber
		{
			get
			{
				string result = PrinterSetupSettings.Instance.PrinterSerialNumber;
				// Falls back from the stored serial to the one read through
				// GetPrinterSerialNumber, then to a localized label.
				if (result == null || result.Length == 0)
				{
					result = PrinterSetupSettings.Instance.GetPrinterSerialNumber;
					if (result == null || result.Length == 0)
					{
						// Unable to determine serial number
						result = MediaSupport.Instance.GetTextString("PrinterSetup.LabelUnavailable");
					}
				}
				return result;
			}
		}

		public virtual string OutputLocation
		{
			get
			{
				return OutputLocationHelper.Instance.GetOutputLocation2(PrinterName);
			}
		}

		public virtual int GetOutputLocationIndex(string outputLocation)
		{
			// Unknown locations give -1.
			if (OutputLocationHelper.Instance.OutputLocations.Contains(outputLocation))
			{
				return OutputLocationHelper.Instance.OutputLocations.IndexOf(outputLocation);
			}
			return -1;
		}

		public virtual void SetOutputLocationIndex(int idx)
		{
			OutputLocationHelper.Instance.SetOutputLocation2(PrinterSetupSettings.Instance.PrinterDeviceName, idx);

			// Binding needs a signal seen since entering the form and a real index; the signal is
			// set only by the handler, which exists only when the device is non-null.
			if (_lastSignalToChange != null && idx >= 0)
			{
				// The signal is named after the location string at idx, keeping the sensor's
				// serial number and bit position.
				_traySensorDevice.DefineSignal((string) OutputLocationHelper.Instance.OutputLocations[idx], _lastSignalToChange.SerialNumber, _lastSignalToChange.BitPosition);

				if (TraySensorAvailable)
				{
					TraySensorHelper.Instance.ReloadLocations();
				}
			}
		}

		public virtual ArrayList OutputLocationsInUseList
		{
			get 
			{
				return OutputLocationHelper.Instance.OutputLocationsInUse;
			}
		}

		public virtual ArrayList OutputLocationsList
		{
			get
			{
				return OutputLocationHelper.Instance.OutputLocations;
			}
		}

		public virtual int PrinterPriority
		{
			get
			{
				int priority = 0;
				// Failures are logged and shown as priority 0.
				try
				{
					priority = MyPrinterAttsObj.GetPrinterPriority(PrinterSetupSettings.Instance.PrinterPhysicalName);
				}
				catch (Exception ex)
				{
					_logger.LogErr(ex.ToString());
					priority = 0;
				}
				return priority;
			}
			set
			{
				try
				{
					MyPrinterAttsObj.SetPrinterPriority(PrinterSetupSettings.Instance.PrinterPhysicalName, value);
				}
				catch(Exception ex)
				{
					_logger.LogErr(ex.ToString());
				}
			}
		}

		public virtual ArrayList PossiblePriorityList
		{
			get
			{
				// Stays null if the lookup throws, so callers can receive null.
				ArrayList alRet = null;
				try
				{
					alRet = MyPrinterAttsObj.GetPossiblePriorityList(PrinterSetupSettings.Instance.PrinterPhysicalName);
				}
				catch(Exception ex)
				{
					_logger.LogErr(ex.ToString());
				}
				return alRet;
			}
		}

		public virtual string GetPrinterPriorityTag(string priorityString)
		{
			return MyPrinterAttsObj.GetPrinterPriorityTag(priorityString);
		}

		public virtual ArrayList PossiblePriorityStringsList
		{
			get
			{
				ArrayList alRet = null;
				try
				{
					alRet = MyPrinterAttsObj.GetPossiblePriorityStringsList(PrinterSetupSettings.Instance.PrinterPhysicalName);
				}
				catch(Exception ex)
				{
					_logger.LogErr(ex.ToString());
				}
				return alRet;
			}
		}

		public virtual string PrinterPriorityStringToString(string priorityString)
		{
			// Same result as GetPrinterPriorityTag.
			return MyPrinterAttsObj.GetPrinterPriorityTag(priorityString);
		}

		public virtual ViewChange ShouldShowForm()
		{
			return default(ViewChange);
		}

		public bool IsLargeVolume
		{
			get
			{
				return MyPrinterAttsObj.GetLargeVolume(PrinterSetupSettings.Instance.PrinterPhysicalName);
			}
		}

		public bool TraySensorAvailable
		{
			get
			{
				return _traySensorDevice != null;
			}
		}
		#endregion

		#region private methods

		/// <summary>
		/// Saves the data; there is no data to save
		/// </summary>
		private void SaveData(bool saveMHG)
		{
		}

		/// <summary>
		/// Lazily reuses the helper stored in State under "PRINTER-ATTS-OBJ"; a newly created one
		/// is kept only in this controller, not put back into State.
		/// </summary>
		private PrinterAttributesHelper MyPrinterAttsObj
		{
			get
			{
				if (_attsHelper == null)
				{
					if ( State.Contains("PRINTER-ATTS-OBJ") )
					{
						_attsHelper = ( PrinterAttributesHelper ) State["PRINTER-ATTS-OBJ"];
					}

					if ( _attsHelper == null )
					{
						_attsHelper = new PrinterAttributesHelper();
					}
				}
				return _attsHelper;
			}
		}
		#endregion

		#region tray sensor 
		private void _traySensorDevice_SignalChanged(SignalInfo signal, int value)
		{
			// Recorded before forwarding so a location chosen in response uses this signal.
			_lastSignalToChange = signal;

			if (SignalChanged != null)
			{
				SignalChanged(signal, value);
			}
		}

		#endregion
	}
}
