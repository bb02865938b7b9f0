/*
 * Submits one order to a remote order service for a worker wrapper that drives it through COM,
 * then marks the order as submitted. InitComponent only sets the Initialized flag, and DoTask
 * refuses to run until it is set. DoTask loads the order through a lazily created BO factory and
 * asks HasWorkToDo whether the submitted-marker attribute exists and is not yet "true". If so, it
 * sends the fulfiller order id using credentials and a URL read from config, and on an "OK" status
 * calls OrderSubmittedSuccessfully to write "true" into that attribute. The remaining interface
 * methods only log, since DoTask always reports workingAsync as false.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using RpWorkerWrapper;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using System.Data;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.SOLRERIOOrderService;

namespace RpSOLRERIOOrderSubmitterWorker
{
    /// <summary>
    /// The fixed Guid gives the COM class a stable identity, and ClassInterfaceType.None means COM
    /// clients reach the object only through IWorkerComponent.
    /// </summary>
    [
      Guid("B7350CA1-5930-4FF5-8C37-78A713A4033D"),
      ClassInterface(ClassInterfaceType.None),
      ComVisibleAttribute(true),
    ]
    public class RpSOLRERIOOrderSubmitterWorker : IWorkerComponent
    {
        #region Private Constant Declarations
        /// <summary>
        /// Read by HasWorkToDo and written by OrderSubmittedSuccessfully; it is spliced between
        /// single quotes in a row filter, so it must not contain a quote.
        /// </summary>
        private const string OrderAttr_N2ROrderWithAssetURLSubmitted = "N2ROrderWithAssetURLSubmitted";
        /// <summary>
        /// Reported through DoTask's reason output when the order row cannot be loaded.
        /// </summary>
        private const int REASON_CONFIG_INVALID = 1;
        /// <summary>
        /// Reported through DoTask's reason output when DoTask runs before InitComponent.
        /// </summary>
        private const int REASON_TASK_MANAGER_SHUTTING_DOWN = 4;
        #endregion

        #region Private Members Declaration
        
        private ILoggingHelper mLog = null; //Logger for standard log files
        private IBOFactory mFactory = null;

        #endregion

        #region Private Properties

        /// <summary>
        /// Gets whether the component is initialized or not
        /// </summary>
        private Boolean Initialized { set; get; }
                
        /// <summary>
        /// Creates the logger on first use and caches it in mLog; if construction fails, a second
        /// fresh logger records the error and the exception is rethrown to the caller.
        /// </summary>
        private ILoggingHelper Log
        {
            get
            {
                ILoggingHelper lh = null;
                try
                {
                    if (mLog == null)
                    {
                        mLog = new LoggingHelper("RpSOLRERIOOrderSubmitterWorker");
                    }
                    return mLog;

                }
                catch (Exception x)
                {
                    lh = new LoggingHelper("RpSOLRERIOOrderSubmitterWorker");
                    lh.LogErr("Exception thrown when creating Log instance. {0}", x.ToString());
                    throw (x);
                }

            }
        }

        /// <summary>
        /// Gets OrderService2Username
        /// </summary>
        private static string OrderService2Username
        {
            get
            {
                // Cfg.GetString is called on every read of this property; nothing is cached here.
                return Cfg.GetString("RPZenriTiaSecure\\OrderService2", "Username");
            }
        }

        /// <summary>
        /// Gets OrderService2Password
        /// </summary>
        private static string OrderService2Password
        {
            get
            {
                return Cfg.GetString("RPZenriTiaSecure\\OrderService2", "Password");
            }
        }

        /// <summary>
        /// Gets a BOFactory instance
        /// </summary>
        private IBOFactory Factory
        {
            get
            {
                // The factory is created on first use and reused for every later DoTask call on
                // this instance.
                if (this.mFactory == null)
                    this.mFactory = new BOFactory();
                return this.mFactory;
            }
        }

        #endregion Private Properties

        #region IWorkerComponent Methods
        /// <summary>
        /// Called by the WorkerWrapper to initialize the component with information from the config file
        /// </summary>
        /// <param name="bstrInitString">A string to be used for initiazation (not used).</param>
        public void InitComponent(string bstrInitString)
        {
            Log.LogInfo("Entering RpSOLRERIOOrderSubmitterWorker.InitComponent({0}).", bstrInitString);

            // Nothing else is prepared here; the flag is the only state DoTask checks before
            // working.
            Initialized = true; //To let know workwrapper the component is SuccessfullyInialized
        }

        /// <summary>
        /// Executes the tasks
        /// </summary>
        public void DoTask(int orderId, string taskName, out bool workingAsync, out bool success, out int reason)
        {
            // All outputs must be assigned before any return; these defaults mean a synchronous,
            // failed task with reason 0, which every later failure path keeps.
            workingAsync = false;
            success = false;
            reason = 0;

            Log.LogInfo("Entering RpSOLRERIOOrderSubmitterWorker.DoTask --> DLX Order Id '{0}', Task '{1}' received.",
               orderId, taskName);

            if (!Initialized)
            {
                Log.LogErr(
                    "RpSOLRERIOOrderSubmitterWorker is not initialized. DLX Order Id '{0}', Task '{1}'",
                       orderId, taskName);
                reason = REASON_TASK_MANAGER_SHUTTING_DOWN;
                return;
            }

            // Get current order
            IRow dboOrder; // struct to be fill with order informations
            dboOrder = (IRow)Factory.GetBO("Order", orderId, false);
            if (dboOrder == null)
            {
                reason = REASON_CONFIG_INVALID;
                Log.LogErr("RpSOLRERIOOrderSubmitterWorker - Could not get order {0} - order is not being submitted. ", orderId);
                return;
            }

            // When no submission is needed, the task still reports success without calling the
            // service, e.g. when the marker attribute already reads "TRUE".
            if (!(HasWorkToDo(dboOrder)))
            {
                Log.LogInfo("RpSOLRERIOOrderSubmitterWorker - No work need to be done for this order. OrderId:{0}. ", orderId);
                success = true;
                return;
            }

            //============================================================
            //Submit the Order
            //============================================================
            try
            {
                SOLRERIOOrderService objSOLRERIOOrderService;

                objSOLRERIOOrderService = new SOLRERIOOrderService(null);

                objSOLRERIOOrderService.UserId = OrderService2Username;
                objSOLRERIOOrderService.Password = OrderService2Password;

                // The server name read here is appended to form the URL key, so "TEST" selects the
                // setting "OrderService2RESTURL.TEST".
                string strSOLRERIOTargetServer = Cfg.GetString("\\RPZenriTia\\", "OrderService2RESTServer", "TEST");
                objSOLRERIOOrderService.URL = Cfg.GetString("\\RPZenriTia\\", "OrderService2RESTURL." + strSOLRERIOTargetServer, "OrderService2RESTURL.TEST");

                // A missing Fulfiller child makes the indexing below throw, which lands in the
                // catch at the end and leaves success false.
                IRow rowFulfiller = dboOrder.GetChild("Fulfiller") as IRow;
                string strFulfillerOrderId = (string)rowFulfiller["fulfillerOrderId"];
                if (!String.IsNullOrEmpty(strFulfillerOrderId))
                {
                    SOLRERIOStatus objStatus = objSOLRERIOOrderService.SubmitOrder(strFulfillerOrderId);
                    // Only the exact, case-sensitive code "OK" counts as accepted; any other code
                    // is logged and the task fails with reason 0.
                    if (objStatus.code == "OK")
                    {
                        success = true;
                        // success is set before the marker is written, and
                        // OrderSubmittedSuccessfully catches its own exceptions. A failed marker
                        // write still reports success, and the marker stays not "true", so
                        // HasWorkToDo would ask for submission again.
                        OrderSubmittedSuccessfully(dboOrder);

                        Log.LogInfo("RpSOLRERIOOrderSubmitterWorker - SubmitOrder call succeeded for order {0}", orderId);
                    } 
                    else
                    {
                        Log.LogErr("RpSOLRERIOOrderSubmitterWorker - SubmitOrder call failed for order {0} - order is not being submitted. StatusCode:{1}",
                                orderId, objStatus.code);
                    }
                }
                else
                {
                    Log.LogErr("RpSOLRERIOOrderSubmitterWorker - No fulfillerOrderId is found. Task is failed for OrderId:{0}.", orderId);
                }
            }
            catch (Exception x)
            {
                // Exceptions are logged and swallowed, so the caller sees success false and reason
                // 0 rather than an exception.
                Log.LogErr("Exception caught in RpSOLRERIOOrderSubmitterWorker.DoTask --> DLX Order Id '{0}',  Exception:{1} ", orderId, x.ToString());
            }
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void ChangeOrderPriority(int orderId, int newPriority)
        {
            // This method, NotifyTaskInfo and QuitTask only log an error and return, since every
            // task finishes inside DoTask.
            Log.LogErr("ChangeOrderPriority({0},{1}) called, but this class does not implement asynchronous tasks",
               orderId, newPriority);
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void NotifyTaskInfo(int orderId, string taskName, string taskInfo)
        {
            Log.LogErr("NotifyTaskInfo({0},\"{1}\",\"{2}\") called, but this class does not expect task information messages",
               orderId, taskName, taskInfo);
        }

        /// <summary>
        /// Not implemented.
        /// </summary>
        public void QuitTask(int orderId, string taskName, bool stopImmediately)
        {
            Log.LogErr("QuitTask({0},\"{1}\",{2}) called, but this class does not implement asynchronous tasks",
               orderId, taskName, stopImmediately);
        }

        public object WorkerWrapperCallback
        {
            set;
            get;
        }

        #endregion

        #region Private functions
        /// <summary>
        /// This function will check if there is any work need to be done for an order.
        /// </summary>
        /// <param name="order">Order</param>
        /// <returns></returns>
        private Boolean HasWorkToDo(IRow order)
        {
            // If no matching attribute row exists, the result stays false and the order is treated
            // as needing no work.
            Boolean hasWorkToDo = false;

            try
            {
                IRowCollection workingOAs = order.GetChild("OrderAttributeCollection") as IRowCollection;

                // Only the first matching row is read; further rows with the same attribute name
                // are ignored.
                IRow[] workingPricingDataRows = workingOAs.GetRows(true, "attributeName = '" + OrderAttr_N2ROrderWithAssetURLSubmitted + "'");
                if (workingPricingDataRows != null && workingPricingDataRows.Length > 0)
                {
                    String strN2ROrderWithAssetURLSubmitted = (string)workingPricingDataRows[0]["attributevalue"];
                    // The comparison ignores case, so "True" or "TRUE" means already submitted.
                    // Any other value, including a null string, means work is needed.
                    if (String.Compare("true", strN2ROrderWithAssetURLSubmitted, true) != 0)
                    {
                        hasWorkToDo = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Exception during HasWorkToDo for order {0}. Exception:{1}", Convert.ToString(order["orderId"]), ex.ToString());
                // On any exception the order is treated as needing work, so a lookup failure leads
                // to a submission attempt rather than a silent skip.
                hasWorkToDo = true;
            }

            return hasWorkToDo;
        }

        /// <summary>
        /// When order has been successfully submitted, set Order Attribute - N2ROrderWithAssetURLSubmitted to true. 
        /// </summary>
        /// <param name="order"></param>
        private void OrderSubmittedSuccessfully(IRow order)
        {
            try
            {
                IRowCollection orderAttributes = order.GetChild("OrderAttributeCollection") as IRowCollection;

                IRow[] d = orderAttributes.GetRows(true, "attributeName = '" + OrderAttr_N2ROrderWithAssetURLSubmitted + "'");
                // A missing marker row is added with value "true"; otherwise the first matching
                // row is overwritten. Either way Update is called on the changed row.
                if (d == null || d.Length == 0)
                {
                    Log.LogErr("OrderSubmittedSuccessfully - We DO NOT have the order attribute of {0} in the order for OrderId:{1}. Add it to the order attribute.", 
                        OrderAttr_N2ROrderWithAssetURLSubmitted, (string)order["orderId"]);

                    IRow workingRow = orderAttributes.AddRow();
                    workingRow["attributename"] = OrderAttr_N2ROrderWithAssetURLSubmitted;
                    workingRow["attributevalue"] = "true";
                    ((IBusinessObj)workingRow).Update();
                }
                else //Found the N2ROrderWithAssetURLSubmitted in OrderAttribute
                {
                    d[0]["attributeValue"] = "true";
                    ((IBusinessObj)d[0]).Update();
                }
            }
            catch (Exception x)
            {
                // Only the exception message is logged and the exception is swallowed, so DoTask's
                // success result is not affected.
                Log.LogErr("Exception during OrderSubmittedSuccessfully for order {0}. Exception: {1}", Convert.ToString(order["orderId"]), x.Message);
            }
        }
        #endregion
    }
}
