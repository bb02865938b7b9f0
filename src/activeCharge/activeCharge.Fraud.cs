/*
 * Declares a COM interface that managed code uses to drive an object implemented outside .NET,
 * exposing it as paired get_ and set_ accessor methods for order, customer, shipping, card,
 * merchant and result values, plus the operations Store, Load, BuildFraudTrans, Execute and
 * CreateFraudFile. Because of ComImport, every member has no managed body: each call crosses into
 * the COM object, which holds all the state between calls. Nearly every value crosses the boundary
 * as a BSTR string, and the remaining flags as booleans, so any parsing or formatting happens on
 * one side or the other and never here. Nothing in the interface enforces an order of calls; the
 * order comes from the object behind it.
 */
namespace activeCharge
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using VBA;
    
    /// <summary>
    /// The runtime uses this GUID as the interface identifier when it casts a COM object to this
    /// type, asking the object through QueryInterface whether it supports it. If it is changed or
    /// mistyped, the cast fails with InvalidCastException even though every member below matches.
    /// </summary>
    [Guid("C9481F5A-4188-4962-AEBC-0E98196C1C89")]
    [TypeLibType(4304)]
    [ComImport()]
    public interface _PccFraud
    {
        
        /// <summary>
        /// SpecialName and the get_ prefix mark this as a property accessor, but no C# property is
        /// declared here, so managed callers invoke get_CurrencyCode() as an ordinary method. With
        /// the default interface type, the runtime reaches each member through its position in the
        /// COM vtable, so declaration order matters as much as the signature.
        /// </summary>
        [DispId(1745027137)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CurrencyCode();
        
        /// <summary>
        /// The setter takes its value by reference, so a caller must pass a variable rather than a
        /// literal. With [In, Out] the marshaler copies a BSTR in and converts the result back
        /// afterwards, so the variable can hold a different string after the call if the object
        /// writes to it.
        /// </summary>
        [DispId(1745027137)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_CurrencyCode([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Getter and setter share one DispId, so a late-bound IDispatch caller tells them apart by
        /// invoke kind (property get or property put), not by the id. Members must stay in exactly
        /// this order: inserting, removing or swapping any pair shifts every later vtable slot and
        /// makes calls land on the wrong member.
        /// </summary>
        [DispId(1745027136)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TranType();
        
        [DispId(1745027136)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_TranType([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// A BStr return is converted into a new managed string, and the marshaler then frees the
        /// native BSTR, so the caller owns only the managed copy. A null BSTR comes back as a null
        /// string rather than an empty one, so callers that dereference the result should check for
        /// null.
        /// </summary>
        [DispId(1745027135)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_TranCategory();
        
        [DispId(1745027135)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_TranCategory([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// DispIds fall by one from each property pair to the next, and this pattern runs through
        /// the whole property list. A property added to the interface needs an id matching the
        /// object's type library, not simply the next number in the sequence.
        /// </summary>
        [DispId(1745027134)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerCountry();
        
        [DispId(1745027134)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_CustomerCountry([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Phone numbers cross as plain text, so the interface neither checks nor normalises their
        /// format; whatever characters the caller passes reach the object unchanged.
        /// </summary>
        [DispId(1745027133)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerPhone();
        
        [DispId(1745027133)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_CustomerPhone([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Shipping e-mail is a property of its own, separate from get_EMail further down, so
        /// setting one leaves the other unchanged.
        /// </summary>
        [DispId(1745027132)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ShipEMail();
        
        [DispId(1745027132)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ShipEMail([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027131)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ShipCountry();
        
        [DispId(1745027131)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ShipCountry([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Merchant location values sit next to customer and shipping values as independent
        /// properties. The object receives each one only when its own setter is called.
        /// </summary>
        [DispId(1745027130)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MerchantZip();
        
        [DispId(1745027130)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_MerchantZip([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027129)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MerchantCountry();
        
        [DispId(1745027129)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_MerchantCountry([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Without a MarshalAs attribute, a bool on a COM interface is marshalled as VARIANT_BOOL,
        /// so any nonzero value the object returns reads as true here.
        /// </summary>
        [DispId(1745027128)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        bool get_Retest();
        
        /// <summary>
        /// Like the string setters, this takes the flag by reference with [In, Out], so it needs a
        /// bool variable, and the object may write a different value back into it.
        /// </summary>
        [DispId(1745027128)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_Retest([In(), Out()] ref bool p0);
        
        /// <summary>
        /// Returning a BSTR means a failure inside the object does not appear as a null or empty
        /// value. Because these methods do not preserve signatures, a failing HRESULT is turned
        /// into a COMException at the call site.
        /// </summary>
        [DispId(1745027127)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_URL();
        
        [DispId(1745027127)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_URL([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Customer name, address and location values from here through get_CustomerZip are
        /// separate string properties rather than one structured value, so a caller must set each
        /// field on its own.
        /// </summary>
        [DispId(1745027126)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerFirstName();
        
        [DispId(1745027126)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_CustomerFirstName([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027125)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerLastName();
        
        [DispId(1745027125)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_CustomerLastName([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027124)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerAddress();
        
        [DispId(1745027124)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_CustomerAddress([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027123)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerCity();
        
        [DispId(1745027123)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_CustomerCity([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027122)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerState();
        
        [DispId(1745027122)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_CustomerState([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027121)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CustomerZip();
        
        [DispId(1745027121)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_CustomerZip([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Shipping name and address values mirror the customer ones field by field, but they are
        /// distinct properties with their own DispIds. Setting the customer address does not fill
        /// in the shipping address through this interface.
        /// </summary>
        [DispId(1745027120)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ShipFirstName();
        
        [DispId(1745027120)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ShipFirstName([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027119)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ShipLastName();
        
        [DispId(1745027119)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ShipLastName([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027118)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ShipAddress();
        
        [DispId(1745027118)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ShipAddress([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027117)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ShipCity();
        
        [DispId(1745027117)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ShipCity([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027116)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ShipState();
        
        [DispId(1745027116)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ShipState([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027115)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ShipZip();
        
        [DispId(1745027115)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ShipZip([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Age is carried as a BSTR, not as a number, so the caller decides its text form and the
        /// interface applies no range or type check. A value such as "abc" passes through
        /// unchanged.
        /// </summary>
        [DispId(1745027114)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Age();
        
        [DispId(1745027114)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_Age([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Passing null to this or any other ref string setter sends a null BSTR, which the object
        /// may treat differently from an empty string.
        /// </summary>
        [DispId(1745027113)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Gender();
        
        [DispId(1745027113)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_Gender([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027112)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_EMail();
        
        [DispId(1745027112)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_EMail([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Cookies cross as one string, so a caller that holds several cookie values must join them
        /// into a single text before the call.
        /// </summary>
        [DispId(1745027111)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Cookies();
        
        [DispId(1745027111)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_Cookies([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027110)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ForgotPassword();
        
        [DispId(1745027110)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ForgotPassword([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027109)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Frequent();
        
        [DispId(1745027109)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_Frequent([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027108)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Loyalty();
        
        [DispId(1745027108)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_Loyalty([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// As with the other string properties, the value returned reflects the object's state at
        /// the moment of the call, since nothing is cached on the managed side.
        /// </summary>
        [DispId(1745027107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AllowedReturn();
        
        [DispId(1745027107)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_AllowedReturn([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027106)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ShipMethod();
        
        [DispId(1745027106)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ShipMethod([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027105)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ShipCarrier();
        
        [DispId(1745027105)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ShipCarrier([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Product identifiers from here through get_ProductType are independent string properties
        /// with no grouping into a line item, so the interface can hold only one value of each at a
        /// time.
        /// </summary>
        [DispId(1745027104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SKU();
        
        [DispId(1745027104)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_SKU([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_UPC();
        
        [DispId(1745027103)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_UPC([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Manufacturer();
        
        [DispId(1745027102)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_Manufacturer([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ManufacturerPartNumber();
        
        [DispId(1745027101)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ManufacturerPartNumber([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ProductType();
        
        [DispId(1745027100)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProductType([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Time zone, date and time are three separate strings and are never combined into a
        /// DateTime here, so the caller must format each one on its own and keep the three
        /// consistent.
        /// </summary>
        [DispId(1745027099)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_OrderTZ();
        
        [DispId(1745027099)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_OrderTZ([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027098)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_OrderDate();
        
        [DispId(1745027098)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_OrderDate([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027097)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_OrderTime();
        
        [DispId(1745027097)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_OrderTime([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Order ID is a string, so leading zeros or letters pass through exactly as written.
        /// </summary>
        [DispId(1745027096)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_OrderID();
        
        [DispId(1745027096)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_OrderID([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027095)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_PayMethod();
        
        [DispId(1745027095)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_PayMethod([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027094)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CC_CARDTYPE();
        
        [DispId(1745027094)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_CC_CARDTYPE([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// ClientID and ClientKey are ordinary BSTR properties with the same marshalling as the
        /// others; the interface adds no special handling for either.
        /// </summary>
        [DispId(1745027093)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ClientID();
        
        [DispId(1745027093)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ClientID([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027092)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_ClientKey();
        
        [DispId(1745027092)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ClientKey([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027091)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MerchantName();
        
        [DispId(1745027091)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_MerchantName([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027090)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_SIC();
        
        [DispId(1745027090)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_SIC([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// State flags such as this one are readable and writable through the interface, so managed
        /// code can both observe and overwrite them; the object decides what setting them does.
        /// </summary>
        [DispId(1745027089)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        bool get_Cancelled();
        
        [DispId(1745027089)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_Cancelled([In(), Out()] ref bool p0);
        
        /// <summary>
        /// ProcessDone, and HTTPDone below, are booleans the caller can read after an operation to
        /// see the object's recorded state. This interface raises no event when they change, so a
        /// caller that needs the value has to read it.
        /// </summary>
        [DispId(1745027088)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        bool get_ProcessDone();
        
        [DispId(1745027088)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_ProcessDone([In(), Out()] ref bool p0);
        
        /// <summary>
        /// FraudResult and FraudMessage come back as strings, so a caller that wants a numeric or
        /// coded result must parse the text itself.
        /// </summary>
        [DispId(1745027087)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FraudResult();
        
        [DispId(1745027087)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_FraudResult([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027086)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_FraudMessage();
        
        [DispId(1745027086)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_FraudMessage([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027085)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        bool get_HTTPDone();
        
        [DispId(1745027085)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_HTTPDone([In(), Out()] ref bool p0);
        
        /// <summary>
        /// FraudEnabled and UseFraud are separate flags with separate DispIds, and setting one has
        /// no effect through this interface on the other.
        /// </summary>
        [DispId(1745027084)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        bool get_FraudEnabled();
        
        [DispId(1745027084)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_FraudEnabled([In(), Out()] ref bool p0);
        
        [DispId(1745027083)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        bool get_UseFraud();
        
        [DispId(1745027083)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_UseFraud([In(), Out()] ref bool p0);
        
        /// <summary>
        /// UseMinimum and MinimumScore are independent members: the flag is a bool and the
        /// threshold is a string. The interface does not tie them together, so a caller can set a
        /// score with the flag off, or the reverse.
        /// </summary>
        [DispId(1745027082)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        bool get_UseMinimum();
        
        [DispId(1745027082)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_UseMinimum([In(), Out()] ref bool p0);
        
        /// <summary>
        /// The score threshold is text, so comparing it with a result needs a parse on whichever
        /// side does the comparison; the interface itself converts nothing.
        /// </summary>
        [DispId(1745027081)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MinimumScore();
        
        [DispId(1745027081)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_MinimumScore([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// UseMaximum pairs with MaximumScore just as UseMinimum pairs with MinimumScore, again as
        /// a bool flag and a string value.
        /// </summary>
        [DispId(1745027080)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        bool get_UseMaximum();
        
        [DispId(1745027080)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_UseMaximum([In(), Out()] ref bool p0);
        
        [DispId(1745027079)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_MaximumScore();
        
        [DispId(1745027079)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_MaximumScore([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// The card number is marshalled as an ordinary BSTR, so it ends up as a managed string in
        /// the caller's memory after get_CC_CARDNUM returns.
        /// </summary>
        [DispId(1745027078)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CC_CARDNUM();
        
        [DispId(1745027078)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_CC_CARDNUM([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Expiry month and year are separate strings, so the caller supplies each one in whatever
        /// text form the object expects.
        /// </summary>
        [DispId(1745027077)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CC_EXPMONTH();
        
        [DispId(1745027077)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_CC_EXPMONTH([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027076)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_CC_EXPYEAR();
        
        [DispId(1745027076)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_CC_EXPYEAR([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// The amount is a string, not a decimal, so the caller controls its formatting, including
        /// the decimal separator, and no rounding takes place in the interface.
        /// </summary>
        [DispId(1745027075)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_AuthAmount();
        
        [DispId(1745027075)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_AuthAmount([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// The three reason values are separate numbered properties, not a collection, so the
        /// interface exposes at most three of them.
        /// </summary>
        [DispId(1745027074)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Reason1();
        
        [DispId(1745027074)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_Reason1([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027073)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Reason2();
        
        [DispId(1745027073)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_Reason2([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        [DispId(1745027072)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_Reason3();
        
        [DispId(1745027072)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName]
        void set_Reason3([In(), Out(), MarshalAs(UnmanagedType.BStr)] ref string p0);
        
        /// <summary>
        /// Store and Load take the same by-reference short marked Optional in metadata, so both
        /// address values through the same kind of index. Because the parameter is ref with [In,
        /// Out], the object may change the index the caller passed.
        /// </summary>
        [DispId(1610809410)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Store([In(), Out(), Optional()] ref short vIndex);
        
        /// <summary>
        /// Load mirrors Store's signature exactly. Passing different index variables to the two
        /// calls gives them different index values, since each reads the value it is given.
        /// </summary>
        [DispId(1610809411)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Load([In(), Out(), Optional()] ref short vIndex);
        
        /// <summary>
        /// The result is returned as a BSTR rather than written to a property, so the caller gets
        /// the text directly. The vExtended flag goes by reference and may come back changed.
        /// </summary>
        [DispId(1610809414)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string BuildFraudTrans([In(), Out()] ref bool vExtended);
        
        /// <summary>
        /// Execute returns nothing, so its outcome can only be seen through the properties
        /// afterwards or through a COMException if the object reports a failing HRESULT. vReprocess
        /// is passed by reference and the object may rewrite it.
        /// </summary>
        [DispId(1610809415)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Execute([In(), Out()] ref bool vReprocess);
        
        /// <summary>
        /// CreateFraudFile takes no arguments, so any data it uses must already be held by the
        /// object or come from outside the call. A failure inside it surfaces only as an exception,
        /// because the method has no return value.
        /// </summary>
        [DispId(1610809418)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void CreateFraudFile();
    }
}
