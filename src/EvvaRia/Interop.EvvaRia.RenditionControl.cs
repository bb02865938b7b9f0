/*
 * Declares managed views of COM interfaces that an unmanaged component implements, so .NET code
 * can cast a runtime-callable wrapper to one of them and call into the component. Each interface
 * is ComImport with a fixed GUID, which the runtime passes to QueryInterface when the cast is
 * made. Each derives from IUnknown, so a call goes through the native vtable slot given by the
 * member's position in the declaration, counted after IUnknown's three methods. Strings cross as
 * BSTRs. No method uses PreserveSig, so a declared return value is the native method's hidden
 * out-value, and a failing HRESULT surfaces as an exception.
 */
namespace EvvaRia
{
    /// <summary>
    /// The GUID must match the one the component answers to for this interface; otherwise
    /// QueryInterface fails and the cast throws InvalidCastException.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("EC767809-B20F-4B27-9CC9-026D3E16BCB2")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComImport()]
    public interface IEKCRenditionCookie {
        /// <summary>
        /// The string goes in as an in-only BSTR; a null string marshals as a null BSTR, so how
        /// null is treated is decided on the native side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetProductCookie([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrProductCookie) ;
        
        /// <summary>
        /// With no PreserveSig, the native method is called with a hidden out BSTR, and the runtime
        /// turns it into the returned string, or throws if the HRESULT reports failure.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetProductCookie() ;
    }
    
    /// <summary>
    /// Has one method, which sits in the first slot after the three IUnknown methods and hands back
    /// a stream object.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("13E1E8A0-B6BD-4DBE-86B5-AB6438DD6F5E")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComImport()]
    public interface IEKCRenditionPersist {
        /// <summary>
        /// Both flags marshal as VARIANT_BOOL by default in COM interop, so true crosses as -1 and
        /// false as 0; the returned interface pointer is wrapped by the runtime as IStream.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        IStream PersistRenditionToStream([System.Runtime.InteropServices.InAttribute()] bool bIncludeClsid, [System.Runtime.InteropServices.InAttribute()] bool bCloneAnyImgChains) ;
    }
    
    [System.Runtime.InteropServices.GuidAttribute("46719F4C-E888-45F5-935D-4513632338C8")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComImport()]
    public interface IEKCRenditionPriority {
        /// <summary>
        /// A short goes in and a short comes out, both 16-bit. A larger value needs an explicit
        /// cast in C#, which wraps silently in unchecked code: (short)40000 becomes -25536.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short ChangeRenditionPriority([System.Runtime.InteropServices.InAttribute()] short nRenditionPriority) ;
    }
    
    /// <summary>
    /// Three methods are followed by five read-only properties, and each getter takes its own slot.
    /// The slots therefore run InitiateFulfill, ContinueFulfill, Cancel, then the getters from
    /// OrderId to RemainingOutputCount, and reordering them moves calls onto other native methods.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("F74C8470-8006-494A-97BB-27DC848AFDA6")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComImport()]
    public interface IEKCStagedOutputRendition {
        /// <summary>
        /// pUnk is marshaled as a raw IUnknown pointer, so any COM-visible object can be passed.
        /// refiid crosses as a BSTR string rather than a Guid structure, so the caller supplies the
        /// interface id as text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void InitiateFulfill([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnk, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string refiid, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string OrderId) ;
        
        /// <summary>
        /// MagicCookie is a plain 32-bit int passed by value; nothing on the managed side ties it
        /// to earlier calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ContinueFulfill([System.Runtime.InteropServices.InAttribute()] int MagicCookie) ;
        
        /// <summary>
        /// Has no arguments and no return value, so a failing HRESULT, raised as an exception, is
        /// its only way to report a problem.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Cancel() ;
        
