namespace Velneto.PM.AppObjects
{
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.Logging;

    ///<summary>
    /// BluetoothDeviceSettings -Provides management of the bluetooth configuration settings
    ///</summary>
    public class BluetoothDeviceSettings
    {
        private const string BluetoothDeviceSettingsKey = "BluetoothCaptureDevicePrivate";
        private const string BluetoothDeviceValuesKey = "BluetoothCaptureDeviceValues";
        private const string BluetoothDeviceNameValue = "BluetoothBroadcastName";
        private const string DefaultBluetoothDeviceName = "PictureKiosk";
        private const string BluetoothDeviceDriverValue = "Drive";
        private const string DefaultBluetoothDeviceDriver = "C";
        private const string BluetoothDeviceFolderValue = "FileFolderNames";
        private const string DefaultBluetoothDeviceFolder = "temp";

        private string m_deviceName;
        private string m_BTSharePath;


        ///<summary>
        /// BluetoothDeviceName -The current bluetooth device name from the config map
        ///</summary>
        public string BluetoothDeviceName
        {
            get { return m_deviceName; }
            set { m_deviceName = value; }
        }

        ///<summary>
        /// BluetoothDeviceSharePath -The current bluetooth device share path (drv:\folder)  from the config map
        ///</summary>
        public string BluetoothDeviceSharePath
        {
            get { return m_BTSharePath; }
            set { m_BTSharePath = value; }
        }

        // ---------------
        // Constructor 
        //----------------
        ///<summary>
        /// BluetoothDeviceSettings() - The constructor for the BluetoothDeviceSettings class
        ///</summary>
        public BluetoothDeviceSettings()
        {
            m_deviceName = Cfg.GetString(BluetoothDeviceValuesKey, BluetoothDeviceNameValue, DefaultBluetoothDeviceName);
            m_BTSharePath = Cfg.GetString(BluetoothDeviceSettingsKey, BluetoothDeviceDriverValue, DefaultBluetoothDeviceDriver) +
                            ":\\" + Cfg.GetString(BluetoothDeviceSettingsKey, BluetoothDeviceFolderValue, DefaultBluetoothDeviceFolder);
        }

        ///<summary>
        /// SaveAllSettings() - Saves everything
        ///</summary>
        /// <returns>bool. Whether the save was successful.</returns>
        public bool SaveAllSettings()
        {
            bool retVal = Cfg.SetString(BluetoothDeviceValuesKey, BluetoothDeviceNameValue, m_deviceName);
            
            return retVal;
        }


    }

}
