/*
 * Declares a dual COM interface through which managed code drives an external CD authoring
 * collection. Orders are queued with AddCDOrder or AddCDOrder2, product-id lists are read back for
 * the ready, rendering and writing stages, and chosen products go to BurnOrders, while state and
 * persistence are queried by order id. No logic runs here; each call crosses into the COM object,
 * and a failed HRESULT surfaces as an exception because no method sets PreserveSig.
 */
namespace LorleVia {
    /// <summary>
    /// TypeLibType 4160 is FDispatchable plus FDual, and with no InterfaceType attribute the
    /// interface is dual, so callers may bind either by vtable order or by the DispIds below;
    /// changing either one breaks the match with the COM side.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("194549C6-F263-407E-8227-B9ABE210296D")]
    [System.Runtime.InteropServices.TypeLibType((short)4160)]
    public interface ICalbelorCDAuthoringCollection2 : IEpxCDAuthoringCollection {
        
        /// <summary>
        /// pUnk is handed over as a raw IUnknown pointer, and bsImageDir is converted to a BSTR for
        /// the duration of the call; a null string arrives as a null BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(1)]
        void AddCDOrder(
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnk, 
            [System.Runtime.InteropServices.In()] int nOrderId, 
            [System.Runtime.InteropServices.In()] int nProdId, 
            [System.Runtime.InteropServices.In()] int nCDType, 
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsImageDir);

        /// <summary>
        /// Both outputs are VARIANTs, so each arrives as a plain object that callers must cast, and
        /// a SAFEARRAY inside becomes a managed array; nothing in this declaration ties the two
        /// results to one length.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(2)]
        void GetReadyOrders(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object pArrayProductIds, 
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object pArrayImageCount);

        /// <summary>
        /// Marshalled like the first output of GetReadyOrders.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(3)]
        void GetRenderingOrders(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object pArrayProductIds);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(4)]
        void GetWritingOrders(
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] out object pArrayProductIds);

        /// <summary>
        /// The product ids go in as a VARIANT, so the marshaller wraps a managed array passed here
        /// in a SAFEARRAY; cdtype passes through as a 32-bit integer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(5)]
        void BurnOrders(
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object pArrayProductIds, 
            [System.Runtime.InteropServices.In()] int cdtype);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(6)]
        void GetWriterState(out EpxWriterState pWriterState);

        /// <summary>
        /// bCancelOrder is marshalled as VARIANT_BOOL, the default for bool in COM interface
        /// methods, so true reaches the COM side as -1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(7)]
        void CDLoaded(
            [System.Runtime.InteropServices.In()] bool bCancelOrder);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(8)]
        void PersistOnDeckOrder(
            [System.Runtime.InteropServices.In()] int nOrderId);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(9)]
        void PersistReadyOrder(
            [System.Runtime.InteropServices.In()] int nOrderId);

        /// <summary>
        /// The answer comes back only through the out bool; a failed HRESULT is the sole error
        /// signal and appears as an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(10)]
        void IsPersistOnDeckOrder(
            [System.Runtime.InteropServices.In()] int nOrderId, out bool pbOrderOnDeck);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(11)]
        void IsPersistReadyOrder(
            [System.Runtime.InteropServices.In()] int nOrderId, out bool pbOrderOnDeck);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(12)]
        void GetNumPersisteOrders(out int pTotalPersistOrders);

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(13)]
        void SetHubID(
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrHubID);

        /// <summary>
        /// The marshaller turns the returned BSTR into a managed string and frees it; the COM
        /// object decides how the order numbers are formatted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(14)]
        void GetFormatedWritingOrderNumbers([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pbstrOrderNumbers);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(15)]
        void GetRenderingState(out EpxRenderingState pRenderState);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(16)]
        void CDProductRendered(
            [System.Runtime.InteropServices.In()] int nOrderId, 
            [System.Runtime.InteropServices.In()] int nProdId);
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(17)]
        void OrderCanceled(
            [System.Runtime.InteropServices.In()] int nOrderId);
        
        /// <summary>
        /// Marshalled like GetFormatedWritingOrderNumbers, but returns the rendering-stage order
        /// numbers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(18)]
        void GetFormatedRenderingOrderNumbers([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pbstrOrderNumbers);
        
        /// <summary>
        /// Adds a second BSTR and a 16-bit priority to the AddCDOrder parameters; an int cast to
        /// short in an unchecked context keeps only its low 16 bits, so 40000 becomes -25536.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(19)]
        void AddCDOrder2(
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.IUnknown)] object pUnk, 
            [System.Runtime.InteropServices.In()] int nOrderId, 
            [System.Runtime.InteropServices.In()] int nProdId, 
            [System.Runtime.InteropServices.In()] int nCDType, 
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bsImageDir, 
            [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrFSProdCookie, 
            [System.Runtime.InteropServices.In()] short nPriority);
        
        /// <summary>
        /// Uses the same 16-bit priority type as AddCDOrder2 and identifies the job by both order
        /// id and product id.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispId(20)]
        void ChangeCDJobPriority(
            [System.Runtime.InteropServices.In()] int nOrderId, 
            [System.Runtime.InteropServices.In()] int nProdId, 
            [System.Runtime.InteropServices.In()] short nPriority);
    }
}
