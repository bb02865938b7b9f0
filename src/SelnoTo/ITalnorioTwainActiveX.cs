/*
 * Declares the managed view of a native COM interface for driving a scanner or camera: pick a
 * device, set the image region, resolution, output path and format, then scan to a file or to
 * memory. Because the interface is IUnknown-based, calls bind by vtable slot in declaration order,
 * not by name or DispId. Every member must therefore keep its exact position and signature, since
 * adding, removing or reordering one shifts every later slot and sends calls to the wrong native
 * method.
 */
namespace SelnoTo {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid makes a cast of the native object query it for this interface ID,
    /// and the cast throws InvalidCastException if the object does not implement it.
    /// </summary>
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("5CAD6ED0-8D85-11D4-A33B-080036EAC303")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface ITalnorioTwainActiveX {

        void InitControl();

        [DispId(1610678273)]
        int LastError { get; }

        [DispId(1610678274)]
        int NumScannerAvailable { get; }

        /// <summary>
        /// IndexerName names the indexer's accessor get_LastErrorString, so callers write obj[code]
        /// while the slot matches a parameterized property taking an error number.
        /// </summary>
        [DispId(1610678275)]
        [IndexerName("LastErrorString")]
        string this[
        [MarshalAs(UnmanagedType.I4)] [In()] int lError] {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Declared as a plain method because C# cannot declare a named property that takes an
        /// argument, but it still fills that accessor's vtable slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ScannerDescription(
        [MarshalAs(UnmanagedType.I4)] [In()] int lScannerNumber);

        [DispId(1610678277)]
        int CurScanner {
            get;
            [param: MarshalAs(UnmanagedType.I4)]
            [param: In()]
            set;
        }

        [DispId(1610678279)]
        string ScannerType {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        void InitCurScanner();

        void CancelOperation();

        [DispId(1610678282)]
        int NumScannerResolutions { get; }

        void ScanToBMPFileAsync();

        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetTalnorioObject();

        void CloseCurScanner();

        [DispId(1610678286)]
        float imageTop {
            get;
            [param: In()]
            set;
        }

        [DispId(1610678288)]
        float imageLeft {
            get;
            [param: In()]
            set;
        }

        [DispId(1610678290)]
        float imageRight {
            get;
            [param: In()]
            set;
        }

        [DispId(1610678292)]
        float imageBottom {
            get;
            [param: In()]
            set;
        }

        [DispId(1610678294)]
        float ROIMaxHeight { get; }

        [DispId(1610678295)]
        float ROIMaxWidth { get; }

        [DispId(1610678296)]
        int NumHorzResolutions { get; }

        float get_IndexedHorzResolution(
        [MarshalAs(UnmanagedType.I4)] [In()] int index);

        [DispId(1610678298)]
        int NumVertResolutions { get; }

        float get_IndexedVertResolution(
        [MarshalAs(UnmanagedType.I4)] [In()] int index);

        /// <summary>
        /// Only a setter is declared, so no getter slot is reserved here and the value cannot be
        /// read back through this interface.
        /// </summary>
        [DispId(1610678300)]
        float CurrentResolution {
            [param: In()]
            set;
        }

        [DispId(1610678301)]
        float VertResolution {
            get;
            [param: In()]
            set;
        }

        [DispId(1610678303)]
        float HorzResolution {
            get;
            [param: In()]
            set;
        }

        /// <summary>
        /// The BStr marshaling converts between managed strings and COM BSTRs, and the marshaler
        /// frees the returned BSTR after copying it.
        /// </summary>
        [DispId(1610678305)]
        string FileNamePath {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        void ScanToBMPFileSync();

        void ScanToMemorySync();

        [DispId(1610678309)]
        int ImageHandle { get; }

        [DispId(1610678310)]
        ValidGARTELIOFormat CurrentFormat {
            get;
            [param: In()]
            set;
        }

        [DispId(1610678312)]
        int AutoScanEnabled {
            get;
            [param: In()]
            set;
        }

        [DispId(1610678314)]
        int DuplexEnabled {
            get;
            [param: In()]
            set;
        }

        [DispId(1610678316)]
        string Camera {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1610678318)]
        int CameraEnabled {
            get;
            [param: In()]
            set;
        }

        /// <summary>
        /// Scan is the last slot of this interface, and ITalnorioTwainActiveX2 repeats every slot
        /// up to here before adding its own.
        /// </summary>
        void Scan();
    }
}
