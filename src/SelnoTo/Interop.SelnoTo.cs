/*
 * Declares two managed views of a COM scanning control's custom IUnknown-based interfaces, so .NET
 * code can reach it through early-bound vtable calls. ITalnorioTwainActiveX4 derives from
 * ITalnorioTwainActiveX3, repeats all of its members in the same order, and then adds three bool
 * switches at the end. No member has a body: the runtime builds the call stubs from the
 * attributes, and each member's position in its interface fixes the native slot it calls. Strings
 * cross as BSTRs, and the single object return crosses as a raw IUnknown reference.
 */
namespace SelnoTo
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    
    
    /// <summary>
    /// With ComImport and Guid, casting a COM object to this interface makes the runtime call
    /// QueryInterface for this IID, and the cast throws InvalidCastException if the object refuses
    /// it. InterfaceIsIUnknown means calls go straight through the vtable, so the DispId values
    /// below are not used to route them here.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [Guid("E9D7A970-D900-11D5-9344-0004AC45795E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITalnorioTwainActiveX3 : ITalnorioTwainActiveX2
    {
        
        /// <summary>
        /// Members without a DispId, like this one, still take a vtable slot. Removing, reordering
        /// or inserting any member shifts every later slot, and calls then land on the wrong native
        /// function.
        /// </summary>
        void InitControl();
        
        [DispId(0x60010001)]
        int LastError { get; }
        
        [DispId(0x60010002)]
        int NumScannerAvailable { get; }
        
        /// <summary>
        /// C# callers write control[code] to read this, while IndexerName exposes it to other .NET
        /// languages as LastErrorString. The BSTR result is copied into a managed string and then
        /// freed by the marshaler.
        /// </summary>
        [IndexerName("LastErrorString")]
        [DispId(0x60010003)]
        string this[int lError]
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Declared as an ordinary method taking the scanner number, because C# cannot declare a
        /// named indexed property. The BSTR result is converted to a managed string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ScannerDescription(int lScannerNumber);
        
        [DispId(0x60010005)]
        int CurScanner
        {
            get;
            // [In] marks the value as passed inward only, so nothing is copied back to the caller
            // after the set.
            [param: In()]
            set;
        }
        
        [DispId(0x60010007)]
        string ScannerType
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        void InitCurScanner();
        
        void CancelOperation();
        
        [DispId(0x6001000a)]
        int NumScannerResolutions { get; }
        
        void ScanToBMPFileAsync();
        
        /// <summary>
        /// The raw IUnknown comes back wrapped in a runtime callable wrapper typed as object. A
        /// caller casts it to a specific interface, and that cast performs its own QueryInterface.
        /// Marshal.ReleaseComObject releases the reference early if the caller does not want to
        /// wait for the wrapper to be collected.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetTalnorioObject();
        
        void CloseCurScanner();
        
        [DispId(0x6001000e)]
        float imageTop
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x60010010)]
        float imageLeft
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x60010012)]
        float imageRight
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x60010014)]
        float imageBottom
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x60010016)]
        float ROIMaxHeight { get; }
        
        [DispId(0x60010017)]
        float ROIMaxWidth { get; }
        
        [DispId(0x60010018)]
        int NumHorzResolutions { get; }
        
        /// <summary>
        /// The parameter name does not affect the call. Only the int type and the position of the
        /// parameter reach the native side.
        /// </summary>
        float get_IndexedHorzResolution(int __MIDL__ITalnorioTwainActiveX0000);
        
        [DispId(0x6001001a)]
        int NumVertResolutions { get; }
        
        float get_IndexedVertResolution(int index);
        
        /// <summary>
        /// This property has only a setter, so it takes one slot. Adding a getter would insert a
        /// slot and shift every member after it.
        /// </summary>
        [DispId(0x6001001c)]
        float CurrentResolution
        {
            [param: In()]
            set;
        }
        
        [DispId(0x6001001d)]
        float VertResolution
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x6001001f)]
        float HorzResolution
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x60010021)]
        string FileNamePath
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        void ScanToBMPFileSync();
        
        void ScanToMemorySync();
        
        /// <summary>
        /// Read as a plain 32-bit int. The marshaler does no handle conversion or ownership
        /// tracking on it.
        /// </summary>
        [DispId(0x60010025)]
        int ImageHandle { get; }
        
        /// <summary>
        /// The enum crosses the boundary as its underlying integer value, with no name or range
        /// check.
        /// </summary>
        [DispId(0x60010026)]
        ValidGARTELIOFormat CurrentFormat
        {
            get;
            [param: In()]
            set;
        }
        
        /// <summary>
        /// This flag and the other int flags are passed as 4-byte integers. The bool members
        /// further down marshal by default as VARIANT_BOOL, so the two kinds cannot be swapped in a
        /// signature without changing what the native side reads.
        /// </summary>
        [DispId(0x60010028)]
        int AutoScanEnabled
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x6001002a)]
        int DuplexEnabled
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x6001002c)]
        string Camera
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(0x6001002e)]
        int CameraEnabled
        {
            get;
            [param: In()]
            set;
        }
        
        void Scan();
        
        [DispId(0x60020000)]
        bool ADHLoaded { get; }
        
        [DispId(0x60020001)]
        bool ADHEnabled
        {
            get;
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Write-only. The managed string is converted to a BSTR for the duration of the call.
        /// </summary>
        [DispId(0x60030000)]
        string Avision12BitGamma
        {
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
    }
    
    /// <summary>
    /// Has its own IID. The runtime does not merge inherited interface slots into a derived
    /// ComImport interface's vtable, so every member of ITalnorioTwainActiveX3 is declared again
    /// here, first and in the same order. These redeclarations hide the inherited ones, so calls
    /// through a variable of this type use this interface's vtable.
    /// </summary>
    [ComImport()]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [Guid("71B6ABDD-A8A3-44DA-B18D-1A10B17CC8AE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITalnorioTwainActiveX4 : ITalnorioTwainActiveX3
    {
        
        /// <summary>
        /// This starts the repeated block. Everything from here through Avision12BitGamma must
        /// match ITalnorioTwainActiveX3 member for member in order and signature.
        /// </summary>
        void InitControl();
        
        [DispId(0x60010001)]
        int LastError { get; }
        
        [DispId(0x60010002)]
        int NumScannerAvailable { get; }
        
        [IndexerName("LastErrorString")]
        [DispId(0x60010003)]
        string this[int lError]
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ScannerDescription(int lScannerNumber);
        
        [DispId(0x60010005)]
        int CurScanner
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x60010007)]
        string ScannerType
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        void InitCurScanner();
        
        void CancelOperation();
        
        [DispId(0x6001000a)]
        int NumScannerResolutions { get; }
        
        void ScanToBMPFileAsync();
        
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetTalnorioObject();
        
        void CloseCurScanner();
        
        [DispId(0x6001000e)]
        float imageTop
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x60010010)]
        float imageLeft
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x60010012)]
        float imageRight
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x60010014)]
        float imageBottom
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x60010016)]
        float ROIMaxHeight { get; }
        
        [DispId(0x60010017)]
        float ROIMaxWidth { get; }
        
        [DispId(0x60010018)]
        int NumHorzResolutions { get; }
        
        float get_IndexedHorzResolution(int __MIDL__ITalnorioTwainActiveX0000);
        
        [DispId(0x6001001a)]
        int NumVertResolutions { get; }
        
        float get_IndexedVertResolution(int index);
        
        [DispId(0x6001001c)]
        float CurrentResolution
        {
            [param: In()]
            set;
        }
        
        [DispId(0x6001001d)]
        float VertResolution
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x6001001f)]
        float HorzResolution
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x60010021)]
        string FileNamePath
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        void ScanToBMPFileSync();
        
        void ScanToMemorySync();
        
        [DispId(0x60010025)]
        int ImageHandle { get; }
        
        [DispId(0x60010026)]
        ValidGARTELIOFormat CurrentFormat
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x60010028)]
        int AutoScanEnabled
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x6001002a)]
        int DuplexEnabled
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x6001002c)]
        string Camera
        {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        [DispId(0x6001002e)]
        int CameraEnabled
        {
            get;
            [param: In()]
            set;
        }
        
        void Scan();
        
        [DispId(0x60020000)]
        bool ADHLoaded { get; }
        
        [DispId(0x60020001)]
        bool ADHEnabled
        {
            get;
            [param: In()]
            set;
        }
        
        [DispId(0x60030000)]
        string Avision12BitGamma
        {
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// The members new to this interface begin here, in slots after the repeated block. Casting
        /// an object that does not support this IID to ITalnorioTwainActiveX4 throws, so use is or
        /// as to test for support first.
        /// </summary>
        [DispId(0x60040000)]
        bool DigitalIceEnabled
        {
            get;
            [param: In()]
            set;
        }
        
        /// <summary>
        /// A property with both accessors takes two slots, one per accessor. Adding or removing an
        /// accessor shifts SharpenEnabled below it.
        /// </summary>
        [DispId(0x60040002)]
        bool LutEnabled
        {
            get;
            [param: In()]
            set;
        }
        
        /// <summary>
        /// As the last member, this is the only one that can be followed by newly appended members
        /// without shifting an existing slot.
        /// </summary>
        [DispId(0x60040004)]
        bool SharpenEnabled
        {
            get;
            [param: In()]
            set;
        }
    }
}
