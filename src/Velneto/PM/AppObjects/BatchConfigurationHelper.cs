/*
 * Chooses print-enlargement settings by media type. Each method lowercases its media-type string,
 * tests it for "thermal", then "hub", and sometimes "cd", falls back to lab, and reads the
 * matching singleton settings object. Thermal requests are split further into behind-the-counter
 * or standard thermal, using the same outputImmediacy/btcDestination test each time. Thermal
 * favorite sizes are checked against the product list for the enabled thermal destinations, and
 * can also be priced through the supplied PricingHelper. The favorite-size methods return a stored
 * or resolved value of "none" as null.
 */
using System;

namespace Velneto.PM.AppObjects
{
    public class BatchConfigurationHelper
    {
        public  BatchConfigurationHelper() { }

        /// <summary>
        /// The order of the tests matters: "thermal" is tested first, so a value such as
        /// "hub-thermal" uses thermal settings. "cd" must match the whole string and returns false,
        /// and anything else without "hub" falls to lab. All the strings must be non-null, except
        /// btcDestination, which is only read when outputImmediacy contains "btc".
        /// </summary>
        public bool GetEnlargementsAreEnabled(string enlargementMediaType, string outputImmediacy, string btcDestination)
        {
            if (enlargementMediaType.ToLower().IndexOf("thermal") >= 0)
            {
                // if output destination == thermal and destination code == standard (hardcoded presumption that btc = standard), then call to BTC else call to standard.
                if (outputImmediacy.ToLower().Equals("btc-thermal") || (outputImmediacy.ToLower().IndexOf("btc") >= 0 && btcDestination.ToLower() == "btcthermal"))
                {
                    // For example, outputImmediacy "BTC-Lab" with btcDestination "BtcThermal"
                    // lowercases to "btc-lab" and "btcthermal", so this behind-the-counter setting
                    // is read.
                    return BtcSettings.Instance.PrintProductsStandardBatchEnlargementEnabled;
                }
                else
                {
                    return ThermalSettings.Instance.PrintProductsStandardBatchEnlargementEnabled;
                }

            }

            if (enlargementMediaType.ToLower().Equals("cd"))
            {
                return false;
            }

            if (enlargementMediaType.ToLower().IndexOf("hub") >= 0)
            {
                return HubSettings.Instance.PrintProductsStandardBatchEnlargementEnabled;
            }
            else
            {
                return LabSettings.Instance.PrintProductsStandardBatchEnlargementEnabled;
            }
        }

        #region ReverseFullSheetVolume
        /// <summary>
        /// Returns the lowercased input, with two exceptions: an exact "cd" becomes upper-case
        /// "CD", and every "lab" occurrence is swapped for the lowercased lab batch enlargement
        /// setting. For example, with that setting "Thermal", input "Lab" returns "thermal".
        /// </summary>
        public string GetEnlargementsMediaType(string defaultMediaType)
        {
            string mediaType = defaultMediaType.ToLower();

            //MenuItem.cd-option=CD
            if (mediaType.Equals("cd"))
            {
                // returns "CD"
                         mediaType = "CD";
            }
            else if (mediaType.IndexOf("lab") >= 0)
            {
                string newMediaType = LabSettings.Instance.PrintProductsStandardBatchEnlargement.ToLower();
                mediaType = mediaType.Replace("lab", newMediaType);
            }


            return mediaType;
        }
        #endregion ReverseFullSheetVolume


        #region Thermal, Standard BTC Enlargements and 4x6 Print Products menus.
        /// <summary>
        /// Uses the same thermal-then-hub-then-lab dispatch as the enabled check, but without the
        /// behind-the-counter split and with no special case for "cd", which falls through to lab.
        /// </summary>
        public string GetDefaultSize(string defaultMediaType)
        {
            if (defaultMediaType.ToLower().IndexOf("thermal") >= 0)
            {
                return ThermalSettings.Instance.PrintProductsStandardSizeDefault;
            }
            else if (defaultMediaType.ToLower().IndexOf("hub") >= 0)
            {
                return HubSettings.Instance.PrintProductsStandardSizeDefault;
            }
            else
            {
                return LabSettings.Instance.PrintProductsStandardSizeDefault;
            }
        }
        #endregion Thermal, Standard  and 4x6 Print Products menus.

