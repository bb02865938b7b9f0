/*
 * Declares a COM dual interface that lets .NET code call an unmanaged component through the
 * runtime's COM interop. No member has a managed body: the runtime forwards each call either
 * through the vtable (early binding) or through IDispatch by DispId (late binding). The members
 * fall into three groups: get_/set_ property pairs that share one DispId, a write-only BillPay
 * setter, and methods that return strings, booleans, an int or VARIANTs. Strings cross the
 * boundary as BSTRs. Every setter takes its argument by In/Out ref, so a value the component
 * changes is marshaled back into the caller's variable.
 */
namespace activeCharge {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// TypeLibType 4304 is 4096 + 128 + 64 + 16: the TypeLibTypeFlags for dispatchable,
    /// non-extensible, dual and hidden. With no InterfaceType attribute the runtime treats the
    /// interface as dual, so the IDispatch slots come first and the declared members follow in
    /// source order. Moving, inserting or removing a member therefore shifts every later slot and
    /// sends early-bound calls to the wrong native method. The Guid must equal the component's
    /// interface IID, or casting the COM object to this interface throws InvalidCastException.
    /// </summary>
    [TypeLibType(4304)]
    [Guid("A6A5FE1A-4A69-4134-9727-15577A5548DA")]
    [ComImport()]
    public interface _PCCDebit {
        
