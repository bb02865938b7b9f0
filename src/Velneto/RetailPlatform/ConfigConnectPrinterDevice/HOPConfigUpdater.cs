/*
 * Keeps a printer configuration XML file on disk up to date, restarts the HOP manager so it
 * rereads that file, describes one printer connection, and wraps Bonjour and SNMP COM objects to
 * match network printers with serial numbers. Each static Update method loads the file, finds the
 * printer element by its Model attribute, edits the first match or appends a new element, and
 * saves the whole file back. ReconfigureHOP is meant to run after those edits and calls
 * TerminateHOP, ConfigHOP and InitHOP in that order. HPPosterWrapper keeps its two COM objects in
 * static fields, so every instance shares one SNMP target address, and it must set StaticIPAddress
 * before reading PrinterSN.
 */
using System;
using System.Linq;
using System.Xml;
using System.IO;
using EPXHOPMANAGERLib;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PermanentServices;
using Velneto.RetailPlatform.Device;

using System.Runtime.Remoting;
using System.Reflection;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.Hop.NetworkPrinting;

namespace Velneto.RetailPlatform.ConfigConnectPrinterDevice
{
    #region HOPConfigUpdater
    /// <summary>
    /// This class will write a config file (ConfigureHOP.xml) and update/add any printers connected.  
    /// 
    /// This is a singlton.
    /// </summary>
    public class HOPConfigUpdater
    {
        private static string HOP_WINDOWS_PRINTER_TAG = "WindowsPrinterName";
        private static string HOP_PRINTER = "printer";
        private static string HOP_MODEL = "Model";

        /// <summary>
        /// Fixed location that every static update method loads and saves; if no file exists there,
        /// each of them returns false without creating one.
        /// </summary>
        private static string HopConfigFilename = "C:\\hopconfig\\ConfigureHop.xml";

        /// <summary>
        /// Prefixes are exposed only through the static properties below; nothing in this class
        /// parses them.
        /// </summary>
        private const string PREFIX_SERIAL_NUMBER = "SN:";
        private const string PREFIX_IP = "IP:";
        private const string PREFIX_DNS = "DNS:";

        private const string HOP_PRINTER_MODEL_NAME = "PrinterModelName";
        private const string HOP_DMB = "DevmodeBinaryFile";
        private const string HOP_DMB_PATH = "Path";
        private const string HOP_DMB_CONFIG = "Config";
        private const string HOP_PAPER_SIZE = "PaperSize";
        private const string HOP_CANVAS_SIZE = "CanvasSize";
        
        /// <summary>
        /// Created on first read of Instance and reused after that; it holds only the logger.
        /// </summary>
        private static HOPConfigUpdater _me = null;
        /// <summary>
        /// Only ReconfigureHOP logs; the static update methods have no instance and report failure
        /// only through their return value.
        /// </summary>
        private LoggingHelper _Log;

        public static HOPConfigUpdater Instance
        {
            get
            {
                if (_me == null)
                {
                    _me = new HOPConfigUpdater();
                }
                return _me; 
            }
        }
        private HOPConfigUpdater()
        {
            _Log = new LoggingHelper("HOPConfigUpdater");
        }

        public static string SerialNumberPrefix
        {
            get { return PREFIX_SERIAL_NUMBER; }
        }

        public static string IPPrefix
        {
            get { return PREFIX_IP; }
        }

