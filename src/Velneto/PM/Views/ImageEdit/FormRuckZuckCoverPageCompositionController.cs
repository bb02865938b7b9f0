/*
 * A kiosk form controller for a one-page cover product. It finds the product instance for the
 * current product ID and keeps a list of the batch's non-video items. The user can put one of
 * those items on page 0, pick a graphic background (a spec file plus a cover identifier), run
 * picture edits, or add text to a page. Edits and text hand off through the shared `State`
 * dictionary and `Navigate`: keys such as "image-to-edit", "item-to-edit" and
 * "pb-page-text-edit-index" are written before navigating and read back in `EnteringForm`. Preview
 * images and hole geometry come from the product's page info, synced through `CurrentPageIndex`.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.CommonForms;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart.Conversion;
using Velneto.PM.Views.Preview;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Summary description for FormRuckZuckCoverPageCompositionController.
    /// </summary>
    public class FormRuckZuckCoverPageCompositionController : KpkFormController, FormRuckZuckCoverPageComposition.IController
    {
        /// <summary>
        /// Pixel size passed to the blocking render in GetImageInCover.
        /// </summary>
        private const int PREVIEWSIZE = 615;
        protected const string THUMBS_SUFFIX = "_thumbs";
        protected const string PREVIEW_SUFFIX = "_preview";
        /// <summary>
        /// Static, so one lock serializes preview callbacks across every controller instance, not
        /// only this one.
        /// </summary>
        private static object _renderLock = new object();
        /// <summary>
        /// Scratch JPEG path, resolved once per process; each text-button click overwrites this
        /// same file before the text editor opens it.
        /// </summary>
        private static string RENDERED_PAGE_FILENAME = PathAccessor.Qualify("{imaging-scratch}\\RenderedPage.jpg");
        protected bool _isDuplex = true;
        /// <summary>
        /// Set by GetPreviewPage. GetImageHole and GetImageHoleAngle copy it back into
        /// CurrentPageIndex, so hole queries match the page last previewed.
        /// </summary>
        private int _currentPreviewPage;
        /// <summary>
        /// Holds only non-video items from the current batch, rebuilt on each EnteringForm;
        /// PutPictureOnPage indexes into this list, not into the batch.
        /// </summary>
        private List<IProductItem> _currentProductItems = new List<IProductItem>();
        private LoggingHelper _logger;
        private IMultiPageProductInstance _mpProdInstance;
        protected MIKE _mike;
        protected ItemBatchInformation _currentItemBatch;
        protected double _pageHeight;
        protected double _pageWidth;
        private bool _sortingSucceeded = false;
        protected string _currentProductID;
        /// <summary>
        /// Index into CurrentProductItems of the picture last put on the cover; -1 means none is
        /// chosen.
        /// </summary>
        private int _currentImageSelectedIndex = -1;
        private bool _sortByDate = true;

        /// <summary>
        /// Main controller constructor
        /// </summary>
        /// <param name="navigator"></param>
        public FormRuckZuckCoverPageCompositionController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormRuckZuckCoverPageCompositionController");
        }
        
        #region FormControllerOverrides
        
        /// <summary>
        /// Runs on every entry into the form, including returns from the edit and text screens that
        /// this controller navigates to.
        /// </summary>
        public override void EnteringForm()
        {
            //Get the current item batch so we can grab the images off of it..
            if (!State.Contains("itembatch-information"))
            {
                //Only create this the very first time
                _currentItemBatch = new ItemBatchInformation(State);
                State["itembatch-information"] = _currentItemBatch;
            }
            else
            {
                _currentItemBatch = State["itembatch-information"] as ItemBatchInformation;
            }

            // MIKE is fetched from the task session on every entry, which restores it after
            // ClearOutEverything set the field to null.
            ISession currentSession = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = currentSession.GetBusinessObject("mike") as MIKE;
            
            string element = State["CURRENTPRODUCTID"].ToString();
            _currentProductID = element;
            // If no product matches, `_mpProdInstance` keeps its previous value, which is null on
            // first use or after ClearOutEverything.
            IProductInstance[] mpis = _mike.GetProducts(element, State["application-name"].ToString());
            if (mpis.Length > 0)
            {
                // With one product it is taken directly. With several, the one whose Identifier
                // equals the "ruckzuck-product-ID" state value is chosen. If none matches, the
                // field keeps its prior value.
                if (mpis.Length == 1)
                {
                    _mpProdInstance = mpis[0] as IMultiPageProductInstance;
                }
                else
                {
                    ProductInstanceIdentifier pid = State["ruckzuck-product-ID"] as ProductInstanceIdentifier;
                    // Find the one with the correct ID
                    for (int i = 0; i < mpis.Length; i++)
                    {
                        IProductInstance currentProductInstance = mpis[i];
                        if (currentProductInstance.Identifier.Equals(pid))
                        {
                            _mpProdInstance = currentProductInstance as IMultiPageProductInstance;
                            break;
                        }
                    }
                }
            }

            // This key is present only when returning from a text screen opened by
            // AddPageTextButtonClicked or AddTextButtonClicked, which set it to the page that was
            // edited.
            if (State.Contains("pb-page-text-edit-index"))
            {
                int? pageIndex = State["pb-page-text-edit-index"] as int?;
                IEditImage currentImage = State["image-to-edit"] as IEditImage;
                // If the edited image carries a text edit, its helper is detached and stored on
                // that page. Otherwise the page's text helper is cleared, so text removed in the
                // editor disappears from the page as well.
                if (currentImage.EditIsInChain(EditNames.TextName))
                {
                    IEditImage3 potEditable = State["image-to-edit"] as IEditImage3;
                    IImageEditHelper helper = potEditable.DetachHelper(EditNames.TextName);
                    _mpProdInstance.SetTextEditHelperForPage((int)pageIndex, helper);
                }
                else
                {
                    _mpProdInstance.SetTextEditHelperForPage((int)pageIndex, null);
                }
                // Removed here so a later entry from another screen does not apply the text
                // hand-off again.
                State.Remove("pb-page-text-edit-index");
            }

            // Rebuilt on every entry because the batch may have changed while the user was on
            // another screen.
            CreateProductItemListWithoutVideo();

            // Resets to the cover page; preview and hole calls then move the index through
            // GetPreviewPage and RequestPage.
            _mpProdInstance.CurrentPageIndex = 0;

        }
        #endregion

        #region Photo Book specific Code/Members
        //accessor function used to obtain the collection of source objects

        public string PhotoBookName
        {
            get
            {
                // Returns a single space rather than an empty string when no product is loaded,
                // for example after ClearOutEverything.
                if (_mpProdInstance != null)
                {
                    return _mpProdInstance.ProductID;
                }
                return " ";
            }
        }

        public void ChangeInput()
        {
             // Clears all queued renders before leaving, so none of them finish for this form
             // after navigation.
             RenderThread.Queue.DeleteAll(true);
             this.Navigate("getMorePictures");
        }

        public event FormRuckZuckCoverPageComposition.PreviewPageReadyHandler PreviewPageReady;
        /// <summary>
        /// The event is invoked synchronously on the caller's thread; `img` may be null when a
        /// render did not finish.
        /// </summary>
        protected void FirePreviewPageReady(int pageIndex, Image img)
        {
            if (PreviewPageReady != null)
            {
                PreviewPageReady(pageIndex, img);
            }
        }
        
        public List<IProductItem> CurrentProductItems
        {
            get
            {
                return _currentProductItems;
            }
        }

        /// <summary>
        /// An index at or past the batch count returns false. The item checked is the one at
        /// (index, 0) of the batch.
        /// </summary>
        public virtual bool IsVideoSource(int index)
        {
            bool isSourceAVideo = false;
            if (index < _currentItemBatch.Count)
            {
                IProductItem prodItem = _currentItemBatch.GetProductItem(index, 0);
                if (prodItem != null)
                {
                    //let's see if it's a video source
                    try
                    {
                        // Any exception while reading the input source counts as video, which
                        // keeps items of unknown origin out of the thumbnail list.
                        isSourceAVideo = (prodItem.InputSource.Source is VideoSource);
                    }
                    catch (Exception)
                    {
                        //couldn't find an input source on this object
                        // so let's assume it's a video source and get it outta
                        // this list (we don't know what the source will be)
                        return true;
                    }
                }
            }
            return isSourceAVideo;
        }

        /// <summary>
        /// Keeps batch order. For example, with batch items A, video B and C, the list becomes [A,
        /// C], so thumbnail index 1 refers to C.
        /// </summary>
        protected void CreateProductItemListWithoutVideo()
        {
            bool isSourceAVideo = false;
            List<IProductItem> itemList =
                new List<IProductItem>();
            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
                isSourceAVideo = IsVideoSource(i);
                if (!isSourceAVideo)
                {
                    IProductItem currentItem = _currentItemBatch[i];
                    itemList.Add(currentItem);
                }
            }
            _currentProductItems = itemList;
        }

        /// <summary>
        /// Returns the photobook's page size in inches.
        /// Used by the customer to help indicate what
        /// picture will/won't fit on a page
        /// </summary>
        /// <returns></returns>
        public Size GetProductPageSize()
        {
            double dMajor, dMinor;
            // Hole size in whole inches, truncated by GetProductSize; (0,0) if the definition
            // can't be read.
            Size s = this.GetProductSize();
            string orientationString = "";

            if (State.Contains("ProductUsage"))
            {
                orientationString = (string)State["ProductUsage"];
            }

            // Portrait puts the shorter side in Width. For a 8×6 hole, portrait gives Width 6 and
            // Height 8, while landscape or no "ProductUsage" gives Width 8 and Height 6.
            if (orientationString.Contains("portrait"))
            {
                dMinor = Math.Max(s.Width, s.Height);
                dMajor = Math.Min(s.Width, s.Height);
            }
            else //landscape/square
            {
                dMajor = Math.Max(s.Width, s.Height);
                dMinor = Math.Min(s.Width, s.Height);
            }

            s.Width = (int)dMajor;
            s.Height = (int)dMinor;

            return s;
        }

        public bool SortingSucceeded
        {
            get
            {
                return _sortingSucceeded;
            }
        }

        public int NumberOfThumbnails
        {
            get
            {
                // Returns 0 for a null list. CreateProductItemListWithoutVideo always assigns a
                // list, so in practice this counts the filtered items.
                if (_currentProductItems == null)
                {
                    return 0;
                }
                return _currentProductItems.Count;
            }
        }

        /// <summary>
        /// Returns an image of the page with text.  The image is sized to the passed in dimensions
        /// but maintains the aspect ratio.
        /// </summary>
        /// <param name="page"></param>
        /// <param name="maxDimension"></param>
        /// <returns></returns>
        public System.Drawing.Image GetPageTextImage(int page, int maxDimension)
        {
            Image img = null;
            IImageEditHelper helper = null;
            if (_mpProdInstance != null)
            {
                // A page index at or past the page count, or a missing product, leaves the helper
                // null, so null is returned. A page without a text helper also gives null.
                if (_mpProdInstance.NumberofPagesInProduct > page)
                {
                    helper = _mpProdInstance.GetTextEditHelperForPage(page);
                }
            }
            if (helper != null)
            {
                // The helper is cast to TextHelper, so only that helper type can produce the text
                // image.
                TextHelper th = helper as TextHelper;
                img = th.GenerateImageOfText(maxDimension);
            }
            return img;
        }

        public IProductItem[] GetProductItems()
        {
            return _mpProdInstance.GetProductItems();
        }
         #endregion

        public bool firstTimeSort
        {
            get
            {
                // True until some other step stores "ImagesSorted" in State; setting SortByDate to
                // a new value removes it again.
                return !State.Contains("ImagesSorted");
            }
        }

        public override void HandleAction()
        {
            base.HandleAction();
        }

        public override void HandlePrevious()
        {
            base.HandlePrevious();
        }


        /// <summary>
        /// Queued renders are keyed by application name plus a suffix. Both the thumbnail and the
        /// preview entries for this application are dropped before the base start-over runs.
        /// </summary>
        public override bool HandleStartOver()
        {
            //we need to blow away the render thread items
            RenderThread.Queue.Delete(State["application-name"].ToString() + THUMBS_SUFFIX);
            RenderThread.Queue.Delete(State["application-name"].ToString() + PREVIEW_SUFFIX);

            return base.HandleStartOver();
        }


        /// <summary>
        /// Sort Photos By Date
        /// </summary>
        public bool SortByDate
        {
            get { return _sortByDate; }
            // Setting the current value again does nothing. Only a real change clears
            // "ImagesSorted", which makes firstTimeSort true again.
            set { 
                if (_sortByDate.Equals(value))
                    return;
                _sortByDate = value;
                State.Remove("ImagesSorted");
            }
        }

        /// <summary>
        /// Runs the layout synchronously on the caller's thread. Exceptions are logged, and
        /// PageLayoutComplete is not raised when one occurs.
        /// </summary>
        public void LayoutPages()
        {           
            try
            {

                    TitlePageLayout();
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception thrown creating page layout thread: " + ex.ToString());
            }
            
        }

        protected void FirePageLayoutComplete()
        {
            if (PageLayoutComplete != null)
            {
                PageLayoutComplete();
            }
        }

        protected bool _isLayingOutPages;
        /// <summary>
        /// Used for Thread Function 
        /// </summary>
        public void TitlePageLayout()
        {
            // Page size comes from the current product's definition. A ProductUsage containing
            // "landscape" makes the width the longer side.
            ProductInfo.ProductDefinition holePunchDefn = ProductInfo.GetDefinition(_mpProdInstance.ProductID);

            double dMajor, dMinor;
           string orientationString = "";

            if (State.Contains("ProductUsage"))
            {
                orientationString = (string)State["ProductUsage"];
            }

            // Orientation is set the opposite way from GetProductPageSize. Here only "landscape"
            // makes the width the larger value, and portrait, square or no usage make it the
            // smaller. For an 8×10 page, landscape gives width 10 and height 8, and anything else
            // gives width 8 and height 10.
            if (orientationString.Contains("landscape"))
            {
                dMajor = Math.Max(holePunchDefn.PageWidth, holePunchDefn.PageHeight);
                dMinor = Math.Min(holePunchDefn.PageWidth, holePunchDefn.PageHeight);
            }
            else //portrait/square
            {
                dMinor = Math.Max(holePunchDefn.PageWidth, holePunchDefn.PageHeight);
                dMajor = Math.Min(holePunchDefn.PageWidth, holePunchDefn.PageHeight);
            }

            _pageHeight = dMinor;
            _pageWidth = dMajor;
            // Subscribers are notified only after both page dimensions are stored.
            FirePageLayoutComplete();
        }

        /// <summary>
        /// This method is mainly called when turning the photobook off.  
        /// </summary>
        public void ClearOutEverything()
        {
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
            // Going through the setter also clears "ImagesSorted" when sorting had been switched
            // off.
            this.SortByDate = true;
            
            this._currentImageSelectedIndex = -1;
            // After this, members that dereference the product instance or MIKE need EnteringForm
            // to run again. NumberOfPages returns 0 and PhotoBookName returns a space.
            this._mpProdInstance = null;
            this._mike = null;
        }

        public void RotatePicture(int pageIndex)
        {
            // Only the first item on the page is rotated, by 90 degrees; a page with no items
            // makes the array index throw.
            IProductItem[] items = _mpProdInstance.GetProductItemsForPage(pageIndex);
            IProductItem item = items[0];
            MIKE.RotateItem(item, 90, true);
        }

        public void EnhancePictureEdit(int pageIndex)
        {
            // Each edit button below shares NavigateToEdit and differs only by the navigation name
            // given to Navigate.
            NavigateToEdit(pageIndex, "autoEnhance");
        }

        public void RetouchPictureEdit(int pageIndex)
        {
            NavigateToEdit(pageIndex, "retouch");
        }

        public void PetEyePictureEdit(int pageIndex)
        {
            NavigateToEdit(pageIndex, "petEye");
        }

        public void RedEyePictureEdit(int pageIndex)
        {
            NavigateToEdit(pageIndex, "redEye");
        }
        public void BritContPictureEdit(int pageIndex)
        {
            NavigateToEdit(pageIndex, "britCont");
        }

        public void SepiaPictureEdit(int pageIndex)
        {
            NavigateToEdit(pageIndex, "sepia");
        }
        public void ColorAdjustPictureEdit(int pageIndex)
        {
            NavigateToEdit(pageIndex, "color");
        }

        public void ColorRestoreEdit(int pageIndex)
        {
            NavigateToEdit(pageIndex, "restore");
        }

        public void ZoomCropPictureEdit(int pageIndex)
        {
            // Stored before navigating so the zoom/crop screen knows which page it is cropping;
            // other edits only get the item keys.
            State["pb-zoom-crop-page-index"] = pageIndex;
            NavigateToEdit(pageIndex,"zoomCrop");
        }

        /// <summary>
        /// Method handles the text random input selection
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="renderedPage"></param>
        public void AddPageTextButtonClicked(int pageIndex, Image renderedPage)
        {
            // The caller's image is disposed on both success and failure, so the caller must not
            // use it afterwards.
            if (CreateRenderedPageFile(renderedPage, RENDERED_PAGE_FILENAME))
            {
                // Pending renders are cleared before leaving for the text screen;
                // AddTextButtonClicked does not do this.
                RenderThread.Queue.DeleteAll(true);
                renderedPage.Dispose();

                // The saved page becomes a file-based image source wrapped in ImageEdits and then
                // ProductEdits, the shape the text screens read from "image-to-edit".
                FileImageSource fileImageSource = new FileImageSource();
                fileImageSource.OriginalFileName = RENDERED_PAGE_FILENAME;
                fileImageSource.MediaObj = new Velneto.RetailPlatform.Input.InputMedia();
                fileImageSource.MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";
                
                ImageEdits imageEdits =
                    new ImageEdits(fileImageSource);

                // Set after ImageEdits is built, on the same source object that ImageEdits
                // received.
                fileImageSource.OnRampEnhanceModeOverride = "None";

                ProductEdits productImageEdits =
                    new ProductEdits(imageEdits);

                
                IImageEditHelper helper = _mpProdInstance.GetTextEditHelperForPage(pageIndex);
                
                State["image-to-edit"] = productImageEdits;
                // Read back and removed by EnteringForm when the text screen returns, which then
                // stores the resulting text helper on this page.
                State["pb-page-text-edit-index"] = pageIndex;
                State["currentPage"] = pageIndex;
                // If the page already has a text helper it is attached, so the text editor opens
                // with the existing text ("modifyPageText"); otherwise a fresh "addPageText"
                // screen opens.
                if (helper != null)
                {
                    IEditImage3 editable = productImageEdits as IEditImage3;
                    editable.AttachHelper(helper);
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
                // A failed save has already been logged by CreateRenderedPageFile; this turns it
                // into an exception for the caller.
                throw new Exception("CreateRenderedPageFile() failed!");
            }
        }

        /// <summary>
        /// Add text based on the random input selection
        /// </summary>
        /// <param name="pageIndex">Index of the page to which you want to add text</param>
        /// <param name="renderedPage">Graphic of the rendered page that will also have the new text added to it</param>
        public void AddTextButtonClicked(int pageIndex, Image renderedPage)
        {
            // Same flow as AddPageTextButtonClicked, except the render queue is left as it is
            // before navigating.
            if (CreateRenderedPageFile(renderedPage, RENDERED_PAGE_FILENAME))
            {
                renderedPage.Dispose();

                FileImageSource fileImageSource = new FileImageSource();
                fileImageSource.OriginalFileName = RENDERED_PAGE_FILENAME;
                fileImageSource.MediaObj = new Velneto.RetailPlatform.Input.InputMedia();
                fileImageSource.MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";

                ImageEdits imageEdits =
                    new ImageEdits(fileImageSource);

                fileImageSource.OnRampEnhanceModeOverride = "None";

                ProductEdits productImageEdits =
                    new ProductEdits(imageEdits);


                IImageEditHelper helper = _mpProdInstance.GetTextEditHelperForPage(pageIndex);
                
                // Same three State keys as AddPageTextButtonClicked, so EnteringForm handles the
                // return from either method in the same way.
                State["image-to-edit"] = productImageEdits;
                State["pb-page-text-edit-index"] = pageIndex;
                State["currentPage"] = pageIndex;
                if (helper != null)
                {
                    IEditImage3 editable = productImageEdits as IEditImage3;
                    editable.AttachHelper(helper);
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
                throw new Exception("CreateRenderedPageFile() failed!");
            }
        }

        /// <summary>
        /// Function to create the rendered page jpeg which is then used by the filter picture source object
        /// </summary>
        /// <param name="renderedPage"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        protected virtual bool CreateRenderedPageFile(Image renderedPage, string filename)
        {
            // Any exception during encoder lookup or saving is logged and turned into a false
            // return; the method does not throw.
            bool retVal = true;
            try
            {
                ImageCodecInfo myImageCodecInfo = null;
                ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
                int j;
                // The JPEG encoder is found by matching its MIME type, compared lower-cased and
                // trimmed.
                for (j = 0; j < encoders.GetLength(0); ++j)
                {
                    string imageType = encoders[j].MimeType.ToLower().Trim();
                    if (imageType == "image/jpeg")
                    {
                        myImageCodecInfo = encoders[j];
                        break;
                    }
                }
                System.Drawing.Imaging.EncoderParameters encodeParams = null;

                encodeParams = new System.Drawing.Imaging.EncoderParameters(1);

                // JPEG quality is 95 on the encoder's 0–100 scale.
                long qualityValue = 95L;
                System.Drawing.Imaging.EncoderParameter qParam = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, qualityValue);
                encodeParams.Param[0] = qParam;

                renderedPage.Save(filename, myImageCodecInfo, encodeParams);
                qParam.Dispose();
                encodeParams.Dispose();

            }
            catch (Exception ex)
            {
                _logger.LogErr("CreateRenderedPageFile() failure: " + ex.ToString());
                retVal = false;
            }
            return retVal;
        }

        public int NumberOfPages
        {
            get
            {
                // Returns 0 when no product instance is loaded, for example after
                // ClearOutEverything.
                if (_mpProdInstance == null)
                {
                    return 0;
                }
                return _mpProdInstance.NumberofPagesInProduct;
            }
        }

        /// <summary>
        /// Fixed creative size of 6 by 4 units. CreativeImageHoleRoi below covers this whole area
        /// from the origin.
        /// </summary>
        public double CreativeWidth { get { return 6; } }
        public double CreativeHeight { get { return 4; } }

        public Roi CreativeImageHoleRoi { get { return new Roi(0,0,6,4); } }               

        #region Preview Page code

        public event FormRuckZuckCoverPageComposition.PageLayoutCompleteHandler PageLayoutComplete;

        /// <summary>
        /// Get the preview image at the default size
        /// </summary>
        /// <param name="pageIndex">
        /// page to get at preview for
        /// </param>
        public void GetPreviewPage(int pageIndex)
        {          
            // Recorded before rendering so that later GetImageHole and GetImageHoleAngle calls
            // refer to this page.
            _currentPreviewPage = pageIndex;
            RequestPage(pageIndex, PREVIEW_SUFFIX);
        }

        /// <summary>
        /// Make the request to trigger the rendering of the image file on the thread pool.
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="renderType"></param>
        protected void RequestPage(int pageIndex, string renderType)
        {          
            // Moves the product's current page, so this call changes which page GetPage and
            // CurrentProductInfo return afterwards.
            _mpProdInstance.CurrentPageIndex = pageIndex;
            IProductInfo9 pi9 = _mpProdInstance.GetPage() as IProductInfo9;
            // The preview is produced synchronously at 610 pixels, and PreviewPageReady fires
            // before this method returns.
            Image bitImg = pi9.GetPreviewImageWithHole(0, 610);
            FirePreviewPageReady(pageIndex, bitImg);
        }

        /// <summary>
        ///  Get access to the current product info of the product in this context.
        /// </summary>
        public IProductInfo18 CurrentProductInfo
        {
            get
            {
                // Follows CurrentPageIndex, so the result depends on the last call that set it
                // (RequestPage, GetImageHole, GetImageHoleAngle or EnteringForm).
                IProductInfo18 pi = _mpProdInstance.GetPage() as IProductInfo18;
                return pi;
            }
        }

        /// <summary>
        /// Gets the upper left corner of where the picture should be placed in preview
        /// 
        /// This has been changed to fit in with product info's notion of size.
        /// </summary>
        /// <param name="holeIndex"></param>
        /// <returns></returns>
        public RectangleF GetImageHole(int holeIndex)
        {
            _mpProdInstance.CurrentPageIndex = _currentPreviewPage; // resync to make sure we are using the correct index
            IProductInfo18 pi = _mpProdInstance.GetPage() as IProductInfo18;
            float xLocation = 0, yLocation = 0;
            // Defaults give a 1×1 rectangle at the origin when the definition has no hole
            // information.
            float width = 1;
            float height = 1;
            ProductInfo.ProductDefinition holePunchDefn = pi.Definition;
            if (holePunchDefn.HasImageHoleInformation)
            {
                // Values are read one by one, so an exception partway keeps the ones already read.
                // If the width call throws, x and y keep their hole values while width and height
                // stay 1.
                try
                {
                    // Sometimes, we are getting values from the product info that the holepunch is not expecting
                    // The idea here is to do the best job possible to get a good location for the image and just
                    // crop what is needed and not tollerate any errors from the holepunch.
                    xLocation = (float)holePunchDefn.GetImageHoleXLocation(holeIndex);
                    yLocation = (float)holePunchDefn.GetImageHoleYLocation(holeIndex);
                    width = (float)holePunchDefn.GetImageHoleCompositionWidth(holeIndex);
                    height = (float)holePunchDefn.GetImageHoleCompositionHeight(holeIndex);
                }
                catch(Exception ex)
                {
                    _logger.LogErr("Error occurred in GetImageHole().  {0}.", ex.ToString());
                }    
            }
            return new RectangleF(xLocation, yLocation, width, height);
        }

        /// <summary>
        /// Get the angle of the image which should be placed in the preview page.
        /// </summary>
        /// <param name="holeIndex"></param>
        /// <returns></returns>
        public double GetImageHoleAngle(int holeIndex)
        {
            double nImageRotation = 0;
            _mpProdInstance.CurrentPageIndex = _currentPreviewPage; // resync to make sure we are using the correct index
            try
            {
                IProductInfo18 pi = _mpProdInstance.GetPage() as IProductInfo18;
                ProductInfo.ProductDefinition pd = pi.Definition;
                if (pd.HasImageHoleInformation)
                {
                    nImageRotation = pd.GetImageHoleRotation(holeIndex);
                    // Angles above 180 are mapped into the range (-180, 180]. For example, 270
                    // becomes -90 and 180 stays 180.
                    if (nImageRotation > 180)
                    {
                        nImageRotation -= 360;
                    }
                }
            }
            catch(Exception ex)
            {
                // Any failure, including a page whose info is not IProductInfo18, is logged, and
                // the angle returned is 0 or whatever was read before the failure.
                _logger.LogErr("Error occurred in GetHoleAngle(). {0}.", ex.ToString());
            }
            return nImageRotation;
        }

        public RectangleF ActiveImageROI
        {
            get
            {
                // The region of interest always belongs to the first item on page 0, whichever
                // page is being previewed.
                IProductItem[] prodItems = _mpProdInstance.GetProductItemsForPage(0);
                IEditImage origImage = prodItems[0].ItemDataSupplier as IEditImage;
                ProductEdits pe = origImage as ProductEdits;
                Roi roi = pe.RegionOfInterest;
                RectangleF rect = new RectangleF((float)roi.XLoc, (float)roi.YLoc, (float)roi.Width, (float)roi.Height);
                return rect;
            }
            set 
            {
                // The setter builds a new Roi from the rectangle and assigns it to the item's
                // ProductEdits; nothing is re-rendered here.
                Roi roi = new Roi(value);

                IProductItem[] prodItems = _mpProdInstance.GetProductItemsForPage(0);
                IEditImage origImage = prodItems[0].ItemDataSupplier as IEditImage;

                ProductEdits pe = origImage as ProductEdits;
                pe.RegionOfInterest = roi;
             
            }
        }

        public Image GetImageInCover()
        {
            Image ret=null;
            // Only the item in slot 0 of page 0 is rendered.
            IProductItem item = _mpProdInstance.ProductItemAt(0, 0); //only a page in a photo book
            // Blocking render at PREVIEWSIZE pixels with medium input resolution and high
            // priority; AddAndWait returns once the image is available in `ret`.
            RenderRequest request = new RenderRequest("FormRuckZuckCoverPageCompositionController", item.RenderProductItem(), null, (uint)PREVIEWSIZE);
            request.InputRes = ImageSize.Medium;
            request.Priority = (uint)RenderRequest.RenderPriority.High;
            // Both crop edits are left out, so the returned image shows the whole picture rather
            // than the cropped cover area.
            request.EditExclusions = EditNames.CropName + "," + EditNames.ProductInputCropName;
            RenderThread.Queue.AddAndWait(request, out ret);

            return ret;
        }

        protected void PreviewRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            //we are a one-to-one and the callback, so we can just do a blocking render
            if (!(req is MyPageRenderRequest))
                return;
            MyPageRenderRequest myReq = req as MyPageRenderRequest;

            // The handler detaches itself, so each request fires PreviewPageReady at most once.
            myReq.OnRenderDone -= new RenderRequest.RenderDoneHandler(PreviewRenderDone);

            Image img;
            lock (_renderLock)
            {
                // Any status other than Done is reported as a null image, so subscribers must
                // handle null.
                if (renderInfo.Status == RenderRequest.RenderState.Done)
                {
                    img = renderInfo.RenderedImage;
                }
                else
                {
                    img = null;
                }
                FirePreviewPageReady(myReq.PageIndex, img);
            }
        }
        #endregion
               
        public Velneto.PM.MIKEObjects.IInputSource[] InputSources()
        {
            ISession session= SessionManager.Instance.GetTaskSession(State.TaskId);
            Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
            // Without a stored source collection name, an empty array is returned and MIKE's
            // filter is not changed.
            if (sessionState.Contains("current-input-source-collection"))
            {
                string act = (string)sessionState["current-input-source-collection"];
                // The filter is set on the shared MIKE object before GetSources, so it stays in
                // effect for later MIKE calls as well.
                _mike.InputTypesFilter = InputSourceFilter.InputSourcesFiltered;
                return _mike.GetSources(act);
            }
            return new IInputSource[0];
        }

        /// <summary>
        /// The index refers to CurrentProductItems, the non-video list shown as thumbnails, not to
        /// the raw batch.
        /// </summary>
        public void PutPictureOnPage(int pictureIndex)
        {
            _currentImageSelectedIndex = pictureIndex;
            IProductItem[] items;
            try
            {
                string key = (string)State["Destination"];
                string destinationName = State["application-name"].ToString();

                // The cover holds one picture. Any existing first item on page 0 is taken off the
                // page and deleted from MIKE before the new one goes in, and a failed delete is
                // only logged as a warning.
                items = _mpProdInstance.GetProductItemsForPage(0);
                if (items.Length > 0)
                {
                    IProductItem item = items[0];
                    _mpProdInstance.RemoveProductItemFromPage(0, item);
                    try
                    {
                        _mike.DeleteItem(item);
                    }
                    catch (Exception e)
                    {
                        _logger.LogWarn("Exception removing current cover page image\n" + e.ToString());
                    }
                }

                IProductItem itemToCopy = CurrentProductItems[_currentImageSelectedIndex];

                // A clone is placed on the page rather than the thumbnail's own item.
                // CloneProductItem returns null on failure, which makes the following calls throw
                // into the outer catch.
                itemToCopy = CloneProductItem(itemToCopy);
                double m_imageWidth = 0;
                double m_imageHeight = 0;
                ActiveUpsellHelper.GetWidthAndHeightFromImageChain(itemToCopy.ItemDataSupplier as ProductEdits, out m_imageWidth, out m_imageHeight);
                // Pictures taller than wide are rotated 90 degrees before insertion. For example,
                // 1200×1800 is rotated, while 1800×1200 and 1500×1500 are not.
                if (m_imageHeight > m_imageWidth)
                {
                    MIKE.RotateItem(itemToCopy, 90, true);
                }

                _mpProdInstance.InsertProductItemIntoPage(0, 0, itemToCopy);
                IProductInfo9 pi9 = this._mpProdInstance.GetPage() as IProductInfo9;
                // The default crop is applied after insertion so the new picture is fitted to the
                // page's hole.
                pi9.ApplyDefaultCrop(0);
            }
            catch (Exception exp)
            {
                _logger.LogErr("Error adding the copy of the title page images image source to Mike" + exp);
            }
            // Runs even after a logged failure, putting whatever item is now first on page 0 into
            // the edit keys.
            items = _mpProdInstance.GetProductItemsForPage(0);
            State["image-to-edit"] = items[0].ItemDataSupplier;
            State["item-to-edit"] = items[0];

        }

        public ArrayList GetGraphicBackgrounds()
        {
            ArrayList arr= State["rukzuk-previewfiles"] as ArrayList;
            return arr;
        }

        public void ApplyGraphicBackground()
        {
            // "SelectionValue" must hold the decimal index of the chosen background; int.Parse
            // throws otherwise.
            string si = (string)State["SelectionValue"];
            int index = int.Parse(si);
            State["rukzuk-cover-index"] = index; //We need to save this so we can put them back in the Read File Activity in Render New Cover page.
            // "rukzuk-ctsfiles" and "rukzuk-coverids" are used as parallel lists, so the same
            // index selects both the spec file and the cover identifier.
            ArrayList arr = State["rukzuk-ctsfiles"] as ArrayList;
            string[] ctsFiles = (string[])arr.ToArray(typeof(string));

            // This must be set first or the product info calls which read the product info object
            // will get the holepunch file instead of the one we want.
            _mpProdInstance.SetSpecFileNameForPage(0, ctsFiles[index], false);

            // Delete the old CTS file
            string[] additionalFiles = ((IAdditionalFilesForProduct)_mpProdInstance).GetAdditionalFilesForProduct();
            // Every existing additional file is removed, leaving only the newly selected spec file
            // attached to the product.
            for (int i = 0; i < additionalFiles.Length; i++)
            {
                ((IAdditionalFilesForProduct)_mpProdInstance).RemoveAdditionalFileForProduct(additionalFiles[i]);
            }

            // Add the new cts file
            ((IAdditionalFilesForProduct)_mpProdInstance).AddAdditionalFileForProduct(ctsFiles[index]);

            //need to reapply the crop on the product.
            IProductInfo18 pi18 = this.CurrentProductInfo;
            // Applied after the spec file has changed, so the crop follows the new background's
            // holes.
            pi18.ApplyDefaultCrop(0);

            //change composition id
            ArrayList arr2 = State["rukzuk-coverids"] as ArrayList;
            ctsFiles = (string[])arr2.ToArray(typeof(string));

            // The cover identifier is stored as a product attribute, taken from the second list at
            // the same index as the spec file.
            pi18.SetAttribute("BookCoverIdentifier", ctsFiles[index]);
        }
       
        #region Utility Methods

        /// <summary>
        /// Given a product ID, gets the product info for it and tries to get the max dimensions
        /// (in inches) of the hole in the product definition. If it can't get a hole definition the
        /// the height and width will just be 0.
        /// </summary>
        /// <returns></returns>
        private Size GetProductSize()
        {
            ProductInfo.ProductDefinition holePunchDefn = null;
            try
            {
                // Any exception from the definition lookup yields a (0,0) size.
                holePunchDefn = ProductInfo.GetDefinition(_currentProductID);
            }
            catch (Exception exc)
            {
                _logger.LogErr("Exception occurred in GetProductSize() : {0}. " + exc.ToString());
                return new Size(0,0);
            } 

            Size size=new Size();
            if (holePunchDefn != null)
            {
                // Hole dimensions are truncated, not rounded: 7.9 by 5.5 inches becomes 7 by 5.
                size.Width = (int)holePunchDefn.MainHoleWidth;
                size.Height = (int)holePunchDefn.MainHoleHeight;
            }            
            return size;
        }

        /// <summary>
        /// Clone a product item using 'Write1toDisk' as the channel string.
        /// </summary>
        /// <returns></returns>
        private IProductItem CloneProductItem(IProductItem oldProductItem)
        {
            try
            {
                string destination = (string)State["Destination"];
                string clientID = (string)State["application-name"] + "_clone";
                // The clone uses the current "Destination" and an "_clone" client ID based on the
                // application name. Any exception is logged and null is returned.
                IProductItem pi = oldProductItem.CreateNewItem("Write1toDisk", destination, clientID, new string[] {});
                return pi;
            }
            catch (Exception exc)
            {
                _logger.LogErr("Exception occurred in CloneProductItem() : {0}.", exc.Message);
            }
            return null;            
        }

        private void NavigateToEdit(int pageIndex, string editNavigation)
        {
            // Only the page's first item is handed to the edit screen. Both its data supplier and
            // the item itself are stored, because later screens read either key.
            IProductItem[] items1 = _mpProdInstance.GetProductItemsForPage(pageIndex);
            IProductItem item = items1[0];
            State["image-to-edit"] = item.ItemDataSupplier;
            State["item-to-edit"] = item;
            Navigate(editNavigation);
        }
        #endregion

    }
}
