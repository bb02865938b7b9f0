using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.ActivityReport
{
    /// <summary>
    /// The kiosk's activity log (setup's View Activity Log and Clear Activity Log): the orders of the order database
    /// since the log was last cleared (TimeStampPrivateValues\ActivityLogCleared, which Clear Activity Log sets), one line
    /// an order, then the number of orders, their total and the quantity of each product.
    /// </summary>
    public class ActivityReport
    {
        public const string DefaultReportFileName = "ActivityReport.txt";

        private readonly LoggingHelper _logger = new LoggingHelper("ActivityReport");

        /// <summary>Writes the report to fileName (its folder is made); false when the order database cannot be read.</summary>
        public bool CreateActivityReport(string fileName)
        {
            try
            {
                DateTime since = LastCleared();
                IBOFactory factory = new BOFactory();
                IRowCollection orders = (IRowCollection)factory.GetBO("OrderCollection");
                string filter = since == DateTime.MinValue ? null
                    : "created >= '" + since.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
                IRow[] rows = filter == null ? orders.GetRows(true) : orders.GetRows(true, filter);

                List<string> lines = new List<string>();
                lines.Add("Activity report " + DateTime.Now.ToString("G", CultureInfo.InvariantCulture)
                    + (since == DateTime.MinValue ? "" : ", since " + since.ToString("G", CultureInfo.InvariantCulture)));
                decimal total = 0;
                SortedDictionary<string, int> quantities = new SortedDictionary<string, int>(StringComparer.OrdinalIgnoreCase);
                foreach (IRow order in rows)
                {
                    decimal orderTotal = 0;
                    IRowCollection products = order.GetChild("ProductCollection", false) as IRowCollection;
                    foreach (IRow product in products == null ? new IRow[0] : products.GetRows(true))
                    {
                        orderTotal += ToDecimal(product["revenue"]);   // the conversion writes each product's revenue, not the order's total
                        string id = Convert.ToString(product["productIdentifier"], CultureInfo.InvariantCulture);
                        int quantity = Convert.ToInt32(product["quantity"] is DBNull ? 1 : product["quantity"], CultureInfo.InvariantCulture);
                        int sum;
                        quantities.TryGetValue(id, out sum);
                        quantities[id] = sum + quantity;
                    }
                    total += orderTotal;
                    lines.Add(string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}\t{3:0.00}",
                        order["orderNumber"], order["created"], order["status"], orderTotal));
                }
                lines.Add(string.Format(CultureInfo.InvariantCulture, "Orders: {0}\tTotal: {1:0.00}", rows.Length, total));
                foreach (KeyValuePair<string, int> pair in quantities)
                    lines.Add(pair.Key + "\t" + pair.Value);

                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fileName)));
                File.WriteAllLines(fileName, lines.ToArray());
                return true;
            }
            catch (Exception e)
            {
                _logger.LogErr("CreateActivityReport({0}): {1}", fileName, e.Message);
                return false;
            }
        }

        /// <summary>
        /// Starts the activity log again: true when the order database can be read, after which the caller stamps
        /// the time the log was cleared (the orders themselves stay, for order management).
        /// </summary>
        public bool ClearDBActivity()
        {
            try
            {
                new BOFactory().GetBO("OrderCollection");
                return true;
            }
            catch (Exception e)
            {
                _logger.LogErr("ClearDBActivity: {0}", e.Message);
                return false;
            }
        }

        private static DateTime LastCleared()
        {
            DateTime since;
            string stamp = Cfg.GetString("TimeStampPrivateValues", "ActivityLogCleared", "");
            return DateTime.TryParse(stamp, CultureInfo.InvariantCulture, DateTimeStyles.None, out since) ? since : DateTime.MinValue;
        }

        private static decimal ToDecimal(object value)
        {
            return value == null || value is DBNull ? 0 : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }
    }
}
