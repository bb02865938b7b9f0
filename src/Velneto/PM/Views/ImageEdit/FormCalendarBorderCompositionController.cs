/*
 * Drives a calendar page-composition screen. It builds one product instance per calendar month
 * from a product selection list and a month range held in session State, or hands that work to
 * PerpetualCalendars for a perpetual set. When a cover sheet is pending, it shifts every
 * per-product slot down by one and puts a cover product at index 0. The user can step between
 * pages and swap, rotate or remove the image in the active hole. Previews centre the page's border
 * image on a filled bitmap and draw the cropped user image under it. The per-product arrays are
 * indexed in parallel with _product; EditButtonClicked saves them to State and
 * CreateMultipleProducts restores them when the form is entered again.
 */
using System;
using System.Collections;
using System.Threading;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.Preview;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// This class is used as the Controller for the FormBorderComposition Page.
    /// </summary>
    [System.CLSCompliant(false)]
    public class FormCalendarBorderCompositionController : FormBorderCompositionController
    {
        /// <summary>
        /// FileName for the cover sheet -  will get changed to a qualified name where this goes - need to find where the temp dir it is at -
        /// Cover sheet has no image to worry about.  - just the text information.
        /// </summary>
        private static string RENDERED_PAGE_FILENAME = PathAccessor.Qualify("{imaging-scratch}\\RenderedPage.jpg");
        /// <summary>
        /// there is a separate thread for processing the
        /// asynchronous jobs on the _asyncJobList.
        /// </summary>
        protected System.Threading.Thread _asyncJobQueueThread;

        // Z Order Budget revision - Subset: Start
        /// <summary>
        /// When dealing with perpetual calendars, 2 products are required per position in the calendar
        /// this specifies if we have done this yet
        /// </summary>
        public enum PerpCalState
        {
            /// <summary>
            /// Zero is the default value of an enum, so a field of this type that is never assigned
            /// reads as Unset.
            /// </summary>
            Unset = 0,
            NotPerpetual = 1,
            Perpetual = 2
        };
        // Z Order Budget revision - Subset: End

        private BorderInfo _borderInfo = new BorderInfo();

        /// <summary>
        /// Constructor - Creates a new instance of FormBorderCompositionController class.
        /// </summary>
        /// <param name="navigator">Navigator instance for Microsoft's NavMgr</param>
        public FormCalendarBorderCompositionController(Navigator navigator)
            : base(navigator)
        {
            // Assigned after the base constructor has run, so this logger, with this class's
            // category name, is the one in effect for the instance.
            _logger = new LoggingHelper("FormCalendarBorderCompositionController");
        }

        /// <summary>
        /// Make sure that any edits in progress are completed.
        /// </summary>
        protected override void EndBorderEdits()
        {
        }

        /// <summary>
        /// Add or modify the text on the cover sheet page.  The cover sheet has no user image
        /// in it for us to play with.  It will also never show up in the BorderInfo Etc because
        /// it does not have a user image to worry about with it.  The text that will be displayed
        /// was set in the business object MIKE - the UI has nothing to do with it.  All it does
        /// is determine the calPageText which is basically the EMPTY Text in CreateUserProduct.
        /// </summary>
        /// <param name="renderedPage">item that will need to be saved off so it has a file name for the next page</param>
        new public void AddPageTextButtonClicked(Image renderedPage)
        {
            // The page must be on disk first, because the image source below refers to it only by
            // file name. On failure the else branch still disposes the image before throwing, so
            // the caller's bitmap is released on both paths.
            if (CreateRenderedPageFile(renderedPage, RENDERED_PAGE_FILENAME))
            {
                // Before moving on, release the resources associated with this Image so
                // we don't have IdsPartner memory leaks.
                renderedPage.Dispose();


                // Builds an image source that reads the file just written, tagged with a media
                // object that carries a fixed media type string.
                var iFileImageSource = new FileImageSource();
                iFileImageSource.OriginalFileName = RENDERED_PAGE_FILENAME;
                iFileImageSource.MediaObj = new InputMedia();
                iFileImageSource.MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";

                // The layers wrap each other in turn: file source inside ImageEdits, ImageEdits
                // inside ProductEdits.
                var aEdits = new ImageEdits(iFileImageSource);

                // The enhance-mode override is set on the same source object that was passed to
                // ImageEdits above.
                iFileImageSource.OnRampEnhanceModeOverride = "None";

                var aProductEdits = new ProductEdits(aEdits);
                // The current page's text helper picks the route. If it is non-null, it is
                // attached to the new edits and navigation goes to "modifyPageText". If it is
                // null, navigation goes to "addPageText" without attaching anything.
                IImageEditHelper textEditHelper = _product[CurrentProductIndex].TextEditHelper;
                if (textEditHelper != null)
                {
                    ((IEditImage3)aProductEdits).AttachHelper(textEditHelper);
                    this.Navigate("modifyPageText");
                }
                else
                {
                    this.Navigate("addPageText");
                }
            }
            else
            {
                renderedPage.Dispose();
                throw new Exception("CreateRenderedPageFile() failed!");
            }
        }

        /// <summary>
        /// Make sure any bells and whistles are cleaned up.
        /// </summary>
        override public void RecoverFromMediaRemoved()
        {
        }

        /// <summary>
        /// Make a call to preview image (at the current product and active image hole).
        /// </summary>
        public void NeedPreviewImage()
        {
            // The page and hole are captured when the request is made, so the queued job refers to
            // what was current at that moment even if the user moves on before the worker runs it.
            int productIndex = CurrentProductIndex;
            int imageHole = ActiveImageHole;
            AsyncJobRequest jobRequest = new AsyncJobRequest(this, AsyncJobRequest.JobType.Product, productIndex,
                imageHole, true,
                _previewImageWithoutHighlightNeedsUpdate);

            // _asyncJobList is shared with the job-queue thread, so every addition happens under
            // its SyncRoot.
            lock (_asyncJobList.SyncRoot)
            {
                _asyncJobList.Add(jobRequest);
            }

            // The event is set after the lock is released, so a worker woken by it finds the job
            // already in the list.
            _asyncJobAddedEvent.Set();
        }

        /// <summary>
        /// Implement a template method to allow code to be executed when this form is loaded.
        /// This is also where we load the _activeImageHole from state.
        /// </summary>
        override public void EnteringForm()
        {
            // These flags are reset on each entry; later steps may turn audio off again (no
            // sources, an existing batch being edited, or a cover sheet in use).
            _shouldPlayAudio = true;
            _shouldPlayEditPanelAudio = false;
            _previewImageWithoutHighlightNeedsUpdate = true;

            // A batch saved by an earlier visit is picked up here; the merge block further down
            // may replace or extend it.
            if (State["itembatch-information"] != null)
                _currentItemBatch = State["itembatch-information"] as ItemBatchInformation;

            //***********************************************
            string createCoverSheet = Cfg.GetString(@"BasicSettingsValues\", "MakeCoverSheet", "Ask");

            // The cover-sheet state comes from two places: the "coversheet-exists" State value and
            // the MakeCoverSheet setting read just above, which defaults to "Ask".
            string coverSheetExists = (string)State["coversheet-exists"];


            _useCoverSheet = false;
            // A cover sheet is used only when "coversheet-exists" is "true" (any case) and either
            // the setting is exactly "Yes", or the setting is "ask" in any case and
            // "coversheet-use" is exactly "yes". Example: setting "Ask" with "coversheet-use" =
            // "Yes" gives false, because that comparison is case-sensitive.
            if (coverSheetExists != null && coverSheetExists.ToLower() == "true")
            {
                if (createCoverSheet == "Yes")
                {
                    // the cherry on top
                    _useCoverSheet = true;
                }
                else
                {   // set the property
                    if (createCoverSheet.ToLower() == "ask")
                    {
                        string useCoverSheet = (string)State["coversheet-use"];
                        if (useCoverSheet != null && useCoverSheet == "yes")
                        {   // do the cherry
                            _useCoverSheet = true;
                        }
                    }
                }
            }

            // createTheCoverPage stores "yes" under this key. Reading it back here keeps the
            // `_useCoverSheet && !_coverSheetAdded` checks from inserting a second cover on later
            // entries.
            string isCovAdded = State["cover-sheet-added"] as string;
            _coverSheetAdded = (isCovAdded == "yes");
            //***********************************************

            // make sure our batch object (items to print) are setup - primed and loaded - heavy lifting state of state so to speak
            if (_currentBatch == null)
            {
                //****************************************
                if (State["context-product-tally"] != null)
                    _productItemTally = State["context-product-tally"] as Hashtable;
                else
                    _productItemTally.Clear();
                //****************************************

                State["default-product"] = "Write1toDisk";

                // "default-product" is set to a fixed id on the line above, so both
                // _defaultProductID and the new BatchInformation are always built from that id.
                _defaultProductID = State["default-product"].ToString();
                _currentBatch = new BatchInformation(State, State["default-product"].ToString());
                // A first entry starts at hole 0. The page comes from "fbc-currentPage", which
                // EditButtonClicked saves before leaving for the edit screen.
                _activeImageHole = 0;
                if (State["fbc-currentPage"] != null)
                    _currentPage = (int)State["fbc-currentPage"];
                else
                    _currentPage = 0;

                // The session is looked up only to fetch the "mike" business object, and only when
                // it is not already held.
                ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);

                if (_mike == null)
                    _mike = session.GetBusinessObject("mike") as MIKE;

                // With no sources, the batch is cleared, the image index is dropped and audio is
                // silenced. The method returns before any products, item list or hole rectangles
                // are built.
                if (_currentBatch.NumberOfSources < 1)
                {
                    _currentBatch = null;
                    State.Remove("context-image-index");
                    _shouldPlayAudio = false;
                    return;
                }

                // On a return trip from the edit screen, "num-productInstance" is in State, so
                // CreateMultipleProducts restores the saved arrays instead of building new
                // products.
                CreateProducts();
            }
            else // editing an existing item_Batch
            {
                // Re-entering with a live batch keeps the products already built; only the page
                // index is refreshed from State.
                _shouldPlayAudio = false;
                if (State["fbc-currentPage"] != null)
                    _currentPage = (int)State["fbc-currentPage"];
            }

            ChangeCollageProduct(); // change first because we have to do this before changing products
            //***********************************************

            // if we do not have _currentItemBatch,
            //   create it.
            // if _currentItemBatch,
            //   see if there's new images to add.
            if (!State.Contains("itembatch-information"))
            {
                // The batch loaded earlier, if any, is reused; otherwise a new one is created from
                // State. Either way it is published under "itembatch-information".
                if (_currentItemBatch == null)
                    _currentItemBatch = new ItemBatchInformation(State);
                State["itembatch-information"] = _currentItemBatch;
            }
            else
            {
                _currentItemBatch = State["itembatch-information"] as ItemBatchInformation;
                // Items arriving in "context-itembatch-info" that the current batch does not yet
                // hold are inserted at "context-image-index". The index is then reset to the
                // position in the merged batch of the incoming batch's selected item, plus one if
                // anything was inserted. Example: if the selected item is found at 3 and two items
                // were added, the index becomes 4; if nothing was added, it stays 3.
                if (State["context-itembatch-info"] != null)
                {
                    // This unboxing expects "context-image-index" to be present whenever
                    // "context-itembatch-info" is.
                    int imIndex = (int)State["context-image-index"];
                    ItemBatchInformation itembatch = State["context-itembatch-info"] as ItemBatchInformation;

                    List<IProductItem> list = new List<IProductItem>();
                    for (int i = 0; i < itembatch.NumberOfProducts; i++)
                    {
                        IProductItem pi = itembatch[i];
                        int curIdx = _currentItemBatch.FindItemIndex(pi);
                        if (curIdx == -1)
                        {
                            list.Add(pi);
                        }
                    }

                    _currentItemBatch.InsertNewProductItems(list, imIndex);
                    ArrayList arr = new ArrayList(list.Count);
                    for (int i = 0; i < list.Count; i++)
                    {
                        arr.Add(_currentItemBatch.FindItemIndex(list[i]));
                    }
                    arr.Sort();
                    // The selected item is looked up again after insertion, because inserting
                    // items moves existing ones to new positions.
                    IProductItem pi1 = itembatch[itembatch.SelectedIndex];
                    imIndex = _currentItemBatch.FindItemIndex(pi1);
                    if (arr.Count > 0)
                        imIndex++;
                    State["context-image-index"] = imIndex;
                    State.Remove("context-itembatch-info");
                }
            }

            //Make sure we don;t send videopgs to preivew
            List<IProductItem> imageItemList = new List<IProductItem>();

            // Only items whose ProductRefs array exists and is empty are kept. Items with a null
            // array, or with any product refs, are left out of _currentProductItems.
            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
                IProductItem productItem = _currentItemBatch[i];

                if (null != productItem &&
                     null != productItem.ProductRefs &&
                        0 == productItem.ProductRefs.Length)
                {
                    imageItemList.Add(productItem);
                }
            }
            _currentProductItems = imageItemList;
                        
            //***********************************************

            ProductChanged(CurrentProductIndex, -1);

            #region DetailsReconciliation
            //***********************************************

            if (State.Contains("text-edit-viewport-roi"))
            {
                // The text editor's viewport is moved into the product input crop of the image
                // being edited. It is first cleared from the text edit and then written as the
                // crop region, each in its own BeginEdit/EndEdit pair. The key is then removed, so
                // this happens only once per stored viewport.
                Roi vproi = State["text-edit-viewport-roi"] as Roi;
                IEditImage img = State["image-to-edit"] as IEditImage;
                IEditFormHelper ht = img.BeginEdit(EditNames.TextName, true);
                ht.WriteNamedRoiParameter(ParameterNames.Viewport, null);
                img.EndEdit(true);

                ht = img.BeginEdit(EditNames.ProductInputCropName, false);
                ht.WriteNamedRoiParameter(ParameterNames.CropRegion, vproi);
                img.EndEdit(true);

                State.Remove("text-edit-viewport-roi");
            }
            // A cover sheet silences audio; the edit-panel audio flag then copies the final audio
            // decision.
            if (this._useCoverSheet)
            {
                _shouldPlayAudio = false;
            }
            _shouldPlayEditPanelAudio = _shouldPlayAudio;

            //***********************************************
            #endregion DetailsReconciliation

            MarkVideoSourceProductsUnSelectable();

            // This runs after the video-source products have been marked unselectable.
            CreateProductItemListWithoutVideo();

            // The hole rectangles come from the current product's own definition. PreviousProduct
            // and NextProduct rebuild them in the same way on every page change.
            _holes = new List<RectangleF>();
            for (int i = 0; i < CurrentProductDefinition.ImageHoleCount; ++i)
            {
                _holes.Add(GetHoleRectangleF(i));
            }
        } //EnteringForm

        /// <summary>
        /// Abstract template method for post processing when a form is exiting.
        /// </summary>
        override public void EditingDone()
        {
        }

        /// <summary>
        /// Calendar doesn't do this
        /// </summary>
        override public void SetNextEmptyHole()
        {
        }

        /// <summary>
        /// User has selected a different image to replace the image in the active image hole.
        /// Implement the template method to do this.
        /// </summary>
        /// <param name="imageIndex">index into image that isselected.</param>
        override public void ImageSelected(int imageIndex)
        {
            // The chosen cell index is stored for other screens; productIndex is read but not used
            // in the body.
            State["BorderPrintSelectedCell"] = imageIndex;
            int productIndex = CurrentProductIndex;

            // local work variables
            IProductItem oldItem = null;
            IProductItem clonedItem = null;

            // The batch item is not placed in the hole directly. A clone is made from it below,
            // and the batch quantity for that index is set to 1.
            oldItem = _currentItemBatch[imageIndex];
            // we want to cache when we take a replacement image.  we will need to know later
            _currentItemBatch.SetProductQuantity(imageIndex, 1);

            // Note: CreateNewItem() in MIKESource.cs will validate new DPI for ProductIdentifier. fixed TT#166866


            clonedItem = oldItem.CreateNewItem(oldItem.ProductID,
                        oldItem.ProductDestination,
                        oldItem.WorkflowName + "_clone");

            // Only the clone goes into the active hole, so the batch item stays untouched. The
            // page is then rendered and the hole gets the default crop for the new image.
            CurrentProduct[_activeImageHole] = clonedItem;
            IProductInfo pig = CurrentProduct.RenderProduct() as IProductInfo;
            pig.ApplyDefaultCrop(_activeImageHole);
            _previewImageWithoutHighlightNeedsUpdate = true;
            // The clone records the identifier of the item it came from; RemoveActiveImage reads
            // this entry to find which tally to decrement.
            clonedItem.ClientData.Add("OriginalProductItemIdentifier", oldItem.Identifier);
            // The tally counts how many times each original item has been placed. A missing key
            // counts as 0, so the first placement stores 1 and a second placement of the same item
            // stores 2.
            int productItemTallyCount = 0;
            if (_productItemTally.ContainsKey(oldItem.Identifier))
            {
                productItemTallyCount = (int)_productItemTally[oldItem.Identifier];
            }
            productItemTallyCount++;
            _productItemTally[oldItem.Identifier] = productItemTallyCount;

            // update upsell helper with new products/quantities
            ActiveUpsellHelper.Instance.quantityChanged(imageIndex, 1);
            // The current image index is reset to 0 after every replacement.
            State["CURRENTIMAGEINDEX"] = 0;
        } //ImageSelected

        /// <summary>
        /// Reverses ImageSelected: decrements the tally for the hole's original item, deletes the
        /// user image and, when borders are used, clears this page's cached data.
        /// </summary>
        public override void RemoveActiveImage()
        {
            int productIndex = CurrentProductIndex;
            // This is the identifier that ImageSelected stored in the placed item's ClientData.
            ProductItemIdentifier originalProductItemIdentifier =
                (ProductItemIdentifier)CurrentProduct[_activeImageHole].ClientData["OriginalProductItemIdentifier"];
            int productItemTallyCount = 0;
            if (_productItemTally.ContainsKey(originalProductItemIdentifier))
            {
                productItemTallyCount = (int)_productItemTally[originalProductItemIdentifier];
            }
            // The count is clamped at 0. Example: a stored tally of 1 becomes 0, and a missing key
            // becomes -1, which is clamped and stored as 0.
            productItemTallyCount--;
            if (productItemTallyCount < 0)
                productItemTallyCount = 0;
            _productItemTally[originalProductItemIdentifier] = productItemTallyCount;
            IProductItem pi = CurrentProduct[_activeImageHole];
            this.DeleteUserImage(productIndex);
            _previewImageWithoutHighlightNeedsUpdate = true;
            // With borders, every per-page cache for this product is reset to its empty marker:
            // null for images, crop and region, -1 for dimensions, and Size.Empty for the size.
            // LoadBorderImage rebuilds a border when its slot is null.
            if (_useBorders)
            {
                _productCrops[productIndex] = null;
                DeleteImage(_borderImage[productIndex]);
                _borderImage[productIndex] = null;
                DeleteImage(_userImage[productIndex]);
                _userImage[productIndex] = null;
                _imageHoleRegion[productIndex] = null;
                _userImageOriginalFullResH[productIndex] = -1;
                _userImageOriginalFullResW[productIndex] = -1;
                _userImageFullResW[productIndex] = -1;
                _userImageFullResH[productIndex] = -1;
                _borderSizeArray[productIndex] = Size.Empty;
            }
        }

        #region IImageEditController Members

        protected override void CreateProducts()
        {
            // get or create product identifier
            _productIdentifier = (string)State["Creative-ProductID"];
            // Both identifiers are read before CreateMultipleProducts runs, because it and
            // CreateProductInstance use _baseProductIdentifier.
            _baseProductIdentifier = (string)State["CURRENTPRODUCTID"];

            // CreateMultipleProducts returns false only when nothing was saved in State and no
            // CALENDARFIRSTMONTH is set. Only in that case is the single product below built.
            bool multiple = CreateMultipleProducts();
            if (multiple)
                return;

            // The single-product path uses one-element arrays, so index 0 is the only valid
            // product index.
            _borderSizeArray = new Size[1];
            _maxSize = new uint[1];

            string[] productDestinations;

            string mediaType = (string)State["media-type"];
            string appName = (string)State["application-name"];
            string destination = "";
            // A Destination of "BehindTheCounterThermal" asks for presorted-cart destinations. A
            // missing value is treated as an empty string, so the Equals call is never made on
            // null.
            string tmp = (string)State["Destination"];
            if (tmp == null) tmp = "";
            bool cartPresorted = false;
            if (tmp.Equals("BehindTheCounterThermal"))
            {
                cartPresorted = true;
            }

            // The first available destination is used; if none is returned, an empty destination
            // is passed to CreateProduct.
            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(_baseProductIdentifier, mediaType, cartPresorted, out productDestinations);
            if (productDestinations != null && productDestinations.Length > 0)
            {
                destination = productDestinations[0];
            }

            _product = new ProductInstance[1];
            // The product is created from the creative identifier, and the base identifier is
            // attached to it afterwards.
            IProductInstance aProduct = _mike.CreateProduct(_productIdentifier,
                        destination,
                        mediaType,
                        appName);

            aProduct.BaseProductID = _baseProductIdentifier;
            // admin selected calendar border id
            // admin tool allows calendar ID to be empty (defaults to 8x10).
            ProductSelectionItem calBorder = ProductSupportMgr.Mgr.GetBorderInfo(_productIdentifier);
            // The spec file is overridden only when a border entry exists for the creative id;
            // otherwise the product keeps its own spec.
            if (calBorder != null)
            {
                string qualifiedSpecName = PathAccessor.Qualify(calBorder.SpecFileName);
                aProduct.SetSpecFileName(qualifiedSpecName, false);
            }

            // Set to false on every product built here and in CreateProductInstance.
            aProduct.KeepImageRightSideUp = false;

            // The product is stored in slot 0, published as "current-product-instance", and
            // registered with the business object before its definition is built.
            _product[0] = aProduct;
            State["current-product-instance"] = CurrentProduct;
            _mike.AddProduct(CurrentProduct);

            _productDefinition = new ProductInfo.ProductDefinition[1];

            CreateProductDefinition(0);
        }//CreateProduct

        public override bool CreateMultipleProducts()
        {
            // Everything starts reset, so a failure below leaves _numProducts at 0, which selects
            // the fresh-build path.
            int currentProductNumber = 0;
            _useBorders = false;
            _numProducts = 0;

            // Unboxing a missing State entry to int throws NullReferenceException, which is
            // swallowed here. On a first entry, with neither key set, both values stay 0.
            try
            {
                currentProductNumber = (int)State["current-PI-index"];
                _numProducts = (int)State["num-productInstance"];
            }
            catch (System.Exception) { }

            // Any CALENDARFIRSTMONTH value, including one that does not parse, turns borders on.
            string calMonth = State["CALENDARFIRSTMONTH"] as string;

            if (calMonth != null)
                _useBorders = true;

            // A positive count means EditButtonClicked saved a full set of products, so every
            // array is taken back from the keys it wrote instead of being rebuilt.
            if (_numProducts > 0) // is this case done
            {
                // The freshly allocated arrays above are replaced by the saved arrays below, so
                // after restore the lengths are those of the saved arrays.
                _product = State["productInstance-array"] as IProductInstance[];
                _productCrops = new Roi[_product.Length];
                _imageHoleRegion = new Roi[_product.Length];
                _userImageOriginalFullResH = new int[_product.Length];
                _userImageOriginalFullResW = new int[_product.Length];
                _userImageFullResW = new int[_product.Length];
                _userImageFullResH = new int[_product.Length];
                _borderSizeArray = new Size[_product.Length];
                _maxSize = new uint[_product.Length];

                _productDefinition = State["productDefinition-array"] as ProductInfo.ProductDefinition[];
                ProductSelectionList productsList = State["product-selection-list"] as ProductSelectionList;

                // "fbc-creativeList" holds the filtered list that the fresh build or
                // createTheCoverPage stored, not the raw selection list.
                _creativeList = State["fbc-creativeList"] as ProductSelectionList;

                _productCrops = State["fbc-productCrops"] as Roi[];

                _borderImage = State["fbc-borderImages"] as Image[];

                _userImage = State["fbc-userImages"] as Image[];

                _borderSizeArray = State["fbc-borderSizeArray"] as Size[];

                _userImageOriginalFullResH = State["fbc-userImageOriginalFullResH"] as int[];

                _userImageOriginalFullResW = State["fbc-userImageOriginalFullResW"] as int[];

                _userImageFullResW = State["fbc-userImageFullResW"] as int[];

                _userImageFullResH = State["fbc-userImageFullResH"] as int[];

                _maxSize = State["fbc-maxSize"] as uint[];

                _imageHoleRegion = State["fbc-imageHoleRegion"] as Roi[];

                //***********************
                // we insert a cover sheet at the beginning.
                if (_useCoverSheet && !_coverSheetAdded)
                {
                    // A cover that became pending since the products were saved is inserted now,
                    // and the starting page becomes the cover at 0.
                    createTheCoverPage();
                    currentProductNumber = 0;
                }
                //***********************

                _curIndex = currentProductNumber;

                // The restore path always reports success, even if some saved arrays are absent.
                return true;
            }

            // A fresh build starts from the unfiltered selection list.
            _creativeList = State["product-selection-list"] as ProductSelectionList;

            // may pass in as null

            string first = State["CALENDARFIRSTMONTH"] as string;

            // Stays -1 if CALENDARFIRSTMONTH does not parse.
            int iFirst = -1;

            // With no first month, this is not a calendar product set, so the caller builds a
            // single product instead.
            if (first == null)
                return false;
            else
                _useBorders = true;

            try
            {
                iFirst = System.Int32.Parse(first);
            }
            catch (System.Exception) { }

            // If the last month is missing or does not parse, the range is open-ended at 999999.
            int iLast = 999999;

            // The variable is reused to hold the last-month string.
            if (first != null)
                first = State["CALENDARLASTMONTH"] as string;

            if (first != null)
                try
                {
                    iLast = System.Int32.Parse(first);
                }
                catch (System.Exception) { }

            // The slot count is the month span plus one, plus one more when a cover is pending,
            // and never less than the creative-list length. Example: if GetRangeInMonths returns
            // 11, count is 12, or 13 with a cover; if the list has 20 entries, count becomes 20.
            int count = PerpetualCalendars.GetRangeInMonths(iFirst, iLast) + 1;
            //*********************** added for the cover sheet product.
            if (_useCoverSheet && !_coverSheetAdded)
                count++;

            if (count < _creativeList.Count)
                count = _creativeList.Count;

            _productDefinition = new ProductInfo.ProductDefinition[count];
            _product = new ProductInstance[count];
            _productCrops = new Roi[_product.Length];

            // The previous border and user images are released before the arrays are replaced, so
            // their GDI handles are not left open.
            DeleteImageArray(_borderImage);
            _borderImage = new Image[_product.Length];
            DeleteImageArray(_userImage);
            _userImage = new Image[_product.Length];
            _userImageOriginalFullResH = new int[_product.Length];
            _userImageOriginalFullResW = new int[_product.Length];
            _userImageFullResW = new int[_product.Length];
            _userImageFullResH = new int[_product.Length];
            _imageHoleRegion = new Roi[_product.Length];
            _borderSizeArray = new Size[_product.Length];
            _maxSize = new uint[_product.Length];

            ProductSelectionList newList = new ProductSelectionList();
            //***********************

            bool perp = _creativeList.Item(1).SortOrder > 999900;

            // Item 1's SortOrder decides the mode: above 999900 the set is perpetual and is handed
            // to PerpetualCalendars. Index 0 is skipped in both modes; createTheCoverPage uses
            // item 0 of the State list for the cover.
            if (perp == false)
            {
                // SortOrder is compared with month keys in year*100+month form. Example: for
                // 202401 to 202412, an item with 202403 is added and the first item above 202412
                // ends the loop, so this relies on the list being in ascending order.
                for (int index = 1; index < _creativeList.Count; index++)
                {
                    if (_creativeList.Item(index).SortOrder >= iFirst)
                    {
                        if (_creativeList.Item(index).SortOrder > iLast)
                            break;

                        newList.Add(_creativeList.Item(index));

                        // The definition, instance and filtered-list entry for a month all use the
                        // same running index, _numProducts, which keeps the parallel arrays
                        // aligned.
                        CreateBorderProductDefinition(_numProducts, index);
                        CreateProductInstance(_numProducts, index);

                        _numProducts++;
                    }
                }
            }
            else
            {
                // The perpetual path fills the same list, definition array, product array and
                // count through ref parameters.
                PerpetualCalendars.CreatePerpetualBorderProductDefinitions(iFirst, iLast,
                                    _creativeList,
                                    ref newList,
                                    _baseProductIdentifier,
                                    ref _productDefinition,
                                    ref _product,
                                    ref _numProducts,
                                    _mike,
                                    base.State);
            }

            //***********************
            if (_useCoverSheet && !_coverSheetAdded)
            {
                // The cover is inserted after the months are built, shifting them all to start at
                // index 1.
                createTheCoverPage();
                currentProductNumber = 0;
            }
            //***********************

            _creativeList = newList;

            // The filtered list, including the cover entry if one was inserted, is saved so that a
            // later restore sees the same indices.
            State["fbc-creativeList"] = _creativeList;

            // The page index is 0 here unless "current-PI-index" was read successfully and no
            // cover was inserted.
            _curIndex = currentProductNumber;

            return true;
        }

        /// <summary>
        ///move one product back in time, the earliest day.
        /// </summary>
        /// <returns>true for success, false for
        ///something gone wrong</returns>
        public override bool PreviousProduct()
        {
            // The first page cannot move back; false tells the caller nothing changed.
            if (CurrentProductIndex == 0)
                return false;

            // The index changes before the holes are rebuilt, because CurrentProductDefinition
            // follows CurrentProductIndex.
            CurrentProductIndex -= 1;

            _holes = new List<RectangleF>();
            for (int i = 0; i < CurrentProductDefinition.ImageHoleCount; ++i)
            {
                _holes.Add(GetHoleRectangleF(i));
            }

            // The changed page needs a new preview.
            _previewImageWithoutHighlightNeedsUpdate = true;

            return true;
        }

        /// <summary>
        ///move one product forward in time, toward the
        ///latest date in the border set
        /// </summary>
        /// <returns>true for success, false for
        ///something gone wrong</returns>
        public override bool NextProduct()
        {
            // The last page is NumberOfProducts - 1; at that point there is nothing further and
            // false is returned.
            if (CurrentProductIndex + 1 == NumberOfProducts)
                return false;

            // Same order as PreviousProduct: the index moves first, then the holes come from the
            // new definition.
            CurrentProductIndex += 1;

            _holes = new List<RectangleF>();
            for (int i = 0; i < CurrentProductDefinition.ImageHoleCount; ++i)
            {
                _holes.Add(GetHoleRectangleF(i));
            }

            _previewImageWithoutHighlightNeedsUpdate = true;

            return true;
        }

        /// <summary>
        /// Gets/sets the region of interest in the active image hole.  Assumes
        /// the ROI instance has normalized coordinates.
        ///
        /// If the image is decorative with just a border, this provides no functionality
        /// because the products have no image holes.
        /// </summary>
        override public RectangleF ActiveImageROI
        {
            get
            {
                // The ROI is read from the ProductEdits that supplies the active hole of the
                // current page; its coordinates are normalized.
                IEditImage aTmp = (_product[CurrentProductIndex][ActiveImageHole].GetItemDataSupplier(ActiveImageHole)) as IEditImage;
                ProductEdits aPEdit = (aTmp as ProductEdits);

                Roi roi = aPEdit.RegionOfInterest;

                // The Roi fields are converted to floats without rescaling, so the rectangle stays
                // normalized.
                RectangleF theROI = new RectangleF((float)roi.XLoc, (float)roi.YLoc, (float)roi.Width, (float)roi.Height);

                return theROI;
            }
            set
            {
                // The set accessor wraps the rectangle in a new Roi and writes it to the same
                // ProductEdits that the get accessor reads.
                Roi roi = new Roi(value);

                IEditImage aTmp = (_product[CurrentProductIndex][ActiveImageHole].GetItemDataSupplier(ActiveImageHole)) as IEditImage;
                ProductEdits aPEdit = (aTmp as ProductEdits);
                aPEdit.RegionOfInterest = roi;
            }
        }

        override public void CommitBorderProductCrop()
        {
            try
            {
                // The crop is written to the edits of the item in the active hole on the current
                // page.
                IEditImage theImage = (_product[CurrentProductIndex][_activeImageHole].ItemDataSupplier) as IEditImage;
                ProductEdits theEdit = (theImage as ProductEdits);

                // The ROI is written inside a crop edit and committed with EndEdit(true).
                theEdit.BeginEdit(EditNames.CropName, false);
                theEdit.RegionOfInterest = new Roi(ActiveImageROI);
                theEdit.EndEdit(true);
            }
            catch (Exception e)
            {
                // A failure is logged and swallowed, so callers continue with the previous crop.
                _logger.LogErr("Error trying to commit the crop edit for the product {0}", e.ToString());
            }
        }

        protected void createTheCoverPage()
        {
            // The cover's creative is item 0 of the unfiltered State list; every existing creative
            // entry moves up one place behind it.
            ProductSelectionList list = null;
            if (State.Contains("product-selection-list"))
                list = State["product-selection-list"] as ProductSelectionList;

            ProductSelectionList newList = new ProductSelectionList();
            newList.Add(list.Item(0));

            for (int i = 0; i < _creativeList.Count; i++)
            {
                newList.Add(_creativeList.Item(i));
            }
            _creativeList = newList;

            State["fbc-creativeList"] = _creativeList;

            // The array keeps its length, so entries 0..n-2 move to 1..n-1, the last entry is
            // dropped and slot 0 is left null. Example: with 13 slots and months in 0..11, the
            // months end up in 1..12. The fresh build reserves that extra slot by adding one to
            // count when a cover is pending.
            IProductInstance[] newProdctInst = new IProductInstance[_product.Length];
            Array.Copy(_product, 0, newProdctInst, 1, _product.Length - 1);
            _product = newProdctInst;

            // The cover counts as a product; the view then starts on it.
            _numProducts++;

            CurrentProductIndex = 0;

            // Ask, Yes, No
            State["cover-sheet-added"] = "yes";

            //*********************
            Roi[] newprodRoi = new Roi[_productCrops.Length];
            // Each parallel array is shifted the same way as _product, so index i still refers to
            // the same page in every array. Slot 0 gets the empty marker for its array: null,
            // Size.Empty, -1 or 0.
            Array.Copy(_productCrops, 0, newprodRoi, 1, _productCrops.Length - 1);
            _productCrops = newprodRoi;
            _productCrops[0] = null;

            Image[] newBorder = new Image[_borderImage.Length];
            // Slot 0 of the border and user image arrays is left as the null from the new array,
            // so the cover's border is built on demand.
            Array.Copy(_borderImage, 0, newBorder, 1, _borderImage.Length - 1);
            _borderImage = newBorder;

            Image[] newUsrimg = new Image[_userImage.Length];
            Array.Copy(_userImage, 0, newUsrimg, 1, _userImage.Length - 1);
            _userImage = newUsrimg;

            Size[] newBdrsz = new Size[_borderSizeArray.Length];
            Array.Copy(_borderSizeArray, 0, newBdrsz, 1, _borderSizeArray.Length - 1);
            _borderSizeArray = newBdrsz;
            _borderSizeArray[0] = Size.Empty;

            int[] newInt1 = new int[_userImageOriginalFullResH.Length];
            Array.Copy(_userImageOriginalFullResH, 0, newInt1, 1, _userImageOriginalFullResH.Length - 1);
            _userImageOriginalFullResH = newInt1;
            _userImageOriginalFullResH[0] = -1;

            int[] newInt2 = new int[_userImageOriginalFullResW.Length];
            Array.Copy(_userImageOriginalFullResW, 0, newInt2, 1, _userImageOriginalFullResW.Length - 1);
            _userImageOriginalFullResW = newInt2;
            _userImageOriginalFullResW[0] = -1;

            int[] newInt3 = new int[_userImageFullResW.Length];
            Array.Copy(_userImageFullResW, 0, newInt3, 1, _userImageFullResW.Length - 1);
            _userImageFullResW = newInt3;
            _userImageFullResW[0] = -1;

            int[] newInt4 = new int[_userImageFullResH.Length];
            Array.Copy(_userImageFullResH, 0, newInt4, 1, _userImageFullResH.Length - 1);
            _userImageFullResH = newInt4;
            _userImageFullResH[0] = -1;

            uint[] newui1 = new uint[_maxSize.Length];
            Array.Copy(_maxSize, 0, newui1, 1, _maxSize.Length - 1);
            _maxSize = newui1;
            _maxSize[0] = 0;
            //******
            for (int i = _productDefinition.Length - 1; i > 0; i--)
            {
                _productDefinition[i] = _productDefinition[i - 1];
            }

            // Creative index 0 is the cover entry placed at the front of _creativeList above.
            CreateCoverProduct(0, 0);
        }

        private void CreateProductInstance(int productDefnIndex, int creativeIndex)
        {
            string[] productDestinations;

            string mediaType = (string)State["media-type"];
            string appName = (string)State["application-name"];
            string destination = "";
            string tmp = (string)State["Destination"];
            // The destination is resolved in the same way as in CreateProducts.
            if (tmp == null) tmp = "";
            bool cartPresorted = false;
            if (tmp.Equals("BehindTheCounterThermal"))
            {
                cartPresorted = true;
            }

            ProductSupportMgr.Mgr.GetProductDestinationsAvailable(_baseProductIdentifier, mediaType, cartPresorted, out productDestinations);
            if (productDestinations != null && productDestinations.Length > 0)
            {
                destination = productDestinations[0];
            }

            // setup to clone here - we need to share what happened with empty preview
            // *****************
            string s = _creativeList.Item(creativeIndex).ProductID;
            // The definition comes from the creative entry's ProductID and is stored at the same
            // index as the instance.
            _productDefinition[productDefnIndex] = ProductInfo.GetDefinition(s);

            IProductInstance aProduct = _mike.CreateProduct(s,
                        destination,
                        mediaType,
                        appName
                        );

            aProduct.BaseProductID = _baseProductIdentifier;
            // admin selected calendar border id
            // admin tool allows calendar ID to be empty (defaults to 8x10).

            string qualifiedSpecName = PathAccessor.Qualify(_creativeList.Item(creativeIndex).SpecFileName);
            // Unlike CreateProducts, the spec file always comes from the creative entry.
            aProduct.SetSpecFileName(qualifiedSpecName, false);

            aProduct.KeepImageRightSideUp = false;

            // The instance is stored and then registered with the business object.
            _product[productDefnIndex] = aProduct;
            _mike.AddProduct(_product[productDefnIndex]);
        }

        private void CreateCoverProduct(int productDefnIndex, int creativeIndex)
        {
            // The cover is built as an ordinary product from creative 0 and is then given its
            // text.
            CreateProductInstance(productDefnIndex, creativeIndex);

            // If the rendered product is not IProductInfo14, the reference is null and
            // AddCalendarText logs a warning and sets no text.
            IProductInfo14 myInfo = _product[productDefnIndex].RenderProduct() as IProductInfo14;

            // The year text is set only if the cover definition has a text hole with exactly this
            // name; the "Calendar" hole, if present, is set to an empty string.
            AddCalendarText(_productDefinition[productDefnIndex], myInfo, "Month_1.CalendarYear.Text", getFormattedYearString());
            AddCalendarText(_productDefinition[productDefnIndex], myInfo, "Calendar", "");
        }

        private bool AddCalendarText(ProductInfo.ProductDefinition mydef, IProductInfo pig, string TextId, string TextValue)
        {
            bool retVal = false;

            // Each required argument is checked in turn; any miss logs a warning and returns false
            // without touching the product.
            if (null == pig)
            {
                _logger.LogWarn("AddCalendarText IProductInfo Pig not set");
                return retVal;
            }
            if (null == TextId || "" == TextId)
            {
                _logger.LogWarn("AddCalendarText TextID not set");
                return retVal;
            }
            // Only null is rejected, so an empty string is accepted and can be used to blank a
            // text hole.
            if (null == TextValue)
            {
                _logger.LogWarn("AddCalendarText TextValue not set");
                return retVal;
            }
            if (null == mydef)
            {
                _logger.LogWarn("AddCalendarText ProductInfo.ProductDefinition def not set");
                return retVal;
            }

            int tc = mydef.TextHoleCount;

            // The name is matched with ordinal, case-sensitive equality, and only the first
            // matching hole leads to SetText. The return value is true only when a match was
            // found.
            for (int i = 0; i < tc; ++i)
            {
                string s = mydef.GetTextHoleName(i);
                if (s == TextId) // should use contains
                {
                    pig.SetText(TextId, TextValue);
                    _logger.LogInfo("AddCalendarText Sets value " + TextId + " " + TextValue);
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        private string getFormattedYearString()
        {
            int year1 = 0;
            int month1 = 0;
            int year2 = 0;
            int month2 = 0;

            try
            {
                // Month keys are year*100+month. Example: 202403 gives year 2024 and month 3.
                int temp = int.Parse(((object)State["CALENDARFIRSTMONTH"]).ToString());
                year1 = temp / 100;
                month1 = temp % 100;
                temp = int.Parse(((object)State["CALENDARLASTMONTH"]).ToString());
                year2 = temp / 100;
                month2 = temp % 100;
            }
            catch (Exception ex)
            {
                // If either key is missing or not a number, the exception is logged and any year
                // not yet reached stays 0.
                _logger.LogInfo("Error in getFormattedYearString" + ex.ToString());
            }

            // A range within one year prints as "2024"; a range across years prints as "2024 /
            // 2025".
            if (year1 == year2)
                return year1.ToString();
            else
                return year1.ToString() + " / " + year2.ToString();
        }

        private BorderInfo GetBorderInfo(bool refresh, int productIndex, int imageHole)
        {
            BorderInfo bi = new BorderInfo();

            // The cache is keyed on the image hole alone; productIndex is not compared, so refresh
            // must be true to get a different page's border for the same hole. The cached bitmap
            // is cloned, so the caller owns its copy and may dispose it.
            if (!refresh && _borderInfo.imageHole == imageHole)
            {
                bi.borderH = _borderInfo.borderH;
                bi.borderW = _borderInfo.borderW;
                bi.userImageH = _borderInfo.userImageH;
                bi.userImageW = _borderInfo.userImageW;
                bi.userImageX = _borderInfo.userImageX;
                bi.userImageY = _borderInfo.userImageY;
                bi.img = (Bitmap)_borderInfo.img.Clone();
                return bi;
            }

            EpxCtsBorderInfo.IEpxCtsBorderInfo2 ctsinfo = new EpxCtsBorderInfo.CEpxCtsBorderInfoClass();

            // Border data is taken from the render chain of the active renderable at the preview
            // size, together with the user-image rectangle inside the border.
            IRenderable current = GetActiveRenderable(productIndex);
            ITransform chain = null;
            object borderData = null;
            EpxCtsBorderInfo.ImxOrientation rot = default(EpxCtsBorderInfo.ImxOrientation);
            try
            {
                chain = (current as ProductInfo).GetChain2(ColorSpaceNames.Srgb8, ImageSize.Full, null);
                object stream = chain.Xform;

                ctsinfo.GetBorderInfo2(stream, imageHole, _previewSize.Width, _previewSize.Height, ref borderData, ref bi.borderW, ref bi.borderH,
                                        ref bi.userImageX, ref bi.userImageY, ref bi.userImageW, ref bi.userImageH, ref rot);

                // The bitmap is sized from the border dimensions just returned, in 32-bit
                // premultiplied ARGB.
                bi.img = new Bitmap(bi.borderW, bi.borderH, PixelFormat.Format32bppPArgb);

                BitmapData bd = bi.img.LockBits(new Rectangle(0, 0, bi.borderW, bi.borderH),
                                                    ImageLockMode.ReadWrite,
                                                    PixelFormat.Format32bppPArgb);

                // Pixels are copied while the bitmap is locked, using the stride from BitmapData,
                // so row padding in the bitmap matches.
                ctsinfo.CopyBits((int)bd.Scan0, bd.Stride);

                bi.img.UnlockBits(bd);
            }
            catch (Exception e)
            {
                // On failure the image is null, but the dimensions already filled in are kept.
                _logger.LogErr("Error in GetBorderImage" + e.ToString());
                bi.img = null;
            }
            finally
            {
                // The chain is released on every path, including after an exception.
                if (chain != null)
                {
                    chain.Release();
                    chain = null;
                }
            }

            // The old cached bitmap is disposed before the new copy replaces it, so only one
            // cached bitmap is held.
            if (_borderInfo.img != null)
            {
                _borderInfo.img.Dispose();
                _borderInfo.img = null;
            }

            _borderInfo.borderH = bi.borderH;
            _borderInfo.borderW = bi.borderW;
            _borderInfo.userImageH = bi.userImageH;
            _borderInfo.userImageW = bi.userImageW;
            _borderInfo.userImageX = bi.userImageX;
            _borderInfo.userImageY = bi.userImageY;
            _borderInfo.img = (Bitmap)bi.img.Clone();
            _borderInfo.imageHole = imageHole;

            return bi;
        }

        /// <summary>
        /// Generate a preview image of whatever is current .
        /// Called from FormImageEditView::RealizePreview,
        /// which itself is called on a RenderThread.
        /// </summary>
        /// <returns>Preview image.</returns>
        public Image NeedBorderPreviewImage(AsyncJobRequest renderJobRequest)
        {
            // The preview is assembled in three layers: a background fill, the cropped user image,
            // and the border on top.
            int productIndex = renderJobRequest.ProductIndex;

            Roi crop = _productCrops[productIndex];

            Bitmap bmp = null;

            try
            {
                bmp = new Bitmap(_previewSize.Width, _previewSize.Height);

                using (Graphics g = Graphics.FromImage(bmp))
                {
                    // The fill colour comes from media settings, with _defaultFillColor as the
                    // fallback.
                    Color fillColor = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetColor("Background.Fill.Color", _defaultFillColor);
                    using (Brush b = new SolidBrush(fillColor))
                    {
                        g.FillRectangle(b, 0, 0, bmp.Width, bmp.Height);
                    }
                    // LoadBorderImage fills _borderImage for this page before its size is read.
                    // The border is centred: with an 800x600 preview and a 700x500 border, the
                    // offset is (50, 50).
                    LoadBorderImage(productIndex);
                    Image borderImage = _borderImage[productIndex];
                    int borderX = (_previewSize.Width - borderImage.Width) / 2;
                    int borderY = (_previewSize.Height - borderImage.Height) / 2;
                    GetUserImage(productIndex);
                    // The user image is drawn only when both the image and a crop exist; otherwise
                    // only the fill and border appear.
                    if (null != _userImage[productIndex])
                    {
                        if (null != crop)
                        {
                            // The source rectangle is the crop's fractions times the user image
                            // size. Example: a 1000x800 image with crop (0.1, 0.2, 0.5, 0.5) gives
                            // (100, 160, 500, 400).
                            int sourceX = (int)(_userImage[productIndex].Width * crop.XLoc);
                            int sourceY = (int)(_userImage[productIndex].Height * crop.YLoc);
                            int sourceWidth = (int)(_userImage[productIndex].Width * crop.Width);
                            int sourceHeight = (int)(_userImage[productIndex].Height * crop.Height);

                            // userImageDestX, userImageDestY, userImageDestWidth, and userImageDestHeight
                            // will be used in the g.DrawImage() call below.
                            int userImageDestX = (int)(borderImage.Width * _imageHoleRegion[productIndex].XLoc) + borderX;
                            // The destination is the hole region's fractions times the border
                            // size, shifted by the centring offset.
                            int userImageDestY = (int)(borderImage.Height * _imageHoleRegion[productIndex].YLoc) + borderY;
                            int userImageDestWidth = (int)(borderImage.Width * _imageHoleRegion[productIndex].Width);
                            int userImageDestHeight = (int)(borderImage.Height * _imageHoleRegion[productIndex].Height);

                            Rectangle destRect =
                                new Rectangle(userImageDestX, userImageDestY,
                                userImageDestWidth, userImageDestHeight);

                            // SourceCopy makes the user pixels replace the fill instead of
                            // blending with it.
                            g.CompositingMode = CompositingMode.SourceCopy;
                            g.DrawImage(_userImage[productIndex], destRect, sourceX, sourceY, sourceWidth, sourceHeight,
                                GraphicsUnit.Pixel);
                        }
                    }

                    // The border is drawn last with SourceOver, so its transparent hole shows the
                    // user image beneath.
                    g.CompositingMode = CompositingMode.SourceOver;
                    g.DrawImageUnscaled(borderImage, borderX, borderY, borderImage.Width, borderImage.Height);
                }
            }
            catch (Exception e)
            {
                // Any failure logs the error and returns null instead of a partial bitmap.
                _logger.LogErr("Error in NeedPreviewImage" + e.ToString());
                bmp = null;
            }

            return bmp;
        } //NeedBorderPreviewImage

        /// <summary>
        /// Load a ProductEdits attachment for the active image hole in the specified
        /// product index.
        /// </summary>
        protected override void LoadEditParameters(int productIndex)
        {
        }

        /// <summary>
        /// Render an image based on our current state information to the
        /// _userImage field for the specified productIndex.
        /// The caller must queue a request to have a new preview image generated.
        /// </summary>
        /// <param name="productIndex">Index of the product to be rendered.</param>
        protected override void RenderImage(int productIndex)
        {
            // Rendering uses a clone of the hole's edits, not the edits themselves.
            Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage toEdit = (_product[productIndex][_activeImageHole].ItemDataSupplier) as Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage;
            ProductEdits peg = toEdit as ProductEdits;
            ProductEdits copiedEdit = peg.Clone(true);

            // Up and Down keep the original dimensions; every other orientation swaps them.
            // Example: an original 3000x2000 image in any other orientation becomes 2000x3000.
            if (copiedEdit.Orientation == Velneto.RetailPlatform.Imaging.Common.Orientation.Up ||
                copiedEdit.Orientation == Velneto.RetailPlatform.Imaging.Common.Orientation.Down)
            {
                _userImageFullResW[productIndex] = _userImageOriginalFullResW[productIndex];
                _userImageFullResH[productIndex] = _userImageOriginalFullResH[productIndex];
            }
            else
            {
                _userImageFullResW[productIndex] = _userImageOriginalFullResH[productIndex];
                _userImageFullResH[productIndex] = _userImageOriginalFullResW[productIndex];
            }

            RenderImage(copiedEdit, productIndex);
        }

        /// <summary>
        /// Render an image based on our current state information to the
        /// _userImage field for the specified productIndex.
        /// The caller must queue a request to have a new preview image generated.
        /// </summary>
        /// <param name="productIndex">Index of the product to be rendered.</param>
        protected override void RenderImage(ProductEdits peg, int productIndex)
        {
            Image userImage = null;

            try
            {
                // The crop is read before ClipRoi runs for this page.
                Roi crop = _productCrops[productIndex];
                ClipRoi(productIndex);



                uint renderHeight = 0;

                // Landscape images size the render from width, others from height. The target is
                // the border side times the hole fraction divided by the crop fraction, capped at
                // the full-resolution side. Example: 700 * 0.5 / 0.25 = 1400, below a full width
                // of 3000, so 1400 is used.
                if (_userImageFullResW[productIndex] > _userImageFullResH[productIndex])
                {
                    renderHeight = (uint)(_borderImage[productIndex].Width * _imageHoleRegion[productIndex].Width / crop.Width);
                    if (renderHeight > (uint)_userImageFullResW[productIndex])
                        renderHeight = (uint)(_userImageFullResW[productIndex]);
                }
                else
                {
                    renderHeight = (uint)(_borderImage[productIndex].Height * _imageHoleRegion[productIndex].Height / crop.Height);
                    if (renderHeight > (uint)_userImageFullResH[productIndex])
                        renderHeight = (uint)(_userImageFullResH[productIndex]);
                }

                // The border edit is started on the edits before the render request is queued and
                // ended after it returns.
                StartBorderEdit(peg);

                RenderRequest request = new RenderRequest("FormEditBorderZoomCropController", peg,
                    null, renderHeight, ImageSize.Full);

                // AddAndWait blocks until the render thread has produced the image.
                RenderThread.Queue.AddAndWait(request, out userImage);

                EndBorderEdit(peg, false);

                // A null result is turned into an exception so that it is logged by the catch
                // block below.
                if (userImage == null)
                    throw new Exception("User image render returned null Image object");
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception caught when rendering user image:\n" + e.ToString());
            }
            finally
            {
                // The previous image is always disposed and replaced, so a failed render leaves
                // null in the slot.
                if (_userImage[productIndex] != null)
                    _userImage[productIndex].Dispose();
                _userImage[productIndex] = userImage;
            }
        }//RenderImage

        protected override void LoadBorderImage(int productIndex)
        {
            // see if there is a forced edit - if not, try to use the default capability.
            if (_product[productIndex] == null || _product[productIndex][_activeImageHole] == null)
            {
                // A page with no product, or nothing in the active hole, renders the whole product
                // at _maxSize and records its size.
                IRenderable _current = GetProductRenderable(productIndex);
                RenderRequest picture = new RenderRequest("FormCalendarBorderCompositionController::BorderImage", _current,
                                                    null, _maxSize[productIndex], ImageSize.Full);
                Image render = null;
                RenderThread.Queue.AddAndWait(picture, out render);

                DeleteImage(_borderImage[productIndex]);
                _borderImage[productIndex] = render;
                _borderSizeArray[productIndex] = render.Size;

            }
            else if (_product[productIndex] != null && _borderImage[productIndex] == null)
            {
                IEditImage toEdit = (_product[productIndex][_activeImageHole].ItemDataSupplier) as IEditImage;

                DeleteImage(_borderImage[productIndex]);

                IProductInfo14 myInfo = (_product[productIndex].RenderProduct() as IProductInfo14);

                // The border preview and the hole region both come from hole 0, sized to the
                // longer preview side.
                _borderImage[productIndex] = myInfo.GetPreviewImageWithHole(0, Math.Max(_previewSize.Width, _previewSize.Height));
                _imageHoleRegion[productIndex] = new Roi(
                    myInfo.Definition.GetImageHoleXLocation(0),
                    myInfo.Definition.GetImageHoleYLocation(0),
                    myInfo.Definition.GetImageHoleCompositionWidth(0),
                    myInfo.Definition.GetImageHoleCompositionHeight(0)
                    );

                // After the region is set, the crop is clipped and zoom/pan properties are
                // updated, then listeners are notified.
                ClipRoi(productIndex);
                UpdateZoomPanProperties();
                RaiseZoomPanPropertiesReady();
            }
        }

        override public int RotateActiveImage()
        {
            int productIndex = CurrentProductIndex;
            int imageHole = _activeImageHole;
            // The active page and hole are passed to DoRotate, which does the work.
            return DoRotate(productIndex, imageHole);
        }

        public override void EditButtonClicked()
        {
            // Every per-product array and index is saved under the keys that
            // CreateMultipleProducts reads when the form is entered again.
            State["productInstance-array"] = this._product;
            State["current-PI-index"] = this.CurrentProductIndex;
            State["num-productInstance"] = this._numProducts;
            State["productDefinition-array"] = this._productDefinition;
            State["CTSFileName"] = this.CurrentProductDefinition.CtsFileName;
            State["fbc-productCrops"] = this._productCrops;
            State["fbc-borderImages"] = this._borderImage;
            State["fbc-userImages"] = this._userImage;
            State["fbc-imageHoleRegion"] = this._imageHoleRegion;
            State["fbc-borderSizeArray"] = this._borderSizeArray;
            State["fbc-userImageOriginalFullResH"] = this._userImageOriginalFullResH;
            State["fbc-userImageOriginalFullResW"] = this._userImageOriginalFullResW;
            State["fbc-userImageFullResW"] = this._userImageFullResW;
            State["fbc-userImageFullResH"] = this._userImageFullResH;
            State["fbc-maxSize"] = this._maxSize;

            // Clearing the batch makes the next EnteringForm take its first-entry path, which
            // calls CreateProducts and so restores these arrays.
            _currentBatch = null;
            _previewImageWithoutHighlightNeedsUpdate = true;
            // The edit screen works on the active hole's edits and item; EnteringForm later reads
            // "image-to-edit" again to apply any text viewport.
            State["image-to-edit"] = CurrentProduct[_activeImageHole].ItemDataSupplier as IEditImage;
            State["item-to-edit"] = CurrentProduct[_activeImageHole];
            State["context-product-tally"] = _productItemTally;
            State["fbc-currentPage"] = _currentPage;

            // Pending border edits are finished before listeners are told and before navigation
            // happens.
            EndBorderEdits();

            RaiseNavigatingToEditEvent();
            Navigate("editImage");
        }

        protected override int DoRotate(int productIndex, int imageHole)
        {
            int result = 0;
            try
            {
                // The item in the hole is turned 90 degrees, and the hole's default crop is
                // reapplied to suit the new orientation.
                MIKE.RotateItem(_product[productIndex][imageHole], 90, true);
                // We will get new crop & border when we render the preview. (template method DealWithImageOrientation()).

                IProductInfo aProductInfo = _product[productIndex].RenderProduct() as IProductInfo;
                aProductInfo.ApplyDefaultCrop(imageHole);
            }
            catch (Exception e)
            {
                // Errors are logged, not thrown; rotation is re-enabled and 0 is returned on both
                // paths.
                _logger.LogErr("Exception when applying rotation to current item, exception = " + e.ToString());
            }

            RotateEnabled = true;
            return result;
        }
        public override void ChangeDevice()
        {
            // The page index goes back to 0, and every product that holds at least one item has
            // its quantity set to 1.
            _currentPage = 0;
            foreach (IProductInstance pi in _product)
            {
                if (null != pi && pi.NumberOfItemsInProduct > 0)
                {
                    pi.Quantity = (1);
                }
            }

            // The batch and page keys are dropped so that the next entry rebuilds them; the tally
            // is kept in State.
            _currentItemBatch = null;
            State["SkipToThumbs"] = false;
            State["context-product-tally"] = _productItemTally;
            State.Remove("itembatch-information");
            State.Remove("fbc-currentPage");
            State.Remove("ScrollerTopRow");

            // The queue thread's end event is signalled before navigating away.
            _asyncQueueThreadEndEvent.Set();
            this.Navigate("changedevice");
        }
        #endregion
    } //FormCalendarBorderCompositionController
}  //Namespace Velneto.PM.Views.ImageEdit
