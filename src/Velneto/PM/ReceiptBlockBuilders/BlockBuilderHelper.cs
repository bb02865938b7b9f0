using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.ReceiptBlockBuilders
{
    /// <summary>
    /// What the kiosk's receipt block builders share: the keys of the receipt's data (as the checkout puts them in),
    /// what the cart holds (products for a lab, a gifting partner, the hub or another station), and small helpers
    /// over the order's business objects.
    /// </summary>
    public class BlockBuilderHelper
    {
        public const string SHOPPING_CART_KEY = "shopping-cart";
        public const string PRICING_HELPER_KEY = "pricing-helper";
        public const string SESSION_STATE_KEY = "session-state";
        public const string CONTROLLER_STATE_KEY = "controller-state";
        public const string DATABASE_ORDER_ID = "database-orderid";
        public const string PCM_ORDERID = "pcm-orderid";
        public const string SAMPLE_RECEIPT = "SampleReceipt";
        public const string INCLUDE_LINEITEMBARCODE = "IncludeLineItemBarcode";
        public const string INCLUDE_ORDERTOTALBARCODE = "IncludeOrderTotalBarcode";
        public const string PAYATCOUNTER = "PayAtCounter";

        private readonly List<string> mDestinationMediaTypes = new List<string>();
        private readonly bool mExistsAPEXProducts;

        /// <summary>Looks at the destinations of the products of the receipt's cart (none: a receipt without a cart).</summary>
        public BlockBuilderHelper(Hashtable blockBuilderData)
        {
            IShoppingCart cart = blockBuilderData == null ? null : blockBuilderData[SHOPPING_CART_KEY] as IShoppingCart;
            if (cart == null)
            {
                return;
            }
            foreach (string destination in Destinations(cart))
            {
                mDestinationMediaTypes.Add(DestinationMgr.Mgr.GetPropertyForDestination(destination, eDestinationProperty.MediaType.ToString()));
                if (!string.IsNullOrEmpty(DestinationMgr.Mgr.GetPropertyForDestination(destination, eDestinationProperty.SlotWhereFulfilled.ToString())))
                {
                    mExistsAPEXProducts = true;
                }
            }
        }

        /// <summary>Products that a lab fulfils.</summary>
        public bool ExistsLabProducts
        {
            get { return HasMediaType(eMediaType.lab); }
        }

        /// <summary>Products that a gifting partner fulfils.</summary>
        public bool ExistsGiftingProducts
        {
            get { return HasMediaType(eMediaType.gifting); }
        }

        /// <summary>Products that the hub fulfils.</summary>
        public bool ExistsHubProducts
        {
            get { return HasMediaType(eMediaType.Hub); }
        }

        /// <summary>Products fulfilled at another station (their destination names the slot that fulfils them).</summary>
        public bool ExistsAPEXProducts
        {
            get { return mExistsAPEXProducts; }
        }

        private bool HasMediaType(eMediaType mediaType)
        {
            return mDestinationMediaTypes.Exists(t => string.Equals(t, mediaType.ToString(), StringComparison.OrdinalIgnoreCase));
        }

        private static IEnumerable<string> Destinations(IShoppingCart cart)
        {
            List<string> destinations = new List<string>();
            for (int i = 0; i < cart.NumberOfProducts; i++)
            {
                IProductInfo item = cart[i];
                string destination = item == null ? null : item.ProductDestinationTag;
                if (!string.IsNullOrEmpty(destination) && !destinations.Contains(destination))
                {
                    destinations.Add(destination);
                }
            }
            return destinations;
        }

        /// <summary>The lab the cart's lab products go to (the destination of the first); null when none does.</summary>
        public static string GetLab(IShoppingCart cart)
        {
            foreach (string destination in Destinations(cart))
            {
                if (DestinationMgr.Mgr.IsEnabledLabDestination(destination))
                {
                    return destination;
                }
            }
            return null;
        }

        /// <summary>Whether the kiosk prices its orders.</summary>
        public static bool IsPricingEnabled()
        {
            return Velneto.PM.AppObjects.PricingHelper.PricingEnabled;
        }

        /// <summary>Whether a promised (pick-up) time was set: neither the smallest nor the largest date.</summary>
        public static bool IsValidEstimatedTime(DateTime time)
        {
            return time != DateTime.MinValue && time != DateTime.MaxValue;
        }

        /// <summary>A date (short or long form) with, if asked, its time (with or without seconds), in the kiosk's culture.</summary>
        public static string GetFormattedDateString(DateTime date, bool longDate, bool includeTime, bool includeSeconds)
        {
            string text = longDate ? date.ToLongDateString() : date.ToShortDateString();
            if (includeTime)
            {
                text += " " + (includeSeconds ? date.ToLongTimeString() : date.ToShortTimeString());
            }
            return text;
        }

        /// <summary>Whether the task that prints the receipt is the YesVideo application's.</summary>
        public static bool isYesVideoApp(State state)
        {
            return IsApp(state, "YesVideo");
        }

        /// <summary>Whether the task that prints the receipt is the film drop-off application's.</summary>
        public static bool isFilmDropOffapp(State state)
        {
            return IsApp(state, "FilmDropOff");
        }

        private static bool IsApp(State state, string appName)
        {
            return state != null && state.NavigationGraph != null
                && state.NavigationGraph.IndexOf(appName, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>The column <paramref name="column"/> of <paramref name="row"/> as a string; the default when it is empty or can't be read.</summary>
        public static string SafeGetString(IRow row, string column, string defaultValue)
        {
            try
            {
                object value = row == null ? null : row[column];
                return value == null || value is DBNull ? defaultValue : value.ToString();
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>The finishing instructions ("name: value") of the order's products, each once; null when there are none.</summary>
        public static ArrayList BOFinishingInstructions(IRow order)
        {
            ArrayList instructions = new ArrayList();
            IRowCollectionBase products = order == null ? null : order.GetChild("ProductCollection", false) as IRowCollectionBase;
            if (products != null)
            {
                foreach (IRow product in products.GetRows(false))
                {
                    IRowCollectionBase rows = product.GetChild("FinishingInstructionsCollection", false) as IRowCollectionBase;
                    if (rows == null)
                    {
                        continue;
                    }
                    foreach (IRow row in rows.GetRows(false))
                    {
                        string text = SafeGetString(row, "localizedName", string.Empty) + ": " + SafeGetString(row, "localizedValue", string.Empty);
                        if (!instructions.Contains(text))
                        {
                            instructions.Add(text);
                        }
                    }
                }
            }
            return instructions.Count == 0 ? null : instructions;
        }
    }
}
