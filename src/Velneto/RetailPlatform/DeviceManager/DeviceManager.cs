using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.DeviceManager
{
    /// <summary>
    /// The kiosk's devices, as configured: each subkey DeviceManager\NAME is a device, with values Class
    /// (the IDevice type), PrivateDatastore and ValueDatastore (the keys of its settings; the device reads
    /// them in InitObject, which gets DeviceManager\NAME). Whether a device is enabled is kept in
    /// DeviceManagerValues\Device Enabled (see DeviceManagerSettings). Devices are made on first use;
    /// InitDevices initialises them and reports each step through DeviceManagerEvent.
    /// </summary>
    public class DeviceManager : IDeviceManagerUSB, IDeviceManager
    {
        private static DeviceManager _instance;
        private static string _currentCaptureDevice;

        private Hashtable _devices;    // name -> IDevice, in configured order in _names
        private ArrayList _names;
        private DeviceManagerSettings _settings = new DeviceManagerSettings();
        private LoggingHelper _log = new LoggingHelper("DeviceManager");

        /// <summary>Raised while InitDevices runs: its start and end, and each device's start, data and status.</summary>
        public event DeviceManagerEventHandler DeviceManagerEvent;

        public static DeviceManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new DeviceManager();
                return _instance;
            }
        }

        /// <summary>The device manager if one was made, else null (Instance makes it).</summary>
        public static DeviceManager Instance0
        {
            get { return _instance; }
        }

        public static DeviceManager Instance2
        {
            get { return Instance; }
        }

        /// <summary>The device manager, made without initialising its devices (InitDevices does that): the kiosk has one.</summary>
        public static DeviceManager Instance4(string option)
        {
            return Instance;
        }

        /// <summary>The device manager of the devices that got this cookie (DeviceManagerCookie): the kiosk has one.</summary>
        public static DeviceManager Instance3(string deviceManagerCookie)
        {
            return Instance;
        }

        /// <summary>Name of the capture device the customer uses now.</summary>
        public static string CurrentCaptureDevice
        {
            get { return _currentCaptureDevice; }
            set { _currentCaptureDevice = value; }
        }

        /// <summary>Names of the enabled devices (those that could be made), in configured order.</summary>
        public string[] DeviceNames
        {
            get { return GetNames(true); }
        }

        /// <summary>Names of the devices that could be made but are not enabled.</summary>
        public string[] DeviceNamesNotEnabled
        {
            get { return GetNames(false); }
        }

        private string[] GetNames(bool enabled)
        {
            Load();
            ArrayList names = new ArrayList();
            foreach (string name in _names)
            {
                if (_devices[name] != null && _settings.IsDeviceEnabled(name) == enabled)
                    names.Add(name);
            }
            return (string[])names.ToArray(typeof(string));
        }

        public bool HaveDevice(string deviceName)
        {
            return GetDevice(deviceName) != null;
        }

        /// <summary>Whether the enabled device of that name is there and healthy.</summary>
        public bool IsHealthy(string deviceName)
        {
            IDevice device = GetDevice(deviceName);
            return device != null && device.DeviceHealthy;
        }

        /// <summary>The enabled device of that name, or null.</summary>
        public IDevice GetDevice(string deviceName)
        {
            if (!_settings.IsDeviceEnabled(deviceName))
                return null;
            return GetDeviceNotEnabled(deviceName);
        }

        /// <summary>The device of that name whether enabled or not, or null.</summary>
        public IDevice GetDeviceNotEnabled(string deviceName)
        {
            Load();
            return deviceName == null ? null : (IDevice)_devices[deviceName];
        }

        /// <summary>The enabled devices of that type (class or interface).</summary>
        public IDevice[] GetDevices(Type deviceType)
        {
            Load();
            ArrayList found = new ArrayList();
            foreach (string name in _names)
            {
                IDevice device = (IDevice)_devices[name];
                if (device != null && deviceType.IsInstanceOfType(device) && _settings.IsDeviceEnabled(name))
                    found.Add(device);
            }
            return (IDevice[])found.ToArray(typeof(IDevice));
        }

        /// <summary>
        /// Initializes every enabled device in configured order (a device that fails is logged and skipped).
        /// Raises InitStart, then for each device DeviceStart, its DeviceInfo data and its DeviceStatus, then InitEnd.
        /// </summary>
        public void InitDevices()
        {
            Load();
            SendEvent(new DeviceManagerEventArgs(DeviceManagerEventArgs.DeviceManagerEventType.InitStart, null));
            foreach (string name in _names)
            {
                IDevice device = GetDevice(name);
                if (device == null)
                    continue;
                SendEvent(new DeviceManagerEventArgs(DeviceManagerEventArgs.DeviceManagerEventType.DeviceStart, name));
                try
                {
                    device.InitDevice();
                }
                catch (Exception e)
                {
                    _log.LogErr("InitDevice of {0} failed: {1}", name, e.Message);
                }
            }
            SendEvent(new DeviceManagerEventArgs(DeviceManagerEventArgs.DeviceManagerEventType.InitEnd, null));
        }

        /// <summary>Resets every enabled device.</summary>
        public void ResetDevices()
        {
            Load();
            foreach (string name in _names)
            {
                IDevice device = GetDevice(name);
                if (device != null)
                    device.ResetDevice();
            }
        }

        public bool EnableDevice(string deviceName)
        {
            return _settings.SetDeviceEnabled(deviceName, true);
        }

        public bool DisableDevice(string deviceName)
        {
            return _settings.SetDeviceEnabled(deviceName, false);
        }

        /// <summary>At the end of the health check on a kiosk that reports to RBM: the devices write their RBM-only alerts.</summary>
        public void DoEndHealthCheckWorkForRBMSystem()
        {
            foreach (IDevice device in GetDevices(typeof(IAddRBMAlertsAtEndOfDM)))
                ((IAddRBMAlertsAtEndOfDM)device).WriteRBMOnlyAlerts();
        }

        /// <summary>After the health check on a kiosk that reports to RBM: the EPLP printers' consumables are read and logged.</summary>
        public void DoExtraHealthCheckWorkForRBMSystem()
        {
            foreach (IDevice device in GetDevices(typeof(IHopPrinterEPLPConsumablesInfo)))
            {
                System.Collections.Generic.List<string> codes = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
                ((IHopPrinterEPLPConsumablesInfo)device).AddRBMHealthCheckInfoForEPLPConsumables(codes, values);
                for (int i = 0; i < codes.Count && i < values.Count; i++)
                    _log.LogInfo("{0}: {1} = {2}", device.DeviceName, codes[i], values[i]);
            }
        }

        /// <summary>After the health check on a kiosk without RBM: there are no RBM alerts to write, so nothing is sent.</summary>
        public void DoExtraHealthCheckWorkForNonRBMSystem()
        {
            _log.LogInfo("DoExtraHealthCheckWorkForNonRBMSystem: no RBM, no device alerts are written.");
        }

        private USBDeviceListEventHandler _missingDeviceListChanged;

        public event USBDeviceListEventHandler MissingDeviceListChanged
        {
            add
            {
                lock (this)
                    _missingDeviceListChanged += value;
                if (value != null)
                    value(MissingUSBDevices());
            }
            remove
            {
                lock (this)
                    _missingDeviceListChanged -= value;
            }
        }

        public void UpdateUSBBaseline()
        {
            Cfg.SetString(DeviceManagerSettings.USBBaselineKey, DeviceManagerSettings.USBBaselineValue, string.Join(",", AttachedUSBDevices().ToArray()));
            RaiseMissingDeviceListChanged();
        }

        public void EraseUSBBaseline()
        {
            Cfg.SetString(DeviceManagerSettings.USBBaselineKey, DeviceManagerSettings.USBBaselineValue, "");
            RaiseMissingDeviceListChanged();
        }

        private void RaiseMissingDeviceListChanged()
        {
            USBDeviceListEventHandler handler = _missingDeviceListChanged;
            if (handler != null)
                handler(MissingUSBDevices());
        }

        /// <summary>The devices of the baseline that are not attached now.</summary>
        private List<string> MissingUSBDevices()
        {
            List<string> attached = AttachedUSBDevices();
            List<string> missing = new List<string>();
            string baseline = Cfg.GetString(DeviceManagerSettings.USBBaselineKey, DeviceManagerSettings.USBBaselineValue, "");
            foreach (string device in baseline.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!attached.Contains(device))
                    missing.Add(device);
            }
            return missing;
        }

        /// <summary>The hardware ids (USB\VID_v&amp;PID_p\serial) of the USB devices attached now (the system's USB device list).</summary>
        private static List<string> AttachedUSBDevices()
        {
            List<string> devices = new List<string>();
            if (!Directory.Exists(UsbDeviceFolder))
                return devices;
            foreach (string folder in Directory.GetDirectories(UsbDeviceFolder))
            {
                string vendor = Path.Combine(folder, "idVendor"), product = Path.Combine(folder, "idProduct"), serial = Path.Combine(folder, "serial");
                if (!File.Exists(vendor) || !File.Exists(product))
                    continue;
                devices.Add(string.Format(@"USB\VID_{0}&PID_{1}\{2}", File.ReadAllText(vendor).Trim().ToUpper(), File.ReadAllText(product).Trim().ToUpper(),
                    File.Exists(serial) ? File.ReadAllText(serial).Trim() : Path.GetFileName(folder)));
            }
            devices.Sort();
            return devices;
        }

        private const string UsbDeviceFolder = "/sys/bus/usb/devices";

        private void SendEvent(DeviceManagerEventArgs e)
        {
            DeviceManagerEventHandler handler = DeviceManagerEvent;
            if (handler == null)
                return;
            try
            {
                handler(this, e);
            }
            catch (Exception ex)
            {
                _log.LogErr("A DeviceManagerEvent handler failed: {0}", ex.ToString());
            }
        }

        private void Device_OnInitDataEvent(object sender, DeviceInitEventArgs e)
        {
            SendEvent(new DeviceManagerEventArgs(DeviceManagerEventArgs.DeviceManagerEventType.DeviceInfo, e.DeviceName, e.DeviceInfo));
        }

        private void Device_OnInitEndEvent(object sender, DeviceInitEventArgs e)
        {
            SendEvent(new DeviceManagerEventArgs(e.DeviceName, e.Status, e.ErrorID));
        }

        private void Load()
        {
            lock (this)
            {
                if (_devices != null)
                    return;
                _devices = new Hashtable();
                _names = new ArrayList();
                string[] names = Cfg.KeyExists(DeviceManagerSettings.DevicesKey) ? Cfg.GetSubKeyNames(DeviceManagerSettings.DevicesKey) : new string[0];
                foreach (string name in names)
                {
                    _names.Add(name);
                    string key = _settings.GetConfigPath(name);
                    string className = Cfg.GetString(key, "Class", null);
                    try
                    {
                        IDevice device = (IDevice)Activator.CreateInstance(Type.GetType(className, true));
                        if (device.InitObject(name, key))
                        {
                            device.OnInitDataEvent += Device_OnInitDataEvent;
                            device.OnInitEndEvent += Device_OnInitEndEvent;
                            _devices[name] = device;
                        }
                        else
                            _log.LogErr("Device {0} ({1}) did not initialize", name, className);
                    }
                    catch (Exception e)
                    {
                        _log.LogErr("Cannot create device {0} ({1}): {2}", name, className, e.Message);
                    }
                }
            }
        }
    }
}
