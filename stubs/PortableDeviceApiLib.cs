// Stand-in for the Windows Portable Devices API: a device manager with no devices.
namespace PortableDeviceApiLib
{
}
