/*
 * Declares two COM-imported classes through which managed code creates and calls unmanaged
 * product-category objects. None of their members has a managed body, so the runtime forwards
 * every call to the COM object behind the wrapper. The first class exposes one category interface.
 * The second adds two more interface levels, which bring settable field-name properties, a
 * priority and a user title, and at the third level a path root. MarshalAs attributes fix how
 * values cross: strings as BSTRs, object results as VARIANTs or IDispatch pointers, and the
 * enumerator through the standard custom marshaler.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvvaRia
{
	/// <summary>
	/// ComImport with this Guid makes new on the class create the registered COM object for that
	/// class id. ClassInterfaceType.None stops the runtime from generating a class interface, so
	/// callers reach the object only through the listed interfaces. DefaultMember marks Item as the
	/// default for late-bound callers.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("32A1D3A0-935B-11D1-A00B-00609753E52B")]
	[DefaultMember("Item")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ComImport]
	public class WELBEREXProductCategoryClass : IEKCProductCategoryDisp, WELBEREXProductCategory, IEKCProductCategory, IEnumerable
	{
		/// <summary>
		/// Dispatch id 1. Being extern with InternalCall, it has no managed body and goes straight
		/// to the COM object.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void InitObject();

		/// <summary>
		/// Flags crosses as a 4-byte integer. The result comes back as a VARIANT unpacked into
		/// object, so callers must check its runtime type before using it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetItemsInCategory([MarshalAs(UnmanagedType.I4), In] int flags);

		/// <summary>
		/// Dispatch id 0 is the COM default member, matching DefaultMember on the class. The result
		/// is an IDispatch pointer wrapped as object; this declaration sets no index range or base.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern object Item([In][MarshalAs(UnmanagedType.I4)] int index);

		/// <summary>
		/// Dispatch id -4 is the standard new-enum id. The custom marshaler wraps the IEnumVARIANT
		/// the object returns in an IEnumerator, which is what lets foreach walk a category.
		/// </summary>
		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();

		/// <summary>
		/// These explicit members serve calls made through an IEKCProductCategory reference. The
		/// runtime dispatches them through that interface's own table on the same COM object, not
		/// through the public members above.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCProductCategory.InitObject();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern object IEKCProductCategory.GetItemsInCategory([MarshalAs(UnmanagedType.I4), In] int flags);

		/// <summary>
		/// Read-only BSTR property converted to a managed string; no setter is declared, so callers
		/// cannot assign it through this interface.
		/// </summary>
		extern string IEKCProductCategory.Name
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern string IEKCProductCategory.Id
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern string IEKCProductCategory.BMPPath
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// Count crosses as a plain 32-bit integer and needs no MarshalAs.
		/// </summary>
		extern int IEKCProductCategory.Count
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		extern object IEKCProductCategory.Item([In][MarshalAs(UnmanagedType.I4)] int index);
	}

	/// <summary>
	/// Same COM pattern as the class above, with its own class id. It also implements
	/// IEKCProductCategory2 and IEKCProductCategory3, so one instance can be cast to any of the
	/// three category interfaces.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("BE489CE5-6F46-11D3-8A3B-E36971149159")]
	[DefaultMember("Item")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[ComImport]
	public class WELBEREXProductCategoryDBClass : IEKCProductCategoryDisp, WELBEREXProductCategoryDB, IEKCProductCategory, IEKCProductCategory2, IEKCProductCategory3, IEnumerable
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		public virtual extern void InitObject();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public virtual extern object GetItemsInCategory([MarshalAs(UnmanagedType.I4), In] int flags);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(0)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern object Item([In][MarshalAs(UnmanagedType.I4)] int index);

		[DispId(-4)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		public virtual extern IEnumerator GetEnumerator();

		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCProductCategory.InitObject();

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		extern object IEKCProductCategory.GetItemsInCategory([MarshalAs(UnmanagedType.I4), In] int flags);

		extern string IEKCProductCategory.Name
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern string IEKCProductCategory.Id
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern string IEKCProductCategory.BMPPath
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern int IEKCProductCategory.Count
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern object IEKCProductCategory.Item([MarshalAs(UnmanagedType.I4), In] int index);

		/// <summary>
		/// Version-2 members. Identical names on different interfaces are still separate slots, so
		/// a call goes to whichever interface the reference is typed as.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCProductCategory2.InitObject();

		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern object IEKCProductCategory2.GetItemsInCategory([MarshalAs(UnmanagedType.I4), In] int flags);

		extern string IEKCProductCategory2.Name
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern string IEKCProductCategory2.Id
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string IEKCProductCategory2.BMPPath
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern int IEKCProductCategory2.Count
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		extern object IEKCProductCategory2.Item([MarshalAs(UnmanagedType.I4), In] int index);

		/// <summary>
		/// _NewEnum returns the raw IUnknown without the custom marshaler, so a caller using it
		/// must query for the enumeration interface itself; GetEnumerator is the managed route to
		/// the same walk.
		/// </summary>
		extern object IEKCProductCategory2._NewEnum
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IUnknown)]
			get;
		}

		/// <summary>
		/// The setter's value is In and is marshaled as a new BSTR, so changes the COM side makes
		/// to it are not seen by the caller.
		/// </summary>
		extern string IEKCProductCategory2.IdFieldName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string IEKCProductCategory2.PriorityFieldName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// The lowercase name must match the interface member exactly, because explicit
		/// implementations bind by name; renaming it here alone would stop compilation.
		/// </summary>
		extern int IEKCProductCategory2.priority
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern string IEKCProductCategory2.UserTitle
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// Version-3 members repeat every version-2 member under a third interface, so code typed
		/// against any of the three reaches the same object.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern void IEKCProductCategory3.InitObject();

		[return: MarshalAs(UnmanagedType.Struct)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern object IEKCProductCategory3.GetItemsInCategory([MarshalAs(UnmanagedType.I4), In] int flags);

		extern string IEKCProductCategory3.Name
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern string IEKCProductCategory3.Id
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		extern string IEKCProductCategory3.BMPPath
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern int IEKCProductCategory3.Count
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		extern object IEKCProductCategory3.Item([MarshalAs(UnmanagedType.I4), In] int index);

		extern object IEKCProductCategory3._NewEnum
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.IUnknown)]
			get;
		}

		/// <summary>
		/// Here get is declared before set, unlike the version-2 block. Accessor order inside the
		/// class has no effect, because slot order comes from the interface declaration.
		/// </summary>
		extern string IEKCProductCategory3.IdFieldName
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			set;
		}

		extern string IEKCProductCategory3.PriorityFieldName
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		extern int IEKCProductCategory3.priority
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		extern string IEKCProductCategory3.UserTitle
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}

		/// <summary>
		/// PathRoot exists only on the third interface, so it is reachable only through an
		/// IEKCProductCategory3 reference. Like the field-name properties, it can be both read and
		/// set as a BSTR.
		/// </summary>
		extern string IEKCProductCategory3.PathRoot
		{
			[return: MarshalAs(UnmanagedType.BStr)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
			[param: In]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}
	}
}
