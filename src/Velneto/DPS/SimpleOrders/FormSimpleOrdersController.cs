/*
 * Controller for the simple-orders form, built on the manage-orders controller. It adds two
 * things: whether the network button is shown, read from order-entry config, and a completion
 * alert for an order. The alert is built by polling the order business object until its status
 * leaves Processing. It then copies the order number, customer names and phone into the alert,
 * with blanks for any value that cannot be read. Callers get null when the wait times out, the
 * order is missing or the order settles in a status other than Completed.
 */
using System;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using System.Threading;


namespace Velneto.DPS.SimpleOrders
{
    class FormSimpleOrdersController : ManageOrders.FormManageOrdersController, ManageOrders.FormManageOrdersBase.IController, FormSimpleOrdersBase.ISimpleController
    {
        private LoggingHelper _log;

        public FormSimpleOrdersController(Navigator navigator) : base(navigator)
        {
            _log = new LoggingHelper("FormSimpleOrdersController");
        }

        /// <summary>
        /// Shown only when orders are not auto-released; each get builds a new config helper and
        /// reads the setting again.
        /// </summary>
        public bool DisplayNetworkBtn
        {
            get
            {
                EnterOrderConfigHelper config = new EnterOrderConfigHelper();
                bool autoRelease = config.AutoReleaseOrder;

                return !(autoRelease);
            }
        }

        public SimpleAlerts.AlertMessageInfo GetOrderCompleteAlert(int nOrderID)
        {
            SimpleAlerts.AlertMessageInfo alert = null;
            IRow order = null;
            try
            {
                alert = new SimpleAlerts.AlertMessageInfo();
                alert.OrderComplete = true;
                alert.OrderID = nOrderID;
                // Use the order ID to look up the order number.
                IBOFactory factory = new BOFactory();
                OrderStatus status = OrderStatus.Processing; // The order has not yet been completed, so it is still processing.
                const int cnMillisecondsPerLoop = 100;
                // Worked numbers: 1000 / 100 gives 10 polls per second, and 10 seconds times 10
                // gives 100 polls, so the wait lasts about ten seconds plus lookup time.
                const int cnMaxRetriesPerSecond = 1000 / cnMillisecondsPerLoop;
                const int cnMaxTimeoutInSeconds = 10;
                const int cnMaxRetries = cnMaxTimeoutInSeconds * cnMaxRetriesPerSecond;
                int retries = 0;
                while (OrderStatus.Processing == status)
                {
                    // The pre-increment lets exactly 100 lookups run; the 101st pass logs the
                    // timeout and returns null.
                    if (++retries > cnMaxRetries)
                    {
                        _log.LogErr("Timed out waiting for the business objects for order {0} to be updated after the order has been completed.", nOrderID.ToString());
                        return null;
                    }
                    // The business object isn't updated until the OrderDeleted event triggers.  We don't know if
                    // this event fires before or after the order is updated by the other listeners.
                    Thread.Sleep(cnMillisecondsPerLoop);

                    // The order is fetched again on each pass to see its latest status; if it is
                    // missing, the wait ends at once with null.
                    order = (IRow)factory.GetBO("Order", nOrderID, false);
                    if (null == order)
                    {
                        _log.LogErr("OnActiveOrderDeleted(): Received an order deleted event for an order that's not in the BO database.  order ID = {0}", nOrderID.ToString());
                        return null;
                    }
                    status = (OrderStatus)order["status"];
                }

                // Any settled status other than Completed gives null and is logged as info rather
                // than as an error.
                if (OrderStatus.Completed != status)
                {
                    _log.LogInfo("OnActiveOrderDeleted(): Received an order deleted event for an order that was not successfully completed. order ID = {0}, order status = {1}", nOrderID.ToString(), status.ToString());
                    return null;
                }
            }
            catch (Exception e)
            {
                // An exception here does not return, so the method goes on with the alert already
                // built; if order is still null, the steps below fall back to blank fields.
                _log.LogErr("Exception occurred while getting the status of order with ID = {0}. {1}", nOrderID.ToString(), e.ToString());
            }

            if (string.IsNullOrEmpty(alert.OrderNumber))
            {
                try
                {
                    // If the number cannot be read, it is set to an empty string and the alert is
                    // still built.
                    alert.OrderNumber = (string)order["ordernumber"];
                }
                catch (Exception e)
                {
                    _log.LogErr("Exception occurred getting the order number for the order with id = {0}. {1}", nOrderID.ToString(), e.ToString());
                    alert.OrderNumber = "";
                }
            }

            //Get the order customer record
            try
            {
                // A failure here, such as a null order or missing customer child, blanks all three
                // fields together; the inner try blocks keep one bad column from clearing the
                // others.
                IRow customer = (IRow)order.GetChild("Customer");

                try
                {
                    // A null value and a read error both become an empty string; a value that is
                    // present is trimmed.
                    string f = (string)customer["firstName"];
                    if (f != null)
                        alert.FirstName = f.Trim();
                    else
                        alert.FirstName = "";
                }
                catch (Exception )
                {
                    alert.FirstName = "";
                }

                try
                {
                    string f = (string)customer["lastName"];
                    if (f != null)
                        alert.LastName = f.Trim();
                    else
                        alert.LastName = "";
                }
                catch (Exception )
                {
                    alert.LastName = "";
                }

                try
                {
                    string f = (string)customer["phone1"];
                    if (f != null)
                        alert.Phone = f.Trim();
                    else
                        alert.Phone = "";
                }
                catch (Exception )
                {
                    alert.Phone = "";
                }
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred getting the customer record for the order with id = {0}. {1}", nOrderID.ToString(), e.ToString());
                alert.FirstName = "";
                alert.LastName = "";
                alert.Phone = "";
            }

            // Even after exceptions above, the caller gets a non-null alert, possibly with blank
            // fields.
            return alert;
        }
    }
}
