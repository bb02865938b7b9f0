/*
 * Declares managed views of native COM interfaces and fixed-layout structures, so the runtime can
 * call into native objects and pass job and device data by value. Each interface is
 * IUnknown-based, so calls are built from declaration order. Each struct uses sequential layout,
 * whose field order, packing and array lengths must match the native definitions byte for byte.
 * OUTPUT_RENDER_JOB_INFO embeds OUTPUT_RENDERER_DEVICE_CHARACTERISTICS inline, and both hold the
 * enums declared below as 4-byte integers. PersistRenditionToStream returns the IStream declared
 * here, which builds on ISequentialStream.
 */
namespace ZalbeTia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Methods of an IUnknown-based interface map to vtable slots in declaration order, so
    /// reordering, inserting or removing a member shifts every later call to the wrong native
    /// function.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FOleAutomation), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("EC767809-B20F-4B27-9CC9-026D3E16BCB2")]
    public interface IEKCRenditionCookie
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetProductCookie([In, MarshalAs(UnmanagedType.BStr)] string bstrProductCookie);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProductCookie();
    }

    [ComImport, Guid("13E1E8A0-B6BD-4DBE-86B5-AB6438DD6F5E"), TypeLibType(TypeLibTypeFlags.FOleAutomation), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCRenditionPersist
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IStream PersistRenditionToStream([In] bool bIncludeClsid, [In] bool bCloneAnyImgChains);
    }

    [ComImport, Guid("46719F4C-E888-45F5-935D-4513632338C8"), TypeLibType(TypeLibTypeFlags.FOleAutomation), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCRenditionPriority
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        short ChangeRenditionPriority([In] short nRenditionPriority);
    }

    [ComImport, Guid("F74C8470-8006-494A-97BB-27DC848AFDA6"), TypeLibType(TypeLibTypeFlags.FOleAutomation), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEKCStagedOutputRendition
    {
        /// <summary>
        /// pUnk is passed as a raw IUnknown pointer for whatever object is given, while refiid and
        /// OrderId both cross as BSTRs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void InitiateFulfill([In, MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In, MarshalAs(UnmanagedType.BStr)] string refiid, [In, MarshalAs(UnmanagedType.BStr)] string OrderId);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ContinueFulfill([In] int MagicCookie);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Cancel();
        /// <summary>
        /// The property getters take the vtable slots after Cancel, in the order written; the
        /// DispId values do not change that order for an IUnknown-based interface.
        /// </summary>
        [DispId(0x60010003)]
        string OrderId { [MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(0x60010004)]
        int RemainingPrepCycles { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x60010005)]
        int TotalPrepCycles { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x60010006)]
        int TotalOutputCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
        [DispId(0x60010007)]
        int RemainingOutputCount { [MethodImpl(MethodImplOptions.InternalCall)] get; }
    }

    [ComImport, Guid("4668ECF0-9687-11D5-A413-00104B752B31"), TypeLibType(TypeLibTypeFlags.FOleAutomation), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFSDummy
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void XXXX([In, ComAliasName("ZalbeTia.OUTPUT_RENDERER_DEVICE_CHARACTERISTICS")] OUTPUT_RENDERER_DEVICE_CHARACTERISTICS x);
    }

    /// <summary>
    /// Pack=4 caps field alignment at 4 bytes, and every ByValArray is marshaled as an inline
    /// fixed-length block. An array whose length differs from its SizeConst makes marshaling throw,
    /// so callers must allocate each array at exactly its declared size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct OUTPUT_RENDERER_DEVICE_CHARACTERISTICS
    {
        /// <summary>
        /// 0x20 is 32 ushort elements, so this block takes 64 bytes inline.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x20)]
        public ushort[] wpDeviceModel;
        public uint dwHorizontalPixelsRequired;
        public uint dwVerticalPixelsRequired;
        public COM_UNITOFMEASURE ResolutionUnit;
        public float fVerticalDots;
        public float fHorizontalDots;
        /// <summary>
        /// 0x201 is 513 ushort elements, which is 1026 bytes inline.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x201)]
        public ushort[] wpColorProfile;
        public ValidGARTELIOFormat ImageFormat;
        public float fHorizontalOversprayAmount;
        public ODC_PAGE_OVERSPRAY_UNIT HorizontalOversprayUnits;
        public float fVerticalOversprayAmount;
        public ODC_PAGE_OVERSPRAY_UNIT VerticalOversprayUnits;
        /// <summary>
        /// Each OUTPUT_DEVICE_CAPABILITIES element is an int-backed enum, so the 100 entries occupy
        /// 400 bytes inline.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=100)]
        public OUTPUT_DEVICE_CAPABILITIES[] Capabilities;
        public uint dwNumCapabilities;
        public COM_ROTATION ImageSweepOrientation;
        public int bVAxisMirror;
        /// <summary>
        /// 0x400 is 1024 trailing bytes that keep the struct at its native size; this array must be
        /// allocated at full length like the other fixed arrays.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x400)]
        public byte[] reserved;
    }

    /// <summary>
    /// The same Pack=4 and fixed-array rules apply as in the device characteristics struct.
    /// DeviceCharacteristics is copied inline rather than referenced, so its whole size counts
    /// toward this layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct OUTPUT_RENDER_JOB_INFO
    {
        public Guid JobID;
        public uint PageID;
        public uint ImageID;
        /// <summary>
        /// 0x200 is 512 ushort elements, which is 1024 bytes inline.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x200)]
        public ushort[] ClientJobString;
        public uint dwEventCookie;
        public uint dwErrorCookie;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=100)]
        public byte[] RenderID;
        public uint dwRenderIDBytes;
        /// <summary>
        /// 0x401 is 1025 ushort elements, which is 2050 bytes inline.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x401)]
        public ushort[] wpImageFilePath;
        public float fHorizontalOutputSize;
        public float fVerticalOutputSize;
        public COM_UNITOFMEASURE PageDimensionUnits;
        public COM_ROTATION Rotation;
        public int bOverspray;
        [ComAliasName("ZalbeTia.OUTPUT_RENDERER_DEVICE_CHARACTERISTICS")]
        public OUTPUT_RENDERER_DEVICE_CHARACTERISTICS DeviceCharacteristics;
        public int bHAxisMirrored;
        public int bVAxisMirrored;
        public int bNegatePixels;
        public uint dwBarCodeNumber;
        /// <summary>
        /// 0x3f0 is 1008 trailing bytes, allocated at full length like every other fixed array in
        /// the struct.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x3f0)]
        public byte[] reserved;
    }

    /// <summary>
    /// COM interop does not carry inherited interface methods into the derived vtable. RemoteRead
    /// and RemoteWrite are therefore declared again, first, to fill the slots that come from
    /// ISequentialStream before IStream's own methods.
    /// </summary>
    [ComImport, Guid("0000000C-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IStream : ISequentialStream
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoteRead(out byte pv, [In] uint cb, out uint pcbRead);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoteWrite([In] ref byte pv, [In] uint cb, out uint pcbWritten);
        /// <summary>
        /// dlibMove is a signed _LARGE_INTEGER, so a seek can move backward from the origin, while
        /// the new position comes back unsigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoteSeek([In] _LARGE_INTEGER dlibMove, [In] uint dwOrigin, out _ULARGE_INTEGER plibNewPosition);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetSize([In] _ULARGE_INTEGER libNewSize);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoteCopyTo([In, MarshalAs(UnmanagedType.Interface)] IStream pstm, [In] _ULARGE_INTEGER cb, out _ULARGE_INTEGER pcbRead, out _ULARGE_INTEGER pcbWritten);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Commit([In] uint grfCommitFlags);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Revert();
        [MethodImpl(MethodImplOptions.InternalCall)]
        void LockRegion([In] _ULARGE_INTEGER libOffset, [In] _ULARGE_INTEGER cb, [In] uint dwLockType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void UnlockRegion([In] _ULARGE_INTEGER libOffset, [In] _ULARGE_INTEGER cb, [In] uint dwLockType);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Stat(out tagSTATSTG pstatstg, [In] uint grfStatFlag);
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Clone([MarshalAs(UnmanagedType.Interface)] out IStream ppstm);
    }

    /// <summary>
    /// The values are set explicitly because the native side reads the raw integer: the listing
    /// order does not matter, but changing a number does.
    /// </summary>
    public enum ODC_PAGE_OVERSPRAY_UNIT
    {
        ODC_OVERSPRAY_PERCENT = 1,
        ODC_OVERSPRAY_PIXELS = 0
    }

    /// <summary>
    /// Entries are listed alphabetically rather than by value; the values run from 0 to 13 and,
    /// like the other enums, travel as 4-byte integers.
    /// </summary>
    public enum OUTPUT_DEVICE_CAPABILITIES
    {
        ODC_ADDRESSABLE_BUFFER = 5,
        ODC_BACKGROUND_COLOR = 7,
        ODC_CENTER = 4,
        ODC_CLEAR_BUFFER = 6,
        ODC_HORIZONTAL_MIRROR = 12,
        ODC_NEGATE = 13,
        ODC_NONE = 0,
        ODC_OVERSPRAY = 1,
        ODC_RESIZE = 2,
        ODC_ROTATE_180 = 9,
        ODC_ROTATE_270 = 10,
        ODC_ROTATE_90 = 8,
        ODC_SHARPEN = 3,
        ODC_VERTICAL_MIRROR = 11
    }

    /// <summary>
    /// Values run without gaps from 0 to 35, so any integer outside that range has no name here.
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
        TALNORIO_DIB_NO_HEADER = 35
    }

    /// <summary>
    /// This is a 64-bit value split into two 32-bit halves, low first. Combine it as
    /// ((ulong)dwHighDateTime &lt;&lt; 32) | dwLowDateTime; for example, high 1 and low 2 give
    /// 4294967298.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct _FILETIME
    {
        public uint dwLowDateTime;
        public uint dwHighDateTime;
    }

    /// <summary>
    /// Wrapping the 64-bit value in a struct with Pack=8 keeps it 8-byte aligned when it is
    /// embedded or passed by value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _LARGE_INTEGER
    {
        public long QuadPart;
    }

    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct _ULARGE_INTEGER
    {
        public ulong QuadPart;
    }
}
