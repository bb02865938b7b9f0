/*
 * Declares managed views of COM interfaces for a category manager and its creative categories, so
 * managed code can call an unmanaged component through runtime-callable wrappers. The manager
 * interfaces look up root, sub and query categories by name or query string. Each lookup returns
 * either names packed in a VARIANT or a collection as a raw IUnknown, and the category interfaces
 * walk their items by index. Each versioned interface repeats every member of its base in the same
 * order and then appends new ones, because a ComImport interface's vtable is laid out only from
 * its own declarations. No member sets PreserveSig, so a failing HRESULT surfaces as an exception
 * rather than a return value.
 */
namespace EvvaRia
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Dual dispatch view of the category manager. With no InterfaceType attribute the runtime
    /// treats it as dual, so both member order and the DispId values must match the component's
    /// type library. Unlike the vtable interfaces below, it has no database path or table
    /// properties.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("ECA1242E-C9FD-11D3-BF90-0004AC962330")]
    public interface IEKCCategoryManagerDisp
    {
        [DispId(1)]
        void InitObject();
        /// <summary>
        /// Struct marshals the return as a VARIANT, so the caller gets whatever boxed value or
        /// array the component stored and must check its runtime type before use.
        /// </summary>
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetRootCategoryNames();
        /// <summary>
        /// Returns the collection as a raw IUnknown wrapper; the caller casts it to the interface
        /// it needs, and a failed QueryInterface surfaces as an InvalidCastException.
        /// </summary>
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetRootCategoryCollection();
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetSubCategoryNames([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetSubCategoryCollection([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetQueryCategoryNames([In, MarshalAs(UnmanagedType.BStr)] string Query);
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetQueryCategoryCollection([In, MarshalAs(UnmanagedType.BStr)] string Query);
        /// <summary>
        /// The marshaler copies the returned BSTR into a managed string and frees it; a null BSTR
        /// becomes null.
        /// </summary>
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUserTitle([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGlyphFilename([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [DispId(12)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetCategory([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        /// <summary>
        /// In COM interop a bool without MarshalAs is marshaled as a two-byte VARIANT_BOOL, where
        /// true is -1, not as a four-byte BOOL.
        /// </summary>
        [DispId(13)]
        bool HasSubcategories([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [DispId(14)]
        bool HasCatalogItems([In, MarshalAs(UnmanagedType.BStr)] string CatName);
    }

    /// <summary>
    /// Explicit values fix each code regardless of declaration order, so reordering members is
    /// harmless but changing a number breaks agreement with the component.
    /// </summary>
    public enum IEKCCompletionCode
    {
        IEKCCompletionCode_CANCELLED = 2,
        IEKCCompletionCode_ERROR = 1,
        IEKCCompletionCode_SUCCESS = 0,
        IEKCCompletionCode_UNKNOWN = 3
    }

    /// <summary>
    /// IUnknown-only interface: calls go strictly through vtable slots in declaration order, so the
    /// DispIds here do not route calls, and inserting or moving a member shifts every later slot.
    /// </summary>
    [ComImport, Guid("2001EEE0-06CF-11D2-96AC-006097982F33"), TypeLibType(TypeLibTypeFlags.FOleAutomation), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCCreative
    {
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object CreateRendition();
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAllImageHoles();
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAllTextHoles();
        /// <summary>
        /// Each read-only property takes one slot for its getter, placed after the three methods
        /// above.
        /// </summary>
        [DispId(0x60010003)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60010004)]
        string Id { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60010005)]
        int priority { get; }
        [DispId(0x60010006)]
        string BMPPath { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60010007)]
        string Type { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60010008)]
        int NumImageHoles { get; }
        [DispId(0x60010009)]
        int NumTextHoles { get; }
    }

    /// <summary>
    /// Repeats all of IEKCCreativeCategory's members first, in the same order, so its vtable begins
    /// exactly like the base's; the members after Item are the additions. Removing the repeated
    /// members would shift the new ones onto the base's slots.
    /// </summary>
    [ComImport, Guid("EC8707E1-AE52-11D3-8A3B-00104BA0B711"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCCreativeCategory2 : IEKCCreativeCategory
    {
        void InitObject();
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetItemsInCategory([In] int flags);
        [DispId(0x60010002)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60010003)]
        string Id { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60010004)]
        int priority { get; }
        [DispId(0x60010005)]
        string BMPPath { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60010006)]
        int Count { get; }
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([In] int index);
        /// <summary>
        /// The getter hands back an enumerator object as a raw IUnknown; because the interface does
        /// not derive from IEnumerable, callers must obtain and walk it themselves.
        /// </summary>
        [DispId(0x60010008)]
        object _NewEnum { [return: MarshalAs(UnmanagedType.IUnknown)] get; }
        /// <summary>
        /// A property with a getter and setter fills two consecutive slots, getter first, so
        /// IdFieldName and PriorityFieldName together take four slots before UserTitle.
        /// </summary>
        [DispId(0x60020000)]
        string IdFieldName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x60020002)]
        string PriorityFieldName { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x60020004)]
        string UserTitle { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }

    /// <summary>
    /// Base category interface. Count and Item together let a caller walk the category, and
    /// GetItemsInCategory takes an integer flags argument whose meaning the component defines.
    /// </summary>
    [ComImport, Guid("2F6DFB90-048F-11D2-96AC-006097982F33"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCCreativeCategory
    {
        void InitObject();
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetItemsInCategory([In] int flags);
        [DispId(0x60010002)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60010003)]
        string Id { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60010004)]
        int priority { get; }
        [DispId(0x60010005)]
        string BMPPath { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60010006)]
        int Count { get; }
        /// <summary>
        /// Item hands back an IDispatch wrapper, so the caller can late-bind it or cast it to an
        /// interface such as IEKCCreative when the object supports it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Item([In] int index);
    }

    /// <summary>
    /// Second manager version: repeats every IEKCCategoryManager member in the same order, then
    /// appends PathRoot as two new slots, getter then setter.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FOleAutomation), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("37D89927-317A-11D4-8A3C-00104BA0B711")]
    public interface IEKCCategoryManager2 : IEKCCategoryManager
    {
        void InitObject();
        [DispId(0x60010001)]
        string CurrentDatabasePath { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x60010003)]
        string CurrentCategoryTable { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetRootCategoryNames();
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetRootCategoryCollection();
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetSubCategoryNames([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetSubCategoryCollection([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetQueryCategoryNames([In, MarshalAs(UnmanagedType.BStr)] string Query);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetQueryCategoryCollection([In, MarshalAs(UnmanagedType.BStr)] string Query);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUserTitle([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGlyphFilename([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetCategory([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        bool HasSubcategories([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        bool HasCatalogItems([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [DispId(0x60020000)]
        string PathRoot { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }

    /// <summary>
    /// Vtable form of the manager. Unlike the dispatch view, it adds CurrentDatabasePath and
    /// CurrentCategoryTable, each a get/set pair taking two slots right after InitObject, so the
    /// lookup methods start four slots after InitObject.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("F69F6B21-9C17-11D3-8A3B-00104BA0B711"), TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCCategoryManager
    {
        void InitObject();
        [DispId(0x60010001)]
        string CurrentDatabasePath { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(0x60010003)]
        string CurrentCategoryTable { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetRootCategoryNames();
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetRootCategoryCollection();
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetSubCategoryNames([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetSubCategoryCollection([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetQueryCategoryNames([In, MarshalAs(UnmanagedType.BStr)] string Query);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetQueryCategoryCollection([In, MarshalAs(UnmanagedType.BStr)] string Query);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUserTitle([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGlyphFilename([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetCategory([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        /// <summary>
        /// Uses the same VARIANT_BOOL marshaling as the dispatch view; a failing HRESULT here
        /// throws instead of returning false.
        /// </summary>
        bool HasSubcategories([In, MarshalAs(UnmanagedType.BStr)] string CatName);
        bool HasCatalogItems([In, MarshalAs(UnmanagedType.BStr)] string CatName);
    }
}
