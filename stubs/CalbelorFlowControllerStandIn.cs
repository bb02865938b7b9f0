// Stand-in for the maker's flow controller (CyteRa, permanent service "Flow Controller"; 015's COM class, see
// CalbelorFlowControllerClass.cs), the one engine of the machine that runs each order's recipe through the lab's workers.
// It is not rebuilt. Starting an order marks it in process in the DLX database and runs its recipe on a thread of this
// program, path after path (RecipeParser.PathsForRecipe), waiting while its tasks are held (started paused, or paused):
// a task that one of the tree's workers does (set FlowController, key Workers: task name = the worker component's type)
// runs through the worker wrapper (298 RpWorkerWrapper.WorkerWrapper: InitComponent once, then DoTask), as the worker
// wrapper's server does; a task no worker of the tree does (renditions, printing: engines and devices not here) completes
// at once. A failed task stops the order (in process, the task in error); the last task done marks it complete.
// StartOrder runs the recipe of the machine's orders (EnablerManager\Enablers DestinationRecipe, the recipe the enablers
// merge their destinations' tasks into). Each event (order started, task queued, complete or failed, order completed,
// cancelling, cancelled, paused, resumed; a work message's async completion) is a file in the machine's flow events
// folder (PathAccessor path flow-events: the kiosk's flow/, which the station names too), which every program's flow
// controller reads four times a second: each flow controller object of each program raises the events of every order of
// the machine, and each program's order status collection (EPXORDERSTATUSLib.EpxOrderStatusCollectionStandIn) holds the
// orders running.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using EPXORDERSTATUSLib;
using EPXRECIPELib;
using RpWorkerWrapper;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.LabMgr;
using Velneto.RetailPlatform.Logging;

namespace CyteRa
{
    public class CalbelorFlowControllerStandIn : ICalbelorFlowController, _ICalbelorFlowControllerEvents_Event
    {
        private static readonly Dictionary<string, Delegate> Handlers = new Dictionary<string, Delegate>();
        private static readonly Dictionary<string, WorkerWrapper> Workers = new Dictionary<string, WorkerWrapper>();
        private static readonly LoggingHelper Log = new LoggingHelper("FlowControllerStandIn");

        public CalbelorFlowControllerStandIn()
        {
            FlowEvents.Join();
        }

        // every flow controller object of the program shares the same handlers: the machine's one flow controller
        public event _ICalbelorFlowControllerEvents_OrderStartedEventHandler OrderStarted { add { On("OrderStarted", value, true); } remove { On("OrderStarted", value, false); } }
        public event _ICalbelorFlowControllerEvents_OrderCompletedEventHandler OrderCompleted { add { On("OrderCompleted", value, true); } remove { On("OrderCompleted", value, false); } }
        public event _ICalbelorFlowControllerEvents_OrderPausingEventHandler OrderPausing { add { On("OrderPausing", value, true); } remove { On("OrderPausing", value, false); } }
        public event _ICalbelorFlowControllerEvents_OrderPausedEventHandler OrderPaused { add { On("OrderPaused", value, true); } remove { On("OrderPaused", value, false); } }
        public event _ICalbelorFlowControllerEvents_OrderCancellingEventHandler OrderCancelling { add { On("OrderCancelling", value, true); } remove { On("OrderCancelling", value, false); } }
        public event _ICalbelorFlowControllerEvents_OrderCancelledEventHandler OrderCancelled { add { On("OrderCancelled", value, true); } remove { On("OrderCancelled", value, false); } }
        public event _ICalbelorFlowControllerEvents_OrderResumingEventHandler OrderResuming { add { On("OrderResuming", value, true); } remove { On("OrderResuming", value, false); } }
        public event _ICalbelorFlowControllerEvents_OrderResumedEventHandler OrderResumed { add { On("OrderResumed", value, true); } remove { On("OrderResumed", value, false); } }
        public event _ICalbelorFlowControllerEvents_TaskInfoEventHandler TaskInfo { add { On("TaskInfo", value, true); } remove { On("TaskInfo", value, false); } }
        public event _ICalbelorFlowControllerEvents_TaskCompleteEventHandler TaskComplete { add { On("TaskComplete", value, true); } remove { On("TaskComplete", value, false); } }
        public event _ICalbelorFlowControllerEvents_TaskFailedEventHandler TaskFailed { add { On("TaskFailed", value, true); } remove { On("TaskFailed", value, false); } }
        public event _ICalbelorFlowControllerEvents_TaskStartedEventHandler TaskStarted { add { On("TaskStarted", value, true); } remove { On("TaskStarted", value, false); } }
        public event _ICalbelorFlowControllerEvents_RecipeUpdatedEventHandler RecipeUpdated { add { On("RecipeUpdated", value, true); } remove { On("RecipeUpdated", value, false); } }
        public event _ICalbelorFlowControllerEvents_TaskQueuedEventHandler TaskQueued { add { On("TaskQueued", value, true); } remove { On("TaskQueued", value, false); } }
        public event _ICalbelorFlowControllerEvents_OrderUpdatedEventHandler OrderUpdated { add { On("OrderUpdated", value, true); } remove { On("OrderUpdated", value, false); } }