        /// <summary>
        /// SpecialName together with the get_/set_ prefix makes this pair one COM property. Both
        /// halves share DispId 1745027132, and a late-bound caller tells them apart by invoke kind
        /// (get versus put). The returned BSTR becomes a managed string, and a null BSTR arrives as
        /// null.
        /// </summary>
        [DispId(1745027132)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MACData();
        
        /// <summary>
        /// The In/Out ref parameter is marshaled to the component as a BSTR. Whatever the component
        /// leaves in it is marshaled back, so the caller's variable may differ after the call.
        /// </summary>
        [DispId(1745027132)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_MACData([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// No MarshalAs is given, so MACState uses its type's default marshaling. Its DispId,
        /// 1745027131, is one below MACData's.
        /// </summary>
        [DispId(1745027131)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        MACState get_MACState();
        
        /// <summary>
        /// Like the string setters, the value goes in by ref, so a change made by the component is
        /// written back to the caller's variable.
        /// </summary>
        [DispId(1745027131)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_MACState([In()] [Out()] ref MACState p0);
        
        /// <summary>
        /// The count is typed as a BSTR rather than an integer, so callers format and parse it
        /// themselves. Nothing in this declaration links its value to how many of the ten numbered
        /// detail slots below are set.
        /// </summary>
        [DispId(1745027127)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCount();
        
        [DispId(1745027127)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailCount([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// The Code, Amount and Quantity details are ten fixed, numbered properties each, not an
        /// indexed collection. Their DispIds drop by one per slot: Code n is 1745027127 - n (Code1
        /// = 1745027126, Code10 = 1745027117), Amount n is 1745027117 - n, and Quantity n is
        /// 1745027107 - n.
        /// </summary>
        [DispId(1745027126)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode1();
        
        /// <summary>
        /// Each numbered setter is a separate vtable slot. Code code that fills slots in a loop has
        /// to pick the matching method per index, because the interface offers no index parameter.
        /// </summary>
        [DispId(1745027126)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailCode1([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027125)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode2();
        
        [DispId(1745027125)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailCode2([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027124)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode3();
        
        [DispId(1745027124)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailCode3([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027123)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode4();
        
        [DispId(1745027123)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailCode4([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027122)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode5();
        
        [DispId(1745027122)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailCode5([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027121)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode6();
        
        [DispId(1745027121)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailCode6([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027120)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode7();
        
        [DispId(1745027120)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailCode7([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027119)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode8();
        
        [DispId(1745027119)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailCode8([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027118)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode9();
        
        [DispId(1745027118)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailCode9([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027117)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailCode10();
        
        [DispId(1745027117)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailCode10([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Amounts are plain BSTRs, and no numeric conversion happens at this boundary. The caller
        /// chooses the text format, including any decimal separator or scale, and the component
        /// receives exactly that text.
        /// </summary>
        [DispId(1745027116)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount1();
        
        /// <summary>
        /// The Amount1 setter follows the same In/Out ref pattern, so the string the caller passes
        /// may come back changed.
        /// </summary>
        [DispId(1745027116)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailAmount1([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027115)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount2();
        
        [DispId(1745027115)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailAmount2([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027114)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount3();
        
        [DispId(1745027114)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailAmount3([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027113)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount4();
        
        [DispId(1745027113)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailAmount4([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027112)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount5();
        
        [DispId(1745027112)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailAmount5([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027111)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount6();
        
        [DispId(1745027111)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailAmount6([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027110)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount7();
        
        [DispId(1745027110)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailAmount7([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027109)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount8();
        
        [DispId(1745027109)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailAmount8([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027108)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount9();
        
        [DispId(1745027108)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailAmount9([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailAmount10();
        
        [DispId(1745027107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailAmount10([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Quantities are strings too. Code, Amount and Quantity with the same slot number are
        /// independent properties, so nothing in this interface keeps them in step with each other
        /// or with ProductDetailCount.
        /// </summary>
        [DispId(1745027106)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity1();
        
        [DispId(1745027106)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailQuantity1([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027105)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity2();
        
        [DispId(1745027105)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailQuantity2([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity3();
        
        [DispId(1745027104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailQuantity3([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity4();
        
        [DispId(1745027103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailQuantity4([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity5();
        
        [DispId(1745027102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailQuantity5([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity6();
        
        [DispId(1745027101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailQuantity6([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity7();
        
        [DispId(1745027100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailQuantity7([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027099)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity8();
        
        [DispId(1745027099)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailQuantity8([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027098)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity9();
        
        [DispId(1745027098)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailQuantity9([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Quantity10, at DispId 1745027097, ends the descending run of numbered slots. The
        /// PumpNumber pair below continues it at 1745027096.
        /// </summary>
        [DispId(1745027097)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductDetailQuantity10();
        
        [DispId(1745027097)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductDetailQuantity10([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// PumpNumber is a string property pair like the others. Its text is passed through without
        /// conversion in either direction.
        /// </summary>
        [DispId(1745027096)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PumpNumber();
        
        [DispId(1745027096)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_PumpNumber([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Only a setter is declared, so BillPay is write-only through this interface and has no
        /// getter slot in the vtable.
        /// </summary>
        [DispId(1745027095)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_BillPay([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// The members from here on are ordinary methods, with no SpecialName and with DispIds in a
        /// separate numeric range. With no MarshalAs, bool on a COM interface method is marshaled
        /// as VARIANT_BOOL.
        /// </summary>
        [DispId(1610809417)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool GetApproved();
        
        /// <summary>
        /// This is a parameterless boolean query. The runtime converts the VARIANT_BOOL result to a
        /// managed bool.
        /// </summary>
        [DispId(1610809419)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool PccSysExists();
        
        /// <summary>
        /// An object return marshaled as UnmanagedType.Struct is a VARIANT. The managed value is
        /// whatever the component stores, and an empty VARIANT becomes null, so callers check the
        /// result before casting.
        /// </summary>
        [DispId(1610809421)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DeleteUserFiles();
        
        /// <summary>
        /// Both parameters are optional ref arguments. C# callers of this COM interface may omit
        /// them, and an omitted FileType takes its declared default, TTYPE_INP. Because both are
        /// In/Out, values the component changes flow back into the caller's variables. The result
        /// is a VARIANT, handled like the other object-returning methods.
        /// </summary>
        [DispId(1610809422)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Send([In()] [Out()] [Optional()] ref bool Asynchronous, [In()] [Out()] [Optional()] [DefaultParameterValue(activeCharge.FileType.TTYPE_INP)] ref FileType FileType);
        
        /// <summary>
        /// This is a parameterless boolean method. Any input it depends on has to be set on the
        /// component through the property setters before the call.
        /// </summary>
        [DispId(1610809423)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool VerifyAmount();
        
        /// <summary>
        /// The BSTR result becomes a managed string, and a null BSTR yields null.
        /// </summary>
        [DispId(1610809424)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetErrorDesc();
        
        [DispId(1610809425)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetUpdateData();
        
        /// <summary>
        /// This is the only member that returns a 32-bit integer directly; every other result here
        /// is a string, bool or VARIANT.
        /// </summary>
        [DispId(1610809426)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        int GetErrorCode();
        
        /// <summary>
        /// Cancel returns a VARIANT, as DeleteUserFiles, Send and Clear do. Callers unwrap it the
        /// same way.
        /// </summary>
        [DispId(1610809427)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Cancel();
        
        /// <summary>
        /// Each of these parameterless getters returns a BSTR converted to a managed string. They
        /// take no arguments, so whatever they report comes from state held inside the component.
        /// </summary>
        [DispId(1610809428)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRefNumber();
        
        [DispId(1610809429)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAuxRespCode();
        
        [DispId(1610809430)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRespCode();
        
        [DispId(1610809431)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetResult();
        
        [DispId(1610809432)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTI();
        
        [DispId(1610809433)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTICode();
        
        [DispId(1610809434)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAuth();
        
        [DispId(1610809435)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMSI();
        
        [DispId(1610809436)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTroutD();
        
        [DispId(1610809437)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTransNum();
        
        /// <summary>
        /// compareCSN is required and ServerPath is optional, with a DefaultParameterValue for
        /// callers that omit it. Both are In/Out BSTRs, so the component may rewrite either
        /// argument in addition to returning its string result.
        /// </summary>
        [DispId(1610809442)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPOSSequenceNumber([In()] [Out()] [MarshalAs(UnmanagedType.BStr)] ref string compareCSN, [In()] [Out()] [Optional()] [DefaultParameterValue("")] [MarshalAs(UnmanagedType.BStr)] ref string ServerPath);
        
        /// <summary>
        /// Returns a BSTR. The interop layer passes the content through unchanged, and any parsing
        /// is left to the caller.
        /// </summary>
        [DispId(1610809443)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetXMLResponse();
        
        [DispId(1610809444)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetMerchNum();
        
        [DispId(1610809445)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetDCAvailBalance();
        
        [DispId(1610809446)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetTicket();
        
        /// <summary>
        /// Clear returns a VARIANT, like the other object-returning methods.
        /// </summary>
        [DispId(1610809447)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object Clear();
        
        [DispId(1610809448)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSurchargeAmount();
        
        /// <summary>
        /// The amount comes back as a string, so callers parse it in the same text format they use
        /// for the ProductDetailAmount values.
        /// </summary>
        [DispId(1610809449)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetAuthAmount();
        
        /// <summary>
        /// This is the last member in source order and so the final vtable slot. Any member
        /// inserted above it shifts its slot and those before it in the native layout.
        /// </summary>
        [DispId(1610809450)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetReceipt();
    }
}
