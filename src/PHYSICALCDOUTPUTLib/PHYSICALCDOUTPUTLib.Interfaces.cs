/*
 * Declares managed views of a native COM job-and-drive component so .NET code can call it through
 * the runtime's COM interop. A caller obtains one of the IDascJob interfaces, creates a job and
 * gets back a job ID, then passes that ID to the write, delete or (on IDascJob6) image-adding
 * calls. Almost every operation also takes an IDascCallback and a caller-chosen request ID. The
 * component reports progress and errors on that callback, tagged with the same request ID and the
 * job ID, so one callback object can tell concurrent requests apart. IDascDeviceControl follows
 * the same callback pattern for drawer handling, and the two delegates copy the callback
 * signatures for handler-style wiring.
 */
namespace PHYSICALCDOUTPUTLib {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// The GUID is the interface identity the COM runtime asks for, so changing it breaks casts
    /// from the component object. For ComImport interfaces, declaration order is vtable slot order.
    /// Reordering, inserting or removing methods makes calls land on the wrong native function
    /// without any compile error. Dual means the native object exposes these methods both through
    /// IDispatch and through the vtable.
    /// </summary>
    [ComImport()]
    [ComConversionLossAttribute()]
    [GuidAttribute("D7D73181-84AD-11D4-8735-000102296A69")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
    public interface IDascJob2 {
        
        /// <summary>
        /// The out job ID is the handle that WriteJob and DeleteJob take afterwards. ulNumImages
        /// goes with the by-ref image record, which stands for the images handed over. An HRESULT
        /// failure from the component surfaces as a managed exception, because PreserveSig is not
        /// set.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CreatePictureCDJob([In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_JOB_DESCRIPTION")] ref DASC_JOB_DESCRIPTION pJobDescription, 
                                [In] uint ulNumImages, 
                                [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, 
                                [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                                [In] uint ulRequestID, 
                                out uint pDascJobID);
        
        /// <summary>
        /// Makes a job from file specifications instead of images, using the second job description
        /// layout. The BSTR is passed by reference together with a count, in the same
        /// count-plus-reference form the image calls use.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CreateFileCopyJob([In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_JOB_DESCRIPTION_2")] ref DASC_JOB_DESCRIPTION_2 pJobDescription2, 
                               [In] uint ulNumFileSpecs, 
                               [In] [MarshalAs(UnmanagedType.BStr)] ref string pFileSpecArray, 
                               [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                               [In] uint ulRequestID, 
                               out uint pDascJobID);
        
        /// <summary>
        /// Takes a job ID produced by one of the Create calls on this interface, so a job must be
        /// created before it can be written. The method returns nothing itself, so the caller
        /// follows the write's progress and outcome through pCallback events whose request ID
        /// matches ulRequestID.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void WriteJob([In] uint DascJobID, 
                      [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_WRITE_INFO")] ref DASC_WRITE_INFO pWriteInfo, 
                      [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                      [In] uint ulRequestID);
        
        /// <summary>
        /// The completion flag comes back as a 32-bit int rather than a bool. Callers test it for
        /// zero or nonzero themselves.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void DeleteJob([In] uint DascJobID, out int pbDeleteDone);
        
        /// <summary>
        /// The job details arrive as a raw IntPtr with no typed marshalling. Reading them means
        /// working with the pointer by hand, using pdwNumJobs for the element count, instead of
        /// getting an array of DASC_JOB_DETAILS.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetJobs(out uint pdwNumJobs, 
                     [Out] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_JOB_DETAILS")] System.IntPtr ppJDArray);
    }
    
    /// <summary>
    /// Has its own GUID and does not inherit from any other IDascJob interface. Each IDascJob
    /// variant in this file is a separate contract, and the caller must query for the specific one
    /// whose methods it uses.
    /// </summary>
    [ComImport()]
    [GuidAttribute("B279F3E2-2FED-11D3-80A5-0060082E14B2")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
    [ComConversionLossAttribute()]
    public interface IDascJob {
        
        /// <summary>
        /// Same parameter shape as CreatePictureCDJob on IDascJob2 under a different name. This
        /// interface has no file-copy job and no separate picture-CD write.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CreateJob([In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_JOB_DESCRIPTION")] ref DASC_JOB_DESCRIPTION pJobDescription, 
                       [In] uint ulNumImages, 
                       [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, 
                       [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                       [In] uint ulRequestID, 
                       out uint pDascJobID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void WriteJob([In] uint DascJobID, 
                      [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_WRITE_INFO")] ref DASC_WRITE_INFO pWriteInfo, 
                      [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                      [In] uint ulRequestID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void DeleteJob([In] uint DascJobID, out int pbDeleteDone);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetJobs(out uint pdwNumJobs, 
                     [Out] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_JOB_DETAILS")] System.IntPtr ppJDArray);
    }

    /// <summary>
    /// Differs from IDascJob2 in two ways: picture jobs take DASC_PCD_JOB_DESCRIPTION, and writing
    /// is split into a generic write and a picture-CD write. Each write takes its own info
    /// structure.
    /// </summary>
    [ComImport()]
    [ComConversionLossAttribute()]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
    [GuidAttribute("4F218369-3843-4CF8-84D8-0ECF93022DFF")]
    public interface IDascJob3 {
        
        /// <summary>
        /// The description type here is DASC_PCD_JOB_DESCRIPTION, not the DASC_JOB_DESCRIPTION used
        /// by IDascJob2. A struct built for one interface cannot be passed to the other.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CreatePictureCDJob([In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_PCD_JOB_DESCRIPTION")] ref DASC_PCD_JOB_DESCRIPTION pJobDescription, 
                                [In] uint ulNumImages, 
                                [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, 
                                [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                                [In] uint ulRequestID, 
                                out uint pDascJobID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CreateFileCopyJob([In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_JOB_DESCRIPTION_2")] ref DASC_JOB_DESCRIPTION_2 pJobDescription2, 
                               [In] uint ulNumFileSpecs, 
                               [In] [MarshalAs(UnmanagedType.BStr)] ref string pFileSpecArray, 
                               [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                               [In] uint ulRequestID, 
                               out uint pDascJobID);
        
        /// <summary>
        /// Keeps the DASC_WRITE_INFO structure of the single WriteJob on the other interfaces,
        /// under the generic-write name.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void WriteGenericJob([In] uint DascJobID, 
                             [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_WRITE_INFO")] ref DASC_WRITE_INFO pWriteInfo, 
                             [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                             [In] uint ulRequestID);
        
        /// <summary>
        /// Picture-CD writes take DASC_PCD_WRITE_INFO here. IDascJob4 and later take
        /// DASC_PCD_WRITE_INFO_2 instead, so the info type must match the interface the call goes
        /// through.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void WritePictureCDJob([In] uint DascJobID, 
                               [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_PCD_WRITE_INFO")] ref DASC_PCD_WRITE_INFO pWriteInfo, 
                               [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                               [In] uint ulRequestID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void DeleteJob([In] uint DascJobID, out int pbDeleteDone);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetJobs(out uint pdwNumJobs, 
                     [Out] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_JOB_DETAILS")] System.IntPtr ppJDArray);
    }

    /// <summary>
    /// Adds FixateDisc and moves both write methods to newer info structures. FixateDisc sits
    /// between the two writes, and that position matters, because declaration order is vtable
    /// order.
    /// </summary>
    [ComImport()]
    [ComConversionLossAttribute()]
    [GuidAttribute("A7E47558-B065-4C46-BDCC-659A89CDAFBF")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
    public interface IDascJob4 {
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CreatePictureCDJob([In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_PCD_JOB_DESCRIPTION")] ref DASC_PCD_JOB_DESCRIPTION pJobDescription, 
                                [In] uint ulNumImages, 
                                [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, 
                                [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                                [In] uint ulRequestID, 
                                out uint pDascJobID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CreateFileCopyJob([In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_JOB_DESCRIPTION_2")] ref DASC_JOB_DESCRIPTION_2 pJobDescription2, 
                               [In] uint ulNumFileSpecs, 
                               [In] [MarshalAs(UnmanagedType.BStr)] ref string pFileSpecArray, 
                               [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                               [In] uint ulRequestID, 
                               out uint pDascJobID);
        
        /// <summary>
        /// On this interface the generic write takes DASC_GENERIC_WRITE_INFO rather than
        /// DASC_WRITE_INFO. The same applies to IDascJob5 and IDascJob6.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void WriteGenericJob([In] uint DascJobID, 
                             [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_GENERIC_WRITE_INFO")] ref DASC_GENERIC_WRITE_INFO pWriteInfo, 
                             [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                             [In] uint ulRequestID);
        
        /// <summary>
        /// Takes no job ID: it acts on whatever DASC_FIXATE_INFO describes, not on a created job.
        /// Progress still comes back through pCallback, tagged with ulRequestID.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void FixateDisc([In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_FIXATE_INFO")] ref DASC_FIXATE_INFO pFixateInfo, 
                        [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                        [In] uint ulRequestID);
        
        /// <summary>
        /// Uses DASC_PCD_WRITE_INFO_2, the same info type IDascJob5 and IDascJob6 use for this
        /// method.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void WritePictureCDJob([In] uint DascJobID, 
                               [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_PCD_WRITE_INFO_2")] ref DASC_PCD_WRITE_INFO_2 pWriteInfo, 
                               [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                               [In] uint ulRequestID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void DeleteJob([In] uint DascJobID, out int pbDeleteDone);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetJobs(out uint pdwNumJobs, 
                     [Out] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_JOB_DETAILS")] System.IntPtr ppJDArray);
    }

    /// <summary>
    /// Has the same method order and types as IDascJob4, except the first method. That method is
    /// CreatePictureCDJob2 and takes DASC_PCD_JOB_DESCRIPTION_2.
    /// </summary>
    [ComImport()]
    [ComConversionLossAttribute()]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
    [GuidAttribute("740A6B41-FDE7-4CAF-A492-1342ED6940F2")]
    public interface IDascJob5 {
        
        /// <summary>
        /// The job ID returned here feeds WritePictureCDJob and DeleteJob on this interface. The
        /// image count and image reference follow the same pairing as the other picture-job
        /// creators.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CreatePictureCDJob2([In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_PCD_JOB_DESCRIPTION_2")] ref DASC_PCD_JOB_DESCRIPTION_2 pPCDJobDescription2, 
                                 [In] uint ulNumImages, 
                                 [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, 
                                 [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                                 [In] uint ulRequestID, 
                                 out uint pDascJobID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CreateFileCopyJob([In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_JOB_DESCRIPTION_2")] ref DASC_JOB_DESCRIPTION_2 pJobDescription2, 
                               [In] uint ulNumFileSpecs, 
                               [In] [MarshalAs(UnmanagedType.BStr)] ref string pFileSpecArray, 
                               [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                               [In] uint ulRequestID, 
                               out uint pDascJobID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void WriteGenericJob([In] uint DascJobID, 
                             [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_GENERIC_WRITE_INFO")] ref DASC_GENERIC_WRITE_INFO pWriteInfo, 
                             [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                             [In] uint ulRequestID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void FixateDisc([In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_FIXATE_INFO")] ref DASC_FIXATE_INFO pFixateInfo, 
                        [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                        [In] uint ulRequestID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void WritePictureCDJob([In] uint DascJobID, 
                               [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_PCD_WRITE_INFO_2")] ref DASC_PCD_WRITE_INFO_2 pWriteInfo, 
                               [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                               [In] uint ulRequestID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void DeleteJob([In] uint DascJobID, out int pbDeleteDone);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetJobs(out uint pdwNumJobs, 
                     [Out] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_JOB_DETAILS")] System.IntPtr ppJDArray);
    }

    /// <summary>
    /// Repeats IDascJob5 slot for slot and appends AddImages and GetSpaceRequired at the end.
    /// Because the first nine slots match, code written against IDascJob5's methods maps directly
    /// onto this interface.
    /// </summary>
    [ComImport()]
    [ComConversionLossAttribute()]
    [GuidAttribute("0418514D-3F9E-4635-A797-6F7B8BFFF24D")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
    public interface IDascJob6 {
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CreatePictureCDJob2([In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_PCD_JOB_DESCRIPTION_2")] ref DASC_PCD_JOB_DESCRIPTION_2 pPCDJobDescription2, 
                                 [In] uint ulNumImages, 
                                 [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, 
                                 [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                                 [In] uint ulRequestID, 
                                 out uint pDascJobID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CreateFileCopyJob([In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_JOB_DESCRIPTION_2")] ref DASC_JOB_DESCRIPTION_2 pJobDescription2, 
                               [In] uint ulNumFileSpecs, 
                               [In] [MarshalAs(UnmanagedType.BStr)] ref string pFileSpecArray, 
                               [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                               [In] uint ulRequestID, 
                               out uint pDascJobID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void WriteGenericJob([In] uint DascJobID, 
                             [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_GENERIC_WRITE_INFO")] ref DASC_GENERIC_WRITE_INFO pWriteInfo, 
                             [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                             [In] uint ulRequestID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void FixateDisc([In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_FIXATE_INFO")] ref DASC_FIXATE_INFO pFixateInfo, 
                        [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                        [In] uint ulRequestID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void WritePictureCDJob([In] uint DascJobID, 
                               [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_PCD_WRITE_INFO_2")] ref DASC_PCD_WRITE_INFO_2 pWriteInfo, 
                               [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                               [In] uint ulRequestID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void DeleteJob([In] uint DascJobID, out int pbDeleteDone);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetJobs(out uint pdwNumJobs, 
                     [Out] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_JOB_DETAILS")] System.IntPtr ppJDArray);
        
        /// <summary>
        /// Adds images to an existing job, identified by ulDascJobID, so the job must come from
        /// CreatePictureCDJob2 first. The count and image reference follow the creator's
        /// convention, and the result is reported through pCallback under ulRequestID.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void AddImages([In] uint ulDascJobID, 
                       [In] uint ulNumImages, 
                       [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, 
                       [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                       [In] uint ulRequestID);
        
        /// <summary>
        /// Returns the figure for an existing job synchronously through the out parameter, without
        /// using a callback. Its unit is whatever the component defines.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void GetSpaceRequired([In] uint ulDascJobID, out uint pulSpaceRequired);
    }

    /// <summary>
    /// The one notification contract shared by every job and device-control call here. The
    /// component calls into the object supplied as pCallback, so a managed class implementing this
    /// interface receives events, possibly on threads the component chooses.
    /// </summary>
    [ComImport()]
    [GuidAttribute("B279F3E6-2FED-11D3-80A5-0060082E14B2")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
    public interface IDascCallback {
        
        /// <summary>
        /// UnmanagedType.Error marks hrResult as an HRESULT carried as a plain int. It is not
        /// turned into an exception, so the handler must check it for failure itself. The two IDs
        /// let one handler map the event back to the request and the job.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void DascOutputProgress([In] uint ulRequestID, 
                                [In] uint ulDascJobID, 
                                [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_PROGRESS_EVENT")] DASC_PROGRESS_EVENT eProgressEvent, 
                                [In] [MarshalAs(UnmanagedType.Error)] int hrResult);
        
        /// <summary>
        /// Reports errors as a DASC_ERROR_INFO record rather than an HRESULT. It has the same
        /// request and job tagging as DascOutputProgress.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void DascOutputError([In] uint ulRequestID, 
                             [In] uint ulDascJobID, 
                             [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_ERROR_INFO")] ref DASC_ERROR_INFO pErrorInfo);
    }
    
    /// <summary>
    /// Controls the drive drawer and is separate from the job interfaces. Its methods have no out
    /// parameters, so anything beyond whether the call was accepted reaches the caller only through
    /// pCallback.
    /// </summary>
    [ComImport()]
    [GuidAttribute("B279F3E4-2FED-11D3-80A5-0060082E14B2")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
    public interface IDascDeviceControl {
        
        /// <summary>
        /// bUnlock is a 32-bit int flag rather than a bool, and the caller passes zero or nonzero.
        /// CloseDrawer takes its bLock argument the same way.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void OpenDrawer([In] int bUnlock, 
                        [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                        [In] uint ulRequestID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void CloseDrawer([In] int bLock, 
                         [In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                         [In] uint ulRequestID);
        
        /// <summary>
        /// Lock and unlock take no flag, only the callback and request ID used to report the
        /// outcome.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void LockDrawer([In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                        [In] uint ulRequestID);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        void UnlockDrawer([In] [MarshalAs(UnmanagedType.Interface)] IDascCallback pCallback, 
                          [In] uint ulRequestID);
    }
    
    /// <summary>
    /// Matches DascOutputProgress parameter for parameter, including the HRESULT-as-int
    /// marshalling, so a handler of this type can be invoked with the same arguments the callback
    /// receives. ComVisible(false) keeps the delegate out of what COM clients can see.
    /// </summary>
    [ComVisible(false)]
    public delegate void IDascCallback_DascOutputProgressEventHandler([In] uint ulRequestID, 
                                                                       [In] uint ulDascJobID, 
                                                                       [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_PROGRESS_EVENT")] DASC_PROGRESS_EVENT eProgressEvent, 
                                                                       [In] [MarshalAs(UnmanagedType.Error)] int hrResult);
    
    /// <summary>
    /// Matches DascOutputError, including passing the error record by reference, and is likewise
    /// hidden from COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void IDascCallback_DascOutputErrorEventHandler([In] uint ulRequestID, 
                                                                    [In] uint ulDascJobID, 
                                                                    [In] [ComAliasNameAttribute("PHYSICALCDOUTPUTLib.DASC_ERROR_INFO")] ref DASC_ERROR_INFO pErrorInfo);
}
