using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input;

namespace Velneto.RetailPlatform.WifiCaptureDevice
{
    /// <summary>
    /// The Wi-Fi capture device (device name "IPR-WIFI"): the kiosk's access point that a phone joins, and the phone
    /// app that sends its pictures or an order over it, as the Wi-Fi instructions, watchdog, logout and imported-order
    /// screens use it.
    /// </summary>
    public interface IWifiDevice : IWifiDeviceBase
    {
        /// <summary>The make of the customer's phone ("Apple", "Android" ...), as the phone make screen chose it.</summary>
        string PhoneModel { get; set; }

        /// <summary>Whether the phone app talks to the kiosk over HTTPS.</summary>
        bool IsUsingHTTPS { get; }

        /// <summary>Waits until the device, in station mode, has joined the store's network.</summary>
        void WaitUntilStationModeReady();

        /// <summary>Fetches the pictures of the order the phone sent; they are in Sources afterwards.</summary>
        void FetchOrderAssets();

        /// <summary>The pictures fetched from the phone.</summary>
        List<ISource> Sources { get; }

        /// <summary>Tells the phone app the result of its order: currency symbol, total and the ids that failed.</summary>
        void ReportOrderResults(string currencySymbol, string orderTotal, string idsInError);

        /// <summary>Raised when the phone app stops asking the kiosk for commands (it left the app or the network).</summary>
        event EventHandler PhoneStoppedFetchingCommands;

        /// <summary>Raised when the phone app asks for commands again.</summary>
        event EventHandler PhoneResumedFetchingCommands;

        /// <summary>Starts watching the phone's command requests afresh.</summary>
        void ResetPhoneFetchingCommandsMonitor();

        /// <summary>Whether the hardware lets the kiosk choose the radio channel / transmit power.</summary>
        bool CanSetChannel { get; }
        bool CanSetPower { get; }
    }

    /// <summary>The radio channels allowed where the kiosk stands: North America (1-11) or the rest of the world (1-13).</summary>
    public enum ChannelSet
    {
        NA,
        ROW
    }

    /// <summary>The settings of the Wi-Fi device that the setup and phone make screens change.</summary>
    public interface IWifiDeviceSetup
    {
        string SecurityType { get; set; }
        string WirelessMode { get; set; }
        int PowerLevel { get; set; }
        string SSID { get; }
        /// <summary>The kiosk's part of the network name (the SSID is made from it).</summary>
        string SSIDBase { get; set; }
        string MAC { get; }
        string IP { get; }
        int ChannelInUse { get; }
        ChannelSet ChannelSet { get; set; }
        int[] ChannelsEnabled { get; set; }
        bool CanSetChannel { get; }
        bool CanSetPower { get; }
    }
}
