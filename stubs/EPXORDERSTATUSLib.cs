// Stand-in for the maker's EPXORDERSTATUSLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EPXORDERSTATUSLib
{
    public class EpxOrderStatusEntry
    {
        public int orderid { get; set; }
    }
    public class EpxTaskInfoEntry
    {
        public object State { get; set; }
        public dynamic TaskName { get; set; }
    }
    public interface IEpxOrderStatusEntry
    {
        object CustomerID { get; set; }
        object OrderNumber { get; set; }
        dynamic Status { get; set; }
        object Tasks { get; set; }
        dynamic orderid { get; set; }
    }
    public interface _IEKCRetailCribManagerEvents_Event
    {
    }
    public interface _IEpxGenericStatusEvents_Event
    {
        event _IEpxGenericStatusEvents_OnGenericStatusEventEventHandler OnGenericStatusEvent;
    }
    public interface _IEpxOrderStatusCollectionEvents_Event
    {
        event _IEpxOrderStatusCollectionEvents_OnNewOrderEventHandler OnNewOrder;
        event _IEpxOrderStatusCollectionEvents_OnOrderUpdatedEventHandler OnOrderUpdated;
        event _IEpxOrderStatusCollectionEvents_OnOrderDeletedEventHandler OnOrderDeleted;
    }
    public delegate void _IEpxGenericStatusEvents_OnGenericStatusEventEventHandler(int OrderId, EpxGenericEventComponent eComponent, EpxGenericEvents eEvent, object varArrNames, object varArrValues);
    public delegate void _IEpxProductStatusEvents_OnProductsCompletedEventHandler(int Id, string Name, int Id2, int hr);
    public interface _IEpxProductStatusEvents_Event
    {
    }
    public interface EpxOrderStatusCollection : IEpxOrderStatusCollection
    {
    }
    public interface EpxTaskInfoCollection : IEpxTaskInfoCollection
    {
    }
}
