namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    // PccTECKSetupClass
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("A2AB6BED-B408-43D7-8F0F-4C480591BFBF"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class PccTECKSetupClass : _PccTECKSetup, PccTECKSetup
    {
        /// <summary>
        /// Read-Writes the TECACards connection
        /// </summary>
        [DispId(0x68030009)]
        public virtual extern short Connect { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030009)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030009)] [param: In, Out] set; }

        /// <summary>
        /// Read-Writes the use of Dial Backup field
        /// </summary>
        [DispId(0x68030008)]
        public virtual extern bool DialBackup { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030008)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030008)] [param: In, Out] set; }

        /// <summary>
        /// Read-Writes the timeout value
        /// </summary>
        [DispId(0x68030007)]
        public virtual extern string TimeOut { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030007)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030007)] [param: In, Out, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Read-Writes the URL
        /// </summary>
        [DispId(0x68030006)]
        public virtual extern string URL { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030006)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030006)] [param: In, Out, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Read-Writes the COM port
        /// </summary>
        [DispId(0x68030005)]
        public virtual extern string Port { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030005)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030005)] [param: In, Out, MarshalAs(UnmanagedType.BStr)] set; }

        /// <summary>
        /// Displays the property page of the TECKSetup form
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030016)]
        public virtual extern bool Show([Optional, In, Out] ref short Modal);

        /// <summary>
        /// Displays the advanced property page of the TECKSetup form
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030017)]
        public virtual extern bool ShowAdvanced([Optional, In, Out] ref short Modal);

        /// <summary>
        /// Saves the TECK tab properties
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030018)]
        public virtual extern bool Save();

        /// <summary>
        /// Loads the TECK tab properties
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030019)]
        public virtual extern bool Load();
    }

    // PccTMHSetupClass
    [ClassInterface(ClassInterfaceType.None), Guid("FE4229E4-5F88-4905-8EB5-E522D84EF240"), ComImport]
    public class PccTMHSetupClass : _PccTMHSetup, PccTMHSetup
    {
        /// <summary>
        /// Displays the TMHSetup form
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000d)]
        public virtual extern bool Show([Optional, In, Out] ref short Modal);

        /// <summary>
        /// Saves the TMH tab properties
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000e)]
        public virtual extern bool Save();

        /// <summary>
        /// Loads the TMH tab properties
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000f)]
        public virtual extern bool Load();

        /// <summary>
        /// Sets the Information to a variant array to be sent to a TMH object in the TMH dll
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030010)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateTMHExtFile();
    }

    // PccTelmSetupClass
    [ClassInterface(ClassInterfaceType.None), Guid("0A3BB767-BCE7-4499-8ED9-12149F7DABB0"), ComImport]
    public class PccTelmSetupClass : _PccTelmSetup, PccTelmSetup
    {
        /// <summary>
        /// Displays the TELM Setup form
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030016)]
        public virtual extern bool Show([Optional, In, Out] ref short Modal);

        /// <summary>
        /// Saves the TELM tab properties
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030017)]
        public virtual extern bool Save();

        /// <summary>
        /// Loads the TELM tab properties
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030018)]
        public virtual extern bool Load();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030019)]
        public virtual extern bool IsExtendedInfoValid();

        /// <summary>
        /// Sets the Information to a variant array to be sent to a TELM object in the Telm dll
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001a)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateTELMExtFile();
    }

    // PccUsersClass
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("07EA8A51-D726-43C1-BED9-45F770C619A5")]
    public class PccUsersClass : _PccUsers, PccUsers
    {
        /// <summary>
        /// Shows the cashier User Name Maintenance form
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)]
        public virtual extern bool Show([Optional, In, Out] ref short Modal);

        /// <summary>
        /// Cashier User Name property
        /// </summary>
        [DispId(0x68030000)]
        public virtual extern VBA.Collection UserName { [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030000)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(0x68030000)] [param: In, MarshalAs(UnmanagedType.IDispatch)] set; }

        /// <summary>
        /// Determines if the Cashier is allowed to use a particular function (task)
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030004)]
        public virtual extern short UserPermissionAllowed([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szFunction, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szTask, [Optional, DefaultParameterValue(false), In, Out] ref bool i_blnIntegration, [Optional, In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szUser, [Optional, In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szPassword);

        /// <summary>
        /// Writes the action into the user log database when a action is performed
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030005)]
        public virtual extern void WriteUserLog([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szUser, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szTask, [In, Out] ref short i_blnAllowed, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szOverriddenBy, [In, Out] ref short i_intResult, [In, Out] ref short i_intFunction);

        /// <summary>
        /// Valid Strong Password
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030006)]
        public virtual extern bool ValidStrongPassword([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szPassword);

        /// <summary>
        /// Verifies if the inputed password if the cashiers previous password.
        /// True = previous
        /// False = allowed
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030007)]
        public virtual extern bool IsPasswordPrevious([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szPassword, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szCashier);

        /// <summary>
        /// Populates the new password for a cashier along with the date and time provided by the system
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030008)]
        public virtual extern bool PopulatePassword([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szPassword, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szCashier);

        /// <summary>
        /// Reset the password cashier's password
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030009)]
        public virtual extern bool InitialPasswordReset([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szCashier);

        /// <summary>
        /// Tells whether the cashier or support user can use the application or not
        /// based on their password expiration. Password lockout, etc.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000a)]
        public virtual extern bool UserLogon([Optional, In, Out, MarshalAs(UnmanagedType.BStr)] ref string szSupportPassword, [Optional, In, Out, MarshalAs(UnmanagedType.BStr)] ref string szUpgradePassword, [Optional, DefaultParameterValue(false), In, Out] ref bool blnLoggedOff, [Optional, DefaultParameterValue(false), In, Out] ref bool blnSystemRequired);

        /// <summary>
        /// Will reset the cashier selected such that they currently have no
        /// previous passwords, no password, and password expires to null
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000b)]
        public virtual extern void ResetCashier();

        /// <summary>
        /// This function will translate between frequently used action phrases
        /// and the actual permission tables that get stored in the database.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000c)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ConvertActionToPermission([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szAction);

        /// <summary>
        /// IntegrationAddCashiers
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000d)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string IntegrationAddCashiers();

        /// <summary>
        /// Allows the user to change their password
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000e)]
        public virtual extern short ChangePassword();

        /// <summary>
        /// Saves the cashier table in a backup location
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000f)]
        public virtual extern bool CashierBackup([In, Out] ref short i_intFunction, [Optional, In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szCashierName, [Optional, In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szPassword);

        /// <summary>
        /// Restores the cashier table from the backup
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030010)]
        public virtual extern bool RestoreCashierTableFromBackup();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030011)]
        public virtual extern bool IsDatabasePasswordInfoValid();

        /// <summary>
        /// Remove the Cashier from the backup cashier, so when restored, the cashier
        /// is added back into the database.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030012)]
        public virtual extern void RemoveCashierFromBackup([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szCashier);

        /// <summary>
        /// Populates the password date for a cashier according to the date and time provided by the system
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030013)]
        public virtual extern bool PopulatePasswordDate([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szCashier);

        /// <summary>
        /// Removes inactive cashiers
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030014)]
        public virtual extern void RemoveInactiveCashiers();

        /// <summary>
        /// This method converts backwards the permission name stored in
        /// the database to a normal readable name
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030015)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ConvertPermissionName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szPermission);

        /// <summary>
        /// Provides a method of logging out a user currently logged into the PCC.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030016)]
        public virtual extern short LogOutPCC();

        /// <summary>
        /// Deletes a selected cashier
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030017)]
        public virtual extern short DeleteCashier([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szCashier);

        /// <summary>
        /// Re-enables (un-deletes) a cashier such that they are
        /// put back into a state where they can use the application.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030018)]
        public virtual extern short ReenableCashier([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szCashier);

        /// <summary>
        /// UpdateEncryption
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030019)]
        public virtual extern activeCharge.PASSBACKResultType UpdateEncryption();

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001a)]
        public virtual extern activeCharge.PASSBACKResultType EncryptPasswordBackup([In, Out] ref short m_intKeySerialNum, [Optional, DefaultParameterValue(true), In] bool blnNotifyGUI);

        /// <summary>
        /// Resets the Cashier's Populate Password Date
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001c)]
        public virtual extern bool ResetPopulatePasswordDate([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szCashier);
    }

    // PccUtilitiesClass
    [ClassInterface(ClassInterfaceType.None), Guid("550158AA-03AF-4F78-805F-0407AF6189D6"), ComImport]
    public class PccUtilitiesClass : _PccUtilities, PccUtilities
    {
        /// <summary>
        /// Create a backup of the program database file, activeCharge.mdb, as well as the
        /// VersionInfo.ini, JAU MIR, VCL files
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030000)]
        public virtual extern bool BackUp([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Location);

        /// <summary>
        /// Automatically fix a problem with VersionInfo.ini file if one exists
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030001)]
        public virtual extern bool Repair();

        /// <summary>
        /// Shrink the size of the program database file, activeCharge.mdb
        /// NOTE: The database to be compacted must be closed before compacting it!
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030002)]
        public virtual extern bool Compact([Optional, In, Out] ref short Index);

        /// <summary>
        /// Restore the PCC files (activeCharge.mdb, VCL and JAU MIR file) and COM DLLs (activeChargeDLL.dll, PassDLL.dll, CPD400.dll and Prism2000.dll) files
        /// to original location
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030003)]
        public virtual extern bool Restore([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Location);
    }

    // PccVLNKSetupClass
    [ComImport, Guid("B3FFAA1D-2E29-4466-A440-564241AE0B6C"), ClassInterface(ClassInterfaceType.None)]
    public class PccVLNKSetupClass : _PccVLNKSetup, PccVLNKSetup
    {
        /// <summary>
        /// Displays the VLNKSetup form
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030017)]
        public virtual extern bool Show([Optional, In, Out] ref short Modal);

        /// <summary>
        /// Saves the VLNK tab properties
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030018)]
        public virtual extern bool Save();

        /// <summary>
        /// Loads the VLNK tab properties
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030019)]
        public virtual extern bool Load();

        /// <summary>
        /// Sets the VLNKExtFile
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001a)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object CreateVLNKExtFile();

        /// <summary>
        /// Create an INI file to save the advanced verizon setup info
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001b)]
        public virtual extern void CreateVLNKAdvanceFile();

        /// <summary>
        /// Displays the VLNKSetup gc-pin form
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001c)]
        public virtual extern bool ShowGC([Optional, In, Out] ref short Modal);

        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003001d)]
        public virtual extern bool ShowAdvanced([Optional, In, Out] ref short Modal);
    }

    // PccVTECAuthClass
    [ComImport, Guid("CD33C753-6952-4D9E-BBEA-CBAC2F08F0DF"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), ComSourceInterfaces("activeCharge.__PccVTECAuth\0\0")]
    public class PccVTECAuthClass : _PccVTECAuth, PccVTECAuth, __PccVTECAuth_Event
    {
        /// <summary>
        /// Performs proper time out handling for the VTEC transaction processing
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000b)]
        public virtual extern void TimerEvent();

        /// <summary>
        /// Gets the length of a received message
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000d)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ProcessHeaderLength([In, Out, MarshalAs(UnmanagedType.Struct)] ref object strSource, [In, Out, MarshalAs(UnmanagedType.Struct)] ref object blnAdd);

        /// <summary>
        /// Method used by an external client to set the properties
        /// of the VTECS transaction object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000e)]
        public virtual extern bool Send([In, MarshalAs(UnmanagedType.BStr)] string strMsg);

        /// <summary>
        /// Performs various operations when the EVT and received data
        /// are ready to be evaluated.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003000f)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object TransactionComplete([In, Optional, MarshalAs(UnmanagedType.BStr)] string EntireResult);

        [DispId(0x60020009)]
        public virtual extern event PccVTECAuth_ProcessRecordsEventHandler ProcessRecords;

        [DispId(0x6002000a)]
        public virtual extern event PccVTECAuth_ProcessHostDataEventHandler ProcessHostData;
    }
}
