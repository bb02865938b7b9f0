/*
 * Keeps a shared order collection in step with the order status service by subscribing to its new,
 * updated, deleted and generic status events. New and updated order IDs go into a de-duplicated
 * queue, and deletions carry their ID as wait state. Both kinds of work run on thread pool threads
 * that wait on one AutoResetEvent, so only one such callback runs at a time, and each signals the
 * event again when it finishes. Generic status events are handled directly on the raising thread,
 * turning progress values, printer assignments and component starts into calls on the order
 * collection and into per-order status info.
 */
using System;
using System.Collections;
using System.Threading;
using EPXORDERSTATUSLib;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.LabMgr;
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.ManageOrders
{
    /// <summary>
    /// This class is a simple wrapper that handles orders status events (potentially from
    /// another thread) and processes them one at a time on thread pool threads.
    /// </summary>
    public class ActiveOrderHelper
    {
        #region Private and public members

        public delegate void OrderDeletedEventHandler(int nOrderID);

        /// <summary>
        /// Raised from DeleteOrder on a thread pool thread, after the collection's OrderDeleted and
        /// CleanUp calls for that ID.
        /// </summary>
        public event OrderDeletedEventHandler OnOrderDeleted;

        /// <summary>
        /// The collection every handler reads and updates; it is shared between the raising threads
        /// and the pool callbacks.
        /// </summary>
        private DPSOrderCollection _orders;
        private _IEpxOrderStatusCollectionEvents_Event _orderStatusEvents;
        private EPXORDERSTATUSLib._IEpxGenericStatusEvents_Event _genericStatusEvents;
        private LoggingHelper _log;
        /// <summary>
        /// Pending order IDs as boxed ints, read by UpdateNextOrder; access goes through its
        /// SyncRoot lock and each ID is held at most once.
        /// </summary>
        private Queue _queueUpdates;
        /// <summary>
        /// A wait on an AutoResetEvent releases one waiter and resets it, so each registered
        /// callback runs alone; because every callback calls Set when done, the next waiter then
        /// gets its turn.
        /// </summary>
        private AutoResetEvent _autoResetEvent;
        /// <summary>
        /// Stays -1 until the first DVD starting event, then holds the ID of the last order that
        /// raised one.
        /// </summary>
        private int _nStartedDVDOrderID = -1;
        /// <summary>
        /// Last value seen at index 0 of an upload-queue estimated-bytes event; it is shared across
        /// all orders and starts at 0.
        /// </summary>
        private int _nGusLastProgress;

        #endregion

        /// <summary>
        /// Keeps the orders of the active queue up to date with the order status collection (permanent service "EpxOrderStatus"):
        /// its new, updated and deleted orders and its generic status (progress) events.
        /// </summary>
        public ActiveOrderHelper(DPSOrderCollection orders)
        {
            _orders = orders;
            _log = new LoggingHelper("DPSActiveOrderHelper");
            _queueUpdates = new Queue();
            _autoResetEvent = new AutoResetEvent(true);

            object orderStatus = Velneto.RetailPlatform.PermanentServices.PermanentServices.GetService("EpxOrderStatus");
            // The service object may implement the collection events, the generic events, both or
            // neither; an as cast gives null for a missing interface, and that subscription is
            // skipped.
            _orderStatusEvents = orderStatus as _IEpxOrderStatusCollectionEvents_Event;
            if (_orderStatusEvents != null)
            {
                _orderStatusEvents.OnNewOrder += new _IEpxOrderStatusCollectionEvents_OnNewOrderEventHandler(OrderStatus_OnNewOrder);
                _orderStatusEvents.OnOrderUpdated += new _IEpxOrderStatusCollectionEvents_OnOrderUpdatedEventHandler(OrderStatus_OnOrderUpdated);
                _orderStatusEvents.OnOrderDeleted += new _IEpxOrderStatusCollectionEvents_OnOrderDeletedEventHandler(OrderStatus_OnOrderDelete);
            }
            _genericStatusEvents = orderStatus as _IEpxGenericStatusEvents_Event;
            if (_genericStatusEvents != null)
            {
                _genericStatusEvents.OnGenericStatusEvent += new _IEpxGenericStatusEvents_OnGenericStatusEventEventHandler(GenericStatus_OnGenericStatusEvent);
            }
        }

        #region Event handlers

        // Note - Even though there may be thread issues with the event handlers being called on threads other than
        // the UI thread, the LabMgrServer/Client has queueing and/or some other form of handling that appears to work
        // better than we could do by moving things over to the UI thread.  We've seen significant "delays" in all events
        // we've queued.
        void OrderStatus_OnNewOrder(int nOrderId)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("OrderStatus_OnNewOrder called for order ID {0}.", nOrderId));
            _log.LogInfo("Order Status Event - New order with ID: {0}.", nOrderId);

            // The ID is tracked at once on the raising thread, while the collection update waits
            // its turn in the queue.
            OrderIdentification.AddOrderId(nOrderId); // TrackLatestDPSOrders
            AddOrderToUpdateQueue(nOrderId);
        }

        void OrderStatus_OnOrderDelete(int nOrderId)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("OrderStatus_OnOrderDelete called for order ID {0}.", nOrderId));
            _log.LogInfo("Order Status Event - Delete order with ID: {0}.", nOrderId);

            // Tracking drops the ID immediately, though the collection's own delete runs later on
            // a pool thread.
            OrderIdentification.RemoveOrderId(nOrderId); // TrackLatestDPSOrders

            // The event handler can get called while we are processing another order status event so we need to "serialize"
            // the event processing to avoid any UI issues.
            try
            {
                // Deletions skip the update queue: the ID travels as wait state, -1 means no
                // timeout, and true makes the registration fire once, so DeleteOrder runs once
                // when the event is next free.
                ThreadPool.RegisterWaitForSingleObject(_autoResetEvent, new WaitOrTimerCallback(DeleteOrder), nOrderId, -1, true);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while handling an order status delete request. {0}", ex.ToString());
            }
        }

        void OrderStatus_OnOrderUpdated(int nOrderId)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("OrderStatus_OnOrderUpdated called for order ID {0}.", nOrderId));

            // Updates share the queue with new orders, so a new order not yet processed absorbs
            // any updates for it.
            AddOrderToUpdateQueue( nOrderId );
        }

        void GenericStatus_OnGenericStatusEvent(int nOrderID,
             EpxGenericEventComponent eComponent, EpxGenericEvents eEvent,
             object varArrNames, object varArrValues)
        {
            string sPrinter = "";
            string sTask = "";
            string sMachine = "";
            GenericStatusInfo info = null;

            try
            {
                try
                {
                    // Marks a repeat of the upload progress value so the log is not flooded; trace
                    // output is still written.
                    bool bDupGus = false;

                    if ((EpxGenericEventComponent.EpxComponentCopyToUploadQueue == eComponent)
                        && (EpxGenericEvents.EpxGenericEventEstimatedBytesProcessed == eEvent))
                    {
                        // The values array must be an object array with a boxed int first, or the
                        // cast throws into the inner catch below. For example, values 40, 40, 55
                        // in turn log 40, skip the second 40 and log 55.
                        int nEstBytes = (int)((object[])varArrValues)[0];
                        if (nEstBytes == _nGusLastProgress)
                        {
                            bDupGus = true;
                        }
                        else
                        {
                            _nGusLastProgress = nEstBytes;
                        }
                    }

                    // Show event
                    System.Diagnostics.Trace.WriteLine(string.Format(
                        "GenericStatus_OnGenericStatusEvent called for order ID: {0}, component: {1}, event: {2}.",
                        nOrderID, eComponent.ToString(), eEvent.ToString()));

                    // Show parameters
                    if ((null != varArrNames) && (0 < ((Array)varArrNames).GetLength(0)))
                    {
                        // Show array
                        for (int nParam = 0; nParam < ((Array)varArrNames).GetLength(0); nParam++)
                        {
                            // Names and values are read by the same index, so the values array
                            // must be at least as long as the names array.
                            System.Diagnostics.Trace.WriteLine(
                            string.Format("    var[{0}] Name:{1} Value:{2}", nParam.ToString(),
                                ((Array)varArrNames).GetValue(nParam).ToString(),
                                ((Array)varArrValues).GetValue(nParam).ToString()));
                        }
                    }

                    // Only non-duplicate events reach the log, as one entry built from the header
                    // and every name/value pair.
                    if (false == bDupGus)
                    {
                        System.Text.StringBuilder builder = new System.Text.StringBuilder(
                            string.Format("GenericStatus_OnGenericStatusEvent called for order ID: {0}, component: {1}, event: {2}.\n", 
                            nOrderID, eComponent.ToString(), eEvent.ToString()));

                        // Show parameters
                        if ((null != varArrNames) && (0 < ((Array)varArrNames).GetLength(0)))
                        {
                            // Show array
                            for (int nParam = 0; nParam < ((Array)varArrNames).GetLength(0); nParam++)
                            {
                                builder.Append(string.Format("    var[{0}] Name:{1} Value:{2}\n",
                                    nParam.ToString(),
                                    ((Array)varArrNames).GetValue(nParam).ToString(),
                                    ((Array)varArrValues).GetValue(nParam).ToString()));
                            }
                        }
                        _log.LogInfo(builder.ToString());
                    }
                }
                catch(Exception tex)
                {
                }

                // generic even processing for the given event
                int nProgress = 0;
                // Both values stay 0 unless an estimated-time event has a positive configured
                // maximum, which avoids division by zero.
                int nEstTime = 0;

                // processing time (nProgress) is seconds elapsed divided by estimated configured time to complete
                if (EpxGenericEvents.EpxGenericEventEstimatedTime == eEvent)
                {
                    int epcEstTimeMax = (int)((object[])varArrValues)[0]; // EPC's configured time to complete
                    if (epcEstTimeMax > 0)
                    {
                        int nEstTimeElapsed = (int)((object[])varArrValues)[1]; // seconds complete so for
                        // Integer division truncates: a maximum of 300 seconds with 90 elapsed
                        // gives 90 * 100 / 300 = 30.
                        nProgress = (nEstTimeElapsed * 100 / epcEstTimeMax);
                        nEstTime = (int)((object[])varArrValues)[2]; // estimated time to complete in seconds
                    }
                }

                // Any exception from a cast below goes to the outer catch and skips the rest,
                // including the status info update.
                switch (eComponent)
                {
                    case EpxGenericEventComponent.EpxComponentCrib:
                        {
                            if (EpxGenericEvents.EpxCribEventPrinterAssigned == eEvent)
                            {
                                // Pairs may arrive in any order; unknown names are ignored, and a
                                // missing name leaves its string empty.
                                for (int nParam = 0; nParam < ((Array)varArrNames).GetLength(0); nParam++)
                                {
                                    switch ((string)((Array)varArrNames).GetValue(nParam))
                                    {
                                        case "TaskName":
                                            sTask = (string)((Array)varArrValues).GetValue(nParam);
                                            break;
                                        case "PrinterName":
                                            sPrinter = (string)((Array)varArrValues).GetValue(nParam);
                                            break;
                                        case "MachineName":
                                            sMachine = (string)((Array)varArrValues).GetValue(nParam);
                                            break;
                                    }
                                }

                                _log.LogInfo("GenericStatus_OnGenericStatusEvent printer assigned for order ID: {0}, component: {1}, event: {2}, task: {3}, printer name: {4}, machine name: {5}.",
                                    nOrderID.ToString(),eComponent.ToString(), eEvent.ToString(), sTask,sPrinter,sMachine);
                            }
                            // This is called for every crib event, not just printer assignment, so
                            // other crib events pass empty task and printer strings.
                            _orders.PrinterAssignedToOrder(nOrderID, sTask, sPrinter);
                            break;
                        }
                    case EpxGenericEventComponent.EpxComponentGroup:
                        {
                            if (EpxGenericEvents.EpxGroupEventProcessing == eEvent)
                            {
                                // The values are read by position: index 0 is the batch name, 2
                                // the batch total and 3 the current batch; index 1 is not used.
                                string sBatchName = (string)((Array)varArrValues).GetValue(0);
                                int nNumBatchesTotal = (int)((Array)varArrValues).GetValue(2);
                                int nCurrentBatch = (int)((Array)varArrValues).GetValue(3);

                                _orders.UpdateProductProgress(nOrderID, sBatchName, nCurrentBatch, nNumBatchesTotal);
                            } // if (EpxGroupEventProcessing == eEvent)
                        } // group component events
                        break;
                    case EpxGenericEventComponent.EpxComponentCD:
                        if (EpxGenericEvents.EpxCDEventStarting == eEvent)
                        {
                            // Only the CD starting event produces status info, but every CD event
                            // refreshes CD progress.
                            info = new GenericStatusInfo(nOrderID, eComponent, eEvent);
                            _log.LogInfo("Generic status CD authoring order ID: {0}.", nOrderID.ToString());
                        }
                        _orders.UpdateCDProgress(nOrderID);
                        break;
                    case EpxGenericEventComponent.EpxComponentDVD:
                        switch (eEvent)
                        {
                            case EpxGenericEvents.EpxDVDEventStarting:
                                _log.LogInfo("Generic status starting DVD order ID: {0}.", nOrderID.ToString());
                                // The ID is exposed through StartedDVDOrderID and is overwritten
                                // by each later DVD start.
                                _nStartedDVDOrderID = nOrderID;
                                break;

                            case EpxGenericEvents.EpxDVDEventAuthoringStarting:
                                // Authoring start is the one DVD event stored as status info; the
                                // complete case adds nothing beyond the progress refresh.
                                info = new GenericStatusInfo(nOrderID, eComponent, eEvent);
                                break;

                            case EpxGenericEvents.EpxDVDEventComplete:
                                break;
                        }
                        _orders.UpdateDVDProgress(nOrderID);
                        break;

                    case EpxGenericEventComponent.EpxComponentCopyToUploadQueue:
                        if ((int)EpxGenericEvents.EpxGenericEventEstimatedBytesProcessed == (int)eEvent)
                        {
                            // Index 0 is the same value the duplicate check above compared, and an
                            // optional image name follows at index 1.
                            int nPercentComplete = (int)((object[])varArrValues)[0];
                            string sImageName = "";
                            if (((Array)varArrValues).GetLength(0) > 1)
                            {
                                sImageName = (string)((object[])varArrValues)[1];
                            }

                            // Without an image name there is nothing to attach the percentage to,
                            // so the event is dropped.
                            if (0 < sImageName.Length)
                            {
                                _orders.UpdateGusProgress(nOrderID, sImageName, nPercentComplete);
                            }
                        }
                        break;

                    default:
                        // generic component event
                        // Processing progress
                        if (EpxGenericEvents.EpxGenericEventEstimatedTime == eEvent)
                        {
                            // Uses the time and progress values computed before the switch; for
                            // other events on these components nothing happens.
                            _orders.UpdateProductProgress(nOrderID, nEstTime, nProgress);
                        }
                        break;
                }  

                if(null != info)
                {
                    // This runs on the raising thread, not through the AutoResetEvent turn-taking
                    // used for queued updates.
                    UpdateGenericStatus(info);
                }
             }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while processing a generic status event. {0}", ex.ToString());
            }
        }

        public int StartedDVDOrderID
        {
            get { return _nStartedDVDOrderID; }
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// The queue is filled from the event threads, and each call also registers one pool
        /// callback that waits its turn.
        /// </summary>
        private void AddOrderToUpdateQueue(int nOrderID)
        {
            try
            {
                // A wait is registered even when the ID was already queued; the extra callback
                // later finds the queue empty, does nothing and signals the event again.
                lock(_queueUpdates.SyncRoot)
                {
                    if (false == _queueUpdates.Contains(nOrderID))
                    {
                        _queueUpdates.Enqueue(nOrderID);
                    }
                }
                // The event handler can get called while we are processing another order status event so we need to "serialize"
                // the event processing to avoid any UI issues.
                ThreadPool.RegisterWaitForSingleObject(_autoResetEvent, new WaitOrTimerCallback(UpdateNextOrder), null, -1, true);
            }
            catch (Exception ex)
            {
                _log.LogErr("Error occurred while adding the order {0} to the queue of order updates. {1}", nOrderID, ex.ToString());
            }
        }

        /// <summary>
        /// Takes at most one ID per turn. If the ID exists, it updates that order and registers
        /// another turn, so a burst of IDs drains one at a time with other callbacks interleaving.
        /// </summary>
        private void UpdateNextOrder(object state, bool timedOut)
        {
            int nOrderID = -1;

            // The work sits inside try so that the Set after the catch always runs; otherwise a
            // throwing update would leave the event unsignaled and stall every pending callback.
            try
            {
                lock( _queueUpdates.SyncRoot )
                {
                    if (0 < _queueUpdates.Count)
                    {
                        // With 5 and 9 queued, this turn takes 5 and leaves 9 for the turn
                        // registered below.
                        nOrderID = (int)_queueUpdates.Dequeue();
                    }
                }

                // The value stays -1 only when the queue was empty, so order ID 0 is still
                // processed.
                if (-1 < nOrderID)
                {
                    _orders.UpdateOrderByID(nOrderID);

                    // there may be more orders in the queue, so wait for the next turn to process them
                    ThreadPool.RegisterWaitForSingleObject(_autoResetEvent, new WaitOrTimerCallback(UpdateNextOrder), null, -1, true);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Error occurred while processing the next order in the queue. {0}", ex.ToString());
            }

            // done processing, let the next order update event thru
            _autoResetEvent.Set();
        }

        /// <summary>
        /// Matches WaitOrTimerCallback; the state must be a boxed int, since any other object makes
        /// the cast throw, which is logged before the event is signaled.
        /// </summary>
        public void DeleteOrder(object state, bool timedOut)
        {
            int nOrderID = -1;

            try
            {
                nOrderID = (int)state;

                // Negative IDs skip the delete, the cleanup and the notification, but the event is
                // still signaled below.
                if (0 <= nOrderID)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("DeleteOrder called for order ID {0}", nOrderID));
                    _orders.OrderDeleted(nOrderID);

                    // The cleanup runs right after each delete and before listeners are told.
                    _orders.CleanUp(-1);

                    // Tell everyone that we've deleted an order
                    OnOrderDeleted(nOrderID);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while deleting the order with ID = {0}. {1}", nOrderID, ex.ToString());
            }

            // done processing, let the next order update event thru
            _autoResetEvent.Set();
        }

        /// <summary>
        /// Stores the latest status info of a component on the matching order, keyed by that
        /// component.
        /// </summary>
        private void UpdateGenericStatus(GenericStatusInfo info)
        {
            if(null == info)
            {
                return;
            }

            try
            {
                System.Diagnostics.Trace.WriteLine(string.Format("UpdateGenericStatus called for order ID {0}", info.OrderId));
                // Every entry with the ID is updated, not just the first, so duplicate entries all
                // get the info; an ID with no entry changes nothing.
                for(int nIndex = 0; nIndex < _orders.Count; nIndex ++)
                {
                    if (_orders[nIndex].OrderID == info.OrderId)
                    {
                        
                        // The newest info replaces any entry held for the same component, so a
                        // later DVD authoring start overwrites the earlier one.
                        if(_orders[nIndex].GenericInfoEvents.Contains(info.Component))
                        {
                            _orders[nIndex].GenericInfoEvents[info.Component] = info;
                        }
                        else
                        {
                            _orders[nIndex].GenericInfoEvents.Add(info.Component, info);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                _log.LogErr("Exception occurred while updating generic status of order with ID {0}. {1}", info.OrderId, ex.ToString());
            }
        }
        #endregion
    }
}
