/*
 * Declares COM interfaces so managed code can call setup, user, utility and authorization objects
 * implemented outside .NET. Each interface is marked ComImport with a Guid, so the runtime reaches
 * an existing COM object through that interface ID instead of a managed implementation. Every
 * method is InternalCall with no body, and the runtime marshals each call. Strings cross as BSTRs,
 * object arguments as VARIANTs and [In][Out] ref parameters as values the callee may overwrite.
 * The interfaces share no state here. Any order of calls is up to the COM objects behind them.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    /// <summary>
    /// Show, Save and Load return bool results from the COM side. Declaration order matters: a
    /// ComImport interface maps its methods to COM slots in the order written, so inserting,
    /// removing or reordering members would send calls to the wrong native method.
    /// </summary>
    [ComImport]
    [Guid("C28380C3-BD04-4C65-AB0C-7ECCA1E429FE")]
    [TypeLibType((short)4304)]
    public interface _PccTMHSetup
    {
        /// <summary>
        /// Modal is [Optional] ref, so a C# caller may leave it out or pass it without the ref
        /// keyword. The compiler then supplies a temporary, and any value the callee writes back to
        /// it is discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809357)]
        bool Show([In] [Out] [Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809358)]
        bool Save();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809359)]
        bool Load();
        /// <summary>
        /// The return is marshaled as a VARIANT, so callers get a boxed object whose runtime type
        /// depends on what the COM method puts in it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809360)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateTMHExtFile();
    }

    /// <summary>
    /// Dispatch IDs are scoped to each interface, so this interface reusing numbers seen in
    /// _PccTMHSetup does not make them clash.
    /// </summary>
    [ComImport]
    [TypeLibType((short)4304)]
    [Guid("0858B8C6-E5EA-4DFC-9872-421A012E7E36")]
    public interface _PccTelmSetup
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809366)]
        bool Show([In] [Out] [Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809367)]
        bool Save();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809368)]
        bool Load();
        /// <summary>
        /// IsExtendedInfoValid exists only on this setup interface among the similar ones here. It
        /// returns the COM side's bool verdict with no arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809369)]
        bool IsExtendedInfoValid();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809370)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateTELMExtFile();
    }

    /// <summary>
    /// This is the largest interface here, covering logon, permission checks, password rules,
    /// cashier backup and restore, and encryption of the password backup.
    /// </summary>
    [ComImport]
    [Guid("92F30344-8E59-4288-AD2A-B9855177BCB4")]
    [TypeLibType((short)4304)]
    public interface _PccUsers
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809346)]
        bool Show([In] [Out] [Optional] ref short Modal);
        /// <summary>
        /// get_UserName and set_UserName share one dispatch ID and are marked SpecialName because
        /// they are the two halves of one COM property. They are declared as separate methods, so
        /// C# callers invoke them by those method names.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027072)]
        [return: MarshalAs(UnmanagedType.Interface)]
        VBA.Collection get_UserName();
        /// <summary>
        /// The setter marshals its argument as an IDispatch pointer, so the object passed must be
        /// exposable to COM through IDispatch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [DispId(1745027072)]
        void set_UserName([In] [MarshalAs(UnmanagedType.IDispatch)] object p0);
        /// <summary>
        /// All five parameters are [In][Out] ref, so the COM method may change the caller's
        /// strings. The last three are optional. When i_blnIntegration is omitted, it is sent as
        /// false through its DefaultParameterValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809348)]
        short UserPermissionAllowed([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szFunction, [In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szTask, [In] [Out] [Optional] [DefaultParameterValue(false)] ref bool i_blnIntegration, [In] [Out] [Optional] [MarshalAs(UnmanagedType.BStr)] ref string i_szUser, [In] [Out] [Optional] [MarshalAs(UnmanagedType.BStr)] ref string i_szPassword);
        /// <summary>
        /// Every argument is passed by ref, including the short flags, so the callee can write back
        /// into each one. Callers must supply variables for all six, because none is optional.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809349)]
        void WriteUserLog([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szUser, [In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szTask, [In] [Out] ref short i_blnAllowed, [In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szOverriddenBy, [In] [Out] ref short i_intResult, [In] [Out] ref short i_intFunction);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809350)]
        bool ValidStrongPassword([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szPassword);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809351)]
        bool IsPasswordPrevious([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szPassword, [In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szCashier);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809352)]
        bool PopulatePassword([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szPassword, [In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szCashier);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809353)]
        bool InitialPasswordReset([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szCashier);
        /// <summary>
        /// All four parameters are optional. The two bools default to false when omitted, and any
        /// value the COM side writes to an omitted argument is lost.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809354)]
        bool UserLogon([In] [Out] [Optional] [MarshalAs(UnmanagedType.BStr)] ref string szSupportPassword, [In] [Out] [Optional] [MarshalAs(UnmanagedType.BStr)] ref string szUpgradePassword, [In] [Out] [Optional] [DefaultParameterValue(false)] ref bool blnLoggedOff, [In] [Out] [Optional] [DefaultParameterValue(false)] ref bool blnSystemRequired);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809355)]
        void ResetCashier();
        /// <summary>
        /// The input goes by ref and the converted text comes back as a separately marshaled BSTR
        /// return value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809356)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ConvertActionToPermission([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szAction);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809357)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string IntegrationAddCashiers();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809358)]
        short ChangePassword();
        /// <summary>
        /// i_intFunction is required and picks the backup operation as a short. Cashier name and
        /// password are optional and are omitted for operations that do not use them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809359)]
        bool CashierBackup([In] [Out] ref short i_intFunction, [In] [Out] [Optional] [MarshalAs(UnmanagedType.BStr)] ref string i_szCashierName, [In] [Out] [Optional] [MarshalAs(UnmanagedType.BStr)] ref string i_szPassword);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809360)]
        bool RestoreCashierTableFromBackup();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809361)]
        bool IsDatabasePasswordInfoValid();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809362)]
        void RemoveCashierFromBackup([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szCashier);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809363)]
        bool PopulatePasswordDate([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szCashier);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809364)]
        void RemoveInactiveCashiers();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809365)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ConvertPermissionName([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szPermission);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809366)]
        short LogOutPCC();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809367)]
        short DeleteCashier([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szCashier);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809368)]
        short ReenableCashier([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szCashier);
        /// <summary>
        /// Results come back as a PASSBACKResultType enum value rather than bool, so callers must
        /// check the specific value instead of treating the call as simple success or failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809369)]
        PASSBACKResultType UpdateEncryption();
        /// <summary>
        /// blnNotifyGUI is an [In] value, not ref, with a default of true, so callers that omit it
        /// get the notifying behaviour. m_intKeySerialNum is ref and may be updated by the callee.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809370)]
        PASSBACKResultType EncryptPasswordBackup([In] [Out] ref short m_intKeySerialNum, [In] bool blnNotifyGUI = true);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809372)]
        bool ResetPopulatePasswordDate([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string i_szCashier);
    }

    /// <summary>
    /// Each maintenance call returns bool and takes at most one argument. The Location strings are
    /// ref, so the callee may rewrite the path the caller passed.
    /// </summary>
    [ComImport]
    [TypeLibType((short)4304)]
    [Guid("92A9ADF8-1C83-4659-8A1D-889A4278997F")]
    public interface _PccUtilities
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809344)]
        bool BackUp([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Location);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809345)]
        bool Repair();
        /// <summary>
        /// Index is optional; when omitted the compiler supplies the value itself, so the caller
        /// does not choose which index Compact receives.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809346)]
        bool Compact([In] [Out] [Optional] ref short Index);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809347)]
        bool Restore([In] [Out] [MarshalAs(UnmanagedType.BStr)] ref string Location);
    }

    [ComImport]
    [TypeLibType((short)4304)]
    [Guid("77D8C9FC-28F6-46A4-B562-37FE3A1592D0")]
    public interface _PccVLNKSetup
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809367)]
        bool Show([In] [Out] [Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809368)]
        bool Save();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809369)]
        bool Load();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809370)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateVLNKExtFile();
        /// <summary>
        /// CreateVLNKAdvanceFile returns nothing, unlike CreateVLNKExtFile, so callers get no
        /// VARIANT result or success flag back from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809371)]
        void CreateVLNKAdvanceFile();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809372)]
        bool ShowGC([In] [Out] [Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809373)]
        bool ShowAdvanced([In] [Out] [Optional] ref short Modal);
    }

    [ComImport]
    [Guid("E4354256-7E99-4E51-8CB8-343567720CC6")]
    [TypeLibType((short)4304)]
    public interface _PccVTECAuth
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809355)]
        void TimerEvent();
        /// <summary>
        /// Both arguments are VARIANTs passed by ref, so callers must hold them in object
        /// variables, and the callee may replace either one before the string result returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809357)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ProcessHeaderLength([In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object strSource, [In] [Out] [MarshalAs(UnmanagedType.Struct)] ref object blnAdd);
        /// <summary>
        /// strMsg is in-only, so unlike most methods here the caller's string is never overwritten.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809358)]
        bool Send([In] [MarshalAs(UnmanagedType.BStr)] string strMsg);
        /// <summary>
        /// EntireResult is an optional in-only BSTR, and the result returns as a VARIANT, so
        /// callers must inspect the boxed type before using it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809359)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object TransactionComplete([In] [Optional] [MarshalAs(UnmanagedType.BStr)] string EntireResult);
    }

    [ComImport]
    [TypeLibType((short)4304)]
    [Guid("7F05AF73-B43B-4E87-B1E7-7678FBCF552C")]
    public interface _PccVTECSetup
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809375)]
        bool Show([In] [Out] [Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809376)]
        bool ShowAdvanced([In] [Out] [Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809377)]
        bool Save();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809378)]
        bool Load();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809379)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object CreateVTECExtFile();
        /// <summary>
        /// Like the VLNK interface, this one pairs a VARIANT-returning ext-file method with a void
        /// advance-file method and adds ShowGC with the same optional Modal pattern.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809380)]
        void CreateVTECAdvanceFile();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809381)]
        bool ShowGC([In] [Out] [Optional] ref short Modal);
    }
}
