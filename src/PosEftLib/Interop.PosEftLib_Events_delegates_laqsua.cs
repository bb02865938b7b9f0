/*
 * Handler for GetDataEvent; values assigned to Result and pOutputData flow back through ref
 * parameters.
 */
using System.Runtime.InteropServices;

namespace PosEftLib
{
	[ComVisible(false)]
	public delegate void _SoldeDexEftEvents_GetDataEventEventHandler(int DataType, [MarshalAs(UnmanagedType.BStr)] string InputData, ref int Result, [MarshalAs(UnmanagedType.BStr)] ref string pOutputData);
}
