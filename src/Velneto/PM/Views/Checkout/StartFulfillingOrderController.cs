using System;
using System.Collections;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.ShoppingCart;
using RpFlowControllerRepeater2;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Network;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.PermanentServices;

namespace Velneto.PM.Views.Checkout
{
    public class StartFulfillingOrderController : KioskMessageBoxControllerBase
    {
        private const int DEFAULT_WAIT_TIME_FOR_CONVERSION_TASK_IN_MILLISECONDS = 180000;
        private const int RETRY_WAIT_TIME_FOR_INACTIVE_CONVERSION_TASK_IN_MILLISECONDS = 15000;
        private const int RETRY_WAIT_TIME_FOR_ACTIVE_CONVERSION_TASK_IN_MILLISECONDS = 30000;
        private const int BODB_CONVERSION_STEP_OVERHEAD_TIME_IN_MILLISECONDS = 10000;
        private const int TIME_PER_CART_TO_BODB_CONVERSION_STEP_IN_MILLISECONDS = 250;
        private const int MAX_RETRIES_FOR_ACTIVE_CONVERSION_TASK = 3;

        private const string COMPLETE_ORDER_CONVERSION_TASK_NAME = "CompleteOrderConversion";

        private LoggingHelper _logger;
        private static RepeaterClient2 _flowRepeaterClient;
        private AutoResetEvent _waitEvent;
        private int _currOrderID = 0;
        private int _finalTaskStatus = (int)RemoteOrderAPIConstants.ORDER_STATUS.UNKNOWN;
        private int _lastRecordedTaskStatus = (int)RemoteOrderAPIConstants.ORDER_STATUS.UNKNOWN;
        private Object _lastTaskStatusLock = new Object();

        public StartFulfillingOrderController(Navigator navigator) : base(navigator)
        {
        }

        public override void DialogButtonPressed(int index)
        {
            Navigate("continue");
      }

