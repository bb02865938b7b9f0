/*
 * Finds network printers for a device name or a printer family and resolves serial numbers, IP
 * addresses and model names for them. It does this through Bonjour and SNMP wrapper objects that
 * are built by reflection from type names supplied by ConnectConfigHelper.Helper.
 * GetAvailablePrinters builds new wrappers on every call. The per-printer lookups (GetIPForSN,
 * SetManualIP, GetSN and the model-name methods) reuse wrappers cached in two dictionaries for the
 * life of the singleton. Most failures are logged and come back as empty strings, null, or false.
 * LastBonjourError and LastAbortReason hold the last failure detail that was recorded.
 */
using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DeviceManager;

using Velneto.RetailPlatform.Device;

namespace Velneto.RetailPlatform.ConfigConnectPrinterDevice
{
	public class NetworkPrinterObject : INetworkPrinterObject
	{
		#region Private Variable Declarations

		/// <summary>
		/// Being protected, a derived type can assign this field; Instance constructs the base type
		/// only while the field is still null.
		/// </summary>
		protected static INetworkPrinterObject _me;
		private int _BonjourError;
		/// <summary>
		/// Marks a device that has no SNMP class, so snmpClassList keeps the same indices as
		/// bonjourClassList; GetAvailablePrinters turns it back into null before creating wrappers.
		/// </summary>
		private const string BOGUS = "BOGUS";
		string _abortReason = "";

		/// <summary>
		/// Caches keyed by printer name and filled by GetBonjourClass and GetSnmpClass. Only
		/// non-null wrappers are stored, so a failed creation is tried again on the next lookup.
		/// </summary>
		private Dictionary<string, IBonjourWrapper> _dictBonjourWrappers;
		private Dictionary<string, ISnmpMgrWrapper> _dictSnmpWrappers;
		/// <summary>
		/// Logging Helper
		/// </summary>
		private LoggingHelper _logger;

		#endregion  //  Private Variable Declarations

		#region Constructor

		protected NetworkPrinterObject()
		{
			_logger = new LoggingHelper("NetworkPrinterObject");
			_dictBonjourWrappers = new Dictionary<string, IBonjourWrapper>();
			_dictSnmpWrappers = new Dictionary<string, ISnmpMgrWrapper>();
		}

		#endregion  //  Constructor

		#region Properties

		public static INetworkPrinterObject Instance
		{
			get
			{
				if (_me == null)
				{
					_me = new NetworkPrinterObject();
				}

				return _me;
			}
		}

		/// <summary>
		/// Set from the Bonjour wrapper only when discovery returns no serial numbers; a later
		/// successful discovery does not reset it.
		/// </summary>
		public int LastBonjourError
		{
			get
			{
				return _BonjourError;
			}
			set
			{
				_BonjourError = value;
			}
		}

		/// <summary>
		/// Written by GetStaticIPAddress when the SNMP wrapper reads back an empty or null static
		/// IP.
		/// </summary>
		public string LastAbortReason
		{
			get
			{
				return _abortReason;
			}
			set
			{
				_abortReason = value;
			}
		}
		#endregion  //  Properties

		#region Public Methods

