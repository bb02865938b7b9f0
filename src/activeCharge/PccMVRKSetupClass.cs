/*
 * Declares the managed face of a COM setup component, so .NET code can call into a COM object. The
 * object is created from the class GUID, and every extern member forwards to it through the
 * runtime rather than running managed code. The members fall into three groups. Dialog methods
 * take an optional by-reference Modal flag and return a bool. Save and Load persist the settings.
 * Paired get_/set_ accessors expose connection settings as COM properties, and Create... methods
 * hand back VARIANT results. The class also implements _PccVisaSetup, some of it by explicit
 * interface members.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    /// <summary>
    /// Because of ComImport, constructing this class makes the runtime create the COM object
    /// registered under the GUID below. ClassInterfaceType.None means callers reach it only through
    /// the listed interfaces.
    /// </summary>
    [ComImport]
    [Guid("0F0657A6-77CB-43FE-B2DC-4DF084CF93C8")]
    [ClassInterface(ClassInterfaceType.None)]
    public class PccMVRKSetupClass : _PccMVRKSetup, PccMVRKSetup, _PccVisaSetup
    {
        /// <summary>
        /// Modal is passed by reference and may be omitted. The bool result comes straight from the
        /// COM method, and this declaration gives it no meaning.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809498)]
        public virtual extern bool Show([In, Out, Optional] ref short Modal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809500)]
        public virtual extern bool Save();

        [DispId(1610809502)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool Load();

        /// <summary>
        /// These PccVisaSetup_-prefixed members are separate from the unprefixed Create... methods
        /// further down. They have their own DispIds, while those below carry none.
        /// UnmanagedType.Struct marshals each result as a VARIANT, so callers receive it as a plain
        /// object and must check its runtime type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809503)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object PccVisaSetup_CreateVisaExtFile();

        [DispId(1610809504)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object CreateMVRKExtFile();

        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809505)]
        public virtual extern object PccVisaSetup_CreateVisaDebitExtFile();

        [DispId(1610809506)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object PccVisaSetup_CreateVisaEBTExtFile();

        [DispId(1610809507)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object PccVisaSetup_CreateVisaAdvanceFile();

        [DispId(1610809509)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ShowDebit([In, Out, Optional] ref short Modal);

        /// <summary>
        /// Each get_/set_ pair with the same DispId and SpecialName forms one COM property, here
        /// SettleTCP. The setter takes its value by reference, so callers must pass a variable, not
        /// a literal.
        /// </summary>
        [DispId(1745027112)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_SettleTCP([In, Out] ref bool p0);

        [DispId(1745027112)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern bool get_SettleTCP();

        /// <summary>
        /// Despite their names, the URL, port, block size and block count settings are all
        /// marshalled as BSTR strings in both directions. Callers must format numbers as text
        /// before setting them.
        /// </summary>
        [DispId(1745027111)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_SettlePrimaryURL([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027111)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern string get_SettlePrimaryURL();

        [DispId(1745027110)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_SettlePrimaryPort([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027110)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern string get_SettlePrimaryPort();

        [DispId(1745027109)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_SettleMaxBlockSize([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027109)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SettleMaxBlockSize();

        [DispId(1745027108)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_SettleMaxBlockCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027108)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern string get_SettleMaxBlockCount();

        [DispId(1745027107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_AuthPrimaryURL([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027107)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern string get_AuthPrimaryURL();

        [DispId(1745027106)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_AuthPrimaryPort([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027106)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_AuthPrimaryPort();

        [DispId(1745027105)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_SettleConnect([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027105)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern string get_SettleConnect();

        /// <summary>
        /// SettleDialBackUp and the SettleLease pair below follow the same string property pattern,
        /// each with its own DispId shared by its getter and setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027104)]
        [SpecialName]
        public virtual extern void set_SettleDialBackUp([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027104)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern string get_SettleDialBackUp();

        [DispId(1745027103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern void set_SettleLeaseURL([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1745027103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        public virtual extern string get_SettleLeaseURL();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027102)]
        [SpecialName]
        public virtual extern void set_SettleLeasePort([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [SpecialName]
        public virtual extern string get_SettleLeasePort();

        /// <summary>
        /// ShowEBT and ShowAdvanced mirror Show and ShowDebit: an optional by-reference Modal flag
        /// and a bool result.
        /// </summary>
        [DispId(1610809511)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ShowEBT([In, Out, Optional] ref short Modal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809513)]
        public virtual extern bool ShowAdvanced([In, Out, Optional] ref short Modal);

        /// <summary>
        /// These explicit implementations answer calls made through a _PccVisaSetup reference. They
        /// are separate from the public Show, ShowDebit, ShowAdvanced, Save, Load and ShowEBT
        /// above, and calling the same name through the class or through the interface may reach
        /// different COM slots.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.Show([In, Out, Optional] ref short Modal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.ShowDebit([In, Out, Optional] ref short Modal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.ShowAdvanced([In, Out, Optional] ref short Modal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.Save();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.Load();

        /// <summary>
        /// IsExtendedInfoValid and the Create... methods after it declare no DispId in this class.
        /// Any dispatch ID they have would come from the interface they implement.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool IsExtendedInfoValid();

        [MethodImpl(MethodImplOptions.InternalCall)]
        extern bool _PccVisaSetup.ShowEBT([In, Out, Optional] ref short Modal);

        /// <summary>
        /// Like the prefixed versions above, these return a VARIANT as object. The class gives no
        /// link between a Create... result and the Save or Load calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaExtFile();

        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object CreateVisaAdvanceFile();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaIPNExtFile();

        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern object CreateVisaEBTExtFile();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVisaDebitExtFile();
    }
}
