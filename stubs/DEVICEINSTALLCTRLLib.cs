// Stand-in for the maker's device-install COM control: finds and installs no devices.
namespace DEVICEINSTALLCTRLLib
{
    public class DeviceInfo
    {
        public object DeviceProblemNumber { get; set; }
        public object DeviceStatus { get; set; }
        public object DriveLetters { get; set; }
        public object GetCustomDeviceProperty(string p0) { return default; }
        public object GetDeviceRegistryProperty(int p0) { return default; }
    }
    public class DeviceInfoSet
    {
        public global::DEVICEINSTALLCTRLLib.DeviceInfo GetDevice(int j) { return default; }
        public int Size { get; set; }
    }
    public class DeviceInstallClass
    {
        public global::DEVICEINSTALLCTRLLib.DeviceInfoSet CreateClassDeviceInfoSet(string p0, string p1, bool p2) { return default; }
        public global::DEVICEINSTALLCTRLLib.DeviceInfoSet CreateInterfaceDeviceInfoSet(string p0, string p1, bool p2) { return default; }
        public void DestroyDeviceInfoSet(global::DEVICEINSTALLCTRLLib.DeviceInfoSet set) { }
        public string GetClassDescription(string key) { return default; }
    }
}