		/// <summary>
		/// For a family, each distinct Bonjour class is queried once, using the SNMP class of the
		/// first device that has it. Example: devices A and B share Bonjour class X and device C
		/// uses Y; this gives two queries, X paired with A's SNMP class and Y paired with C's. The
		/// family name itself is what gets passed to GetPrinterList.
		/// </summary>
		public DeviceConnection[] GetAvailablePrinters(string printerDeviceOrFamily)
		{
			string device = printerDeviceOrFamily;
			List<DeviceConnection> listOfConnections = new List<DeviceConnection>();
			List<string> snmpClassList = new List<string>();
			List<string> bonjourClassList = new List<string>();
			List<string> devices;
			if (ConnectConfigHelper.Helper.IsPrinterFamily(device))
			{
				devices = ConnectConfigHelper.Helper.GetListOfDevicesForFamily(device);

				// NOTE: we CHECK TO MAKE SURE WE DON'T HAVE A DUPLICATE CLASS TYPE TO QUERY
				foreach (string currentDevice in devices)
				{
					string printerBonjourClass = ConnectConfigHelper.Helper.GetPrinterBonjourClass(currentDevice);
					string printerSnmpClass = ConnectConfigHelper.Helper.GetPrinterSNMPClass(currentDevice);

					// A null SNMP class would otherwise be stored as null and lose its pairing
					// with the matching Bonjour class.
					if (printerSnmpClass == null)
					{
						printerSnmpClass = BOGUS;	// bogus so we don't get the object nukes on the add to the list
					}

					// Later devices with an already-seen Bonjour class add nothing, including
					// their own SNMP class.
					if (!bonjourClassList.Contains(printerBonjourClass))
					{
						bonjourClassList.Add(printerBonjourClass);
						snmpClassList.Add(printerSnmpClass);
					}
				}

				for (int count = 0; count < bonjourClassList.Count; count++)
				{
					IBonjourWrapper BonjourClass = CreateBonjourClass(bonjourClassList[count]);
					ISnmpMgrWrapper SnmpClass = (BOGUS == snmpClassList[count]) ? null : CreateSnmpClass(snmpClassList[count]);
                    listOfConnections.AddRange(GetPrinterList(printerDeviceOrFamily, BonjourClass, SnmpClass));
				}
			}
			else
			{
                // A single device gets its own wrappers. If the Bonjour type cannot be created,
                // GetPrinterList logs a warning and returns an empty list.
                string printerBonjourClass = ConnectConfigHelper.Helper.GetPrinterBonjourClass(printerDeviceOrFamily);
                string printerSnmpClass = ConnectConfigHelper.Helper.GetPrinterSNMPClass(printerDeviceOrFamily);
                IBonjourWrapper BonjourClass = CreateBonjourClass(printerBonjourClass);
                ISnmpMgrWrapper SnmpClass = printerSnmpClass == null ? null : CreateSnmpClass(printerSnmpClass);
                listOfConnections.AddRange(GetPrinterList(printerDeviceOrFamily, BonjourClass, SnmpClass));
			}
			return listOfConnections.ToArray();
		}

