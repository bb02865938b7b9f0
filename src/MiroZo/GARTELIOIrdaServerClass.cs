/*
 * Declares a creatable COM class. Its methods have no managed body, so the runtime forwards each
 * call to the COM object. It exposes IEKCIrdaServer's members under the same DispIds 1–7 and names
 * _IEKCIrdaServerEvents as its outgoing event interface.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MiroZo
{
	/// <summary>
	/// The Guid is the CLSID used to create the object, so it must match the registered component.
	/// The source string is a null-separated list of interface names ending in a double null.
	/// </summary>
	[ComImport, ComSourceInterfaces("MiroZo._IEKCIrdaServerEvents\0\0"), Guid("04EA7D9C-CD77-4DCE-BFB8-FB027C2956BE"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class GARTELIOIrdaServerClass : IEKCIrdaServer, GARTELIOIrdaServer, _IEKCIrdaServerEvents_Event
	{
		[MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
		public virtual extern int StartServer();

		[MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
		public virtual extern int StopServer();

		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void AcceptTransfer([MarshalAs(UnmanagedType.BStr)] string fileName);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(4)]
		public virtual extern void RejectTransfer([MarshalAs(UnmanagedType.BStr)] string fileName);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
		public virtual extern void DetectWirelessDevices();

		[MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
		public virtual extern int CheckForIRDAAdapter();

		[DispId(7), MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void SetKioskImageFolder([MarshalAs(UnmanagedType.BStr)] string fileName);
	}
}
