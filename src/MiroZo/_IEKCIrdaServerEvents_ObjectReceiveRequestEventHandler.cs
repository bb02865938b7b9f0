/*
 * Managed handler signature for ObjectReceiveRequest, receiving the requested object's name as
 * string.
 */
using System.Runtime.InteropServices;

namespace MiroZo
{
	[ComVisible(false)]
	public delegate void _IEKCIrdaServerEvents_ObjectReceiveRequestEventHandler([MarshalAs(UnmanagedType.BStr)] string ObjectName);
}
