/*
 * Declares the value types passed across a COM boundary. There are three settings records with a
 * shared leading set of fields and different trailing fields, an event enumeration and an error
 * enumeration. There is also an error-report record that carries one of those errors with its
 * severity and HRESULT, and a job record of settings, int flags and counters. Every struct uses
 * sequential layout with 4-byte packing and marshals its strings as BSTRs, so each managed
 * declaration must match the unmanaged one field for field. Both enumerations end in a member
 * equal to the count of values before it.
 */
namespace PHYSICALCDOUTPUTLib {
    
    
    /// <summary>
    /// Sequential layout keeps fields in declaration order and Pack=4 caps alignment at 4 bytes, so
    /// reordering, inserting or retyping a field shifts every later offset the native side reads.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0101 {
        /// <summary>
        /// Each string marshals as a BSTR, a length-prefixed COM string the marshaler allocates and
        /// converts, and a null string crosses as a null BSTR.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsBufferSpace;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsBatchFilePath;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsPublisher;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsApplication;
        public COM_WRITER_DISC_FORMAT eWriteFormat;
        public uint dwWriterSpeed;
        /// <summary>
        /// Here the progress interval follows the writer speed directly, while the later variants
        /// move it to the end, so these structs cannot be copied into one another by layout.
        /// </summary>
        public uint dwProgressInterval;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsWriterLogFile;
        public uint dwBURNProofOn;
    }
    
    /// <summary>
    /// Keeps the first variant's leading fields, then adds dwEventReportLevel and dwKeepJobOnError
    /// before the progress interval, which is now last.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0102 {
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsBufferSpace;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsBatchFilePath;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsPublisher;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsApplication;
        public COM_WRITER_DISC_FORMAT eWriteFormat;
        public uint dwWriterSpeed;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsWriterLogFile;
        public uint dwBURNProofOn;
        public uint dwEventReportLevel;
        public uint dwKeepJobOnError;
        public uint dwProgressInterval;
    }
    
    /// <summary>
    /// Extends the second variant with dwEnableWrite between dwBURNProofOn and dwEventReportLevel,
    /// and the other fields keep their relative order.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0103 {
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsBufferSpace;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsBatchFilePath;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsPublisher;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsApplication;
        public COM_WRITER_DISC_FORMAT eWriteFormat;
        public uint dwWriterSpeed;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsWriterLogFile;
        public uint dwBURNProofOn;
        public uint dwEnableWrite;
        public uint dwEventReportLevel;
        public uint dwKeepJobOnError;
        public uint dwProgressInterval;
    }
    
    /// <summary>
    /// Event codes run from 0 to 17 without gaps, and the default int underlying type makes each
    /// value cross the boundary as a 4-byte integer.
    /// </summary>
    public enum __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0105 {
        
        DASC_CREATE_DONE = 0,
        
        DASC_WRITE_STARTED = 1,
        
        DASC_PROGRESS_UPDATE = 2,
        
        DASC_WRITE_DONE = 3,
        
        DASC_FIXATE_DONE = 4,
        
        DASC_VALID_BLANK_MEDIA = 5,
        
        DASC_VALID_KODAKPICCD_MEDIA = 6,
        
        DASC_VALID_GENERIC_MEDIA = 7,
        
        DASC_VALID_KODAKPHOTOCD_MEDIA = 8,
        
        DASC_OPEN_DRAWER_DONE = 9,
        
        DASC_CLOSE_DRAWER_DONE = 10,
        
        DASC_LOCK_DRAWER_DONE = 11,
        
        DASC_UNLOCK_DRAWER_DONE = 12,
        
        DASC_JOB_STARTED = 13,
        
        DASC_FIXATE_STARTED = 14,
        
        DASC_JOB_DONE = 15,
        
        DASC_IMAGES_ADDED = 16,
        
        DASC_VALID_JOLIET_MEDIA = 17,
        
        /// <summary>
        /// Not an event: 18 equals the number of members above it, so it serves as an array length
        /// or an exclusive upper bound when checking a received code.
        /// </summary>
        DASC_NUM_EVENTS = 18,
    }
    
    /// <summary>
    /// Error codes run from 0 to 24 without gaps, and this enum types the eErrEvent field of the
    /// error-report struct.
    /// </summary>
    public enum __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0106 {
        
        DASC_E_SETUP_FAILED = 0,
        
        DASC_E_RENDER_FAILED = 1,
        
        DASC_E_CREATE_FAILED = 2,
        
        DASC_E_MEDIA_NOT_LOADED = 3,
        
        DASC_E_READ_FAILED = 4,
        
        DASC_E_INVALID_MEDIA_FILE_SYSTEM = 5,
        
        DASC_E_INVALID_MEDIA_MISSING_PVD = 6,
        
        DASC_E_INVALID_MEDIA_NO_APPEND = 7,
        
        DASC_E_INVALID_MEDIA_RESTRICTED = 8,
        
        DASC_E_INVALID_MEDIA_NUM_SESSIONS = 9,
        
        DASC_E_WRITE_FAILED = 10,
        
        DASC_E_FIXATE_FAILED = 11,
        
        DASC_E_OPEN_DRAWER_FAILED = 12,
        
        DASC_E_CLOSE_DRAWER_FAILED = 13,
        
        DASC_E_LOCK_DRAWER_FAILED = 14,
        
        DASC_E_LOCK_DRAWER_FAILED_TRAY_OUT = 15,
        
        DASC_E_LOCK_DRAWER_FAILED_NO_DISC = 16,
        
        DASC_E_UNLOCK_DRAWER_FAILED = 17,
        
        DASC_E_JOB_DELETED = 18,
        
        DASC_E_UNEXPECTED_ERROR = 19,
        
        DASC_E_INVALID_MEDIA_NOT_FIXATED = 20,
        
        DASC_E_INVALID_MEDIA_DISC_TYPE_NOT_XA = 21,
        
        DASC_E_INVALID_MEDIA_FILE_SYSTEM_JOLIET = 22,
        
        DASC_E_INVALID_MEDIA_ROCKRIDGE_PRESENT = 23,
        
        DASC_E_ADD_IMAGES_FAILED = 24,
        
        /// <summary>
        /// Holds 25, the count of error codes above it, and is not itself an error.
        /// </summary>
        DASC_NUM_ERRORS = 25,
    }
    
    /// <summary>
    /// Reports one error as which error event occurred, its severity, a numeric code, an HRESULT
    /// and a message, followed by three 4-byte flags.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0107 {
        public __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0106 eErrEvent;
        public COM_ERROR_SEVERITY eSeverity;
        public uint dwErrCode;
        /// <summary>
        /// UnmanagedType.Error marshals this int as an HRESULT, so negative values are failure
        /// codes and zero or positive values are success codes.
        /// </summary>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Error)]
        public int Result;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsErrString;
        /// <summary>
        /// These flags are plain ints rather than bool, so the marshaler copies them as 4-byte
        /// values without conversion, and callers test them against zero.
        /// </summary>
        public int bCanRetry;
        public int bCanCancel;
        public int bCanSkip;
    }
    
    /// <summary>
    /// Holds a job's identifier, directories, options and log file, followed by a long run of int
    /// flags and one counter, all in the order the native side expects.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    public struct __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0108 {
        /// <summary>
        /// Every field here is a 4-byte integer or a BSTR pointer, and with Pack=4 no padding is
        /// inserted between them.
        /// </summary>
        public uint dwJobID;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsJobDir;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsImageDir;
        public int bRenderImages;
        public int bReverseOrder;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsMetaDataTag;
        public int bRemoveFiles;
        /// <summary>
        /// dwNumImages and cImagesProcessed are both unsigned 32-bit, so they range from 0 to
        /// 4294967295 and never appear negative on the managed side.
        /// </summary>
        public uint dwNumImages;
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string bsLogFile;
        public uint dwWriterSpeed;
        public int bCancelled;
        public int bSetupStarted;
        public int bImagesStarted;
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
        /// <summary>
        /// Last field, so a field added after it only grows the struct and leaves the native
        /// offsets of the earlier fields unchanged.
        /// </summary>
        public int bWriteJobDone;
    }
}
