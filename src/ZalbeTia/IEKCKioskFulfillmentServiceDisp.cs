/*
 * Declares a dual COM interface for managing requests, products, labels, priorities, concurrency
 * counters and named product queues, each identified by a string. BeginRequest, AddProduct and
 * AddProductToQueue return strings, and other methods take strings back as requestCookie or
 * productCookie arguments. Callers bind early through the vtable in declaration order, or late
 * through IDispatch by DispId. No state lives on the managed side; each call goes straight to the
 * COM object.
 */
namespace ZalbeTia {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// With no InterfaceType attribute the interface is treated as dual, so declaration order fixes
    /// the vtable slots after IDispatch's; reordering or inserting members shifts every later slot
    /// and calls the wrong native method.
    /// </summary>
    [ComImportAttribute()]
    [GuidAttribute("BE259A8E-95F1-11D3-A755-0004AC963D1F")]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IEKCKioskFulfillmentServiceDisp {
        
        /// <summary>
        /// DispIds are not consecutive (15 is followed by 18, and 27 by 34); each number must stay
        /// as declared because late-bound callers invoke methods by it.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(1)]
        void Init();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(2)]
        void Reset();
        
        /// <summary>
        /// The event object is passed as a raw IUnknown pointer with its interface ID given
        /// separately as a string, and the result comes back as a BSTR converted to a managed
        /// string.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string BeginRequest([In] [MarshalAs(UnmanagedType.IUnknown)] object serviceEventUnk, [In] [MarshalAs(UnmanagedType.BStr)] string serviceEventIID);
        
        /// <summary>
        /// renditionUnk crosses as an IUnknown pointer; the returned string has the same BSTR form
        /// as the productCookie arguments taken by later methods.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(4)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string AddProduct([In] [MarshalAs(UnmanagedType.BStr)] string requestCookie, [In] [MarshalAs(UnmanagedType.IUnknown)] object renditionUnk);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(5)]
        void EndRequest([In] [MarshalAs(UnmanagedType.BStr)] string requestCookie);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(6)]
        void CancelRequest([In] [MarshalAs(UnmanagedType.BStr)] string requestCookie);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(7)]
        void MoveRequestToTop([In] [MarshalAs(UnmanagedType.BStr)] string requestCookie);
        
        /// <summary>
        /// requestState is a plain integer interpreted by the native implementation; the count is
        /// the method's retval.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(8)]
        int GetNumberOfRequests([In] int requestState);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(9)]
        int GetNumberOfProducts([In] [MarshalAs(UnmanagedType.BStr)] string requestCookie, [In] int ProductState);
        
        /// <summary>
        /// UnmanagedType.Struct marshals the result as a VARIANT, so the object may hold an array
        /// or any other VARIANT type and callers must inspect or cast it.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(10)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetRequests([In] int requestState);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(11)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetProducts([In] [MarshalAs(UnmanagedType.BStr)] string requestCookie, [In] int ProductState);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(12)]
        void SetRequestLabel([In] [MarshalAs(UnmanagedType.BStr)] string requestCookie, [In] [MarshalAs(UnmanagedType.BStr)] string requestLabel);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(13)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRequestLabel([In] [MarshalAs(UnmanagedType.BStr)] string requestCookie);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(14)]
        void SetProductLabel([In] [MarshalAs(UnmanagedType.BStr)] string productCookie, [In] [MarshalAs(UnmanagedType.BStr)] string productLabel);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(15)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetProductLabel([In] [MarshalAs(UnmanagedType.BStr)] string productCookie);
        
        /// <summary>
        /// GetProduct and GetProductFromId share one signature but have different DispIds (18 and
        /// 24), so late-bound callers reach distinct native methods.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(18)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetProduct([In] [MarshalAs(UnmanagedType.BStr)] string productCookie);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(19)]
        void DeleteCompletedProduct([In] [MarshalAs(UnmanagedType.BStr)] string productCookie);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(21)]
        int GetLastErrorForProduct([In] [MarshalAs(UnmanagedType.BStr)] string productCookie);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(22)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetRequestForProduct([In] [MarshalAs(UnmanagedType.BStr)] string productCookie);
        
        /// <summary>
        /// Both outputs are VARIANT out parameters filled by the server and handed to the caller as
        /// two separate objects once the call returns.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(23)]
        void GetProductsAndStates([In] [MarshalAs(UnmanagedType.BStr)] string requestCookie, [MarshalAs(UnmanagedType.Struct)] out object productCookies, [MarshalAs(UnmanagedType.Struct)] out object theirStates);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(24)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetProductFromId([In] [MarshalAs(UnmanagedType.BStr)] string productCookie);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(25)]
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetProductFromLabel([In] [MarshalAs(UnmanagedType.BStr)] string productLabel);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(26)]
        int GetPriority([In] [MarshalAs(UnmanagedType.BStr)] string requestCookie);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(27)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetCreationTime([In] [MarshalAs(UnmanagedType.BStr)] string requestCookie);
        
        /// <summary>
        /// These six methods take no arguments and return nothing, so callers cannot read the
        /// adjusted values through them; each Increase is followed by its matching Decrease at the
        /// next DispId.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(34)]
        void IncreasePrepCyclesInProgress();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(35)]
        void DecreasePrepCyclesInProgress();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(36)]
        void IncreaseMaxConcurrentProducts();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(37)]
        void DecreaseMaxConcurrentProducts();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(38)]
        void IncreaseMaxConcurrentProductsOutput();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(39)]
        void DecreaseMaxConcurrentProductsOutput();
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(40)]
        void TriggerProcessRequests();
        
        /// <summary>
        /// Queues are named by plain strings, and queueInitiateLimit is an int whose range is not
        /// checked on the managed side.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(41)]
        void CreateProductQueue([In] [MarshalAs(UnmanagedType.BStr)] string queueName, [In] int queueInitiateLimit);
        
        /// <summary>
        /// Takes the same arguments as AddProduct, with a queue name added first; the order must
        /// match the native signature, since the marshaller passes values by position.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(42)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string AddProductToQueue([In] [MarshalAs(UnmanagedType.BStr)] string queueName, [In] [MarshalAs(UnmanagedType.BStr)] string requestCookie, [In] [MarshalAs(UnmanagedType.IUnknown)] object renditionUnk);
        
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(43)]
        void ChangeProductQueueInitiateLimit([In] [MarshalAs(UnmanagedType.BStr)] string queueName, [In] int queueInitiateLimit);
        
        /// <summary>
        /// As the last declared member it holds the final vtable slot, so members added after it
        /// leave every existing slot in place.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.InternalCall)]
        [DispIdAttribute(44)]
        void RemoveProductQueue([In] [MarshalAs(UnmanagedType.BStr)] string queueName);
    }
}