        #region Square Print Enlargements (Thermal, Lab)
        /// <summary>
        /// Here the behind-the-counter choice comes from the caller's flag rather than from
        /// outputImmediacy/btcDestination, and it only affects thermal media.
        /// </summary>
        public string SquarePrintsGetDefaultSize(string defaultMediaType, bool isBTC)
        {
            if (defaultMediaType.ToLower().IndexOf("thermal") >= 0)
            {
                if (isBTC)
                {
                    return BtcSettings.Instance.ThermalSquarePrintProductsSizeDefault;
                }
                else
                {
                   return ThermalSettings.Instance.SquarePrintProductsSizeDefault;
                }
            }
            else if (defaultMediaType.ToLower().IndexOf("hub") >= 0)
            {
                return HubSettings.Instance.SquarePrintProductsSizeDefault;
            }
            else
            {
                return LabSettings.Instance.SquarePrintProductsSizeDefault;
            }
        }
        #endregion Square Print Products Menu

        #region Favorite size1s and size2s
        /// <summary>
        /// In this pricing overload, priceHelper must be non-null whenever the thermal path is
        /// taken and pricing is enabled, because it is then called to fill unitPrice.
        /// </summary>
        public string GetFavoriteSize1WithUnitPrice(string enlargementMediaType, string outputImmediacy, string btcDestination, out string unitPrice, PricingHelper priceHelper)
        {

            return GetFavoriteSize1(enlargementMediaType, outputImmediacy, btcDestination, true, out unitPrice, priceHelper);
        }

        /// <summary>
        /// This non-pricing overload discards unitPrice, so no PricingHelper is needed.
        /// </summary>
        public string GetFavoriteSize1(string enlargementMediaType, string outputImmediacy, string btcDestination)
        {
            string unitPrice = null;
            return GetFavoriteSize1(enlargementMediaType, outputImmediacy, btcDestination, false, out unitPrice, null);
        }

        /// <summary>
        /// Thermal favorites are replaced by the product ID found for the enabled thermal
        /// destinations, or by "none" when there is not exactly one match. unitPrice stays null for
        /// hub and lab, and becomes a price or "" for thermal.
        /// </summary>
        public string GetFavoriteSize1(string enlargementMediaType, string outputImmediacy, string btcDestination, bool getUnitPrice, out string unitPrice, PricingHelper priceHelper)
        {
            unitPrice = null;
            string result;
            // figure out what to put in the xml from the config values with conditionals based on media type,
     
            if (enlargementMediaType.ToLower().IndexOf("thermal") >= 0)
            {
                // if output destination == thermal and destination code == standard, then call to BTC else call to standard.
                if (outputImmediacy.ToLower().Equals("btc-thermal") || (outputImmediacy.ToLower().IndexOf("btc") >= 0 && btcDestination.ToLower() == "btcthermal"))
                {
                    result = BtcSettings.Instance.ThermalPrintProductsStandardSizeFavorite1;
                    // favorite may have been deleted from PSM
                    result = getFavoriteThermalProduct(result, true, getUnitPrice, out unitPrice, priceHelper);

                }
                else
                {
                    result = ThermalSettings.Instance.PrintProductsStandardSizeFavorite1;
                    // may have been deleted from PSM

                    result = getFavoriteThermalProduct(result, false, getUnitPrice, out unitPrice, priceHelper);

                }
            }
            else if (enlargementMediaType.ToLower().IndexOf("hub") >= 0)
            {
                result = HubSettings.Instance.PrintProductsStandardSizeFavorite1;

            }
            else
            {
                result = LabSettings.Instance.PrintProductsStandardSizeFavorite1;

            }
            // A "none" value, whether stored in settings or produced by the thermal lookup,
            // reaches callers as null; the comparison ignores case.
            if (result.ToLower().Equals("none"))
            {
                return null;
            }
            else
            {
                return result;
            }
        }

        public string GetFavoriteSize2(string enlargementMediaType, string outputImmediacy, string btcDestination)
        {
            string unitPrice = null;
            return GetFavoriteSize2(enlargementMediaType, outputImmediacy, btcDestination, false, out unitPrice, null);
        }

