/*
 * Drives the photo book cover composition screen for a single product instance that it loads from
 * the task session's MIKE business object. EnteringForm rebuilds the working state from the shared
 * State bag: the item batch, theme, page type, render cache and the list of non-video items. User
 * actions place, crop or replace pictures in the active hole of the current cover page. Render
 * requests are queued for previews and thumbnails, and the controller navigates to the text or
 * edit views after writing the keys those views read back. The text-layer work runs in a set
 * order: PrepPhotobookCovers adds text layers to both covers, and FinishPhotoBookCovers later
 * turns off the sample text before HandleAction leaves the form. CurrentPageType is the pivot:
 * setting it moves the product's current page, the preview page and the cached hole geometry
 * together.
 */
using System;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using System.Drawing;
using System.Drawing.Imaging;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;

using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.PM.CommonForms;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.ImageEdit;
using Velneto.PM.Views.SelectionViews;

using Velneto.PM.Views.Preview;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Builds on the photo book composition controller, which supplies _pbProdInstance,
    /// _renderedImages, _mike, the render suffix constants and the render-done handlers, and fills
    /// the view's IController contract for cover pages.
    /// </summary>
    public class FormCCovCompositionController : FormPhotoBookCompositionController, FormCCovComposition.IController
    {
        static object _classLock = new object();
        const String CONFIG_KEY_PB = "PhotoBookPrivateSettings";

        public FormCCovCompositionController(Navigator navigator)
            : base(navigator)
        {
            // The logger is created here so that every member, including EnteringForm, can log
            // from the first call.
            _logger = new LoggingHelper("FormCCovCompositionController");
        }

        /// <summary>
        /// Each step reads State keys left by earlier forms or by this form before it navigated
        /// away. _pbProdInstance must be loaded before CurrentPageType is assigned, because the
        /// setter looks the page up on it.
        /// </summary>
        public override void EnteringForm()
        {
            RetailPlatform.ContentServiceClient.Theme photobookTheme = null;

            // The item batch is created once and stored, so a later entry reuses the same
            // ItemBatchInformation object rather than rebuilding it.
            if (!State.Contains("itembatch-information"))
            {
                _currentItemBatch = new ItemBatchInformation(State);
                State["itembatch-information"] = _currentItemBatch;
            }
            else
                _currentItemBatch = State["itembatch-information"] as ItemBatchInformation;

            // A theme is only built when a non-empty product selection list exists. It is added to
            // the product further down, once the product instance has been loaded.
            if (State.Contains("product-selection-list"))
            {
                ProductSelectionList selectionList = State["product-selection-list"] as ProductSelectionList;
                if (selectionList != null && selectionList.Count > 0)
                    photobookTheme = CreatePhotobookTheme();
            }

            // On return from the text editor, the viewport ROI it left behind is taken off the
            // text edit and becomes the crop region of the product input crop edit. Each BeginEdit
            // is closed by EndEdit(true) before the next one opens, and the key is removed so the
            // transfer happens only once.
            if (State.Contains("text-edit-viewport-roi"))
            {
                Roi viewportRoi = State["text-edit-viewport-roi"] as Roi;
                IEditImage imageToEdit = State["image-to-edit"] as IEditImage;
                IEditFormHelper editHelper = imageToEdit.BeginEdit(EditNames.TextName, true);
                editHelper.WriteNamedRoiParameter(ParameterNames.Viewport, (Roi)null);
                imageToEdit.EndEdit(true);
                editHelper = imageToEdit.BeginEdit(EditNames.ProductInputCropName, false);
                editHelper.WriteNamedRoiParameter(ParameterNames.CropRegion, viewportRoi);
                imageToEdit.EndEdit(true);
                State.Remove("text-edit-viewport-roi");
            }

            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = session.GetBusinessObject("mike") as MIKE;

            // Only the first product returned for this ID and creative is used. If none comes
            // back, _pbProdInstance keeps its previous value.
            string productId = State["CURRENTPRODUCTID"].ToString();
            _currentProductID = productId;
            IProductInstance[] products = _mike.GetProducts(productId, State["application-name"].ToString());
            if (products.Length > 0)
                _pbProdInstance = products[0] as IPhotoBookProductInstance;

            // A page type saved by SaveState or SetupState is consumed here, so the screen reopens
            // on the same cover. Otherwise it starts on the front cover.
            if (State.Contains("Current-Page-Type"))
            {
                CurrentPageType = (PhotoBookPageType)State["Current-Page-Type"];
                State.Remove("Current-Page-Type");
            }
            else
                CurrentPageType = PhotoBookPageType.FrontCover;

            if (photobookTheme != null)
                _pbProdInstance.AddTheme(photobookTheme);

            // When a finishing cover override is present, the title page's book takes the override
            // as its cover identifier, but only if the current identifier is null or different.
            if (State.Contains("PhotoBookFinishingCover") && State.Contains("PhotoBookTitlePageOverride"))
            {
                int titlePageIndex;
                _pbProdInstance.GetPageOfThisType(PhotoBookPageType.TitlePage, out titlePageIndex);
                if (_pbProdInstance.GetPhotoBookPage(titlePageIndex).MyBook.BookCoverIdentifier == null ||
                    _pbProdInstance.GetPhotoBookPage(titlePageIndex).MyBook.BookCoverIdentifier != (string)State["PhotoBookTitlePageOverride"])
                {
                    _pbProdInstance.GetPhotoBookPage(titlePageIndex).MyBook.BookCoverIdentifier = (string)State["PhotoBookTitlePageOverride"];
                }
            }

            CreativeName = State["application-name"].ToString();
            // GetProductSize yields 0x0 when no definition can be read, so CreativeSize becomes
            // "{Width=0, Height=0}" in that case.
            CreativeSize = GetProductSize().ToString();
            NumPhotobookPages = _pbProdInstance.NumberofPagesInProduct;
            // The ActiveImageHole setter ignores 0 when the current page has no holes, so the
            // previous hole index can survive here.
            ActiveImageHole = 0;
            CurrentPreviewPage = 0;

            // The render cache is shared through State so that thumbnails survive navigation.
            // Without a stored cache, an empty dictionary is used.
            if (State.Contains("photobook-rendered-images"))
                _renderedImages = State["photobook-rendered-images"] as Dictionary<string, Image>;
            else
                _renderedImages = new Dictionary<string, Image>();

            // Drops any location limit ROI stored by NavigateEditText, since the text editor has
            // already consumed it.
            if (State.Contains("CCov-LocationLimitModeRoi"))
                State.Remove("CCov-LocationLimitModeRoi");

            CreateProductItemListWithoutVideo();
        }

        public event FormCCovComposition.PreviewPageReadyHandler PreviewPageReady;

        /// <summary>
        /// Raises the view's event only when a handler is attached, passing the page index with the
        /// rendered page image.
        /// </summary>
        protected override void FirePreviewPageReady(int pageIndex, Image page)
        {
            if (PreviewPageReady != null)
                PreviewPageReady(pageIndex, page);
        }

        /// <summary>
        /// Returns the hole at ActiveImageHole on the product's current page, or null when the page
        /// has no hole list or the index is past its end.
        /// </summary>
        public IProductInputHole CurrentPictureInfo
        {
            get
            {
                if (_pbProdInstance.GetPhotoBookPage().Holes != null && ActiveImageHole < _pbProdInstance.GetPhotoBookPage().Holes.Count)
                    return _pbProdInstance.GetPhotoBookPage().Holes[ActiveImageHole];
                return null;
            }
        }

        public List<IProductItem> CurrentProductItems
        {
            get { return _currentProductItems; }
        }

        /// <summary>
        /// Rebuilds the thumbnail list from the item batch, skipping every index that IsVideoSource
        /// reports as video. NumberOfThumbnails and setSelectedImageInProduct index into this
        /// filtered list, not into the batch.
        /// </summary>
        protected void CreateProductItemListWithoutVideo()
        {
            List<IProductItem> itemsWithoutVideo = new List<IProductItem>();
            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
                if (!IsVideoSource(i))
                    itemsWithoutVideo.Add(_currentItemBatch[i]);
            }
            _currentProductItems = itemsWithoutVideo;
        }

        /// <summary>
        /// Pending renders are cleared first so no stale job writes into the cache. The page's
        /// first hole becomes image-to-edit and the given hole's input becomes item-to-edit. The
        /// cached render keyed by the image's UniqueID is then dropped, so the edited picture is
        /// rendered again on return.
        /// </summary>
        private void NavigateToEdit(int pageIndex, IProductInputHole pictureInfo, string editNavigation)
        {
            if (pictureInfo != null)
            {
                RenderThread.Queue.DeleteAll(true);
                State["image-to-edit"] = _pbProdInstance.GetPhotoBookPage(pageIndex).Holes[0].Input as IEditImage;
                State["item-to-edit"] = _pbProdInstance.GetProductItemForUserInput(pictureInfo.Input);
                string imageId = pictureInfo.Input.ProductInputImage.UniqueID;
                RemoveRenderedImage(imageId);
                this.Navigate(editNavigation);
            }
        }

        /// <summary>
        /// State is saved before the editor opens so that EnteringForm can restore the page type.
        /// The limit ROI is stored for the editor, and EnteringForm removes it on return.
        /// </summary>
        public void NavigateEditText()
        {
            SaveState();
            RectangleF limitRoi = LocationLimitModeROI;
            State["CCov-LocationLimitModeRoi"] = limitRoi;
            this.Navigate("addText");
        }

        /// <summary>
        /// Writes the keys the text editor and the re-entry path read back.
        /// </summary>
        private void SaveState()
        {
            State["Rendered-Images"] = _renderedImages;
            State["current-product-instance"] = CurrentProduct;
            State["Current-Page-Type"] = CurrentPageType;
            State["Current-Photobook"] = _pbProdInstance;

            // An out-of-range text layer selection is reset to 1. For example, an active layer of
            // 3 on a page with 2 text layers becomes 1. With no text layers, the value is also
            // left at 1.
            int numTextLayers = NumberOfTextLayersOnCurrentPage(GetPageLayeredCompositeObjectForCurrentPage());
            if (ActiveTextLayer > numTextLayers)
                ActiveTextLayer = 1;
            State["Current-Text-Layer"] = ActiveTextLayer;
            State["Current-Page-Num-Text-Layers"] = numTextLayers;
        }

        public int ActiveTextLayer
        {
            get { return _activeTextLayer; }
            set { _activeTextLayer = value; }
        }

        /// <summary>
        /// Switches CurrentPageType to each cover in turn so that GetMyPhotoBookPage returns that
        /// cover. A false result is only logged, because a page that already has text layers also
        /// returns false.
        /// </summary>
        public void PrepPhotobookCovers()
        {
            _logger.LogDebug("PrepPhotobookCovers - Entering");
            PhotoBookPageType saveCurrentPageType = CurrentPageType;
            IPhotoBookPage coverInfo = null;
            try
            {
                CurrentPageType = PhotoBookPageType.FrontCover;
                coverInfo = this.GetMyPhotoBookPage();
                if (!AddLayeredTextForPage(coverInfo))
                    _logger.LogWarn("Did not add text layers for cover page.  They may have been already added.");

                CurrentPageType = PhotoBookPageType.BackCover;
                coverInfo = this.GetMyPhotoBookPage();
                if (!AddLayeredTextForPage(coverInfo))
                    _logger.LogWarn("Did not add text layers for back cover page.  They may have been already added.");
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception in PrepPhotobookCovers :" + ex.ToString());
            }
            finally
            {
                CurrentPageType = saveCurrentPageType;
                coverInfo = this.GetMyPhotoBookPage();
                GetPreviewPage();
            }
        }

        /// <summary>
        /// Returns true only after the composite has been written back to the page. It returns
        /// false when the page has no layered composite, when text layers already exist, or when
        /// reading or saving the composite throws.
        /// </summary>
        private bool AddLayeredTextForPage(IPhotoBookPage pageInfo)
        {
            bool added = false;
            try
            {
                IEditImage pageImage = pageInfo;
                // The composite is read inside a BeginEdit/EndEdit pair. It is modified outside
                // the edit and stored again by a second pair below.
                LayeredCompositeHelper compositeHelper = pageImage.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                ILayeredComposite layeredComposite = compositeHelper != null ? compositeHelper.LayeredComposite : null;
                pageImage.EndEdit(true);

                if (layeredComposite == null)
                    return added;

                // A page that already holds at least one text layer is left untouched, which makes
                // repeated calls add nothing.
                if (layeredComposite.LayeredObjectCount > 0 && NumberOfTextLayersOnCurrentPage(layeredComposite) > 0)
                    return added;

                try
                {
                    // Builds one layered text object per text node that TextNodeHelper reports for
                    // this page. The node's container is kept as ClientObj, because
                    // FinishPhotoBookCoverPage casts it back later.
                    Dictionary<string, TextNodeContainer> textNodes = TextNodeHelper.Instance.CreateTextNodeDictionaryForPage(_pbProdInstance, pageInfo);
                    foreach (string key in textNodes.Keys)
                    {
                        TextNodeContainer textNode = textNodes[key];
                        textNode.TextBox.Language = RetailPlatform.Media.Languages.CurrentCultureCode;

                        LayeredText layeredText = new LayeredText();
                        layeredText.TextColor = textNode.TextBox.TextColor.Value;
                        layeredText.TextFontName = textNode.TextBox.FontName;
                        // The text box's maximum point size is converted to a layered text size
                        // relative to the current page's width and height.
                        layeredText.TextSize = layeredText.ConvertToTextSize((int)textNode.TextBox.FontPointSizeMax.Value, GetMyPhotoBookPage().PageWidth, GetMyPhotoBookPage().PageHeight);
                        layeredText.TextJustification = new TextJustification(textNode.TextBox.Justification.ToString());
                        // For sample-only text, the caption stays null and the suggested text is
                        // shown in its place, until FinishPhotoBookCoverPage turns that display
                        // off.
                        if (((ITextBoxLayoutInfo)textNode.TextBox).SuggestedTextIsSampleTextOnly)
                        {
                            layeredText.TextCaption = null;
                            layeredText.SuggestedTextCaption = ((ITextBoxLayoutInfo)textNode.TextBox).SuggestedText;
                            layeredText.EnableSuggestedText = true;
                        }
                        layeredText.ClientObj = textNodes[key];

                        Roi textRoi = textNode.ROI;
                        layeredComposite.AddLayeredObject(layeredText);
                        // Alignment is applied after the object joins the composite and is based
                        // on the node's ROI.
                        layeredText.SetTextAlignmentToJustification(textRoi);
                    }
                }
                catch (Exception ex)
                {
                    // A failure while building the text layers is only logged. The composite, with
                    // any layers already added, is still written back and the method reports true.
                    _logger.LogErr("AddLayeredTextForPage: Exception getting text layers for custom cover type " + ex.ToString());
                }

                compositeHelper = pageImage.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                compositeHelper.LayeredComposite = layeredComposite;
                pageImage.EndEdit(true);
                added = true;
            }
            catch (Exception ex)
            {
                _logger.LogErr("AddLayeredTextForPage: Exception getting/saving LayeredComposite for custom cover type " + ex.ToString());
            }
            return added;
        }

        /// <summary>
        /// Runs the finishing step on the front cover and then the back cover, and always restores
        /// the saved page type in the finally block.
        /// </summary>
        private void FinishPhotoBookCovers()
        {
            _logger.LogDebug("FinishPhotoBookCovers - Entering");
            PhotoBookPageType saveCurrentPageType = CurrentPageType;
            IPhotoBookPage coverInfo = null;
            try
            {
                CurrentPageType = PhotoBookPageType.FrontCover;
                coverInfo = this.GetMyPhotoBookPage();
                FinishPhotoBookCoverPage(coverInfo);

                CurrentPageType = PhotoBookPageType.BackCover;
                coverInfo = this.GetMyPhotoBookPage();
                FinishPhotoBookCoverPage(coverInfo);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception in FinishPhotoBookCovers :" + ex.ToString());
            }
            finally
            {
                CurrentPageType = saveCurrentPageType;
            }
        }

        /// <summary>
        /// Turns off suggested-text display on every layer whose node is marked sample-only, so
        /// placeholder text does not go into the final product. Each layered object's ClientObj
        /// must be a TextNodeContainer, and the composite must exist, or this method throws to its
        /// caller.
        /// </summary>
        private void FinishPhotoBookCoverPage(IPhotoBookPage pageInfo)
        {
            IEditImage pageImage = pageInfo;
            LayeredCompositeHelper compositeHelper = pageImage.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
            ILayeredComposite layeredComposite = compositeHelper != null ? compositeHelper.LayeredComposite : null;
            pageImage.EndEdit(true);

            for (int i = 0; i < layeredComposite.LayeredObjectCount; i++)
            {
                ILayeredObject layeredObject = layeredComposite.GetLayeredObject(i);
                TextNodeContainer textNode = (TextNodeContainer)layeredObject.ClientObj;
                if (textNode.textAttributes.SuggestedTextIsSampleTextOnly)
                {
                    ((ILayeredText)layeredObject).EnableSuggestedText = false;
                    // The composite is written back inside a fresh edit after each change.
                    compositeHelper = pageImage.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                    compositeHelper.LayeredComposite = layeredComposite;
                    pageImage.EndEdit(true);
                }
            }
        }

        /// <summary>
        /// Counts the LayeredText entries in the composite it is given. Other layered objects are
        /// not counted, and null gives 0.
        /// </summary>
        public int NumberOfTextLayersOnCurrentPage(ILayeredComposite layeredComposite)
        {
            int numTextLayers = 0;
            if (layeredComposite == null)
                return numTextLayers;

            for (int i = 0; i < layeredComposite.LayeredObjectCount; i++)
            {
                if (layeredComposite.GetLayeredObject(i) is LayeredText)
                    numTextLayers++;
            }
            return numTextLayers;
        }

        /// <summary>
        /// Reads the layered composite of the page that matches CurrentPageType. It returns null
        /// when the page has no composite helper or when any step throws.
        /// </summary>
        public ILayeredComposite GetPageLayeredCompositeObjectForCurrentPage()
        {
            int pageIndex = 0;
            ILayeredComposite layeredComposite = null;
            try
            {
                IPhotoBookPage page = _pbProdInstance.GetPageOfThisType(CurrentPageType, out pageIndex);
                IEditImage pageImage = page;
                LayeredCompositeHelper compositeHelper = pageImage.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                layeredComposite = compositeHelper != null ? compositeHelper.LayeredComposite : null;
                pageImage.EndEdit(true);
            }
            catch
            {
            }
            return layeredComposite;
        }

        /// <summary>
        /// Disposes the cached image before removing its entry, so the bitmap's resources are
        /// released. A key that is not present does nothing.
        /// </summary>
        protected override void RemoveRenderedImage(string identifierKey)
        {
            if (_renderedImages.ContainsKey(identifierKey))
            {
                Image renderedImage = _renderedImages[identifierKey];
                if (renderedImage != null)
                    renderedImage.Dispose();
                _renderedImages.Remove(identifierKey);
            }
        }

        /// <summary>
        /// Orients the product's main hole size according to the ProductUsage text. For a 1800x1200
        /// size, a usage containing "portrait" gives 1200x1800. Any other usage, including a
        /// missing key, gives 1800x1200.
        /// </summary>
        public Size GetCollageProductSize()
        {
            int width, height;
            Size productSize = GetProductSize();
            string productUsage = "";
            if (State.Contains("ProductUsage"))
                productUsage = (string)State["ProductUsage"];

            if (productUsage.Contains("portrait"))
            {
                width = Math.Min(productSize.Width, productSize.Height);
                height = Math.Max(productSize.Width, productSize.Height);
            }
            else
            {
                width = Math.Max(productSize.Width, productSize.Height);
                height = Math.Min(productSize.Width, productSize.Height);
            }
            productSize.Width = width;
            productSize.Height = height;
            return productSize;
        }

        /// <summary>
        /// Falls back to a fixed product ID when EnteringForm has not yet stored one.
        /// </summary>
        public string ProductID
        {
            get
            {
                if (_currentProductID != null)
                    return _currentProductID;
                return "PhotoBook4x6";
            }
        }

        public bool SortingSucceeded
        {
            get { return _sortingSucceeded; }
        }

        /// <summary>
        /// Counts the filtered, non-video item list, or returns 0 before that list exists.
        /// </summary>
        public int NumberOfThumbnails
        {
            get
            {
                if (_currentProductItems == null)
                    return 0;
                return _currentProductItems.Count;
            }
        }

        /// <summary>
        /// Reads the product definition's main hole width and height, truncated to int. Both a
        /// lookup exception and a null definition yield a 0x0 size.
        /// </summary>
        private Size GetProductSize()
        {
            RetailPlatform.ShoppingCart.ProductInfo.ProductDefinition definition = null;
            try
            {
                definition = RetailPlatform.ShoppingCart.ProductInfo.GetDefinition(_currentProductID);
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception occurred in GetProductSize() : {0}. ", ex.ToString());
                return new Size(0, 0);
            }

            Size productSize = new Size();
            if (definition != null)
            {
                productSize.Width = (int)definition.MainHoleWidth;
                productSize.Height = (int)definition.MainHoleHeight;
            }
            return productSize;
        }

