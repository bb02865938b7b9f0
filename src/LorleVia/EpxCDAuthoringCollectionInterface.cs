/*
 * Declares the imported COM interface for CD orders: adding them, listing ready, rendering and
 * writing orders, burning, persisting and querying orders, and reporting writer and rendering
 * states. With ComImport, the runtime binds methods to the object's vtable in declaration order,
 * so reordering, inserting or removing a member breaks every call after it.
 */
namespace LorleVia
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid is the interface identifier the runtime uses when it queries the COM object;
    /// EpxCDAuthoringCollectionClass exposes each member publicly with the same DispId.
    /// </summary>
    [ComImport, Guid("3B6111E4-EA86-4FD4-8709-E5D872802A6B"), TypeLibType((short) 0x1040)]
    public interface IEpxCDAuthoringCollection
    {
        /// <summary>
        /// DispIds run from 1 to 0x12 (18) in declaration order. Every method returns void and
        /// reports only through out parameters, so a failure surfaces as an exception rather than a
        /// return code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void AddCDOrder([MarshalAs(UnmanagedType.IUnknown), In] object pUnk, [In] int nOrderId, [In] int nProdId, [In] int nCDType, [MarshalAs(UnmanagedType.BStr), In] string bsImageDir);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void GetReadyOrders([MarshalAs(UnmanagedType.Struct)] out object pArrayProductIds, [MarshalAs(UnmanagedType.Struct)] out object pArrayImageCount);
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetRenderingOrders([MarshalAs(UnmanagedType.Struct)] out object pArrayProductIds);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)]
        void GetWritingOrders([MarshalAs(UnmanagedType.Struct)] out object pArrayProductIds);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void BurnOrders([MarshalAs(UnmanagedType.Struct), In] object pArrayProductIds, [In] int cdtype);
        /// <summary>
        /// States come back as EpxWriterState or EpxRenderingState, so their numbering must stay
        /// aligned with the component's numbering.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)]
        void GetWriterState(out EpxWriterState pWriterState);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)]
        void CDLoaded([In] bool bCancelOrder);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        void PersistOnDeckOrder([In] int nOrderId);
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void PersistReadyOrder([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(10)]
        void IsPersistOnDeckOrder([In] int nOrderId, out bool pbOrderOnDeck);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(11)]
        void IsPersistReadyOrder([In] int nOrderId, out bool pbOrderOnDeck);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(12)]
        void GetNumPersisteOrders(out int pTotalPersistOrders);
        /// <summary>
        /// The hub ID goes in as a BSTR, and each GetFormated method returns its order numbers as
        /// one BSTR rather than as an array.
        /// </summary>
        [DispId(13), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetHubID([MarshalAs(UnmanagedType.BStr), In] string bstrHubID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
        void GetFormatedWritingOrderNumbers([MarshalAs(UnmanagedType.BStr)] out string pbstrOrderNumbers);
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetRenderingState(out EpxRenderingState pRenderState);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)]
        void CDProductRendered([In] int nOrderId, [In] int nProdId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)]
        void OrderCanceled([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12)]
        void GetFormatedRenderingOrderNumbers([MarshalAs(UnmanagedType.BStr)] out string pbstrOrderNumbers);
    }
}
