/*
 * Exposes a native category manager component to .NET. Each member is an extern stub that the
 * runtime fills by forwarding the call, with its arguments marshaled, to the COM object created
 * from the class id. Queries come in pairs, one returning names as a VARIANT and one returning a
 * collection as a bare IUnknown pointer. The pairs cover root categories, subcategories of a named
 * category, and categories matching a query string. The database path, category table and path
 * root settings exist only on the explicitly implemented interfaces, so code must cast to
 * IEKCCategoryManager or IEKCCategoryManager2 to read or change them.
 */
namespace EvvaRia
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;


    /// <summary>
    /// Unlike the two list classes, this one declares no DefaultMember and no IEnumerable, so it
    /// cannot be indexed or used in foreach. ClassInterface 0 means no class interface is
    /// generated, and TypeLibType 2 marks the coclass as creatable.
    /// </summary>
    [ComImport, Guid("9FD74623-9C3D-11D3-8A3B-00104BA0B711"), TypeLibType((short) 2), ClassInterface((short) 0)]
    public class WELBEREXProductCatManagerClass : IEKCCategoryManagerDisp, WELBEREXProductCatManager, IEKCCategoryManager, IEKCCategoryManager2
    {
        /// <summary>
        /// No stub in this class sets PreserveSig. When the COM object reports a failure HRESULT
        /// from this or any other call, the runtime throws a managed exception instead of handing
        /// back a status code.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void InitObject();
        /// <summary>
        /// The names are marshaled from a VARIANT into object, so the runtime type is whatever the
        /// VARIANT held; callers must test or cast it rather than assume one shape.
        /// </summary>
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetRootCategoryNames();
        /// <summary>
        /// Returns a runtime callable wrapper typed only as IUnknown. Callers cast it to the
        /// interface they expect, and a cast the COM object does not support fails with
        /// InvalidCastException.
        /// </summary>
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object GetRootCategoryCollection();
        /// <summary>
        /// The marshaler converts the category name to a BSTR for the call and releases it
        /// afterwards. The COM object alone decides what an unknown or empty name yields.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetSubCategoryNames([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        /// <summary>
        /// Same lookup as GetSubCategoryNames, but it returns the collection object, mirroring the
        /// root pair at dispatch ids 4 and 5.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object GetSubCategoryCollection([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        /// <summary>
        /// The query text is passed through unchanged as a BSTR; its syntax and matching rules live
        /// entirely in the COM component.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetQueryCategoryNames([MarshalAs(UnmanagedType.BStr), In] string Query);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object GetQueryCategoryCollection([In, MarshalAs(UnmanagedType.BStr)] string Query);
        /// <summary>
        /// The marshaler turns the returned BSTR into a managed string and frees the native one, so
        /// the caller needs no native cleanup.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetUserTitle([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetGlyphFilename([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        /// <summary>
        /// Returns one category object as IUnknown, which needs a cast before use, like the
        /// collection getters' results.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        public virtual extern object GetCategory([MarshalAs(UnmanagedType.BStr), In] string CatName);
        /// <summary>
        /// Answers a yes-or-no question about one category without building a names VARIANT or a
        /// collection object.
        /// </summary>
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool HasSubcategories([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        /// <summary>
        /// Takes the same BSTR name as HasSubcategories; neither result declares MarshalAs, so
        /// default boolean marshaling applies to both.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
        public virtual extern bool HasCatalogItems([MarshalAs(UnmanagedType.BStr), In] string CatName);
        /// <summary>
        /// From here on, stubs implement IEKCCategoryManager explicitly. Each maps to that
        /// interface's own slot on the COM object and is reached only through a reference typed as
        /// that interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEKCCategoryManager.InitObject();

        /// <summary>
        /// Not part of the class's public surface. Both accessors marshal the path as a BSTR, and
        /// the COM object decides how a new value affects later queries.
        /// </summary>
        extern string IEKCCategoryManager.CurrentDatabasePath
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Same BSTR get and set pattern as CurrentDatabasePath, and likewise reachable only
        /// through the interface cast.
        /// </summary>
        extern string IEKCCategoryManager.CurrentCategoryTable
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// The query methods below match the public ones in signature and marshaling, but they are
        /// separate stubs bound to IEKCCategoryManager's slots.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCCategoryManager.GetRootCategoryNames();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object IEKCCategoryManager.GetRootCategoryCollection();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCCategoryManager.GetSubCategoryNames([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object IEKCCategoryManager.GetSubCategoryCollection([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCCategoryManager.GetQueryCategoryNames([In, MarshalAs(UnmanagedType.BStr)] string Query);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object IEKCCategoryManager.GetQueryCategoryCollection([In, MarshalAs(UnmanagedType.BStr)] string Query);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IEKCCategoryManager.GetUserTitle([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IEKCCategoryManager.GetGlyphFilename([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        /// <summary>
        /// Returns the same kind of IUnknown result as the public GetCategory, so it too needs a
        /// cast before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object IEKCCategoryManager.GetCategory([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool IEKCCategoryManager.HasSubcategories([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool IEKCCategoryManager.HasCatalogItems([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        /// <summary>
        /// The IEKCCategoryManager2 block repeats every IEKCCategoryManager member with identical
        /// marshaling and adds PathRoot. A change to a shared member's signature must be mirrored
        /// in each place that member appears.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEKCCategoryManager2.InitObject();

        /// <summary>
        /// This is a distinct stub from IEKCCategoryManager.CurrentDatabasePath; whether the two
        /// share one stored value depends on the COM object.
        /// </summary>
        extern string IEKCCategoryManager2.CurrentDatabasePath
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        extern string IEKCCategoryManager2.CurrentCategoryTable
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCCategoryManager2.GetRootCategoryNames();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object IEKCCategoryManager2.GetRootCategoryCollection();
        /// <summary>
        /// The attribute order differs from neighbouring stubs but has no effect; the In and BStr
        /// marshaling are the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCCategoryManager2.GetSubCategoryNames([MarshalAs(UnmanagedType.BStr), In] string CatName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object IEKCCategoryManager2.GetSubCategoryCollection([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object IEKCCategoryManager2.GetQueryCategoryNames([In, MarshalAs(UnmanagedType.BStr)] string Query);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object IEKCCategoryManager2.GetQueryCategoryCollection([In, MarshalAs(UnmanagedType.BStr)] string Query);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IEKCCategoryManager2.GetUserTitle([MarshalAs(UnmanagedType.BStr), In] string CatName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        extern string IEKCCategoryManager2.GetGlyphFilename([MarshalAs(UnmanagedType.BStr), In] string CatName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object IEKCCategoryManager2.GetCategory([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool IEKCCategoryManager2.HasSubcategories([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool IEKCCategoryManager2.HasCatalogItems([In, MarshalAs(UnmanagedType.BStr)] string CatName);

        /// <summary>
        /// Exists only on IEKCCategoryManager2, the same name the second list class exposes through
        /// IEKCProductCategoryList2. It is a BSTR property, read and set through a cast to that
        /// interface.
        /// </summary>
        extern string IEKCCategoryManager2.PathRoot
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
