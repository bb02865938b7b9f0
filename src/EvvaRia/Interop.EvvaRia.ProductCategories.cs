/*
 * Declares managed views of COM interfaces for product categories, category lists, products and
 * product image data, so .NET code can call a COM component through runtime-callable wrappers.
 * Each interface is bound to its COM counterpart by GUID. The vtable-only interfaces are called
 * strictly by slot order, while the dual ones can also be reached by DispId through IDispatch. The
 * numbered category and category-list interfaces extend one another, and each one repeats all of
 * its parent's members first so the slots line up. Items come back as IDispatch objects and lists
 * as VARIANTs, which the caller casts or unpacks.
 */
namespace EvvaRia {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Vtable-only view of a category. Calls bind by slot, so members must stay in this order and
    /// match the native layout; adding, removing or reordering one sends every later call to the
    /// wrong native method.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("9D82B5C0-C584-11D1-801E-006008AEC83C")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCProductCategory {
        
        /// <summary>
        /// This is the first slot after the IUnknown methods, because InterfaceIsIUnknown adds no
        /// IDispatch slots.
        /// </summary>
        void InitObject();
        
        /// <summary>
        /// MarshalAs Struct marshals the return as a VARIANT, so the caller gets whatever managed
        /// type that VARIANT maps to and must check it before casting.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetItemsInCategory([InAttribute()] int flags);
        
