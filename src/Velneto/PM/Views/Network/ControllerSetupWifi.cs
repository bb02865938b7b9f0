/*
 * Backs the Wi-Fi setup form through FormSetupWifi.IController. EnteringForm fetches the
 * "IPR-WIFI" device from the device manager, and the device-backed properties then read and write
 * its SSID, address, channel and region settings directly. The three password-requirement flags
 * are kept in the "WifiSettings" config set instead of on the device. Every device-backed property
 * depends on EnteringForm having run first.
 */
using System.Collections.Generic;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.WifiCaptureDevice;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Network
{
    /// <summary>
    /// Summary description for ControllerSetupWifi.
    /// </summary>
    public class ControllerSetupWifi : SetupKioskFormController, FormSetupWifi.IController
    {
        #region Private Members
        /// <summary>
        /// Config set name shared by all three RequirePassword properties.
        /// </summary>
        private const string ConfigSet = "WifiSettings";

        private LoggingHelper _logger;
        /// <summary>
        /// Set only in EnteringForm, and null until then.
        /// </summary>
        private IWifiDeviceSetup _wifiDevice;        
        #endregion

        #region Constructor
        public ControllerSetupWifi( Navigator navigator ) : base( navigator )
        {
            _logger = new LoggingHelper( "ControllerSetupWifi" );
        }

        #endregion

        #region SetupKioskFormController overrides
        private IWifiDeviceSetup WifiDevice
        {
            get { return _wifiDevice; }
        }

        public virtual void EnteringForm()
        {
            IDevice device = DeviceManager.Instance.GetDevice("IPR-WIFI");
           
            // Get the device
            _wifiDevice = device as IWifiDeviceSetup;
        }

        public string SSID
        {
            get { return _wifiDevice.SSID; }
        }

        public string MAC
        {
            get { return _wifiDevice.MAC; }
        }

        public string IP
        {
            get { return _wifiDevice.IP; }
        }

        public int Channel
        {
            get { return _wifiDevice.ChannelInUse; }
        }

        public string KioskID
        {
            // The kiosk ID is stored as the device's SSID base rather than in config.
            get { return _wifiDevice.SSIDBase; }
            set { _wifiDevice.SSIDBase = value; }
        }

        public List<int> ChannelsAvailable
        {
            get 
            {
                // Channels run from 1 up to a cap chosen by the channel set: NA gives 1 to 11, and
                // any other set gives 1 to 13. The list is rebuilt on each read.
                int maxChannelAvailable = 13;
                if (_wifiDevice.ChannelSet == ChannelSet.NA)
                {
                    maxChannelAvailable = 11;
                }
                List<int> allChannels = new List<int>();
                for (int i = 1; i <= maxChannelAvailable; i++)
                {
                    allChannels.Add(i);
                }

                return allChannels;
            }
        }

        public List<int> ChannelsEnabled
        {

            get
            {
                // Copies the device's array into a new list, so edits to the returned list reach
                // the device only through the setter.
                List<int> channelsEnabled = new List<int>(_wifiDevice.ChannelsEnabled);
                return channelsEnabled;
            }
            set
            {
                _wifiDevice.ChannelsEnabled = value.ToArray();
            }
        }

        public FormSetupWifi.WifiGeoRegion Region
        {
            get 
            {
                // Only ChannelSet.NA maps to NorthAmerica, and every other channel set reports
                // RestOfWorld.
                if (_wifiDevice.ChannelSet == ChannelSet.NA)
                {
                    return FormSetupWifi.WifiGeoRegion.NorthAmerica;
                }
                else
                {
                    return FormSetupWifi.WifiGeoRegion.RestOfWorld;
                }
            }
            set 
            {
                // Any region other than NorthAmerica is written as ChannelSet.ROW, which also
                // changes the ChannelsAvailable cap.
                _wifiDevice.ChannelSet = (value == FormSetupWifi.WifiGeoRegion.NorthAmerica) ? ChannelSet.NA : ChannelSet.ROW;
            }
        }

        public bool RequirePasswordApple
        {
            // Passes true as the fallback argument; each get and set goes straight to Cfg with
            // nothing cached here.
            get { return Cfg.GetBool(ConfigSet, "RequirePasswordApple", true); }
            set { Cfg.SetBool(ConfigSet, "RequirePasswordApple", value); }
        }

        public bool RequirePasswordAndroid
        {
            get { return Cfg.GetBool(ConfigSet, "RequirePasswordAndroid", true); }
            set { Cfg.SetBool(ConfigSet, "RequirePasswordAndroid", value); }
        }

        public bool RequirePasswordOther
        {
            get { return Cfg.GetBool(ConfigSet, "RequirePasswordOther", true); }
            set { Cfg.SetBool(ConfigSet, "RequirePasswordOther", value); }
        }

        public bool CanSetChannel
        {
            get { return _wifiDevice.CanSetChannel; }
        }
        public bool CanSetPower
        {
            get { return _wifiDevice.CanSetPower; }
        }
        #endregion
    }
}
