using System;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.OrderManagementSupport
{
    /// <summary>
    /// Helpers shared by the order-management monitors and screens.
    /// </summary>
    public class OmUtil
    {
        /// <summary>
        /// Logs the message as debug information when the order-management extra debug logging is enabled.
        /// </summary>
        public static void LogExtraDebug(LoggingHelper log, string message)
        {
            if (log != null && OrderManagementSettings.ExtraDebugLogging)
            {
                log.LogInfo(message);
            }
        }

        /// <summary>
        /// True when the order of the database came from Net2Retail (its Net2Retail flag).
        /// </summary>
        public static bool isN2ROrder(int orderId)
        {
            object flag = OrderField(orderId, "Net2Retail");
            return flag != null && !(flag is DBNull) && Convert.ToBoolean(flag);
        }

        /// <summary>
        /// True when the order of the database is completed (it has a completion time).
        /// </summary>
        public static bool isCompletedOrder(int orderId)
        {
            object time = OrderField(orderId, "completionTime");
            return time != null && !(time is DBNull);
        }

        private static object OrderField(int orderId, string field)
        {
            IRow order = new BOFactory().GetBO("Order", orderId, false) as IRow;
            if (order == null)
                return null;
            try
            {
                return order[field];
            }
            finally
            {
                ((IBusinessObj)order).Dispose();
            }
        }

        /// <summary>
        /// The date an order was submitted as the order lists show it: the time alone for today's orders,
        /// the date and time for older ones.
        /// </summary>
        public static string GetDateSubmittedString(DateTime date)
        {
            if (date.Date == DateTime.Today)
            {
                return date.ToShortTimeString();
            }
            return date.ToShortDateString() + " " + date.ToShortTimeString();
        }
    }
}
