// Stand-in for the maker's flow controller repeater service, second client (RpFlowControllerRepeater2): it repeats the
// flow controller's task events of a machine to its clients and passes order cancels on to that flow controller. Here
// the client reaches the machine's flow controller through the kiosk's permanent service "Flow Controller" (none runs
// here, so no task event is repeated and a cancel goes nowhere), and the status bits of the flow's remote order API.
using System;
using Velneto.RetailPlatform.PermanentServices;

namespace RpFlowControllerRepeater
{
    /// <summary>One repeated flow controller event: an order's status or one of its tasks' status.</summary>
    [Serializable]
    public class FlowEventInfo
    {
        public bool IsOrderStatus { get; set; }
        public int OrderId { get; set; }
        public string TaskName { get; set; }
        public int TaskStatus { get; set; }
    }
}

namespace RpFlowControllerRepeater2
{
    /// <summary>The flow controller's remote order API: the status bits of an order's task.</summary>
    public static class RemoteOrderAPIConstants
    {
        [Flags]
        public enum ORDER_STATUS
        {
            UNKNOWN = 0,
            TASK_HAS_BEEN_QUEUED = 0x01,
            TASK_WORKER_ACTIVE = 0x02,
            TASK_RESTARTED = 0x04,
            WORKER_COMPLETED = 0x08,
            WORKER_FAILED = 0x10,
            WORKER_CAN_NOT_BE_STARTED = 0x20,
            WORKER_RECOVERY_NEEDED = 0x40
        }
    }

    public class RepeaterClient2 : IDisposable
    {
        public delegate void TaskStatusUpdateHandler(object sender, RpFlowControllerRepeater.FlowEventInfo info);

        /// <summary>A task of an order of the connected machine changed its status.</summary>
        public event TaskStatusUpdateHandler TaskStatusUpdate;

        private string _systemName = Environment.MachineName;

        /// <summary>Follows the flow controller events of the named machine.</summary>
        public void ConnectToServer(string systemName)
        {
            _systemName = systemName;
        }

        /// <summary>Asks the machine's flow controller to cancel the order.</summary>
        public void CancelOrder(int orderId)
        {
            CyteRa.ICalbelorFlowController flow = PermanentServices.GetService("Flow Controller") as CyteRa.ICalbelorFlowController;
            if (flow == null)
                throw new InvalidOperationException("No flow controller on " + _systemName);
            flow.CancelOrder(orderId);
        }

        public void Dispose()
        {
            TaskStatusUpdate = null;
        }
    }
}
