/*
 * Two printer classes choose which physical printer a device object drives, using the HOP object's
 * IEpxPrinterDeviceInfo interface to test connections and read error codes. GenericDiscoverPrinter
 * reads comma-separated family triplets from config and probes numbered physical names. It skips
 * names already claimed in a static list that every instance shares. GenericMultiPhysicalPrinter
 * walks a configured list of physical printer subkeys and takes the first connected one whose
 * optional OR/AND criteria tree holds. Both persist the chosen name and query the HOP error code.
 * On success they reload serial, firmware and enabled status, then send the formatted device info.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PermanentServices;
using Velneto.RetailPlatform.Device;

using EPXHOPMANAGERLib;

namespace Velneto.RetailPlatform.GenericPrinter
{
    class GenericDiscoverPrinter : GenericPrinter
    {
        /// <summary>
        /// Holds only triplets that split into exactly three comma pieces (physical root, UI root,
        /// logical name), added by LoadConfigData in subkey order.
        /// </summary>
        List<string> FamilyList = new List<string>();
        protected bool m_Verbose = false;
        protected bool m_ExtraInfo = false;
        /// <summary>
        /// Static, so every instance sees the names earlier discoveries claimed; entries are only
        /// added, and ResetDiscoveryList replaces the whole list.
        /// </summary>
        static List<string> DiscoveredPrinters = new List<string>();

        /// <summary>
        /// After this, discovery numbers each family from 1 again, and names claimed by other
        /// instances can be handed out a second time.
        /// </summary>
        public static void ResetDiscoveryList()
        {
            DiscoveredPrinters = new List<string>();
        }

        /// <summary>
        /// Starts unhealthy with Error, so a failed HOP lookup leaves that state. Returns false
        /// only when no HOP object is obtained; otherwise true even if no printer was found, with
        /// the outcome in _deviceHealthy and _errorCode.
        /// </summary>
        protected override bool DoInitDevice()
        {
            _deviceHealthy = false;
            _errorCode = Velneto.RetailPlatform.Device.DeviceStatusCode.Error;
            IEpxPrinterDeviceInfo hop = (IEpxPrinterDeviceInfo)_hop;
            if (_hop == null)
            {
                GetHop();
                if (_hop == null)
                {
                    RecordEvent("Failed to get a HOP object.", EventSeverity.Error);
                    return false;
                }
            }

            // A name assigned by an earlier init is rechecked rather than rediscovered;
            // CheckThisConnection runs after discovery only if discovery set a name.
            if (_physicalPrinterName != null)
            {
                Record("Check connection for previousily assigned printer named " + _physicalPrinterName);
                CheckThisConnection();
            }
            else
            {
                DiscoverPrinter();
                if (_physicalPrinterName != null)
                {
                    CheckThisConnection();
                }
            }
            return true;
        }

        /// <summary>
        /// Each family gets a single candidate: its lowest-numbered name not yet claimed. For
        /// example, the triplet "PRN,Printer,Receipt" with PRN1 already claimed tests only PRN2 (UI
        /// name Printer2); if PRN2 is down, the next family is tried, not PRN3. The first connected
        /// candidate wins. An exception from the check is logged and the loop moves on.
        /// </summary>
        protected bool DiscoverPrinter()
        {
            bool fPrinterFound = false;

            foreach (string family in FamilyList)
            {
                // LoadConfigData admitted only three-piece triplets, so indices 0 to 2 exist here.
                char[] delimiters = new char[] { ',' };
                string[] pieces = family.Split(delimiters);
                string printerRoot = pieces[0];
                string uiRoot = pieces[1];
                string logicalPrinter = pieces[2];

                int index = 0;
                string physicalPrinter;
                string uiName;
                // Index is incremented before use, so numbering starts at 1.
                do
                {
                    index++;
                    physicalPrinter = printerRoot + index.ToString();
                    uiName = uiRoot + index.ToString();
                }
                while (DiscoveredPrinters.Contains(physicalPrinter));

                try
                {
                    if (IsPrinterConnected(physicalPrinter))
                    {
                        // Claimed before anything else is recorded, so any later discovery, in
                        // this or another instance, skips this name.
                        DiscoveredPrinters.Add(physicalPrinter);

                        _physicalPrinterName = physicalPrinter;
                        _logicalPrinterName = logicalPrinter;
                        _uiName = uiName;
                        RecordEvent("Discovered " + physicalPrinter + " with UI name " + uiName,
                                    EventSeverity.Informational);
                        fPrinterFound = true;
                        break;
                    }
                }
                catch (Exception ex)
                {
                    RecordEvent("Exception: " + ex.ToString(), EventSeverity.Error);
                }
            }
            return fPrinterFound;
        }

        /// <summary>
        /// The flag starts false and is passed by ref for the HOP object to fill in.
        /// </summary>
        protected bool IsPrinterConnected(string printer)
        {
            IEpxPrinterDeviceInfo hop = (IEpxPrinterDeviceInfo)_hop;
            bool fIsPrinterConnected = false;
            hop.IsPrinterConnected(printer, ref fIsPrinterConnected);
            return fIsPrinterConnected;
        }

        /// <summary>
        /// Healthy means connected: a connected printer is marked healthy even when HOP reports an
        /// error, which is then carried by _errorCode and _errorID. The physical and UI names are
        /// persisted before the error code is read. With ExtraInfo on, the UI name is sent as an
        /// init data event on every path, ahead of the device info on success. Returns the
        /// connection result.
        /// </summary>
        protected bool CheckThisConnection()
        {
            IEpxPrinterDeviceInfo hop = (IEpxPrinterDeviceInfo)_hop;
            bool fIsPrinterConnected = false;
            hop.IsPrinterConnected(_physicalPrinterName, ref fIsPrinterConnected);
            if (fIsPrinterConnected)
            {
                _deviceHealthy = true;

                Velneto.RetailPlatform.Config.Cfg.SetString(
                        ValueConfigurationKey,
                        "CurrentPhysicalPrinterName",
                        _physicalPrinterName);

                Velneto.RetailPlatform.Config.Cfg.SetString(
                        ValueConfigurationKey,
                        "UIName",
                        _uiName);
                int HopStatus = 0;
                string ErrorMessage = "";
                hop.GetCurrentHopErrorCode(
                                    _physicalPrinterName,
                                    ref HopStatus,
                                    ref ErrorMessage);
                // Only an exact match with KIOSK_DEVICE_HOP_NO_ERR counts as success; any other
                // status keeps the HOP message as the error ID.
                if (HopStatus != KIOSK_DEVICE_HOP_NO_ERR)
                {
                    RecordEvent("GetCurrentHopErrorCode errorCode : "+ HopStatus + " for printer: " + _physicalPrinterName, EventSeverity.Error);
                    _errorCode = DeviceStatusCode.Error;
                    _errorID = ErrorMessage;
                    if (m_ExtraInfo)
                    {
                        SendInitDataEvent(_uiName);
                    }
                }
                else
                {
                    _errorCode = DeviceStatusCode.OK;
                    ReloadSerial();
                    ReloadFirmwareVersion();
                    ReloadEnabledStatus();
                    string deviceInfoString = FormatDeviceInfo();
                    if (m_ExtraInfo)
                    {
                        SendInitDataEvent(_uiName);
                    }
                    SendInitDataEvent(deviceInfoString);
                }
            }
            else
            {
                if (m_ExtraInfo)
                {
                    SendInitDataEvent(_uiName);
                }
                _deviceHealthy = false;
                _errorCode = DeviceStatusCode.Error;
            }
            return fIsPrinterConnected;
        }

        /// <summary>
        /// Each subkey under PrinterFamilies supplies a Description such as "PRN,Printer,Receipt".
        /// Empty descriptions are skipped silently; any other count of comma pieces is logged as
        /// malformed and dropped.
        /// </summary>
        protected override void LoadConfigData()
        {
            m_Verbose = Cfg.GetBool(PrivateConfigurationKey, "Verbose", false);
            m_ExtraInfo = Cfg.GetBool(PrivateConfigurationKey, "ExtraInfo", false);

            _deviceInfoFormat = Cfg.GetString(PrivateConfigurationKey, "DeviceInfoFormat", "");

            string key = PrivateConfigurationKey + "\\PrinterFamilies\\";
            string[] FamilyNames = Cfg.GetSubKeyNames(key);

            // With no subkeys found, FamilyList stays empty, so DiscoverPrinter finds nothing.
            if (FamilyNames != null)
            {
                foreach (string rawkey in FamilyNames)
                {
                    string tempkey = key + "\\" + rawkey;
                    string family = Cfg.GetString(tempkey, "Description", "");
                    if (family != "")
                    {
                        char[] delimiters = new char[] { ',' };
                        string[] pieces = family.Split(delimiters);
                        if (pieces.Length == 3)
                        {
                            FamilyList.Add(family);
                            if (m_Verbose)
                            {
                                Record(" Added family triplet: " + family);
                            }
                        }
                        else
                        {
                            RecordEvent(" Malformed family name: " + family, EventSeverity.Error);
                        }
                    }
                }
            }
            else
            {
                RecordEvent(" No keys found ?", EventSeverity.Error);
            }
        }

        /// <summary>
        /// Logs only when Verbose is set; RecordEvent below logs unconditionally at the given
        /// severity.
        /// </summary>
        protected void Record(string phrase)
        {
            if (m_Verbose)
            {
                _eventLogger.LogEvent(EventSeverity.Informational,
                        EventCategory.DeviceStatus,
                        phrase);
            }
        }

        protected void RecordEvent(string phrase, EventSeverity es)
        {
            _eventLogger.LogEvent(es,
                    EventCategory.DeviceStatus,
                    phrase);
        }
    }


    /// <summary>
    /// Selects among an explicit list of physical printers, optionally gated by criteria stored
    /// under each printer's config key.
    /// </summary>
    public class GenericMultiPhysicalPrinter : GenericPrinter
    {
        protected string _currentPhysicalPrinterName;
        /// <summary>
        /// Subkey names under PhysicalPrinterList, in config order; each is a physical printer name
        /// whose key may hold criteria.
        /// </summary>
        protected string[] _physicalPrinterList;

        public GenericMultiPhysicalPrinter()
        {
        }

        /// <summary>
        /// Loads config here so _physicalPrinterList is set before DoInitDevice reads its Length.
        /// </summary>
        protected override bool DoInitObject()
        {
            LoadConfigData();
            return true;
        }

        /// <summary>
        /// Returns false only when no HOP object is available. The loop stops at the first printer
        /// that makes _deviceHealthy true; if none qualifies, it ends unhealthy with Error and
        /// still returns true.
        /// </summary>
        protected override bool DoInitDevice()
        {
            _deviceHealthy = false;
            _errorCode = Velneto.RetailPlatform.Device.DeviceStatusCode.Error;
            bool fIsPrinterConnected = false;
            if (_hop == null)
            {
                GetHop();
            }
            if (_hop == null)
            {
                return false;
            }
            IEpxPrinterDeviceInfo hop = (IEpxPrinterDeviceInfo)_hop;

            // go through the list of configured physical printers
            for (int i = 0; !_deviceHealthy && i < _physicalPrinterList.Length; i++)
            {
                // first see if the printer is connected 
                hop.IsPrinterConnected(_physicalPrinterList[i], ref fIsPrinterConnected);

                // Defaults to true, so a connected printer with no criteria under its key
                // qualifies.
                bool fCriteriaMet = true;
                if (fIsPrinterConnected)
                {
                    bool fRequired = ConditionalPrinterCheckRequired(i);
                    if (fRequired)
                    {
                        fCriteriaMet = EvaluatePrinterCriteria(PrivateConfigurationKey + "\\PhysicalPrinterList\\" + _physicalPrinterList[i]);
                    }
                }

                // Unlike the discovery class, only the physical name is persisted here, not a UI
                // name.
                if (fIsPrinterConnected && fCriteriaMet != false)
                {
                    _deviceHealthy = true;
                    int HopStatus = 0;
                    string ErrorMessage = "";

                    Cfg.SetString(
                            ValueConfigurationKey,
                            "CurrentPhysicalPrinterName",
                            _physicalPrinterList[i]);
                    // Overrides the name LoadConfigData read from config with the one actually
                    // selected.
                    _physicalPrinterName = _physicalPrinterList[i];
                    hop.GetCurrentHopErrorCode(
                                        _physicalPrinterList[i],
                                        ref HopStatus,
                                        ref ErrorMessage);
                    if (HopStatus != KIOSK_DEVICE_HOP_NO_ERR)
                    {
                        _errorCode = DeviceStatusCode.Error;
                        _errorID = ErrorMessage;
                    }
                    else
                    {
                        _errorCode = DeviceStatusCode.OK;
                        ReloadSerial();
                        ReloadFirmwareVersion();
                        ReloadEnabledStatus();
                        string deviceInfoString = FormatDeviceInfo();
                        SendInitDataEvent(deviceInfoString);
                    }
                }
                else
                {
                    // A failed candidate resets the state, so the loop keeps going to the next
                    // printer.
                    _deviceHealthy = false;
                    _errorCode = DeviceStatusCode.Error;
                }
            }

            return true;
        }

        protected override void LoadConfigData()
        {
            string keyname = PrivateConfigurationKey + "\\PhysicalPrinterList";
            _physicalPrinterList = Cfg.GetSubKeyNames(keyname);
            _physicalPrinterName = Cfg.GetString(ValueConfigurationKey, "CurrentPhysicalPrinterName", "");
            _deviceInfoFormat = Cfg.GetString(PrivateConfigurationKey, "DeviceInfoFormat", "");
            _logicalPrinterName = Cfg.GetString(PrivateConfigurationKey, "LogicalPrinterName", "");
        }

        /// <summary>
        /// Criteria apply when the printer's key has at least one subkey or at least one value.
        /// </summary>
        private bool ConditionalPrinterCheckRequired(int index)
        {
            bool fRequired = false;
            string[] ValueNames = Cfg.GetSubKeyNames(PrivateConfigurationKey + "\\PhysicalPrinterList\\" + _physicalPrinterList[index]);
            fRequired = (ValueNames.Length > 0)
                || (Cfg.GetValueNames(PrivateConfigurationKey + "\\PhysicalPrinterList\\" + _physicalPrinterList[index]).Length > 0);
            return fRequired;
        }

        /// <summary>
        /// The printer's own key is evaluated as an OR section.
        /// </summary>
        private bool EvaluatePrinterCriteria(string key)
        {
            bool fCriteriaMet = false;
            fCriteriaMet = EvaluateORSection(key);
            return fCriteriaMet;
        }

        private bool EvaluateORSection(string key)
        {
            return EvaluateSection(key, true);
        }

        private bool EvaluateANDSection(string key)
        {
            return EvaluateSection(key, false);
        }


        /// <summary>
        /// stopAt is true for OR and false for AND. Values are checked first, then subsections; the
        /// first result equal to stopAt returns at once, otherwise !stopAt is returned. An empty OR
        /// gives false and an empty AND gives true. For example, value presentA = "PRN2" plus
        /// subkey AND1 holding presentB = "PRN3" and presentC = "PRN4" passes if PRN2 is connected,
        /// or else if both PRN3 and PRN4 are.
        /// </summary>
        private bool EvaluateSection(string key, bool stopAt)
        {
            // evaluate the criteria in this section
            string[] ValueNames = Cfg.GetValueNames(key);

            foreach (string name in ValueNames)
            {
                bool currentResult = EvaluateCriterion(key, name);
                if (currentResult == stopAt)
                {
                    return stopAt;
                }
            }

            // go through the sub sections and evaluate them with this method
            string[] subkeys = Cfg.GetSubKeyNames(key);
            foreach (string innerkey in subkeys)
            {
                bool partOfMultiPart = false;
                // Case-insensitive prefix match, so any subkey beginning with OR or AND counts.
                // Any other name yields false: an OR section ignores it, while an AND section
                // fails.
                if (innerkey.ToUpper().StartsWith("OR"))
                {
                    partOfMultiPart = EvaluateORSection(key + "\\" + innerkey);
                }
                else if (innerkey.ToUpper().StartsWith("AND"))
                {
                    partOfMultiPart = EvaluateANDSection(key + "\\" + innerkey);
                }
                else
                {
                    partOfMultiPart = false;
                }
                if (partOfMultiPart == stopAt)
                {
                    return stopAt;
                }
            }

            return (!stopAt);
        }

        /// <summary>
        /// Only value names starting with "present" (any case) are criteria; their string data is a
        /// printer name that must be connected. Any other value name returns false, so an OR
        /// section ignores it and an AND section fails.
        /// </summary>
        private bool EvaluateCriterion(string key, string valName)
        {
            string matchingString = Cfg.GetString(key, valName);
            string loweredName = valName.ToLower();
            if (loweredName.StartsWith("present"))
            {
                bool fIsPrinterConnected = false;
                IEpxPrinterDeviceInfo hop = (IEpxPrinterDeviceInfo)_hop;
                hop.IsPrinterConnected(matchingString, ref fIsPrinterConnected);
                return fIsPrinterConnected;
            }

            return false;
        }
    }
}
