/*
 * Wraps a COM class so that new activates the CLSID in the Guid attribute, and every member, being
 * extern, forwards to that COM object with no managed logic. The public methods form the dispatch
 * surface. The same methods are also implemented explicitly for three numbered interface versions,
 * along with every property. Item is the default member, and GetEnumerator lets foreach walk the
 * collection.
 */
namespace EvvaRia {
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using System.Runtime.Versioning;

    /// <summary>
    /// The imported type from the COM component containing the class
    /// </summary>
    [ComImport]
    [DefaultMember("Item")]
    [Guid("B3441842-7736-11D3-8A3B-00104BA0B711")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class WELBEREXCreativeCategoryDBClass : IEKCCreativeCategoryDisp, WELBEREXCreativeCategoryDB, IEKCCreativeCategory, IEKCCreativeCategory2, IEKCCreativeCategory3, IEnumerable {
        
        // Methods
        [DispId(1)]
        public extern virtual void InitObject();
        /// <summary>
        /// The result is marshaled as a VARIANT and surfaced as object, so callers must cast or
        /// inspect it; flags crosses by value as a 32-bit integer.
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object GetItemsInCategory([In] int flags);
        /// <summary>
        /// DispId 0 marks the IDispatch default member, matching the class's DefaultMember
        /// attribute, so late-bound callers can index the object directly; the result arrives as an
        /// IDispatch pointer wrapped in object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(0)]
        public extern virtual object Item([In] int index);
        /// <summary>
        /// DispId -4 is the standard new-enumerator id; the custom marshaler turns the COM
        /// enumerator into an IEnumerator, which is what foreach consumes.
        /// </summary>
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
        public extern virtual IEnumerator GetEnumerator();
        /// <summary>
        /// Explicit implementations are hidden from the public surface and callable only after
        /// casting to IEKCCreativeCategory, IEKCCreativeCategory2 or IEKCCreativeCategory3.
        /// </summary>
        extern void IEKCCreativeCategory.InitObject();
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCCreativeCategory.GetItemsInCategory([In] int flags);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IEKCCreativeCategory.Item([In] int index);
        extern void IEKCCreativeCategory2.InitObject();
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCCreativeCategory2.GetItemsInCategory([In] int flags);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IEKCCreativeCategory2.Item([In] int index);
        extern void IEKCCreativeCategory3.InitObject();
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCCreativeCategory3.GetItemsInCategory([In] int flags);
        [return: MarshalAs(UnmanagedType.IDispatch)]
        extern object IEKCCreativeCategory3.Item([In] int index);
        
        // Properties
        extern string IEKCCreativeCategory.Name {
            // BStr marshaling copies the returned BSTR into a managed string.
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern string IEKCCreativeCategory.Id {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern int IEKCCreativeCategory.priority {
            get;
        }
        extern string IEKCCreativeCategory.BMPPath {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern int IEKCCreativeCategory.Count {
            get;
        }
        extern string IEKCCreativeCategory2.Name {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern string IEKCCreativeCategory2.Id {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern int IEKCCreativeCategory2.priority {
            get;
        }
        extern string IEKCCreativeCategory2.BMPPath {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern int IEKCCreativeCategory2.Count {
            get;
        }
        /// <summary>
        /// _NewEnum hands back the raw IUnknown as object, without the IEnumerator conversion that
        /// GetEnumerator applies.
        /// </summary>
        extern object IEKCCreativeCategory2._NewEnum {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
        }
        /// <summary>
        /// Unlike Name or Id, this property and PriorityFieldName can be set; the value crosses in
        /// as a BSTR.
        /// </summary>
        extern string IEKCCreativeCategory2.IdFieldName {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern string IEKCCreativeCategory2.PriorityFieldName {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern string IEKCCreativeCategory2.UserTitle {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern string IEKCCreativeCategory3.Name {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern string IEKCCreativeCategory3.Id {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern int IEKCCreativeCategory3.priority {
            get;
        }
        extern string IEKCCreativeCategory3.BMPPath {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        extern int IEKCCreativeCategory3.Count {
            get;
        }
        extern object IEKCCreativeCategory3._NewEnum {
            [return: MarshalAs(UnmanagedType.IUnknown)]
            get;
        }
        extern string IEKCCreativeCategory3.IdFieldName {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern string IEKCCreativeCategory3.PriorityFieldName {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        extern string IEKCCreativeCategory3.UserTitle {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        /// <summary>
        /// PathRoot appears only on IEKCCreativeCategory3 here, so reading or writing it needs a
        /// cast to that interface.
        /// </summary>
        extern string IEKCCreativeCategory3.PathRoot {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
}
