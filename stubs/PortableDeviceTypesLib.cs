// Stand-in for the Windows Portable Devices types library: value collections that keep what they are given.
namespace PortableDeviceTypesLib
{
}
