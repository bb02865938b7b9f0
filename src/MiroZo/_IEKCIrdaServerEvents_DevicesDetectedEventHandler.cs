/*
 * Managed handler signature for DevicesDetected, taking the VARIANT payload as object.
 */
using System.Runtime.InteropServices;

namespace MiroZo
{
	[ComVisible(false)]
	public delegate void _IEKCIrdaServerEvents_DevicesDetectedEventHandler([MarshalAs(UnmanagedType.Struct)] object devices);
}