        /// <summary>
        /// DispIds are recorded for type-library tools only. On an IUnknown-based interface the
        /// runtime calls the getter through its vtable slot, so changing a DispId does not change
        /// which native method runs.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678275)]
        string OrderId {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get ;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610678276)]
        int RemainingPrepCycles {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get ;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610678277)]
        int TotalPrepCycles {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get ;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610678278)]
        int TotalOutputCount {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get ;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610678279)]
        int RemainingOutputCount {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get ;
        }
    }
    
    /// <summary>
    /// InitTemplateFromFile passes a path as a BSTR and GetTemplateFilePath returns a BSTR. They
    /// fill the first two slots after IUnknown, in that order.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("6FA9A640-98AC-11D1-A00C-00609753E52B")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComImport()]
    public interface IEKCTemplateControl {
        /// <summary>
        /// The path is not checked here; whether a relative or missing path fails is decided by the
        /// component, and a failure HRESULT becomes an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void InitTemplateFromFile([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFullPath) ;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetTemplateFilePath() ;
    }
    
    /// <summary>
    /// Every per-hole getter takes the same int id, and GetTextHoleId turns a name into such an
    /// int. A caller can therefore look a hole up by name and then read its geometry, colours, font
    /// and text. NumTextHoles is declared first, so it takes the first slot after IUnknown.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("C4B6AF1A-F040-11D3-BF97-0004AC962330")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComImport()]
    public interface IEKCTextHoleInfo {
        [System.Runtime.InteropServices.DispIdAttribute(1610678272)]
        int NumTextHoles {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get ;
        }
        
        /// <summary>
        /// Geometry comes back as 32-bit floats, one call per value, so reading a full origin,
        /// width and height takes four calls through the wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetTextHoleXOrigin([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetTextHoleYOrigin([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetTextHoleWidth([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetTextHoleHeight([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetTextHoleName([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        /// <summary>
        /// Returns a VARIANT, which the runtime converts to whatever managed object matches its
        /// contents; the declared type is object, so the caller must check or cast the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object GetAllTextHoleNames() ;
        
        /// <summary>
        /// The channel getters are declared red, blue, green rather than red, green, blue. That
        /// order fixes their slots, so sorting them would send each call to a different native
        /// method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetTextHoleFgRed([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetTextHoleFgBlue([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetTextHoleFgGreen([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetTextHoleBgRed([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetTextHoleBgBlue([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetTextHoleBgGreen([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetTextHoleFontName([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float GetTextHoleJustification([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        /// <summary>
        /// The three style getters return bool, which COM interop reads as a VARIANT_BOOL retval: 0
        /// becomes false and any other value true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool GetTextItalic([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool GetTextBold([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool GetTextUnderline([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        ImxOrientation GetTextOrientation([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetCurrentText([System.Runtime.InteropServices.InAttribute()] int nTextHoleId) ;
        
        /// <summary>
        /// This is the only member here that maps a name to an id. A name the component does not
        /// recognise is handled on the native side, either through the returned int or a failing
        /// HRESULT that throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetTextHoleId([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string Name) ;
    }
    
    /// <summary>
    /// Extends IImxCreativeMgmt in C#, but the runtime builds this interface's vtable only from the
    /// members declared here. The base members are reached by casting the same object to
    /// IImxCreativeMgmt, which makes its own QueryInterface call.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("C6EE45C6-096E-11D4-BF9A-0004AC962330")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComImport()]
    public interface IImxCreativeMgmt2 : IImxCreativeMgmt {
        /// <summary>
        /// A read-write property takes two consecutive slots, getter then setter.
        /// CreativeSizeExtension therefore uses two slots, and CreativeBackgroundColor starts after
        /// both.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678272)]
        string CreativeSizeExtension {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get ;
            // The setter passes the value as an in-only BSTR; assigning null sends a null BSTR.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set ;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610678274)]
        ImxColorSpace CreativeBackgroundColor {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get ;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610678275)]
        string CreativeFileName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get ;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            set ;
        }
        
        /// <summary>
        /// Both accessors marshal bool as VARIANT_BOOL, so the getter and setter each take a slot
        /// in that order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610678277)]
        bool UseCreativeCrop {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get ;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: System.Runtime.InteropServices.InAttribute()]
            set ;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610678279)]
        ImxCreativeType CreativeType {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get ;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610678280)]
        string CreativeBaseName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get ;
        }
        
        /// <summary>
        /// Name, Id and priority are read-only and declared last, so they take the final three
        /// slots. Their DispIds come from a different range than the members above, but dispatch
        /// goes by position, not by DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743808)]
        string Name {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get ;
        }
        
        [System.Runtime.InteropServices.DispIdAttribute(1610743809)]
        string Id {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get ;
        }
        
        /// <summary>
        /// The lower-case name is the one C# callers must use; renaming it would not change its
        /// vtable slot.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610743810)]
        int priority {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get ;
        }
    }
    
    /// <summary>
    /// Unlike the other interfaces here it has no TypeLibType flag, but it is still IUnknown-based,
    /// so its three methods map in order to the three slots after IUnknown.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("F3EA7000-1C98-11D2-970B-080009DBE8E9")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComImport()]
    public interface IImxImaWrapper {
        /// <summary>
        /// FRestricted only marks the method as restricted in type-library terms; managed code can
        /// still call it, and it returns a plain int.
        /// </summary>
        [System.Runtime.InteropServices.TypeLibFuncAttribute(System.Runtime.InteropServices.TypeLibFuncFlags.FRestricted)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetImaTransform() ;
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetDisplayName() ;
        
        /// <summary>
        /// The native out GUID comes back as a System.Guid struct, so each call yields its own
        /// value, and comparing two results uses Guid equality over all 16 bytes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        System.Guid GetInstanceGuid() ;
    }
    
    [System.Runtime.InteropServices.GuidAttribute("FA3ACB50-991D-11D3-9752-0004ACC6F9E0")]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FOleAutomation)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [System.Runtime.InteropServices.ComImport()]
    public interface IImxPrepMgmt {
        /// <summary>
        /// brkPoint and numElements go in by value. values is passed as a pointer to one double,
        /// which the runtime copies into the caller's variable after the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AddPreFilterBreakPoint([System.Runtime.InteropServices.InAttribute()] double brkPoint, [System.Runtime.InteropServices.InAttribute()] int numElements, out double values) ;
        
        /// <summary>
        /// Has no arguments or return value; any effect on breakpoints already added is decided by
        /// the component.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ClearPrefilters() ;
        
        /// <summary>
        /// newVal is passed by value as an ImxOrientation, the same type that GetTextOrientation
        /// returns for a text hole.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RotateComp([System.Runtime.InteropServices.InAttribute()] ImxOrientation newVal) ;
    }
}