        public static string DNSPrefix
        {
            get { return PREFIX_DNS; }
        }


       
        /// <summary>
        /// Returns false when the file is missing or when loading, querying or saving throws.
        /// Returns true even if no element matched, in which case the file is saved with no change.
        /// </summary>
        public static bool UpdateWindowsPrinterName(string model, string printerName)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs or entities named in the file are not fetched
                // while it loads.
                doc.XmlResolver = null;
                if (File.Exists(HopConfigFilename))
                {
                    doc.Load(HopConfigFilename);
                    string fullpath = "//" + HOP_PRINTER + "[@" +
                        HOP_MODEL + "='" + model + "']//" + HOP_WINDOWS_PRINTER_TAG;
                    XmlNodeList nodeList = doc.SelectNodes(fullpath);
                    // If several printers match, only the first WindowsPrinterName in document
                    // order is changed.
                    if (nodeList.Count > 0)
                    {
                        XmlNode currNode = nodeList.Item(0);
                        currNode.InnerText = printerName;
                    }

                    doc.Save(HopConfigFilename);
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Works like UpdateWindowsPrinterName but targets the PrinterModelName element; it also
        /// never adds a missing element.
        /// </summary>
        public static bool UpdatePrinterModelName(string model, string printerModelName)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                if (File.Exists(HopConfigFilename))
                {
                    doc.Load(HopConfigFilename);
                    string fullpath = "//" + HOP_PRINTER + "[@" +
                        HOP_MODEL + "='" + model + "']//" + HOP_PRINTER_MODEL_NAME;
                    XmlNodeList nodeList = doc.SelectNodes(fullpath);
                    if (nodeList.Count > 0)
                    {
                        XmlNode currNode = nodeList.Item(0);
                        currNode.InnerText = printerModelName;
                    }

                    doc.Save(HopConfigFilename);
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Each printer can hold several DevmodeBinaryFile elements told apart by their Config
        /// attribute; this one updates or adds the entry whose Config equals config.
        /// </summary>
        public static bool UpdatePrinterDMBFile(string model, string path, string config)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                if (File.Exists(HopConfigFilename))
                {
                    doc.Load(HopConfigFilename);
                    // For model M and config C the query is
                    // //printer[@Model='M']//DevmodeBinaryFile[@Config='C'], so a match already
                    // has Config equal to config and only Path really changes.
                    string fullpath = "//" + HOP_PRINTER + "[@" +
                        HOP_MODEL + "='" + model + "']//" + HOP_DMB+"[@"+HOP_DMB_CONFIG+"='"+config+"']";
                    XmlNodeList nodeList = doc.SelectNodes(fullpath);
                    if (nodeList.Count > 0)
                    {
                        XmlNode currNode = nodeList.Item(0);
                        // If the matched element has no Path attribute, the indexer gives null,
                        // the assignment throws, and the catch returns false with the file left
                        // unsaved.
                        currNode.Attributes[HOP_DMB_PATH].Value = path;
                        currNode.Attributes[HOP_DMB_CONFIG].Value = config;
                    }
                    else
                    {
                        XmlElement nodeDMB= doc.CreateElement(HOP_DMB);
                        nodeDMB.SetAttribute(HOP_DMB_CONFIG, config);
                        nodeDMB.SetAttribute(HOP_DMB_PATH, path);

                        // Appends to the first printer element with this model; if there is none,
                        // SelectSingleNode gives null, the call throws, and the method returns
                        // false.
                        doc.SelectSingleNode("//" + HOP_PRINTER + "[@" + HOP_MODEL + "='" + model + "']").AppendChild(nodeDMB);
                    }
                    doc.Save(HopConfigFilename);
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Both size setters share one helper and differ only in the element name, PaperSize or
        /// CanvasSize.
        /// </summary>
        public static bool UpdatePrinterPaperSize(string model, int pageSize)
        {
            return UpdateHOPConfigMediaSize(model, pageSize, HOP_PAPER_SIZE);
        }

        public static bool UpdatePrinterCanvasSize(string model, int canvasSize)
        {
            return UpdateHOPConfigMediaSize(model, canvasSize, HOP_CANVAS_SIZE);
        }

        /// <summary>
        /// Sets the first matching size element under the printer to mediaSize, or appends one when
        /// there is none. Example: model M, tag PaperSize, size 4 leaves
        /// &lt;PaperSize&gt;4&lt;/PaperSize&gt; under printer M.
        /// </summary>
        private static bool UpdateHOPConfigMediaSize(string model, int mediaSize, string mediaXMLTag)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                if (File.Exists(HopConfigFilename))
                {
                    doc.Load(HopConfigFilename);
                    string fullpath = "//" + HOP_PRINTER + "[@" +
                           HOP_MODEL + "='" + model + "']//" + mediaXMLTag;
                    XmlNodeList nodeList = doc.SelectNodes(fullpath);
                    if (nodeList.Count > 0)
                    {
                        XmlNode currNode = nodeList.Item(0);
                        currNode.InnerText = mediaSize.ToString(); ;
                    }
                    else
                    {
                        XmlElement xmlNode = doc.CreateElement(mediaXMLTag);
                        XmlText xmlText = doc.CreateTextNode(mediaSize.ToString());
                        // The new element becomes the printer's last child, so the next line's
                        // LastChild lookup finds it and puts the number text inside it.
                        doc.SelectSingleNode("//" + HOP_PRINTER + "[@" + HOP_MODEL + "='" + model + "']").AppendChild(xmlNode);
                        doc.SelectSingleNode("//" + HOP_PRINTER + "[@" + HOP_MODEL + "='" + model + "']").LastChild.AppendChild(xmlText);
                    }
                    doc.Save(HopConfigFilename);
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        /// <summary>
        /// This method reinitializes the hop manager so it can refetch its configuration
        /// </summary>
        /// <returns>True iff successfull</returns>
        public bool ReconfigureHOP()
        {
            IEpxHopErrorHandler hop = null;
            
            try
            {
                // Get the connection via the permanent services
                hop = (IEpxHopErrorHandler) PermanentServices.PermanentServices.GetService("EpxHOPMgr");
                if (hop == null)
                {
                    _Log.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "Error getting hopmanager from permanent services");

                    try
                    {
                        // Fallback when the service registry gives nothing: a new COM instance of
                        // the HOP manager is created directly.
                        hop = new EpxHopErrorHandlerClass();
                    }
                    catch (System.Exception ex)
                    {
                        _Log.LogErr("Error trying to instantiate EpxHopErrorHandlerClass: " + ex.ToString());
                    }
                    
                    
                    if (hop == null)
                    {
                        _Log.LogErr("Error -could not instantiate EpxHopErrorHandlerClass");
                    }

                    // Without either instance there is nothing to reconfigure, so the method stops
                    // here with false.
                    if (hop == null)
                    {
                        return false;
                    }
                    _Log.LogEvent(EventSeverity.Informational, EventCategory.DeviceStatus, "Created HOP");
                }
            }
            catch (Exception ex)
            {
                _Log.LogEvent(EventSeverity.Error, EventCategory.DeviceStatus, "Error getting hopmanager" + ex.ToString());
            }


            try
            {
                // A failure here is only logged, so ConfigHOP and InitHOP still run; a failure in
                // either of those ends the method with false.
                try
                {
                    hop.TerminateHOP();
                }
                catch (Exception ex)
                {
                    _Log.LogErr("Error could not TerminateHOP(). " + ex.ToString());
                }

                try
                {
                    // Configuration is reread between terminate and init, so edits saved by the
                    // static update methods take effect on the next InitHOP.
                    hop.ConfigHOP();
                }
                catch (Exception ex)
                {
                    _Log.LogErr("Exception on hop.ConfigHOP(). " + ex.ToString());
                    return false;
                }

                try
                {
                    hop.InitHOP();
                }
                catch (Exception ex)
                {
                    _Log.LogErr("Error could not InitHOP()-assuming printer is off-line. {0}", ex.ToString());
                    return false;
                }
            }
            catch (Exception ex)
            {
                _Log.LogErr("Error trying to configure or init hop.", ex.ToString());
                return false;
            }
            _Log.LogInfo("Successfuly completed the reconfiguration of hop.");
            return true;
        }
    }
    #endregion // HOPConfigUpdater
  
   
  

    #region DeviceConnection
    /// <summary>
    /// This contains information about a connection.  The two properties are the type and model.  The TypeInfo should be a valid
    /// type (ex. USB or ETHERNET).  The Model is a printer model (ex. KODAKDL2100PRINTER).  If the type is ETHERNET, then the Model is not relevent.
    /// </summary>
    public class DeviceConnection
    {
        private string _connectionName;
        private string _typeInfo;
        
        /// <summary>
        /// Only set by the nine-argument constructor and read nowhere in the code shown.
        /// </summary>
        private int _sortOrder;
        private string _serialNum = "";
        private string _prefix = "";
        private string _IP = "";
        private string _DNSName = "";

        private string _displayName = "";
        private string _windowsPrinterName = "";

        private eHOPConnectIdentity _eIdentity = eHOPConnectIdentity.NONE;
        private eConnection _eConnection = eConnection.NONE;

        /// <summary>
        /// A USB connection with empty serial and IP; validate accepts it because USB needs no
        /// identity.
        /// </summary>
        public static DeviceConnection GetUSBConnection()
        {
            return new DeviceConnection("",
                    "",
                    eHOPConnectIdentity.NONE,
                    eConnection.USB);
        }
        /// <summary>
        /// Gives an Ethernet entry with identity NONE, so validate returns false until Identity and
        /// a serial number or IP are set. The prefix string is passed as is.
        /// </summary>
        public static DeviceConnection GetETHERNETConnection()
        {
            return new DeviceConnection(eConnection.ETHERNET.ToString(), 
                "", 
                0, 
                "",
                "",
                "ZFRQ",
                eHOPConnectIdentity.NONE.ToString(),
                "", 
                ""
                );
        }
        
        /// <summary>
        /// Text values for identity and conn are turned into enums by exact member name; any other
        /// text, including a case mismatch such as ethernet, falls back to NONE instead of
        /// throwing.
        /// </summary>
        public DeviceConnection(string conn, string type, int sort, string serialNum, string IP, string prefix, string identity, string windowsPrinterName, string dnsName)
        {
            _connectionName = conn;
            _typeInfo = type;
            _sortOrder = sort;
            _serialNum = serialNum;
            _IP = IP;
            _prefix = prefix;
            _displayName = "";
            _DNSName = dnsName;
            _windowsPrinterName = windowsPrinterName;

            try
            {
                _eIdentity = (eHOPConnectIdentity)StringToEnum(typeof(eHOPConnectIdentity), identity);
            }
            catch (System.Exception)
            {
                _eIdentity = eHOPConnectIdentity.NONE;
            }
            try
            {
                _eConnection = (eConnection)StringToEnum(typeof(eConnection), conn);
            }
            catch (System.Exception)
            {
                _eConnection = eConnection.NONE;
            }
        }
        /// <summary>
        /// Leaves TypeInfo null and Prefix, DNSName, WindowsPrinterName and DisplayName empty;
        /// ConnectionName becomes the enum name, for example USB.
        /// </summary>
        public DeviceConnection(string serialNum,
            string IP,
            eHOPConnectIdentity identity,
            eConnection connection)
        {
            _serialNum = serialNum;
            _IP = IP;
            _eIdentity = identity;
            _eConnection = connection;
            _connectionName = connection.ToString();
        }

        /// <summary>
        /// Rules: USB is always valid; ETHERNET needs SERIAL_NUMBER with a non-empty serial or
        /// IP_ADDRESS with a non-empty IP; anything else, including NONE, is invalid.
        /// </summary>
        public bool validate()
        {
            if (_eConnection == eConnection.ETHERNET)
            {
                if ((_eIdentity == eHOPConnectIdentity.SERIAL_NUMBER) && (_serialNum != null) && !_serialNum.Equals(""))
                {
                    // identified by serial number
                    return true;
                }
                if ((_eIdentity == eHOPConnectIdentity.IP_ADDRESS) && (_IP != null) && !_IP.Equals(""))
                {
                    // identified by IP
                    return true;
                }
            }
            else if (_eConnection == eConnection.USB)
            {
                // It's USB, so return true
                return true;
            }
            return false;
        }


        #region properties
        public eHOPConnectIdentity Identity
        {
            get { return _eIdentity;}
            set { _eIdentity = value; }
        }

        public eConnection Connection
        {
            get { return _eConnection; }
            set { _eConnection = value; }
        }
        public string DefaultSerialNum
        {
            get { return _serialNum; }
            set { _serialNum = value; }
        }
        public string IPAddress
        {
            get { return _IP; }
            // The stored address has leading and trailing whitespace removed, so validate sees a
            // blank value set here as empty.
            set { _IP = value; _IP = _IP.Trim();}
        }
        public string DNSName
        {
            get { return _DNSName; }
            set { _DNSName = value; }
        }
        public string TypeInfo
        {
            get { return _typeInfo; }
            set { _typeInfo = value; }
        }

        /// <summary>
        /// The Connection Name should be a human-readable name that will appear in the connection settings GUI or
        /// wherever else it is requested (like logs).  
        /// For typical applications USB or ETHERNET should be fine.
        /// </summary>
        public string ConnectionName
        {
            get { return _connectionName; }
	        set { _connectionName = value; }
        }

        public string Prefix
        {
            get { return _prefix; }
            set { _prefix = value; }
        }

        public string WindowsPrinterName
        {
            get { return _windowsPrinterName; }
            set { _windowsPrinterName = value; }
        }
        public string DisplayName
        {
            get { return _displayName; }
            set { _displayName = value; }
        }
        #endregion

        /// <summary>
        /// Declared with new-style hiding rather than override, so only calls through a
        /// DeviceConnection reference reach this text.
        /// </summary>
        public string ToString()
        {
            return "Identity=" + _eIdentity.ToString() +
                " name=" + _connectionName + 
                " SN=" + _serialNum +
                " IP=" + _IP + 
                "DisplayName=" + _displayName;
        }

        /// <summary>
        /// Compares each public field name of the type with Value using ordinal equality and
        /// returns the first match. Throws when none matches; the constructor catches that.
        /// </summary>
        private static object StringToEnum(Type t, string Value)
        {
            foreach (FieldInfo fi in t.GetFields())
            {
                if (fi.Name == Value)
                {
                    return fi.GetValue(null);
                }
            }
            throw new System.Exception(string.Format("Can't convert {0} to {1}",Value,t.ToString()));
        }
    }
    #endregion // DeviceConnection

    
  
    #region HPPosterWrapper

    /// <summary>
    /// Both COM objects are static and shared, so setting StaticIPAddress through one wrapper
    /// changes the target for every other wrapper and for the lookups below.
    /// </summary>
    internal class HPPosterWrapper : IBonjourWrapper, ISnmpMgrWrapper
    {
        // backing field
        private static IEKHPPosterBonjour bonjourClass;
        private static IEKHPPosterSnmpManager snmpClass;

        // static constructor
        static HPPosterWrapper()
        {
            bonjourClass = new EKHPPosterBonjour();
            snmpClass = new EKHPPosterSnmpManager();
        }

        /// <summary>
        /// Tries each address from the Bonjour list in turn, points SNMP at it and returns the
        /// first whose serial equals printerSerialNo; returns an empty string when none match or
        /// when a query throws.
        /// </summary>
        public virtual string GetIPAddressOfPrinterSN(string printerSerialNo)
        {
            string sIPAddress = "";
            // A trailing semicolon yields an empty last entry; unlike SerialNumbers, this loop
            // does not skip empty entries.
            string[] IPs = bonjourClass.IPAddresses.Split(';');
            try
            {
                foreach (string ip in IPs)
                {
                    // After the loop the shared SNMP target stays at the last address tried, not
                    // the one it had before.
                    snmpClass.StaticIPAddress = ip;
                    if (snmpClass.PrinterSN == printerSerialNo)
                    {
                        sIPAddress = ip;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception in GetIPAddressOfPrinterSN: {0}", ex.ToString());
            }

            return sIPAddress;
        }
                 

        /// <summary>
        /// Builds a semicolon-terminated list in Bonjour address order; two printers give S1;S2;
        /// with one semicolon after each serial. An exception stops the loop and the part built so
        /// far is returned.
        /// </summary>
        public string SerialNumbers
        {
            get
            {
                string strSerialNumbers = "";
                string IPs = bonjourClass.IPAddresses;
                string[] arrIPs = IPs.Split(';');
                try
                {
                    foreach (string ip in arrIPs)
                    {
                        if (!string.IsNullOrEmpty(ip))
                        {
                            snmpClass.StaticIPAddress = ip;
                            strSerialNumbers += (snmpClass.PrinterSN + ";");
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Exception trying to get SerialNumbers. {0}", ex.ToString());
                }
                return strSerialNumbers;
            }
        }

        /// <summary>
        /// Passed straight from the shared Bonjour object, with no local caching.
        /// </summary>
        public int LastBonjourError
        {
            get { return bonjourClass.LastBonjourError; }
        }

        public string AbortReason
        {
            get { return snmpClass.AbortReason; }
        }

        public virtual string StaticIPAddress
        {
            get { return snmpClass.StaticIPAddress; }
            set { snmpClass.StaticIPAddress = value; }
        }

        /// <summary>
        /// The getter queries the printer at the current StaticIPAddress; the setter forwards the
        /// value and only logs if the COM call throws.
        /// </summary>
        public virtual string PrinterSN
        {
            get
            {
                return snmpClass.PrinterSN;
            }
            set
            {
                try
                {
                    snmpClass.PrinterSN = value;
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Exception getting PrinterSN. {0}", ex.ToString());
                }
            }
        }

        /// <summary>
        /// Reads the name from the printer at the current StaticIPAddress and removes surrounding
        /// whitespace.
        /// </summary>
        public String PrinterName
        {
            get
            {
                string pName = "";
                pName = snmpClass.PrinterName;

                pName = pName.Trim();
                return pName;
            }
        }

        /// <summary>
        /// Instance logger used by the error paths above; the static constructor runs without it.
        /// </summary>
        private LoggingHelper _logger = new LoggingHelper("HPPosterWrapper");
    }

            #endregion //HPPosterWrapper
}
