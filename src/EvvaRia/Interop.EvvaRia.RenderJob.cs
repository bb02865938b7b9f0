/*
 * Describes one render job as a fixed-layout structure passed through COM interop, carrying
 * identifiers, output settings and inline fixed-size buffers.
 */
using System;
using System.Runtime.InteropServices;

namespace EvvaRia
{
    /// <summary>
    /// Sequential layout with 4-byte packing makes field order and types set the native offsets, so
    /// reordering, adding or resizing any field shifts everything after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct __MIDL___MIDL_itf_StickerPics_0002_0164_0068
    {
        public Guid JobID;
        public uint PageID;
        public uint ImageID;
        /// <summary>
        /// ByValArray fields are embedded inline with SizeConst elements rather than as pointers,
        /// so these counts are part of the layout.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512, ArraySubType = (UnmanagedType)80)]
        public ushort[] ClientJobString;
        public uint dwEventCookie;
        public uint dwErrorCookie;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100, ArraySubType = (UnmanagedType)80)]
        public byte[] RenderID;
        public uint dwRenderIDBytes;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1025, ArraySubType = (UnmanagedType)80)]
        public ushort[] wpImageFilePath;
        public float fHorizontalOutputSize;
        public float fVerticalOutputSize;
        public COM_UNITOFMEASURE PageDimensionUnits;
        public COM_ROTATION Rotation;
        public int bOverspray;
        [ComAliasName("EvvaRia.OUTPUT_RENDERER_DEVICE_CHARACTERISTICS")]
        public OUTPUT_RENDERER_DEVICE_CHARACTERISTICS DeviceCharacteristics;
        public int bHAxisMirrored;
        public int bVAxisMirrored;
        public int bNegatePixels;
        public uint dwBarCodeNumber;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1008, ArraySubType = (UnmanagedType)80)]
        public byte[] reserved;
    }
}
