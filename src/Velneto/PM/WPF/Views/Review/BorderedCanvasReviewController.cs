/*
 * Adjusts the shared custom-panel review screen for bordered canvas products. On entry it clears
 * quantity limits and cached product-image flags, reloads the product from session state, and
 * hides the totals area and the make-another option. It then sizes the panel edge: wrapped
 * canvases whose rendered face carries product info get a 0.45-inch edge painted in the wrap
 * colour, and all other products get no edge. Finally it records the product type and royalty
 * status and raises change notifications so bindings refresh.
 */
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.CommonXL;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Gui.WPF.MultiPanelCropEditor;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.MultiPanel;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.WPF.Views.Review
{
    /// <summary>
    /// Review controller for bordered canvas products
    /// </summary>
    public class BorderedCanvasReviewController : CustomPanelReviewController
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigator"></param>
        public BorderedCanvasReviewController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("BorderedCanvasReviewController");
        }

        /// <summary>
        /// The make-another option is always collapsed on this screen for bordered canvases.
        /// </summary>
        public override Visibility MakeAnotherVisible
        {
            get
            {
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Sets the buttons on form entry
        /// </summary>
        public override void EnteringForm()
        {

            NavigationEnabled = false;
            _minQuantity = null;
            _maxQuantity = null;

            // Resets the cached product image and its requested and loaded flags before the
            // product is reloaded from state.
            _productImage = null;
            _productImageLoaded = false;
            _productImageRequested = false;

            // This must run before the checks below, which read _productInstance.
            GetProductFromState();

            ShowProductTotalArea = Visibility.Collapsed;
            // This sets the width of the edge outside the product which could have a line drawn around
            // it for burner pieces.
            this.CustomPanelEdgeWidthInches = 0;
            this.ProductSizeMargin = new Thickness(0, 0, 0, 0);
            //Based on whether the product is wrapped, panelEdgeWidthInches is set with values
            if (_productInstance != null)
            {
                // The wrapped flag comes from the definition looked up by the CURRENTPRODUCTID
                // state entry, not from the instance itself.
                if (ProductInfo.GetDefinition((string)State["CURRENTPRODUCTID"]).IsWrapped)
                {
                    // The rendered product is used only if it is a GreetingCardFace; any other
                    // result falls through to the zero-edge branch.
                    Velneto.RetailPlatform.GreetingCard.GreetingCardFace face = _productInstance.RenderProduct() as Velneto.RetailPlatform.GreetingCard.GreetingCardFace;
                    if (face != null && face.ProductInfo != null)
                    {
                        //Getting the wrap color for a wrapped canvas
                        var extendsColor = ((IWrappedSpecialtyProductPart)face).WrapColor;

                        // The wrap colour is copied channel by channel into one WPF brush, which
                        // is shared by the top and left edges.
                        var solidColorBrush = new SolidColorBrush(Color.FromArgb(extendsColor.A, extendsColor.R, extendsColor.G, extendsColor.B));
                        this.TopPanelEdgeBrush = solidColorBrush;
                        this.LeftPanelEdgeBrush = solidColorBrush;

                        VerticalShadingColor = "";
                        HorizontalShadingColor = "";

                        VerticalMaskVisible = Visibility.Visible;
                        HorizontalMaskVisible = Visibility.Visible;

                        // The 0.45-inch edge is set only for a wrapped product with a usable
                        // rendered face.
                        PanelEdgeWidthInches = 0.45;
                    }
                    else
                    {
                        PanelEdgeWidthInches = 0;
                    }
                }
                else
                {
                    PanelEdgeWidthInches = 0;
                }

                if (_productInstance.ProductID != null)
                {
                    this.CurrentProductType = _productInstance.ProductID.ToString();
                }


                // If the product does not implement ISupplyContentVendorInfo, content is null, so
                // IsRoyalty becomes false.
                var content = ((_productInstance as ISupplyContentVendorInfo)?.RoyaltyBasedLookupID);
                IsRoyalty = !string.IsNullOrEmpty(content) && RoyaltyBasedContentHelper.Instance.IsRoyaltyBased(content) ? true : false;
                NotifyPropertyChanged("IsRoyalty");


                // Determine current product
                if (State != null && State.Contains("default-product"))
                {


                    // The default-product value is lowercased before it is mapped to a product
                    // type.
                    SetProductTypeEnum(State["default-product"].ToString().ToLower());


                }
                // The ImageView notification is raised only when a product instance exists.
                NotifyPropertyChanged("ImageView");
            }
        }
    }
}
