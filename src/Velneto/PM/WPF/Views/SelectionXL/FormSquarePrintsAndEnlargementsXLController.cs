/*
 * Backs the square prints and enlargements selection screen. The favorite-size getters choose a
 * settings source from the "media-type" and "output-immediacy" entries in State. SetupProductList
 * builds its own list only when immediacy is "btc-lab" and otherwise defers to the base class. On
 * that path it queries the square standard print category for lab media, attaches enabled lab
 * destinations, sets each item's service level from the lab settings, and rebuilds
 * ProductSizesList keyed by product ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Velneto.PM.AppObjects;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    public class FormSquarePrintsAndEnlargementsXLController : FormPrintsAndEnlargementsXLController
    {
        /// <summary>
        /// Holds the single category queried on the btc-lab path; it is recreated on each such call
        /// to SetupProductList.
        /// </summary>
        private List<string> sCategories = null;
        public FormSquarePrintsAndEnlargementsXLController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator) { }

        public override string FavoriteSize1
        {
            get
            {
                String favoriteSize1 = null;

                // Matching is a case-insensitive substring test, checked as thermal, then lab,
                // then hub, so a media value containing both "thermal" and "lab" takes the thermal
                // branch. A thermal media type with no immediacy entry leaves the result null. Any
                // exception, such as a non-string State value failing the cast, is swallowed and
                // also yields null.
                try
                {
                    string media = (string)State["media-type"];
                    if (media != null)
                    {
                        if (media.ToLower().IndexOf("thermal") >= 0)
                        {
                            string immediacy = (string)State["output-immediacy"];
                            if (immediacy != null)
                            {
                                // Thermal output whose immediacy contains "btc" reads the BTC
                                // thermal favorite; any other immediacy reads the plain thermal
                                // settings.
                                if (immediacy.ToLower().IndexOf("btc") >= 0)
                                {
                                    favoriteSize1 = BtcSettings.Instance.ThermalSquarePrintProductsSizeFavorite1;
                                }
                                else
                                {
                                    favoriteSize1 = ThermalSettings.Instance.SquarePrintProductsSizeFavorite1;
                                }
                            }
                        }
                        else if (media.ToLower().IndexOf("lab") >= 0)
                        {
                            favoriteSize1 = LabSettings.Instance.SquarePrintProductsSizeFavorite1;
                        }
                        else if (media.ToLower().IndexOf("hub") >= 0)
                        {
                            favoriteSize1 = HubSettings.Instance.SquarePrintProductsSizeFavorite1;
                        }
                    }
                }
                catch
                {

                }

                // A configured value of "none", in any letter case, means no favorite and becomes
                // null.
                if (favoriteSize1 != null && favoriteSize1.ToLower().Equals("none"))
                {
                    favoriteSize1 = null;
                }
                // Each read overwrites the backing field, so a value stored through the setter
                // lasts only until the next get recomputes it from settings.
                _favOneProductID = favoriteSize1;

                return _favOneProductID;
            }
            set
            {
                _favOneProductID = value;
                RaisePropertyChanged("FavoriteSize1");
            }
        }

        public override string FavoriteSize2
        {
            get
            {
                // Follows the same selection rules as FavoriteSize1, reading the second favorite
                // from each settings source.
                String favoriteSize2 = null;
                try
                {
                    string media = (string)State["media-type"];
                    if (media != null)
                    {
                        if (media.ToLower().IndexOf("thermal") >= 0)
                        {
                            string immediacy = (string)State["output-immediacy"];
                            if (immediacy != null)
                            {
                                if (immediacy.ToLower().IndexOf("btc") >= 0)
                                {
                                    favoriteSize2 = BtcSettings.Instance.ThermalSquarePrintProductsSizeFavorite2;
                                }
                                else
                                {
                                    favoriteSize2 = ThermalSettings.Instance.SquarePrintProductsSizeFavorite2;
                                }
                            }
                        }
                        else if (media.ToLower().IndexOf("lab") >= 0)
                        {
                            favoriteSize2 = LabSettings.Instance.SquarePrintProductsSizeFavorite2;
                        }
                        else if (media.ToLower().IndexOf("hub") >= 0)
                        {
                            favoriteSize2 = HubSettings.Instance.SquarePrintProductsSizeFavorite2;
                        }
                    }
                }
                catch
                {

                }

                // Maps "none" to null as in FavoriteSize1; the recomputed value then replaces
                // whatever the setter last stored.
                if (favoriteSize2 != null && favoriteSize2.ToLower().Equals("none"))
                {
                    favoriteSize2 = null;
                }
                _favTwoProductID = favoriteSize2;

                return _favTwoProductID;
            }
            set
            {
                _favTwoProductID = value;
                RaisePropertyChanged("FavoriteSize2");
            }
        }

        public override bool EnlargementsEnabled
        {
            get
            {
                // Enlargements are enabled for this screen regardless of State.
                return true;
            }
        }

        public override string AdvertisingImagePath
        {
            get
            {
                return MediaSupport.Instance.GetBitmapPath("SquarePrintsAndEnlargements.AdvertisingImage");
            }
        }
        protected override void SetupProductList()
        {

            // Exact, case-sensitive comparison, unlike the substring tests in the getters;
            // "BTC-Lab" or null would take the base path.
            if ((string)State["output-immediacy"] != "btc-lab")
            {
                base.SetupProductList();
                return;
            }

            sCategories = new List<string>();
            sCategories.Add("ProdCat_SquareStandardPrintProducts");


            string[] crit = null;
            string query = null;

            string[] ExcludeIDs = null;
            // Restricts the product query to lab media, matching the lab destinations fetched
            // below.
            Hashtable UserDestinationAttributes = new Hashtable(1);
            UserDestinationAttributes.Add(eDestinationProperty.MediaType, eMediaType.lab);
            ProductSelectionList psl = ProductSupportMgr.Mgr.GetProducts(sCategories.ToArray(), null, query, null, 0, (string[])null, UserDestinationAttributes, ExcludeIDs, true);
            //Populate Destination
            crit = null;
            // Fills crit with the selection criteria for enabled lab destinations, which
            // PopulateProductDestination then uses to assign each product's destination.
            DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(eMediaType.lab, out crit);
            ProductSupportMgr.Mgr.PopulateProductDestination(psl, crit);
            
            if (psl != null && psl.Count > 0)
            {
                foreach (ProductSelectionItem item in psl)
                {
                    // "One Hour Service" gives level 3; every other value, including unrecognized
                    // text, gives 5. The setting is read again for each item.
                    switch (LabSettings.Instance.LabOptionTypeOfService)
                    {
                        case "One Hour Service":
                            item.ServiceLevel = 3;
                            break;

                        case "Next Day Service":
                            item.ServiceLevel = 5;
                            break;

                        case "Pick Up Later":
                            item.ServiceLevel = 5;
                            break;

                        default:
                            item.ServiceLevel = 5;
                            break;
                    }
                }
            }

            // An empty query result leaves an empty list rather than reusing the previous one.
            _currentProductList = new ProductSelectionList();
            if (psl.Count > 0)
            {
                _currentProductList = psl;
            }

            // Replaced wholesale on each call. Dictionary.Add throws ArgumentException if two
            // items share a ProductID.
            ProductSizesList = new Dictionary<string, MoreSizesProductModel>();

            foreach (ProductSelectionItem item in _currentProductList)
            {
                MoreSizesProductModel productSyzeModel = new MoreSizesProductModel();
                productSyzeModel.ProductTextKey = item.ProductID;
                productSyzeModel.Destination = item.Destination;
                productSyzeModel.ServiceLevel = item.ServiceLevel;
                // A product counts as a poster only if its ID appears in PosterList.
                productSyzeModel.IsPoster = PosterList.Contains(item.ProductID);
                ProductSizesList.Add(item.ProductID, productSyzeModel);
            }            
        }
    }
}
