// Stand-in for the maker's EPXHOPMANAGERLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EPXHOPMANAGERLib
{
    public class EKHPPosterBonjour : global::EPXHOPMANAGERLib.IEKHPPosterBonjour
    {
        public string IPAddresses { get; set; }
        public int LastBonjourError { get; set; }
    }
    public class EKHPPosterSnmpManager : global::EPXHOPMANAGERLib.IEKHPPosterSnmpManager
    {
        public string AbortReason { get; set; }
        public string PrinterName { get; set; }
        public string PrinterSN { get; set; }
        public string StaticIPAddress { get; set; }
    }
    public enum EpxBackPrinterStatus { STATUS_0_NONE, STATUS_1_OK, STATUS_2_ERROR }
    public class EpxHopErrorHandler : global::EPXHOPMANAGERLib.IEpxHopErrorHandler
    {
        public void ConfigHOP() { }
        public void GetLogicalPrinterMaxSize(string destination, ref float printerHeight, ref float printerWidth) { }
        public void InitHOP() { }
        public void TerminateHOP() { }
    }
    public class EpxHopErrorHandlerClass : global::EPXHOPMANAGERLib.IEpxHopErrorHandler
    {
        public void ConfigHOP() { }
        public void GetLogicalPrinterMaxSize(string destination, ref float printerHeight, ref float printerWidth) { }
        public void InitHOP() { }
        public void TerminateHOP() { }
    }
    // the HOP manager object: the kiosk gets it as its error handler interface (PrinterSetupSettings.PrinterHOPManager)
    public interface EpxHopManager
    {
    }
    public enum HOP_DEVICE_ADDRESS { HOP_DA_LEFT_PRINTER, HOP_DA_STANDALONE_PRINTER, HOP_DA_8110, HOP_DEVICE_ADDR_SERIAL_NUMBER, HOP_DEVICE_ADDR_USB_DEVICE_INSTANCE_OLD, SERIAL_NUMBER }
    public interface IEKHPPosterBonjour
    {
        string IPAddresses { get; set; }
        int LastBonjourError { get; set; }
    }
    public interface IEKHPPosterSnmpManager
    {
        string AbortReason { get; set; }
        string PrinterName { get; set; }
        string PrinterSN { get; set; }
        string StaticIPAddress { get; set; }
    }
    public interface IEpxColorSensors
    {
        void GetColorSensorValues(string p0, out short yellowPatchRed, out short yellowPatchGreen, out short yellowPatchBlue, out short magentaPatchRed, out short magentaPatchGreen, out short magentaPatchBlue, out short cyanPatchRed, out short cyanPatchGreen, out short cyanPatchBlue, out short laminatePatchRed, out short laminatePatchGreen, out short laminatePatchBlue);
    }
    public interface IEpxDonorBarcode
    {
        int GetDonorBarcode(string p0);
    }
    public interface IEpxEPLPConsumablesInfo
    {
        void GetEPLPConsumablesInfo(string p0, ref short blackImageDrumLifePercentRemain, ref short cyanImageDrumLifePercentRemain, ref short magentaImageDrumLifePercentRemain, ref short yellowImageDrumLifePercentRemain, ref short beltLifePercentRemain, ref short fuserLifePercentRemain, ref short blackTonerPercentRemain, ref short cyanTonerPercentRemain, ref short magentaTonerPercentRemain, ref short yellowTonerPercentRemain, ref int tempValue);
    }
    public interface IEpxHopErrorHandler : EpxHopManager
    {
        void ConfigHOP();
        void GetLogicalPrinterMaxSize(string destination, ref float printerHeight, ref float printerWidth);
        void InitHOP();
        void TerminateHOP();
    }
    public interface IEpxLPInfo2
    {
        object GetPPNamesForLP(string p0);
    }
    public interface IEpxLogicalPrinterControl
    {
        void SetLogicalPrinterReleasingJobs(string lp, bool bReleasing);
    }
    public interface IEpxPhysicalPrinterControl
    {
        void SetAcceptingJobs(string candidate, bool p1);
    }
    public interface IEpxPhysicalPrinterControl2
    {
        void GetReleasingCounts(string c68xxLPName, ref int iPrinting, ref int iPaused);
        void SetReleasingJobs(string printerName, bool p1);
    }
    public interface IEpxPrintObjAttrs
    {
        object GetPPDescriptions();
    }
    public interface IEpxPrintObjAttrs2
    {
        void SetPPLargeVolume(string printer, bool p1);
    }
    public interface IEpxPrinterAccessoryInfo
    {
        int GetBackPrinterStatus(string p0);
    }
    public interface IEpxPrinterCalibration
    {
        void SetMaintenanceMode(string p0, bool on);
        void SetSinglePrinterMode(string p0, bool on);
    }
    public interface IEpxPrinterDeviceInfo
    {
        void GetCurrentHopErrorCode(string p0, ref int iHopCode, ref string sAlarmCode);
        void GetDeviceAddress(string p0, out string strDeviceAddress, out global::EPXHOPMANAGERLib.HOP_DEVICE_ADDRESS address);
        void GetFirmWareVersion(string p0, out string value1);
        void GetPrintCount(string p0, ref int count);
        void GetPrinterDonorSize(string p0, ref float height, ref float width);
        void IsPrinterAvailable(string p0, out bool result);
        void IsPrinterConnected(string printer, ref bool fIsPrinterConnected);
        void SetPrinterAvailable(string p0, bool value1);
    }
    public interface IEpxPrinterDeviceInfo2
    {
        void GetPrintCount(string p0, out object hopHead, out object hopCount, out object hopOther);
        string GetPrinterModel(string p0);
    }
    public delegate void _IEpxHopErrorHandlerEvents_PrintTrayClearedEventHandler(string trayName);
    public delegate void _IEpxHopErrorHandlerEvents_PrintTrayOccupiedEventHandler(string trayName);
    public interface _IEpxHopErrorHandlerEvents
    {
    }
}
