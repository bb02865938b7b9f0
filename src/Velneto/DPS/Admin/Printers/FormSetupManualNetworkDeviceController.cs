using System;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.SelectionViews;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.ConfigConnectPrinterDevice;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Network;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.DestinationSupport;

namespace Velneto.DPS.Admin.Printers
{
	/// <summary>
	/// This is the controller for the manual network device setup page.
	/// </summary>
	internal class FormSetupManualNetworkDeviceController : SetupKioskFormController, FormSetupManualNetworkDevice.IController
	{
		#region Const
		public const string ManufacturerEpson = "EPSON";
		public const string ManufacturerCanon = "CANON";

		// Dell limited to device names because there has never been a use-case for multiple Dell devices of same type.
		const string _strDL2100Duplex = "KODAKDL2100PRINTER";
		const string _strPoster = "EpsonPoster";
		const string _strEnlargement = "EnlargementPrinter";

		const string DEFAULT_CANON_DEVICE = "CANONIPF8000SPRINTER";
		const string DEFAULT_EPSON_DEVICE = "EPSON7880PRINTER";
		const string DEFAULT_ENLARGEMENT_DEVICE = "EPSONR3000PRINTER";

		// used for particular model type checks with respect to enablers and registry key settings
		const string _strDL2100Enabler = "OKIDuplex2";
		#endregion

		#region Vars
		LoggingHelper _log; // logger shared between all JC instances
		DeviceConnection _currentPrinter;
		string _strPrinterType = "";
		string _strInstructionTextKey = "";		// what is shown in the instructions area of the screen
		string _strInstructionTitleKey = "";	// what is shown in the instructions area of the screen
		bool _bNetworkGood;
		bool _bTestDone;
		bool _bTestPassed;
		bool _bBadSave;
		string _strNetworkAddress = "";
		string _printerManufacturer = "";
		#endregion

		#region Properties
		string DeviceName { get; set; }
		#endregion

		public FormSetupManualNetworkDeviceController(Navigator navigator) : base(navigator)
		{
			_log = new LoggingHelper("FormSetupManualNetworkDeviceController");
		}

		public void EnteringForm () // just about to be show to the customer
		{
			try
			{
				// initialize things
				_bNetworkGood = false;
				_bTestDone = false;
				_bTestPassed = false;
				_bBadSave = false;
				_strInstructionTextKey = "";
				_strInstructionTitleKey = "";
				_strNetworkAddress = "";
				_printerManufacturer = ManufacturerEpson;
			
				// get the current configuration
				if (PrinterType.Length > 0)
				{
					// get the most recent config settings
					try
					{
						_currentPrinter = ConnectConfigHelper.Helper.GetCurrentConnectionInfo(PrinterType);
						if (_currentPrinter == null)
						{
							// no current printer of this type defined
							_currentPrinter = new DeviceConnection("", "", eHOPConnectIdentity.IP_ADDRESS, eConnection.ETHERNET);		// set to new empty object

							// use new printer prefix
							_currentPrinter.Prefix = ConnectConfigHelper.Helper.GetPrefix(PrinterType);
						}
						// we are only interested in IP address so we override the network type
						_currentPrinter.Identity = eHOPConnectIdentity.IP_ADDRESS;
						_currentPrinter.Connection = eConnection.ETHERNET;

						NetworkAddress = _currentPrinter.IPAddress;
						if (_currentPrinter.DNSName != null && _currentPrinter.DNSName != "")
							NetworkAddress = _currentPrinter.DNSName;
					}
					catch (Exception e)
					{
						_log.LogErr("Exception occurred while getting the network printer's IP address or DNS name. Printer type = {1}. {0}", e.ToString(), PrinterType);
					}

					// get network connection status
					try
					{
						_bNetworkGood = IPHelper.GetConnected();
						IPHelper.OnStatusChanged += new IPHelper.StatusChanged(IPHelper_OnStatusChanged);
					}
					catch (Exception e)
					{
						_log.LogWarn("Exception occurred while getting the network connection status. {0}", e.ToString());
					}
				}
				else
				{
					_log.LogErr("Network capable printer type is not set. Printer type = {0}", PrinterType);
				}
			
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred while initializing the form. {0}", e.ToString());
			}
		}
		
