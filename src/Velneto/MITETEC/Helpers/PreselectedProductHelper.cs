/*
 * Reads product identifiers from a UI process State bag and turns them into display text.
 * GetDefaultProductID takes the first of four keys present, in a fixed priority order.
 * GetProductInfo passes that ID through MediaSupport to get a metric-or-English key and then its
 * text string. The last method returns the current product only when a state flag says the user
 * had no print size choices.
 */
using System;
using Velneto.RetailPlatform.Config;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.MITETEC.Helpers
{
    public class PreselectedProductHelper
    {
        /// <summary>
        /// State key whose value is read as a bool flag.
        /// </summary>
        public static readonly string USER_HAD_PRINT_SIZE_CHOICES = "UserHadPrintSizeChoices";

        /// <summary>
        /// Returns null when state is null or none of the keys exist; earlier keys win, so with
        /// both PreselectedProduct and CURRENTPRODUCTID set, PreselectedProduct is returned.
        /// </summary>
        public static string GetDefaultProductID(State state)
        {
            string defaultProduct = null;
            if (state != null)
            {
                if (state.Contains("PreselectedProduct"))
                {
                    defaultProduct = (string)state["PreselectedProduct"];
                }
                else if (state.Contains("PreselectedCuratedProduct"))
                {
                    defaultProduct = (string)state["PreselectedCuratedProduct"];
                }
                else if (state.Contains("CURRENTPRODUCTID"))
                {
                    defaultProduct = (string)state["CURRENTPRODUCTID"];
                }
                else if (state.Contains("default-product"))
                {
                    defaultProduct = (string)state["default-product"];
                }
            }

            return defaultProduct;
        }

        public static string GetProductInfo(State state)
        {
            string strProductInfo = null;

            if (state != null)
            {
                string id_product = GetDefaultProductID(state);
                // A null or empty ID skips both MediaSupport lookups, leaving the result null.
                if (!String.IsNullOrEmpty(id_product))
                {
                    // the state each time gets the english ID.
                    string englishID = MediaSupport.Instance.GetMetricOrEnglishKey(id_product);
                    strProductInfo = MediaSupport.Instance.GetTextString(englishID);
                }
            }

            return strProductInfo;
        }

        /// <summary>
        /// Returns an empty string, not null, when the flag is absent or true; unlike the methods
        /// above, state is not null-checked.
        /// </summary>
        public static string GetCurrentProductIdIfUserHadNoPrintSizeChoice(State state)
        {
            string productId = "";

            //The next lines react to the occurance that the user just set the product id in the uploader whithout touching the choice product screen :
            if (state.Contains(USER_HAD_PRINT_SIZE_CHOICES)
                && !(bool)state[USER_HAD_PRINT_SIZE_CHOICES])
            {
                productId = (string)state["CURRENTPRODUCTID"];
            }

            return productId;
        }

    }
}
