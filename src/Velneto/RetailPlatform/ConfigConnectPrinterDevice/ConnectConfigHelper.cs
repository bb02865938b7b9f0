/*
 * Reads and writes per-printer connection settings in a configuration store rooted at
 * PRIVATE_CONFIG_LOC. It also keeps in-memory caches of each device's connection records and
 * connection order, and pushes the chosen connection into the HOP configuration through
 * HOPConfigUpdater. Callers reach one shared instance through Helper, whose first access loads
 * every device's supported connections into _allPrinters and orderList; later lookups read those
 * caches, and orderList entries are also loaded on demand. Most public methods accept a device
 * name or a family name, and a family name is first swapped for a device, usually the family's
 * last configured device. A typical flow is SetCurrentConnection to save the selected connection,
 * then UpdateHopConfig to write the Windows printer name, model name and flagged devmode binary
 * files to the HOP configuration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.PermanentServices;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ConfigConnectPrinterDevice
{
    /// <summary>
    /// Helper class for ConfigConnectPrinterDevice application for managing various connection
    /// information necessary for adding/configuring a device to the HOP
    /// </summary>
    public class ConnectConfigHelper : IConnectConfigHelper
    {
        // Defines the private configuration file that contains information about the printer network parameters
        public const string PRIVATE_CONFIG_LOC = "ConfigConnectPrinterPrivate";

        // Defines the private configuration file tag that contains information about the
        // currently selected network/printer find method.
        public const string CURRENT_CONNECTION = "CurrentConnection";

        // Defines the private configuration file tag that contains information about the
        // supported network/printer find methods supported for this device.
        public const string SUPPORTED_CONNECTIONS = "ConnectionsSupported";

        // Defines the private configuration file tag that contains information about the
        // supported connections supported for this device.
        public const string CONNECTION_TYPES = "ConnectionTypes";

        // Defines the private configuration file class tag names
        public const string ETHERNET = "ETHERNET";
        /// <summary>
        /// These tag names are read at several levels of the store. Under
        /// PRIVATE_CONFIG_LOC\&lt;device&gt; sit CurrentConnection, ConnectionsSupported,
        /// PrinterFamily, SearchString, HOPName and PrinterModelName. Under
        /// &lt;device&gt;\ConnectionTypes\&lt;connection&gt; sit TypeInfo, the LastKnown tags,
        /// HOPConnectionIdentity, WindowsPrinterName and the Bonjour and SNMP class tags. Under
        /// &lt;device&gt;\DevmodeBinaryFiles\&lt;name&gt; sit Config, Path and CopyToConfigHop.
        /// Under PrinterFamilyDef\&lt;family&gt; sit LastConfiguredDevice, WindowsPrinterNamePrefix
        /// and the family Bonjour and SNMP class tags.
        /// </summary>
        public const string HOPNAME = "HOPName";
        public const string TYPEINFO = "TypeInfo";
        public const string LAST_KNOWN_SERIAL_NUM = "LastKnownSerialNum";
        public const string LAST_KNOWN_IP = "LastKnownIP";
        public const string LAST_KNOWN_DNS_NAME = "LastKnownDNSName";
        public const string HOP_CONNECT_IDENTITY = "HOPConnectionIdentity";
        public const string USB_WINDOWS_PRINTER_NAME = "WindowsPrinterName";
        public const string WINDOWS_PRINTER_NAME_PREFIX = "WindowsPrinterNamePrefix";
        public const string PRINTER_FAMILY = "PrinterFamily";
        public const string PRINTER_FAMILY_DEF = "PrinterFamilyDef";
        public const string BONJOUR_CLASS_TYPE = "BonjourClass";
        public const string SNMP_CLASS_TYPE = "SNMPClass";
        public const string SEARCH_STRING = "SearchString";
        public const string DMB = "DevmodeBinaryFiles";
        public const string DMB_CONFIG = "Config";
        public const string DMB_PATH = "Path";
        public const string PRINTER_MODEL_NAME = "PrinterModelName";
        public const string LAST_CONFIG_DEV = "LastConfiguredDevice";
        public const string DMB_COPYTOHOP = "CopyToConfigHop";
        /// <summary>
        /// Supplied as the fallback argument when GetPrefix reads a family's
        /// WindowsPrinterNamePrefix, and used as the prefix of the placeholder connection built by
        /// RemovePrinterFromHOP.
        /// </summary>
        public const string default_prefix = "ZFRQ";

        /// <summary>
        /// Receives the error and warning messages that the many catch blocks and rejected inputs
        /// report instead of throwing.
        /// </summary>
        private LoggingHelper _log;
        /// <summary>
        /// Snapshot of device subkey names taken by GetALLSupportedConnections.
        /// GetPossibleEthernetPrinters iterates it, so that method relies on a prior load, which
        /// Helper performs on first access.
        /// </summary>
        private string[] _possiblePrinters;

        /// <summary>
        /// Pairs a devmode binary file's path with its config type. GetDMBFiles builds these and
        /// UpdateHopConfig consumes them, skipping entries where either value is empty.
        /// </summary>
        class DMBFile
        {
            public DMBFile(String dmbFilePath, String dmbConfigType)
            {
                DmbFilePath = dmbFilePath;
                DmbConfigType = dmbConfigType;

            }

            public String DmbFilePath { get; set; }

            public String DmbConfigType { get; set; }
        }

        /// <summary>
        /// Stores an instance of the connection "helper methods" to avoid having to instantiate
        /// the connection for each use. 
        /// </summary>
        protected static IConnectConfigHelper _me = null;
        /// <summary>
        /// Creates the shared instance on first access and loads all supported connections straight
        /// away, so both caches are filled before any caller uses them. Later accesses return the
        /// same object without reloading; GetALLSupportedConnections refreshes the connection
        /// records.
        /// </summary>
        public static IConnectConfigHelper Helper
        {
            get
            {
                if (_me == null)
                {
                    _me = new ConnectConfigHelper();
                    _me.GetALLSupportedConnections();
                }

                return _me;
            }
        }

        /// <summary>
        /// Per-device cache of the comma-split ConnectionsSupported list, kept in configuration
        /// order. Element 0 counts as the first connection in IsCurrentConnectionFirstConnection,
        /// and the index passed to GetConnectionInfoFor selects from it. GetSupportedConnections
        /// and GetNumberOfConnections add an entry only when it is absent;
        /// RemoveAllEthernetSupportedConnections replaces entries.
        /// </summary>
        Dictionary<string,string[]> orderList = new Dictionary<string, string[]>();
        /// <summary>
        /// Maps each device name to a map from connection name (such as ETHERNET or USB) to its
        /// DeviceConnection record. SetCurrentConnection rejects devices that are absent here.
        /// GetCurrentConnectionInfo hands out the cached record itself, so changes made to that
        /// object persist in the cache.
        /// </summary>
        Dictionary<string, Dictionary<string, DeviceConnection>> _allPrinters = new Dictionary<string, Dictionary<string, DeviceConnection>>();

        /// <summary>
        /// Protected so that instances come through Helper, which also performs the initial load
        /// that the constructor does not.
        /// </summary>
        protected ConnectConfigHelper()
        {
            _log = new LoggingHelper("ConnectConfigHelper");
        }

        /// <summary>
        /// These four getters differ only in the tag they pass to GetLastKnownInfo.
        /// </summary>
        public string GetLastKnownConnectIdentity(string printer)
        {
            return GetLastKnownInfo(printer, HOP_CONNECT_IDENTITY);
        }
        public string GetLastKnownDNSName(string printer)
        {
            return GetLastKnownInfo(printer, LAST_KNOWN_DNS_NAME);
        }
        public string GetLastKnownIP(string printer)
        {
            return GetLastKnownInfo(printer, LAST_KNOWN_IP);
        }
        public string GetLastKnownSN(string printer)
        {
            return GetLastKnownInfo(printer, LAST_KNOWN_SERIAL_NUM);
        }
        /// <summary>
        /// Swaps a family name for its last configured device, then reads the tag from that
        /// device's ConnectionTypes\ETHERNET key whatever the current connection is. It returns an
        /// empty string when the resolved name is null or empty, for instance a family with no last
        /// configured device. It returns null when the device key is absent, so callers meet both
        /// results.
        /// </summary>
        private string GetLastKnownInfo(string printer, string lastKnownTag)
        {
            // Verify the printer parameter is the DeviceName and not the family name
            if (!IsPrinterDeviceName(printer) && IsPrinterFamily(printer))
            {
                printer = GetLastConfiguredDevice(printer);
            }

            string value="";
            if ((printer == null) || printer.Equals("")) { return value; }

            string tmpLoc = System.IO.Path.Combine(PRIVATE_CONFIG_LOC, printer);
            if (!Cfg.KeyExists(tmpLoc)) { return null; }

            tmpLoc = System.IO.Path.Combine(tmpLoc, CONNECTION_TYPES);
            value = Cfg.GetString(System.IO.Path.Combine(tmpLoc, ConnectConfigHelper.ETHERNET),lastKnownTag);
            return value;
        }
        /// <summary>
        /// Unlike GetCurrentConnection, this does not resolve family names, so a family name gives
        /// null unless a device key of the same name exists.
        /// </summary>
        public string GetCurrentConnectionType(string printer)
        {
            if (printer == null) { return null; }
            string device = System.IO.Path.Combine(PRIVATE_CONFIG_LOC, printer);
            if (!Cfg.KeyExists(device)) { return null; }

            string conn = Cfg.GetString(device, CURRENT_CONNECTION);
            return conn;
        }

        // Save connection persistant data
        public bool SetLastKnownConnectIdentity(string printer, eHOPConnectIdentity identity)
        {
            // The identity is saved as its enum member name; GetSupportedConnectionsInfo later
            // reads it back as a string and passes it to DeviceConnection.
            return SetLastKnownInfo(printer, HOP_CONNECT_IDENTITY, identity.ToString());
        }
        public bool SetLastKnownDNSName(string printer, string dnsName)
        {
            return SetLastKnownInfo(printer, LAST_KNOWN_DNS_NAME, dnsName);
        }
        public bool SetLastKnownIP(string printer, string ip)
        {
            return SetLastKnownInfo(printer, LAST_KNOWN_IP, ip);
        }
        public bool SetLastKnownSN(string printer, string serialNumber)
        {
            return SetLastKnownInfo(printer, LAST_KNOWN_SERIAL_NUM, serialNumber);
        }
        /// <summary>
        /// Writes under the same ConnectionTypes\ETHERNET key that GetLastKnownInfo reads. Unlike
        /// the getter, it does not resolve family names, and it logs and returns false when the
        /// device key is missing.
        /// </summary>
        private bool SetLastKnownInfo(string printer, string lastKnownTag, string lastKnownValue)
        {
            string tmpLoc = System.IO.Path.Combine(PRIVATE_CONFIG_LOC, printer);
            if (!Cfg.KeyExists(tmpLoc))
            {
                _log.LogErr("SetLastKnownInfo: Printer not found in configuration file. " + tmpLoc);
                return false;
            }

            tmpLoc = System.IO.Path.Combine(tmpLoc, CONNECTION_TYPES);
            Boolean ret = Cfg.SetString(System.IO.Path.Combine(tmpLoc, ConnectConfigHelper.ETHERNET), lastKnownTag, lastKnownValue);
            return ret;
        }
        public bool SetCurrentConnectionType(string printer, string eConnType)
        {
            if (printer == null) { return false; }
            // Enum.IsDefined with a string matches member names exactly and case-sensitively. So
            // "ETHERNET" passes while "Ethernet" is rejected and nothing is written.
            if (!Enum.IsDefined(typeof(eConnection), eConnType))
            {
                _log.LogErr("Parameter is not valid type of eConnection");
                return false;
            }
            string device = System.IO.Path.Combine(PRIVATE_CONFIG_LOC, printer);
            if (!Cfg.KeyExists(device)) { return false; }

            return Cfg.SetString(device, CURRENT_CONNECTION, eConnType);
        }
        /// <summary>
        /// Writes connection information to private configuration file.
        /// <param name="printer">String containing printer device name.</param>
        /// <param name="conn">Connection type</param>
        /// <return>True if save successful, otherwise false.
        /// </summary>
        public bool SetCurrentConnection(string printer, DeviceConnection conn)
        {
            // Verify the printer parameter is the DeviceName and not the family name
            if (!IsPrinterDeviceName(printer) && IsPrinterFamily(printer))
            {
                // A family name is mapped to the device of that family whose SearchString occurs
                // in conn.DisplayName; an unmatched or blank display name gives an empty device
                // name.
                printer = GetDeviceName(printer, conn);
            }

            try
            {
                // Ensure a supported printer was provided.
                if (!_allPrinters.ContainsKey(printer))
                {
                    _log.LogErr("SetCurrentConnection: Unknown printer specified " + printer +
                        ". Make sure printer is specified in configuration file.");
                    return false;
                }

                // Save persistant information
                if (conn.Connection == eConnection.USB)
                {
                    SetLastKnownConnectIdentity(printer, eHOPConnectIdentity.NONE);
                    SetLastKnownSN(printer, "");
                    SetLastKnownIP(printer, "");
                    SetLastKnownDNSName(printer, "");
                    SetLastConfiguredDevice(printer); // set lastConfigured device in family definition
                }
                else if (conn.Connection == eConnection.ETHERNET)
                {
                    // The incoming values overwrite whatever was stored, blanks included, so an
                    // ETHERNET connection without a DNS name clears the stored one.
                    _log.LogInfo("Set current connection :SN=" + conn.DefaultSerialNum + " IP=" + conn.IPAddress + " ID=" + conn.Identity + " DNS=" + conn.DNSName);
                    SetLastKnownConnectIdentity(printer, conn.Identity);
                    SetLastKnownSN(printer, conn.DefaultSerialNum);
                    SetLastKnownIP(printer, conn.IPAddress);
                    SetLastKnownDNSName(printer, conn.DNSName);
                    SetLastConfiguredDevice(printer); // set lastConfigured device in family definition
                }
                // Set the current connection method for the printer
                SetCurrentConnectionType(printer, conn.Connection.ToString());

                // The cache changes only for connection names already in the device's record, so a
                // type missing from ConnectionsSupported is saved to configuration but not cached.
                // A blank TypeInfo on the incoming object is first filled from the cached record,
                // so replacing the record keeps the configured type description.
                if (_allPrinters.ContainsKey(printer))
                {
                    Dictionary<string, DeviceConnection> printerRecord = _allPrinters[printer];
                    if(printerRecord.ContainsKey(conn.Connection.ToString()))
                    {
                        if(conn != null && String.IsNullOrWhiteSpace(conn.TypeInfo))
                        {
                            conn.TypeInfo = _allPrinters[printer][conn.Connection.ToString()].TypeInfo;
                        }
                        _allPrinters[printer][conn.Connection.ToString()] = conn;
                    }
                }
            }
            catch (Exception e)
            {
                // Writes completed before the exception stay in the configuration even though
                // false is returned.
                _log.LogErr("SetCurrentConnection: Exception saving connection information! " + e.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rebuilds _allPrinters from every subkey of PRIVATE_CONFIG_LOC, replacing entries for
        /// names already cached. orderList entries are kept because GetSupportedConnections adds
        /// only missing ones, so an order cached earlier survives a reload.
        /// </summary>
        public void GetALLSupportedConnections()
        {
            _possiblePrinters = Cfg.GetSubKeyNames(PRIVATE_CONFIG_LOC);
            foreach (string printer in _possiblePrinters)
            {
                if (_allPrinters.ContainsKey(printer))
                {
                    _allPrinters.Remove(printer);
                }
                _allPrinters.Add(printer, GetSupportedConnections(printer));
            }
        }

        /// <summary>
        /// A device qualifies when the chain
        /// PRIVATE_CONFIG_LOC\&lt;device&gt;\ConnectionTypes\ETHERNET exists; each level is checked
        /// in turn, so a missing middle key simply skips the device.
        /// </summary>
        public string[] GetPossibleEthernetPrinters()
        {
            List<string> possPrinters = new List<string>();
            foreach (string printer in _possiblePrinters)
            {
                string tmpLoc = System.IO.Path.Combine(PRIVATE_CONFIG_LOC, printer);
                if (Cfg.KeyExists(tmpLoc))
                {
                    tmpLoc = System.IO.Path.Combine(tmpLoc, CONNECTION_TYPES);
                    if (Cfg.KeyExists(tmpLoc))
                    {
                        tmpLoc = System.IO.Path.Combine(tmpLoc, ETHERNET);
                        if (Cfg.KeyExists(tmpLoc))
                        {
                            possPrinters.Add(printer);
                        }
                    }
                }
            }

            return possPrinters.ToArray();
        }

        /// <summary>
        /// GetNumberOfConnections runs first because it loads the device's orderList entry when
        /// absent; the stored CurrentConnection is then compared with element 0. Example:
        /// ConnectionsSupported "USB,ETHERNET" with CurrentConnection "USB" gives true, and with
        /// "ETHERNET" gives false.
        /// </summary>
        public bool IsCurrentConnectionFirstConnection(string printer) 
        {
            // Verify the printer parameter is the DeviceName and not the family name
            if (!IsPrinterDeviceName(printer) && IsPrinterFamily(printer))
            {
                printer = GetLastConfiguredDevice(printer);
            }

            if(GetNumberOfConnections(printer) > 0)
            {
                if(this.orderList!=null && this.orderList.Count>0 && this.orderList.ContainsKey(printer)
                    && GetCurrentConnection(printer).Equals(this.orderList[printer][0]))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the ConnectionName of the cached current record with the ETHERNET constant, and
        /// gives false when no current record is found.
        /// </summary>
        public bool IsCurrentConnectionETHERNETConnection(string printer)
        {
            // Verify the printer parameter is the DeviceName and not the family name
            if (!IsPrinterDeviceName(printer) && IsPrinterFamily(printer))
            {
                printer = GetLastConfiguredDevice(printer);
            }

            DeviceConnection conn = GetCurrentConnectionInfo(printer);
            if(conn != null && conn.ConnectionName.Equals(ETHERNET))
                {
                    return true;
                }

            return false;
        }

        /// <summary>
        /// Builds a fresh DeviceConnection from the configuration rather than from _allPrinters;
        /// GetSupportedConnections uses it to fill that cache. It returns null when the name
        /// resolves to nothing, the device key is missing, or conn is not listed in
        /// ConnectionsSupported.
        /// </summary>
        public DeviceConnection GetSupportedConnectionsInfo(string printer, string conn)
        {
            // Verify the printer parameter is the DeviceName and not the family name
            if (!IsPrinterDeviceName(printer) && IsPrinterFamily(printer))
            {
                printer = GetLastConfiguredDevice(printer);
            }

            if ((printer == null) || (printer == "") || (conn == null)) { return null; }

            string device = System.IO.Path.Combine(PRIVATE_CONFIG_LOC, printer);
            if (!Cfg.KeyExists(device)) { return null; }

            string[] currentOrderList = GetPrinterOrderOfConnections(printer);
            ArrayList strList = new ArrayList((ICollection)currentOrderList);

            // ArrayList.Contains compares with Equals, so the connection name must match a listed
            // entry exactly, including case.
            if (!strList.Contains(conn)) { return null; }
            device = System.IO.Path.Combine(device, CONNECTION_TYPES);

            string typeInfo = Cfg.GetString(System.IO.Path.Combine(device, conn), TYPEINFO);
            // Each record built here is marked supported with the value 1.
            int supported = 1;

            string serialNum = Cfg.GetString(System.IO.Path.Combine(device, conn), LAST_KNOWN_SERIAL_NUM);
            string ip = Cfg.GetString(System.IO.Path.Combine(device, conn), LAST_KNOWN_IP);
            // The prefix comes from the device's family definition, not from the connection key
            // read on the other lines.
            string prefix = GetPrefix(printer);
            string identity = Cfg.GetString(System.IO.Path.Combine(device, conn), HOP_CONNECT_IDENTITY);
            string DNSName = Cfg.GetString(System.IO.Path.Combine(device, conn), LAST_KNOWN_DNS_NAME);
            string winName = Cfg.GetString(System.IO.Path.Combine(device, conn), USB_WINDOWS_PRINTER_NAME);

            DeviceConnection connInfo = new DeviceConnection(conn, typeInfo, supported, serialNum, ip, prefix, identity, winName, DNSName);
            // String == compares values here. ETHERNET records get the label returned by
            // GetModelNameForSN for the stored serial number, and all other connections use the
            // configured Windows printer name.
            if (conn == ConnectConfigHelper.ETHERNET)
            {
                connInfo.DisplayName = NetworkPrinterObject.Instance.GetModelNameForSN(printer, serialNum);
            }
            else
            {
                connInfo.DisplayName = winName;
            }

            return connInfo;
        }

        /// <summary>
        /// Returns the raw CurrentConnection string, which can be empty after
        /// SetPrinterOrderOfConnections clears it.
        /// </summary>
        public string GetCurrentConnection(string printer)
        {
            // Verify the printer parameter is the DeviceName and not the family name
            if (!IsPrinterDeviceName(printer) && IsPrinterFamily(printer))
            {
                printer = GetLastConfiguredDevice(printer);
            }

            if ((printer == null) || printer =="") { return null; }

            string device = System.IO.Path.Combine(PRIVATE_CONFIG_LOC, printer);
            if (!Cfg.KeyExists(device)) { return null; }

            string conn = Cfg.GetString(device, CURRENT_CONNECTION);
            return conn;
        }

        /// <summary>
        /// Returns the cached record from _allPrinters for the stored CurrentConnection, or null
        /// when the name, the device key, the cache entry or that connection is missing. The
        /// DisplayName and Prefix refreshed below are written onto the cached object.
        /// </summary>
        public DeviceConnection GetCurrentConnectionInfo(string printer)
        {
            // Verify the printer parameter is the DeviceName and not the family name
            if (!IsPrinterDeviceName(printer) && IsPrinterFamily(printer))
            {
                printer = GetLastConfiguredDevice(printer);
            }

            if ((printer == null) || printer == "") { return null; }

            string device = System.IO.Path.Combine(PRIVATE_CONFIG_LOC, printer);
            if (!Cfg.KeyExists(device)) { return null; }

            DeviceConnection connInfo = null;
            Dictionary<string, DeviceConnection> conns = _allPrinters.ContainsKey(printer) ? _allPrinters[printer] : null;
            if (conns != null)
            {
                string currentConn = Cfg.GetString(device, CURRENT_CONNECTION);
                if(conns.ContainsKey(currentConn))
                {
                    connInfo = conns[currentConn];
                }
            }

            if (connInfo != null)
            {
                // For ETHERNET a stored serial number takes precedence over an IP address when
                // looking up the display name; with neither, the existing DisplayName is kept.
                // Example: blank serial number and IPAddress set means GetModelNameForIP supplies
                // the name.
                if (connInfo.Connection == eConnection.ETHERNET)
                {
                    if (!String.IsNullOrWhiteSpace(connInfo.DefaultSerialNum))
                    {
                        connInfo.DisplayName = NetworkPrinterObject.Instance.GetModelNameForSN(printer, connInfo.DefaultSerialNum);
                    }
                    else if (!String.IsNullOrWhiteSpace(connInfo.IPAddress))
                    {
                        connInfo.DisplayName = NetworkPrinterObject.Instance.GetModelNameForIP(printer, connInfo.IPAddress);
                    }
                }

                // Set on every call, so a changed WindowsPrinterNamePrefix in the family
                // definition is picked up without reloading the cache.
                connInfo.Prefix = GetPrefix(printer);
            }

            return connInfo;
        }

        /// <summary>
        /// For every device subkey, strips ETHERNET from ConnectionsSupported in the configuration
        /// and rebuilds that device's orderList and _allPrinters entries from the new list. It
        /// returns true in all paths that do not throw.
        /// </summary>
        public bool RemoveAllEthernetSupportedConnections()
        {
            string[] possiblePrinters = Cfg.GetSubKeyNames(PRIVATE_CONFIG_LOC);
            foreach (string printer in possiblePrinters)
            {
                if (_allPrinters == null)
                {
                    _log.LogWarn("RemoveAllEthernetSupportedConnections: _allPrinters==null!");
                }
                _log.LogWarn("RemoveAllEthernetSupportedConnections: num _allPrinters =" + _allPrinters.Count);
                if (_allPrinters.ContainsKey(printer))
                {
                    _allPrinters.Remove(printer);
                }
                string [] currentOrderList = GetPrinterOrderOfConnections(printer);
                // A device with no connection list gets an empty list written (when its key
                // exists) and loses its cache entries. It is not added back to _allPrinters.
                if (currentOrderList == null)
                {
                    SetPrinterOrderOfConnections(printer, "");
                    if (orderList != null && orderList.ContainsKey(printer))
                    {
                        orderList.Remove(printer);
                    }
                }
                else
                {
                    // Keeps every entry except the exact string ETHERNET, in order. Example:
                    // "USB,ETHERNET" becomes {"USB"} and is saved as "USB"; if CurrentConnection
                    // was ETHERNET, SetPrinterOrderOfConnections then clears it.
                    ArrayList strList = new ArrayList(currentOrderList.Length);
                    for (int i = 0; i < currentOrderList.Length; i++)
                    {
                        if (!currentOrderList[i].ToString().Equals(eConnection.ETHERNET.ToString()))
                        {
                            strList.Add(currentOrderList[i]);
                        }
                    }

                    currentOrderList = (string[])strList.ToArray(typeof(string));
                    SetPrinterOrderOfConnections(printer, formatToString(currentOrderList));
                    // orderList is replaced before the rebuild because GetSupportedConnections
                    // adds an order only when none is cached; the rebuild then reads the filtered
                    // list back from the configuration.
                    if (orderList != null && orderList.ContainsKey(printer))
                    {
                        orderList.Remove(printer);
                    }
                    if (orderList != null && !orderList.ContainsKey(printer))
                    {
                        orderList.Add(printer, currentOrderList);
                    }

                    _allPrinters.Add(printer, GetSupportedConnections(printer));
                }
            }

            return true;
        }

        /// <summary>
        /// Builds a placeholder ETHERNET connection with identity NONE. GetHOPWindowsPrinterName
        /// takes its no-identity branch and returns an empty name, so this device's Windows printer
        /// name in the HOP configuration is set to empty.
        /// </summary>
        public bool RemovePrinterFromHOP(string printerDeviceName)
        {
            DeviceConnection conn = new DeviceConnection(eConnection.ETHERNET.ToString(), "", 0, "", "", ConnectConfigHelper.default_prefix, eHOPConnectIdentity.NONE.ToString(), "", "");
            try
            {
                String hopPrinterName = GetHopPrinterName(printerDeviceName);
                String hopWindowsPrinterName = GetHOPWindowsPrinterName(conn);

                return HOPConfigUpdater.UpdateWindowsPrinterName(hopPrinterName, hopWindowsPrinterName);
            }
            catch (Exception e)
            {
                _log.LogErr("UpdateHopConfig: Could not update ConfigureHop.xml. " + e.ToString());
                return false;
            }
        }

        /// <summary>
        /// Gives an empty string for names that are not family keys; for a family it returns
        /// whatever LastConfiguredDevice holds.
        /// </summary>
        public string GetLastConfiguredDevice(string family)
        {
            string device = "";
            if (IsPrinterFamily(family))
            {
                device = Cfg.GetString(PRIVATE_CONFIG_LOC + "\\" + PRINTER_FAMILY_DEF + @"\" + family, LAST_CONFIG_DEV);
            }
            return device;
        }
        /// <summary>
        /// Looks up the device's family and stores the device under it. When the device has no
        /// PrinterFamily, the overload receives null and returns false without writing.
        /// </summary>
        public bool SetLastConfiguredDevice(string device)
        {
            bool result = false;
            string family = "";

            family = GetPrinterFamily(device);
            result = SetLastConfiguredDevice(family, device);
            return result;
        }

        /// <summary>
        /// Exceptions from the store are logged as warnings and turn into false rather than
        /// propagating.
        /// </summary>
        public bool SetDMBCopyToConfigHop(string printer, string dmbName, bool newValue)
        {
            bool result = false;
            try
            {
                result = Cfg.SetBool(PRIVATE_CONFIG_LOC + "\\" + printer + "\\" + DMB + "\\" + dmbName, DMB_COPYTOHOP, newValue);
            }
            catch (Exception e)
            {
                _log.LogWarn("Error Setting DevmodeBinaryFile CopyToHop value for printer {0}. Check ConfigConnectPrinterPrivate.xml and make sure {0} contains a DevmodeBinaryFile CopyToHop value element. {1}", printer, e.ToString());
            }
            return result;
        }

        /// <summary>
        /// A device name passed as family is converted to its family first. Null or whitespace-only
        /// display names give an empty string, because the search needs text to match against.
        /// </summary>
        public string GetDeviceName(string family, DeviceConnection conn)
        {
            string device = "";
            if (IsPrinterDeviceName(family))
            {
                family = GetPrinterFamily(family);
            }
            if (conn == null) return "";

            // if there is no defined display name then we can not determine the device
            if (conn.DisplayName == null || conn.DisplayName.Equals(""))
            {
                return "";
            }

            if (!String.IsNullOrWhiteSpace(conn.DisplayName))
            {
                device = GetDeviceName(family, conn.DisplayName);

            }
            return device;
        }

        /// <summary>
        /// Scans device subkeys in store order and returns the first device of the given family
        /// whose SearchString is a substring of the model name. Example: model name "Series 420
        /// Plus" with a SearchString "420" matches. With no match the result is an empty string.
        /// </summary>
        public string GetDeviceName(string family, string printerModelName)
        {
            string device = "";
            string [] possibleDevices = Cfg.GetSubKeyNames(PRIVATE_CONFIG_LOC);
            foreach (string possibleDev in possibleDevices)
            {
                string possibleDevFamily = GetPrinterFamily(possibleDev);
                if ((possibleDevFamily != null) && possibleDevFamily.Equals(family))
                {
                    string searchStr = GetSearchString(possibleDev);
                    if (printerModelName.Contains(searchStr))
                    {
                        device = possibleDev;
                        break;
                    }
                }
            }
            return device;
        }

        /// <summary>
        /// An empty PrinterFamily value and a failed read both come back as null, so callers only
        /// need to test for null.
        /// </summary>
        public string GetPrinterFamily(string printerDeviceName)
        {
            string value = null;
            try 
            {
                value = Cfg.GetString(PRIVATE_CONFIG_LOC + "\\" + printerDeviceName, PRINTER_FAMILY);
                if (value == "")
                {
                    value = null;
                }
            }
            catch(Exception e) 
            {
                _log.LogErr("Error getting PrinterFamily for {0}. Check ConfigConnectPrinterPrivate.xml and make sure {0} is defined with a PrinterFamily. {1}", printerDeviceName, e.ToString());
            }            
            return value;
        }

        /// <summary>
        /// Any existing key directly under PRIVATE_CONFIG_LOC counts as a device name; nothing else
        /// about the key is checked.
        /// </summary>
        public bool IsPrinterDeviceName(string name)
        {
            bool result = false;
            if (Cfg.KeyExists(PRIVATE_CONFIG_LOC + "\\" + name))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// A family is any key under PRIVATE_CONFIG_LOC\PrinterFamilyDef; a name can be both a
        /// device and a family, which is why callers test both.
        /// </summary>
        public bool IsPrinterFamily(string name)
        {
            bool result = false;
            if (Cfg.KeyExists(PRIVATE_CONFIG_LOC + "\\" + PRINTER_FAMILY_DEF + "\\" + name))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Family-level class value; GetPrinterBonjourClass reads the same tag from a device's
        /// ETHERNET connection key instead. Empty values and failures come back as null.
        /// </summary>
        public string GetPrinterFamilyBonjourClass(string familyName)
        {
            string value = null;
            try
            {
                value = Cfg.GetString(PRIVATE_CONFIG_LOC + "\\" + PRINTER_FAMILY_DEF + "\\" + familyName, BONJOUR_CLASS_TYPE);
                if (value == "")
                {
                    value = null;
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Error getting Bonjour class type for printer family {0}. Check ConfigConnectPrinterPrivate.xml and make sure {0} is defined correctly under PrinterFamilyDef. {1}", familyName, e.ToString());
            }
            return value;
        }

        public string GetPrinterBonjourClass(string device)
        {
            string value = null;
            try
            {
                value = Cfg.GetString(PRIVATE_CONFIG_LOC + "\\" + device + "\\" + CONNECTION_TYPES + "\\" + ETHERNET, BONJOUR_CLASS_TYPE);
                if (value == "")
                {
                    value = null;
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Error getting Bonjour class type for printer {0}. Check ConfigConnectPrinterPrivate.xml and make sure {0} is defined correctly. {1}", device, e.ToString());
            }
            return value;
        }

        /// <summary>
        /// Mirrors the Bonjour readers for the SNMP class tag, with the same null for empty or
        /// failed reads.
        /// </summary>
        public string GetPrinterFamilySNMPClass(string familyName)
        {
            string value = null;
            try
            {
                value = Cfg.GetString(PRIVATE_CONFIG_LOC + "\\" + PRINTER_FAMILY_DEF + "\\" + familyName, SNMP_CLASS_TYPE);
                if (value == "")
                {
                    value = null;
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Error getting SNMP class type for printer family {0}. Check ConfigConnectPrinterPrivate.xml and make sure {0} is defined correctly under PrinterFamilyDef. {1}", familyName, e.ToString());
            }
            return value;
        }

        public string GetPrinterSNMPClass(string device)
        {
            string value = null;
            try
            {
                value = Cfg.GetString(PRIVATE_CONFIG_LOC + "\\" + device + "\\" + CONNECTION_TYPES + "\\" + ETHERNET, SNMP_CLASS_TYPE);
                if (value == "")
                {
                    value = null;
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Error getting SNMP class type for printer {0}. Check ConfigConnectPrinterPrivate.xml and make sure {0} is defined correctly. {1}", device, e.ToString());
            }
            return value;
        }

        /// <summary>
        /// An empty SearchString comes back as null, like the other readers here.
        /// </summary>
        public string GetSearchString(string printerDeviceName)
        {
            string value = null;
            try
            {
                value = Cfg.GetString(PRIVATE_CONFIG_LOC + "\\" + printerDeviceName, SEARCH_STRING);
                if (value == "")
                {
                    value = null;
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Error getting search string for printer {0}. Check ConfigConnectPrinterPrivate.xml and make sure {0} contains a search string. {1}", printerDeviceName, e.ToString());
            }
            return value;
        }

        /// <summary>
        /// Resolves in the opposite order to the other methods: only a name that is not a family
        /// but is a device is replaced by its family. It returns null when no family can be found
        /// or its definition key is missing.
        /// </summary>
        public string GetPrefix(string printer)
        {
            // Verify the printer parameter is the DeviceName and not the family name
            if (printer == null) { return null; }

            string printerName = printer;
            if (!IsPrinterFamily(printer) && IsPrinterDeviceName(printer))
            {
                printerName = GetPrinterFamily(printer);
            }
            if (printerName == null) { return null; }

            string tmpLoc = System.IO.Path.Combine(PRIVATE_CONFIG_LOC, PRINTER_FAMILY_DEF);
            tmpLoc = System.IO.Path.Combine(tmpLoc, printerName);
            if (!Cfg.KeyExists(tmpLoc)) { return null; }

            string prefix = Cfg.GetString(tmpLoc, WINDOWS_PRINTER_NAME_PREFIX, default_prefix);
             return prefix;
         }

        /// <summary>
        /// Returns the printer connection method corresponding to the index.
        /// </summary>
        /// <param name="printer">Printer device or family name.</param>
        /// <param name="index">Index corresponding to connection method</param>
        /// <returns>Printer connection method and identifier (e.g. serial number, mac/dns name).</returns>
        public  DeviceConnection GetConnectionInfoFor(string printer,  int index)
        {
            // Verify the printer parameter is the DeviceName and not the family name
            if (!IsPrinterDeviceName(printer) && IsPrinterFamily(printer))
            {
                printer = GetLastConfiguredDevice(printer);
            }

            if (this.orderList == null)
            {
                return null;
            }
            // Called for its side effect of loading orderList[printer] when absent; without that,
            // the dictionary indexer below would throw KeyNotFoundException for an uncached
            // device.
            int count = GetNumberOfConnections(printer);
            if ((count > 0))
            {
                // Valid indexes run from 0 to Length - 1. Example: with order {"USB","ETHERNET"},
                // index 1 gives the ETHERNET record and index 2 gives null.
                if ((index < 0) || this.orderList[printer] == null || (index >= this.orderList[printer].Length))
                {
                    return null;
                }

                return GetSupportedConnectionsInfo(printer, this.orderList[printer][index]);
            }

            return null;
        }

        /// <summary>
        /// Determines the number of printer connection methods available.
        /// </summary>
        /// <returns>An integer specifying the number of connection methods available.</returns>
        public  int GetNumberOfConnections(string printer)
        {
            // Verify the printer parameter is the DeviceName and not the family name
            if (!IsPrinterDeviceName(printer) && IsPrinterFamily(printer))
            {
                printer = GetLastConfiguredDevice(printer);
            }

            if (printer == null) { return 0; }

            // The cached order is used when present; otherwise the list is read from the
            // configuration, cached, and counted. A device with no list, or a null name, counts as
            // 0.
            if (this.orderList != null && this.orderList.Count > 0 && this.orderList.ContainsKey(printer))
            {
                return this.orderList[printer].Length;
            }
            else
            {
                string [] printerOrderList = GetPrinterOrderOfConnections(printer);
                if (printerOrderList != null)
                {
                    this.orderList.Add(printer, printerOrderList);
                }

                if (this.orderList != null && this.orderList.Count > 0 && this.orderList.ContainsKey(printer))
                {
                    return this.orderList[printer].Length;
                }
            }                              
            return 0;
        }

        /// <summary>
        /// Obtains all devices in a printer family
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        public List<string> GetListOfDevicesForFamily(string family)
        {
            // Family names are compared with exact, case-sensitive Equals, and devices without a
            // PrinterFamily are skipped.
            List<string> deviceList = new List<string>();
            string[] allDevices = Cfg.GetSubKeyNames(PRIVATE_CONFIG_LOC);
            try
            {
                foreach (string device in allDevices)
                {
                    string fam = GetPrinterFamily(device);
                    if (!String.IsNullOrEmpty(fam) && fam.Equals(family))
                    {
                        {
                            deviceList.Add(device);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception in GetListOfDevicesForFamily. {0}", e.ToString());
            }
            return deviceList;
        }

        /// <summary>
        /// Performs the same blanking as the USB branch of SetCurrentConnection but leaves the
        /// current connection type and the last configured device unchanged.
        /// </summary>
        public void ClearLastKnownConfiguration(string printer)
        {
            SetLastKnownConnectIdentity(printer, eHOPConnectIdentity.NONE);
            SetLastKnownIP(printer, "");
            SetLastKnownSN(printer, "");
            SetLastKnownDNSName(printer, "");
        }
        /// <summary>
        /// A null or empty family writes nothing and returns false; store exceptions are logged and
        /// also give false.
        /// </summary>
        public bool SetLastConfiguredDevice(string family, string device)
        {
            bool result = false;
            if (!String.IsNullOrEmpty(family))
            {
                try
                {
                    result = Cfg.SetString(PRIVATE_CONFIG_LOC + "\\" + PRINTER_FAMILY_DEF + @"\" + family, LAST_CONFIG_DEV, device);
                }
                catch (Exception e)
                {
                    _log.LogErr("SetLastConfiguredDevice: Error setting last configured device for family {0} and device {1}. {2}", family, device, e.ToString());
                }
            }
            return result;
        }

        

        /// <summary>
        /// Produces the connection-name-to-record map for one device, empty when the device key or
        /// its list is missing. As a side effect it seeds orderList with the same split list when
        /// the device has no cached order.
        /// </summary>
        private Dictionary<string, DeviceConnection> GetSupportedConnections(string printer)
        {
            Dictionary<string, DeviceConnection> connections = new Dictionary<string, DeviceConnection>();
            string[] supportedConnArr = null;
            string supportedStr = "";

            // Get supported connections
            string device = System.IO.Path.Combine(PRIVATE_CONFIG_LOC, printer);
            if (!Cfg.KeyExists(device))
            {
                return connections;
            }

            supportedStr = Cfg.GetString(device, SUPPORTED_CONNECTIONS);
            if ((supportedStr != null) && (supportedStr.Length > 0))
            {
                // The split does not trim, so "USB, ETHERNET" yields " ETHERNET", which then
                // matches only a key named with the leading space.
                supportedConnArr = supportedStr.Split(',');
            }

            if (supportedConnArr != null && this.orderList != null && !this.orderList.ContainsKey(printer))
            {
                this.orderList.Add(printer, supportedConnArr);
            }

            if (supportedConnArr != null)
            {
                foreach (string conn in supportedConnArr)
                {
                    // Each listed name becomes a key, so a name listed twice makes Dictionary.Add
                    // throw ArgumentException.
                    connections.Add(conn, GetSupportedConnectionsInfo(printer, conn));
                }
            }

            return connections;
        }
        /// <summary>
        /// Same parsing as GetSupportedConnections without touching any cache; null means a missing
        /// device key or an empty list.
        /// </summary>
        private string[] GetPrinterOrderOfConnections(string printer)
        {
            string[] supportedConnArr = null;
            string supportedStr = "";

            // Get supported connections
            string device = System.IO.Path.Combine(PRIVATE_CONFIG_LOC, printer);
            if (!Cfg.KeyExists(device))
            {
                return null;
            }

            supportedStr = Cfg.GetString(device, SUPPORTED_CONNECTIONS);
            if ((supportedStr != null) && (supportedStr.Length > 0))
            {
                supportedConnArr = supportedStr.Split(',');
            }

            return supportedConnArr;
        }
        /// <summary>
        /// Writes the new list, then clears CurrentConnection when it no longer appears. The test
        /// is a substring check on the comma-joined text. Example: list "USB" and current
        /// "ETHERNET" clears it, while an already empty current value always counts as present.
        /// </summary>
        private void SetPrinterOrderOfConnections(string printer, string connTypes)
        {
            string device = System.IO.Path.Combine(PRIVATE_CONFIG_LOC, printer);
            if (!Cfg.KeyExists(device))
            {
                return;
            }
            Cfg.SetString(device, SUPPORTED_CONNECTIONS, connTypes);

            string currentConnection = Cfg.GetString(device, CURRENT_CONNECTION);
            if (!connTypes.Contains(currentConnection))
            {
                Cfg.SetString(device, CURRENT_CONNECTION, "");
            }
        }

        /// <summary>
        /// Joins with commas and drops the trailing one. Example: {"USB","ETHERNET"} builds
        /// "USB,ETHERNET," and returns "USB,ETHERNET"; an empty array returns an empty string.
        /// </summary>
        private string formatToString(string[] array)
        {
            if (array == null) 
            {
                return null;
            }

            StringBuilder buf = new StringBuilder();
            foreach (string ele in array)
            {
                buf.Append(ele+",");
            }

            if (buf.Length > 1)
            {
                buf.Remove(buf.Length - 1, 1);
            }

            return buf.ToString();
        }

        /// <summary>
        /// A null name gives an empty string but a missing device key gives null, so callers may
        /// pass either to HOPConfigUpdater.
        /// </summary>
        public string GetHopPrinterName(string printer)
        {
            if (printer == null) { return ""; }
            string device = System.IO.Path.Combine(PRIVATE_CONFIG_LOC, printer);
            if (!Cfg.KeyExists(device)) { return null; }

            string hopName = Cfg.GetString(device, HOPNAME);
            return hopName;
        }

        /// <summary>
        /// Derives the name the HOP configuration should use for the connection. ETHERNET joins
        /// Prefix, the HOPConfigUpdater prefix for the identity kind, and the serial number or IP
        /// address. USB uses the stored Windows printer name. Any other case logs and returns
        /// empty.
        /// </summary>
        private string GetHOPWindowsPrinterName(DeviceConnection conn)
        {
            if (conn.Connection == eConnection.ETHERNET)
            {
                if (conn.Identity == eHOPConnectIdentity.SERIAL_NUMBER)
                {
                    if ((conn.DefaultSerialNum != null) && !conn.DefaultSerialNum.Equals(""))
                    {
                        // Example: Prefix "ZFRQ" and serial number "A1" give "ZFRQ", then
                        // HOPConfigUpdater.SerialNumberPrefix, then "A1"; a blank serial number
                        // gives an empty string instead.
                        return (conn.Prefix + HOPConfigUpdater.SerialNumberPrefix + conn.DefaultSerialNum);
                    }                    
                    else return "";
                }
                else if (conn.Identity == eHOPConnectIdentity.IP_ADDRESS)
                {
                    if ((conn.IPAddress != null) && !conn.IPAddress.Equals(""))
                    {
                        return (conn.Prefix + HOPConfigUpdater.IPPrefix + conn.IPAddress);
                    }
                    else return "";
                }
                else
                {
                    _log.LogErr("GetHOPWindowsPrinterName DeviceConnection identity is not set or not valid. " + conn.ToString());
                    // if there is not identity it means there is no connection
                    return "";
                }
            }
            else if (conn.Connection == eConnection.USB)
            {
                return conn.WindowsPrinterName;
            }
            else
            {
                _log.LogErr("GetHOPWindowsPrinterName DeviceConnection connection is not set or not valid. " + conn.ToString());

                // if there is no connection should have been set that is an error
                return "";                
            }
        }

        /// <summary>
        /// Returns the raw PrinterModelName value; a read failure leaves the initial empty string.
        /// </summary>
        public string GetHopPrinterModelName(string printer)
        {
            string value = "";
            try
            {
                value = Cfg.GetString(PRIVATE_CONFIG_LOC + "\\" + printer, PRINTER_MODEL_NAME);
            }
            catch (Exception e)
            {
                _log.LogErr("Error getting PrinterModelName for printer {0}. Check ConfigConnectPrinterPrivate.xml and make sure {0} contains a PrinterModelName. {1}", printer, e.ToString());
            }
            return value;
        }

        public string GetHopDMBFilePath (string printer, string dmbName)
        {
            string value = "";
            try
            {
                value = Cfg.GetString(PRIVATE_CONFIG_LOC + "\\" + printer + "\\" + DMB + "\\" + dmbName, DMB_PATH);
            }
            catch (Exception e)
            {
                _log.LogErr("Error getting DevmodeBinaryFile Path for printer {0}. Check ConfigConnectPrinterPrivate.xml and make sure {0} contains a DevmodeBinaryFile Path. {1}", printer, e.ToString());
            }
                return value;
        }

        public string GetHopDMBFileConfig(string printer, string dmbName)
        {
            string value = "";
            try
            {
                value = Cfg.GetString(PRIVATE_CONFIG_LOC + "\\" + printer + "\\" + DMB + "\\" + dmbName, DMB_CONFIG);
            }
            catch (Exception e)
            {
                _log.LogErr("Error getting DevmodeBinaryFile Config for printer {0}. Check ConfigConnectPrinterPrivate.xml and make sure {0} contains a DevmodeBinaryFile Config. {1}", printer, e.ToString());
            }
            return value;
        }

        /// <summary>
        /// Passes false as the default to Cfg.GetBool, and a failed read also yields false, so
        /// files are copied only when explicitly flagged.
        /// </summary>
        public bool GetDMBCopyToConfigHop(string printer, string dmbName)
        {
            bool result = false;
            try
            {
                result = Cfg.GetBool(PRIVATE_CONFIG_LOC + "\\" + printer + "\\" + DMB + "\\" + dmbName, DMB_COPYTOHOP, false);
            }
            catch (Exception e)
            {
                _log.LogWarn("Error getting DevmodeBinaryFile CopyToHop value for printer {0}. Setting to default of False. Check ConfigConnectPrinterPrivate.xml and make sure {0} contains a DevmodeBinaryFile CopyToHop value element. {1}", printer, e.ToString());
            }
            return result;            
        }

        /// <summary>Whether the printer's private configuration names the devmode binary file.</summary>
        public bool DevmodeSpecifiedFor(string printer, string dmbName)
        {
            // Exact, case-sensitive lookup of dmbName among the subkeys of the device's
            // DevmodeBinaryFiles key; a null subkey list gives false.
            string[] dmbFiles = Cfg.GetSubKeyNames(PRIVATE_CONFIG_LOC + "\\" + printer + "\\" + DMB);
            return dmbFiles != null && Array.IndexOf(dmbFiles, dmbName) >= 0;
        }

        /// <summary>
        /// returns a list of non-standard binary files that can be downloaded to the HOP

        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        private List<DMBFile> GetDMBFiles(string printer)
        {
            // Only subkeys whose CopyToConfigHop reads true are returned. Their path and config
            // may still be empty, and UpdateHopConfig filters those out.
            List<DMBFile> rtnVal = new List<DMBFile>();
            string[] dmbFiles = Cfg.GetSubKeyNames(PRIVATE_CONFIG_LOC + "\\" + printer + "\\" + DMB);
            if (dmbFiles != null && dmbFiles.Length > 0)
            {
                foreach (string dmbFile in dmbFiles)
                {
                    if (GetDMBCopyToConfigHop(printer, dmbFile))
                    {
                        string path = GetHopDMBFilePath(printer, dmbFile);
                        string config = GetHopDMBFileConfig(printer, dmbFile);
                        DMBFile dmb = new DMBFile(path, config);
                        rtnVal.Add(dmb);

                    }
                }
            }
            return rtnVal;
        }

        /// <summary>
        /// Updates the hop configuration after the connection has been made.
        ///    1. Windows printer name
        ///    2. Model printer name
        ///    3. Other device files that need to be pushed to the HOP
        /// </summary>
        /// <param name="printerDeviceName">Printer device or family name.</param>
        /// <returns>
        /// True - if successful, otherwise false
        /// </returns>
        public bool UpdateHopConfig(string printerDeviceName)
        {
            // Uses the cached current connection and never auto-configures; if no current record
            // exists, the null connection throws inside the main overload's try and the result is
            // false.
            DeviceConnection conn = GetCurrentConnectionInfo(printerDeviceName);
            bool autoConfigured;
            int numFound = 0;
            return UpdateHopConfig(printerDeviceName, ref conn, false, out autoConfigured, out numFound);
        }

        /// <summary>
        /// Overloaded method assuming print family name specified and the last configured printer.
        /// </summary>
        /// <param name="printerDeviceName"></param>
        /// <param name="conn"></param>
        /// <returns></returns>
        public bool UpdateHopConfig(string printerDeviceName, DeviceConnection conn)
        {
            // Same as above but with a caller-supplied connection, which the main overload may
            // still use to map a family name to a device.
            bool autoConfigured = false;
            int numFound = 0;
            return UpdateHopConfig(printerDeviceName, ref conn, false, out autoConfigured, out numFound);
        }

        /// <summary>
        /// Updates the hop configuration after the connection has been made and the 
        /// device/printer selected.
        ///    1. Windows printer name
        ///    2. Model printer name
        ///    3. Other binary files that support the printer the customer connects to.
        /// </summary>
        /// <param name="conn">DeviceConnection + printer prefix</param>
        /// <returns>
        /// True - if successful, otherwise false
        /// </returns>
        public bool UpdateHopConfig(string printerDeviceName, ref DeviceConnection conn, bool autoConfig, out bool didAutoConfig, out int numFound)
        {
            // Verify the printer parameter is the DeviceName and not the family name
            if (!IsPrinterDeviceName(printerDeviceName) && IsPrinterFamily(printerDeviceName))
            {
                // The family-to-device mapping uses conn.DisplayName, so it happens before conn
                // can be replaced by auto-configuration.
                printerDeviceName = GetDeviceName(printerDeviceName, conn);
            }

            didAutoConfig = false;
            numFound = 0;
            try
            {
                // An incomplete connection stops the update only when auto-configuration was
                // requested and fails. Without autoConfig the method goes on with the incomplete
                // connection.
                if (!conn.validate())
                {
                    _log.LogWarn("UpdateHopConfig: Connection incomplete -  Attempt to autoconfigure network printer= " + autoConfig);
                    if (autoConfig)
                    {
                        // On success conn may now be a different object found on the network, and
                        // the caller sees it through the ref parameter.
                        if (!AutoConfigure(printerDeviceName, ref conn, ref numFound))
                        {
                            return false;
                        }
                        else
                        {
                            didAutoConfig = true;
                        }
                    }                    
                }
            }
            catch (Exception e)
            {
                _log.LogErr("UpdateHopConfig: DeviceConnection not valid.  Could not update ConfigureHop.xml. " + e.ToString());
                return false;
            }

            try
            {
                String hopName = GetHopPrinterName(printerDeviceName);
                String winName = GetHOPWindowsPrinterName(conn);
                String hopModelName = GetHopPrinterModelName(printerDeviceName);
                

                // The && short-circuits, so the model name is not written when the Windows name
                // update fails. Likewise, once success is false, the loop below skips the
                // remaining devmode file updates.
                bool success = HOPConfigUpdater.UpdateWindowsPrinterName(hopName, winName) &&
                        HOPConfigUpdater.UpdatePrinterModelName(hopName, hopModelName);

                // Get Additional DeviceDMB Files
                List<DMBFile> dmbFiles = GetDMBFiles(printerDeviceName);
                foreach (DMBFile dmb in dmbFiles)
                {
                    String dmbPath = dmb.DmbFilePath;
                    String dmbConfig = dmb.DmbConfigType;

                    if (!String.IsNullOrEmpty(dmbPath) && !String.IsNullOrEmpty(dmbConfig))
                    {
                        success = success && HOPConfigUpdater.UpdatePrinterDMBFile(hopName, dmbPath, dmbConfig);
                    }
                }
                
                return success;
            }
            catch (Exception e)
            {
                _log.LogErr("UpdateHopConfig: Could not update ConfigureHop.xml. " + e.ToString());
                return false;
            }
        }

        private bool AutoConfigure(string printerDeviceName, ref DeviceConnection conn, ref int numFound)
        {
            numFound = 0;
            // Only ETHERNET connections identified by something other than an IP address, and
            // still incomplete, are considered; every other connection returns false, which makes
            // UpdateHopConfig stop.
            if ((conn.Connection == eConnection.ETHERNET) && (conn.Identity != eHOPConnectIdentity.IP_ADDRESS) && !conn.validate())
            {
                // ONLY AUTOCONFIG serial number/printer configurations
                DeviceConnection[] cons = NetworkPrinterObject.Instance.GetAvailablePrinters(printerDeviceName);
                // Exactly one available printer replaces conn and reports numFound 1. A null
                // result keeps numFound at 0; several results report their count, and an empty
                // array logs nothing. These three cases fall through below.
                if ((cons != null) && (cons.Length == 1))
                {
                    _log.LogWarn("Auto configuring for ETHERNET printer " + printerDeviceName + " for "
                        + conn.IPAddress + ":" + conn.DefaultSerialNum);
                    conn = cons[0];
                    numFound = 1;
                    return true;
                }
                else if (cons == null)
                {
                    _log.LogWarn("Auto configuring for ETHERNET printer " + printerDeviceName + " NO PRINTERS FOUND! ");
                }
                else if (cons.Length > 1)
                {
                    _log.LogWarn("Auto configuring for ETHERNET printer " + printerDeviceName + " " + cons.Length + " PRINTERS FOUND! Cannot auto configure.");
                    numFound = cons.Length;
                }
                // When no single printer was found, conn keeps its values except
                // WindowsPrinterName, which becomes "Network", and true is still returned, so
                // UpdateHopConfig goes on with that connection.
                conn.WindowsPrinterName = "Network"; // default and ONLY FOR AUTOCONFIG
                return true;
            }
            return false;
        }
    }
}
