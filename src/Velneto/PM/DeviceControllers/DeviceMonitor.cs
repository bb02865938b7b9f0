using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.DeviceControllers
{
    /// <summary>
    /// Watches whether the kiosk's set of enabled devices changes between health checks:
    /// Reset takes the present set as the baseline; while monitoring, Changes tells whether
    /// the set now differs from it (the attract loop then triggers the health checks).
    /// </summary>
    public class DeviceMonitor
    {
        private static DeviceMonitor _instance;
        private string[] _baseline;
        private bool _monitoring;
        private LoggingHelper _log = new LoggingHelper("DeviceMonitor");

        public static DeviceMonitor Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new DeviceMonitor();
                return _instance;
            }
        }

        public void StartMonitoring()
        {
            _monitoring = true;
            if (_baseline == null)
                Reset();
        }

        public void StopMonitoring()
        {
            _monitoring = false;
        }

        public void Reset()
        {
            _baseline = CurrentDevices();
        }

        public bool Changes
        {
            get
            {
                if (!_monitoring || _baseline == null)
                    return false;
                string[] now = CurrentDevices();
                bool changed = string.Join(",", now) != string.Join(",", _baseline);
                if (changed)
                    _log.LogInfo("Devices changed: was {0}, now {1}", string.Join(",", _baseline), string.Join(",", now));
                return changed;
            }
        }

        private static string[] CurrentDevices()
        {
            return Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.DeviceNames;
        }
    }
}