#region State and Properties

        ProductSelectionList _creativeList = null;
		bool   _sortingSucceeded = false;
        String _creativeName = null;
		String _creativeSize = null;
        int    _numPhotobookPages = 0;
        System.Drawing.Image _backgroundImage = null;

		protected IProductInstance              _currentProduct = null;
		/// <summary>
		/// A value of -1 means no thumbnail is selected. setSelectedImageInProduct indexes
		/// CurrentProductItems with this value.
		/// </summary>
		private int                             _currentImageSelectedIndex = -1;
        private PhotoBookPageType               _currentPageType = PhotoBookPageType.FrontCover;
		protected String                        _currentProductID = null;
        private List<IProductItem>              _currentProductItems = new List<IProductItem>();
		
		private IEditImage _currentSelectedImage = null;
        protected int _activeImageHole = 0;
        /// <summary>
        /// Counts from 1, because SaveState resets any out-of-range value to 1.
        /// </summary>
        protected int _activeTextLayer = 1;
		private bool _sortByDate = true;
		
        private double _textKeepOutArea = 0.1;
        /// <summary>
        /// The pixel limit passed to the synchronous render in GetImageInActiveHole.
        /// </summary>
        private int    _renderMaxSize = 800;

        /// <summary>
        /// The path is resolved once, when the type is first used. Every AddTextButtonClicked call
        /// writes to this same file.
        /// </summary>
        static string RENDERED_PAGE_FILENAME    = Velneto.RetailPlatform.Config.PathAccessor.Qualify("{imaging-scratch}\\RenderedPage.jpg"); 

        public System.Drawing.Image backgroundImage
        {
            get { return _backgroundImage; }
            private set { _backgroundImage = value; }
        }

        public ProductSelectionList creativeList
        {
            get { return _creativeList; }
            private set { _creativeList = value; }
        }

		/// <summary>
		/// Loads the product instance lazily from State the first time it is read while the field
		/// is null.
		/// </summary>
		private IProductInstance CurrentProduct
        {
            get
            {
				if (_currentProduct == null && State.Contains("current-product-instance"))
					_currentProduct = (IProductInstance)State["current-product-instance"];
				return _currentProduct;
            }
            set { _currentProduct = value; }
        }
		
		/// <summary>
		/// Rotates the picture in the given hole by 90 degrees through MIKE. A null hole or a hole
		/// without input is ignored.
		/// </summary>
		public void RotatePicture(IProductInputHole pictureInfo)
		{
            if (pictureInfo != null && pictureInfo.Input != null)
            {
                IEditImage productImage = pictureInfo.Input.ProductInputImage;
                MIKE.RotateItem(productImage, 90, true);
            }
		}
        /// <summary>
        /// Replaces the crop region of the active hole's picture. If anything throws after
        /// BeginEdit, the edit is closed with EndEdit(false) so it is not left open, and the
        /// exception is not passed on.
        /// </summary>
        public void CropActivePicture(Roi newRoi)
        {
            bool bWaitingForEndEdit = false;
            IEditImage productImage = null;

            try
            {
                IProductInputHole pictureInfo = CurrentPictureInfo;
                if (pictureInfo != null && pictureInfo.Input != null)
                {
                    IProductCompoundInput compoundInput = pictureInfo.Input;
                    productImage = (IEditImage)compoundInput;
                    IEditFormHelper cropHelper = productImage.BeginEdit(EditNames.CropName, true);
                    bWaitingForEndEdit = true;
                    Roi originalRoi = cropHelper.ReadNamedRoiParameter(ParameterNames.CropRegion);
                    cropHelper.WriteNamedRoiParameter(ParameterNames.CropRegion, newRoi);
                    productImage.EndEdit(true);
                }
            }
            catch (Exception)
            {
                if (bWaitingForEndEdit && productImage != null)
                    productImage.EndEdit(false);
            }
        }
		
		public IEditImage CurrentImage
		{
            get { return _currentSelectedImage; }
            set { _currentSelectedImage = value; }
        }
		
		public int imageSelectedIndex
		{
            get { return _currentImageSelectedIndex; }
            set { _currentImageSelectedIndex = value; }
        }
		
        /// <summary>
        /// Values at or above the product's page count, or any value while no product is loaded,
        /// are ignored. Otherwise the product's current page index moves with the preview page.
        /// </summary>
        public int CurrentPreviewPage
        {
            get {
                return _currentPreviewPage;
            }
            set {
                if (_pbProdInstance != null && value < _pbProdInstance.NumberofPagesInProduct)
                {
                    _pbProdInstance.CurrentPageIndex = value;
                    _currentPreviewPage = value;
                }
            }
        }

        /// <summary>
        /// Setting the type stores it in State, moves the product and the preview to the matching
        /// page, and recomputes the hole rectangles and angles. It needs a loaded product instance,
        /// which is why ClearOutEverything and EnteringForm order their steps around it.
        /// </summary>
        public PhotoBookPageType CurrentPageType
        {
            get { return _currentPageType; }
            set
            {
                _currentPageType = value;
                State["Current-Page-Type"] = value;

                int myPageIndex = -1;
                IPhotoBookPage thePage = _pbProdInstance.GetPageOfThisType(value, out myPageIndex);
                _pbProdInstance.CurrentPageIndex = myPageIndex;
                this.CurrentPreviewPage = myPageIndex;
				DetermineCurrentPageHoleInfo();
            }
        }

		/// <summary>
		/// Looks up the page that matches CurrentPageType. The index output is discarded.
		/// </summary>
		public IPhotoBookPage GetMyPhotoBookPage()
		{
			int myPageIndex = 0;
			IPhotoBookPage myPage = _pbProdInstance.GetPageOfThisType(this.CurrentPageType, out myPageIndex);
			return myPage;
		}

		/// <summary>
		/// When the active hole on the preview page already holds a picture, that picture is
		/// removed from the page, the product, the book and MIKE before the new selection is
		/// placed.
		/// </summary>
		public void AddPictureToPageInfo()
        {
            IPhotoBookPage pageInfo = _pbProdInstance.GetPhotoBookPage(this.CurrentPreviewPage);
            if (pageInfo != null && pageInfo.Holes.Count > this.ActiveImageHole && pageInfo.Holes[ActiveImageHole].Input != null)
            {
                // Remove old image from page and Mike

                IProductItem oldPictureInfo = null;
                try
                {
                    oldPictureInfo = _pbProdInstance.GetProductItemForUserInput(pageInfo.Holes[ActiveImageHole].Input);

                    if (oldPictureInfo != null)
                    {
                        IProductCompoundInput input = pageInfo.Holes[ActiveImageHole].Input;
                        try
                        {
                            _pbProdInstance.RemoveProductItemFromPage(this.CurrentPreviewPage, this.ActiveImageHole, true);
                            _pbProdInstance.RemoveProductItem(oldPictureInfo);
                        }
                        catch (Exception ex)
                        {
                            _logger.LogWarn("AddPictureToPageInfo: See RSSITS-5418. We should fix this problem! " + ex.ToString());
                            // See RSSITS-5418,  This is a known problem with the way we code.   We want to be
                            // able to remove the wrong ProductInput from the Mike process.  However the Photobook
                            // calls for the removal of the ProductInput to occur, and the removal does occur.  Because
                            // we use two different mechanisms to remove ProductInputs we are left with a way to 'still
                            // find' the user input requested to be removed.
                            //
                            // So, we just ignore the error for now.  We know the ProductInput was removed from the 
                            // running application. Worse case is that the item might remain in the order file until
                            // completion of the order.   And that side effect may not even happen - we don't know
                            // for certain.

                        }
                        // These removals run even when the removal above was only logged as a
                        // warning.
                        pageInfo.MyBook.RemoveInputFromBook(input, true, null);
                        _mike.DeleteItem(oldPictureInfo);
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogErr("AddPictureToPageInfo: problem removing old ProductItem. " + ex.ToString());
                }
            }
			// Runs whether or not an old picture was removed.
			setSelectedImageInProduct();
        }

		/// <summary>
		/// Places the thumbnail at imageSelectedIndex into the active hole, but only when that hole
		/// is empty. It then publishes the active hole's input for the edit views.
		/// </summary>
		public void setSelectedImageInProduct()
		{
            try
            {
				String thumbSource = (String)State["Destination"];
				String creative = State["application-name"].ToString();

                // Get the product instance and add a page to it
                
                try
                {
                    if (ActiveImageHole < _pbProdInstance.GetPhotoBookPage().Holes.Count)
                    {
                        // The outer check already guarantees at least one hole, so this reduces to
                        // the active hole having no input.
                        if (_pbProdInstance.GetPhotoBookPage().Holes.Count > 0 && _pbProdInstance.GetPhotoBookPage().Holes[ActiveImageHole].Input == null || _pbProdInstance.GetPhotoBookPage().Holes.Count == 0)
                        {
                            // Create the page in Mike (uses the Image Source on the UI selected by the user on the PhotoBook Page)
                            try
                            {
                                IProductItem item = _mike.CreateItem(CurrentProductItems[imageSelectedIndex], CurrentProductItems[imageSelectedIndex].InputSource, "Write1toDisk", thumbSource, creative, null);
                                _pbProdInstance.AddProductItemToPage(CurrentPreviewPage, item, ActiveImageHole);
                            }
                            catch (Exception ex)
                            {
                                _logger.LogErr("FormCCovComposition: Error adding cover page images image source to Mike: " + ex.ToString());
                            }
                            // While the page still needs inputs, reading NextActiveImageHole
                            // advances the active hole to the next one, wrapping to 0. The value
                            // read is not used.
                            if (ThereAreEmptyHolesOnThisPage(_pbProdInstance.GetPhotoBookPage(this.CurrentPreviewPage)))
                            {
                                int x = NextActiveImageHole;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogErr("FormCCovComposition: Error: " + ex.ToString());
                }
                // These keys are written after that advance, so they refer to whichever hole is
                // now active.
                base.State["image-to-edit"] = _pbProdInstance.GetPhotoBookPage().Holes[ActiveImageHole].Input;
                base.State["item-to-edit"]  = _pbProdInstance.GetPhotoBookPage().Holes[ActiveImageHole].Input;
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormCCovComposition: Could not add image to product instance: " + ex.ToString());
            }
		}

        /// <summary>
        /// Stores the render cache, title ROI and page type under the keys that EnteringForm and
        /// the next form read.
        /// </summary>
        void SetupState()
        {
            State["photobook-rendered-images"] = _renderedImages;
            State["titlepageroi"] = _titleImageRoiInches;
            State["Current-Page-Type"] = CurrentPageType;
        }
		
		/// <summary>
		/// True until SortImages stores its flag. Changing SortByDate or calling ClearOutEverything
		/// clears the flag again.
		/// </summary>
		public bool firstTimeSort
		{
            get { return ! State.Contains("ImagesSorted"); }
		}
		
		/// <summary>
		/// The sorted flag is cleared first, so a failed sort leaves both the flag and
		/// SortingSucceeded unset.
		/// </summary>
		public void SortImages()
		{
            State.Remove("ImagesSorted");
			_sortingSucceeded = false;
			
            // Sort the images
            
            try
            {
                if (SortByDate)
                    _pbProdInstance.SortImages("date");
                else
                    _pbProdInstance.SortImages("name");
				_sortingSucceeded = true;
				State.Add("ImagesSorted", "true");
            }
            catch (Exception ex)
            {
                _logger.LogErr("SortImages():  Failure sorting images! " + ex.ToString());
            }

			// Balancing runs only when the product is not already balanced. Dummy pages are
			// allowed only when State asks for more than 0 extra pages, and that key is consumed
			// here.
			if (!_pbProdInstance.Balanced)
			{
                // This is meant to be a sorting/balancing operation, not a finishing one.  Specify fAllowDummyPages
                bool fAllowDummyPages = false;
                if (State["optimal-extra-pages-needed"] != null)
                {
                    fAllowDummyPages = (int)State["optimal-extra-pages-needed"] > 0;
                    State.Remove("optimal-extra-pages-needed");
                }
                _pbProdInstance.BalanceProductsOnPages(fAllowDummyPages);
			}
        }

		/// <summary>
		/// The sample text on the covers is turned off before the state is saved and pending
		/// renders are dropped, and only then does the form navigate on.
		/// </summary>
		public override void HandleAction()
		{
            FinishPhotoBookCovers();
			SetupState();
            RenderThread.Queue.DeleteAll(true);
            Navigate(ActionNavigateValue);
        }

		public override void HandlePrevious()
		{
			ClearOutEverything();
            base.HandlePrevious();
        }

		/// <summary>
		/// The queued thumbnail and preview renders are removed by the names CreateRenderRequest
		/// gives them, before the product is torn down.
		/// </summary>
		public override bool HandleStartOver()
        {
            RenderThread.Queue.Delete(State["application-name"].ToString() + THUMBS_SUFFIX);
            RenderThread.Queue.Delete(State["application-name"].ToString() + PREVIEW_SUFFIX);

			ClearOutEverything();
            return base.HandleStartOver();
        }

        /// <summary>
        /// State is saved first so the page type and text layer survive a round trip through the
        /// input change.
        /// </summary>
        public override void ChangeInput()
        {
            SaveState();
            base.ChangeInput();
        }

		public bool SortByDate
        {
            get { return _sortByDate; }
            // Setting the value it already holds does nothing. A real change invalidates the
            // previous sort.
            set
            {
                if (_sortByDate.Equals(value))
                    return;
                _sortByDate = value;
                State.Remove("ImagesSorted");
            }
        }
		
        public string CreativeName
        {
            get { return _creativeName; }
            private set { _creativeName = value; }
        }

        public string CreativeSize
        {
            get { return _creativeSize; }
            private set { _creativeSize = value;  }
        }

        public int NumPhotobookPages
        {
            get { return _numPhotobookPages; }
            private set { _numPhotobookPages = value; }
        }

        /// <summary>
        /// Finds the current cover's page index, moves the preview to it and queues a preview
        /// render.
        /// </summary>
        public void GetPreviewPage()
		{
            int myActualPageIndex = -1;
			IPhotoBookPage pageInfo = _pbProdInstance.GetPageOfThisType(this.CurrentPageType, out myActualPageIndex);
			CurrentPreviewPage = myActualPageIndex;
            RequestPage(myActualPageIndex, pageInfo, PREVIEW_SUFFIX);
        }

        /// <summary>
        /// The index argument is ignored, because a cover preview always follows CurrentPageType.
        /// </summary>
        public override void GetPreviewPage(int pageIndex)
        {
            GetPreviewPage();
        }

        /// <summary>
        /// Chooses the size limit by render type: preview uses MAXSZ_PREVIEW_COVER, passive preview
        /// uses MAXSZ_PASSIVE, and anything else uses MAXSZ_THUMB.
        /// </summary>
        protected override MyPageRenderRequest2 CreateRenderRequest(RetailPlatform.Input.IRenderable renderable, RenderRequest.RenderDoneHandler renderDoneHander, int pageIndex, string renderType)
		{
			uint maxSize = MAXSZ_THUMB;
			if (renderType == PREVIEW_SUFFIX)
				maxSize = MAXSZ_PREVIEW_COVER;
			else if (renderType == PREVIEW_PASSIVE_SUFFIX)
				maxSize = MAXSZ_PASSIVE;

            // Requests are named application name plus render type, which is the name that
            // RequestPage and HandleStartOver delete by.
            MyPageRenderRequest2 request = new MyPageRenderRequest2(State["application-name"].ToString() + renderType, renderable, renderDoneHander, maxSize);
            request.InputRes = RetailPlatform.Imaging.Common.ImageSize.NormalSize; 
            // Previews exclude the crop, product input crop, text and layered composite edits.
            // Other renders exclude only the two crop edits.
            if (renderType == PREVIEW_SUFFIX)
                request.EditExclusions = EditNames.CropName + "," + EditNames.ProductInputCropName + "," + EditNames.TextName + "," + EditNames.LayeredCompositeName;
            else
                request.EditExclusions = EditNames.CropName + "," + EditNames.ProductInputCropName;
            request.PageIndex = pageIndex;
			return request;
		}

        /// <summary>
        /// Queues a render for one page under _pageRequestLock, so concurrent requests cannot
        /// interleave their delete and add steps on the queue. Any exception is swallowed.
        /// </summary>
        protected override void RequestPage(int pageIndex, RetailPlatform.PhotoBook.IPhotoBookPage page, String renderType, bool isLowPriority, bool isTitlePage)
        {
            bool goAhead = true;

            lock (_pageRequestLock)
            {
                // If previewing is below we should delete any requests for the currently displayed
                // page that are still in the queue.  This is mainly so that the preview page does
                // not render a preview picture that the user has pressed 'next' away from.
                // Another benefit of this cancelling - no need for cancel button in UI.  We do need
                // to be careful about any other final renderings that may need to complete.

                if (renderType == PREVIEW_SUFFIX)
                {
                    RenderThread.Queue.Delete(State["application-name"].ToString() + renderType);
                }

                try
                {
                    MyPageRenderRequest2 request = null;
                    RenderRequest.RenderDoneHandler renderDoneHander = null;

				    if (renderType == PREVIEW_SUFFIX)
					{
						// The preview cache key is the page index plus PREVIEW_SUFFIX. For page 0,
						// the old preview for that key is disposed before the new render starts.
						string key = pageIndex.ToString() + PREVIEW_SUFFIX;
						if (_renderedImages != null && _renderedImages.ContainsKey(key))
                            RemoveRenderedImage(key);

						renderDoneHander = new RenderRequest.RenderDoneHandler(PreviewRenderDone);
					}
                    else
						renderDoneHander = new RenderRequest.RenderDoneHandler(ThumbnailRenderDone);

                    if (goAhead)
                    {
                        RetailPlatform.Input.IRenderable renderable = page;
                        // A null page is only logged, and the request is still created and queued.
                        if (renderable == null)
                            _logger.LogInfo("RequestPage - a null product item was returned. Trying the next picture.");

                        request = CreateRenderRequest(renderable, renderDoneHander, pageIndex, renderType);
                        request.Priority = 10;
                        RenderThread.Queue.Add(request);
                    }
                }
                catch
                {
                }
            }
        }

		/// <summary>
		/// Renders the active hole's input synchronously at natural resolution, limited to 800
		/// pixels, excluding both crop edits. If the render fails or returns nothing, a 10x10 blank
		/// bitmap is returned, so callers never receive null.
		/// </summary>
		public Image GetImageInActiveHole()
		{
			Image picInHoleImage = null;
			try 
			{
				int wid = _renderMaxSize;
				RenderRequest renderRequest = new RenderRequest("FormCCovCompositionController+activeholeimage", _pbProdInstance.GetPhotoBookPage(this.CurrentPreviewPage).Holes[this.ActiveImageHole].Input as RetailPlatform.Input.IRenderable, null, (uint)wid);
				renderRequest.InputRes = ImageSize.NaturalSize; 
                renderRequest.Priority = 0;
				renderRequest.EditExclusions = EditNames.CropName + "," + EditNames.ProductInputCropName;
				RenderThread.Queue.AddAndWait(renderRequest, out picInHoleImage);
			}
			catch (Exception e)
			{
                _logger.LogErr("GetImageInActiveHole():  Render request Failed! " + e.ToString());
			}
			if (picInHoleImage == null)
				picInHoleImage = new Bitmap(10, 10);
			return picInHoleImage;
		}

        /// <summary>
        /// Ignores values at or above the hole count of the current page. With 2 holes, setting 2
        /// leaves the value unchanged.
        /// </summary>
        public virtual int ActiveImageHole
        {
            get { return _activeImageHole; }
            set
            {
                if (value < this.NumOfHolesOnCurrentPage)
                    _activeImageHole = value;
            }
        }

        /// <summary>
        /// Reads the hole count of the product's current page, or 0 when no product is loaded.
        /// </summary>
        public int NumOfHolesOnCurrentPage
        {
            get
            {
                int retVal = 0;
                if (_pbProdInstance != null)
                    retVal = _pbProdInstance.GetPhotoBookPage().Holes.Count;
                return retVal;
            }
        }

        /// <summary>
        /// Counts the user-supplied text labels on the current page. It returns 0 when there are
        /// none, when no product is loaded, or when the lookup throws.
        /// </summary>
        public int NumOfTextNodesOnCurrentPage
        {
            get
            {
                int retVal = 0;
                try
                {
                    if (_pbProdInstance != null)
                    {
                        if (_pbProdInstance.GetPhotoBookPage().UserSuppliedTextLabels != null)
                            retVal = _pbProdInstance.GetPhotoBookPage().UserSuppliedTextLabels.Count;
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogErr("NumOfTextNodesOnCurrentPage: Exception retrieving number of text nodes on current cover page: " + ex.ToString());
                }
                return retVal;
            }
        }

        /// <summary>
        /// Reading this advances the active hole as a side effect. With 3 holes and hole 2 active,
        /// the index 3 wraps to 0, and 0 becomes active.
        /// </summary>
        public int NextActiveImageHole
        {
            get {
                int index = this.ActiveImageHole;
                index++;
                if (index >= this.NumOfHolesOnCurrentPage)
                    index = 0;
                this.ActiveImageHole = index;
                return index;
            }
        }

        /// <summary>
        /// Indexes the preview page's holes directly, so it throws when the page has no hole at
        /// ActiveImageHole.
        /// </summary>
        public bool ActiveImageHoleEmpty
        {
            get {
                if (_pbProdInstance.GetPhotoBookPage(this.CurrentPreviewPage).Holes[this.ActiveImageHole].Input == null)
                    return true;
                return false;
            }
        }

        public RectangleF[] CurrentPageHoleRectangles { get; set; }
        public double[]     CurrentPageHoleRotationAngles { get; set; }

		/// <summary>
		/// Fills two parallel arrays, one entry per hole of the current cover, holding its
		/// normalized rectangle and its rotation angle. A failure stops the loop, and the arrays
		/// hold whatever was gathered before it.
		/// </summary>
		public void DetermineCurrentPageHoleInfo()
		{
			IPhotoBookPage pageInfo = this.GetMyPhotoBookPage();
			List<RectangleF> myRectangles = new List<RectangleF>();
			List<double> myAngles = new List<double>();

            try
            {
                List<IProductInputHole> holes = pageInfo.Holes;
                foreach (IProductInputHole hole in holes)
                {
                    double holeRot = hole.RotationAngle;
                    myAngles.Add(holeRot);

                    Roi normalizedRoi = hole.ImageNormalizedRoi;
                    myRectangles.Add(normalizedRoi.ToRectangleF());
                }
            }
            catch (Exception)
            {
            }

			this.CurrentPageHoleRectangles = myRectangles.ToArray();
			this.CurrentPageHoleRotationAngles = myAngles.ToArray();
        }

        /// <summary>
        /// A null page counts as having empty holes. Otherwise the page needs more inputs only
        /// while NumInputsToAddToFillPage is above 0.
        /// </summary>
        private bool ThereAreEmptyHolesOnThisPage(IPhotoBookPage page)
        {
            if (page != null && page.NumInputsToAddToFillPage <= 0)
                return false;
            return true;
        }

        /// <summary>
        /// Checks the back cover and then the front cover, returning true at the first one that
        /// needs inputs. The finally block restores the page type even on these early returns.
        /// </summary>
        public bool FoundEmptyHolesOnCoverPages()
        {
            bool foundEmptyHolesOnThisPage = false;

            PhotoBookPageType saveCurrentPageType = CurrentPageType;
            IPhotoBookPage backcoverInfo = null;
            try
            {
                CurrentPageType = PhotoBookPageType.BackCover;
                backcoverInfo = this.GetMyPhotoBookPage();
                if (ThereAreEmptyHolesOnThisPage(backcoverInfo))
                    return true;

                CurrentPageType = PhotoBookPageType.FrontCover;
                backcoverInfo = this.GetMyPhotoBookPage();
                if (ThereAreEmptyHolesOnThisPage(backcoverInfo))
                    return true;
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception in FoundEmptyHolesOnCoverPages :" + ex.ToString());
            }
            finally
            {
                CurrentPageType = saveCurrentPageType;
                backcoverInfo = this.GetMyPhotoBookPage();
            }
            return foundEmptyHolesOnThisPage;
        }

		/// <summary>
		/// The getter returns the active picture's crop region, or the full normalized area
		/// (0,0,1,1) when there is no picture or the read fails. The setter stores the ROI on the
		/// product item found at the same position as ActiveImageHole.
		/// </summary>
		public System.Drawing.RectangleF ActiveImageROI
		{
			get
			{
				Roi retVal = new Roi(0.0f, 0.0f, 1.0f, 1.0f);

				bool bWaitingForEndEdit = false;
				IEditImage productImage = null;

				try
				{
					IProductInputHole pictureInfo = CurrentPictureInfo;
					if (pictureInfo != null && pictureInfo.Input != null)
					{
						IProductCompoundInput compoundInput = pictureInfo.Input;
						productImage = (IEditImage)compoundInput;
						IEditFormHelper cropHelper = productImage.BeginEdit(EditNames.CropName, true);
						bWaitingForEndEdit = true;
						retVal = cropHelper.ReadNamedRoiParameter(ParameterNames.CropRegion);
						productImage.EndEdit(true);
					}
				}
				catch (Exception)
				{
					if (bWaitingForEndEdit && productImage != null)
						productImage.EndEdit(false);
				}
				return retVal.ToRectangleF();
			}
			set
            {
				Velneto.RetailPlatform.Imaging.Common.Roi roi = new Roi(value);

				IProductItem[] productItems = _pbProdInstance.GetProductItems();
				IEditImage product = productItems[ActiveImageHole].GetItemDataSupplier(ActiveImageHole) as IEditImage;
				ProductEdits myProductEdits = product as ProductEdits;
				myProductEdits.RegionOfInterest = roi;
			}
        }
		
        public int EditPicturePanelPage
        {
            get { return _editPicturePanelPage; }
            set { _editPicturePanelPage = value; }
        }
		
        /// <summary>
        /// Removes this form's State keys and resets sorting. It then takes the product out of the
        /// order and out of MIKE.
        /// </summary>
        public void ClearOutEverything()
        {
            if (State.Contains("photobook-rendered-images")) 
                State.Remove("photobook-rendered-images"); 
            if (State.Contains("photobook-page-list")) 
                State.Remove("photobook-page-list"); 
			if (State.Contains("pb-page-text-edit-index"))
				State.Remove("pb-page-text-edit-index");
			if (State.Contains("image-to-edit"))
				State.Remove("image-to-edit");
			if (State.Contains("item-to-edit"))
				State.Remove("item-to-edit");
            if (State.Contains("ImagesSorted"))
                State.Remove("ImagesSorted");
            if (State.Contains("Current-Page-Type"))
                State.Remove("Current-Page-Type");

            if (_pbProdInstance != null)
                _pbProdInstance.Balanced = false;

            // Resetting the sort order to date also clears the ImagesSorted flag.
            this.SortByDate = true;

        	try
			{
                _currentImageSelectedIndex = -1;
                if (_pbProdInstance != null)
                {
                    _pbProdInstance.GetPhotoBookPage().MyBook.UserInputs.Clear();
                    _pbProdInstance.RemoveProductFromOrder();
                    _mike.RemoveProduct(_pbProdInstance);
                }
			}
			catch (Exception ex)
			{
				this._logger.LogErr("FormCCovCompositionController: Error clearing product instance for Cover Page: {0}, {1}", ex, ex.StackTrace);
			}
            finally
            {
                // These references are cleared even when removal fails. Members that use
                // _pbProdInstance directly will throw until EnteringForm loads a product again.
                _pbProdInstance = null;

                this._renderedImages = null; 
                this._titleImageRoiInches = null;

                RoiInches = null;

            }
        }

        /// <summary>
        /// Writes the rendered page to the shared scratch file and disposes the image on both
        /// paths, so callers must not use it afterwards. The page is stored for the text editor,
        /// which opens in modify mode when a text edit is already in the page's chain and in add
        /// mode otherwise. A write failure throws.
        /// </summary>
        public void AddTextButtonClicked(int pageIndex, Image renderedPage)
        {
            if (CreateRenderedPageFile(renderedPage, RENDERED_PAGE_FILENAME))
            {
                renderedPage.Dispose();

                FileImageSource imageSource = new FileImageSource(); 
                imageSource.OriginalFileName = RENDERED_PAGE_FILENAME;
                imageSource.MediaObj = new RetailPlatform.Input.InputMedia();
                imageSource.MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";

                new ImageEdits(imageSource);
                imageSource.OnRampEnhanceModeOverride = "None";

                // Get the IEditImage to use 
                IEditImage pageIEdit = _pbProdInstance.GetPhotoBookPage(pageIndex);

                // And save it like the origianl UI logic does
                State["image-to-edit"] = pageIEdit;

                // Save the Text node index
                State["pb-page-text-edit-index"] = (int?)pageIndex;

                // Save button index so UI slides back correctly
                State["currentPage"] = pageIndex;

                SetupState();

                if (pageIEdit.EditIsInChain(EditNames.TextName))
                    this.Navigate("modifyPageText"); 
                else
                    this.Navigate("addPageText");
            }
            else
            {
                renderedPage.Dispose();
                throw new Exception("CreateRenderedPageFile() failed!");
            }
        }

        /// <summary>
        /// The location limit mode ROI value is the viewing area allowed (in the UI) for a user to edit a
        /// text node in the context of an aspect ratio other than 1:1 (tall, skinny text editing panel).
        /// The coordinates provided are normalized to fit in the tall, skinny, dialog box.   No other use
        /// of Rois should normally require normalized Rois - so the X,Y, Width and Height are normally
        /// all between 0.0 and 1.0.
        /// </summary>
        public RectangleF LocationLimitModeROI
        {
            get
            {
                // Always leave some viewing area at the border.  The Text editing feature always knows
                // how to relocate the text to be entirely within the viewing area.   If need be, the text
                // will be shrunk .
                RectangleF limitMode = new RectangleF(0.05f, 0.03f, 0.90f, 0.94f);
                // The rectangle leaves a 5% margin on the left and right (0.05 + 0.90 = 0.95) and
                // a 3% margin at the top and bottom (0.03 + 0.94 = 0.97).
                return limitMode;
            }
        }

        #endregion State and Properties
    }
}
