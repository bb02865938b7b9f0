// Stand-in for the parts of the maker's LorleVia COM type library that its interop files in the tree lack: the coclass and event interfaces and the event delegates they name.
namespace LorleVia
{
    public delegate void _IEpxCDAuthoringCollectionEvents_CDRenderingStatusUpdateEventHandler(EpxRenderingState a, string b);
    public delegate void _IEpxCDAuthoringCollectionEvents_CDWritingStatusUpdateEventHandler(EpxWriterState a, string b);
    public interface _IEpxCDAuthoringCollectionEvents
    {
    }
    public interface _IEpxCDAuthoringCollectionEvents_Event
    {
    }
    public interface EpxCDAuthoringCollection : IEpxCDAuthoringCollection
    {
    }
    public interface IEpxCDAuthoringCollection2
    {
        void AddCDOrder(object pUnk, int nOrderId, int nProdId, int nCDType, string bsImageDir);
        void GetReadyOrders(out object pArrayProductIds, out object pArrayImageCount);
        void GetRenderingOrders(out object pArrayProductIds);
        void GetWritingOrders(out object pArrayProductIds);
        void BurnOrders(object pArrayProductIds, int cdtype);
        void GetWriterState(out EpxWriterState pWriterState);
        void CDLoaded(bool bCancelOrder);
        void PersistOnDeckOrder(int nOrderId);
        void PersistReadyOrder(int nOrderId);
        void IsPersistOnDeckOrder(int nOrderId, out bool pbOrderOnDeck);
        void IsPersistReadyOrder(int nOrderId, out bool pbOrderOnDeck);
        void GetNumPersisteOrders(out int pTotalPersistOrders);
        void SetHubID(string bstrHubID);
        void GetFormatedWritingOrderNumbers(out string pbstrOrderNumbers);
        void GetRenderingState(out EpxRenderingState pRenderState);
        void CDProductRendered(int nOrderId, int nProdId);
        void OrderCanceled(int nOrderId);
        void GetFormatedRenderingOrderNumbers(out string pbstrOrderNumbers);
    }
    public interface IEpxCDDeviceInfo2
    {
    }
}
