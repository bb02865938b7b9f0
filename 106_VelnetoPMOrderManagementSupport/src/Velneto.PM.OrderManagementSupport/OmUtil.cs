using System;
using Velneto.PM.AppObjects;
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
