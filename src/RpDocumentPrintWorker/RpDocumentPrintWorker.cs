using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.AlarmHelper;


using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Config;


using RpWorkerWrapper;

// This assembly must be an MTA, to allow aggregation

namespace RpDocumentPrintWorker
{
    [Guid("203D512B-0CF2-479E-8284-FAC5A10A23AD")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class RpDocumentPrintWorker : IWorkerComponent2, IAlarmHelperCB
    {
        private const string FactorySpecID = "BusinessPrintSpec";
        private const string GenericFileSourceBOName = "GenericFileSource";
        #region Private members
        #region Private data members

        #region ALARM Data
        private const string ALARM_ID = "23-1";
        private const string ALARM_ORDER_ID_NAME = "BOOrderId";
        private const string ALARM_PRODUCT_ID_NAME = "BOProdId";
        private const string ALARM_DESTINATION_NAME = "BOProdDestination";
        private const string ALARM_PRINTER_DESC_NAME = "PPDescription";
        private const string ALARM_PFW_TASK_NAME = "PFWTask";
        private TaskInfo mTaskWaitingForRelease = null;
        #endregion

        //Printdocument dictionary
        private Dictionary<string, IPrintDocument> DocumentPrintObjs = new Dictionary<string, IPrintDocument>();

        private AlarmHelper mAlarmHelper = null;

        // The BO factory
        private IBOFactory mBOFactory = null;

        //Job queue
        private IJobQueue mJobQueue = null;

        // Configuration key for this assembly
        private const string CfgKey = "RpDocumentPrintWorker";

        // Logger
        private ILoggingHelper mLogger = null;

        // Map for GetOrderStatus; need to protect all access to it
        private Dictionary<string, TaskInfo> mOutstandingTasks = new Dictionary<string, TaskInfo>();
        private object mOrderInfoLock = new object();

        #endregion // Private data members

        #region Store for per-order, per-task context
        /// <summary>
        /// A simple class to track all of the state associated with an DoTask2 request.  All access
        /// to a TaskInfo object must be done with the mOrderInfoLock object locked.
        /// </summary>
        public class TaskInfo
        {
            public TaskInfo(string taskName, int orderId)
            {
                OrderId = orderId;
                IsCancelled = false;
                TaskName = taskName;
                Jobs = new Dictionary<int, IDocPrintJob>();
            }

            public string TaskName { get; private set; }
            public int OrderId { get; private set; }

            /// <summary>
            /// When an order is cancelled, we don't immediately try to unwind all of the task state.  Instead,
            /// we mark the order as cancelled, and allow the natural process of calling UpdateTaskStatus to remove it after the
            /// jobs are all finished.
            /// </summary>
            public bool IsCancelled { get; set; }

            /// <summary>
            /// A map of the print jobs keyed by the productId of the product they print
            /// </summary>
            public Dictionary<int, IDocPrintJob> Jobs { get; private set; }

            public bool HasPendingJobs
            {
                get { return Jobs.Values.Count(job => job.Status == JobStatus.None || job.Status == JobStatus.Queued || job.Status == JobStatus.Started) > 0; }
            }

            public bool HasFailedJobs
            {
                get { return Jobs.Values.Count(job => job.Status == JobStatus.Failed) > 0; }
            }

            public bool TaskStarting
            {
                get { return Jobs.Values.Count() == Jobs.Values.Count(job => job.Status == JobStatus.None || job.Status == JobStatus.Queued || job.Status == JobStatus.Started); }
            }

            public string GetSummary(string indent = null)
            {
                StringBuilder sb = new StringBuilder();

                if (indent == null)
                {
                    indent = "    ";
                }
                else
                {
                    indent += indent;
                }

                sb.AppendLine("TaskName = " + TaskName);
                sb.Append(indent);
                sb.AppendLine("OrderId = " + OrderId);
                sb.Append(indent);
                sb.AppendLine("IsCancelled = " + IsCancelled);
                foreach (KeyValuePair<int, IDocPrintJob> kvp in Jobs)
                {
                    sb.Append(indent);
                    sb.AppendFormat("ProductId = {0}, Status = {1}", kvp.Key, kvp.Value.Status);
                    sb.AppendLine();
                }
                return sb.ToString();
            }
        }
        #endregion // Store for per-order, per-task context

        #region Properties

        /// <summary>
        /// Gets whether this instance has been initialized
        /// </summary>
        private bool Initialized { get; set; }

        /// <summary>
        /// Accesses the alarm helper instance for this object.  This logs an error if the alarm helper doesn't exist
        /// </summary>
        private AlarmHelper AlarmHelper
        {
            get
            {
                if (mAlarmHelper == null)
                {
                    Log.LogErr("AlarmHelper has not been initialized.");
                }

                return mAlarmHelper;
            }
        }

        /// <summary>
        /// Accesses the IBOFactory instance associated with this object.  This function will create a new instance if one doesn't
        /// already exist.
        /// </summary>
        private IBOFactory BOFactory
        {
            get
            {
                if (mBOFactory == null)
                {
                    mBOFactory = new Velneto.RetailPlatform.BusinessObjects.BOFactory();
                }

                return mBOFactory;
            }
        }

        /// <summary>
        /// Accesses the IJobQueue instance associated with this object.  This function will create a new instance if one
        /// doesn't already exist.
        /// </summary>
        private IJobQueue MyJobQueue
        {
            get
            {
                if (mJobQueue == null)
                {
                    mJobQueue = new JobQueue();
                    mJobQueue.HoldOrdersEnabled = Cfg.GetBool(CfgKey, "HoldOrdersForRelease", false);
                }

                return mJobQueue;
            }
        }


        #endregion // Properties

        #region Methods

        #region Component init, DoTask, proxy primitives

        /// <summary>
        /// This function implements IWorkerComponent.InitComponent.  See the comments on that interface for details
        /// on the function and parameters.
        /// </summary>
        /// <param name="bstrInitString">The initialization string</param>
        public void InitComponent(string bstrInitString)
        {
            try
            {

                Log.LogInfo("RpDocumentPrintWorker is initialized.");

                mAlarmHelper = new AlarmHelper();
                mAlarmHelper.Init("DocumentPrintWorker", "DocumentPrintWorker", CfgKey, this);

                Initialized = true;
            }
            catch (Exception e)
            {
                Log.LogErr("Exception caught in function InitComponent: " + e.ToString());
            }
        }

        /// <summary>
        /// This function implements IWorkerComponent.DoTask.  See the comments on that interface for details
        /// on the function and parameters.
        /// </summary>
        /// <param name="nOrderID">The RP order ID supplying the job</param>
        /// <param name="taskName">The name of the task for this job; it should match a name in the RampConfig.xml file,
        /// since its value is used to look up the appropriate workflow program</param>
        /// <param name="bWorkingAsync">Set to true if the task is potentially taking a while.  The worker thread may schedule
        /// the ABO's processing code to be called back before completing the task.  False is returned when this is not
        /// the case</param>
        /// <param name="bSuccess">On return, True if the job was completed successfully.  Self-consistency with bWorkingAsync:  if this function
        /// returns with bSuccess true, it must also return with bWorkingAsync false.  Or, if bWorkingAsync is true,
        /// bSuccess must be set to false.</param>
        /// <param name="reason">If bSuccess is returned as false, the reason should be provided with this parameter</param>
        public void DoTask(int nOrderID, string taskName, out bool bWorkingAsync, out bool bSuccess, out int reason)
        {
            DoTask2(nOrderID, taskName, 1, out bWorkingAsync, out bSuccess, out reason);
        }

        public void DoTask2(int nOrderID, string taskName, int nPriority, out bool bWorkingAsync, out bool bSuccess, out int reason)
        {
            // Start out pessimistically
            bWorkingAsync = false;
            bSuccess = false;
            reason = 0;

            // Fail early for a failed initialization
            if (!Initialized)
            {
                Log.LogErr("RpDocumentPrintWorker.DoTask called, but worker has not been successfully initialized");
                reason = RpWorkerWrapper.WorkerMessageNo.ESOldPlatformNotInitialized;
                return;
            }

            Log.LogInfo("Entering DoTask2 - OrderId:{0} TaskName:{1} Priority:{2}", nOrderID.ToString(), taskName, nPriority.ToString());

            IRow order = null;
            try
            {
                // Get the order object
                try
                {
                    order = (IRow)BOFactory.GetBO("order", nOrderID, true);
                }
                catch (Exception ex)
                {
                    // If the job can't be serviced for some reason, report a generic error
                    Log.LogErr("BO factory  GetBO call failed for Order {0}. {1}", nOrderID.ToString(), ex.ToString());
                    reason = RpWorkerWrapper.WorkerMessageNo.EFGeneralError;
                    return;
                }

                if (order == null)
                {
                    Log.LogErr("DoTask2 - Null Order object. Task Failed.");
                    reason = RpWorkerWrapper.WorkerMessageNo.EFGeneralError;
                    return;
                }

                IRow[] products = GetProductsInOrder(nOrderID, ref bSuccess, ref reason, order);

                if (products == null || products.Length == 0)
                {
                    bSuccess = (reason == 0);
                    return;
                }

                bSuccess = true;

                // Process all products in the order
                try
                {
                    foreach (IRow product in products)
                    {
                        int productId = (int)product["productid"];

                        IRow[] productInCol = ((IRowCollection)product.GetChild("ProductInputCollection")).GetRows(true, string.Format("InputBOName = '{0}'", GenericFileSourceBOName));

                        if (productInCol == null || productInCol.Count() <= 0)
                        {
                            Log.LogInfo("RpDocumentPrintWorker.DoTask2 - ProductId:{0} for orderId:{1} does not have any generic file sources. Skip it.", productId, nOrderID);
                            continue;
                        }

                        foreach (IRow prodIn in productInCol)
                        {
                            string productInputIdStr = string.Format("productInputId:{0}, productId:{1}, orderId:{2}", ((IBusinessObj)prodIn).Id, productId, nOrderID);
                            string inputBOName = (string)prodIn["inputBOName"];

                            if (string.IsNullOrEmpty(inputBOName) || string.Compare(inputBOName, GenericFileSourceBOName, true) != 0)
                                continue;   // Only process Generic File Sources

                            IRow genericFileSource = (IRow)mBOFactory.GetBO(GenericFileSourceBOName, (int)prodIn["inputId"]);
                            if (genericFileSource == null)
                            {
                                Log.LogErr("RpDocumentPrintWorker.DoTask2 - Unable to get source row for {0}", productInputIdStr);
                                bSuccess = false;
                                reason = 0;
                                continue;
                            }


                            string mimeType = (string)genericFileSource["mimeType"];
                            if (string.IsNullOrWhiteSpace(mimeType))
                            {
                                Log.LogWarn("RpDocumentPrintWorker.DoTask2 - Could not extract a mimeType for {0}", productInputIdStr);
                                continue;
                            }

                            string filename = (string)genericFileSource["filename"];
                            if (filename == null)
                            {
                                Log.LogErr("RpDocumentPrintWorker.DoTask2 - Could not extract a filename for {0}", productInputIdStr);
                                bSuccess = false;
                                reason = 0;
                                continue;
                            }

                            if (!File.Exists(filename))
                            {
                                Log.LogErr("RpDocumentPrintWorker.DoTask2 - File, \"{0}\", does not exist for {1}", filename, productInputIdStr);
                                bSuccess = false;
                                reason = 0;
                                continue;
                            }

                            try
                            {
                                IPrintDocument documentPrint = GetDocumentPrintObject(mimeType, nOrderID, productId);

                                if (documentPrint != null)  // Will be null if there is an error such as pre-press engine is not initialized.
                                {
                                    IDocPrintJob job = new DocPrintJob(this, documentPrint, nOrderID, productId, taskName, nPriority, filename);
                                    AddJobToTaskInfo(job);
                                    bWorkingAsync = true;
                                }
                            }
                            catch(Exception ex)
                            {
                                Log.LogErr("RpDocumentPrintWorker.DoTask2 - GetDocumentPrintObject failed for {0} => {1}", productInputIdStr, ex.Message);
                                bSuccess = false;
                                reason = 0;
                                continue;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.LogErr("DoTask2: Order:{0} with factory id: {1}  Exception:{2}", nOrderID.ToString(), FactorySpecID, ex.ToString());
                    reason = 0;
                    bSuccess = false;
                    TaskComplete(nOrderID, taskName, bSuccess, reason, false);
                    return;
                }

                // If we have jobs to reproduce, add them to the queue and save off state about them
                if (!bSuccess)
                {
                    bWorkingAsync = false;
                    lock (mOrderInfoLock)
                    {
                        mOutstandingTasks.Remove(GetLookupKeyForTaskInfo(nOrderID, taskName));
                    }
                }
                else if (bWorkingAsync)
                {
                    bSuccess = false;
                    AddJobsToQueue(nOrderID, taskName);
                }
            }
            finally
            {
                if (order != null)
                {
                    order.Dispose();
                    order = null;
                }

                Log.LogInfo("Leaving RpDocumentPrintWorker.DoTask2 - OrderId:{0} TaskName:{1} Priority:{2}", nOrderID.ToString(), taskName, nPriority.ToString());
            }
        }

        #region IWorkerComponent2 asynchronous members
        public void ChangeOrderPriority(int orderId, int newPriority)
        {
            // No support for async operations
            Log.LogErr("ChangeOrderPriority({0},{1}) called, but this class does not implement asynchronous tasks", orderId, newPriority);
        }

        public void NotifyTaskInfo(int orderId, string taskName, string taskInfo)
        {
            // We don't expect a second notification
            Log.LogErr("NotifyTaskInfo({0},\"{1}\",\"{2}\") called, but this class does not expect task information messages", orderId, taskName, taskInfo);
        }

        public void QuitTask(int orderId, string taskName, bool bStopImmediately)
        {
            Log.LogDebug("QuitTask({0},\"{1}\",\"{2}\") called", orderId, taskName, bStopImmediately);

            // Mark the order as needing to be cleaned up as soon as all of its current jobs are finished
            MarkTaskAsCancelled(orderId, taskName);
        }

        public object WorkerWrapperCallback
        {
            get;
            set;
        }
        #endregion // IWorkerComponent2 asynchronous members
        #endregion // Component init, DoTask, proxy primitives

        #region Helper functions
        /// <summary>
        /// Calls the TaskComplete function on the calling object to notify it that the given task is complete
        /// </summary>
        /// <param name="nOrderId">The order ID associated with the task</param>
        /// <param name="strTaskName">The name of the completed task</param>
        /// <param name="bSuccess">Set to true if the task was completed successfully; false otherwise</param>
        /// <param name="nReason">If bSuccess is false, the calling object may provide reason information to RampArtifactRouter about the failure</param>
        /// <param name="bRecipeRefresh">Set to true if RampArtifactRouter should refresh all recipe packages; false otherwise</param>
        private void TaskComplete(int nOrderId, string strTaskName, bool bSuccess, int nReason, bool bRecipeRefresh)
        {
            try
            {
                if (WorkerWrapperCallback != null && WorkerWrapperCallback is RpWorkerWrapper.IWorkerCB)
                {
                    ((RpWorkerWrapper.IWorkerCB)WorkerWrapperCallback).TaskComplete(nOrderId, strTaskName, bSuccess, nReason, bRecipeRefresh);
                }

                // Notify RpWorkerWrapper that the job is done
                SendGenericStatusToEpxOrderStatus(nOrderId, EpxGenericEvents.EPX_GENERIC_EVENT_JOB_DONE);

                // Cancel any jobs associated with the order (a no-op if there aren't any)
                if(!bSuccess)
                    MyJobQueue.OrderCancelled(nOrderId);
            }
            catch (Exception e)
            {
                Log.LogErr("TaskComplete call failed : OrderId={0}, Task={1}. Exception:{2}.", nOrderId.ToString(), strTaskName, e.ToString());
            }
        }

        /// <summary>
        /// Notifies the ArtifactRouter that the orders for a PrintTask are waiting to be printed/released
        /// to an output device.
        /// </summary>
        /// <param name="taskInfo">The task waiting to be released</param>
        private void TaskWaitingRelease(TaskInfo taskInfo)
        {
            try
            {
                // Alarming Info
                mTaskWaitingForRelease = taskInfo;

                // Alarm and pause the queue
                string[] names = {ALARM_ORDER_ID_NAME,ALARM_PFW_TASK_NAME,ALARM_PRINTER_DESC_NAME};
                object[] values = { taskInfo.OrderId, "DocumentPrinting_DuplexEPLP", "DL2200" };
                AlarmHelper.RaiseInformation(ALARM_ID, new string[] { "OK" }, names, values);
            }
            catch (Exception e)
            {
                Log.LogErr("Exception occurred while raising the alarm {0} for order {1}. {2}", ALARM_ID, taskInfo.OrderId.ToString(), e.ToString());
            }
        }

        //Get the products of the order that this worker has to fulfill
        private IRow[] GetProductsInOrder(int nOrderID, ref bool bSuccess, ref int reason, IRow order)
        {
            IRowCollection productCol = null;
            try
            {
                productCol = (IRowCollection)order.GetChild("ProductCollection");
                if (productCol == null || productCol.RowCount <= 0)
                {
                    Log.LogInfo("RpDocumentPrintWorker.DoTask2 - no products found in order {0}, we are done.", nOrderID.ToString());
                    bSuccess = true;
                    return null;
                }


                Log.LogInfo("RpDocumentPrintWorker.DoTask2 - Found {0} products in order {1} we may need to work on.", productCol.RowCount.ToString(), nOrderID.ToString());
            }
            catch (Exception ex)
            {
                Log.LogErr("Failed while attempting to find products for Order: {0} with Exception:{1}", nOrderID.ToString(), ex.ToString());
                reason = RpWorkerWrapper.WorkerMessageNo.EFGeneralError;
                return null;
            }

            string prodFilter = "(numberofcopies > 0) AND (numberofcopies > numberfulfilled) AND (completionStatus <> 1)";
            prodFilter += " AND factoryid = '";
            prodFilter += FactorySpecID;
            prodFilter += "'";

            IRow[] products = null;
            try
            {
                products = productCol.FindRows(prodFilter);
                if (products == null || products.Count() <= 0)
                {
                    Log.LogInfo("RpDocumentPrintWorker.DoTask2 - no products found  matching factory id of {0} for order {1}, we are done", FactorySpecID, nOrderID.ToString());
                    bSuccess = true;
                    return null;
                }

                Log.LogInfo("RpDocumentPrintWorker.DoTask2 - Found {0} products in order {1} with matching factory id {2} we need to work on.", products.Count().ToString(), nOrderID.ToString(), FactorySpecID);
            }
            catch (Exception ex)
            {
                Log.LogErr("RpDocumentPrintWorker.DoTask2 - Failed while attempting to find products for Order: {0} with factory id: {1}  Exception:{2}", nOrderID.ToString(), FactorySpecID, ex.ToString());
                reason = RpWorkerWrapper.WorkerMessageNo.EFGeneralError;
                return null;
            }

            return products;
        }

        /// <summary>
        /// Returns a IDocumentPrint object that will print the file with the given mime type.
        /// </summary>
        /// <param name="mimeType"></param>
        /// <param name="nOrderId"></param>
        /// <param name="nProductId"></param>
        /// <returns></returns>
        private IPrintDocument GetDocumentPrintObject(string mimeType, int nOrderId, int nProductId)
        {
            Log.LogInfo("In GetDocumentPrintObject(mimeType=\"{0}\", orderId={1}, productId={2})", mimeType, nOrderId, nProductId);

            IPrintDocument documentPrint = null;

            // If we've already created an PrintDocument instance associated with this attribute, use it
            if (DocumentPrintObjs.ContainsKey(mimeType))
            {
                documentPrint = DocumentPrintObjs[mimeType];
            }
            else
            {
                // Check the registry to find out what class to instantiate
                string cfgKey = CfgKey + "\\" + mimeType;
                if (!Cfg.KeyExists(cfgKey))
                {
                    throw (new Exception(String.Format("RpDocumentPrintWorker.DoPrintDocument => Config data does not contain entry for key, \"{0}\". Unable to fulfill product for order {1}", cfgKey, nOrderId)));
                }

                // Get the name of the class from the registry key
                string printDocObjString = Cfg.GetString(cfgKey, "DocumentPrintObj");
                if (printDocObjString == null)
                {
                    throw (new Exception(String.Format("RpDocumentPrintWorker.DoPrintDocument => Config data does not contain DocumntPrintObj value for key, \"{0}\". Unable to fulfill product for order {1}",
                        cfgKey, nOrderId)));
                }

                // Instantiate the class with the type information from the registry, passing this worker and its logger to the constructor
                try
                {
                    documentPrint = (IPrintDocument)Activator.CreateInstance(Type.GetType(printDocObjString),
                        new Object[] { this, this.Log }
                        );

                    // Pass the document print object the configuration information
                    if (documentPrint != null)
                    {
                        documentPrint.LoadConfiguration(CfgKey, mimeType);
                    }
                }
                catch(Exception)
                {
                    throw;
                }

                // Save off the object so that it can be referenced without reinfstantiation again
                DocumentPrintObjs[mimeType] = documentPrint;
            }

            // If we haven't found/instantiate a PrintDocument instance, complain and bail
            if (documentPrint == null)
            {
                throw (new Exception(String.Format("RpDocumentPrintWorker.DoPrintDocument => unable to dynamically instantiate an DocumentPrintObj for mimeType=\"{0}\". Unable to fulfill product for order {1}",
                    mimeType, nOrderId)));
            }

            return documentPrint;
        }

        /// <summary>
        /// Calls the RpWorkerWrapper callback function to notify it to send a message to EPX Order Status
        /// </summary>
        /// <param name="nOrderId">The order ID associated with the task</param>
        /// <param name="eEvent">The event to send to </param>
        private void SendGenericStatusToEpxOrderStatus(long nOrderId, EpxGenericEvents eEvent)
        {
            try
            {
                if (WorkerWrapperCallback != null && WorkerWrapperCallback is RpWorkerWrapper.IWorkerCB2)
                {
                    ((RpWorkerWrapper.IWorkerCB2)WorkerWrapperCallback).SendGenericStatusToEpxOrderStatus((int)nOrderId
                        , EpxGenericEventComponent.EPX_GENERIC_EVENT_COMPONENT_DOCPRINTWORKER
                        , eEvent, null, null);
                }

            }
            catch (Exception e)
            {
                Log.LogErr("SendGenericStatusToEpxOrderStatus call failed : OrderId={0}, Event={1}. Exception:{2}.",
                    nOrderId.ToString(),
                    eEvent.ToString(),
                    e.ToString());
            }
        }

        /// <summary>
        /// Triggered when the alarm is cleared.
        /// </summary>
        /// <param name="alarmId">The id of the alarm that was cleared.</param>
        /// <param name="alarmChoice">The choice made when clearing the alarm.</param>
        public void AlarmClearedCallback(string alarmId, string alarmChoice)
        {
            try
            {
                // Check if its the release alarm we have cleared otherwise ignore it.
                if (alarmId == ALARM_ID && mTaskWaitingForRelease != null)
                {
                    Log.LogInfo("Clearing alarm {0} (print release alarm) for order {1}.", ALARM_ID, mTaskWaitingForRelease.OrderId.ToString());

                    // Start releasing orders
                    MyJobQueue.StopHoldingOrders();

                    // Notify RampArtifactRouter that the task is comlete
                    UpdateTaskStatus(mTaskWaitingForRelease.OrderId, mTaskWaitingForRelease.TaskName);

                    // Reset the print task so that it can be handled later on.
                    mTaskWaitingForRelease = null;
                }
            }
            catch (Exception e)
            {
                Log.LogErr("Exception occurred while clearing the {1} alarm. {0}", e.ToString(), alarmId);
            }
        }

        /// <summary>
        /// Gets the key used to store the TaskInfo in the mOutstandingTasks dictionary
        /// </summary>
        /// <param name="job"></param>
        /// <returns></returns>
        private string GetLookupKeyForTaskInfo(IDocPrintJob job)
        {
            return GetLookupKeyForTaskInfo(job.OrderId, job.TaskName);
        }

        private string GetLookupKeyForTaskInfo(int orderId, string taskName)
        {
            return orderId + ":" + taskName;
        }

        /// <summary>
        /// Note that the given job is part of the given order's task.  Doesn't hand off the job
        /// to the job queue; that's the responsibility of AddJobsToQueue
        /// </summary>
        /// <param name="job">The job to track</param>
        public void AddJobToTaskInfo(IDocPrintJob job)
        {
            lock (mOrderInfoLock)
            {
                string taskInfoKey = GetLookupKeyForTaskInfo(job);

                if (!mOutstandingTasks.ContainsKey(taskInfoKey))
                {
                    mOutstandingTasks[taskInfoKey] = new TaskInfo(job.TaskName, job.OrderId);
                }

                // We don't expect there to be an existing job
                if (mOutstandingTasks[taskInfoKey].Jobs.ContainsKey(job.ProductId))
                {
                    Log.LogDebug("AddArtifactToTaskInfo: Order {0} already has a product with id={1}.  That shouldn't be!!!!", job.OrderId, job.ProductId);
                    return;
                }

                mOutstandingTasks[taskInfoKey].Jobs[job.ProductId] = job;
            }
        }


        private void AddJobsToQueue(int nOrderID, string taskName)
        {
            lock (mOrderInfoLock)
            {
                string taskInfoKey = GetLookupKeyForTaskInfo(nOrderID, taskName);
                if (!mOutstandingTasks.ContainsKey(taskInfoKey))
                {
                    Log.LogDebug("AddJobsToQueue: Task, \"{0}\", for Order {1} is not in our task collection.  That shouldn't be!!!!", taskName, nOrderID);
                    return;
                }

                // Add jobs for all of the products in the order
                foreach (IDocPrintJob docPrintJob in mOutstandingTasks[taskInfoKey].Jobs.Values)
                {
                    MyJobQueue.AddJob(docPrintJob);
                }
            }
        }

        /// <summary>
        /// Notify ourselves (when not called directly through UpdateTaskStatus(orderId, taskName)) that, for this object, the
        /// job's state has changed and processing can continue for the order/task
        /// </summary>
        /// <param name="job"></param>
        public void UpdateTaskStatus(IDocPrintJob job)
        {
            UpdateTaskStatus(job.OrderId, job.TaskName);
        }

        /// <summary>
        /// Handles an update to a task's job states.  This might be a transition to complete/cancelled/failed (no more jobs
        /// pending), or a simple state update because another asynchronous event has occurred
        /// </summary>
        public void UpdateTaskStatus(int orderId, string taskName)
        {
            lock (mOrderInfoLock)
            {
                string taskInfoKey = GetLookupKeyForTaskInfo(orderId, taskName);
                if (!mOutstandingTasks.ContainsKey(taskInfoKey))
                {
                    Log.LogDebug("UpdateTaskStatus: Task, \"{0}\", for Order {1} is not in our task collection.  That shouldn't be!!!!", taskName, orderId);
                    return;
                }

                TaskInfo taskInfo = mOutstandingTasks[taskInfoKey];

                // As necessary, notify RpWorkerWrapper that the order is waiting for a known resource
                if (taskInfo.TaskStarting)
                {
                    SendGenericStatusToEpxOrderStatus(orderId, EpxGenericEvents.EPX_GENERIC_EVENT_JOB_STARTED);
                }

                // Someone called us before it's really time
                if (taskInfo.HasPendingJobs)
                {
                    return;
                }

                // Notify the EPX that we're done, and send the order back into the Platform
                if (taskInfo.IsCancelled)
                {
                    TaskComplete(taskInfo.OrderId, taskInfo.TaskName, false, WorkerMessageNo.ESPWorkerCancelledJob, false);
                }
                else if (taskInfo.HasFailedJobs)
                {
                    TaskComplete(taskInfo.OrderId, taskInfo.TaskName, false, WorkerMessageNo.ESPWorkerFailedJob, false);
                }
                else
                {
                    // Last thing we did - look at whether the order has auto-release turned off.  If so, send a notification
                    // to the ArtifactRouter that says our order requires dropping for continued processing, set the alarm,
                    // and the queue will pause.
                    if (MyJobQueue.IsOrderHeld(taskInfo.OrderId))
                    {
                        // Notify ArtifactRouter of the order's state and start alarming
                        TaskWaitingRelease(taskInfo);

                        // Don't clean up the task, we'll do that when it comes out of its hold
                        return;
                    }
                    else
                    {
                        // Notify ArtifactRouter that, otherwise, the order is done
                        TaskComplete(taskInfo.OrderId, taskInfo.TaskName, true, WorkerMessageNo.EFSuccess, false);
                    }
                }

                // Clean up
                mOutstandingTasks.Remove(taskInfoKey);
            }
        }

        public void MarkTaskAsCancelled(int orderId, string taskName)
        {
            lock (mOrderInfoLock)
            {
                string taskInfoKey = GetLookupKeyForTaskInfo(orderId, taskName);
                if (!mOutstandingTasks.ContainsKey(taskInfoKey))
                {
                    Log.LogDebug("MarkOrderAsCancelled: Task, \"{0}\", for Order {1} is not in our task collection.  That shouldn't be!!!!", taskName, orderId);
                    return;
                }

                // Get the task's info and mark it cancelled
                TaskInfo taskInfo = mOutstandingTasks[taskInfoKey];
                taskInfo.IsCancelled = true;

                // Let the queue know it can dump anything associated with the order
                foreach (IDocPrintJob docPrintJob in taskInfo.Jobs.Values)
                {
                    docPrintJob.Status = JobStatus.Cancelled;
                }

                // If we're waiting for a release, stop waiting.
                if (mTaskWaitingForRelease == taskInfo)
                {
                    mTaskWaitingForRelease = null;
                }

                // Stop anything pending or queued for processing
                MyJobQueue.OrderCancelled(orderId);
            }
        }

        public string GetOrderStatusSummary(string indent = null)
        {
            StringBuilder sb = new StringBuilder();
            if (indent == null)
            {
                indent = "";
            }
            string indentMore = indent + "    ";
            lock (mOrderInfoLock)
            {
                sb.Append(indent);
                sb.AppendFormat("There are {0} orders", mOutstandingTasks.Count);
                sb.AppendLine();
                foreach (KeyValuePair<string, TaskInfo> kvp in mOutstandingTasks)
                {
                    sb.AppendLine(kvp.Value.GetSummary(indentMore));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the BO factory slot number being used by this instance, if the BO factory currently
        /// exists
        /// </summary>
        /// <returns>The slot number, or 0xFFFFFFFF if none</returns>
        public uint GetLocalSlotNumber()
        {
            uint slot = uint.MaxValue;

            if (mBOFactory == null)
            {
                Log.LogWarn("WorkerThread.GetLocalSlotNumber called, but there is no BO factory");
                return slot;
            }

            try
            {
                slot = BOFactory.SlotNumber;
            }
            catch (Exception ex)
            {
                Log.LogWarn("Unexpected exception when getting IBOFactory.SlotNumber: {0}", ex.ToString());
            }

            return slot;
        }
        #endregion // Helper functions

        #region Coordination utilities

        /// <summary>
        /// Instantiates a logger if not already done, and returns it
        /// </summary>
        /// <returns>the instantiate logger object</returns>
        private ILoggingHelper Log
        {
            get
            {
                if (mLogger == null)
                {
                    mLogger = new LoggingHelper(CfgKey);
                }

                return mLogger;
            }
        }


        #endregion // Coordination utilities
        #endregion // Methods
        #endregion // Private members
    }
}
