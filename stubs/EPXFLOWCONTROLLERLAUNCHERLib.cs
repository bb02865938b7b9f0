// Stand-in for the maker's EPXFLOWCONTROLLERLAUNCHERLib COM server: the types the code names; they keep what they are given, answer empty and raise no error.
namespace EPXFLOWCONTROLLERLAUNCHERLib
{
    public class EpxFlowEventQualifier
    {
    }
    public interface IEpxFlowController
    {
        void CancelOrder(int p0);
    }
    public delegate void _IEpxFlowControllerEvents_OrderCompletedEventHandler(int nOrderId);
    public delegate void _IEpxFlowControllerEvents_OrderCancelledEventHandler(int nOrderId, EpxFlowEventQualifier reason);
    // the flow controller with its order events: no order runs here, so neither event is raised
    public class EpxFlowControllerClass : IEpxFlowController
    {
        public event _IEpxFlowControllerEvents_OrderCompletedEventHandler OrderCompleted;
        public event _IEpxFlowControllerEvents_OrderCancelledEventHandler OrderCancelled;
        public void CancelOrder(int p0) { }
    }
}
