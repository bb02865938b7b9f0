/*
 * Builds the product list for a product selection screen from controller state. Setting
 * ControllerState reads its service-type entry into a service level. That level chooses the title
 * text, decides whether destinations come from the DPS slot with an async-support filter, and is
 * passed to the product query. LoadProductData asks DestinationMgr for enabled destinations and
 * queries ProductSupportMgr for matching products, then SetProducts wraps each result in a
 * ProductModel with price and size text and sorts them by surface with ProductSurfaceComparer.
 * ControllerState must be set before loading, and UpdateProductSelected writes the chosen product
 * back into that same state.
 */
using Velneto.MITETEC.Helpers;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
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
    public class ProductSelectionDataProvider : IProductSelectionDataProvider
    {
        #region Members
        /// <summary>
        /// Parsed from the state's service-type. Levels 3 to 6 select a title, and the value is
        /// passed to the product query and copied into each model's ServiceLevelText.
        /// </summary>
        protected int _serviceLevel;
        /// <summary>
        /// Set once the service level exceeds 1; switches the destination lookup to the DPS slot
        /// and adds the async-support filter.
        /// </summary>
        protected bool _btcProducts;
        protected State _state;
        protected ProductSelectionType _productType;  // Used for product specific data provider types
        protected LoggingHelper _logger = new LoggingHelper("ProductSelectionDataProvider");
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves _productType at the enum's default value.
        /// </summary>
        public ProductSelectionDataProvider()
        {
            return;
        }

        public ProductSelectionDataProvider(ProductSelectionType productType)
        {
            this._productType = productType;
        }
        #endregion

        #region IProductSelectionDataProvider

        public virtual List<ProductModel> ProductModelList
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Always true in this base class.
        /// </summary>
        public virtual bool ShowBusy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// The title depends only on the service level: a service-type of 4 yields the
        /// SameDayService text, and any level outside 3 to 6 yields an empty string.
        /// </summary>
        public virtual string Title
        {
            get
            {
                return GetServiceLevelSubTitle(); 
            }
        }

        public virtual string SubTitle
        {
            get
            {
                // A subtitle appears only when the state carries a PreselectedProduct id. That id
                // is turned into its metric or English size key, and the key's text is returned;
                // otherwise the result is null.
                if ((ControllerState != null) && (ControllerState.Contains("PreselectedProduct")))
                {
                    string productID = (string)ControllerState["PreselectedProduct"];

                    // Get product size
                    return MediaSupport.Instance.GetTextString(
                                MediaSupport.Instance.GetMetricOrEnglishKey(productID));
                }

                return null;
            }
        }

        public virtual State ControllerState
        {
            get { return this._state; }
            // Every assignment re-derives the service level from the new state, so the state has
            // to be assigned before LoadProductData is called.
            set
            {
                _state = value;
                GetServiceLevel();
            }
        }

        // Model UI Data was moved to Controller
        public virtual void LoadProductData(string[] sCategories, string mediaTypes, MIKE mikeObject, string applicationName, ICommand selectCommand)
        {
            // mikeObject and applicationName are not used; null categories or media types end the
            // call without touching ProductModelList.
            if (sCategories == null || mediaTypes == null) return;
            LoadProductData(sCategories, mediaTypes, selectCommand);
        }

        public virtual void UnloadProductData()
        {
            if (ProductModelList != null)
            {
                // Empties the existing list in place instead of replacing it, so any holder of the
                // same list instance sees it emptied.
                ProductModelList.Clear();
            }
        }

        // Model controller data needs to be updated when a product is selected in xaml
        public virtual void UpdateProductSelected(ProductModel selectedProductModel)
        {
            // With no state there is nowhere to record the choice, so nothing happens; otherwise
            // the product id and that product's own service level are stored under
            // CURRENTPRODUCTID and CurrentProductServiceLevel.
            if (ControllerState != null)
            {
                ControllerState["CURRENTPRODUCTID"] = (string)selectedProductModel.ProductInfo;
                ControllerState["CurrentProductServiceLevel"] = selectedProductModel.ServiceLevel;
                _logger.LogDebug((string)selectedProductModel.ProductInfo + "  service level:  " + selectedProductModel.ServiceLevel);
            }
        }

        public virtual ProductModel GetSelectedProduct()
        {
            // The base class keeps no selection of its own.
            return null;
        }
        #endregion

        #region methods
        protected virtual void LoadProductData(string[] sCategories, string mediaTypes, ICommand selectCommand)
        {
            try
            {
                ProductSelectionList productSelectionList;
                // With output-immediacy set to hub, in any letter case, the literal media type hub
                // replaces the caller's mediaTypes for the destination and product lookup.
                if ((_state.Contains("output-immediacy")) && _state["output-immediacy"].ToString().ToLower().Equals("hub"))
                {
                    productSelectionList = GetProducts(sCategories, "hub");
                }
                else { 
                    productSelectionList = GetProducts(sCategories, mediaTypes);
                }
                // A null or empty result leaves ProductModelList as it was, so an earlier list is
                // not replaced by an empty one.
                if ((productSelectionList != null) && (productSelectionList.Count > 0))
                {
                    SetProducts(productSelectionList, selectCommand);
                }
            }
            catch (Exception ex)
            {
                // Any exception during lookup or model building is logged and swallowed, leaving
                // ProductModelList in whatever state it had reached.
                _logger.LogErr("Error loading data: " + ex.Message);
            }
        }

        // New method used by data providers within XL
        protected virtual ProductSelectionList GetProducts(string[] sCategories, string mediaTypes)
        {
            ProductSelectionList productSelectionList = null;
            string[] des = null;
            if (_btcProducts)
            {
                DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(mediaTypes, (int)MultiheadHelper.DPSSlot, out des);
            }
            else
            {
                DestinationMgr.Mgr.GetEnabledDestinationsForMediaType(mediaTypes, out des);
            }

            // With no enabled destination the product query is skipped, and the null result makes
            // LoadProductData skip SetProducts.
            if (des == null || des.Length == 0)
            {
                return productSelectionList;
            }

            // The filters narrow products by media type and, in BTC mode, also by async
            // destination support.
            Hashtable filters = new Hashtable();
            if (_btcProducts)
            {
                filters.Add(eDestinationProperty.AsyncDestinationPropertySupport, "true");
            }
            filters.Add(eDestinationProperty.MediaType, mediaTypes);

            productSelectionList = ProductSupportMgr.Mgr.GetProducts(
                sCategories, null, null, null, 0, des, filters, null, true, _serviceLevel);

            if (productSelectionList != null)
            {
                // Called before SetProducts reads psi.Destination for pricing.
                ProductSupportMgr.Mgr.PopulateProductDestination(productSelectionList, des);
            }

            return productSelectionList;
        }

        protected virtual void SetProducts(ProductSelectionList productList, ICommand selectCommand)
        {
            // A new list is built on every load instead of reusing the old one.
            ProductModelList = new List<ProductModel>();

            int prodcount = 0;
            // The pricing flag is read once per load, so every item in one pass is priced or not
            // priced together.
            bool PricingEnabled = PricingHelper.PricingEnabled;
            foreach (ProductSelectionItem psi in productList)
            {
                // Get the price
                string priceText = "";
                bool priceIsStartingPrice = false;
                if (PricingEnabled)
                {
                    AdditionalAppOptionsHelper.Instance.GetPrice(
                                                            psi.ProductID,
                                                            psi.Destination,
                                                            psi.ServiceLevel,
                                                            out priceText,
                                                            out priceIsStartingPrice);

                    // Only a non-empty starting price is substituted into the Pricing.StartingAt
                    // text; other prices are used as GetPrice returned them.
                    if (!String.IsNullOrEmpty(priceText) && priceIsStartingPrice)
                    {
                        // This price is really a starting price, prepend StartingAt phase
                        priceText = MediaSupport.Instance.GetTextStringSubst("Pricing.StartingAt", priceText);
                    }
                }

                // Items without a ProductID are skipped and do not advance prodcount, so
                // ProductIndex counts only kept items: items A, null, B get indices 0 and 1.
                if (psi.ProductID != null)
                {
                    // ServiceLevel is the item's own level, but ServiceLevelText is the
                    // provider-wide level from state, so the two can differ.
                    ProductModel product = new ProductModel
                    {
                        ImageKey = psi.ProductID,
                        NameText = psi.ProductID,
                        SizeText = GetSizeText(psi.ProductID),
                        DescriptionText = psi.ProductID + "_marcom",
                        ServiceLevel = psi.ServiceLevel,
                        ServiceLevelText = _serviceLevel.ToString(),
                        PriceText = priceText,
                        ProductInfo = psi.ProductID,
                        SelectProductCommand = selectCommand,
                        ProductIndex = prodcount,
                        AutomationName = "Btn_" + psi.ProductID
                    };

                    ProductModelList.Add(product);
                    prodcount++;
                }
            }

            // Sorting comes after indexing, so ProductIndex records load order, not display order.
            // List.Sort is not stable, so products within one surface group may change their
            // relative order.
            ProductModelList.Sort(new ProductSurfaceComparer());
        }

        protected virtual string GetSizeText(string prodId)
        {
            string sizeString = "";
            switch (this._productType)
            {
                // Height charts use the id plus _surface as the size key instead of the metric or
                // English key.
                case ProductSelectionType.HeightChart:
                    sizeString = prodId + "_surface";
                    break;
                default:
                    sizeString = MediaSupport.Instance.GetMetricOrEnglishKey(prodId);
                    break;
            }

            return sizeString;
        }

        protected virtual string GetServiceLevelSubTitle()
        {
            string subTitle = "";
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

        protected virtual void GetServiceLevel()
        {
            if (null != _state && _state.Contains("service-type"))
            {
                // Int32.Parse is used here, so a non-numeric service-type throws out of the
                // ControllerState setter.
                _serviceLevel = Int32.Parse((string)_state["service-type"].ToString());
                // Only levels of 1 or less can be replaced by the hub rule below. This code only
                // ever sets _btcProducts to true.
                if (_serviceLevel > 1)
                {
                    _btcProducts = true;
                }
                //Check for Output Immediacy = HUB for MPP printing from a carousel
                else if (_state.Contains("output-immediacy") && _state["output-immediacy"].ToString().ToLower().Equals("hub"))
                {
                    //If output immediacy is Hub, Service level gets overwritten to 6 (Multiday service level)
                    _serviceLevel = 6;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Orders products by the surface family named in ProductInfo. Ids containing none of the known
    /// words come first, followed by Metallic, Repositionable, Canvas, FauxCanvas and
    /// MatteFauxCanvas; two ids in the same family compare as 0.
    /// </summary>
    internal class ProductSurfaceComparer : IComparer<ProductModel>
    {
        public int Compare(ProductModel model1, ProductModel model2)
        {
            int value = 0;

            string surfaceCat1 = model1.ProductInfo.ToString();
            string surfaceCat2 = model2.ProductInfo.ToString();
           
            // The containment tests overlap, because MatteFauxCanvas also contains FauxCanvas and
            // Canvas. Each chain therefore checks the longer names before the shorter ones so an
            // id lands in the right family.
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
                // A plain id compares as -1 against any family member. For example, "X" against
                // "X_Metallic" gives -1, while two plain ids give 0.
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
