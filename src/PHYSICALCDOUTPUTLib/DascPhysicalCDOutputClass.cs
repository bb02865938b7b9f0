/*
 * Wraps a native COM class, identified by the CLSID in the Guid attribute, so managed code can
 * drive it. Constructing DascPhysicalCDOutputClass activates that COM object, and every member
 * below is an extern call that the runtime forwards to a slot on one of the fourteen listed
 * interfaces. Public virtual members are the ones reachable on a class reference. The explicit
 * members bind calls made through IDascObject2 and IDascJob2 to IDascJob7 references to those
 * interfaces' own slots. The Create methods return a uint job ID, which the write, add-image,
 * space, verify and delete calls take back as input.
 */
namespace PHYSICALCDOUTPUTLib
{
  [global::System.Runtime.InteropServices.ComImport]
  [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
  [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
  [global::System.Runtime.InteropServices.ComSourceInterfaces("PHYSICALCDOUTPUTLib.IDascCallback\0\0")]
  [global::System.Runtime.InteropServices.Guid("42876812-360C-11D3-80AF-0060082E14B2")]
  public partial class DascPhysicalCDOutputClass : IDascObject, DascPhysicalCDOutput, IDascCallback_Event, IDascObject2, IDascDeviceControl, IDascJob, IDascJob2, IDascJob3, IDascJob4, IDascJob5, IDascJob6, IDascJob7, IDascVerify, IDascVerify2
  {
    /// <summary>
    /// The runtime dispatches this call to the COM object, and managed code adds no logic. A call
    /// made through an IDascObject2 reference reaches the explicit IDascObject2.InitObject further
    /// down instead, because C# binds an interface member to its explicit implementation before a
    /// public method with the same signature.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void InitObject();

    /// <summary>
    /// Takes no arguments and returns nothing. Its only visible outcome is an exception when the
    /// native side reports a failing HRESULT, since no member in this class sets PreserveSig.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void ResetObject();

    /// <summary>
    /// Public counterpart of IDascObject2.GetUserString. Both declare the same single out
    /// parameter, so the two routes hand back the same shape of result.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void GetUserString(out byte pszUserString);

    /// <summary>
    /// Public counterpart of IDascObject2.GetUserDIB. The result comes back only through the out
    /// parameter, and the method itself returns void.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void GetUserDIB(out byte pDibOut);

    /// <summary>
    /// pdwNumDevices returns the device count. ppddArray is declared as a plain IntPtr, so the
    /// runtime marshals only that pointer value and none of the DIWDEVICE entries. ComAliasName
    /// only records the type-library alias and changes nothing about marshaling.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void GetDeviceList(out uint pdwNumDevices, [global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DIWDEVICE")][global::System.Runtime.InteropServices.Out] global::System.IntPtr ppddArray);

    /// <summary>
    /// dwObjectID crosses by value as an unsigned 32-bit integer. The class holds no fields, so the
    /// wrapper keeps no record of the attached ID, and Detach below takes no argument. Any link
    /// between the two calls exists only inside the COM object.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void Attach([global::System.Runtime.InteropServices.In] uint dwObjectID);

    /// <summary>
    /// Takes no ID, so it acts on whatever the COM object itself tracks from an earlier Attach. The
    /// IDascObject2 route uses its own explicit Detach further down.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void Detach();

    /// <summary>
    /// The state comes back as the DASC_OBJECT_STATE enum through an out parameter. Callers must
    /// read it after the call returns, because a failing HRESULT throws before any value is usable.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void GetState([global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_OBJECT_STATE")] out DASC_OBJECT_STATE peState);

    /// <summary>
    /// Reached only through a cast, for example ((IDascObject2)obj).InitObject(). Calling
    /// obj.InitObject() on a class reference binds to the public member above.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascObject2.InitObject();

    /// <summary>
    /// Explicit slot for IDascObject2. Its signature matches the public ResetObject, but the call
    /// goes through the IDascObject2 interface of the COM object, not through whichever interface
    /// the public member serves.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascObject2.ResetObject();

    /// <summary>
    /// Same out byte parameter as the public GetUserString. Only the interface the call travels
    /// through differs.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascObject2.GetUserString(out byte pszUserString);

    /// <summary>
    /// Explicit IDascObject2 route for the DIB query. It can be reached only through an
    /// IDascObject2-typed reference.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascObject2.GetUserDIB(out byte pDibOut);

    /// <summary>
    /// IDascObject2 copy of the device enumeration, with the same count-plus-raw-pointer pair as
    /// the public GetDeviceList.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascObject2.GetDeviceList(out uint pdwNumDevices, [global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DIWDEVICE")][global::System.Runtime.InteropServices.Out] global::System.IntPtr ppddArray);

    /// <summary>
    /// Attaches through the IDascObject2 interface. dwObjectID is still a by-value uint, and
    /// nothing is stored on the managed side.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascObject2.Attach([global::System.Runtime.InteropServices.In] uint dwObjectID);

    /// <summary>
    /// Detach through IDascObject2, with no arguments and no return value. Failure appears only as
    /// an exception.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascObject2.Detach();

    /// <summary>
    /// Has no explicit counterpart in this class, so every interface here that declares a member
    /// with this exact signature binds to this public method. The native side fills the
    /// COM_WRITER_INFO struct through the out parameter.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void GetWriterInfo([global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.COM_WRITER_INFO")] out COM_WRITER_INFO pstWriterInfo);

    /// <summary>
    /// Explicit IDascObject2 state query. It returns the same DASC_OBJECT_STATE enum type as the
    /// public GetState.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascObject2.GetState([global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_OBJECT_STATE")] out DASC_OBJECT_STATE peState);

    /// <summary>
    /// bUnlock crosses as a plain 32-bit int with no bool marshaling, so the caller picks the exact
    /// value sent. pCallback is marshaled as a COM interface pointer, so a managed object
    /// implementing IDascCallback gets a COM-callable wrapper. ulRequestID travels beside it as a
    /// plain value.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void OpenDrawer([global::System.Runtime.InteropServices.In] int bUnlock, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// Mirrors OpenDrawer with the int flag bLock and the same callback and request-ID pair. The
    /// wrapper itself does not wait on or inspect the callback.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void CloseDrawer([global::System.Runtime.InteropServices.In] int bLock, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// Takes no flag, only the callback and request ID. The drawer action is chosen by which method
    /// is called, not by an argument.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void LockDrawer([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// Counterpart of LockDrawer with an identical parameter list. Swapping the two calls in
    /// managed code compiles silently, because nothing but the method name tells them apart.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void UnlockDrawer([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// pJobDescription and pImageArray pass by reference, and [In] marks them for inbound
    /// marshaling. Only the address of pImageArray crosses as a single ref, and ulNumImages is the
    /// count supplied beside it. The new job's ID comes back in pDascJobID as a uint, the type the
    /// write, add, space, verify and delete methods take.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void CreateJob([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_JOB_DESCRIPTION")] ref DASC_JOB_DESCRIPTION pJobDescription, [global::System.Runtime.InteropServices.In] uint ulNumImages, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID, out uint pDascJobID);

    /// <summary>
    /// Takes a job ID of the uint type that the Create methods return, plus a DASC_WRITE_INFO by
    /// reference. Calls through IDascJob2 go to the explicit WriteJob further down, not here.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void WriteJob([global::System.Runtime.InteropServices.In] uint DascJobID, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_WRITE_INFO")] ref DASC_WRITE_INFO pWriteInfo, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// The result is an int in pbDeleteDone, not a bool. Callers compare it against zero
    /// themselves.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void DeleteJob([global::System.Runtime.InteropServices.In] uint DascJobID, out int pbDeleteDone);

    /// <summary>
    /// Returns the job count in pdwNumJobs. ppJDArray is a by-value IntPtr, so no DASC_JOB_DETAILS
    /// entries are marshaled by the runtime.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void GetJobs(out uint pdwNumJobs, [global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_JOB_DETAILS")][global::System.Runtime.InteropServices.Out] global::System.IntPtr ppJDArray);

    /// <summary>
    /// One of two public CreatePictureCDJob overloads. This one takes DASC_JOB_DESCRIPTION, and the
    /// overload taking DASC_PCD_JOB_DESCRIPTION sits further down. C# picks between them purely by
    /// the struct type passed by ref.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void CreatePictureCDJob([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_JOB_DESCRIPTION")] ref DASC_JOB_DESCRIPTION pJobDescription, [global::System.Runtime.InteropServices.In] uint ulNumImages, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID, out uint pDascJobID);

    /// <summary>
    /// pFileSpecArray is a single string passed by reference and marshaled as a BSTR.
    /// ulNumFileSpecs is the count supplied alongside it. The job ID comes back in pDascJobID like
    /// the other Create methods.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void CreateFileCopyJob([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_JOB_DESCRIPTION_2")] ref DASC_JOB_DESCRIPTION_2 pJobDescription2, [global::System.Runtime.InteropServices.In] uint ulNumFileSpecs, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pFileSpecArray, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID, out uint pDascJobID);

    /// <summary>
    /// Explicit IDascJob2 WriteJob. Same parameters as the public WriteJob, but dispatched through
    /// the IDascJob2 interface of the COM object.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob2.WriteJob([global::System.Runtime.InteropServices.In] uint DascJobID, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_WRITE_INFO")] ref DASC_WRITE_INFO pWriteInfo, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// IDascJob2 route for deleting a job. It still reports completion as an int out value.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob2.DeleteJob([global::System.Runtime.InteropServices.In] uint DascJobID, out int pbDeleteDone);

    /// <summary>
    /// IDascJob2 route for listing jobs, with the same count-plus-IntPtr shape as the public
    /// GetJobs.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob2.GetJobs(out uint pdwNumJobs, [global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_JOB_DETAILS")][global::System.Runtime.InteropServices.Out] global::System.IntPtr ppJDArray);

    /// <summary>
    /// Second public CreatePictureCDJob overload. Passing a DASC_PCD_JOB_DESCRIPTION by ref binds
    /// here, while passing a DASC_JOB_DESCRIPTION binds to the earlier one.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void CreatePictureCDJob([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_PCD_JOB_DESCRIPTION")] ref DASC_PCD_JOB_DESCRIPTION pJobDescription, [global::System.Runtime.InteropServices.In] uint ulNumImages, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID, out uint pDascJobID);

    /// <summary>
    /// Explicit IDascJob3 version of CreateFileCopyJob, with the same BSTR-by-ref file spec and
    /// count pair.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob3.CreateFileCopyJob([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_JOB_DESCRIPTION_2")] ref DASC_JOB_DESCRIPTION_2 pJobDescription2, [global::System.Runtime.InteropServices.In] uint ulNumFileSpecs, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pFileSpecArray, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID, out uint pDascJobID);

    /// <summary>
    /// First of three public WriteGenericJob overloads, distinguished only by the write-info struct
    /// type. Passing a DASC_WRITE_INFO by ref binds here. DASC_GENERIC_WRITE_INFO and
    /// DASC_GENERIC_WRITE_INFO_2 bind to the later overloads.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void WriteGenericJob([global::System.Runtime.InteropServices.In] uint DascJobID, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_WRITE_INFO")] ref DASC_WRITE_INFO pWriteInfo, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// First of three public WritePictureCDJob overloads. A DASC_PCD_WRITE_INFO argument selects
    /// this one, while the _2 and _3 structs select the later ones.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void WritePictureCDJob([global::System.Runtime.InteropServices.In] uint DascJobID, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_PCD_WRITE_INFO")] ref DASC_PCD_WRITE_INFO pWriteInfo, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// IDascJob3 route for DeleteJob. It is reachable only after casting to IDascJob3.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob3.DeleteJob([global::System.Runtime.InteropServices.In] uint DascJobID, out int pbDeleteDone);

    /// <summary>
    /// IDascJob3 route for GetJobs. The count and pointer are returned the same way as on the other
    /// job interfaces.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob3.GetJobs(out uint pdwNumJobs, [global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_JOB_DETAILS")][global::System.Runtime.InteropServices.Out] global::System.IntPtr ppJDArray);

    /// <summary>
    /// Explicit IDascJob4 CreatePictureCDJob. It takes the DASC_PCD_JOB_DESCRIPTION form, the same
    /// struct as the second public overload.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob4.CreatePictureCDJob([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_PCD_JOB_DESCRIPTION")] ref DASC_PCD_JOB_DESCRIPTION pJobDescription, [global::System.Runtime.InteropServices.In] uint ulNumImages, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID, out uint pDascJobID);

    /// <summary>
    /// IDascJob4 copy of CreateFileCopyJob. The parameter list is unchanged from the earlier
    /// versions.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob4.CreateFileCopyJob([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_JOB_DESCRIPTION_2")] ref DASC_JOB_DESCRIPTION_2 pJobDescription2, [global::System.Runtime.InteropServices.In] uint ulNumFileSpecs, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pFileSpecArray, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID, out uint pDascJobID);

    /// <summary>
    /// Second public WriteGenericJob overload, selected by a DASC_GENERIC_WRITE_INFO argument.
    /// Calls through IDascJob5 and IDascJob6 use their explicit members instead.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void WriteGenericJob([global::System.Runtime.InteropServices.In] uint DascJobID, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_GENERIC_WRITE_INFO")] ref DASC_GENERIC_WRITE_INFO pWriteInfo, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// Takes no job ID, only the DASC_FIXATE_INFO struct, callback and request ID, so it is not
    /// tied to a particular job handle. Calls through IDascJob5 to IDascJob7 go to the explicit
    /// FixateDisc members.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void FixateDisc([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_FIXATE_INFO")] ref DASC_FIXATE_INFO pFixateInfo, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// Second public WritePictureCDJob overload, chosen when the caller passes a
    /// DASC_PCD_WRITE_INFO_2. IDascJob5 and IDascJob6 each carry an explicit member with this same
    /// struct type.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void WritePictureCDJob([global::System.Runtime.InteropServices.In] uint DascJobID, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_PCD_WRITE_INFO_2")] ref DASC_PCD_WRITE_INFO_2 pWriteInfo, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// IDascJob4 route for DeleteJob.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob4.DeleteJob([global::System.Runtime.InteropServices.In] uint DascJobID, out int pbDeleteDone);

    /// <summary>
    /// IDascJob4 route for GetJobs.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob4.GetJobs(out uint pdwNumJobs, [global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_JOB_DETAILS")][global::System.Runtime.InteropServices.Out] global::System.IntPtr ppJDArray);

    /// <summary>
    /// Takes DASC_PCD_JOB_DESCRIPTION_2 and has its own name rather than overloading
    /// CreatePictureCDJob. Both forms stay callable on a class reference without any cast.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void CreatePictureCDJob2([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_PCD_JOB_DESCRIPTION_2")] ref DASC_PCD_JOB_DESCRIPTION_2 pPCDJobDescription2, [global::System.Runtime.InteropServices.In] uint ulNumImages, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID, out uint pDascJobID);

    /// <summary>
    /// Explicit IDascJob5 CreateFileCopyJob. It is identical in shape to the public one.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob5.CreateFileCopyJob([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_JOB_DESCRIPTION_2")] ref DASC_JOB_DESCRIPTION_2 pJobDescription2, [global::System.Runtime.InteropServices.In] uint ulNumFileSpecs, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pFileSpecArray, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID, out uint pDascJobID);

    /// <summary>
    /// Explicit IDascJob5 WriteGenericJob. It takes DASC_GENERIC_WRITE_INFO, the struct of the
    /// second public overload.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob5.WriteGenericJob([global::System.Runtime.InteropServices.In] uint DascJobID, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_GENERIC_WRITE_INFO")] ref DASC_GENERIC_WRITE_INFO pWriteInfo, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// IDascJob5 route for FixateDisc. It is reached with a cast, as in
    /// ((IDascJob5)obj).FixateDisc(ref info, cb, id).
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob5.FixateDisc([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_FIXATE_INFO")] ref DASC_FIXATE_INFO pFixateInfo, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// IDascJob5 route for WritePictureCDJob, using the DASC_PCD_WRITE_INFO_2 struct.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob5.WritePictureCDJob([global::System.Runtime.InteropServices.In] uint DascJobID, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_PCD_WRITE_INFO_2")] ref DASC_PCD_WRITE_INFO_2 pWriteInfo, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// IDascJob5 route for DeleteJob.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob5.DeleteJob([global::System.Runtime.InteropServices.In] uint DascJobID, out int pbDeleteDone);

    /// <summary>
    /// IDascJob5 route for GetJobs.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob5.GetJobs(out uint pdwNumJobs, [global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_JOB_DETAILS")][global::System.Runtime.InteropServices.Out] global::System.IntPtr ppJDArray);

    /// <summary>
    /// Explicit IDascJob6 CreatePictureCDJob2, with the same DASC_PCD_JOB_DESCRIPTION_2 input as
    /// the public method.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob6.CreatePictureCDJob2([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_PCD_JOB_DESCRIPTION_2")] ref DASC_PCD_JOB_DESCRIPTION_2 pPCDJobDescription2, [global::System.Runtime.InteropServices.In] uint ulNumImages, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID, out uint pDascJobID);

    /// <summary>
    /// IDascJob6 route for CreateFileCopyJob.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob6.CreateFileCopyJob([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_JOB_DESCRIPTION_2")] ref DASC_JOB_DESCRIPTION_2 pJobDescription2, [global::System.Runtime.InteropServices.In] uint ulNumFileSpecs, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pFileSpecArray, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID, out uint pDascJobID);

    /// <summary>
    /// IDascJob6 route for WriteGenericJob, with DASC_GENERIC_WRITE_INFO.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob6.WriteGenericJob([global::System.Runtime.InteropServices.In] uint DascJobID, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_GENERIC_WRITE_INFO")] ref DASC_GENERIC_WRITE_INFO pWriteInfo, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// IDascJob6 route for FixateDisc.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob6.FixateDisc([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_FIXATE_INFO")] ref DASC_FIXATE_INFO pFixateInfo, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// IDascJob6 route for WritePictureCDJob, with DASC_PCD_WRITE_INFO_2.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob6.WritePictureCDJob([global::System.Runtime.InteropServices.In] uint DascJobID, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_PCD_WRITE_INFO_2")] ref DASC_PCD_WRITE_INFO_2 pWriteInfo, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// IDascJob6 route for DeleteJob.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob6.DeleteJob([global::System.Runtime.InteropServices.In] uint DascJobID, out int pbDeleteDone);

    /// <summary>
    /// IDascJob6 route for GetJobs.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob6.GetJobs(out uint pdwNumJobs, [global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_JOB_DETAILS")][global::System.Runtime.InteropServices.Out] global::System.IntPtr ppJDArray);

    /// <summary>
    /// Adds entries to an existing job: ulDascJobID is the uint a Create method returned.
    /// ulNumImages and the by-ref pImageArray follow the same count-plus-first-element pattern as
    /// CreateJob.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void AddImages([global::System.Runtime.InteropServices.In] uint ulDascJobID, [global::System.Runtime.InteropServices.In] uint ulNumImages, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// The result comes back as a uint in pulSpaceRequired for the given job ID. Calls through
    /// IDascJob7 use the explicit GetSpaceRequired further down.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void GetSpaceRequired([global::System.Runtime.InteropServices.In] uint ulDascJobID, out uint pulSpaceRequired);

    /// <summary>
    /// Explicit IDascJob7 CreatePictureCDJob2.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob7.CreatePictureCDJob2([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_PCD_JOB_DESCRIPTION_2")] ref DASC_PCD_JOB_DESCRIPTION_2 pPCDJobDescription2, [global::System.Runtime.InteropServices.In] uint ulNumImages, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID, out uint pDascJobID);

    /// <summary>
    /// IDascJob7 route for CreateFileCopyJob.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob7.CreateFileCopyJob([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_JOB_DESCRIPTION_2")] ref DASC_JOB_DESCRIPTION_2 pJobDescription2, [global::System.Runtime.InteropServices.In] uint ulNumFileSpecs, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] ref string pFileSpecArray, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID, out uint pDascJobID);

    /// <summary>
    /// Third public WriteGenericJob overload, selected by DASC_GENERIC_WRITE_INFO_2. No explicit
    /// interface member in this class takes that struct, so this public method is the only path for
    /// it.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void WriteGenericJob([global::System.Runtime.InteropServices.In] uint ulDascJobID, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_GENERIC_WRITE_INFO_2")] ref DASC_GENERIC_WRITE_INFO_2 pGenWriteInfo, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// IDascJob7 route for FixateDisc.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob7.FixateDisc([global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_FIXATE_INFO")] ref DASC_FIXATE_INFO pFixateInfo, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// Third public WritePictureCDJob overload, selected by DASC_PCD_WRITE_INFO_3. Like the _2
    /// generic write info, this struct has no explicit counterpart here.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void WritePictureCDJob([global::System.Runtime.InteropServices.In] uint ulDascJobID, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_PCD_WRITE_INFO_3")] ref DASC_PCD_WRITE_INFO_3 pWriteInfo, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// IDascJob7 route for DeleteJob.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob7.DeleteJob([global::System.Runtime.InteropServices.In] uint ulDascJobID, out int pbDeleteDone);

    /// <summary>
    /// IDascJob7 route for GetJobs.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob7.GetJobs(out uint pdwNumJobs, [global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_JOB_DETAILS")][global::System.Runtime.InteropServices.Out] global::System.IntPtr ppJDArray);

    /// <summary>
    /// Explicit IDascJob7 AddImages, with the same job ID, count and by-ref image parameters as the
    /// public method.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob7.AddImages([global::System.Runtime.InteropServices.In] uint ulDascJobID, [global::System.Runtime.InteropServices.In] uint ulNumImages, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.ComAliasName("PHYSICALCDOUTPUTLib.DASC_IMAGE_DATA")] ref DASC_IMAGE_DATA pImageArray, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// IDascJob7 route for GetSpaceRequired.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    extern void IDascJob7.GetSpaceRequired([global::System.Runtime.InteropServices.In] uint ulDascJobID, out uint pulSpaceRequired);

    /// <summary>
    /// Overload that starts with a job ID. A five-argument call such as VerifyUnauthoredMedia(42,
    /// 1, 3, cb, 7) binds here. ulMinNumSessions and ulMaxNumSessions are passed through unchecked
    /// by the wrapper.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void VerifyUnauthoredMedia([global::System.Runtime.InteropServices.In] uint DascJobID, [global::System.Runtime.InteropServices.In] uint ulMinNumSessions, [global::System.Runtime.InteropServices.In] uint ulMaxNumSessions, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// Overload without a job ID. A four-argument call such as VerifyUnauthoredMedia(1, 3, cb, 7)
    /// binds here, because the argument count alone separates the two overloads.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void VerifyUnauthoredMedia([global::System.Runtime.InteropServices.In] uint ulMinNumSessions, [global::System.Runtime.InteropServices.In] uint ulMaxNumSessions, [global::System.Runtime.InteropServices.In][global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] IDascCallback pCallback, [global::System.Runtime.InteropServices.In] uint ulRequestID);

    /// <summary>
    /// Returns a single uint through the out parameter and takes no inputs. The wrapper applies no
    /// unit conversion to it.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void GetSpaceOnCD(out uint ulMBFree);

    /// <summary>
    /// The native side fills the DASC_DISC_INFO_t struct through the out parameter.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void GetDiscInfo(out DASC_DISC_INFO_t pstDiscInfo);

    /// <summary>
    /// Returns the struct type __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0065 through an out
    /// parameter, the same pattern as GetDiscInfo.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void GetPVDInfo(out __MIDL___MIDL_itf_PhysicalCDOutput_0001_0064_0065 pstPVDInfo);

    /// <summary>
    /// Fills a DASC_CONTENT_DAT_t through an out parameter. The value is usable only when no
    /// exception was thrown for a failing HRESULT.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
    public virtual extern void GetContentDat(out DASC_CONTENT_DAT_t pstContentDat);
  }
}
