using System.Collections.Generic;

namespace Velneto.RetailPlatform.DeviceManager
{
    /// <summary>Tells the USB devices (hardware ids) of the baseline that are not attached now.</summary>
    public delegate void USBDeviceListEventHandler(List<string> devices);

    /// <summary>
    /// The device manager's USB baseline: the USB devices attached when the kiosk was last found complete. A device
    /// of the baseline that is not attached now is missing; the component detection screen shows those.
    /// </summary>
    public interface IDeviceManagerUSB
    {
        /// <summary>The USB devices attached now become the baseline.</summary>
        void UpdateUSBBaseline();

        /// <summary>Forgets the baseline: no device is missing until the next UpdateUSBBaseline.</summary>
        void EraseUSBBaseline();

        /// <summary>Tells the missing devices: at once to a new handler, and again whenever the baseline changes.</summary>
        event USBDeviceListEventHandler MissingDeviceListChanged;
    }
}
