/*
 * Wraps a COM CD authoring component for managed code and relays its status events.
 * EpxCDAuthoringCollectionClass is an imported coclass: constructing it makes the runtime create
 * the COM object by its class GUID, and each extern method is routed by the runtime to that
 * object, with BSTR and VARIANT marshaling applied per parameter.
 * _IEpxCDAuthoringCollectionEvents_SinkHelper receives CDRenderingStatusUpdate and
 * CDWritingStatusUpdate calls and forwards each one to a delegate field when that field is set.
 * The two types share no state here; the sink's delegates and cookie are public fields for outside
 * code to fill in.
 */
namespace LorleVia
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Implements _IEpxCDAuthoringCollectionEvents with no logic beyond forwarding;
    /// ClassInterfaceType.None means no class interface is generated, so COM sees the sink only
    /// through the interface it implements.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IEpxCDAuthoringCollectionEvents_SinkHelper : _IEpxCDAuthoringCollectionEvents
    {
        /// <summary>
        /// Target for rendering-status callbacks, where null means those callbacks are dropped; as
        /// a delegate it may hold several combined handlers, which are invoked in order.
        /// </summary>
        public _IEpxCDAuthoringCollectionEvents_CDRenderingStatusUpdateEventHandler m_CDRenderingStatusUpdateDelegate;
        public _IEpxCDAuthoringCollectionEvents_CDWritingStatusUpdateEventHandler m_CDWritingStatusUpdateDelegate;
        /// <summary>
        /// Starts at 0, and nothing in this class reads or changes it afterwards; it is public so
        /// code outside can store a value alongside the sink.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Passes the state and the string to the delegate unchanged; an exception thrown by a
        /// handler propagates out of this method.
        /// </summary>
        public void CDRenderingStatusUpdate(EpxRenderingState a, string b)
        {
            // Without this check, an unset delegate would throw NullReferenceException on every
            // callback; with it, events that arrive before a handler is attached are ignored.
            if (this.m_CDRenderingStatusUpdateDelegate != null)
            {
                this.m_CDRenderingStatusUpdateDelegate(a, b);
            }
        }

        /// <summary>
        /// Follows the same pattern for writer updates; for example, CD_WRITER_WRITING reaches the
        /// handler as that enum value, with the string as given.
        /// </summary>
        public void CDWritingStatusUpdate(EpxWriterState a, string b)
        {
            if (this.m_CDWritingStatusUpdateDelegate != null)
            {
                this.m_CDWritingStatusUpdateDelegate(a, b);
            }
        }
        /// <summary>
        /// Internal, so only this assembly can create sinks; a new sink has no handlers and a
        /// cookie of 0.
        /// </summary>
        internal _IEpxCDAuthoringCollectionEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_CDRenderingStatusUpdateDelegate = null;
            this.m_CDWritingStatusUpdateDelegate = null;
        }
    }

    /// <summary>
    /// The Guid is the class identifier used to create the object, and ComSourceInterfaces names
    /// the event interface it raises. No method has a managed body, and a failing HRESULT from the
    /// object arrives as an exception.
    /// </summary>
    [ComImport]
    [TypeLibType((short) 2)]
    [ClassInterface((short) 0)]
    [Guid("76C349F2-DC28-41B3-9A20-7026C2D2DD87")]
    [ComSourceInterfaces("LorleVia._IEpxCDAuthoringCollectionEvents\0\0")]
    public class EpxCDAuthoringCollectionClass : IEpxCDAuthoringCollection, EpxCDAuthoringCollection, _IEpxCDAuthoringCollectionEvents_Event, IEpxCDAuthoringCollection2, IEpxCDDeviceInfo2
    {
        /// <summary>
        /// pUnk crosses as a raw IUnknown and bsImageDir as a BSTR. The public DispIds 1 to 0x12
        /// (18) match those on IEpxCDAuthoringCollection, so late-bound callers reach the same
        /// members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        public virtual extern void AddCDOrder([MarshalAs(UnmanagedType.IUnknown), In] object pUnk, [In] int nOrderId, [In] int nProdId, [In] int nCDType, [MarshalAs(UnmanagedType.BStr), In] string bsImageDir);
        /// <summary>
        /// Both outputs are marshaled as VARIANTs and typed as object, so callers must inspect or
        /// cast them; product IDs and image counts come back as two separate values, not as pairs.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetReadyOrders([MarshalAs(UnmanagedType.Struct)] out object pArrayProductIds, [MarshalAs(UnmanagedType.Struct)] out object pArrayImageCount);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        public virtual extern void GetRenderingOrders([MarshalAs(UnmanagedType.Struct)] out object pArrayProductIds);
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetWritingOrders([MarshalAs(UnmanagedType.Struct)] out object pArrayProductIds);
        /// <summary>
        /// The product ID list goes in as an object that the runtime converts to a VARIANT,
        /// together with a CD type code.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)]
        public virtual extern void BurnOrders([MarshalAs(UnmanagedType.Struct), In] object pArrayProductIds, [In] int cdtype);
        /// <summary>
        /// EpxWriterState is int-based, so a reported value outside the declared members still
        /// arrives, as a number with no name.
        /// </summary>
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetWriterState(out EpxWriterState pWriterState);
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CDLoaded([In] bool bCancelOrder);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)]
        public virtual extern void PersistOnDeckOrder([In] int nOrderId);
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void PersistReadyOrder([In] int nOrderId);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void IsPersistOnDeckOrder([In] int nOrderId, out bool pbOrderOnDeck);
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void IsPersistReadyOrder([In] int nOrderId, out bool pbOrderOnDeck);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetNumPersisteOrders(out int pTotalPersistOrders);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(13)]
        public virtual extern void SetHubID([MarshalAs(UnmanagedType.BStr), In] string bstrHubID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(14)]
        public virtual extern void GetFormatedWritingOrderNumbers([MarshalAs(UnmanagedType.BStr)] out string pbstrOrderNumbers);
        [DispId(15), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetRenderingState(out EpxRenderingState pRenderState);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10)]
        public virtual extern void CDProductRendered([In] int nOrderId, [In] int nProdId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x11)]
        public virtual extern void OrderCanceled([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x12)]
        public virtual extern void GetFormatedRenderingOrderNumbers([MarshalAs(UnmanagedType.BStr)] out string pbstrOrderNumbers);
        /// <summary>
        /// These explicit IEpxCDAuthoringCollection2 implementations repeat the eighteen signatures
        /// above. They are reachable only through a reference typed as IEpxCDAuthoringCollection2,
        /// and they are also forwarded to the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.AddCDOrder([MarshalAs(UnmanagedType.IUnknown), In] object pUnk, [In] int nOrderId, [In] int nProdId, [In] int nCDType, [MarshalAs(UnmanagedType.BStr), In] string bsImageDir);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.GetReadyOrders([MarshalAs(UnmanagedType.Struct)] out object pArrayProductIds, [MarshalAs(UnmanagedType.Struct)] out object pArrayImageCount);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.GetRenderingOrders([MarshalAs(UnmanagedType.Struct)] out object pArrayProductIds);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.GetWritingOrders([MarshalAs(UnmanagedType.Struct)] out object pArrayProductIds);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.BurnOrders([MarshalAs(UnmanagedType.Struct), In] object pArrayProductIds, [In] int cdtype);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.GetWriterState(out EpxWriterState pWriterState);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.CDLoaded([In] bool bCancelOrder);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.PersistOnDeckOrder([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.PersistReadyOrder([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.IsPersistOnDeckOrder([In] int nOrderId, out bool pbOrderOnDeck);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.IsPersistReadyOrder([In] int nOrderId, out bool pbOrderOnDeck);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.GetNumPersisteOrders(out int pTotalPersistOrders);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.SetHubID([MarshalAs(UnmanagedType.BStr), In] string bstrHubID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.GetFormatedWritingOrderNumbers([MarshalAs(UnmanagedType.BStr)] out string pbstrOrderNumbers);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.GetRenderingState(out EpxRenderingState pRenderState);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.CDProductRendered([In] int nOrderId, [In] int nProdId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.OrderCanceled([In] int nOrderId);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        extern void IEpxCDAuthoringCollection2.GetFormatedRenderingOrderNumbers([MarshalAs(UnmanagedType.BStr)] out string pbstrOrderNumbers);
        /// <summary>
        /// Extends AddCDOrder with a BSTR cookie and a 16-bit priority. From here on, the methods
        /// carry no DispId and are public virtual, so they can implicitly implement same-named
        /// interface members.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void AddCDOrder2([MarshalAs(UnmanagedType.IUnknown), In] object pUnk, [In] int nOrderId, [In] int nProdId, [In] int nCDType, [MarshalAs(UnmanagedType.BStr), In] string bsImageDir, [MarshalAs(UnmanagedType.BStr), In] string bstrFSProdCookie, [In] short nPriority);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ChangeCDJobPriority([In] int nOrderId, [In] int nProdId, [In] short nPriority);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetCDDeviceList([MarshalAs(UnmanagedType.Struct)] out object parrDevNames, [MarshalAs(UnmanagedType.Struct)] out object parrDevEnabledFlag);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool IsAutoLoaderAvailable();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetAutoLoaderAddress([MarshalAs(UnmanagedType.BStr)] out string pbstrDevAddress);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void AutoLoaderUnloadMedia();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void ResetCDDevices();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool IsCDAuthoringComponentInitialized();
        /// <summary>
        /// Value 0 of Epx_DVDCD_DeviceManufacture is DVDCDMADE_NOT_AVAILABLE.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetDeviceManufacture(out Epx_DVDCD_DeviceManufacture pnManufacture);
    }
}
