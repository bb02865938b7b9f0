/*
 * Declares managed views of a COM scanning control so C# code can call it: an IUnknown-based
 * vtable interface, a dual dispatch interface, an accessor interface, an image-format enumeration,
 * an event dispinterface and matching delegate types. A caller casts a COM object to one of these
 * interfaces. The runtime then forwards each call to the object, marshaling BStr strings, IUnknown
 * objects and enum values as the attributes state. The enum is the type of CurrentFormat. The
 * event interface is the callback shape for progress, start and completion notifications. Warning
 * CS1591 (missing XML docs) is suppressed for every declaration here and restored at the end.
 */
#pragma warning disable CS1591

namespace SelnoTo
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Vtable interface deriving from ITalnorioTwainActiveX4. The runtime does not lay out
    /// inherited members of a ComImport interface in the derived vtable, so members are redeclared
    /// here with new, and their order is their slot order. Reordering, inserting or dropping a
    /// member shifts every later slot and sends calls to the wrong native method.
    /// </summary>
    [ComImport()]
    [Guid("77E0213E-168F-49C2-8828-7F86ACF36186")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITalnorioTwainActiveX5 : ITalnorioTwainActiveX4
    {
        /// <summary>
        /// InternalCall means there is no managed body; the runtime dispatches to the COM object.
        /// Being first after the three IUnknown methods, this takes the first custom slot, and
        /// position rather than name decides what runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void InitControl();
    
        /// <summary>
        /// Calls through this IUnknown-based interface go by vtable slot; the DispId only
        /// identifies the member by number.
        /// </summary>
        [DispId(1610678273)]
        new int LastError
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    
        [DispId(1610678274)]
        new int NumScannerAvailable
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    
        /// <summary>
        /// Exposed as a C# indexer, iface[code], whose accessor IndexerName names
        /// get_LastErrorString. The returned BStr is turned into a managed string. Only the getter
        /// is declared, so it fills one slot.
        /// </summary>
        [DispId(1610678275)]
        [IndexerName("LastErrorString")]
        new string this[int lError]
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// A parameterized getter written as a SpecialName method, because C# cannot declare a
        /// named property taking an argument. It still occupies exactly one vtable slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        new string get_ScannerDescription(int lScannerNumber);

        /// <summary>
        /// Read/write property: the getter and setter take two consecutive slots, getter first, so
        /// both must stay declared in this order. [param: In] marshals the value into the call
        /// only.
        /// </summary>
        [DispId(1610678277)]
        new int CurScanner
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    
        [DispId(1610678279)]
        new string ScannerType
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void InitCurScanner();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void CancelOperation();
        
        [DispId(1610678282)]
        new int NumScannerResolutions
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void ScanToBMPFileAsync();

        /// <summary>
        /// Returns the native object as a plain IUnknown-backed object. To use it, cast it to a
        /// ComImport interface, which makes the runtime QueryInterface for that interface's Guid; a
        /// failed query throws InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        new object GetTalnorioObject();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void CloseCurScanner();
        
        /// <summary>
        /// The four image edges are separate float get/set pairs here. SetRegionOfInterest on the
        /// dispatch interface takes the same four values in one call.
        /// </summary>
        [DispId(1610678286)]
        new float imageTop
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    
        [DispId(1610678288)]
        new float imageLeft
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    
        [DispId(1610678290)]
        new float imageRight
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    
        [DispId(1610678292)]
        new float imageBottom
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    
        /// <summary>
        /// ROIMaxHeight and ROIMaxWidth are read-only, each filling a single getter slot.
        /// </summary>
        [DispId(1610678294)]
        new float ROIMaxHeight
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    
        [DispId(1610678295)]
        new float ROIMaxWidth
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    
        [DispId(1610678296)]
        new int NumHorzResolutions
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The parameter name is only a label; the int type and the slot position are what the
        /// native call depends on.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        new float get_IndexedHorzResolution(int __MIDL__ITalnorioTwainActiveX0000);
        
        [DispId(1610678298)]
        new int NumVertResolutions
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        new float get_IndexedVertResolution(int index);
        
        /// <summary>
        /// Set-only: no getter is declared, so this property fills one slot, unlike the get/set
        /// pairs around it.
        /// </summary>
        [DispId(1610678300)]
        new float CurrentResolution
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    
        [DispId(1610678301)]
        new float VertResolution
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    
        [DispId(1610678303)]
        new float HorzResolution
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [DispId(1610678305)]
        new string FileNamePath
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void ScanToBMPFileSync();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void ScanToMemorySync();
        
        /// <summary>
        /// Declared as int, so the value crosses as a 32-bit integer in every process bitness.
        /// </summary>
        [DispId(1610678309)]
        new int ImageHandle
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    
        /// <summary>
        /// Typed as ValidGARTELIOFormat, which marshals as its underlying int. Any int can come
        /// back from the getter, including values with no named member.
        /// </summary>
        [DispId(1610678310)]
        new ValidGARTELIOFormat CurrentFormat
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    
        /// <summary>
        /// AutoScanEnabled, DuplexEnabled and CameraEnabled are plain int, so callers pass the
        /// integer itself. The bool properties further down marshal with the COM interop default
        /// for bool, VARIANT_BOOL.
        /// </summary>
        [DispId(1610678312)]
        new int AutoScanEnabled
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    
        [DispId(1610678314)]
        new int DuplexEnabled
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    
        [DispId(1610678316)]
        new string Camera
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    
        [DispId(1610678318)]
        new int CameraEnabled
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        new void Scan();
        
        [DispId(1610743808)]
        new bool ADHLoaded
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    
        [DispId(1610743809)]
        new bool ADHEnabled
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }

        /// <summary>
        /// Set-only string property: one slot, taking a BStr marshaled in only.
        /// </summary>
        [DispId(1610809344)]
        new string Avision12BitGamma
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In, MarshalAs(UnmanagedType.BStr)]
            set;
        }
    
        [DispId(1610874880)]
        new bool DigitalIceEnabled
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    
        [DispId(1610874882)]
        new bool LutEnabled
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
    
        [DispId(1610874884)]
        new bool SharpenEnabled
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            set;
        }
        
        /// <summary>
        /// The last slot of this interface. Any member added must match the native slot order;
        /// appending after this one leaves every earlier slot unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        new void ResetCurScanner();
    }
    
    /// <summary>
    /// Dual interface, flagged FDispatchable and FDual, with no InterfaceType attribute, so the
    /// runtime's default dual treatment applies. Only methods are declared, each tagged with the
    /// DispId that identifies it to IDispatch callers.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    [Guid("5CAD6ED1-8D85-11D4-A33B-080036EAC303")]
    public interface ITalnorioTwainActiveXDisp
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void InitControl();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ScannerDescription(int lScannerNumber);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8)]
        void InitCurScanner();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        void CancelOperation();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(11)]
        void ScanToBMPFileAsync();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(12)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetTalnorioObject();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(13)]
        void CloseCurScanner();
        
        /// <summary>
        /// Shares its name and signature with the vtable interface's getter but is a separate
        /// declaration identified here by DispId 21.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(21)]
        float get_IndexedHorzResolution(int __MIDL__ITalnorioTwainActiveXDisp0000);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(23)]
        float get_IndexedVertResolution(int index);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(29)]
        void ScanToBMPFileSync();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(30)]
        void ScanToMemorySync();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(38)]
        void Scan();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(43)]
        void ResetCurScanner();
        
        /// <summary>
        /// The parameters go left, right, top, bottom rather than left, top, right, bottom. A
        /// region spanning x 1.0 to 5.0 and y 0.5 to 3.0 is passed as (1.0f, 5.0f, 0.5f, 3.0f);
        /// swapping the middle two would send a right edge of 0.5.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(45)]
        void SetRegionOfInterest([In] float left, [In] float right, [In] float top, [In] float bottom);
        
        /// <summary>
        /// ScanAsync and ScanToMemoryAsync appear only on this dispatch interface, not on the
        /// vtable interface above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(51)]
        void ScanAsync();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(52)]
        void ScanToMemoryAsync();
    }
    
    /// <summary>
    /// A single-method IUnknown interface: any object that supports it yields the same kind of
    /// IUnknown-backed object as GetTalnorioObject on the control. Cast the result to a ComImport
    /// interface before use.
    /// </summary>
    [Guid("4D199CA0-EE74-11D1-8024-006008AEC83C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComImport()]
    public interface IEKCAccessTalnorioObject
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetTalnorioObject();
    }
    
    /// <summary>
    /// The values are explicit and run contiguously from 0 to 35. They cross COM as int, so
    /// renumbering or reordering members changes what the control receives. For example, setting
    /// CurrentFormat to TALNORIO_BMP sends 23.
    /// </summary>
    public enum ValidGARTELIOFormat
    {
        
        TALNORIO_DIB = 0,
        
        TALNORIO_PHOTOCD_YCC = 1,
        
        TALNORIO_RGB_PLANAR_8BITPERCHANNEL = 2,
        
        TALNORIO_RGB_PIXEL_8BITPERCHANNEL = 3,
        
        TALNORIO_RGB_PIXEL_12BITPERCHANNEL = 4,
        
        TALNORIO_CMY_PLANAR_8BITPERCHANNEL = 5,
        
        TALNORIO_CMY_PIXEL_8BITPERCHANNEL = 6,
        
        TALNORIO_CMYK_PLANAR_8BITPERCHANNEL = 7,
        
        TALNORIO_CMYK_PIXEL_8BITPERCHANNEL = 8,
        
        TALNORIO_CMYK_LINE_1BITPERCHANNEL = 9,
        
        TALNORIO_INTERLEAVED_YCC_8BITPERCHANNEL_WITHCOMIMAGEHEADER = 10,
        
        TALNORIO_PLANAR_YCC_8BITPERCHANNEL_WITHCOMIMAGEHEADER = 11,
        
        TALNORIO_CMY_LINE_1BITPERCHANNEL = 12,
        
        TALNORIO_JPEG = 13,
        
        TALNORIO_FLASHPIX = 14,
        
        TALNORIO_HSTC_YCC = 15,
        
        TALNORIO_RGB_PIXEL_10BITPERCHANNEL = 16,
        
        TALNORIO_OS2_DIB = 17,
        
        TALNORIO_WAV = 18,
        
        TALNORIO_RGB_LINE_8BITPERCHANNEL = 19,
        
        TALNORIO_NON_NATIVE = 20,
        
        TALNORIO_EI100_TIF = 21,
        
        TALNORIO_NCC_ORDER_FILE = 22,
        
        TALNORIO_BMP = 23,
        
        TALNORIO_RGB_PIXEL_14BITPERCHANNEL = 24,
        
        TALNORIO_RGB_LINE_12BITPERCHANNEL = 25,
        
        TALNORIO_RGBA_PIXEL_12BITPERCHANNEL = 26,
        
        TALNORIO_RGB_PIXEL_16BITPERCHANNEL = 27,
        
        TALNORIO_YCRCB = 28,
        
        TALNORIO_RGB_PLANAR_12BITPERCHANNEL = 29,
        
        TALNORIO_TIFF = 30,
        
        TALNORIO_BGR_PLANAR_8BITPERCHANNEL = 31,
        
        TALNORIO_ADOBERGB = 32,
        
        TALNORIO_RGB_STRIP_8BITPERCHANNEL = 33,
        
        TALNORIO_ADOBERGB_STRIP_8BITPERCHANNEL = 34,
        
        TALNORIO_DIB_NO_HEADER = 35,
    }
    
    /// <summary>
    /// Source dispinterface: the control calls these methods on a sink through IDispatch using
    /// DispIds 1, 2 and 3, so the ids, not the names, route each callback. PreserveSig stops the
    /// runtime from translating a failure HRESULT into an exception on these calls.
    /// </summary>
    [Guid("5CAD6ED5-8D85-11D4-A33B-080036EAC303")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _TalnorioTwainEvents
    {
        /// <summary>
        /// sPercent is a 16-bit short passed in only. Nothing here limits its range, so a handler
        /// receives whatever the control sends.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Progress([In] short sPercent);
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OperationStart();
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void OperationComplete();
    }
    
    /// <summary>
    /// The three delegates mirror the event methods one to one: same parameters, void return. A
    /// handler can therefore be invoked with exactly the arguments the event receives.
    /// ComVisible(false) keeps these delegate types from being exposed to COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void _TalnorioTwainEvents_ProgressEventHandler([In] short sPercent);
    
    [ComVisible(false)]
    public delegate void _TalnorioTwainEvents_OperationStartEventHandler();
    
    [ComVisible(false)]
    public delegate void _TalnorioTwainEvents_OperationCompleteEventHandler();
}

#pragma warning restore CS1591
