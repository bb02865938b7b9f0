/*
 * Binds a second category list coclass for .NET, again as extern stubs whose calls the runtime
 * forwards to the COM object created from its Guid. It has the same public surface as
 * WELBEREXProductCatListClass, with indexing through Item and enumeration through GetEnumerator.
 * It also implements IEKCProductCategoryList2, whose explicit members add a bare _NewEnum
 * enumerator and a PathRoot string.
 */
namespace EvvaRia
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// The Guid differs from WELBEREXProductCatListClass, so new creates a distinct COM component
    /// even though the public members match. DefaultMember marks Item as the default used by
    /// late-bound indexing.
    /// </summary>
    [ComImport, Guid("BE489CE2-6F46-11D3-8A3B-E36971149159"), ClassInterface((short) 0), TypeLibType((short) 2), DefaultMember("Item")]
    public class WELBEREXProductCatListDBClass : IEKCProductCategoryListDisp, WELBEREXProductCatListDB, IEKCProductCategoryList, IEKCProductCategoryList2, IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        public virtual extern void InitObject();
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetCategories([In] int flags);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Item([In] int index);
        /// <summary>
        /// Dispatch id -4 is the COM enumerator id. The custom marshaler wraps the returned
        /// IEnumVARIANT as an IEnumerator, so foreach over this class works.
        /// </summary>
        [DispId(-4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEKCProductCategoryList.InitObject();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCProductCategoryList.GetCategories([In] int flags);

        /// <summary>
        /// Directory and Count are reachable only after casting to IEKCProductCategoryList or
        /// IEKCProductCategoryList2, because each interface gets its own explicit implementation.
        /// </summary>
        extern string IEKCProductCategoryList.Directory
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern int IEKCProductCategoryList.Count
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IEKCProductCategoryList.Item([In] int index);
        /// <summary>
        /// The IEKCProductCategoryList2 block repeats every IEKCProductCategoryList member with the
        /// same marshaling, each as a separate stub bound to that interface's slot. Keep the
        /// signatures in step when editing either block.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEKCProductCategoryList2.InitObject();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCProductCategoryList2.GetCategories([In] int flags);

        extern string IEKCProductCategoryList2.Directory
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern int IEKCProductCategoryList2.Count
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IEKCProductCategoryList2.Item([In] int index);

        /// <summary>
        /// Unlike GetEnumerator, this returns the enumerator as a bare IUnknown without the custom
        /// marshaler, so callers must cast it themselves before enumerating.
        /// </summary>
        extern object IEKCProductCategoryList2._NewEnum
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
        }

        /// <summary>
        /// Exists only on IEKCProductCategoryList2 and is read and written as a BSTR.
        /// </summary>
        extern string IEKCProductCategoryList2.PathRoot
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
