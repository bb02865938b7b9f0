/*
 * Handler type whose status, error code and error text match ManualEntryResponseEvent.
 */
using System.Runtime.InteropServices;

namespace PosEftLib
{
	[ComVisible(false)]
	public delegate void _SoldeDexEftEvents_ManualEntryResponseEventEventHandler(int Status, [MarshalAs(UnmanagedType.BStr)] string ErrorCode, [MarshalAs(UnmanagedType.BStr)] string ErrorText);
}
