/*
 * Declares managed views of five COM interfaces so .NET code can call an external COM component
 * through runtime callable wrappers. Four of them are setup objects that load, save and show
 * configuration screens and build extension files; the fifth turns an action string into a result
 * string. No member has a managed body: each is marked InternalCall inside a ComImport interface,
 * so the runtime forwards every call to the COM object and marshals strings as BSTR, Boolean
 * results as VARIANT_BOOL and object results as VARIANT. Calls go through vtable slots in declared
 * order, so members must stay in the sequence the type library defines. The interfaces hold no
 * state of their own.
 */
namespace activeCharge {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Setup interface that mixes dispatch properties with methods. The Guid is the interface ID
    /// the runtime asks the COM object for when a wrapper is cast to this type. If the object does
    /// not support that ID, the cast throws InvalidCastException, so the Guid must never be edited
    /// by hand. Property DispIds here fall as the declaration goes down, while method DispIds rise.
    /// This shows that slot position comes from declared order, not from DispId.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("22E41A0B-707E-4BCD-9824-99DAC024224A")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.ComImport()]
    public interface _PccNPCSetup {
        
        /// <summary>
        /// Setter half of AuthPrimaryURL; it shares its DispId with the getter below, which is how
        /// late-bound callers see one property rather than two methods. SpecialName marks the
        /// get_/set_ pair as accessors in metadata. The string is passed by ref with In and Out, so
        /// whatever BSTR the COM side leaves in place is copied back into the caller's variable
        /// after the call returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027202)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_AuthPrimaryURL([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Getter for the same property. The BSTR the COM object returns is converted to a managed
        /// string, so holding or editing the result changes nothing on the COM side until the
        /// setter is called again.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027202)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.SpecialName()]
        string get_AuthPrimaryURL();
        
        /// <summary>
        /// The port is carried as text, not as a number. The interface checks nothing, so any
        /// numeric range check must happen before the call or inside the COM object. The setter and
        /// the getter below share a DispId and form one property.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027201)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_AuthPrimaryPort([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Returns the port as a string; callers that need a number must parse it and handle empty
        /// or non-numeric text.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027201)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.SpecialName()]
        string get_AuthPrimaryPort();
        
        /// <summary>
        /// SettleTCP is the only Boolean property in this interface. The setter's ref bool has no
        /// MarshalAs attribute, unlike the getter, so it relies on the runtime's default Boolean
        /// marshaling for COM interfaces. The getter states VARIANT_BOOL explicitly.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027191)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_SettleTCP([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.Boolean")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool p0);
        
        /// <summary>
        /// The VARIANT_BOOL from the COM object is converted to a managed bool, so callers see only
        /// true or false, never the raw 16-bit value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027191)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        [System.Runtime.CompilerServices.SpecialName()]
        bool get_SettleTCP();
        
        /// <summary>
        /// Setter for SettlePrimaryURL. Like every string setter here it takes a ref variable
        /// rather than a literal in plain C# syntax, and it may come back altered by the COM side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027190)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_SettlePrimaryURL([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Getter paired with the setter above through the shared DispId; it returns a fresh
        /// managed string each call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027190)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.SpecialName()]
        string get_SettlePrimaryURL();
        
        /// <summary>
        /// Settlement port, again as text. The same rule as the authorization port applies: no
        /// conversion or range check happens at this boundary.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027189)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_SettlePrimaryPort([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Returns the settlement port string exactly as the COM object stores it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027189)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.SpecialName()]
        string get_SettlePrimaryPort();
        
        /// <summary>
        /// SettleMaxBlockSize is also a string, even though its name suggests a quantity. A caller
        /// holding an integer must format it to text first, for example 512 becomes "512", and
        /// nothing here rejects "abc" or an empty string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027188)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_SettleMaxBlockSize([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Callers reading the block size must parse it themselves and decide what to do when the
        /// text is not a number.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027188)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.SpecialName()]
        string get_SettleMaxBlockSize();
        
        /// <summary>
        /// SettleMaxBlockCount follows the same string-for-number pattern as the block size. The
        /// two values are set separately, and nothing here relates them to each other.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027187)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_SettleMaxBlockCount([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Getter for the block count, returned as a BSTR converted to a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027187)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.SpecialName()]
        string get_SettleMaxBlockCount();
        
        /// <summary>
        /// SettleConnect is stored as a string; what values the COM object accepts is not expressed
        /// in this signature.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027186)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_SettleConnect([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Getter for SettleConnect, paired through the shared DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027186)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.SpecialName()]
        string get_SettleConnect();
        
        /// <summary>
        /// SettleDialBackUp setter; it uses the same ref BSTR In/Out marshaling as the other string
        /// properties.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027185)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_SettleDialBackUp([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Getter for SettleDialBackUp.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027185)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.SpecialName()]
        string get_SettleDialBackUp();
        