    public override ViewChange ShouldShowView()
    {
            if (TLogSettingsHelper.TLogEnabled) 
			{
                TLogHelper tlog = new TLogHelper();
                tlog.WriteCurrent(State);
            }
            ViewChange result = ViewChange.ShowView;
            int waitTimeout = 0;

            CyteRa.ICalbelorFlowController flow = null;

            try
            {
                object objFlow = PermanentServices.GetService("Flow Controller");
                if (objFlow is CyteRa.ICalbelorFlowController)
                {
                    flow = (CyteRa.ICalbelorFlowController)objFlow;

                    Velneto.PM.Common.Session.ISession setsession = SessionManager.Instance.GetTaskSession(State.TaskId);

                    // Adding a check for setsession as it's throwing some exceptions in our logs intermittently where its null
                    if (setsession == null)
                    {
                        Logger.LogWarn("TEST10696 - Attempting to access the GetTaskSession, the task Session is null.");
                        CleanupWaitEvent();
                        CleanupFlowRepeaterClient();
                        return result;
                    }
                    IOrderMgmt mikeObj = setsession.GetBusinessObject("mike") as IOrderMgmt;

                    // Adding a check for mikeObj as it's throwing some exceptions in our logs intermittently where its null
                    if (mikeObj == null)
                    {
                        Logger.LogWarn("TEST10696 - Attempting to access the MIKE from GetBusinessObject, the order management is null.");
                        CleanupWaitEvent();
                        CleanupFlowRepeaterClient();
                        return result;
                    }
                    mikeObj.CleanupInputFilesUsedInOrder();

                    Hashtable sessionData = (Hashtable)setsession.GetBusinessObject("session-state");

                    // Adding a check for sessionData as it's throwing some exceptions in our logs intermittently where its null
                    if (sessionData == null)
                    {
                        Logger.LogWarn("TEST10696 - Attempting to access the session-state from GetBusinessObject, the hashtable is null.");
                        CleanupWaitEvent();
                        CleanupFlowRepeaterClient();
                        return result;
                    }

                    _currOrderID = (int)sessionData["CURRENTORDERID"];


                    if (sessionData.Contains("createDVDmoviePath"))
                    {
                        Velneto.PM.AppObjects.DVDMovieHelper dvdMovieHelper = (Velneto.PM.AppObjects.DVDMovieHelper)sessionData["dvd-movie-orders"];

                        Logger.LogInfo("StartFulfillingOrderController:ShouldShowView - Calling create movie...");

                        // Adding a check for dvdMovieHelper as it's throwing some exceptions in our logs intermittently where its null
                        if (dvdMovieHelper == null)
                        {
                            Logger.LogWarn("TEST10696 - Attempting to access the dvdMovieHelper from SessionState, the dvdMovieHelper is null.");
                            CleanupWaitEvent();
                            CleanupFlowRepeaterClient();
                            return result;
                        }

                        dvdMovieHelper.CreateMovie(false, false, sessionData["createDVDmoviePath"].ToString());
                    }

                    bool shouldStartOrder = true;
                    Velneto.PM.AppObjects.IOrderAccessor orderAccessor = (Velneto.PM.AppObjects.IOrderAccessor)setsession.GetBusinessObject("order-accessor");
                    if (orderAccessor != null)
                    {
                        shouldStartOrder = orderAccessor.ShouldStartOrder;

                    }

                    // this block is to defend against the case where the order was created / submitted but the flow complete order task had not finished when the kiosk rebooted
                    // in that case, we will get the flag that says don't start the order, but the next view will be the last receipt view
                    // so somehow, the order has to be submitted - because the order is actually already submitted, the best way to see this is to go get the status
                    // of the order completion worker and see if it started or if it is done (regardless of success or failure)
                    if (CrashCheckpointSupport.Instance.UsingRecoveredDataInSession)
                    {
                        shouldStartOrder = CheckForExistingOrder(orderAccessor, flow, out result);
                    }

                    if (shouldStartOrder)
                    {
                        KpkShoppingCart cart = (KpkShoppingCart)setsession.GetBusinessObject("shopping-cart");

                        // Adding a check for cart as it's throwing some exceptions in our logs intermittently where its null
                        if (cart == null)
                        {
                            Logger.LogWarn("TEST 10696 - Attempting to access the KpkShoppingCart from GetBusinessObject, the KpkShoppingCart is null.");
                            CleanupWaitEvent();
                            CleanupFlowRepeaterClient();
                            return result;
                        }

                        if (cart.UseConvertCartLite)                        
                        {
                            // start the order itself and then wait for the conversion task to complete
                            _finalTaskStatus = (int)RemoteOrderAPIConstants.ORDER_STATUS.UNKNOWN;
                            LastRecordedTaskStatus = (int)RemoteOrderAPIConstants.ORDER_STATUS.UNKNOWN;
                            FlowRepeaterClient.TaskStatusUpdate += new RepeaterClient2.TaskStatusUpdateHandler(_flowRepeaterClient_TaskStatusUpdate);
                            _waitEvent = new AutoResetEvent(false);
                            waitTimeout = ComputeWaitTimeout();
                        }
                        flow.StartOrder(_currOrderID, false);
                    }
                    else
                    {
                        Logger.LogInfo("Not starting order (OrderAccessor.ShouldStartOrder returned false or CheckForExistingOrder did)");
                    }
                    
                }
                else
                {
                    Logger.LogErr("Unable to get flow controller service from permanent service collection");
                }
            }
            catch (Exception ex)
            {
                Logger.LogErr("Exception attempting to access the flow controller service, exception message = " + ex.Message);

                // clean up the repeater client and the related wait event
                CleanupWaitEvent();
                CleanupFlowRepeaterClient();
                result = ViewChange.HideView;
            }


            if ((_flowRepeaterClient != null) && (_waitEvent != null))
            {
                // Now wait for the task to complete
                bool waitForCompletion = true;
                int numRetriesForActiveConversionTask = 0;
                while (waitForCompletion)
                {
                    if (_waitEvent.WaitOne(waitTimeout))
                    {
                        Logger.LogInfo("ShouldShowView - Wait for conversion completion task is done, final task status = " + _finalTaskStatus.ToString());
                        if (_finalTaskStatus == (int)RemoteOrderAPIConstants.ORDER_STATUS.WORKER_FAILED)                       
                        {
                            Logger.LogErr("ShouldShowView - Conversion completion task failed");
                            result = ViewChange.HideView;
                        }
                        else 
                        {
                            Logger.LogInfo("ShouldShowView - Conversion completion task succeeded - no need to show the view");
                            result = ViewChange.ShowView;
                        }
                        waitForCompletion = false;
                    }
                    else {
                        Logger.LogErr("ShouldShowView - Timed out waiting for complete order conversion task to finish");

                        // The wait timed out which can happen if the conversion code takes a long time or if flow gets hung or crashes while handling the order status change from receipt print (notice that
                        // the order status change from the conversion worker is queued for flow via the Remote Order API)
                        //
                        // Before we consider the worker to have failed, consider this scenario: We have a repeater element for the new status but the last status for the task is not the new status when we look at the
                        // complete order conversion worker status via calls to flow.  Since we have a new status in the repeater element, we know that flow has left the TASK_WORKER_ACTIVE state.  But, since the status
                        // might still be TASK_WORKER_ACTIVE (if we miss the repeater element that has the new status), we cannot just conclude that we are still waiting on the complete order conversion task because
                        // it might be done already.  So - when we see this situation after a timeout, we will wait for the active state to change and if it does change, then we will conclude that the change
                        // is the result of the complete order conversion worker finishing.  Because flow is single Threaded with respect to this task and there is apparently a new task for the status change, we
                        // are good to go making this assumption.
                        int lastWaitEventTaskStatus = LastRecordedTaskStatus;
                        if (TaskIsActive(lastWaitEventTaskStatus))
                        {
                            numRetriesForActiveConversionTask++;
                            if (numRetriesForActiveConversionTask >= MAX_RETRIES_FOR_ACTIVE_CONVERSION_TASK)
                            {
                                FlowRepeaterClient.TaskStatusUpdate -= new RepeaterClient2.TaskStatusUpdateHandler(_flowRepeaterClient_TaskStatusUpdate);
                                Logger.LogWarn("ShouldShowView - Reached the retry limit while handling the timeout case where the order completion worker is active on order " + _currOrderID.ToString());
                                result = ViewChange.HideView;
                                waitForCompletion = false;
                            }
                            else {
                                waitTimeout = RETRY_WAIT_TIME_FOR_ACTIVE_CONVERSION_TASK_IN_MILLISECONDS;
                                Logger.LogWarn("ShouldShowView - While handling the timeout case, it was determined that the conversion completion task is still active and the wait will continue for {0} milliseconds", waitTimeout);
                                waitForCompletion = true;
                            }

                        }
                        else if (TaskIsComplete(lastWaitEventTaskStatus))
                        {
                            Logger.LogWarn("ShouldShowView - While handling the timeout case, it was determined that the conversion completion task is complete - now the completion status needs to be audited");
                            if (lastWaitEventTaskStatus == (int)RemoteOrderAPIConstants.ORDER_STATUS.WORKER_FAILED)                       
                            {
                                Logger.LogWarn("ShouldShowView - While handling the timeout case, it was determined that the conversion completion task failed");
                                result = ViewChange.HideView;
                            }
                            else {
                                Logger.LogWarn("ShouldShowView - While handling the timeout case, it was determined that the conversion completion task succeeded");
                            }

                            FlowRepeaterClient.TaskStatusUpdate -= new RepeaterClient2.TaskStatusUpdateHandler(_flowRepeaterClient_TaskStatusUpdate);
                            waitForCompletion = false;
                        }
                        else if (lastWaitEventTaskStatus == (int)RemoteOrderAPIConstants.ORDER_STATUS.UNKNOWN)
                        {
                            // In this case, the repeater might have gone down.  Use the old method of monitoring the status of the order from flow
                            Logger.LogWarn("ShouldShowView - While handling the timeout case, no status for the conversion completion task has been received - using the flow controller to get the status of the task");
                         
                            waitForCompletion = false;
                            result = MonitorWithTaskStatusDataFromFlow(flow);
                        }                        
                        else
                        {
                            FlowRepeaterClient.TaskStatusUpdate -= new RepeaterClient2.TaskStatusUpdateHandler(_flowRepeaterClient_TaskStatusUpdate);
                            Logger.LogWarn("ShouldShowView - While handling the timeout case, it was determined that the status of the conversion completion task ({0})is unknown so no waiting will continue and an error will be displayed", lastWaitEventTaskStatus);
                            result = ViewChange.HideView;
                            waitForCompletion = false;
                        }
                    }
                }
            }

            // SCR 49308 / SCR 48202: Have to communicate the order completion result to the next controller so it handle the error
            // if needed.  The other approach was for the controller to look at the order status regardless of what the completion task tells
            // it and some times it would get an order status other than started or complete and the order would not be removed from the DB file.
            if (result == ViewChange.ShowView)
            {
                SetOrderConversionResultInSessionState(true);

                // we need to advance the navigator, just like we do in the ShowSplashController, otherwise we'll
                // display the the receipt printing success screen even if no receipt is printed.
                Navigate("continue");

            }
            else
            {
                SetOrderConversionResultInSessionState(false);
            }

            return result;
        }