        private static void On(string name, Delegate handler, bool add)
        {
            lock (Handlers)
            {
                Delegate handlers;
                Handlers.TryGetValue(name, out handlers);
                Handlers[name] = add ? Delegate.Combine(handlers, handler) : Delegate.Remove(handlers, handler);
            }
        }

        // Raises a flow event: (order), (order, qualifier) or (order, service provider, task), by the handler's parameters.
        private static void Raise(string name, int orderId, string task)
        {
            Delegate handlers;
            lock (Handlers)
                Handlers.TryGetValue(name, out handlers);
            if (handlers == null)
                return;
            int count = handlers.GetType().GetMethod("Invoke").GetParameters().Length;
            object[] args = count == 1 ? new object[] { orderId } : count == 2 ? new object[] { orderId, CalbelorFlowEventQualifier.EFEQ_ON_DEMAND } : new object[] { orderId, "", task };
            foreach (Delegate handler in handlers.GetInvocationList())
            {
                try { handler.DynamicInvoke(args); }
                catch (Exception e) { Log.LogErr("A handler of {0} (order {1}) failed: {2}", name, orderId, e.InnerException ?? e); }
            }
        }

        public void StartOrderWithRecipe(int nOrderId, bool bStartPaused, string bstrRecipe)
        {
            var recipe = new RecipeParser();
            if (!recipe.ParseRecipe(bstrRecipe))
                throw new ArgumentException("The recipe " + bstrRecipe + " cannot be read.");
            List<List<string>> paths = recipe.PathsForRecipe();
            var firstTasks = new HashSet<string>();
            foreach (List<string> path in paths)
                if (path.Count > 0)
                    firstTasks.Add(path[0]);
            object[] order = Order(nOrderId, OrderStatus.INPROCESS, true);
            if (order == null)
                throw new ArgumentException("Order " + nOrderId + " is not in the DLX database.");
            var started = new List<object> { "OrderStarted", nOrderId, (int)OrderStatus.INPROCESS, order[1], order[2] };
            foreach (string task in recipe.TasksInRecipe())
                started.Add(task + "=" + (int)(!firstTasks.Contains(task) ? EpxTaskState.eTaskReady : bStartPaused ? EpxTaskState.eTaskPending : EpxTaskState.eTaskRunning));
            FlowEvents.Publish(started.ToArray());
            new Thread(() => Run(nOrderId, paths)) { IsBackground = true, Name = "flow order " + nOrderId }.Start();
        }

        public void StartOrder(int nOrderId, bool bStartPaused)
        {
            StartOrderWithRecipe(nOrderId, bStartPaused, PathAccessor.Qualify(Cfg.GetString(@"EnablerManager\Enablers", "DestinationRecipe", "")));
        }

        public void PauseOrder(int nOrderId)
        {
            Order(nOrderId, OrderStatus.PAUSED, false);
            FlowEvents.Publish("OrderPaused", nOrderId);
        }

        public void ResumeOrder(int nOrderId)
        {
            Order(nOrderId, OrderStatus.INPROCESS, false);
            FlowEvents.Publish("OrderResumed", nOrderId);
        }

        public void CancelOrder(int nOrderId)
        {
            FlowEvents.Publish("OrderCancelling", nOrderId);
            Order(nOrderId, OrderStatus.CANCELLED, false);
            FlowEvents.Publish("OrderCancelled", nOrderId);
        }

