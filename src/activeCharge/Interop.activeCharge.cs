/*
 * Declares COM interfaces through which managed code calls a component's settlement, gift
 * settlement, system and setup objects. The runtime routes every call to the COM object that
 * implements the interface identified by its Guid. These interfaces are dual, so managed calls go
 * through vtable slots in the order the members are declared, while late-bound callers use the
 * DispId values. Most actions return a bool or a VARIANT, and the two settlement interfaces expose
 * GetErrorCode and GetErrorDesc as separate calls.
 */
namespace activeCharge {
    using System.Runtime.InteropServices;
    using System;

    /// <summary>
    /// The Guid and DispIds must match the component's registered type library. ComImport stops the
    /// runtime from producing its own COM definition. Adding, removing or reordering members shifts
    /// the vtable slots, and calls then land on the wrong method.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("B7436520-F6A9-4C67-A73D-4DF9C641E88E")]
    [ComImport()]
    public interface _PccSettle {
        
        [DispId(1610809367)]
        void Clear();
        
        [DispId(1610809368)]
        void ClearResponse();
        
        /// <summary>
        /// Both record-type strings are BSTRs passed by reference, so callers pass variables and
        /// read them back after the call. The bool flags default to false, except blnPOSData, which
        /// defaults to true. blnCardLevelResults and blnFSA are Optional with no explicit default.
        /// </summary>
        [DispId(1610809372)]
        void GetVitalRecordTypes(
            [In, Out, Optional, MarshalAs(UnmanagedType.BStr)] ref string strPrimaryRecordType,
            [In, Out, Optional, MarshalAs(UnmanagedType.BStr)] ref string strSecondaryRecordType,
            [In, Optional, DefaultParameterValue(false)] bool blnPCard,
            [In, Optional, DefaultParameterValue(false)] bool blnIncludeGroup30,
            [In, Optional, DefaultParameterValue(false)] bool blnBillPay,
            [In, Optional, DefaultParameterValue(false)] bool blnLevel3,
            [In, Optional, DefaultParameterValue(false)] bool blnDebit,
            [In, Optional, DefaultParameterValue(false)] bool blnEBT,
            [In, Optional, DefaultParameterValue(false)] bool blnCashBack,
            [In, Optional, MarshalAs(UnmanagedType.BStr)] string strCardType,
            [In, Optional, DefaultParameterValue(true)] bool blnPOSData,
            [In, Optional] bool blnCardLevelResults,
            [In, Optional] bool blnFSA);
        
