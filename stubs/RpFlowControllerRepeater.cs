// Stand-in for the maker's flow controller repeater service (RpFlowControllerRepeater), which holds the orders that the
// flow controller of each machine keeps paused: here an in-process list per machine name, with the members the kiosk calls.
using System.Collections.Generic;

namespace RpFlowControllerRepeater
{
    public class RepeaterClient
    {
        private static readonly RepeaterClient _instance = new RepeaterClient();
        private readonly Dictionary<string, bool> _startPaused = new Dictionary<string, bool>();
        private readonly Dictionary<string, List<int>> _pausedOrders = new Dictionary<string, List<int>>();

        public static RepeaterClient Instance
        {
            get { return _instance; }
        }

        /// <summary>Whether the machine's flow controller holds each new order paused.</summary>
        public void AlwaysStartOrdersPaused(string machineName, bool startPaused)
        {
            lock (this)
                _startPaused[machineName] = startPaused;
        }

        /// <summary>The orders that the machine's flow controller keeps paused.</summary>
        public int[] GetOrders(string machineName)
        {
            lock (this)
            {
                List<int> orders;
                return _pausedOrders.TryGetValue(machineName, out orders) ? orders.ToArray() : new int[0];
            }
        }

        /// <summary>The tasks of an order on the machine with their status: none is repeated here.</summary>
        public FlowEventInfo[] GetAllTasks(string machineName, int orderId)
        {
            return new FlowEventInfo[0];
        }

        /// <summary>Releases a paused order of the machine.</summary>
        public void ResumeOrder(string machineName, int orderId)
        {
            lock (this)
            {
                List<int> orders;
                if (_pausedOrders.TryGetValue(machineName, out orders))
                    orders.Remove(orderId);
            }
        }
    }
}
