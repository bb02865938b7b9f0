// Stand-in for the maker's USB monitor COM server: reports no USB devices.
namespace USBMONITORLib
{
    public class MonitorClass
    {
        public global::System.Array GetLogicalDriveStrings(int p0, string p1) { return default; }
        public void GetMassStorageInfo(out object driveList, out object physicalNames) { driveList = new string[0]; physicalNames = new string[0]; }
        public void GetUsbDeviceInfo(object p0, object p1, ref string deviceInstanceID, ref global::USBMONITORLib.USB_INTERFACE_CLASS interfaceClass) { }
        public bool RemoveNonUsbMsd { get; set; }
        public void SaveRemoveNonUsbMsdSetting() { }
        public string UsbHub { get; set; }
        public int UsbPort { get; set; }
        public bool WriteProtectUSBFrontPanelPort { get; set; }
    }
    public class USBDeviceInfo
    {
        public string DeviceInstanceID { get; set; }
        public string DevicePath { get; set; }
        public string ParentDevice { get; set; }
    }
    public enum USB_INTERFACE_CLASS { USB_INTERFACE_CLASS_MASS_STORAGE }
}
