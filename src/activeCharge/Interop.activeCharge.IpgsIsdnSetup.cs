/*
 * Declares six COM interfaces from the activeCharge type library, through which managed code
 * drives setup dialogs, settings, file import and batch queries on COM objects. Each is marked
 * ComImport with a fixed GUID, so none has a managed body. A call goes through a runtime callable
 * wrapper to the COM object that was cast to the interface, and that cast fails with
 * InvalidCastException if the object does not answer QueryInterface for the GUID. Strings cross as
 * BSTRs, object results and optional arguments as VARIANTs, and bool as VARIANT_BOOL. None of the
 * members has PreserveSig, so a failing HRESULT is raised as an exception, and the declared return
 * value is the method's retval. No state is kept on the managed side; whatever the methods share
 * lives inside the COM object.
 */
namespace activeCharge
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// With no InterfaceType attribute the interface is treated as dual, so early-bound calls reach
    /// the COM object by vtable slot in declaration order. Inserting, removing or reordering any
    /// member here would send calls to the wrong native method even though every DispId stayed the
    /// same.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("ECA4119E-7CA2-42DA-8380-3CB322F36D6B")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _PccIPGSSetup
    {
        
        /// <summary>
        /// Modal is passed by reference with In and Out, so the COM method may overwrite the
        /// caller's variable. OptionalAttribute lets COM and late-bound callers leave it out. The
        /// VARIANT_BOOL result becomes true for any nonzero value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809495)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Show([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// Save and Load report only a bool and carry no error code or text. A false result says
        /// nothing more, and a failing HRESULT arrives as an exception instead.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809497)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Save();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809499)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Load();
        
        /// <summary>
        /// UnmanagedType.Struct marshals the returned VARIANT into object, so the managed type
        /// depends on what the COM method stored. An empty variant becomes null, a number becomes a
        /// boxed value and a BSTR becomes a string, so check the type before casting.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809500)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object PccVisaSetup_CreateVisaExtFile();

        /// <summary>
        /// CreateIPGSExtFile has its own vtable slot and DispId, separate from
        /// PccVisaSetup_CreateVisaExtFile above it. Swapping the two calls in code reaches a
        /// different native method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809501)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object CreateIPGSExtFile();

        [System.Runtime.InteropServices.DispIdAttribute(1610809502)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object PccVisaSetup_CreateVisaAdvanceFile();
        
        [System.Runtime.InteropServices.DispIdAttribute(1610809503)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object CreateIPGSAdvanceFile();

        /// <summary>
        /// The PccVisaSetup_ prefixed member and CreateVisaIPNExtFile below are distinct methods
        /// with consecutive DispIds, and both return a VARIANT that must be type-checked.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809505)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object PccVisaSetup_CreateVisaIPNExtFile();

        [System.Runtime.InteropServices.DispIdAttribute(1610809506)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object CreateVisaIPNExtFile();

        /// <summary>
        /// ShowDebit follows the same Modal contract as Show: it is passed by reference both ways
        /// and is optional for COM callers.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809509)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool ShowDebit([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);

        /// <summary>
        /// Properties are declared as plain set_ and get_ methods, so C# calls them as methods and
        /// not with property syntax. Each pair shares one DispId, and IDispatch tells put from get
        /// by the invoke flag. The value is passed by reference with In and Out, so pass a local
        /// copy if the caller's own variable must stay unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027112)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettleTCP([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool p0);

        /// <summary>
        /// In every pair the setter is declared before the getter, and that order is part of the
        /// vtable layout.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027112)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool get_SettleTCP();

        /// <summary>
        /// For the call, the string is copied into a BSTR. Because the parameter is also Out,
        /// whatever BSTR comes back is turned into a new managed string and stored in the caller's
        /// variable. A null string crosses as a null BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027111)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettlePrimaryURL([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027111)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SettlePrimaryURL();

        /// <summary>
        /// The port crosses as a string, not a number, and nothing in this declaration limits its
        /// range or format.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027110)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettlePrimaryPort([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027110)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SettlePrimaryPort();

        /// <summary>
        /// Block size travels as a string. A caller that converts it with int.Parse must handle an
        /// empty or non-numeric value, which would throw FormatException.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027109)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettleMaxBlockSize([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027109)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SettleMaxBlockSize();

        /// <summary>
        /// The settings' DispIds step down by one per pair, from 1745027112 to 1745027102. They
        /// come from the type library and are not derived from position, so they must not be
        /// renumbered to match declaration order.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027108)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettleMaxBlockCount([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027108)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SettleMaxBlockCount();

        /// <summary>
        /// The Auth URL and port are separate members with their own DispIds, placed between the
        /// Settle groups. Setting one does not set the Settle values through this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027107)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_AuthPrimaryURL([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027107)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_AuthPrimaryURL();

        [System.Runtime.InteropServices.DispIdAttribute(1745027106)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_AuthPrimaryPort([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027106)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_AuthPrimaryPort();

        /// <summary>
        /// Like the other settings, the connect value is a BSTR passed by reference, so the COM
        /// method may hand back a different string in the same variable.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027105)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettleConnect([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027105)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SettleConnect();

        [System.Runtime.InteropServices.DispIdAttribute(1745027104)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettleDialBackUp([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027104)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SettleDialBackUp();

        /// <summary>
        /// The lease URL and port form a pair like the primary ones, each with its own DispId and
        /// both marshalled as strings.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027103)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettleLeaseURL([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027103)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SettleLeaseURL();

        [System.Runtime.InteropServices.DispIdAttribute(1745027102)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_SettleLeasePort([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);

        [System.Runtime.InteropServices.DispIdAttribute(1745027102)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_SettleLeasePort();

        /// <summary>
        /// ShowEBT and ShowAdvanced take vtable slots after all the accessors, yet their DispIds
        /// continue the method numbering from ShowDebit. The vtable slot follows declaration order,
        /// while IDispatch lookups follow the DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809511)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool ShowEBT([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);

        [System.Runtime.InteropServices.DispIdAttribute(1610809513)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool ShowAdvanced([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
    }

    /// <summary>
    /// This interface is also dual with vtable dispatch, so its five members must keep this order
    /// to match the COM object.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("87D2F07D-7ECC-46D4-BEB4-299AA3EF258D")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _PccISDNSetup
    {
        /// <summary>
        /// Both arguments are In and Out by reference. The enum crosses as its underlying integer
        /// and the command as a BSTR, and the COM method may replace either before it returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809356)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool SetConnectCommand([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref activeCharge.pccConnectCommand ConnectCommandType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string ConnectCommand);

        /// <summary>
        /// Despite the Get name, C# requires both ref arguments to be definitely assigned before
        /// the call. The caller therefore passes initialized variables, which are replaced by
        /// whatever the COM method writes back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809357)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool GetConnectCommand([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref activeCharge.pccConnectCommand ConnectCommandType, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string ConnectCommand);

        /// <summary>
        /// Modal here follows the same by-reference, optional contract as on the other setup
        /// interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809358)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Show([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);

        [System.Runtime.InteropServices.DispIdAttribute(1610809359)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Save();

        [System.Runtime.InteropServices.DispIdAttribute(1610809360)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Load();
    }

    /// <summary>
    /// The DispIds here overlap those of the next two interfaces; for example, 1610809350 is Show
    /// here and GetErrorCode on _PccImportFile. DispIds are scoped to a single interface, so the
    /// overlap causes no clash.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("F6BD5370-EC56-4EE0-9AB2-D2397512BDB2")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _PccImpSetup
    {
        [System.Runtime.InteropServices.DispIdAttribute(1610809350)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Show([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);

        [System.Runtime.InteropServices.DispIdAttribute(1610809351)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Save();

        [System.Runtime.InteropServices.DispIdAttribute(1610809352)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Load();

        /// <summary>
        /// CreateImportFile returns nothing, so unlike Save and Load it has no bool to check. The
        /// only failure signal is an exception from a failing HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809353)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CreateImportFile();
    }

    /// <summary>
    /// GetErrorCode and GetErrorDesc take no arguments, so they can only describe state held by the
    /// COM object. Call them on the same instance whose ImportFile or ValidateFile result is being
    /// examined.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("8CEBE94B-766F-4A2D-A057-499612029C0A")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _PccImportFile
    {
        /// <summary>
        /// The description comes back as a BSTR that the marshaler turns into a managed string and
        /// frees. A null BSTR becomes null, so check before using string members on it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809349)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetErrorDesc();

        /// <summary>
        /// The error code is the method's 32-bit retval. Its values carry no meaning on the managed
        /// side beyond what the COM object assigns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809350)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetErrorCode();
        
        /// <summary>
        /// ImportFile returns a VARIANT, so the result may be null, a boxed value or a string, and
        /// its type must be checked before casting.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809351)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object ImportFile();

        /// <summary>
        /// ValidateFile takes no file argument, so the file it checks must come from state already
        /// held by this COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809352)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool ValidateFile();
    }

    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("84C19348-4CFB-46E1-86EC-9D1E547A1B0A")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _PccIndeterminateBatch
    {
        /// <summary>
        /// Here GetErrorCode is declared before GetErrorDesc, the reverse of _PccImportFile. Each
        /// interface's own order fixes its vtable slots.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809352)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetErrorCode();

        [System.Runtime.InteropServices.DispIdAttribute(1610809353)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string GetErrorDesc();
        
        /// <summary>
        /// FileName is a BSTR passed both ways. BatchNumber is an optional VARIANT, so any boxed
        /// value or null may go in, and the COM method may write back a value of another type;
        /// check its type after the call. The bool retval is separate from the code and text
        /// returned by GetErrorCode and GetErrorDesc.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809354)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool GetIndBatchTotal([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string FileName, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object BatchNumber);
    }

    /// <summary>
    /// This interface has the Show, Save and Load members of the other setup interfaces plus
    /// ValidateExt, declared as Save, Load, ValidateExt, Show, ShowAdvanced. This order, not the
    /// one on _PccIPGSSetup, sets its vtable slots.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("DC345B1C-2353-44D7-8533-F269F451B6A6")]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _PccLYNKGiftSetup
    {
        [System.Runtime.InteropServices.DispIdAttribute(1610809380)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Save();

        [System.Runtime.InteropServices.DispIdAttribute(1610809381)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Load();

        /// <summary>
        /// ValidateExt takes no arguments, so whatever it validates must already be held by the COM
        /// object, and its only result is a VARIANT_BOOL turned into bool.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809382)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool ValidateExt();

        [System.Runtime.InteropServices.DispIdAttribute(1610809383)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool Show([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);

        /// <summary>
        /// ShowAdvanced takes Modal by reference as optional, as on _PccIPGSSetup, but through its
        /// own DispId and vtable slot on this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809384)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool ShowAdvanced([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
    }
}
