using System;
using System.Collections;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.DeviceManager
{
    /// <summary>
    /// The kiosk's devices, as configured: each subkey of DeviceManager is a device,
    /// with values Class (the IDevice type), ValueDatastore (the configuration key
    /// its InitObject gets) and Enabled (default true). Devices are made on first use.
    /// </summary>
    public class DeviceManager
    {
        private const string DevicesKey = "DeviceManager";

        private static DeviceManager _instance;
        private static string _currentCaptureDevice;

        private Hashtable _devices;    // name -> IDevice, in configured order in _names
        private ArrayList _names;
        private LoggingHelper _log = new LoggingHelper("DeviceManager");

        public static DeviceManager Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new DeviceManager();
                return _instance;
            }
        }

        public static DeviceManager Instance2
        {
            get { return Instance; }
        }

        /// <summary>Name of the capture device the customer uses now.</summary>
        public static string CurrentCaptureDevice
        {
            get { return _currentCaptureDevice; }
            set { _currentCaptureDevice = value; }
        }

        /// <summary>Names of the enabled devices.</summary>
        public string[] DeviceNames
        {
            get { return GetNames(true); }
        }

        /// <summary>Names of the configured devices that are not enabled.</summary>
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
                if (IsEnabled(name) == enabled)
                    names.Add(name);
            }
            return (string[])names.ToArray(typeof(string));
        }

        public bool HaveDevice(string deviceName)
        {
            return GetDevice(deviceName) != null;
        }

        /// <summary>The enabled device of that name, or null.</summary>
        public IDevice GetDevice(string deviceName)
        {
            if (!IsEnabled(deviceName))
                return null;
            return GetDeviceNotEnabled(deviceName);
        }

        /// <summary>The device of that name whether enabled or not, or null.</summary>
        public IDevice GetDeviceNotEnabled(string deviceName)
        {
            Load();
            return (IDevice)_devices[deviceName];
        }

        /// <summary>The enabled devices of that type (class or interface).</summary>
        public IDevice[] GetDevices(Type deviceType)
        {
            Load();
            ArrayList found = new ArrayList();
            foreach (string name in _names)
            {
                IDevice device = (IDevice)_devices[name];
                if (device != null && deviceType.IsInstanceOfType(device) && IsEnabled(name))
                    found.Add(device);
            }
            return (IDevice[])found.ToArray(typeof(IDevice));
        }

        /// <summary>Initializes every enabled device (a device that fails is logged and skipped).</summary>
        public void InitDevices()
        {
            Load();
            foreach (string name in _names)
            {
                IDevice device = GetDevice(name);
                if (device == null)
                    continue;
                try
                {
                    device.InitDevice();
                }
                catch (Exception e)
                {
                    _log.LogErr("InitDevice of {0} failed: {1}", name, e.Message);
                }
            }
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

        public void EnableDevice(string deviceName)
        {
            Cfg.SetBool(DevicesKey + "\\" + deviceName, "Enabled", true);
        }

        public void DisableDevice(string deviceName)
        {
            Cfg.SetBool(DevicesKey + "\\" + deviceName, "Enabled", false);
        }

        private bool IsEnabled(string deviceName)
        {
            return Cfg.GetBool(DevicesKey + "\\" + deviceName, "Enabled", true);
        }

        private void Load()
        {
            lock (this)
            {
                if (_devices != null)
                    return;
                _devices = new Hashtable();
                _names = new ArrayList();
                string[] names = Cfg.KeyExists(DevicesKey) ? Cfg.GetSubKeyNames(DevicesKey) : new string[0];
                foreach (string name in names)
                {
                    _names.Add(name);
                    string key = DevicesKey + "\\" + name;
                    string className = Cfg.GetString(key, "Class", null);
                    try
                    {
                        IDevice device = (IDevice)Activator.CreateInstance(Type.GetType(className, true));
                        if (device.InitObject(name, Cfg.GetString(key, "ValueDatastore", key)))
                            _devices[name] = device;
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
