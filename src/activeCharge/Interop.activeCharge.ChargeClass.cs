/*
 * Wraps a COM class so .NET code can drive it like an ordinary object: `new PccChargeClass()`
 * makes the runtime create the COM object registered under the class GUID, and every extern member
 * forwards its call to that object by DispId. Input goes in through the set_ accessors, each
 * passing a BSTR, bool or enum by reference, so the COM side can also write a value back into the
 * caller's variable. Output comes back through get_ accessors and through the Get methods, which
 * return BSTRs or small integers and booleans. Clear, Send, Cancel and DeleteUserFiles hand back a
 * VARIANT surfaced as object, and the Verify and Valid methods answer with bool. The managed class
 * declares no fields, so every value set or read lives inside the COM object.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this Guid means the runtime, not managed code, builds the instance, and it
    /// can do so only if a class with that CLSID is registered; otherwise construction throws a
    /// COMException. ClassInterfaceType.None stops the runtime from generating a class interface
    /// for this type. The ComSourceInterfaces string is a list of names separated and ended by null
    /// characters, and it names the interface whose events can be hooked through __PccCharge_Event.
    /// FCanCreate marks the type as creatable. Every member signature must keep matching the
    /// interfaces listed on the class line, or the type will not compile.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("DD34CE93-29BA-4B66-83B5-9646962BA404"), ComSourceInterfaces("activeCharge.__PccCharge\0\0"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class PccChargeClass : _PccCharge, PccCharge, __PccCharge_Event
    {
        /// <summary>
        /// Each COM property appears here as a get_ and a set_ method that share one DispId, and
        /// the shared id is how both reach the same property on the COM object. The setter takes
        /// its value by ref with In and Out. The string is copied out as a BSTR, and whatever the
        /// COM side leaves in that BSTR is copied back into the caller's variable. A caller that
        /// runs `string s = "x"; set_AuthCode(ref s);` should therefore not assume s still holds
        /// "x" afterwards.
        /// </summary>
        [DispId(0x6803008b)]
        public virtual extern void set_AuthCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// The returned BSTR is converted into a new managed string, and a null BSTR arrives as a
        /// null string rather than an empty one, so callers that compare or trim the value need a
        /// null check.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803008b)]
        public virtual extern string get_AuthCode();
        /// <summary>
        /// DispIds fall by one from AuthCode at 0x6803008b to ShiftID at 0x6803008a and on down the
        /// list. Giving a getter or setter a different id from its partner would send that half to
        /// another property on the COM object, with no compile-time error.
        /// </summary>
        [DispId(0x6803008a)]
        public virtual extern void set_ShiftID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803008a)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ShiftID();
        /// <summary>
        /// LanguageCode follows the same pattern: the setter's ref string can come back changed,
        /// and the getter converts the returned BSTR to a managed string.
        /// </summary>
        [DispId(0x68030089)]
        public virtual extern void set_LanguageCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030089)]
        public virtual extern string get_LanguageCode();
        /// <summary>
        /// Store, at 0x68030088, is a different DispId from StoreNum at 0x68030051. They are two
        /// separate properties, and nothing in this class copies a value from one to the other.
        /// </summary>
        [DispId(0x68030088)]
        public virtual extern void set_Store([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030088)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Store();
        /// <summary>
        /// CmrclCardFlag is typed as a string even though it is named as a flag, so the caller
        /// chooses its text content. No bool conversion happens, unlike EnhancedTransFlag and
        /// Multi.
        /// </summary>
        [DispId(0x68030087)]
        public virtual extern void set_CmrclCardFlag([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030087)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_CmrclCardFlag();
        /// <summary>
        /// The TroutD property accessors use DispId 0x68030086, while the GetTroutD method further
        /// down uses 0x600300c4. They are separate COM members, so a value read through one cannot
        /// be assumed equal to the other without checking.
        /// </summary>
        [DispId(0x68030086)]
        public virtual extern void set_TroutD([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030086)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_TroutD();
        /// <summary>
        /// The bool has no MarshalAs, so the runtime's default COM bool marshaling applies
        /// (VARIANT_BOOL, where true is -1 and false is 0), converting in both directions because
        /// the parameter is ref.
        /// </summary>
        [DispId(0x68030084)]
        public virtual extern void set_EnhancedTransFlag([In, Out] ref bool p0);
        /// <summary>
        /// The getter returns the COM-side VARIANT_BOOL converted to a managed bool. Any nonzero
        /// value reads as true.
        /// </summary>
        [DispId(0x68030084)]
        public virtual extern bool get_EnhancedTransFlag();
        /// <summary>
        /// Amounts such as the two gratuity values travel as text, not numbers. The marshaler does
        /// no numeric conversion or validation, so digits, decimal separator and any sign are left
        /// entirely to the caller and the COM object. For example, "12.50" and "1250" reach the COM
        /// side unchanged as different strings.
        /// </summary>
        [DispId(0x68030083)]
        public virtual extern void set_GratuityAmntEst([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030083)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_GratuityAmntEst();
        /// <summary>
        /// GratuityAmnt sits one DispId below GratuityAmntEst (0x68030082 against 0x68030083), so
        /// the two are distinct properties even though their names differ only by a suffix.
        /// </summary>
        [DispId(0x68030082)]
        public virtual extern void set_GratuityAmnt([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030082)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_GratuityAmnt();
        /// <summary>
        /// The four numbered AmxDescription properties take DispIds 0x68030081 down to 0x6803007e,
        /// followed by AmxChargeDescription at 0x6803007d. The order of In, Out and MarshalAs
        /// inside the brackets varies between members and has no effect on marshaling.
        /// </summary>
        [DispId(0x68030081)]
        public virtual extern void set_AmxDescription_1([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030081)]
        public virtual extern string get_AmxDescription_1();
        [DispId(0x68030080)]
        public virtual extern void set_AmxDescription_2([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(0x68030080)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_AmxDescription_2();
        [DispId(0x6803007f)]
        public virtual extern void set_AmxDescription_3([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803007f)]
        public virtual extern string get_AmxDescription_3();
        [DispId(0x6803007e)]
        public virtual extern void set_AmxDescription_4([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803007e)]
        public virtual extern string get_AmxDescription_4();
        [DispId(0x6803007d)]
        public virtual extern void set_AmxChargeDescription([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803007d)]
        public virtual extern string get_AmxChargeDescription();
        /// <summary>
        /// In this class, get_ItemCodes and set_ItemCodes are two ordinary methods rather than a C#
        /// property, so code that holds the class type calls them by name. The getter is declared
        /// before the setter here, which does not change how the pair is matched: that is done by
        /// the shared DispId.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803007c)]
        public virtual extern string get_ItemCodes();
        [DispId(0x6803007c)]
        public virtual extern void set_ItemCodes([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// Multi is the second bool property, marshaled the same way as EnhancedTransFlag.
        /// </summary>
        [DispId(0x6803007b)]
        public virtual extern bool get_Multi();
        [DispId(0x6803007b)]
        public virtual extern void set_Multi([In, Out] ref bool p0);
        /// <summary>
        /// MACData is passed as an opaque BSTR in both directions; the interop layer does not
        /// inspect or re-encode its characters.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803007a)]
        public virtual extern string get_MACData();
        [DispId(0x6803007a)]
        public virtual extern void set_MACData([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// MACState travels as the enum's underlying integer. Because the setter passes it by ref,
        /// the caller's variable can come back holding a value different from the one it sent,
        /// possibly one the managed enum does not name.
        /// </summary>
        [DispId(0x68030079)]
        public virtual extern MACState get_MACState();
        [DispId(0x68030079)]
        public virtual extern void set_MACState([In, Out] ref MACState p0);
        /// <summary>
        /// VehicleID, DriverID, RestrictionCode, IDNumber, DriverPin and Odometer are all string
        /// properties. Even Odometer, which is named like a number, must be formatted by the caller
        /// before it is set.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030076)]
        public virtual extern string get_VehicleID();
        [DispId(0x68030076)]
        public virtual extern void set_VehicleID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030075)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_DriverID();
        [DispId(0x68030075)]
        public virtual extern void set_DriverID([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030074)]
        public virtual extern string get_RestrictionCode();
        [DispId(0x68030074)]
        public virtual extern void set_RestrictionCode([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030073)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_IDNumber();
        [DispId(0x68030073)]
        public virtual extern void set_IDNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030072)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_DriverPin();
        [DispId(0x68030072)]
        public virtual extern void set_DriverPin([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030071)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Odometer();
        [DispId(0x68030071)]
        public virtual extern void set_Odometer([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// ProductDetailCount is text like the others, so a caller reading it as a count has to
        /// parse it, for example with int.TryParse, and handle a null or non-numeric result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030070)]
        public virtual extern string get_ProductDetailCount();
        [DispId(0x68030070)]
        public virtual extern void set_ProductDetailCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// The ten ProductDetailCode slots use consecutive DispIds counting down: slot n has
        /// 0x68030070 minus n. So Code1 is 0x6803006f and Code10 is 0x68030066, and a mistyped id
        /// would silently address a neighbouring slot.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803006f)]
        public virtual extern string get_ProductDetailCode1();
        [DispId(0x6803006f)]
        public virtual extern void set_ProductDetailCode1([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803006e)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailCode2();
        [DispId(0x6803006e)]
        public virtual extern void set_ProductDetailCode2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803006d)]
        public virtual extern void set_ProductDetailCode3([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803006d)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailCode3();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803006c)]
        public virtual extern string get_ProductDetailCode4();
        [DispId(0x6803006c)]
        public virtual extern void set_ProductDetailCode4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803006b)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailCode5();
        [DispId(0x6803006b)]
        public virtual extern void set_ProductDetailCode5([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803006a)]
        public virtual extern void set_ProductDetailCode6([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803006a)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailCode6();
        [DispId(0x68030069)]
        public virtual extern void set_ProductDetailCode7([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030069)]
        public virtual extern string get_ProductDetailCode7();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030068)]
        public virtual extern string get_ProductDetailCode8();
        [DispId(0x68030068)]
        public virtual extern void set_ProductDetailCode8([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030067)]
        public virtual extern void set_ProductDetailCode9([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030067)]
        public virtual extern string get_ProductDetailCode9();
        [DispId(0x68030066)]
        public virtual extern void set_ProductDetailCode10([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030066)]
        public virtual extern string get_ProductDetailCode10();
        /// <summary>
        /// The ProductDetailAmount slots continue directly below the codes: slot n has 0x68030066
        /// minus n. Amount1 is therefore 0x68030065, Amount3 is 0x68030063 and Amount10 is
        /// 0x6803005c.
        /// </summary>
        [DispId(0x68030065)]
        public virtual extern void set_ProductDetailAmount1([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030065)]
        public virtual extern string get_ProductDetailAmount1();
        [DispId(0x68030064)]
        public virtual extern void set_ProductDetailAmount2([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030064)]
        public virtual extern string get_ProductDetailAmount2();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030063)]
        public virtual extern string get_ProductDetailAmount3();
        [DispId(0x68030063)]
        public virtual extern void set_ProductDetailAmount3([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(0x68030062)]
        public virtual extern void set_ProductDetailAmount4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030062)]
        public virtual extern string get_ProductDetailAmount4();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030061)]
        public virtual extern string get_ProductDetailAmount5();
        [DispId(0x68030061)]
        public virtual extern void set_ProductDetailAmount5([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030060)]
        public virtual extern void set_ProductDetailAmount6([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030060)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailAmount6();
        [DispId(0x6803005f)]
        public virtual extern void set_ProductDetailAmount7([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803005f)]
        public virtual extern string get_ProductDetailAmount7();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803005e)]
        public virtual extern string get_ProductDetailAmount8();
        [DispId(0x6803005e)]
        public virtual extern void set_ProductDetailAmount8([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803005d)]
        public virtual extern string get_ProductDetailAmount9();
        [DispId(0x6803005d)]
        public virtual extern void set_ProductDetailAmount9([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803005c)]
        public virtual extern string get_ProductDetailAmount10();
        [DispId(0x6803005c)]
        public virtual extern void set_ProductDetailAmount10([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        /// <summary>
        /// The ProductDetailQuantity slots continue below the amounts: slot n has 0x6803005c minus
        /// n. Quantity1 is 0x6803005b and Quantity10 is 0x68030052, so the three groups of ten fill
        /// one unbroken run of thirty ids.
        /// </summary>
        [DispId(0x6803005b)]
        public virtual extern void set_ProductDetailQuantity1([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(0x6803005b)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailQuantity1();
        [DispId(0x6803005a)]
        public virtual extern void set_ProductDetailQuantity2([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803005a)]
        public virtual extern string get_ProductDetailQuantity2();
        [DispId(0x68030059)]
        public virtual extern void set_ProductDetailQuantity3([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(0x68030059)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailQuantity3();
        [DispId(0x68030058)]
        public virtual extern void set_ProductDetailQuantity4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030058)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailQuantity4();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030057)]
        public virtual extern string get_ProductDetailQuantity5();
        [DispId(0x68030057)]
        public virtual extern void set_ProductDetailQuantity5([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030056)]
        public virtual extern void set_ProductDetailQuantity6([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(0x68030056)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailQuantity6();
        [DispId(0x68030055)]
        public virtual extern void set_ProductDetailQuantity7([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030055)]
        public virtual extern string get_ProductDetailQuantity7();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030054)]
        public virtual extern string get_ProductDetailQuantity8();
        [DispId(0x68030054)]
        public virtual extern void set_ProductDetailQuantity8([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(0x68030053)]
        public virtual extern void set_ProductDetailQuantity9([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030053)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailQuantity9();
        [DispId(0x68030052)]
        public virtual extern void set_ProductDetailQuantity10([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030052)]
        public virtual extern string get_ProductDetailQuantity10();
        /// <summary>
        /// StoreNum has its own DispId, separate from Store, so setting one leaves the other as the
        /// COM object had it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030051)]
        public virtual extern string get_StoreNum();
        [DispId(0x68030051)]
        public virtual extern void set_StoreNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030050)]
        public virtual extern string get_SSNum();
        [DispId(0x68030050)]
        public virtual extern void set_SSNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803004f)]
        public virtual extern void set_CustomerHouseNum([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(0x6803004f)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_CustomerHouseNum();
        /// <summary>
        /// Phone_Number keeps its underscore because the method names here are what callers use.
        /// Renaming a method would change the managed API, but it would not change which COM member
        /// is reached, since that is fixed by the DispId.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803004e)]
        public virtual extern string get_Phone_Number();
        [DispId(0x6803004e)]
        public virtual extern void set_Phone_Number([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        /// <summary>
        /// PumpNumber, FleetCard and CreditPlanNumber are plain string properties with the usual
        /// two-way setter.
        /// </summary>
        [DispId(0x6803004d)]
        public virtual extern void set_PumpNumber([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803004d)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_PumpNumber();
        [DispId(0x6803004c)]
        public virtual extern void set_FleetCard([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803004c)]
        public virtual extern string get_FleetCard();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803004b)]
        public virtual extern string get_CreditPlanNumber();
        [DispId(0x6803004b)]
        public virtual extern void set_CreditPlanNumber([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        /// <summary>
        /// Command is a free-form string property, and this class does not limit the values it may
        /// hold.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803004a)]
        public virtual extern string get_Command();
        [DispId(0x6803004a)]
        public virtual extern void set_Command([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        /// <summary>
        /// Methods use the 0x6003 range of DispIds rather than the 0x6803 range used by the
        /// property accessors. GetTransRecord takes no arguments, so its result comes only from
        /// what the COM object holds or reads itself.
        /// </summary>
        [DispId(0x60030091), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTransRecord();
        /// <summary>
        /// The record count comes back as a string, not an int, so numeric use needs parsing and a
        /// fallback for text that is not a number.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030092)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetRecordCount();
        /// <summary>
        /// DEST_ZIP_CODE is a separate property from anything returned by GetZipCode, which has its
        /// own DispId in the method range.
        /// </summary>
        [DispId(0x6803003f)]
        public virtual extern void set_DEST_ZIP_CODE([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803003f)]
        public virtual extern string get_DEST_ZIP_CODE();
        [DispId(0x6803003e)]
        public virtual extern void set_BillPay([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(0x6803003e)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_BillPay();
        [DispId(0x6803003d)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_Installment();
        [DispId(0x6803003d)]
        public virtual extern void set_Installment([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803003c)]
        public virtual extern string get_SourceCode();
        [DispId(0x6803003c)]
        public virtual extern void set_SourceCode([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        /// <summary>
        /// FraudFlag and IDType are strings, so any flag or type code is whatever text the caller
        /// puts in them.
        /// </summary>
        [DispId(0x6803003b)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_FraudFlag();
        [DispId(0x6803003b)]
        public virtual extern void set_FraudFlag([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803003a)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_IDType();
        [DispId(0x6803003a)]
        public virtual extern void set_IDType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// MiddleInt, Suffix, AptSuite and City are independent string properties. City
        /// (0x68030036) and CustomerCity (0x68030028) have different ids and do not share a value
        /// in this code.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030039)]
        public virtual extern string get_MiddleInt();
        [DispId(0x68030039)]
        public virtual extern void set_MiddleInt([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030038)]
        public virtual extern string get_Suffix();
        [DispId(0x68030038)]
        public virtual extern void set_Suffix([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(0x68030037)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_AptSuite();
        [DispId(0x68030037)]
        public virtual extern void set_AptSuite([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030036)]
        public virtual extern string get_City();
        [DispId(0x68030036)]
        public virtual extern void set_City([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030035)]
        public virtual extern void set_EMail([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(0x68030035)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_EMail();
        [DispId(0x68030034)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_EmpName();
        [DispId(0x68030034)]
        public virtual extern void set_EmpName([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(0x68030033)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_HomeOwner();
        [DispId(0x68030033)]
        public virtual extern void set_HomeOwner([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030032)]
        public virtual extern string get_State();
        [DispId(0x68030032)]
        public virtual extern void set_State([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        /// <summary>
        /// CustomerLastName and CustomerFirstName are settable properties, while
        /// GetCustomerLastName and GetCustomerFirstName further down are separate read-only methods
        /// with their own DispIds, so what goes in through one need not be what comes out of the
        /// other.
        /// </summary>
        [DispId(0x68030031)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_CustomerLastName();
        [DispId(0x68030031)]
        public virtual extern void set_CustomerLastName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030030)]
        public virtual extern void set_CustomerFirstName([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030030)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_CustomerFirstName();
        /// <summary>
        /// DateOfBirth is passed as text, so its date format is whatever the caller supplies. No
        /// DateTime conversion happens at this boundary.
        /// </summary>
        [DispId(0x6803002f)]
        public virtual extern void set_DateOfBirth([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803002f)]
        public virtual extern string get_DateOfBirth();
        [DispId(0x6803002e)]
        public virtual extern void set_WorkPhoneNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803002e)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_WorkPhoneNum();
        /// <summary>
        /// ReplyStatusFlag, PendingNumber and CorrelationUID are settable here and are also
        /// readable through GetPendingNumber and GetCorrelationUID, which are different COM members
        /// with different ids.
        /// </summary>
        [DispId(0x6803002d)]
        public virtual extern void set_ReplyStatusFlag([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803002d)]
        public virtual extern string get_ReplyStatusFlag();
        [DispId(0x6803002c)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_PendingNumber();
        [DispId(0x6803002c)]
        public virtual extern void set_PendingNumber([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(0x6803002b)]
        public virtual extern void set_CorrelationUID([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803002b)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_CorrelationUID();
        [DispId(0x6803002a)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_PhotoIDState();
        [DispId(0x6803002a)]
        public virtual extern void set_PhotoIDState([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// AnnualIncome is text, like every amount in this class.
        /// </summary>
        [DispId(0x68030029)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_AnnualIncome();
        [DispId(0x68030029)]
        public virtual extern void set_AnnualIncome([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(0x68030028)]
        public virtual extern void set_CustomerCity([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030028)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_CustomerCity();
        /// <summary>
        /// FSA and the amounts after it (health care, prescription, vision, clinic, dental,
        /// transit, copay) are separate string properties with consecutive ids from 0x68030027 down
        /// to 0x68030020.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030027)]
        public virtual extern string get_FSA();
        [DispId(0x68030027)]
        public virtual extern void set_FSA([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030026)]
        public virtual extern void set_AmountHealthCare([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030026)]
        public virtual extern string get_AmountHealthCare();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030025)]
        public virtual extern string get_AmountPrescription();
        [DispId(0x68030025)]
        public virtual extern void set_AmountPrescription([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030024)]
        public virtual extern void set_AmountVision([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030024)]
        public virtual extern string get_AmountVision();
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030023)]
        public virtual extern string get_AmountClinic();
        [DispId(0x68030023)]
        public virtual extern void set_AmountClinic([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [DispId(0x68030022)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_AmountDental();
        [DispId(0x68030022)]
        public virtual extern void set_AmountDental([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030021)]
        public virtual extern string get_AmountTransit();
        [DispId(0x68030021)]
        public virtual extern void set_AmountTransit([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030020)]
        public virtual extern string get_AmountCopay();
        [DispId(0x68030020)]
        public virtual extern void set_AmountCopay([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        /// <summary>
        /// SKULoyalty, at 0x6803001f, has the lowest DispId among the property accessors.
        /// </summary>
        [DispId(0x6803001f)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_SKULoyalty();
        [DispId(0x6803001f)]
        public virtual extern void set_SKULoyalty([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// UnmanagedType.Struct on an object return means the COM side returns a VARIANT, which the
        /// runtime converts into a boxed managed value. An empty VARIANT arrives as null, so
        /// callers should check before casting.
        /// </summary>
        [DispId(0x60030093), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Clear();
        /// <summary>
        /// Both parameters are optional ref values. When a C# caller omits them, Asynchronous is
        /// passed as default(bool), which is false, and FileType as FileType.TTYPE_INP from its
        /// DefaultParameterValue. Because they are ref, a caller that does pass variables can see
        /// them changed after the call returns.
        /// </summary>
        [DispId(0x60030094), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Send([In, Out, Optional] ref bool Asynchronous, [In, Out, DefaultParameterValue(FileType.TTYPE_INP), Optional] ref FileType FileType);
        /// <summary>
        /// GetAuth and the Get methods after it take no arguments and return BSTRs, so each result
        /// reflects only the COM object's own state at the moment of the call. GetAuth has a
        /// different DispId from the AuthCode property accessors.
        /// </summary>
        [DispId(0x60030095), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAuth();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030096)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCustomerFirstName();
        [DispId(0x60030097), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCustomerMInit();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x60030098)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCustomerLastName();
        /// <summary>
        /// The customer Get methods (house number, address, application number, city, state and
        /// zip) are read-only methods, distinct from any similarly named settable property.
        /// </summary>
        [DispId(0x60030099), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCustomerHouseNum();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003009a)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCustomerAddress();
        [DispId(0x6003009b), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCustomerAppNum();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x6003009c)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCustomerCity();
        [DispId(0x6003009d), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetState();
        [DispId(0x6003009e), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetZipCode();
        [DispId(0x6003009f), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAcctNum();
        /// <summary>
        /// Status comes back through several channels: GetReturnCode, GetRespCode and GetResult
        /// return text, GetErrorCode returns an int, and GetErrorDesc returns text. Each is a
        /// separate COM call, and none is derived from another in this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300a0)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetReturnCode();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300a1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCreditLimit();
        [DispId(0x600300a2), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetPhoneNum();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300a3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetRestrictCode();
        [DispId(0x600300a4), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetMaxAuth();
        /// <summary>
        /// The four AddText methods are numbered separately, each with its own DispId from
        /// 0x600300a5 to 0x600300a8.
        /// </summary>
        [DispId(0x600300a5), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAddText1();
        [DispId(0x600300a6), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAddText2();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300a7)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAddText3();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300a8)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAddText4();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300a9)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetMiscMessage();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300aa)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAVS();
        /// <summary>
        /// GetCaptured returns a bool converted from the COM boolean, so any nonzero value reads as
        /// true.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300ab)]
        public virtual extern bool GetCaptured();
        /// <summary>
        /// The card number is passed by value and In only, so unlike VerifyCreditCard this call
        /// cannot write a changed number back into the caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300ac)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCreditCardType([In, MarshalAs(UnmanagedType.BStr)] string strCardNumber);
        /// <summary>
        /// GetErrorCode is the only member here that returns an int; the rest return strings,
        /// bools, a short or a VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300ad)]
        public virtual extern int GetErrorCode();
        [DispId(0x600300ae), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetErrorDesc();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300af)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetUpdateData();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300b0)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetIND();
        [DispId(0x600300b2), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetMSI();
        /// <summary>
        /// GetPEM, GetRefNumber, GetRespCode and GetResult all return plain text, and any structure
        /// inside those strings is up to the caller to interpret.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300b3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetPEM();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300b4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetRefNumber();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300b5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetRespCode();
        [DispId(0x600300b6), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetResult();
        [DispId(0x600300b7), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetRewardsTextResponse();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300b8)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetRET();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300b9)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetPendingNumber();
        [DispId(0x600300ba), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCorrelationUID();
        /// <summary>
        /// GetOpentoBuy, like the balance and amount getters further down, returns a figure as
        /// text, so arithmetic on it needs parsing first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300bb)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetOpentoBuy();
        /// <summary>
        /// The GetT methods (batch, date, TI, ticket, TICode, Titem and TIM) each map to their own
        /// DispId from 0x600300bc to 0x600300c2, and GetTDate returns text rather than a DateTime.
        /// </summary>
        [DispId(0x600300bc), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTBatch();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300bd)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTDate();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300be)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTI();
        [DispId(0x600300bf), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTicket();
        [DispId(0x600300c0), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTICode();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300c1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTitem();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300c2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTIM();
        [DispId(0x600300c3), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetACI();
        /// <summary>
        /// GetTroutD is a separate method from the get_TroutD property accessor, with a different
        /// DispId in the method range.
        /// </summary>
        [DispId(0x600300c4), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTroutD();
        [DispId(0x600300c5), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTransNum();
        /// <summary>
        /// GetPCard reads a value and has no parameter, whereas CheckPCard below takes a card
        /// string by ref and answers with a bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300c6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetPCard();
        /// <summary>
        /// VerifyAmount and the Verify and Valid methods that take no arguments can only test state
        /// the COM object already holds. What they return depends on what was set on the object
        /// before the call.
        /// </summary>
        [DispId(0x600300c7), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool VerifyAmount();
        /// <summary>
        /// The card number is passed by ref with In and Out, so the call may write a different
        /// string back into the caller's variable. Pass a copy if the original must stay unchanged.
        /// </summary>
        [DispId(0x600300c8), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool VerifyCreditCard([In, Out, MarshalAs(UnmanagedType.BStr)] ref string CardNumber);
        [DispId(0x600300c9), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ValidCardLength([In, Out, MarshalAs(UnmanagedType.BStr)] ref string CardNumber);
        /// <summary>
        /// Both strings are ref and can come back modified, which makes this unlike ValidCardLength
        /// with its single ref parameter.
        /// </summary>
        [DispId(0x600300ca), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ValidCardLengthII([In, Out, MarshalAs(UnmanagedType.BStr)] ref string strCardNumber, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string strCardIssuer);
        /// <summary>
        /// ValidIssuer takes the issuer text by ref, so it too can overwrite the caller's variable.
        /// </summary>
        [DispId(0x600300cb), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ValidIssuer([In, Out, MarshalAs(UnmanagedType.BStr)] ref string CardIssuer);

        [DispId(0x600300cc), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool VerifyExpDate();
        [DispId(0x600300cd), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool ValidDate();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300ce)]
        public virtual extern bool VerifyMerchantNumber();
        [DispId(0x600300cf), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool VerifyProcessor();
        /// <summary>
        /// Cancel returns a VARIANT as object, like Clear, Send and DeleteUserFiles, and a null
        /// result means the COM side returned nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300d4)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Cancel();
        /// <summary>
        /// PccSysExists and WriteExtFileMessage take no input and report only a bool, so any detail
        /// of a failure has to be read through GetErrorCode or GetErrorDesc if the COM object sets
        /// them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300d5)]
        public virtual extern bool PccSysExists();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300d6)]
        public virtual extern bool WriteExtFileMessage();
        /// <summary>
        /// DeleteUserFiles returns a VARIANT boxed as object, which is null when the COM side
        /// returns an empty VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300d8)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object DeleteUserFiles();
        /// <summary>
        /// GetCVV2 returns a BSTR like the other result getters and takes no input.
        /// </summary>
        [DispId(0x600300dc), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCVV2();
        /// <summary>
        /// All three parameters are ref, so the processor string, merchant number and the byte in
        /// eTIDType can each come back changed. The return value is a 16-bit short. For example,
        /// with `byte t = 0; GetHostType(ref p, ref m, ref t);` the caller should read t again
        /// after the call.
        /// </summary>
        [DispId(0x600300de), MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern short GetHostType([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szProcessor, [In, Out, MarshalAs(UnmanagedType.BStr)] ref string szMerchNum, [In, Out] ref byte eTIDType);
        /// <summary>
        /// CheckPCard takes the card string by ref, so the call can change the caller's copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300df)]
        public virtual extern bool CheckPCard([In, Out, MarshalAs(UnmanagedType.BStr)] ref string szCard);
        /// <summary>
        /// The XML response arrives as one string, and parsing it, including the case where it is
        /// null or empty, is left to the caller.
        /// </summary>
        [DispId(0x600300e0), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetXMLResponse();
        [DispId(0x600300e1), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetMerchNum();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300e2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetPS2000();
        /// <summary>
        /// GetCCAvailBalance, GetAuthAmount and GetAmountDue return amounts as text, so they need
        /// parsing in the same way as the amount properties.
        /// </summary>
        [DispId(0x600300e3), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCCAvailBalance();
        [DispId(0x600300e4), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTraceNumber();
        /// <summary>
        /// GetTraceNumber and GetTransactionReferenceNumber are separate COM calls with consecutive
        /// ids, 0x600300e4 and 0x600300e5.
        /// </summary>
        [DispId(0x600300e5), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTransactionReferenceNumber();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300e6)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAuthAmount();
        [DispId(0x600300e7), MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAmountDue();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300e8)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetCardLevelResults();
        /// <summary>
        /// GetReceipt has the highest DispId in the class, 0x600300e9, and returns the receipt as a
        /// single BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), DispId(0x600300e9)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetReceipt();
    }
}
