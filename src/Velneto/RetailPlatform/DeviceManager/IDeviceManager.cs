using Velneto.RetailPlatform.Device;

namespace Velneto.RetailPlatform.DeviceManager
{
    /// <summary>The device manager as its users see it: the device of a name (null when there is none).</summary>
    public interface IDeviceManager
    {
        IDevice GetDevice(string deviceName);
    }
}
