/*
 * Sets up a thumbnail selection form for promotional products, with editing, enlargements and
 * favorites switched off. CreateBatchInformation reads media type, destination, product and
 * category lists from State and uses them to filter the product catalogue into
 * _currentProductList. It then records the current product as the default product and returns a
 * batch built around that product ID.
 */
using System;
using System.Collections;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;

namespace Velneto.PM.Views.Preview
{
    [CLSCompliant(false)]
    public class FormPromoSelectTN6Controller : FormBatchSelectTN6Controller
    {
        protected ProductSelectionList _currentProductList = null;
        protected string[]      _categories = null;
        protected string[]      _products = null;

        public FormPromoSelectTN6Controller(Navigator navigator)
            : base(navigator)
        {
        }
        /// <summary>
        /// Each enlargement-related member below reports disabled or empty, including a null
        /// product ID for any favorite index.
        /// </summary>
        public override bool ShowEditsButton { get { return false; } }

        public override bool EnlargementsEnabled { get { return false; } }
        public override bool ShowQuickEnlargementButton()
        {
            return false;
        }
        public override int FavoriteEnlargementCount { get { return 0; } }
        public override string GetFavoriteEnlargementProductID(int enlargementIndex)
        {
            return null;
        }

        protected override BatchInformation CreateBatchInformation()
        {
            string mediaType = null;
            // see if we need to specify a media type
            if (State.Contains("media-type"))
            {
                mediaType = State["media-type"].ToString();
            }

            // get the list of available products
            Hashtable criteria = new Hashtable(1);
            if (mediaType != null)
            {
                criteria.Add(eDestinationProperty.MediaType, mediaType);
            }

            String destination = (String)State["Destination"];
            // A missing Destination becomes an empty string, so the Equals call below is not made
            // on null and the switch takes its default case.
            if (destination == null)
            {
                destination = "";
            }
            if (destination.Equals("BehindTheCounterThermal"))
            {
                criteria.Add(eDestinationProperty.BehindTheCounter, "true");
            }

            // get "Products" from menu item XML tag
            try
            {
                // The current product ID text is removed before splitting. For example, "A,B,C"
                // with current product "B" gives "A,,C" and the entries A, empty and C. If
                // Products or CURRENTPRODUCTID is missing, the call throws and _products becomes
                // null.
                _products = ((string)State["Products"]).Replace(State["CURRENTPRODUCTID"].ToString(), "").Split(',');
            }
            catch
            {
                _products = null;
            }

            // get "Categories" from menu item XML tag
            try
            {
                _categories = ((string)State["categories"]).Split(',');
            }
            catch
            {
                // Without a usable categories entry, the search falls back to one standard print
                // products category.
                _categories = new string[] { "ProdCat_StandardPrintProducts" };
            }

            switch ( destination )
            {
                case "BehindTheCounterThermal" :
                    string[] destArray;
                    // Only the thermal destination limits the search to the destinations enabled
                    // for thermal media on the DPS slot; every other destination passes null
                    // there.
                    DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.thermal, MultiheadHelper.DPSSlot, out destArray);
                    _currentProductList = Velneto.RetailPlatform.ProductSupport.ProductSupportMgr.Mgr.GetProducts(_categories, null, null, null, 0, destArray, criteria, _products, true);
                    break;
                default:
                    _currentProductList = Velneto.RetailPlatform.ProductSupport.ProductSupportMgr.Mgr.GetProducts(_categories, null, null, null, 0, null, criteria, _products, true);
                    break;
            }

            // CURRENTPRODUCTID must be present here, because unlike the Products lookup above, a
            // missing value is not caught.
            State["default-product"] = State["CURRENTPRODUCTID"].ToString();
            return new BatchInformation(State, State["CURRENTPRODUCTID"].ToString(), true);
        }
    }
}
