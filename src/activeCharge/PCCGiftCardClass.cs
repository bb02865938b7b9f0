/*
 * Declares a managed proxy for a COM gift-card component, so .NET code can create it and call into
 * it as if it were an ordinary class. Every member is an extern method with no managed body, and
 * the runtime forwards each call to the COM object by its dispatch id. Strings cross the boundary
 * as BSTRs and object results as VARIANTs. Inputs reach the component through property setters and
 * by-reference arguments. The many parameterless Get methods return values from state held inside
 * the COM object, so what they return depends on earlier calls made on the same instance.
 */
namespace activeCharge
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport makes `new PCCGiftCardClass()` ask COM to create the object registered under this
    /// Guid instead of running managed construction, so creation fails unless the component is
    /// registered on the machine. ClassInterfaceType.None stops an automatic class interface from
    /// being generated, so callers reach members through the implemented interfaces. The
    /// ComSourceInterfaces string is a list of event interface names: each name ends in a null
    /// character and the list ends with an extra one.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("0DC23428-97DF-42D0-B8A8-8D0F1314F8BD"), TypeLibType(TypeLibTypeFlags.FCanCreate), ComSourceInterfaces("activeCharge.__PCCGiftCard\0\0")]
    public class PCCGiftCardClass : _PCCGiftCard, PCCGiftCard, __PCCGiftCard_Event
    {
        /// <summary>
        /// Setter half of the Method property; SpecialName marks it as an accessor rather than a
        /// plain method. The enum is passed by ref with In and Out, so the value goes to the
        /// component and whatever the component leaves there is copied back into the caller's
        /// variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName, DispId(0x6803002A)]
        public virtual extern void set_Method([In, Out] ref TxnMethodType p0);
        /// <summary>
        /// Shares its DispId with set_Method. COM binds a getter and a setter to the same property
        /// only through a shared dispatch id, so changing the id on one side would split them into
        /// two unrelated members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName, DispId(0x6803002A)]
        public virtual extern TxnMethodType get_Method();
        /// <summary>
        /// String properties take their value by ref as a BSTR, so callers must pass a variable
        /// rather than a literal, and the component may overwrite that variable when the call
        /// returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName, DispId(0x68030027)]
        public virtual extern void set_IndType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// The returned BSTR is converted into a new managed string, and the interop marshaler
        /// frees the unmanaged copy after the conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName, DispId(0x68030027)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_IndType();
        /// <summary>
        /// Same by-ref BSTR setter pattern as IndType, paired with get_ShiftID through their shared
        /// dispatch id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName, DispId(0x68030026)]
        public virtual extern void set_ShiftID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName, DispId(0x68030026)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ShiftID();
        /// <summary>
        /// Same by-ref BSTR setter pattern, paired with get_LanguageCode through their shared
        /// dispatch id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName, DispId(0x68030025)]
        public virtual extern void set_LanguageCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName, DispId(0x68030025)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_LanguageCode();
        /// <summary>
        /// Takes no input, so its answer comes only from state already held by the component
        /// instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003002B)]
        public virtual extern bool GetCaptured();
        /// <summary>
        /// Also a parameterless check; the bool result is whatever the component returns, with no
        /// managed logic in between.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003002D)]
        public virtual extern bool PccSysExists();
        /// <summary>
        /// The result is declared as a VARIANT (UnmanagedType.Struct on an object return), so the
        /// caller receives a boxed value whose runtime type the component chooses; inspect it
        /// before use. Both arguments are Optional and passed by ref. When a caller that honors
        /// DefaultParameterValue omits FileType, TTYPE_INP is supplied.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x6003002F)]
        public virtual extern object Send([In, Out, Optional] ref bool Asynchronous, [In, Out, Optional, DefaultParameterValue(activeCharge.FileType.TTYPE_INP)] ref FileType FileType);
        /// <summary>
        /// Has no parameters, so it checks amounts the component already holds rather than a value
        /// passed with this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030030)]
        public virtual extern bool VerifyAmount();
        /// <summary>
        /// A separate dispatch id from VerifyAmount, so the two calls reach different component
        /// methods even though neither takes arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030031)]
        public virtual extern bool VerifyAmount2();
        /// <summary>
        /// Description text comes back as a BSTR converted to a managed string; nothing here maps
        /// it to or from the numeric code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030032)]
        public virtual extern string GetErrorDesc();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030033)]
        public virtual extern string GetUpdateData();
        /// <summary>
        /// Returns a plain int with no marshaling attribute, so it crosses as a 32-bit integer
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030034)]
        public virtual extern int GetErrorCode();
        /// <summary>
        /// Like Send, returns a VARIANT as object, so its result has no fixed managed type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60030035)]
        public virtual extern object Cancel();
        /// <summary>
        /// The getters from here onward take no arguments and return component-side values as
        /// strings. This holds even where a name reads like a number, amount or date, so callers
        /// parse the text themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030036)]
        public virtual extern string GetRefNumber();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030037)]
        public virtual extern string GetResult();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030038)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetRET();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030039)]
        public virtual extern string GetTI();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003003A)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTicket();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003003B)]
        public virtual extern string GetTIM();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003003C)]
        public virtual extern string GetExp();
        /// <summary>
        /// Returned as text; any numeric use requires parsing by the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003003D)]
        public virtual extern string GetTransNum();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003003E)]
        public virtual extern string GetVoidBalance();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003003F)]
        public virtual extern string GetAuth();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030040)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetProcRespCode();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030041)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetGiftPin();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030042)]
        public virtual extern string GetCashBack();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030043)]
        public virtual extern string GetAmountDue();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030044)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAuthAmount();
        /// <summary>
        /// Counts and totals come back as strings, each count immediately followed by its total on
        /// the next dispatch id. Nothing here converts or validates them, so parsing code must cope
        /// with whatever text the component produces.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030045)]
        public virtual extern string GetSaleCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030046)]
        public virtual extern string GetSaleTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030047)]
        public virtual extern string GetActivationCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030048)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetActivationTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030049)]
        public virtual extern string GetCreditCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003004A)]
        public virtual extern string GetCreditTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003004B)]
        public virtual extern string GetVoidCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003004C)]
        public virtual extern string GetVoidTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003004D)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAddValueCount();
        /// <summary>
        /// Same string-returning count and total pattern as the getters above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003004E)]
        public virtual extern string GetAddValueTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003004F)]
        public virtual extern string GetTipCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030050)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTipTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030051)]
        public virtual extern string GetBalanceTransferCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030052)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetBalanceTransferTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030053)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetPointsCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030054)]
        public virtual extern string GetPointsTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030055)]
        public virtual extern string GetAddPointsCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030056)]
        public virtual extern string GetAddPointsTotalAmount();
        /// <summary>
        /// Free-form text from the component, passed through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030057)]
        public virtual extern string GetMiscMessage();
        /// <summary>
        /// The date and time arrive as a string; its format is whatever the component writes, since
        /// no conversion happens here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030058)]
        public virtual extern string GetTransDateTime();
        /// <summary>
        /// The balance is returned as a string, so arithmetic on it requires parsing first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030059)]
        public virtual extern string GetGiftCardBalance();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003005A)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTroutD();
        /// <summary>
        /// Same count and total string pair as the earlier totals getters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003005B)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetUnloadCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003005C)]
        public virtual extern string GetUnloadTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003005D)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCloseCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003005E)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCloseTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003005F)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetInquireCount();
        /// <summary>
        /// Read back from the component as a string with no argument, so it reflects the instance's
        /// current state.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030060)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetMerchNum();
        /// <summary>
        /// The card number is passed by ref, so the component can rewrite the caller's string; pass
        /// a copy if the original must stay unchanged. The same by-ref rule holds for
        /// GetGiftCardType and VerifyGiftCard below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030065)]
        public virtual extern bool ValidCardLength([In, Out, MarshalAs(UnmanagedType.BStr)] ref string CardNumber);
        /// <summary>
        /// Returns the card type as a string, derived by the component from the number passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030066)]
        public virtual extern string GetGiftCardType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string CardNumber);
        /// <summary>
        /// Result is a bool computed in the component from the by-ref card number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030067)]
        public virtual extern bool VerifyGiftCard([In, Out, MarshalAs(UnmanagedType.BStr)] ref string CardNumber);
        /// <summary>
        /// Takes an issuer string rather than a card number, but the same by-ref rule applies: the
        /// caller's variable may change.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030068)]
        public virtual extern bool ValidIssuer([In, Out, MarshalAs(UnmanagedType.BStr)] ref string CardIssuer);
        /// <summary>
        /// Parameterless, so it checks a value already held by this instance rather than one passed
        /// in.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030069)]
        public virtual extern bool VerifyMerchantNumber();
        /// <summary>
        /// Also parameterless; checks component-side state.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003006A)]
        public virtual extern bool VerifyProcessor();
        /// <summary>
        /// Returns a VARIANT; its value and any side effects lie wholly inside the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003006B)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object DeleteUserFiles();
        /// <summary>
        /// Neither this nor VerifyExpDate takes a date argument, so both test a date the component
        /// already holds.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003006D)]
        public virtual extern bool ValidDate();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003006E)]
        public virtual extern bool VerifyExpDate();
        /// <summary>
        /// Parameterless; validates totals state inside the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003006F)]
        public virtual extern bool VerifyTotalsData();
        /// <summary>
        /// Returns the whole XML response as a single string; no parsing happens in this proxy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030070)]
        public virtual extern string GetXMLResponse();
        /// <summary>
        /// Same by-ref BSTR setter pattern, with its dispatch id shared with get_TrackI.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName, DispId(0x68030003)]
        public virtual extern void set_TrackI([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName, DispId(0x68030003)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_TrackI();
        /// <summary>
        /// Same by-ref BSTR setter pattern, with its dispatch id shared with get_TableNumber.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName, DispId(0x68030002)]
        public virtual extern void set_TableNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName, DispId(0x68030002)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_TableNumber();
        /// <summary>
        /// The points balance is returned as a string, like the gift card balance above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030071)]
        public virtual extern string GetPointsBalance();
        /// <summary>
        /// Same count and total string pairs continue through the reactivate getters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030072)]
        public virtual extern string GetPreAuthCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030073)]
        public virtual extern string GetPreAuthTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030074)]
        public virtual extern string GetPostAuthCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030075)]
        public virtual extern string GetPostAuthTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030076)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetIssuanceCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030077)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetIssuanceTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030078)]
        public virtual extern string GetDeactivateCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030079)]
        public virtual extern string GetDeactivateTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003007A)]
        public virtual extern string GetBalanceMergeCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003007B)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetBalanceMergeTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003007C)]
        public virtual extern string GetBalanceAdjustCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003007D)]
        public virtual extern string GetBalanceAdjustTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003007E)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetReportLostStolenCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003007F)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetReportLostStolenTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030080)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCashoutCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030081)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCashoutTotalAmount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030082)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetReactivateCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030083)]
        public virtual extern string GetReactivateTotalAmount();
        /// <summary>
        /// Returns a VARIANT. No managed code resets anything here, so whatever it clears is
        /// component state.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60030084)]
        public virtual extern object Clear();
        /// <summary>
        /// Both the track data and the processor are passed by ref as BSTRs, so either caller
        /// variable may change on return. The extracted card number is the returned string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030085)]
        public virtual extern string ExtractCardFromTrackII([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szTrackData, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string szProcessor);
        /// <summary>
        /// Same by-ref inputs as ExtractCardFromTrackII; the result here is the expiration date,
        /// returned as a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030086)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ExtractExpDateFromTrackII([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szTrackData, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string szProcessor);
    }
}
