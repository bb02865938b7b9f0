/*
 * Declares a four-value code enum and an imported COM interface through which managed callers
 * drive a native object that stores requests and products keyed by strings. No interface method
 * has a managed body: the runtime forwards each call through the native object's vtable,
 * converting strings to BSTRs, objects to IUnknown pointers or VARIANTs, and ints and shorts by
 * value. Every method returns void and none is marked PreserveSig, so results come back only
 * through ref parameters, and a failing HRESULT surfaces as an exception rather than a return
 * value.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ZalbeTia
{
    /// <summary>
    /// Each member has an explicit number, so reordering or adding names never changes the integer
    /// an existing name maps to; CANCELLED stays 2 wherever it is declared.
    /// </summary>
    public enum IEKCCompletionCode
    {
        IEKCCompletionCode_SUCCESS = 0,
        IEKCCompletionCode_ERROR = 1,
        IEKCCompletionCode_CANCELLED = 2,
        IEKCCompletionCode_UNKNOWN = 3
    }


    /// <summary>
    /// ComImport with InterfaceIsIUnknown binds each method to a vtable slot by its position after
    /// the three IUnknown slots, so members must stay in this exact order; inserting, deleting or
    /// reordering one sends calls to the wrong native function. The Guid is the interface ID the
    /// runtime queries the native object for, so a cast to this interface throws
    /// InvalidCastException if the object does not expose it.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("D08027F1-76CA-4626-BE18-6CED247AE93C")]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IEKCFulfillmentServiceData
    {
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime tells the CLR there is no IL body to run; the
        /// same pair on every member below is what lets the interop layer supply the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Open();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void Close();

        /// <summary>
        /// As an [In]-only BStr, requestCookie is copied into a temporary BSTR that the marshaler
        /// frees once the call returns, so the native side must copy it if it keeps it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void BeginRequest([MarshalAs(UnmanagedType.BStr)] [In] string requestCookie);

        /// <summary>
        /// pUnk is passed as a raw IUnknown pointer; a plain managed object that is not itself a
        /// COM object is exposed through a COM-callable wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void AddProduct(
            [MarshalAs(UnmanagedType.BStr)] [In] string requestCookie,
            [MarshalAs(UnmanagedType.IUnknown)] [In] object pUnk,
            [MarshalAs(UnmanagedType.BStr)] [In] string productCookie);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void EndRequest([MarshalAs(UnmanagedType.BStr)] [In] string requestCookie);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void DeleteRequest([MarshalAs(UnmanagedType.BStr)] [In] string requestCookie);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void MoveRequestToTop([MarshalAs(UnmanagedType.BStr)] [In] string requestCookie);

        /// <summary>
        /// A ref string marked [In][Out] sends the caller's current value in as a BSTR and replaces
        /// the variable with the BSTR the native side returns, so read the variable after the call
        /// rather than a copy taken before it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetRequest(
            [In] int state,
            [MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string requestCookie);

        /// <summary>
        /// UnmanagedType.Struct on an object parameter marshals it as a VARIANT, so requestCookies
        /// comes back as whatever managed type that VARIANT converts to; check its runtime type
        /// before casting, as with every Struct-marshaled object below.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetRequests(
            [In] int state,
            [MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object requestCookies);

        /// <summary>
        /// Both state and sortSeq go by value as 32-bit ints; the native object alone decides which
        /// values it accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetRequestsSortedOnCreation(
            [In] int state,
            [In] int sortSeq,
            [MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object requestCookies);

        /// <summary>
        /// Integer results like this one come back by reference: the caller's variable is passed as
        /// a pointer and holds the native value after the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetNumOfRequests(
            [In] int state,
            [In] [Out] ref int numProducts);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetRequestState(
            [MarshalAs(UnmanagedType.BStr)] [In] string requestCookie,
            [In] int state);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetRequestState(
            [MarshalAs(UnmanagedType.BStr)] [In] string requestCookie,
            [In] [Out] ref int state);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetRequestLabel(
            [MarshalAs(UnmanagedType.BStr)] [In] string requestCookie,
            [MarshalAs(UnmanagedType.BStr)] [In] string label);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetRequestLabel(
            [MarshalAs(UnmanagedType.BStr)] [In] string requestCookie,
            [MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string label);

        /// <summary>
        /// Takes a request cookie and a state together to select one product cookie, returned
        /// through the ref string the same way as in GetRequest.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetProduct(
            [MarshalAs(UnmanagedType.BStr)] [In] string requestCookie,
            [In] int state,
            [MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string productCookie);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetProducts(
            [MarshalAs(UnmanagedType.BStr)] [In] string requestCookie,
            [In] int state,
            [MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object productCookies);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetNumOfProducts(
            [MarshalAs(UnmanagedType.BStr)] [In] string requestCookie,
            [In] int state,
            [In] [Out] ref int numProducts);

        /// <summary>
        /// This and the next four getters take no key and fill one ref value each; the two priority
        /// getters use short, which marshals as a 16-bit integer, so widening them to int would
        /// mismatch the native signature.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetMaxConcurrentProducts([In] [Out] ref int max);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetMaxConcurrentProductsOutput([In] [Out] ref int max);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetQueuedRenditionPriority([In] [Out] ref short queuedRenditionPriority);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetRegularRenditionPriority([In] [Out] ref short regularRenditionPriority);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetMaxCompletedRequests([In] [Out] ref int max);

        /// <summary>
        /// GetProductObject and GetProductObjectByLabel return a bare IUnknown wrapped in a
        /// runtime-callable wrapper, while the variants ending in 2 return the object inside a
        /// VARIANT; choose the pair whose result shape the caller expects.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetProductObject(
            [MarshalAs(UnmanagedType.BStr)] [In] string productCookie,
            [MarshalAs(UnmanagedType.IUnknown)] [In] [Out] ref object ppUnk);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetProductObject2(
            [MarshalAs(UnmanagedType.BStr)] [In] string productCookie,
            [MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object pvarObject);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetProductObjectByLabel(
            [MarshalAs(UnmanagedType.BStr)] [In] string productLabel,
            [MarshalAs(UnmanagedType.IUnknown)] [In] [Out] ref object ppUnk);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetProductObjectByLabel2(
            [MarshalAs(UnmanagedType.BStr)] [In] string productLabel,
            [MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object pvarObject);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetProductState(
            [MarshalAs(UnmanagedType.BStr)] [In] string productCookie,
            [In] int state);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetProductState(
            [MarshalAs(UnmanagedType.BStr)] [In] string productCookie,
            [In] [Out] ref int state);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetProductLabel(
            [MarshalAs(UnmanagedType.BStr)] [In] string productCookie,
            [MarshalAs(UnmanagedType.BStr)] [In] string label);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetProductLabel(
            [MarshalAs(UnmanagedType.BStr)] [In] string productCookie,
            [MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string label);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetFieldProductState(
            [MarshalAs(UnmanagedType.BStr)] [In] string productCookie,
            [MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string ProductState);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetProductRequestCookie(
            [MarshalAs(UnmanagedType.BStr)] [In] string productCookie,
            [MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string requestCookie);

        /// <summary>
        /// serviceEvents is handed over as an IUnknown together with an interface ID in string
        /// form, under requestCookie; GetEventsInterface reads a pair of the same shape back
        /// through ref parameters, and DeleteEventsInterface takes only the cookie.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetEventsInterface(
            [MarshalAs(UnmanagedType.BStr)] [In] string requestCookie,
            [MarshalAs(UnmanagedType.IUnknown)] [In] object serviceEvents,
            [MarshalAs(UnmanagedType.BStr)] [In] string serviceEventsIID);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetEventsInterface(
            [MarshalAs(UnmanagedType.BStr)] [In] string requestCookie,
            [MarshalAs(UnmanagedType.IUnknown)] [In] [Out] ref object serviceEvents,
            [MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string serviceEventsIID);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void DeleteEventsInterface([MarshalAs(UnmanagedType.BStr)] [In] string requestCookie);

        /// <summary>
        /// Fills two VARIANTs in one call; nothing in the signature ties their types or lengths
        /// together, so check both before pairing them up.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetProductsAndStates(
            [MarshalAs(UnmanagedType.BStr)] [In] string requestCookie,
            [MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object productCookies,
            [MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object theirStates);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void DeleteProduct([MarshalAs(UnmanagedType.BStr)] [In] string productCookie);

        /// <summary>
        /// lLastKnownError travels as a 32-bit int: this getter fills it by reference, while
        /// SetLastKnownError passes it by value for the given product cookie.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetLastKnownError(
            [MarshalAs(UnmanagedType.BStr)] [In] string productCookie,
            [In] [Out] ref int lLastKnownError);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SetLastKnownError(
            [MarshalAs(UnmanagedType.BStr)] [In] string productCookie,
            [In] int lLastKnownError);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetPriority(
            [MarshalAs(UnmanagedType.BStr)] [In] string requestCookie,
            [In] [Out] ref int priority);

        /// <summary>
        /// creationTime is a VARIANT, so a date value arrives as a managed DateTime; any other
        /// VARIANT content keeps its own converted type.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetCreationTime(
            [MarshalAs(UnmanagedType.BStr)] [In] string requestCookie,
            [MarshalAs(UnmanagedType.Struct)] [In] [Out] ref object creationTime);

        /// <summary>
        /// CompactDB takes no arguments; like every member here, any failure comes back as an
        /// exception rather than a status code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void CompactDB();

        /// <summary>
        /// Occupies the last vtable slot; a new method can be appended after it without disturbing
        /// earlier slots, provided the native interface has it in the same position.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void GetProductCookieFromProductLabel(
            [MarshalAs(UnmanagedType.BStr)] [In] string productLabel,
            [MarshalAs(UnmanagedType.BStr)] [In] [Out] ref string productCookie);
    }
}
