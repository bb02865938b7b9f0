/*
 * Declares delegate signatures for callbacks reporting wireless pairing outcomes and PIN codes.
 */
namespace Velneto.RetailPlatform.Device
{
    public delegate void WirelessPairingCompleteHandler(WirelessDeviceType deviceType, bool outcome);
    public delegate void WirelessPairingInfoHandler(WirelessDeviceType deviceType, string pinCode);
}
