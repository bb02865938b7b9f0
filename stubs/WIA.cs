// Stand-in for Windows Image Acquisition (WIA): a device manager with no devices.
namespace WIA
{
    public class Device
    {
        public object GetItem(string idPath) { return default; }
        public global::WIA.Items Items { get; set; }
    }
    public class DeviceInfos : global::System.Collections.IEnumerable
    {
        public global::System.Collections.IEnumerator GetEnumerator() { return new object[0].GetEnumerator(); }
    }
    public class DeviceManagerClass
    {
    }
    public class Items
    {
        public int Count { get; set; }
    }
    public enum WiaDeviceType { ScannerDeviceType }
}
