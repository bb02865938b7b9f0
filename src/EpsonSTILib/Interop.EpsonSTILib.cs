/*
 * Declares the managed view of a COM scanner control and the types that travel with it. Calls go
 * out through a dual interface, which offers a control setup call, scan calls in file, memory,
 * clipboard, sync and async forms, cancellation and a region setting. A separate dispatch-only
 * interface describes the callbacks the control raises: progress, start, completion and error. The
 * four delegates copy those callback signatures for handlers on the managed side. The enum lists
 * numeric image format codes.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EpsonSTILib
{
    /// <summary>
    /// Because this interface is dual, the order of its methods sets the slots that early-bound
    /// calls use. Late-bound calls instead go by each DispId. Reordering members or changing an id
    /// would send calls to the wrong entry.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("745A9098-8196-4AD3-8369-D8D028B1B2D9")]
    public interface IEpsonSTIActiveXDisp
    {
        /// <summary>
        /// InternalCall with Runtime code type leaves the body to the runtime, which forwards each
        /// call through COM.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        void InitControl();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)]
        void InitCurScanner();
        /// <summary>
        /// The BStr return is marshaled into a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(7)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ScannerDescription(int lCamNumber);
        /// <summary>
        /// The result comes back as a raw IUnknown in an object, so callers must cast it to
        /// whatever interface they need.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(30)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetTalnorioObject();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x1f)]
        void ScanToBMPFileSync();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x20)]
        void ScanToMemorySync();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x21)]
        void ScanToBMPFileAsync();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x22)]
        void ScanToMemoryAsync();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x23)]
        void ScanToClipboardAsync();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x24)]
        void CancelOperation();
        /// <summary>
        /// The parameter order is left, right, top, bottom, not left, top, right, bottom, so
        /// callers must follow it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x26)]
        void SetRegionOfInterest(float left, float right, float top, float bottom);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(40)]
        void ResetCurScanner();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x2c)]
        void Scan();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x2d)]
        void ScanAsync();
    }

    /// <summary>
    /// Each member carries an explicit number so it stays equal to the code on the COM side.
    /// Members must not be renumbered or reordered.
    /// </summary>
    public enum ValidEKCFormat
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
        TALNORIO_DIB_NO_HEADER = 35
    }

    /// <summary>
    /// This is a pure IDispatch interface, so callbacks are matched by DispId alone and member
    /// order does not matter here.
    /// </summary>
    [ComImport, Guid("93F98333-C143-4788-AE31-3805FB89B0C9"), TypeLibType(TypeLibTypeFlags.FDispatchable), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _EpsonSTIEvents
    {
        /// <summary>
        /// PreserveSig keeps the signature as declared, so no HRESULT is turned into an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        void Progress([In] short sPercent);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)]
        void OperationStart();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)]
        void OperationComplete();
        /// <summary>
        /// The negative id lies in the range reserved for standard dispatch members. Description
        /// and CancelDisplay are passed by ref, so a handler can hand new values back to the
        /// control.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(-608)]
        void Error(short Number, [MarshalAs(UnmanagedType.BStr)] ref string Description, int Scode, [MarshalAs(UnmanagedType.BStr)] string Source, [MarshalAs(UnmanagedType.BStr)] string HelpFile, int HelpContext, ref bool CancelDisplay);
    }

    /// <summary>
    /// This delegate must match the Error callback parameter for parameter, including the ref and
    /// BStr marshaling, or handlers cannot be wired to it.
    /// </summary>
    [ComVisible(false)]
    public delegate void _EpsonSTIEvents_ErrorEventHandler(short Number, [MarshalAs(UnmanagedType.BStr)] ref string Description, int Scode, [MarshalAs(UnmanagedType.BStr)] string Source, [MarshalAs(UnmanagedType.BStr)] string HelpFile, int HelpContext, ref bool CancelDisplay);

    [ComVisible(false)]
    public delegate void _EpsonSTIEvents_OperationCompleteEventHandler();

    [ComVisible(false)]
    public delegate void _EpsonSTIEvents_OperationStartEventHandler();

    /// <summary>
    /// The progress value arrives as a 16-bit short, as in the Progress callback.
    /// </summary>
    [ComVisible(false)]
    public delegate void _EpsonSTIEvents_ProgressEventHandler([In] short sPercent);
}
