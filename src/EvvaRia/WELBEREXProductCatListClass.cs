/*
 * Binds a native category list coclass for .NET. Every member is an extern stub, and the runtime
 * supplies its body by forwarding the call, with marshaled arguments, to the COM object created
 * from the class Guid. Public members cover initialization, category retrieval, indexed Item
 * access and enumeration. Directory and Count exist only as explicit IEKCProductCategoryList
 * members.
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
    /// ClassInterface 0 means no class interface is generated, and TypeLibType 2 marks the coclass
    /// as creatable. DefaultMember pairs with Item's dispatch id 0 for late-bound indexing.
    /// </summary>
    [ComImport, TypeLibType((short) 2), DefaultMember("Item"), ClassInterface((short) 0), Guid("06B63E00-935B-11D1-A00B-00609753E52B")]
    public class WELBEREXProductCatListClass : IEKCProductCategoryListDisp, WELBEREXProductCatList, IEKCProductCategoryList, IEnumerable
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        public virtual extern void InitObject();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetCategories([In] int flags);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object Item([In] int index);
        /// <summary>
        /// Dispatch id -4 is the COM enumerator id. The custom marshaler wraps the native
        /// IEnumVARIANT as an IEnumerator, which is what lets foreach iterate this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        public virtual extern IEnumerator GetEnumerator();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEKCProductCategoryList.InitObject();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCProductCategoryList.GetCategories([In] int flags);

        /// <summary>
        /// Reachable only through a reference cast to IEKCProductCategoryList; the path travels as
        /// a BSTR in both directions.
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
    }
}
