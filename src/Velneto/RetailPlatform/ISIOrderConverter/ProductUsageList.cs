using System;
using System.Collections.Generic;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
    /// <summary>
    /// This class is very much like RetailPlatform.OrderConverter.GetProductUsages,
    /// but it differs in that it provides an on-demand lookup rather than
    /// bulk loading, and it doesn't require pre-configuration of what product
    /// usages are needed (but this class assumes that the product info 
    /// is static (for example, all product infos/business objects were
    /// generated from some process and then loaded up)).
    /// </summary>
    public class ProductUsageList
    {
        private Dictionary<string, string> mUsageValues;
        private IBOFactory mBOFactory;
        private IRowCollectionBase mProductInfos;
        private LoggingHelper mLog;

        public ProductUsageList(LoggingHelper log)
        {
            mLog = log;
            mUsageValues = new Dictionary<string, string>();
        }

        /// <summary>
        /// Given a product identifier, return the string associated with product usages program.
        /// </summary>
        /// <param name="productIdentifier">An RP-side product identifier</param>
        /// <returns>The string of comma-separated product usages that is associated with the
        /// product within the underlying ProductInfos business objects, or null if the
        /// product usage cannot be found</returns>
        public string GetProductUsage(string productIdentifier)
        {
            if (productIdentifier == null)
            {
                Log.LogErr("Null product identifier passed to ProductUsageList.GetProductUsage");
                return null;
            }
            if (mUsageValues.ContainsKey(productIdentifier))
            {
                return mUsageValues[productIdentifier];
            }
            string prodUsageVal = FindProductUsage(productIdentifier);
            mUsageValues[productIdentifier] = prodUsageVal;
            return prodUsageVal;
        }

        private string FindProductUsage(string productIdentifier)
        {
            try
            {
                if (mBOFactory == null)
                {
                    mBOFactory = new BOFactory();
                }
                if (mProductInfos == null)
                {
                    mProductInfos = (IRowCollectionBase)mBOFactory.GetBO("ProductInfoCollection");
                }
                string filter = "ProductIdentifier = '" + productIdentifier.Replace("'", "''") + "'";
                IRow[] rows = mProductInfos.GetRows(true, filter);
                if (rows == null || rows.Length == 0)
                {
                    Log.LogErr("ProductUsageList.FindProductUsage did not find a ProductInfo business object for ProductIdentifier = \"{0}\"",
                        productIdentifier);
                }
                else
                {
                    if (rows.Length > 1)
                    {
                        Log.LogWarn("ProductUsageList.FindProductUsage found {0} ProductInfo business objects for ProductIdentifier = \"{1}\"",
                            rows.Length, productIdentifier);
                    }
                    object prodUsage = rows[0]["productusage"];
                    if (prodUsage == null || Convert.IsDBNull(prodUsage))
                    {
                        return "";
                    }
                    string val = prodUsage as string;
                    if (val == null)
                    {
                        Log.LogErr("ProductUsage value for product identifier \"{0}\" is not a string",productIdentifier);
                    }
                    return val;
                }
            }
            catch (Exception e)
            {
                Log.LogErr("Exception in ProductUsageList.FindProductUsage(\"{0}\"): {1}", productIdentifier, e.ToString());
            }
            return null;
        }

        private LoggingHelper Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = new LoggingHelper("ISIOrderConverter");
                }
                return mLog;
            }
        }
    }
}
