/*
 * Declares a COM interface through which managed code reads a product's layout and output settings
 * from an external COM object. It covers image and text holes with per-hole origin, size and image
 * count, page and media details, export and host settings, and lenticular parameters. Calls go
 * through vtable slots in the order the members are declared, so adding, removing or reordering
 * members breaks the binding. A few string properties and MirrorFlag can be written, and three
 * parameterless methods are paired with the settable string properties.
 */
namespace EvvaRia
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeLibType 0x100 is the OLE-automation flag and InterfaceType 1 is InterfaceIsIUnknown, so
    /// the runtime binds by vtable position under this GUID rather than through IDispatch.
    /// </summary>
    [ComImport, TypeLibType((short) 0x100), Guid("3F693306-14F3-11D3-BF77-0004AC962330"), InterfaceType((short) 1)]
    public interface IEKCProductInformation
    {
        /// <summary>
        /// The VARIANT result comes back as a plain object; its runtime shape is fixed by the COM
        /// side, so callers must check its type before casting.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAllImageHoles();
        
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetAllTextHoles();

        /// <summary>
        /// With vtable binding these DispId values do not pick the slot; declaration order does.
        /// </summary>
        [DispId(0x60010002)]
        int NumImageHoles { [DispId(0x60010002)] get; }

        [DispId(0x60010003)]
        int NumTextHoles { [DispId(0x60010003)] get; }

        /// <summary>
        /// These four geometry calls all take the same hole id argument and return single-precision
        /// floats.
        /// </summary>
        float GetImageHoleXOrigin([In] int nImageHoleId);

        float GetImageHoleYOrigin([In] int nImageHoleId);
        
        float GetImageHoleWidth([In] int nImageHoleId);
        
        float GetImageHoleHeight([In] int nImageHoleId);

        [DispId(0x60010008)]
        bool OverSpray { [DispId(0x60010008)] get; }

        [DispId(0x60010009)]
        int MediaId { [DispId(0x60010009)] get; }

        [DispId(0x6001000a)]
        float DefaultCropBoxRatio { [DispId(0x6001000a)] get; }

        [DispId(0x6001000b)]
        float OutputResolution { [DispId(0x6001000b)] get; }

        [DispId(0x6001000c)]
        int NumImages { [DispId(0x6001000c)] get; }

        [DispId(0x6001000d)]
        float PageWidth { [DispId(0x6001000d)] get; }

        [DispId(0x6001000e)]
        float PageHeight { [DispId(0x6001000e)] get; }

        [DispId(0x6001000f)]
        string OutputType { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x6001000f)] get; }

        [DispId(0x60010010)]
        string ExportType { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60010010)] get; } 

        /// <summary>
        /// A property with both accessors takes two consecutive slots, getter then setter, so
        /// adding or dropping a setter shifts every later member.
        /// </summary>
        [DispId(0x60010011)]
        string ExportPath { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60010011)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x60010011)] set; }

        [DispId(0x60010013)]
        string TALNORIOClassId { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60010013)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x60010013)] set; }

        [DispId(0x60010015)]
        string PrinterType { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60010015)] get; } 

        [DispId(0x60010016)]
        string HostName { [return: MarshalAs(UnmanagedType.BStr)] [DispId(0x60010016)] get; [param: In, MarshalAs(UnmanagedType.BStr)] [DispId(0x60010016)] set; }

        [DispId(0x60010018)]
        int SortValue { [DispId(0x60010018)] get; }

        [DispId(0x60010019)]
        int PadSize { [DispId(0x60010019)] get; }

        [DispId(0x6001001a)]
        bool MirrorFlag { [DispId(0x6001001a)] get; [param: In] [DispId(0x6001001a)] set; }

        [DispId(0x6001001c)]
        bool LaminateFlag { [DispId(0x6001001c)] get; }

        [DispId(0x6001001d)]
        HOP_MEDIA_TYPE MediaType { [DispId(0x6001001d)] get; }

        [DispId(0x6001001e)]
        MEDIA_SIZE MediaSize { [DispId(0x6001001e)] get; }
        
        /// <summary>
        /// Without PreserveSig, a failing HRESULT from any member, including these void methods, is
        /// raised as an exception in managed code instead of being returned.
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
        ImxInterleaveDirection InterleaveDirection { [DispId(0x60010026)] get; }

        [DispId(0x60010027)]
        float LenticularResolution { [DispId(0x60010027)] get; }

        [DispId(0x60010028)]
        float LenticularPitch { [DispId(0x60010028)] get; }
        
        /// <summary>
        /// Sits last, after the DispId-tagged properties, so it keeps the final slot; new members
        /// must go after it.
        /// </summary>
        int GetNumImagesInHole([In] int nImageHoleId);
    }
}
