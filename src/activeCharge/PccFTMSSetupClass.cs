/*
 * Exposes a COM class to managed code: constructing it asks COM for the object registered under
 * the class's Guid, and every member is an extern InternalCall with no managed body, so the
 * runtime forwards each call to that COM object. The members form dialog methods taking an
 * optional ref short, boolean Save and Load, factory-style methods that return a VARIANT as
 * object, and get_/set_ pairs for settlement and authorization connection settings. Every call
 * acts on the one underlying COM instance, so a value written through a setter is read back
 * through its matching getter on the same object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    /// <summary>
    /// ComImport with Guid makes `new` create the COM object by this class id, and construction
    /// throws a COMException if it is not registered; ClassInterfaceType.None generates no class
    /// interface, so COM-side callers reach members only through the three listed interfaces.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("441C5FFE-D9F6-4BEB-A43C-745DCBFA1C6F")]
    [ComImport]
    public class PccFTMSSetupClass : _PccFTMSSetup, PccFTMSSetup, _PccVisaSetup
    {
        /// <summary>
        /// Modal is [In][Out] by ref, so the caller's variable is sent in and overwritten with
        /// whatever the COM side leaves in it; the DispId lets late-bound IDispatch callers find
        /// this method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809495)]
        public extern virtual bool Show([In][Out][Optional] ref short Modal);
        /// <summary>
        /// Save and Load report success as a bool from the COM object rather than throwing for that
        /// outcome.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809497)]
        public extern virtual bool Save();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809499)]
        public extern virtual bool Load();
        /// <summary>
        /// The VARIANT result is converted to a managed object whose runtime type follows the
        /// variant type returned, and an empty variant becomes null, so callers must check before
        /// casting.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809500)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object PccVisaSetup_CreateVisaExtFile();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809501)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object CreateFTMSExtFile();
        /// <summary>
        /// The PccVisaSetup_-prefixed members and their unprefixed counterparts further down are
        /// separate extern methods, each bound to its own slot, so renaming or merging them changes
        /// which COM method runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809502)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object PccVisaSetup_CreateVisaAdvanceFile();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809503)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object CreateFTMSAdvanceFile();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809504)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object PccVisaSetup_CreateVisaIPNExtFile();
        /// <summary>
        /// A class-typed reference calls this public member, while a _PccVisaSetup-typed reference
        /// reaches the explicit implementation further down instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809505)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object CreateVisaIPNExtFile();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809509)]
        public extern virtual bool ShowDebit([In][Out][Optional] ref short Modal);
        /// <summary>
        /// SpecialName plus a DispId shared with get_SettleTCP marks these two methods as the put
        /// and get of one COM property; C# callers invoke them as methods, and the ref parameter
        /// means a variable, not a literal, must be passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027112)]
        public extern virtual void set_SettleTCP([In][Out] ref bool p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027112)]
        public extern virtual bool get_SettleTCP();
        /// <summary>
        /// Strings travel as BSTRs, and a null string passes a null BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027111)]
        public extern virtual void set_SettlePrimaryURL([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027111)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_SettlePrimaryURL();
        /// <summary>
        /// Ports, block sizes and counts are all text here, so a caller formats numbers first, for
        /// example port 443 is passed as "443".
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027110)]
        public extern virtual void set_SettlePrimaryPort([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027110)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_SettlePrimaryPort();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027109)]
        public extern virtual void set_SettleMaxBlockSize([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027109)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_SettleMaxBlockSize();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027108)]
        public extern virtual void set_SettleMaxBlockCount([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027108)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_SettleMaxBlockCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027107)]
        public extern virtual void set_AuthPrimaryURL([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027107)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_AuthPrimaryURL();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027106)]
        public extern virtual void set_AuthPrimaryPort([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027106)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_AuthPrimaryPort();
        /// <summary>
        /// Like every setter in this group, the value goes in by ref and any change the COM side
        /// makes is copied back into the caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027105)]
        public extern virtual void set_SettleConnect([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027105)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_SettleConnect();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027104)]
        public extern virtual void set_SettleDialBackUp([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027104)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_SettleDialBackUp();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027103)]
        public extern virtual void set_SettleLeaseURL([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027103)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_SettleLeaseURL();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027102)]
        public extern virtual void set_SettleLeasePort([In][Out][MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027102)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public extern virtual string get_SettleLeasePort();
        /// <summary>
        /// ShowEBT and ShowAdvanced follow the same optional, by-ref Modal convention as Show.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809511)]
        public extern virtual bool ShowEBT([In][Out][Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809513)]
        public extern virtual bool ShowAdvanced([In][Out][Optional] ref short Modal);
        /// <summary>
        /// These explicit _PccVisaSetup implementations carry no DispId and are reachable only
        /// through a reference of that interface type, keeping them apart from the public methods
        /// of the same names.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.Show([In][Out][Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.ShowDebit([In][Out][Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.ShowAdvanced([In][Out][Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.Save();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.Load();
        /// <summary>
        /// IsExtendedInfoValid is public but has no DispId, so late-bound callers cannot rely on a
        /// fixed dispatch id for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public extern virtual bool IsExtendedInfoValid();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.ShowEBT([In][Out][Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object CreateVisaExtFile();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object CreateVisaAdvanceFile();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object _PccVisaSetup.CreateVisaIPNExtFile();
        /// <summary>
        /// The EBT and debit variants return a VARIANT like the other Create methods, with the same
        /// null and type checks needed by the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object CreateVisaEBTExtFile();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public extern virtual object CreateVisaDebitExtFile();
    }
}
