/*
 * Declares a managed wrapper for a COM class, so that managed code can create the class and call
 * it. The wrapper has no fields and no method bodies. Every value, such as the selected scanner,
 * the region edges, the file path or the resolution, lives in the underlying COM object, and the
 * runtime supplies each extern member by forwarding the call to that object. The same object is
 * reached through public class members and through five versioned interfaces. Each interface
 * version repeats the previous one's members in the same order and adds a few at its end.
 * Whichever interface a caller casts to, the call goes to the one underlying COM instance.
 */
namespace SelnoTo
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid makes `new TalnorioTwainScannerClass()` create the COM class
    /// registered under that CLSID instead of a managed object, so construction fails on a machine
    /// where that class is not registered. ClassInterfaceType.None stops the runtime from
    /// generating an extra class interface, so callers see only the interfaces listed here.
    /// ComSourceInterfaces takes a null-separated list of event interface names, which is why the
    /// single name ends with two null characters.
    /// </summary>
    [ComImport, TypeLibType((short) 2), Guid("5CAD6ED4-8D85-11D4-A33B-080036EAC303"), ComSourceInterfaces("SelnoTo._TalnorioTwainEvents\0\0"), ClassInterface(ClassInterfaceType.None)]
    public class TalnorioTwainScannerClass : ITalnorioTwainActiveXDisp, TalnorioTwainScanner, _TalnorioTwainEvents_Event, ITalnorioTwainActiveX, ITalnorioTwainActiveX2, ITalnorioTwainActiveX3, ITalnorioTwainActiveX4, ITalnorioTwainActiveX5, IEKCAccessTalnorioObject
    {
        /// <summary>
        /// The DispId must match the dispatch id that the COM object gives this member. Late-bound
        /// callers find the member by that number, so changing it would send their calls to another
        /// member or make them fail.
        /// </summary>
        [DispId(1)]
        public virtual extern void InitControl();
        /// <summary>
        /// Exposed as a method with a get_ prefix rather than as an indexed property, so C# callers
        /// write get_ScannerDescription(n). The returned BSTR is marshalled into a managed string.
        /// </summary>
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ScannerDescription(int lScannerNumber);
        [DispId(8)]
        public virtual extern void InitCurScanner();
        [DispId(9)]
        public virtual extern void CancelOperation();
        [DispId(11)]
        public virtual extern void ScanToBMPFileAsync();
        /// <summary>
        /// The result is marshalled as a plain IUnknown, so the caller gets a generic COM wrapper
        /// typed as object and must cast it to the interface it needs. Every versioned interface
        /// and IEKCAccessTalnorioObject declare this member with the same marshalling.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [DispId(12)]
        public virtual extern object GetTalnorioObject();
        [DispId(13)]
        public virtual extern void CloseCurScanner();
        /// <summary>
        /// The horizontal and vertical resolution lists are read through separate indexed calls,
        /// each returning a float. NumHorzResolutions and NumVertResolutions are likewise separate
        /// counts on the versioned interfaces.
        /// </summary>
        [DispId(21)]
        public virtual extern float get_IndexedHorzResolution(int index);
        [DispId(23)]
        public virtual extern float get_IndexedVertResolution(int index);
        /// <summary>
        /// The dispatch ids in this class mix hex and decimal literals: 0x1d is 29, 0x26 is 38,
        /// 0x2b is 43, 0x2d is 45, 0x33 is 51 and 0x34 is 52. Compare them as numbers when matching
        /// them against the COM type's ids.
        /// </summary>
        [DispId(0x1d)]
        public virtual extern void ScanToBMPFileSync();
        [DispId(30)]
        public virtual extern void ScanToMemorySync();
        [DispId(0x26)]
        public virtual extern void Scan();
        [DispId(0x2b)]
        public virtual extern void ResetCurScanner();
        /// <summary>
        /// The arguments run left, right, top, bottom, not the left, top, right, bottom order used
        /// by many rectangle APIs, so passing them in that other order hands the top edge over as
        /// the right edge. Example: a region from left 1 to right 5 and from top 2 to bottom 7 is
        /// SetRegionOfInterest(1, 5, 2, 7). All four values are passed in by value as floats.
        /// </summary>
        [DispId(0x2d)]
        public virtual extern void SetRegionOfInterest([In] float left, [In] float right, [In] float top, [In] float bottom);
        /// <summary>
        /// ScanAsync and ScanToMemoryAsync are public on the class, but none of the five versioned
        /// interfaces implemented below lists them. A caller holding only one of those interfaces
        /// has no member for them and needs a class reference.
        /// </summary>
        [DispId(0x33)]
        public virtual extern void ScanAsync();
        [DispId(0x34)]
        public virtual extern void ScanToMemoryAsync();

        /// <summary>
        /// The members from here on are explicit implementations, visible only after a cast. For
        /// example, ((ITalnorioTwainActiveX)scanner).CurScanner = 0 goes through this first
        /// interface version. Each one forwards to the COM object through its interface in the same
        /// way as the public members above.
        /// </summary>
        extern void ITalnorioTwainActiveX.InitControl();
        extern int ITalnorioTwainActiveX.LastError { get; }
        extern int ITalnorioTwainActiveX.NumScannerAvailable { get; }
        /// <summary>
        /// An indexed property keyed by an int and read as ((ITalnorioTwainActiveX)x)[n]. It has
        /// only a getter, and its result is marshalled from a BSTR.
        /// </summary>
        extern string ITalnorioTwainActiveX.this[int lError] { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern int ITalnorioTwainActiveX.CurScanner { get; [param: In] set; }
        extern string ITalnorioTwainActiveX.ScannerType { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern void ITalnorioTwainActiveX.InitCurScanner();
        extern void ITalnorioTwainActiveX.CancelOperation();
        extern int ITalnorioTwainActiveX.NumScannerResolutions { get; }
        extern void ITalnorioTwainActiveX.ScanToBMPFileAsync();
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object ITalnorioTwainActiveX.GetTalnorioObject();
        extern void ITalnorioTwainActiveX.CloseCurScanner();
        /// <summary>
        /// The four edge properties can each be read and written. ROIMaxHeight and ROIMaxWidth
        /// below are read-only, so the caller can read them but never assign them.
        /// </summary>
        extern float ITalnorioTwainActiveX.imageTop { get; [param: In] set; }
        extern float ITalnorioTwainActiveX.imageLeft { get; [param: In] set; }
        extern float ITalnorioTwainActiveX.imageRight { get; [param: In] set; }
        extern float ITalnorioTwainActiveX.imageBottom { get; [param: In] set; }
        extern float ITalnorioTwainActiveX.ROIMaxHeight { get; }
        extern float ITalnorioTwainActiveX.ROIMaxWidth { get; }
        extern int ITalnorioTwainActiveX.NumHorzResolutions { get; }
        extern int ITalnorioTwainActiveX.NumVertResolutions { get; }
        /// <summary>
        /// CurrentResolution has only a setter, so its value cannot be read back through this
        /// interface. The readable values are the separate VertResolution and HorzResolution
        /// properties.
        /// </summary>
        extern float ITalnorioTwainActiveX.CurrentResolution { [param: In] set; }
        extern float ITalnorioTwainActiveX.VertResolution { get; [param: In] set; }
        extern float ITalnorioTwainActiveX.HorzResolution { get; [param: In] set; }
        /// <summary>
        /// The string is marshalled as a BSTR in both directions. The setter is marked [In], so the
        /// COM side receives the value but does not send it back through the argument.
        /// </summary>
        extern string ITalnorioTwainActiveX.FileNamePath { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        extern void ITalnorioTwainActiveX.ScanToBMPFileSync();
        extern void ITalnorioTwainActiveX.ScanToMemorySync();
        extern int ITalnorioTwainActiveX.ImageHandle { get; }
        /// <summary>
        /// The value travels as the ValidGARTELIOFormat enum's underlying integer, so the managed
        /// enum values must match the numbers the COM object uses.
        /// </summary>
        extern ValidGARTELIOFormat ITalnorioTwainActiveX.CurrentFormat { get; [param: In] set; }
        /// <summary>
        /// AutoScanEnabled, DuplexEnabled and CameraEnabled are typed int, not bool, unlike the
        /// flags added in later versions. Callers therefore assign numbers to these three.
        /// </summary>
        extern int ITalnorioTwainActiveX.AutoScanEnabled { get; [param: In] set; }
        extern int ITalnorioTwainActiveX.DuplexEnabled { get; [param: In] set; }
        extern string ITalnorioTwainActiveX.Camera { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        extern int ITalnorioTwainActiveX.CameraEnabled { get; [param: In] set; }
        extern void ITalnorioTwainActiveX.Scan();
        /// <summary>
        /// The second version repeats every first-version member in the same order and appends
        /// ADHLoaded and ADHEnabled. It needs its own explicit implementations because C# treats
        /// each interface's members as distinct, even when the names match.
        /// </summary>
        extern void ITalnorioTwainActiveX2.InitControl();
        extern int ITalnorioTwainActiveX2.LastError { get; }
        extern int ITalnorioTwainActiveX2.NumScannerAvailable { get; }
        extern string ITalnorioTwainActiveX2.this[int lError] { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern int ITalnorioTwainActiveX2.CurScanner { get; [param: In] set; }
        extern string ITalnorioTwainActiveX2.ScannerType { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern void ITalnorioTwainActiveX2.InitCurScanner();
        extern void ITalnorioTwainActiveX2.CancelOperation();
        extern int ITalnorioTwainActiveX2.NumScannerResolutions { get; }
        extern void ITalnorioTwainActiveX2.ScanToBMPFileAsync();
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object ITalnorioTwainActiveX2.GetTalnorioObject();
        extern void ITalnorioTwainActiveX2.CloseCurScanner();
        extern float ITalnorioTwainActiveX2.imageTop { get; [param: In] set; }
        extern float ITalnorioTwainActiveX2.imageLeft { get; [param: In] set; }
        extern float ITalnorioTwainActiveX2.imageRight { get; [param: In] set; }
        extern float ITalnorioTwainActiveX2.imageBottom { get; [param: In] set; }
        extern float ITalnorioTwainActiveX2.ROIMaxHeight { get; }
        extern float ITalnorioTwainActiveX2.ROIMaxWidth { get; }
        extern int ITalnorioTwainActiveX2.NumHorzResolutions { get; }
        extern int ITalnorioTwainActiveX2.NumVertResolutions { get; }
        extern float ITalnorioTwainActiveX2.CurrentResolution { [param: In] set; }
        extern float ITalnorioTwainActiveX2.VertResolution { get; [param: In] set; }
        extern float ITalnorioTwainActiveX2.HorzResolution { get; [param: In] set; }
        extern string ITalnorioTwainActiveX2.FileNamePath { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        extern void ITalnorioTwainActiveX2.ScanToBMPFileSync();
        extern void ITalnorioTwainActiveX2.ScanToMemorySync();
        extern int ITalnorioTwainActiveX2.ImageHandle { get; }
        extern ValidGARTELIOFormat ITalnorioTwainActiveX2.CurrentFormat { get; [param: In] set; }
        extern int ITalnorioTwainActiveX2.AutoScanEnabled { get; [param: In] set; }
        extern int ITalnorioTwainActiveX2.DuplexEnabled { get; [param: In] set; }
        extern string ITalnorioTwainActiveX2.Camera { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        extern int ITalnorioTwainActiveX2.CameraEnabled { get; [param: In] set; }
        extern void ITalnorioTwainActiveX2.Scan();
        /// <summary>
        /// ADHLoaded has only a getter, while ADHEnabled can be read and written.
        /// </summary>
        extern bool ITalnorioTwainActiveX2.ADHLoaded { get; }
        extern bool ITalnorioTwainActiveX2.ADHEnabled { get; [param: In] set; }

        /// <summary>
        /// The third version repeats the second and appends a single set-only string property.
        /// </summary>
        extern void ITalnorioTwainActiveX3.InitControl();
        extern int ITalnorioTwainActiveX3.LastError { get; }
        extern int ITalnorioTwainActiveX3.NumScannerAvailable { get; }
        extern string ITalnorioTwainActiveX3.this[int lError] { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern int ITalnorioTwainActiveX3.CurScanner { get; [param: In] set; }
        extern string ITalnorioTwainActiveX3.ScannerType { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern void ITalnorioTwainActiveX3.InitCurScanner();
        extern void ITalnorioTwainActiveX3.CancelOperation();
        extern int ITalnorioTwainActiveX3.NumScannerResolutions { get; }
        extern void ITalnorioTwainActiveX3.ScanToBMPFileAsync();
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object ITalnorioTwainActiveX3.GetTalnorioObject();
        extern void ITalnorioTwainActiveX3.CloseCurScanner();
        extern float ITalnorioTwainActiveX3.imageTop { get; [param: In] set; }
        extern float ITalnorioTwainActiveX3.imageLeft { get; [param: In] set; }
        extern float ITalnorioTwainActiveX3.imageRight { get; [param: In] set; }
        extern float ITalnorioTwainActiveX3.imageBottom { get; [param: In] set; }
        extern float ITalnorioTwainActiveX3.ROIMaxHeight { get; }
        extern float ITalnorioTwainActiveX3.ROIMaxWidth { get; }
        extern int ITalnorioTwainActiveX3.NumHorzResolutions { get; }
        extern int ITalnorioTwainActiveX3.NumVertResolutions { get; }
        extern float ITalnorioTwainActiveX3.CurrentResolution { [param: In] set; }
        extern float ITalnorioTwainActiveX3.VertResolution { get; [param: In] set; }
        extern float ITalnorioTwainActiveX3.HorzResolution { get; [param: In] set; }
        extern string ITalnorioTwainActiveX3.FileNamePath { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        extern void ITalnorioTwainActiveX3.ScanToBMPFileSync();
        extern void ITalnorioTwainActiveX3.ScanToMemorySync();
        extern int ITalnorioTwainActiveX3.ImageHandle { get; }
        extern ValidGARTELIOFormat ITalnorioTwainActiveX3.CurrentFormat { get; [param: In] set; }
        extern int ITalnorioTwainActiveX3.AutoScanEnabled { get; [param: In] set; }
        extern int ITalnorioTwainActiveX3.DuplexEnabled { get; [param: In] set; }
        extern string ITalnorioTwainActiveX3.Camera { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        extern int ITalnorioTwainActiveX3.CameraEnabled { get; [param: In] set; }
        extern void ITalnorioTwainActiveX3.Scan();
        extern bool ITalnorioTwainActiveX3.ADHLoaded { get; }
        extern bool ITalnorioTwainActiveX3.ADHEnabled { get; [param: In] set; }
        /// <summary>
        /// This property has no getter, so the BSTR value it sends cannot be read back through any
        /// interface in this class.
        /// </summary>
        extern string ITalnorioTwainActiveX3.Avision12BitGamma { [param: MarshalAs(UnmanagedType.BStr), In] set; }

        /// <summary>
        /// The fourth version repeats the third and appends three read-write bool properties:
        /// DigitalIceEnabled, LutEnabled and SharpenEnabled.
        /// </summary>
        extern void ITalnorioTwainActiveX4.InitControl();
        extern int ITalnorioTwainActiveX4.LastError { get; }
        extern int ITalnorioTwainActiveX4.NumScannerAvailable { get; }
        extern string ITalnorioTwainActiveX4.this[int lError] { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern int ITalnorioTwainActiveX4.CurScanner { get; [param: In] set; }
        extern string ITalnorioTwainActiveX4.ScannerType { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern void ITalnorioTwainActiveX4.InitCurScanner();
        extern void ITalnorioTwainActiveX4.CancelOperation();
        extern int ITalnorioTwainActiveX4.NumScannerResolutions { get; }
        extern void ITalnorioTwainActiveX4.ScanToBMPFileAsync();
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object ITalnorioTwainActiveX4.GetTalnorioObject();
        extern void ITalnorioTwainActiveX4.CloseCurScanner();
        extern float ITalnorioTwainActiveX4.imageTop { get; [param: In] set; }
        extern float ITalnorioTwainActiveX4.imageLeft { get; [param: In] set; }
        extern float ITalnorioTwainActiveX4.imageRight { get; [param: In] set; }
        extern float ITalnorioTwainActiveX4.imageBottom { get; [param: In] set; }
        extern float ITalnorioTwainActiveX4.ROIMaxHeight { get; }
        extern float ITalnorioTwainActiveX4.ROIMaxWidth { get; }
        extern int ITalnorioTwainActiveX4.NumHorzResolutions { get; }
        extern int ITalnorioTwainActiveX4.NumVertResolutions { get; }
        extern float ITalnorioTwainActiveX4.CurrentResolution { [param: In] set; }
        extern float ITalnorioTwainActiveX4.VertResolution { get; [param: In] set; }
        extern float ITalnorioTwainActiveX4.HorzResolution { get; [param: In] set; }
        extern string ITalnorioTwainActiveX4.FileNamePath { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        extern void ITalnorioTwainActiveX4.ScanToBMPFileSync();
        extern void ITalnorioTwainActiveX4.ScanToMemorySync();
        extern int ITalnorioTwainActiveX4.ImageHandle { get; }
        extern ValidGARTELIOFormat ITalnorioTwainActiveX4.CurrentFormat { get; [param: In] set; }
        extern int ITalnorioTwainActiveX4.AutoScanEnabled { get; [param: In] set; }
        extern int ITalnorioTwainActiveX4.DuplexEnabled { get; [param: In] set; }
        extern string ITalnorioTwainActiveX4.Camera { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        extern int ITalnorioTwainActiveX4.CameraEnabled { get; [param: In] set; }
        extern void ITalnorioTwainActiveX4.Scan();
        extern bool ITalnorioTwainActiveX4.ADHLoaded { get; }
        extern bool ITalnorioTwainActiveX4.ADHEnabled { get; [param: In] set; }
        extern string ITalnorioTwainActiveX4.Avision12BitGamma { [param: MarshalAs(UnmanagedType.BStr), In] set; }
        extern bool ITalnorioTwainActiveX4.DigitalIceEnabled { get; [param: In] set; }
        extern bool ITalnorioTwainActiveX4.LutEnabled { get; [param: In] set; }
        extern bool ITalnorioTwainActiveX4.SharpenEnabled { get; [param: In] set; }

        /// <summary>
        /// The fifth version repeats the fourth and is the only versioned interface here that has
        /// ResetCurScanner. Code holding an earlier interface must cast to this one or call the
        /// public ResetCurScanner on the class.
        /// </summary>
        extern void ITalnorioTwainActiveX5.InitControl();
        extern int ITalnorioTwainActiveX5.LastError { get; }
        extern int ITalnorioTwainActiveX5.NumScannerAvailable { get; }
        extern string ITalnorioTwainActiveX5.this[int lError] { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern int ITalnorioTwainActiveX5.CurScanner { get; [param: In] set; }
        extern string ITalnorioTwainActiveX5.ScannerType { [return: MarshalAs(UnmanagedType.BStr)] get; }
        extern void ITalnorioTwainActiveX5.InitCurScanner();
        extern void ITalnorioTwainActiveX5.CancelOperation();
        extern int ITalnorioTwainActiveX5.NumScannerResolutions { get; }
        extern void ITalnorioTwainActiveX5.ScanToBMPFileAsync();
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object ITalnorioTwainActiveX5.GetTalnorioObject();
        extern void ITalnorioTwainActiveX5.CloseCurScanner();
        extern float ITalnorioTwainActiveX5.imageTop { get; [param: In] set; }
        extern float ITalnorioTwainActiveX5.imageLeft { get; [param: In] set; }
        extern float ITalnorioTwainActiveX5.imageRight { get; [param: In] set; }
        extern float ITalnorioTwainActiveX5.imageBottom { get; [param: In] set; }
        extern float ITalnorioTwainActiveX5.ROIMaxHeight { get; }
        extern float ITalnorioTwainActiveX5.ROIMaxWidth { get; }
        extern int ITalnorioTwainActiveX5.NumHorzResolutions { get; }
        extern int ITalnorioTwainActiveX5.NumVertResolutions { get; }
        extern float ITalnorioTwainActiveX5.CurrentResolution { [param: In] set; }
        extern float ITalnorioTwainActiveX5.VertResolution { get; [param: In] set; }
        extern float ITalnorioTwainActiveX5.HorzResolution { get; [param: In] set; }
        extern string ITalnorioTwainActiveX5.FileNamePath { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        extern void ITalnorioTwainActiveX5.ScanToBMPFileSync();
        extern void ITalnorioTwainActiveX5.ScanToMemorySync();
        extern int ITalnorioTwainActiveX5.ImageHandle { get; }
        extern ValidGARTELIOFormat ITalnorioTwainActiveX5.CurrentFormat { get; [param: In] set; }
        extern int ITalnorioTwainActiveX5.AutoScanEnabled { get; [param: In] set; }
        extern int ITalnorioTwainActiveX5.DuplexEnabled { get; [param: In] set; }
        extern string ITalnorioTwainActiveX5.Camera { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        extern int ITalnorioTwainActiveX5.CameraEnabled { get; [param: In] set; }
        extern void ITalnorioTwainActiveX5.Scan();
        extern bool ITalnorioTwainActiveX5.ADHLoaded { get; }
        extern bool ITalnorioTwainActiveX5.ADHEnabled { get; [param: In] set; }
        extern string ITalnorioTwainActiveX5.Avision12BitGamma { [param: MarshalAs(UnmanagedType.BStr), In] set; }
        extern bool ITalnorioTwainActiveX5.DigitalIceEnabled { get; [param: In] set; }
        extern bool ITalnorioTwainActiveX5.LutEnabled { get; [param: In] set; }
        extern bool ITalnorioTwainActiveX5.SharpenEnabled { get; [param: In] set; }
        /// <summary>
        /// This member sits at the end of the fifth version's list, after all the members it shares
        /// with the fourth version.
        /// </summary>
        extern void ITalnorioTwainActiveX5.ResetCurScanner();
        /// <summary>
        /// IEKCAccessTalnorioObject contributes only this member. Its IUnknown marshalling matches
        /// GetTalnorioObject on the class, so a caller that needs only that object can hold this
        /// one narrow interface.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        extern object IEKCAccessTalnorioObject.GetTalnorioObject();
    }
}
