/*
 * Declares the outgoing event interface that the component calls on subscribers. Every event
 * arrives through IDispatch and is matched by DispId 1–5.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MiroZo
{
	[ComImport, TypeLibType(TypeLibTypeFlags.FDispatchable), Guid("31A92EDA-840A-4006-8F16-FB521D56B1E1"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _IEKCIrdaServerEvents
	{
		[DispId(1), MethodImpl(MethodImplOptions.InternalCall)]
		void ObjectReceiveRequest([MarshalAs(UnmanagedType.BStr)] string ObjectName);

		[DispId(2), MethodImpl(MethodImplOptions.InternalCall)]
		void ObjTransferProgressUpdate([MarshalAs(UnmanagedType.BStr)] string ObjectName, int BytesComplete);

		[DispId(3), MethodImpl(MethodImplOptions.InternalCall)]
		void ObjTransferComplete([MarshalAs(UnmanagedType.BStr)] string ObjectName);

		[DispId(4), MethodImpl(MethodImplOptions.InternalCall)]
		void ObjReceiveRequestError(int StatusCode);

		/// <summary>
		/// UnmanagedType.Struct on an object marshals a VARIANT, so handlers get whatever value the
		/// component puts there and must check its type.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(5)]
		void DevicesDetected([MarshalAs(UnmanagedType.Struct)] object devices);
	}
}
