/*
 * Declares the managed view of a COM interface through which the program reads and replaces a
 * large set of per-processor setup objects held by one COM object, and calls that object's load,
 * save, record, terminal and merchant operations. No member here has a managed body: ComImport
 * with a fixed Guid makes the runtime forward each call to the COM object behind the reference and
 * marshal arguments and results as the MarshalAs attributes say. Each setup object appears as a
 * get/set method pair sharing one DispId, which late-bound clients see as a single read-write
 * property. With no InterfaceType attribute the interface defaults to dual, so early-bound calls
 * go through vtable slots and the declaration order below must stay exactly as written.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid must equal the interface identifier the COM server exposes, because casting a COM
    /// object to this type makes the runtime call QueryInterface with it; a mismatch surfaces as an
    /// InvalidCastException. TypeLibType records type-library flags as a raw TypeLibTypeFlags
    /// value.
    /// </summary>
    [Guid("CFB3E134-76A6-43A7-8710-A1808E33E1A3"), TypeLibType(0x10d0), ComImport]
    public interface _PccCreditSetup
    {
        /// <summary>
        /// The result is a VARIANT surfaced as object, so it may hold any automation type or be
        /// empty; test its runtime type before converting it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030036)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object AddNewTID();
        /// <summary>
        /// Setters take the new reference by ref with In and Out, so the COM side receives the
        /// caller's object and may write a different reference back into the caller's variable
        /// after the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030033)]
        void set_PccBPSSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccBPSSetup p0);
        /// <summary>
        /// Shares its DispId with the setter above, which is what joins the two into one property
        /// for late binding; a new or changed pair needs one DispId used by both halves and by no
        /// other member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030033), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccBPSSetup get_PccBPSSetup();
        /// <summary>
        /// Here the getter comes before the setter, while the first pair has the setter first; each
        /// accessor is its own vtable slot, so this mixed order is part of the layout and must not
        /// be normalised.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803002e), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccDiscDialSetup get_PccDiscDialSetup();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6803002e)]
        void set_PccDiscDialSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccDiscDialSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803002d), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccAmexDialSetup get_PccAmexDialSetup();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6803002d)]
        void set_PccAmexDialSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccAmexDialSetup p0);
        /// <summary>
        /// The returned interface pointer is wrapped in a runtime callable wrapper typed as the
        /// declared interface; a null pointer from the server arrives as null, so check before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803002c), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccNovaSetup get_PccNovaSetup();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6803002c)]
        void set_PccNovaSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccNovaSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803002b), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccTMHSetup get_PccTMHSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803002b), SpecialName]
        void set_PccTMHSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccTMHSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803002a), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccEchoSetup get_PccEchoSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803002a), SpecialName]
        void set_PccEchoSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccEchoSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030029), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccNPCSetup get_PccNPCSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030029), SpecialName]
        void set_PccNPCSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccNPCSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030028)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccMDISetup get_PccMDISetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030028), SpecialName]
        void set_PccMDISetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccMDISetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030027)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccTelmSetup get_PccTelmSetup();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030027)]
        void set_PccTelmSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccTelmSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030026), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccRBOCSetup get_PccRBOCSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030026), SpecialName]
        void set_PccRBOCSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccRBOCSetup p0);
        /// <summary>
        /// Three getters run in a row here and their setters follow later, each setter reusing its
        /// getter's DispId (0x68030025, 0x68030024, 0x68030023); keep both the grouping and the
        /// ids.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030025)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccFDCNSetup get_PccFDCNSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030024), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccASISetup get_PccASISetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030023), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccCcrdSetup get_PccCcrdSetup();
        /// <summary>
        /// Matches the getter three members above by DispId, not by position; the slot order and
        /// the dispatch id are separate contracts and both must hold.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030025)]
        void set_PccFDCNSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccFDCNSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030024)]
        void set_PccASISetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccASISetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030023)]
        void set_PccCcrdSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccCcrdSetup p0);
        /// <summary>
        /// Unlike most neighbours this pair's interface type carries a leading underscore; the
        /// declared type decides which interface identifier the marshaler requests, so swapping in
        /// a similarly named type would change what is asked for.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030022), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        _PccVisaSetup get_PccVisaSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030022), SpecialName]
        void set_PccVisaSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref _PccVisaSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030021), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccNovusSetup get_PccNovusSetup();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030021)]
        void set_PccNovusSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccNovusSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030020)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccGsarSetup get_PccGsarSetup();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030020)]
        void set_PccGsarSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccGsarSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803001f), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccNDCSetup get_PccNDCSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803001f), SpecialName]
        void set_PccNDCSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccNDCSetup p0);
        /// <summary>
        /// This getter's setter is separated from it by the next pair; both halves still use
        /// 0x6803001e.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6803001e)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccNBSetup get_PccNBSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803001d), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccENCNSetup get_PccENCNSetup();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6803001d)]
        void set_PccENCNSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccENCNSetup p0);
        /// <summary>
        /// Closes the pair opened four members above, after the pair with DispId 0x6803001d.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803001e), SpecialName]
        void set_PccNBSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccNBSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803001c), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccMappSetup get_PccMappSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803001c), SpecialName]
        void set_PccMappSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccMappSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6803001b)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccFDCSetup get_PccFDCSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803001b), SpecialName]
        void set_PccFDCSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccFDCSetup p0);
        /// <summary>
        /// The second underscore-prefixed type in this interface; the same rule as above applies to
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803001a), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        _PccCESSetup get_PccCESSetup();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6803001a)]
        void set_PccCESSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref _PccCESSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030019), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccRMRSSetup get_PccRMRSSetup();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030019)]
        void set_PccRMRSSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccRMRSSetup p0);
        /// <summary>
        /// Two getters precede both setters here (DispIds 0x68030018 and 0x68030017), another
        /// interleaving that belongs to the vtable layout.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030018), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccSPSSetup get_PccSPSSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030017), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccTECKSetup get_PccTECKSetup();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030018)]
        void set_PccSPSSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccSPSSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030017), SpecialName]
        void set_PccTECKSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccTECKSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030016), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccEZCKSetup get_PccEZCKSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030016), SpecialName]
        void set_PccEZCKSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccEZCKSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030015), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccFTMSSetup get_PccFTMSSetup();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030015)]
        void set_PccFTMSSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccFTMSSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030014), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccMVRKSetup get_PccMVRKSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030014), SpecialName]
        void set_PccMVRKSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccMVRKSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030013), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccBMONSetup get_PccBMONSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030013), SpecialName]
        void set_PccBMONSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccBMONSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030012), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccLYNKSetup get_PccLYNKSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030012), SpecialName]
        void set_PccLYNKSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccLYNKSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030011), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccMPSSetup get_PccMPSSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030011), SpecialName]
        void set_PccMPSSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccMPSSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030010), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccIPGSSetup get_PccIPGSSetup();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030010)]
        void set_PccIPGSSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccIPGSSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000f), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccISDNSetup get_PccISDNSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000f), SpecialName]
        void set_PccISDNSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccISDNSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000e), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccBPASSetup get_PccBPASSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000e), SpecialName]
        void set_PccBPASSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccBPASSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000d), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccADSISetup get_PccADSISetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000d), SpecialName]
        void set_PccADSISetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccADSISetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6803000c)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccFHAWSetup get_PccFHAWSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000c), SpecialName]
        void set_PccFHAWSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccFHAWSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000b), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccAmexSettleSetup get_PccAmexSettleSetup();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6803000b)]
        void set_PccAmexSettleSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccAmexSettleSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6803000a)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccHPTSSetup get_PccHPTSSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803000a), SpecialName]
        void set_PccHPTSSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccHPTSSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030009), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccNBSSetup get_PccNBSSetup();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030009)]
        void set_PccNBSSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccNBSSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030008), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccCFNASetup get_PccCFNASetup();
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030008)]
        void set_PccCFNASetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccCFNASetup p0);
        /// <summary>
        /// The lowercase first letter of this accessor and its type stays as is; binding uses the
        /// slot and DispId, not the name, but managed callers compile against the name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030007), SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        pccCitiSetup get_pccCitiSetup();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030007), SpecialName]
        void set_pccCitiSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref pccCitiSetup p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x68030006)]
        [return: MarshalAs(UnmanagedType.Interface)]
        PccFDNNSetup get_PccFDNNSetup();
        /// <summary>
        /// Last accessor pair and lowest accessor DispId, 0x68030006; accessor ids descend from
        /// 0x68030033, while the operations below use the 0x6003 prefix.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030006), SpecialName]
        void set_PccFDNNSetup([In, Out, MarshalAs(UnmanagedType.Interface)] ref PccFDNNSetup p0);
        /// <summary>
        /// No member uses PreserveSig, so a failing HRESULT from the server is thrown as a
        /// COMException instead of coming back as false; a false result means the server itself
        /// answered false. The bool crosses the boundary as a VARIANT_BOOL, the default for COM
        /// interface methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030038)]
        bool Load();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030039)]
        bool Save();
        /// <summary>
        /// The return is a 16-bit signed value, so only -32768 to 32767 can come back; widen it
        /// before arithmetic that could exceed that range.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003003a)]
        short GetIndex();
        /// <summary>
        /// Same 16-bit range as GetIndex; combining the two, for example adding them, should be
        /// done in int to avoid overflow at 32767.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003003b)]
        short GetRecords();
        /// <summary>
        /// The BSTR from the server is copied into a managed string and released by the marshaler;
        /// a null BSTR arrives as null rather than an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003003c)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPccVersion();
        /// <summary>
        /// Modal is flagged optional for COM clients and passed by reference in both directions, so
        /// the server may change the caller's value; the result is another VARIANT to be
        /// type-checked like the one from AddNewTID.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003003d)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Show([Optional, In, Out] ref short Modal);
        /// <summary>
        /// Takes no argument, so which entry is affected is decided entirely on the COM side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003003e)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object RemoveTID();
        /// <summary>
        /// Both strings are passed in only, so the server cannot change the caller's values; a null
        /// string is marshaled as a null BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003003f)]
        bool VerifyTID([In, MarshalAs(UnmanagedType.BStr)] string CCCompany, [In, MarshalAs(UnmanagedType.BStr)] string TID);
        /// <summary>
        /// The array is passed by reference both ways, so the server may replace it in the caller's
        /// variable; RemoveMerchantNumber declares the same parameter shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030040)]
        bool AddMerchantNumber([In, Out] ref Array MerchantInformation);
        /// <summary>
        /// The result is a raw dispatch object; reach its members late-bound or by casting it to a
        /// setup interface, which triggers a QueryInterface that fails with InvalidCastException if
        /// unsupported. The processor string is in-out, so the server may rewrite the caller's
        /// variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030041)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object ProcessorSetup([In, Out, MarshalAs(UnmanagedType.BStr)] ref string strProcessor);
        /// <summary>
        /// Same marshaling as AddMerchantNumber, including the possible write-back into the
        /// caller's array variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030042)]
        bool RemoveMerchantNumber([In, Out] ref Array MerchantInformation);
        /// <summary>
        /// Returns nothing, so success shows only as the absence of a COMException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030046)]
        void CreateCreditFile();
    }
}
