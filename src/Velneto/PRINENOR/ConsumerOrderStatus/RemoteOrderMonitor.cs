/*
 * Polls the Flow Controller Repeater and the pickup-order collection on a timer and keeps a
 * dictionary of assembly-area orders keyed by order number, each marked Pending, InProgress or
 * Completed. The constructor creates the empty dictionary and, only when the assembly area is
 * enabled in AssemblyAreaConfig, starts a timer at the configured refresh rate. Each tick builds a
 * fresh snapshot in UpdateOrders, then UpdateOrderList merges it into the same long-lived
 * dictionary and reports whether anything changed. UpdateApexOrders is raised only on a change and
 * passes that shared dictionary, which later ticks keep modifying.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Velneto.DPS.AppObjects;
using Velneto.DPS.Graphics.Heart;
using Velneto.PRINENOR.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiheadHelper;
using RpFlowControllerRepeater;

namespace Velneto.PRINENOR.ConsumerOrderStatus
{
    /// <summary>
    /// Helper class to determine remote Assembly Area orders.
    /// </summary>
    public class RemoteOrderMonitor
    {
        /// <summary>
        /// Handler to update the order list.
        /// </summary>
        /// <param name="lstOrders">Assembly area order list.</param>
        public delegate void UpdateApexOrdersHandler(Dictionary<string, AssemblyAreaConfig.AssembyOrderState> lstOrders);

        /// <summary>
        /// Event to update assembly area order list.
        /// </summary>
        public event UpdateApexOrdersHandler UpdateApexOrders;

        Timer _refreshTimer;
        LoggingHelper _log = new LoggingHelper("RemoteOrderMonitor");
        /// <summary>
        /// Created once in the constructor and only modified in place afterwards, so
        /// ApexAssemblyOrders and the event always hand out the same instance.
        /// </summary>
        Dictionary<string, AssemblyAreaConfig.AssembyOrderState> _lstApexAssemblyOrders;

        /// <summary>
        /// Class constructor.
        /// </summary>
        public RemoteOrderMonitor()
        {
            try
            {
                _lstApexAssemblyOrders = new Dictionary<string, AssemblyAreaConfig.AssembyOrderState>();
                // When the assembly area is disabled no timer is created, the dictionary stays
                // empty and UpdateApexOrders is never raised.
                if (!AssemblyAreaConfig.Instance.AssemblyAreaEnabled)
                {
                    _log.LogInfo("In constructor: Assembly Area functionality is disabled in MH2AssemblyArea.xml");
                    return;
                }

                // System.Timers.Timer takes its interval in milliseconds; a value of zero or less
                // makes the constructor throw, which the catch logs, leaving no timer.
                _refreshTimer = new Timer(AssemblyAreaConfig.Instance.RemoteOrderRefreshRate);
                _refreshTimer.Elapsed += _refreshTimer_Elapsed;
                _refreshTimer.Start();
            }
            catch ( Exception exception )
            {
                _log.LogErr("Exception occurred while initializing the helper class. {0}", exception.ToString());
            }
        }

        /// <summary>
        /// Returns the order list for assembly area orders.
        /// </summary>
        public Dictionary<string, AssemblyAreaConfig.AssembyOrderState> ApexAssemblyOrders
        {
            get
            {
                return _lstApexAssemblyOrders;
            }
        }

        /// <summary>
        /// Returns the position for the order list.
        /// </summary>
        public int AssemblyAreaSlot
        {
            get
            {
                return (int)MultiheadHelper.DPSSlot;
            }
        }

        /// <summary>
        /// Elapsed runs on a thread-pool thread, so UpdateApexOrders subscribers are called on that
        /// thread.
        /// </summary>
        private void _refreshTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first keeps a slow UpdateOrders from overlapping the next tick, and
            // restarting afterwards makes the interval count from the end of each update.
            _refreshTimer.Stop();

            UpdateOrders();

            _refreshTimer.Start();
        }

        private void UpdateOrders()
        {
            // Fresh snapshot for this tick; orders missing from it are removed from the shared
            // dictionary by UpdateOrderList.
            Dictionary<string, AssemblyAreaConfig.AssembyOrderState> updatedOrder = new Dictionary<string, AssemblyAreaConfig.AssembyOrderState>();
            try
            {
                List<string> inProgressTasks = AssemblyAreaConfig.Instance.RemoteOrderInProgressTasks;

                int[] remoteJobs = null;
                string strDPSName = MultiheadHelper.DPSName;
                // These early returns skip the pickup step and the merge, so the shared dictionary
                // keeps its previous contents.
                if (string.IsNullOrEmpty(strDPSName))
                    return;

                try
                {
                    remoteJobs = RepeaterClient.Instance.GetOrders(strDPSName);
                }
                catch ( Exception exception )
                {
                    _log.LogErr("Couldn't get list of orders from the APEX.  The system is most likely unavailable. {0}", exception.ToString());
                    return;
                }

                // Keys are the order number as decimal text, and a repeated number keeps its first
                // state. Example: order 1042 whose Capture succeeded and whose task named in
                // RemoteOrderInProgressTasks is Active becomes InProgress; an order whose Capture
                // has not succeeded is left out for this tick; one with a succeeded Capture but no
                // listed task in Active, Waiting, Success or Error is Pending.
                foreach (int order in remoteJobs)
                {
                    bool orderSet = false;
                    var tasks = RepeaterClient.Instance.GetAllTasks(strDPSName, order);
                    bool captureComplete = true; // stays true when the order has no capture task; a capture task that has not succeeded makes it false.
                    foreach (var task in tasks)
                    {
                        if (task.TaskName.Equals("Capture") && task.TaskStatus != (int)HeartEventStatusLevel.Success)
                            captureComplete = false;
                    }

                    if (captureComplete)
                    {
                        foreach (var task in tasks)
                        {
                            if (inProgressTasks.Contains(task.TaskName))
                            {
                                // Any other status of a listed task does not count; the first
                                // listed task in one of these four states marks the order and ends
                                // the scan.
                                if (task.TaskStatus == (int)HeartEventStatusLevel.Active ||
                                    task.TaskStatus == (int)HeartEventStatusLevel.Waiting ||
                                    task.TaskStatus == (int)HeartEventStatusLevel.Success ||
                                    task.TaskStatus == (int)HeartEventStatusLevel.Error)
                                {
                                    orderSet = true;
                                    if (!updatedOrder.ContainsKey(order.ToString()))
                                    {
                                        updatedOrder.Add(order.ToString(), AssemblyAreaConfig.AssembyOrderState.InProgress);
                                    }
                                    break;
                                }
                            }
                        }

                        if (!orderSet && !updatedOrder.ContainsKey(order.ToString()))
                            updatedOrder.Add(order.ToString(), AssemblyAreaConfig.AssembyOrderState.Pending);
                    }
                }
            }
            catch ( Exception exception )
            {
                _log.LogErr("Exception occurred while getting order information from the Flow Controller Repeater on the APEX. {0}", exception.ToString());
            }

            // Pickup orders are added as Completed only when the remote scan did not already place
            // them, so InProgress and Pending take precedence. This step runs even when the block
            // above stopped part way, in which case orders not yet reached are absent and the
            // merge removes them.
            try
            {
                var pickupOrders = OrderStatusHelper.Instance.GetPickupOrderCollection();
                foreach (var order in pickupOrders)
                {
                    if (!updatedOrder.ContainsKey(order.ToString()))
                    {
                        updatedOrder.Add(order.ToString(), AssemblyAreaConfig.AssembyOrderState.Completed);
                    }
                }
            }
            catch ( Exception exception )
            {
                _log.LogErr("An error occurred while getting the collection of orders waiting for pickup on the APEX. {0}", exception.ToString());
            }


           
            // The event fires only when the merge reports a change and passes the shared
            // dictionary, not the snapshot.
            if (UpdateOrderList(_lstApexAssemblyOrders, updatedOrder))
            {
                UpdateApexOrders?.Invoke(_lstApexAssemblyOrders);
            }
        }

        /// <summary>
        /// Merges newList into listToUpdate in place: adds new keys, overwrites changed states,
        /// then removes keys newList lacks. Example: {A: Pending, B: InProgress} merged with {A:
        /// InProgress, C: Completed} becomes {A: InProgress, C: Completed} and returns true.
        /// </summary>
        private bool UpdateOrderList(Dictionary<string, AssemblyAreaConfig.AssembyOrderState> listToUpdate, Dictionary<string, AssemblyAreaConfig.AssembyOrderState> newList)
        {
            if (listToUpdate == null || newList == null)
            {
                return false;
            }

            bool changed = false;
            try
            {
                // Add or Update the list
                foreach (var newListOrderID in newList.Keys)
                {
                    if (!listToUpdate.ContainsKey(newListOrderID))
                    {
                        listToUpdate.Add(newListOrderID, newList[newListOrderID]);
                        changed = true;
                    }
                    else if (listToUpdate[newListOrderID] != newList[newListOrderID])
                    {
                        listToUpdate[newListOrderID] = newList[newListOrderID];
                        changed = true;
                    }
                }

                // Remove all orders on the list that are no longer in the Assembly Area.
                var listToUpdateIDs = listToUpdate.Keys.ToList();
                // The keys were copied to a list first because removing from a Dictionary while
                // enumerating its Keys throws.
                foreach (var listUpdateID in listToUpdateIDs)
                {
                    if (!newList.ContainsKey(listUpdateID))
                    {
                        listToUpdate.Remove(listUpdateID);
                        changed = true;
                    }
                }
            }
            catch ( Exception exception )
            {
                _log.LogErr("Exception occurred while updating a list of orders. {0}", exception.ToString());
                // An exception returns false even if some entries were already changed, so that
                // tick raises no event.
                changed = false;
            }
            return changed;
        }
    }
}
