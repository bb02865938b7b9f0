// Stand-in for the maker's USB monitor COM server and its Windows USB helper (WindowsUSB: device search and arrival and
// removal notices): reports no USB devices, and no device arrives or leaves.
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
    public static class WindowsUSB
    {
        public delegate void DeviceArrivalEventHandler(string deviceInstanceID);
        public delegate void DeviceRemovalEventHandler(string deviceInstanceID);

        public static event DeviceArrivalEventHandler DeviceArrived { add { } remove { } }
        public static event DeviceRemovalEventHandler DeviceRemoved { add { } remove { } }

        public static global::System.Collections.Generic.List<USBDeviceInfo> FindByHardwareId(string interfaceGuid, string hardwareId, bool presentOnly)
        {
            return new global::System.Collections.Generic.List<USBDeviceInfo>();
        }

        public static string HID_GetSerialNumberFromPath(string devicePath) { return null; }
    }
}
