/*
 * Builds the paper-type tiles of the XL paper selection screens from the task state. Setting
 * ControllerState fixes the service level and whether products must support asynchronous
 * destinations; these two values then steer GetDestinations, GetProducts and the title.
 * LoadProductData makes one tile per category that has products, or one per entry of a
 * category-product map sorted by paper surface, and prices each tile when pricing is on.
 * UpdateProductSelected writes the choice back into the state, and PaperSurfaceComparer orders the
 * category names by surface.
 */
using Velneto.MITETEC.Helpers;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.MainScreen;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.ProductSupport;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    public class PaperSelectionDataProvider : IPaperSelectionDataProvider
    {
        #region Members
        /// <summary>
        /// The service level passed to the product lookup and used for the title; only levels 3 to
        /// 6 have a title.
        /// </summary>
        protected int _serviceLevel;
        /// <summary>
        /// Set by the ControllerState setters; in this class it turns true for a service level
        /// above 1 unless output is hub. When true, it adds the asynchronous-destination filter and
        /// uses the DPS-slot destination lookup.
        /// </summary>
        protected bool _btcProducts;
        protected State _state;
        protected List<ProductModel> _productModelList;

        private LoggingHelper _logger = new LoggingHelper("PaperSelectionDataProvider");
        #endregion

        #region Constructor
        public PaperSelectionDataProvider()
        {
            return;
        }
        #endregion

        #region IPaperSelectionDataProvider

        /// <summary>
        /// Created on first read, so the getter never returns null.
        /// </summary>
        public List<ProductModel> ProductModelList
        {
            get
            {
                if (_productModelList == null)
                {
                    _productModelList = new List<ProductModel>();
                }
                return _productModelList;
            }
            private set
            {
                _productModelList = value;
            }
        }

        public virtual bool ShowBusy
        {
            get
            {
                return true;
            }
        }

        public virtual string Title
        {
            get
            {
                // Empty unless the service level is 3, 4, 5 or 6; see GetServiceLevelSubTitle.
                return GetServiceLevelSubTitle();
            }
        }

        public virtual string ProductText
        {
            get
            {
                return null;
            }
        }

        public virtual State ControllerState
        {
            get { return this._state; }

            set
            {
                this._state = value;

                // Without service-type, the service level and the asynchronous flag keep their
                // earlier values. The value must parse as an integer or Int32.Parse throws, and a
                // value of 1 is swapped for the multi-panel helper's level.
                if (_state.Contains("service-type"))
                {
                    _serviceLevel = Int32.Parse((string)value["service-type"].ToString());
                    if (_serviceLevel == 1)
                    {
                        _serviceLevel = MultiPanelHelper.GetServiceLevel();
                    }
                    //Check for Output Immediacy = HUB for MPP printing from a carousel
                    if (_state.Contains("output-immediacy") && _state["output-immediacy"].ToString().ToLower().Equals("hub"))
                    {
                        //If output immediacy is Hub, Service level gets overwritten to 6 (Multiday service level)
                        _serviceLevel = 6;
                    }
    
                    else if (_serviceLevel > 1)
                    {
                        // This is reached only when output is not hub, because hub output sets
                        // level 6 and leaves the flag as it was. Once the flag is true, this
                        // setter never sets it back to false.
                        _btcProducts = true;
                    }
                }
            }
        }

        public virtual void LoadProductData(string[] sCategories, string mediaTypes, ICommand selectCommand, string[] productIds = null)
        {
            // Null categories or media types leave the list as it is. The list is not cleared
            // first, so repeated loads add more tiles.
            if (sCategories == null || mediaTypes == null) return;
            // Holds the largest product count among the categories read so far, so the "limited
            // sizes" note depends on category order. For example, counts 10 then 4 give the second
            // tile the note (4 < 10/2 = 5), while counts 4 then 10 give neither tile the note,
            // because 4 < 4/2 is false.
            int maxProducts = 0;
            try
            {
                int index = 0;
                for (int i = 0; i < sCategories.Length; i++)
                {
                    // Each category is queried on its own so that each gets its own tile.
                    string[] categories = { sCategories[i] };

                    string[] destinations = GetDestinations(mediaTypes);
                    ProductSelectionList productSelectionList = GetProducts(categories, mediaTypes, destinations, productIds);

                    if (productSelectionList == null)
                    {
                        continue;
                    }

                    if (productSelectionList.Count > maxProducts)
                    {
                        maxProducts = productSelectionList.Count;
                    }

                    if (productSelectionList.Count > 0)
                    {
                        SetProducts(index, categories[0].ToString(), productSelectionList, selectCommand, maxProducts);
                        // Counts only the categories that produced a tile, so ProductIndex runs 0,
                        // 1, 2 over the tiles shown.
                        index++;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop, and tiles already added stay in the list.
                _logger.LogErr("Error loading data: " + ex.Message);
            }
        }

        public virtual void LoadProductData(Dictionary<string, ProductAttributes> categoryProductMap, ICommand selectCommand)
        {
            int index = 0;
            List<string> list = new List<string>(categoryProductMap.Keys);
            // Sorts the keys by paper surface, so for example {"MatteFauxCanvas", "Metallic",
            // "Poster"} becomes "Poster", "Metallic", "MatteFauxCanvas"; each key then gives one
            // tile in that order.
            list.Sort(new PaperSurfaceComparer());
            foreach (string category in list)
            {
                SetProducts(index, category, categoryProductMap[category], selectCommand);
                index++;
            }
        }        

        public void UnloadProductData()
        {
            if (ProductModelList != null)
            {
                ProductModelList.Clear();
            }
        }

        public virtual void UpdateProductSelected(ProductModel selectedProductModel)
        {
            if (ControllerState != null)
            {
                // ProductInfo is cast to string, so the tile must carry a string.
                // PanelPaperSelectionDataProvider's ControllerState setter reads back the
                // CurrentProductServiceLevel written here. With no state, nothing is written.
                ControllerState["CURRENTPRODUCTID"] = (string)selectedProductModel.ProductInfo;
                ControllerState["CurrentProductServiceLevel"] = selectedProductModel.ServiceLevel;
                _logger.LogDebug((string)selectedProductModel.ProductInfo + "  service level:  " + selectedProductModel.ServiceLevel);
            }
        }

        public ProductModel GetSelectedProduct()
        {
            // Returns null; the chosen product is recorded only in the state, through
            // UpdateProductSelected.
            return null;
        }
        #endregion

        #region methods
        public virtual string[] GetDestinations(string mediaTypes)
        {
            string[] destinations = null;

            // With asynchronous products on, the lookup asks for destinations enabled for the
            // media type on the multihead DPS slot; otherwise it asks for all destinations enabled
            // for the media type.
            if (_btcProducts)
            {
                DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(mediaTypes, (int)MultiheadHelper.DPSSlot, out destinations);
            }
            else
            {
                DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(mediaTypes, out destinations);
            }
            return destinations;
        }

        public virtual ProductSelectionList GetProducts(string[] sCategories, string mediaTypes, string[] des, string[] productIds)
        {
            ProductSelectionList productSelectionList = null;
            // With no destinations, no lookup is made and null is returned, which both
            // LoadProductData loops skip.
            if (des == null || des.Length == 0)
            {
                return productSelectionList;
            }

            Hashtable filters = new Hashtable();
            if (_btcProducts)
            {
                // The filters limit products to destinations of the media type and, for
                // asynchronous products, to destinations with asynchronous support.
                filters.Add(eDestinationProperty.AsyncDestinationPropertySupport, "true");
            }
            filters.Add(eDestinationProperty.MediaType, mediaTypes);

            productSelectionList = ProductSupportMgr.Mgr.GetProducts(
                sCategories, null, null, null, 0, des, filters, productIds, true, _serviceLevel);

            // Fills in each product's destination from des before the list is returned;
            // SetProducts reads the Destination of the first item.
            ProductSupportMgr.Mgr.PopulateProductDestination(productSelectionList, des);

            return productSelectionList;
        }

        protected virtual void SetProducts(int index, string sCategory, ProductSelectionList productSelectionList, ICommand selectCommand, int maxProductsCategory)
        {
            // Needs a non-empty list, because the first item gives the tile's destination, service
            // level and product ID. LoadProductData calls this only when Count is above 0.
            List<string> productids = new List<string>(productSelectionList.getProductIDs());
            string destination = productSelectionList.Item(0).Destination;

            // Determine starting price
            String priceText = "";
            if (PricingHelper.PricingEnabled)
            {
                // The starting price is looked up over all of the category's product IDs at the
                // first item's destination and level. Any non-empty result is wrapped in the
                // "starting at" text.
                priceText = AdditionalAppOptionsHelper.Instance.GetStartingPrice(productids, destination, productSelectionList.Item(0).ServiceLevel);
                if (priceText != null && priceText.Length > 0)
                    priceText = MediaSupport.Instance.GetTextStringSubst("Pricing.StartingAt", priceText);
            }

            string paperType = "PosterLP"; 
            // Metallic is checked before Repositionable, so a category naming both shows the
            // metallic paper; any other category shows the plain poster paper.
            if (sCategory.Contains("Metallic"))
            {
                paperType = "MetallicPosterLP";
            }
            else if (sCategory.Contains("Repositionable"))
            {
                paperType = "RepositionablePosterLP";
            }
                      
            string limitedSizesText = "";
            // If the number of products for the category are than the max number of products in the other categories, show limited sizes.
            if (productSelectionList.Count < (maxProductsCategory/2))
            {
                // Added when this category has fewer than half as many products as the largest
                // category read so far; the division is integer, so a maximum of 5 gives a limit
                // of 2.
                limitedSizesText = " Limited availability of sizes.";
            }

            ProductModel product = new ProductModel
            {
                ImageKey = "PAPERTYPE_" + paperType,
                NameText = limitedSizesText,
                SizeText = "PAPERTYPE_" + paperType,
                DescriptionText = paperType + "_marcom",
                ServiceLevel = productSelectionList.Item(0).ServiceLevel,
                ServiceLevelText = productSelectionList.Item(0).ServiceLevel.ToString(),
                PriceText = priceText,
                ProductInfo = productSelectionList.Item(0).ProductID,
                SelectProductCommand = selectCommand,
                ProductIndex = index,
                AutomationName = "Btn_" + paperType,
                Category = sCategory // used for preselect model in HF
            };

            ProductModelList.Add(product);
        }

        // Added for XP ORMatte
        protected virtual void SetProducts(int index, string category, ProductAttributes prodAttributes, ICommand selectCommand) 
        {
            // Determine starting price
            String priceText = "";

            string paperType = "PosterLP"; 
            if (category.Contains("Metallic"))
            {
                paperType = "MetallicPosterLP";
            }
            else if (category.Contains("Repositionable"))
            {
                paperType = "RepositionablePosterLP";
            }

            if (PricingHelper.PricingEnabled)
            {
                // Pull the price associated with the specific paper type category.
                // If not found try thermal
                bool priceIsStartingPrice = false;
                // Reads _state directly, so ControllerState must be set first. Hub output is
                // priced with "hub" as the destination, and other output with the paper type as
                // the destination.
                if (_state.Contains("output-immediacy") && _state["output-immediacy"].ToString().ToLower().Equals("hub"))
                {
                    //using xl price grid so the hub modifier would be applied.
                    //start price and hub modifier is true.
                    AdditionalAppOptionsHelper.Instance.GetPrice(prodAttributes.ProductID, "hub", prodAttributes.ServiceLevelValue, out priceText, out priceIsStartingPrice);
                }
                else
                {
                    AdditionalAppOptionsHelper.Instance.GetPrice(prodAttributes.ProductID, paperType, prodAttributes.ServiceLevelValue, out priceText, out priceIsStartingPrice);
                }

                if (String.IsNullOrEmpty(priceText))
                {
                    // Without a price, each enabled thermal destination is tried in turn until one
                    // gives a price.
                    string[] des = this.GetDestinations("thermal");
                    for (int i = 0; i < des.Length; i++)
                    {
                        AdditionalAppOptionsHelper.Instance.GetPrice(prodAttributes.ProductID, des[i], prodAttributes.ServiceLevelValue, out priceText, out priceIsStartingPrice);
                        if (!String.IsNullOrEmpty(priceText))
                        {
                            break;
                        }
                    }
                }

                // Unlike the list overload, the "starting at" text is used only when the lookup
                // marks the price as a starting price.
                if (!String.IsNullOrEmpty(priceText) && priceIsStartingPrice)
                {
                    priceText = MediaSupport.Instance.GetTextStringSubst("Pricing.StartingAt", priceText);
                }
            }
            // ServiceLevelText takes the attributes' tag instead of the number, and
            // LimitedSizesAvailable is false for these tiles.
            ProductModel product = new ProductModel
            {
                ImageKey = "PAPERTYPE_" + paperType,
                NameText = "",
                SizeText = "PAPERTYPE_" + paperType,
                DescriptionText = paperType + "_marcom",
                ServiceLevel = prodAttributes.ServiceLevelValue,
                ServiceLevelText = prodAttributes.ServiceLevelTag,
                PriceText = priceText, 
                ProductInfo = prodAttributes.ProductID,
                SelectProductCommand = selectCommand,
                ProductIndex = index,
                AutomationName = "Btn_" + paperType,
                Category = category,
                LimitedSizesAvailable = false
            };
            
            ProductModelList.Add(product);
        }

        protected string GetSizeText(string prodId)
        {
            return MediaSupport.Instance.GetMetricOrEnglishKey(prodId);
        }

        private string GetServiceLevelSubTitle()
        {
            string subTitle = "";
            // Level 3 gives one-hour, 4 same-day, 5 next-day and 6 multi-day. Any other level,
            // including 0 before any service-type has been read, gives an empty subtitle.
            switch (_serviceLevel)
            {
                case 3:
                    subTitle = MediaSupport.Instance.GetTextString("FormProductSelectionXL.OneHourService");
                    break;
                case 4:
                    subTitle = MediaSupport.Instance.GetTextString("FormProductSelectionXL.SameDayService");
                    break;
                case 5:
                    subTitle = MediaSupport.Instance.GetTextString("FormProductSelectionXL.NextDayService");
                    break;
                case 6:
                    subTitle = MediaSupport.Instance.GetTextString("FormProductSelectionXL.MultiDayService");
                    break;
                default:
                    subTitle = "";
                    break;
            }
            return subTitle;
        }
        #endregion
    }

    /// <summary>
    /// Orders paper category names by the surface words they contain: names with none of Metallic,
    /// Repositionable or Canvas come first, then Metallic, Repositionable, Canvas and FauxCanvas,
    /// with MatteFauxCanvas last. Names in the same group compare as equal.
    /// </summary>
    internal class PaperSurfaceComparer : IComparer<String>
    {
        public int Compare(String surfaceCat1, String surfaceCat2)
        {
            int value = 0;

            // Overlapping words are tested longest first: a name with MatteFauxCanvas also
            // contains FauxCanvas and Canvas, so the more specific test has to come first.
            if (surfaceCat1.Contains("Metallic"))
            {
                if (surfaceCat2.Contains("Metallic"))
                {
                    value = 0;
                }
                else if (surfaceCat2.Contains("Repositionable"))
                {
                    value = -1;
                }
                else if (surfaceCat2.Contains("MatteFauxCanvas"))
                {
                    value = -1;
                }
                else if (surfaceCat2.Contains("FauxCanvas"))
                {
                    value = -1;
                }
                else if (surfaceCat2.Contains("Canvas"))
                {
                    value = -1;
                }
                else
                {
                    // A name with no surface word sorts before Metallic.
                    value = 1;
                }
            }
            else if (surfaceCat1.Contains("Repositionable"))
            {
                if (surfaceCat2.Contains("Repositionable"))
                {
                    value = 0;
                }
                else if (surfaceCat2.Contains("Metallic"))
                {
                    value = 1;                
                }
                else if (surfaceCat2.Contains("MatteFauxCanvas"))
                {
                    value = -1;
                }
                else if (surfaceCat2.Contains("FauxCanvas"))
                {
                    value = -1;
                }
                else if (surfaceCat2.Contains("Canvas"))
                {
                    value = -1;
                }
                else
                {
                    value = 1;
                }
            }
            else if (surfaceCat1.Contains("MatteFauxCanvas"))
            {
                if (surfaceCat2.Contains("MatteFauxCanvas"))
                {
                    value = 0;
                }
                else if (surfaceCat2.Contains("FauxCanvas"))
                {
                    value = 1;
                }
                else if (surfaceCat2.Contains("Canvas"))
                {
                    value = 1;
                }
                else if (surfaceCat2.Contains("Metallic"))
                {
                    value = 1;
                }
                else if (surfaceCat2.Contains("Repositionable"))
                {
                    value = 1;
                }
                else
                {
                    value = 1;
                }
            }
            else if (surfaceCat1.Contains("FauxCanvas"))
            {
                if (surfaceCat2.Contains("MatteFauxCanvas"))
                {
                    value = -1;
                }
                else if (surfaceCat2.Contains("FauxCanvas"))
                {
                    value = 0;
                }
                else if (surfaceCat2.Contains("Canvas"))
                {
                    value = 1;
                }
                else if (surfaceCat2.Contains("Metallic"))
                {
                    value = 1;
                }
                else if (surfaceCat2.Contains("Repositionable"))
                {
                    value = 1;
                }
                else
                {
                    value = 1;
                }
            }
            else if (surfaceCat1.Contains("Canvas"))
            {
                if (surfaceCat2.Contains("MatteFauxCanvas"))
                {
                    value = -1;
                }
                else if (surfaceCat2.Contains("FauxCanvas"))
                {
                    value = -1;
                }
                else if (surfaceCat2.Contains("Canvas"))
                {
                    value = 0;
                }
                else if (surfaceCat2.Contains("Metallic"))
                {
                    value = 1;
                }
                else if (surfaceCat2.Contains("Repositionable"))
                {
                    value = 1;
                }
                else
                {
                    value = 1;
                }
            }
            else
            {
                // A name with no known surface word comes before any name that has one.
                if (surfaceCat2.Contains("Canvas") || surfaceCat2.Contains("Metallic")
                    || surfaceCat2.Contains("Repositionable"))
                {
                    value = -1;
                }
                else
                {
                    value = 0;
                }
            }
            return value;
        }
    }
}
