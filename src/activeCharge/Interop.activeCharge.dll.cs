/*
 * Wraps a registered COM component so that managed code can create it with new and call its
 * members as ordinary methods. Every member is extern, so the runtime forwards each call to the
 * COM object and converts arguments and results on the way in and out. Callers use the Show
 * family, Save and Load, the get_/set_ property pairs, and the Create members, whose results come
 * back as VARIANT-wrapped objects. The class declares no fields, so every value read or written
 * through it is held inside the COM object, not in managed state.
 */
namespace activeCharge {
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// ComImport together with the Guid attribute makes new PccFHAWSetupClass() ask COM for the
    /// class with that CLSID; if the class is not registered on the machine, construction throws
    /// COMException before any member can be called. TypeLibType value 2 is the FCanCreate flag,
    /// which marks the class as creatable. ClassInterfaceType.None means no automatic class
    /// interface is generated, so COM-side access goes through the implemented interfaces.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("8B5E4066-FEAD-4EC7-9D8B-730CED3A0DC1")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(((short)(2)))]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class PccFHAWSetupClass : _PccFHAWSetup, PccFHAWSetup, _PccVisaSetup {
        
        /// <summary>
        /// The bool result is marshalled as a VARIANT_BOOL, the default for bool in COM interop. A
        /// failing HRESULT from the component is raised as COMException instead of coming back as
        /// false. Modal is passed by reference in both directions, so any value the component
        /// writes back replaces the caller's variable once the call returns. OptionalAttribute
        /// marks it as optional in the COM signature.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809495)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool Show([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal) ;

        /// <summary>
        /// Takes no arguments, so what gets saved is decided entirely by the component's own state.
        /// The bool is whatever the component returns, and an HRESULT failure throws instead.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809497)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool Save() ;

        /// <summary>
        /// Like Save, it carries no input. The get_ accessors report whatever state the COM object
        /// holds after this call has run.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809499)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool Load() ;

        /// <summary>
        /// UnmanagedType.Struct on the return means the COM method hands back a VARIANT, which the
        /// marshaller turns into a matching managed object. A BSTR becomes a string, VT_EMPTY
        /// becomes null, and an interface pointer becomes a COM wrapper, so callers must test the
        /// runtime type before casting.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809500)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object PccVisaSetup_CreateVisaExtFile() ;

        /// <summary>
        /// Has its own DispId and is declared as a separate member from the unprefixed
        /// CreateVisaIPNExtFile further down. Code holding the class type can call either one, and
        /// each returns its own VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809501)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object PccVisaSetup_CreateVisaIPNExtFile() ;

        /// <summary>
        /// Follows the same VARIANT-to-object return convention as the other Create members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809502)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object CreateFTMSExtFile() ;

