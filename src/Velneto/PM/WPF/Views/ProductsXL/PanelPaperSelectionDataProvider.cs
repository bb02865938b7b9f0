/*
 * Supplies paper tiles for multi-panel products and reuses PaperSelectionDataProvider's
 * destination and product lookup. Setting ControllerState decides the service level and whether
 * products need asynchronous destinations. LoadProductData then makes one tile per product found,
 * querying each category on its own. Choosing a tile records it in the task state as the base
 * class does and also picks the multi-panel category from the product.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.ProductSupport;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Velneto.RetailPlatform.Media;
using Velneto.PM.WPF.Views;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    public class PanelPaperSelectionDataProvider : PaperSelectionDataProvider
    {
        readonly LoggingHelper _logger = new LoggingHelper("PanelPaperSelectionDataProvider");

        /// <summary>
        /// The service level comes from CurrentProductServiceLevel when present, which the base
        /// UpdateProductSelected writes on a choice, and otherwise from service-type. Any level
        /// above 1 turns on asynchronous products. Either value must parse as an integer or
        /// Int32.Parse throws.
        /// </summary>
        public override State ControllerState
        {
            get { return this._state; }
            set
            {
                this._state = value;
                if (this._state.Contains("CurrentProductServiceLevel")) //From AddToCartProduct_Navigate - Upsells scenario
                {
                    _serviceLevel = Int32.Parse(value["CurrentProductServiceLevel"].ToString());
                    _btcProducts = _serviceLevel > 1;
                }
                else if (this._state.Contains("service-type"))
                {
                    _serviceLevel = Int32.Parse(value["service-type"].ToString());

                    if (_serviceLevel == 1)
                    {
                        // A service-type of 1 is swapped for the multi-panel helper's level.
                        _serviceLevel = AppObjects.MultiPanelHelper.GetServiceLevel();
                    }
                    //KPKQS-4124: Buy from Hub we should select service level 6 paper destinations
                    if (this._state.Contains("output-immediacy") &&
                        this._state["output-immediacy"].ToString().ToLower().Equals("hub"))
                    {
                        // Hub output forces level 6 and returns before the above-1 check, so on
                        // this path the asynchronous flag keeps its earlier value.
                        _serviceLevel = 6;
                        return;
                    }
                    if (_serviceLevel > 1)
                    {
                        _btcProducts = true;
                    }
                }
            }
        }

        public override void UpdateProductSelected(WPF.Models.ProductModel selectedProductModel)
        {
            base.UpdateProductSelected(selectedProductModel);
            if((ControllerState!=null) && ControllerState.Contains("multi-panel-categories"))
            {
                // In this class's tiles, ProductInfo holds the product ID; it is matched against
                // "metallic" without regard to case.
                string selectedDestination = (string)selectedProductModel.ProductInfo;
                string[] multiPanelCategories = (string[])ControllerState["multi-panel-categories"];
                // With one category, that category is used whatever the product. With several, a
                // product whose ID contains "metallic" gets the first metallic category and any
                // other product gets the first non-metallic one; for example, categories
                // {"A_Metallic", "A_Luster"} with a metallic product give "A_Metallic". If no
                // category fits, multi-panel-category keeps its earlier value.
                if (multiPanelCategories.Length == 1)
                {
                    ControllerState["multi-panel-category"] = multiPanelCategories[0];
                }
                else
                {
                    string panelType = null;
                    if(!string.IsNullOrEmpty(selectedDestination) && selectedDestination.ToLower().Contains("metallic"))
                    {
                        panelType = multiPanelCategories.Where(c => c.ToLower().Contains("metallic")).FirstOrDefault();
                    }
                    else
                    {
                        panelType = multiPanelCategories.Where(c => !c.ToLower().Contains("metallic")).FirstOrDefault();
                    }

                    if (!string.IsNullOrEmpty(panelType))
                    {
                        ControllerState["multi-panel-category"] = panelType;
                    }
                }

            }            
        }

        /// <summary>
        /// Loads the products for a specified set of argument values.
        /// </summary>
        /// <param name="sCategories">Array of product type arguments to be queried</param>
        public override void LoadProductData(string[] sCategories, string mediaTypes, ICommand selectCommand, string[] productIds = null)
        {
            // Returns with the list unchanged when either argument is null.
            if ((sCategories == null) || (mediaTypes == null))
            {
                //empty selection or missing param
                return;
            }

            try
            {
                // Unlike the base overload, this clears the list first, so a new load replaces the
                // tiles instead of adding to them.
                this.ProductModelList.Clear();

                for (int i = 0; i < sCategories.Length; i++)
                {
                    string[] productTypes = { sCategories[i] };
                    string[] destinations = GetDestinations(mediaTypes);

                    ProductSelectionList products = GetProducts(productTypes, mediaTypes, destinations, productIds: productIds);

                    if (products == null)
                    {
                        continue;
                    }

                    string price = "";
                    int index = 0;
                    bool priceStartsAt = false;

                    foreach (ProductSelectionItem product in products)
                    {
                        if (AppObjects.PricingHelper.PricingEnabled)
                        {
                            // With pricing on, each product is priced for its own destination and
                            // service level, and the price is shown as "starting at" text only
                            // when the lookup flags it as a starting price. With pricing off, the
                            // price stays empty.
                            Velneto.MITETEC.Helpers.AdditionalAppOptionsHelper.Instance.GetPrice(product.ProductID, product.Destination, product.ServiceLevel, out price, out priceStartsAt);

                            if ((price != null) && (price.Length > 0) && (priceStartsAt))
                            {
                                price = MediaSupport.Instance.GetTextStringSubst("Pricing.StartingAt", new string[] { price }) + "";
                            }
                        }  


                        ProductModel productModel = new ProductModel
                        {
                            ImageKey = "PAPERTYPE_" + product.Destination,
                            SizeText = "PAPERTYPE_" + product.Destination,
                            DescriptionText = product.Destination + "_marcom",
                            ServiceLevel = product.ServiceLevel,
                            ServiceLevelText = product.ServiceLevel.ToString(),
                            PriceText = price,
                            ProductInfo = product.ProductID,
                            SelectProductCommand = selectCommand,
                            ProductIndex = index,
                            AutomationName = "Btn_" + product.Destination,
                            Category = productTypes[0]
                        };

                        ProductModelList.Add(productModel);
                    }
                }

            }
            catch (Exception e)
            {
                // An exception stops the load, and any tiles added before it stay in the list.
                _logger.LogErr("Error loading data: " + e.Message);
            }

        }

        public override string ProductText
        {

            get  {
                // Returns the localized name of the preselected product's metric-or-English key,
                // or null when there is none.
                if ((ControllerState != null) && ControllerState.Contains("PreselectedProduct"))
                {
                    string paperDestinations = (string)ControllerState["PreselectedProduct"];
                    return (MediaSupport.Instance.GetTextString(MediaSupport.Instance.GetMetricOrEnglishKey(paperDestinations)));
                }

                return null;
            }         
        }

    }
}