        private void _flowRepeaterClient_TaskStatusUpdate(object sender, RpFlowControllerRepeater.FlowEventInfo info)
        {
            Logger.LogInfo("_flowRepeaterClient_TaskStatusUpdate - flow event info: is order status = {0}, order ID = {1}, task name = {2}, task status = {3}", info.IsOrderStatus, info.OrderId, info.TaskName, info.TaskStatus);
            if (info.OrderId == _currOrderID)
            {
                Logger.LogInfo("_flowRepeaterClient_TaskStatusUpdate - order ID ({0}) matches, now check task name", _currOrderID);
                if (string.Compare(info.TaskName, COMPLETE_ORDER_CONVERSION_TASK_NAME, true) == 0)
                {
                    Logger.LogInfo("_flowRepeaterClient_TaskStatusUpdate - task name matches, now check status");
                    LastRecordedTaskStatus = info.TaskStatus;

                    if (TaskIsComplete(info.TaskStatus))
                    {
                        Logger.LogInfo("_flowRepeaterClient_TaskStatusUpdate - task is complete, notify the waiting thread");
                        FlowRepeaterClient.TaskStatusUpdate -= new RepeaterClient2.TaskStatusUpdateHandler(_flowRepeaterClient_TaskStatusUpdate);
                        _finalTaskStatus = info.TaskStatus;
                        _waitEvent.Set();
                    }
                }
            }
        }