        /// <summary>
        /// SettleLeaseURL setter, one of the two lease settings that travel as a URL and port
        /// string pair.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027184)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_SettleLeaseURL([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Getter for the lease URL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027184)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.SpecialName()]
        string get_SettleLeaseURL();
        
        /// <summary>
        /// Lease port setter; as with the other ports, the value is free text at this boundary.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027183)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName()]
        void set_SettleLeasePort([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Last property accessor. Everything from here down in this interface is a plain method
        /// with its own DispId.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027183)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.SpecialName()]
        string get_SettleLeasePort();
        
        /// <summary>
        /// Show takes Modal as a 16-bit short even though its alias names a VBA Boolean, so C#
        /// callers supply an integer rather than true or false. The parameter is optional in the
        /// metadata and passed by ref. The bool result is the VARIANT_BOOL the COM method returns,
        /// converted to a managed value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809495)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool Show([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.Boolean")] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short Modal);
        
        /// <summary>
        /// ShowAdvanced has exactly the same signature and marshaling as Show; only the DispId and
        /// the vtable slot differ, so swapping the two declarations would call the wrong COM
        /// method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809497)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool ShowAdvanced([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.Boolean")] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short Modal);
        
        /// <summary>
        /// ShowDebit uses the same short Modal parameter and VARIANT_BOOL result as the other Show
        /// methods.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809499)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool ShowDebit([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.Boolean")] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short Modal);
        
        /// <summary>
        /// ShowEBT is the last Show variant in this interface, with the same calling shape as the
        /// three above it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809501)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool ShowEBT([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.Boolean")] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short Modal);
        
        /// <summary>
        /// Save takes no arguments, so it can only persist state the COM object already holds, such
        /// as values pushed through the property setters. The interface itself declares no order
        /// between Save, Load and the Show methods.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809502)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool Save();
        
        /// <summary>
        /// Load also takes no arguments; its bool result is the only signal of success the
        /// signature carries.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809504)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool Load();
        
        /// <summary>
        /// IsExtendedInfoValid has no inputs, so its answer depends only on state already inside
        /// the COM object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809506)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool IsExtendedInfoValid();
        
        /// <summary>
        /// The result is a VARIANT marshaled to object, so the managed type is decided at run time
        /// by the VARIANT's contents. An empty VARIANT arrives as null, and callers must check the
        /// type before they use it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809512)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object CreateNPCExtFile();
        
        /// <summary>
        /// Debit counterpart of the method above. It has the same VARIANT-to-object result and no
        /// parameters.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809513)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object CreateNPCDebitExtFile();
    }

    /// <summary>
    /// Setup interface with no properties, so all configuration flows through methods. It has its
    /// own Guid, so the COM object must expose it separately from the interface above, and a cast
    /// to this type fails if it does not.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("9E6E8733-558E-4AA3-9613-41E1E787EBFE")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.ComImport()]
    public interface _PccNovaSetup {

        /// <summary>
        /// Same Show shape as the other setup interfaces: an optional short Modal by ref and a
        /// VARIANT_BOOL result.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809374)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool Show([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.Boolean")] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short Modal);
        
        /// <summary>
        /// Save with no arguments and a Boolean result.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809375)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool Save();
        
        /// <summary>
        /// Load with no arguments and a Boolean result. Its slot sits right after Save here, which
        /// is the reverse of the order in the last interface of the same kind below.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809376)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool Load();
        
        /// <summary>
        /// Returns a VARIANT as object. Callers must inspect the run-time type, and null means the
        /// VARIANT was empty.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809377)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object CreateNOVAExtFile();
        
        /// <summary>
        /// i_szIndex is passed by ref as a BSTR, so the COM method may rewrite it and the caller's
        /// variable reflects that after the call. The bool result reports the outcome.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809378)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool RestoreStoreTransFile([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string i_szIndex);
        
        /// <summary>
        /// ShowDebit here has the same signature as the one in the first interface but a different
        /// DispId and slot, because each interface is laid out on its own.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809379)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool ShowDebit([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.Boolean")] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short Modal);
        
        /// <summary>
        /// SetTextBoxes takes the action string first and the Boolean second; both are ref and both
        /// can be changed by the callee. Its result is a VARIANT marshaled to object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809380)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object SetTextBoxes([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string i_szAction, [System.Runtime.InteropServices.ComAliasNameAttribute("VBA.Boolean")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool i_blnFirst);
        
        /// <summary>
        /// SetTabs puts the Boolean before the action string, the reverse of SetTextBoxes; because
        /// the types differ, a swapped call fails to compile. Only the first two parameters are
        /// required. i_intTrack and i_intReaderType are shorts whose aliases name enumerations in
        /// the type library, so they carry those enumerations' numeric values. None of the six
        /// optional parameters declares a default value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809381)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object SetTabs([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.Boolean")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool i_blnFirst, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string i_szAction, [System.Runtime.InteropServices.ComAliasNameAttribute("VBA.Boolean")] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool i_blnReadingKBSwipe, [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.ComAliasNameAttribute("ActiveCharge.SWIPETRACK")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short i_intTrack, [System.Runtime.InteropServices.ComAliasNameAttribute("VBA.Boolean")] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool i_blnStart, [System.Runtime.InteropServices.ComAliasNameAttribute("ActiveCharge.CARDREADERTYPE")] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short i_intReaderType, [System.Runtime.InteropServices.ComAliasNameAttribute("VBA.Boolean")] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool i_blnClearInfo, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string i_szCheckService);
        
        /// <summary>
        /// Add and ReceiptNum are shorts aliased to type library enumerations. blnReprint and
        /// bFrench are optional with DefaultParameterValue false, so a call that supplies only the
        /// first two arguments passes false for both. The result is a VARIANT marshaled to object.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809382)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object PrintReceipt([System.Runtime.InteropServices.ComAliasNameAttribute("ActiveCharge.ADDPRINT")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short Add, [System.Runtime.InteropServices.ComAliasNameAttribute("ActiveCharge.FORMRECEIPT")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short ReceiptNum, [System.Runtime.InteropServices.ComAliasNameAttribute("VBA.Boolean")] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool blnReprint, [System.Runtime.InteropServices.ComAliasNameAttribute("VBA.Boolean")] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.DefaultParameterValueAttribute(false)] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool bFrench);
        
        /// <summary>
        /// All three strings are passed by ref as BSTRs, so any of them may come back changed. The
        /// bool result is converted from VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809383)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool ValidPartialAuthReversal([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string i_szStart, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string i_szFinish, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref string i_szAction);
    }

    /// <summary>
    /// The smallest setup interface: show, save, load and build an extension file, with no
    /// properties. It is matched to the COM object by its own Guid.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("4569BB55-A4FA-472E-881F-958894E20BE7")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.ComImport()]
    public interface _PccNovusSetup {

        /// <summary>
        /// Show with the usual optional short Modal parameter and a Boolean result.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809360)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool Show([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.Boolean")] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short Modal);
        
        /// <summary>
        /// Save, declared before Load as in the interface above; the order sets the vtable slots.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809361)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool Save();
        
        /// <summary>
        /// Load, which returns true or false after conversion from VARIANT_BOOL.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809362)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool Load();
        
        /// <summary>
        /// Returns a VARIANT as object; check it for null or an unexpected type before use.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809363)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Struct)]
        object CreateNVUSExtFile();
    }
    
    /// <summary>
    /// In this interface Load comes before Save, and both come before Show. The order differs from
    /// the other setup interfaces because each follows its own type library layout, so it must not
    /// be rearranged to match them.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("872A2759-1A52-469A-93C2-610A97A905F4")]
    [System.Runtime.InteropServices.ComImport()]
    public interface _PccOPTISetup {

        /// <summary>
        /// Load with no arguments and a Boolean result, in the first slot of this interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809356)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool Load();
        
        /// <summary>
        /// Save with no arguments and a Boolean result.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809357)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool Save();
        
        /// <summary>
        /// Show with the optional short Modal parameter, as in the other setup interfaces.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809358)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool Show([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.Boolean")] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short Modal);
        
        /// <summary>
        /// ShowAdvanced has the same signature as Show, so only its position and DispId tell the
        /// two apart.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809359)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        bool ShowAdvanced([System.Runtime.InteropServices.ComAliasNameAttribute("VBA.Boolean")] [System.Runtime.InteropServices.OptionalAttribute()] [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short Modal);
    }
    
    /// <summary>
    /// Interface with a single method. It is bound by its own Guid, separately from the setup
    /// interfaces.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(4304)))]
    [System.Runtime.InteropServices.GuidAttribute("E55F9CFC-CCC1-4C14-8A20-BBC3D5EA361F")]
    [System.Runtime.InteropServices.ComImport()]
    public interface _PccOfflineTrans {

        /// <summary>
        /// Unlike every other string parameter here, strAction is passed by value with In only, so
        /// nothing the COM method does to it reaches the caller. The answer comes back only through
        /// the BSTR result, converted to a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809346)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        string OnlineAction([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] [System.Runtime.InteropServices.ComAliasNameAttribute("VBA.String")] [System.Runtime.InteropServices.InAttribute()] string strAction);
    }
}
