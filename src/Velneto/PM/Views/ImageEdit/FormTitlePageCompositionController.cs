/*
 * Runs the title page step of a photo book order. ShouldShowForm shows the form only when the
 * current product has no title page, and it prepares the product through InitForReject.
 * EnteringForm loads the shared item batch, theme and product from the task session's MIKE object,
 * then writes the binding margin and text keep-out values into State. It also builds the list of
 * selectable images, leaving out video sources. setSelectedImageInProduct copies the chosen image
 * into a temporary item on hole 0 of page 0, and rotations and edits drop that image's cached
 * render so it is drawn again. The State dictionary is the shared channel with other forms:
 * SetupState publishes the render cache and title ROI before leaving, and ClearOutEverything
 * removes the product, the temporary item and the keys on Previous or Start Over.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Preview;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Logging;

using System.Drawing;
using Velneto.RetailPlatform.SpecialtyProduct.Common;


using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Input;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Imaging.Transforms;



namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Relies on inherited members that are not declared in this class, such as _pbProdInstance,
    /// _mike, _renderedImages, _bindingMargin, _titleImageRoiInches, RenderThread requests and
    /// Navigate, and overrides the base form hooks for entering, actions, previous and start over.
    /// </summary>
    public class FormTitlePageCompositionController : FormPhotoBookCompositionController, FormTitlePageComposition.IController
    {
        #region member variables
        /// <summary>
        /// Config section that the constructor reads the optional TextKeepOutArea value from.
        /// </summary>
        private const string CONFIG_KEY_PB = "PhotoBookPrivateSettings";
        private ProductSelectionList _creativeList;
        /// <summary>
        /// Set to false at the start of each SortImages call and set to true only after the product
        /// sort returns without throwing.
        /// </summary>
        private bool _sortingSucceeded = false;
        private string _creativeName;
        private string _creativeSize;
        private int _numPhotobookPages;
        private System.Drawing.Image _backgroundImage;
        protected IProductInstance _currentProduct;
        /// <summary>
        /// Item created by setSelectedImageInProduct as a copy of the chosen image and placed on
        /// page 0. The previous copy is removed and deleted before a new one is made, and
        /// ClearOutEverything removes and deletes it as well.
        /// </summary>
        private IProductItem tmpItem;
        /// <summary>
        /// Stays null until EnteringForm or InitForReject sets it. ProductID then falls back to a
        /// fixed default, and GetProductSize passes the null on to ProductInfo.GetDefinition.
        /// </summary>
        protected string _currentProductID = null;
        
        /** handler for our PageLayoutComplete e.GetResults(). */
        public event FormTitlePageComposition.PageLayoutCompleteHandler PageLayoutComplete;
        
        private IEditImage _currentSelectedImage;
        /// <summary>
        /// A value of -1 means no image is selected, and ClearOutEverything resets it to -1.
        /// setSelectedImageInProduct indexes CurrentProductItems with it, so a valid index must be
        /// set first.
        /// </summary>
        private int _currentImageSelectedIndex = -1;
        private IProductInputHole _currentPictureInfo;
        /// <summary>
        /// Width divided by height of the created item's data, for example 3000 / 2000 = 1.5.
        /// </summary>
        private double _selectedImageAspectRatio = 0.0;
        private RectangleF _currentImageROI;
        /// <summary>
        /// Replaced as a whole by CreateProductItemListWithoutVideo rather than added to.
        /// </summary>
        private List<IProductItem> _currentProductItems = new List<IProductItem>();
        /// <summary>
        /// Chooses the SortImages key: true sorts by "date", false sorts by "name".
        /// </summary>
        private bool _sortByDate = true;
      
        /// <summary>
        /// Added to both the left and right keep-out areas in State on entry, and it can be
        /// overridden from config. For example, with a binding margin of 0.25 the left value
        /// becomes 0.35 and the right value stays 0.1.
        /// </summary>
        private double _textKeepOutArea = 0.1;
        #endregion

        #region Constructors
        /// <summary>
        /// FormTitlePageCompositionController constructor
        /// </summary>
        /// <param name="navigator"></param>
        public FormTitlePageCompositionController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormTitlePageCompositionController");
            //Check for Configured TextKeepOut
            string strTextKeepOutArea = Velneto.RetailPlatform.Config.Cfg.GetString(CONFIG_KEY_PB, "TextKeepOutArea", "");
            // An empty default means a missing key keeps 0.1. A value that is not a number makes
            // Double.Parse throw, so the constructor fails.
            if (strTextKeepOutArea.Length > 0)
            {
                double textKeepOutArea = Double.Parse(strTextKeepOutArea);
                _textKeepOutArea = textKeepOutArea;
            }
        }


        #endregion

        /// <summary>
        /// Returns Shown only when the first product for the current ID is a photo book product
        /// with HasTitlePage false; it then prepares the product with InitForReject first. With no
        /// products, or a product that is not a photo book, it returns NoChange.
        /// </summary>
        public ViewChange ShouldShowForm()
        {
            // Calling Title Page Composition from here should be initialized as reject control.
            //init controller for the reject rules..
            ISession Session = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = Session.GetBusinessObject("mike") as MIKE;            
          
            string CurrentProductId = State["CURRENTPRODUCTID"].ToString();
            IProductInstance[] products;
            products = _mike.GetProducts(CurrentProductId, State["application-name"].ToString());

            // With no products, _pbProdInstance keeps whatever value it held before this call.
            if (products.Length > 0)
            {
                _pbProdInstance = products[0] as IPhotoBookProductInstance;
            }

            if (_pbProdInstance != null && !_pbProdInstance.HasTitlePage)
            {
                InitForReject();
                return ViewChange.Shown;

            }
            return ViewChange.NoChange;
        }
        /// <summary>
        /// Repeats the setup part of EnteringForm without touching the UI-related state. It shares
        /// or creates the item batch, builds a theme when a selection list exists, loads the
        /// product and attaches the theme only when both the theme and the product are present.
        /// </summary>
        protected void InitForReject()
        {
            Theme selectedTheme = null;
            // Setup Rendering and Geometry manager instance 
            if (!State.Contains("itembatch-information"))
            {
                // The new batch is stored in State so later forms and later entries reuse the same
                // object instead of building a new one.
                _currentItemBatch = new ItemBatchInformation(State);
                State["itembatch-information"] = _currentItemBatch;
            }
            else
            {
                _currentItemBatch = State["itembatch-information"] as ItemBatchInformation;
            }
            // Get ready to work with Mike                 
            ISession Session = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = Session.GetBusinessObject("mike") as MIKE;

            string product = State["CURRENTPRODUCTID"].ToString();
            _currentProductID = product;
            if (State.Contains("product-selection-list"))
            {
                ProductSelectionList pSList = State["product-selection-list"] as ProductSelectionList;
                // A theme is built only for a non-empty selection list. A missing key, a wrong
                // type or an empty list leaves selectedTheme null, so no theme is added.
                if (pSList != null && pSList.Count > 0)
                {
                    selectedTheme = CreatePhotobookTheme();
                }
            }

            // Init the product            
            IProductInstance[] products = _mike.GetProducts(product, State["application-name"].ToString());

            if (products.Length > 0)
            {
                _pbProdInstance = products[0] as IPhotoBookProductInstance;
            }
            if (selectedTheme != null && _pbProdInstance != null)
            {
                _pbProdInstance.AddTheme(selectedTheme);
            }
        }
        #region IController Members

        /// <summary>
        /// Form specific Entering
        /// </summary>
        public override void EnteringForm()
        {
            // Theme support for Photobook Title Page
            Theme selectedTheme = null;
            // Setup Rendering and Geometry manager instance 
            if (!State.Contains("itembatch-information"))
            {
                // The item batch must be set up before CreateProductItemListWithoutVideo runs
                // below, because that method walks _currentItemBatch.
                _currentItemBatch = new ItemBatchInformation(State);
                State["itembatch-information"] = _currentItemBatch;
            }
            else
            {
                _currentItemBatch = State["itembatch-information"] as ItemBatchInformation;
            }


            if (State.Contains("product-selection-list"))
            {
                ProductSelectionList pSList = State["product-selection-list"] as ProductSelectionList;
                if (pSList != null && pSList.Count > 0)
                {
                    selectedTheme = CreatePhotobookTheme();
                }
            }

            // Present when returning from text editing. The viewport is cleared from the text edit
            // and written into the product input crop region instead, and the key is removed so
            // this move happens only once.
            if (State.Contains("text-edit-viewport-roi"))
            {
                Roi viewport = State["text-edit-viewport-roi"] as Roi;

                IEditImage input = State["image-to-edit"] as IEditImage;

                IEditFormHelper editForm;
                editForm = input.BeginEdit(EditNames.TextName, true);
                editForm.WriteNamedRoiParameter(ParameterNames.Viewport, null);
                input.EndEdit(true);

                editForm = input.BeginEdit(EditNames.ProductInputCropName, false);
                editForm.WriteNamedRoiParameter(ParameterNames.CropRegion, viewport);
                input.EndEdit(true);
                State.Remove("text-edit-viewport-roi");
            }

            // Get ready to work with Mike       
            ISession Session = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = Session.GetBusinessObject("mike") as MIKE;

            string product = State["CURRENTPRODUCTID"].ToString();
            _currentProductID = product;
            // The product must be loaded here before the cover override, size, page count and
            // binding margin steps below, since they all read _pbProdInstance.
            IProductInstance[] products = _mike.GetProducts(product, State["application-name"].ToString());

            if (products.Length > 0)
            {
                _pbProdInstance = products[0] as IPhotoBookProductInstance;
            }

            // Unlike InitForReject, this does not check _pbProdInstance for null before adding the
            // theme.
            if (selectedTheme != null)
            {
                _pbProdInstance.AddTheme(selectedTheme);
            }


            // Both keys must be present. The cover identifier on page 0's book is overwritten only
            // when it is unset or differs from the override string.
            if (State.Contains("PhotoBookFinishingCover") && State.Contains("PhotoBookTitlePageOverride"))
            {
                if (_pbProdInstance.GetPhotoBookPage(0).MyBook.BookCoverIdentifier == null ||
                     _pbProdInstance.GetPhotoBookPage(0).MyBook.BookCoverIdentifier !=
                    (string)State["PhotoBookTitlePageOverride"])
                {
                    _pbProdInstance.GetPhotoBookPage(0).MyBook.BookCoverIdentifier = (string)State["PhotoBookTitlePageOverride"];
                }
            }

            CreativeName = State["application-name"].ToString();

            // Uses Size.ToString, so a 1200 by 1800 hole gives "{Width=1200, Height=1800}". A
            // failed definition lookup gives zeros.
            CreativeSize = GetProductSize().ToString();

            NumPhotobookPages = _pbProdInstance.NumberofPagesInProduct;

            // setup to support Image Roi editing change
            if (State.Contains("photobook-rendered-images"))
            {
   
                // Reuses the cache that SetupState stored earlier, so renders made before leaving
                // the form survive the return.
                _renderedImages = State["photobook-rendered-images"] as Dictionary<string, Image>;
            }
            else
            {
                
                _renderedImages = new Dictionary<string, Image>();
            }


            _showBindingMargin = PhotoBookHelper.Instance.ShowBindingMargin(_pbProdInstance.ProductID);
            if (_showBindingMargin)
            {
                _bindingMargin = PhotoBookHelper.Instance.Current_BindingMargin;
                // This value is overwritten a few steps below by the sum of the margin and the
                // text keep-out.
                State["AdditionalLeftKeepOutArea"] = _bindingMargin;
            }
            else
            {
                _bindingMargin = 0;
            }

             // Must follow the item batch setup above; indexes chosen in the UI refer to this
             // filtered list.
             CreateProductItemListWithoutVideo();
            // The title page is page 0, and later calls such as setSelectedImageInProduct use the
            // current page.
            _pbProdInstance.CurrentPageIndex = 0;
            // Example: a binding margin of 0.2 and a keep-out of 0.1 give a left area of 0.3 and a
            // right area of 0.1. With no margin shown, left and right are equal.
            State["AdditionalLeftKeepOutArea"] = _bindingMargin + _textKeepOutArea;

            State["AdditionalRightKeepOutArea"] = _textKeepOutArea;


        }
        /// <summary>
        /// "previewpageready", e
        /// </summary>
        public event FormTitlePageComposition.PreviewPageReadyHandler PreviewPageReady;

        /// <summary>
        /// Passes the page straight to subscribers and does nothing when there are none.
        /// </summary>
        protected override void FirePreviewPageReady(int pageIndex, Image page)
        {
            if (PreviewPageReady != null)
            {
                PreviewPageReady(pageIndex, page);
            }
        }
        /// <summary>
        /// get/set CurrentPictureInfo.
        /// 
        /// Stand alone info on a pocket of Picture
        /// </summary>
        public IProductInputHole CurrentPictureInfo
        {
            get { return _currentPictureInfo; }
            set { _currentPictureInfo = value; }
        }

        /// <summary>
        /// "currentproductitems", list of images for editing
        /// 
        /// inerator throught the items                    
        /// </summary>
        public List<IProductItem> CurrentProductItems
        {
            get { return _currentProductItems; }
        }

       
        /// <summary>
        /// Keeps non-video items in batch order. With a batch of [photo, video, photo], list index
        /// 0 maps to batch index 0 and list index 1 maps to batch index 2.
        /// </summary>
        protected void CreateProductItemListWithoutVideo()
        {
            bool isVideo = false;
            List<IProductItem> itemList = new List<IProductItem>();
            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
                isVideo = IsVideoSource(i);
                if (isVideo == false)
                {
                    IProductItem item = _currentItemBatch[i];
                    itemList.Add(item);
                }
            }
            _currentProductItems = itemList; 
        }
        /// <summary>
        /// Does nothing when pictureInfo is null. Otherwise it clears the render queue, puts hole
        /// 0's input of the given page in State as the image to edit, and puts the item behind
        /// pictureInfo in State as the item to edit. It then drops that image's cached render and
        /// navigates.
        /// </summary>
        private void NavigateToEdit(int pageIndex, IProductInputHole pictureInfo, string editNavigation)
        {
            if (pictureInfo != null)
            {
                //we have to remove the existing render request from queue before we can proceed.  If you leave the rotate
                //in the queue behind other render requests, it causes a significant delay on the preview/edit pathway.  Particularly
                //if you are doing multiple edits in a row.  the second edit might sit in the queue for 5-10 seconds
                RenderThread.Queue.DeleteAll(true);
                
                State["image-to-edit"] = ((_pbProdInstance.GetPhotoBookPage(pageIndex)).Holes[0].Input as IEditImage);
                IProductItem selectedItem = this._pbProdInstance.GetProductItemForUserInput(pictureInfo.Input);
                State["item-to-edit"] = selectedItem;

                // The render cache is keyed by the UniqueID of the hole's ProductInputImage, so
                // dropping this entry forces a fresh render after the edit.
                string name = (((IProductCompoundInputLayoutInfo)pictureInfo.Input).ProductInputImage).UniqueID;
                RemoveRenderedImage(name);

                Navigate(editNavigation);
            }
        }


        /// <summary>
        /// Disposes the cached bitmap before removing it, which releases its resources at once. A
        /// missing key is harmless: TryGetValue leaves the image null and Remove does nothing.
        /// </summary>
        private void RemoveRenderedImage(string identifierKey)
        {
            Image existingImage;
            _renderedImages.TryGetValue(identifierKey, out existingImage);
            if (existingImage != null)
            {
                existingImage.Dispose();
            }
            _renderedImages.Remove(identifierKey);
        }

        /// <summary>
        /// GetCollageProductSize - Get ProductSize
        /// </summary>
        /// <returns></returns>
        public Size GetCollageProductSize()
        {
            int maxWidth;
            int maxHeight;
            Size size = GetProductSize();

            string productUsage = "";

            if (State.Contains("ProductUsage"))
            {
                productUsage = (string)State["ProductUsage"];
            }

            // An empty usage string contains no "portrait", so it falls into the landscape branch.
            if (productUsage.Contains("portrait"))
            {
                maxWidth = Math.Min(size.Width, size.Height);
                maxHeight = Math.Max(size.Width, size.Height);
            }
            else
            {
                maxWidth = Math.Max(size.Width, size.Height);
                maxHeight = Math.Min(size.Width, size.Height);
            }

            size.Width = maxWidth;
            size.Height = maxHeight;

            return size;
        }




        /// <summary>
        /// get ProductID
        /// </summary>
        public string ProductID
        {
            // Returns the ID set on entry, or the fixed 4x6 photo book ID before any entry has set
            // one.
            get
            {
                if (_currentProductID != null)
                {
                    return _currentProductID;
                }
                else
                {
                    return "PhotoBook4x6";
                }
            }
        }
 
        /// <summary>
        /// get SortingSucceeded
        /// </summary>
        public bool SortingSucceeded
        {
            get
            {
                return _sortingSucceeded;
            }
        }

     
        /// <summary>
        /// Gets # of thumnails.
        /// </summary>
        public int NumberOfThumbnails
        {
            get
            {
                // Returns 0 for a null list rather than throwing.
                if (_currentProductItems == null)
                {
                    return 0;
                }
                return _currentProductItems.Count;
            }
        }


        /// <summary>
        /// Get the Size of the active hole.  Image aspect ratio is enforced on this hole.
        /// </summary>
        /// <returns>Size structure containing width and height of active editable picture portion </returns>
        private Size GetProductSize()
        {

            // Any exception from the definition lookup is logged and gives 0 by 0. A null
            // definition also gives 0 by 0, and the hole sizes are truncated by the int cast, for
            // example 5.9 becomes 5.
            ProductInfo.ProductDefinition productDef = null;
            try
            {
                productDef = ProductInfo.GetDefinition(this._currentProductID);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred in GetProductSize() : {0}. " + ex.ToString());
                return new Size(0, 0);
            }

            Size size;
            size = new Size();
            if (productDef != null)
            {
                size.Width = (int)productDef.MainHoleWidth;
                size.Height = (int)productDef.MainHoleHeight;
            }
            return size;
        }
        /// <summary>
        /// get/set backgroundImage
        /// </summary>
        public Image backgroundImage
        {
            get
            {
                return _backgroundImage;
            }
            private set
            {
                _backgroundImage = value;
            }
        }
        /// <summary>
        /// get/private set creative list
        /// </summary>
        public ProductSelectionList creativeList
        {
            get
            {
                return _creativeList;
            }
            private set
            {
                _creativeList = value;
            }
        }
        /// <summary>
        /// Loads lazily from State the first time it is read and then keeps the cached instance
        /// even if State changes. While the key is missing it returns null and tries again on the
        /// next read.
        /// </summary>
        private IProductInstance CurrentProduct
        {
            get
            {
                if (_currentProduct == null)
                {
                    if (State.Contains("current-product-instance"))
                    {
                        _currentProduct = (IProductInstance)State["current-product-instance"];
                    }
                }
                return _currentProduct;
            }
            set
            {
                _currentProduct = value;
            }
        }

        public void HandleRejection()
        {
            // A rejection leaves this form through the "continue" navigation instead of composing
            // a title page.
            Redirect("continue");
        }
        /// <summary>
        /// Turns the hole's image by 90 degrees. On a CTS page the rotation skips crop adjustment
        /// and the crop is reset to the full image. The method then drops the cached render, clears
        /// the page layout and recomputes pageInfoRoi.
        /// </summary>
        public override void RotatePicture(int pageIndex, IProductInputHole pictureInfo)
        {
            if (pictureInfo != null)
            {
                IEditImage itemSource = ((IProductCompoundInputLayoutInfo)(pictureInfo.Input)).ProductInputImage;
                IEditFormHelper editForm;
                // rotateItem adjusts the crop if we are on an image where aspect ratio
                // is not enforced.  photobook holes don't enforce aspect ratio, so we want
                // false in those cases.  Otherwise the crop isn't right if we rotate.
              if ((_pbProdInstance.GetPhotoBookPage(pageIndex)) is PhotoBookCTSPage)
                {
                    MIKE.RotateItem(itemSource, 90, false);
                    editForm = itemSource.BeginEdit(EditNames.CropName, false);
                    // The normalized region (0, 0, 1, 1) covers the whole rotated image.
                    editForm.WriteNamedRoiParameter(ParameterNames.CropRegion, new Roi(0, 0, 1, 1));
                    itemSource.EndEdit(true);
                }
                else
                {
                    MIKE.RotateItem(itemSource, 90, true);
                }
                string name = (((IProductCompoundInputLayoutInfo)(pictureInfo.Input)).ProductInputImage).UniqueID;
                RemoveRenderedImage(name);


                // clear so that the layout gets recalculated
                _pbProdInstance.GetPhotoBookPage(pageIndex).RecalculateLayout(false);
                // Updates pageInfoRoi from the recalculated layout so the crop editor sees the new
                // position.
                RefreshLayoutsForTitlePage(pageIndex);
            }
        }

        private void RefreshLayoutsForTitlePage(int pageIndex)
        {
            UpdateTitlePageInfo(_pbProdInstance.GetPhotoBookPage(pageIndex));
        }

        public IEditImage CurrentImage
        {
            get { return _currentSelectedImage; }
            set { _currentSelectedImage = value; }
        }

        public int imageSelectedIndex
        {
            get
            {
                return _currentImageSelectedIndex;
            }
            set
            {
                _currentImageSelectedIndex = value;
            }
        }
        public IPhotoBookPage GetMyPhotoBookPage(int index)
        {
            return _pbProdInstance.GetPhotoBookPage(0);
        }
        public void AddPictureToPageInfo()
        {
            //use default page
            IPhotoBookPage pbPage = _pbProdInstance.GetPhotoBookPage(0);
            // When page 0 needs no more inputs to be full, its hole 0 input is removed from the
            // book first. This frees the hole so setSelectedImageInProduct finds it empty and
            // creates the new copy there.
            if (pbPage.NumInputsToAddToFillPage < 1)
            {
                ProductEdits test = pbPage.Holes[0].Input as ProductEdits;
                ISource[] source = new ISource[1] { test.Source.Source };
                pbPage.MyBook.RemoveInputFromPage(pbPage.Holes[0].Input);
                setSelectedImageInProduct();

               int numHoles = _pbProdInstance.GetPhotoBookPage().Holes.Count;


               List<ProductEdits> products = new List<ProductEdits>(numHoles);
               List<string> productIdentifiers = new List<string>(numHoles);

                foreach (IProductInputHole hole in _pbProdInstance.GetPhotoBookPage().Holes)
                {
                    test = hole.Input as ProductEdits;
                    source[0] = test.Source.Source;

                    products.Add(test.Source.Supplier as ProductEdits);
                    productIdentifiers.Add(_pbProdInstance.Identifier.InstanceID.ToString());
                }

               List<IProductInputImage> tmpProductInputImage = new List<IProductInputImage>();
               tmpProductInputImage.Add(((IProductCompoundInputLayoutInfo)_pbProdInstance.GetPhotoBookPage().Holes[0].Input).ProductInputImage);
            }
            else
            {
                setSelectedImageInProduct();
            }
        }

        /// <summary>
        /// Replaces the title page image. The old temporary item is taken from a field or, once,
        /// from "savedTitlePage"; it is removed from page 0 and deleted in MIKE. A new copy of the
        /// selected item is then created and added when hole 0 is empty or the page has no holes,
        /// and hole 0's input is published for editing. Every failure is logged and not thrown.
        /// </summary>
        public void setSelectedImageInProduct()
        {
            try
            {
                string destination = (string)State["Destination"];
                string appName = State["application-name"].ToString();
                // "savedTitlePage" is read only when no temporary item is held and is removed
                // right away, so it is used at most once.
                if (tmpItem == null && State.Contains("savedTitlePage"))
                {
                    tmpItem = (IProductItem)State["savedTitlePage"];
                    State.Remove("savedTitlePage");
                }

                try
                {
                    if (tmpItem != null)
                    {
                        try
                        {
                            if (_pbProdInstance.GetPhotoBookPage().Holes.Count > 0 && _pbProdInstance.GetPhotoBookPage().Holes[0].Input != null)
                            {
                                _pbProdInstance.RemoveProductItemFromPage(0, tmpItem);
                            }
                        }
                        catch (Exception ex)
                        {
                            _logger.LogErr("FormTitlePageComposition: Removing Item from product instance and Deleting Item from Mike" + ex + ex.StackTrace);
                        }

                        try
                        {
                            // A failed delete is ignored without logging, and the method goes on
                            // to place the new item.
                            _mike.DeleteItem(tmpItem);
                        }
                        catch (System.Exception)
                        {
                        }
                    }

                    // When the old input could not be removed and hole 0 still holds it, no new
                    // item is created, and the aspect ratio keeps its earlier value.
                    if ((_pbProdInstance.GetPhotoBookPage().Holes.Count > 0 && _pbProdInstance.GetPhotoBookPage().Holes[0].Input == null) ||
                              _pbProdInstance.GetPhotoBookPage().Holes.Count == 0)
                    {
                        tmpItem = _mike.CreateItem(CurrentProductItems[imageSelectedIndex], CurrentProductItems[imageSelectedIndex].InputSource, "Write1toDisk", destination, appName);
                        _pbProdInstance.AddProductItemToPage(0, tmpItem);
                        // The double cast avoids integer division: 2000 / 3000 would give 0 with
                        // ints but gives about 0.667 here.
                        _selectedImageAspectRatio = (double)tmpItem.ItemDataSupplier.Width / tmpItem.ItemDataSupplier.Height;
                    }

                }
                catch (Exception ex)
                {
                    _logger.LogErr("FormTitlePageComposition: Error adding the copy of the title page images image source to Mike" + ex);
                }

                // Both keys get the same hole 0 input object. With no holes this indexing throws,
                // and the outer catch logs the error.
                State["image-to-edit"] = _pbProdInstance.GetPhotoBookPage().Holes[0].Input;
                State["item-to-edit"] = _pbProdInstance.GetPhotoBookPage().Holes[0].Input;
            }

            catch (Exception ex)
            {
                _logger.LogErr("FormTitlePageComposition: Could not add image to product instance!" + ex.StackTrace + ex);
            }
        }

        public RectangleF pageInfoRoi
        {
            get { return _currentImageROI; }
            set { _currentImageROI = value; }
        }

        /// <summary>
        /// Publishes the render cache and the title ROI in State so the next form and a later
        /// return through EnteringForm can reuse them. It runs before the base action and before
        /// text navigation.
        /// </summary>
        private void SetupState()
        {          
            State["photobook-rendered-images"] = _renderedImages;
            State["titlepageroi"] = _titleImageRoiInches;
        }

        public bool firstTimeSort
        {
            // True until a successful SortImages adds the flag. The SortByDate setter and
            // ClearOutEverything remove the flag again.
            get { return !State.Contains("ImagesSorted"); }
        }
        /// <summary>
        /// Sorts the product's images by date or name and records success in both _sortingSucceeded
        /// and the "ImagesSorted" flag. Balancing runs even when the sort fails, as long as the
        /// product is not balanced yet.
        /// </summary>
        public void SortImages()
        {
            // The flag is removed first, so a failed sort leaves it absent and firstTimeSort
            // reports true again.
            State.Remove("ImagesSorted");
            _sortingSucceeded = false;
            try
            {
                if (SortByDate)
                {
                    _pbProdInstance.SortImages("date");
                }
                else
                {
                    _pbProdInstance.SortImages("name");
                }

                  _sortingSucceeded = true;
                State.Add("ImagesSorted", "true");
            }
            catch (Exception ex)
            {
                _logger.LogErr("EnteringForm():  Failure sorting images! " + ex.ToString());
            }
            // only balance if not balanced already
            if (!_pbProdInstance.Balanced)
            {
                bool useOptimalNumPages = false;
                // The extra pages hint is read once and removed, so later balancing runs without
                // optimal page counts unless the hint is set again.
                if (State["optimal-extra-pages-needed"] != null)
                {
                    useOptimalNumPages = ((int)State["optimal-extra-pages-needed"] > 0);
                    State.Remove("optimal-extra-pages-needed");
                }
                _pbProdInstance.BalanceProductsOnPages(useOptimalNumPages);
            }
        }



        public override void HandleAction()
        {
           // State must be published before the base action navigates away, or the next form would
           // not see the render cache and the title ROI.
           SetupState();
            base.HandleAction();
        }
        
        public override void HandlePrevious()
        {
            // Everything this form created is removed before going back, so the earlier step
            // starts from a product without it.
            ClearOutEverything();
            base.HandlePrevious();
        }
        /// <summary>
        /// Start over handling
        /// </summary>
        /// <returns></returns>
        public override bool HandleStartOver()
        {            
            // Queued thumbnail and preview render requests are named by the application name plus
            // a suffix. Deleting them stops stale renders for a product that is about to be
            // removed.
            RenderThread.Queue.Delete(State["application-name"].ToString() + THUMBS_SUFFIX);
            RenderThread.Queue.Delete(State["application-name"].ToString() + PREVIEW_SUFFIX);

            ClearOutEverything();  
            return base.HandleStartOver();

            
        }
        /// <summary>
        /// Tells controll what was selected sort by date or name
        /// </summary>
        /// <returns></returns>
        public bool SortByDate
        {
            get
            {
                return _sortByDate;
            }
            set
            {
                // Setting the same value does nothing. A change clears "ImagesSorted" so the next
                // sort runs with the new key.
                if (_sortByDate.Equals(value))
                {
                    return;
                }
                _sortByDate = value;
                State.Remove("ImagesSorted");
            }
        }

        public string CreativeName { get { return _creativeName; } private set { _creativeName = value; } }
        public string CreativeSize { get { return _creativeSize; } private set { _creativeSize = value; } }
        public int NumPhotobookPages { get { return _numPhotobookPages; } private set { _numPhotobookPages = value; } }

        public override void GetPreviewPage(int pageIndex)
        {
            // Records the page being previewed and asks the inherited RequestPage for a
            // preview-size render, which ends up reported through FirePreviewPageReady.
            _currentPreviewPage = pageIndex;
            IPhotoBookPage pbPage = _pbProdInstance.GetPhotoBookPage(pageIndex);
            RequestPage(pbPage, PREVIEW_SUFFIX, true);
        }

        /// <summary>
        /// Creates a background image from the page only when a theme choice is in State and page 0
        /// has no background yet. Returning from an edit finds the background already set, so
        /// nothing happens.
        /// </summary>
        public void LayoutPages()
        {            
            if (State.Contains("my-pictures-theme-choice") && _pbProdInstance.GetPhotoBookPage(0).BackgroundUserImage == null)
            {
                // If user comes back from edit, just layout. But if its their first visit, BackgroundFile should be created.
                IProductInputImage inputForBg = CreateBackgroundFileFromPage(_pbProdInstance.GetPhotoBookPage());
                _pbProdInstance.GetPhotoBookPage(0).BackgroundUserImage = inputForBg;
            }
        }
        /// <summary>
        /// Updates the TitlePageInfo - which contains the Roi and other sundry details that navigated to
        /// Form TitlePageCropEdit
        /// </summary>
        /// <param name="pbPage"></param>
        protected void UpdateTitlePageInfo(IPhotoBookPage pbPage)
        {
            List<IProductInputHole> picHoles = pbPage.Holes;
            PhotoBookHelper.CutOutHelper helper = PhotoBookHelper.Instance.GetCutOutInfoForSize(_pbProdInstance.ProductID);

            int picNum = 0;

            foreach (IProductInputHole picHole in picHoles)
            {
                ProductEdits edits = picHole.Input as ProductEdits;
                if (edits != null)
                {
                    if (helper.IsOn)
                    {
                        double bindingCutout;

                        if (_bindingMargin >= 1)
                        {
                            bindingCutout = _bindingMargin / 2;
                        }
                        else if (_bindingMargin > 0)
                        {
                            bindingCutout = _bindingMargin;
                        }
                        else
                        {
                            _bindingMargin = 0.5;
                            bindingCutout = _bindingMargin;
                        }


                       IProductInputImage imageInfo = picHole.Input as IProductInputImage;                                                                       

                        pageInfoRoi = new RectangleF((float)(_pbProdInstance.GetPhotoBookPage()).Holes[0].ImageNormalizedRoi.XLoc,
                                                       (float)(_pbProdInstance.GetPhotoBookPage()).Holes[0].ImageNormalizedRoi.YLoc,
                                                       (float)(_pbProdInstance.GetPhotoBookPage()).Holes[0].ImageNormalizedRoi.Width,
                                                       (float)(_pbProdInstance.GetPhotoBookPage()).Holes[0].ImageNormalizedRoi.Height);

                        

                    }
                    else
                    {
                        pageInfoRoi = new RectangleF((float)(_pbProdInstance.GetPhotoBookPage()).Holes[0].ImageNormalizedRoi.XLoc,
                                                      (float)(_pbProdInstance.GetPhotoBookPage()).Holes[0].ImageNormalizedRoi.YLoc,
                                                      (float)(_pbProdInstance.GetPhotoBookPage()).Holes[0].ImageNormalizedRoi.Width,
                                                      (float)(_pbProdInstance.GetPhotoBookPage()).Holes[0].ImageNormalizedRoi.Height);

                    }
                    picNum++;
                }

            }
        }

        /// <summary>
        /// Renders the input of hole 0 on page 0 synchronously at medium input resolution, fitting
        /// its longest side to the larger preview dimension; an 800 by 600 preview gives 800. Crop
        /// and product input crop edits are excluded, so the whole image is returned instead of the
        /// cropped part.
        /// </summary>
        public Image GetImageInActiveHole()
        {            
            Image image = null;
            uint maxSize = (uint)Math.Max(_previewSize.Width, _previewSize.Height);
            RenderRequest req = new RenderRequest("FormTitlePageCompositionController+activeholeimage", _pbProdInstance.GetPhotoBookPage(0).Holes[0].Input as IRenderable, null, maxSize);
            req.InputRes = ImageSize.medium;
            req.Priority = 0;
            // Exclusions are given as one comma-separated list of edit names.
            req.EditExclusions = EditNames.CropName + "," + EditNames.ProductInputCropName;
            RenderThread.Queue.AddAndWait(req, out image);
            return image;
        }

        #endregion
        #region Private Methods
        /// <summary>
        /// Tears down everything this form set up, in order: State keys, the balance flag, the sort
        /// key, the temporary item, and the product in the order and in MIKE. Each teardown step
        /// catches and logs its own exceptions, so a failure does not stop the later steps. The
        /// final nulling means EnteringForm must run again before the product is used.
        /// </summary>
        public void ClearOutEverything()
        {

            // Clear out any left over state variables just in case
            if (State.Contains("photobook-rendered-images"))
            {
                State.Remove("photobook-rendered-images");
            }
            if (State.Contains("photobook-page-list"))
            {
                State.Remove("photobook-page-list");
            }
            if (State.Contains("pb-page-text-edit-index"))
            {
                State.Remove("pb-page-text-edit-index");
            }
            if (State.Contains("image-to-edit"))
            {
                State.Remove("image-to-edit");
            }
            if (State.Contains("item-to-edit"))
            {
                State.Remove("item-to-edit");
            }
            if (State.Contains("ImagesSorted"))
            {
                State.Remove("ImagesSorted");
            }

            // Make sure to reset the balance flag b/c we are going to reset the
            // whole PB GetProducts() variable down below.  Don't want stale data to
            // get in the way when we're repopulating the PB.
            if (_pbProdInstance != null) _pbProdInstance.Balanced = false;
            
            // When the key was false, the setter also clears "ImagesSorted", which is already gone
            // at this point.
            SortByDate = true;


            if (tmpItem != null)
            {
                try
                {
                    // The hole input is captured before the item is removed, so the same input can
                    // then be taken out of the book's input list.
                    if (_pbProdInstance != null && _pbProdInstance.GetPhotoBookPage(0).Holes[0].Input != null)
                    {
                        IProductCompoundInput input = _pbProdInstance.GetPhotoBookPage(0).Holes[0].Input;
                        _pbProdInstance.RemoveProductItemFromPage(0, tmpItem);
                        _pbProdInstance.RemoveProductItem(tmpItem);
                        _pbProdInstance.GetPhotoBookPage(0).MyBook.RemoveInputFromBook(input);
                    }
                }
                catch (Exception ex2)
                {
                    _logger.LogErr("FormTitlePageCompositionController: Error removing product item from Title Page: {0}, {1}", ex2, ex2.StackTrace);
                }

                try
                {
                    _mike.DeleteItem(tmpItem); 
                }
                catch (Exception ex)
                {
                    _logger.LogErr("FormTitlePageCompositionController: Error deleting item from Mike for Title Page: {0}, {1}", ex, ex.StackTrace);
                }
            }

            try
            {
                _currentImageSelectedIndex = -1;
                if (_pbProdInstance != null)
                {
                   // User inputs are cleared before the product leaves the order and MIKE.
                   _pbProdInstance.GetPhotoBookPage().MyBook.UserInputs.Clear();
                    _pbProdInstance.RemoveProductFromOrder();
                    _mike.RemoveProduct(_pbProdInstance);
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormTitlePageCompositionController: Error clearing product instance for TitlePage: {0}, {1}", ex, ex.StackTrace);
            }

            _pbProdInstance = null;
            _renderedImages = null;
            tmpItem = null;
            _titleImageRoiInches = null;
            RoiInches = null;
        }

        /// <summary>
        /// A fixed scratch file path, so each text edit overwrites the previous rendered page.
        /// </summary>
        private static string RENDERED_PAGE_FILENAME = PathAccessor.Qualify(@"{imaging-scratch}\RenderedPage.jpg");

        /// <summary>
        /// Saves the rendered page to the scratch file and disposes the bitmap whether the save
        /// succeeds or fails. It then sets the page itself as the image to edit and stores the page
        /// index under two keys. Finally it publishes shared state and opens the modify text form
        /// when a text edit already exists, or the add text form otherwise.
        /// </summary>
        public void AddTextButtonClicked(int pageIndex, Image renderedPage)
        {
            if (CreateRenderedPageFile(renderedPage, RENDERED_PAGE_FILENAME))
            {
                renderedPage.Dispose();
                // Kiosk source
                FileImageSource source = new FileImageSource();
                source.OriginalFileName = RENDERED_PAGE_FILENAME;
                source.MediaObj = new Velneto.RetailPlatform.Input.InputMedia();
                source.MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";

                ImageEdits edits = new ImageEdits(source);
                source.OnRampEnhanceModeOverride = "None";

                IEditImage editImage = _pbProdInstance.GetPhotoBookPage(pageIndex);                
                State["image-to-edit"] = editImage;
                // Stored as a nullable int, while "currentPage" gets the boxed plain int.
                State["pb-page-text-edit-index"] = (int?)pageIndex;
                State["currentPage"] = pageIndex;

                SetupState();

                if (editImage.EditIsInChain(EditNames.TextName))
                {
                    Navigate("modifyPageText");
                }
                else
                {                    
                    Navigate("addPageText");
                }
            }
            else
            {
                renderedPage.Dispose();
                // Thrown only after the bitmap is disposed, so the caller must not use
                // renderedPage afterwards.
                throw new Exception("CreateRenderedPageFile() failed!");
            }
        }
        #endregion
    }
}
