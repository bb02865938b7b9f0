/*
 * Declares the managed view of a COM component's dual gift-card interface, so .NET code can drive
 * the component directly. Request fields go in through paired set_/get_ property methods and Send,
 * and the results come back as BSTR strings, booleans, one integer error code or VARIANTs surfaced
 * as object. The interface keeps no state of its own: every value lives in the COM object behind
 * it. Counts and totals are returned as text rather than numbers, so callers must parse them.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport means there is no managed implementation: a runtime-callable wrapper casts the COM
    /// object to this interface by querying the Guid. A ComImport interface without an
    /// InterfaceType attribute is treated as dual and called through its vtable, so member order
    /// must match the component's type library exactly. Inserting, deleting or reordering members
    /// shifts every later slot and calls the wrong native method. FHidden only hides the interface
    /// from type browsers.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable), Guid("A036C3F2-0DFB-4433-9942-3DBD8A068249")]
    public interface _PCCGiftCard
    {
        /// <summary>
        /// A set_ and get_ pair sharing one DispId is how IDispatch exposes the put and get of a
        /// single property, here Method. The setter takes its value by ref, so it is marshalled in
        /// and copied back out after the call.
        /// </summary>
        [DispId(0x6803002a)]
        void set_Method([In, Out] ref TxnMethodType p0);
        [DispId(0x6803002a)]
        TxnMethodType get_Method();
        [DispId(0x68030027)]
        void set_IndType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030027)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_IndType();
        [DispId(0x68030026)]
        void set_ShiftID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030026)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ShiftID();
        [DispId(0x68030025)]
        void set_LanguageCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030025)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_LanguageCode();
        /// <summary>
        /// In COM interop a bool return is marshalled by default as VARIANT_BOOL, so the
        /// component's -1 or 0 arrives here as true or false.
        /// </summary>
        [DispId(0x6003002b)]
        bool GetCaptured();
        [DispId(0x6003002d)]
        bool PccSysExists();
        /// <summary>
        /// The VARIANT result is unwrapped into object, so its runtime type depends on what the
        /// component puts in it. If FileType is omitted it defaults to TTYPE_INP. Asynchronous has
        /// no explicit default value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x6003002f)]
        object Send([In, Out, Optional] ref bool Asynchronous, [In, Out, Optional, DefaultParameterValue(FileType.TTYPE_INP)] ref FileType FileType);
        /// <summary>
        /// VerifyAmount and VerifyAmount2 occupy separate DispIds and vtable slots even though both
        /// take no arguments and return bool.
        /// </summary>
        [DispId(0x60030030)]
        bool VerifyAmount();
        [DispId(0x60030031)]
        bool VerifyAmount2();
        [DispId(0x60030032)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetErrorDesc();
        /// <summary>
        /// GetErrorDesc and GetErrorCode report failure in two forms, a text description and a
        /// numeric code.
        /// </summary>
        [DispId(0x60030033)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUpdateData();
        [DispId(0x60030034)]
        int GetErrorCode();
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60030035)]
        object Cancel();
        [DispId(0x60030036)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRefNumber();
        [DispId(0x60030037)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetResult();
        [DispId(0x60030038)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRET();
        [DispId(0x60030039)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTI();
        [DispId(0x6003003a)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTicket();
        [DispId(0x6003003b)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTIM();
        [DispId(0x6003003c)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetExp();
        [DispId(0x6003003d)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTransNum();
        [DispId(0x6003003e)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVoidBalance();
        [DispId(0x6003003f)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAuth();
        [DispId(0x60030040)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProcRespCode();
        [DispId(0x60030041)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGiftPin();
        [DispId(0x60030042)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCashBack();
        [DispId(0x60030043)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAmountDue();
        [DispId(0x60030044)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAuthAmount();
        /// <summary>
        /// This and the later Get...Count and Get...TotalAmount methods return BSTRs, not numbers,
        /// so callers must parse them before doing any arithmetic.
        /// </summary>
        [DispId(0x60030045)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSaleCount();
        [DispId(0x60030046)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSaleTotalAmount();
        [DispId(0x60030047)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetActivationCount();
        [DispId(0x60030048)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetActivationTotalAmount();
        [DispId(0x60030049)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCreditCount();
        [DispId(0x6003004a)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCreditTotalAmount();
        [DispId(0x6003004b)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVoidCount();
        [DispId(0x6003004c)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetVoidTotalAmount();
        [DispId(0x6003004d)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAddValueCount();
        [DispId(0x6003004e)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAddValueTotalAmount();
        [DispId(0x6003004f)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTipCount();
        [DispId(0x60030050)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTipTotalAmount();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030051)]
        string GetBalanceTransferCount();
        [DispId(0x60030052)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBalanceTransferTotalAmount();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030053)]
        string GetPointsCount();
        [DispId(0x60030054)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPointsTotalAmount();
        [DispId(0x60030055)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAddPointsCount();
        [DispId(0x60030056)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAddPointsTotalAmount();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030057)]
        string GetMiscMessage();
        [DispId(0x60030058)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTransDateTime();
        /// <summary>
        /// The gift card balance comes back as a string like every other amount here.
        /// GetPointsBalance, further down, returns a separate string.
        /// </summary>
        [DispId(0x60030059)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGiftCardBalance();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003005a)]
        string GetTroutD();
        [DispId(0x6003005b)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUnloadCount();
        [DispId(0x6003005c)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUnloadTotalAmount();
        [DispId(0x6003005d)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCloseCount();
        [DispId(0x6003005e)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCloseTotalAmount();
        [DispId(0x6003005f)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetInquireCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030060)]
        string GetMerchNum();
        /// <summary>
        /// The card checks take the number by ref as a BSTR. ValidCardLength, GetGiftCardType and
        /// VerifyGiftCard each receive it independently, so a caller must pass it to each call that
        /// needs it.
        /// </summary>
        [DispId(0x60030065)]
        bool ValidCardLength([In, Out, MarshalAs(UnmanagedType.BStr)] ref string CardNumber);
        [DispId(0x60030066)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetGiftCardType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string CardNumber);
        [DispId(0x60030067)]
        bool VerifyGiftCard([In, Out, MarshalAs(UnmanagedType.BStr)] ref string CardNumber);
        /// <summary>
        /// ValidIssuer takes an issuer string rather than a card number, in the same by-ref BSTR
        /// form.
        /// </summary>
        [DispId(0x60030068)]
        bool ValidIssuer([In, Out, MarshalAs(UnmanagedType.BStr)] ref string CardIssuer);
        [DispId(0x60030069)]
        bool VerifyMerchantNumber();
        [DispId(0x6003006a)]
        bool VerifyProcessor();
        /// <summary>
        /// DeleteUserFiles returns a VARIANT. Like Send, Cancel and Clear, its result is exposed
        /// only as object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x6003006b)]
        object DeleteUserFiles();
        [DispId(0x6003006d)]
        bool ValidDate();
        [DispId(0x6003006e)]
        bool VerifyExpDate();
        [DispId(0x6003006f)]
        bool VerifyTotalsData();
        /// <summary>
        /// GetXMLResponse returns the response as a single BSTR, and any XML parsing is up to the
        /// caller.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030070)]
        string GetXMLResponse();
        /// <summary>
        /// The TrackI and TableNumber property pairs sit between method slots in the vtable. Their
        /// position is fixed by this declaration order, not by grouping with the other properties
        /// at the top.
        /// </summary>
        [DispId(0x68030003)]
        void set_TrackI([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030003)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TrackI();
        [DispId(0x68030002)]
        void set_TableNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030002)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TableNumber();
        /// <summary>
        /// GetPointsBalance and the Get...Count and Get...TotalAmount methods that follow also
        /// return BSTR text.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030071)]
        string GetPointsBalance();
        [DispId(0x60030072)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPreAuthCount();
        [DispId(0x60030073)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPreAuthTotalAmount();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030074)]
        string GetPostAuthCount();
        [DispId(0x60030075)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPostAuthTotalAmount();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030076)]
        string GetIssuanceCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030077)]
        string GetIssuanceTotalAmount();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030078)]
        string GetDeactivateCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030079)]
        string GetDeactivateTotalAmount();
        [DispId(0x6003007a)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBalanceMergeCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003007b)]
        string GetBalanceMergeTotalAmount();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003007c)]
        string GetBalanceAdjustCount();
        [DispId(0x6003007d)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetBalanceAdjustTotalAmount();
        [DispId(0x6003007e)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetReportLostStolenCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003007f)]
        string GetReportLostStolenTotalAmount();
        [DispId(0x60030080)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCashoutCount();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030081)]
        string GetCashoutTotalAmount();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030082)]
        string GetReactivateCount();
        [DispId(0x60030083)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetReactivateTotalAmount();
        /// <summary>
        /// Clear returns a VARIANT as object. Nothing in this interface shows which properties it
        /// resets.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60030084)]
        object Clear();
        /// <summary>
        /// Both the track data and the processor name are passed by ref as BSTRs, so each must be a
        /// variable. The extracted card number is the string return value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030085)]
        string ExtractCardFromTrackII([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szTrackData, [MarshalAs(UnmanagedType.BStr), In, Out] ref string szProcessor);
        /// <summary>
        /// ExtractExpDateFromTrackII takes the same two by-ref arguments as ExtractCardFromTrackII
        /// and returns the expiry date as a string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030086)]
        string ExtractExpDateFromTrackII([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szTrackData, [MarshalAs(UnmanagedType.BStr), In, Out] ref string szProcessor);
    }
}
