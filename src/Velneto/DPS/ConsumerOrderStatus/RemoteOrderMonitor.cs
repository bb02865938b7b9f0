using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiheadHelper;
using RpFlowControllerRepeater;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

namespace Velneto.DPS.ConsumerOrderStatus
{
    /// <summary>
    /// This class is used to monitor orders from a remote job processing machine.  The main purpose
    /// of the class is to notify when the status of an order has changed.  Orders will switch between
    /// Pending, In Progress and Ready For Pickup as each task completes.
    /// </summary>
    class RemoteOrderMonitor
    {
        #region Public Fields

        /// <summary>
        /// Assembly state of an order on the remote machine.
        /// </summary>
        public enum AssembyOrderState
        {
            ASSEMBLY_PENDING,
            ASSEMBLY_INPROGRESS,
            READYFORPICKUP
        }

        /// <summary>
        /// Delegate for notifying that the list of remote orders has been updated.
        /// </summary>
        public delegate void UpdateApexOrdersHandler(Dictionary<string, AssembyOrderState> lstOrders);

        /// <summary>
        /// Event handler's list to be invoked when the assembly state of any remote order changes.
        /// </summary>
        public event UpdateApexOrdersHandler UpdateApexOrders;

        /// <summary>
        /// Gets the remote orders and their assembly states.
        /// </summary>
        public Dictionary<string, AssembyOrderState> ApexAssemblyOrders
        {
            get
            {
                return _lstApexAssemblyOrders;
            }
        }

        /// <summary>
        /// Gets the assembly area slot.
        /// </summary>
        public int AssemblyAreaSlot
        {
            get
            {
                return (int)MultiheadHelper.DPSSlot;
            }
        }
        #endregion

        #region Private Fields

        /// <summary>
        /// Timer used to poll the remote machine for order updates.
        /// </summary>
        private Timer _refreshTimer;

        /// <summary>
        /// List of orders on the remote machine with their assembly state.
        /// </summary>
        private Dictionary<string, AssembyOrderState> _lstApexAssemblyOrders;

        /// <summary>
        /// Private instance of a logging helper.
        /// </summary>
        private LoggingHelper _log = new LoggingHelper("RemoteOrderMonitor");

        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public RemoteOrderMonitor()
        {
            try
            {
                _lstApexAssemblyOrders = new Dictionary<string, AssembyOrderState>();

                if (!AssemblyAreaConfig.Instance.AssemblyAreaEnabled)
                {
                    _log.LogInfo("In constructor: Assembly Area functionality is disabled in MH2AssemblyArea.xml");
                    return;
                }

                _refreshTimer = new Timer((double)AssemblyAreaConfig.Instance.RemoteOrderRefreshRate);
                _refreshTimer.Elapsed += new ElapsedEventHandler(_refreshTimer_Elapsed);
                _refreshTimer.Start();
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while initializing the helper class. {0}", ex.ToString());
            }
        }
        #endregion

        #region PrivateMethods

        /// <summary>
        /// Handler for the refreshing timer elapse event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _refreshTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            _refreshTimer.Stop();
            UpdateOrders();
            _refreshTimer.Start();
        }

        /// <summary>
        /// Helper method to get an updated list of orders from the remote machine. If any changes
        /// are detected the interested parties are notified that the new lists is ready.
        /// </summary>
        private void UpdateOrders()
        {
            Dictionary<string, AssembyOrderState> newOrders = new Dictionary<string, AssembyOrderState>();

            try
            {
                List<string> inProgressTasks = AssemblyAreaConfig.Instance.RemoteOrderInProgressTasks;
                int[] orders = null;
                string dpsName = MultiheadHelper.DPSName;

                if (dpsName == null || dpsName.Length <= 0)
                {
                    return;
                }

                try
                {
                    orders = RepeaterClient.Instance.GetOrders(dpsName);
                }
                catch (Exception ex)
                {
                    _log.LogErr("Couldn't get list of orders from the APEX.  The system is most likely unavailable. {0}", ex.ToString());
                    return;
                }

                foreach (int orderNumber in orders)
                {
                    bool inProgress = false;
                    FlowEventInfo[] tasks = RepeaterClient.Instance.GetAllTasks(dpsName, orderNumber);

                    // Only orders whose capture task has finished are monitored
                    bool captureCompleted = true;
                    foreach (FlowEventInfo task in tasks)
                    {
                        if (task.TaskName.Equals("Capture") && task.TaskStatus != 8)
                        {
                            captureCompleted = false;
                        }
                    }

                    if (captureCompleted)
                    {
                        foreach (FlowEventInfo task in tasks)
                        {
                            if (inProgressTasks.Contains(task.TaskName))
                            {
                                if (task.TaskStatus == 2 || task.TaskStatus == 4 || task.TaskStatus == 8 || task.TaskStatus == 32)
                                {
                                    inProgress = true;
                                    if (!newOrders.ContainsKey(orderNumber.ToString()))
                                    {
                                        newOrders.Add(orderNumber.ToString(), AssembyOrderState.ASSEMBLY_INPROGRESS);
                                    }
                                    break;
                                }
                            }
                        }

                        if (!inProgress && !newOrders.ContainsKey(orderNumber.ToString()))
                        {
                            newOrders.Add(orderNumber.ToString(), AssembyOrderState.ASSEMBLY_PENDING);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while getting order information from the Flow Controller Repeater on the APEX. {0}", ex.ToString());
            }

            try
            {
                foreach (int orderNumber in OrderStatusHelper.Instance.GetPickupOrderCollection())
                {
                    if (!newOrders.ContainsKey(orderNumber.ToString()))
                    {
                        newOrders.Add(orderNumber.ToString(), AssembyOrderState.READYFORPICKUP);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("An error occurred while getting the collection of orders waiting for pickup on the APEX. {0}", ex.ToString());
            }

            if (UpdateOrderList(_lstApexAssemblyOrders, newOrders))
            {
                UpdateApexOrdersHandler handler = UpdateApexOrders;
                if (handler == null)
                {
                    return;
                }
                handler(_lstApexAssemblyOrders);
            }
        }

        /// <summary>
        /// Helper method to bring a list of orders in line with a new list.
        /// </summary>
        /// <param name="listToUpdate"></param>
        /// <param name="newList"></param>
        /// <returns>true if the list to update was changed</returns>
        private bool UpdateOrderList(Dictionary<string, AssembyOrderState> listToUpdate, Dictionary<string, AssembyOrderState> newList)
        {
            if (listToUpdate == null || newList == null)
            {
                return false;
            }

            bool hasChanged = false;
            try
            {
                foreach (string orderNumber in newList.Keys)
                {
                    if (!listToUpdate.ContainsKey(orderNumber))
                    {
                        listToUpdate.Add(orderNumber, newList[orderNumber]);
                        hasChanged = true;
                    }
                    else if (listToUpdate[orderNumber] != newList[orderNumber])
                    {
                        listToUpdate[orderNumber] = newList[orderNumber];
                        hasChanged = true;
                    }
                }

                foreach (string orderNumber in listToUpdate.Keys.ToList())
                {
                    if (!newList.ContainsKey(orderNumber))
                    {
                        listToUpdate.Remove(orderNumber);
                        hasChanged = true;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while updating a list of orders. {0}", ex.ToString());
                hasChanged = false;
            }
            return hasChanged;
        }
        #endregion PrivateMethods
    }
}