		#region Controller to BO interface
		
		public string PrinterType
		{ 
			get	{ return _strPrinterType; }
			set {  _strPrinterType = value; }
		}
		
		public string NetworkAddress
		{
			get	{ return _strNetworkAddress; }
			set 
			{  
				_strNetworkAddress = value; 
				_bTestDone = false;
				_bTestPassed = false;
			}
		}

		// Instructions and titles
		public string InstructionText
		{
			get
			{
				_strInstructionTextKey = " "; // need to send something
				SetInstructions();
				return _strInstructionTextKey;
			}
		}
		public string InstructionTitle
		{
			get
			{
				_strInstructionTitleKey = " "; // need to send something
				SetInstructions();
				return _strInstructionTitleKey;
			}
		}
		private void SetInstructions()
		{
			if (!_bNetworkGood)
			{
				_strInstructionTitleKey = "FormSetupNetworkDevice.lblWarning";
				_strInstructionTextKey = "FormSetupNetworkDevice.errNotConnected";
			}
			else if (_bBadSave)
			{
				_strInstructionTitleKey = "FormSetupNetworkDevice.lblWarning";
				_strInstructionTextKey = "FormSetupNetworkDevice.ReconfigureHOPFailed";
			}
			else if (_bTestDone)
			{
				_strInstructionTitleKey = "FormSetupNetworkDevice.lblResults";
				if (_bTestPassed)
					_strInstructionTextKey = "FormSetupManualNetworkDevice.TestPassed";
				else
					_strInstructionTextKey = "FormSetupManualNetworkDevice.errTestFailed";
			}
			else
			{
				_strInstructionTitleKey = "FormSetupNetworkDevice.lblInstructions";
				_strInstructionTextKey = "FormSetupManualNetworkDevice.MainInstructions";
			}
		}

		public void TestConnectionBtnClicked ()
		{
			try
			{
				_bTestDone = true;
				_bTestPassed = false;

				if (EthernetPrinter.pingAddress(_strNetworkAddress))
				{
					// Success
					string actualPrinterType = PrinterType;
					_log.LogInfo("TestConnectionBtnClicked: device={0}", actualPrinterType);

					if (PrinterType == _strPoster)
					{
						if (IsAnyEpsonPosterEnabled() && !IsAnyCanonPosterEnabled())
						{
							actualPrinterType = GetSpecificPosterDeviceAtIP(_strNetworkAddress, DEFAULT_EPSON_DEVICE);
						}
						else if (IsAnyCanonPosterEnabled() && !IsAnyEpsonPosterEnabled())
						{
							actualPrinterType = GetSpecificPosterDeviceAtIP(_strNetworkAddress, DEFAULT_CANON_DEVICE);
						}
						else if (IsAnyCanonPosterEnabled() && IsAnyEpsonPosterEnabled())
						{
							if (PrinterManufacturer == ManufacturerCanon)
								actualPrinterType = GetSpecificPosterDeviceAtIP(_strNetworkAddress, DEFAULT_CANON_DEVICE);
							else // EPSON
							{
								actualPrinterType = GetSpecificPosterDeviceAtIP(_strNetworkAddress, DEFAULT_EPSON_DEVICE);
							}
                        }
					}
					else if (PrinterType == _strEnlargement)
					{
						//Below code resolves Australia enlargement printer issue(MORSE-9182) where in SetManualIP Api device family printing to PrintCenterC in HOP config file instead of enlargement printer.Based on device name passed,factorygen will update the printcenter family.
						actualPrinterType = GetSpecificPosterDeviceAtIP(_strNetworkAddress, DEFAULT_ENLARGEMENT_DEVICE);
					}

					string opPrinterType, opDeviceName;
					if (NetworkPrinterObject.Instance.SetManualIP(actualPrinterType, _strNetworkAddress, out opPrinterType, out opDeviceName))
					{
						// set the dns name if the base device type is PrintCenter
						if (ConnectConfigHelper.Helper.IsPrinterFamily(actualPrinterType) && ConnectConfigHelper.Helper.IsPrinterDeviceName(opDeviceName))
						{
							actualPrinterType = opDeviceName;
						}

						//Check for enablers
						DeviceManagerSettings devMgrSettings = new DeviceManagerSettings();

						if (devMgrSettings.IsDeviceEnabled(actualPrinterType))
						{
							_log.LogWarn("This device: {0}, is enabled. Test connection SUCCEEDED.", actualPrinterType);
							_bTestPassed = true;
							//Even though the Test Passed, we may not be able to save until back to hop might complete the file service operation.
							DeviceName = actualPrinterType;

							// SEE SaveBtnClicked(), where the test is also done to guarantee everything matches up.
						}
						else
						{
							_log.LogWarn("This device: {0}, is not enabled. Test connection FAILED.", actualPrinterType);
						}
					}
				}
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occured while testing the connection to network address - {0}. {1}", _strNetworkAddress, e.ToString());
				_bTestPassed = false;
			}
		}
		
