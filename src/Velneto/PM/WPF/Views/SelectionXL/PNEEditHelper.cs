using Velneto.MITETEC.Helpers;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.ProductDefinitions;

namespace Velneto.PM.WPF.Views.SelectionXL
{
    /// <summary />
    public class PNEEditHelper : ProductItemEditHelper
    {
        private ProductViewModel _currentlySelectedProduct;

        /// <summary />
        public System.EventHandler ProductItemEdited;

        /// <summary />
        public PNEEditHelper()
            : base()
        { }
        /// <summary>
        /// Gets sets the current product view model
        /// </summary>
        public ProductViewModel CurrentlySelectedProduct
        {
            get { return _currentlySelectedProduct; }
            set
            {
                EditAvailable = false;
                _currentlySelectedProduct = value;
                if (((_currentlySelectedProduct != null) && (_currentlySelectedProduct.ProductInstance != null)))
                {
                    IProductItem[] items = _currentlySelectedProduct.ProductInstance.GetProductItems();
                    if (((items != null) && (items.Length > 0)))
                    {
                        //need to use try catch statement since old sizing update code can cause an exception if trying to 
                        //export a page that was not visited in run sizing;
                        try
                        {
                            CurrentProductItem = items[0];
                        }
                        catch
                        {
                            //this can happen when we sizing update crashed too early. Algorthims is now in place to prevent
                            //this corruption from happening
                            CropRendering.RenderCompleted = true;
                            CropRendering.RenderFailed = true;
                            CropRendering.ImageData = null;
                        }
                    }
                }
                else
                {
                    CurrentProductItem = null;
                }
            }
        }
        /// <summary>
        /// Method called to queue a Edit occurase
        /// </summary>
        protected override void EnqueueEdit(string editname)
        {
            if (null != ProductItemEdited)
            {
                ProductItemEdited(this, null);
            }
            base.EnqueueEdit(editname);
        }

        /// <summary>
        /// Determines whether or not the reticule should be displayed
        /// </summary>
        public override bool ShowCropReticule
        {
            get
            {
                bool showCropReticule = true;
                if (CurrentlySelectedProduct != null)
                {
                    showCropReticule = !(CurrentlySelectedProduct.IsPrintFullImage);
                }

                return showCropReticule;
            }
        }

        /// <summary />
        protected override IRenderable CropRenderable
        {
            get
            {
                IRenderable cropRenderable = null;
                if ((CurrentlySelectedProduct != null) && (CurrentlySelectedProduct.ProductInstance != null))
                {
                    if (CurrentlySelectedProduct.IsPrintFullImage)
                    {
                        cropRenderable = CurrentlySelectedProduct.ProductInstance.RenderProduct();
                    }
                    else
                    {
                        cropRenderable = (IRenderable)CurrentProductItem.RenderProductItem();
                    }
                }
                return cropRenderable;
            }
        }

        private bool _showEditNavigationButtons;

        /// <summary>
        /// Determines whether or not the next, previous and rotate button should be displayed
        /// </summary>
        public override bool ShowEditNavigationButtons
        {
            get
            {
                return _showEditNavigationButtons;
            }
            set
            {
                _showEditNavigationButtons = value;
                RaisePropertyChanged("ShowEditNavigationButtons");
            }
        }

        /// <summary>
        /// Determines whether or not the low resolution warning should be displayed.
        /// </summary>
        public override bool ShowLowResolutionWarning
        {
            get
            {
                bool showWarning = false;
                if (CurrentlySelectedProduct != null)
                {
                    showWarning = CalculateLowResolutionWarning(CurrentlySelectedProduct.ProductInstance,
                        DeferredRoiValue ?? RoiValue ?? new Roi());
                }

                return showWarning;
            }
        }

        /// <summary>
        /// Returns whether or not the low resolution warning should be displayed
        /// </summary>
        /// <param name="productInstance"></param>
        /// <param name="roi"></param>
        public static bool CalculateLowResolutionWarning(IProductInstance productInstance, Roi roi)
        {
            bool showWarning = false;

            if (productInstance != null && productInstance.NumberOfItemsInProduct > 0 && roi != null)
            {
                double holeWidth = 10.0;
                double holeHeight = 10.0;
                ProductDefinitions.ProductDefinition productDefinition = ProductDefinitions.GetDefinition(productInstance.ProductID);
                if (productDefinition != null)
                {
                    // xceeded photo book code needed to handle vertical multi hybrid image hole cases
                    if (productDefinition.HasImageHoleInformation)
                    {
                        int index = 0;
                        if (productDefinition.InputCount == 1 && productDefinition.ImageHoleCount > 1)
                        {
                            index = productDefinition.IndexOfLargestImageHole;
                        }
                        double normalizedImageWidth = productDefinition.GetImageHoleCompositionWidth(index);
                        double normalizedImageHeight = productDefinition.GetImageHoleCompositionHeight(index);
                        double mainImageHoleWidth = normalizedImageWidth * productDefinition.CanvasWidth;
                        double mainImageHoleHeight = normalizedImageHeight * productDefinition.CanvasHeight;
                        holeHeight = mainImageHoleHeight;
                        holeWidth = mainImageHoleWidth;
                    }
                    else
                    {
                        holeHeight = productDefinition.MainHoleHeight;
                        holeWidth = productDefinition.MainHoleWidth;
                    }
                }

                IProductItem productItem = productInstance[0];
                int normalizedRoiWidth = (int)(Width(productItem) * roi.Width);
                int normalizedRoiHeight = (int)(Height(productItem) * roi.Height);
                showWarning = !ResolutionOK(normalizedRoiWidth, normalizedRoiHeight, holeWidth, holeHeight, true, true, 300.0, 3.0);
            }

            return showWarning;
        }
    }
}
