/*
 * Handler for DisplayDataEvent, receiving a device number and a display string.
 */
using System.Runtime.InteropServices;

namespace PosEftLib
{
	[ComVisible(false)]
	public delegate void _SoldeDexEftEvents_DisplayDataEventEventHandler(int Device, [MarshalAs(UnmanagedType.BStr)] string DisplayData);
}
