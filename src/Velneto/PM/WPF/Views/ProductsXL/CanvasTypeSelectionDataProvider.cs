/*
 * Builds the product tiles for a canvas type choice, one `ProductModel` per `SetProducts` call,
 * added to the inherited `ProductModelList`. The canvas type string is chosen from the category
 * text and drives the price lookup, the media keys and the automation name. `ProductText` reads
 * the preselected base product from `ControllerState`. `UpdateProductSelected` writes the chosen
 * product ID back into that same state.
 */
using System;
using System.Windows.Input;
using Velneto.MITETEC.Helpers;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.MainScreen;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.WPF.Views.ProductsXL
{
    public class CanvasTypeSelectionDataProvider : PaperSelectionDataProvider
    {
        #region Public Properties

        /// <summary>
        /// Gets the Text to be displayed on the Title area of the view.
        /// </summary>		
        public override string Title
        {
            get
            {
                // No title text is supplied for this view.
                return null;
            }
        }

        public override string ProductText
        {
            get
            {
                // Returns null when there is no controller state or no preselected product.
                // Otherwise the base product ID goes through `GetMetricOrEnglishKey`, and the
                // resulting key is looked up as display text.
                if (this.ControllerState != null && this.ControllerState.Contains("PreselectedProduct"))
                {
                    string baseProductID = (string)this.ControllerState["PreselectedProduct"];
                    return MediaSupport.Instance.GetTextString(MediaSupport.Instance.GetMetricOrEnglishKey(baseProductID));
                }
                else
                {
                    return null;
                }
            }
        }
        #endregion Public Properties

        protected override void SetProducts(int index, string category, ProductAttributes prodAttributes,
                                            ICommand selectCommand)
        {
            string priceText = "";
            // Matching is case-insensitive, and "matte" is tested before "faux". So a category
            // such as "Matte Faux" gives `MatteFauxCanvasPosterLP`, while a category with neither
            // word keeps `CanvasPosterLP`. `category` must be non-null because `ToLower` is called
            // on it.
            string type = "CanvasPosterLP";
            if (category.ToLower().Contains("matte"))
            {
                type = "MatteFauxCanvasPosterLP";
            }
            else if (category.ToLower().Contains("faux"))
            {
                type = "FauxCanvasPosterLP";
            }
            // With pricing disabled, `priceText` stays empty and the tile shows no price.
            if (PricingHelper.PricingEnabled)
            {
                bool priceIsStarting = false;
                // An "output-immediacy" of "hub" (any case) prices with "hub" as the type. Any
                // other value, or a missing key, prices with the canvas type chosen above.
                if (_state.Contains("output-immediacy"))
                {
                    string immediacy = _state["output-immediacy"].ToString();
                    if (immediacy.ToLower().Equals("hub"))
                    {
                        AdditionalAppOptionsHelper.Instance.GetPrice(prodAttributes.ProductID, "hub",
                                                         prodAttributes.ServiceLevelValue, out priceText, out priceIsStarting);
                    }
                    else
                    {
                        AdditionalAppOptionsHelper.Instance.GetPrice(prodAttributes.ProductID, type,
                                                         prodAttributes.ServiceLevelValue, out priceText, out priceIsStarting);
                    }
                }
                else
                {
                    AdditionalAppOptionsHelper.Instance.GetPrice(prodAttributes.ProductID, type,
                                                     prodAttributes.ServiceLevelValue, out priceText, out priceIsStarting);
                }

                // The starting-at wording is applied only when a price was returned and the helper
                // flagged it as a starting price.
                if (!String.IsNullOrEmpty(priceText) & priceIsStarting)
                {
                    priceText = MediaSupport.Instance.GetTextStringSubst("Pricing.StartingAt", new string[] { priceText });
                }
            }
            // For type `FauxCanvasPosterLP` this key is "CANVASTYPE_FauxCanvasPosterLP". The same
            // key also serves as `SizeText`, and with "_marcom" appended as `DescriptionText`.
            string imageKey = "CANVASTYPE_" + type;

            var prodModel = new ProductModel
            {
                ImageKey = imageKey,
                NameText = "",
                SizeText = imageKey,
                DescriptionText = imageKey + "_marcom",
                ServiceLevel = prodAttributes.ServiceLevelValue,
                ServiceLevelText = prodAttributes.ServiceLevelTag,
                PriceText = priceText,
                ProductInfo = prodAttributes.ProductID,
                SelectProductCommand = selectCommand,
                ProductIndex = index,
                AutomationName = ("Btn_" + type),
                Category = category,
                LimitedSizesAvailable = false
            };

            // The caller's index is kept in `ProductIndex`, so list position and index stay
            // paired.
            ProductModelList.Add(prodModel);
        }

        public override void UpdateProductSelected(ProductModel selectedProductModel)
        {
            // Without controller state the selection is not recorded. `ProductInfo` must hold a
            // string for the cast.
            if (ControllerState != null)
            {
                ControllerState["CURRENTPRODUCTID"] = (string)selectedProductModel.ProductInfo;
            }
        }
    }
}
