/*
 * Handler for ReadCardResponseEvent, taking a status and the track data string.
 */
using System.Runtime.InteropServices;

namespace PosEftLib
{
	[ComVisible(false)]
	public delegate void _SoldeDexEftEvents_ReadCardResponseEventEventHandler(int Status, [MarshalAs(UnmanagedType.BStr)] string TrackData);
}
