/*
 * Declares, for .NET code, the COM interface through which a transaction object is driven. Well
 * over a hundred named values are each reached through a set_/get_ method pair that shares one
 * DispId. After them come fifteen operations that take file names, record numbers, FileType
 * values, flags or a byte, five of which return a TranErrType status. The interface has no fields,
 * so nothing is cached on the managed side: every value written or read lives in the COM object
 * behind it. No call order is enforced by these declarations. Early-bound calls are routed by
 * vtable slot in declaration order and late-bound calls by DispId, so both the order and the ids
 * must stay exactly as they are.
 */
namespace activeCharge {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;


    /// <summary>
    /// This is the interface identifier used when a COM object is cast to this type. The runtime
    /// calls QueryInterface with this Guid, and if the object does not answer to it the cast fails
    /// with InvalidCastException. It has to equal the identifier recorded in the component's type
    /// library, so it must never be regenerated or edited by hand.
    /// </summary>
    [Guid("1CEBDEDE-738C-40E7-816D-3DFEDD599504")]
    [TypeLibType((short)4304)]
    [ComImport()]
    public interface _pccTran {
        
        /// <summary>
        /// Pairs like this one form a single COM property: the setter and getter carry the same
        /// DispId, which is how IDispatch clients see them as one named property. The byte travels
        /// as an unsigned 8-bit value, so only 0 to 255 can be expressed. Because the argument is
        /// [In, Out] ref, the value the component leaves in it is copied back into the caller's
        /// variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027269)]
        void set_BatchCloseType([In, Out] ref byte p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027269)]
        byte get_BatchCloseType();
        
        /// <summary>
        /// In a COM interface a bool parameter is marshalled as VARIANT_BOOL by default, so true
        /// goes across as -1 and false as 0. If the caller omits ref, the compiler passes a
        /// temporary and whatever the component writes back into it is discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027268)]
        void set_TaxExempt([In, Out] ref bool p0);
        
        /// <summary>
        /// The result arrives as a VARIANT_BOOL and is mapped to bool, so the caller only ever sees
        /// true or false, with any non-zero value read as true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027268)]
        bool get_TaxExempt();
        