		public bool EnableSaveBtn	// controler needs to interface this to the SAVE button based on this
		{
			get { return _bTestPassed; }
		}

		public bool EnableTestConnectionBtn	// controler needs to interface this to the SAVE button based on this
		{
			get { return NetworkAddress.Length > 0; }
		}

		public void SaveBtnClicked ()
		{
			// first validate and make changes if valid
			if (!_bTestPassed)
				return;

			try
			{
				_bBadSave = true;

				if (_currentPrinter == null)
					return;

				// update necessary fields and save connection data
				try
				{
					_currentPrinter.IPAddress		= _strNetworkAddress;
					_currentPrinter.DNSName			= _strNetworkAddress;
					_currentPrinter.DefaultSerialNum= NetworkPrinterObject.Instance.GetSN(DeviceName, _strNetworkAddress);

					string staticIP = NetworkPrinterObject.Instance.GetStaticIP(DeviceName);
					if (!string.IsNullOrEmpty(staticIP))
					{
						_currentPrinter.IPAddress = staticIP;
					}

					// may not be able to get the following
					_currentPrinter.DisplayName		= NetworkPrinterObject.Instance.GetModelNameForIP(DeviceName, _strNetworkAddress);

					if (_currentPrinter.IPAddress.Equals(_currentPrinter.DNSName))
					{
						_currentPrinter.DNSName = "";
					}
				}
				catch (Exception e)
				{
					_log.LogErr("Exception occurred while setting the network address of the current printer. {0}", e.ToString());
					return;
				}
				
				// The device type may not be a printer device type necessarily. Use the default device type in such cases.
				string pType = PrinterType;

				if (ConnectConfigHelper.Helper.IsPrinterDeviceName(PrinterType))
				{
					pType = ConnectConfigHelper.Helper.GetPrinterFamily(PrinterType);
				}

				// Clean up lastconfigureddevice in hopConfig if platform has changed
				// ie. previous configured printer was a dell network device and attempting to configure printer center network
				//		it is required that dell printer be unconfigured
				string appLastConfDevice = ConnectConfigHelper.Helper.GetLastConfiguredDevice(pType);
				if (!string.IsNullOrEmpty(appLastConfDevice))
				{
					string lastHOPPrinterName = ConnectConfigHelper.Helper.GetHopPrinterName(appLastConfDevice);

					HOPConfigUpdater.UpdateWindowsPrinterName(lastHOPPrinterName, string.Empty);
				}

				if (!ConnectConfigHelper.Helper.SetCurrentConnection(DeviceName, _currentPrinter))
				{
					_log.LogErr("Failed to save the current network connection data.");
					return;
				}

				// update the HOP config file
				if (!ConnectConfigHelper.Helper.UpdateHopConfig(DeviceName, _currentPrinter))
				{
					_log.LogErr("Error saving HOP configuration. ");
					return;
				}
				// Update the shared device
				NetworkPrinterHelper.Instance.UpdateSharedDevice(DeviceName);

				if (!HOPConfigUpdater.Instance.ReconfigureHOP())
				{
					_log.LogErr("Failed to reconfigure HOP.");
					return;
				}

				// Update destinations
				double dDef = 0, dMax = 0;
				switch (PrinterType)
				{
					case _strDL2100Duplex: // DL2100, DL2200
					case "KODAKDL2200PRINTER":
						DestinationMgr.Mgr.DestinationMaxCapabilites("DuplexEPLP", out dMax, out dDef);
						break;
					case "CX3240FUJIPRINTER":
						DestinationMgr.Mgr.DestinationMaxCapabilites("BrilanixDuplexEPLP", out dMax, out dDef);
						break;
					case _strPoster:
                        // MORSE-5456: the APP sets the max capabilites KMST+/2 plus 1 to the default KMST+/2
                        DPS.AppObjects.PosterLPHelper.SetAllPostersDestMaxCapabilities();
						break;

					case "SG400PRINTER":
					case "SG500PRINTER":
						DestinationMgr.Mgr.DestinationMaxCapabilites("SG400LP", out dMax, out dDef);
						break;
				}
			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred while manually configuring the network printer. {0}", e.ToString());
				return;
			}

			try
			{
				// enable the appropriate printer
				DeviceHelper dev = new DeviceHelper(); // this is needed because we was a specific printer to be enabled even in the CX3240 , not just the default Brilanix Lp device
				string strDevEnabler = dev.GetDeviceEnabler(DeviceName);

				if (!string.IsNullOrEmpty(strDevEnabler))
				{
					if (!EnablerManager.IsDeviceEnabled(strDevEnabler))
					{
						EnablerManager.EnableThis(strDevEnabler);
					}
				}

			}
			catch (Exception e)
			{
				_log.LogErr("Exception occurred while enabling the printer {0}. {1}", PrinterType, e.ToString());
				return;
			}

			PosterLPHelper.SetAllPosterLPsNotReleasing(); 
			PosterLPHelper.SetAllEnlargementLPsNotReleasing(); 

			_bBadSave = false;
			HandlePrevious();
		}
		public void CancelBtnClicked ()
		{
			HandlePrevious();
		}

