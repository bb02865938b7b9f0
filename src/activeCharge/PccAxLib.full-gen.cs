/*
 * Declares the managed view of a COM component's dual interface, so .NET code can fill in a charge
 * transaction's fields, send it and read back the host's answer. Callers write request fields
 * through the paired set_ and get_ property accessors and then call Send, which takes an optional
 * asynchronous flag and a FileType that defaults to TTYPE_INP. Results are then read through the
 * parameterless Get* methods such as GetResult, GetAuth, GetErrorCode and GetXMLResponse, while
 * Clear and Cancel act on the component's current transaction. The interface has no fields, so
 * every value lives in the COM object and each accessor is a cross-boundary call. Member order and
 * DispIds must keep matching the component's type library, because early-bound calls go through
 * vtable slots in declaration order and late-bound calls go through the dispatch ids.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace activeCharge
{
    /// <summary>
    /// 'Interface for the back end object.
    ///  </summary>
    [ComImport]
    [TypeLibType((short)4304)]
    [Guid("B09B3B58-6A74-4F0A-8F29-C423497FE436")]
    public interface _PccCharge
    {
        #region AuthCode

        /// <summary>
        /// 'Authorization Code of the transaction.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027211)]
        void set_AuthCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// The getter uses the same DispId, 1745027211, as set_AuthCode. A late-bound caller
        /// reaches both through that one id, and the invoke kind tells put from get, so the two ids
        /// must stay equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027211)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AuthCode();

        #endregion AuthCode

        #region ShiftID

        /// <summary>
        /// 'ShiftID of the transaction.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027210)]
        void set_ShiftID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// ShiftID declares its setter before its getter, as AuthCode does. The runtime assigns
        /// vtable slots in declaration order, so swapping the two would send each call to the other
        /// native entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027210)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ShiftID();

        #endregion ShiftID

        #region LanguageCode

        /// <summary>
        /// 'LanguageCode of the transaction.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027209)]
        void set_LanguageCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// set_LanguageCode takes its BSTR by ref with In and Out. After the call the marshaler
        /// copies the value back, so the caller's variable holds whatever the component left in it.
        /// C# also requires a variable here, not a literal.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027209)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_LanguageCode();

        #endregion LanguageCode

        #region Store

        /// <summary>
        /// 'Store Op number of the transaction.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027208)]
        void set_Store([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// get_Store returns a BSTR, which the marshaler converts to a managed string before
        /// freeing the native copy. A null BSTR arrives as a null string, not an empty one, so
        /// callers should test for both.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027208)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Store();

        #endregion Store

        #region CmrclCardFlag
        /// <summary>
        /// CmrclCardFlag is typed as a string even though it is named a flag, unlike
        /// EnhancedTransFlag, which is bool. This declaration does not fix which text values it
        /// accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027207)]
        void set_CmrclCardFlag([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// The getter for CmrclCardFlag is bound to DispId 1745027207, the same id as the setter
        /// declared just above it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027207)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CmrclCardFlag();
        #endregion CmrclCardFlag

        #region TroutD

        /// <summary>
        /// 'Transaction identifier of the transaction.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027206)]
        void set_TroutD([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// TroutD is readable and writable here as a property. GetTroutD further down is a separate
        /// method with DispId 1610809540, and this interface does not tie the two values together.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027206)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TroutD();

        #endregion TroutD

        #region EnhancedTransFlag

        /// <summary>
        /// 'EnhanceTransFlag of the transaction.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027204)]
        void set_EnhancedTransFlag([In, Out] ref bool p0);
        /// <summary>
        /// get_EnhancedTransFlag returns bool. On a COM interface method, bool marshals by default
        /// as VARIANT_BOOL, where true is -1 and false is 0 on the native side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027204)]
        bool get_EnhancedTransFlag();

        #endregion EnhancedTransFlag

        #region GratuityAmntEst

        /// <summary>
        /// 'Gratuity amount estimation of the transaction.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027203)]
        void set_GratuityAmntEst([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// GratuityAmntEst travels as a string, so the interface does no numeric parsing or
        /// rounding. The caller decides the amount's text format, for example "12.50", before
        /// setting it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027203)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_GratuityAmntEst();

        #endregion GratuityAmntEst

        #region GratuityAmnt

        /// <summary>
        /// 'Gratuity amount of the transaction.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027202)]
        void set_GratuityAmnt([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// GratuityAmnt's getter uses DispId 1745027202, one below GratuityAmntEst. Every property
        /// id in this interface follows this descending order, from 1745027211 down to 1745027103.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027202)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_GratuityAmnt();

        #endregion GratuityAmnt

        #region AmxDescription_1

        /// <summary>
        /// 'AMEX Authorization request Additional detail .
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027201)]
        void set_AmxDescription_1([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// AmxDescription_1 to _4 are four parallel text fields with consecutive ids from
        /// 1745027201 down to 1745027198. Each getter and setter pair must keep its own id, or
        /// late-bound writes land in a different field.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027201)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmxDescription_1();

        #endregion AmxDescription_1

        #region AmxDescription_2

        /// <summary>
        /// 'AMEX Authorization request Additional detail .
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027200)]
        void set_AmxDescription_2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// This is the getter for the second description field. As with the first, writing that
        /// field passes the caller's string by reference, and the string may be replaced on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027200)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmxDescription_2();

        #endregion AmxDescription_2

        #region AmxDescription_3

        /// <summary>
        /// 'AMEX Authorization request Additional detail .
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027199)]
        void set_AmxDescription_3([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// This third description field uses DispId 1745027199, shared by this getter and the
        /// setter above it. Changing one without the other splits the property in two for
        /// late-bound callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027199)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmxDescription_3();

        #endregion AmxDescription_3

        #region AmxDescription_4

        /// <summary>
        /// 'AMEX Authorization request Additional detail .
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027198)]
        void set_AmxDescription_4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// The fourth description field keeps the setter-then-getter order of the other three. That
        /// order is part of the vtable layout and must stay as it is.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027198)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmxDescription_4();

        #endregion AmxDescription_4

        #region AmxChargeDescription

        /// <summary>
        /// 'AMEX Authorization request Charge Description.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027197)]
        void set_AmxChargeDescription([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// AmxChargeDescription is separate from the four numbered description fields and takes the
        /// next id down, 1745027197. Writing it does not affect _1 to _4 on the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027197)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmxChargeDescription();

        #endregion AmxChargeDescription

        #region ItemCodes

        /// <summary>
        /// 'Item Codes of the Items in the transaction.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027196)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ItemCodes();
        /// <summary>
        /// ItemCodes declares its getter before its setter, the reverse of every property above it.
        /// This order mirrors the native vtable, so it must not be rearranged to match its
        /// neighbours.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027196)]
        void set_ItemCodes([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ItemCodes

        #region Multi

        /// <summary>
        /// Multi also puts its getter first. Its bool return marshals as VARIANT_BOOL, like
        /// EnhancedTransFlag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027195)]
        bool get_Multi();
        /// <summary>
        /// set_Multi passes the bool by ref with In and Out, so the caller's variable is written
        /// back after the call and changes if the component alters the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027195)]
        void set_Multi([In, Out] ref bool p0);

        #endregion Multi

        #region MACData

        /// <summary>
        /// 'Mac Content as a String.  This was ALWAYS one string, and caused problems.
        /// ' Consider this Obsolete, instead use MACState.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027194)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MACData();
        /// <summary>
        /// The MACData setter follows its getter and shares DispId 1745027194. MACState is a
        /// separate property with its own id, and nothing in this interface keeps MACData and
        /// MACState in step.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027194)]
        void set_MACData([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion MACData

        #region MACState

        /// <summary>
        /// ' Mac Content taking into account other PCDLL code.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027193)]
        MACState get_MACState();
        /// <summary>
        /// set_MACState passes a MACState by ref in both directions, and neither accessor carries a
        /// MarshalAs override. The default interop marshaling for the MACState type therefore
        /// applies on both the read and the write.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027193)]
        void set_MACState([In, Out] ref MACState p0);

        #endregion MACState

        #region VehicleID

        /// <summary>
        /// 'VehicleID of the transaction.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027190)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_VehicleID();
        /// <summary>
        /// VehicleID puts its getter first, as do the properties that follow it up to Command. New
        /// or moved members in this run must keep that get-then-set order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027190)]
        void set_VehicleID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion VehicleID

        #region DriverID

        /// <summary>
        /// 'DriverID of the transaction.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027189)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DriverID();
        /// <summary>
        /// The DriverID setter uses DispId 1745027189. The value exists only inside the component
        /// once this call returns, because the interface keeps no managed copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027189)]
        void set_DriverID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion DriverID

        #region RestrictionCode

        /// <summary>
        /// '01 March 2002 - Code to Indicate whether amount exceeds restricted amount.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027188)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_RestrictionCode();
        /// <summary>
        /// RestrictionCode is writable here and readable through GetRestrictCode, a separate method
        /// with DispId 1610809507. Whether both expose the same value is up to the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027188)]
        void set_RestrictionCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion RestrictionCode

        #region IDNumber

        /// <summary>
        /// '01 March 2002 - ID Number from Petro Card.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027187)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_IDNumber();
        /// <summary>
        /// Like every string setter here, set_IDNumber passes its BSTR by reference. A null managed
        /// string marshals as a null BSTR, not as an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027187)]
        void set_IDNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion IDNumber

        #region DriverPin

        /// <summary>
        /// '01 March 2002 - Driver Pin from Petro Card.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027186)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DriverPin();
        /// <summary>
        /// The DriverPin setter hands the component the caller's text as a plain BSTR. This
        /// declaration applies no transformation or masking of its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027186)]
        void set_DriverPin([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion DriverPin

        #region Odometer

        /// <summary>
        /// '01 March 2002 - Odometer Reading at Tanker Interface.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027185)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Odometer();
        /// <summary>
        /// Odometer is declared as a string, so a reading such as 123456 must be turned into text
        /// by the caller. Any leading zeros the caller includes reach the component unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027185)]
        void set_Odometer([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion Odometer

        #region ProductDetailCount

        /// <summary>
        /// '01 March 2002 - Amount of Fueling Pump details available in this transaction
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027184)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCount();
        /// <summary>
        /// ProductDetailCount is a string even though it counts detail entries, so callers convert
        /// it in both directions. The interface offers exactly ten numbered Code, Amount and
        /// Quantity slots, so entry indexes run from 1 to 10.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027184)]
        void set_ProductDetailCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailCount

        #region ProductDetailCode1

        /// <summary>
        /// '01 March 2002 - Item Code of fueling pump.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027183)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode1();
        /// <summary>
        /// ProductDetailCode, ProductDetailAmount and ProductDetailQuantity form three parallel
        /// sets of ten properties that share the index 1 to 10. Entry 3, for example, is
        /// ProductDetailCode3, ProductDetailAmount3 and ProductDetailQuantity3.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027183)]
        void set_ProductDetailCode1([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailCode1

        #region ProductDetailCode2

        /// <summary>
        /// '01 March 2002 - Item Code of fueling pump.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027182)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode2();
        /// <summary>
        /// The ProductDetailCode2 setter sits in a run of code ids that count down by one per slot,
        /// from 1745027183 for Code1 to 1745027174 for Code10.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027182)]
        void set_ProductDetailCode2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailCode2

        #region ProductDetailCode3

        /// <summary>
        /// '01 March 2002 - Item Code of fueling pump.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027181)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode3();
        /// <summary>
        /// ProductDetailCode3 uses DispId 1745027181, shared between this setter and the getter
        /// above it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027181)]
        void set_ProductDetailCode3([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailCode3

        #region ProductDetailCode4

        /// <summary>
        /// '01 March 2002 - Item Code of fueling pump.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027180)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode4();
        /// <summary>
        /// The ProductDetailCode4 setter takes the item code as text, so a code with leading zeros,
        /// such as "00123", keeps them across the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027180)]
        void set_ProductDetailCode4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailCode4

        #region ProductDetailCode5

        /// <summary>
        /// '01 March 2002 - Item Code of fueling pump.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027179)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode5();
        /// <summary>
        /// ProductDetailCode5 uses DispId 1745027179. Like every product detail slot, it is
        /// declared get-then-set.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027179)]
        void set_ProductDetailCode5([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailCode5

        #region ProductDetailCode6

        /// <summary>
        /// '01 March 2002 - Item Code of fueling pump.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027178)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode6();
        /// <summary>
        /// As with every ref string setter, calling set_ProductDetailCode6 lets the component
        /// rewrite the caller's variable on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027178)]
        void set_ProductDetailCode6([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailCode6

        #region ProductDetailCode7

        /// <summary>
        /// '01 March 2002 - Item Code of fueling pump.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027177)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode7();
        /// <summary>
        /// The ProductDetailCode7 setter uses DispId 1745027177, which is ten below the first item
        /// code id.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027177)]
        void set_ProductDetailCode7([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailCode7

        #region ProductDetailCode8

        /// <summary>
        /// '01 March 2002 - Item Code of fueling pump.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027176)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode8();
        /// <summary>
        /// If a slot index in a name changes here, its DispId must change with it. Otherwise
        /// late-bound calls would read or write a different slot from the one the name suggests.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027176)]
        void set_ProductDetailCode8([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailCode8

        #region ProductDetailCode9

        /// <summary>
        /// '01 March 2002 - Item Code of fueling pump.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027175)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode9();
        /// <summary>
        /// The ProductDetailCode9 setter uses DispId 1745027175.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027175)]
        void set_ProductDetailCode9([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailCode9

        #region ProductDetailCode10

        /// <summary>
        /// '01 March 2002 - Item Code of fueling pump.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027174)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode10();
        /// <summary>
        /// ProductDetailCode10 is the last code slot. The amount properties begin at the next id
        /// down, 1745027173.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027174)]
        void set_ProductDetailCode10([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailCode10

        #region ProductDetailAmount1

        /// <summary>
        /// '01 March 2002 -  Amount of Item.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027173)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount1();
        /// <summary>
        /// ProductDetailAmount1 to 10 carry each item's amount as text, and interop does no
        /// conversion. The decimal format is whatever the caller writes, for example "3.99".
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027173)]
        void set_ProductDetailAmount1([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailAmount1

        #region ProductDetailAmount2

        /// <summary>
        /// '01 March 2002 -  Amount of Item.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027172)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount2();
        /// <summary>
        /// The ProductDetailAmount2 setter uses DispId 1745027172, one below Amount1.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027172)]
        void set_ProductDetailAmount2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailAmount2

        #region ProductDetailAmount3

        /// <summary>
        /// '01 March 2002 -  Amount of Item.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027171)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount3();
        /// <summary>
        /// Because no conversion happens in this declaration, a decimal separator in the Amount3
        /// string reaches the component exactly as written.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027171)]
        void set_ProductDetailAmount3([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailAmount3

        #region ProductDetailAmount4

        /// <summary>
        /// '01 March 2002 -  Amount of Item.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027170)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount4();
        /// <summary>
        /// The ProductDetailAmount4 setter uses DispId 1745027170.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027170)]
        void set_ProductDetailAmount4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailAmount4

        #region ProductDetailAmount5

        /// <summary>
        /// '01 March 2002 -  Amount of Item.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027169)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount5();
        /// <summary>
        /// set_ProductDetailAmount5 passes the amount by reference, so a reformatted value left by
        /// the component comes back in the caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027169)]
        void set_ProductDetailAmount5([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailAmount5

        #region ProductDetailAmount6

        /// <summary>
        /// '01 March 2002 -  Amount of Item.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027168)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount6();
        /// <summary>
        /// The ProductDetailAmount6 setter uses DispId 1745027168.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027168)]
        void set_ProductDetailAmount6([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailAmount6

        #region ProductDetailAmount7

        /// <summary>
        /// '01 March 2002 -  Amount of Item.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027167)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount7();
        /// <summary>
        /// The ProductDetailAmount7 setter uses DispId 1745027167. It follows the same get-then-set
        /// order as the rest of the product detail block.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027167)]
        void set_ProductDetailAmount7([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailAmount7

        #region ProductDetailAmount8

        /// <summary>
        /// '01 March 2002 -  Amount of Item.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027166)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount8();
        /// <summary>
        /// The ProductDetailAmount8 setter uses DispId 1745027166.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027166)]
        void set_ProductDetailAmount8([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailAmount8

        #region ProductDetailAmount9

        /// <summary>
        /// '01 March 2002 -  Amount of Item.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027165)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount9();
        /// <summary>
        /// The ProductDetailAmount9 setter uses DispId 1745027165, next to last in the amount run.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027165)]
        void set_ProductDetailAmount9([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailAmount9

        #region ProductDetailAmount10

        /// <summary>
        /// '01 March 2002 -  Amount of Item.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027164)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount10();
        /// <summary>
        /// ProductDetailAmount10 closes the amount run at DispId 1745027164. The quantities start
        /// one id lower.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027164)]
        void set_ProductDetailAmount10([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailAmount10

        #region ProductDetailQuantity1

        /// <summary>
        /// '01 March 2002 -  Number of Units/Product.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027163)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity1();
        /// <summary>
        /// ProductDetailQuantity1 to 10 hold a unit count per entry. Like the amounts they are
        /// strings, and their ids run from 1745027163 down to 1745027154.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027163)]
        void set_ProductDetailQuantity1([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailQuantity1

        #region ProductDetailQuantity2

        /// <summary>
        /// '01 March 2002 -  Number of Units/Product.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027162)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity2();
        /// <summary>
        /// The ProductDetailQuantity2 setter uses DispId 1745027162. A quantity such as 2.5 has to
        /// be written as text.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027162)]
        void set_ProductDetailQuantity2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailQuantity2

        #region ProductDetailQuantity3

        /// <summary>
        /// '01 March 2002 -  Number of Units/Product.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027161)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity3();
        /// <summary>
        /// The ProductDetailQuantity3 setter uses DispId 1745027161.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027161)]
        void set_ProductDetailQuantity3([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailQuantity3

        #region ProductDetailQuantity4

        /// <summary>
        /// '01 March 2002 -  Number of Units/Product.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027160)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity4();
        /// <summary>
        /// The ProductDetailQuantity4 setter uses DispId 1745027160, shared with the getter
        /// declared before it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027160)]
        void set_ProductDetailQuantity4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailQuantity4

        #region ProductDetailQuantity5

        /// <summary>
        /// '01 March 2002 -  Number of Units/Product.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027159)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity5();
        /// <summary>
        /// The ProductDetailQuantity5 setter uses DispId 1745027159.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027159)]
        void set_ProductDetailQuantity5([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailQuantity5

        #region ProductDetailQuantity6

        /// <summary>
        /// '01 March 2002 -  Number of Units/Product.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027158)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity6();
        /// <summary>
        /// Like the other quantity setters, set_ProductDetailQuantity6 passes its value by
        /// reference with In and Out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027158)]
        void set_ProductDetailQuantity6([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailQuantity6

        #region ProductDetailQuantity7

        /// <summary>
        /// '01 March 2002 -  Number of Units/Product.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027157)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity7();
        /// <summary>
        /// The ProductDetailQuantity7 setter uses DispId 1745027157.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027157)]
        void set_ProductDetailQuantity7([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailQuantity7

        #region ProductDetailQuantity8

        /// <summary>
        /// '01 March 2002 -  Number of Units/Product.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027156)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity8();
        /// <summary>
        /// The ProductDetailQuantity8 setter uses DispId 1745027156.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027156)]
        void set_ProductDetailQuantity8([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailQuantity8

        #region ProductDetailQuantity9

        /// <summary>
        /// '01 March 2002 -  Number of Units/Product.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027155)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity9();
        /// <summary>
        /// The ProductDetailQuantity9 setter uses DispId 1745027155.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027155)]
        void set_ProductDetailQuantity9([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailQuantity9

        #region ProductDetailQuantity10

        /// <summary>
        /// '01 March 2002 -  Number of Units/Product.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027154)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity10();
        /// <summary>
        /// ProductDetailQuantity10 is the last of the thirty product detail properties, at DispId
        /// 1745027154.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027154)]
        void set_ProductDetailQuantity10([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion ProductDetailQuantity10

        #region StoreNum
        /// <summary>
        /// StoreNum is a separate property from Store above, with its own DispId, 1745027153. This
        /// interface does not link the two, so setting one leaves the other as it was.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027153)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_StoreNum();
        /// <summary>
        /// The StoreNum setter has the same ref BSTR signature as every string setter, so the
        /// caller's variable may be rewritten on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027153)]
        void set_StoreNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion StoreNum

        #region SSNum
        /// <summary>
        /// The SSNum getter uses DispId 1745027152 and returns its value as a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027152)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SSNum();
        /// <summary>
        /// The SSNum setter passes the caller's text through unchanged, by reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027152)]
        void set_SSNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion SSNum

        #region CustomerHouseNum
        /// <summary>
        /// CustomerHouseNum is a read-write property. GetCustomerHouseNum further down is a
        /// separate method with DispId 1610809497, and nothing here ties their values together.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027151)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerHouseNum();
        /// <summary>
        /// The CustomerHouseNum setter shares DispId 1745027151 with the getter above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027151)]
        void set_CustomerHouseNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion CustomerHouseNum

        #region Phone_Number

        /// <summary>
        /// Phone_Number is a property with DispId 1745027150. GetPhoneNum further down is a
        /// distinct method with DispId 1610809506.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027150)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Phone_Number();
        /// <summary>
        /// The Phone_Number setter takes the number as text, so any formatting characters the
        /// caller includes are passed along as written.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027150)]
        void set_Phone_Number([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion Phone_Number

        #region PumpNumber
        /// <summary>
        /// PumpNumber is a string like the other number-named fields, so a pump such as 4 must be
        /// written as "4".
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027149)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PumpNumber();
        /// <summary>
        /// The PumpNumber setter uses DispId 1745027149.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027149)]
        void set_PumpNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion PumpNumber

        #region FleetCard
        /// <summary>
        /// FleetCard's getter uses DispId 1745027148. It is a string, not a bool, like FraudFlag
        /// further down.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027148)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FleetCard();
        /// <summary>
        /// The FleetCard setter passes its value by reference in both directions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027148)]
        void set_FleetCard([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion FleetCard

        #region CreditPlanNumber
        /// <summary>
        /// The CreditPlanNumber getter uses DispId 1745027147.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027147)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CreditPlanNumber();
        /// <summary>
        /// The CreditPlanNumber setter shares DispId 1745027147 with the getter above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027147)]
        void set_CreditPlanNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion CreditPlanNumber

        #region Command

        /// <summary>
        /// '01 March 2002 - Separated 'cmd' into varraible.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027146)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Command();
        /// <summary>
        /// set_Command follows its getter, and both use DispId 1745027146. Command is the last
        /// property in the get-then-set run that began at VehicleID.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027146)]
        void set_Command([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);

        #endregion Command

        #region GetTransRecord
        /// <summary>
        /// 'Read the Transaction Record from Backend.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809489)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTransRecord();
        #endregion GetTransRecord

        #region GetRecordCount
        /// <summary>
        /// GetRecordCount is a plain method, not a property, so it has no SpecialName and no
        /// setter. It returns the count as a string that callers must parse. Its DispId,
        /// 1610809490, directly follows GetTransRecord's 1610809489.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809490)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRecordCount();
        #endregion GetRecordCount

        #region DEST_ZIP_CODE
        /// <summary>
        /// DEST_ZIP_CODE returns to setter-before-getter order, as at the top of the interface.
        /// That order belongs to the native layout, so it must stay.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027135)]
        void set_DEST_ZIP_CODE([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// The DEST_ZIP_CODE getter shares DispId 1745027135 with the setter just above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027135)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DEST_ZIP_CODE();
        #endregion DEST_ZIP_CODE

        #region BillPay
        /// <summary>
        /// BillPay also declares its setter first, with DispId 1745027134. It is a string, so its
        /// accepted values are set by the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027134)]
        void set_BillPay([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// The BillPay getter uses the same DispId as its setter, as every property pair here does.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027134)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_BillPay();
        #endregion BillPay

        #region Installment
        /// <summary>
        /// From Installment down to SKULoyalty, each getter again comes before its setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027133)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Installment();
        /// <summary>
        /// The Installment setter uses DispId 1745027133.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027133)]
        void set_Installment([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion Installment

        #region SourceCode
        /// <summary>
        /// The SourceCode getter uses DispId 1745027132.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027132)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SourceCode();
        /// <summary>
        /// The SourceCode setter passes the caller's string by reference, so it may be updated on
        /// return.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027132)]
        void set_SourceCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion SourceCode

        #region FraudFlag
        /// <summary>
        /// FraudFlag is a string rather than a bool, unlike EnhancedTransFlag and Multi, so callers
        /// must use the exact text the component expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027131)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FraudFlag();
        /// <summary>
        /// The FraudFlag setter shares DispId 1745027131 with the getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027131)]
        void set_FraudFlag([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion FraudFlag

        #region IDType
        /// <summary>
        /// The IDType getter uses DispId 1745027130.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027130)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_IDType();
        /// <summary>
        /// The IDType setter follows the get-then-set order of this block.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027130)]
        void set_IDType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion IDType

        #region MiddleInt
        /// <summary>
        /// MiddleInt is a read-write property. GetCustomerMInit further down is a separate method
        /// with DispId 1610809495.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027129)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MiddleInt();
        /// <summary>
        /// The MiddleInt setter uses DispId 1745027129.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027129)]
        void set_MiddleInt([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion MiddleInt

        #region Suffix
        /// <summary>
        /// The Suffix getter uses DispId 1745027128.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027128)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Suffix();
        /// <summary>
        /// The Suffix setter passes its text by reference with In and Out.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027128)]
        void set_Suffix([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion Suffix

        #region AptSuite
        /// <summary>
        /// AptSuite is a property with DispId 1745027127. GetCustomerAppNum further down is a
        /// distinct method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027127)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AptSuite();
        /// <summary>
        /// The AptSuite setter shares DispId 1745027127 with the getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027127)]
        void set_AptSuite([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion AptSuite

        #region City
        /// <summary>
        /// City uses DispId 1745027126. CustomerCity further down is a different property with id
        /// 1745027112, and GetCustomerCity is a different method again.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027126)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_City();
        /// <summary>
        /// The City setter writes only City, not CustomerCity, on the managed side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027126)]
        void set_City([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion City

        #region EMail
        /// <summary>
        /// The EMail getter uses DispId 1745027125.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027125)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EMail();
        /// <summary>
        /// The EMail setter passes the address text unchanged, by reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027125)]
        void set_EMail([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion EMail

        #region EmpName
        /// <summary>
        /// The EmpName getter uses DispId 1745027124.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027124)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EmpName();
        /// <summary>
        /// The EmpName setter shares DispId 1745027124 with the getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027124)]
        void set_EmpName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion EmpName

        #region HomeOwner
        /// <summary>
        /// HomeOwner is a string property, not a bool, with DispId 1745027123.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027123)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_HomeOwner();
        /// <summary>
        /// The HomeOwner setter passes its value by reference in both directions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027123)]
        void set_HomeOwner([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion HomeOwner

        #region State
        /// <summary>
        /// State is a property with DispId 1745027122. GetState further down is a separate method
        /// with DispId 1610809501.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027122)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_State();
        /// <summary>
        /// The State setter uses DispId 1745027122.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027122)]
        void set_State([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion State

        #region CustomerLastName
        /// <summary>
        /// CustomerLastName is a read-write property. GetCustomerLastName further down is a
        /// distinct method with DispId 1610809496.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027121)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerLastName();
        /// <summary>
        /// The CustomerLastName setter shares DispId 1745027121 with the getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027121)]
        void set_CustomerLastName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion CustomerLastName

        #region CustomerFirstName
        /// <summary>
        /// CustomerFirstName uses DispId 1745027120. GetCustomerFirstName further down is a
        /// separate method with DispId 1610809494.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027120)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerFirstName();
        /// <summary>
        /// The CustomerFirstName setter passes the name by reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027120)]
        void set_CustomerFirstName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion CustomerFirstName

        #region DateOfBirth
        /// <summary>
        /// DateOfBirth is a string, so the date format is chosen by the caller. Interop performs no
        /// date conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027119)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_DateOfBirth();
        /// <summary>
        /// The DateOfBirth setter shares DispId 1745027119 with the getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027119)]
        void set_DateOfBirth([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion DateOfBirth

        #region WorkPhoneNum
        /// <summary>
        /// The WorkPhoneNum getter uses DispId 1745027118.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027118)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_WorkPhoneNum();
        /// <summary>
        /// The WorkPhoneNum setter passes its text by reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027118)]
        void set_WorkPhoneNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion WorkPhoneNum

        #region ReplyStatusFlag
        /// <summary>
        /// ReplyStatusFlag is another text-typed flag, with DispId 1745027117.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027117)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ReplyStatusFlag();
        /// <summary>
        /// The ReplyStatusFlag setter shares its DispId with the getter above.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027117)]
        void set_ReplyStatusFlag([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion ReplyStatusFlag

        #region PendingNumber
        /// <summary>
        /// PendingNumber is a property with DispId 1745027116. GetPendingNumber further down is a
        /// separate method with DispId 1610809529.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027116)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PendingNumber();
        /// <summary>
        /// The PendingNumber setter uses the ref BSTR pattern shared by every string setter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027116)]
        void set_PendingNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion PendingNumber

        #region CorrelationUID
        /// <summary>
        /// CorrelationUID uses DispId 1745027115. GetCorrelationUID further down is a distinct
        /// method with DispId 1610809530.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027115)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CorrelationUID();
        /// <summary>
        /// The CorrelationUID setter shares DispId 1745027115 with the getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027115)]
        void set_CorrelationUID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion CorrelationUID

        #region PhotoIDState
        /// <summary>
        /// The PhotoIDState getter uses DispId 1745027114.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027114)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PhotoIDState();
        /// <summary>
        /// The PhotoIDState setter passes its value by reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027114)]
        void set_PhotoIDState([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion PhotoIDState

        #region AnnualIncome
        /// <summary>
        /// AnnualIncome is text, so the caller controls its numeric format. The marshaler does not
        /// parse it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027113)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AnnualIncome();
        /// <summary>
        /// The AnnualIncome setter uses DispId 1745027113.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027113)]
        void set_AnnualIncome([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion AnnualIncome

        #region CustomerCity
        /// <summary>
        /// CustomerCity is separate from City above, with its own DispId, 1745027112.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027112)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerCity();
        /// <summary>
        /// The CustomerCity setter writes only CustomerCity.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027112)]
        void set_CustomerCity([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion CustomerCity

        #region FSA
        /// <summary>
        /// FSA is a string property with DispId 1745027111. The Amount properties after it, from
        /// AmountHealthCare to AmountCopay, are strings too.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027111)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FSA();
        /// <summary>
        /// The FSA setter shares DispId 1745027111 with the getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027111)]
        void set_FSA([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion FSA

        #region AmountHealthCare
        /// <summary>
        /// AmountHealthCare carries its amount as text, so a value such as "25.00" is formatted by
        /// the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027110)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmountHealthCare();
        /// <summary>
        /// The AmountHealthCare setter uses DispId 1745027110.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027110)]
        void set_AmountHealthCare([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion AmountHealthCare

        #region AmountPrescription
        /// <summary>
        /// The AmountPrescription getter uses DispId 1745027109.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027109)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmountPrescription();
        /// <summary>
        /// The AmountPrescription setter passes the amount text by reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027109)]
        void set_AmountPrescription([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion AmountPrescription

        #region AmountVision
        /// <summary>
        /// The AmountVision getter uses DispId 1745027108.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027108)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmountVision();
        /// <summary>
        /// The AmountVision setter shares DispId 1745027108 with the getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027108)]
        void set_AmountVision([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion AmountVision

        #region AmountClinic
        /// <summary>
        /// The AmountClinic getter uses DispId 1745027107.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027107)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmountClinic();
        /// <summary>
        /// The AmountClinic setter passes its value by reference in both directions.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027107)]
        void set_AmountClinic([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion AmountClinic

        #region AmountDental
        /// <summary>
        /// The AmountDental getter uses DispId 1745027106.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027106)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmountDental();
        /// <summary>
        /// The AmountDental setter shares DispId 1745027106 with the getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027106)]
        void set_AmountDental([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion AmountDental

        #region AmountTransit
        /// <summary>
        /// The AmountTransit getter uses DispId 1745027105.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027105)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmountTransit();
        /// <summary>
        /// The AmountTransit setter passes its text by reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027105)]
        void set_AmountTransit([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion AmountTransit

        #region AmountCopay
        /// <summary>
        /// AmountCopay is the last of the Amount text properties, at DispId 1745027104.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027104)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AmountCopay();
        /// <summary>
        /// The AmountCopay setter shares DispId 1745027104 with the getter.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027104)]
        void set_AmountCopay([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion AmountCopay

        #region SKULoyalty
        /// <summary>
        /// The SKULoyalty getter uses DispId 1745027103, the lowest property id in the interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027103)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SKULoyalty();
        /// <summary>
        /// SKULoyalty's setter is the last property accessor. The members after it, such as Clear,
        /// Send and the Get* readers, are plain methods with ids in the 1610809xxx range.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), SpecialName, DispId(1745027103)]
        void set_SKULoyalty([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        #endregion SKULoyalty

        #region Clear
        /// <summary>
        /// initialize all properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809491)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Clear();
        #endregion Clear

        #region Send

        /// <summary>
        /// Send transaction
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809492)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Send([In, Out, Optional] ref bool Asynchronous, [In, Out, Optional, DefaultParameterValue(FileType.TTYPE_INP)] ref FileType FileType);

        #endregion Send

        #region GetAuth

        /// <summary>
        /// Get AuthCode value
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809493)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAuth();
        #endregion GetAuth

        #region GetCustomerFirstName

        /// <summary>
        /// Get Customer First name
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809494)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCustomerFirstName();
        #endregion GetCustomerFirstName

        #region GetCustomerMInit

        /// <summary>
        /// Get Customer Middle Initial
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809495)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCustomerMInit();
        #endregion GetCustomerMInit

        #region GetCustomerLastName

        /// <summary>
        /// Get Customer Last Name
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809496)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCustomerLastName();
        #endregion GetCustomerLastName

        #region GetCustomerHouseNum

        /// <summary>
        /// Get Street number
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809497)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCustomerHouseNum();
        #endregion GetCustomerHouseNum

        #region GetCustomerAddress

        /// <summary>
        /// Get Customer Address
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809498)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCustomerAddress();
        #endregion GetCustomerAddress

        #region GetCustomerAppNum

        /// <summary>
        /// Get an apartment number
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809499)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCustomerAppNum();
        #endregion GetCustomerAppNum

        #region GetCustomerCity

        /// <summary>
        /// Get Customer City
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809500)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCustomerCity();
        #endregion GetCustomerCity

        #region GetState

        /// <summary>
        /// Get Home Address - State
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809501)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetState();
        #endregion GetState

        #region GetZipCode

        /// <summary>
        /// Get Home Address - ZIP
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809502)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetZipCode();
        #endregion GetZipCode

        #region GetAcctNum

        /// <summary>
        /// Get customer account number
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809503)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAcctNum();
        #endregion GetAcctNum

        #region GetReturnCode

        /// <summary>
        /// Get host return code
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809504)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetReturnCode();
        #endregion GetReturnCode

        #region GetCreditLimit

        /// <summary>
        /// Get Credit Limit
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809505)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCreditLimit();
        #endregion GetCreditLimit

        #region GetPhoneNum

        /// <summary>
        /// Get Phone Number
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809506)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPhoneNum();
        #endregion GetPhoneNum

        #region GetRestrictCode

        /// <summary>
        /// Get restriction code
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809507)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRestrictCode();
        #endregion GetRestrictCode

        #region GetMaxAuth

        /// <summary>
        /// Get Maximum Amount allowed
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809508)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMaxAuth();
        #endregion GetMaxAuth

        #region GetAddText1

        /// <summary>
        /// Get additional text returned from the host
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809509)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAddText1();
        #endregion GetAddText1

        #region GetAddText2

        /// <summary>
        /// Get additional text returned from the host
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809510)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAddText2();
        #endregion GetAddText2

        #region GetAddText3

        /// <summary>
        /// Get additional text returned from the host
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809511)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAddText3();
        #endregion GetAddText3

        #region GetAddText4

        /// <summary>
        /// Get additional text returned from the host
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809512)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAddText4();
        #endregion GetAddText4

        #region GetMiscMessage

        /// <summary>
        /// Get Misc. Text returned from the host
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809513)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMiscMessage();
        #endregion GetMiscMessage

        #region GetAVS

        /// <summary>
        /// Get Address Verification Services string
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809514)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAVS();
        #endregion GetAVS

        #region GetCaptured

        /// <summary>
        /// Check MSI Captured Status
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809515)]
        bool GetCaptured();
        #endregion GetCaptured

        #region GetCreditCardType
        /// <summary>
        /// Determine the credit card type based on prefix logic
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809516)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCreditCardType([In, MarshalAs(UnmanagedType.BStr)] string strCardNumber);
        #endregion GetCreditCardType

        #region GetErrorCode
        /// <summary>
        /// Returns last error code
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809517)]
        int GetErrorCode();
        #endregion GetErrorCode

        #region GetErrorDesc

        /// <summary>
        /// Returns last error description
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809518)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetErrorDesc();
        #endregion GetErrorDesc

        #region GetUpdateData

        /// <summary>
        /// Returns last update data
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809519)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUpdateData();
        #endregion GetUpdateData

        #region GetIND
        /// <summary>
        /// GetIND takes no arguments and returns a BSTR converted to a managed string. It uses
        /// DispId 1610809520, and the interface declares no setter for it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809520)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetIND();
        #endregion GetIND

        #region GetMSI
        /// <summary>
        /// GetMSI uses DispId 1610809522 and returns its value as a string. The interface offers no
        /// way to set it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809522)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMSI();
        #endregion GetMSI

        #region GetPEM
        /// <summary>
        /// Retrieve value of Petro Identification Numbe
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809523)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPEM();
        #endregion GetPEM

        #region GetRefNumber

        /// <summary>
        /// Get RefNumber
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809524)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRefNumber();
        #endregion GetRefNumber

        #region GetRespCode

        /// <summary>
        /// Get Response Code
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809525)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRespCode();
        #endregion GetRespCode

        #region GetResult

        /// <summary>
        /// Get Result Code
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809526)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetResult();
        #endregion GetResult

        #region GetRewardsTextResponse

        /// <summary>
        /// Get Rewards Text Response Code
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809527)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRewardsTextResponse();
        #endregion GetRewardsTextResponse

        #region GetRET

        /// <summary>
        /// Get Host Return Text
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809528)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRET();
        #endregion GetRET

        #region GetPendingNumber

        /// <summary>
        /// Get Pended credit Confirmation.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809529)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPendingNumber();
        #endregion GetPendingNumber

        #region GetCorrelationUID

        /// <summary>
        /// Get Correlation UID
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809530)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCorrelationUID();
        #endregion GetCorrelationUID

        #region GetOpentoBuy
        /// <summary>
        /// Get Open to Buy
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809531)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetOpentoBuy();
        #endregion GetOpentoBuy

        #region GetTBatch

        /// <summary>
        /// Get Batch Number
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809532)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTBatch();
        #endregion GetTBatch

        #region GetTDate

        /// <summary>
        /// Get Transaction Date
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809533)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTDate();
        #endregion GetTDate

        #region GetTI

        /// <summary>
        /// Get Transaction ID
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809534)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTI();
        #endregion GetTI

        #region GetTicket

        /// <summary>
        /// Get Ticket Number
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809535)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTicket();
        #endregion GetTicket

        #region GetTICode

        /// <summary>
        /// Get Item Code
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809536)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTICode();
        #endregion GetTICode

        #region GetTitem

        /// <summary>
        /// Get Item
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809537)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTitem();
        #endregion GetTitem

        #region GetTIM

        /// <summary>
        /// Get Transaction Time
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809538)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTIM();
        #endregion GetTIM

        #region GetACI

        /// <summary>
        /// Get Team ID
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809539)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetACI();
        #endregion GetACI

        #region GetTroutD

        /// <summary>
        /// Get TroutD
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809540)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTroutD();
        #endregion GetTroutD

        #region GetTransNum
        /// <summary>
        /// Get Transaction Number
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809541)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTransNum();
        #endregion GetTransNum

        #region GetPCard

        /// <summary>
        /// Get Petro Card setting
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809542)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPCard();
        #endregion GetPCard

        #region VerifyAmount

        /// <summary>
        /// Verify Amount for Validity
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809543)]
        bool VerifyAmount();
        #endregion VerifyAmount

        #region VerifyCreditCard

        /// <summary>
        /// Verify Credit Card Number for validity
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809544)]
        bool VerifyCreditCard([In, Out, MarshalAs(UnmanagedType.BStr)] ref string CardNumber);
        #endregion VerifyCreditCard

        #region ValidCardLength

        /// <summary>
        /// Verify Card Length PRIOR to verifying the card number itself
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809545)]
        bool ValidCardLength([In, Out, MarshalAs(UnmanagedType.BStr)] ref string CardNumber);
        #endregion ValidCardLength

        #region ValidCardLengthII

        /// <summary>
        /// PAE Fix to handle PAE card number correctly.
        ///  </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809546)]
        bool ValidCardLengthII([In, Out, MarshalAs(UnmanagedType.BStr)] ref string strCardNumber, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string strCardIssuer);
        #endregion ValidCardLengthII

        #region ValidIssuer
        /// <summary>
        /// Determine valid Card Issuer for Prefix Logic
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809547)]
        bool ValidIssuer([In, Out, MarshalAs(UnmanagedType.BStr)] ref string CardIssuer);
        #endregion ValidIssuer

        #region VerifyExpDate

        /// <summary>
        /// Verify Expiration Date for Validity
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809548)]
        bool VerifyExpDate();
        #endregion VerifyExpDate

        #region ValidDate

        /// <summary>
        /// Verify from input person enters
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809549)]
        bool ValidDate();
        #endregion ValidDate

        #region VerifyMerchantNumber

        /// <summary>
        /// Verify Merchant Number for Validity
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809550)]
        bool VerifyMerchantNumber();
        #endregion VerifyMerchantNumber

        #region VerifyProcessor

        /// <summary>
        /// Verify Processor for Validity
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809551)]
        bool VerifyProcessor();
        #endregion VerifyProcessor

        #region Cancel

        /// <summary>
        /// Cancel the current transaction.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809556)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Cancel();
        #endregion Cancel

        #region PccSysExists

        /// <summary>
        /// Check for command file existence.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809557)]
        bool PccSysExists();
        #endregion PccSysExists

        #region WriteExtFileMessage

        /// <summary>
        /// Write a message to the external file phase 2 use only
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809558)]
        bool WriteExtFileMessage();
        #endregion WriteExtFileMessage

        #region DeleteUserFiles
        /// <summary>
        /// Remove all Active Charge Files for This User
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809560)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DeleteUserFiles();
        #endregion DeleteUserFiles

        #region GetCVV2

        /// <summary>
        /// Verification Value transmitted from Track II
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809564)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCVV2();
        #endregion GetCVV2

        #region GetHostType

        /// <summary>
        /// Determine the host type
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809566)]
        short GetHostType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szProcessor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string szMerchNum, [In, Out] ref byte eTIDType);
        #endregion GetHostType

        #region CheckPCard

        /// <summary>
        /// Pcard Test
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809567)]
        bool CheckPCard([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szCard);
        #endregion CheckPCard

        #region GetXMLResponse

        /// <summary>
        /// Get response in XML format
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809568)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetXMLResponse();
        #endregion GetXMLResponse

        #region GetMerchNum

        /// <summary>
        /// Get merchant number
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809569)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMerchNum();
        #endregion GetMerchNum

        #region GetPS2000

        /// <summary>
        /// PS2000 data
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809570)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPS2000();
        #endregion GetPS2000

        #region GetCCAvailBalance

        /// <summary>
        /// Get CC_ AVAIL_ BALANCE
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809571)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCCAvailBalance();
        #endregion GetCCAvailBalance

        #region GetTraceNumber

        /// <summary>
        /// Get trace number
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809572)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTraceNumber();
        #endregion GetTraceNumber

        #region GetTransactionReferenceNumber

        /// <summary>
        /// Get transaction reference number
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809573)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTransactionReferenceNumber();
        #endregion GetTransactionReferenceNumber

        #region GetAuthAmount

        /// <summary>
        /// Get auth amount
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809574)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAuthAmount();
        #endregion GetAuthAmount

        #region GetAmountDue

        /// <summary>
        /// Get amount due
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809575)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAmountDue();
        #endregion GetAmountDue

        #region GetCardLevelResults

        /// <summary>
        /// Get card level results
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809576)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCardLevelResults();
        #endregion GetCardLevelResults

        #region GetReceipt

        /// <summary>
        /// Get Receipt
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1610809577)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetReceipt();
        #endregion GetReceipt
    }
}
