/*
 * Declares the dual COM interface whose members callers use to drive the component, either
 * early-bound or through IDispatch.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MiroZo
{
	/// <summary>
	/// Member order fixes the vtable slots used by early-bound calls, and the DispIds serve
	/// late-bound calls, so reordering members or changing DispIds breaks calls.
	/// </summary>
	[Guid("CA76B4E0-3B10-4D59-AAE2-70A62B0DDE8D"), ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
	public interface IEKCIrdaServer
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
		int StartServer();

		[MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
		int StopServer();

		[MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
		void AcceptTransfer([MarshalAs(UnmanagedType.BStr)] string fileName);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
		void RejectTransfer([MarshalAs(UnmanagedType.BStr)] string fileName);

		[DispId(5), MethodImpl(MethodImplOptions.InternalCall)]
		void DetectWirelessDevices();

		[DispId(6), MethodImpl(MethodImplOptions.InternalCall)]
		int CheckForIRDAAdapter();

		[DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
		void SetKioskImageFolder([MarshalAs(UnmanagedType.BStr)] string fileName);
	}
}
