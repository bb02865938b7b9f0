/*
 * Builds the composition screen for block and frame products as one multi-panel product.
 * GetStateInfo reads the media type, destination, application name and default product from the
 * shared State. It picks a product type string and a destination, then creates at most one product
 * instance. PopulateProductModelCollection turns each layout of that instance into a ProductModel,
 * and CreatePanelLayout supplies each model's panel description. Picking a thumbnail then selects
 * the first or second model by the image's orientation and sets overlay keys to match.
 */
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.CompositionXL;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Gui.WPF.MultiPanelCropEditor;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.MultiPanel;
using Velneto.RetailPlatform.ProductSupport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Velneto.PM.WPF.Views.CompositionXL
{
    public class AcrylicBlockCompositionController : FormMultiPanelProductCompositionXLController
    {
        public AcrylicBlockCompositionController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
                : base(navigator)
        {
            _logger = new LoggingHelper("AcrylicBlockCompositionController");
            SetupPieces();
        }

        protected override void GetStateInfo()
        {
            // The list is rebuilt on every call, so earlier instances are dropped and it holds at
            // most one instance afterwards.
            IMultiPanelProductInstanceList = new List<IMultiPanelProductInstance>();

            // These two values are read with ToString, so a null value for either key throws.
            // Destination is cast instead, so it may be null and is handled below.
            string mediaType = State["media-type"].ToString();
            string destination = (string)(State["Destination"]);
            string appName = State["application-name"].ToString();
            // This type is kept unless the default product id contains "frame". For example,
            // "designerframe" switches it to "MultiPanel_1@6x8".
            string type = "MultiPanel_1@4x6";
            // This is the fallback destination, kept when the product support lookup returns no
            // destinations.
            const string defaultDestinations = "68XXLP";
            bool thermalDestination = false;
            string lastDestination = defaultDestinations;
            string[] filteredDestinations = null;

            if (State.Contains("default-product"))
            {
                // The id is lowered so the "frame" match is case-insensitive. The lowered form is
                // also what gets stored as CURRENTPRODUCTID.
                string defaultProduct = State["default-product"].ToString().ToLower();
                ShowProductControl(defaultProduct);

                if (defaultProduct.Contains("frame"))
                {
                    type = "MultiPanel_1@6x8";
                }

                // The id is added only when absent, so a product id already in State is kept.
                if (!State.Contains("CURRENTPRODUCTID"))
                    State.Add("CURRENTPRODUCTID", defaultProduct);
            }

            // A null Destination becomes empty so the Equals call below cannot throw.
            if (destination == null)
            {
                destination = "";
            }
            // Only this exact, case-sensitive value turns on the thermal flag passed to the
            // destination lookup.
            if (destination.Equals("BehindTheCounterThermal"))
            {
                thermalDestination = true;
            }

            // The first returned destination is used. A null or empty result leaves "68XXLP".
            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(type, mediaType, thermalDestination, out filteredDestinations);
            if ((filteredDestinations != null) && (filteredDestinations.Length > 0))
            {
                lastDestination = filteredDestinations[0];
            }

            // If the created product is not an IMultiPanelProductInstance, `as` gives null and the
            // list stays empty. PopulateProductModelCollection then builds no models.
            IMultiPanelProductInstance multiPanelProductInstance = _mike.CreateProduct(type, lastDestination, mediaType, appName) as IMultiPanelProductInstance;

            if (multiPanelProductInstance != null)
                IMultiPanelProductInstanceList.Add(multiPanelProductInstance);        
        }

        /// <summary>
        /// The checks run in order and only the first match is made visible. For example, an id
        /// containing "designerblock" sets only DesignerBlockOverlayVisible. No visibility is reset
        /// to hidden here.
        /// </summary>
        void ShowProductControl(string productId)
        {
            if (productId.ToLower().Contains("acrylicblock"))
            {
                MagnifyingGlassVisible = Visibility.Visible;
            }
            else if (productId.ToLower().Contains("designerblock"))
            {
                DesignerBlockOverlayVisible = Visibility.Visible;
            }
            else if (productId.ToLower().Contains("designerframe"))
            {
                DesignerFrameOverlayVisible = Visibility.Visible;
            }
            else if (productId.ToLower().Contains("glassframe"))
            {
                GlassFrameOverlayVisible = Visibility.Visible;
            }
        }

        /// <summary>
        /// One model is built per layout of each instance, and LayoutIndex is that layout's
        /// position. With the single instance from GetStateInfo, the collection index equals the
        /// layout index. SelectedThumbNailProduct reads entries [0] and [1], so it needs at least
        /// two layouts.
        /// </summary>
        protected override void PopulateProductModelCollection()
        {
            ProductModelCollection = new System.Collections.ObjectModel.ObservableCollection<ProductModel>();

            foreach (IMultiPanelProductInstance iProductInstance in IMultiPanelProductInstanceList)
            {
                for (int i = 0; i < (iProductInstance.MultiPanel.Layouts).Count; i++)
                {
                    ProductModel model = new ProductModel();
                    model.LayoutIndex = i;
                    model.IMultiPanelProductInstance = iProductInstance;
                    model.SelectProductCommand = SelectProductCommand;
                    // Every model shares the same image key. Only TextKey, the product id, and the
                    // layout data differ.
                    model.ImageKey = ("MultiPanelProductXL." + "PanelImage");
                    model.TextKey = iProductInstance.ProductID;
                    model.PanelLayout = CreatePanelLayout(iProductInstance.MultiPanel.Layouts[i].Panels);
                    model.PanelList = iProductInstance.MultiPanel.Layouts[i].Panels;
                    ProductModelCollection.Add(model);
                }
            }
        }

        /// <summary>
        /// Each panel becomes a PrintPanel whose size and print area both equal its full print
        /// width and height, starting at the origin. Panels are named by position: "panel_0",
        /// "panel_1", and so on.
        /// </summary>
        protected override PrintPanelLayoutDescription CreatePanelLayout(List<IPanel> panelList)
        {
            return CreateMixedLayout(panels =>
            {
                for (int j = 0; j < panelList.Count; j++)
                {
                    var panelSize = new Size(panelList[j].PrintWidth, panelList[j].PrintHeight);
                    var printAreaSize = new Rect(0, 0, panelList[j].PrintWidth, panelList[j].PrintHeight);
                    panels.Add(new PrintPanel(panelSize, printAreaSize, "panel_" + j));
                }
            });
        }

        public override TnProduct SelectedThumbNailProduct
        {
            get
            {
                return _selectedThumbNailProduct; 
            }
            // FinishThumbnailSelection runs before the layout choice, including when the value is
            // null. A portrait image (height greater than width) selects model 0 with portrait
            // overlay keys, unless the designer frame overlay is visible; then it selects model 1
            // and leaves the keys unchanged. Square or landscape images select model 1 with
            // landscape keys. For example, a 400 tall by 600 wide image selects
            // ProductModelCollection[1].
            set
            {
                    _selectedThumbNailProduct = value;
                    FinishThumbnailSelection();

                    if (_selectedThumbNailProduct != null)
                    {
                        if (_selectedThumbNailProduct.ImageThumbnail.Height > _selectedThumbNailProduct.ImageThumbnail.Width)
                        {
                            if (DesignerFrameOverlayVisible != Visibility.Visible)
                            {
                                SelectMultiPanelProductType(ProductModelCollection[0]);

                                DesignerBlockOverlay = "DesignerBlock.DesignerBlockPortraitOverlay";
                                DesignerFrameOverlay = "DesignerFrame.DesignerFramePortraitOverlay";
                                GlassFrameOverlay = "GlassFrame.GlassFramePortraitOverlay";
                            }
                            else
                            {
                                SelectMultiPanelProductType(ProductModelCollection[1]);
                            }
                        }
                        else
                        {
                            SelectMultiPanelProductType(ProductModelCollection[1]);

                            DesignerBlockOverlay = "DesignerBlock.DesignerBlockLandscapeOverlay";
                            DesignerFrameOverlay = "DesignerFrame.DesignerFrameLandscapeOverlay";
                            GlassFrameOverlay = "GlassFrame.GlassFrameLandscapeOverlay";
                        }
                    }

            }
        }

        protected override void InitGroupTabCollection()
        {
            base.InitGroupTabCollection();

            // The switch-product tab is removed only after the base method has built the tabs,
            // then the trimmed list is published.
            _tabItemControls.Remove(_switchProductTab);

            TabItems = _tabItemControls;
        }

        protected override void StoreProductInState(bool isMultiPanel)
        {
            // The argument is ignored and false is always passed to the base.
            base.StoreProductInState(false);
        }
    }
}