        /// <summary>
        /// BatchNumber travels as a VARIANT by reference (UnmanagedType.Struct on object), so the
        /// callee can write back a value of a different type. BatchFormLoaded is also read back.
        /// </summary>
        [DispId(1610809391)]
        bool GetBatchTotal([In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object BatchNumber, [In, Out, Optional] ref bool BatchFormLoaded);
        
        /// <summary>
        /// GetErrorCode and GetErrorDesc take no arguments, so what they report comes from state
        /// kept on the COM object between calls.
        /// </summary>
        [DispId(1610809392)]
        int GetErrorCode();
        
        [DispId(1610809393)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetErrorDesc();
        
        [DispId(1610809394)]
        bool SettleBatch();
        
        /// <summary>
        /// The result is a VARIANT marshaled to object, and the signature fixes no type. Check its
        /// runtime type before casting.
        /// </summary>
        [DispId(1610809399)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Cancel();
        
        [DispId(1610809410)]
        void WriteVisaKSettleDB();
        
        /// <summary>
        /// Processor and TID are BSTRs by reference, so literals can't be passed and the callee may
        /// replace either value. The same signature repeats for each Create...SettleFile method
        /// below.
        /// </summary>
        [DispId(1610809411)]
        void CreateVISAKSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        
        /// <summary>
        /// Num is a 16-bit short, so only values from -32768 to 32767 fit. DELETE and Proc are also
        /// passed by reference.
        /// </summary>
        [DispId(1610809412)]
        void UpdateSettleDB([In, Out] ref short Num, [In, Out] ref bool DELETE, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string Proc);
        
        [DispId(1610809413)]
        void WriteFDCSettleDB();
        
        [DispId(1610809414)]
        void CreateFDCSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        
        [DispId(1610809415)]
        void WriteNOVASettleDB();
        
        [DispId(1610809416)]
        void CreateNOVASettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        
        [DispId(1610809417)]
        void WriteCESSettleDB();
        
        [DispId(1610809418)]
        void CreateCESSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        
        [DispId(1610809419)]
        void WriteNBSettleDB();
        
        [DispId(1610809420)]
        void CreateNBSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        
        [DispId(1610809421)]
        void WriteFDCNSettleDB();
        
        [DispId(1610809422)]
        void CreateFDCNSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        
        [DispId(1610809423)]
        void WriteTELMSettleDB();
        
        [DispId(1610809424)]
        void CreateTELMSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        
        [DispId(1610809425)]
        void WriteNPCSettleDB();
        
        [DispId(1610809426)]
        void CreateNPCSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        
        [DispId(1610809427)]
        void WriteNVUSSettleDB();
        
        [DispId(1610809428)]
        void CreateNVUSSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        
        [DispId(1610809429)]
        void WriteGSARSettleDB();
        
        [DispId(1610809430)]
        void CreateGSARSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        
        [DispId(1610809431)]
        void WriteNDCSettleDB();
        
        [DispId(1610809432)]
        void CreateNDCSettleFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string Processor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string TID);
        
        [DispId(1610809435)]
        bool CreateAmexSettleFile();
        
        [DispId(1610809436)]
        bool WriteAmexSettleRecord();
        
        [DispId(1610809437)]
        bool CloseAmexSettleFile();
        
        [DispId(1610809443)]
        bool SettleAmex();
        
        [DispId(1610809444)]
        bool GetAmexBatchTotal();
        
        /// <summary>
        /// intRecLen and blnUpdateEnc are C# optional parameters, so callers that omit them send 0
        /// and false. strFileName is input only.
        /// </summary>
        [DispId(1610809449)]
        bool EncryptSettleFile([In, MarshalAs(UnmanagedType.BStr)] string strFileName, [In] short intRecLen = 0, [In] bool blnUpdateEnc = false);
        
        /// <summary>
        /// blnAMEX is an in/out reference defaulting to false. A caller that supplies a variable
        /// reads back whatever the component leaves in it.
        /// </summary>
        [DispId(1610809450)]
        bool DecryptSettleFile([In, MarshalAs(UnmanagedType.BStr)] string strFileName, [In, Out, Optional, DefaultParameterValue(false)] ref bool blnAMEX);
        
        /// <summary>
        /// blnUpdateEnc defaults to true here, unlike the false default on EncryptSettleFile and
        /// EncrypttoFile.
        /// </summary>
        [DispId(1610809451)]
        bool EncryptAmexArchiveBatches([In] bool blnUpdateEnc = true);
        
        [DispId(1610809463)]
        void BuildAmexSettleTADRecordWrapper();
        
        /// <summary>
        /// The batch number is a string by reference in these four methods. GetBatchTotal takes a
        /// VARIANT instead, and the gift interface takes a short.
        /// </summary>
        [DispId(1610809465)]
        bool ReverseAMEXBatch([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szBatchNumber);
        
        [DispId(1610809466)]
        bool ResubmitAMEXBatch([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szBatchNumber);
        
        [DispId(1610809467)]
        bool GetResultsAMEXBatch([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szBatchNumber);
        
        [DispId(1610809468)]
        bool FinalizeAMEXBatch([In, Out, MarshalAs(UnmanagedType.BStr)] ref string i_szBatchNumber);
        
        [DispId(1610809474)]
        bool DecrypttoSArray();
        
        /// <summary>
        /// sArray is marshaled as a SAFEARRAY in both directions, so the array seen after the call
        /// may differ from the one passed in. iRecLen and bUpdateEnc default to 0 and false.
        /// </summary>
        [DispId(1610809475)]
        bool EncrypttoFile([In, MarshalAs(UnmanagedType.BStr)] string sFileName, [In, Out] ref Array sArray, [In] short iRecLen = 0, [In] bool bUpdateEnc = false);
    }
    
    /// <summary>
    /// DispIds are scoped per interface, so numbers can repeat across interfaces: 1610809367 is
    /// Clear on _PccSettle and ShowAdvanced on _PccTECKSetup. This interface's vtable order must
    /// likewise stay as declared.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("0C6C363E-4793-4561-8EB4-88D277AA04C8")]
    [ComImport()]
    public interface _PccSettleGift {
        
        [DispId(1610809355)]
        void Clear();
        
        /// <summary>
        /// intBatchNumber is a short, so a batch number above 32767 can't be passed through this
        /// interface.
        /// </summary>
        [DispId(1610809358)]
        bool GetBatchTotal([In, Out, Optional] ref short intBatchNumber);
        
        [DispId(1610809359)]
        int GetErrorCode();
        
        [DispId(1610809360)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetErrorDesc();
        
        [DispId(1610809361)]
        bool SettleBatch();
        
        [DispId(1610809362)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Cancel();
        
        /// <summary>
        /// Both strings go in and come back by reference, and the result is a 16-bit short.
        /// </summary>
        [DispId(1610809364)]
        short GetGiftTIDSeqNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szTID, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string szPro);
    }
    
    /// <summary>
    /// Three of its five methods return VARIANTs marshaled to object. Only GetMerchNum and
    /// PccSysExists have fixed result types.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("AA121F9D-394D-4F57-846C-C523FE4FC425")]
    [ComImport()]
    public interface _PccSystem {
        
        [DispId(1610809373)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMerchNum();
        
        [DispId(1610809376)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DeleteUserFiles();
        
        [DispId(1610809377)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Cancel();
        
        [DispId(1610809378)]
        bool PccSysExists();
        
        /// <summary>
        /// Asynchronous is an optional bool passed by reference. Omitting it sends no value, and
        /// the result's type isn't fixed by the signature.
        /// </summary>
        [DispId(1610809379)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Send([In, Out, Optional] ref bool Asynchronous);
    }
    
    /// <summary>
    /// Each COM property appears as a get_ and set_ pair sharing one DispId, because the interface
    /// is imported as plain methods, not C# properties. The pair order differs between properties
    /// (get first for Connect, set first for the others) and must stay as declared to keep vtable
    /// slots aligned.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [Guid("DAFC3FFD-FEC2-4AC1-9139-641675A19125")]
    [ComImport()]
    public interface _PccTECKSetup {
        
        [DispId(1745027081)]
        short get_Connect();
        
        /// <summary>
        /// Setters take the value by reference, so even a plain assignment needs a variable, for
        /// example short c = 1; set_Connect(ref c).
        /// </summary>
        [DispId(1745027081)]
        void set_Connect([In, Out] ref short value);
        
        [DispId(1745027080)]
        void set_DialBackup([In, Out] ref bool value);
        
        [DispId(1745027080)]
        bool get_DialBackup();
        
        /// <summary>
        /// TimeOut and Port are BSTR strings, so a value such as 30 or 8080 is passed as the text
        /// "30" or "8080".
        /// </summary>
        [DispId(1745027079)]
        void set_TimeOut([In, Out, MarshalAs(UnmanagedType.BStr)] ref string value);
        
        [DispId(1745027079)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TimeOut();
        
        [DispId(1745027078)]
        void set_URL([In, Out, MarshalAs(UnmanagedType.BStr)] ref string value);
        
        [DispId(1745027078)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_URL();
        
        [DispId(1745027077)]
        void set_Port([In, Out, MarshalAs(UnmanagedType.BStr)] ref string value);
        
        [DispId(1745027077)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Port();
        
        /// <summary>
        /// Modal is an optional short by reference, and ShowAdvanced below takes the same form.
        /// </summary>
        [DispId(1610809366)]
        bool Show([In, Out, Optional] ref short Modal);
        
        [DispId(1610809367)]
        bool ShowAdvanced([In, Out, Optional] ref short Modal);
        
        /// <summary>
        /// Save and Load take no arguments and report only success as a bool. Whatever they write
        /// or read is held on the component side.
        /// </summary>
        [DispId(1610809368)]
        bool Save();
        
        [DispId(1610809369)]
        bool Load();
    }
}