        public void ChangeOrderPriority(int nOrderId, int nOrderPriority)
        {
            new EpxOrderStatusCollectionStandIn().ChangeOrderPriority(nOrderId, nOrderPriority);
        }

        public void ListActiveOrders(out object arrOrderIds)
        {
            var ids = new List<int>();
            foreach (IEpxOrderStatusEntry entry in new EpxOrderStatusCollectionStandIn())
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
            var entry = (IEpxOrderStatusEntry)new EpxOrderStatusCollectionStandIn().get_OrderStatusEntry(nOrderId);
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

        /// <summary>
        /// A work message (EPXWORKMSGLib's NotifyTaskInfo) to a worker's queue: no worker of the tree reads one, so its
        /// asynchronous operation completes at once (the workflow manager's async-complete generic status).
        /// </summary>
        internal static void WorkMessage(int orderId, string targetQueue, string taskInfo)
        {
            Log.LogInfo("Work message {0} of order {1} to {2}: done", taskInfo, orderId, targetQueue);
            FlowEvents.Publish("AsyncComplete", orderId);
        }

        public void Init(string bstrInitString) { }

        public void Shutdown() { }

        // Runs an order's recipe: each path's tasks in turn (a task on two paths once), while the order is not cancelled.
        private static void Run(int orderId, List<List<string>> paths)
        {
            try
            {
                var done = new HashSet<string>();
                foreach (List<string> path in paths)
                    foreach (string task in path)
                    {
                        if (done.Contains(task))
                            continue;
                        if (!WaitWhileHeld(orderId))
                            return;
                        FlowEvents.Publish("TaskQueued", orderId, task);
                        bool success = DoTask(orderId, task);
                        FlowEvents.Publish(success ? "TaskComplete" : "TaskFailed", orderId, task);
                        if (!success)
                            return;
                        done.Add(task);
                    }
                if (WaitWhileHeld(orderId))
                {
                    Order(orderId, OrderStatus.COMPLETE, false);
                    FlowEvents.Publish("OrderCompleted", orderId);
                }
            }
            catch (Exception e)
            {
                Log.LogErr("The run of order {0} stopped: {1}", orderId, e);
            }
        }

        // False once the order has left the flow (cancelled); waits while its tasks are held (pending).
        private static bool WaitWhileHeld(int orderId)
        {
            while (true)
            {
                IEpxOrderStatusEntry entry = EpxOrderStatusCollectionStandIn.Running(orderId);
                if (entry == null)
                    return false;
                bool held = false;
                foreach (EpxTaskInfoEntry task in (System.Collections.IEnumerable)entry.Tasks)
                    held |= (EpxTaskState)task.State == EpxTaskState.eTaskPending;
                if (!held)
                    return true;
                Thread.Sleep(250);
            }
        }

        private static bool DoTask(int orderId, string task)
        {
            string type = Cfg.GetString(@"FlowController\Workers", task, "");
            if (string.IsNullOrEmpty(type))
                return true;
            try
            {
                lock (Workers)
                {
                    WorkerWrapper worker;
                    if (!Workers.TryGetValue(type, out worker))
                    {
                        worker = new WorkerWrapper(type);
                        worker.InitComponent("");
                        Workers[type] = worker;
                    }
                    int reason;
                    return worker.DoTask(orderId, task, 1, TimeSpan.FromMinutes(10), out reason);
                }
            }
            catch (Exception e)
            {
                Log.LogErr("Task {0} of order {1} ({2}) failed: {3}", task, orderId, type, e);
                return false;
            }
        }

        // Records the order's status in the DLX database (with its completion time once done), unless the order is cancelled
        // or complete and this is not forced; answers its status, number and customer id (null when it is not there).
        private static object[] Order(int orderId, OrderStatus status, bool force)
        {
            var order = (IRow)new BOFactory().GetBO("Order", orderId, true);
            if (order == null)
                return null;
            try
            {
                int current = order["status"] is DBNull ? 0 : Convert.ToInt32(order["status"]);
                if (force || (current != (int)OrderStatus.CANCELLED && current != (int)OrderStatus.COMPLETE))
                {
                    order["status"] = current = (int)status;
                    if (status == OrderStatus.COMPLETE || status == OrderStatus.CANCELLED)
                        order["completionTime"] = DateTime.Now;
                    order.Update();
                }
                return new[] { current, order["orderNumber"], order["customerId"] };
            }
            finally
            {
                order.Dispose();
            }
        }

        // The machine's flow events: one file each ("<UTC ticks>-<program>-<number>.evt", its fields tab-separated) in the
        // folder {flow-events}. A program reads those there before it joins (the orders running) without raising them,
        // then every new one, applying each to its order status collection and raising it on its flow controllers.
        private static class FlowEvents
        {
            private static readonly string Program = Guid.NewGuid().ToString("N");
            private static readonly HashSet<string> Seen = new HashSet<string>();
            private static readonly object Polling = new object();
            private static int _number;
            private static Timer _timer;

            private static string Folder
            {
                get { return PathAccessor.Qualify("{flow-events}"); }
            }

            internal static void Join()
            {
                lock (Seen)
                {
                    if (_timer != null)
                        return;
                    Directory.CreateDirectory(Folder);
                    foreach (string[] flowEvent in Unseen())
                        Apply(flowEvent, false);
                    _timer = new Timer(Poll, null, 250, 250);
                }
            }

            internal static void Publish(params object[] fields)
            {
                Join();
                string name;
                lock (Seen)
                {
                    name = DateTime.UtcNow.Ticks.ToString("D19") + "-" + Program + "-" + (++_number).ToString("D6") + ".evt";
                    Seen.Add(name);
                }
                string text = string.Join("\t", fields);
                string file = Path.Combine(Folder, name);
                File.WriteAllText(file + ".tmp", text);
                File.Move(file + ".tmp", file);
                Apply(text.Split('\t'), true);
            }

            private static List<string[]> Unseen()
            {
                string[] files = Directory.GetFiles(Folder, "*.evt");
                Array.Sort(files, StringComparer.Ordinal);
                var flowEvents = new List<string[]>();
                lock (Seen)
                    foreach (string file in files)
                        if (Seen.Add(Path.GetFileName(file)))
                            flowEvents.Add(File.ReadAllText(file).Split('\t'));
                return flowEvents;
            }

            private static void Poll(object state)
            {
                if (!Monitor.TryEnter(Polling))
                    return;
                try
                {
                    foreach (string[] flowEvent in Unseen())
                        Apply(flowEvent, true);
                }
                catch (Exception e)
                {
                    Log.LogErr("Reading the flow events failed: {0}", e.Message);
                }
                finally
                {
                    Monitor.Exit(Polling);
                }
            }

            private static void Apply(string[] fields, bool raise)
            {
                int orderId = int.Parse(fields[1]);
                string task = fields.Length > 2 ? fields[2] : null;
                switch (fields[0])
                {
                    case "OrderStarted":
                        var tasks = new List<EpxTaskInfoEntry>();
                        for (int i = 5; i < fields.Length; i++)
                        {
                            string[] taskState = fields[i].Split('=');
                            tasks.Add(new EpxTaskInfoEntry { TaskName = taskState[0], State = (EpxTaskState)int.Parse(taskState[1]) });
                        }
                        EpxOrderStatusCollectionStandIn.Started(orderId, fields[3], fields[4], int.Parse(fields[2]), tasks);
                        break;
                    case "TaskQueued":
                    case "TaskComplete":
                    case "TaskFailed":
                        EpxOrderStatusCollectionStandIn.TaskState(orderId, task, fields[0] == "TaskQueued" ? EpxTaskState.eTaskRunning : fields[0] == "TaskComplete" ? EpxTaskState.eTaskCompleted : EpxTaskState.EpxTaskError);
                        break;
                    case "OrderPaused":
                    case "OrderResumed":
                        EpxOrderStatusCollectionStandIn.Paused(orderId, fields[0] == "OrderPaused");
                        break;
                    case "OrderCompleted":
                    case "OrderCancelled":
                        EpxOrderStatusCollectionStandIn.Ended(orderId);
                        break;
                    case "AsyncComplete":
                        EpxOrderStatusCollectionStandIn.GenericStatus(orderId, EPXORDERSTATUSLib.EpxGenericEventComponent.DP2_COMPONENT_WORKFLOW_MGR, EPXORDERSTATUSLib.EpxGenericEvents.GENERATE_GENERIC_EVENT_WORKFLOW_ASYNC_COMPLETE);
                        break;
                }
                if (raise)
                    Raise(fields[0], orderId, task);
            }
        }
    }
}
