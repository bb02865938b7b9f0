/*
 * Declares managed views of unmanaged COM interfaces, so .NET code calls into a native component
 * through runtime callable wrappers; no member has a managed body, because ComImport with
 * InternalCall sends every call to the native object. Most interfaces come in pairs: a dual
 * interface with the Disp suffix, reached through IDispatch by its DispIds, and an IUnknown-based
 * one reached through its vtable. For the vtable interfaces the declaration order is the slot
 * order, so members must not be reordered, inserted or removed, and each Guid must match the
 * native interface.
 */
namespace EvvaRia {
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// DefaultMember("Item") and DispId 0 on Item, which is DISPID_VALUE, let late-bound callers
    /// index the object directly; inheriting IEnumerable lets managed code use foreach on it.
    /// </summary>
    [ComImport, Guid ("90AE1334-C9FD-11D3-BF90-0004AC962330"), TypeLibType (TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual), DefaultMember ("Item")]
    public interface IEKCCreativeSelectionDisp : IEnumerable {
        
        [DispId (1), MethodImpl (MethodImplOptions.InternalCall)]
        void InitObject();
        /// <summary>
        /// The result is a VARIANT unwrapped to object, so callers must check its runtime type; the
        /// meaning of flags is not defined here.
        /// </summary>
        [DispId (2), MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.Struct)]
        object GetItemsInSelection([In] int flags);
        [DispId (0), MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.IDispatch)]
        object Item([In] int index);
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM; the custom marshaler wraps the native IEnumVARIANT as a
        /// managed IEnumerator, and new hides IEnumerable.GetEnumerator so foreach uses this path.
        /// </summary>
        [DispId (-4), MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
    
    /// <summary>
    /// InterfaceIsIUnknown means the first slot here follows QueryInterface, AddRef and Release,
    /// with no IDispatch slots in between.
    /// </summary>
    [ComImport, Guid ("5EF4BFE8-6A81-11D3-8A3B-00104BA0B711"), TypeLibType (TypeLibTypeFlags.FOleAutomation), InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCCreativeSelection {
        [MethodImpl (MethodImplOptions.InternalCall)]
        void InitObject();
        [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.Struct)]
        object GetItemsInSelection([In] int flags);
        /// <summary>
        /// A property with get and set takes two consecutive slots, getter first, so the DispIds
        /// step by two: 1610678274 here, 1610678276 for the next property.
        /// </summary>
        [DispId (1610678274)]
        string CurrentQueryString { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.BStr)] get; [param: In, MarshalAs (UnmanagedType.BStr)]
        [MethodImpl (MethodImplOptions.InternalCall)]
        set; }
        [DispId (1610678276)]
        string CurrentDatabasePath { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.BStr)] get; [param: In, MarshalAs (UnmanagedType.BStr)]
        [MethodImpl (MethodImplOptions.InternalCall)]
        set; }
        [DispId (1610678278)]
        string DatabaseFolderFieldName { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.BStr)] get; [param: In, MarshalAs (UnmanagedType.BStr)]
        [MethodImpl (MethodImplOptions.InternalCall)]
        set; }
        /// <summary>
        /// Count has only a getter, so it fills one slot and Item follows directly after it.
        /// </summary>
        [DispId (1610678280)]
        int Count { [MethodImpl (MethodImplOptions.InternalCall)]
        get; }
        [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.IDispatch)]
        object Item([In] int index);
    }
    
    /// <summary>
    /// .NET interop does not carry a base interface's vtable into a derived one, so every base
    /// member is declared again with new in the same order; the slots for _NewEnum and PathRoot
    /// then come after the inherited ones.
    /// </summary>
    [ComImport, Guid ("37D89923-317A-11D4-8A3C-00104BA0B711"), InterfaceType (ComInterfaceType.InterfaceIsIUnknown), TypeLibType (TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCCreativeSelection2 : IEKCCreativeSelection {
        [MethodImpl (MethodImplOptions.InternalCall)]
        new void InitObject();
        [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.Struct)]
        new object GetItemsInSelection([In] int flags);
        [DispId (1610678274)]
        new string CurrentQueryString { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.BStr)] get; [param: In, MarshalAs (UnmanagedType.BStr)]
        [MethodImpl (MethodImplOptions.InternalCall)]
        set; }
        [DispId (1610678276)]
        new string CurrentDatabasePath { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.BStr)] get; [param: In, MarshalAs (UnmanagedType.BStr)]
        [MethodImpl (MethodImplOptions.InternalCall)]
        set; }
        [DispId (1610678278)]
        new string DatabaseFolderFieldName { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.BStr)] get; [param: In, MarshalAs (UnmanagedType.BStr)]
        [MethodImpl (MethodImplOptions.InternalCall)]
        set; }
        [DispId (1610678280)]
        new int Count { [MethodImpl (MethodImplOptions.InternalCall)]
        get; }
        [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.IDispatch)]
        new object Item([In] int index);
        /// <summary>
        /// The enumerator comes back as a raw IUnknown rather than an IEnumerator, so the caller
        /// must query it for an enumeration interface before using it.
        /// </summary>
        [DispId (1610678282)]
        object _NewEnum { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.IUnknown)] get; }
        /// <summary>
        /// Its DispId begins a range separate from the 16106782xx values of the inherited members.
        /// </summary>
        [DispId (1610743808)]
        string PathRoot { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.BStr)] get; [param: In, MarshalAs (UnmanagedType.BStr)]
        [MethodImpl (MethodImplOptions.InternalCall)]
        set; }
    }
    
    /// <summary>
    /// DispIds 1 to 7 follow the member order of the vtable form below, so the two forms expose the
    /// same operations.
    /// </summary>
    [ComImport, Guid ("F2EC5A16-C9FC-11D3-BF90-0004AC962330"), TypeLibType (TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IEKCInputDeviceMgrDisp {
        
        [DispId (1), MethodImpl (MethodImplOptions.InternalCall)]
        void InitObject();
        /// <summary>
        /// Broker objects travel as raw IUnknown pointers, so any COM object can be passed without
        /// a managed type check.
        /// </summary>
        [return: MarshalAs (UnmanagedType.Struct)]
        [DispId (2), MethodImpl (MethodImplOptions.InternalCall)]
        object GetAllBrokeredDevices([In, MarshalAs (UnmanagedType.IUnknown)] object pBrokerUnk);
        [return: MarshalAs (UnmanagedType.Struct)]
        [DispId (3), MethodImpl (MethodImplOptions.InternalCall)]
        object GetDevices([In] int flags);
        [return: MarshalAs (UnmanagedType.IUnknown)]
        [DispId (4), MethodImpl (MethodImplOptions.InternalCall)]
        object GetASpecifiedDevice([In, MarshalAs (UnmanagedType.BStr)] string classID);
        [return: MarshalAs (UnmanagedType.IUnknown)]
        [DispId (5), MethodImpl (MethodImplOptions.InternalCall)]
        object GetAnyDevice([In, MarshalAs (UnmanagedType.IUnknown)] object pBrokerUnk);
        /// <summary>
        /// The result is a plain 4-byte integer with no bool marshaling, so its meaning is left to
        /// the caller.
        /// </summary>
        [DispId (6), MethodImpl (MethodImplOptions.InternalCall)]
        int IsBroker([In, MarshalAs (UnmanagedType.IUnknown)] object pUnkBroker);
        [return: MarshalAs (UnmanagedType.BStr)]
        [DispId (7), MethodImpl (MethodImplOptions.InternalCall)]
        string GetDeviceDescString([In, MarshalAs (UnmanagedType.IUnknown)] object pBrokerUnk);
    }
    
    /// <summary>
    /// Same members as the dispatch form, in the same order; here that order fixes the vtable
    /// slots.
    /// </summary>
    [ComImport, Guid ("B84B9490-C587-11D1-801E-006008AEC83C"), TypeLibType (TypeLibTypeFlags.FOleAutomation), InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCInputDeviceMgr {
        
        [MethodImpl (MethodImplOptions.InternalCall)]
        void InitObject();
        
        [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.Struct)]
        object GetAllBrokeredDevices([In, MarshalAs (UnmanagedType.IUnknown)] object pBrokerUnk);
        [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.Struct)]
        object GetDevices([In] int flags);
        [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.IUnknown)]
        object GetASpecifiedDevice([In, MarshalAs (UnmanagedType.BStr)] string classID);
        [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.IUnknown)]
        object GetAnyDevice([In, MarshalAs (UnmanagedType.IUnknown)] object pBrokerUnk);
        [MethodImpl (MethodImplOptions.InternalCall)]
        int IsBroker([In, MarshalAs (UnmanagedType.IUnknown)] object pUnkBroker);
        [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.BStr)]
        string GetDeviceDescString([In, MarshalAs (UnmanagedType.IUnknown)] object pBrokerUnk);
    }
    
    /// <summary>
    /// UNKNOWN is 0 even though it is listed last, so default(IEKCDiwRenderingPauseType) and any
    /// uninitialized field read as UNKNOWN, not NONE, which is 1.
    /// </summary>
    public enum IEKCDiwRenderingPauseType {
        
        IEKC_RENDERPAUSE_NONE = 1, 
        IEKC_RENDERPAUSE_INSERT_FLOPPY = 2, 
        IEKC_RENDERPAUSE_REMOVE_FLOPPY = 3, 
        IEKC_RENDERPAUSE_UNKNOWN = 0,
    }
    
    /// <summary>
    /// Only Init is reachable by DispId; the kiosk manager's other members exist only on the vtable
    /// form.
    /// </summary>
    [ComImport, Guid ("2AA3EFFC-C9FB-11D3-BF90-0004AC962330"), TypeLibType (TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface IEKCKioskMgrDisp {
        [DispId (1), MethodImpl (MethodImplOptions.InternalCall)]
        void Init();
    }
    
    /// <summary>
    /// Init takes the first slot after IUnknown's, and the getters follow in declaration order.
    /// </summary>
    [ComImport, Guid ("5334F4C0-C582-11D1-801E-006008AEC83C"), InterfaceType (ComInterfaceType.InterfaceIsIUnknown), TypeLibType (TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCKioskMgr {
        [MethodImpl (MethodImplOptions.InternalCall)]
        void Init();
        
        /// <summary>
        /// Each Get property has only a getter, so the DispIds rise by one, 1610678273 through
        /// 1610678282, and every result is an untyped IUnknown that the caller must cast.
        /// </summary>
        [DispId (1610678273)]
        object GetCreativeList { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.IUnknown)] get; }
        [DispId (1610678274)]
        object GetProductList { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.IUnknown)] get; }
        [DispId (1610678275)]
        object GetInputDeviceManager { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.IUnknown)] get; }
        [DispId (1610678276)]
        object GetOutputDeviceManager { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.IUnknown)] get; }
        [DispId (1610678277)]
        object GetProductSelection { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.IUnknown)] get; }
        [DispId (1610678278)]
        object GetCreativeSelection { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.IUnknown)] get; }
        [DispId (1610678279)]
        object GetProductListDB { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.IUnknown)] get; }
        [DispId (1610678280)]
        object GetCreativeListDB { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.IUnknown)] get; }
        [DispId (1610678281)]
        object GetCreativeCatManager { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.IUnknown)] get; }
        [DispId (1610678282)]
        object GetProductCatManager { [MethodImpl (MethodImplOptions.InternalCall)]
        [return: MarshalAs (UnmanagedType.IUnknown)] get; }
    }
    
    /// <summary>
    /// It is declared before its base, which C# allows; it redeclares the base's four members with
    /// new and adds none, so its slots match the base and only the Guid differs.
    /// </summary>
    [ComImport, Guid ("9EB8A3C2-8AFF-11D4-BFAF-0004AC962330"), TypeLibType (TypeLibTypeFlags.FOleAutomation), InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCKioskCompositionSize2 : IEKCKioskCompositionSize {
        /// <summary>
        /// IndexerName makes the C# indexer compile to get_CompositionWidth, so width is read as
        /// obj[i], while the other three indexed values are read through the plain methods below.
        /// </summary>
        [IndexerName ("CompositionWidth"), DispId (1610678272)]
        new double this[[In] int index] { [MethodImpl (MethodImplOptions.InternalCall)]
        get; }
        /// <summary>
        /// C# cannot declare named indexed properties, so these accessors are written as methods
        /// marked SpecialName, keeping the get_ naming of the native property getters.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [SpecialName]
        new double get_CompositionHeight([In] int index);
        [MethodImpl (MethodImplOptions.InternalCall)]
        [SpecialName]
        new double get_XLocation([In] int index);
        [MethodImpl (MethodImplOptions.InternalCall)]
        [SpecialName]
        new double get_YLocation([In] int index);
    }
    /// <summary>
    /// Every member is a read-only indexed getter returning a double; the valid index range is not
    /// checked here.
    /// </summary>
    [ComImport, Guid ("D3A970E1-F42F-11D3-B234-0004ACC6F9E7"), TypeLibType (TypeLibTypeFlags.FOleAutomation), InterfaceType (ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCKioskCompositionSize {
        [IndexerName ("CompositionWidth"), DispId (1610678272)]
        double this[[In] int index] { [MethodImpl (MethodImplOptions.InternalCall)]
        get; }
        /// <summary>
        /// Height, X and Y take an index the same way the width indexer does.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [SpecialName]
        double get_CompositionHeight([In] int index);
        [MethodImpl (MethodImplOptions.InternalCall)]
        [SpecialName]
        double get_XLocation([In] int index);
        /// <summary>
        /// Last slot of the base, right after get_XLocation; the derived interface repeats this
        /// same order.
        /// </summary>
        [MethodImpl (MethodImplOptions.InternalCall)]
        [SpecialName]
        double get_YLocation([In] int index);
    }
}