        [System.Runtime.InteropServices.DispIdAttribute(1610809503)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object PccVisaSetup_CreateVisaAdvanceFile() ;

        /// <summary>
        /// Also returns a VARIANT as object, so a null result means the component returned an empty
        /// VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809504)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object CreateFTMSAdvanceFile() ;

        /// <summary>
        /// Uses the same by-reference Modal convention as Show, including the write-back of any
        /// changed value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809508)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool ShowDebit([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal) ;

        /// <summary>
        /// The set_ prefix plus SpecialName make this the setter half of a property pair with
        /// get_SettleTCP. Both halves carry DispId 1745027112, so a dispatch caller reaches the
        /// same COM property with put or get. The value is passed by reference, so C# needs a
        /// variable, as in bool on = true; set_SettleTCP(ref on); and the component may alter that
        /// variable before returning.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027112)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public virtual extern void set_SettleTCP(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref bool p0) ;

        [System.Runtime.InteropServices.DispIdAttribute(1745027112)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public virtual extern bool get_SettleTCP() ;

        /// <summary>
        /// The managed string is copied into a BSTR for the call. On return, the possibly replaced
        /// BSTR is converted back into the caller's variable and then freed by the marshaller, so
        /// the caller never owns the native string.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027111)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public virtual extern void set_SettlePrimaryURL(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0) ;

        /// <summary>
        /// The returned BSTR is copied into a new managed string and freed by the marshaller. A
        /// null BSTR arrives as null rather than as an empty string, so callers should check for
        /// both.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027111)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_SettlePrimaryURL() ;

        /// <summary>
        /// The port is typed as a string, not a number, so a numeric port must be formatted before
        /// the call: an int 8080 becomes "8080" through ToString() and is then passed by ref. No
        /// range or format check happens on this side; whether the text is accepted is up to the
        /// component.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027110)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public virtual extern void set_SettlePrimaryPort(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0) ;

        [System.Runtime.InteropServices.DispIdAttribute(1745027110)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_SettlePrimaryPort() ;

        /// <summary>
        /// The block size also travels as text, so 4096 is passed as "4096". Any parsing or bounds
        /// checking happens inside the component, and a rejected value shows up only as whatever
        /// the component does with it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027109)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public virtual extern void set_SettleMaxBlockSize(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0) ;

        [System.Runtime.InteropServices.DispIdAttribute(1745027109)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_SettleMaxBlockSize() ;

        /// <summary>
        /// Uses the same text convention as the block size; a count of 10 is passed as "10" by
        /// reference.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027108)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public virtual extern void set_SettleMaxBlockCount(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0) ;

        [System.Runtime.InteropServices.DispIdAttribute(1745027108)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_SettleMaxBlockCount() ;

        /// <summary>
        /// Each property has its own DispId, shared only between its get_ and set_ halves. For
        /// example, AuthPrimaryURL uses 1745027107 while SettlePrimaryURL uses 1745027111, so
        /// late-bound calls must use the matching identifier.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027107)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public virtual extern void set_AuthPrimaryURL(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0) ;

        [System.Runtime.InteropServices.DispIdAttribute(1745027107)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_AuthPrimaryURL() ;

        /// <summary>
        /// Uses the same string-port rule as SettlePrimaryPort: the caller formats any number
        /// itself before passing it by reference.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027106)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public virtual extern void set_AuthPrimaryPort(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0) ;

        [System.Runtime.InteropServices.DispIdAttribute(1745027106)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_AuthPrimaryPort() ;

        /// <summary>
        /// A BSTR by-reference setter like the others, so the caller's string may be replaced after
        /// the call.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027105)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public virtual extern void set_SettleConnect(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0) ;

        [System.Runtime.InteropServices.DispIdAttribute(1745027105)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_SettleConnect() ;

        [System.Runtime.InteropServices.DispIdAttribute(1745027104)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public virtual extern void set_SettleDialBackUp(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0) ;

        [System.Runtime.InteropServices.DispIdAttribute(1745027104)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_SettleDialBackUp() ;

        /// <summary>
        /// Uses the same BSTR by-reference marshalling as SettlePrimaryURL, under its own DispId
        /// 1745027103.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027103)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public virtual extern void set_SettleLeaseURL(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0) ;

        [System.Runtime.InteropServices.DispIdAttribute(1745027103)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_SettleLeaseURL() ;

        /// <summary>
        /// Like SettlePrimaryPort, it takes the port as text, so numeric values must be formatted
        /// by the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1745027102)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        public virtual extern void set_SettleLeasePort(
            [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string p0) ;

        [System.Runtime.InteropServices.DispIdAttribute(1745027102)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_SettleLeasePort() ;

        /// <summary>
        /// Uses the same Modal and bool conventions as Show. The component's bool is returned, and
        /// an error HRESULT throws.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809510)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool ShowEBT([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal) ;

        /// <summary>
        /// Uses the same by-reference, optional Modal argument as the other Show members.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1610809512)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool ShowAdvanced([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal) ;

        /// <summary>
        /// This explicit implementation is reachable only through a reference typed as
        /// _PccVisaSetup, as in ((_PccVisaSetup)setup).Show(ref m). Calling setup.Show on the class
        /// reference binds to the public virtual Show instead. Both are extern, so the runtime
        /// forwards either call to the COM object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.Show([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal) ;

        /// <summary>
        /// Like the explicit Show, it binds only when called through a _PccVisaSetup reference.
        /// Through the class type, ShowDebit resolves to the public virtual member.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.ShowDebit([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal) ;

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.ShowAdvanced([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal) ;

        /// <summary>
        /// This Save and the explicit Load below are called only through the _PccVisaSetup
        /// interface; the class-typed Save and Load are separate public members.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.Save() ;

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.Load() ;

        /// <summary>
        /// A public, argument-free check whose bool comes straight from the component. As with the
        /// other bool members, a failing HRESULT throws rather than returning false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern bool IsExtendedInfoValid() ;

        /// <summary>
        /// Reachable only through a _PccVisaSetup reference; on the class type, ShowEBT binds to
        /// the public virtual version above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.ShowEBT([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] [System.Runtime.InteropServices.OptionalAttribute()] ref short Modal) ;

        /// <summary>
        /// This public unprefixed member is distinct from PccVisaSetup_CreateVisaExtFile. Code
        /// holding the class type may call either, and each returns a VARIANT converted to object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object CreateVisaExtFile() ;

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object CreateVisaAdvanceFile() ;

        /// <summary>
        /// Declared separately from PccVisaSetup_CreateVisaIPNExtFile and returns its result the
        /// same way, as a converted VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object CreateVisaIPNExtFile() ;

        /// <summary>
        /// Uses the same VARIANT return rules: a null result means an empty VARIANT, and other
        /// results need a type test before use.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object CreateVisaEBTExtFile() ;

        /// <summary>
        /// Also returns a converted VARIANT. A failing HRESULT raises COMException rather than
        /// yielding null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        public virtual extern object CreateVisaDebitExtFile() ;
    }
}