        /// <summary>
        /// Follows the same flow as GetFavoriteSize1, except that a thermal favorite already set to
        /// "none" skips the product lookup, so unitPrice then stays null rather than "".
        /// </summary>
        public string GetFavoriteSize2(string enlargementMediaType, string outputImmediacy, string btcDestination, bool getUnitPrice, out string unitPrice, PricingHelper priceHelper)
        {
            unitPrice = null;
            string result;
            if (enlargementMediaType.ToLower().IndexOf("thermal") >= 0)
            {
                // if output destination == thermal and destination code == standard, then call to BTC else call to standard.
                if (outputImmediacy.ToLower().Equals("btc-thermal") || (outputImmediacy.ToLower().IndexOf("btc") >= 0 && btcDestination.ToLower() == "btcthermal"))
                {
                    result = BtcSettings.Instance.ThermalPrintProductsStandardSizeFavorite2;
                    if (!result.ToLower().Equals("none"))
                    {
                        // favorite may have been deleted from PSM
                        result = getFavoriteThermalProduct(result, true, getUnitPrice, out unitPrice, priceHelper);

                    }
                }
                else
                {
                    result = ThermalSettings.Instance.PrintProductsStandardSizeFavorite2;
                    if (!result.ToLower().Equals("none"))
                    {
                        result = getFavoriteThermalProduct(result, false, getUnitPrice, out unitPrice, priceHelper);
                    }
                }
            }
            else if (enlargementMediaType.ToLower().IndexOf("hub") >= 0)
            {
                result = HubSettings.Instance.PrintProductsStandardSizeFavorite2;
            }
            else
            {
                result = LabSettings.Instance.PrintProductsStandardSizeFavorite2;

            }
            if (result.ToLower().Equals("none"))
            {
                return null;
            }
            else
            {
                return result;
            }
        }
        #endregion Favorite size1s and size2s

        #region Thermal Print Products Support
        //pass true to have it also return the unit price and pass the pricehelper. Otherwise, unitPrice will return as blank and priceHelper will be ignored.

        private string getFavoriteThermalProduct(string prodID, bool btc, bool getUnitPrice, out string unitPrice, PricingHelper priceHelper)
        {
            string[] thermalDest = null;
            Velneto.RetailPlatform.ProductSupport.ProductSelectionList products = null;
            // This property filter is passed to GetProducts: it always holds MediaType=thermal,
            // plus BehindTheCounter=true in the btc case.
            System.Collections.Hashtable properties = new System.Collections.Hashtable(1);
            string[] thermalProdID = null;

            string actualThermalProdID = "none";
            unitPrice = null;

            properties.Add(Velneto.RetailPlatform.DestinationSupport.eDestinationProperty.MediaType, "thermal");

            // The destinations differ by mode: behind-the-counter uses the enabled thermal
            // destinations for the DPS slot, and standard uses the enabled thermal destinations at
            // service level 1. The resulting array scopes both the product lookup and the price
            // lookup.
            if (btc)
            {
                properties.Add(Velneto.RetailPlatform.DestinationSupport.eDestinationProperty.BehindTheCounter, "true");
                Velneto.RetailPlatform.DestinationSupport.DestinationMgr.Mgr.GetEnabledDestinationsForMediaType("thermal", (int)Velneto.RetailPlatform.MultiheadHelper.MultiheadHelper.DPSSlot, out thermalDest);

            }
            else
            {
                Velneto.RetailPlatform.DestinationSupport.DestinationMgr.Mgr.GetEnabledThermalDestinationsByServiceLevel(out thermalDest, 1);
            }

            thermalProdID = new string[] { prodID };
            products = Velneto.RetailPlatform.ProductSupport.ProductSupportMgr.Mgr.GetProducts(null, null, null, null, 0, thermalDest, properties, thermalProdID, true);
            // Only a single unambiguous match is accepted. Zero or several matches, or a null
            // list, leave the "none" sentinel, so the caller returns null.
            if (products != null && products.Count == 1)
            {
                actualThermalProdID = products.Item(0).ProductID;
            }

            // The price is requested for the resolved ID, which may be "none" when the favorite
            // was not found.
            if (getUnitPrice && PricingHelper.PricingEnabled)
            {
                priceHelper.GetUnitPrice(actualThermalProdID, thermalDest, out unitPrice);
            }
            else
            {
                unitPrice = "";
            }

            return actualThermalProdID;
        }
        #endregion Thermal Print Products Support
    }
}
