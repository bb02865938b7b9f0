/*
 * Drives the review screen for custom-panel products over two partial declarations that share the
 * base controller's fields. EnteringForm clears cached preview state, loads the product from the
 * session State and sets visibility and royalty flags for the bound view. When a render completes,
 * RenderDone turns the bitmap into a frozen WPF image, infers orientation from its pixel size,
 * builds a one-panel layout, reloads the product and starts the fade-in. GetProductFromState reads
 * the product, quantity and layout index from State keys. MakeAnother clears the greeting-card
 * keys and deletes the current product items from the task's MIKE object, then navigates to
 * "makeAnother".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.GreetingCard;

using PrintPanelLayoutDescription = Velneto.RetailPlatform.Gui.WPF.MultiPanelCropEditor.PrintPanelLayoutDescription;
using PrintPanel = Velneto.RetailPlatform.Gui.WPF.MultiPanelCropEditor.PrintPanel;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.MultiPanel;
using Velneto.RetailPlatform.Common;
using Velneto.RetailPlatform.Media;
using System.Windows;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;

namespace Velneto.PM.WPF.Views.Review
{
    // Custom Panel
    public partial class CustomPanelReviewController : FormReviewMultiPanelProductXLController
    {
        // constructor
        public CustomPanelReviewController(Navigator navigator)
            : base(navigator)
        {
            // Replaces the logger set by the base constructor so entries carry this controller's
            // name.
            _logger = new LoggingHelper("CustomPanelReviewController");
        }
        /// <summary>
        /// Builds a single panel covering the whole page, where orientation only decides which page
        /// side is the width; for a 5x7 page, portrait gives width 5 and height 7, and landscape
        /// gives a 7x5 page with panel rect (0,0,7,5).
        /// </summary>
        protected PrintPanelLayoutDescription CreatePanelLayout(bool isPortrait)
        {
            return CreateMixedLayout(delegate(List<PrintPanel> panels)
            {
                // This needs _productInstance to have been loaded by GetProductFromState.
                ProductInfo.ProductDefinition productDef = ProductInfo.GetDefinition(_productInstance.ProductID);
                double width, height;
                double panelX = 0;
                double panelY = 0;
                double panelWidth = 0;
                double panelHeight = 0;

                if (isPortrait)
                {
                    width = Math.Min(productDef.PageWidth, productDef.PageHeight);
                    height = Math.Max(productDef.PageWidth, productDef.PageHeight);
                    panelWidth = width;
                    panelHeight = height;
                    panelX = panelY = 0;
                }
                else
                {
                    height = Math.Min(productDef.PageWidth, productDef.PageHeight);
                    width = Math.Max(productDef.PageWidth, productDef.PageHeight);
                    panelWidth = width;
                    panelHeight = height;
                    panelX = panelY = 0;
                }
                panels.Add(new PrintPanel(
                    new System.Windows.Size(width, height),
                    new System.Windows.Rect(panelX, panelY, panelWidth, panelHeight),
                    null));
            });
        }

        /// <summary>
        /// Returns no layout here; RenderDone builds the layout once the preview's orientation is
        /// known.
        /// </summary>
        protected override PrintPanelLayoutDescription CreatePanelLayout()
        {
            return null;
        }

        public override void EnteringForm()
        {
            // Clearing the limits and image flags stops a previous visit's preview from being
            // reused.
            _minQuantity = null;
            _maxQuantity = null;

            _productImage = null;
            _productImageLoaded = false;
            _productImageRequested = false;

            GetProductFromState();
            if (_productInstance != null && _productInstance.ProductID != null)
            {
                CurrentProductType = _productInstance.ProductID.ToString();
            }

            // Check for custom panel product and related things
            if (CheckCustomPanelProduct())
            {
                // These run only when the application name contains "custompanel".
                PanelBackViewVisible = Visibility.Visible;
                SetPanelBackImage();
                SetPanelColoring();
            }

            // Always shows Custom panel rather than the collage
            CustomPanelProductVisibility = Visibility.Visible;
            MultiPanelProductVisibility = Visibility.Hidden;

            ShowProductTotalArea = Visibility.Collapsed;
            ShowProductID = Visibility.Collapsed;

            ProductSizeMargin = new Thickness(0, 0, 0, 0);

            // for square borders
            if (State != null && State["application-name"].ToString().ToLower().Contains("border"))
            {
                // A case-insensitive match, so an application name like "SquareBorders" sets the
                // edge width to zero.
                CustomPanelEdgeWidthInches = 0;
            }
            // These replace the Collapsed values set above; Hidden elements still take up layout
            // space.
            ShowProductTotalArea = Visibility.Hidden;
            ShowProductID = Visibility.Hidden;
            if (_productInstance != null)
            {
                // The lookup ID exists only when the instance implements ISupplyContentVendorInfo;
                // otherwise IsRoyalty becomes false.
                string lookupID = (_productInstance as ISupplyContentVendorInfo)?.RoyaltyBasedLookupID;
                IsRoyalty = !String.IsNullOrEmpty(lookupID) && Velneto.PM.AppObjects.RoyaltyBasedContentHelper.Instance.IsRoyaltyBased(lookupID);
                NotifyPropertyChanged("IsRoyalty");
            }

            if (State.Contains( "default-product"))
            {
                // The default product name is lowercased before it is mapped to the product type.
                SetProductTypeEnum( State["default-product"].ToString().ToLower());
            }

            NotifyPropertyChanged("ImageView");
        }

        public override void RenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            Bitmap previewBitmap = null;
            // The image is taken only from a completed render; any other status leaves the view
            // unchanged.
            if (renderInfo.Status == RenderRequest.RenderState.COMPLETED)
            {
                previewBitmap = renderInfo.RenderedImage as System.Drawing.Bitmap;
            }

            if (req != null)
            {
                // The handler is removed whatever the status, so one request reports to this
                // controller only once.
                req.OnRenderDone -= RenderDone;
            }

            if (previewBitmap != null)
            {
                System.Windows.Media.Imaging.BitmapSource bitmap = WpfGuiUtils.ConvertBitmapToBitmapSource(previewBitmap);
                // Freezing makes the BitmapSource immutable, so WPF can use it across threads.
                bitmap.Freeze();

                // The GDI bitmap is no longer needed after conversion and is disposed at once.
                previewBitmap.Dispose();
                previewBitmap = null;

                ImageView = bitmap;
                // For example, 1200x1800 pixels is portrait; a square image counts as landscape.
                bool isPortrait = (bitmap.PixelHeight > bitmap.PixelWidth);
                ReviewPanelLayout = CreatePanelLayout(isPortrait);

                // Get Quantity
                GetProductFromState();

                // The fade-in starts only after the image and layout are in place.
                StartReviewImageFadeIn();
            }
        }

        private bool CheckCustomPanelProduct()
        {
            // Returns false when State is null; the name match is case-insensitive.
            if (State != null && State["application-name"].ToString().ToLower().Contains("custompanel"))
            {
                return true;
            }
            else return false;
        }
    }


    /// <summary>
    /// Transition to another product, start a brand new product
    /// </summary>
    //To avoid the on reorder page popup after clicking on macke another button
    public partial class CustomPanelReviewController : FormReviewMultiPanelProductXLController
    {
        private ProductInstance ProductInstance { get; set; }

        /// <summary>
        /// Runs entirely inside a try, so any failure, such as a missing key or null instance, is
        /// logged and the remaining steps are skipped.
        /// </summary>
        protected override void GetProductFromState()
        {
            try
            {
                // "make-another-text" takes precedence over CURRENTPRODUCTID for the displayed
                // product name.
                if (State.Contains("make-another-text"))
                {
                    CurrentProduct = MediaSupport.Instance.GetTextString(State["make-another-text"].ToString());
                }
                else
                {
                    CurrentProduct = MediaSupport.Instance.GetMetricOrEnglishKey(State["CURRENTPRODUCTID"].ToString());
                }

                if (State != null && State.Contains("current-product-instance"))
            {
                _collagePanel = true;
                _productInstance = State["current-product-instance"] as IGreetingCardProductInstance;
                // The product is rendered again on every call, including the one from RenderDone.
                _renderable = _productInstance.RenderProduct();
            }
            if (State != null && State.Contains("create-new-product"))
            {
                // Removes the flag that MakeAnother sets, so the flag is seen only once.
                State.Remove("create-new-product");
            }
            Quantity = _productInstance.Quantity;

            if (State != null && State.Contains("layout-index"))
            {
                // The entry must hold a boxed int, or the cast throws; -1 marks an absent index.
                LayoutIndex = (int)State["layout-index"];
            }
            else
            {
                LayoutIndex = -1;
            }
            }
            catch (Exception ex)
            {
                _logger.LogErr($"Error in GetProductFromState: {ex.Message}");
            }
        }

        protected override void MakeAnother()
        {
            // The flag is added only if absent, so a repeated call does not add it twice.
            if (State != null && !State.Contains("create-new-product"))
            {
                State.Add("create-new-product", true);
            }
            if (State.Contains("CreativeGreetingsProductContentInfo"))
            {
                State.Remove("CreativeGreetingsProductContentInfo");
            }
            if (State.Contains("GreetingCard-Product-Instance-Identifier"))
            {
                State.Remove("GreetingCard-Product-Instance-Identifier");
            }
            if (State.Contains("GreetingCard-Current-Hole-Index"))
            {
                State.Remove("GreetingCard-Current-Hole-Index");
            }
            if (State.Contains("current-product-items"))
            {
                // The items are deleted before their key is removed, because the list is read from
                // State.
                var existingProductItems = State["current-product-items"] as List<IProductItem>;
                ClearCurrentProductItems(existingProductItems);
                State.Remove("current-product-items");
            }
            if (State.Contains("auto-popup-picture-panel"))
            {
                State.Remove("auto-popup-picture-panel");
            }

            // Navigation happens only after the previous product's state has been cleared.
            Navigate("makeAnother");
        }

        /// <summary>
        /// The make-another button is always shown on this view.
        /// </summary>
        public override Visibility MakeAnotherVisible
        {
            get { return Visibility.Visible; }
        }

        public override Visibility MultiPanelProductVisibility
        {
            // Each setter raises a change notification so bound WPF elements update.
            get { return _multiPanelProductVisible; }
            set
            {
                _multiPanelProductVisible = value;
                NotifyPropertyChanged("MultiPanelProductVisibility");
            }
        }

        // Custom panels
        public override Visibility CustomPanelProductVisibility
        {
            get { return _customPanelProductVisible; }
            set
            {
                _customPanelProductVisible = value;
                NotifyPropertyChanged("CustomPanelProductVisibility");
            }
        }


        /// <summary>
        /// avoid pop-up when click on make-another button
        /// </summary>
        /// <param name="productItems"></param>
        protected virtual void ClearCurrentProductItems(List<IProductItem> productItems)
        {
            // A null list is ignored; each item is deleted separately, so one failure is logged
            // and the rest are still tried.
            if (productItems != null)
            {
                // If the task session holds no MIKE object, mike is null and each delete throws
                // into the catch below.
                var mike = SessionManager.Instance.GetTaskSession(State.TaskId).GetBusinessObject("mike") as MIKE;
                foreach (var item in productItems)
                {
                    try
                    {
                        mike.DeleteItem(item);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr(string.Format("Exception trying to delete product item. {0}", ex.ToString()));
                    }
                }
                // The list is emptied even when some deletes failed.
                productItems.Clear();
            }
        }
    }
}
