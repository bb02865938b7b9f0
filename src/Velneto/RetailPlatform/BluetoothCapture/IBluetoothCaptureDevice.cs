using Velneto.RetailPlatform.Device;

namespace Velneto.RetailPlatform.BluetoothCapture
{
    /// <summary>
    /// A capture device that receives pictures over Bluetooth into a folder: media detection does not treat it as
    /// removable media, and raises its media detected event for it when a picture arrives.
    /// </summary>
    public interface IBluetoothCaptureDevice : IFileCaptureDevice
    {
    }
}
