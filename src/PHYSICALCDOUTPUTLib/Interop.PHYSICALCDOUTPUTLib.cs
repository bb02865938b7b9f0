/*
 * Declares managed views of native COM interfaces and fixed-layout structures so .NET code can run
 * CD writing work: creating, filling, writing, fixating and deleting jobs through IDascJob7,
 * attaching to a device through IDascObject or IDascObject2, and checking media through
 * IDascVerify or IDascVerify2. Every call crosses into native code through the runtime's COM
 * interop. None of the methods sets PreserveSig, so a failing HRESULT comes back as an exception
 * rather than a return value. The structures carry data across that boundary, so their field
 * order, packing and fixed array lengths define the native memory image. Several methods take an
 * IDascCallback together with a ulRequestID, and the job methods are linked by a uint job ID.
 */
namespace PHYSICALCDOUTPUTLib
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// The Guid is the interface ID the runtime requests when a COM reference is cast to this type.
    /// InterfaceIsIUnknown means the vtable begins right after the three IUnknown slots, and member
    /// order here is slot order, so inserting, removing or reordering a method sends calls to a
    /// different native method. GetJobs passes ppJDArray as a raw nint, which the marshaler hands
    /// over unconverted. CreateFileCopyJob converts its single pFileSpecArray string to a BSTR and
    /// passes its address next to the separate count ulNumFileSpecs.
    /// </summary>
    [Guid("FBC45333-FCFA-47C6-9B48-9D1C733133AF")]
    [ComImport()]
    [ComConversionLoss()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDascJob7
    {
        
        /// <summary>
        /// Only this method and CreateFileCopyJob hand back a job ID, through pDascJobID.
        /// WriteGenericJob, WritePictureCDJob, DeleteJob, AddImages and GetSpaceRequired take one
        /// as ulDascJobID. The by-ref struct parameters are sent as addresses, and ulNumImages
        /// travels beside pImageArray as a separate count. InternalCall means there is no managed
        /// body: the runtime routes the call through the COM vtable.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CreatePictureCDJob2([In, System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_PCD_JOB_DESCRIPTION_2")] ref DASC_PCD_JOB_DESCRIPTION_2 pPCDJobDescription2, [In] uint ulNumImages, [In, System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, [In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [In] uint ulRequestID, out uint pDascJobID);
        
        /// <summary>
        /// CreateFileCopyJob
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CreateFileCopyJob([In, System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_JOB_DESCRIPTION_2")] ref DASC_JOB_DESCRIPTION_2 pJobDescription2, [In] uint ulNumFileSpecs, [In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pFileSpecArray, [In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [In] uint ulRequestID, out uint pDascJobID);
        
        /// <summary>
        /// WriteGenericJob
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void WriteGenericJob([In] uint ulDascJobID, [In, System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_GENERIC_WRITE_INFO_2")] ref DASC_GENERIC_WRITE_INFO_2 pGenWriteInfo, [In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [In] uint ulRequestID);
        
        /// <summary>
        /// FixateDisc
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void FixateDisc([In, System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_FIXATE_INFO")] ref DASC_FIXATE_INFO pFixateInfo, [In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [In] uint ulRequestID);
        
        /// <summary>
        /// WritePictureCDJob
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void WritePictureCDJob([In] uint ulDascJobID, [In, System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_PCD_WRITE_INFO_3")] ref DASC_PCD_WRITE_INFO_3 pWriteInfo, [In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [In] uint ulRequestID);
        
        /// <summary>
        /// DeleteJob
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void DeleteJob([In] uint ulDascJobID, out int pbDeleteDone);
        
        /// <summary>
        /// GetJobs
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetJobs(out uint pdwNumJobs, [Out, System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_JOB_DETAILS")] nint ppJDArray);
        
        /// <summary>
        /// AddImages
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AddImages([In] uint ulDascJobID, [In] uint ulNumImages, [In, System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, [In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [In] uint ulRequestID);
        
        /// <summary>
        /// GetSpaceRequired
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetSpaceRequired([In] uint ulDascJobID, out uint pulSpaceRequired);
    }
    
    /// <summary>
    /// Sequential with Pack=4 keeps the declared order and caps alignment at 4 bytes. Worked
    /// layout: dwObjectID sits at offset 0, bAvailable at 4, and szUniqueDescription runs from 5 to
    /// 516, with padding up to a native size of 520, a multiple of 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0009
    {
        
        public uint dwObjectID;
        
        /// <summary>
        /// bAvailable is one signed byte, not a four-byte int flag like those elsewhere in this
        /// namespace. Changing its type would move szUniqueDescription off offset 5.
        /// </summary>
        public sbyte bAvailable;
        
        /// <summary>
        /// ByValArray embeds the 512 bytes inline instead of passing a pointer. When the struct is
        /// marshaled to native memory, an array shorter than SizeConst throws an ArgumentException,
        /// so allocate all 512 elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=512)]
        public sbyte[] szUniqueDescription;
    }
    
    /// <summary>
    /// Pack=2 matches the 2-byte ushort elements, so the eight arrays sit back to back with no
    /// padding. Each holds 130 ushorts, or 260 bytes, giving offsets 0, 260, 520 and so on up to
    /// BiblioFile at 1820, for 2080 bytes in all. IDascVerify2.GetPVDInfo returns this struct, and
    /// three write-info structs embed it as PVDInfo, so changing it shifts every field after
    /// PVDInfo in those.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=2)]
    public struct __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0065
    {
        
        /// <summary>
        /// Each element is a 16-bit unit. On output the marshaler creates a new 130-element array,
        /// and on input a shorter array makes marshaling throw.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=130)]
        public ushort[] VolumeID;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=130)]
        public ushort[] SystemID;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=130)]
        public ushort[] Publisher;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=130)]
        public ushort[] Preparer;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=130)]
        public ushort[] Application;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=130)]
        public ushort[] CopyrightFile;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=130)]
        public ushort[] AbstractFile;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=130)]
        public ushort[] BiblioFile;
    }
    /// <summary>
    /// Worked layout under Pack=4: the four char arrays take 9, 17, 5 and 3 bytes at offsets 0, 9,
    /// 26 and 31, ending at 34. WriteEnableSupp is aligned up to 36, and the nine ushort fields
    /// fill 40 to 57. The eight 64-element speed arrays of 128 bytes each run from 58 to 1081, and
    /// the last three ushorts end the struct at 1088 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0071
    {
        
        /// <summary>
        /// char[9]
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=9)]
        public sbyte[] VendorID;
        
        /// <summary>
        /// char[17]
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=17)]
        public sbyte[] ProductID;
        
        /// <summary>
        /// char[5]
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=5)]
        public sbyte[] Revision;
        
        /// <summary>
        /// char[3]
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
        public sbyte[] DriveLetter;
        
        /// <summary>
        /// int
        /// </summary>
        public int WriteEnableSupp;
        
        /// <summary>
        /// The nine ushort fields from here through ReadTrackFlagsSupp are 2-byte aligned, so they
        /// pack without gaps after the 4-byte int. Moving one of them ahead of WriteEnableSupp
        /// would change the padding and every later offset.
        /// </summary>
        public ushort MediaCapacityFlagsSupp;
        
        public ushort NrOfWritersSupp;
        
        public ushort WrMethodFlagsSupp;
        
        public ushort TAOWriteTrackFlagsSupp;
        
        public ushort DAOWriteTrackFlagsSupp;
        
        public ushort FPWWriteTrackFlagsSupp;
        
        public ushort VPWWriteTrackFlagsSupp;
        
        public ushort WrBurnProofFlagsSupp;
        
        public ushort ReadTrackFlagsSupp;
        
        /// <summary>
        /// Each speed table is embedded as 64 ushorts inline, and the struct holds no separate
        /// field telling how many entries are filled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
        public ushort[] CDWriteSpeedsSupp;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
        public ushort[] CDWriteRWSpeedsSupp;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
        public ushort[] CDReadSpeedsSupp;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
        public ushort[] CDReadRWSpeedsSupp;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
        public ushort[] DVDWriteSpeedsSupp;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
        public ushort[] DVDWriteRWSpeedsSupp;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
        public ushort[] DVDReadSpeedsSupp;
        
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=64)]
        public ushort[] DVDReadRWSpeedsSupp;
        
        /// <summary>
        /// The three trailing flag words start at offset 1082. The total of 1088 is already a
        /// multiple of 4, so no tail padding is added.
        /// </summary>
        public ushort MultiSessionFlagsSupp;
        
        public ushort ManualFixationFlagsSupp;
        
        public ushort EraseFlagsSupp;
    }
    
    /// <summary>
    /// No underlying type is given, so the values are 32-bit ints. DASC_NUM_STATES equals the count
    /// of members before it, so a value v is one of the listed states exactly when 0 &lt;= v &lt;
    /// 5.
    /// </summary>
    public enum __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0091
    {
        
        /// <summary>
        /// DASC_NOT_INITIALIZED->0
        /// </summary>
        DASC_NOT_INITIALIZED = 0,
        
        /// <summary>
        /// DASC_NOT_ATTACHED->0x1
        /// </summary>
        DASC_NOT_ATTACHED = 1,
        
        /// <summary>
        /// DASC_READY_STATE->0x2
        /// </summary>
        DASC_READY_STATE = 2,
        
        /// <summary>
        /// DASC_BUSY_STATE->0x3
        /// </summary>
        DASC_BUSY_STATE = 3,
        
        /// <summary>
        /// DASC_INVALID_OBJECT_STATE->0x4
        /// </summary>
        DASC_INVALID_OBJECT_STATE = 4,
        
        /// <summary>
        /// DASC_NUM_STATES->0x5
        /// </summary>
        DASC_NUM_STATES = 5,
    }
    
    /// <summary>
    /// Worked layout under Pack=4: the three 4-byte integers fill offsets 0 to 11, and the two BSTR
    /// pointers follow. In a 32-bit process they sit at 12 and 16, for 20 bytes in all. In a 64-bit
    /// process they sit at 12 and 20 for 28 bytes, because Pack=4 keeps the 8-byte pointers from
    /// aligning to 8. A null string is sent as a null pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0092
    {
        
        /// <summary>
        /// ULONG
        /// </summary>
        public uint ulSessionNum;
        
        /// <summary>
        /// LONG
        /// </summary>
        public int lSeriesID;
        
        /// <summary>
        /// ULONG
        /// </summary>
        public uint ulFrameNum;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsFilmFrameID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsImageLocation;
    }
    
    /// <summary>
    /// Each BOOL here is a 4-byte int, where 0 means false and any other value means true. Each
    /// BSTR is a pointer the marshaler allocates from a non-null string. The three ints must stay
    /// between bsWorkspace and the five bsDas strings, or every later offset moves.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0093
    {
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsWorkspace;
        
        /// <summary>
        /// BOOL
        /// </summary>
        public int bRenderImages;
        
        /// <summary>
        /// BOOL
        /// </summary>
        public int bRemoveFiles;
        
        /// <summary>
        /// BOOL
        /// </summary>
        public int bReverseOrder;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsDasLabID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsDasMachineID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsDasBatchID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsDasOrderID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsDasNetworkAccessCode;
    }
    
    /// <summary>
    /// Only bsWorkspace lines up with the previous struct. The second field here is bRemoveFiles
    /// where that struct has bRenderImages, and bsDiscSign follows. Both ints sit at the same
    /// offset with different meanings, so one struct cannot be passed in place of the other.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0094
    {
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsWorkspace;
        
        /// <summary>
        /// BOOL
        /// </summary>
        public int bRemoveFiles;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsDiscSign;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsLabID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsMachineID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBatchID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsOrderID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsNetworkAccessCode;
    }
    
    /// <summary>
    /// Starts with the same four fields as the bsDas struct above, bsWorkspace and then three BOOLs
    /// in the same order. It continues with bsLabID where that struct has bsDasLabID, and it adds
    /// bsIRetailer through bsAlbumXML after bsNetworkAccessCode.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0095
    {
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsWorkspace;
        
        /// <summary>
        /// BOOL
        /// </summary>
        public int bRenderImages;
        
        /// <summary>
        /// BOOL
        /// </summary>
        public int bRemoveFiles;
        
        /// <summary>
        /// BOOL
        /// </summary>
        public int bReverseOrder;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsLabID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsMachineID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBatchID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsOrderID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsNetworkAccessCode;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsIRetailer;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsIDealerID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsAPSFromDate;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsAPSToDate;
        
        /// <summary>
        /// dwPictureCDFormat is the only plain number after the first four fields, a 4-byte value
        /// between bsAPSToDate and bsAlbumDTD. The struct defines no set of allowed values for it.
        /// </summary>
        public uint dwPictureCDFormat;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsAlbumDTD;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsAlbumXML;
    }
    
    /// <summary>
    /// Matches the previous struct except that bCustomerImageFiles is inserted after bReverseOrder.
    /// Every field from bsLabID on therefore sits 4 bytes later, and an instance of the previous
    /// struct cannot stand in for this one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0096
    {
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsWorkspace;
        
        /// <summary>
        /// BOOL
        /// </summary>
        public int bRenderImages;
        
        /// <summary>
        /// BOOL
        /// </summary>
        public int bRemoveFiles;
        
        /// <summary>
        /// BOOL
        /// </summary>
        public int bReverseOrder;
        
        /// <summary>
        /// BOOL
        /// </summary>
        public int bCustomerImageFiles;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsLabID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsMachineID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBatchID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsOrderID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsNetworkAccessCode;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsIRetailer;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsIDealerID;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsAPSFromDate;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsAPSToDate;
        
        /// <summary>
        /// Worked offset in a 32-bit process: bsWorkspace and four BOOLs take 20 bytes, and nine
        /// BSTR pointers add 36, putting dwPictureCDFormat at 56. In a 64-bit process under Pack=4
        /// it lands at 8 + 16 + 9×8 = 96.
        /// </summary>
        public uint dwPictureCDFormat;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsAlbumDTD;
        
        /// <summary>
        /// BSTR
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsAlbumXML;
    }
    /// <summary>
    /// Worked layout under Pack=4: bsBufferSpace takes offset 0, and PVDInfo's 2080 bytes follow at
    /// 4 in a 32-bit process or at 8 in a 64-bit one. bsBatchFilePath then starts at 2084 or 2088,
    /// both already 4-aligned, so no padding surrounds the nested struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0097
    {
        
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBufferSpace;
        
        /// <summary>
        /// PVDInfo is embedded by value, not by pointer, so all eight of its 130-element arrays
        /// must be allocated before this struct is marshaled.
        /// </summary>
        public __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0065 PVDInfo;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBatchFilePath;
        
        /// <summary>
        /// The offset of dwWriterSpeed depends on the size and alignment of COM_WRITER_DISC_FORMAT
        /// as well as on the fields before it.
        /// </summary>
        public COM_WRITER_DISC_FORMAT eWriteFormat;
        
        public uint dwWriterSpeed;
    }
    
    /// <summary>
    /// The first five fields repeat the previous struct in the same order, so they sit at the same
    /// offsets. Seven more fields follow dwWriterSpeed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0098
    {
        
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBufferSpace;
        
        public __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0065 PVDInfo;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBatchFilePath;
        
        public COM_WRITER_DISC_FORMAT eWriteFormat;
        
        public uint dwWriterSpeed;
        
        public uint dwProgressInterval;
        
        /// <summary>
        /// bsWriterLogFile is a pointer between two uint fields. It grows to 8 bytes in a 64-bit
        /// process and shifts every later field by 4.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsWriterLogFile;
        
        /// <summary>
        /// dwBURNProofOn, dwFixateAfterWrite, dwFixateForAppend and dwKeepJobOnError are 4-byte
        /// unsigned values, not int BOOLs. The struct sets no range for them.
        /// </summary>
        public uint dwBURNProofOn;
        
        public uint dwFixateAfterWrite;
        
        public uint dwFixateForAppend;
        
        public uint dwEventReportLevel;
        
        public uint dwKeepJobOnError;
    }
    
    /// <summary>
    /// Matches the previous struct field for field through dwFixateForAppend, then inserts
    /// dwEnableWrite. That pushes dwEventReportLevel and dwKeepJobOnError 4 bytes later, so the two
    /// structs are not interchangeable.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0099
    {
        
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBufferSpace;
        
        public __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0065 PVDInfo;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBatchFilePath;
        
        public COM_WRITER_DISC_FORMAT eWriteFormat;
        
        public uint dwWriterSpeed;
        
        public uint dwProgressInterval;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string bsWriterLogFile;
        
        public uint dwBURNProofOn;
        
        public uint dwFixateAfterWrite;
        
        public uint dwFixateForAppend;
        
        public uint dwEnableWrite;
        
        public uint dwEventReportLevel;
        
        public uint dwKeepJobOnError;
    }
    /// <summary>
    /// Reuses four field names from the write-info structs in a different order, with
    /// dwFixateForAppend first and bsWriterLogFile last, so it is a separate layout and not a
    /// prefix of them. Its native size is 16 bytes in a 32-bit process and 20 in a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0100
    {
        
        public uint dwFixateForAppend;
        
        public uint dwWriterSpeed;
        
        public uint dwProgressInterval;
        
        [MarshalAs(UnmanagedType.BStr)]
        public string bsWriterLogFile;
    }
    
    /// <summary>
    /// Has its own IID, separate from IDascObject2, although both begin with the same seven
    /// methods. A cast to either type makes its own QueryInterface call, and a COM object may
    /// answer one and refuse the other. GetDeviceList passes ppddArray as a raw nint that the
    /// marshaler leaves unconverted.
    /// </summary>
    [Guid("B279F3E1-2FED-11D3-80A5-0060082E14B2")]
    [ComImport()]
    [ComConversionLoss()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDascObject
    {
        
        /// <summary>
        /// InitObject
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void InitObject();
        
        /// <summary>
        /// ResetObject
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ResetObject();
        
        /// <summary>
        /// GetUserString
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetUserString(out byte pszUserString);
        
        /// <summary>
        /// GetUserDIB
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetUserDIB(out byte pDibOut);
        
        /// <summary>
        /// GetDeviceList
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetDeviceList(out uint pdwNumDevices, [Out, System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DIWDEVICE")] nint ppddArray);
        
        /// <summary>
        /// Attach
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Attach([In] uint dwObjectID);
        
        /// <summary>
        /// Detach
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Detach();
        
        /// <summary>
        /// GetState is the eighth method in this vtable but the ninth in IDascObject2, where
        /// GetWriterInfo comes before it. Calling through the wrong interface type would therefore
        /// reach a different slot. peState is written only on a successful HRESULT, and a failure
        /// is thrown as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetState([System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_OBJECT_STATE")] out DASC_OBJECT_STATE peState);
    }
    
    /// <summary>
    /// Repeats IDascObject's first seven methods in the same slots, so calls to those land
    /// identically through either interface. The layouts diverge only at the eighth slot.
    /// </summary>
    [Guid("834EB352-E253-4FE3-97BF-B0515272E9B2")]
    [ComImport()]
    [ComConversionLoss()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDascObject2
    {
        
        /// <summary>
        /// InitObject
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void InitObject();
        
        /// <summary>
        /// ResetObject
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ResetObject();
        
        /// <summary>
        /// GetUserString
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetUserString(out byte pszUserString);
        
        /// <summary>
        /// GetUserDIB
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetUserDIB(out byte pDibOut);
        
        /// <summary>
        /// GetDeviceList
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetDeviceList(out uint pdwNumDevices, [Out, System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DIWDEVICE")] nint ppddArray);
        
        /// <summary>
        /// Attach
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Attach([In] uint dwObjectID);
        
        /// <summary>
        /// Detach
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Detach();
        
        /// <summary>
        /// GetWriterInfo is the one extra member that separates this vtable from IDascObject. The
        /// native side fills a COM_WRITER_INFO through the out pointer, and the marshaler copies it
        /// into a managed struct on return.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetWriterInfo([System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.COM_WRITER_INFO")] out COM_WRITER_INFO pstWriterInfo);
        
        /// <summary>
        /// GetState here sits in the slot after GetWriterInfo, one place later than in IDascObject.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetState([System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_OBJECT_STATE")] out DASC_OBJECT_STATE peState);
    }
    
    /// <summary>
    /// VerifyUnauthoredMedia here takes DascJobID as its first argument, unlike IDascVerify2, so
    /// the same method name has different native signatures and is reached through a different IID.
    /// </summary>
    [Guid("B279F3E3-2FED-11D3-80A5-0060082E14B2")]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDascVerify
    {
        
        /// <summary>
        /// VerifyUnauthoredMedia
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void VerifyUnauthoredMedia([In] uint DascJobID, [In] uint ulMinNumSessions, [In] uint ulMaxNumSessions, [In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [In] uint ulRequestID);
    }
    
    /// <summary>
    /// Drops the job ID from VerifyUnauthoredMedia and adds four query methods. Each query returns
    /// its result only through an out parameter.
    /// </summary>
    [Guid("06E80058-68F4-4EF0-B5D6-856E1EBDCAD5")]
    [ComImport()]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDascVerify2
    {
        
        /// <summary>
        /// VerifyUnauthoredMedia
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void VerifyUnauthoredMedia([In] uint ulMinNumSessions, [In] uint ulMaxNumSessions, [In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [In] uint ulRequestID);
        
        /// <summary>
        /// ulMBFree is an unsigned 32-bit value, so it cannot report a negative amount. No managed
        /// code here converts or scales it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetSpaceOnCD(out uint ulMBFree);
        
        /// <summary>
        /// The native side fills the struct through the out pointer, and the managed copy no longer
        /// refers to native memory once the call returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetDiscInfo(out DASC_DISC_INFO_t pstDiscInfo);
        
        /// <summary>
        /// Returns the Pack=2 struct by value, and the marshaler allocates a new 130-element array
        /// for each of its eight fields on every call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetPVDInfo(out __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0065 pstPVDInfo);
        
        /// <summary>
        /// As with GetDiscInfo, the result arrives only through the out parameter, and a failing
        /// HRESULT raises an exception instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetContentDat(out DASC_CONTENT_DAT_t pstContentDat);
    }
}
