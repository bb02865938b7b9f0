using System;
using System.Collections.Generic;
using System.Linq;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Class for estimating how print time remains and calculating how much time each destination (printer) will be busy/unavailable
    /// </summary>
    public class Estimator
    {
        private static IBOFactory BOFactory;
        private static LoggingHelper _logger;
        static LoggingHelper Log
        {
            get
            {
                if (_logger == null)
                {
                    _logger = new LoggingHelper(CFGSET_Estimator);
                }
                return _logger;
            }
        }

        private static Dictionary<string, SortedList<float, int>> Times; // destinationid, (paper length, secs to print)

        private const string CFGSET_Estimator = "Estimator";
        private const string CFGKEY_Times = "Estimated Print Time";
        private const string CFGKEY_PrintLength = "Print Length";

        private static IRowCollection ProductInfos;

        /// <summary>
        /// Main call to calculate the copies left to print and seconds destinations are occupied.
        /// This function loads (once) the print times from a config file (Shared)
        /// </summary>
        /// <param name="orderId">Order ID to calculate time for</param>
        /// <param name="leftToPrint">copies still left to print for this order (empty when there are none)</param>
        /// <param name="secondsDestinationOccupied">time the "print destination" is occupied for the rest of this order, when they print copies that are left (empty when there are none)</param>
        /// <param name="secondsDeviceOccupied">time the physical printer(device) is occupied; left empty</param>
        public static void Estimate(int orderId, out Dictionary<string, int> leftToPrint, out Dictionary<string, int> secondsDestinationOccupied, out Dictionary<string, int> secondsDeviceOccupied)
        {
            leftToPrint = new Dictionary<string, int>();
            secondsDestinationOccupied = new Dictionary<string, int>();
            secondsDeviceOccupied = new Dictionary<string, int>();

            if (Times == null)
            {
                LoadTimesFromCfg();
            }

            if (BOFactory == null)
            {
                BOFactory = new BOFactory();
                ProductInfos = (IRowCollection)BOFactory.GetBO("ProductInfoCollection");
            }

            Dictionary<string, int> numberofcopies = new Dictionary<string, int>();
            Dictionary<string, int> numberfulfilled = new Dictionary<string, int>();

            try
            {
                IRow oOrder = (IRow)BOFactory.GetBO("Order", orderId, true);
                IRowCollection productColl = (IRowCollection)oOrder.GetChild("ProductCollection");

                foreach (IRow oRow in productColl.GetRows(true, "factoryid <> 'bundlespec' and yellable=1"))
                {
                    string destinationid = (string)oRow["fulfilleddestination"];
                    int numfulfilled = (int)oRow["numberfulfilled"];
                    int numcopies = (int)oRow["numberofcopies"];
                    object oServiceLevel = oRow["servicelevel"];
                    int nServiceLevel = oServiceLevel == null ? 1 : (int)oServiceLevel;

                    if (nServiceLevel == 1)
                    {
                        if (numcopies > 0)
                        {
                            if (!numberofcopies.ContainsKey(destinationid))
                            {
                                numberofcopies[destinationid] = 0;
                            }
                            numberofcopies[destinationid] += numcopies;
                        }

                        if (numfulfilled > 0)
                        {
                            if (!numberfulfilled.ContainsKey(destinationid))
                            {
                                numberfulfilled[destinationid] = 0;
                            }
                            numberfulfilled[destinationid] += numfulfilled;
                        }

                        if ((numcopies - numfulfilled) > 0)
                        {
                            if (!leftToPrint.ContainsKey(destinationid))
                            {
                                leftToPrint[destinationid] = 0;
                            }
                            leftToPrint[destinationid] += (numcopies - numfulfilled);
                            string productid = (string)oRow["fulfilledproductidentifier"];
                            // get the product so we can see its length
                            var productInfoRows = ProductInfos.GetRows(false, @"productidentifier='" + (productid == null ? null : productid.Replace("'", "''")) + @"'");
                            IRow oProductInfo = productInfoRows[0];
                            double pageHeight = (double)oProductInfo["PageHeight"];
                            Log.LogDebug("{0} {1} of length {2}", (numcopies - numfulfilled), productid, (float)pageHeight);
                            if (!secondsDestinationOccupied.ContainsKey(destinationid))
                            {
                                secondsDestinationOccupied[destinationid] = 0;
                            }
                            secondsDestinationOccupied[destinationid] += FindTime(destinationid, (float)pageHeight) * (numcopies - numfulfilled);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.LogErr("Estimate: {0}", ex.ToString());
            }
        }

        private static void LoadTimesFromCfg()
        {
            Times = new Dictionary<string, SortedList<float, int>>(); // destinationid, (paper length, secs to print)

            string cfgkey = ConfigUtil.MakePath(new string[] { CFGSET_Estimator, CFGKEY_Times });
            if (Cfg.KeyExists(cfgkey))
            {
                foreach (string subkeyName in Cfg.GetSubKeyNames(cfgkey))
                {
                    SortedList<float, int> tmp = new SortedList<float, int>();
                    string tmpkey = ConfigUtil.MakePath(new string[] { cfgkey, subkeyName });
                    int defaultTime = Cfg.GetInt(tmpkey, "Default", 0); // last one so it's a little slower then the pervious one
                    string tmpkey2 = ConfigUtil.MakePath(new string[] { tmpkey, CFGKEY_PrintLength });
                    if (Cfg.KeyExists(tmpkey2))
                    {
                        foreach (string valueName in Cfg.GetValueNames(tmpkey2))
                        {
                            float printLength = float.Parse(valueName);
                            int time = Cfg.GetInt(tmpkey2, valueName, 0);
                            tmp.Add(printLength, time);
                        }
                    }
                    tmp.Add(float.MaxValue, defaultTime); // this should ensure there is always something

                    foreach (string destinationid in subkeyName.Split(new char[] { ',' }))
                    {
                        Times[destinationid] = tmp;
                    }
                }
            }
        }

        private static int FindTime(string dest, float printLength)
        {
            int rtn = 0;
            if (Times.ContainsKey(dest))
            {
                SortedList<float, int> PrintLengths = Times[dest];
                rtn = PrintLengths.First(kvp => kvp.Key >= printLength).Value;
            }

            Log.LogDebug("FindTime({0},{1}) returning {2}", dest, printLength, rtn);
            return rtn;
        }
    }
}
