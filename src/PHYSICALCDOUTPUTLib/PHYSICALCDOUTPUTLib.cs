/*
 * COM interop declarations for a CD output component: a callback sink that relays progress and
 * error notifications to .NET delegates, and the enums and fixed-layout structs passed between
 * managed and native code. The sink implements IDascCallback; each callback forwards its arguments
 * unchanged to the matching public delegate field, or does nothing when that field is null. The
 * structs fix field order, packing and string or array shape, so they can be marshalled to and
 * from native memory. The native side reads enum values by number, so changing a member's position
 * or value changes what it means.
 */
namespace PHYSICALCDOUTPUTLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Hidden from the type library and exposes no class interface of its own, so COM clients reach
    /// it only through IDascCallback.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public sealed class IDascCallback_SinkHelper : IDascCallback
    {
        /// <summary>
        /// Both delegate fields are public and start null, so code that holds the sink assigns them
        /// directly; a null field makes its callback a no-op.
        /// </summary>
        public IDascCallback_DascOutputProgressEventHandler m_DascOutputProgressDelegate;
        public IDascCallback_DascOutputErrorEventHandler m_DascOutputErrorDelegate;
        /// <summary>
        /// The constructor sets this to zero and nothing in this class reads or changes it
        /// afterwards.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Passes all four arguments through unchanged, so the delegate receives the same job id,
        /// item index, event kind and value.
        /// </summary>
        public void DascOutputProgress(uint jobId, uint itemIndex, DASC_PROGRESS_EVENT progressEvent, int progressValue)
        {
            if (this.m_DascOutputProgressDelegate != null)
            {
                this.m_DascOutputProgressDelegate(jobId, itemIndex, progressEvent, progressValue);
                return;
            }
        }

        /// <summary>
        /// The error record is passed by ref all the way into the delegate, so a handler works on
        /// the caller's copy rather than a local one, and any field it changes is seen by the
        /// caller after the call.
        /// </summary>
        public void DascOutputError(uint jobId, uint itemIndex, ref DASC_ERROR_INFO errorInfo)
        {
            if (this.m_DascOutputErrorDelegate != null)
            {
                this.m_DascOutputErrorDelegate(jobId, itemIndex, ref errorInfo);
                return;
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can create a sink; all three fields start at
        /// their empty values.
        /// </summary>
        internal IDascCallback_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_DascOutputProgressDelegate = null;
            this.m_DascOutputErrorDelegate = null;
        }
    }

    /// <summary>
    /// Members number from 0, so INFORMATION is 0, WARNING is 1 and FATAL is 2.
    /// </summary>
    public enum COM_ERROR_SEVERITY
    {
        TALNORIO_INFORMATION,
        TALNORIO_WARNING,
        TALNORIO_FATAL
    }

    /// <summary>
    /// The first seven members take 0 through 6; ISO9660_XA is set to 10, so 7, 8 and 9 name no
    /// member, and a value added after it would get 11.
    /// </summary>
    public enum COM_WRITER_DISC_FORMAT
    {
        COM_WRITER_FORMAT_ISO9660,
        COM_WRITER_FORMAT_JOLIET,
        COM_WRITER_FORMAT_PHOTOCD_MASTER,
        COM_WRITER_FORMAT_PHOTOCD_PRO,
        COM_WRITER_FORMAT_PHOTOCD_PORTFOLIO,
        COM_WRITER_FORMAT_FLASHPIX,
        COM_WRITER_FORMAT_PICTURECD,
        COM_WRITER_FORMAT_ISO9660_XA = 10
    }

    public enum COM_WRITER_DISC_TYPE
    {
        COM_WRITER_DISC_TYPE_UNKNOWN,
        COM_WRITER_DISC_TYPE_BLANK,
        COM_WRITER_DISC_TYPE_AUDIO,
        COM_WRITER_DISC_TYPE_CDROM,
        COM_WRITER_DISC_TYPE_CDROMXA,
        COM_WRITER_DISC_TYPE_CDI
    }

    /// <summary>
    /// Sequential with Pack=4: fields sit in declared order and no field is aligned past 4 bytes,
    /// so reordering, inserting or resizing a field shifts every later offset the native side
    /// expects.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct COM_WRITER_INFO
    {
        /// <summary>
        /// ByValArray with SizeConst stores the array inline at a fixed length; here the four
        /// leading arrays hold 9, 17, 5 and 3 elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=9, ArraySubType=(UnmanagedType)0x50)]
        public sbyte[] VendorID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x11, ArraySubType=(UnmanagedType)0x50)]
        public sbyte[] ProductID;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=5, ArraySubType=(UnmanagedType)0x50)]
        public sbyte[] Revision;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=3, ArraySubType=(UnmanagedType)0x50)]
        public sbyte[] DriveLetter;
        /// <summary>
        /// The only 4-byte scalar in this struct, so its offset depends on the total length of the
        /// four inline arrays before it.
        /// </summary>
        public int WriteEnableSupp;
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
        /// Each of the eight speed tables is inline with 0x40, that is 64, elements, so together
        /// they take 512 elements of space whether or not the drive fills them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x40, ArraySubType=(UnmanagedType)0x50)]
        public ushort[] CDWriteSpeedsSupp;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x40, ArraySubType=(UnmanagedType)0x50)]
        public ushort[] CDWriteRWSpeedsSupp;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x40, ArraySubType=(UnmanagedType)0x50)]
        public ushort[] CDReadSpeedsSupp;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x40, ArraySubType=(UnmanagedType)0x50)]
        public ushort[] CDReadRWSpeedsSupp;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x40, ArraySubType=(UnmanagedType)0x50)]
        public ushort[] DVDWriteSpeedsSupp;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x40, ArraySubType=(UnmanagedType)0x50)]
        public ushort[] DVDWriteRWSpeedsSupp;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x40, ArraySubType=(UnmanagedType)0x50)]
        public ushort[] DVDReadSpeedsSupp;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=0x40, ArraySubType=(UnmanagedType)0x50)]
        public ushort[] DVDReadRWSpeedsSupp;
        public ushort MultiSessionFlagsSupp;
        public ushort ManualFixationFlagsSupp;
        public ushort EraseFlagsSupp;
    }

    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct DASC_CONTENT_DAT_t
    {
        /// <summary>
        /// Every string here is marshalled as a BSTR; a null string passes as a null BSTR pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string bsDisc;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsCDVersion;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsContentVolume;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsContentIssue;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsPCContentRelease;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsMacContentRelease;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsRegion;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsLanguage;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsRetailer;
    }

    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct DASC_DISC_INFO_t
    {
        /// <summary>
        /// An enum field, so it crosses as the enum's underlying int.
        /// </summary>
        public PHYSICALCDOUTPUTLib.COM_WRITER_DISC_TYPE eDiscType;
        public uint dwNumSessions;
        public uint dwAvailableSpace;
        /// <summary>
        /// These two one-byte fields end the struct; with 4-byte packing the size works out as 4 +
        /// 4 + 4 + 1 + 1 = 14, rounded up to 16.
        /// </summary>
        public sbyte bAppendable;
        public sbyte bEraseable;
    }

    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct DASC_ERROR_INFO
    {
        public PHYSICALCDOUTPUTLib.__MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0106 eErrEvent;
        public PHYSICALCDOUTPUTLib.COM_ERROR_SEVERITY eSeverity;
        public uint dwErrCode;
        /// <summary>
        /// UnmanagedType.Error makes this 32-bit value cross as an HRESULT rather than a plain int.
        /// </summary>
        [MarshalAs(UnmanagedType.Error)]
        public int Result;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsErrString;
        /// <summary>
        /// These three are 4-byte ints rather than C# bool, so they keep a 4-byte native size and
        /// line up with the native layout.
        /// </summary>
        public int bCanRetry;
        public int bCanCancel;
        public int bCanSkip;
    }

    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct DASC_FIXATE_INFO
    {
        public uint dwFixateForAppend;
        public uint dwWriterSpeed;
        public uint dwProgressInterval;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsWriterLogFile;
    }

    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct DASC_GENERIC_WRITE_INFO
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBufferSpace;
        /// <summary>
        /// A nested struct stored inline; its own size and layout set where bsBatchFilePath and
        /// every later field fall.
        /// </summary>
        public PHYSICALCDOUTPUTLib.__MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0065 PVDInfo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBatchFilePath;
        public PHYSICALCDOUTPUTLib.COM_WRITER_DISC_FORMAT eWriteFormat;
        public uint dwWriterSpeed;
        public uint dwProgressInterval;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsWriterLogFile;
        public uint dwBURNProofOn;
        public uint dwFixateAfterWrite;
        public uint dwFixateForAppend;
        public uint dwEventReportLevel;
        public uint dwKeepJobOnError;
    }

    /// <summary>
    /// Same as DASC_GENERIC_WRITE_INFO except for dwEnableWrite, inserted after dwFixateForAppend;
    /// this moves the last two fields, so the two structs cannot be swapped for each other.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct DASC_GENERIC_WRITE_INFO_2
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBufferSpace;
        public PHYSICALCDOUTPUTLib.__MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0065 PVDInfo;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBatchFilePath;
        public PHYSICALCDOUTPUTLib.COM_WRITER_DISC_FORMAT eWriteFormat;
        public uint dwWriterSpeed;
        public uint dwProgressInterval;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsWriterLogFile;
        public uint dwBURNProofOn;
        public uint dwFixateAfterWrite;
        public uint dwFixateForAppend;
        /// <summary>
        /// Sits between the fixation and event-report fields, so dwEventReportLevel and
        /// dwKeepJobOnError come one uint later than in the first version.
        /// </summary>
        public uint dwEnableWrite;
        public uint dwEventReportLevel;
        public uint dwKeepJobOnError;
    }

    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct DASC_IMAGE_DATA
    {
        public uint ulSessionNum;
        public int lSeriesID;
        public uint ulFrameNum;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsFilmFrameID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsImageLocation;
    }

    /// <summary>
    /// The int fields here are 4-byte values that keep the native layout; the strings cross as
    /// BSTRs.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct DASC_JOB_DESCRIPTION
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bsWorkspace;
        public int bRenderImages;
        public int bRemoveFiles;
        public int bReverseOrder;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsDasLabID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsDasMachineID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsDasBatchID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsDasOrderID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsDasNetworkAccessCode;
    }

    /// <summary>
    /// Unlike DASC_JOB_DESCRIPTION it has no bRenderImages or bReverseOrder and adds bsDiscSign,
    /// and its ID strings drop the Das prefix, so code moving from the first version must map
    /// fields by meaning, not by position.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct DASC_JOB_DESCRIPTION_2
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bsWorkspace;
        public int bRemoveFiles;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsDiscSign;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsLabID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsMachineID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBatchID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsOrderID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsNetworkAccessCode;
    }

    /// <summary>
    /// A long run of 4-byte int fields in fixed order; adding, dropping or reordering one shifts
    /// every later field against the native record.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct DASC_JOB_DETAILS
    {
        public uint dwJobID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsJobDir;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsImageDir;
        public int bRenderImages;
        public int bReverseOrder;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsMetaDataTag;
        public int bRemoveFiles;
        public uint dwNumImages;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsLogFile;
        public uint dwWriterSpeed;
        public int bCancelled;
        public int bSetupStarted;
        public int bImagesStarted;
        /// <summary>
        /// The one unsigned counter among the int fields around it.
        /// </summary>
        public uint cImagesProcessed;
        public int bCompletionStarted;
        public int bJobCreated;
        public int bImagesAdded;
        public int bVerifyStarted;
        public int bCDScanned;
        public int bVerifyDone;
        public int bBlankCD;
        public int bJolietCD;
        public int bGenericCD;
        public int bWriteJobStarted;
        public int bWriterSetupStarted;
        public int bWriterSetupDone;
        public int bWriteStarted;
        public int bWriteDone;
        public int bFixateStarted;
        public int bFixateDone;
        public int bWriteJobDone;
    }

    /// <summary>
    /// Numbered 0 to 5; DASC_NUM_STATES equals 5, the count of the members before it, and no state
    /// uses that value.
    /// </summary>
    public enum DASC_OBJECT_STATE
    {
        DASC_NOT_INITIALIZED,
        DASC_NOT_ATTACHED,
        DASC_READY_STATE,
        DASC_BUSY_STATE,
        DASC_INVALID_OBJECT_STATE,
        DASC_NUM_STATES
    }

    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct DASC_PCD_JOB_DESCRIPTION
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bsWorkspace;
        public int bRenderImages;
        public int bRemoveFiles;
        public int bReverseOrder;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsLabID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsMachineID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBatchID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsOrderID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsNetworkAccessCode;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsIRetailer;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsIDealerID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsAPSFromDate;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsAPSToDate;
        public uint dwPictureCDFormat;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsAlbumDTD;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsAlbumXML;
    }

    /// <summary>
    /// Matches DASC_PCD_JOB_DESCRIPTION except for bCustomerImageFiles, added after bReverseOrder,
    /// which moves bsLabID and every later field one int further on.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct DASC_PCD_JOB_DESCRIPTION_2
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bsWorkspace;
        public int bRenderImages;
        public int bRemoveFiles;
        public int bReverseOrder;
        public int bCustomerImageFiles;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsLabID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsMachineID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBatchID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsOrderID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsNetworkAccessCode;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsIRetailer;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsIDealerID;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsAPSFromDate;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsAPSToDate;
        public uint dwPictureCDFormat;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsAlbumDTD;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsAlbumXML;
    }

    /// <summary>
    /// Holds dwProgressInterval before bsWriterLogFile; the later versions move it to the end, so
    /// the versions differ in layout as well as in field count.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct DASC_PCD_WRITE_INFO
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBufferSpace;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBatchFilePath;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsPublisher;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsApplication;
        public PHYSICALCDOUTPUTLib.COM_WRITER_DISC_FORMAT eWriteFormat;
        public uint dwWriterSpeed;
        public uint dwProgressInterval;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsWriterLogFile;
        public uint dwBURNProofOn;
    }

    /// <summary>
    /// Adds dwEventReportLevel and dwKeepJobOnError after dwBURNProofOn and moves
    /// dwProgressInterval to the last position.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct DASC_PCD_WRITE_INFO_2
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBufferSpace;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBatchFilePath;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsPublisher;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsApplication;
        public PHYSICALCDOUTPUTLib.COM_WRITER_DISC_FORMAT eWriteFormat;
        public uint dwWriterSpeed;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsWriterLogFile;
        public uint dwBURNProofOn;
        public uint dwEventReportLevel;
        public uint dwKeepJobOnError;
        public uint dwProgressInterval;
    }

    /// <summary>
    /// Matches DASC_PCD_WRITE_INFO_2 except for dwEnableWrite, added after dwBURNProofOn, which
    /// moves the last three fields one uint further on.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=4)]
    public struct DASC_PCD_WRITE_INFO_3
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBufferSpace;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsBatchFilePath;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsPublisher;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsApplication;
        public PHYSICALCDOUTPUTLib.COM_WRITER_DISC_FORMAT eWriteFormat;
        public uint dwWriterSpeed;
        [MarshalAs(UnmanagedType.BStr)]
        public string bsWriterLogFile;
        public uint dwBURNProofOn;
        public uint dwEnableWrite;
        public uint dwEventReportLevel;
        public uint dwKeepJobOnError;
        public uint dwProgressInterval;
    }

    /// <summary>
    /// Members number 0 to 18 in declared order, so the numbers do not follow the order of a job:
    /// DASC_JOB_STARTED is 13 while DASC_WRITE_DONE is 3, and comparing values with less-than or
    /// greater-than does not show which step came first.
    /// </summary>
    public enum DASC_PROGRESS_EVENT
    {
        DASC_CREATE_DONE,
        DASC_WRITE_STARTED,
        DASC_PROGRESS_UPDATE,
        DASC_WRITE_DONE,
        DASC_FIXATE_DONE,
        DASC_VALID_BLANK_MEDIA,
        DASC_VALID_KODAKPICCD_MEDIA,
        DASC_VALID_GENERIC_MEDIA,
        DASC_VALID_KODAKPHOTOCD_MEDIA,
        DASC_OPEN_DRAWER_DONE,
        DASC_CLOSE_DRAWER_DONE,
        DASC_LOCK_DRAWER_DONE,
        DASC_UNLOCK_DRAWER_DONE,
        DASC_JOB_STARTED,
        DASC_FIXATE_STARTED,
        DASC_JOB_DONE,
        DASC_IMAGES_ADDED,
        DASC_VALID_JOLIET_MEDIA,
        /// <summary>
        /// Its value, 18, equals the number of members before it, so no event uses it.
        /// </summary>
        DASC_NUM_EVENTS
    }
}
