/*
 * Exposes a native COM class to managed code. Every member is an extern declaration with no
 * managed body, so each call goes into the native object created from the Guid below, and its
 * result comes back through interop marshaling. Most members are get/put pairs, each handing out
 * or replacing one setup object typed as its own COM interface. The rest load and save, return
 * counts and a version string, show a window, and add, remove or check TID and merchant entries.
 * Nothing is stored on the managed side, so any state carried between calls is held by the native
 * object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    /// <summary>
    /// The Guid is the class identifier the runtime uses to create the native object when this
    /// class is constructed with new. It must match a registered class, or construction throws a
    /// COMException. ClassInterfaceType.None means no class interface is generated, so the members
    /// are reached through the two interfaces the class lists.
    /// </summary>
    [Guid("62FDB091-3E44-4FB4-8693-08EAAD40EE5D")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FAppObject | TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FPreDeclId)]
    [ComImport]
    public class PccCreditSetupClass : _PccCreditSetup, PccCreditSetup
    {
        /// <summary>
        /// Returns a VARIANT converted to object, so the caller must check its runtime type, or
        /// test it for null, before using it. The method takes no arguments, so whatever it works
        /// from comes from the native object's own state.
        /// </summary>
        [DispId(1610809398)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object AddNewTID();

        /// <summary>
        /// Property accessors appear as get_/set_ pairs marked SpecialName. Each pair shares one
        /// DispId because COM identifies a property's get and put by the same dispatch id, so the
        /// two values must be kept equal. The getter hands back an interface pointer wrapped in a
        /// runtime callable wrapper, and a null pointer arrives as null.
        /// </summary>
        [DispId(1745027123)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccBPSSetup get_PccBPSSetup();

        /// <summary>
        /// The setter takes the interface by ref with In and Out. The native side receives the
        /// caller's reference and may write a different one back into the caller's variable. A
        /// caller that needs its original reference afterwards should keep its own copy before the
        /// call.
        /// </summary>
        [DispId(1745027123)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccBPSSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccBPSSetup p0);

        /// <summary>
        /// DispIds do not run contiguously across the pairs: the one before this is 1745027123 and
        /// this is 1745027118. A new or changed pair therefore cannot be numbered by counting from
        /// a neighbor; the value has to match the type library.
        /// </summary>
        [DispId(1745027118)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccDiscDialSetup get_PccDiscDialSetup();

        [DispId(1745027118)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccDiscDialSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccDiscDialSetup p0);

        /// <summary>
        /// Calling a getter twice for the same native object yields the same wrapper instance,
        /// because the runtime caches one wrapper per native identity. Comparing results with
        /// reference equality is therefore meaningful only while the native side keeps returning
        /// the same object.
        /// </summary>
        [DispId(1745027117)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccAmexDialSetup get_PccAmexDialSetup();

        /// <summary>
        /// As with every setter here, passing null sends a null interface pointer across. Because
        /// the parameter is ref, the caller's variable may hold a non-null value when the call
        /// returns.
        /// </summary>
        [DispId(1745027117)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccAmexDialSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccAmexDialSetup p0);

        /// <summary>
        /// Each getter in this run returns its own interface type. A setup object from one accessor
        /// cannot be handed to a different setter without a cast, and the runtime checks that cast
        /// through QueryInterface, throwing InvalidCastException if the native object does not
        /// support the target interface.
        /// </summary>
        [DispId(1745027116)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccNovaSetup get_PccNovaSetup();

        [DispId(1745027116)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccNovaSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccNovaSetup p0);

        /// <summary>
        /// The wrapper returned here keeps the native object alive until it is garbage collected or
        /// released with Marshal.ReleaseComObject. Releasing it while other code still holds the
        /// same wrapper makes later calls through that wrapper fail.
        /// </summary>
        [DispId(1745027115)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccTMHSetup get_PccTMHSetup();

        [DispId(1745027115)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccTMHSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccTMHSetup p0);

        [DispId(1745027114)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccEchoSetup get_PccEchoSetup();

        [DispId(1745027114)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccEchoSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccEchoSetup p0);

        [DispId(1745027113)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccNPCSetup get_PccNPCSetup();

        [DispId(1745027113)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccNPCSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccNPCSetup p0);

        /// <summary>
        /// Getter and setter both use 1745027112. Renumbering one without the other would leave
        /// late-bound callers resolving the get and the put to different members.
        /// </summary>
        [DispId(1745027112)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccMDISetup get_PccMDISetup();

        [DispId(1745027112)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccMDISetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccMDISetup p0);

        [DispId(1745027111)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccTelmSetup get_PccTelmSetup();

        [DispId(1745027111)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccTelmSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccTelmSetup p0);

        /// <summary>
        /// The pair follows the same shape as its neighbors: an interface-typed getter and a ref
        /// setter under one shared DispId. A new pair should copy all four attributes on each
        /// accessor, not only the DispId.
        /// </summary>
        [DispId(1745027110)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccRBOCSetup get_PccRBOCSetup();

        [DispId(1745027110)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccRBOCSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccRBOCSetup p0);

        [DispId(1745027109)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccFDCNSetup get_PccFDCNSetup();

        [DispId(1745027109)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccFDCNSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccFDCNSetup p0);

        [DispId(1745027108)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccASISetup get_PccASISetup();

        [DispId(1745027108)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccASISetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccASISetup p0);

        [DispId(1745027107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccCcrdSetup get_PccCcrdSetup();

        [DispId(1745027107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccCcrdSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccCcrdSetup p0);

        /// <summary>
        /// This pair and the CES pair below type their value as the underscore-prefixed interface
        /// rather than a plain name as the other pairs do. Callers therefore receive and must pass
        /// _PccVisaSetup directly.
        /// </summary>
        [DispId(1745027106)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern _PccVisaSetup get_PccVisaSetup();

        /// <summary>
        /// The ref parameter is of the underscore-prefixed type. A variable declared as any other
        /// setup interface will not compile here without a cast, which the runtime checks through
        /// QueryInterface.
        /// </summary>
        [DispId(1745027106)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccVisaSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref _PccVisaSetup p0);

        [DispId(1745027105)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccNovusSetup get_PccNovusSetup();

        [DispId(1745027105)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccNovusSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccNovusSetup p0);

        [DispId(1745027104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccGsarSetup get_PccGsarSetup();

        [DispId(1745027104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccGsarSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccGsarSetup p0);

        [DispId(1745027103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccNDCSetup get_PccNDCSetup();

        [DispId(1745027103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccNDCSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccNDCSetup p0);

        [DispId(1745027102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccNBSetup get_PccNBSetup();

        [DispId(1745027102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccNBSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccNBSetup p0);

        [DispId(1745027101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccENCNSetup get_PccENCNSetup();

        [DispId(1745027101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccENCNSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccENCNSetup p0);

        [DispId(1745027100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccMappSetup get_PccMappSetup();

        [DispId(1745027100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccMappSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccMappSetup p0);

        [DispId(1745027099)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccFDCSetup get_PccFDCSetup();

        [DispId(1745027099)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccFDCSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccFDCSetup p0);

        /// <summary>
        /// The second of the two pairs typed with an underscore-prefixed interface, matching the
        /// Visa pair's convention.
        /// </summary>
        [DispId(1745027098)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern _PccCESSetup get_PccCESSetup();

        /// <summary>
        /// Like every setter here, it is declared void. The only failure signal is an exception
        /// raised when the native call returns an error HRESULT.
        /// </summary>
        [DispId(1745027098)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccCESSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref _PccCESSetup p0);

        [DispId(1745027097)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccRMRSSetup get_PccRMRSSetup();

        [DispId(1745027097)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccRMRSSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccRMRSSetup p0);

        [DispId(1745027096)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccSPSSetup get_PccSPSSetup();

        [DispId(1745027096)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccSPSSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccSPSSetup p0);

        [DispId(1745027095)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccTECKSetup get_PccTECKSetup();

        [DispId(1745027095)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccTECKSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccTECKSetup p0);

        [DispId(1745027094)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccEZCKSetup get_PccEZCKSetup();

        [DispId(1745027094)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccEZCKSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccEZCKSetup p0);

        [DispId(1745027093)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccFTMSSetup get_PccFTMSSetup();

        [DispId(1745027093)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccFTMSSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccFTMSSetup p0);

        [DispId(1745027092)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccMVRKSetup get_PccMVRKSetup();

        [DispId(1745027092)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccMVRKSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccMVRKSetup p0);

        [DispId(1745027091)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccBMONSetup get_PccBMONSetup();

        [DispId(1745027091)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccBMONSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccBMONSetup p0);

        [DispId(1745027090)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccLYNKSetup get_PccLYNKSetup();

        [DispId(1745027090)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccLYNKSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccLYNKSetup p0);

        [DispId(1745027089)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccMPSSetup get_PccMPSSetup();

        [DispId(1745027089)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccMPSSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccMPSSetup p0);

        [DispId(1745027088)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccIPGSSetup get_PccIPGSSetup();

        [DispId(1745027088)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccIPGSSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccIPGSSetup p0);

        [DispId(1745027087)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccISDNSetup get_PccISDNSetup();

        [DispId(1745027087)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccISDNSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccISDNSetup p0);

        [DispId(1745027086)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccBPASSetup get_PccBPASSetup();

        [DispId(1745027086)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccBPASSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccBPASSetup p0);

        [DispId(1745027085)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccADSISetup get_PccADSISetup();

        [DispId(1745027085)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccADSISetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccADSISetup p0);

        [DispId(1745027084)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccFHAWSetup get_PccFHAWSetup();

        [DispId(1745027084)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccFHAWSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccFHAWSetup p0);

        /// <summary>
        /// Shares the Amex prefix with the dial pair above but carries a separate DispId and
        /// interface type. The two properties are independent, and setting one leaves the other's
        /// accessor unchanged on the managed side.
        /// </summary>
        [DispId(1745027083)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccAmexSettleSetup get_PccAmexSettleSetup();

        [DispId(1745027083)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccAmexSettleSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccAmexSettleSetup p0);

        [DispId(1745027082)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccHPTSSetup get_PccHPTSSetup();

        [DispId(1745027082)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccHPTSSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccHPTSSetup p0);

        [DispId(1745027081)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccNBSSetup get_PccNBSSetup();

        [DispId(1745027081)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccNBSSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccNBSSetup p0);

        [DispId(1745027080)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccCFNASetup get_PccCFNASetup();

        [DispId(1745027080)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccCFNASetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccCFNASetup p0);

        /// <summary>
        /// Both the property and its interface type begin with a lowercase letter, unlike the other
        /// pairs. C# binding is case-sensitive, so managed callers must use this exact spelling.
        /// </summary>
        [DispId(1745027079)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern pccCitiSetup get_pccCitiSetup();

        [DispId(1745027079)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_pccCitiSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref pccCitiSetup p0);

        /// <summary>
        /// The last property pair, at 1745027078. The DispIds of the property pairs shown run from
        /// here up to 1745027123, separate from the 16108094xx ids used by the ordinary methods.
        /// </summary>
        [DispId(1745027078)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern PccFDNNSetup get_PccFDNNSetup();

        [DispId(1745027078)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_PccFDNNSetup([In][Out][MarshalAs(UnmanagedType.Interface)] ref PccFDNNSetup p0);

        /// <summary>
        /// Returns a VARIANT_BOOL converted to bool. A false result is one failure signal; an error
        /// HRESULT from the native call surfaces as an exception instead, so callers need to handle
        /// both.
        /// </summary>
        [DispId(1610809400)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Load();

        /// <summary>
        /// Uses the same result convention as Load. Nothing in the signature says what is saved, so
        /// it works from the native object's current state.
        /// </summary>
        [DispId(1610809401)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Save();

        /// <summary>
        /// Returns a 16-bit short, so the value is limited to the range -32768 to 32767. Storing it
        /// in an int widens it without loss.
        /// </summary>
        [DispId(1610809402)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern short GetIndex();

        /// <summary>
        /// Also a short with the same range. The signature does not tie this count to GetIndex, so
        /// neither should be assumed to bound the other.
        /// </summary>
        [DispId(1610809403)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern short GetRecords();

        /// <summary>
        /// The returned BSTR is copied into a managed string, and the marshaler frees the native
        /// copy. A null BSTR arrives as null, so check for it before using the string.
        /// </summary>
        [DispId(1610809404)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetPccVersion();

        /// <summary>
        /// Modal is marked optional and passed by ref in and out, so the native side can read it
        /// and write a new value back into the caller's variable. The result is a VARIANT converted
        /// to object, so the caller must check its type before use.
        /// </summary>
        [DispId(1610809405)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Show([In][Out][Optional] ref short Modal);

        /// <summary>
        /// Takes no arguments, like AddNewTID, so what it removes is decided by the native object's
        /// own state. Its VARIANT result needs a runtime type check before use.
        /// </summary>
        [DispId(1610809406)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object RemoveTID();

        /// <summary>
        /// Both strings are In only and marshaled as BSTRs, so the caller's strings are not
        /// changed, and a null string is sent as a null BSTR. The bool result comes back the same
        /// way as Load's.
        /// </summary>
        [DispId(1610809407)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool VerifyTID([In][MarshalAs(UnmanagedType.BStr)] string CCCompany, [In][MarshalAs(UnmanagedType.BStr)] string TID);

        /// <summary>
        /// MerchantInformation is passed by ref in and out, so on return the caller's variable may
        /// refer to a different array than the one passed in. Code holding the old reference should
        /// reread the variable. The signature does not state the element types or layout the native
        /// side expects.
        /// </summary>
        [DispId(1610809408)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool AddMerchantNumber([In][Out] ref Array MerchantInformation);

        /// <summary>
        /// Returns a late-bound IDispatch object, so callers need a cast to a specific interface,
        /// which the runtime checks through QueryInterface, or they must use dynamic dispatch.
        /// strProcessor is passed by ref, so the native side may rewrite the caller's string.
        /// </summary>
        [DispId(1610809409)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object ProcessorSetup([In][Out][MarshalAs(UnmanagedType.BStr)] ref string strProcessor);

        /// <summary>
        /// Uses the same parameter convention as AddMerchantNumber, so the same rule holds: the
        /// array variable may be replaced on return. Its bool result is read like Load's.
        /// </summary>
        [DispId(1610809410)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool RemoveMerchantNumber([In][Out] ref Array MerchantInformation);

        /// <summary>
        /// Takes no arguments and returns nothing. Unlike Load and Save, it has no bool to check,
        /// so the only failure signal is an exception from an error HRESULT.
        /// </summary>
        [DispId(1610809414)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CreateCreditFile();
    }
}
