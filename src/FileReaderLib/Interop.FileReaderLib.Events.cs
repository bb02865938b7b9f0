/*
 * Describes the data shapes and event contract of a COM file reader. The structs with Pack=4 each
 * carry a buffer length, usually an element count, and a raw pointer whose contents must be read
 * with Marshal methods. The enum fixes the integer image-format codes, and _FileReaderEvents with
 * its four delegates describes the progress, start, complete and error callbacks. Warning CS1591
 * for missing documentation is turned off for this file and restored at its end.
 */
#pragma warning disable CS1591

namespace FileReaderLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Pack=4 keeps the pointer 4-byte aligned, so after the two uints it sits at offset 8, giving
    /// 12 bytes on 32-bit and 16 on 64-bit. ComConversionLoss marks that the pointed-to type is
    /// reduced to IntPtr, so elements must be read from native memory with Marshal methods.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [ComConversionLoss()]
    public struct RESPAIRARRAY
    {
        public uint dwBufferLength;
        public uint dwNumElements;
        [ComConversionLoss()]
        [ComAliasName("FileReaderLib.RESPAIR")]
        public System.IntPtr pResPairBuffer;
    }

    /// <summary>
    /// Every member has an explicit value because the integer, not the name, is what crosses to the
    /// server; keep the numbers unchanged when editing.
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
    
    [ComImport()]
    [Guid("05BA4BAC-0C23-11D2-8029-006008AEC83C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _FileReaderEvents
    {
        /// <summary>
        /// PreserveSig keeps each callback's signature exactly as declared instead of reshaping it
        /// around an HRESULT.
        /// </summary>
        [PreserveSig]
        [DispId(1)]
        void Progress([In] short sPercent);

        [PreserveSig]
        [DispId(2)]
        void OperationStart();

        [PreserveSig]
        [DispId(3)]
        void OperationComplete();

        /// <summary>
        /// DispId -608 is the standard dispatch id for an error event. Description and
        /// CancelDisplay are by ref, so a handler can change them and the new values go back to the
        /// caller.
        /// </summary>
        [PreserveSig]
        [DispId(-608)]
        void Error(short Number, [MarshalAs(UnmanagedType.BStr)] ref string Description, int Scode, [MarshalAs(UnmanagedType.BStr)] string Source, [MarshalAs(UnmanagedType.BStr)] string HelpFile, int HelpContext, ref bool CancelDisplay);
    }

    /// <summary>
    /// These delegates match the event methods one for one, with the same ref parameters;
    /// ComVisible(false) keeps them out of what COM sees.
    /// </summary>
    [ComVisible(false)]
    public delegate void _FileReaderEvents_ErrorEventHandler(short Number, [MarshalAs(UnmanagedType.BStr)] ref string Description, int Scode, [MarshalAs(UnmanagedType.BStr)] string Source, [MarshalAs(UnmanagedType.BStr)] string HelpFile, int HelpContext, ref bool CancelDisplay);

    [ComVisible(false)]
    public delegate void _FileReaderEvents_OperationCompleteEventHandler();

    [ComVisible(false)]
    public delegate void _FileReaderEvents_OperationStartEventHandler();

    [ComVisible(false)]
    public delegate void _FileReaderEvents_ProgressEventHandler([In] short sPercent);
   
    /// <summary>
    /// With Pack=4 the pointer follows the uint at offset 4, so the struct is 8 bytes on 32-bit and
    /// 12 on 64-bit. The bytes behind pBuffer must be copied with Marshal.Copy to use them in
    /// managed code.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [ComConversionLoss()]
    public struct BYTEARRAY
    {
        public uint dwBufferLength;
        [ComConversionLoss()]
        public System.IntPtr pBuffer;
    }

    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [ComConversionLoss()]
    public struct GARTELIOFormatArray
    {
        public uint dwBufferLength;
        public uint dwNumElements;
        [ComConversionLoss()]
        public System.IntPtr pAvailImageFormats;
    }

    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [ComConversionLoss()]
    public struct COM_UNITOFMEASUREARRAY
    {
        public uint dwBufferLength;
        public uint dwNumElements;
        [ComConversionLoss()]
        public System.IntPtr pdwBuffer;
    }

    /// <summary>
    /// Two uints and no pointer, 8 bytes on any platform, so it marshals without conversion.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_FileReader_0002_0164_0017
    {
        public uint dwVert;
        public uint dwHorz;
    }

    /// <summary>
    /// Same fields, layout and RESPAIR alias on the pointer as RESPAIRARRAY.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    [ComConversionLoss()]
    public struct __MIDL___MIDL_itf_FileReader_0002_0164_0018
    {
        public uint dwBufferLength;
        public uint dwNumElements;
        [ComConversionLoss()]
        [ComAliasName("FileReaderLib.RESPAIR")]
        public System.IntPtr pResPairBuffer;
    }
}
#pragma warning restore CS1591
