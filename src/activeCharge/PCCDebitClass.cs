/*
 * Exposes a COM component to .NET as a creatable class whose members are all extern stubs that the
 * runtime forwards to the COM object registered under the class GUID. Input is written through
 * paired get_/set_ accessors that carry strings, including ten fixed code, amount and quantity
 * slots. Operations such as Send, Cancel and Clear return VARIANTs. Results come back through
 * getters that take no arguments, so they can only report state held by the same component
 * instance. A caller must therefore write inputs, run an operation and read its outcome on one
 * instance. No logic runs in managed code: the marshalling attributes alone decide how values
 * cross the boundary.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport together with the Guid means that creating this class with new activates the COM
    /// object registered under that class ID, not a managed object. ClassInterfaceType.None stops
    /// an extra class interface from being generated, so members are reached through the three
    /// implemented interfaces. ComSourceInterfaces names __PCCDebit as the event source in its
    /// null-separated, double-null-terminated string form; without it, .NET handlers could not be
    /// connected to the component's events. TypeLibType(2) carries the type-library flag that marks
    /// the coclass as creatable.
    /// </summary>
    [ComImport, TypeLibType(2), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("activeCharge.__PCCDebit\0\0"), Guid("F6F9ABD1-DD8F-4472-9610-A88D00FF6E96")]
    public class PCCDebitClass : _PCCDebit, PCCDebit, __PCCDebit_Event
    {
        /// <summary>
        /// Each property is exposed as a get_/set_ method pair that shares one DispId, so
        /// late-bound callers see a single property. The getter's BSTR result is converted to a
        /// managed string on return.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803003c)]
        public virtual extern string get_MACData();
        /// <summary>
        /// Setters take the value by ref with both In and Out. The caller must pass a variable
        /// rather than a literal, and any value the component writes back into the BSTR is copied
        /// into that variable after the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803003c)]
        public virtual extern void set_MACData([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// No MarshalAs is given, so the returned value uses the default marshalling for the
        /// MACState type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803003b)]
        public virtual extern MACState get_MACState();
        /// <summary>
        /// Unlike the string setters, this ref parameter has no MarshalAs, so what the component
        /// receives depends on MACState's own default marshalling. Changing that type changes the
        /// data sent across.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803003b)]
        public virtual extern void set_MACState([In, Out] ref MACState p0);
        /// <summary>
        /// The count travels as a string, not a number, so the component receives whatever text is
        /// set. A caller that needs arithmetic has to parse the value returned here.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030037)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailCount();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030037)]
        public virtual extern void set_ProductDetailCount([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// Product details use ten fixed slots per field: Code1 to Code10, Amount1 to Amount10 and
        /// Quantity1 to Quantity10, each with its own method pair. There is no indexed accessor, so
        /// code looping over items must choose the method by slot number, and an eleventh item has
        /// no slot. DispIds fall by one per slot from 0x68030036 for Code1 to 0x68030019 for
        /// Quantity10. That gives 0x36 − 0x19 + 1 = 30 slots; for example, Code3 is 0x68030034.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030036)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailCode1();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030036)]
        public virtual extern void set_ProductDetailCode1([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030035)]
        public virtual extern string get_ProductDetailCode2();
        /// <summary>
        /// Each numbered setter has the same shape as its getter's pair. A slot is chosen only by
        /// which method is called, so writing to Code2 when Code1 was meant leaves Code1 unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030035)]
        public virtual extern void set_ProductDetailCode2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030034)]
        public virtual extern string get_ProductDetailCode3();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030034)]
        public virtual extern void set_ProductDetailCode3([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030033)]
        public virtual extern string get_ProductDetailCode4();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030033)]
        public virtual extern void set_ProductDetailCode4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030032)]
        public virtual extern string get_ProductDetailCode5();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030032)]
        public virtual extern void set_ProductDetailCode5([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030031)]
        public virtual extern string get_ProductDetailCode6();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030031)]
        public virtual extern void set_ProductDetailCode6([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030030)]
        public virtual extern string get_ProductDetailCode7();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030030)]
        public virtual extern void set_ProductDetailCode7([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803002f)]
        public virtual extern string get_ProductDetailCode8();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803002f)]
        public virtual extern void set_ProductDetailCode8([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803002e)]
        public virtual extern string get_ProductDetailCode9();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803002e)]
        public virtual extern void set_ProductDetailCode9([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803002d)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailCode10();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803002d)]
        public virtual extern void set_ProductDetailCode10([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// Amount slots continue the DispId sequence directly after the codes: Amount1 is
        /// 0x6803002c, one below Code10 at 0x6803002d. Like every other slot, amounts are strings,
        /// and nothing in managed code converts or checks the text.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803002c)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailAmount1();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803002c)]
        public virtual extern void set_ProductDetailAmount1([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803002b)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailAmount2();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803002b)]
        public virtual extern void set_ProductDetailAmount2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803002a)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailAmount3();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803002a)]
        public virtual extern void set_ProductDetailAmount3([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030029)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailAmount4();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030029)]
        public virtual extern void set_ProductDetailAmount4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030028)]
        public virtual extern string get_ProductDetailAmount5();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030028)]
        public virtual extern void set_ProductDetailAmount5([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030027)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailAmount6();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030027)]
        public virtual extern void set_ProductDetailAmount6([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030026)]
        public virtual extern string get_ProductDetailAmount7();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030026)]
        public virtual extern void set_ProductDetailAmount7([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030025)]
        public virtual extern string get_ProductDetailAmount8();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030025)]
        public virtual extern void set_ProductDetailAmount8([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030024)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailAmount9();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030024)]
        public virtual extern void set_ProductDetailAmount9([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// Amount10 (0x68030023) ends the amount run, and Quantity1 follows at 0x68030022.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030023)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailAmount10();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030023)]
        public virtual extern void set_ProductDetailAmount10([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// Quantity slots are strings as well, so the caller must format them before setting them
        /// and parse any value read back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030022)]
        public virtual extern string get_ProductDetailQuantity1();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030022)]
        public virtual extern void set_ProductDetailQuantity1([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030021)]
        public virtual extern string get_ProductDetailQuantity2();
        /// <summary>
        /// The attributes on this parameter appear in a different order from the neighbouring
        /// setters. Attribute order has no effect, so it marshals exactly like them; the same holds
        /// for the Quantity3, Quantity5, PumpNumber and BillPay setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030021)]
        public virtual extern void set_ProductDetailQuantity2([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030020)]
        public virtual extern string get_ProductDetailQuantity3();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030020)]
        public virtual extern void set_ProductDetailQuantity3([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803001f)]
        public virtual extern string get_ProductDetailQuantity4();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803001f)]
        public virtual extern void set_ProductDetailQuantity4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803001e)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailQuantity5();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803001e)]
        public virtual extern void set_ProductDetailQuantity5([MarshalAs(UnmanagedType.BStr), In, Out] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803001d)]
        public virtual extern string get_ProductDetailQuantity6();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803001d)]
        public virtual extern void set_ProductDetailQuantity6([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803001c)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailQuantity7();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803001c)]
        public virtual extern void set_ProductDetailQuantity7([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803001b)]
        public virtual extern string get_ProductDetailQuantity8();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803001b)]
        public virtual extern void set_ProductDetailQuantity8([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6803001a)]
        public virtual extern string get_ProductDetailQuantity9();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6803001a)]
        public virtual extern void set_ProductDetailQuantity9([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030019)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ProductDetailQuantity10();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030019)]
        public virtual extern void set_ProductDetailQuantity10([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// PumpNumber follows the same string get/set pattern as the slots, with its own DispId
        /// just below Quantity10's.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x68030018)]
        public virtual extern string get_PumpNumber();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030018)]
        public virtual extern void set_PumpNumber([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        /// <summary>
        /// BillPay has only a setter in this class, so a written value cannot be read back through
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x68030017)]
        public virtual extern void set_BillPay([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        /// <summary>
        /// Returns a bool with no arguments, so the result can only come from state already held by
        /// this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030049)]
        public virtual extern bool GetApproved();
        /// <summary>
        /// Takes no input from the caller and returns a bool computed entirely by the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003004b)]
        public virtual extern bool PccSysExists();
        /// <summary>
        /// UnmanagedType.Struct marshals the return as a VARIANT. It arrives as a boxed managed
        /// value, or null for an empty VARIANT, so callers must check its type rather than assume
        /// one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x6003004d)]
        public virtual extern object DeleteUserFiles();
        /// <summary>
        /// Both parameters are optional ref values marshalled in and out, so the component may
        /// change them and the caller's variables see the change. FileType falls back to TTYPE_INP
        /// when omitted, while Asynchronous declares no default value. The result is a VARIANT,
        /// handled as for DeleteUserFiles.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x6003004e)]
        public virtual extern object Send([In, Out, Optional] ref bool Asynchronous, [In, Optional, DefaultParameterValue(activeCharge.FileType.TTYPE_INP), Out] ref FileType FileType);
        /// <summary>
        /// Takes no amount argument, so any check it performs uses values already set on this
        /// instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003004f)]
        public virtual extern bool VerifyAmount();
        /// <summary>
        /// The description is returned separately from the numeric code below, and both read state
        /// held by this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030050)]
        public virtual extern string GetErrorDesc();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030051)]
        public virtual extern string GetUpdateData();
        /// <summary>
        /// The int maps directly to a 32-bit integer, so it needs no MarshalAs.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030052)]
        public virtual extern int GetErrorCode();
        /// <summary>
        /// Returns a VARIANT, which may be null or a boxed value, like the other operation methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        [DispId(0x60030053)]
        public virtual extern object Cancel();
        /// <summary>
        /// From here on, most getters return a BSTR and take no arguments, so each one reads a
        /// value the component already holds on this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030054)]
        public virtual extern string GetRefNumber();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030055)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAuxRespCode();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030056)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetRespCode();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030057)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetResult();
        /// <summary>
        /// GetTI and GetTICode are separate members with distinct DispIds, so one cannot stand in
        /// for the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030058)]
        public virtual extern string GetTI();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030059)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetTICode();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003005a)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAuth();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x6003005b)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetMSI();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003005c)]
        public virtual extern string GetTroutD();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003005d)]
        public virtual extern string GetTransNum();
        /// <summary>
        /// This is the only getter that takes arguments. compareCSN is a required in/out BSTR and
        /// ServerPath an optional one with a declared default, so the component may change both and
        /// the caller must pass variables.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030062)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetPOSSequenceNumber([In, MarshalAs(UnmanagedType.BStr), Out] ref string compareCSN, [MarshalAs(UnmanagedType.BStr), In, Out, Optional, DefaultParameterValue("")] ref string ServerPath);
        /// <summary>
        /// The response comes back as a single string; nothing here parses it, so callers must
        /// extract any fields themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030063)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetXMLResponse();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030064)]
        public virtual extern string GetMerchNum();
        /// <summary>
        /// The balance is returned as text and must be parsed before it is compared or used in
        /// arithmetic.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030065)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetDCAvailBalance();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030066)]
        public virtual extern string GetTicket();
        /// <summary>
        /// Returns a VARIANT; callers should check for null before using the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030067)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object Clear();
        /// <summary>
        /// The surcharge is returned as a string, not a numeric type, so the caller must parse it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x60030068)]
        public virtual extern string GetSurchargeAmount();
        /// <summary>
        /// The authorized amount is also text, so comparing it with the amount that was set means
        /// parsing both values.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(0x60030069)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetAuthAmount();
        /// <summary>
        /// The receipt arrives as one BSTR, and any structure inside it is set by the component,
        /// not by this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(0x6003006a)]
        public virtual extern string GetReceipt();
    }
}
