using System;
using System.Collections;
using Velneto.RetailPlatform.ProductDefinitions;

namespace Velneto.RetailPlatform.Imaging.Transforms
{
    /// <summary>
    /// Retrieves information on how a give product maps to information needed for image processing
    /// </summary>
    internal class ProductDescriptions
    {
        #region methods
        /// <summary>
        /// This method returns a hashtable containing product information.  Product information
        /// includes:
        /// "MainHoleWidth" 
        /// "MainHoleHeight"
        /// "PageWidth"
        /// "PageHeight"
        /// "SpecFileName"
        /// </summary>
        /// <param name="productIdentifier"> an arbitrary value uniquely associating the value
        /// with a particular product template </param>
        /// <returns>an empty Hashtable if the requested productIdentifier was not found, a Hashtable
        /// containing the product attributes otherwise</returns>
        public static Hashtable Get(String productIdentifier)
        {
            lock (mLock)
            {
                Hashtable returnHash = new Hashtable();

                ProductDefinitions.ProductDefinitions.ProductDefinition pd
                = ProductDefinitions.ProductDefinitions.GetDefinition(productIdentifier);

                if (pd != null)
                {
                    returnHash["MainHoleWidth"] = pd.MainHoleWidth;
                    returnHash["MainHoleHeight"] = pd.MainHoleHeight;
                    returnHash["PageWidth"] = pd.PageWidth;
                    returnHash["PageHeight"] = pd.PageHeight;
                    returnHash["SpecFileName"] = pd.CtsFileName;
                }
                return returnHash;
            }
        }
        #endregion

        #region private class
        private class Lock { };
        private static Lock mLock = new Lock();
        #endregion
    }
}
