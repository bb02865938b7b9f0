/*
 * Declares a managed view of a COM interface so .NET code can drive an external component through
 * its runtime callable wrapper. Casting a COM object to _PCCEBT makes the runtime query it for the
 * interface identified by the Guid, and every call then goes straight to the COM side, because no
 * member has a managed body. Most members are get_/set_ pairs over string slots:
 * ProductDetailCount, ten product detail codes, ten amounts and ten quantities, plus pump number,
 * MAC data, MAC state and voucher number. The rest are parameterless getters plus the Cancel,
 * Send, DeleteUserFiles and Clear operations.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A ComImport interface with no InterfaceType attribute is treated as dual, so calls bind by
    /// vtable slot in declaration order. Moving, adding or removing a member here shifts every
    /// later slot and sends calls to the wrong COM method. The Guid must match the interface ID the
    /// component answers to, or casting its object to _PCCEBT throws InvalidCastException.
    /// </summary>
    [ComImport, Guid("DCC7F420-7015-4535-A23C-80A6D4BC27D5"), TypeLibType((short) 0x10d0)]
    public interface _PCCEBT
    {
        /// <summary>
        /// Each COM property appears as a SpecialName get_/set_ method pair that shares one DispId,
        /// not as a C# property, so callers call get_ProductDetailCount() and
        /// set_ProductDetailCount(ref value) directly. InternalCall with the Runtime code type
        /// means the CLR supplies the body by forwarding the call to the COM object, so there is no
        /// managed implementation to step into.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030068), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCount();
        /// <summary>
        /// The value is passed by reference as a BSTR in both directions, so the caller must supply
        /// an assignable variable and may find it changed on return. Example: string n = "3";
        /// set_ProductDetailCount(ref n); afterwards n holds whatever the component left in the
        /// BSTR. get_ProductDetailCount() reads the slot back as text. The count is typed as a
        /// string, so the caller must format any number as text first.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68030068)]
        void set_ProductDetailCount([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        /// <summary>
        /// The ten code slots use DispIds that count down by one: 0x68030067 for Code1, 0x68030066
        /// for Code2, down to 0x6803005e for Code10. The amount slots continue the sequence from
        /// 0x6803005d. Late-bound IDispatch callers depend on these IDs and vtable callers depend
        /// on declaration order, so neither may change.
        /// </summary>
        [DispId(0x68030067), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode1();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030067), SpecialName]
        void set_ProductDetailCode1([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [SpecialName, DispId(0x68030066), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode2();
        [DispId(0x68030066), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        void set_ProductDetailCode2([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030065), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode3();
        [DispId(0x68030065), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        void set_ProductDetailCode3([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68030064)]
        string get_ProductDetailCode4();
        [DispId(0x68030064), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        void set_ProductDetailCode4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030063), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode5();
        [DispId(0x68030063), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        void set_ProductDetailCode5([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68030062)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode6();
        [DispId(0x68030062), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        void set_ProductDetailCode6([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [SpecialName, DispId(0x68030061), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode7();
        [DispId(0x68030061), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_ProductDetailCode7([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030060), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode8();
        [DispId(0x68030060), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        void set_ProductDetailCode8([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [SpecialName, DispId(0x6803005f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode9();
        [DispId(0x6803005f), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        void set_ProductDetailCode9([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [SpecialName, DispId(0x6803005e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode10();
        /// <summary>
        /// Every slot setter has the same ref BSTR shape. A null string is marshaled as a null
        /// BSTR, not an empty one, so null and "" can reach the component differently.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6803005e), SpecialName]
        void set_ProductDetailCode10([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// Amounts travel as BSTR text, not as numeric types. Nothing here checks their format, so
        /// a value such as "12.50" reaches the component exactly as the caller's string holds it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x6803005d)]
        string get_ProductDetailAmount1();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x6803005d)]
        void set_ProductDetailAmount1([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803005c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount2();
        [SpecialName, DispId(0x6803005c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_ProductDetailAmount2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803005b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount3();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x6803005b)]
        void set_ProductDetailAmount3([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6803005a), SpecialName]
        string get_ProductDetailAmount4();
        [DispId(0x6803005a), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_ProductDetailAmount4([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [SpecialName, DispId(0x68030059), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount5();
        [DispId(0x68030059), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_ProductDetailAmount5([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030058), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount6();
        [DispId(0x68030058), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_ProductDetailAmount6([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68030057)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount7();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030057), SpecialName]
        void set_ProductDetailAmount7([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68030056)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount8();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030056), SpecialName]
        void set_ProductDetailAmount8([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [DispId(0x68030055), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount9();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68030055)]
        void set_ProductDetailAmount9([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030054), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount10();
        [DispId(0x68030054), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        void set_ProductDetailAmount10([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        /// <summary>
        /// The quantity slots follow the same pattern, from DispId 0x68030053 for Quantity1 down to
        /// 0x6803004a for Quantity10. Each numbered code, amount or quantity is reached only
        /// through its own accessor pair; there is no indexed access, so code that loops over slots
        /// must pick the method for each number itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68030053)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity1();
        [SpecialName, DispId(0x68030053), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_ProductDetailQuantity1([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030052), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity2();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68030052)]
        void set_ProductDetailQuantity2([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x68030051)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity3();
        [DispId(0x68030051), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        void set_ProductDetailQuantity3([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030050), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity4();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030050), SpecialName]
        void set_ProductDetailQuantity4([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x6803004f)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity5();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6803004f), SpecialName]
        void set_ProductDetailQuantity5([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x6803004e)]
        string get_ProductDetailQuantity6();
        [SpecialName, DispId(0x6803004e), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_ProductDetailQuantity6([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x6803004d)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity7();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6803004d), SpecialName]
        void set_ProductDetailQuantity7([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        [SpecialName, DispId(0x6803004c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity8();
        [DispId(0x6803004c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        void set_ProductDetailQuantity8([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803004b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity9();
        [DispId(0x6803004b), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_ProductDetailQuantity9([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x6803004a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity10();
        [DispId(0x6803004a), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_ProductDetailQuantity10([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        /// <summary>
        /// PumpNumber takes the next DispId below the quantity slots, 0x68030049, and like the rest
        /// is a plain string slot passed by reference when set.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x68030049), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PumpNumber();
        [SpecialName, DispId(0x68030049), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_PumpNumber([In, MarshalAs(UnmanagedType.BStr), Out] ref string p0);
        /// <summary>
        /// For MACData the setter is declared before the getter, unlike most pairs above. This
        /// order is the vtable order and must be kept.
        /// </summary>
        [DispId(0x6803002f), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_MACData([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6803002f), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MACData();
        /// <summary>
        /// MACState is passed by reference with no MarshalAs, so it is marshaled by the default
        /// rules for its own type. As with the string setters, the component can write back into
        /// the caller's variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName, DispId(0x6803002d)]
        void set_MACState([In, Out] ref MACState p0);
        [SpecialName, DispId(0x6803002d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        MACState get_MACState();
        /// <summary>
        /// Cancel returns a VARIANT, marshaled as Struct, which arrives as object. Its managed type
        /// depends on what the component puts in it, so it is known only at run time.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030095)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Cancel();
        /// <summary>
        /// In a COM interface method a bool return is marshaled as VARIANT_BOOL by default, so the
        /// component's reply arrives as a managed true or false.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x60030097)]
        bool GetApproved();
        /// <summary>
        /// GetAuth and the getters after it take no input and return one BSTR each. What they
        /// return depends only on the COM object's own state at the time of the call.
        /// </summary>
        [DispId(0x60030099), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAuth();
        /// <summary>
        /// GetErrorCode returns a 32-bit integer, while the getters around it return strings.
        /// </summary>
        [DispId(0x6003009b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        int GetErrorCode();
        [DispId(0x6003009d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetErrorDesc();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x6003009f)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRefNumber();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300a1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetResult();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300a3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAuxRespCode();
        [DispId(0x600300a5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRespCode();
        [DispId(0x600300a7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTI();
        [DispId(0x600300a9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTICode();
        [DispId(0x600300ab), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUpdateData();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300ad)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTroutD();
        /// <summary>
        /// GetTransNum has DispId 0x600300af. The next getters step by one (0x600300b0, 0x600300b1)
        /// instead of the gap of two used earlier. The IDs are part of the binding contract as
        /// written and must not be renumbered.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300af)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTransNum();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300b0)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMerchNum();
        /// <summary>
        /// PCCDebit_GetMerchNum is a separate member from GetMerchNum, with its own DispId and
        /// vtable slot. Neither calls the other on the managed side, because neither has a managed
        /// body.
        /// </summary>
        [DispId(0x600300b1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string PCCDebit_GetMerchNum();
        /// <summary>
        /// PccSysExists returns a bool marshaled like GetApproved and takes no arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300b3)]
        bool PccSysExists();
        /// <summary>
        /// Both parameters are optional ref arguments, so C# callers may omit them on this COM
        /// interface. An omitted FileType becomes FileType.TTYPE_INP through DefaultParameterValue,
        /// while Asynchronous declares no default value. When passed, each goes by reference and
        /// may be changed by the component before the call returns. The result is a VARIANT
        /// surfaced as object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300b5)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Send([In, Out, Optional] ref bool Asynchronous, [In, Out, Optional, DefaultParameterValue(FileType.TTYPE_INP)] ref FileType FileType);
        /// <summary>
        /// VoucherNum, like MACData, lists its setter first, and its DispId 0x68030008 stands apart
        /// from the product detail range. The declaration order here is its vtable position and
        /// must stay as written.
        /// </summary>
        [DispId(0x68030008), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void set_VoucherNum([In, Out, MarshalAs(UnmanagedType.BStr)] ref string p0);
        [DispId(0x68030008), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_VoucherNum();
        /// <summary>
        /// VerifyAmount takes no arguments, so whatever it checks comes from the COM object's
        /// state. Its bool result is marshaled like GetApproved.
        /// </summary>
        [DispId(0x600300b7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool VerifyAmount();
        /// <summary>
        /// DeleteUserFiles returns a VARIANT as object, like Cancel, so its managed type is fixed
        /// only at run time.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300ba)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DeleteUserFiles();
        /// <summary>
        /// The eight balance getters return balances as BSTR text, not numbers, so a caller that
        /// adds or compares them must parse them first. Their DispIds run one apart from 0x600300bb
        /// to 0x600300c2.
        /// </summary>
        [DispId(0x600300bb), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetEBTFoodBalance();
        [DispId(0x600300bc), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetEBTCashBalance();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300bd)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFSAvailBalance();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300be)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCBAvailBalance();
        [DispId(0x600300bf), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFSBeginningBalance();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300c0)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCBBeginningBalance();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300c1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetFSEndingBalance();
        [DispId(0x600300c2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCBEndingBalance();
        /// <summary>
        /// BalanceTotals takes the next DispId, 0x600300c3, and also returns a single BSTR, so any
        /// totals come back as one string that the caller must split or parse.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300c3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string BalanceTotals();
        /// <summary>
        /// GetXMLResponse returns the response as a plain string. Any XML parsing is left to the
        /// caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300c4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetXMLResponse();
        [DispId(0x600300c6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTicket();
        /// <summary>
        /// PCCDebit_GetTicket is distinct from GetTicket, with DispId 0x600300c7 against
        /// 0x600300c6, in the same way as the two merchant number getters.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x600300c7)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string PCCDebit_GetTicket();
        /// <summary>
        /// Clear is the last declared member and so the last vtable slot. New members can be added
        /// without shifting existing calls only if they are appended after it and the component
        /// exposes them in that same order.
        /// </summary>
        [DispId(0x600300c9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Clear();
    }
}
