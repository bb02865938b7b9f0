/*
 * Declares the managed binding for the COM dual interface _PccNDCSSLAuth, which exposes five
 * read/write properties and a set of socket-style methods. Each property appears as a get_/set_
 * method pair sharing one DispId, which is how COM marks a property, so late-bound callers see a
 * single name. Member order fixes the vtable slots and must match the type library.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[Guid("FA4E1DB0-139F-4AD8-9D1B-8AD0E730A07B")]
	[ComImport]
	public interface _PccNDCSSLAuth
	{
		[DispId(1745027084)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		SSLTCPTxnProtocolType get_Protocol();

		/// <summary>
		/// Setters take the new value as an [In][Out] ref argument. This shape must stay as
		/// declared so the call lines up with the native property put.
		/// </summary>
		[DispId(1745027084)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void set_Protocol([In][Out] ref SSLTCPTxnProtocolType p0);

		[DispId(1745027081)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_URL();

		[DispId(1745027081)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void set_URL([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

		[DispId(1745027080)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		int get_Port();

		[DispId(1745027080)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void set_Port([In][Out] ref int p0);

		[DispId(1745027078)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		int get_TimeOut();

		[DispId(1745027078)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void set_TimeOut([In][Out] ref int p0);

		[DispId(1745027074)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool get_UseParity();

		[DispId(1745027074)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void set_UseParity([In][Out] ref bool p0);

		/// <summary>
		/// Unlike the setup interfaces, these strings are passed [In] by value, so nothing the
		/// callee does to them flows back to the caller.
		/// </summary>
		[DispId(1610809358)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool Send([In][MarshalAs(UnmanagedType.BStr)] string strMsg);

		/// <summary>
		/// The four defaults are compiled into each C# call site that omits them. They are not read
		/// from the COM object, so changing them here affects only managed callers.
		/// </summary>
		[DispId(1610809359)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string ReadBuffer([In] bool blnBlocking = false, [In] bool blnRemoveParity = true, [In] short intStartPos = 1, [In] short intNumBytes = 0);

		[DispId(1610809360)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool OpenSocket();

		[DispId(1610809361)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool CloseSocket([In][Optional][MarshalAs(UnmanagedType.BStr)] [DefaultParameterValue("")] string strCloseMsg);

		[DispId(1610809362)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string ClearReadBuffer();

		[DispId(1610809363)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool LostConnection();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809376)]
		bool SendPacket([In][MarshalAs(UnmanagedType.BStr)] string strInput, [In][Optional][DefaultParameterValue(true)] bool blnParity);
	}
}
