using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.PM.CommonForms;

namespace Velneto.PM.Views.Preview
{
    /// <summary>
    /// Builds the auto-populated upsell collage or photo book product and continues.
    /// </summary>
    public class ControllerUpsellEdit :
        KioskFormController, IDummyController
    {
        #region Public methods

        public ControllerUpsellEdit(Navigator navigator):base(navigator)
        {
        }

        public void ThinkAndNavigate(ViewSettings viewSettings)
        {
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("ControllerUpsellEdit");
            
            ISession session = SessionManager.Instance.GetTaskSession(this.State.TaskId);
            _mike = session.GetBusinessObject("mike") as MIKEObjects.MIKE;
            Hashtable ht = (Hashtable)session.GetBusinessObject("session-state");

            if (ht.ContainsKey("upselledit-state-setup"))
            {
                Dictionary<string, object> dict = (Dictionary<string, object>)ht["upselledit-state-setup"];
                foreach(KeyValuePair<string, object> pair in dict)
                {
                    this.State[pair.Key] = pair.Value;
                }
                ht.Remove("upselledit-state-setup");
            }

            _upsellProductID = this.State["CURRENTPRODUCTID"].ToString();
            _appName = this.State["autopop-appname"].ToString();
            _theProductInstance = ActiveUpsellHelper.Instance.CreateAutoPopProduct(this.State, _upsellProductID, _appName,  out _mediaType, out _dest);
            _theProductInstance.Quantity = 1;

            if (_upsellProductID.ToLower().Contains("collage"))
            {
                PopulateCollageProductInstance();
            }
            else if (_upsellProductID.ToLower().Contains("photobook"))
            {
                PopulatePhotoBookProductInstance();
            }

            this.Navigate("continue");
        }
        #endregion

        # region utilities
        /// <summary> 
        /// Member Description     : This method creates PhotoBook ProductItem
        /// Inputs                 : void
        /// Outputs                : void
        /// </summary>
        private void PopulatePhotoBookProductInstance()
        {
            IProductItem productItem = null;
            IPhotoBookProductInstance photoBookProductInstance = _theProductInstance as IPhotoBookProductInstance;
            _mike.AddProduct(photoBookProductInstance);

            //mediaSurface setting
            int mediaSurface;
            if (_mediaType.Equals("lab"))
            {
                mediaSurface = Cfg.GetInt("ProductSetup\\PrintFinish-to-MediaSurface", PhotoBookHelper.Instance.GetPrintFinish(_upsellProductID));
                photoBookProductInstance.SetAttribute("mediasurface", mediaSurface);
            }

            // get all captured images and active my picture images (we only need captured images and active my picture images to populate photobook)
            IProductItem[] productItems = ActiveUpsellHelper.Instance.GetAutopopProductItems();

            // Sort by date the images
            CompareMikeObjects.SortByDate(ref productItems);
            this.State.Add("ImagesSorted", "true");

            try
            {
                bool needWrite1ToDisk = false;

                // now populate CompositeProductInstance
                for (int i = 0; i < productItems.Length; i++)
                {
                    IProductItem autoCorrectedProductItem = CloneProductItem(productItems[i]);
                    photoBookProductInstance.AddProductItem(autoCorrectedProductItem);
                }

                // if we don't have selected image on hole, need to add "write1todisk" image.
                if (needWrite1ToDisk == false)
                {
                    productItem = _mike.CreateItem(productItems[0], productItems[0].InputSource, "Write1toDisk", _dest, _appName, null);
                    needWrite1ToDisk = true;
                }

                if (needWrite1ToDisk == true)
                {
                    if (photoBookProductInstance.GetPhotoBookPage().Holes.Count == 0 ||
                        (photoBookProductInstance.GetPhotoBookPage().Holes.Count > 0 && photoBookProductInstance.GetPhotoBookPage().Holes[0].Input == null))
                    {
                        // Add default background image.
                        photoBookProductInstance.AddProductItemToPage(0, productItem);
                    }
                }

                // set titlepage
                TitlePageLayout();

                // try to balance
                ((IPhotoBookProductInstance)_theProductInstance).BalanceProductsOnPages();
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception in PopulatePhotoBookProductInstance() = " + ex.ToString());
            }
        }

        /// <summary>
        /// Method to Process 'ProductItem' and add to ProductInstance
        /// </summary>
        /// <param name="item"></param>
        private void AddProductItem(IProductItem item)
        {
            IMultiPageProductInstance multiPageProductInstance = _theProductInstance as IMultiPageProductInstance;
            if (multiPageProductInstance.IsPageFull)
            {
                if (multiPageProductInstance.CurrentPageIndex >= multiPageProductInstance.NumberofPagesInProduct - 1)
                {
                    multiPageProductInstance.AddPage();
                }
                multiPageProductInstance.CurrentPageIndex++;
            }

            if (_theProductInstance.NumberOfItemsInProduct < _theProductInstance.MaxItems-1)
            {
                _theProductInstance.AddProductItem(item);
            }
        }

        /// <summary>
        /// Member Description     : This method sets product title page is first image.
        /// Inputs                 : void
        /// Outputs                : void
        /// </summary>
        private void TitlePageLayout()
        {
            IPhotoBookProductInstance photoBookProductInstance = _theProductInstance as IPhotoBookProductInstance;

            IProductInputImage background = CreateBackgroundFileFromPage(photoBookProductInstance.GetPhotoBookPage());

            // set background image
            photoBookProductInstance.GetPhotoBookPage(0).BackgroundUserImage = background;

            // photobook - set background opacity
            photoBookProductInstance.GetPhotoBookPage(0).BackgroundOpacity = 0.50;
        }

        /// <summary>
        /// Picks the image used as title page background from the given page.
        /// </summary>
        /// <param name="page"></param>
        /// <returns></returns>
        protected virtual IProductInputImage CreateBackgroundFileFromPage(IPhotoBookPage page)
        {
            IProductInputImage productInputImage = null;
            double holeWidth = 0;
            double holeHeight = 0;

            ProductInfo.ProductDefinition productDefintion = ProductInfo.GetDefinition(_theProductInstance.ProductID);
            // get album orientation from PB_PreProductionSetup.xml (default orientation is portrait)
            double pageWidth;
            double pageHeight;
            if (PhotoBookHelper.Instance.Orientation.ToLower() == "landscape")
            {
                pageWidth = Math.Max(productDefintion.PageWidth, productDefintion.PageHeight);
                pageHeight = Math.Min(productDefintion.PageWidth, productDefintion.PageHeight);
            }
            else
            {
                pageWidth = Math.Min(productDefintion.PageWidth, productDefintion.PageHeight);
                pageHeight = Math.Max(productDefintion.PageWidth, productDefintion.PageHeight);
            }

            if (pageWidth > pageHeight)
            {
                foreach (IProductInputHole productInputHole in page.Holes)
                {
                    if (productInputHole.Input != null)
                    {
                        holeWidth = productInputHole.ImageNormalizedRoi.Width;
                        holeHeight = productInputHole.ImageNormalizedRoi.Height;
                        if (Math.Max(holeWidth, holeHeight) == holeWidth)
                        {
                            productInputImage = ((IProductCompoundInputLayoutInfo)productInputHole.Input).ProductInputImage;
                            break;
                        }
                    }
                }
            }
            else
            {
                foreach (IProductInputHole productInputHole in page.Holes)
                {
                    if (productInputHole.Input != null)
                    {
                        holeWidth = productInputHole.ImageNormalizedRoi.Width;
                        holeHeight = productInputHole.ImageNormalizedRoi.Height;
                        if (Math.Max(holeWidth, holeHeight) == holeHeight)
                        {
                            productInputImage = ((IProductCompoundInputLayoutInfo)productInputHole.Input).ProductInputImage;
                            break;
                        }
                    }
                }
            }

            // if we don't have vertical/horizatal hole, set background image as first input image.
            // need this for 4.11 photo book. only for populate method. 
            if (productInputImage == null && page.Holes.Count > 0)
            {
                if (page.Holes[0].Input != null)
                {
                    productInputImage = ((IProductCompoundInputLayoutInfo)page.Holes[0].Input).ProductInputImage;
                }
                else 
                {
                    productInputImage = ((IProductCompoundInputLayoutInfo)page.MyBook.UserInputs[0]).ProductInputImage;  
                }
            }
            return productInputImage;
        }


        /// <summary>
        /// Member Description     : This method gets ProductItemIdentifier by PageIndex and InputSource.
        /// 					      OUT PARAMETERS :  productItemIdentifier - ProductItemIdentifier
        /// 
        /// </summary>
        private ProductItemIdentifier GetProductItemIdentifierOnPageForSource(int pageIndex, ISource source)
        {
            IPhotoBookProductInstance photoBookProductInstance = _theProductInstance as IPhotoBookProductInstance;

            IProductItem[] items = photoBookProductInstance.GetProductItemsForPage(pageIndex);

            int i = 0;
            while ((i < items.Length) && (source.Identifier != items[i].InputSource.Source.Identifier))
            {
                i++;
            }

            return items[i].Identifier;
        }
        #endregion



        #region Collage Autostart
        private void PopulateCollageProductInstance()
        {
            _mike.AddProduct(_theProductInstance);

            int count = _theProductInstance.NumberOfItemsInProduct;
            this.State["my-pictures-theme-choice"] = MyPicturesThemeChoice.SoftColor;

            IProductItem[] productItems = ActiveUpsellHelper.Instance.GetAutopopProductItems();
            for (int i = 0; i < productItems.Length; i++)
            {
                IProductItem autoCorrectedProductItem = CloneProductItem(productItems[i]);

                _theProductInstance[count++] = autoCorrectedProductItem;

                // check for adding too many images to the collage product
                if (count >= MAX_IMAGES_AUTOCOLLAGE_PAGE)
                {
                    break;
                }
            }
        }

        /// <summary> Clone method for ProductItems because there is no access and the images
        /// are shared with PM.  This is ONLY used for the creation of the AutoPop ProductInstances
        /// so there is no worry of the ProductItems being in the same ProductInstance.  This
        /// does not handle FlexiFile (because they are not needed used for the Batch product
        /// in this code location.
        /// </summary>
        /// <param name="oldProductItem">ProductItem</param>
        /// <returns>ProductItem</returns>
        private IProductItem CloneProductItem(IProductItem oldProductItem)
        {
            try
            {
                IProductItem newProductItem = oldProductItem.CreateNewItem(_upsellProductID, _dest, _appName);

                return newProductItem;
            }
            catch (Exception ex)
            {
                _logger.LogErr(
                    "Exception occurred in CloneProductItem() : {0}.",
                    ex.Message);
            }

            return null;
        }
        #endregion

        

        #region Fields
        private MIKEObjects.IProductInstance _theProductInstance;
        private RetailPlatform.Logging.LoggingHelper _logger = null;
        private MIKEObjects.MIKE _mike;
        private string _mediaType = null;
        private string _upsellProductID = null;
        private string _appName = null;
        private string _dest = null;
        static int MAX_IMAGES_AUTOCOLLAGE_PAGE = 8;

        private const double SIZEBUFFER = 1.1;
        private const double POSITIONBUFFER = 0.9;
        #endregion
    }
}
