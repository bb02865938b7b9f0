/*
 * Drives the receipt setup screen: EnteringForm copies four printer flags from
 * ReceiptSettingHelper into private fields, the public flag properties edit only those fields,
 * ChangesMade compares them with the stored settings, and SaveAllSettings writes them back. It
 * also builds preview text for the store and custom info, and routes to sub-setup forms by
 * navigation name. It prints a sample receipt on the first enabled receipt printer that is not a
 * WindowsReceiptPrinter. Printer errors arrive through the ReceiptPrinter events and are passed on
 * through ReceiptError as a tag string only once printing signals completion.
 */
using System;
using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;

using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Receipt
{
	/// <summary>
	/// Receives a tag such as "ReceiptError.PaperJam" built by SendReceiptError, never the raw
	/// printer status.
	/// </summary>
	public delegate void ReceiptError_Handler(string tag);

	public class FormReceiptSetupController : SetupKioskFormController, 
		FormReceiptSetup.IController,
		FormReceiptSetup.IController2
	{
		LoggingHelper _logger = new LoggingHelper("FormReceiptSetupController");

		/// <summary>
		/// Recomputed by ChangesMadeVerify on every read of ChangesMade; cleared by EnteringForm
		/// and SaveAllSettings.
		/// </summary>
		private bool hasDataChanged;
		private bool DoubleReceiptEnabledValue;
		private bool BypassErrorEnabledValue;
		/// <summary>
		/// Holds the printer for the sample print in progress; OnReceiptProgress sets it back to
		/// null once a done event arrives.
		/// </summary>
		private Velneto.RetailPlatform.ReceiptPrinting.ReceiptPrinter rp;
		/// <summary>
		/// Last error reported during the current print, held until the done event so that a single
		/// error reaches ReceiptError.
		/// </summary>
		private ReceiptErrorEventArgs _currentError;
		/// <summary>
		/// Set when a printer is configured and set to null when none is found; GetHelpTableName
		/// looks up help by this name.
		/// </summary>
		private string _currentDeviceName;
		/// <summary>
		/// Defaults to true until EnteringForm loads the stored value.
		/// </summary>
		private bool PrinterEnabledValue = true;
		private bool PrintBeforePasswordEnabledValue = true;
	    
		#region Public Events

		public event ReceiptError_Handler ReceiptError;

		#endregion

		#region Public Functions


		public FormReceiptSetupController(Navigator navigator)
			: base(navigator)
		{
		}

		/// <summary>
		/// Needs to run before the flag properties are shown or edited, because it resets the
		/// working copies and the change flag; without it ChangesMade compares the stored settings
		/// against the field defaults.
		/// </summary>
		public virtual void EnteringForm()
		{
			this.PrinterEnabledValue = ReceiptSettingHelper.PrinterEnabled;
			this.PrintBeforePasswordEnabledValue = ReceiptSettingHelper.PrintBeforePasswordEnabled;
			this.DoubleReceiptEnabledValue = ReceiptSettingHelper.DoubleReceiptEnabled;
			this.BypassErrorEnabledValue = ReceiptSettingHelper.BypassErrorEnabled;
			hasDataChanged = false;
		}

		/// <summary>
		/// Reading this has a side effect: it overwrites hasDataChanged. A flag that is toggled and
		/// then toggled back therefore reads as unchanged.
		/// </summary>
		public bool ChangesMade
        {
            get 
            {
                ChangesMadeVerify();
                return this.hasDataChanged;
            }
        }		
	
	
		public void NavigateToBarcodeSetup()
		{
			_logger.LogInfo("Navigate To FormReceiptBarcodeSetup Form.");
            Navigate("NavToReceiptBarcodeSetup");
		}


		public void NavigateToCustomInfoSetup()
		{
			_logger.LogInfo("Navigate To FormReceiptCustomInfo Form.");
			Navigate("NavToReceiptCustomInfo");
		}

		/// <summary>
		/// Read from ReceiptSettingHelper on every access rather than cached.
		/// </summary>
		public bool CustomInfoOffsiteEnabled
		{
			get
			{
				return ReceiptSettingHelper.CustomInfoOffsiteSetupVisible;
			}
		}

		public void NavigateToCustomInfoOffsiteSetup()
		{
			_logger.LogInfo("Navigate To CustomInfoOffsiteSetup Form.");
			Navigate("NavToReceiptCustomInfoOffsite");
		}

		public bool CustomInfoOnsiteEnabled
		{
			get
			{
				return ReceiptSettingHelper.CustomInfoOnsiteSetupVisible;
			}
		}

		public void NavigateToCustomInfoOnsiteSetup()
		{
			_logger.LogInfo("Navigate To CustomInfoOnsiteSetup Form.");
			Navigate("NavToReceiptCustomInfoOnsite");
		}

		/// <summary>
		/// If any one of the four stored flags differs from its working copy, the data counts as
		/// changed; it is false only when all four match.
		/// </summary>
		public void ChangesMadeVerify()
		{
			bool printerEnabled = ReceiptSettingHelper.PrinterEnabled;
			bool printBeforePasswordEnabled = ReceiptSettingHelper.PrintBeforePasswordEnabled;
			bool doublePrintEnabled = ReceiptSettingHelper.DoubleReceiptEnabled;
			bool bypassPrintingEnabled = ReceiptSettingHelper.BypassErrorEnabled;

			if (printerEnabled.Equals(PrinterEnabledValue)
				&& printBeforePasswordEnabled.Equals(PrintBeforePasswordEnabledValue)
				&& doublePrintEnabled.Equals(DoubleReceiptEnabledValue)
				&& bypassPrintingEnabled.Equals(BypassErrorEnabledValue))
			{
				this.hasDataChanged = false;
			}
			else
			{
				this.hasDataChanged = true;
			}
		}

		/// <summary>
		/// Always returns true. Afterwards the stored settings equal the working copies, so a
		/// following read of ChangesMade gives false.
		/// </summary>
		public bool SaveAllSettings()
		{
            this.hasDataChanged = false;

			ReceiptSettingHelper.PrinterEnabled = this.PrinterEnabledValue;
			ReceiptSettingHelper.PrintBeforePasswordEnabled = this.PrintBeforePasswordEnabledValue;
			ReceiptSettingHelper.DoubleReceiptEnabled = this.DoubleReceiptEnabledValue;
			ReceiptSettingHelper.BypassErrorEnabled = this.BypassErrorEnabledValue;

			return true;
		}
		#endregion Functions

		#region Public Properties
		public string RetailInfo
		{
			get
			{
				// A later entry with the same key overwrites an earlier one. Keys are matched
				// exactly and with case, and unmatched keys are ignored.
				RetailerSettings.RetailerSettingsDefinition [] allSettings = RetailerSettings.Available;
				string storeName = "";
				string store1 = "";
				string store2 = "";
				string storeCity = "";
				string storeState = "";
				string storeZip = "";
				string storePhone = "";
				string htc = "";
				foreach (RetailerSettings.RetailerSettingsDefinition s in allSettings)
				{
					switch (s.KeyName)
					{
						case "StoreName":
							storeName = s.KeyValue;
							break;
						case "StoreAddr1":
							store1 = s.KeyValue;
							break;
						case "StoreAddr2":
							store2 = s.KeyValue;
							break;
						case "StoreCity":
							storeCity = s.KeyValue;
							break;
						case "StoreState":
							storeState = s.KeyValue;
							break;
						case "StorePostalCode":
							storeZip = s.KeyValue;
							break;
						case "StorePhone":
							storePhone = s.KeyValue;
							break;
						case "storeID":
							htc = s.KeyValue;
							break;
					}
				}
				// City "Springfield", state "IL", zip "62701" gives "Springfield,IL 62701". An
				// empty city with "IL" and no zip gives "IL ". A city with no state or zip gives
				// just the city.
				string cityStatePostalCode = "";
				if (storeCity.Length == 0)
				{
					cityStatePostalCode = storeState + " " + storeZip;
				}
				else if (storeState.Length == 0 && storeZip.Length == 0)
				{
					cityStatePostalCode = storeCity;
				}
				else
				{
					cityStatePostalCode = storeCity + "," + storeState + " " + storeZip;
				}
				// Always six CRLF-separated lines: an empty value, such as a missing second
				// address line, still leaves a blank line, so the layout stays fixed.
				string retInfo = storeName + "\r\n" + store1 + "\r\n" + store2 + "\r\n" + 
					cityStatePostalCode + "\r\n" + storePhone + "\r\n" + htc;

				return retInfo;
			}
		}

		public string CustomText
		{
			get
			{
				// Uses the general CustomInfoItem settings, not the onsite or offsite ones, and
				// joins them into five CRLF-separated lines.
				return ReceiptSettingHelper.CustomInfoItem1 + "\r\n"
					+ ReceiptSettingHelper.CustomInfoItem2 + "\r\n"
					+ ReceiptSettingHelper.CustomInfoItem3 + "\r\n"
					+ ReceiptSettingHelper.CustomInfoItem4 + "\r\n"
					+ ReceiptSettingHelper.CustomInfoItem5;
			}
		}

		/// <summary>
		/// The setter changes only the working copy; nothing is stored until SaveAllSettings.
		/// </summary>
		public bool PrinterEnabled
        {
            get
            {
                return this.PrinterEnabledValue;
            }
			set
			{
				this.PrinterEnabledValue = value;
			}
        }

        public bool PrintBeforePasswordEnabled
        {
            get
            {
                return this.PrintBeforePasswordEnabledValue;
            }
			set
			{
				this.PrintBeforePasswordEnabledValue = value;
			}
        }

        public bool DoubleReceiptEnabled
        {
            get
            {
                return this.DoubleReceiptEnabledValue;
            }
			set
			{
				this.DoubleReceiptEnabledValue = value;
			}
        }

        public bool BypassErrorEnabled
        {
            get
            {
                return this.BypassErrorEnabledValue;
            }
			set
			{
				this.BypassErrorEnabledValue = value;
			}
        }
		#endregion Public Properties

		#region Overrides

		#endregion Overrides

		#region Private Functions
		/// <summary>
		/// ReceiptError is raised directly only when no printer is available, and its Unknown
		/// status maps to "ReceiptError.Unknown". A failure after a printer is found is only
		/// logged, and the method returns without raising the event.
		/// </summary>
		public void PrintSampleReceipt()
		{
			IReceiptPrinterDevice printer = SelectReceiptPrinter();
			if (printer == null)
			{
				_logger.LogWarn("No receipt printer is enabled. Test receipt printing failed!");
				ReceiptErrorEventArgs printerError = new ReceiptErrorEventArgs(ReceiptPrinterDeviceStatus.Unknown, "No receipt printer is enabled. Test receipt printing failed!");
				_currentError = printerError;
				_currentDeviceName = null;
				SendReceiptError(_currentError);
				return;
			}

			rp = new Velneto.RetailPlatform.ReceiptPrinting.ReceiptPrinter();
			try
			{
				rp.Language = Velneto.RetailPlatform.Media.Languages.Primary;
				// With double receipt on it prints two copies; with it off, one.
				rp.Copies = DoubleReceiptEnabled ? 2 : 1;
				rp.ReceiptPrinterDevice = printer;
				rp.ReceiptLayoutDataStore = "KpkReceiptLayoutFile";
				_currentDeviceName = rp.ReceiptPrinterDevice.DeviceName;
			}
			catch (Exception ex)
			{
				_logger.LogErr("Error setting paramenters of Receipt Printer!\n{0}",ex);
				return;
			}

			Hashtable transContext = new Hashtable();

			try
			{
				// The context flags this as a sample receipt and also carries the selected device
				// name.
				transContext.Add("SampleReceipt", true);
				transContext["PrinterDeviceName"] = rp.ReceiptPrinterDevice.DeviceName;
				bool Success = rp.CreateReceipt(transContext);
				if (!Success)
				{
					_logger.LogErr("Error creating receipt!");
					return;
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("Error creating receipt!\n{0}",ex);
				return;
			}

			try
			{
				// Cleared before subscribing so that an error left from an earlier print is not
				// reported again. The handlers are attached only after the receipt has been
				// created, just before PrintReceipt.
				_currentError = null;
				rp.OnReceiptProgress += new ReceiptProgressEventHandler(OnReceiptProgress);
				rp.OnReceiptError += new ReceiptErrorEventHandler(OnReceiptError);

				bool Success = rp.PrintReceipt();
				if (Success == false)
				{
					_logger.LogErr("Error printing sample receipt!");
					return;
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("Error printing sample receipt!\n{0}",ex);
			}
		}
		#endregion Functions

		#region Public Properties
		public bool BarcodeSetupEnabled
		{
			get
			{
				return ReceiptSettingHelper.BarcodeSetupEnabled;
			}
		}


		/// <summary>
		/// Checks the application enabler for "NetworkPrinterSetup" on each access.
		/// </summary>
		public bool WindowsPrinterEnabled
		{
			get
			{
				bool enabled = false;
				enabled = EnablerManagement.EnablerManager.IsApplicationEnabled("NetworkPrinterSetup");
				return enabled;
			}
		}

		public void NavigateToWindowsPrinterSetup()
		{
			_logger.LogInfo("Navigate To FormWindowsPrinterSetup Form.");
			Navigate("NavToWindowsPrinterSetup");
		}

		/// <summary>
		/// Depends on _currentDeviceName from the last PrintSampleReceipt. An empty table name, a
		/// null table name or any exception all give null.
		/// </summary>
		public string GetHelpTableName()
		{
			try
			{
				DeviceHelper deviceHelper = new DeviceHelper();
				string tableName = deviceHelper.GetHelpDBTable(_currentDeviceName);
				if (tableName == null || tableName.Length == 0)
				{
					return null;
				}

				return tableName;
			}
			catch
			{
				return null;
			}
		}

		public override void HandleAction()
		{
			base.HandleAction();
		}

		public override void HandlePrevious()
		{
			base.HandlePrevious();
		}

		public override bool HandleStartOver()
		{
			return base.HandleStartOver();
		}


		#endregion Public Properties

		#region Event Handlers

		/// <summary>
		/// Any of the three done events ends the print: both handlers are detached, rp is released
		/// and the stored error, if there is one, is sent. Other event types are only logged.
		/// </summary>
		public void OnReceiptProgress(Object sender, ReceiptProgressEventArgs args)
		{
			_logger.LogInfo("OnReceiptProgress ...");
			_logger.LogInfo("Event Type = " + args.EventType.ToString());
			_logger.LogInfo("Current Page = " + args.CurrentPage);
			_logger.LogInfo("Page Count  = " + args.PageCount);

			if (args.EventType == ProgressEventType.ReceiptPrintingDone
				|| args.EventType == ProgressEventType.AbortingPrintingDone
				|| args.EventType == ProgressEventType.GeneratingReceiptDone)
			{
				rp.OnReceiptProgress -= new ReceiptProgressEventHandler(OnReceiptProgress);
				rp.OnReceiptError -= new ReceiptErrorEventHandler(OnReceiptError);
				rp = null;

				if (_currentError != null)
				{
					SendReceiptError(_currentError);
				}
			}
		}


		/// <summary>
		/// Only records the error. When several errors occur during one print, the last one is
		/// kept, and OnReceiptProgress sends it later.
		/// </summary>
		public void OnReceiptError(Object sender, ReceiptErrorEventArgs args)
		{
			_logger.LogInfo("OnReceiptError...");
			_logger.LogInfo("Status = " + args.Status.ToString());
			_logger.LogInfo("Text = " + args.Text);
			_currentError = args;
		}
		#endregion Event Handlers

		#region Private Fields

		/// <summary>
		/// Returns the first device that is not a WindowsReceiptPrinter and whose enabler is on. If
		/// that device is unhealthy, InitDevice is called, but the device is returned whatever the
		/// outcome. Returns null when no device matches or when the lookup throws before a match.
		/// </summary>
		private IReceiptPrinterDevice SelectReceiptPrinter()
		{

			IReceiptPrinterDevice pprinter = null;
			bool found = false;
			try
			{
				Velneto.RetailPlatform.DeviceManager.DeviceManager dm = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance;
				Velneto.RetailPlatform.Device.IDevice[] devs = dm.GetDevices(typeof(IReceiptPrinterDevice));
				if (devs.Length < 1)
				{
					_logger.LogWarn("No receipt printers found");
				}
				else
				{
					//One or more devices found
					for (int i = 0; i < devs.Length; i++)
					{
						pprinter = (IReceiptPrinterDevice)devs[i];

						if (pprinter is Velneto.RetailPlatform.WindowsReceiptPrinter.WindowsReceiptPrinter)
						{
							//Do not use the Windows Diefault Printer as primary printer
							continue;
						}

						DeviceHelper deviceHelper = new DeviceHelper();
						// The enabler to check comes from DeviceHelper, looked up by the device's
						// name.
						if (EnablerManagement.EnablerManager.IsDeviceEnabled(deviceHelper.GetDeviceEnabler(pprinter.DeviceName)) == false)
						{
							continue;
						}

						found = true;
						break;
					}
				}
			}
			catch (Exception e)
			{
				_logger.LogErr("SelectReceiptPrinter exception: {0}", e.Message);
			}

			if (found == true)
			{
				if (pprinter.DeviceHealthy == false)
				{
					pprinter.InitDevice();
				}
				return pprinter;
			}

			return null;
		}

		/// <summary>
		/// Does nothing when no handler is attached. Statuses without a case map to
		/// "ReceiptError.Unknown", and OutOfPaper and OutOfMedia share one tag.
		/// </summary>
		protected void SendReceiptError(ReceiptErrorEventArgs error)
		{
			if (ReceiptError != null)
			{
				string tag = "ReceiptError.Unknown";
				switch (error.Status)
				{
					case ReceiptPrinterDeviceStatus.TooHot:
						tag = "ReceiptError.TooHot";
						break;
					case ReceiptPrinterDeviceStatus.Comunication:
						tag = "ReceiptError.Communication";
						break;
					case ReceiptPrinterDeviceStatus.OpenPrintHead:
						tag = "ReceiptError.OpenPrintHead";
						break;
					case ReceiptPrinterDeviceStatus.OutOfPaper:
					case ReceiptPrinterDeviceStatus.OutOfMedia:
						tag = "ReceiptError.OutOfPaper";
						break;
					case ReceiptPrinterDeviceStatus.LowPaper:
						tag = "ReceiptError.LowPaper";
						break;
					case ReceiptPrinterDeviceStatus.Presenter:
						tag = "ReceiptError.Presenter";
						break;
					case ReceiptPrinterDeviceStatus.Cutter:
						tag = "ReceiptError.Cutter";
						break;
					case ReceiptPrinterDeviceStatus.PaperJam:
						tag = "ReceiptError.PaperJam";
						break;
					default:
						break;
				}

				ReceiptError(tag);
			}
		}
		#endregion Private Fields
	}
}
