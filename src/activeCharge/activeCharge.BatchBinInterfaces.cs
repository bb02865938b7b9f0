/*
 * Declares eight COM dual interfaces through which managed code calls objects implemented outside
 * .NET. No member has a body: each is marked InternalCall, and the runtime routes the call into
 * the COM object. Casting a COM object reference to one of these interfaces makes the runtime
 * request it by its Guid, and a refused request surfaces as an InvalidCastException. Early-bound
 * calls use the vtable slot fixed by each member's position, and late-bound calls use its DispId.
 * Property accessors appear as get_/set_ method pairs that share one DispId, and most arguments
 * are passed by reference, so the COM side may overwrite the caller's variables.
 */
namespace activeCharge {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using VBA;

    /// <summary>
    /// Member order must match the COM interface layout, because early-bound calls use vtable slots
    /// assigned in declaration order after the seven IUnknown and IDispatch methods. Moving, adding
    /// or removing a member shifts every later slot, including seemingly arbitrary orders such as
    /// set_BatchCloseType before get_BatchCloseType.
    /// </summary>
    [ComImport]
    [Guid("CF071D87-DDD5-4067-B6E7-C39EEDDFCB4E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(4304)]
    public interface _PccBatch {
        /// <summary>
        /// get_HangUpDelay and set_HangUpDelay share DispId 1745027115 because they are the two
        /// accessors of one COM property. The setter takes its value by reference, so anything the
        /// COM side writes back lands in the caller's variable.
        /// </summary>
        [DispId(1745027115)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        short get_HangUpDelay();
        [DispId(1745027115)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_HangUpDelay([In][Out] ref short value);
        [DispId(1745027114)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_BatchCloseType([In][Out] ref byte value);
        [DispId(1745027114)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        byte get_BatchCloseType();
        /// <summary>
        /// The VARIANT result arrives as a plain object, which is null for an empty variant, so
        /// callers must check its runtime type before using it.
        /// </summary>
        [DispId(1610809393)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        System.Object Cancel();
        [DispId(1610809398)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetErrorCode();
        [DispId(1610809399)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetErrorDesc();
        /// <summary>
        /// The setter passes the BSTR by reference, so a string assigned by the COM side replaces
        /// the caller's string on return.
        /// </summary>
        [DispId(1745027082)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_SplitProcessor([MarshalAs(UnmanagedType.BStr), In, Out] ref string value);
        [DispId(1745027082)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SplitProcessor();
        /// <summary>
        /// bool results on these COM interfaces are marshalled from COM booleans by default, and
        /// each batch method reports its outcome only through this value.
        /// </summary>
        [DispId(1610809400)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool BatchFunction();
        [DispId(1610809405)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool BancTecBatch();
        [DispId(1610809406)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool CCRDBatch();
        [DispId(1610809408)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool AmexBatch();
        [DispId(1610809412)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool BPASBatch();
        /// <summary>
        /// Msg and Resp are SAFEARRAYs passed by reference, so the COM side may replace either
        /// array, including its length and element type. MsgNum, szProcessor and intActiveID are
        /// written back in the same way, so callers should read all five variables after the call.
        /// </summary>
        [DispId(1610809413)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void BPASTCPBatchCall([In] [Out] ref Array Msg, [In] [Out] ref Array Resp, [In] [Out] ref short MsgNum, [MarshalAs(UnmanagedType.BStr), In, Out] ref string szProcessor, [In] [Out] ref short intActiveID);
    }
    /// <summary>
    /// The same slot-order rule applies here. get_FleetCard and get_IsFsaCardType are parameterized
    /// property getters whose string argument is [In] only, so nothing is copied back into it.
    /// </summary>
    [ComImport]
    [Guid("9CF94624-9A6E-43CD-AC7A-3BAB025CE81F")]
    [TypeLibType(4304)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _PccBin {
        [DispId(1745027078)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool get_FleetCard([MarshalAs(UnmanagedType.BStr), In] string i_szCard);
        /// <summary>
        /// Other, VS and MC each pair a setter that accepts any object, marshalled as IDispatch,
        /// with a getter typed as VBA.Collection. The managed side performs no type check on the
        /// value being set.
        /// </summary>
        [DispId(1745027076)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_Other([MarshalAs(UnmanagedType.IDispatch), In] object value);
        [DispId(1745027076)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        VBA.Collection get_Other();
        [DispId(1745027075)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_VS([MarshalAs(UnmanagedType.IDispatch), In] object value);
        [DispId(1745027075)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        VBA.Collection get_VS();
        [DispId(1745027074)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_MC([MarshalAs(UnmanagedType.IDispatch), In] object value);
        [DispId(1745027074)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        VBA.Collection get_MC();
        /// <summary>
        /// Modal is optional and passed by reference, so the COM side may write a value back into
        /// it.
        /// </summary>
        [DispId(1610809354)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Show([In][Out][Optional] ref short Modal);
        [DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Save();
        [DispId(1610809356)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Load();
        [DispId(1745027072)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool get_IsFsaCardType([MarshalAs(UnmanagedType.BStr), In] string strCard);
    }
    /// <summary>
    /// Show, ShowAdvanced, Save and Load recur across the setup interfaces with different DispIds.
    /// DispIds are scoped to a single interface, so numbers repeated across interfaces in this file
    /// do not clash.
    /// </summary>
    [ComImport]
    [Guid("B7C1E940-B109-4895-9CDF-0B9D0FB56A9C")]
    [TypeLibType(4304)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _PccCESSetup {
        [DispId(1610809378)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Show([In][Out][Optional] ref short Modal);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809379)]
        bool ShowAdvanced([In][Out][Optional] ref short Modal);
        [DispId(1610809380)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Save();
        [DispId(1610809381)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Load();
        /// <summary>
        /// Both Create methods return VARIANTs, so the managed object may be null when the COM side
        /// returns an empty variant.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1610809386)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object CreateCESExtFile();
        [DispId(1610809387)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object CreateCESAdvanceFile();
    }
    /// <summary>
    /// The same slot-order rule applies to this interface, which has the longest member list in the
    /// file.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(4304)]
    [Guid("C0A5FD89-AFF9-402F-9816-D753F983E13F")]
    public interface _PccCFNASetup {
        [DispId(1610809360)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Show([Optional][In][Out] ref short Modal);
        [DispId(1610809361)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ShowAdvanced([Optional][In][Out] ref short Modal);
        [DispId(1610809362)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Save();
        [DispId(1610809363)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Load();
        /// <summary>
        /// Both arguments are in/out, so the caller's action string and flag may differ after the
        /// call, and the method also yields a VARIANT.
        /// </summary>
        [DispId(1610809364)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object SetTextBoxes([MarshalAs(UnmanagedType.BStr), In, Out] ref string i_szAction, [In][Out] ref bool i_blnFirst);
        /// <summary>
        /// The five trailing parameters are optional, by-reference values. Positional order matters
        /// for late-bound callers, and the COM side can change any flag or number it receives.
        /// </summary>
        [DispId(1610809365)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object SetTabs([In][Out] ref bool i_blnFirst, [MarshalAs(UnmanagedType.BStr), In, Out] ref string i_szAction, [Optional][In][Out] ref bool i_blnReadingKBSwipe, [Optional][In][Out] ref short i_intTrack, [Optional][In][Out] ref bool i_blnStart, [Optional][In][Out] ref short i_intReaderType, [Optional][In][Out] ref bool i_blnClearInfo);
        /// <summary>
        /// Msg and CallFlag are both written back, so the built message is available in the
        /// caller's string variable after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809366)]
        void BuildMsg([MarshalAs(UnmanagedType.BStr), In, Out] ref string Msg, [In][Out] ref short CallFlag);
        [DispId(1610809367)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void PccDecode([MarshalAs(UnmanagedType.BStr), In, Out] ref string i_szProcessor, [MarshalAs(UnmanagedType.BStr), In, Out] ref string i_szResponse);
        /// <summary>
        /// All three arguments are VARIANTs passed by reference, so each can carry any type in
        /// either direction and may come back holding a different type.
        /// </summary>
        [DispId(1610809368)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void VoidCFNA([In][Out] [MarshalAs(UnmanagedType.Struct)] ref object Action, [In][Out] [MarshalAs(UnmanagedType.Struct)] ref object Result, [In][Out] [MarshalAs(UnmanagedType.Struct)] ref object i_szSeqNum);
        /// <summary>
        /// i_szMsg is a SAFEARRAY passed by reference, so the array itself, not only its contents,
        /// may be replaced.
        /// </summary>
        [DispId(1610809369)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object BuildSettleRecords([In][Out] ref Array i_szMsg, [MarshalAs(UnmanagedType.BStr), In, Out] ref string i_szFileName);
        /// <summary>
        /// Message, Response and WriteFile are each in/out, so Response is read from the caller's
        /// variable once the call returns.
        /// </summary>
        [DispId(1610809370)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void ProcessCall([MarshalAs(UnmanagedType.BStr), In, Out] ref string Message, [MarshalAs(UnmanagedType.BStr), In, Out] ref string Response, [In][Out] ref short WriteFile);
        [DispId(1610809371)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool RestoreStoreTransFile([MarshalAs(UnmanagedType.BStr), In, Out] ref string i_szIndex);
        /// <summary>
        /// DefaultParameterValue supplies false for blnReprint when the caller omits it. Add and
        /// ReceiptNum are required and may be updated by the COM side.
        /// </summary>
        [DispId(1610809372)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object PrintReceipt([In][Out] ref short Add, [In][Out] ref short ReceiptNum, [Optional, DefaultParameterValue(false), In, Out] ref bool blnReprint);
        /// <summary>
        /// Returns a separate BSTR, and because i_szResponse is also passed by reference, the input
        /// variable may change as well.
        /// </summary>
        [DispId(1610809373)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        string MaskResponse([MarshalAs(UnmanagedType.BStr), In, Out] ref string i_szResponse);
    }
    /// <summary>
    /// Send and TransactionComplete take their strings as [In] only, so, unlike most members in
    /// this file, the caller's string is never overwritten. EntireResult may be omitted.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(4304)]
    [Guid("EBE51EB3-EFFB-4D91-9577-B0A464D4535E")]
    public interface _PccCHSTAuth {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809355)]
        void TimerEvent();
        /// <summary>
        /// Both arguments are VARIANTs passed by reference, while the result comes back as a BSTR
        /// string.
        /// </summary>
        [DispId(1610809357)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ProcessHeaderLength([In][Out] [MarshalAs(UnmanagedType.Struct)] ref object strSource, [In][Out] [MarshalAs(UnmanagedType.Struct)] ref object blnAdd);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809358)]
        bool Send([MarshalAs(UnmanagedType.BStr), In] string strMsg);
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(1610809359)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object TransactionComplete([Optional][MarshalAs(UnmanagedType.BStr), In] string EntireResult);
    }
    /// <summary>
    /// This interface holds a single method, so its one early-bound slot comes directly after the
    /// seven IUnknown and IDispatch methods.
    /// </summary>
    [ComImport]
    [TypeLibType(4304)]
    [Guid("F4124033-9449-40E1-91F0-C90649E23FE7")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface _PccCallBack {
        [DispId(1610809344)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object CallBack();
    }
    /// <summary>
    /// The DataWaiting getter and setter share DispId 1745027072 and exchange a VARIANT. The setter
    /// takes it by reference, so the caller's object variable may be replaced.
    /// </summary>
    [ComImport]
    [TypeLibType(4304)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("20747BAE-D1B8-4906-A6CF-3A6FBBE95C1D")]
    public interface _PccCardReader {
        [DispId(1610809349)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ReceiveData();
        [DispId(1610809350)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ParseData([MarshalAs(UnmanagedType.BStr), In] string InString);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809351)]
        bool Initialize();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809352)]
        bool ClosePort();
        [DispId(1745027072)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        object get_DataWaiting();
        [DispId(1745027072)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void set_DataWaiting([In][Out] [MarshalAs(UnmanagedType.Struct)] ref object value);
        [DispId(1610809353)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object ClearData();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809354)]
        bool OpenPort();
        [DispId(1610809355)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateCrReaderFile();
    }
    /// <summary>
    /// ValidateTotalsDate passes both szDate and szAction by reference and reports its verdict as a
    /// bool, so either string may be changed on return.
    /// </summary>
    [ComImport]
    [Guid("A029BCBB-350A-4352-818A-C892C29934FC")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [TypeLibType(4304)]
    public interface _PccCcrdSetup {
        [DispId(1610809367)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Show([In][Out][Optional] ref short Modal);
        [DispId(1610809368)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ShowAdvanced([Optional][In][Out] ref short Modal);
        [DispId(1610809369)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ShowGC([Optional][In][Out] ref short Modal);
        [DispId(1610809370)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool Save();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809371)]
        bool Load();
        [DispId(1610809373)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateCCRDAdvanceFile();
        [DispId(1610809374)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateCCRDExtFile();
        [DispId(1610809375)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool ValidateTotalsDate([MarshalAs(UnmanagedType.BStr), In, Out] ref string szDate, [MarshalAs(UnmanagedType.BStr), In, Out] ref string szAction);
    }
}