        /// <summary>
        /// Turns the Bonjour wrapper's semicolon-separated serial numbers into Ethernet connections
        /// identified by serial number. The IP comes from Bonjour and the display name from SNMP;
        /// the name is an empty string when snmpClass is null.
        /// </summary>
        private List<DeviceConnection> GetPrinterList(string printerDeviceOrFamily, IBonjourWrapper bonjourClass,
                                                      ISnmpMgrWrapper snmpClass)
        {
            List<DeviceConnection> listOfConnections = new List<DeviceConnection>();

            _logger.LogDebug("Bonjour class = " + bonjourClass);

            if (bonjourClass != null)
            {
                string serialNums = bonjourClass.SerialNumbers;
                if (string.IsNullOrEmpty(serialNums))
                {
                    _logger.LogInfo(
                        "No network printers found. Bonjour class type {0}.",
                        bonjourClass.GetType().ToString());

                    LastBonjourError = bonjourClass.LastBonjourError;
                }
                else
                {
                    // Example: "A1;B2;A1;" splits into "A1", "B2", "A1", "" and validateUnique
                    // reduces that to "A1", "B2".
                    string[] serialNoArray = serialNums.Split(';');
                    _logger.LogInfo(
                        "Serial numbers returned via {0} was {1}",
                        bonjourClass.GetType().ToString(),
                        serialNums);

                    // create a validated unique serial no. arrray 
                    serialNoArray = validateUnique(serialNoArray);

                    // loop through array of serial numbers
                    for (int count = 0; count < serialNoArray.Length; count++)
                    {
                        _logger.LogInfo("Found Network Printer with sn = '" + serialNoArray[count] + "'.");

                        // setting up eth connection
                        DeviceConnection eth = DeviceConnection.GetETHERNETConnection();
                        // The prefix is looked up from the name passed in, which is the family
                        // name when called for a family.
                        eth.Prefix = ConnectConfigHelper.Helper.GetPrefix(printerDeviceOrFamily);
                        eth.Identity = eHOPConnectIdentity.SERIAL_NUMBER;
                        eth.DefaultSerialNum = serialNoArray[count];
                        eth.IPAddress = bonjourClass.GetIPAddressOfPrinterSN(serialNoArray[count]);
                        eth.DisplayName = GetPrinterName(snmpClass, serialNoArray[count]);
                        listOfConnections.Add(eth);
                    }

                    // If argument was a device name we need to peel out all of the serial numbers
                    // that DON"T match the device name.
                    if (ConnectConfigHelper.Helper.IsPrinterDeviceName(printerDeviceOrFamily))
                    {
                        // Keeps only connections whose SNMP-reported printer name contains the
                        // device's search string. The index is decremented after RemoveAt so the
                        // element shifted into that slot is checked too. With no SNMP class,
                        // nothing is filtered.
                        string deviceDescription = ConnectConfigHelper.Helper.GetSearchString(printerDeviceOrFamily);
                        for (int index = 0; index < listOfConnections.Count; index++)
                        {
                            if (snmpClass != null)
                            {
                                // PrinterSN is assigned before PrinterName is read, the same order
                                // GetPrinterName uses.
                                snmpClass.PrinterSN = listOfConnections[index].DefaultSerialNum;
                                if (!snmpClass.PrinterName.Contains(deviceDescription))
                                {
                                    listOfConnections.RemoveAt(index);
                                    index--;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                _logger.LogWarn(
                    "Invalid bonjour class for Family/Device {0}",
                    printerDeviceOrFamily);
            }

            return listOfConnections;
        }

        /// <summary>
        /// Runs discovery and then drops results for devices that DeviceManagerSettings reports as
        /// disabled. Returns an empty array when nothing remains, and null if an exception was
        /// caught and logged.
        /// </summary>
        public DeviceConnection[] GetAvailableEnabledPrinters(string printerDeviceOrFamily)
        {
            DeviceConnection[] retVal = null;
            try
            {
                List<DeviceConnection> allAvailableConns =
                    new List<DeviceConnection>(GetAvailablePrinters(printerDeviceOrFamily));
                DeviceManagerSettings dms = new DeviceManagerSettings();
                if (ConnectConfigHelper.Helper.IsPrinterFamily(printerDeviceOrFamily))
                {
                    List<string> devices = ConnectConfigHelper.Helper.GetListOfDevicesForFamily(printerDeviceOrFamily);
                    foreach (var aDevice in devices)
                    {
                        if (dms.IsDeviceEnabled(aDevice) == false)
                        {
                            _logger.LogWarn("Removed {0} from available network pritners list because it is not enabled on the system.",
                                            aDevice);
                            string searchStr = ConnectConfigHelper.Helper.GetSearchString(aDevice);
                            // Matches by DisplayName substring. Connections whose DisplayName is
                            // empty, for example because no SNMP class existed, do not contain a
                            // non-empty search string and are kept.
                            allAvailableConns.RemoveAll(delegate(DeviceConnection x) { return x.DisplayName.Contains(searchStr); });
                        }
                    }
                }
                else if (dms.IsDeviceEnabled(printerDeviceOrFamily) == false)
                {
                    // A single disabled device yields no connections at all.
                    allAvailableConns.Clear();
                }

                retVal = allAvailableConns.ToArray();
            }
            catch (Exception err)
            {
                _logger.LogErr(
                    "Exception occurred while getting the list of network printers for printer {0}. {1}",
                    printerDeviceOrFamily,
                    err.ToString());
            }

            return retVal;
        }

		/// <summary>
		/// Uses the cached Bonjour wrapper; returns "" when none can be created.
		/// </summary>
		public string GetIPForSN(string logicalPrinter, string serialNumber)
		{
			string retValue = "";
			IBonjourWrapper bonjourClass = GetBonjourClass(logicalPrinter);
			if (bonjourClass != null)
			{
				retValue = bonjourClass.GetIPAddressOfPrinterSN(serialNumber);
			}
			return retValue;
		}

		/// <summary>
		/// Convenience overload that discards the UI name and the matched device.
		/// </summary>
		public bool SetManualIP(string printerOrFamily, string IPAddress)
		{
			string notUsed1;
			string notUsed2;
			return SetManualIP(printerOrFamily, IPAddress, out notUsed1, out notUsed2);
		}

		/// <summary>
		/// Tries each enabled device of the family, or the single device, in order. It writes the
		/// IP through SNMP and reads it back. On a matching read-back it stops and reports that
		/// device and its printer name. An empty list, or one where every device is disabled,
		/// returns false with empty outputs.
		/// </summary>
		public bool SetManualIP(
			string printerOrFamily,
			string IPAddress,
			out string PrinterUIName,
			out string kioskDevice)
		{
			bool retVal = false;

			PrinterUIName = "";
			kioskDevice = "";

			var printerOrFamilyDeviceList = new List<string>();

			_logger.LogInfo("SetManualIP: {0}", printerOrFamily);

			if (ConnectConfigHelper.Helper.IsPrinterFamily(printerOrFamily))
			{
				printerOrFamilyDeviceList = ConnectConfigHelper.Helper.GetListOfDevicesForFamily(printerOrFamily);
			}
			else
			{
				printerOrFamilyDeviceList.Add(printerOrFamily);
			}

			// Loop over all devices within this printer family
			var dms = new DeviceManagerSettings();
			foreach (var currentDevice in printerOrFamilyDeviceList)
			{
				_logger.LogInfo("SetManualIP: currentDevice={0}", currentDevice);
				// ignore disabled devices
				if (dms.IsDeviceEnabled(currentDevice) == false)
				{
					_logger.LogInfo("SetManualIP: skipping disabled device {0}", currentDevice);
					continue;
				}
			
				ISnmpMgrWrapper snmpClass = GetSnmpClass(currentDevice);
				if (snmpClass != null)
				{
					// The read-back that follows is what decides the outcome; an empty or null
					// value counts as a failure for this device and the loop moves on.
					snmpClass.StaticIPAddress = IPAddress;
					retVal = true;
					string staticIPAddressHack = snmpClass.StaticIPAddress;
					if (staticIPAddressHack == null || staticIPAddressHack.ToString().Equals(""))
					{
						string error = snmpClass.AbortReason;
						retVal = false;
						continue;
					}
					else if (staticIPAddressHack != IPAddress)
					{
						_logger.LogErr("SetManualIP: {0} set IP to {1} but returned {2}", currentDevice, IPAddress, staticIPAddressHack);
						continue;
					}
					else
					{
						PrinterUIName = snmpClass.PrinterName;
						kioskDevice = currentDevice;
						break;
					}
				}
				else
				{
					// A device without an SNMP class is accepted without checking, and
					// PrinterUIName stays "".
					_logger.LogInfo("SetManualIP: No SNMP class, so we have to just hope this is the right device --> {0}", currentDevice);
					kioskDevice = currentDevice;
					retVal = true;
					break;
				}
			}

			return retVal;
		}

		/// <summary>
		/// Reads the wrapper's current static IP without writing one first.
		/// </summary>
		public string GetStaticIP(string logicalPrinter)
		{
			string retValue = "";
			ISnmpMgrWrapper snmpClass = GetSnmpClass(logicalPrinter);
			if (snmpClass != null)
			{
				retValue = snmpClass.StaticIPAddress;
			}

			return retValue;
		}

		/// <summary>
		/// Points each device's SNMP wrapper at the IP and returns the first non-blank serial
		/// number. If every device has a wrapper but none reports a serial, the last value read is
		/// returned. An empty device list gives "".
		/// </summary>
		public string GetSN(string printerOrFamily, string ip)
		{
			string retVal = "";

			List<string> printerOrFamilyDeviceList = new List<string>();
			if (ConnectConfigHelper.Helper.IsPrinterFamily(printerOrFamily))
			{
				printerOrFamilyDeviceList = ConnectConfigHelper.Helper.GetListOfDevicesForFamily(printerOrFamily);
			}
			else
			{
				printerOrFamilyDeviceList.Add(printerOrFamily);
			}

			foreach (string currentDevice in printerOrFamilyDeviceList)
			{
				ISnmpMgrWrapper snmpClass = GetSnmpClass(currentDevice);
				if (snmpClass != null)
				{
					// The IP is written only when it differs from what the wrapper already holds.
					if (snmpClass.StaticIPAddress != ip)
					{
						snmpClass.StaticIPAddress = ip;
					}

					retVal = snmpClass.PrinterSN;
					if (!string.IsNullOrWhiteSpace(retVal))
					{
						break;
					}
				}
			    else
			    {
			        // assume this is a printer that does not support using snmp.
			        retVal = "SNUNKNOWN";
			        // Reaching a device with no SNMP wrapper ends the search, even if devices
			        // later in the list have one.
			        break;
			    }
			}

			return retVal;
		}

		/// <summary>
		/// Writes the IP and returns what the wrapper reads back. An empty or null read-back stores
		/// the wrapper's AbortReason in LastAbortReason and logs it. Returns "" when no SNMP class
		/// exists.
		/// </summary>
		public string GetStaticIPAddress(string logicalPrinter, string ip)
		{
			string retValue = "";
			ISnmpMgrWrapper snmpClass = GetSnmpClass(logicalPrinter);
			if (snmpClass != null)
			{
				snmpClass.StaticIPAddress = ip;
				retValue = snmpClass.StaticIPAddress;
				if (retValue == null || retValue.ToString().Equals(""))
				{
					_abortReason = snmpClass.AbortReason;
					_logger.LogErr("GetStaticIPAddress for " + ip + " error: " + _abortReason);
				}
			}
			return retValue;
		}

		// used for display purpose on the UI
		public string GetModelNameForSN(string logicalPrinter, string serialNumber)
		{
			string retValue = "";
			ISnmpMgrWrapper snmpClass = GetSnmpClass(logicalPrinter);

			// Gives "" when no SNMP wrapper exists or the serial number is empty.
			retValue = GetPrinterName(snmpClass, serialNumber);

			return retValue;
		}

		// used for display purpose on the UI - practically for Manual IP ONLY
		public string GetModelNameForIP(string logicalPrinter, string ip)
		{
			string retValue = "";

			// Gives "" when no SNMP wrapper exists or the IP is empty; the helper may change the
			// wrapper's static IP.
			retValue = GetPrinterNameForIP(logicalPrinter, ip);

			return retValue;
		}
		#endregion  //  Public Methods

		#region Private Methods

		/// <summary>
		/// Removes null, empty and repeated serial numbers, keeping the order of first appearance.
		/// If an exception is caught, the returned array contains nulls.
		/// </summary>
		string[] validateUnique(string[] sns)
		{
			System.Collections.ArrayList retVal = new System.Collections.ArrayList();
			string[] retArray = new string[sns.Length];
			try
			{
				foreach (string currentSN in sns)
				{
					if ((!string.IsNullOrEmpty(currentSN)) &&
						(!retVal.Contains(currentSN)))
					{
						retVal.Add(currentSN);
					}
				}
				retArray = new string[retVal.Count];
				retVal.CopyTo(retArray);
			}
			catch (Exception err)
			{
				_logger.LogErr("Exception validating serial number array contains only unique SNs:" + err.ToString());
			}
			return retArray;
		}

		/// <summary>
		/// Selects the printer by serial number on the wrapper, then reads its name.
		/// </summary>
		private string GetPrinterName(ISnmpMgrWrapper snmpClass, string serialNum)
		{
			string retVal = "";
			if ((snmpClass != null) && (!string.IsNullOrEmpty(serialNum)))
			{
				snmpClass.PrinterSN = serialNum;
				retVal = snmpClass.PrinterName;
			}
			return retVal;
		}

		/// <summary>
		/// Uses the cached SNMP wrapper for the printer; the IP is written only when it differs
		/// from the current value.
		/// </summary>
		private string GetPrinterNameForIP(string printer, string ip)
		{
			string retStr = "";
			ISnmpMgrWrapper snmpClass = GetSnmpClass(printer);

			if ((snmpClass != null) && (!string.IsNullOrEmpty(ip)))
			{
				if (snmpClass.StaticIPAddress != ip)
				{
					snmpClass.StaticIPAddress = ip;
				}
				retStr = snmpClass.PrinterName;
			}
			return retStr;
		}

		/// <summary>
		/// Returns the cached wrapper or creates and caches one. A creation failure returns null
		/// and is not cached, so the next call tries again.
		/// </summary>
		private IBonjourWrapper GetBonjourClass(string printer)
		{
			IBonjourWrapper retVal = _dictBonjourWrappers.ContainsKey(printer) ? _dictBonjourWrappers[printer] : null;
			if (retVal == null)
			{
				string bonjourStr = ConnectConfigHelper.Helper.GetPrinterBonjourClass(printer);
				try
				{
					retVal = CreateBonjourClass(bonjourStr);
					if (retVal != null)
					{
						_dictBonjourWrappers.Add(printer, retVal);
					}
				}
				catch (Exception err)
				{
					_logger.LogErr("Exception creating BonjourWrapper for {0}: {1}", printer, err.ToString());
				}
			}
			return retVal;
		}

		/// <summary>
		/// Same caching behaviour as GetBonjourClass, for SNMP wrappers.
		/// </summary>
		private ISnmpMgrWrapper GetSnmpClass(string printer)
		{
			ISnmpMgrWrapper retVal = _dictSnmpWrappers.ContainsKey(printer) ? _dictSnmpWrappers[printer] : null;
			if (retVal == null)
			{
				string snmpClassStr = ConnectConfigHelper.Helper.GetPrinterSNMPClass(printer);
				try
				{
					retVal = CreateSnmpClass(snmpClassStr);
					if (retVal != null)
					{
						_dictSnmpWrappers.Add(printer, retVal);
					}
				}
				catch (Exception err)
				{
					_logger.LogErr("Exception creating SnmpMgrWrapper for {0}: {1}", printer, err.ToString());
				}
			}
			return retVal;
		}

		/// <summary>
		/// A null type name, a type that cannot be resolved (Type.GetType returns null, which
		/// Activator.CreateInstance rejects), or a type that does not implement ISnmpMgrWrapper all
		/// end in the catch and give null.
		/// </summary>
		private ISnmpMgrWrapper CreateSnmpClass(string typeName)
		{
			ISnmpMgrWrapper retObj = null;
			try
			{
				var objType = Type.GetType(typeName);
				retObj = (ISnmpMgrWrapper)Activator.CreateInstance(objType);
			}
			catch (Exception err)
			{
				_logger.LogErr("Exception creating SnmpClass from Type info {0}. {1}", typeName, err.ToString());
			}
			return retObj;
		}

		/// <summary>
		/// Fails in the same ways as CreateSnmpClass, returning null for a missing, unresolvable or
		/// incompatible Bonjour type.
		/// </summary>
		private IBonjourWrapper CreateBonjourClass(string typeName)
		{
			IBonjourWrapper retObj = null;
			try
			{
				var objType = Type.GetType(typeName);
				retObj = (IBonjourWrapper)Activator.CreateInstance(objType);
			}
			catch (Exception err)
			{
				_logger.LogErr("Exception creating BonjourClass from Type info {0}. {1}", typeName, err.ToString());
			}
			return retObj;
		}
		#endregion  //  Private Methods
	}
}
