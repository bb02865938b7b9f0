using Velneto.RetailPlatform.Config;

namespace Velneto.RetailPlatform.DeviceManager
{
    /// <summary>
    /// Where the device settings are: each device's definition under DeviceManager\NAME, and whether it is
    /// enabled in DeviceManagerValues\Device Enabled (value NAME; a device without that value is enabled).
    /// </summary>
    public class DeviceManagerSettings
    {
        public const string DevicesKey = "DeviceManager";
        public const string DeviceEnabledKey = @"DeviceManagerValues\Device Enabled";
        /// <summary>The USB devices attached when the kiosk was last found complete (hardware ids, comma-separated).</summary>
        public const string USBBaselineKey = "DeviceManagerValues";
        public const string USBBaselineValue = "USB Baseline";

        /// <summary>The settings key of the device (the configKey its InitObject gets).</summary>
        public string GetConfigPath(string deviceName)
        {
            return DevicesKey + "\\" + deviceName;
        }

        public bool IsDeviceEnabled(string deviceName)
        {
            return deviceName != null && Cfg.GetBool(DeviceEnabledKey, deviceName, true);
        }

        public bool SetDeviceEnabled(string deviceName, bool enabled)
        {
            return Cfg.SetBool(DeviceEnabledKey, deviceName, enabled);
        }
    }
}