        /// <summary>
        /// On an IUnknown-only interface the runtime calls this getter by slot, not by DispId; the
        /// id keeps the declaration consistent with the type library.
        /// </summary>
        [DispIdAttribute(1610678274)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispIdAttribute(1610678275)]
        string Id { [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispIdAttribute(1610678276)]
        string BMPPath { [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        /// <summary>
        /// Count and Item(index) together give indexed access; nothing here checks the index range,
        /// which is left to the native object.
        /// </summary>
        [DispIdAttribute(1610678277)]
        int Count { get; }
        
        /// <summary>
        /// The element comes back as IDispatch, so managed code receives a plain object to cast to
        /// an interface the underlying object implements; a failed cast throws
        /// InvalidCastException.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([InAttribute()] int index);
    }
    
    /// <summary>
    /// Dual dispatch view of a category. A ComImport interface with no InterfaceType attribute is
    /// treated as dual, so calls can go through the vtable or through IDispatch by DispId.
    /// </summary>
    [ComImportAttribute()]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [GuidAttribute("DDD53B27-AE1D-11D3-8A3B-00104BA0B711")]
    [System.Reflection.DefaultMemberAttribute("Item")]
    public interface IEKCProductCategoryDisp : System.Collections.IEnumerable {
        
        [DispIdAttribute(1)]
        void InitObject();
        
        [DispIdAttribute(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetItemsInCategory([InAttribute()] int flags);
        
        /// <summary>
        /// DispId 0 is DISPID_VALUE, the default member that automation clients use for obj(index).
        /// </summary>
        [DispIdAttribute(0)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([InAttribute()] int index);
        
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps the returned IEnumVARIANT as an
        /// IEnumerator, which lets foreach walk the collection through IEnumerable.
        /// </summary>
        [DispIdAttribute(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMar" +
            "shaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f" +
            "5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// ComImport interfaces do not inherit their base's vtable slots, so every IEKCProductCategory
    /// member is redeclared here in the same order before the new ones. Dropping the repeats would
    /// shift all later slots.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("75772841-AEEA-11D3-8A3B-00104BA0B711")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCProductCategory2 : IEKCProductCategory {
        
        void InitObject();
        
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetItemsInCategory([InAttribute()] int flags);
        
        [DispIdAttribute(1610678274)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispIdAttribute(1610678275)]
        string Id { [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispIdAttribute(1610678276)]
        string BMPPath { [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispIdAttribute(1610678277)]
        int Count { get; }
        
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([InAttribute()] int index);
        
        /// <summary>
        /// _NewEnum comes back as a raw IUnknown with no custom marshaler, so the caller must query
        /// it for an enumerator interface itself.
        /// </summary>
        [DispIdAttribute(1610678279)]
        object _NewEnum { [return: MarshalAs(UnmanagedType.IUnknown)] get; }
        
        /// <summary>
        /// Read-write property whose setter passes the managed string in as a BSTR.
        /// </summary>
        [DispIdAttribute(1610743808)]
        string IdFieldName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: InAttribute()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispIdAttribute(1610743810)]
        string PriorityFieldName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: InAttribute()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispIdAttribute(1610743812)]
        int priority { get; }
        
        [DispIdAttribute(1610743813)]
        string UserTitle { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
    
    /// <summary>
    /// Third level of the category chain: it repeats all of IEKCProductCategory2 in order and then
    /// adds PathRoot.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("37D89922-317A-11D4-8A3C-00104BA0B711")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCProductCategory3 : IEKCProductCategory2 {
        
        void InitObject();
        
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetItemsInCategory([InAttribute()] int flags);
        
        [DispIdAttribute(1610678274)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispIdAttribute(1610678275)]
        string Id { [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispIdAttribute(1610678276)]
        string BMPPath { [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        [DispIdAttribute(1610678277)]
        int Count { get; }
        
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([InAttribute()] int index);
        
        [DispIdAttribute(1610678279)]
        object _NewEnum { [return: MarshalAs(UnmanagedType.IUnknown)] get; }
        
        [DispIdAttribute(1610743808)]
        string IdFieldName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: InAttribute()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispIdAttribute(1610743810)]
        string PriorityFieldName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: InAttribute()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispIdAttribute(1610743812)]
        int priority { get; }
        
        [DispIdAttribute(1610743813)]
        string UserTitle { [return: MarshalAs(UnmanagedType.BStr)] get; }
        
        /// <summary>
        /// PathRoot is the only member this interface adds, and it takes the final slot.
        /// </summary>
        [DispIdAttribute(1610809344)]
        string PathRoot { [return: MarshalAs(UnmanagedType.BStr)] get; [param: InAttribute()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    }
    
    /// <summary>
    /// Dispatch view of a category list, parallel to IEKCProductCategoryDisp but with GetCategories
    /// at DispId 2 in place of GetItemsInCategory.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("BE7CE30A-C9FB-11D3-BF90-0004AC962330")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [System.Reflection.DefaultMemberAttribute("Item")]
    public interface IEKCProductCategoryListDisp : System.Collections.IEnumerable {
        
        [DispIdAttribute(1)]
        void InitObject();
        
        [DispIdAttribute(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCategories([InAttribute()] int flags);
        
        [DispIdAttribute(0)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([InAttribute()] int index);
        
        [DispIdAttribute(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType="System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMar" +
            "shaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f" +
            "5f7f11d50a3a")]
        System.Collections.IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// Vtable-only category list. Directory is read-write, and Count with Item gives indexed access
    /// to categories returned as IDispatch.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("64644990-C582-11D1-801E-006008AEC83C")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCProductCategoryList {
        
        void InitObject();
        
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCategories([InAttribute()] int flags);
        
        [DispIdAttribute(1610678274)]
        string Directory { [return: MarshalAs(UnmanagedType.BStr)] get; [param: InAttribute()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispIdAttribute(1610678276)]
        int Count { get; }
        
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([InAttribute()] int index);
    }
    
    /// <summary>
    /// Adds _NewEnum and PathRoot after the repeated IEKCProductCategoryList members; as in the
    /// category chain, the repeats hold the base slots in place.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("37D89926-317A-11D4-8A3C-00104BA0B711")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCProductCategoryList2 : IEKCProductCategoryList {
        
        void InitObject();
        
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCategories([InAttribute()] int flags);
        
        [DispIdAttribute(1610678274)]
        string Directory { [return: MarshalAs(UnmanagedType.BStr)] get; [param: InAttribute()] [param: MarshalAs(UnmanagedType.BStr)] set; }
        
        [DispIdAttribute(1610678276)]
        int Count { get; }
        
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([InAttribute()] int index);
        
        [DispIdAttribute(1610678278)]
        object _NewEnum { [return: MarshalAs(UnmanagedType.IUnknown)] get; }
        
        [DispIdAttribute(1610743808)]
        string PathRoot { [return: MarshalAs(UnmanagedType.BStr)] get; [param: InAttribute()] [param: MarshalAs(UnmanagedType.BStr)] set; }
    }
    
    /// <summary>
    /// Dual product interface with sparse DispIds. Late-bound calls depend on each id and
    /// early-bound calls on declaration order, so a change to either must match the native
    /// interface.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("1E2C02FE-C9FC-11D3-BF90-0004AC962330")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IEKCProductDisp {
        
        /// <summary>
        /// CreateRendition returns a bare IUnknown, so the caller has to cast it to the interface
        /// it needs.
        /// </summary>
        [DispIdAttribute(1)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object CreateRendition();
        
        [DispIdAttribute(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAllImageHoles();
        
        [DispIdAttribute(3)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAllTextHoles();
        
        /// <summary>
        /// The four geometry getters take the same nImageHoleId and each return one
        /// single-precision float; the units are set by the native side.
        /// </summary>
        [DispIdAttribute(9)]
        float GetImageHoleXOrigin([InAttribute()] int nImageHoleId);
        
        [DispIdAttribute(10)]
        float GetImageHoleYOrigin([InAttribute()] int nImageHoleId);
        
        [DispIdAttribute(11)]
        float GetImageHoleWidth([InAttribute()] int nImageHoleId);
        
        [DispIdAttribute(12)]
        float GetImageHoleHeight([InAttribute()] int nImageHoleId);
        
        /// <summary>
        /// These three calls take no arguments and return nothing, so a failure shows up only as an
        /// exception mapped from the failing HRESULT.
        /// </summary>
        [DispIdAttribute(32)]
        void SetToOriginalTALNORIOClassId();
        
        [DispIdAttribute(33)]
        void SetToOriginalHostName();
        
        [DispIdAttribute(34)]
        void SetToOriginalExportPath();
        
        /// <summary>
        /// GetNumImagesInHole sits at DispId 42, apart from the geometry getters; late binding
        /// relies only on that id.
        /// </summary>
        [DispIdAttribute(42)]
        int GetNumImagesInHole([InAttribute()] int nImageHoleId);
    }
    
    /// <summary>
    /// Vtable-only image-name lookup: NumImages gives the count, and GetImageName and GetImageId
    /// map between ids and names in both directions.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("A790AFC0-506C-11D5-A5B4-0006297770B2")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCProductImageDataInfo {
        
        [DispIdAttribute(1610678272)]
        int NumImages { get; }
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetImageName([InAttribute()] int nImageId);
        
        /// <summary>
        /// GetAllImageNames returns a VARIANT whose managed element type depends on what the native
        /// side puts in it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAllImageNames();
        
        /// <summary>
        /// The name is passed in as a BSTR; the result for an unknown name is decided by the native
        /// object.
        /// </summary>
        int GetImageId([InAttribute()] [MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
