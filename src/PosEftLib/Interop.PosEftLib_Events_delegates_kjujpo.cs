/*
 * Handler for ConfirmActionEvent; any value assigned to Result returns by reference.
 */
using System.Runtime.InteropServices;

namespace PosEftLib
{
	[ComVisible(false)]
	public delegate void _SoldeDexEftEvents_ConfirmActionEventEventHandler(int ActionType, ref int Result);
}
