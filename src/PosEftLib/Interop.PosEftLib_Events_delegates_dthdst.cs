/*
 * Handler type for StatusUpdateEvent, carrying only the integer status.
 */
using System.Runtime.InteropServices;

namespace PosEftLib
{
	[ComVisible(false)]
	public delegate void _SoldeDexEftEvents_StatusUpdateEventEventHandler(int Status);
}
