/*
 * Lets managed code call a COM dual interface with show and file-creating methods and a set of
 * settle and auth properties reached through get_ and set_ pairs. Declaration order sets each
 * vtable slot, so members must not be reordered. Each property's setter comes just before its
 * getter.
 */
namespace activeCharge {
    using System.Runtime.InteropServices;

    [ComImport]
    [System.Runtime.InteropServices.GuidAttribute("D8ECF5AB-C1CD-499D-9448-7F575D1CF0CE")]
    [TypeLibType(4304)]
    public interface _PccMPSSetup {
        /// <summary>
        /// These DispIds match those in another interface, but each interface is bound to its own
        /// GUID, so the identical numbers do not collide.
        /// </summary>
        [DispId(1610809495)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool Show([In, Out, Optional] ref short Modal);
        [DispId(1610809497)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool Save();
        [DispId(1610809499)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool Load();
        [DispId(1610809500)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object PccVisaSetup_CreateVisaExtFile();
        /// <summary>
        /// This method and CreateVisaIPNExtFile below have different DispIds and separate vtable
        /// slots; they are two distinct entries on the COM side and cannot be merged.
        /// </summary>
        [DispId(1610809501)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object PccVisaSetup_CreateVisaIPNExtFile();
        [DispId(1610809502)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateVisaIPNExtFile();
        [DispId(1610809503)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateMPSExtFile();
        [DispId(1610809504)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object PccVisaSetup_CreateVisaDebitExtFile();
        /// <summary>
        /// Like the other Create methods, this returns a VARIANT marshaled as an object, whose
        /// runtime type must be checked before use.
        /// </summary>
        [DispId(1610809505)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateMPSDebitExtFile();
        [DispId(1610809509)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool ShowDebit([In, Out, Optional] ref short Modal);
        /// <summary>
        /// Unlike the string setters, this one carries no MarshalAs and takes the bool by
        /// reference, so the COM side can write a value back into it.
        /// </summary>
        [DispId(1745027112)]
        void set_SettleTCP([In, Out] ref bool p0);
        [DispId(1745027112)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool get_SettleTCP();
        /// <summary>
        /// The string setters pass a BSTR by reference with In and Out, so the caller's string can
        /// be replaced after the call.
        /// </summary>
        [DispId(1745027111)]
        void set_SettlePrimaryURL([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(1745027111)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettlePrimaryURL();
        [DispId(1745027110)]
        void set_SettlePrimaryPort([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(1745027110)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettlePrimaryPort();
        [DispId(1745027109)]
        void set_SettleMaxBlockSize([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(1745027109)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleMaxBlockSize();
        [DispId(1745027108)]
        void set_SettleMaxBlockCount([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(1745027108)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleMaxBlockCount();
        [DispId(1745027107)]
        void set_AuthPrimaryURL([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(1745027107)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AuthPrimaryURL();
        [DispId(1745027106)]
        void set_AuthPrimaryPort([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(1745027106)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AuthPrimaryPort();
        [DispId(1745027105)]
        void set_SettleConnect([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(1745027105)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleConnect();
        [DispId(1745027104)]
        void set_SettleDialBackUp([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(1745027104)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleDialBackUp();
        [DispId(1745027103)]
        void set_SettleLeaseURL([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(1745027103)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleLeaseURL();
        [DispId(1745027102)]
        void set_SettleLeasePort([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(1745027102)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleLeasePort();
        [DispId(1610809511)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool ShowEBT([In, Out, Optional] ref short Modal);
        /// <summary>
        /// ShowAdvanced takes the final slot; like the other Show methods, it passes Modal by
        /// reference, so the caller sees any change the COM side makes.
        /// </summary>
        [DispId(1610809513)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool ShowAdvanced([In, Out, Optional] ref short Modal);
    }
}
