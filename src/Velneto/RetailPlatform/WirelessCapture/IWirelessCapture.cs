namespace Velneto.RetailPlatform.WirelessCapture
{
    /// <summary>
    /// A capture device that receives pictures sent from a phone (Bluetooth, IrDA) into its folder: the instructions
    /// screens start its receive server while they are shown and clean its folder when the customer goes back.
    /// </summary>
    public interface IWirelessCapture
    {
        /// <summary>Starts receiving: each object sent raises the device's IWirelessEvents.</summary>
        void StartServer();

        /// <summary>Stops receiving.</summary>
        void StopServer();

        /// <summary>Deletes the objects received so far.</summary>
        void CleanUpDirectory();
    }
}