        private bool TaskIsComplete(int taskStatus)
        {
            int bitMaskForCompleteStatus = (int) RemoteOrderAPIConstants.ORDER_STATUS.WORKER_COMPLETED +
                            (int) RemoteOrderAPIConstants.ORDER_STATUS.WORKER_FAILED + 
                            (int) RemoteOrderAPIConstants.ORDER_STATUS.WORKER_CAN_NOT_BE_STARTED + 
                            (int) RemoteOrderAPIConstants.ORDER_STATUS.WORKER_RECOVERY_NEEDED;
            if ((taskStatus & bitMaskForCompleteStatus) == 0)
            {
                
                return false;
            }
            else
            {
                return true;
            }
        }

        private bool TaskIsActive(int taskStatus)
        {
            int bitMaskForActiveStatus = (int) RemoteOrderAPIConstants.ORDER_STATUS.TASK_WORKER_ACTIVE + 
                                         (int) RemoteOrderAPIConstants.ORDER_STATUS.TASK_RESTARTED +
                                         (int) RemoteOrderAPIConstants.ORDER_STATUS.TASK_HAS_BEEN_QUEUED;
            if ((taskStatus & bitMaskForActiveStatus) == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        private int ComputeWaitTimeout()
        {
            int timeoutValueInMilliseconds = 0;
    
            try
            {
                Velneto.PM.Common.Session.ISession setsession = SessionManager.Instance.GetTaskSession(State.TaskId);
                IProductMgmt orderMgmt = setsession.GetBusinessObject("mike") as IProductMgmt;

                timeoutValueInMilliseconds = BODB_CONVERSION_STEP_OVERHEAD_TIME_IN_MILLISECONDS;

                //First we consider the number of pricing orders (products).  We will allow a fixed
                //amount of time per cart which will approximate the time needed to perfrom the final
                //conversion.  This is the case since the current implementation does a final DB
                //operation per cart.
                IProductInstance[] products = orderMgmt.GetSelectedProducts();
                Logger.LogInfo("ComputeWaitTimeout: adding {0} products to the wait timeout value", products.Length);
                timeoutValueInMilliseconds += products.Length * TIME_PER_CART_TO_BODB_CONVERSION_STEP_IN_MILLISECONDS;

                // Now consider the number items to be ordered as well.
                int numItems = 0;
                for (int i = 0; i < products.Length; i++)
                {
                    numItems += products[i].NumberOfItemsInProduct;
                }
                Logger.LogInfo("ComputeWaitTimeout: adding {0} inputs to the wait timeout value", numItems);
                timeoutValueInMilliseconds += numItems * TIME_PER_CART_TO_BODB_CONVERSION_STEP_IN_MILLISECONDS;
                Logger.LogInfo("ComputeWaitTimeout: computed a wait timeout value in milliseconds = " + timeoutValueInMilliseconds.ToString());
            }
            catch (Exception ex)
            {
                Logger.LogErr("ComputeWaitTimeout: exception when computing wait timeout value, exception = " + ex);
                timeoutValueInMilliseconds = DEFAULT_WAIT_TIME_FOR_CONVERSION_TASK_IN_MILLISECONDS;
            }

            return timeoutValueInMilliseconds;
        }

        private void SetOrderConversionResultInSessionState(bool orderCompletionStatus)
        {
            Velneto.PM.Common.Session.ISession setsession = SessionManager.Instance.GetTaskSession(State.TaskId);
            Hashtable sessionData = (Hashtable)setsession.GetBusinessObject("session-state");
            if (sessionData.ContainsKey("ORDERCONVERSIONRESULT"))
            {
                sessionData["ORDERCONVERSIONRESULT"] = orderCompletionStatus;
            }
            else {
                sessionData.Add("ORDERCONVERSIONRESULT", orderCompletionStatus);
            }
        }

        private int LastRecordedTaskStatus
        {
            get
            {
                int value = (int)RemoteOrderAPIConstants.ORDER_STATUS.UNKNOWN;
                lock (_lastTaskStatusLock)
                {
                    value = _lastRecordedTaskStatus;
                }
                return value;
            }
            set
            {
                lock (_lastTaskStatusLock)
                {
                    _lastRecordedTaskStatus = value;
                }
            }
        }

        protected LoggingHelper Logger 
        { 
            get {
                if (null == _logger)
                {
                    _logger = new LoggingHelper("StartFulfillingOrderController");
                }
                return _logger;
            } 
        }

        protected RepeaterClient2 FlowRepeaterClient 
        {
            get
            {
                if (null == _flowRepeaterClient)
                {
                    string systemName = SystemNameHelper.Name;
                    Logger.LogInfo("ShouldShowView - System name returned by SystemNameHelper = " + systemName);
                    _flowRepeaterClient = new RepeaterClient2();
                    _flowRepeaterClient.ConnectToServer(systemName);
                }

                return _flowRepeaterClient;
            }
        }

        // This method does not use the repeater client - it just goes to flow to get the status of the tasks for the order 
        // that is to be completed.  After getting the data, it looks fo the complete order conversion task and tries to monitor
        // it and determine if the task is done or still waiting on something.  This monitoring of the task is based on the status
        // of the task, but it the status value is TASK_WORKER_ACTIVE, then it is not clear what is actually going on with the
        // task so in that scenario, the method will wait for a defined time and then re-check the status of the task via flow.
        // This process repeats while the task status is TASK_WORKER_ACTIVE.  If the task status becomes complete (success or
        // failure) or it stays as TASK_WORKER_ACTIVE, the method returns a value that will allow the view to be shown (success
        // or failure) or hidden (still waiting on something or unable to determine status).
        private ViewChange MonitorWithTaskStatusDataFromFlow(CyteRa.ICalbelorFlowController flow)
        {
            ViewChange monitorViewChange = ViewChange.ShowView;
            try
            {
                // The flow controller repeater is the preferred mechanism for getting state change information for the order completion worker
                // task and will only be used in this method if it is expected to be working and it is not.
                CleanupFlowRepeaterClient();

                bool waitForTaskStatus = true;
                int numRetries = 0;
                while (waitForTaskStatus)
                {

                    object tasks = null;
                    object taskStatusValues = null;
                    flow.GetAllTasks(_currOrderID, out tasks, out taskStatusValues);
                    if (tasks != null)
                    {
                        string[] orderTasks = null;
                        int[] taskStatii = null;
                        try
                        {
                            orderTasks = (string[])tasks;
                            taskStatii = (int[])taskStatusValues;
                        }
                        catch (Exception exception1)
                        {
                            Logger.LogErr("MonitorWithTaskStatusDataFromFlow - exception when getting task status values for the order from the flow controller, exception = " + exception1);
                            orderTasks = null;
                            taskStatii = null;
                            waitForTaskStatus = false;
                            monitorViewChange = ViewChange.HideView;
                        }

                        if (orderTasks != null)
                        {
                            // Look for the task for order completion
                            int orderCompletionTaskIndex = -1;
                            for (int taskIndex = 0; taskIndex < orderTasks.Length; taskIndex++)
                            {
                                if (orderTasks[taskIndex].IndexOf(COMPLETE_ORDER_CONVERSION_TASK_NAME, StringComparison.OrdinalIgnoreCase) >= 0)
                                {
                                    Logger.LogInfo("MonitorWithTaskStatusDataFromFlow - order completion worker task index = " + taskIndex.ToString());
                                    orderCompletionTaskIndex = taskIndex;
                                    break;
                                }
                            }

                            if (orderCompletionTaskIndex >= 0)
                            {
                                int statusForTask = taskStatii[orderCompletionTaskIndex];
                                if (TaskIsActive(statusForTask))
                                {
                                    // Try to wait for a bit - either the repeater readElement returned null, in which case just wait until a status change occurs.  This assumes that there is
                                    // another even t in the system somewhere that happens after the receipt done screen is seen and triggers suspend order and resume again.  This is a valid assumption in the receipt
                                    // printing use case.  The tests we have written try to cover problems in this area.
                                    Logger.LogInfo("MonitorWithTaskStatusDataFromFlow - The flow controller task data indicates that the task is active - wait for it to complete");                               
                                    if (_waitEvent.WaitOne(RETRY_WAIT_TIME_FOR_INACTIVE_CONVERSION_TASK_IN_MILLISECONDS))
                                    {
                                        Logger.LogErr("MonitorWithTaskStatusDataFromFlow - not sure who tripped the wait event - no events should be coming in via the repeater");
                                    }
                                    else
                                    {
                                        Logger.LogInfo("MonitorWithTaskStatusDataFromFlow - Wait done when using the flow controller task data - go get new task status data");
                                    }

                                    // The reason for this retry count is that it is possible for an order that failed when it was started to really be failling in
                                    // flow, which logs errors and goes to the events.log file just for ever (or until it runs out of disk space).  The count will let the
                                    // AU flow to a completion status and stop when this occurs.
                                    numRetries++;
                                    if (numRetries >= MAX_RETRIES_FOR_ACTIVE_CONVERSION_TASK)
                                    {
                                        Logger.LogErr("MonitorWithTaskStatusDataFromFlow - the order completion worker is still working on the order after " + numRetries.ToString() + " retries - declaring failure");
                                        waitForTaskStatus = false;
                                        monitorViewChange = ViewChange.HideView;
                                    }
                                    else {
                                        Logger.LogInfo("MonitorWithTaskStatusDataFromFlow - the order completion worker is still working on the order, continue waiting");
                                    }

                                }

                                else if (TaskIsComplete(statusForTask))
                                {
                                    Logger.LogInfo("MonitorWithTaskStatusDataFromFlow - The flow controller task data indicates that the task is complete, completion status = " + statusForTask.ToString());
                                    waitForTaskStatus = false;
                                    if (statusForTask == (int)RemoteOrderAPIConstants.ORDER_STATUS.WORKER_FAILED)
                                        monitorViewChange = ViewChange.HideView;
                                    else
                                        monitorViewChange = ViewChange.ShowView;
                                }
                                else
                                {
                                    Logger.LogErr("MonitorWithTaskStatusDataFromFlow - the order completion worker still has not started - declaring failure");
                                    waitForTaskStatus = false;
                                    monitorViewChange = ViewChange.HideView;
                                }
                            }
                            else
                            {
                                Logger.LogErr("MonitorWithTaskStatusDataFromFlow - no task found with the name = CompleteOrderConversion");
                                waitForTaskStatus = false;
                                monitorViewChange = ViewChange.HideView;
                            }

                        }
                    }
                    else
                    {
                        Logger.LogErr("MonitorWithTaskStatusDataFromFlow - no tasks returned by the flow controller for order ID = " + _currOrderID.ToString());
                        waitForTaskStatus = false;
                        monitorViewChange = ViewChange.HideView;
                    }

                }
                
            }
            catch (Exception ex)
            {
                Logger.LogErr("MonitorWithTaskStatusDataFromFlow - exception when using task status data from the flow controller to monitor the status of the order completion worker, message  = " + ex);
                monitorViewChange = ViewChange.HideView;
            }

            return monitorViewChange;
        }

        // SCR 48202: Fix for the rare case where the kiosk is fully powered off before the order completion worker finishes
        // on the order.  In this case, when rebooted, the processed order will have been completely recovered and won't
        // get the order start warning because the order was already placed just the work was not completely done.  By design,
        // this last view will call setsession.Finish() and the work really won't be done at that point. See SCR 47056 / SCR 47305
        // This method does not use the repeater client - it just goes to flow to get the status of the completion worker.   
        // When the task status becomes complete (success or failure) or flow is able to be started, the method returns a
        // Boolean that will indicate that the order needs to be
        // placed (start the order) (True) or not (False).  The ViewChange property is also set to inform the caller if the show 
        // the “ORDER PLACEMENT INTERRUPTED” view or not if the results indicate that the order should not be placed again.
        private bool CheckForExistingOrder(IOrderAccessor orderAccessor, CyteRa.ICalbelorFlowController flowController, out ViewChange vc)
        {
            bool needToStartOrder = false;
            vc = ViewChange.ShowView;
            try
            {
                if (OrderCreationResult)
                {
                    // Is the order in the list of active orders - if so, go get the state of the completion worker.  If the status is
                    // at that it is done - success or failure - navigate to here.  If the status is TASK_WORKER_ACTIVE, it is possible the
                    // completion worker is taking too long (failure) or the worker might have recovered already and the status will
                    // be refreshed on the next check.

                    bool foundOrderInActiveOrderList = false;
                    object activeOrders = null;
                    flowController.ListActiveOrders(out activeOrders);
                    if (activeOrders != null)
                    {
                        int[] activeOrderList = (int[])activeOrders;
                        foreach (int nextOrderID in activeOrderList)
                        {
                            if (nextOrderID == (int)orderAccessor.Order.Id)
                            {
                                foundOrderInActiveOrderList = true;
                                Logger.LogWarn("CheckForExistingOrder - found order {0} in the list of active orders", orderAccessor.Order.IdString);
                                break;
                            }
                        }
                    }
                    else {
                        Logger.LogWarn("CheckForExistingOrder - no active orders returned by the flow controller");
                    }

                    if(!foundOrderInActiveOrderList)
                    {
                        // order is not in the list of active orders, so it needs to be submitted - the order completion worker
                        // result will determine if this view will appear or if the user will go right to the final view
                        Logger.LogWarn("CheckForExistingOrder - the order = {0} is not in the list of active orders returned by the flow controller, order needs to be submitted - the order completion task will be used to determine if the view is to be shown", orderAccessor.Order.IdString);
                        needToStartOrder = true;
                        vc = ViewChange.ShowView;
                    }
                    else {
                        Logger.LogWarn("CheckForExistingOrder - get the status of the order completion worker for order {0}", orderAccessor.Order.IdString);


                        int taskStatus = 0;
                        bool waitForTaskStatus = true;
                        bool restarted = false;
                        int numResumeWaits = 0;
                        do
                        {
                            bool orderCompletionWorkerIsDone = OrderCompletionWorkerIsDone(flowController, (int)orderAccessor.Order.Id, out taskStatus);
                            if (orderCompletionWorkerIsDone)
                            {
                                vc = ViewChange.ShowView; // so that the view will be shown since the work is done in flow
                                if (taskStatus == (int)RemoteOrderAPIConstants.ORDER_STATUS.WORKER_FAILED)
                                {
                                   
                                    Logger.LogWarn("CheckForExistingOrder - the order completion worker failed its processing for order {0}, show this view", orderAccessor.Order.IdString);
                                    vc = ViewChange.HideView;
                                }
                                else
                                {
                                    Logger.LogWarn("CheckForExistingOrder - the order completion worker successfully completed processing for order {0}, do NOT show this view", orderAccessor.Order.IdString);
                                }
                                waitForTaskStatus = true;   // means that we WILL NOT WAIT ANYMORE FOR THE TASK TO FINISH, JUST USE THE VIEW CHANGE
                            }
                            else if (taskStatus == (int)RemoteOrderAPIConstants.ORDER_STATUS.UNKNOWN)
                            {
                                if (!restarted)
                                {
                                    Logger.LogWarn("CheckForExistingOrder - the order completion worker is inactive for order {0}, asking flow to resume order processing", orderAccessor.Order.IdString);

                                    flowController.ResumeOrder((int)orderAccessor.Order.Id);
                                    restarted = true;
                                    System.Threading.Thread.Sleep(5000);
                                    Logger.LogWarn("CheckForExistingOrder - resumed processing on order {0}", orderAccessor.Order.IdString);
                                }
                                else {
                                    Logger.LogWarn("CheckForExistingOrder - order {0} was resumed previously, continue to wait for a new task status", orderAccessor.Order.IdString);                                    
                                    System.Threading.Thread.Sleep(5000);
                                    numResumeWaits++;
                                }
                                waitForTaskStatus = numResumeWaits >= MAX_RETRIES_FOR_ACTIVE_CONVERSION_TASK;
                                if (waitForTaskStatus)
                                {
                                    vc = ViewChange.HideView;
                                }
                            }
                            else if (taskStatus == (int)RemoteOrderAPIConstants.ORDER_STATUS.TASK_HAS_BEEN_QUEUED)
                            {
                                Logger.LogWarn("CheckForExistingOrder - the order completion worker task for order {0} has been queued, continue to wait for a new task status", orderAccessor.Order.IdString);
                                System.Threading.Thread.Sleep(5000);
                                waitForTaskStatus = false;
                            }
                            else {
                                // completion worker is still going, so put it to a view that will never store or write the order submission audit (we don't want to lose the ability to
                                // audit the result of the completion worker
                                vc = ViewChange.HideView;
                                Logger.LogWarn("CheckForExistingOrder - the order completion worker is still processing the task for order {0}, show this view", orderAccessor.Order.IdString);
                                waitForTaskStatus = true;   // means that we are done here and waiting is performed using the ViewChange result
                            }
                        } while (!waitForTaskStatus);
                    }
                }
                else
                {
                    // the state data indicates that StartFulfillingController failed.  Given that
                    // we don't know what happended we don't want to start the order and we don't
                    // want to show the order placement interrupted warning but instead always allow to view to proceed.
                    Logger.LogWarn("CheckForExistingOrder - the state data indicates that the order was not created successfully, submit the order - the order completion task will be used to determine if the view is to be shown");
                    vc = ViewChange.ShowView;
                    needToStartOrder = true;
                }

                Logger.LogWarn("CheckForExistingOrder - returning view change status of {0} for order {1}", vc, orderAccessor.Order.IdString);
            }
            catch (Exception ex)
            {
                // this method is a defense against the case where an order is placed after flow starts but the first view AU has not completed processing the order onto the database.  If that
                // condition occurs, the on screen warning that no work will be done for the order cannot be displayed.
                Logger.LogErr("CheckForExistingOrder - exception during processing, exception  = " + ex);
                needToStartOrder = true;
            }

            Logger.LogWarn("CheckForExistingOrder - returning a result = {0} for the method", needToStartOrder);
            return needToStartOrder;
        }

        // If the task is not found for the order ID, this method returns false, otherwise, it checks the status of the task to see if it is done
        private bool OrderCompletionWorkerIsDone(CyteRa.ICalbelorFlowController flowController, int orderId, out int taskStatus)
        {
            bool workerIsDone = false;
            taskStatus = (int)RemoteOrderAPIConstants.ORDER_STATUS.TASK_WORKER_ACTIVE +
                         (int)RemoteOrderAPIConstants.ORDER_STATUS.TASK_RESTARTED +
                         (int)RemoteOrderAPIConstants.ORDER_STATUS.TASK_HAS_BEEN_QUEUED;
            try
            {
                object tasks = null;
                object taskStatusValues = null;
                flowController.GetAllTasks(orderId, out tasks, out taskStatusValues);

                if (tasks != null)
                {
                    // First, get the array of tasks from the returned object and build an array of strings based on the returned bstr pointed to by the IEPXNameList pointer
                    string[] orderTasks = null;
                    int[] taskStatii = null;
                    try
                    {
                        orderTasks = (string[])tasks;
                        taskStatii = (int[])taskStatusValues;
                    }
                    catch (Exception exception1)
                    {
                        Logger.LogErr("OrderCompletionWorkerIsDone - exception when getting task status values for the order from the flow controller, exception = " + exception1);
                        orderTasks = null;
                        taskStatii = null;
                        workerIsDone = false;
                    }

                    if (orderTasks != null)
                    {
                        // Look for the completion task
                        int orderCompletionTaskIndex = -1;
                        for (int taskIndex = 0; taskIndex < orderTasks.Length; taskIndex++)
                        {
                            if (orderTasks[taskIndex].IndexOf(COMPLETE_ORDER_CONVERSION_TASK_NAME, StringComparison.OrdinalIgnoreCase) >= 0)
                            {
                                Logger.LogInfo("OrderCompletionWorkerIsDone - order completion worker task index = " + taskIndex.ToString());
                                orderCompletionTaskIndex = taskIndex;
                                break;
                            }
                        }

                        if (orderCompletionTaskIndex >= 0)
                        {
                            taskStatus = taskStatii[orderCompletionTaskIndex];
                            Logger.LogInfo("OrderCompletionWorkerIsDone - task status = {0}", taskStatus);
                            if (TaskIsActive(taskStatus))
                            {
                                Logger.LogInfo("OrderCompletionWorkerIsDone - The flow controller task data indicates that the task is active");
                                workerIsDone = false;

                            }
                            else if (TaskIsComplete(taskStatus))
                            {
                                Logger.LogInfo("OrderCompletionWorkerIsDone - The flow controller task data indicates that the task is complete");
                                workerIsDone = true;
                            }
                            else
                            {
                                Logger.LogErr("OrderCompletionWorkerIsDone - the order completion worker has a status that is not complete or started: {0}", taskStatus);
                                workerIsDone = false;
                            }
                            
                        }
                        else
                        {
                            Logger.LogErr("OrderCompletionWorkerIsDone - no task found with the name = CompleteOrderConversion");
                            workerIsDone = false;
                        }

                    }
                }
                else
                {
                    Logger.LogErr("OrderCompletionWorkerIsDone - no tasks returned by the flow controller for order ID = " + orderId.ToString());
                    workerIsDone = false;
                }

            }
            catch (Exception ex)
            {
                Logger.LogErr("OrderCompletionWorkerIsDone - exception during processing, exception = {0}",ex);
                workerIsDone = false;
            }

            Logger.LogInfo("OrderCompletionWorkerIsDone - return value = {0}", workerIsDone);
            return workerIsDone;
        }

        // this method will return true for data that says the result of the order creation was a success
        // and any failure scenarios for order submission will result in return a false value
        private bool OrderCreationResult
        {
            get
            {
                bool result = false;
                try
                {
                    Velneto.PM.Common.Session.ISession setsession = SessionManager.Instance.GetTaskSession(State.TaskId);
                    Hashtable sessionData = (Hashtable)setsession.GetBusinessObject("session-state");
                    if (sessionData.ContainsKey("ORDERCREATIONRESULT"))
                    {
                        result = (bool)sessionData["ORDERCREATIONRESULT"];
                        Logger.LogWarn("OrderCreationResult - session state data contains key = ORDERCREATIONRESULT with value = {0}", result);
                    }
                    else {
                        Logger.LogWarn("OrderCreationResult - session state data does not contain a value with key = ORDERCREATIONRESULT");
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogErr("OrderCreationResult - exception during processing, exception = {0}", ex);
                    result = false;
                }

                return result;
            }
           
        }

        private void CleanupFlowRepeaterClient()
        {
            // clean up the repeater client and the related wait event
            if (_flowRepeaterClient != null)
            {
                _flowRepeaterClient.TaskStatusUpdate -= new RepeaterClient2.TaskStatusUpdateHandler(_flowRepeaterClient_TaskStatusUpdate);
                _flowRepeaterClient.Dispose();
                _flowRepeaterClient = null;
            }
        }

        private void CleanupWaitEvent()
        {
            if (_waitEvent != null)
            {
                _waitEvent.Close();
                _waitEvent = null;
            }
        }

    }
}
