/*
 * Declares the managed view of a COM interface through which .NET code reads and writes the text
 * fields of a response object and calls its load, write, clean and clear operations. Most members
 * come in get_/set_ pairs that share one DispId and carry their value as a BSTR string. Only
 * RespType and InpType are typed as RespFileType. Load, WriteFile and WriteRawXML return a
 * RespErrType. No member has a managed body: each call is forwarded by the runtime to the COM
 * object behind a runtime callable wrapper, so the component alone decides what a value means. The
 * binary contract is made up of the member order, DispIds, Guid and marshaling attributes, and all
 * of them have to stay as declared.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport together with the Guid makes casting a COM object's wrapper to this interface
    /// issue a QueryInterface for that IID. A component that does not answer it makes the cast
    /// throw InvalidCastException, so the Guid has to match the component exactly. The interface
    /// cannot be instantiated with new. It carries no InterfaceType attribute, so the runtime
    /// treats it as dual. Calls therefore bind to vtable slots in the order the members are
    /// declared below, while late-bound callers go through the DispIds.
    /// </summary>
    [ComImport]
    [TypeLibType((short)4304)]
    [Guid("B0641547-838D-4406-8D08-D827B9EF2F9C")]
    public interface _PccResponse
    {
        /// <summary>
        /// Each setter takes its value as ref with In and Out, so the marshaler passes a pointer to
        /// a BSTR and copies whatever the component leaves there back into the caller's variable. A
        /// caller therefore has to pass an assignable local or field, not a literal or a property.
        /// The caller should expect the variable to be able to hold a different string after the
        /// call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027243)]
        void set_RewardsTextResponse([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// The getter shares DispId 1745027243 with set_RewardsTextResponse, which is how a
        /// late-bound caller sees the two as one property with get and put. The returned BSTR is
        /// converted to a managed string by the marshaler, so the caller receives an ordinary
        /// System.String and owns no native memory afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027243)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_RewardsTextResponse();

        /// <summary>
        /// From the first member down to set_ItemID/get_ItemID, each setter is declared before its
        /// getter. That order is the vtable slot order. Swapping a pair, or moving a member, would
        /// send a call to a different native method with the same DispId but a different signature.
        /// Renaming a method is harmless to the component because neither vtable binding nor
        /// IDispatch binding uses the managed name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027242)]
        void set_BatchNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027242)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_BatchNumber();

        /// <summary>
        /// Like almost every field here, Level crosses the boundary as plain text. Nothing on the
        /// managed side checks length, content or format, so any string, including null, reaches
        /// the component unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027241)]
        void set_Level([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027241)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Level();

        /// <summary>
        /// AuthDate is a string, not a DateTime. Any caller that wants a date value has to choose
        /// the parse format itself, because the interface does not state one. A mismatched format
        /// makes DateTime.ParseExact throw FormatException rather than yield a wrong date.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027240)]
        void set_AuthDate([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027240)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AuthDate();

        /// <summary>
        /// Cashback and the amount members after it are text as well. Arithmetic on them needs an
        /// explicit conversion on the managed side. Concatenating two of them with + joins the
        /// strings instead of adding the numbers: for example, "5" + "3" gives "53", not 8.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027239)]
        void set_Cashback([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027239)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Cashback();

        /// <summary>
        /// Converting an amount needs an explicit culture. If get_AmountDue() returned "12.34",
        /// decimal.Parse under the invariant culture gives 12.34. Under a culture that uses '.' as
        /// a group separator, the default number style accepts thousands separators and yields
        /// 1234. Passing CultureInfo.InvariantCulture, or the culture the component writes, avoids
        /// this.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027238)]
        void set_AmountDue([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027238)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmountDue();

        /// <summary>
        /// AuthAmount has its own DispId, separate from AmountDue and Cashback. Setting one amount
        /// field does nothing to the others on the managed side; any link between them lies in the
        /// component.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027237)]
        void set_AuthAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027237)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AuthAmount();

        /// <summary>
        /// TransTime and TotTransTime are two independent text properties with adjacent DispIds.
        /// Reading one costs a separate COM call from reading the other, and their relationship, if
        /// any, is not expressed in this interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027236)]
        void set_TransTime([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027236)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TransTime();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027235)]
        void set_TotTransTime([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027235)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TotTransTime();

        /// <summary>
        /// Size values are text too. Round-tripping them through an integer changes their form: for
        /// example, a value of "0012" parsed with int.Parse becomes 12, and ToString then gives
        /// "12". A caller that must hand the component back exactly what it read should keep the
        /// original string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027234)]
        void set_ConfigSize([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027234)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ConfigSize();

        /// <summary>
        /// CurrSize pairs with ConfigSize only by name. The interface compares nothing, so any
        /// check that one does not exceed the other has to be written by the caller after
        /// converting both.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027233)]
        void set_CurrSize([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027233)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CurrSize();

        /// <summary>
        /// Code-like fields such as AuxRespCode are best compared as strings. Parsing them to
        /// numbers would merge distinct texts: for example, "05" and "5" both parse to 5.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027232)]
        void set_AuxRespCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027232)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AuxRespCode();

        /// <summary>
        /// VoidBalance follows the same text-in, text-out pattern. A getter call that fails at the
        /// COM level surfaces as an exception, because no member here is marked PreserveSig, so a
        /// failing HRESULT is turned into a thrown COMException or a mapped .NET exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027231)]
        void set_VoidBalance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027231)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_VoidBalance();

        /// <summary>
        /// The lower-case first letter of eCommIndicator is part of the managed method names
        /// set_eCommIndicator and get_eCommIndicator. Callers must use exactly that casing, because
        /// C# member lookup is case-sensitive, even though the component itself binds only by slot
        /// or DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027230)]
        void set_eCommIndicator([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027230)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_eCommIndicator();

        /// <summary>
        /// Passing a null string to a setter marshals as a null BSTR. The component therefore
        /// receives no string at all, and how it treats that is up to the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027229)]
        void set_CardholderId([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027229)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CardholderId();

        /// <summary>
        /// AccountDataSrc keeps the same ref-string setter shape. Its DispId is one above
        /// CardholderId's, and like every other DispId here it must match the component's type
        /// information for IDispatch callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027228)]
        void set_AccountDataSrc([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027228)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AccountDataSrc();

        /// <summary>
        /// GratuityAmntEst and GratuityAmnt are separate properties with separate DispIds. Reading
        /// one never yields the other, so code that needs both values makes two calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027226)]
        void set_GratuityAmntEst([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027226)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_GratuityAmntEst();

        /// <summary>
        /// GratuityAmnt is another amount held as text. The culture rule shown for AmountDue
        /// applies whenever it is converted to a number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027225)]
        void set_GratuityAmnt([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027225)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_GratuityAmnt();

        /// <summary>
        /// ItemID closes the block of pairs declared setter-first. The members that follow reverse
        /// the order within each pair, and that reversal is part of the slot layout too.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027224)]
        void set_ItemID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027224)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ItemID();

        /// <summary>
        /// From Result down to PurchaseCard, each getter is declared before its setter. Keeping
        /// this within-pair order matters as much as the order between pairs, because both decide
        /// which native slot each managed method calls.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027223)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Result();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027223)]
        void set_Result([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// ResultCode is a separate member from Result with its own DispId. Each getter call
        /// returns a fresh managed string converted from the component's BSTR, so holding an
        /// earlier value does not track later changes in the object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027222)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ResultCode();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027222)]
        void set_ResultCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027221)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CmrclCardFlag();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027221)]
        void set_CmrclCardFlag([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// NetID keeps the getter-first arrangement. Its setter, like every string setter, takes
        /// its argument by ref, so a local variable is required.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027220)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_NetID();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027220)]
        void set_NetID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// Auth is read and written only as text. The managed side imposes no length limit, and any
        /// limit that exists is enforced by the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027219)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Auth();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027219)]
        void set_Auth([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027218)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Reference();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027218)]
        void set_Reference([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// ADDRESVER is named in upper case in both accessors, and callers must use that exact
        /// spelling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027217)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ADDRESVER();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027217)]
        void set_ADDRESVER([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// TDate is a second date-bearing text field besides AuthDate. The interface does not
        /// relate the two, so a caller that compares them must parse both with the same format.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027216)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TDate();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027216)]
        void set_TDate([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027215)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Ticket();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027215)]
        void set_Ticket([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// TransNum is text like the other identifiers. Keeping it as a string preserves any
        /// leading zeros that a numeric conversion would drop.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027214)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TransNum();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027214)]
        void set_TransNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027213)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TItem();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027213)]
        void set_TItem([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027212)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TBATCH();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027212)]
        void set_TBATCH([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// TI follows the same get/set pattern as its neighbours. Only its DispId and slot set it
        /// apart at the binary level.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027211)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TI();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027211)]
        void set_TI([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027210)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TICODE();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027210)]
        void set_TICODE([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// IND, MSI, Ret, PEM, TIM and ACI each occupy their own getter-then-setter pair of slots,
        /// so all twelve methods must keep their relative positions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027209)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_IND();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027209)]
        void set_IND([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027208)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MSI();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027208)]
        void set_MSI([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027207)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Ret();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027207)]
        void set_Ret([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027206)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PEM();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027206)]
        void set_PEM([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027205)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TIM();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027205)]
        void set_TIM([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027204)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ACI();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027204)]
        void set_ACI([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// RespCode is one of several code-like text members, alongside ResultCode, AuxRespCode and
        /// ReturnCode. The interface ties none of them together, so each has to be read by its own
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027203)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_RespCode();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027203)]
        void set_RespCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027202)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_RRec();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027202)]
        void set_RRec([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// CCType is kept as text. A caller mapping it to a managed enum has to handle values it
        /// does not recognise, since the getter returns whatever string the component holds.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027201)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CCType();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027201)]
        void set_CCType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// CVV2Response keeps the getter-first order of this block.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027200)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CVV2Response();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027200)]
        void set_CVV2Response([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// PurchaseCard ends the getter-first block; from set_RespType on, setters again precede
        /// getters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027199)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PurchaseCard();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027199)]
        void set_PurchaseCard([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        /// <summary>
        /// RespType is one of only two properties typed as RespFileType instead of string. The enum
        /// is passed by ref as its underlying integer, with no MarshalAs. A C# enum variable can
        /// hold values outside its named members, for example (RespFileType)99 after an explicit
        /// cast, and the managed side passes such a value through unchecked.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027198)]
        void set_RespType([In, Out] ref RespFileType p0);

        /// <summary>
        /// The getter returns the raw integer as RespFileType. A value with no named member in the
        /// enum still comes back and compares unequal to every named member, so switch statements
        /// over it need a default branch.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027198)]
        RespFileType get_RespType();

        /// <summary>
        /// FileName is a plain text property with its own DispId. Nothing in the interface ties it
        /// to the szfilename argument of Load; they are separate members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027196)]
        void set_FileName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027196)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FileName();

        /// <summary>
        /// InpType uses the same RespFileType as RespType but has its own DispId and slots. Setting
        /// one does not set the other on the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027195)]
        void set_InpType([In, Out] ref RespFileType p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027195)]
        RespFileType get_InpType();

        /// <summary>
        /// XDRFile is text and is passed by ref like every string setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027194)]
        void set_XDRFile([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027194)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_XDRFile();

        /// <summary>
        /// TroutD keeps the setter-first order restored at set_RespType.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027193)]
        void set_TroutD([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027193)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TroutD();

        /// <summary>
        /// UserName is a text property with its own DispId. A null argument arrives at the
        /// component as a null BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027192)]
        void set_UserName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027192)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_UserName();

        /// <summary>
        /// Auth_Src_Code contains underscores in its managed name, and callers must use that exact
        /// spelling.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027191)]
        void set_Auth_Src_Code([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027191)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Auth_Src_Code();

        /// <summary>
        /// From here the interface lists many Count and TotalAmount pairs, starting with SaleCount
        /// and SaleTotalAmount. Each is an independent text property. Nothing at this layer keeps a
        /// count consistent with its total, so any cross-check needs both values converted and
        /// compared by the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027190)]
        void set_SaleCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027190)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SaleCount();

        /// <summary>
        /// SaleTotalAmount is an amount held as text, and the culture rule shown for AmountDue
        /// applies to it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027189)]
        void set_SaleTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027189)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SaleTotalAmount();

        /// <summary>
        /// ActivationCount and ActivationTotalAmount follow the same pattern. A count held as text
        /// may need int.Parse, which throws FormatException on non-numeric text; int.TryParse
        /// avoids the exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027188)]
        void set_ActivationCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027188)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ActivationCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027187)]
        void set_ActivationTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027187)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ActivationTotalAmount();

        /// <summary>
        /// CreditCount, CreditTotalAmount, VoidCount and VoidTotalAmount each occupy a
        /// setter-then-getter pair of slots, and their relative order is fixed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027186)]
        void set_CreditCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027186)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CreditCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027185)]
        void set_CreditTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027185)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CreditTotalAmount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027184)]
        void set_VoidCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027184)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_VoidCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027183)]
        void set_VoidTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027183)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_VoidTotalAmount();

        /// <summary>
        /// AddValueCount and AddValueTotalAmount keep the pattern of one DispId per pair, with the
        /// DispId falling by one per property.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027182)]
        void set_AddValueCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027182)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AddValueCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027181)]
        void set_AddValueTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027181)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AddValueTotalAmount();

        /// <summary>
        /// TipCount and TipTotalAmount are separate from GratuityAmnt and GratuityAmntEst. Each
        /// name is its own property with its own DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027180)]
        void set_TipCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027180)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TipCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027179)]
        void set_TipTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027179)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TipTotalAmount();

        /// <summary>
        /// BalanceTransferCount and BalanceTransferTotalAmount continue the Count/TotalAmount
        /// series. Converting large totals with int instead of decimal could overflow; for example,
        /// "3000000000" exceeds int.MaxValue, and int.Parse throws OverflowException on it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027178)]
        void set_BalanceTransferCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027178)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_BalanceTransferCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027177)]
        void set_BalanceTransferTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027177)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_BalanceTransferTotalAmount();

        /// <summary>
        /// PointsCount and PointsTotalAmount, and the AddPoints pair after them, are text. A points
        /// total is therefore not assumed to be a currency amount at this layer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027176)]
        void set_PointsCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027176)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PointsCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027175)]
        void set_PointsTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027175)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PointsTotalAmount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027174)]
        void set_AddPointsCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027174)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AddPointsCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027173)]
        void set_AddPointsTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027173)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AddPointsTotalAmount();

        /// <summary>
        /// MiscMessage is free text. Nothing here trims it or limits its length.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027172)]
        void set_MiscMessage([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027172)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MiscMessage();

        /// <summary>
        /// TransDateTime is yet another date-bearing text property, next to TDate, AuthDate and
        /// TransTime. Each is read by its own call and may use its own format.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027171)]
        void set_TransDateTime([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027171)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TransDateTime();

        /// <summary>
        /// GiftCardBalance and the balance fields after it are text amounts, so the culture rule
        /// from AmountDue holds for each of them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027170)]
        void set_GiftCardBalance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027170)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_GiftCardBalance();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027169)]
        void set_EBTFoodBalance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027169)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EBTFoodBalance();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027168)]
        void set_EBTCashBalance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027168)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EBTCashBalance();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027167)]
        void set_GiftPointsBalance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027167)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_GiftPointsBalance();

        /// <summary>
        /// GiftPin travels as an ordinary BSTR in both directions. The returned managed string is
        /// immutable and is not cleared by this interface after use.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027166)]
        void set_GiftPin([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027166)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_GiftPin();

        /// <summary>
        /// UnloadCount and UnloadTotalAmount, and CloseCount and CloseTotalAmount, continue the
        /// Count/TotalAmount pairs in setter-first order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027165)]
        void set_UnloadCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027165)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_UnloadCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027164)]
        void set_UnloadTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027164)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_UnloadTotalAmount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027163)]
        void set_CloseCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027163)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CloseCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027162)]
        void set_CloseTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027162)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CloseTotalAmount();

        /// <summary>
        /// InquireCount is declared as a single property between the Close pair and FSAvailBalance.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027161)]
        void set_InquireCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027161)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_InquireCount();

        /// <summary>
        /// FSAvailBalance, CBAvailBalance and the Beginning/Ending balances after them form two
        /// parallel families. Each balance is a separate text property.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027160)]
        void set_FSAvailBalance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027160)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FSAvailBalance();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027159)]
        void set_CBAvailBalance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027159)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CBAvailBalance();

        /// <summary>
        /// A caller checking that an ending balance equals a beginning balance minus activity has
        /// to parse all the values itself with one culture. For example, with "50.00" and "12.50"
        /// read invariantly, 50.00 - 12.50 gives 37.50.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027158)]
        void set_FSBeginningBalance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027158)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FSBeginningBalance();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027157)]
        void set_CBBeginningBalance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027157)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CBBeginningBalance();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027156)]
        void set_FSEndingBalance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027156)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FSEndingBalance();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027155)]
        void set_CBEndingBalance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027155)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CBEndingBalance();

        /// <summary>
        /// ImageStatus and TerminationStatus are status texts with their own DispIds, read and
        /// written like any other string field.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027154)]
        void set_ImageStatus([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027154)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ImageStatus();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027153)]
        void set_TerminationStatus([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027153)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TerminationStatus();

        /// <summary>
        /// The Customer members that follow, through ZipCode, hold name and address parts as
        /// separate text properties. Composing a full name or address is left to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027152)]
        void set_CustomerFirstName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027152)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerFirstName();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027151)]
        void set_CustomerMInit([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027151)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerMInit();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027150)]
        void set_CustomerLastName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027150)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerLastName();

        /// <summary>
        /// CustomerHouseNum is text, so a value such as "12A" survives intact where a numeric type
        /// could not hold it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027149)]
        void set_CustomerHouseNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027149)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerHouseNum();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027148)]
        void set_CustomerAddress([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027148)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerAddress();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027147)]
        void set_CustomerAppNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027147)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerAppNum();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027146)]
        void set_CustomerCity([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027146)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerCity();

        /// <summary>
        /// State and ZipCode break the Customer prefix in their names but sit in the same run of
        /// setter-first pairs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027145)]
        void set_State([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027145)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_State();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027144)]
        void set_ZipCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027144)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ZipCode();

        /// <summary>
        /// AcctNum is a text property. Keeping it as a string preserves leading zeros, which a
        /// conversion to long would drop.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027143)]
        void set_AcctNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027143)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AcctNum();

        /// <summary>
        /// ReturnCode is a code field distinct from RespCode, ResultCode and AuxRespCode, each with
        /// its own DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027142)]
        void set_ReturnCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027142)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ReturnCode();

        /// <summary>
        /// CreditLimit and MaxAuthAmount are amount texts. The culture rule from AmountDue applies
        /// when either is converted for comparison.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027141)]
        void set_CreditLimit([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027141)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CreditLimit();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027140)]
        void set_PhoneNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027140)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PhoneNum();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027139)]
        void set_MaxAuthAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027139)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MaxAuthAmount();

        /// <summary>
        /// RestrictCode is text and is best compared as a string so that leading zeros are kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027138)]
        void set_RestrictCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027138)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_RestrictCode();

        /// <summary>
        /// AddText1 through AddText4 are four independent text properties with consecutive DispIds
        /// counting down. Writing one never affects the others on the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027137)]
        void set_AddText1([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027137)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AddText1();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027136)]
        void set_AddText2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027136)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AddText2();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027135)]
        void set_AddText3([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027135)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AddText3();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027134)]
        void set_AddText4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027134)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AddText4();

        /// <summary>
        /// RecordCount is text, while Load and WriteFile take record numbers as short. Looping from
        /// a parsed count needs a cast, and above 32767 the unchecked cast wraps: for example,
        /// (short)40000 yields -25536.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027133)]
        void set_RecordCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027133)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_RecordCount();

        /// <summary>
        /// TransRecord is a single text property and is read as one string per call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027132)]
        void set_TransRecord([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027132)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TransRecord();

        /// <summary>
        /// MerchNum is an identifier held as text, and its leading zeros are preserved only if it
        /// stays a string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027131)]
        void set_MerchNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027131)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MerchNum();

        /// <summary>
        /// ReturnCheckFee is an amount as text, and ReturnCheckNote is free text. They are separate
        /// members with adjacent DispIds.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027130)]
        void set_ReturnCheckFee([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027130)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ReturnCheckFee();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027129)]
        void set_ReturnCheckNote([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027129)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ReturnCheckNote();

        /// <summary>
        /// PreAuth, PostAuth, Issuance and Deactivate counts and totals continue the
        /// Count/TotalAmount series in setter-first pairs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027128)]
        void set_PreAuthCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027128)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PreAuthCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027127)]
        void set_PreAuthTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027127)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PreAuthTotalAmount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027126)]
        void set_PostAuthCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027126)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PostAuthCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027125)]
        void set_PostAuthTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027125)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PostAuthTotalAmount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027124)]
        void set_IssuanceCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027124)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_IssuanceCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027123)]
        void set_IssuanceTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027123)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_IssuanceTotalAmount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027122)]
        void set_DeactivateCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027122)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DeactivateCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027121)]
        void set_DeactivateTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027121)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DeactivateTotalAmount();

        /// <summary>
        /// BalanceMerge, Cashout, BalanceAdjust, ReportLostStolen and Reactivate pairs follow the
        /// same shape. Their relative order is part of the vtable layout.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027120)]
        void set_BalanceMergeCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027120)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_BalanceMergeCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027119)]
        void set_BalanceMergeTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027119)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_BalanceMergeTotalAmount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027118)]
        void set_CashoutCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027118)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CashoutCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027117)]
        void set_CashoutTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027117)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CashoutTotalAmount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027116)]
        void set_BalanceAdjustCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027116)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_BalanceAdjustCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027115)]
        void set_BalanceAdjustTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027115)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_BalanceAdjustTotalAmount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027114)]
        void set_ReportLostStolenCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027114)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ReportLostStolenCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027113)]
        void set_ReportLostStolenTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027113)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ReportLostStolenTotalAmount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027112)]
        void set_ReactivateCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027112)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ReactivateCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027111)]
        void set_ReactivateTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027111)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ReactivateTotalAmount();

        /// <summary>
        /// CardLevelResults is a text property with its own DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027110)]
        void set_CardLevelResults([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027110)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CardLevelResults();

        /// <summary>
        /// DataElement22 is likewise text, and the name is used exactly as declared.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027109)]
        void set_DataElement22([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027109)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DataElement22();

        /// <summary>
        /// RewardsProgram and SystemAddress are separate text fields.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027108)]
        void set_RewardsProgram([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027108)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_RewardsProgram();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027107)]
        void set_SystemAddress([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027107)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SystemAddress();

        /// <summary>
        /// DebitCount and DebitTotalAmount, and the counts and amounts after them, are further text
        /// pairs. Some of these totals are named Amount instead of TotalAmount, and callers must
        /// use each name exactly as written.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027106)]
        void set_DebitCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027106)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DebitCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027105)]
        void set_DebitTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027105)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DebitTotalAmount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027104)]
        void set_ProcessorID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027104)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProcessorID();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027103)]
        void set_EBTCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027103)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EBTCount();

        /// <summary>
        /// The managed name of this property is EBTotalAmount, with a single T before otal, and
        /// callers must spell it that way.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027102)]
        void set_EBTotalAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027102)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EBTotalAmount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027101)]
        void set_VisaMCCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027101)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_VisaMCCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027100)]
        void set_VisaMCAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027100)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_VisaMCAmount();

        /// <summary>
        /// AmexCount and AMEXAmount use different capitalisation. C# matches member names
        /// case-sensitively, so each accessor must be written as declared.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027099)]
        void set_AmexCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027099)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmexCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027098)]
        void set_AMEXAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027098)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AMEXAmount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027097)]
        void set_EBTFoodStampCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027097)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EBTFoodStampCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027096)]
        void set_EBTFoodStampAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027096)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EBTFoodStampAmount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027095)]
        void set_EBTCashBenefitsCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027095)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EBTCashBenefitsCount();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027094)]
        void set_EBTCashBenefitsAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027094)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EBTCashBenefitsAmount();

        /// <summary>
        /// TotalBalance and TotalCount are the last properties before the operation methods.
        /// TotalBalance is an amount text, and TotalCount is a count text that needs explicit
        /// parsing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027093)]
        void set_TotalBalance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027093)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TotalBalance();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027092)]
        void set_TotalCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027092)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TotalCount();

        /// <summary>
        /// Load takes all three arguments by ref. szfilename is an object marshaled as a VARIANT: a
        /// string goes over as a BSTR variant, null as an empty variant, and Type.Missing as the
        /// standard omitted-argument marker. intRecNum is a 16-bit integer declared with default 1.
        /// blnValidate is declared with default false, and a ref bool in a COM interface is
        /// marshaled by default as VARIANT_BOOL. The RespErrType result is separate from the
        /// HRESULT: a failing HRESULT throws, while any other outcome comes back only in that
        /// value, so callers check both.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809517)]
        RespErrType Load([In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object szfilename, [In, Out, Optional, DefaultParameterValue((short)1)] ref short intRecNum, [In, Out, Optional, DefaultParameterValue(false)] ref bool blnValidate);

        /// <summary>
        /// WriteFile needs eType as an assignable RespFileType variable. szNewPrefix and szNewPath
        /// are optional VARIANT arguments, marshaled like Load's szfilename. The declared defaults
        /// are intRecNum 1, blnAppend false, blnLastRec false and blnWrite true. BatchNum is
        /// optional but has no DefaultParameterValue, unlike the others. Because every argument is
        /// ref, the component can change any of them, and the changed values are copied back into
        /// the caller's variables after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809520)]
        RespErrType WriteFile([In, Out] ref RespFileType eType, [In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object szNewPrefix, [In, Out, Optional, MarshalAs(UnmanagedType.Struct)] ref object szNewPath, [In, Out, Optional, DefaultParameterValue((short)1)] ref short intRecNum, [In, Out, Optional, DefaultParameterValue(false)] ref bool blnAppend, [In, Out, Optional] ref short BatchNum, [In, Out, Optional, DefaultParameterValue(false)] ref bool blnLastRec, [In, Out, Optional, DefaultParameterValue(true)] ref bool blnWrite);

        /// <summary>
        /// CleanString returns its result as a new managed string converted from a BSTR. szStringIn
        /// is also passed by ref, so the caller's variable can itself be altered. szReplaceList is
        /// optional with no declared default. The three flags are declared with defaults true, true
        /// and false, and the order in which they are passed fixes their meaning.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809521)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string CleanString([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szStringIn, [In, Out, Optional, MarshalAs(UnmanagedType.BStr)] ref string szReplaceList, [In, Out, Optional, DefaultParameterValue(true)] ref bool blnCompact, [In, Out, Optional, DefaultParameterValue(true)] ref bool blnTrim, [In, Out, Optional, DefaultParameterValue(false)] ref bool blnRmvNP);

        /// <summary>
        /// Clear takes no arguments and returns nothing. Its effect is visible only through later
        /// calls on the same object, and a failing HRESULT surfaces as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809522)]
        void Clear();

        /// <summary>
        /// WriteRawXML takes two required ref strings and returns a RespErrType. Like Load and
        /// WriteFile, it reports through both that value and any thrown exception, and either
        /// string variable may be replaced on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809525)]
        RespErrType WriteRawXML([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szOutString, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string szfilename);

        /// <summary>
        /// ClearErr is a separate parameterless method next to Clear, with its own DispId and slot.
        /// Calling one does not call the other on the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610809527)]
        void ClearErr();

        /// <summary>
        /// After the methods, the interface continues with more get/set pairs, starting with
        /// PS2000. Their position after ClearErr is part of the slot order, so they cannot be moved
        /// up among the earlier properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027091)]
        void set_PS2000([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027091)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PS2000();

        /// <summary>
        /// POSData is text, written and read through ref-BSTR and BSTR-return marshaling like the
        /// other string properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027090)]
        void set_POSData([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027090)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_POSData();

        /// <summary>
        /// CCAvailBalance and DCAvailBalance sit alongside the FS and CB balance families. They are
        /// separate text amounts with their own DispIds.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027089)]
        void set_CCAvailBalance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027089)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CCAvailBalance();

        /// <summary>
        /// TraceNumber and TransactionReferenceNumber are identifiers held as text, so leading
        /// zeros survive as long as the values stay strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027088)]
        void set_TraceNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027088)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TraceNumber();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027087)]
        void set_TransactionReferenceNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027087)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TransactionReferenceNumber();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027086)]
        void set_DCAvailBalance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027086)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DCAvailBalance();

        /// <summary>
        /// SurchargeAmount is an amount text, and the culture rule from AmountDue applies when it
        /// is converted.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027084)]
        void set_SurchargeAmount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027084)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SurchargeAmount();

        /// <summary>
        /// PendingNumber and CorrelationUID are plain strings. The interface does not type
        /// CorrelationUID as a Guid, so any conversion with Guid.Parse is the caller's choice and
        /// throws FormatException on text it cannot read.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027083)]
        void set_PendingNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027083)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PendingNumber();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027082)]
        void set_CorrelationUID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027082)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CorrelationUID();

        /// <summary>
        /// OpentoBuy and PasswordExpiry are text values, and any date or amount meaning has to be
        /// parsed by the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027081)]
        void set_OpentoBuy([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027081)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_OpentoBuy();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027080)]
        void set_PasswordExpiry([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027080)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PasswordExpiry();

        /// <summary>
        /// AuthTime is a separate time text from TransTime and AuthDate; each is read by its own
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027079)]
        void set_AuthTime([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027079)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AuthTime();

        /// <summary>
        /// OriginalTI and OriginalReference are distinct from TI and Reference. Each property has
        /// its own DispId, so setting one never changes the other on the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027078)]
        void set_OriginalTI([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027078)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_OriginalTI();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027077)]
        void set_OriginalReference([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027077)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_OriginalReference();

        /// <summary>
        /// EBTEndingBalance, EBTBeginningBalance and EBTAmountCash are amount texts, and the
        /// culture rule from AmountDue applies to each of them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027076)]
        void set_EBTEndingBalance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027076)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EBTEndingBalance();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027075)]
        void set_EBTBeginningBalance([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027075)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EBTBeginningBalance();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027074)]
        void set_EBTAmountCash([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027074)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EBTAmountCash();

        /// <summary>
        /// The property name is spelled EBTPreautorizedAmont in both accessors, and managed callers
        /// must use that exact spelling. The component binds by slot and DispId, not by this name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027073)]
        void set_EBTPreautorizedAmont([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027073)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EBTPreautorizedAmont();

        /// <summary>
        /// OrgHostSeq is the last pair in the interface, so its getter occupies the final vtable
        /// slot declared here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027072)]
        void set_OrgHostSeq([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1745027072)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_OrgHostSeq();
    }
}
