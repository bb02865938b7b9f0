/*
 * Handler for PrintLineEvent; the value it assigns to Result returns by reference.
 */
using System.Runtime.InteropServices;

namespace PosEftLib
{
	[ComVisible(false)]
	public delegate void _SoldeDexEftEvents_PrintLineEventEventHandler(int Device, int Mode, [MarshalAs(UnmanagedType.BStr)] string Line, ref int Result);
}
