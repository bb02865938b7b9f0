// Stand-in for the parts of the flow-controller COM type library (CyteRa, 015_part) that its interop files lack: the TaskStarted delegate, the events interface and the coclass interface.
using System.Runtime.InteropServices;

namespace CyteRa
{
    [ComVisible(false)]
    public delegate void _ICalbelorFlowControllerEvents_TaskStartedEventHandler([In] int OrderId, [In, MarshalAs(UnmanagedType.BStr)] string bstrServiceProvider, [In, MarshalAs(UnmanagedType.BStr)] string bstrTaskName);

    [ComVisible(false), ComEventInterface(typeof(_ICalbelorFlowControllerEvents), typeof(_ICalbelorFlowControllerEvents_SinkHelper))]
    public interface _ICalbelorFlowControllerEvents_Event
    {
        event _ICalbelorFlowControllerEvents_OrderStartedEventHandler OrderStarted;
        event _ICalbelorFlowControllerEvents_OrderCompletedEventHandler OrderCompleted;
        event _ICalbelorFlowControllerEvents_OrderPausingEventHandler OrderPausing;
        event _ICalbelorFlowControllerEvents_OrderPausedEventHandler OrderPaused;
        event _ICalbelorFlowControllerEvents_OrderCancellingEventHandler OrderCancelling;
        event _ICalbelorFlowControllerEvents_OrderCancelledEventHandler OrderCancelled;
        event _ICalbelorFlowControllerEvents_OrderResumingEventHandler OrderResuming;
        event _ICalbelorFlowControllerEvents_OrderResumedEventHandler OrderResumed;
        event _ICalbelorFlowControllerEvents_TaskInfoEventHandler TaskInfo;
        event _ICalbelorFlowControllerEvents_TaskCompleteEventHandler TaskComplete;
        event _ICalbelorFlowControllerEvents_TaskFailedEventHandler TaskFailed;
        event _ICalbelorFlowControllerEvents_TaskStartedEventHandler TaskStarted;
        event _ICalbelorFlowControllerEvents_RecipeUpdatedEventHandler RecipeUpdated;
        event _ICalbelorFlowControllerEvents_TaskQueuedEventHandler TaskQueued;
        event _ICalbelorFlowControllerEvents_OrderUpdatedEventHandler OrderUpdated;
    }

    [ComImport, Guid("5D3BDA5D-5556-4D5A-A033-60CEB02A1074"), CoClass(typeof(CalbelorFlowControllerClass))]
    public interface CalbelorFlowController : ICalbelorFlowController, _ICalbelorFlowControllerEvents_Event
    {
    }
}
