// Stand-in for the maker's flow controller (CyteRa, permanent service "Flow Controller"), the engine that runs an order's recipe
// through the lab's workers. It is not rebuilt: starting an order reads the order from the DLX database, marks it in process there
// and reports it in the order status collection (permanent service "EpxOrderStatus") with its recipe's tasks, the recipe's first
// tasks running (paused: pending) and the others ready. No worker is driven, so no task goes further.
using System;
using System.Collections.Generic;
using EPXORDERSTATUSLib;
using EPXRECIPELib;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.LabMgr;
using Velneto.RetailPlatform.PermanentServices;

namespace CyteRa
{
    public class CalbelorFlowControllerStandIn : ICalbelorFlowController
    {
        private static EpxOrderStatusCollectionStandIn OrderStatus
        {
            get { return (EpxOrderStatusCollectionStandIn)PermanentServices.GetService("EpxOrderStatus"); }
        }

        public void StartOrderWithRecipe(int nOrderId, bool bStartPaused, string bstrRecipe)
        {
            var recipe = new RecipeParser();
            if (!recipe.ParseRecipe(bstrRecipe))
                throw new ArgumentException("The recipe " + bstrRecipe + " cannot be read.");
            var firstTasks = new HashSet<string>();
            foreach (List<string> path in recipe.PathsForRecipe())
                if (path.Count > 0)
                    firstTasks.Add(path[0]);
            var tasks = new List<EpxTaskInfoEntry>();
            foreach (string task in recipe.TasksInRecipe())
            {
                var state = !firstTasks.Contains(task) ? EpxTaskState.eTaskReady : bStartPaused ? EpxTaskState.eTaskPending : EpxTaskState.eTaskRunning;
                tasks.Add(new EpxTaskInfoEntry { TaskName = task, State = state });
            }

            var order = (IRow)new BOFactory().GetBO("Order", nOrderId, true);
            try
            {
                order["status"] = (int)Velneto.RetailPlatform.BusinessObjects.OrderStatus.INPROCESS;
                order.Update();
                OrderStatus.Add(nOrderId, order["orderNumber"], order["customerId"], (int)Velneto.RetailPlatform.BusinessObjects.OrderStatus.INPROCESS, tasks);
            }
            finally
            {
                order.Dispose();
            }
        }

        public void StartOrder(int nOrderId, bool bStartPaused)
        {
            throw new NotSupportedException("The flow controller stand-in starts an order only with its recipe.");
        }

        public void PauseOrder(int nOrderId) { OrderStatus.Pause(nOrderId); }

        public void ResumeOrder(int nOrderId) { OrderStatus.Resume(nOrderId); }

        public void CancelOrder(int nOrderId) { OrderStatus.Cancel(nOrderId); }

        public void ChangeOrderPriority(int nOrderId, int nOrderPriority) { OrderStatus.ChangeOrderPriority(nOrderId, nOrderPriority); }

        public void ListActiveOrders(out object arrOrderIds)
        {
            var ids = new List<int>();
            foreach (IEpxOrderStatusEntry entry in OrderStatus)
                ids.Add(entry.orderid);
            arrOrderIds = ids.ToArray();
        }

        public void GetActiveTasks(int nOrderId, out object pArrTasks)
        {
            object states;
            GetTasks(nOrderId, true, out pArrTasks, out states);
        }

        public void GetAllTasks(int nOrderId, out object pArrTasks, out object pArrTaskStatus)
        {
            GetTasks(nOrderId, false, out pArrTasks, out pArrTaskStatus);
        }

        private static void GetTasks(int nOrderId, bool onlyRunning, out object names, out object states)
        {
            var nameList = new List<string>();
            var stateList = new List<int>();
            var entry = (IEpxOrderStatusEntry)OrderStatus.get_OrderStatusEntry(nOrderId);
            if (entry != null)
                foreach (EpxTaskInfoEntry task in (System.Collections.IEnumerable)entry.Tasks)
                    if (!onlyRunning || (EpxTaskState)task.State == EpxTaskState.eTaskRunning)
                    {
                        nameList.Add((string)task.TaskName);
                        stateList.Add((int)(EpxTaskState)task.State);
                    }
            names = nameList.ToArray();
            states = stateList.ToArray();
        }

        public void Init(string bstrInitString) { }

        public void Shutdown() { }
    }
}
