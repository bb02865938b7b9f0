using System.Linq;
using System.Runtime.Remoting;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Network;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.PermanentServices;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;
using Velneto.Hop.NetworkPrinting;

namespace Velneto.RetailPlatform.ConfigConnectPrinterDevice
{
    /// <summary>
    /// Values for the name of the device.  This should be the same as the WMI device name which is used
    /// to determine the printer model from the hop configuration.
    /// </summary>
    public sealed class NetworkDeviceNameValue
    {
        public const string Device2100 = "KODAKDL2100PRINTER";
        public const string DeviceEpson7880 = "EPSON7880PRINTER";
    }
}
