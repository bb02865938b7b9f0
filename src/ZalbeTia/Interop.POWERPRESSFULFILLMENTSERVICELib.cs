/*
 * Declares interop types for exchange with an unmanaged fulfillment service: a result-code enum
 * and two fixed-layout structures, the second embedding an OUTPUT_RENDERER_DEVICE_CHARACTERISTICS
 * value. Sequential layout, 4-byte packing and fixed array lengths make the marshaled layout
 * depend on field order, field types and array sizes, so none of these can change without also
 * changing the native side.
 */
namespace ZalbeTia
{
    using System;
    using System.Runtime.InteropServices;

    // Enums
    public enum gartelioFulfillmentCode
    {
        /// <summary>
        /// Explicit values let managed and native code exchange these codes as plain integers.
        /// </summary>
        gartelioFulfillmentSuccess = 0x00000000,
        gartelioFulfillmentError = 0x00000001,
        gartelioFulfillmentCancelled = 0x00000002,
        gartelioFulfillmentUnknown = 0x00000003
    }

    // Structures
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_GartelioKioskFulfillmentService_0002_0164_0067
    {
        /// <summary>
        /// A ByValArray is marshaled inline, so any array assigned here must have exactly SizeConst
        /// elements or marshaling fails.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public ushort[] wpDeviceModel;
        public uint dwHorizontalPixelsRequired;
        public uint dwVerticalPixelsRequired;
        public COM_UNITOFMEASURE ResolutionUnit;
        public float fVerticalDots;
        public float fHorizontalDots;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 513)]
        public ushort[] wpColorProfile;
        public ValidGARTELIOFormat ImageFormat;
        public float fHorizontalOversprayAmount;
        public ODC_PAGE_OVERSPRAY_UNIT HorizontalOversprayUnits;
        public float fVerticalOversprayAmount;
        public ODC_PAGE_OVERSPRAY_UNIT VerticalOversprayUnits;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public OUTPUT_DEVICE_CAPABILITIES[] Capabilities;
        public uint dwNumCapabilities;
        public COM_ROTATION ImageSweepOrientation;
        /// <summary>
        /// A 4-byte int keeps this flag's marshaled size fixed, independent of how a bool would be
        /// marshaled.
        /// </summary>
        public int bVAxisMirror;
        /// <summary>
        /// These bytes are part of the marshaled size and must also be allocated at their full 1024
        /// length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] reserved;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_GartelioKioskFulfillmentService_0002_0164_0068
    {
        public Guid JobID;
        public uint PageID;
        public uint ImageID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public ushort[] ClientJobString;
        public uint dwEventCookie;
        public uint dwErrorCookie;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public byte[] RenderID;
        public uint dwRenderIDBytes;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1025)]
        public ushort[] wpImageFilePath;
        public float fHorizontalOutputSize;
        public float fVerticalOutputSize;
        public COM_UNITOFMEASURE PageDimensionUnits;
        public COM_ROTATION Rotation;
        public int bOverspray;
        /// <summary>
        /// ComAliasName is metadata only; the nested structure is still marshaled inline.
        /// </summary>
        [ComAliasName("ZalbeTia.OUTPUT_RENDERER_DEVICE_CHARACTERISTICS")]
        public OUTPUT_RENDERER_DEVICE_CHARACTERISTICS DeviceCharacteristics;
        public int bHAxisMirrored;
        public int bVAxisMirrored;
        public int bNegatePixels;
        public uint dwBarCodeNumber;
        /// <summary>
        /// Like the first structure's reserved field, this array must be allocated at its full
        /// length of 1008 elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1008)]
        public byte[] reserved;
    }
}
