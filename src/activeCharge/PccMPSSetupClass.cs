/*
 * Declares a managed proxy for a COM class. Instances are activated from the registered class with
 * the given Guid, and every call on them is forwarded to that native object. The members cover
 * setup dialogs, saving and loading of settings, creation of extension-file objects returned as
 * VARIANTs, and connection settings for settlement and authorization, exposed as string or bool
 * get/set pairs. The same operations also appear as explicit implementations of _PccVisaSetup, so
 * a caller holding that interface reaches the same native object through it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    /// <summary>
    /// ClassInterfaceType.None exposes no generated class interface, so COM clients can only use
    /// the listed interfaces.
    /// </summary>
    [Guid("CB916BAB-0AE0-44DD-8913-D0312B3CE175")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class PccMPSSetupClass : PccMPSSetup, _PccMPSSetup, _PccVisaSetup
    {
        /// <summary>
        /// The Modal flag is passed by reference and marshalled in and out, so the native dialog
        /// can write a value back into the caller's variable. The bool result comes straight from
        /// the COM call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030097)]
        public virtual extern bool Show([In, Optional, Out] ref short Modal);
        /// <summary>
        /// Save and Load persist the settings kept by the native object. A maintainer should read
        /// the getters' values only after Load if stored values are wanted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030099)]
        public virtual extern bool Save();
        [DispId(0x6003009B), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Load();
        /// <summary>
        /// MarshalAs Struct marks the return as a VARIANT, so the caller receives a boxed object
        /// whose runtime type depends on what the native side puts in it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003009C)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object PccVisaSetup_CreateVisaExtFile();
        [DispId(0x6003009D), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object PccVisaSetup_CreateVisaIPNExtFile();
        /// <summary>
        /// This public member has its own DispId, separate from the
        /// PccVisaSetup_CreateVisaIPNExtFile entry above and from the explicit _PccVisaSetup
        /// version further down.
        /// </summary>
        [DispId(0x6003009E), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaIPNExtFile();
        /// <summary>
        /// The result is a VARIANT like the other Create methods, so callers must cast or inspect
        /// it before use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003009F)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateMPSExtFile();
        [DispId(0x600300A0), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object PccVisaSetup_CreateVisaDebitExtFile();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300A1)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateMPSDebitExtFile();
        /// <summary>
        /// Uses the same in/out Modal convention as Show.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300A5)]
        public virtual extern bool ShowDebit([In, Optional, Out] ref short Modal);

        /// <summary>
        /// Each get_/set_ pair carries SpecialName and shares one DispId, the usual COM layout for
        /// a single property with get and put accessors. Setters take the value by ref because the
        /// native signature passes it by reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030028), SpecialName]
        public virtual extern void set_SettleTCP([In, Out] ref bool p0);
        [SpecialName, DispId(0x68030028), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool get_SettleTCP();
        /// <summary>
        /// URL, port, block size and block count are all carried as BSTR strings, so numeric
        /// settings such as the port arrive as text and are not range-checked here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030027), SpecialName]
        public virtual extern void set_SettlePrimaryURL([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030027), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettlePrimaryURL();
        [DispId(0x68030026), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_SettlePrimaryPort([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030026), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettlePrimaryPort();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030025), SpecialName]
        public virtual extern void set_SettleMaxBlockSize([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030025)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleMaxBlockSize();
        /// <summary>
        /// The attribute order inside the brackets differs from the other setters, but the meaning
        /// is the same: a BSTR passed in and out by reference.
        /// </summary>
        [DispId(0x68030024), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_SettleMaxBlockCount([Out, MarshalAs(UnmanagedType.BStr), In] ref string p0);
        [SpecialName, DispId(0x68030024), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleMaxBlockCount();
        /// <summary>
        /// The authorization endpoint has only URL and port pairs here. The extra connection
        /// options that follow apply to settlement.
        /// </summary>
        [DispId(0x68030023), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_AuthPrimaryURL([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [SpecialName, DispId(0x68030023), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_AuthPrimaryURL();
        [DispId(0x68030022), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        public virtual extern void set_AuthPrimaryPort([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [SpecialName, DispId(0x68030022), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_AuthPrimaryPort();
        [SpecialName, DispId(0x68030021), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_SettleConnect([Out, In, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030021), MethodImpl(MethodImplOptions.InternalCall), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleConnect();
        /// <summary>
        /// Like the other settlement fields, the dial backup setting is a plain string whose
        /// accepted values are defined by the native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030020), SpecialName]
        public virtual extern void set_SettleDialBackUp([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [SpecialName, DispId(0x68030020), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleDialBackUp();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803001F), SpecialName]
        public virtual extern void set_SettleLeaseURL([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(0x6803001F)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleLeaseURL();
        [DispId(0x6803001E), SpecialName, MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void set_SettleLeasePort([Out, In, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6803001E), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleLeasePort();
        /// <summary>
        /// ShowEBT and ShowAdvanced use the same in/out Modal convention as Show.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300A7)]
        public virtual extern bool ShowEBT([In, Optional, Out] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300A9)]
        public virtual extern bool ShowAdvanced([Optional, Out, In] ref short Modal);

        /// <summary>
        /// Explicit _PccVisaSetup implementations are reachable only through a reference typed as
        /// that interface. Each forwards to the same native object as the public method of the same
        /// name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.Show([In, Optional, Out] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.ShowDebit([Optional, In, Out] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.ShowAdvanced([Optional, Out, In] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.Save();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.Load();
        /// <summary>
        /// IsExtendedInfoValid is public and has no explicit counterpart in this listing, so class
        /// and interface callers both reach it here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsExtendedInfoValid();
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.ShowEBT([Optional, Out, In] ref short Modal);
        /// <summary>
        /// The public CreateVisaExtFile sits beside PccVisaSetup_CreateVisaExtFile above. They are
        /// separate members, and callers pick one by name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaExtFile();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaAdvanceFile();
        /// <summary>
        /// This explicit version is hidden from class-typed callers, which see the public
        /// CreateVisaIPNExtFile with a DispId instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        extern object _PccVisaSetup.CreateVisaIPNExtFile();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaEBTExtFile();
        /// <summary>
        /// Like the other Create methods, this returns a VARIANT whose contents are produced by the
        /// native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaDebitExtFile();
    }
}
