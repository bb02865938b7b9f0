/*
 * Declares runtime-callable wrapper classes for six COM coclasses: five setup objects and one
 * offline-transaction object, each bound to its class identifier by the Guid attribute.
 * Constructing one of these classes with new makes the runtime create the registered COM object,
 * and every extern member is implemented by the runtime, which forwards the call to that object
 * through the interfaces the class lists. ClassInterfaceType.None means no class interface is
 * generated, so callers reach the members through the class or those interfaces. The only state is
 * whatever the COM object keeps between calls.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Wrapper for one COM object that implements the _PccNPCSetup and PccNPCSetup interfaces and
    /// also _PccVisaSetup. This lets the same object serve callers that hold either interface. The
    /// runtime dispatches each extern member to the COM object, so a failing call surfaces as a COM
    /// exception rather than a managed error from this class.
    /// </summary>
    [ComImport]
    [Guid("7F3C4468-1007-423C-B471-32CA4322E90F")]
    [ClassInterface(ClassInterfaceType.None)]
    public class PccNPCSetupClass : _PccNPCSetup, PccNPCSetup, _PccVisaSetup
    {
        /// <summary>
        /// Each get_/set_ pair shares one DispId, which is how COM property get and put are matched
        /// under late binding. Changing one half's DispId without the other would split the
        /// property. The argument is a ref BStr marked In and Out, so callers must pass a variable,
        /// and any value the COM side leaves in it is copied back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020082)]
        public virtual extern void set_AuthPrimaryURL([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// Returns a BSTR that the marshaler turns into a managed string and frees on the native
        /// side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020082)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_AuthPrimaryURL();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020081)]
        public virtual extern void set_AuthPrimaryPort([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020081)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_AuthPrimaryPort();
        /// <summary>
        /// Unlike the string properties this flag uses the default bool marshaling for COM methods,
        /// VARIANT_BOOL, where true crosses as -1 and false as 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020077)]
        public virtual extern void set_SettleTCP([In, Out] ref bool p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020077)]
        public virtual extern bool get_SettleTCP();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020076)]
        public virtual extern void set_SettlePrimaryURL([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020076)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettlePrimaryURL();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020075)]
        public virtual extern void set_SettlePrimaryPort([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020075)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettlePrimaryPort();
        /// <summary>
        /// The size and count limits are marshaled as strings, not numbers, so any numeric parsing
        /// or range check happens in the COM object, not here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020074)]
        public virtual extern void set_SettleMaxBlockSize([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020074)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleMaxBlockSize();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020073)]
        public virtual extern void set_SettleMaxBlockCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020073)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleMaxBlockCount();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020072)]
        public virtual extern void set_SettleConnect([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020072)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleConnect();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020071)]
        public virtual extern void set_SettleDialBackUp([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020071)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleDialBackUp();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020070)]
        public virtual extern void set_SettleLeaseURL([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68020070)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleLeaseURL();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x6802006f)]
        public virtual extern void set_SettleLeasePort([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x6802006f)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleLeasePort();
        /// <summary>
        /// The Show family passes Modal by reference as an optional short. The bool result crosses
        /// as VARIANT_BOOL. The same DispId layout continues for ShowAdvanced, ShowDebit and
        /// ShowEBT, each with its own id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030097)]
        public virtual extern bool Show([In, Out, Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030099)]
        public virtual extern bool ShowAdvanced([In, Out, Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003009b)]
        public virtual extern bool ShowDebit([In, Out, Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003009d)]
        public virtual extern bool ShowEBT([In, Out, Optional] ref short Modal);
        /// <summary>
        /// Save and Load report their outcome only through the returned bool, so callers that
        /// ignore it cannot tell a failed load from a successful one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003009e)]
        public virtual extern bool Save();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300a0)]
        public virtual extern bool Load();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300a2)]
        public virtual extern bool IsExtendedInfoValid();
        /// <summary>
        /// A return marshaled as UnmanagedType.Struct is a VARIANT, so the managed caller receives
        /// a boxed value or COM object whose actual type depends on what the COM method places in
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300a8)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateNPCExtFile();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300a9)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateNPCDebitExtFile();
        /// <summary>
        /// Explicit implementations for callers holding a _PccVisaSetup reference. They run on the
        /// same COM object as the public members of the same name, so calling Show through either
        /// path reaches the one wrapped instance. They carry no DispId of their own.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool _PccVisaSetup.Show([In, Out, Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool _PccVisaSetup.ShowDebit([In, Out, Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool _PccVisaSetup.ShowAdvanced([In, Out, Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool _PccVisaSetup.Save();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool _PccVisaSetup.Load();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool _PccVisaSetup.IsExtendedInfoValid();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern bool _PccVisaSetup.ShowEBT([In, Out, Optional] ref short Modal);
        /// <summary>
        /// These Visa file creators are public on the class itself and return a VARIANT like the
        /// NPC creators above. They have no DispId attribute, unlike the NPC members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaExtFile();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaAdvanceFile();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaIPNExtFile();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaEBTExtFile();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaDebitExtFile();
    }

    /// <summary>
    /// Wrapper for a second setup coclass. Besides the Show/Save/Load members common to the other
    /// setup classes, it exposes receipt, tab and text-box operations that take several ref
    /// arguments.
    /// </summary>
    [ComImport]
    [Guid("D2330807-E57F-4952-A5C6-1E8295A98E16")]
    [ClassInterface(ClassInterfaceType.None)]
    public class PccNovaSetupClass : _PccNovaSetup, PccNovaSetup
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003001e)]
        public virtual extern bool Show([In, Out, Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003001f)]
        public virtual extern bool Save();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030020)]
        public virtual extern bool Load();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030021)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateNOVAExtFile();
        /// <summary>
        /// The index string is passed In and Out, so the COM call may overwrite the caller's
        /// variable with a different value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030022)]
        public virtual extern bool RestoreStoreTransFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szIndex);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030023)]
        public virtual extern bool ShowDebit([In, Out, Optional] ref short Modal);
        /// <summary>
        /// Both arguments are ref, so the string and the flag the caller passes may come back
        /// changed, and the VARIANT result is handed back as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030024)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object SetTextBoxes([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szAction, [In, Out] ref bool i_blnFirst);
        /// <summary>
        /// Only the first two parameters are required. The remaining six are marked Optional, and
        /// all eight are ref In/Out, so any of them may be rewritten by the COM side. Argument
        /// order matters because parameters are matched by position when dispatched.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030025)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object SetTabs([In, Out] ref bool i_blnFirst, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szAction, [In, Out, Optional] ref bool i_blnReadingKBSwipe, [In, Out, Optional] ref short i_intTrack, [In, Out, Optional] ref bool i_blnStart, [In, Out, Optional] ref short i_intReaderType, [In, Out, Optional] ref bool i_blnClearInfo, [In, Out, Optional, MarshalAs(UnmanagedType.BStr)] ref string i_szCheckService);
        /// <summary>
        /// blnReprint and bFrench default to false through DefaultParameterValue when a caller
        /// omits them. Add and ReceiptNum are required shorts passed by reference, so their values
        /// can also change after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030026)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object PrintReceipt([In, Out] ref short Add, [In, Out] ref short ReceiptNum, [In, Out, Optional, DefaultParameterValue(false)] ref bool blnReprint, [In, Out, Optional, DefaultParameterValue(false)] ref bool bFrench);
        /// <summary>
        /// Three BSTRs go in by reference and a VARIANT_BOOL comes back. The strings are copied
        /// back after the call, so callers should not assume they keep the values they passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030027)]
        public virtual extern bool ValidPartialAuthReversal([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szStart, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szFinish, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szAction);
    }

    /// <summary>
    /// Smallest setup wrapper: one Show, Save and Load trio plus one file creator, all dispatched
    /// to the COM object through the two interfaces it implements.
    /// </summary>
    [ComImport]
    [Guid("1610862C-61EF-43BC-A9AD-7795B943D09C")]
    [ClassInterface(ClassInterfaceType.None)]
    public class PccNovusSetupClass : _PccNovusSetup, PccNovusSetup
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030010)]
        public virtual extern bool Show([In, Out, Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030011)]
        public virtual extern bool Save();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030012)]
        public virtual extern bool Load();
        /// <summary>
        /// Returns a VARIANT as object, as the creators in the other setup classes do.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030013)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateNVUSExtFile();
    }

    /// <summary>
    /// FHidden marks this coclass as hidden in its type library, which keeps it out of type library
    /// browsers but does not stop managed code from creating it with new.
    /// </summary>
    [ComImport]
    [Guid("CA062AAE-E740-444C-A49D-6A9CD421E93A")]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PccOPTISetupClass : _PccOPTISetup, PccOPTISetup
    {
        /// <summary>
        /// Load, Save and Show here use DispIds in a different order from the other setup classes.
        /// Each id is tied to its member name, so reordering declarations is harmless but changing
        /// an id is not.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000c)]
        public virtual extern bool Load();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000d)]
        public virtual extern bool Save();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000e)]
        public virtual extern bool Show([In, Out, Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003000f)]
        public virtual extern bool ShowAdvanced([In, Out, Optional] ref short Modal);
    }

    /// <summary>
    /// Hidden wrapper that exposes a single operation, and unlike the setup classes it has no Show,
    /// Save or Load members.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [Guid("0CF6866F-A2A4-4E45-A340-49F40BF7FC2A")]
    public class PccOfflineTransClass : _PccOfflineTrans, PccOfflineTrans
    {
        /// <summary>
        /// The only member in the file whose string argument is passed by value and marked In only.
        /// The caller's string is therefore never rewritten, and the result comes back as a new
        /// BSTR converted to a managed string.
        /// </summary>
        [DispId(0x60030002), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string OnlineAction([MarshalAs(UnmanagedType.BStr), In] string strAction);
    }
}
