using Velneto.RetailPlatform.Device;

namespace Velneto.RetailPlatform.WifiAirPrintCaptureDevice
{
    /// <summary>
    /// The Wi-Fi device when it takes the customer's pictures as AirPrint print jobs: the AirPrint transfer screen
    /// starts the kiosk's AirPrint service in the device's mode.
    /// </summary>
    public interface IWifiAirPrintCaptureDevice : IWifiDeviceBase
    {
        /// <summary>What the AirPrint service hands over: "PDF" (the default) or "JPG".</summary>
        string AirPrintSerivceMode { get; }

        /// <summary>The folder the AirPrint service writes the received files into (watched by the transfer screen).</summary>
        string HotFolder { get; }

        /// <summary>The file pattern of the received files in the hot folder (e.g. "*.pdf").</summary>
        string FileSearchFilter { get; }
    }
}
