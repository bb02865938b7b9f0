/*
 * Declares the managed view of an unmanaged COM interface, identified by the Guid below, through
 * which .NET code shows dialogs, saves and loads settings, and builds or reads message and receipt
 * strings. No method has a managed body: the runtime forwards each call to the COM object. In/out
 * ref parameters let the callee overwrite the caller's values. Strings travel as BSTR and object
 * results as VARIANT.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    /// <summary>
    /// Casting a COM object to this interface queries for this Guid, so it must match the native
    /// interface id or the cast throws InvalidCastException.
    /// </summary>
    [Guid("5E0E9ACD-3AA4-414B-BD61-F6844A1555BE")]
    [TypeLibType(4304)]
    [ComImport]
    public interface _PccGsarSetup
    {
        /// <summary>
        /// For a ComImport interface that is not marked dispatch-only, declaration order defines
        /// the native slot order, so inserting, removing or reordering members redirects calls to
        /// the wrong native methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809409)]
        bool Show([In] [Out] [Optional] ref short Modal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809410)]
        bool ShowGiftCard([In] [Out] [Optional] ref short Modal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809411)]
        bool Save();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809412)]
        bool Load();

        /// <summary>
        /// The VARIANT result arrives as a plain object whose runtime type depends on the COM side,
        /// so callers must test it before casting.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809413)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateGSARExtFile();

        /// <summary>
        /// The getter and setter share DispId 1745027086, so late-bound callers see one SecondaryIP
        /// property.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027086)]
        bool get_SecondaryIP();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027086)]
        void set_SecondaryIP([In] [Out] ref bool p0);

        [DispId(1610809414)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ShowAdvanced([In] [Out] [Optional] ref short Modal);

        [DispId(1610809417)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool RestoreStoreTransFile([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szIndex);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809418)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetResponseError([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szErrorCode);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809419)]
        bool ShowDebit([In] [Out] [Optional] ref short Modal);

        [DispId(1610809420)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ShowEBT([In] [Out] [Optional] ref short Modal);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809421)]
        short GetDebitActiveTID([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szTestTid);

        /// <summary>
        /// Every argument is in/out, so besides the returned string the call may change all five
        /// arguments; read them back afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809422)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ReplaceRetRefNum([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string szResponse, [In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string szNextMessage, [In] [Out] ref short intIndex, [In] [Out] ref short intCounter, [In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szChipSN);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809423)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string RetrieveRRNum([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szChipSN);

        [DispId(1610809424)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string RetrieveEKIndex([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szChipSN);

        [DispId(1610809425)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BuildCKRequest([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szOriginalMsg);

        [DispId(1610809426)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GenerateReceipt();

        /// <summary>
        /// Omitted blnReprint and bFrench become false via DefaultParameterValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809427)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string PrintReceipt([In] [Out] ref short Add, [In] [Out] ref short ReceiptNum, [In] [Out] [Optional] [DefaultParameterValue(false)] ref bool blnReprint, [In] [Out] [Optional] [DefaultParameterValue(false)] ref bool bFrench);
    }
}
