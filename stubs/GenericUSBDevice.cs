// Stand-in for the maker's generic USB device (Velneto.RetailPlatform.GenericUSBDevice: a device of the device manager
// found by its USB vendor and product IDs, such as the X-Rite i1 spectrophotometer "X-Rite-i1"). No such device is
// configured or attached here: it is never live.
namespace Velneto.RetailPlatform.GenericUSBDevice
{
    public class GenericUSB
    {
        // true while the device answers on the USB bus
        public bool IsLive() { return false; }
    }
}
