// Stand-in for Windows Image Acquisition (WIA): a device manager with no devices.
namespace WIA
{
    public class Device
    {
        public global::WIA.Item GetItem(string idPath) { return default; }
        public global::WIA.Items Items { get; set; }
    }
    public class DeviceInfo
    {
        public global::WIA.WiaDeviceType Type { get; set; }
        public global::WIA.Device Connect() { return new global::WIA.Device(); }
    }
    public class DeviceInfos : global::System.Collections.IEnumerable
    {
        public global::System.Collections.IEnumerator GetEnumerator() { return new object[0].GetEnumerator(); }
    }
    public interface DeviceManager
    {
        global::WIA.DeviceInfos DeviceInfos { get; }
    }
    public class DeviceManagerClass : global::WIA.DeviceManager
    {
        /// <summary>
        /// This stub always returns an empty list, whereas WIA lists the imaging devices that are
        /// connected.
        /// </summary>
        public global::WIA.DeviceInfos DeviceInfos { get { return new global::WIA.DeviceInfos(); } }
    }
    public class Item
    {
        public string ItemID { get; set; }
        public global::WIA.Items Items { get; set; }
        public global::WIA.Properties Properties { get; } = new global::WIA.Properties();
        public object Transfer(string formatID) { return new global::WIA.ImageFile(); }
    }
    public class Items : global::System.Collections.IEnumerable
    {
        public int Count { get; set; }
        public global::System.Collections.IEnumerator GetEnumerator() { return new object[0].GetEnumerator(); }
    }
    public class Property
    {
        private object _value;
        public object get_Value() { return _value; }
        public void set_Value(ref object value) { _value = value; }
    }
    public class Properties
    {
        private readonly global::System.Collections.Hashtable _items = new global::System.Collections.Hashtable();
        public global::WIA.Property get_Item(ref object index)
        {
            if (!_items.ContainsKey(index)) _items[index] = new global::WIA.Property();
            return (global::WIA.Property)_items[index];
        }
    }
    public class ImageFile
    {
        /// <summary>
        /// This stub writes no file, whereas WIA saves the acquired image at that path.
        /// </summary>
        public void SaveFile(string fileName) { }
    }
    public enum WiaDeviceType { ScannerDeviceType }
}
