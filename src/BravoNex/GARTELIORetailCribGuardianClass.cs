/*
 * Wraps a COM coclass that holds one retail order and moves it through the crib states. Every
 * member is an extern InternalCall with a DispId, so the runtime forwards each call to the COM
 * object and no managed body runs. Strings cross the boundary as BSTRs and loose collections as
 * VARIANTs. States and delete reasons cross as the integer enums in this namespace. Order data,
 * claims, state changes and deletion all go through the same instance.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BravoNex;

/// <summary>
/// With ComImport and this Guid, new creates the object through COM. ClassInterfaceType.None
/// generates no class interface, so callers reach members through the listed interfaces. The event
/// interface name ends in the double null that terminates its list.
/// </summary>
[ComImport]
[Guid("15A885AF-0F49-4C12-B451-98FBC16C2566")]
[ClassInterface(ClassInterfaceType.None)]
[TypeLibType(TypeLibTypeFlags.FCanCreate)]
[ComSourceInterfaces("BravoNex._IEKCRetailCribGuardianEvents\0\0")]
public class GARTELIORetailCribGuardianClass : IEKCRetailCribGuardian, GARTELIORetailCribGuardian, _IEKCRetailCribGuardianEvents_Event {
    /// <summary>
    /// Takes the order id and a starting state, and returns an integer order id and a release flag
    /// through out parameters.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(1)]
    public virtual extern void Init([In][MarshalAs(UnmanagedType.BStr)] string bsOrderId, [In]CribState cs, out int RPOrderId, out bool bReleaseRequest);
    
    /// <summary>
    /// Returns the state together with a numeric transition code and its log string.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(2)]
    public virtual extern CribState GetOrderState(out int lTransitionCode, [MarshalAs(UnmanagedType.BStr)] out string bsTransitionCodeLogString);
    
    /// <summary>
    /// Sets a state without the order id or the outputs that Init uses.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(3)]
    public virtual extern void SetInitalState(CribState cs);
    
    /// <summary>
    /// BeginClaim, CancelClaim and CompleteClaim each take an order cookie string rather than the
    /// integer order id.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(4)]
    public virtual extern void BeginClaim([In][MarshalAs(UnmanagedType.BStr)] string bsOrderCookie);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(5)]
    public virtual extern void CancelClaim([In][MarshalAs(UnmanagedType.BStr)] string bsOrderCookie);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(6)]
    public virtual extern void CompleteClaim([In][MarshalAs(UnmanagedType.BStr)] string bsOrderCookie);
    
    /// <summary>
    /// bsOrderCookie lacks [In], but a by-value string is in-only by default, so it marshals like
    /// the other cookies.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(7)]
    public virtual extern void GetImagePath([MarshalAs(UnmanagedType.BStr)] string bsOrderCookie, [MarshalAs(UnmanagedType.BStr)] out string bsImagePath);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(8)]
    public virtual extern void GetDateTime([In][MarshalAs(UnmanagedType.BStr)] string bsOrderCookie, [MarshalAs(UnmanagedType.BStr)] out string bsBeginTimeDateString);
    
    /// <summary>
    /// UnmanagedType.Struct on object marshals a VARIANT, so the filenames arrive boxed and callers
    /// must check the runtime type.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(9)]
    public virtual extern void GetFiles([In][MarshalAs(UnmanagedType.BStr)] string requestCookie, [MarshalAs(UnmanagedType.Struct)] out object bstrFilenames);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(10)]
    public virtual extern void GetRequestedMedia([In][MarshalAs(UnmanagedType.BStr)] string requestCookie, out CribMedia media);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(11)]
    public virtual extern void ReleaseRequest(out int RPOrderId);
    
    /// <summary>
    /// DeleteRequest2 at DispId 19 takes the same cookie plus a DeleteReasonCodes value.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(12)]
    public virtual extern void DeleteRequest([In][MarshalAs(UnmanagedType.BStr)] string requestCookie);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(13)]
    public virtual extern bool IsDeleted();
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(14)]
    public virtual extern void SetEventCookie(uint dwCookie);
    
    /// <summary>
    /// dwEventCookie is passed by ref, so C# requires it to be assigned before the call.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(15)]
    public virtual extern void GetEventCookie(ref uint dwEventCookie);
    
    /// <summary>
    /// Also by ref, so callers must initialise the int first; GetBeginFileTime and GetRequestedFlow
    /// follow the same pattern.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(16)]
    public virtual extern void GetBeginTime(ref int ptBeginTime);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(17)]
    public virtual extern void GetOrderID([MarshalAs(UnmanagedType.BStr)] out string bsOrderId);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(18)]
    public virtual extern void GetRequestedFlow(ref CribFlow flow);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(19)]
    public virtual extern void DeleteRequest2([In][MarshalAs(UnmanagedType.BStr)] string bstrCookie, [In] DeleteReasonCodes drc);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(20)]
    public virtual extern void GetBeginFileTime(ref int lBeginFileTime);

    /// <summary>
    /// The DispIds jump from 20 to 22; no member here uses 21.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(22)]
    public virtual extern bool IsSubmitterBusy();
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(23)]
    public virtual extern void GetStashPath([MarshalAs(UnmanagedType.BStr)] out string bsStashPath);
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(24)]
    public virtual extern void GetCOSFileName([MarshalAs(UnmanagedType.BStr)] out string bsCOSFileName);
    
    /// <summary>
    /// The getters from DispId 25 to 35 return their BSTR as the method result, which the marshaler
    /// converts to a managed string.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(25)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string GetConsumerID();
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(26)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string GetConsumerLastName();
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(27)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string GetConsumerFirstName();
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(28)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string GetConsumerAddress();
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(29)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string GetConsumerCity();
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(30)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string GetConsumerState();
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(31)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string GetConsumerPostalCode();
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(32)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string GetConsumerDayPhone();
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(33)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string GetConsumerNightPhone();
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(34)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string GetConsumerEmail();
    
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(35)]
    [return: MarshalAs(UnmanagedType.BStr)]
    public virtual extern string GetVendorOrder();
    
    /// <summary>
    /// Returns a VARIANT, like GetFiles, so the list's element type must be checked before use.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(36)]
    public virtual extern void GetProductList([MarshalAs(UnmanagedType.Struct)] out object varProductList);
    
    /// <summary>
    /// Takes one product name and returns an int.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(37)]
    public virtual extern int GetProductCount([In][MarshalAs(UnmanagedType.BStr)] string bsProductName);

    /// <summary>
    /// newstate crosses as its integer value, so reordering CribState changes what the COM object
    /// receives.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(38)]
    public virtual extern void ChangeState([In] CribState newstate);

    /// <summary>
    /// Returns the same kind of integer order id that Init and ReleaseRequest give.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(39)]
    public virtual extern void GetRpOrderId(out int RPOrderId);
    
    /// <summary>
    /// Returns its flag through an out bool, where IsDeleted uses the return value.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(40)]
    public virtual extern void OrderHasBeenPublished(out bool bPublished);

    /// <summary>
    /// Keys and values travel as two separate VARIANTs rather than as one structure.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(41)]
    public virtual extern void SetAttributes([In][MarshalAs(UnmanagedType.Struct)] object arrKeys, [In][MarshalAs(UnmanagedType.Struct)] object arrValues);
    
    /// <summary>
    /// Like BeginClaim, but also sends an integer order id with the cookie.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(42)]
    public virtual extern void BeginClaimWithOrderId([In][MarshalAs(UnmanagedType.BStr)] string bsOrderCookie, [In] int lOrderId);
    
    /// <summary>
    /// Takes no parameters and returns nothing, so a failure shows only as an exception from the
    /// COM call.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(43)]
    public virtual extern void ReleaseUnderlyingObjects();
    
    /// <summary>
    /// Returns a plain bool; by name it pairs with BeginClaimWithOrderId at DispId 42.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall)]
    [DispId(44)]
    public virtual extern bool SupportsClaimWithOrderId();
}
