/*
 * Sets up a border-print composition screen each time the form is entered, and hands product state
 * back when the user acts. EnteringForm restores cached batch and page data from the shared State
 * dictionary. On a first entry it builds the product instance or instances, then starts a
 * background render thread. It calls ChangeProduct to rebuild products when the chosen creative ID
 * differs from the one in use, and merges a folder of images the user picked into the item batch.
 * HandleAction writes the saved default product ID and the current product back into State before
 * the base controller takes over.
 */
using System;
using System.Collections;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using ProductInstance = Velneto.PM.MIKEObjects.ProductInstance;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.NGLU;
using Velneto.PM.Views.Preview;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Fields such as _currentBatch, _product, _productDefinition and the per-product image arrays
    /// are declared in the base controller; this class fills and replaces them.
    /// </summary>
    public class BorderPrintCompositionController : FormBorderCompositionPictureBorderController
    {
        public BorderPrintCompositionController(Navigator navigator) : base(navigator)
        {
            _logger = new RetailPlatform.Logging.LoggingHelper("BorderPrintCompositionController");
        }
        /// <summary>
        /// Runs in a fixed order: restore cached State, build products if needed, start rendering,
        /// reconcile the creative product, merge folder images, then announce the current product.
        /// </summary>
        public override void EnteringForm()
        {
            _shouldPlayAudio = true;
            _shouldPlayEditPanelAudio = false;
            _previewImageWithoutHighlightNeedsUpdate = true;

            if (State["itembatch-information"] != null)
            {
                _currentItemBatch = State["itembatch-information"] as Velneto.PM.Views.Preview.ItemBatchInformation;
            }

            _useCoverSheet = false;
            // Only the exact string "yes" counts as a cover sheet; a missing key or any other
            // value yields false.
            string useCoverSheet = State["cover-sheet-added"] as string;
            if (useCoverSheet == "yes")
                _coverSheetAdded = true;
            else
                _coverSheetAdded = false;

            // A null _currentBatch means products have not been built yet, or the last entry found
            // no sources; otherwise existing products are kept and only the saved page is
            // restored.
            if (_currentBatch == null)
            {
                // fetch product items added in ContextSearch
                if (State["context-product-tally"] != null)
                {
                    _productItemTally = State["context-product-tally"] as System.Collections.Hashtable;
                }
                else
                {
                    _productItemTally.Clear();
                }

                // Kept so HandleAction can put this ID back, because the next line overwrites
                // "default-product" for the BatchInformation constructor.
                _defaultProductID = State["CURRENTPRODUCTID"].ToString();
                State["default-product"] = "Write1toDisk";
                _currentBatch = new BatchInformation(State, State["default-product"].ToString());
                _activeImageHole = 0;

                if (State["fbc-currentPage"] != null)
                {
                    _currentPage = (int)State["fbc-currentPage"];
                }
                else
                {
                    _currentPage = 0;
                }

                ISession sess = SessionManager.Instance.GetTaskSession(State.TaskId);
                if (_mike == null)
                {
                    _mike = sess.GetBusinessObject("mike") as MIKE;
                }

                // With no sources the batch is cleared so the next entry repeats setup, and the
                // method returns before the render thread, ChangeProduct or item-batch handling
                // run.
                if (_currentBatch.NumberOfSources < 1)
                {
                    _currentBatch = null;
                    State.Remove("context-image-index");
                    _shouldPlayAudio = false;
                    return;
                }

                CreateProducts();
            }
            else
            {
                _shouldPlayAudio = false;

                if (State["fbc-currentPage"] != null)
                {
                    _currentPage = (int)State["fbc-currentPage"];
                }
            }

            // A new STA thread runs RenderQueueProc on every entry that gets this far; as a
            // background thread it does not keep the process alive.
            _asyncJobQueueThread = new Thread(new ThreadStart(RenderQueueProc));
            _asyncJobQueueThread.SetApartmentState(ApartmentState.STA);
            _asyncJobQueueThread.IsBackground = true;
            _asyncJobQueueThread.Start();

            // True only when "Creative-ProductID" differs from _productIdentifier. The default
            // path of CreateProducts stores that same ID, so this mainly fires when a different
            // creative was chosen since the last entry; thumbnails are then dropped and both
            // previews regenerated.
            if (ChangeProduct())
            {
                DeleteThumbnailCaches();
                _previewImageWithoutHighlightNeedsUpdate = false;
                NeedPreviewImage();
                RaiseEditingDoneEvent();
                
                NeedPreviewImage2(true);
            }

            // The item batch is stored in State on first use so later entries and other views
            // share the same instance.
            if (!(State.Contains("itembatch-information")))
            {
                if (_currentItemBatch == null)
                {
                    _currentItemBatch = new ItemBatchInformation(State);
                }
                State["itembatch-information"] = _currentItemBatch;
            }
            else
            {
                _currentItemBatch = State["itembatch-information"] as Velneto.PM.Views.Preview.ItemBatchInformation;

                // Items from the chosen folder that are not already in the batch are inserted at
                // "context-image-index". For example, with 3 folder items and 1 already present, 2
                // are inserted. Their new positions are looked up after insertion and sorted
                // ascending, so cache slots are inserted from the lowest index up.
                if (State["context-itembatch-info"] != null)
                {
                    // user selects the folder - insert all images from the folder
                    int startIndex = (int)State["context-image-index"];
                    ItemBatchInformation selectedBatch = State["context-itembatch-info"] as ItemBatchInformation;
                    int index;

                    System.Collections.Generic.List<IProductItem> newProductItems = new System.Collections.Generic.List<IProductItem>();
                    IProductItem p;

                    for (int ii = 0; ii < selectedBatch.NumberOfProducts; ii++)
                    {
                        p = selectedBatch[ii];

                        index = _currentItemBatch.FindItemIndex(p);

                        if (index == -1)
                            newProductItems.Add(p);
                    }

                    _currentItemBatch.InsertNewProductItems(newProductItems, startIndex);

                    System.Collections.ArrayList newImageIndices = new System.Collections.ArrayList(newProductItems.Count);
                    for (int k = 0; k < newProductItems.Count; k++)
                    {
                        newImageIndices.Add(_currentItemBatch.FindItemIndex(newProductItems[k]));
                    }
                    newImageIndices.Sort();
                    for (int k = 0; k < newImageIndices.Count; k++)
                    {
                        InsertCacheImage((int)newImageIndices[k]);
                    }
                    // The folder's selected item is located in the merged batch, and the index is
                    // shifted by one when any image was inserted, e.g. a found index of 4 becomes
                    // 5.
                    p = selectedBatch[selectedBatch.SelectedIndex];
                    int selectedIndex = _currentItemBatch.FindItemIndex(p);
                    if (newImageIndices.Count > 0)
                        selectedIndex += 1;
                    State["context-image-index"] = selectedIndex;
                    State.Remove("context-itembatch-info");
                }
            }

            // Passing -1 as the previous index tells ProductChanged there is no earlier product to
            // compare against.
            ProductChanged(CurrentProductIndex, -1);

            // Audio is off on re-entry and when setup stopped early, so the edit panel stays
            // silent in those cases.
            _shouldPlayEditPanelAudio = _shouldPlayAudio;
            MarkVideoSourceProductsUnSelectable();
        }

        #region Product creation
        /// <summary>
        /// Returns true and resets to hole 0 and page 0 only when the creative ID in State differs
        /// from the one currently in use.
        /// </summary>
        protected bool ChangeProduct()
        {
            bool retVal = false;
            string targetProductID = (string)State["Creative-ProductID"];

            if (targetProductID != _productIdentifier)
            {
                // we have different product so create new CP & PD for it
                if (_useBorders)
                {
                    _creativeList = new ProductSelectionList();
                    _productIdentifier = targetProductID;
                    _creativeList.Add(ProductSupportMgr.Mgr.GetBorderInfo(_productIdentifier));
                    CreateBorderProductDefinition(0, 0);
                    RemoveActiveImage();
                    ImageSelected((int)State["BorderPrintSelectedCell"]);
                }
                else
                {
                    // Non-border mode moves images hole by hole into the new product. With 4 old
                    // holes and 2 new ones, holes 0 and 1 are copied and default-cropped, and 2
                    // and 3 are dropped. Every old hole is nulled before the old instance is
                    // removed from and deleted in MIKE, and its quantity is carried over.
                    IProductInstance oldProductInstance = CurrentProduct;
                    ProductInfo.ProductDefinition oldProductDefinition = CurrentProductDefinition;

                    CreateProducts();

                    for (int _imageLoop = 0; _imageLoop < oldProductDefinition.ImageHoleCount; _imageLoop++)
                    {
                        if (_imageLoop < CurrentProductDefinition.ImageHoleCount)
                        {
                            CurrentProduct[_imageLoop] = oldProductInstance[_imageLoop];
                            IProductInfo info = CurrentProduct.RenderProduct() as IProductInfo;
                            info.ApplyDefaultCrop(_imageLoop);
                        }
                        oldProductInstance[_imageLoop] = null;
                    }
                    CurrentProduct.Quantity = oldProductInstance.Quantity;
                    _mike.RemoveProduct(oldProductInstance);
                    _mike.DeleteProduct(oldProductInstance);
                }

                _activeImageHole = 0;
                _currentPage = 0;
                retVal = true;
            }
            
            return retVal;
        }

        /// <summary>
        /// The single-image flag matches "true" after trimming and ignoring case. Because
        /// CreateSingleImageProducts returns true on both of its paths, the code below runs only
        /// when the flag is absent or not "true".
        /// </summary>
        private void CreateProducts()
        {
            bool singleImageProduct = false;
            string status;

            if (State.Contains("SingleImageProduct"))
            {
                status = State["SingleImageProduct"].ToString();
                if (status.ToLower().Trim().Equals("true"))
                {
                    singleImageProduct = true;
                }
            }
            if (singleImageProduct)
            {
                if (CreateSingleImageProducts()) return;
            }

            // The default path always holds exactly one product, so these arrays have length one.
            _borderSizeArray = new System.Drawing.Size[1];
            _maxSize = new uint[1];

            int I = 0;
            _productIdentifier = (string)State["Creative-ProductID"];
            _baseProductIdentifier = (string)State["CURRENTPRODUCTID"];

            string[] availableDestinations;
            string mediaType = (string)State["media-type"];
            string ApplicationName = (string)State["application-name"];
            string DefaultDestination = "";
            // A null destination is treated as empty. The first destination returned for the base
            // product becomes the default, or an empty string when none are available.
            string Destination = (string)State["Destination"];
            if (Destination == null) Destination = "";
            bool IsBTCT = false;
            if (Destination.Equals("BehindTheCounterThermal")) IsBTCT = true;
            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(_baseProductIdentifier, mediaType, IsBTCT, out availableDestinations);
            if ((availableDestinations != null) && (availableDestinations.Length > 0))
                DefaultDestination = availableDestinations[0];

            _product = new ProductInstance[1];
            IProductInstance p = _mike.CreateProduct(_productIdentifier, DefaultDestination, mediaType, ApplicationName);
            p.BaseProductID = _baseProductIdentifier;
            p.KeepImageRightSideUp = false;

            // When border info exists, its spec file path is qualified and attached to the new
            // instance.
            ProductSelectionItem borderInfo = ProductSupportMgr.Mgr.GetBorderInfo(_productIdentifier);
            if (borderInfo != null)
            {
                string pathAccessor = RetailPlatform.Config.PathAccessor.Qualify(borderInfo.SpecFileName);
                p.SetSpecFileName(pathAccessor, false);
            }
            _product[0] = p;
            // The instance is published to State and registered with MIKE before its definition is
            // built from index 0.
            State["current-product-instance"] = CurrentProduct;
            _mike.AddProduct(CurrentProduct);

            _productDefinition = new ProductInfo.ProductDefinition[1];

            CreateProductDefinition(I);
        }

        /// <summary>
        /// Restores a product set cached in State when "num-productInstance" is positive; otherwise
        /// it builds one border product from the creative ID. Both paths turn on border mode and
        /// return true.
        /// </summary>
        private bool CreateSingleImageProducts()
        {
            int index = 0;

            _useBorders = false;
            _numProducts = 0;
            // A missing or non-int key throws on the cast and is swallowed, leaving index and
            // _numProducts at 0, which selects the fresh-build path.
            try
            {
                index = (int)State["current-PI-index"];
                _numProducts = (int)State["num-productInstance"];
            }
            catch (Exception) { }

            if (_numProducts > 0)
            {
                _product = State["productInstance-array"] as IProductInstance[];

                // trim arrays
                _productCrops = new Roi[_product.Length];
                _imageHoleRegion = new Roi[_product.Length];
                _userImageOriginalFullResH = new int[_product.Length];
                _userImageOriginalFullResW = new int[_product.Length];
                _userImageFullResW = new int[_product.Length];
                _userImageFullResH = new int[_product.Length];
                _borderSizeArray = new System.Drawing.Size[_product.Length];
                _maxSize = new uint[_product.Length];

                _productDefinition = State["productDefinition-array"] as ProductInfo.ProductDefinition[];
                _creativeList = State["fbc-creativeList"] as ProductSelectionList;
                _productCrops = State["fbc-productCrops"] as Roi[];
                _borderImage = State["fbc-borderImages"] as System.Drawing.Image[];
                _userImage = State["fbc-userImages"] as System.Drawing.Image[];
                _borderSizeArray = State["fbc-borderSizeArray"] as System.Drawing.Size[];
                _userImageOriginalFullResH = State["fbc-userImageOriginalFullResH"] as int[];
                _userImageOriginalFullResW = State["fbc-userImageOriginalFullResW"] as int[];
                _userImageFullResW = State["fbc-userImageFullResW"] as int[];
                _userImageFullResH = State["fbc-userImageFullResH"] as int[];
                _maxSize = State["fbc-maxSize"] as uint[];
                _useBorders = true;

                CreateBorderProductDefinition(0, 0);
                _curIndex = index;
                return true;
            }
            // Fresh build: arrays are sized to the creative list count, which is one here. The old
            // border and user image arrays are passed to DeleteImageArray before being replaced.
            _creativeList = new ProductSelectionList();
            _productIdentifier = (string)State["Creative-ProductID"];
            _creativeList.Add(ProductSupportMgr.Mgr.GetBorderInfo(_productIdentifier));
            _useBorders = true;

            _productDefinition = new ProductInfo.ProductDefinition[_creativeList.Count];
            _product = new ProductInstance[_creativeList.Count];

            _productCrops = new Roi[_product.Length];
            DeleteImageArray(_borderImage);
            _borderImage = new System.Drawing.Image[_product.Length];
            DeleteImageArray(_userImage);
            _userImage = new System.Drawing.Image[_product.Length];
            _userImageOriginalFullResH = new int[_product.Length];
            _userImageOriginalFullResW = new int[_product.Length];
            _userImageFullResW = new int[_product.Length];
            _userImageFullResH = new int[_product.Length];
            _imageHoleRegion = new Roi[_product.Length];
            _borderSizeArray = new System.Drawing.Size[_product.Length];
            _maxSize = new uint[_product.Length];

            CreateBorderProductDefinition(0, 0);
            // _numProducts goes from 0 to 1, and the creative list is cached so a later entry can
            // restore it.
            _numProducts++;
            State["fbc-creativeList"] = _creativeList;
            _curIndex = index;
            return true;
        }
        #endregion

        /// <summary>
        /// Puts back the product ID saved in EnteringForm, replacing the "Write1toDisk" value, and
        /// publishes the current instance before base handling reads State.
        /// </summary>
        public override void HandleAction()
        {
            State["default-product"] = _defaultProductID;
            State["current-product-instance"] = CurrentProduct;
            base.HandleAction();
            return;
        }
    }//BorderPrintCompositionController
}//namespace
