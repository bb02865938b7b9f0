/*
 * Checks the configuration for destinations and products recorded as disabled, separately for the
 * host side and the APEX side, and reapplies those settings by writing enable flags onto rows of a
 * product-destination business-object collection. The public entry points are
 * AreProductsDeactivated and ReapplyDeactivatedProducts. Reapplying walks each side's Destinations
 * values and Products subkeys, then calls DeactivateDestination or EnableProduct. EnableProduct
 * also follows a product override mapping read from configuration and repeats the update for the
 * overriding id. The business-object factory and the collection are created lazily on first use
 * and cached for the helper's lifetime, and most failures are logged rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;


using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.PM.AppObjects
{
    public class KPKProductDeactivationHelper
    {
        public KPKProductDeactivationHelper()
        {
            // EnableProduct's host branch uses this tier list as a filter: only rows whose tier is
            // null or matches one of these exact strings get their isenabled column changed. This
            // list replaces the empty list assigned by the field initializer.
            _SPSTiers = new List<string>
            {   
                "TierBTC",
                "TierBTC2",
                "TierBTC5",
                "TierServicePrint1",
                "TierServicePrint2",
                "TierServicePrint3",
                "TierServicePrint4",
                "TierServicePrint5",
                "TierServicePrint6",
                "RETAILER.MKMM@PrintPlace",
                "RETAILER.MKMT@PrintPlace",
                "TierF (Scanned/Thermal)",
                "TierI (Internet)",
                "TierK (Scanned/Thermal/BTC)",
                "TierL (Internet/BTC)",
                "TierR (Scanned/Thermal/BTC5)",
                "TierR2 (Scanned/Thermal/BTC2)",
                "TierRBC",
                "TierRBC/BTC",
                "TierRBC/BTC2",
                "TierRBC/BTC5" 
            };

        }

        #region public members
        /// <summary>
        /// True when either side has at least one value equal to "disabled". The APEX side (false)
        /// is checked first, and because of the short-circuit ||, the host side is read only when
        /// APEX has nothing disabled.
        /// </summary>
        public bool AreProductsDeactivated
        {
            get
            {
                bool bRetVal = AreProductsDeactivatedBySystem(false);
                bRetVal = bRetVal || AreProductsDeactivatedBySystem(true);
                _log.LogInfo("AreProductsDeactivated returning {0}", bRetVal ? "true" : "false");
                return bRetVal;
            }
        }

        /// <summary>
        /// This check covers both sides at once. Each per-side call below checks its own side
        /// again, so a side with nothing disabled is skipped there.
        /// </summary>
        public void ReapplyDeactivatedProducts()
        {
            // Skip if there are no deactivated products.
            if (!AreProductsDeactivated)
                return;

            _log.LogInfo("Starting to re-aqpply deactivated products.");
            // The host side is reapplied before the APEX side.
            ReapplyDeactivatedProductsBySystem(true);
            ReapplyDeactivatedProductsBySystem(false);
        }
        #endregion

        #region protected/private members

        #region constants
        /// <summary>
        /// These keys are joined into paths. For example, the host destination values live under
        /// "DeactivateProductsCurrent\FromHost\Destinations\" and the APEX products under
        /// "DeactivateProductsCurrent\FromAPEX\Products\&lt;destination&gt;".
        /// </summary>
        private const string DEACTIVATE_CURRENT_KEY = "DeactivateProductsCurrent\\";
        private const string DESTINATIONS_KEY       = "Destinations\\";
        private const string PRODUCTS_KEY           = "Products\\";
        private const string FROMHOST_KEY           = "FromHost\\";
        private const string FROMAPEX_KEY           = "FromAPEX\\";
        #endregion

        private IBOFactory _BOFactory;
        private List<string> _SPSTiers  = new List<string>();

        /// <summary>
        /// Cached collection, loaded by whichever of GetProductsForDestination or EnableProduct
        /// runs first, and reused for all later filters.
        /// </summary>
        private IRowCollectionBase _pdColl;

        private LoggingHelper _log = new LoggingHelper("KPKProductDeactivationHelper");

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted filter literal, so O'Neil
        /// becomes O''Neil. A null value stays null, which the caller's string concatenation turns
        /// into an empty literal.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the distinct product ids whose rows match the destination, in first-seen order.
        /// On any exception it returns null instead of a partial list, so callers must handle a
        /// null result.
        /// </summary>
        public List<string> GetProductsForDestination(string strDestination)
        {
            List<string> lstOut = new List<string>();
            try
            {
                if (_pdColl == null)
                    _pdColl = (IRowCollectionBase)BOFactory.GetBO("ProductDestinationCollection", true);

                string filter = "Destination='" + EscapeFilterValue(strDestination) + "'";

                IRow[] rows = _pdColl.GetRows(false, filter);

                foreach (IRow row in rows)
                {
                    string strProd = (string)row["ProductId"];
                    // Removes duplicates when several rows, such as different tiers, carry the
                    // same product for this destination.
                    if (!lstOut.Contains(strProd))
                        lstOut.Add(strProd);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception while getting the list of products from the destination = {0}. {1}", strDestination, ex.ToString());
                lstOut = null;
            }

            return lstOut;
        }

        /// <summary>
        /// The host flag picks the column: host updates isenabled only on rows with a qualifying
        /// tier, while the non-host path updates IsBTCEnabled on every matching row. Both columns
        /// are written as the strings "true" or "false", and each row is saved right away with
        /// Update.
        /// </summary>
        public void EnableProduct(string strProduct, string strDestination, bool bEnable, bool bHost)
        {
            try
            {
                if (_pdColl == null)
                    _pdColl = (IRowCollectionBase)BOFactory.GetBO("ProductDestinationCollection", true);

                string filter = "ProductID='" + EscapeFilterValue(strProduct) + "' AND Destination='" + EscapeFilterValue(strDestination) + "'";
                if (bHost)
                {
                    IRow[] rows = _pdColl.GetRows(false, filter);

                    foreach (IRow row in rows)
                    {
                        string tier = (string)row["tier"];
                        if (tier == null || _SPSTiers.Contains(tier))
                        {
                            row["isenabled"] = bEnable ? "true" : "false";
                            row.Update();
                        }
                    }
                }
                else
                {
                    // Want to disable BTC products that the Retailer cannot see
                    IRow[] rows = _pdColl.GetRows(false, filter);
                    foreach (IRow row in rows)
                    {
                        row["IsBTCEnabled"] = bEnable ? "true" : "false";
                        row.Update();
                    }
                }

                // GetMappedProductID returns strProduct itself when no override matches, and then
                // no second call is made. When an override matches, the same enable state is
                // applied to the overriding product at the same destination.
                string strMapped = GetMappedProductID(strProduct, strDestination);
                if (!strMapped.Equals(strProduct))
                    EnableProduct(strMapped, strDestination, bEnable, bHost);
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception while updating the BO database with new deactivation configuration for destination = {0}, enabled = {1}, on system {2}. {3}", strProduct, bEnable.ToString(), bHost ? "Host/SPS" : "APEX", ex.ToString());
            }
        }

        /// <summary>
        /// Returns true at the first value equal to "disabled", checking destination-level values
        /// before per-destination product values. The comparison is exact and case-sensitive.
        /// bRetVal is never changed, so no match or a caught exception gives false.
        /// </summary>
        private bool AreProductsDeactivatedBySystem(bool bHost)
        {
            bool bRetVal = false;

            // Determine if there are any deactivated products.
            // Get a list of destinations and products that are currently deactivated.
            string strKey = bHost ? (DEACTIVATE_CURRENT_KEY + FROMHOST_KEY) : (DEACTIVATE_CURRENT_KEY + FROMAPEX_KEY);
            
            try
            {
                string[] valueNames = Cfg.GetValueNames(strKey + DESTINATIONS_KEY);
                foreach (string strName in valueNames)
                {
                    string strValue = Cfg.GetString(strKey + DESTINATIONS_KEY, strName);

                    if (strValue.Equals("disabled"))
                    {
                        return true;
                    }
                }

                // Under Products, each subkey is a destination name, and the value names inside it
                // are product ids.
                valueNames = Cfg.GetSubKeyNames(strKey + PRODUCTS_KEY);
                foreach (string strDest in valueNames)
                {
                    string[] valueNames1 = Cfg.GetValueNames(strKey + PRODUCTS_KEY + strDest);
                    foreach (string strName in valueNames1)
                    {
                        string strValue = Cfg.GetString(strKey + PRODUCTS_KEY + strDest, strName);

                        if (strValue.Equals("disabled"))
                        {
                            // Found a deactivated product.
                            return true;
                        }
                    } 
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while determining whether or not any products are currently deactivated on the {0}. {1}", bHost ? "Host/SPS" : "APEX", ex.ToString());
            }

            return bRetVal;
        }

        /// <summary>
        /// Replays the stored state for one side: a disabled destination turns off every product
        /// row for that destination, while a disabled product entry turns off only that product
        /// there. Nothing here turns products back on.
        /// </summary>
        private void ReapplyDeactivatedProductsBySystem(bool bHost)
        {
            if (!AreProductsDeactivatedBySystem(bHost))
                return;

            // Skip if there are no deactivated products.

            string strKey = bHost ? (DEACTIVATE_CURRENT_KEY + FROMHOST_KEY) : (DEACTIVATE_CURRENT_KEY + FROMAPEX_KEY);
                
            try
            {
                string[] valueNames = Cfg.GetValueNames(strKey + DESTINATIONS_KEY);
                foreach (string strName in valueNames)
                {
                    string strValue = Cfg.GetString(strKey + DESTINATIONS_KEY, strName);

                    if (strValue.Equals("disabled"))
                    {
                        // The value name under Destinations is the destination itself.
                        DeactivateDestination(strName, bHost);
                    }
                }

                valueNames = Cfg.GetSubKeyNames(strKey + PRODUCTS_KEY);
                foreach (string strDest in valueNames)
                {
                    string[] valueNames1 = Cfg.GetValueNames(strKey + PRODUCTS_KEY + strDest);
                    foreach (string strName in valueNames1)
                    {
                        string strValue = Cfg.GetString(strKey + PRODUCTS_KEY + strDest, strName);

                        if (strValue.Equals("disabled"))
                        {
                            // Found a deactivated product, disable product since attempting to deactivate,
                            // but use stored confiiguration settings.
                            EnableProduct(strName, strDest, false, bHost);
                        }
                    } 
                }

    
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception occurred while re-applying deactivate products on {0}. {1}", bHost ? "Host" : "APEX", ex.ToString());
            }
        }

        /// <summary>
        /// Returns false only when an exception reaches this catch. That includes
        /// GetProductsForDestination returning null, which makes the foreach throw
        /// NullReferenceException. Otherwise it returns true, even if individual EnableProduct
        /// calls logged errors.
        /// </summary>
        private bool DeactivateDestination(string strDestination, bool bHost)
        {
            bool bRet = true;
            string strKey = bHost ? (DEACTIVATE_CURRENT_KEY + FROMHOST_KEY) : (DEACTIVATE_CURRENT_KEY + FROMAPEX_KEY);
            try
            {
                List<string> lstProducts = GetProductsForDestination(strDestination);
                foreach (string strProduct in lstProducts)
                {
                    EnableProduct(strProduct, strDestination, false, bHost);
                }
            }
            catch (Exception ex)
            {
                _log.LogErr("Exception while updating the BO database with new deactivation configuration for destination = {0}. {1}", strDestination, ex.ToString());
                return false;
            }

            return bRet;
        }

        /// <summary>
        /// This function takes an product id in question and returns the id of 
        /// the product it is overriden with or itself if the product is not overriden
        /// </summary>
        /// <param name="strOrigProduct">Product ID in question</param>
        /// <param name="strDestination">Destination of product in question</param>
        /// <returns>Mapped Product ID or original Product ID</returns>
        private string GetMappedProductID(string strOrigProduct, string strDestination)
        {
            // Each subkey under ProductOverrides names an overriding product, and its
            // ProductOverride and Destination values name the product and destination it replaces.
            // For example, subkey "P2" with ProductOverride "P1" and Destination "D" makes
            // ("P1","D") map to "P2". The loop does not stop early, so the last matching subkey
            // wins.
            string strMappedProduct = strOrigProduct;
            try
            {
                // Check to see if there is an override for the product on the host 
                // if so we need to work on that product too
                string strKey = @"Net2RetailDynamic\ProductCatalog\ProductOverrides\";

                if (Cfg.KeyExists(strKey))
                {
                    string[] productIDs = Cfg.GetSubKeyNames(strKey);
                    foreach (string s in productIDs)
                    {
                        string strOverride = Cfg.GetString(strKey + s, "ProductOverride");
                        string strDest = Cfg.GetString(strKey + s, "Destination");

                        if (strOverride.Equals(strOrigProduct) && strDest.Equals(strDestination))
                        {
                            strMappedProduct = s;
                            _log.LogInfo("The product with productID {0} is mapped to {1} based on Net2Retail configuration.", strMappedProduct, strOrigProduct);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // After an exception, the method returns whatever was assigned before the failure:
                // the original id or an earlier match.
                _log.LogErr("Exception occurred while mapping the product id {0}. {1}", strOrigProduct, ex.ToString());
            }

            return strMappedProduct;
        }

        /// <summary>
        /// Creates the factory on first access and caches it. If construction throws, the field
        /// stays null and the next access tries again, while a caller using the null result fails
        /// inside its own try block.
        /// </summary>
        private IBOFactory BOFactory
        {
            get
            {
                if (_BOFactory != null)
                    return _BOFactory;

                try
                {
                    _BOFactory = new BOFactory();
                    if (_BOFactory == null)
                    {
                        _log.LogErr("Couldn't create the BO factory!");
                        _BOFactory = null;            
                    }
                }
                catch (Exception ex)
                {
                    _log.LogErr("Exception occurred while initializing the BO factory. {0}", ex.ToString());
                    _BOFactory = null;
                }

                return _BOFactory;
            }
        }
        #endregion
    }
}
