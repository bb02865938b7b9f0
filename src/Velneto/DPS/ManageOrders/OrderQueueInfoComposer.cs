/*
 * Builds an XML string that describes an order's products, their estimated print durations and the
 * progress of the printer tasks behind them. OrderQueueInfoComposer's constructor reads
 * configuration columns into a map from each destination to its recipe task names, and
 * SimpleEstimator's constructor loads tables that map print length to seconds. ComposeXmlInfo
 * walks the order's products, asks the estimator for each product's duration and resolves one
 * printer task per destination through the destination map and the order's task table. Both tables
 * are filled once, at construction, and the estimator also caches each result it finds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Path = System.IO.Path;

using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Shapes;

using Velneto.DPS.AppObjects;
using Velneto.RetailPlatform.Config;

namespace Velneto.DPS.ManageOrders
{
    public class OrderQueueInfoComposer
    {
        /// <summary>
        /// Each subkey under this path is one column, with "Destinations" and "Tasks" subkeys
        /// beneath it.
        /// </summary>
        const string COLUMNS_KEY = @"FulfillmentSteps\Columns";
        const string DATE_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        Velneto.RetailPlatform.Logging.LoggingHelper m_log;

        static OrderQueueInfoComposer instance_;
        /// <summary>
        /// Creates the shared instance on first access. The constructor is public, so separate
        /// instances can still be made, and each one rereads configuration.
        /// </summary>
        public static OrderQueueInfoComposer Instance
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new OrderQueueInfoComposer();
                }
                return instance_;
            }
        }

        /// <summary>
        /// Filled only by the constructor. A destination keeps the task-name array of the first
        /// column that lists it, and the array may end in null slots.
        /// </summary>
        Dictionary<string /*Destination*/, string[] /*Task Info Names*/> destination_TaskNames_ = new Dictionary<string, string[]>();

        SimpleEstimator estimator_ = new SimpleEstimator();

        public OrderQueueInfoComposer()
        {
            m_log = new Velneto.RetailPlatform.Logging.LoggingHelper("OrderQueueInfoComposer");
            int t1 = Environment.TickCount;
            // Must run before ComposeXmlInfo, because the printer lookup finds nothing while the
            // map is empty.
            _ParseDestinationsToTaskNames();
            int t2 = Environment.TickCount - t1;
        }

        public string ComposeXmlInfo(DPSOrderInfo order)
        {
            StringBuilder sbXmlInfo = new StringBuilder(1024);

            // An order with no products yields an empty string rather than an empty OrderInfo
            // element.
            if (order.Products.Count > 0)
            {
                Dictionary<string, DPSOrderTaskInfo> task_map = new Dictionary<string, DPSOrderTaskInfo>();
                string nowString = DateTime.Now.ToString(DATE_TIME_FORMAT);

                // the first section is to construct products
                sbXmlInfo.Append("<OrderInfo OrderId=\"" + order.OrderID.ToString() + "\" OrderNumber=\"" + order.OrderNumber + "\" LastUpdateTime=\"" + nowString + "\" >");
                sbXmlInfo.Append("<Products>");

                foreach (var ele in order.Products)
                {
                    DPSProductInfo prod = ele as DPSProductInfo;

                    if (prod != null)
                    {
                        // A quantity of zero or below is written as 1. For example, Quantity -2
                        // becomes Quantity="1".
                        int qty = prod.Quantity > 0 ? prod.Quantity : 1;

                        sbXmlInfo.Append("<Product " +
                                                    "ProductId=\"" + prod.ProductID + "\" " +
                                                    "Height=\"" + prod.Height + "\" " +
                                                    "Quantity=\"" + qty + "\" " +
                                                    "Destination=\"" + prod.Destination + "\" " +
                                                    "DurationInS=\"" + _GetDurationInS(prod.Destination, prod.Height) + "\"");

                        // and associate map the printer info
                        string printerName;
                        // task_map caches the resolved task per destination, so later products
                        // with the same destination reuse it. A null destination skips the cache,
                        // and the helper then returns null, so no PrinterName is written.
                        if (prod.Destination != null && task_map.ContainsKey(prod.Destination))
                        {
                            printerName = task_map[prod.Destination].PrinterName;
                        }
                        else
                        {
                            DPSOrderTaskInfo printerInfo = _GetFirstTaskWithPrinterNameForDestination(prod.Destination, order.Tasks);
                            printerName = printerInfo?.PrinterName;
                            // A destination is stored only when a printer was found, so
                            // destinations without one are looked up again for each product.
                            if (!string.IsNullOrEmpty(printerName))
                            {
                                task_map[prod.Destination] = printerInfo;
                            }
                        }

                        if (!string.IsNullOrEmpty(printerName))
                        {
                            sbXmlInfo.Append(" PrinterName=\"" + printerName + "\"");
                        }

                        sbXmlInfo.Append(" />");
                    }
                }
                sbXmlInfo.Append("</Products>");

                sbXmlInfo.Append("<Printing>");
                // Writes one Printer element for each destination that resolved to a task, using
                // that task's start time and part counts.
                foreach (KeyValuePair<string, DPSOrderTaskInfo> pair in task_map)
                {
                    sbXmlInfo.Append("<Printer Name=\"" + pair.Value.PrinterName +
                                             "\" StartTime=\"" + pair.Value.TimeTaskStarted.ToString(DATE_TIME_FORMAT) +
                                           "\" Total=\"" + pair.Value.PartsTotal +
                                           "\" Complete=\"" + pair.Value.PartsComplete + "\" />");
                }
                sbXmlInfo.Append("</Printing>");

                sbXmlInfo.Append("</OrderInfo>");
            }

            return sbXmlInfo.ToString();
        }

        void _ParseDestinationsToTaskNames()
        {
            // Columns with no destination subkeys are skipped, and so are columns whose tasks all
            // lack a RecipeTask value.
            string[] columnKeys = Cfg.GetSubKeyNames(COLUMNS_KEY);
            foreach (string colKey in columnKeys)
            {
                string curCol = Path.Combine(COLUMNS_KEY, colKey);
                string[] destsInCol = Cfg.GetSubKeyNames(Path.Combine(curCol, "Destinations"));
                if (destsInCol.Length == 0)
                {
                    continue; // no dest set, no place in queue here
                }

                string taskPath = Path.Combine(curCol, "Tasks");
                string[] taskKeys = Cfg.GetSubKeyNames(taskPath);
                // The array is sized to every task key. Keys without a RecipeTask leave null slots
                // at the end, which the printer lookup skips.
                string[] taskNames = new string[taskKeys.Length];
                int iTalNameCount = 0;
                foreach (string taskKey in taskKeys)
                {
                    string taskName = Cfg.GetString(Path.Combine(taskPath, taskKey), "RecipeTask");
                    if (!string.IsNullOrEmpty(taskName))
                    {
                        taskNames[iTalNameCount++] = Cfg.GetString(Path.Combine(taskPath, taskKey), "RecipeTask");
                    }
                }

                if (iTalNameCount > 0)
                {
                    foreach (string dst in destsInCol)
                    {
                        // When two columns list the same destination, the first column wins and
                        // the later one is only logged.
                        if (!destination_TaskNames_.ContainsKey(dst))
                        {
                            destination_TaskNames_[dst] = taskNames;
                        }
                        else
                        {
                            m_log.LogErr("The destination {0} in {1} already exists for {2}", dst, colKey, destination_TaskNames_[dst]);
                        }
                    }
                }
            }
        }
        
        // To avoid the same printer being assigned twice when there are multiple panels linked to one destination
        DPSOrderTaskInfo _GetFirstTaskWithPrinterNameForDestination(string destination, System.Collections.Hashtable tasks)
        {
            string[] taskInfoNames;
            // Tries the configured task names in order and returns the first task in the order's
            // Hashtable that has a non-empty PrinterName. A name missing from the table yields
            // null through the "as" cast and is passed over.
            if (destination == null || !destination_TaskNames_.TryGetValue(destination, out taskInfoNames))
            {
                return null;
            }
            foreach (string taskInfoName in taskInfoNames)
            {
                if (taskInfoName == null)
                {
                    continue;
                }
                DPSOrderTaskInfo task = tasks[taskInfoName] as DPSOrderTaskInfo;
                if (!string.IsNullOrEmpty(task?.PrinterName))
                {
                    return task;
                }
            }
            return null;
        }
        
        int _GetDurationInS(string destination, double height)
        {
            // The product height is the print length given to the estimator.
            int duration = estimator_.FindTime(destination, (float)height);
            return duration;
        }
    }

    /// <summary>
    /// Estimates print time in seconds from a destination and a print length, using per-layout
    /// threshold tables read from configuration.
    /// </summary>
    public class SimpleEstimator
    {
        /// <summary>
        /// Maps each comma-separated name from a layout key to that layout's sorted list, and all
        /// names of one layout share the same list instance.
        /// </summary>
        Dictionary<string, SortedList<float, int>> times_;

        const string CFGSET_Estimator = "Estimator";
        const string CFGKEY_Times = @"Estimated Print Time";
        const string CFGKEY_PrintLength = "Print Length";
        
        public SimpleEstimator()
        {
            LoadTimesFromCfg();
        }

        void LoadTimesFromCfg()
        {
            times_ = new Dictionary<string, SortedList<float, int>>();

            string cfg = Path.Combine(CFGSET_Estimator, CFGKEY_Times);
            if (Cfg.KeyExists(cfg))
            {
                foreach (string layoutName in Cfg.GetSubKeyNames(cfg))
                {
                    SortedList<float, int> list = new SortedList<float, int>();

                    string cfgLayoutSubkeyPath = Path.Combine(cfg, layoutName);
                    // This is the time used for lengths above every configured threshold, and it
                    // is 0 when the value is absent.
                    int defaultTime = Cfg.GetInt(cfgLayoutSubkeyPath, "Default", 0);
                    string cfgKeyPrintLength = Path.Combine(cfgLayoutSubkeyPath, CFGKEY_PrintLength);
                    if (Cfg.KeyExists(cfgKeyPrintLength))
                    {
                        foreach (string key in Cfg.GetValueNames(cfgKeyPrintLength))
                        {
                            // Value names are parsed as floats. If two names parse to the same
                            // length, the first one read is kept.
                            float printLength = float.Parse(key);
                            int time = Cfg.GetInt(cfgKeyPrintLength, key, 0);
                            if (!list.ContainsKey(printLength))
                            {
                                list.Add(printLength, time);
                            }
                        }
                    }

                    // The float.MaxValue entry lets First always find a match for any finite
                    // length. With thresholds 10→30 and 20→50 and a default of 90, length 15 gives
                    // 50 and length 25 gives 90.
                    list.Add(float.MaxValue, defaultTime); // Max print length => default print time
                    
                    // list is ready, find panel info names
                    string[] panelInfoNames = layoutName.Split(',');
                    foreach (string name in panelInfoNames)
                    {
                        this.times_[name] = list;
                    }
                }
            }
        }

        /// <summary>
        /// The key joins the destination with the truncated length, so 15.2 and 15.9 on destination
        /// "A" both use key "A15".
        /// </summary>
        Dictionary<string, int> cachedTimes_ = new Dictionary<string, int>(); // destination+printLength

        public int FindTime(string dest, float printLength)
        {
            int time = 0;

            string cachedKey = dest + (int)printLength;
            // The cache is checked before the destination check, so only results found in times_
            // are ever stored.
            if (cachedTimes_.ContainsKey(cachedKey))
            {
                time = cachedTimes_[cachedKey];
            }
            else if (dest != null && times_.ContainsKey(dest))
            {
                SortedList<float, int> list = times_[dest];
                // Because the list is sorted ascending, this picks the smallest threshold that is
                // at least the print length. A null or unknown destination falls through and
                // returns 0 without caching.
                time = list.First(kvp => kvp.Key >= printLength).Value; // assume kvp there is always valid
                cachedTimes_[cachedKey] = time; 
            }
            return time;
        }
    }
}
