// Stand-in for the camera card reader device (Velneto.RetailPlatform.FileCaptureDevice.CameraCardCaptureDevice, 240
// PLUGINS/INPUT/CameraCard, of which only the interface came): its card readers are the maker's COM library, which is
// not here. Only what the remove-media dialog (177 FormDialogXL) calls: InvalidateCache, after the customer is asked to
// take the card out, drops what the device knows of the media so that the next check reads the card afresh.
using Velneto.RetailPlatform.Device;

namespace Velneto.RetailPlatform.FileCaptureDevice
{
    public class CameraCardCaptureDevice
    {
        public const string DeviceName = "CAMERACARDREADERDEVICE";

        /// <summary>Resets the camera card reader device of the device manager, if there is one; true when nothing
        /// of the removed media stays cached.</summary>
        public static bool InvalidateCache()
        {
            IDevice device = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(DeviceName);
            if (device != null)
                device.ResetDevice();
            return true;
        }
    }
}