        /// <summary>
        /// The enum is marshalled as its underlying integer. A value outside the declared members
        /// therefore crosses unchanged, and only the component decides what to do with it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027267)]
        void set_Method([In, Out] ref TxnMethodType p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027267)]
        TxnMethodType get_Method();
        
        /// <summary>
        /// This is the first of many string setters. The managed string is copied into a newly
        /// allocated BSTR for the call. After the call returns, the BSTR the component left in
        /// place is converted into a new string and stored back into the ref variable. A null
        /// reference crosses as a null BSTR, while "" crosses as a zero-length BSTR, so the two are
        /// distinct inputs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027266)]
        void set_TransTime([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// For a BSTR return value the marshaller builds a managed string from the memory the
        /// component allocated and then frees that BSTR. The caller therefore owns nothing
        /// unmanaged after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027266)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TransTime();
        
        /// <summary>
        /// Time values are plain strings. No format or range is checked during marshalling, so any
        /// text the caller supplies reaches the component as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027265)]
        void set_TotTransTime([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027265)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TotTransTime();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027264)]
        void set_AuthCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Every read produces a fresh managed string. Two reads of an unchanged value are equal by
        /// content with == but are separate objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027264)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AuthCode();
        
        /// <summary>
        /// The value is typed as a string, so a number such as 30 has to be formatted as "30"
        /// before it is passed, and the text the getter returns must be parsed back by the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027263)]
        void set_TxnTimeout([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027263)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TxnTimeout();
        
        /// <summary>
        /// This begins five Cfg members that use three marshalled types: a VARIANT_BOOL flag, a
        /// byte, and three BSTR values. When ref is written explicitly, C# demands a variable of
        /// exactly the declared type, because ref arguments allow no implicit conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027262)]
        void set_CfgEnabled([In, Out] ref bool p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027262)]
        bool get_CfgEnabled();
        
        /// <summary>
        /// An int variable does not convert implicitly to byte, whether ref is written or omitted,
        /// so a caller holding an int needs an explicit cast. In an unchecked context (byte)256
        /// yields 0 and (byte)300 yields 44; a checked cast throws OverflowException instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027261)]
        void set_CfgType([In, Out] ref byte p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027261)]
        byte get_CfgType();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027260)]
        void set_CfgPath([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027260)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CfgPath();
        
        /// <summary>
        /// Limits and day counts are strings like every other numeric-looking value here. The
        /// marshaller treats "0", "" and null as three different inputs, and only the component
        /// gives them meaning.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027259)]
        void set_CfgSizeLimit([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027259)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CfgSizeLimit();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027258)]
        void set_CfgKeepDays([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027258)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CfgKeepDays();
        
        /// <summary>
        /// Partial and FORCE are booleans, while several flag-like values further down, such as
        /// VoidFlag and CmrclCardFlag, are strings. The declared type of each pair has to be used,
        /// not the kind of value its name suggests.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027257)]
        void set_Partial([In, Out] ref bool p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027257)]
        bool get_Partial();
        
        /// <summary>
        /// Renaming one of these C# methods changes neither its vtable slot nor its DispId. It does
        /// break every managed caller that uses the old name, so spellings such as FORCE are kept
        /// exactly as declared.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027256)]
        void set_FORCE([In, Out] ref bool p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027256)]
        bool get_FORCE();
        
        /// <summary>
        /// Counts are strings too. Whatever text comes back should be parsed with a method that
        /// tolerates failure, such as int.TryParse, rather than assumed to be digits.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027255)]
        void set_TotalNumCards([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027255)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TotalNumCards();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027254)]
        void set_GiftSeqNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027254)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_GiftSeqNum();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027253)]
        void set_IndType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027253)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_IndType();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027252)]
        void set_SourceCard([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027252)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SourceCard();
        
        /// <summary>
        /// When a boolean setter like this one is called without ref, the compiler copies the
        /// literal or expression into a hidden bool temporary. The value written back into that
        /// temporary is lost.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027251)]
        void set_Loyalty([In, Out] ref bool p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027251)]
        bool get_Loyalty();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027250)]
        void set_GiftUnits([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027250)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_GiftUnits();
        
        /// <summary>
        /// CashierNum and ManagerNum are strings, so leading zeros survive: "007" stays "007".
        /// Holding the value as an int first would turn it into "7".
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027249)]
        void set_CashierNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027249)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CashierNum();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027248)]
        void set_ManagerNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027248)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ManagerNum();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027247)]
        void set_CheckNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027247)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CheckNum();
        
        /// <summary>
        /// DateOfBirth is text. A DateTime must be turned into a string by the caller before the
        /// call, and the layout chosen is exactly what crosses to the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027246)]
        void set_DateOfBirth([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027246)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DateOfBirth();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027245)]
        void set_PhoneNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027245)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PhoneNum();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027244)]
        void set_ABANum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027244)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ABANum();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027243)]
        void set_License([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027243)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_License();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027242)]
        void set_State([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027242)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_State();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027241)]
        void set_MICR([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027241)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MICR();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027240)]
        void set_OrigPurchData([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027240)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_OrigPurchData();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027239)]
        void set_VoucherNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027239)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_VoucherNum();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027238)]
        void set_POSSeqNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027238)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_POSSeqNum();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027237)]
        void set_DebitType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027237)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DebitType();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027236)]
        void set_MACBlock([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027236)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MACBlock();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027235)]
        void set_PINBlock([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027235)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PINBlock();
        
        /// <summary>
        /// CashbackAmnt uses the Amnt spelling shared by OriginalAmnt and GratuityAmnt, unlike
        /// Amount and the Amount… group near the end. A search by name needs both spellings to find
        /// every amount-like pair.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027234)]
        void set_CashbackAmnt([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027234)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CashbackAmnt();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027233)]
        void set_KeySerialNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027233)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_KeySerialNum();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027232)]
        void set_LanguageCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027232)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_LanguageCode();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027231)]
        void set_ShiftID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027231)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ShiftID();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027230)]
        void set_PromoCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027230)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PromoCode();
        
        /// <summary>
        /// DispId 1745027228 follows 1745027230 on the previous pair. DispIds need not be
        /// consecutive, and each has to stay as the type library gives it, because late-bound
        /// callers reach members through these numbers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027228)]
        void set_Store([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027228)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Store();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027227)]
        void set_EBTType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027227)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EBTType();
        
        /// <summary>
        /// This is the first of four numbered AmxDescription pairs. There is no indexed accessor,
        /// so code filling them from a list must branch on the index to pick set_AmxDescription_1
        /// through _4. Their DispIds fall by one as the number rises, from 1745027225 for _1 to
        /// 1745027222 for _4.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027225)]
        void set_AmxDescription_1([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027225)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmxDescription_1();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027224)]
        void set_AmxDescription_2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027224)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmxDescription_2();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027223)]
        void set_AmxDescription_3([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027223)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmxDescription_3();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027222)]
        void set_AmxDescription_4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027222)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmxDescription_4();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027221)]
        void set_AmxChargeDescription([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027221)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmxChargeDescription();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027220)]
        void set_OriginalAmnt([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027220)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_OriginalAmnt();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027219)]
        void set_TargetTransaction([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027219)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TargetTransaction();
        
        /// <summary>
        /// CmrclCardFlag is a string pair, whereas the two flags right after it are booleans. A
        /// caller moving a value between them has to choose the textual or boolean form itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027218)]
        void set_CmrclCardFlag([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027218)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CmrclCardFlag();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027217)]
        void set_ImpTransFlag([In, Out] ref bool p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027217)]
        bool get_ImpTransFlag();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027216)]
        void set_EnhancedTransFlag([In, Out] ref bool p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027216)]
        bool get_EnhancedTransFlag();
        
        /// <summary>
        /// Gratuity values are strings, so the decimal separator and precision are whatever the
        /// caller formats. For example, 12.5m.ToString() under a culture that uses a comma yields
        /// "12,5", and that exact text is what crosses.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027215)]
        void set_GratuityAmntEst([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027215)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_GratuityAmntEst();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027214)]
        void set_GratuityAmnt([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027214)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_GratuityAmnt();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027213)]
        void set_ItemID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027213)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ItemID();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027212)]
        void set_Processor([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027212)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Processor();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027211)]
        void set_TID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027211)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TID();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027210)]
        void set_Card([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027210)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Card();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027209)]
        void set_ExpDate([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027209)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ExpDate();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027208)]
        void set_Action([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027208)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Action();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027207)]
        void set_Manual([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027207)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Manual();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027206)]
        void set_Amount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027206)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Amount();
        
        /// <summary>
        /// Ref here is part of the method names set_Ref and get_Ref, not the C# ref keyword, so no
        /// escaping is needed to call them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027205)]
        void set_Ref([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027205)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Ref();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027204)]
        void set_Track([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027204)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Track();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027203)]
        void set_CID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027203)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CID();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027202)]
        void set_Tax([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027202)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Tax();
        
        /// <summary>
        /// File-name values such as ExtFile, FileName and XDRFile are plain strings. Marshalling
        /// neither validates nor normalises them, so a relative path is passed on exactly as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027201)]
        void set_ExtFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027201)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ExtFile();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027200)]
        void set_PrintReceipts([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027200)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PrintReceipts();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027199)]
        void set_PeriodicPayment([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027199)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PeriodicPayment();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027198)]
        void set_Offline([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027198)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Offline();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027197)]
        void set_VoidFlag([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027197)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_VoidFlag();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027196)]
        void set_Zip([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027196)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Zip();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027195)]
        void set_Street([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027195)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Street();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027194)]
        void set_Ticket([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027194)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Ticket();
        
        /// <summary>
        /// member is the only all-lower-case value name in this interface. Since these are plain
        /// methods and not a C# property, the casing causes no conflict, and the value is reached
        /// only as set_member and get_member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027193)]
        void set_member([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027193)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_member();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027192)]
        void set_TI([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027192)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TI();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027191)]
        void set_TOTALAUTH([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027191)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TOTALAUTH();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027190)]
        void set_SplitProcessor([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027190)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SplitProcessor();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027189)]
        void set_MCSN([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027189)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MCSN();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027188)]
        void set_MCSC([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027188)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MCSC();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027187)]
        void set_Multi([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027187)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Multi();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027186)]
        void set_CVV2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027186)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CVV2();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027185)]
        void set_CardPresent([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027185)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CardPresent();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027184)]
        void set_TroutD([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027184)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TroutD();
        
        /// <summary>
        /// SequenceNum, GiftSeqNum and POSSeqNum are three separate pairs with separate DispIds.
        /// Nothing in this interface relates them to one another.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027183)]
        void set_SequenceNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027183)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SequenceNum();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027182)]
        void set_UserName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027182)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_UserName();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027181)]
        void set_Password([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027181)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Password();
        
        /// <summary>
        /// InpType uses the same FileType enum that WriteFile and ChangeRecordLength take. A value
        /// read from get_InpType can therefore be passed to either of them without conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027180)]
        void set_InpType([In, Out] ref FileType p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027180)]
        FileType get_InpType();
        
        /// <summary>
        /// RespType has its own enum, TRespType. Moving a value between it and FileType needs an
        /// explicit cast, which the compiler enforces because the two enum types are distinct.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027179)]
        void set_RespType([In, Out] ref TRespType p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027179)]
        TRespType get_RespType();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027177)]
        void set_FileName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027177)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FileName();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027176)]
        void set_XDRFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027176)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_XDRFile();
        
        /// <summary>
        /// These are three boolean pairs in a row. They are the last bool-typed values in
        /// declaration order; every property after them is a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027175)]
        void set_IsPurchaseCard([In, Out] ref bool p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027175)]
        bool get_IsPurchaseCard();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027174)]
        void set_Refund([In, Out] ref bool p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027174)]
        bool get_Refund();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027173)]
        void set_RFID([In, Out] ref bool p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027173)]
        bool get_RFID();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027172)]
        void set_ItemCodes([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027172)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ItemCodes();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027171)]
        void set_DEST_ZIP_CODE([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027171)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DEST_ZIP_CODE();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027170)]
        void set_Installment([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027170)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Installment();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027169)]
        void set_VirtualGiftCardFlag([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027169)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_VirtualGiftCardFlag();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027168)]
        void set_GiftPin([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027168)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_GiftPin();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027167)]
        void set_BillPay([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027167)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_BillPay();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027166)]
        void set_CheckType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027166)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CheckType();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027165)]
        void set_CkAccType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027165)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CkAccType();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027164)]
        void set_MICRReaderStatus([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027164)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MICRReaderStatus();
        
        /// <summary>
        /// CustomerName, CustomerFirstName and CustomerLastName are independent pairs. Nothing in
        /// this interface splits a full name into parts or joins the parts together.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027163)]
        void set_CustomerName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027163)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerName();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027162)]
        void set_CustomerFirstName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027162)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerFirstName();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027161)]
        void set_CustomerLastName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027161)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerLastName();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027160)]
        void set_CustomerStreet([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027160)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerStreet();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027159)]
        void set_CustomerCity([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027159)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerCity();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027158)]
        void set_IDType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027158)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_IDType();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027157)]
        void set_IDCountry([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027157)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_IDCountry();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027156)]
        void set_DLTrackII([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027156)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DLTrackII();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027155)]
        void set_CustomerDB_ID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027155)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerDB_ID();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027154)]
        void set_CheckReaderCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027154)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CheckReaderCode();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027153)]
        void set_VehicleID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027153)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_VehicleID();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027152)]
        void set_DriverID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027152)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DriverID();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027151)]
        void set_RestrictionCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027151)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_RestrictionCode();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027150)]
        void set_IDNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027150)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_IDNumber();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027149)]
        void set_DriverPin([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027149)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DriverPin();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027148)]
        void set_Odometer([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027148)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Odometer();
        
        /// <summary>
        /// ProductDetailCount opens a block of thirty numbered pairs: ten codes, ten amounts and
        /// ten quantities, each numbered 1 to 10. The count is a string, and nothing here ties it
        /// to how many numbered pairs are filled. There is no eleventh slot, so more than ten
        /// entries cannot be expressed through these members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027147)]
        void set_ProductDetailCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027147)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCount();
        
        /// <summary>
        /// Code, Amount and Quantity entries with the same number are separate pairs. Their DispIds
        /// descend through all thirty in one run, from 1745027146 for Code_1 to 1745027117 for
        /// Quantity_10.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027146)]
        void set_ProductDetailCode_1([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027146)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode_1();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027145)]
        void set_ProductDetailCode_2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027145)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode_2();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027144)]
        void set_ProductDetailCode_3([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027144)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode_3();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027143)]
        void set_ProductDetailCode_4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027143)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode_4();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027142)]
        void set_ProductDetailCode_5([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027142)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode_5();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027141)]
        void set_ProductDetailCode_6([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027141)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode_6();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027140)]
        void set_ProductDetailCode_7([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027140)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode_7();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027139)]
        void set_ProductDetailCode_8([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027139)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode_8();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027138)]
        void set_ProductDetailCode_9([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027138)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode_9();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027137)]
        void set_ProductDetailCode_10([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027137)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode_10();
        
        /// <summary>
        /// Amount_n sits ten DispIds below Code_n. For example, Code_3 is 1745027144 and Amount_3
        /// is 1745027134.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027136)]
        void set_ProductDetailAmount_1([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027136)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount_1();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027135)]
        void set_ProductDetailAmount_2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027135)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount_2();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027134)]
        void set_ProductDetailAmount_3([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027134)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount_3();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027133)]
        void set_ProductDetailAmount_4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027133)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount_4();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027132)]
        void set_ProductDetailAmount_5([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027132)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount_5();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027131)]
        void set_ProductDetailAmount_6([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027131)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount_6();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027130)]
        void set_ProductDetailAmount_7([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027130)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount_7();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027129)]
        void set_ProductDetailAmount_8([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027129)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount_8();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027128)]
        void set_ProductDetailAmount_9([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027128)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount_9();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027127)]
        void set_ProductDetailAmount_10([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027127)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount_10();
        
        /// <summary>
        /// Quantity_n sits twenty DispIds below Code_n and ten below Amount_n. For example,
        /// Quantity_3 is 1745027124.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027126)]
        void set_ProductDetailQuantity_1([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027126)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity_1();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027125)]
        void set_ProductDetailQuantity_2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027125)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity_2();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027124)]
        void set_ProductDetailQuantity_3([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027124)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity_3();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027123)]
        void set_ProductDetailQuantity_4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027123)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity_4();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027122)]
        void set_ProductDetailQuantity_5([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027122)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity_5();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027121)]
        void set_ProductDetailQuantity_6([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027121)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity_6();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027120)]
        void set_ProductDetailQuantity_7([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027120)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity_7();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027119)]
        void set_ProductDetailQuantity_8([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027119)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity_8();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027118)]
        void set_ProductDetailQuantity_9([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027118)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity_9();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027117)]
        void set_ProductDetailQuantity_10([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027117)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity_10();
        
        /// <summary>
        /// StoreNum and the earlier Store are separate pairs with DispIds 1745027116 and
        /// 1745027228. Likewise, TrackI further down is distinct from Track, so writing through one
        /// name never reaches the other's accessor.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027116)]
        void set_StoreNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027116)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_StoreNum();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027115)]
        void set_SSNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027115)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SSNum();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027114)]
        void set_CustomerHouseNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027114)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerHouseNum();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027113)]
        void set_PumpNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027113)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PumpNumber();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027112)]
        void set_FleetCard([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027112)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FleetCard();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027111)]
        void set_TrackI([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027111)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TrackI();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027110)]
        void set_TableNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027110)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TableNumber();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027109)]
        void set_CreditPlanNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027109)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CreditPlanNumber();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027108)]
        void set_SurchargeAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027108)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SurchargeAmount();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027107)]
        void set_CashierName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027107)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CashierName();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027106)]
        void set_CashierPassword([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027106)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CashierPassword();
        
        /// <summary>
        /// NewCashierPassword and NewCashierConfirmPassword are separate values. Nothing in this
        /// interface compares them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027105)]
        void set_NewCashierPassword([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027105)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_NewCashierPassword();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027104)]
        void set_NewCashierConfirmPassword([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027104)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_NewCashierConfirmPassword();
        
        /// <summary>
        /// AddCashier1 to AddCashier5 are numbered without the underscore used by the
        /// AmxDescription_ and ProductDetail…_ series. A name pattern built for the _n form will
        /// not match them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027103)]
        void set_AddCashier1([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027103)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AddCashier1();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027102)]
        void set_AddCashier2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027102)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AddCashier2();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027101)]
        void set_AddCashier3([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027101)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AddCashier3();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027100)]
        void set_AddCashier4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027100)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AddCashier4();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027099)]
        void set_AddCashier5([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027099)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AddCashier5();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027098)]
        void set_BatchNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027098)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_BatchNumber();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027097)]
        void set_TargetCashierName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027097)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TargetCashierName();
        
        /// <summary>
        /// From FraudFlag on, each getter is declared before its setter, the reverse of the pairs
        /// above. For early-bound calls the declaration order is the vtable order, so this
        /// arrangement has to be kept. Swapping a getter and its setter would send a read to the
        /// setter's slot.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027096)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FraudFlag();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027096)]
        void set_FraudFlag([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027095)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SourceCode();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027095)]
        void set_SourceCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027094)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MiddleInt();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027094)]
        void set_MiddleInt([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027093)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Suffix();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027093)]
        void set_Suffix([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027092)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AptSuite();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027092)]
        void set_AptSuite([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027091)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EMail();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027091)]
        void set_EMail([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027090)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EmpName();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027090)]
        void set_EmpName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027089)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_HomeOwner();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027089)]
        void set_HomeOwner([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027088)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_WorkPhoneNum();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027088)]
        void set_WorkPhoneNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027087)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ReplyStatusFlag();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027087)]
        void set_ReplyStatusFlag([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027086)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PendingNumber();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027086)]
        void set_PendingNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// The value is a BSTR rather than a Guid. A Guid has to be turned into text first, and
        /// Guid.ToString() gives the 36-character hyphenated form.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027085)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CorrelationUID();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027085)]
        void set_CorrelationUID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027084)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PhotoIDState();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027084)]
        void set_PhotoIDState([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027083)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AnnualIncome();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027083)]
        void set_AnnualIncome([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027082)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FSA();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027082)]
        void set_FSA([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// The seven Amount… pairs from here to AmountCopay are independent strings. This interface
        /// computes no sum across them and does not compare them with Amount.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027081)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmountHealthCare();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027081)]
        void set_AmountHealthCare([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027080)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmountPrescription();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027080)]
        void set_AmountPrescription([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027079)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmountVision();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027079)]
        void set_AmountVision([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027078)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmountClinic();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027078)]
        void set_AmountClinic([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027077)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmountDental();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027077)]
        void set_AmountDental([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027076)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmountTransit();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027076)]
        void set_AmountTransit([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027075)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmountCopay();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027075)]
        void set_AmountCopay([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027074)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SKULoyalty();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027074)]
        void set_SKULoyalty([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// All four arguments are optional ref parameters. Leaving all of them out sends szfilename
        /// as a missing VARIANT (Type.Missing), intRecNum as 1, blnValidate as false and intRecLen
        /// as 0. szfilename is typed object so that absence can be told apart from any string; a
        /// string passed for it crosses as a VARIANT holding a BSTR. Whatever the component writes
        /// back into the ref arguments reaches only variables the caller passed explicitly with
        /// ref. The outcome is reported through the TranErrType result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809542)]
        TranErrType Load([In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object szfilename, [In, Out, Optional, DefaultParameterValue((short)1)] ref short intRecNum, [In, Out, Optional, DefaultParameterValue(false)] ref bool blnValidate, [In, Out, Optional, DefaultParameterValue((short)0)] ref short intRecLen);
        
        /// <summary>
        /// Only eType has to be supplied. szNewPrefix and szNewPath are optional VARIANTs that
        /// cross as missing when left out, and intRecNum defaults to 1 as in Load. The record
        /// number is a 16-bit short, so values above 32767 cannot be expressed; an int of 40000
        /// cast unchecked becomes -25536.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809543)]
        TranErrType WriteFile([In, Out] ref FileType eType, [In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object szNewPrefix, [In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object szNewPath, [In, Out, Optional, DefaultParameterValue((short)1)] ref short intRecNum);
        
        /// <summary>
        /// With no arguments, this method can only act on state the COM object already holds. Any
        /// values it should take into account therefore have to be set before it is called. The
        /// only report of its outcome is the returned TranErrType.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809544)]
        TranErrType ValidateRequiredFields();
        
        /// <summary>
        /// Only szStringIn is required. Omitted flags take blnCompact = true, blnTrim = true and
        /// blnRmvNP = false, and szReplaceList is optional with no declared default. Because
        /// szStringIn is by ref, a caller that writes ref explicitly gets the component's version
        /// of it copied back, in addition to the returned string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809545)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CleanString([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szStringIn, [In, Out, Optional, MarshalAs(UnmanagedType.BStr)] ref string szReplaceList, [In, Out, Optional, DefaultParameterValue(true)] ref bool blnCompact, [In, Out, Optional, DefaultParameterValue(true)] ref bool blnTrim, [In, Out, Optional, DefaultParameterValue(false)] ref bool blnRmvNP);
        
        /// <summary>
        /// Clear, ClearTranData and ClearErr are three separate resets with no arguments and no
        /// result. These declarations do not show which values each one affects, so any value that
        /// matters afterwards should be read back rather than assumed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809546)]
        void Clear();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809547)]
        void ClearTranData();
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809548)]
        void ClearErr();
        
        /// <summary>
        /// TxnType returns a 16-bit short, while CopyINPFieldsToXML and CopyINXFieldsToINP take a
        /// byte. Passing one to the other needs an explicit cast: unchecked, (byte)300 yields 44,
        /// whereas a checked cast throws OverflowException.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809549)]
        short TxnType();
        
        /// <summary>
        /// The index is a ref short, and the result is a VARIANT surfaced as object. Its runtime
        /// type depends on what the component stores: a BSTR becomes string and VT_EMPTY becomes
        /// null. Callers have to test the type before casting.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809555)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object LoadTranData([In, Out] ref short intNdx);
        
        /// <summary>
        /// Both strings are required and passed by ref. szPath is an optional VARIANT that crosses
        /// as missing when omitted, the same convention as the optional objects of Load and
        /// WriteFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809558)]
        TranErrType WriteRawXML([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szOutString, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string szfilename, [In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object szPath);
        
        /// <summary>
        /// This method and CopyINXFieldsToINP are the only members that take their argument by
        /// value ([In] without ref), so nothing is copied back to the caller. The bool result
        /// arrives as a VARIANT_BOOL mapped to true or false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809559)]
        bool CopyINPFieldsToXML([In] byte bytTxnType);
        
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809560)]
        bool CopyINXFieldsToINP([In] byte bytTxnType);
        
        /// <summary>
        /// Like CleanString, this takes its input by ref, but it has no optional parameters. The
        /// prepared text is the return value, freshly built from a BSTR the marshaller then frees.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809562)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string PrepString([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szInData);
        
        /// <summary>
        /// Although it sits among the operations, POSData is an ordinary property pair, and its
        /// DispId 1745027073 continues the descending property series. Its position here is its
        /// vtable position, so it cannot be moved up beside the other properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027073)]
        void set_POSData([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027073)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_POSData();
        
        /// <summary>
        /// Both the file name and the FileType are required and passed by ref. The result is a
        /// TranErrType, as for Load, WriteFile, ValidateRequiredFields and WriteRawXML.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809565)]
        TranErrType ChangeRecordLength([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szfilename, [In, Out] ref FileType eType);
        
        /// <summary>
        /// PasswordExpiry has the lowest property DispId, 1745027072. It is declared between two
        /// operations for the same slot-order reason as POSData.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027072)]
        void set_PasswordExpiry([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027072)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PasswordExpiry();
        
        /// <summary>
        /// This is the last slot of the interface. It takes no parameters and returns nothing, so
        /// any effect can only be observed through the object's other members. A new member may be
        /// appended after it only if the component's interface has that member at the same
        /// position; otherwise the call would reach a slot the component does not provide.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809566)]
        void EncMembersFromNonEncFiles();
    }
}
