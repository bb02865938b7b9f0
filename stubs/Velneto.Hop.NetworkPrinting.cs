// Stand-in for the maker's network printing library (Velneto.Hop.NetworkPrinting): the Bonjour browsers and SNMP managers of
// the network printers. There are no such printers on this network: a browse finds none (empty lists, no error), and an
// SNMP manager keeps the address and serial number it is given but no printer answers it (empty values, AbortReason says so).
namespace Velneto.Hop.NetworkPrinting
{
    public interface IEKBonjour
    {
        string IPAddresses { get; }
        string SerialNumbers { get; }
        int LastBonjourError { get; }
        string GetIPAddressOfPrinterSN(string printerSerialNo);
    }

    public interface IEKSnmpManager
    {
        string StaticIPAddress { get; set; }
        string MACAddress { get; set; }
        string PrinterSN { get; set; }
        string PrinterName { get; }
        string ProductID { get; }
        string AbortReason { get; }
    }

    public interface IEKCanonPosterBonjour : IEKBonjour { }
    public interface IEKCanonSnmpManager : IEKSnmpManager { }
    public interface IEKEpsonPosterBonjour : IEKBonjour { }
    public interface IEKEpsonPosterSnmpManager : IEKSnmpManager { }
    public interface IEKDL2100Bonjour : IEKBonjour { }
    public interface IEKDL2100SnmpManager : IEKSnmpManager { }

    public class EKBonjour : IEKBonjour
    {
        public string IPAddresses { get { return ""; } }
        public string SerialNumbers { get { return ""; } }
        public int LastBonjourError { get { return 0; } }
        public string GetIPAddressOfPrinterSN(string printerSerialNo) { return ""; }
    }

    public class EKSnmpManager : IEKSnmpManager
    {
        private string _address;
        public string StaticIPAddress { get { return _address; } set { _address = value; MACAddress = ""; } }
        public string MACAddress { get; set; }
        public string PrinterSN { get; set; }
        public string PrinterName { get { return ""; } }
        public string ProductID { get { return ""; } }
        public string AbortReason { get { return "No printer answered at " + _address; } }
    }

    public class EKCanonPosterBonjour : EKBonjour, IEKCanonPosterBonjour { }
    public class EKCanonSnmpManager : EKSnmpManager, IEKCanonSnmpManager { }
    public class EKEpsonPosterBonjour : EKBonjour, IEKEpsonPosterBonjour { }
    public class EKEpsonPosterSnmpManager : EKSnmpManager, IEKEpsonPosterSnmpManager { }
    public class EKDL2100Bonjour : EKBonjour, IEKDL2100Bonjour { }
    public class EKDL2100SnmpManager : EKSnmpManager, IEKDL2100SnmpManager { }
    public class EKDL2200Bonjour : EKBonjour { }

    // The Windows configuration of the DL2100/DL2200 document printers (their print queues and driver settings, as the
    // document print worker uses them): no such printer is attached here, so a printer address is asked for in vain.
    public enum VelnetoOkidataPrinterModel { DL2100, DL2200 }

    public class EKWinConfig
    {
        public string GetPrinterAddress() { throw new System.InvalidOperationException("No " + GetType().Name.Substring(2, 6) + " printer is attached"); }
        public string GetPrinterNameOfNetPrinterModel(VelnetoOkidataPrinterModel model) { return ""; }
        public void SetDefaultDevmodeFromFile(string driverName, string settingName) { }
    }
    public class EKDL2100WinConfig : EKWinConfig { }
    public class EKDL2200WinConfig : EKWinConfig { }
}
