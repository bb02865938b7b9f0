/*
 * Declares a second hidden COM dual interface with the same shape of operations: dialog Show
 * methods, Save and Load, VARIANT-returning Create... methods and get_/set_ property pairs for
 * connection settings. It differs by having six Create... members, including both
 * PccVisaSetup_CreateVisaIPNExtFile and CreateVisaIPNExtFile, and these members come in another
 * order with their own DispIds. A COM object must be obtained and cast to this interface before
 * use. Every call goes through the runtime wrapper, which converts failing HRESULTs into
 * exceptions because no member uses PreserveSig.
 */
namespace activeCharge
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// This GUID identifies this interface alone, so a cast succeeds only on an object that
    /// implements it. Without an InterfaceType attribute the interface is treated as dual, so each
    /// member's position gives its vtable slot. Reordering or inserting members breaks every later
    /// call.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("4AAF232B-A2C6-43A0-A683-E74CA9CC0EF0")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface _PccFTMSSetup
    {
        
        /// <summary>
        /// The runtime marshals Modal in and back out, so after the call the caller's short holds
        /// whatever the component wrote. The parameter is optional for callers.
        /// </summary>
        [DispIdAttribute(1610809495)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Show([InAttribute()] [OutAttribute()] [Optional()] ref short Modal);
        
        /// <summary>
        /// Save reports the component's own success flag; a COMException is a separate failure path
        /// that callers also need to catch.
        /// </summary>
        [DispIdAttribute(1610809497)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Save();
        
        [DispIdAttribute(1610809499)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Load();
        
        /// <summary>
        /// The return is a VARIANT converted to a managed object, so check its runtime type before
        /// casting.
        /// </summary>
        [DispIdAttribute(1610809500)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object PccVisaSetup_CreateVisaExtFile();
        
        /// <summary>
        /// CreateFTMSExtFile sits second among the Create... members here, and its DispId differs
        /// from the one on _PccFHAWSetup. Code that invokes it by ID must use the value declared on
        /// this interface.
        /// </summary>
        [DispIdAttribute(1610809501)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateFTMSExtFile();
        
        [DispIdAttribute(1610809502)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object PccVisaSetup_CreateVisaAdvanceFile();
        
        [DispIdAttribute(1610809503)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateFTMSAdvanceFile();
        
        /// <summary>
        /// Both PccVisaSetup_CreateVisaIPNExtFile and CreateVisaIPNExtFile are declared, with
        /// consecutive DispIds. They are distinct slots and distinct IDs, and this interface has
        /// one more Create... member than the FHAW one.
        /// </summary>
        [DispIdAttribute(1610809504)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object PccVisaSetup_CreateVisaIPNExtFile();
        
        [DispIdAttribute(1610809505)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateVisaIPNExtFile();
        
        /// <summary>
        /// ShowDebit's DispId lies past the Create... range, and so do those of ShowEBT and
        /// ShowAdvanced. These IDs differ from the FHAW interface's because of the extra Create...
        /// member.
        /// </summary>
        [DispIdAttribute(1610809509)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool ShowDebit([InAttribute()] [OutAttribute()] [Optional()] ref short Modal);
        
        /// <summary>
        /// The put and get of SettleTCP share DispId 1745027112, as each accessor pair below shares
        /// one ID. The bool goes by reference as VARIANT_BOOL and is copied back.
        /// </summary>
        [DispIdAttribute(1745027112)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettleTCP([InAttribute()] [OutAttribute()] ref bool p0);
        
        [DispIdAttribute(1745027112)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool get_SettleTCP();
        
        /// <summary>
        /// The URL string is marshalled to a BSTR, and the possibly updated value is written back
        /// into the caller's variable because the parameter is In and Out.
        /// </summary>
        [DispIdAttribute(1745027111)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettlePrimaryURL([InAttribute()] [OutAttribute()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispIdAttribute(1745027111)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettlePrimaryURL();
        
        /// <summary>
        /// Numeric-looking settings such as ports, block size and block count travel as strings.
        /// The caller must format them as text and parse them on read.
        /// </summary>
        [DispIdAttribute(1745027110)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettlePrimaryPort([InAttribute()] [OutAttribute()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispIdAttribute(1745027110)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettlePrimaryPort();
        
        [DispIdAttribute(1745027109)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettleMaxBlockSize([InAttribute()] [OutAttribute()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispIdAttribute(1745027109)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleMaxBlockSize();
        
        [DispIdAttribute(1745027108)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettleMaxBlockCount([InAttribute()] [OutAttribute()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispIdAttribute(1745027108)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleMaxBlockCount();
        
        /// <summary>
        /// The Auth... accessors use the same by-reference BSTR pattern as the Settle... ones, with
        /// their own DispIds in the descending property range.
        /// </summary>
        [DispIdAttribute(1745027107)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_AuthPrimaryURL([InAttribute()] [OutAttribute()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispIdAttribute(1745027107)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AuthPrimaryURL();
        
        [DispIdAttribute(1745027106)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_AuthPrimaryPort([InAttribute()] [OutAttribute()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispIdAttribute(1745027106)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AuthPrimaryPort();
        
        /// <summary>
        /// SettleConnect and SettleDialBackUp are strings too, so any value is passed through as
        /// text with no checking in this interface.
        /// </summary>
        [DispIdAttribute(1745027105)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettleConnect([InAttribute()] [OutAttribute()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispIdAttribute(1745027105)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleConnect();
        
        [DispIdAttribute(1745027104)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettleDialBackUp([InAttribute()] [OutAttribute()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispIdAttribute(1745027104)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleDialBackUp();
        
        [DispIdAttribute(1745027103)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettleLeaseURL([InAttribute()] [OutAttribute()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispIdAttribute(1745027103)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleLeaseURL();
        
        /// <summary>
        /// SettleLeasePort has the lowest property DispId. The getter below must keep the same ID
        /// so COM sees the two as one property.
        /// </summary>
        [DispIdAttribute(1745027102)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettleLeasePort([InAttribute()] [OutAttribute()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispIdAttribute(1745027102)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleLeasePort();
        
        /// <summary>
        /// ShowEBT comes after the accessors in declaration order even though its DispId is in the
        /// low range. Its vtable slot comes from this position.
        /// </summary>
        [DispIdAttribute(1610809511)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool ShowEBT([InAttribute()] [OutAttribute()] [Optional()] ref short Modal);
        
        /// <summary>
        /// ShowAdvanced is the last slot. New members can be appended after it without shifting any
        /// existing slot.
        /// </summary>
        [DispIdAttribute(1610809513)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool ShowAdvanced([InAttribute()] [OutAttribute()] [Optional()] ref short Modal);
    }
}
