/*
 * Declares a second COM interface, under its own GUID, for reading and also writing a product's
 * layout, output and rendering settings. It repeats the first interface's members in the same
 * order but gives many of them setters, which moves the slot positions. Members from
 * ExportFileName on are new: the export file name, pause flags before and after rendering, a
 * render scale factor, an output rendition class id, multi-job copying, paper cut type and a
 * ribbon bar code. Slots follow declaration order, so the member order must match the COM
 * definition exactly.
 */
namespace EvvaRia
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Same attribute flags as the first interface but a different GUID, so the runtime asks the
    /// COM object for this interface separately through QueryInterface. An object that only
    /// supports the first GUID fails that cast.
    /// </summary>
    [ComImport, TypeLibType((short) 0x100), Guid("EAB8B37A-115B-11D4-BF9B-0004AC962330"), InterfaceType((short) 1)]
    public interface IEKCProductInformation2
    {
        /// <summary>
        /// As in the first interface, the hole lists arrive as VARIANTs unpacked to object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAllImageHoles();
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAllTextHoles();
        [DispId(0x60010002)]
        int NumImageHoles { [DispId(0x60010002)] get; }
        [DispId(0x60010003)]
        int NumTextHoles { [DispId(0x60010003)] get; }
        float GetImageHoleXOrigin([In] int nImageHoleId);
        float GetImageHoleYOrigin([In] int nImageHoleId);
        float GetImageHoleWidth([In] int nImageHoleId);
        float GetImageHoleHeight([In] int nImageHoleId);
        /// <summary>
        /// OverSpray gains a setter here, so from this property on, every slot sits one or more
        /// positions later than in the first interface. The two interfaces cannot stand in for each
        /// other.
        /// </summary>
        [DispId(0x60010008)]
        bool OverSpray { [DispId(0x60010008)] get; [param: In] [DispId(0x60010008)] set; }
        [DispId(0x60010009)]
        int MediaId { [DispId(0x60010009)] get; [param: In] [DispId(0x60010009)] set; }
        [DispId(0x6001000a)]
        float DefaultCropBoxRatio { [DispId(0x6001000a)] get; [param: In] [DispId(0x6001000a)] set; }
        [DispId(0x6001000b)]
        float OutputResolution { [DispId(0x6001000b)] get; [param: In] [DispId(0x6001000b)] set; }
        [DispId(0x6001000c)]
        int NumImages { [DispId(0x6001000c)] get; }
        [DispId(0x6001000d)]
        float PageWidth { [DispId(0x6001000d)] get; }
        [DispId(0x6001000e)]
        float PageHeight { [DispId(0x6001000e)] get; }
        /// <summary>
        /// String getters return BSTRs that interop turns into managed strings and frees. The [In]
        /// BStr setters marshal managed strings into BSTRs the callee receives.
        /// </summary>
        [DispId(0x6001000f)]
        string OutputType { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x6001000f)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x6001000f)] set; }
        [DispId(0x60010010)]
        string ExportType { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60010010)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(0x60010010)] set; }
        [DispId(0x60010011)]
        string ExportPath { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60010011)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(0x60010011)] set; }
        [DispId(0x60010013)]
        string TALNORIOClassId { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60010013)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(0x60010013)] set; }
        [DispId(0x60010015)]
        string PrinterType { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60010015)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x60010015)] set; }
        [DispId(0x60010016)]
        string HostName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60010016)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(0x60010016)] set; }
        [DispId(0x60010018)]
        int SortValue { [DispId(0x60010018)] get; [param: In] [DispId(0x60010018)] set; }
        [DispId(0x60010019)]
        int PadSize { [DispId(0x60010019)] get; [param: In] [DispId(0x60010019)] set; }
        [DispId(0x6001001a)]
        bool MirrorFlag { [DispId(0x6001001a)] get; [param: In] [DispId(0x6001001a)] set; }
        [DispId(0x6001001c)]
        bool LaminateFlag { [DispId(0x6001001c)] get; [param: In] [DispId(0x6001001c)] set; }
        /// <summary>
        /// MediaType and MediaSize stay read-only here, so the setter count between them and the
        /// SetToOriginal methods matches nothing in the first interface's layout.
        /// </summary>
        [DispId(0x6001001d)]
        HOP_MEDIA_TYPE MediaType { [DispId(0x6001001d)] get; }
        [DispId(0x6001001e)]
        MEDIA_SIZE MediaSize { [DispId(0x6001001e)] get; }
        /// <summary>
        /// These three still take no arguments and keep their relative order after the Media
        /// properties.
        /// </summary>
        void SetToOriginalTALNORIOClassId();
        void SetToOriginalHostName();
        void SetToOriginalExportPath();
        [DispId(0x60010022)]
        string Name { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60010022)] get; }
        [DispId(0x60010023)]
        string Id { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60010023)] get; }
        [DispId(0x60010024)]
        string BMPPath { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60010024)] get; }
        [DispId(0x60010025)]
        string LargeBMPPath { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60010025)] get; }
        [DispId(0x60010026)]
        ImxInterleaveDirection InterleaveDirection { [DispId(0x60010026)] get; [param: In] [DispId(0x60010026)] set; }
        [DispId(0x60010027)]
        float LenticularResolution { [DispId(0x60010027)] get; [param: In] [DispId(0x60010027)] set; }
        [DispId(0x60010028)]
        float LenticularPitch { [DispId(0x60010028)] get; [param: In] [DispId(0x60010028)] set; }
        /// <summary>
        /// Everything up to this method mirrors the first interface member for member except the
        /// added setters. The members below have no counterpart there.
        /// </summary>
        int GetNumImagesInHole([In] int nImageHoleId);
        [DispId(0x6001002d)]
        string ExportFileName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x6001002d)] get; }
        /// <summary>
        /// Both pause flags use the same enum type and are read-write, so each takes a getter slot
        /// and a setter slot.
        /// </summary>
        [DispId(0x6001002e)]
        IEKCDiwRenderingPauseType PauseBeforeRenderingFlag { [DispId(0x6001002e)] get; [param: In] [DispId(0x6001002e)] set; }
        [DispId(0x60010030)]
        IEKCDiwRenderingPauseType PauseAfterRenderingFlag { [DispId(0x60010030)] get; [param: In] [DispId(0x60010030)] set; }
        [DispId(0x60010034)]
        float ScaleFactorForRender { [DispId(0x60010034)] get; [param: In] [DispId(0x60010034)] set; }
        [DispId(0x60010037)]
        string OutputRenditionCLSID { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60010037)] get; [param: MarshalAs(UnmanagedType.BStr), In] [DispId(0x60010037)] set; }
        [DispId(0x60010039)]
        bool CopiesIntoMultipleJobs { [DispId(0x60010039)] get; [param: In] [DispId(0x60010039)] set; }
        [DispId(0x6001003b)]
        HOP_PAPER_CUT_TYPE PaperCutType { [DispId(0x6001003b)] get; [param: In] [DispId(0x6001003b)] set; }
        /// <summary>
        /// RibbonBarCode is the only double-typed member; the other numeric properties use int or
        /// float, and the COM definition must agree for the value to marshal correctly.
        /// </summary>
        [DispId(0x6001003d)]
        double RibbonBarCode { [DispId(0x6001003d)] get; [param: In] [DispId(0x6001003d)] set; }
    }
}