		public bool DisplayPrinterManufacturers
		{
			get { return PrinterType.Equals(_strPoster) && IsAnyEpsonPosterEnabled() && IsAnyCanonPosterEnabled(); }
		}

		public string PrinterManufacturer
		{
			get { return _printerManufacturer; }
			set { _printerManufacturer = value; }
		}
		#endregion

		#region IPHandlers

		private void IPHelper_OnStatusChanged()
		{
			_bNetworkGood = IPHelper.GetConnected();
		}

		#endregion

		private static bool IsAnyEpsonPosterEnabled()
		{
			return EnablerManager.IsDeviceEnabled("AnyEpsonPosterDriversInstalled");
		}

		private static bool IsAnyCanonPosterEnabled()
		{
			return EnablerManager.IsDeviceEnabled("AnyCanonPosterDriversInstalled");
		}

		private string GetSpecificPosterDeviceAtIP(string ipaddress, string tempDeviceOfRightType)
		{
			string result = "";

			// This is a bit of a hack. I wish we had access to a printer object...

			string ModelName = NetworkPrinterObject.Instance.GetModelNameForIP(tempDeviceOfRightType, _strNetworkAddress);

			result = ConnectConfigHelper.Helper.GetDeviceName(PrinterType, ModelName);

			return result;
		}
	}
}
