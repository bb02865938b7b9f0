using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Input;

namespace Velneto.PM.MIKEObjects
{
    /// <summary>
    /// To be notified to the status of the ipr item (Or item) we hold that is being held by the client
    /// This is for internal use only. Note: INTERNAL ONLY
    /// </summary>
    internal interface IUpdateSource
    {
        void UpdateIPRImageSource(IIPRImageSource newIPRImageSource);
        void UpdateSource(ISource newSource);
        void UpdateCaptureDeviceName(string captureDeviceName);
        void UpdateCaptureDevice(IDevice captureDevice);
    }
}
