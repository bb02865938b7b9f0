/*
 * Three wrapper classes adapt model-specific Bonjour discovery and SNMP manager objects to the
 * shared IBonjourWrapper and ISnmpMgrWrapper interfaces. Each class creates one discovery object
 * and one SNMP object in a static constructor, so all instances of that class share them, and
 * setting StaticIPAddress on one instance changes what every other instance reads. The Canon
 * wrapper does its own serial-number lookup: it splits the discovered semicolon-separated address
 * list, points the SNMP object at each address in turn and reads back its MAC address. The other
 * two wrappers pass these calls straight to their discovery object. PrinterName trims each model's
 * raw name string in its own way.
 */
using System;
using System.Collections.Generic;
using Velneto.Hop.NetworkPrinting;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ConfigConnectPrinterDevice
{
    internal class CanonPosterWrapper : IBonjourWrapper, ISnmpMgrWrapper
    {
        #region implementation of data members
        static private IEKCanonPosterBonjour bonjourClass;
        static private IEKCanonSnmpManager snmpClass;
        #endregion

        #region Constructor
        /// <summary>
        /// Runs once, before the class is first used; if either constructor throws, later use of
        /// the type fails with TypeInitializationException.
        /// </summary>
        static CanonPosterWrapper()
        {
            bonjourClass = new EKCanonPosterBonjour();
            snmpClass = new EKCanonSnmpManager();
        }
        #endregion 

        #region IBonjourWrapper Members
        /// <summary>
        /// Returns an empty string when no discovered address reports a MAC address equal to
        /// printerSerialNo, or when an SNMP read throws. The match is an exact, case-sensitive
        /// string comparison. The SNMP object is left pointing at the last address tried, so later
        /// StaticIPAddress or PrinterSN reads refer to that printer.
        /// </summary>
        public string GetIPAddressOfPrinterSN(string printerSerialNo)
        {
            string ipAddress = "";

            string[] IPAddresses = bonjourClass.IPAddresses.Split(';');
            try
            {
                foreach (string thisIPAddress in IPAddresses)
                {
                    // The address must be set before MACAddress is read, because the read queries
                    // whichever printer is currently addressed.
                    snmpClass.StaticIPAddress = thisIPAddress;
                    if (snmpClass.MACAddress == printerSerialNo)
                    {
                        ipAddress = thisIPAddress;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop early, so the result is whatever was found before it,
                // which is the empty string unless a match already broke out of the loop.
                _logger.LogErr("Exception in GetIPAddressOfPrinterSN: {0}", ex.ToString());
            }
            return ipAddress;
        }

        public string SerialNumbers
        {
            get
            {
                // Each MAC address is followed by ';', so two printers give "AA;BB;" with a
                // trailing separator; after an exception, the addresses gathered so far are still
                // returned.
                string serialNos = "";
                string IPAddresses = bonjourClass.IPAddresses;
                string[] thisIP = IPAddresses.Split(';');
                try
                {
                    foreach (string line in thisIP)
                    {
                        // Skips empty entries, such as the one after a trailing ';' in the address
                        // list.
                        if (!String.IsNullOrEmpty(line))
                        {
                            snmpClass.StaticIPAddress = line;
                            serialNos = serialNos + snmpClass.MACAddress + ";";
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Exception trying to get SerialNumbers. {0}", ex.ToString());
                }
                return serialNos;
            }
        }
        
        public int LastBonjourError
        {
            get
            {
                return bonjourClass.LastBonjourError;
            }
        }
        #endregion

        #region ISnmpMgrWrapper Members

        public string AbortReason
        {
            get
            {
                return snmpClass.AbortReason;
            }
        }

        public string StaticIPAddress
        {
            get
            {
                return snmpClass.StaticIPAddress;
            }
            set
            {
                snmpClass.StaticIPAddress = value;
            }
        }

        public string PrinterSN
        {
            get
            {
                return snmpClass.MACAddress;
            }
            // Errors from the SNMP object are logged and swallowed, so the caller gets no sign
            // that the assignment failed.
            set
            {
                try
                {
                    snmpClass.MACAddress = value;
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Exception getting PrinterSN [MACAddress]. {0}", ex.ToString());
                }
            }
        }

        public string PrinterName
        {
            get
            {
                string shortName = "";
                string longName = snmpClass.PrinterName;
                if (!String.IsNullOrEmpty(longName))
                {
                    // Keeps the text before the first "/P", so "Model X /PS" becomes "Model X".
                    // This needs "/P" to be present, because IndexOf returns -1 otherwise and
                    // Substring then throws.
                    shortName = longName.Substring(0, longName.IndexOf("/P"));
                }
                return shortName.Trim();
            }
        }
        #endregion
        /// <summary>
        /// This instance logger serves only the Canon wrapper's error paths.
        /// </summary>
        LoggingHelper _logger = new LoggingHelper("CanonPosterWrapper");
    }

    internal class EpsonPosterWrapper : IBonjourWrapper, ISnmpMgrWrapper
    {
        #region implementation of data members
        static private IEKEpsonPosterBonjour bonjourClass;
        static private IEKEpsonPosterSnmpManager snmpClass;
        #endregion

        #region Constructor
        /// <summary>
        /// Shared by all instances, like the Canon wrapper's objects.
        /// </summary>
        static EpsonPosterWrapper()
        {
            bonjourClass = new EKEpsonPosterBonjour();
            snmpClass = new EKEpsonPosterSnmpManager();
        }
        #endregion 

        #region IBonjourWrapper Members

        public string GetIPAddressOfPrinterSN(string printerSerialNo)
        {
            return bonjourClass.GetIPAddressOfPrinterSN(printerSerialNo);
        }

        public string SerialNumbers
        {
            get
            {
                return bonjourClass.SerialNumbers;
            }
        }
        
        public int LastBonjourError
        {
            get
            {
                return bonjourClass.LastBonjourError;
            }
        }
        #endregion

        #region ISnmpMgrWrapper Members

        public string AbortReason
        {
            get
            {
                return snmpClass.AbortReason;
            }
        }

        public string StaticIPAddress
        {
            get
            {
                return snmpClass.StaticIPAddress;
            }
            set
            {
                snmpClass.StaticIPAddress = value;
            }
        }

        public string PrinterSN
        {
            get
            {
                return snmpClass.PrinterSN;
            }
            set
            {
                snmpClass.PrinterSN = value;
            }
        }

        public string PrinterName
        {
            get
            {
                string shortName = "";
                // Example trace: "MFG:A;MDL:B123;CMD:X;" is cut to "MDL:B123;CMD:X;", so start = 4
                // and IndexOf(";") = 8. That gives end = 4, and the result is "B123".
                string longName = snmpClass.ProductID;
                if (!String.IsNullOrEmpty(longName))
                {
                    longName = longName.Substring(longName.IndexOf("MDL:"));
                    int start = longName.IndexOf(":") + 1;
                    // end is a length rather than an index, and it requires a ';' after "MDL:".
                    // The MDL: search on the line above needs that marker to exist, or Substring
                    // throws.
                    int end = longName.IndexOf(";") - start;
                    shortName = longName.Substring(start, end);

                }
                return shortName;
            }
        }
        #endregion
    }

    internal class DL2100Wrapper : IBonjourWrapper, ISnmpMgrWrapper
    {
        #region implementation of data members
        static private IEKDL2100Bonjour bonjourClass;
        static private IEKDL2100SnmpManager snmpClass;
        #endregion

        #region Constructor
        /// <summary>
        /// Shared by all instances, like the other wrappers' objects.
        /// </summary>
        static DL2100Wrapper()
        {
            bonjourClass = new EKDL2100Bonjour();
            snmpClass = new EKDL2100SnmpManager();
        }
        #endregion 

        #region IBonjourWrapper Members

        public string GetIPAddressOfPrinterSN(string printerSerialNo)
        {
            return bonjourClass.GetIPAddressOfPrinterSN(printerSerialNo);
        }

        public string SerialNumbers
        {
            get
            {
                return bonjourClass.SerialNumbers;
            }
        }
        
        public int LastBonjourError
        {
            get
            {
                return bonjourClass.LastBonjourError;
            }
        }
        #endregion

        #region ISnmpMgrWrapper Members

        public string AbortReason
        {
            get
            {
                return snmpClass.AbortReason;
            }
        }

        public string StaticIPAddress
        {
            get
            {
                return snmpClass.StaticIPAddress;
            }
            set
            {
                snmpClass.StaticIPAddress = value;
            }
        }

        public string PrinterSN
        {
            get
            {
                return snmpClass.PrinterSN;
            }
            set
            {
                snmpClass.PrinterSN = value;
            }
        }

        public string PrinterName
        {
            get
            {
                string shortName = "";
                var longName = snmpClass.PrinterName;
                if (!String.IsNullOrEmpty(longName))
                {
                    // Drops everything from the first '-', so "DL2100-ABC" becomes "DL2100"; a
                    // name with no '-' makes Remove(-1) throw.
                    longName = longName.Remove(longName.IndexOf('-'));
                    shortName = longName;
                }
                return shortName;
            }
        }
        #endregion
    }
}
