/*
 * Extends the scanner interface under a second interface ID, adding two boolean properties after
 * all the original members. COM interop does not carry a base interface's vtable layout into a
 * derived one. Each base member is therefore redeclared with new, in the same order and with the
 * same marshaling, so that ADHLoaded and ADHEnabled land in the slots right after Scan. A caller
 * casts the native object to this type to reach the extra properties, and an object that lacks
 * this interface ID supports only the base interface.
 */
namespace SelnoTo {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The separate Guid is what a cast queries. Inheriting from ITalnorioTwainActiveX lets an
    /// instance be used where the base is expected, while the redeclarations below set the vtable
    /// used for calls made through this type.
    /// </summary>
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("2728193D-8B3F-11D5-9310-0004AC45795E")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface ITalnorioTwainActiveX2 : ITalnorioTwainActiveX {

        /// <summary>
        /// The redeclarations start here and must mirror the base declaration member for member,
        /// because a missing, extra or reordered one would shift ADHLoaded and ADHEnabled onto the
        /// wrong native slots.
        /// </summary>
        new void InitControl();

        [DispId(1610678273)]
        new int LastError { get; }

        [DispId(1610678274)]
        new int NumScannerAvailable { get; }

        /// <summary>
        /// The same IndexerName keeps the accessor named get_LastErrorString so it lines up with
        /// the base interface's slot.
        /// </summary>
        [DispId(1610678275)]
        [IndexerName("LastErrorString")]
        new string this[
        [MarshalAs(UnmanagedType.I4)] [In()] int lError] {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [return: MarshalAs(UnmanagedType.BStr)]
        new string get_ScannerDescription(
        [MarshalAs(UnmanagedType.I4)] [In()] int lScannerNumber);

        [DispId(1610678277)]
        new int CurScanner {
            get;
            [param: MarshalAs(UnmanagedType.I4)]
            [param: In()]
            set;
        }

        [DispId(1610678279)]
        new string ScannerType {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        new void InitCurScanner();

        new void CancelOperation();

        [DispId(1610678282)]
        new int NumScannerResolutions { get; }

        new void ScanToBMPFileAsync();

        [return: MarshalAs(UnmanagedType.IUnknown)]
        new object GetTalnorioObject();

        new void CloseCurScanner();

        [DispId(1610678286)]
        new float imageTop {
            get;
            [param: In()]
            set;
        }

        [DispId(1610678288)]
        new float imageLeft {
            get;
            [param: In()]
            set;
        }

        [DispId(1610678290)]
        new float imageRight {
            get;
            [param: In()]
            set;
        }

        [DispId(1610678292)]
        new float imageBottom {
            get;
            [param: In()]
            set;
        }

        [DispId(1610678294)]
        new float ROIMaxHeight { get; }

        [DispId(1610678295)]
        new float ROIMaxWidth { get; }

        [DispId(1610678296)]
        new int NumHorzResolutions { get; }

        new float get_IndexedHorzResolution(
        [MarshalAs(UnmanagedType.I4)] [In()] int index);

        [DispId(1610678298)]
        new int NumVertResolutions { get; }

        new float get_IndexedVertResolution(
        [MarshalAs(UnmanagedType.I4)] [In()] int index);

        /// <summary>
        /// This property stays write-only to match the base, since adding a getter would insert a
        /// slot and shift every member after it.
        /// </summary>
        [DispId(1610678300)]
        new float CurrentResolution {
            [param: In()]
            set;
        }

        [DispId(1610678301)]
        new float VertResolution {
            get;
            [param: In()]
            set;
        }

        [DispId(1610678303)]
        new float HorzResolution {
            get;
            [param: In()]
            set;
        }

        [DispId(1610678305)]
        new string FileNamePath {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        new void ScanToBMPFileSync();

        new void ScanToMemorySync();

        [DispId(1610678309)]
        new int ImageHandle { get; }

        [DispId(1610678310)]
        new ValidGARTELIOFormat CurrentFormat {
            get;
            [param: In()]
            set;
        }

        [DispId(1610678312)]
        new int AutoScanEnabled {
            get;
            [param: In()]
            set;
        }

        [DispId(1610678314)]
        new int DuplexEnabled {
            get;
            [param: In()]
            set;
        }

        [DispId(1610678316)]
        new string Camera {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1610678318)]
        new int CameraEnabled {
            get;
            [param: In()]
            set;
        }

        /// <summary>
        /// Scan closes the copied base layout, and every member below is new to this interface.
        /// </summary>
        new void Scan();

        /// <summary>
        /// ADHLoaded has only a getter, so it takes a single slot, followed by the getter and then
        /// the setter of ADHEnabled.
        /// </summary>
        [DispId(1610743808)]
        bool ADHLoaded { get; }

        [DispId(1610743809)]
        bool ADHEnabled {
            get;
            [param: In()]
            set;
        }
    }
}
