/*
 * Declares two managed wrappers for COM classes in a payment setup library, so .NET code can
 * create and drive them. Each class is marked ComImport with a Guid, so `new` asks COM to activate
 * the class with that CLSID and hands back a runtime callable wrapper, not a managed object. No
 * method has a managed body: each is an extern InternalCall, and the runtime forwards it to the
 * COM object through the interface it implements. Arguments and results are converted at that
 * boundary. Strings go as BSTRs, `object` results come back from VARIANTs, and In/Out ref
 * parameters are copied back into the caller's variables after each call.
 */
namespace activeCharge {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Runtime callable wrapper for the COM class whose CLSID is the Guid above.
    /// ClassInterfaceType.None means no class interface is generated, so members are reached
    /// through `_PccGsarSetup` and `PccGsarSetup` from its base list. Creating an instance needs
    /// that CLSID to be registered on the machine. Otherwise activation fails with a COMException
    /// before any method runs.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("1AE56106-7487-4A69-86DB-2641BFECA56A")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class PccGsarSetupClass : _PccGsarSetup, PccGsarSetup {
        
        /// <summary>
        /// Every call crosses into the COM object. `Modal` is marked In and Out, so its value is
        /// sent over and whatever the COM side stores back is copied into the caller's variable
        /// when the call returns. `Optional` lets late-bound callers leave it out. The bool result
        /// is the method's return value, converted from the COM side.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809409)]
        public virtual extern bool Show([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// Same shape as Show (optional In/Out short, bool result) but bound to a separate DispId.
        /// The runtime dispatches it as its own member; it is not an overload of Show.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809410)]
        public virtual extern bool ShowGiftCard([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// Takes no arguments, so whatever it writes can only come from state already held inside
        /// this COM instance. Calls made earlier on the same wrapper therefore decide what it works
        /// on. A separate instance does not share that state.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809411)]
        public virtual extern bool Save();
        
        /// <summary>
        /// Like Save, a parameterless bool call. Any values it loads stay inside this COM instance
        /// and are seen only by later calls on the same wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809412)]
        public virtual extern bool Load();
        
        /// <summary>
        /// The return is marshalled as UnmanagedType.Struct, meaning a VARIANT. The caller gets a
        /// boxed value, a COM object, or null for an empty VARIANT, and must check the runtime type
        /// before casting.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809413)]
        public virtual extern object CreateGSARExtFile();
        
        /// <summary>
        /// SpecialName plus the DispId it shares with set_SecondaryIP below make these two methods
        /// the read and write halves of one dispatch property. The runtime routes each to the
        /// matching get or put.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027086)]
        public virtual extern bool get_SecondaryIP();
        
        /// <summary>
        /// Write half of the property read by get_SecondaryIP. The value goes by ref with In and
        /// Out, so callers must pass an assignable bool variable. The COM side may change it, and
        /// the caller's variable then holds the new value after the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027086)]
        public virtual extern void set_SecondaryIP([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref bool p0);
        
        /// <summary>
        /// Another optional-Modal display call with its own DispId. It has the same In/Out rules as
        /// Show: the short passed in may come back changed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809414)]
        public virtual extern bool ShowAdvanced([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// `i_szIndex` is converted to a BSTR on the way in and copied back into the caller's
        /// string on return, so the caller's variable may not hold the same text afterwards. The
        /// bool return is the only other result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809417)]
        public virtual extern bool RestoreStoreTransFile([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string i_szIndex);
        
        /// <summary>
        /// Takes an error code as an In/Out BSTR and returns a VARIANT. The result can be null or
        /// any boxed type, so it needs a type check before use. The code string itself may also
        /// come back altered.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809418)]
        public virtual extern object GetResponseError([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string i_szErrorCode);
        
        /// <summary>
        /// Same calling pattern as Show and ShowAdvanced, with an optional In/Out `Modal` and a
        /// bool result, on a separate DispId.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809419)]
        public virtual extern bool ShowDebit([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// Same calling pattern as ShowDebit, under its own DispId.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809420)]
        public virtual extern bool ShowEBT([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// Returns a short rather than a bool. The string argument is In/Out, so it is both input
        /// and a possible second output.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809421)]
        public virtual extern short GetDebitActiveTID([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string i_szTestTid);
        
        /// <summary>
        /// All five parameters are ref with In and Out, so any of the three strings and the two
        /// shorts may be rewritten when the call returns, in addition to the BSTR result. Arguments
        /// match by position. Callers must pass assignable variables and must not reuse them
        /// afterwards on the assumption they still hold their old values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809422)]
        public virtual extern string ReplaceRetRefNum([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string szResponse, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string szNextMessage, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref short intIndex, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref short intCounter, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string i_szChipSN);
        
        /// <summary>
        /// Maps one In/Out BSTR to a BSTR result. The input string may also come back changed, so
        /// read the variable again after the call if it is reused.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809423)]
        public virtual extern string RetrieveRRNum([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string i_szChipSN);
        
        /// <summary>
        /// Same shape as RetrieveRRNum: a string in by ref and a string returned, each through its
        /// own DispId.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809424)]
        public virtual extern string RetrieveEKIndex([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string i_szChipSN);
        
        /// <summary>
        /// Returns nothing, so its only visible output is the In/Out string, which may be rewritten
        /// in place, plus any state kept inside the COM instance for later calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809425)]
        public virtual extern void BuildCKRequest([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string i_szOriginalMsg);
        
        /// <summary>
        /// No inputs, so the returned BSTR is built from state already held by this COM instance.
        /// Its content depends on which calls were made earlier on the same wrapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809426)]
        public virtual extern string GenerateReceipt();
        
        /// <summary>
        /// `Add` and `ReceiptNum` are required In/Out shorts. `blnReprint` and `bFrench` are
        /// optional with DefaultParameterValue false, so omitting them sends false for both. All
        /// four are In/Out and may be updated on return, alongside the BSTR result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809427)]
        public virtual extern string PrintReceipt([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref short Add, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref short ReceiptNum, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] ref bool blnReprint, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] ref bool bFrench);
    }
    
    /// <summary>
    /// Wrapper for a second COM class, with its own CLSID. TypeLibTypeFlags.FCanCreate records that
    /// the type library marks it as creatable. It implements three interfaces. Members of
    /// `_PccVisaSetup` that share a name with public members are also declared separately below as
    /// explicit implementations. Those explicit ones are reachable only through a `_PccVisaSetup`
    /// reference, so the public Show and `((_PccVisaSetup)x).Show` are distinct dispatch paths.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("5D57F588-1B0B-4C1D-A834-388367A3CC25")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class PccHPTSSetupClass : _PccHPTSSetup, PccHPTSSetup, _PccVisaSetup {
        
        /// <summary>
        /// Public Show for this class. Its DispId differs from the GSAR class's Show, because
        /// dispatch IDs are scoped to each interface. The same name on the two classes is not
        /// interchangeable by DispId.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809495)]
        public virtual extern bool Show([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// Parameterless bool call on the public path. The `_PccVisaSetup` route to Save is
        /// declared separately below and dispatches through that interface instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809497)]
        public virtual extern bool Save();
        
        /// <summary>
        /// Public Load. The counterpart reached through `_PccVisaSetup` is the explicit declaration
        /// further down.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809499)]
        public virtual extern bool Load();
        
        /// <summary>
        /// Public ShowDebit with the usual optional In/Out `Modal`. Calls made through
        /// `_PccVisaSetup` go to the explicit ShowDebit below instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809509)]
        public virtual extern bool ShowDebit([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// Write half of the SettleTCP property; it shares its DispId with get_SettleTCP below.
        /// Being declared before the getter changes nothing, because the pairing comes from the
        /// shared DispId and SpecialName, not from member order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027112)]
        public virtual extern void set_SettleTCP([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] ref bool p0);
        
        /// <summary>
        /// Read half of SettleTCP. It returns the bool currently held by the COM instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027112)]
        public virtual extern bool get_SettleTCP();
        
        /// <summary>
        /// Write half of SettlePrimaryURL, paired with the getter by the shared DispId. The string
        /// is sent as an In/Out BSTR and may be rewritten on return.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027111)]
        public virtual extern void set_SettlePrimaryURL([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Read half of SettlePrimaryURL. It returns a BSTR converted to a managed string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1745027111)]
        public virtual extern string get_SettlePrimaryURL();
        
        /// <summary>
        /// The port is typed as a string at this boundary, not a number. Callers pass text, and any
        /// numeric check happens outside this declaration.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027110)]
        public virtual extern void set_SettlePrimaryPort([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Returns the settlement port as text. Callers that need a number must parse it themselves
        /// and handle a non-numeric or empty value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1745027110)]
        public virtual extern string get_SettlePrimaryPort();
        
        /// <summary>
        /// Block size is also exchanged as a BSTR. A numeric value has to be formatted to a string
        /// before the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027109)]
        public virtual extern void set_SettleMaxBlockSize([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Read half of SettleMaxBlockSize. It returns text, not an integer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1745027109)]
        public virtual extern string get_SettleMaxBlockSize();
        
        /// <summary>
        /// Write half of SettleMaxBlockCount, string-typed like the other settlement limits. It
        /// shares its DispId with the getter below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027108)]
        public virtual extern void set_SettleMaxBlockCount([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Read half of SettleMaxBlockCount. Parse the result if a count is needed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1745027108)]
        public virtual extern string get_SettleMaxBlockCount();
        
        /// <summary>
        /// Write half of AuthPrimaryURL. This pair has a DispId separate from the Settle*
        /// properties, so setting one does not go through the other's dispatch member.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027107)]
        public virtual extern void set_AuthPrimaryURL([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Read half of AuthPrimaryURL. It returns the BSTR as a managed string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1745027107)]
        public virtual extern string get_AuthPrimaryURL();
        
        /// <summary>
        /// Port for the Auth side, again passed as In/Out text like SettlePrimaryPort.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027106)]
        public virtual extern void set_AuthPrimaryPort([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Read half of AuthPrimaryPort. It returns text that the caller must parse if a number is
        /// needed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1745027106)]
        public virtual extern string get_AuthPrimaryPort();
        
        /// <summary>
        /// Write half of SettleConnect. Despite what it configures, the value crosses as a string.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027105)]
        public virtual extern void set_SettleConnect([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Read half of SettleConnect. It returns the string form held by the COM instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1745027105)]
        public virtual extern string get_SettleConnect();
        
        /// <summary>
        /// Write half of SettleDialBackUp, string-typed, sharing its DispId with the getter that
        /// follows.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027104)]
        public virtual extern void set_SettleDialBackUp([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Read half of SettleDialBackUp.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1745027104)]
        public virtual extern string get_SettleDialBackUp();
        
        /// <summary>
        /// Write half of SettleLeaseURL. It is a separate property from SettlePrimaryURL with its
        /// own DispId.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027103)]
        public virtual extern void set_SettleLeaseURL([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Read half of SettleLeaseURL.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1745027103)]
        public virtual extern string get_SettleLeaseURL();
        
        /// <summary>
        /// Write half of SettleLeasePort, passed as In/Out text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(1745027102)]
        public virtual extern void set_SettleLeasePort([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Read half of SettleLeasePort. It is the last of the string-typed getter/setter pairs,
        /// each of which shares one DispId between its two halves.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(1745027102)]
        public virtual extern string get_SettleLeasePort();
        
        /// <summary>
        /// Public ShowEBT. The `_PccVisaSetup` route to the same name is the explicit declaration
        /// further down.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809511)]
        public virtual extern bool ShowEBT([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// Public ShowAdvanced with optional In/Out `Modal`.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1610809513)]
        public virtual extern bool ShowAdvanced([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// Explicit `_PccVisaSetup` implementation, so it cannot be called on a `PccHPTSSetupClass`
        /// variable without first casting to that interface. It carries no DispId attribute here,
        /// so it binds through the interface's own definition.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool activeCharge._PccVisaSetup.Show([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// Explicit `_PccVisaSetup` ShowDebit. It is reached only by casting to that interface, and
        /// is distinct from the public ShowDebit above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool activeCharge._PccVisaSetup.ShowDebit([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// Explicit `_PccVisaSetup` ShowAdvanced. It follows the same cast-only access rule as the
        /// other explicit members.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool activeCharge._PccVisaSetup.ShowAdvanced([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// Explicit `_PccVisaSetup` Save. Calling Save on the class reference picks the public one
        /// instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool activeCharge._PccVisaSetup.Save();
        
        /// <summary>
        /// Explicit `_PccVisaSetup` Load, reachable only through that interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool activeCharge._PccVisaSetup.Load();
        
        /// <summary>
        /// Public, parameterless bool call with no DispId attribute, so it binds through whichever
        /// listed interface declares it. Like Save, its answer can depend only on state inside this
        /// COM instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool IsExtendedInfoValid();
        
        /// <summary>
        /// Explicit `_PccVisaSetup` ShowEBT. It is the last of the explicit interface members in
        /// this class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool activeCharge._PccVisaSetup.ShowEBT([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal);
        
        /// <summary>
        /// Returns a VARIANT as `object`, like CreateGSARExtFile. Check for null and the actual
        /// type before casting.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object CreateVisaExtFile();
        
        /// <summary>
        /// Same VARIANT return contract as CreateVisaExtFile, through a separate member.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object CreateVisaAdvanceFile();
        
        /// <summary>
        /// VARIANT result. The caller must inspect the type, since nothing here fixes what the COM
        /// side returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object CreateVisaIPNExtFile();
        
        /// <summary>
        /// VARIANT result with the same null and type checks needed before use.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object CreateVisaEBTExtFile();
        
        /// <summary>
        /// Last of the VARIANT-returning create calls. It follows the same contract as the others
        /// above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object CreateVisaDebitExtFile();
    }
}
