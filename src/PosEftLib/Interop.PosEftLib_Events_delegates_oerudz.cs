/*
 * Handler type whose status, error code and error text match StatusResponseEvent.
 */
using System.Runtime.InteropServices;

namespace PosEftLib
{
	[ComVisible(false)]
	public delegate void _SoldeDexEftEvents_StatusResponseEventEventHandler(int Status, [MarshalAs(UnmanagedType.BStr)] string ErrorCode, [MarshalAs(UnmanagedType.BStr)] string ErrorText);
}
