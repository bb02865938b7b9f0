/*
 * Declares the managed binding for the COM dual interface _PccNDCSetup: five string properties
 * exposed as get_/set_ pairs, followed by methods shaped like those of the other setup interfaces.
 * All five property values cross as BSTR strings, so any numeric content must be formatted and
 * parsed by the caller. The Guid, the DispIds and the member order must all stay as declared for
 * both early and late binding to resolve.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[Guid("4DE34253-0D3A-4CC4-B763-CCA521FD0E8A")]
	[ComImport]
	public interface _PccNDCSetup
	{
		/// <summary>
		/// The getter and setter share one DispId, and that sharing is what makes them a single
		/// property to late-bound callers, so both must change together.
		/// </summary>
		[DispId(1745027113)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_DebitReturnAmount();

		[DispId(1745027113)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void set_DebitReturnAmount([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

		[DispId(1745027112)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_DebitReturnCount();

		[DispId(1745027112)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void set_DebitReturnCount([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

		[DispId(1745027111)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_DebitPurchaseAmount();

		[DispId(1745027111)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void set_DebitPurchaseAmount([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

		[DispId(1745027110)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_DebitPurchaseCount();

		[DispId(1745027110)]
		[SpecialName]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void set_DebitPurchaseCount([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

		/// <summary>
		/// The attribute order differs from the members above but has no effect; only member order
		/// and the attribute values matter.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027109)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string get_Location();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[SpecialName]
		[DispId(1745027109)]
		void set_Location([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809387)]
		bool Show([In][Out][Optional] ref short Modal);

		[DispId(1610809388)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool Save();

		[DispId(1610809389)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool Load();

		/// <summary>
		/// Returns a VARIANT surfaced as object, so its actual type is known only at run time.
		/// </summary>
		[DispId(1610809390)]
		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		object CreateNDCExtFile();

		[DispId(1610809391)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool ShowDebit([In][Out][Optional] ref short Modal);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(1610809392)]
		bool ShowAdvanced([In][Out][Optional] ref short Modal);
	}
}
