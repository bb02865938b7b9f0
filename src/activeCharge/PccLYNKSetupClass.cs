/*
 * Declares a managed proxy for the COM class identified by the GUID below. Creating an instance
 * with new activates the registered COM object, and every extern member is bound by the runtime to
 * that object, so the class holds no managed state of its own. It exposes several groups of
 * members: dialog calls taking an optional Modal flag, Save and Load, connection settings as
 * get_/set_ accessor pairs, and methods that return file objects as VARIANTs.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None stops the runtime from generating a class interface. COM-side access
    /// therefore goes only through _PccLYNKSetup, PccLYNKSetup and _PccVisaSetup, which this class
    /// implements with the extern members below.
    /// </summary>
    [ComImport, Guid("231E7393-2663-4C1C-AC21-07893D23F874"), ClassInterface(ClassInterfaceType.None)]
    public class PccLYNKSetupClass : _PccLYNKSetup, PccLYNKSetup, _PccVisaSetup
    {
        /// <summary>
        /// Modal is an optional short passed by reference with In/Out, so the COM side can read it
        /// and write a value back into the caller's variable. The bool result comes straight from
        /// the COM call.
        /// </summary>
        [DispId(0x60030097), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Show([Optional, In, Out] ref short Modal);
        /// <summary>
        /// Save and Load hand back the COM method's bool unchanged, and nothing here checks it, so
        /// a caller that needs to know whether persistence worked must test the result itself.
        /// </summary>
        [DispId(0x60030099), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Save();
        [DispId(0x6003009b), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Load();
        /// <summary>
        /// UnmanagedType.Struct marshals the returned VARIANT as object. The runtime type of the
        /// result therefore depends on what the COM side stores in it, and callers must inspect or
        /// cast it.
        /// </summary>
        [DispId(0x6003009c), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object PccVisaSetup_CreateVisaExtFile();
        [DispId(0x6003009d), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateLynkExtFile();
        /// <summary>
        /// The debit variants follow the same VARIANT-to-object return convention as the two
        /// methods above.
        /// </summary>
        [DispId(0x6003009e), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object PccVisaSetup_CreateVisaDebitExtFile();
        [DispId(0x6003009f), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateLynkDebitExtFile();
        /// <summary>
        /// ShowDebit uses the same optional by-reference Modal convention as Show.
        /// </summary>
        [DispId(0x600300a3), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ShowDebit([Optional, In, Out] ref short Modal);
        /// <summary>
        /// Each SpecialName get_/set_ pair sharing one DispId forms a single property on the COM
        /// side, but here both halves appear as plain methods that callers invoke by name. The
        /// setter takes its value by reference with In/Out, so the variable passed in may be
        /// changed when the call returns.
        /// </summary>
        [SpecialName, DispId(0x68030028), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_SettleTCP([In, Out] ref bool p0);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030028)]
        public virtual extern bool get_SettleTCP();
        /// <summary>
        /// SettleTCP is the only bool setting. This one and every setting below travel as BSTR
        /// strings, including ports, block size and block count. A value is therefore written as
        /// text, for example 443 passed as the string "443", and read back as text that the caller
        /// must parse.
        /// </summary>
        [SpecialName, DispId(0x68030027), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_SettlePrimaryURL([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [SpecialName, DispId(0x68030027), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettlePrimaryURL();
        [SpecialName, DispId(0x68030026), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_SettlePrimaryPort([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [SpecialName, DispId(0x68030026), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettlePrimaryPort();
        /// <summary>
        /// Block size and block count are separate string settings with their own DispIds, so
        /// setting one leaves the other untouched.
        /// </summary>
        [DispId(0x68030025), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_SettleMaxBlockSize([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [SpecialName, DispId(0x68030025), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleMaxBlockSize();
        [SpecialName, DispId(0x68030024), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_SettleMaxBlockCount([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030024)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleMaxBlockCount();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030023)]
        public virtual extern void set_AuthPrimaryURL([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [SpecialName, DispId(0x68030023), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_AuthPrimaryURL();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030022)]
        public virtual extern void set_AuthPrimaryPort([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030022)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_AuthPrimaryPort();
        /// <summary>
        /// SettleConnect and SettleDialBackUp follow the same BSTR by-reference setter and string
        /// getter pattern as the settings above.
        /// </summary>
        [DispId(0x68030021), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_SettleConnect([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030021), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleConnect();
        [DispId(0x68030020), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_SettleDialBackUp([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030020)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleDialBackUp();
        [SpecialName, DispId(0x6803001f), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_SettleLeaseURL([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [SpecialName, DispId(0x6803001f), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleLeaseURL();
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803001e)]
        public virtual extern void set_SettleLeasePort([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(0x6803001e), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleLeasePort();
        /// <summary>
        /// ShowEBT and ShowAdvanced take the same optional by-reference Modal flag as Show and
        /// ShowDebit and return the COM call's bool.
        /// </summary>
        [DispId(0x600300a5), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ShowEBT([Optional, In, Out] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300a7)]
        public virtual extern bool ShowAdvanced([Optional, In, Out] ref short Modal);
        /// <summary>
        /// This prefixed method and the unprefixed CreateVisaIPNExtFile further down are separate
        /// extern members. This one carries a DispId and the other does not.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300a8)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object PccVisaSetup_CreateVisaIPNExtFile();
        [DispId(0x600300aa), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateLYNKAdvanceFile();
        /// <summary>
        /// These explicit implementations bind the _PccVisaSetup members Show, ShowDebit,
        /// ShowAdvanced, Save, Load and ShowEBT separately from the public members of the same
        /// names. A call made through a _PccVisaSetup reference reaches these, not the
        /// DispId-tagged public methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.Show([Optional, In, Out] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.ShowDebit([Optional, In, Out] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.ShowAdvanced([Optional, In, Out] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.Save();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.Load();
        /// <summary>
        /// IsExtendedInfoValid is public but, like the members from here on, carries no DispId
        /// attribute. It returns the COM method's bool as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsExtendedInfoValid();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.ShowEBT([Optional, In, Out] ref short Modal);
        /// <summary>
        /// The unprefixed Create…File methods from here to the end have no DispId and return a
        /// VARIANT as object, like the prefixed ones above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaExtFile();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaAdvanceFile();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaIPNExtFile();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaEBTExtFile();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaDebitExtFile();
    }
}
