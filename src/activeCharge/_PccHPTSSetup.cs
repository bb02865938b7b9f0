/*
 * Declares the managed view of a second unmanaged COM interface, identified by its own Guid, for
 * showing dialogs, saving and loading, and reading or writing connection and settlement settings.
 * Each setting is a property split into a get_ and a set_ method that share one DispId. The
 * runtime routes every call to the COM object because no member has a managed body. Settings
 * values, including ports and block sizes, are exchanged as BSTR strings rather than numbers. Any
 * conversion or range checking therefore happens in the caller or on the COM side.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    /// <summary>
    /// The Guid differs from _PccGsarSetup's, so an object implementing only one of the two
    /// interfaces fails the cast to the other.
    /// </summary>
    [Guid("88033518-CB19-4CA4-A1C1-BECEF1A85D9E")]
    [TypeLibType(4304)]
    [ComImport]
    public interface _PccHPTSSetup
    {
        /// <summary>
        /// Members bind to native slots in declaration order, so new members must go where the
        /// native interface places them, not grouped by topic.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809495)]
        bool Show([In] [Out] [Optional] ref short Modal);

        [DispId(1610809497)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Save();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809499)]
        bool Load();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809509)]
        bool ShowDebit([In] [Out] [Optional] ref short Modal);

        /// <summary>
        /// The setter is declared before its getter here; both carry DispId 1745027112 and keep
        /// their own slots in the order written.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027112)]
        void set_SettleTCP([In] [Out] ref bool p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027112)]
        bool get_SettleTCP();

        /// <summary>
        /// The value is passed by ref as a BSTR, so the callee may change the caller's string as
        /// well as store it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027111)]
        void set_SettlePrimaryURL([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027111)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettlePrimaryURL();

        /// <summary>
        /// Port is typed as a string, not an integer: any text is accepted by this signature, and
        /// callers must convert numbers themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027110)]
        void set_SettlePrimaryPort([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027110)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettlePrimaryPort();

        /// <summary>
        /// Block size and count are also strings, so a value such as "0" or an empty string reaches
        /// the COM object unchecked.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027109)]
        void set_SettleMaxBlockSize([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027109)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string get_SettleMaxBlockSize();

        [DispId(1745027108)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_SettleMaxBlockCount([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027108)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleMaxBlockCount();

        /// <summary>
        /// Only a primary URL and port are exposed for authorization, while settlement also has
        /// lease and dial-backup entries.
        /// </summary>
        [DispId(1745027107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_AuthPrimaryURL([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AuthPrimaryURL();

        [DispId(1745027106)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_AuthPrimaryPort([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027106)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AuthPrimaryPort();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027105)]
        void set_SettleConnect([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027105)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleConnect();

        [DispId(1745027104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_SettleDialBackUp([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027104)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleDialBackUp();

        [DispId(1745027103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_SettleLeaseURL([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(1745027103)]
        string get_SettleLeaseURL();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027102)]
        void set_SettleLeasePort([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string p0);

        [DispId(1745027102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SettleLeasePort();

        /// <summary>
        /// These two dialog methods follow the property accessors, so their native slots come after
        /// all the settings members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809511)]
        bool ShowEBT([In] [Out] [Optional] ref short Modal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809513)]
        bool ShowAdvanced([In] [Out] [Optional] ref short Modal);
    }
}
