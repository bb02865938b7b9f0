/*
 * Managed handler signature for ObjTransferProgressUpdate, receiving the object name and byte
 * count.
 */
using System.Runtime.InteropServices;

namespace MiroZo
{
	[ComVisible(false)]
	public delegate void _IEKCIrdaServerEvents_ObjTransferProgressUpdateEventHandler([MarshalAs(UnmanagedType.BStr)] string ObjectName, int BytesComplete);
}
