/*
 * Runs a kiosk screen where customers lay photos into social-print pages built from content-server
 * layouts and themes. EnteringForm restores fields from State, creates the order folder and
 * rebuilds the thumbnail batch. It then starts an asynchronous chain that reaches CreativesLoaded:
 * GetLayout, GetLayoutCB, LayoutGlyphCB, GetThemeForLayout, GetContentDefaultThemeCB,
 * LoadCreatives and LoadCreativesCB. Each IProductInstance in _product pairs by index with a
 * CreativePageInfo in _pages, and CurrentProductIndex selects both. Every navigation calls
 * SaveState first so GetStateValues can rebuild the fields on return, and ClearOutEverything
 * deletes the products and the keys. _productItemTally counts how many holes use each thumbnail,
 * and each add and delete path keeps it in step.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Collections.Generic;
using Velneto.PM.MIKEObjects;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ContentAccessor;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using KImaging = Velneto.RetailPlatform.Imaging;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.Preview;
using ProductDefinition = Velneto.RetailPlatform.ShoppingCart.ProductInfo.ProductDefinition;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Serves both controller interfaces of FormSocialPrintComposition. Nearly every field mirrors
    /// a State key that SaveState writes and GetStateValues reads, so a field changed without
    /// updating both methods is lost when the kiosk navigates away and back.
    /// </summary>
    [System.CLSCompliant(false)]
    public class FormSocialPrintCompositionController : KioskFormController, FormSocialPrintComposition.IController, FormSocialPrintComposition.IController3
    {
        /// <summary>
        /// LayoutDataCollection starts empty, so the first EnteringForm sees Count == 0 and fetches
        /// layouts from the content server, unless GetStateValues has already replaced it with a
        /// list saved in State.
        /// </summary>
        public FormSocialPrintCompositionController(Navigator navigator) : base(navigator)
        {
            LayoutDataCollection = new List<SocialPrintsHelper.LayoutData>();
            _socialHelper = new SocialPrintsHelper();
            _logger = new LoggingHelper("FormSocialPrintCompositionController");
        }

        #region KioskStateMachine Private Variables

        /// <summary>
        /// Default pixel bound for GetImageInHole renders, and the value
        /// NeedPreviewImageWithActiveHole() passes on; MaxDimension reads and writes it.
        /// </summary>
        protected int _maxDimension = 400;
        /// <summary>
        /// Starts at -1 until the view assigns a page; this class only stores and returns the value
        /// through EditPicturePanelPage.
        /// </summary>
        protected int _editPicturePanelPage = -1;
        protected int _thumbnailSize = 100;
        /// <summary>
        /// Empty until the PreviewSize setter runs. While empty, GetImageInActiveHole renders with
        /// a max dimension of 0 and GetHoleRectangle centres against a zero-sized control.
        /// </summary>
        protected Size _previewSize = System.Drawing.Size.Empty;

        // control panel
        protected double _zoomInPercent = 0.05;
        protected double _zoomOutPercent = 0.05;
        protected const int DEGREES_COUNTER_CLOCKWISE = 90;
        /// <summary>
        /// Zoom-in limit on the normalized crop. CheckContraints disables zoom in once the larger
        /// crop side is at or below 0.5; for example, a crop of 0.5 by 0.4 has a max of 0.5, so
        /// _canZoomIn becomes false.
        /// </summary>
        protected double _minCropSize = .5;
        protected int _panNumOfPixels = 8;

        /// <summary>
        /// The six movement flags are recomputed together by CheckContraints or
        /// CheckBorderContraints and exposed read-only through CanZoomIn, CanMoveLeft and the
        /// others.
        /// </summary>
        protected bool _canZoomIn = true;
        protected bool _canZoomOut = true;
        protected bool _canMoveRight = true;
        protected bool _canMoveLeft = true;
        protected bool _canMoveUp = true;
        protected bool _canMoveDown = true;

        //ReticleDetails
        protected const int RETICLE_WIDTH = 4;

        /// <summary>
        /// Appended to the application name to form the render-queue key. RequestPage also compares
        /// renderType with it to decide whether to attach PreviewRenderDone and raise
        /// PagePreviewReady.
        /// </summary>
        protected const string PREVIEW_SUFFIX = "_preview";
        /// <summary>
        /// Config root for font lists; FontNameList appends a language name or "Default Font List"
        /// under it.
        /// </summary>
        private const string TEXT_CONFIG_KEY = "TextConfig\\TextComposeAgg";

        /// <summary>
        /// Fetched from the task session once, in GetStateValues. It creates, converts, rotates and
        /// deletes products and items for every other method.
        /// </summary>
        protected Velneto.PM.MIKEObjects.MIKE _mike;
        protected LoggingHelper _logger;

        /// <summary>
        /// Saved under itembatch-information, and rebuilt or merged by CreateRestoreBatchItemBatch.
        /// Thumbnail indices in GetThumbnailQuantity and the video helpers refer to this batch.
        /// </summary>
        protected ItemBatchInformation _currentItemBatch; // batch information TN handles scrolling for ScratchNSniff
        /// <summary>
        /// Null means no usable sources were found. NumberOfSources then returns 0, but
        /// RefreshCartTotals, TotalImages and LoadCreativesCB dereference it directly.
        /// </summary>
        protected BatchInformation _currentBatch; // batch information Constraint logic

        /// <summary>
        /// Maps the identifier of an original thumbnail item to an int count of page holes using
        /// it. CreateNewItem and AddPictureToPage increase it, DeletePictureFromPage and
        /// RemoveTallyItemForPicture decrease it, and GetThumbnailQuantity reads it.
        /// </summary>
        protected System.Collections.Hashtable _productItemTally = new System.Collections.Hashtable();

        /// <summary>
        /// Taken from CURRENTPRODUCTID in GetStateValues. It filters layouts and themes, and
        /// SetInitialProduct uses it as the fallback Creative-ProductID.
        /// </summary>
        protected string _defaultProductID;

        // current state of the product ,
        protected int _thumbsPerPage;
        /// <summary>
        /// Products in page order; entry i belongs to _pages[i]. CreateProducts,
        /// ChangeSocialPrintProduct and DeleteCurrentProduct keep the two lists the same length.
        /// </summary>
        protected List<Velneto.PM.MIKEObjects.IProductInstance> _product;
        /// <summary>
        /// CreateProducts reallocates this with length 1 and fills slot 0 on every call, so only
        /// index 0 is meaningful for GetHoleRectangle.
        /// </summary>
        protected RetailPlatform.ShoppingCart.ProductInfo.ProductDefinition[] _productDefinition;
        /// <summary>
        /// Backing field of CurrentProductIndex, which indexes both _product and _pages.
        /// </summary>
        protected int _curIndex;
        protected int _numProducts;
        /// <summary>
        /// Hole index used by picture add, edit, rotate and text navigation. It indexes the
        /// product's items and the first entries of the page's _nodes.
        /// </summary>
        protected int _activeImageHole;
        protected int _previousActiveImageHole;
        protected Image _previewImageWithoutHighlight;

        // preview base
        protected string _productIdentifier;
        protected string _baseProductIdentifier;
        /// <summary>
        /// Single-entry cache for GetBorderInfo, keyed only by imageHole. A request for the same
        /// hole without refresh reuses it instead of recomputing the border.
        /// </summary>
        private BorderInfo _borderInfo = default(BorderInfo);

        // sound

        protected bool _shouldPlayAudio;
        /// <summary>
        /// Set from _shouldPlayAudio at the end of EnteringForm, after CreateRestoreBatchItemBatch
        /// may have turned audio off.
        /// </summary>
        protected bool _shouldPlayEditPanelAudio;
        #endregion


        #region SocialPrint Private Variables

        // Non Bitmap Java Interaction
        private SocialPrintsHelper _socialHelper;
        /// <summary>
        /// Theme content item currently chosen. It provides GetCreatives, and its Width and Height
        /// turn hole fractions into the aspect ratio used in AddPictureToPage.
        /// </summary>
        private IContent _content;
        /// <summary>
        /// Creatives from the content server, or from the MyGreetings-Creatives State cache. Only
        /// element 0 is used as the current creative.
        /// </summary>
        private ICreative[] _creatives;
        /// <summary>
        /// Order folder built by CreateOrderDirectory and passed to GetCreatives.
        /// </summary>
        private string _customerAssetsFolder;
        private IContentCollection mCurrLayoutCollection;
        /// <summary>
        /// One slot per layout returned by GetLayoutCB, indexed by _currentLayoutIndex.
        /// GetContentDefaultThemeCB fills a slot the first time themes are fetched for that layout.
        /// </summary>
        private IContentCollection[] mCurrentContentThemeList;
        /// <summary>
        /// Theme index chosen for each layout. GetContentDefaultThemeCB resets it to 0,
        /// ApplyBackground sets it, and GetThemeForLayout reads it when themes are already cached.
        /// </summary>
        private int[] currentLayoutThemeIndexList;
        /// <summary>
        /// Glyph and id for each layout whose glyph image arrived, in callback arrival order. It is
        /// saved under layout-data-collection.
        /// </summary>
        public List<SocialPrintsHelper.LayoutData> LayoutDataCollection;
        public List<SocialPrintsHelper.ThemeData> ThemeDataCollection;
        private ContentAccessor ca;
        /// <summary>
        /// Counts glyph callbacks, failed ones included, so LayoutGlyphCB can tell when every
        /// requested glyph has answered.
        /// </summary>
        private int _numLayouts;


        // Page items
        protected List<CreativePageInfo> _pages;
        protected List<RectangleF> _holes;

        // Bitmap Details
        protected ArrayList _asyncJobList = new ArrayList();
        protected AutoResetEvent _asyncJobAddedEvent = new AutoResetEvent(false);
        /// <summary>
        /// Set just before each navigation away from the form: HandleAction, HandlePrevious,
        /// HandleStartOver, EditButtonClicked, ChangeDevice and ExtractVideoThumbnailClicked.
        /// </summary>
        protected AutoResetEvent _asyncQueueThreadEndEvent = new AutoResetEvent(false);

        // Crop Details
        protected Roi[] _productCrops;
        protected Image[] _borderImage;
        protected Image[] _userImage;
        protected Roi[] _imageHoleRegion;
        /// <summary>
        /// CreateProducts reallocates this with length 1. GetHoleRectangle and
        /// CheckBorderContraints scale normalized hole and crop values by the size in each slot.
        /// </summary>
        protected Size[] _borderSizeArray;
        protected int[] _userImageOriginalFullResH;
        protected int[] _userImageOriginalFullResW;
        protected int[] _userImageFullResW;
        protected int[] _userImageFullResH;
        protected uint[] _maxSize;

       // social print helpers
        private CreativeContent _currentCreativeContent;
        /// <summary>
        /// Saved under MyGreetings-Current-Layer and exposed as CurrentLayer; ClearOutEverything
        /// resets it to 0.
        /// </summary>
        private int _layer;
        /// <summary>
        /// The larger side of the preview size, set by PreviewSize. It is the pixel bound for
        /// page-preview renders and for GetPreviewWithActiveHole.
        /// </summary>
        private int _previewMaxDim;
        /// <summary>
        /// Rendered picture bitmaps keyed by the product item's ItemID string. RequestPage and
        /// PreviewRenderDone use it to skip pictures already rendered, and ClearOutEverything
        /// disposes every entry.
        /// </summary>
        protected Dictionary<string, Image> _renderedImages;

        // theme
        private int _currentLayoutThemeCount;
        private int _currentLayoutIndex;
        private int _currentThemeIndex;
        /// <summary>
        /// Set by ChangeBackground. It makes GetThemeForLayout and GetContentDefaultThemeCB load
        /// creatives in NewLayout mode instead of Initial.
        /// </summary>
        private bool _changeProduct;
        /// <summary>
        /// Set whenever the current product is created, replaced or switched. The view reads and
        /// clears it through ProductChanged.
        /// </summary>
        private bool _currentProductChanged;

        private PricingHelper _pricingHelper;
        /// <summary>
        /// Copy of the item-batch list built by CreateProductItemListWithoutVideo. The imageIndex
        /// passed to AddPictureToPage and CreateNewItem indexes this list.
        /// </summary>
        protected List<IProductItem> _currentProductItems;

        #endregion

        // Events

        public event FormSocialPrintComposition.CreativesLoadedHandler CreativesLoaded;
        /// <summary>
        /// Raised after creatives become available: on re-entry with cached content, from the
        /// cached path in LoadCreatives, from LoadCreativesCB's finally block even when loading
        /// failed, and after DeleteCurrentProduct rebuilds the only page.
        /// </summary>
        protected virtual void FireCreativesLoaded()
        {
            if (CreativesLoaded != null)
            {
                CreativesLoaded();
            }
        }         
        public event FormSocialPrintComposition.ThemesLoadedHandler ThemesLoaded;
        /// <summary>
        /// Called only from GetAllThemesForLayout, with a list of theme glyph URL strings and the
        /// label "HoleDesign".
        /// </summary>
        protected virtual void FireThemesLoaded(System.Collections.ArrayList theme, string design)
        {
            if (ThemesLoaded != null)
            {
                ThemesLoaded(theme, design);
            }
        }          

        public event FormSocialPrintComposition.NoBordersLoadedHandler NoBordersLoaded;
        /// <summary>
        /// Raised when the layout query returns no items, or when every glyph callback arrived
        /// without an image.
        /// </summary>
        protected virtual void FireNoBordersLoaded()
        {
            if (NoBordersLoaded != null)
            {
                NoBordersLoaded();
            }
        }  


        public event FormSocialPrintComposition.PagePreviewReadyHandler PagePreviewReady;
        /// <summary>
        /// Sends hole 0, highlight false and a new 1x1 bitmap, so listeners must take the page
        /// imagery from pageInfo rather than from the image argument.
        /// </summary>
        protected virtual void FirePagePreviewReady(CreativePageInfo pageInfo)
        {
            Image tmp = new Bitmap(1, 1);
            if (PagePreviewReady != null)
            {
                PagePreviewReady(pageInfo, 0, false, tmp);
            }
        }     

        /// <summary>
        /// Sends the real hole-highlighted preview through the same PagePreviewReady event;
        /// GetPreviewWithActiveHole is its caller.
        /// </summary>
        protected virtual void FirePagePreviewWithActiveHoleReady(CreativePageInfo pageInfo, int holeIndex, bool highLight, Image img)
        {
            if (PagePreviewReady != null)
            {
                PagePreviewReady(pageInfo, holeIndex, highLight, img);
            }
        } 

        public event FormBorderCompositionEditPanel.ZoomPanPropertiesReadyHandler ZoomPanPropertiesReady;
        protected virtual void RaiseZoomPanPropertiesReady()
        {
            if (ZoomPanPropertiesReady != null)
            {
                ZoomPanPropertiesReady();
            }
        } 



        #region IKioskNavigable Members

        /// <summary>
        /// Order matters. GetStateValues supplies _defaultProductID and the saved lists,
        /// CreateOrderDirectory sets the folder GetCreatives needs, and CreateRestoreBatchItemBatch
        /// builds the batch that CreateProducts and the thumbnail helpers read. The branch then
        /// either starts the full content fetch, reloads creatives for a saved layout, or reports
        /// that creatives are already loaded.
        /// </summary>
        public void EnteringForm()
        {
            _shouldPlayAudio = true;
            _shouldPlayEditPanelAudio = false;

            // create and init the ContentAccessor object.
            ca = new ContentAccessor();
            // A new accessor is made on every entry, so filters from an earlier visit are not
            // carried over.
            ca.SubmitterId = "YOUR_SUBMITTER_ID";

            GetStateValues();

            CreateOrderDirectory();

            CreateRestoreBatchItemBatch();

            // No saved layouts means a first visit or a cleared session, so the whole layout,
            // theme and creative chain starts. Saved layouts with no creative content only need
            // creatives loaded again; otherwise everything is already in State.
            if (LayoutDataCollection.Count == 0)
            {
                GetLayout(_defaultProductID);
 
            }
            else if (_currentCreativeContent == null)
            {
                LoadCreatives(CreativeState.Initial);
            }
            else
            {
                FireCreativesLoaded();
            }

            if (State.Contains("SocialPrintPageList"))
            {
                _pages = State["SocialPrintPageList"] as List<CreativePageInfo>;
            }

            // Must run before the page is shown, so that a crop moved into a text viewport by
            // AddPictureTextEdit is put back.
            RestoreTextEdit();
            _shouldPlayEditPanelAudio = _shouldPlayAudio;

            // Video thumbnails are only marked unselectable in the batch. The copy made next takes
            // every batch item, video ones included, so thumbnail indices keep matching the batch.
            MarkVideoSourceProductsUnSelectable();
            CreateProductItemListWithoutVideo();

            ActiveUpsellHelper.Instance.startMonitoring(State);
        }

        // Insurance policy; in case text edit got bailed out of in a bad way.
        private void RestoreTextEdit()
        {
            // The key exists only if AddPictureTextEdit moved a crop into the text edit's viewport
            // and nothing removed it afterwards. The text edit is re-rendered with a null
            // viewport, the saved ROI goes back as a product-input crop, and the key is removed so
            // this runs only once.
            if (State.Contains("text-edit-viewport-roi"))
            {
                Roi viewportRoi = State["text-edit-viewport-roi"] as Roi;
                IEditImage image = State["image-to-edit"] as IEditImage;

                // Render the image out so we don't lose changes
                IEditFormHelper editHelper = image.BeginEdit(EditNames.TextName, true);
                // Clearing the viewport before ending the edit with commit keeps the text changes
                // but stops them being framed by the old crop.
                editHelper.WriteNamedRoiParameter(ParameterNames.Viewport, null);
                image.EndEdit(true);

                editHelper = image.BeginEdit(EditNames.ProductInputCropName, false);
                editHelper.WriteNamedRoiParameter(ParameterNames.CropRegion, viewportRoi);
                image.EndEdit(true);

                State.Remove("text-edit-viewport-roi");
            }
        }

        /// <summary>
        /// Builds the path {customer-assets-root}\Order_&lt;order id&gt;; for example, order 42
        /// gives ...\Order_42. It creates the folder only when missing and keeps the path for
        /// GetCreatives. Directory creation can throw, for example on a read-only root, and nothing
        /// here catches it.
        /// </summary>
        private void CreateOrderDirectory()
        {
            ISession Session = SessionManager.Instance.GetTaskSession(base.State.TaskId);

            // create a directory where we can save our temp files. 
            IOrderAccessor orderAcc = (IOrderAccessor)Session.GetBusinessObject("order-accessor");
            StringBuilder newDirectory = new StringBuilder();
            newDirectory.Append(Velneto.RetailPlatform.Config.PathAccessor.Qualify("{customer-assets-root}"));
            newDirectory.Append("\\Order_");
            newDirectory.Append(((int)orderAcc.Order.Id).ToString());

            // this might throw if our root is read-only.
            if (!System.IO.Directory.Exists(newDirectory.ToString()))
            {
                System.IO.Directory.CreateDirectory(newDirectory.ToString());
            }
            _customerAssetsFolder = newDirectory.ToString();
        }
        /// <summary>
        /// Rebuilds the fields from State. Each optional key falls back to an empty or zero
        /// default, so a first visit and a return visit share this code.
        /// </summary>
        private void GetStateValues()
        {
            ISession mySession = SessionManager.Instance.GetTaskSession(base.State.TaskId);
            // The MIKE object is fetched only once; later entries reuse the same instance.
            if (_mike == null)
                _mike = mySession.GetBusinessObject("mike") as Velneto.PM.MIKEObjects.MIKE;

            if (base.State["itembatch-information"] != null)
                _currentItemBatch = base.State["itembatch-information"] as ItemBatchInformation;

            // _defaultProductID is captured before the TNDisplayProductID override, so it always
            // holds CURRENTPRODUCTID while default-product may hold the thumbnail display id.
            this.State["default-product"] = this.State["CURRENTPRODUCTID"];
            _defaultProductID = (this.State["default-product"]).ToString();
            if (this.State.Contains("TNDisplayProductID"))
            {
                this.State["default-product"] = (this.State["TNDisplayProductID"]).ToString();
            }

            // this will be a list of 1 bitmap per page
            if (State.Contains("SocialPrints-Rendered-Images"))
            {
                _renderedImages = State["SocialPrints-Rendered-Images"] as Dictionary<string, Image>;
            }
            else
            {
                _renderedImages = new Dictionary<string, Image>();
            }

            if (State.Contains("layout-data-collection"))
            {
                LayoutDataCollection = State["layout-data-collection"] as List<SocialPrintsHelper.LayoutData>;
            }
            else
            {
                LayoutDataCollection = new List<SocialPrintsHelper.LayoutData>();
            }

            // where we are in the list of products
            if (State.Contains("current-product-index"))
            {
                // The saved value is unboxed as int; a value of any other type throws here.
                CurrentProductIndex = (int)State["current-product-index"];
            }
            else
            {
                CurrentProductIndex = 0;
            }

            if (State.Contains("current-layout-index"))
            {
                _currentLayoutIndex = (int)State["current-layout-index"];
            }
            else
            {
                _currentLayoutIndex = 0;
            }

            if (State.Contains("current-creative-content"))
            {
                _currentCreativeContent = (RetailPlatform.ShoppingCart.CreativeContent)State["current-creative-content"];
            }
            else
            {
                _currentCreativeContent = null;
            }

            if (State.Contains("SocialPrintPageList"))
            {
                _pages = State["SocialPrintPageList"] as List<CreativePageInfo>;
            }

            if (State.Contains("product-array"))
            {
                _product = State["product-array"] as List<Velneto.PM.MIKEObjects.IProductInstance>;
            }

            if (State.Contains("MyGreetings-Current-Layer"))
            {
                _layer = (int)State["MyGreetings-Current-Layer"];
            }
        }

        /// <summary>
        /// Builds or restores the two batches. If no source batch exists, it rebuilds one from
        /// State and stops early when there are no sources. Otherwise it keeps or restores the item
        /// batch and merges items returned from video extraction, which are passed in
        /// context-itembatch-info.
        /// </summary>
        private void CreateRestoreBatchItemBatch()
        {
            #region ItemBatchInformation

            // A non-null _currentBatch means the form is being re-entered within the same
            // controller instance, so audio is not replayed.
            if (_currentBatch == null)
            {
                // if we made it to this point we have no kind of batch so we'll create a new one
                // This is our first soiree down the road of setting up all the product items.   
                if (State["context-product-tally"] != null)
                {
                    _productItemTally = State["context-product-tally"] as System.Collections.Hashtable;
                }
                else
                {
                    _productItemTally.Clear();
                }
                // This will create the source collection for the TN display.  We may create it from scratch or use the 
                // existing one depending on what's in the _currentBatch
                _currentBatch = new BatchInformation(State, State["CURRENTPRODUCTID"].ToString());

                _activeImageHole = 0;
                // With no sources the method returns before any item batch is created. The caller
                // then leaves CreateProducts unused, because LoadCreativesCB checks
                // NumberOfSources before creating a page.
                if (_currentBatch.NumberOfSources < 1)
                {
                    _logger.LogWarn("Current Batch has less than 1 source!: " + _currentBatch.NumberOfSources +
                        "How about image sources:" + _currentBatch.NumberOfImageSources + 
                        " And how about video: " + _currentBatch.NumberOfVideoSources);
                    _logger.LogWarn("We are about to null out the currentBatch, remove state 'context-image-index' and return without creating the products!");
                    
                    // this sends the default encoder down a different branch, so don't throw until yo get a valid batch
                    _currentBatch = null;
                    // Removing the saved index makes InitialDisplayImageIndex fall back to 0.
                    State.Remove("context-image-index");
                    _shouldPlayAudio = false;
                    return;
                }
            }
            else
            {
                _shouldPlayAudio = false;
            }
            // only trying to preserve this information so 
            // we can show the same default sources after media removal.
            if (!State.Contains("itembatch-information"))
            {
                // we don't have the old default.. this is our first trip across.
                if (_currentItemBatch == null)
                {
                    _currentItemBatch = new ItemBatchInformation(State);
                }

                State["itembatch-information"] = _currentItemBatch;
                return;
            }
            else
            {
                _currentItemBatch = State["itembatch-information"] as ItemBatchInformation;
            }

            // Present after a return from video extraction; ExtractVideoThumbnailClicked stores it
            // together with context-image-index.
            if (State["context-itembatch-info"] != null)
            {
                int imageIndex = (int)State["context-image-index"];

                ItemBatchInformation itemBatchInfo = State["context-itembatch-info"] as ItemBatchInformation;

                List<IProductItem> newItems = new List<IProductItem>();
                // Only items not already in the batch are collected, so frames extracted twice are
                // not duplicated.
                for (int j = 0;
                    j < itemBatchInfo.NumberOfProducts; j++)
                {
                    IProductItem tempItem = itemBatchInfo[j];
                    int index = _currentItemBatch.FindItemIndex(tempItem);
                    if (index == -1)
                    {
                        newItems.Add(tempItem);
                    }
                }
                // New items are inserted at the saved thumbnail index, which places extracted
                // frames next to the video they came from.
                _currentItemBatch.InsertNewProductItems(newItems, imageIndex);

                // Decide how much to increment selected index by
                // - if new items were added then increment by the 
                // number of new items
                ArrayList imageIndices = new ArrayList(newItems.Count);
                for (int i = 0; i < newItems.Count; i++)
                {
                    imageIndices.Add(_currentItemBatch.FindItemIndex(newItems[i]));
                }
                
                // Sort the array.
                imageIndices.Sort();

                // Grab the item batch item that was selected.
                IProductItem currentItem = itemBatchInfo[itemBatchInfo.SelectedIndex];
                imageIndex = _currentItemBatch.FindItemIndex(currentItem);

                // The index grows by one whenever at least one item was inserted, whatever the
                // count. For example, if the selected item now sits at 5 and two frames were
                // inserted, context-image-index becomes 6. The sorted list is only tested for
                // emptiness.
                if (imageIndices.Count > 0)
                {
                    imageIndex++;
                }

                State["context-image-index"] = imageIndex;
                // clean so that we're not including duplicate items into batches
                State.Remove("context-itembatch-info");
            }
            #endregion
        }

        /// <summary>
        /// Writes every field to State so GetStateValues can rebuild them after navigation.
        /// Rendered images, the page index and the page list are also stored under MyGreetings
        /// keys. MyGreetings-Creatives is removed, so the next LoadCreatives asks the content
        /// server instead of using a cached list.
        /// </summary>
        private void SaveState()
        {
            State["product-array"] = _product;
            State["layout-data-collection"] = LayoutDataCollection;
            State["SocialPrints-Rendered-Images"] = _renderedImages;
            State["current-product-index"] = CurrentProductIndex;
            State["current-layout-index"] = _currentLayoutIndex;
            State["current-creative-content"] = _currentCreativeContent;
            State["SocialPrintPageList"] = _pages;
            // The cast gives null if the product does not implement IMultiPageProductInstance3,
            // and that null is what gets stored.
            State["current-product-instance"] = CurrentProduct as IMultiPageProductInstance3;
            State["itembatch-information"] = _currentItemBatch;
            State["context-product-tally"] = _productItemTally;
            State["MyGreetings-Current-Layer"] = _layer;
            State["MyGreetingsCard-Rendered-Images"] = _renderedImages;

            State["MyGreetings-Current-Page"] = CurrentProductIndex;
            State["MyGreetings-Page-List"] = _pages;
            
            if (CurrentProduct != null)
            {
                State["MyGreetings-prod-identifier"] = CurrentProduct.Identifier.InstanceID;
            }

            if (State.Contains("MyGreetings-Creatives"))
            {
                State.Remove("MyGreetings-Creatives");
            }
        }

        /// <summary>
        /// Does nothing without a current product. Otherwise it closes border edits before
        /// rendering, so the rendered product passed on as image-to-edit includes them, then saves
        /// State and continues.
        /// </summary>
        public override void HandleAction()
        {
            if (CurrentProduct == null)
            {
                return;
            }
            EndBorderEdits();
            KImaging.ImageObjects.IEditImage imageToEdit = (CurrentProduct.RenderProduct()) as KImaging.ImageObjects.IEditImage;
            State["image-to-edit"] = imageToEdit;
            State["itembatch-information"] = _currentItemBatch;
            State["context-product-tally"] = _productItemTally;
            _asyncQueueThreadEndEvent.Set();
            SaveState();
            Navigate("continue");
        }

        /// <summary>
        /// The image-edit entry points differ only in the navigation name passed to NavigateToEdit,
        /// which saves State again before navigating.
        /// </summary>
        public void EnhancePictureEdit()
        {
            SaveState();
            NavigateToEdit("autoEnhance");
        }

        public void RetouchPictureEdit()
        {
            SaveState();
            NavigateToEdit("retouch");
        }

        public void PetEyePictureEdit()
        {
            SaveState();
            NavigateToEdit("petEye");
        }

        public void RedEyePictureEdit()
        {
            SaveState();
            NavigateToEdit("redEye");
        }

        public void BritContPictureEdit()
        {
            SaveState();
            NavigateToEdit("britCont");
        }

        public void SepiaPictureEdit()
        {
            SaveState();
            NavigateToEdit("sepia");
        }


        public void ColorAdjustPictureEdit()
        {
            SaveState();
            NavigateToEdit("color");
        }
        public void ColorRestoreEdit()
        {
            SaveState();
            NavigateToEdit("restore");
        }
        public void ZoomCropPictureEdit()
        {
            SaveState();
            NavigateToEdit("zoomCrop");
        }

        /// <summary>
        /// Hands the edit screen the MIKE-converted copy of the item in the active hole, taken from
        /// its identifier. The active hole must hold an item, or the identifier lookup throws.
        /// </summary>
        protected void NavigateToEdit(string editNavigation)
        {
            SaveState();
            IProductItem prodItem = CurrentProduct[_activeImageHole];
            ProductItemIdentifier highestPic = prodItem.Identifier;
            IProductItem tmpItem = _mike.ConvertProductItemID(highestPic);
            State["image-to-edit"] = tmpItem.ItemDataSupplier;
            State["item-to-edit"] = tmpItem;
            Navigate(editNavigation);
        }

        /// <summary>
        /// Unlike NavigateEditText, this marks addText, clears new-default-text and edits the whole
        /// rendered product. Both also pass the text placement limit computed by
        /// LocationLimitModeROI.
        /// </summary>
        public void NavigateAddText()
        {
            SaveState();
            State["image-to-edit"] = CurrentProductInfo;
            State["new-default-text"] = "";
            State["addText"] = "yes";
            State["new-default-text"] = "";
            RectangleF returnLimitRoi = LocationLimitModeROI;
            State["MyGreetings-LocationLimitModeRoi"] = returnLimitRoi;
            Navigate("addText");
        }

        public void NavigateEditText()
        {
            SaveState();
            State["image-to-edit"] = CurrentProductInfo;
            RectangleF returnLimitRoi = LocationLimitModeROI;
            State["MyGreetings-LocationLimitModeRoi"] = returnLimitRoi;
            Navigate("addText");
        }
 
        /// <summary>
        /// The text-tool enable flags are plain auto properties; this class never sets them itself
        /// and only stores what the view writes.
        /// </summary>
        public bool ColorEnabled
        {
            get;
           set;
        }
        public bool FontEnabled
        {
            get;
            set;
        }
        public bool AlignmentEnabled
        {
          get;
          set;
        }
        public bool PositionEnabled 
        {
            get;
            set;
        }
        public bool AddTextEnabled
        {
            get;
            set;
        }
        public bool EditTextEnabled 
        {
            get;
           set;
        }

        public bool DeleteTextEnabled
        {
            get;
            set;
        }

        public bool SizeDownEnabled
        {
            get;
            set;
        }

        public bool SizeUpEnabled
        {
            get;
            set;
        }
        /// <summary>
        /// Only records a true flag in State; _layer itself is not changed here.
        /// </summary>
        public void AddOneToCurrentLayer()
        {
            State["AddOneToCurrentLayer"] = true;
        }

        /// <summary>
        /// ClearOutEverything deletes the products from MIKE before the session checkpoint is
        /// restored. The async-thread event is then set and the base navigation runs.
        /// </summary>
        public override void HandlePrevious()
        {
            _previewImageWithoutHighlight = null;
            ClearOutEverything();
            RestoreSessionCheckpoint();
            _asyncQueueThreadEndEvent.Set();
            base.HandlePrevious();
        }

        /// <summary>
        /// Same teardown as HandlePrevious, except the checkpoint is not restored, and the base
        /// class's result decides whether start-over happens.
        /// </summary>
        public override bool HandleStartOver()
        {
            _previewImageWithoutHighlight = null;
            ClearOutEverything();
            EndBorderEdits();
            _asyncQueueThreadEndEvent.Set();
            return base.HandleStartOver();
        }


        /// <summary>
        /// Full teardown. Rendered bitmaps are disposed, each product's items are removed and
        /// deleted once no product refers to them, the products are removed and deleted from MIKE,
        /// and every State key this form owns is dropped. Afterwards CurrentProduct is null and the
        /// next EnteringForm starts from scratch.
        /// </summary>
        private void ClearOutEverything()
        {
            if (_renderedImages != null)
            {
                // Disposed bitmaps become unusable; any CreativePageInfo still pointing at them
                // must not be drawn again.
                foreach (Image renderedImage in _renderedImages.Values)
                {
                    if (renderedImage != null)
                    {
                        renderedImage.Dispose();
                    }
                }
                _renderedImages.Clear();
                _renderedImages = null;
            }

            State.Remove("itembatch-information");

            CurrentProductIndex = 0;
            State.Remove("fbc-currentPage");
            EndBorderEdits();
            
            #region MIKE Objects
            IProductInstance product;
            IProductItem[] mikeItemList;
            if (_product != null)
            {
                for (int i = 0; i < _product.Count; i++)
                {
                    product = _product[i];
                    if (product != null)
                    {
                        mikeItemList = product.GetProductItems();

                        foreach (IProductItem item in mikeItemList)
                        {
                            // Each item has its own try, so one failing removal is logged and the
                            // rest still go.
                            try
                            {
                                _product[i].RemoveProductItem(item);
                                // An item still referenced by another product is kept; only
                                // orphans are deleted from MIKE.
                                if (item.ProductRefs.Length == 0)
                                {
                                    _mike.DeleteItem(item);
                                }
                            }
                            catch (Exception ex)
                            {
                                _logger.LogErr(("Error deleting a product item " + ex.Message));
                            }
                        }
                        product.Quantity = 0;
                    }
                    _mike.RemoveProduct(product);
                    _mike.DeleteProduct(product);
                }
            }
            State.Remove("product-array");
            if (_product != null)
            {
                _product.Clear();
                _product = null;
            }
            #endregion

            // The list is cleared in place, not nulled, so EnteringForm's Count == 0 test triggers
            // a fresh layout fetch.
            State.Remove("layout-data-collection");
            if (LayoutDataCollection != null)
            {
                LayoutDataCollection.Clear();
            }
            State.Remove("SocialPrints-Rendered-Images");
            State.Remove("current-product-index");
            CurrentProductIndex = 0;

            State.Remove("current-layout-index");
            _currentLayoutIndex = 0;

            State.Remove("current-creative-content");
            _currentCreativeContent = null;

            State.Remove("SocialPrintPageList");
            if (_pages != null)
            {
                _pages.Clear();
                _pages = null;
            }
            State.Remove("current-product-instance");
            if (CurrentProduct != null)
            {
                CurrentProduct = null;
            }

            State.Remove("context-product-tally");
            if (_productItemTally != null)
            {
                _productItemTally.Clear();
            }

            State.Remove("MyGreetings-Current-Layer");
            _layer = 0;

            if (State.Contains("SocialPrintsCreativeProduct"))
            {
                State.Remove("SocialPrintsCreativeProduct");
            }
            if (State.Contains("addText"))
            {
                State.Remove("addText");
            }
            if (State.Contains("new-default-text"))
            {
                State.Remove("new-default-text");
            }
            // Nulling both batches makes CreateRestoreBatchItemBatch build new ones on the next
            // entry.
            _currentBatch = null;
            _currentItemBatch = null;
            _currentLayoutThemeCount = 0;
            _changeProduct = false;
            _currentProductChanged = false;

        }

        #endregion

        #region SocialPrint Inteface
        /// <summary>
        /// Returns MyProductInfo18's result unchanged, so it throws, rather than returning null,
        /// when there is no current product.
        /// </summary>
        public IProductInfo18 CurrentProductInfo
        {

            get
            {
                IProductInfo18 productInfo18 = null;
                productInfo18 = MyProductInfo18();
                if(productInfo18 == null)
                {
                    return null;
                }
                return productInfo18;
            }
        }

        /// <summary>
        /// Override point for the product-info lookup. The explicit cast throws if the rendered
        /// product does not implement IProductInfo18.
        /// </summary>
        public virtual IProductInfo18 MyProductInfo18()
        {
            return (IProductInfo18)(CurrentProduct.RenderProduct());
        }

	    /// <summary>
	    /// Reads and writes the RegionOfInterest of the active hole's item through its
	    /// ProductEdits. The setter also mirrors the ROI into _productCrops, but only when that
	    /// array exists and is long enough for ActiveProductIndex.
	    /// </summary>
	    public virtual RectangleF ActiveImageROI
	    {
		    get
		    {
			        IEditImage imgEdit = CurrentProduct[ActiveImageHole].GetItemDataSupplier(ActiveImageHole) as IEditImage;
			        ProductEdits peg = imgEdit as ProductEdits;
			        Roi roi = peg.RegionOfInterest;
			        RectangleF cropRoi = new RectangleF((float)roi.XLoc, (float)roi.YLoc, (float)roi.Width, (float)roi.Height);
			        return cropRoi;
		    }

		    set
		    {
			    Roi cropRoi = new Roi(value);
			    IEditImage imgEdit = CurrentProduct[ActiveImageHole].GetItemDataSupplier(ActiveImageHole) as IEditImage;
			    ProductEdits peg = imgEdit as ProductEdits;		
                peg.RegionOfInterest = cropRoi;
			    if(_productCrops != null && _productCrops.Length > ActiveProductIndex)
			    {
				    _productCrops[ActiveProductIndex] = cropRoi;
			    }
		    }
	    }

        public List<RectangleF> ImageHoles
        {
            get
            {
                return _holes;
            }
        }
        /// <summary>
        /// Renders the active hole's item synchronously, because AddAndWait blocks until the image
        /// is ready. Both crop edits are excluded, so the whole photo comes back. The bound is the
        /// larger preview side; a 640x480 preview gives 640.
        /// </summary>
        public Image GetImageInActiveHole()
        {
            Image img = null;
            int maxDim;

            maxDim = Math.Max(_previewSize.Width, _previewSize.Height);

            RenderRequest renderRequest = new RenderRequest("FormBorderCompositionICEController+activeholeimage",
                GetRenderable(CurrentProductIndex, ActiveImageHole), null, (uint)maxDim);
            renderRequest.InputRes = RetailPlatform.Imaging.Common.ImageSize.Optimal;
            renderRequest.Priority = 0;
            renderRequest.EditExclusions = RetailPlatform.Imaging.Common.EditNames.CropName + "," + RetailPlatform.Imaging.Common.EditNames.ProductInputCropName;

            RetailPlatform.Imaging.ImageObjects.RenderThread.Queue.AddAndWait(renderRequest, out img);


            return img;
        }
        /// <summary>
        /// Renders the whole product at productIndex; the index must be in range for _product.
        /// </summary>
        public RetailPlatform.Input.IRenderable GetRenderable(int productIndex)
        {
            IProductInstance prodInst = _product[productIndex];
            return prodInst.RenderProduct();
        }

        /// <summary>
        /// Renders a single hole's item; the hole must hold an item or the call throws.
        /// </summary>
        public RetailPlatform.Input.IRenderable GetRenderable(int productIndex, int holeIndex)
        {
            IProductItem prodItem = _product[productIndex][holeIndex];
            return prodItem.RenderProductItem();
        }
        public virtual void NeedPreviewImageWithActiveHole()
        {
            NeedPreviewImageWithActiveHole(_maxDimension);
        }

        /// <summary>
        /// The maxDimension argument is not passed on; GetPreviewWithActiveHole uses
        /// _previewMaxDim.
        /// </summary>
        public virtual void NeedPreviewImageWithActiveHole(int maxDimension)
        {
            GetPreviewWithActiveHole();
        }

        /// <summary>
        /// Swaps two holes' items, or moves an item into an empty destination. Both items are
        /// removed before either is put back, so neither sits in two holes at once. Crops are reset
        /// and ApplyDefaultCrop refits each item to its new hole. An empty source does nothing, and
        /// exceptions are swallowed. The tally and the page's PictureInfo nodes are not touched
        /// here.
        /// </summary>
        public void SwapPicturesInPage(int sourceHoleIndex, int destHoleIndex)
        {
            try
            {
                IProductItem sourceProductItem = CurrentProduct[sourceHoleIndex];
                IProductItem destProductItem = CurrentProduct[destHoleIndex];
                if (sourceProductItem != null && destProductItem != null)
                {
                    CurrentProduct.RemoveProductItem(sourceProductItem);
                    CurrentProduct[sourceHoleIndex] = null;
                    CurrentProduct.RemoveProductItem(destProductItem);
                    CurrentProduct[destHoleIndex] = null;


                    // RemoveCrop resets any crop to the full frame, so the default crop starts
                    // from the whole image rather than the old hole's framing.
                    RemoveCrop(sourceProductItem);
                    RemoveCrop(destProductItem);

                    CurrentProduct[sourceHoleIndex] = destProductItem;
                    IProductInfo productInfo = CurrentProduct.RenderProduct() as IProductInfo;
                    productInfo.ApplyDefaultCrop(sourceHoleIndex);

                    CurrentProduct[destHoleIndex] = sourceProductItem;
                    productInfo = CurrentProduct.RenderProduct() as IProductInfo;
                    productInfo.ApplyDefaultCrop(destHoleIndex);
                }
                else if (sourceProductItem != null && destProductItem == null)
                {
                    CurrentProduct.RemoveProductItem(sourceProductItem);
                    CurrentProduct[sourceHoleIndex] = null;

                    RemoveCrop(sourceProductItem);
                    CurrentProduct[destHoleIndex] = sourceProductItem;

                    IProductInfo productInfo = CurrentProduct.RenderProduct() as IProductInfo;
                    productInfo = CurrentProduct.RenderProduct() as IProductInfo;
                    productInfo.ApplyDefaultCrop(destHoleIndex);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Places thumbnail imageIndex into the active hole. For single-hole creatives with an IPR
        /// source, it adds a caption from the source description or removes the old caption. It
        /// then creates a MIKE copy through CreateNewItem (which also updates the tally), computes
        /// a centred ROI that matches the hole's aspect ratio, registers a CreativePictureInfo on
        /// the page and applies the product's default crop.
        /// </summary>
        public void AddPictureToPage(int imageIndex)
        {
            string parentDescription = "";
            CreativePageInfo creativePageInfo = _pages[CurrentProductIndex];

            ISource[] sources = new ISource[] { CurrentProductItems[imageIndex].InputSource.Source };

            if (CurrentCreative.NumFixedImageHoles == 1 && sources[0] is IIPRSource)
            {
                IPRImageSource prs = sources[0] as IPRImageSource;
                if (prs.Description != null && prs.Description.Length > 0)
                {
                    parentDescription = prs.Description;
                    PrepSocialPrint(parentDescription);
                }
                else
                {
                    RemoveExistingTextCaptionLayer(0);
                }
            }

            RectangleF newRoi = new RectangleF(0f, 0f, 1f, 1f);
            IProductItem tmpItem = null;

            // CreateNewItem already inserts the copy into the active hole and counts it in the
            // tally, so a null result means nothing was added.
            tmpItem = CreateNewItem(imageIndex);
            
            if (tmpItem == null)
            {
                _logger.LogErr("FormMyGreetingComposition: Mike had a problem creating the product item, bailing out of AddPictureToPage");
                return;
            }

            // Hole location is a fraction of the creative; multiplying by _content Width and
            // Height below gives the hole's real aspect ratio.
            RectangleF imageRect = creativePageInfo.FixedImageNodes[ActiveImageHole].imageAttributes.Location;

            IImageDataSupplier2 ids2 = sources[0] as IImageDataSupplier2;
            double width = ids2.WidthPixels;
            double height = ids2.HeightPixels;

            ProductEdits peg = tmpItem.ItemDataSupplier as ProductEdits;

            // For a 90-degree orientation the pixel sides are swapped, so the ROI is fitted to the
            // image as it is displayed.
            switch (peg.Orientation)
            {
                case RetailPlatform.Imaging.Common.Orientation.Left90:
                case RetailPlatform.Imaging.Common.Orientation.Right90:
                    width = ids2.HeightPixels;
                    height = ids2.WidthPixels;
                    break;
            }
            //find the aspect ratio of the image hole, and scale to make each dimension into
            //pixels.
            float imgHoleWidth = imageRect.Width * (float)_content.Width;
            float imgHoleHeight = imageRect.Height * (float)_content.Height;

            float imgHoleAspectRatio = imgHoleWidth / imgHoleHeight;

            //this will be our ROI in pixels
            float roiHeight = (float)height;
            float roiWidth = (float)height * imgHoleAspectRatio;

            //if our ROI is too wide for the image, we scale it back.
            if (roiWidth > width)
            {
                roiWidth = (float)width;
                roiHeight = (float)width / imgHoleAspectRatio;
            }

            //find the upper left hand corner of the ROI that's in the middle of the picture
            float xUL = ((float)width - roiWidth) / 2f;
            float yUL = ((float)height - roiHeight) / 2f;

            //convert this pixel value into percentages
            float xPerUL = xUL / (float)width;
            float yPerUL = yUL / (float)height;

            float fPerWidth = roiWidth / (float)width;
            float fPerHeight = roiHeight / (float)height;

            //create a new ROI
            newRoi = new RectangleF(xPerUL, yPerUL, fPerWidth, fPerHeight);


            // Tells the upsell monitor that thumbnail imageIndex gained one print.
            ActiveUpsellHelper.Instance.quantityChanged(imageIndex, 1);



            CreativePictureInfo newPic = new CreativePictureInfo(_mike);
            newPic.TheProductItemIdentifier = tmpItem.Identifier;
            newPic.Source = sources[0];
            newPic.Roi = newRoi;
            // Setting PictureInfo on the node is what ImageHoleEmpty, ActiveImageHoleEmpty and
            // GetNextEmptyImageHole test to decide whether a hole is filled.
            _pages[CurrentProductIndex]._nodes[ActiveImageHole].imageAttributes.PictureInfo = newPic;

            creativePageInfo.AddPicture(newPic);

            _product[CurrentProductIndex][_activeImageHole] = tmpItem;

            IProductInfo productInfo = _product[CurrentProductIndex].RenderProduct() as IProductInfo;

            // The product's own crop comes from ApplyDefaultCrop; newRoi is kept only on the
            // CreativePictureInfo.
            productInfo.ApplyDefaultCrop(ActiveImageHole);
        }

        /// <summary>
        /// Registers an item that already sits in the product at holeIndex;
        /// ChangeSocialPrintProduct places the item itself first. It adds a caption only when the
        /// source has a description, increments the tally under the item's original identifier,
        /// records the centred ROI on the page, and renders without applying a default crop.
        /// </summary>
        public void AddPictureToPage(IProductItem prodItem, int holeIndex)
        {
            CreativePageInfo creativePageInfo = _pages[CurrentProductIndex];

            if (prodItem == null)
            {
                _logger.LogErr("FormMyGreetingComposition: Mike had a problem creating the product item, bailing out of AddPictureToPage");
                return;
            }
            ISource[] sources = new ISource[] { prodItem.InputSource.Source };
            string parentDescription = "";
            if (CurrentCreative.NumFixedImageHoles == 1 && sources[0] is IIPRSource)
            {
                IPRImageSource prs = sources[0] as IPRImageSource;
                if (prs.Description != null && prs.Description.Length > 0)
                {
                    parentDescription = prs.Description;
                    PrepSocialPrint(parentDescription);
                }
            }

            RectangleF newRoi = new RectangleF(0f, 0f, 1f, 1f);

            #region Increment Tally
            // since we created the Mike Product Item from an already existing story we have to count this story 
            // in our tally so we'll have accurate quantites.
            if (prodItem == null)
            {
                _logger.LogErr("FormMyGreetingComposition: Mike had a problem creating the product item, bailing out of AddPictureToPage");
                return;
            }
            // bookkeeping for the tally
            ProductItemIdentifier identifier = prodItem.ClientData["OriginalProductItemIdentifier"] as ProductItemIdentifier;
            int instanceCount = 0;
            if (_productItemTally.ContainsKey(identifier))
            {
                instanceCount = (int)_productItemTally[identifier];
            }
            // Example: a thumbnail counted once goes to 2. ChangeSocialPrintProduct decrements
            // first through RemoveTallyItemForPicture, so a moved picture's count ends unchanged.
            instanceCount++;
            _productItemTally[identifier] = instanceCount;
            #endregion Increment Tally

            RectangleF imageRect = creativePageInfo.FixedImageNodes[holeIndex].imageAttributes.Location;

            IImageDataSupplier2 ids2 = sources[0] as IImageDataSupplier2;
            double width = ids2.WidthPixels;
            double height = ids2.HeightPixels;

            ProductEdits peg = prodItem.ItemDataSupplier as ProductEdits;
            switch (peg.Orientation)
            {
                case RetailPlatform.Imaging.Common.Orientation.Left90:
                case RetailPlatform.Imaging.Common.Orientation.Right90:
                    width = ids2.HeightPixels;
                    height = ids2.WidthPixels;
                    break;
            }
            //find the aspect ratio of the image hole, and scale to make each dimension into
            //pixels.
            float imgHoleWidth = imageRect.Width * (float)_content.Width;
            float imgHoleHeight = imageRect.Height * (float)_content.Height;

            float imgHoleAspectRatio = imgHoleWidth / imgHoleHeight;

            //this will be our ROI in pixels
            float roiHeight = (float)height;
            float roiWidth = (float)height * imgHoleAspectRatio;

            //if our ROI is too wide for the image, we scale it back.
            if (roiWidth > width)
            {
                roiWidth = (float)width;
                roiHeight = (float)width / imgHoleAspectRatio;
            }

            //find the upper left hand corner of the ROI that's in the middle of the picture
            float xUL = ((float)width - roiWidth) / 2f;
            float yUL = ((float)height - roiHeight) / 2f;

            //convert this pixel value into percentages
            float xPerUL = xUL / (float)width;
            float yPerUL = yUL / (float)height;

            float fPerWidth = roiWidth / (float)width;
            float fPerHeight = roiHeight / (float)height;

            //create a new ROI
            newRoi = new RectangleF(xPerUL, yPerUL, fPerWidth, fPerHeight);




            CreativePictureInfo newPic = new CreativePictureInfo(_mike);
            newPic.TheProductItemIdentifier = prodItem.Identifier;
            newPic.Source = sources[0];
            newPic.Roi = newRoi;
            _pages[CurrentProductIndex]._nodes[holeIndex].imageAttributes.PictureInfo = newPic;
            creativePageInfo.AddPicture(newPic);

            CurrentProduct.RenderProduct();
        }

        public void DeletePictureFromPage(int imageHoleIndex, bool leaveHole)
        {
            DeletePictureFromPage(CurrentProductIndex, imageHoleIndex, leaveHole);
        }

        /// <summary>
        /// Reads the picture's identifier from the page node; an empty hole throws, and the catch
        /// logs it. It then decrements the tally, removes the item from the current product, drops
        /// that hole's caption layer and removes the picture from the current page.
        /// </summary>
        public void DeletePictureFromPage(int pageIndex, int imageHoleIndex, bool leaveHole)
        {
            try
            {
                ProductItemIdentifier identifier = _pages[pageIndex]._nodes[imageHoleIndex].imageAttributes.PictureInfo.TheProductItemIdentifier;
                if (identifier == null)
                {
                    _logger.LogErr("FormMyGreetingComposition::DeletePictureFromPage, CurrentProductItemIdentifier returned null.");
                    return;
                }

                IProductItem tmpItem = _mike.ConvertProductItemID(identifier);

                // decrement tally book keeping

                IProductItem prodItem = _product[pageIndex][imageHoleIndex];

                ProductItemIdentifier originalIdentifier = prodItem.ClientData["OriginalProductItemIdentifier"] as ProductItemIdentifier;
                int instanceCount = 0;
                if (_productItemTally.ContainsKey(originalIdentifier))
                {
                    instanceCount = (int)_productItemTally[originalIdentifier];
                }
                // A missing key counts from 0, so it would be stored as -1; an existing count of 2
                // becomes 1.
                instanceCount--;
                _productItemTally[originalIdentifier] = instanceCount;
                RemoveMyItem(imageHoleIndex, tmpItem, leaveHole);
                IProductInfo18 curProductInfo = CurrentProductInfo;
                CreativePageInfo creativePageInfo = _pages[CurrentProductIndex];
                RemoveExistingTextCaptionLayer(imageHoleIndex);
                creativePageInfo.RemovePicture(identifier);

            }
            catch (System.Exception )
            {
                _logger.LogErr("Could not delete picture from page");
            }

        }

        /// <summary>
        /// The base implementation uses only tmpItem; activeImage and leaveHole are ignored here.
        /// </summary>
        public virtual void RemoveMyItem(int activeImage, IProductItem tmpItem, bool leaveHole)
        {
            CurrentProduct.RemoveProductItem(tmpItem);
        }

        /// <summary>
        /// Makes a MIKE copy of thumbnail imageIndex and inserts it into the active hole. It stamps
        /// the copy with the thumbnail's identifier and counts it in the tally; for example, a
        /// thumbnail used in two holes reaches 2. On an exception it logs and returns whatever
        /// tmpItem holds at that point.
        /// </summary>
        protected virtual IProductItem CreateNewItem(int imageIndex)
        {
            IProductItem tmpItem = null;

            string destination = (string)State["Destination"];
            string applicationName = State["application-name"].ToString();
            try
            {
                tmpItem = _mike.CreateItem(CurrentProductItems[imageIndex], CurrentProductItems[imageIndex].InputSource, "Write1toDisk", destination, applicationName, null);

           
                if (tmpItem == null)
                {
                    _logger.LogErr("FormMyGreetingComposition:Mike had a problem creating the product item, bailing out of CreateNewItem");
                    return tmpItem;
                }
                AddMyItem(ActiveImageHole, tmpItem);

                // Product Item tally stuff.
                ProductItemIdentifier identifier = CurrentProductItems[imageIndex].Identifier;
                // The item now in the active hole is the inserted copy, so the original identifier
                // is recorded on it for later tally and rotation lookups.
                _product[CurrentProductIndex][_activeImageHole].ClientData.Add("OriginalProductItemIdentifier", CurrentProductItems[imageIndex].Identifier);


                int instanceCount = 0;
                if (_productItemTally.ContainsKey(identifier))
                {
                    instanceCount = (int)_productItemTally[identifier];
                }
                instanceCount++;
                _productItemTally[identifier] = instanceCount;
            }
            catch (System.Exception ex)
            {
                _logger.LogErr("FormMyGreetingComposition: Error adding the copy of the image source to Mike" + ex);

            }
            return tmpItem;
        }

        public virtual void AddMyItem(int activeImage, IProductItem tmpItem)
        {
            CurrentProduct.InsertProductItem(tmpItem, activeImage);
        }


        /// <summary>
        /// Resets an existing crop to the full frame (0, 0, 1, 1). CropName wins when both crop
        /// edits are present, and an item with neither crop is left alone.
        /// </summary>
        protected virtual void RemoveCrop(IProductItem item)
        {
            KImaging.ImageObjects.IEditImage editImage = item.RenderProductItem() as KImaging.ImageObjects.IEditImage;
            if (editImage.EditIsInChain(KImaging.Common.EditNames.CropName) || editImage.EditIsInChain(KImaging.Common.EditNames.ProductInputCropName))
            {
                KImaging.Common.IEditFormHelper cropHelper;
                if (editImage.EditIsInChain(KImaging.Common.EditNames.CropName))
                {
                    cropHelper = editImage.BeginEdit(KImaging.Common.EditNames.CropName, false);
                }
                else
                {
                    cropHelper = editImage.BeginEdit(KImaging.Common.EditNames.ProductInputCropName, false);
                }
                KImaging.Common.Roi newRoi = new KImaging.Common.Roi(0, 0, 1, 1);
                cropHelper.WriteNamedRoiParameter(KImaging.Common.ParameterNames.CropRegion, newRoi);
                editImage.EndEdit(true);
            }
        }

        protected RetailPlatform.Input.IRenderable GetActiveRenderable(int productIndex)
        {
            return GetRenderable(productIndex);
        }

        public List<IProductItem> CurrentProductItems
        {
            get
            {
                return _currentProductItems;
            }
            set
            {
                _currentProductItems = value;
            }
        }

        /// <summary>
        /// Reads the font list for the current language when its config subkey exists, otherwise
        /// "Default Font List". Each value under the key is one font name, returned in the order
        /// GetValueNames gives.
        /// </summary>
        public List<string> FontNameList
        {
            get
            {
                string fontConfigKeyName = TEXT_CONFIG_KEY;
                string languageName = "Default Font List";
                if (RetailPlatform.Config.Cfg.KeyExists(fontConfigKeyName + "\\" + MediaSupport.Instance.CurrentLanguage))
                {
                    languageName = MediaSupport.Instance.CurrentLanguage;
                }

                string[] _fontOptionNames = RetailPlatform.Config.Cfg.GetValueNames(fontConfigKeyName + "\\" + languageName);

                List<string> fontNameList = new List<string>();
                foreach(string fontOptionName in _fontOptionNames)
                {
                    fontNameList.Add(RetailPlatform.Config.Cfg.GetString(fontConfigKeyName + "\\" + languageName, fontOptionName));
                }

                return fontNameList;


            }
        }

        /// <summary>
        /// Any failure, including a missing current product, is logged and reported as false.
        /// </summary>
        public bool textEditInChain
        {
            get
            {
                try
                {
                    KImaging.ImageObjects.IEditImage editImage = CurrentProduct.RenderProduct() as KImaging.ImageObjects.IEditImage;
                    return editImage.EditIsInChain(KImaging.Common.EditNames.TextName);
                }
                catch (System.Exception ex)
                {
                    _logger.LogErr("Exception when calculating if text edit is in chain, exception = " + ex.ToString());
                    return false;
                }
            }
        }

        public virtual int RotateActiveImage()
        {
            int productIndex = CurrentProductIndex;
            int imageHole = _activeImageHole;
            
            return DoRotate(productIndex, imageHole);
        }

        /// <summary>
        /// Rotates the hole's copy 90 degrees counter-clockwise and refits its default crop. It
        /// then turns the original thumbnail item by enough quarter turns to match, returns that
        /// item's index in the batch and refreshes the zoom and pan flags from the crop. On an
        /// exception it logs and returns 0; RotateEnabled is set true either way.
        /// </summary>
        protected virtual int DoRotate(int productIndex, int imageHole)
        {
            int newCurrentProductItemIndex = 0;
            try
            {
                // first rotate the "thumbnail" image
                Velneto.PM.MIKEObjects.MIKE.RotateItem(_product[productIndex][imageHole], DEGREES_COUNTER_CLOCKWISE, true);

                //make sure that all the production images are recalculated.
                IProductInfo productInfo = _product[productIndex].RenderProduct() as IProductInfo;
                productInfo.ApplyDefaultCrop(imageHole);

                // now get the rotation value
                IEditImage eImageAdjusted = _product[productIndex][imageHole].GetItemDataSupplier(imageHole) as IEditImage;
                IEditFormHelper rotateHelper = eImageAdjusted.BeginEdit(EditNames.ReorientName, false);
                int adjustedRotation = rotateHelper.ReadNamedIntParameter(ParameterNames.Rotation);
                int adjustedMinRotation = rotateHelper.ReadNamedIntParameter(ParameterNames.MinRotation);
                // Normalizing by the minimum rotation makes the two items' rotations comparable as
                // step counts.
                int adjustedNormalizedOrientation = adjustedRotation - adjustedMinRotation;

                eImageAdjusted.EndEdit(false);

                // Now rotate the actual product item for the product
                ProductItemIdentifier id = (ProductItemIdentifier)_product[productIndex][imageHole].ClientData["OriginalProductItemIdentifier"];
                IProductItem rotateTiltItem = _mike.ConvertProductItemID(id);
                eImageAdjusted = rotateTiltItem.GetItemDataSupplier(imageHole) as IEditImage;
                rotateHelper = eImageAdjusted.BeginEdit(EditNames.ReorientName, false);
                int originalDefaultRotation = rotateHelper.ReadNamedIntParameter(ParameterNames.Rotation);
                int originalMinRotation = rotateHelper.ReadNamedIntParameter(ParameterNames.MinRotation);
                int origNormalizedOrientation = originalDefaultRotation - adjustedMinRotation;
                eImageAdjusted.EndEdit(false);

                // The difference is taken modulo four quarter turns. For example, an adjusted
                // value of 1 and an original of 3 give -2, which becomes 2, so the original is
                // rotated 180 degrees.
                int numOfRotations = adjustedNormalizedOrientation - origNormalizedOrientation;
                if (numOfRotations < 0)
                {
                    numOfRotations = 4 + numOfRotations;
                }
                Velneto.PM.MIKEObjects.MIKE.RotateItem(rotateTiltItem, DEGREES_COUNTER_CLOCKWISE * numOfRotations, true);

                // FindItemIndex returns -1 when the item is not in the batch, and that value is
                // what the method returns.
                int index = _currentItemBatch.FindItemIndex(rotateTiltItem);

                newCurrentProductItemIndex = index;

                IEditFormHelper cropHelper;
                // Unlike RemoveCrop, this prefers the product-input crop when present, then falls
                // back to CropName.
                if (eImageAdjusted.EditIsInChain(EditNames.ProductInputCropName))
                {
                    cropHelper = eImageAdjusted.BeginEdit(EditNames.ProductInputCropName, false);
                }
                else
                {
                    cropHelper = eImageAdjusted.BeginEdit(EditNames.CropName, false);
                }
                Roi roi = cropHelper.ReadNamedRoiParameter(ParameterNames.CropRegion);                   
                
                eImageAdjusted.EndEdit(false);

                CheckContraints(roi, productIndex);
                UpdateZoomPanProperties();
            }
            catch (System.Exception ex)
            {
                _logger.LogErr("Exception when applying rotation to current item, exception = " + ex.ToString());
            }

            RotateEnabled = true;
            return newCurrentProductItemIndex;
        }

        /// <summary>
        /// Recomputes the movement flags from the active hole's CropName region. Any failure, such
        /// as an empty hole or no crop edit, is swallowed and the flags keep their previous values.
        /// </summary>
        public void UpdateZoomPanProperties()
        {
            try
            { 
                    int productIndex = CurrentProductIndex;
                    if (_product[productIndex] != null)
                    {
                            IEditImage image = _product[productIndex][ActiveImageHole].ItemDataSupplier as IEditImage;
                            IEditFormHelper cropHelper = (IEditFormHelper)image.GetEdit(EditNames.CropName);
                            Roi roi = cropHelper.ReadNamedRoiParameter(ParameterNames.CropRegion);

                            CheckContraints(roi, productIndex);

                    }
            }
            catch { }
        }
        public bool RotateEnabled
        {
            get
            {
                return _rotateEnabled;
            }

            set
            {
                _rotateEnabled = value;
            }
        }
        /// <summary>
        /// Unlike NavigateToEdit, this passes the hole's own item, not a MIKE-converted copy. The
        /// page list is stored before SaveState, and border edits and the async event are closed
        /// before navigating.
        /// </summary>
        public virtual void EditButtonClicked()
        {

            State["image-to-edit"] = CurrentProduct[_activeImageHole].ItemDataSupplier as KImaging.ImageObjects.IEditImage;
            State["item-to-edit"] = CurrentProduct[_activeImageHole];
            State["context-product-tally"] = _productItemTally;
            if (State.Contains("SocialPrintPageList"))
            {
                State.Remove("SocialPrintPageList");
            }
            State["SocialPrintPageList"] = _pages;
            SaveState();
            EndBorderEdits();
            _asyncQueueThreadEndEvent.Set();
            Navigate("editImage");
        }

        public int EditPicturePanelPage
        {
            get
            {
                return _editPicturePanelPage;
            }

            set
            {
                _editPicturePanelPage = value;
            }
        }


        /// <summary>
        /// True when any image_edit user mode other than auto enhance, zoom-crop and add border is
        /// enabled. If only those three are on, the button stays hidden.
        /// </summary>
        public bool ShowMoreEditsButton
        {
            get
            {
                UserModeSettings.UserModeSetting[] userModes = UserModeSettings.Setup.GetUserModeSettings("image_edit");
                foreach (UserModeSettings.UserModeSetting user_mode in userModes)
                {
                    if (user_mode.Name != "UM_AUTO_ENHANCE_ENABLED" &&
                        user_mode.Name != "UM_EDIT_ZOOMCROP_ENABLED" &&
                        user_mode.Name != "UM_EDIT_ADD_BORDER_ENABLED" &&
                        UserModeSettings.IsEnabled(user_mode.Name))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        #region Content Server Shenanigans

        /// <summary>
        /// Replaces the accessor's filters with layout filters for the product and starts an
        /// asynchronous query; the result arrives in GetLayoutCB.
        /// </summary>
        public void GetLayout(string prodId)
        {
            ca.Filters.Clear();

            // Get a list of filters to match on the products we want.
            List<IFilterCondition> filter = _socialHelper.GetLayoutForProductFilters(prodId);
            // translate the filters from generic to content.
            _socialHelper.AddFiltersToCurrentList(ca.Filters, filter);
            ca.SubmitterId = "YOUR_SUBMITTER_ID";
            ca.GetContent("", null, null, 0, 10, GetLayoutCB);
        }

        /// <summary>
        /// Stores the layouts and sizes the per-layout theme arrays to match. It then requests
        /// every glyph asynchronously, passing each callback the layout id, index, URL and total
        /// count.
        /// </summary>
        private void GetLayoutCB(string cookie, object clientData, ContentAccessorError err, IContentCollection collection)
        {
            mCurrLayoutCollection = collection;

            if (collection == null || collection.Count == 0)
            {
                FireNoBordersLoaded();
                return;
            }


            // The counter restarts before the glyph requests go out, because LayoutGlyphCB
            // compares it with NumItems to detect the last callback.
            _numLayouts = 0;
            mCurrentContentThemeList = new IContentCollection[(collection.Count)];
            currentLayoutThemeIndexList = new int[collection.Count];

            // Get the glyphs
            for (int x = 0; x < collection.Count; x++)
            {
                currentLayoutThemeIndexList[x] = 0;
                SocialPrintsHelper.CBData t = new SocialPrintsHelper.CBData();
                t.ID = collection[x].Id;
                t.index = x;
                t.path = collection[x].GlyphURL;
                t.NumItems = collection.Count;

                collection[x].GetGlyph("", t, LayoutGlyphCB);
            }
        }

        /// <summary>
        /// Called once per glyph request. The lock serializes callbacks and is shared with
        /// ImageSelected. Example: three layouts with one missing image give two entries; the third
        /// callback brings _numLayouts to 3 and the theme lookup starts.
        /// </summary>
        private void LayoutGlyphCB(string cookie, object clientData, ContentAccessorError err, Image img)
        {
            lock (this)
            {
                string defaultLayout = _socialHelper.DefaultDesign;
               
                SocialPrintsHelper.CBData data = (SocialPrintsHelper.CBData)clientData;
                if (img != null)
                {
                    SocialPrintsHelper.LayoutData layoutData = new SocialPrintsHelper.LayoutData();
                    layoutData.Glyph = img;
                    layoutData.Id = data.ID;
                    if (data.ID.Equals(defaultLayout))
                    {
                        // The default layout's index is the position it is about to take, since
                        // LayoutDataCollection grows in arrival order.
                        _currentLayoutIndex = LayoutDataCollection.Count;
                    }
                    LayoutDataCollection.Add(layoutData);
                }
                _numLayouts++;
                // once every glyph is in, load the design information
                if (_numLayouts == data.NumItems)
                {
                    if (LayoutDataCollection.Count == 0)
                    {
                        FireNoBordersLoaded();
                    }
                    else
                    {
                        GetThemeForLayout(true);
                    }
                }
            }
        }

        /// <summary>
        /// Uses cached themes for the current layout when present and loads their creatives
        /// directly. Otherwise it queries in two steps. The first call (tryForDefault true) only
        /// records the returned count in GetContentDefaultThemeCB, and the second call passes that
        /// count to fetch the themes. mCurrentContentThemeList must already be allocated by
        /// GetLayoutCB.
        /// </summary>
        public void GetThemeForLayout(bool tryForDefault)
        {
            if (mCurrentContentThemeList[_currentLayoutIndex] != null && mCurrentContentThemeList[_currentLayoutIndex].Count > 0)
            {
                int i = currentLayoutThemeIndexList[_currentLayoutIndex];
                _content = mCurrentContentThemeList[_currentLayoutIndex][i];
                State["SocialPrintsCreativeProduct"] = mCurrentContentThemeList[_currentLayoutIndex][i];
                // NewLayout replaces the current page, while Initial adds a new one;
                // ChangeBackground sets _changeProduct.
                if (_changeProduct == false)
                {
                    LoadCreatives(CreativeState.Initial);
                }
                else
                {
                    LoadCreatives(CreativeState.NewLayout);
                }
                return;
            }

            ca.Filters.Clear();

            List<IFilterCondition> filter = _socialHelper.GetThemeForLayoutFilters(LayoutDataCollection[_currentLayoutIndex].Id, _defaultProductID);
            ca.Filters.Clear();
            // translate the filters from generic to content.
            _socialHelper.AddFiltersToCurrentList(ca.Filters, filter);


            if (tryForDefault)
            {
                // tryForDefault travels as the client data, so the shared callback knows which
                // step it is answering.
                ca.GetContent("", tryForDefault, null, 0, 1, GetContentDefaultThemeCB);                
            }
            else
            {
                ca.GetContent("", tryForDefault, null, 0, _currentLayoutThemeCount, GetContentDefaultThemeCB);
            }
        }

        /// <summary>
        /// A null collection ends the chain silently, with no event raised. On the first step it
        /// re-enters GetThemeForLayout; on the second it caches the themes for the layout, selects
        /// theme 0, publishes it under SocialPrintsCreativeProduct and loads the creatives.
        /// </summary>
        private void GetContentDefaultThemeCB(string cookie, object clientData, ContentAccessorError err, IContentCollection collection)
        {
            bool trying = (bool)clientData;

            if (collection == null)
            {
                return;
            }
            if (trying)
            {
                // set the first time!
                _currentLayoutThemeCount = collection.Count;

                GetThemeForLayout(false);
                return;
            }

            mCurrentContentThemeList[_currentLayoutIndex] = collection;
            if (State.Contains("SocialPrintsCreativeProduct"))
            {
                State.Remove("SocialPrintsCreativeProduct");
            }

            _currentThemeIndex = 0;
            currentLayoutThemeIndexList[_currentLayoutIndex] = 0;
            State.Add("SocialPrintsCreativeProduct", collection[_currentThemeIndex]);
            _content = collection[_currentThemeIndex];
           
            if (_changeProduct == false)
            {
                LoadCreatives(CreativeState.Initial);
            }
            else
            {
                LoadCreatives(CreativeState.NewLayout);
            }
        }
        /// <summary>
        /// Sends the glyph URLs of the current layout's cached themes through ThemesLoaded. When
        /// the theme array is null or empty nothing is raised; the current layout's slot must
        /// already be filled.
        /// </summary>
        public void GetAllThemesForLayout()
        {
            if (mCurrentContentThemeList != null && mCurrentContentThemeList.Length > 0)
            {
                ArrayList glyphs = new ArrayList();
    
                for (int x = 0; x < mCurrentContentThemeList[_currentLayoutIndex].Count; x++)
                {
                    string path = mCurrentContentThemeList[_currentLayoutIndex][x].GlyphURL;
                    glyphs.Add(path);
                }
                FireThemesLoaded(glyphs, "HoleDesign");
                return;
            }

        }

        # region SocialPrint Underneath

        /// <summary>
        /// Copies every batch item in order, so positions in CurrentProductItems match thumbnail
        /// positions in the batch.
        /// </summary>
        protected virtual void CreateProductItemListWithoutVideo()
        {
            List<IProductItem> newList = new List<IProductItem>();
            for (int i = 0; i < _currentItemBatch.Count; i++)
            {
                IProductItem item = _currentItemBatch[i];

                newList.Add(item);
            }

            CurrentProductItems = newList;
        }

        /// <summary>
        /// Uses creatives cached under MyGreetings-Creatives when present; SaveState removes that
        /// key, so this normally happens only within one visit. Otherwise it starts GetCreatives
        /// with creativeState as the client data. False means the request itself threw; errors in
        /// the callback are handled there.
        /// </summary>
        private bool LoadCreatives(CreativeState creativeState)
        {
            try
            {
                if (State.Contains("MyGreetings-Creatives"))
                {
                    _creatives = State["MyGreetings-Creatives"] as ICreative[];

                    FireCreativesLoaded();
                }
                else
                {
                    _content.GetCreatives(null, creativeState, _customerAssetsFolder,
                              CreativeResolution.Screen,
                  LoadCreativesCB);
                }

                return true;
            }
            catch (Exception ex)
            {
                _logger.LogErr("LoadCreatives - Failed to Load Creatives" + ex);
                return false;
            }
            
        }

        /// <summary>
        /// Compares each fixed hole location of creative 0 with the current page's nodes, in order,
        /// and stops at the first mismatch. A page with fewer nodes than the new holes throws;
        /// LoadCreativesCB catches that.
        /// </summary>
        private bool SameProductAttributes()
        {
            bool ret = true;
            ICreative creative = _creatives[0];
            for (int x = 0; x < creative.NumFixedImageHoles; x++)
            {
                MGCHelper.NodeInfo theNode = new MGCHelper.NodeInfo();
                theNode.textAttributes = null;
                MGCHelper.ImageAttributes ia = new MGCHelper.ImageAttributes();
                theNode.nodeType = MGCHelper.NodeType.FixedImage;
                theNode.userFilled = false;

                KImaging.Common.Roi roiHolder;
                RectangleF roi;

                // read the image hole
                roiHolder = creative.ImageHoleRoi(x);
                roi = new RectangleF((float)roiHolder.XLoc, (float)roiHolder.YLoc, (float)roiHolder.Width, (float)roiHolder.Height);
                ia.Location = roi;
                theNode.imageAttributes = ia;

                if(!_pages[CurrentProductIndex]._nodes[x].imageAttributes.Location.Equals(ia.Location))
                {
                    ret = false;
                    break;
                }
            }
            return ret;
        }
        /// <summary>
        /// Rebuilds the current page's nodes from the creatives. Image-hole nodes come first, in
        /// hole order, so _nodes[holeIndex] addresses a hole directly. Text nodes follow, then the
        /// page size and background path. Each loop pass writes the same current page, and the text
        /// nodes always come from CurrentCreative.
        /// </summary>
        private void SetProductAttributes()
        {
            int index = 0;
            foreach (ICreative creative in _creatives)
            {
                List<MGCHelper.NodeInfo> nodes = new List<MGCHelper.NodeInfo>();
                _pages[CurrentProductIndex]._nodes = nodes;

                

                for (int x = 0; x < creative.NumFixedImageHoles; x++)
                {
                    MGCHelper.NodeInfo theNode = new MGCHelper.NodeInfo();
                    theNode.textAttributes = null;
                    MGCHelper.ImageAttributes ia = new MGCHelper.ImageAttributes();
                    theNode.nodeType = MGCHelper.NodeType.FixedImage;
                    theNode.userFilled = false;

                    KImaging.Common.Roi roiHolder;
                    RectangleF roi;

                    // read the image hole
                    roiHolder = creative.ImageHoleRoi(x);
                    roi = new RectangleF((float)roiHolder.XLoc, (float)roiHolder.YLoc, (float)roiHolder.Width, (float)roiHolder.Height);
                    ia.Location = roi;
                    theNode.imageAttributes = ia;

                    _pages[CurrentProductIndex]._nodes.Add(theNode);

                }


                for (int x = 0; x < CurrentCreative.NumTextHoles; x++)
                {
                    ITextHoleAttrs tha = CurrentCreative.TextHoleAttrs(x);
                    // Text holes with no suggested text get no node, so the count of text nodes
                    // can be smaller than NumTextHoles.
                    if (tha.SuggestedText.Length > 0)
                    {
                        bool empty = false;
                        int count = 0;
                        // Counts space characters only; for example, "   " has a length and count
                        // of 3, so it is treated as empty. Tabs or other whitespace make the text
                        // non-empty.
                        for (int i=0; i<tha.SuggestedText.Length; i++)
                        {
                            char t = ' ';
                            char cc = tha.SuggestedText[i];
                            if(cc == t)
                            {
                                count++;
                            }
                        }
                        if(count == tha.SuggestedText.Length)
                        {
                            empty = true;
                        }
                        MGCHelper.NodeInfo newText = new MGCHelper.NodeInfo();
                        newText.imageAttributes = null;
                        MGCHelper.TextAttributes newAttributes = new MGCHelper.TextAttributes();
                        newText.nodeType = MGCHelper.NodeType.Text;
                        newText.userFilled = false;

                        KImaging.Common.Roi roiHolder = tha.RegionOfInterest;

                        RectangleF roi = new RectangleF((float)roiHolder.XLoc, (float)roiHolder.YLoc, (float)roiHolder.Width, (float)roiHolder.Height);
                        newAttributes.Location = roi;
                        newAttributes.Font = tha.Font;
                        newAttributes.FontColor = tha.FontColor;
                        newAttributes.FontColorReadonly = tha.FontColorReadonly;
                        newAttributes.FontReadonly = tha.FontReadonly;
                        newAttributes.FontSize = tha.FontSize;
                        newAttributes.Bold = tha.Bold;
                        newAttributes.Italic = tha.Italic;
                        newAttributes.HorzAlignment = tha.HorzAlignment;
                        newAttributes.VertAlignment = tha.VertAlignment;

                        // Fix for TR 21033: No composed text appear on Greeting Card product. 
                        // This insures text is not 0
                        if (newAttributes.FontSize == 0)
                        {
                            // A zero font size would render no text, so _defaultFontSize of 10 is
                            // used instead.
                            newAttributes.FontSize = _defaultFontSize;
                            _logger.LogWarn("LoadCreativesCB - Creative FontSize = 0. Using Default size of " + _defaultFontSize);
                        }
                        newAttributes.FontSizeReadonly = tha.FontSizeReadonly;
                        newAttributes.Justification = tha.Justification;
                        newAttributes.JustificationReadonly = tha.JustificationReadonly;
                        newAttributes.PositionReadonly = tha.PositionReadonly;
                        newAttributes.SuggestedText = tha.SuggestedText;
                        if (empty == true)
                        {
                            newAttributes.SuggestedText = _defaultText;
                        }
                        newAttributes.SuggestedTextIsAppendable = tha.SuggestedTextIsAppendable;
                        newAttributes.SuggestedTextIsSampleTextOnly = tha.SuggestedTextIsSampleTextOnly;
                        newAttributes.SuggestedTextReadonly = tha.SuggestedTextReadonly;

                        newAttributes.Moved = false;
                        newAttributes.EditMoved = false;

                        // OriginalLocation keeps the creative's placement so a moved text box can
                        // later be compared with or reset to it.
                        newAttributes.OriginalLocation = roi;

                        newText.textAttributes = newAttributes;
                        _pages[CurrentProductIndex]._nodes.Add(newText);
                    }
                }
                _pages[CurrentProductIndex]._pageWidthInInches = creative.Width;
                _pages[CurrentProductIndex]._pageHeightInInches = creative.Height;
                _pages[CurrentProductIndex]._backgroundFilename = creative.BackgroundImagePath;

                index++;
            }

        }

        /// <summary>
        /// Handles the GetCreatives result according to the CreativeState passed in the client
        /// data. A null result or any failure leaves _creatives null and is logged. The finally
        /// block always raises CreativesLoaded, so the view must check CurrentCreative for null.
        /// </summary>
        private void LoadCreativesCB(string cookie, object ClientData, RetailPlatform.ContentAccessor.ContentAccessorError err, ICreative[] creatives)
        {
            _creatives = null;
            try
            {
                if (creatives == null)
                {
                    throw new Exception("LoadCreativesCB - unexpected Failed to load creatives. Content Server returned null creatives. Creative Category Path: ");
                }
                _creatives = creatives;
                CreativeState cs = (CreativeState)ClientData;

                switch (cs)
                {
                    case CreativeState.Initial:
                        // this is the default case that will fill our page with
                        // what we get back from the content server
                        if (_currentBatch.NumberOfSources > 0)
                        {
                            CreateProducts(-1);
                        }
                        SetProductAttributes();
        
                        break;

                    case CreativeState.NewLayout:
                        // different product, delete all, replace with what content sends us back
                        ChangeSocialPrintProduct();
                        break;
                    // A theme change keeps the pictures when the hole geometry is unchanged and
                    // only swaps the creative content. Otherwise a new page is appended and the
                    // old page stays.
                    case CreativeState.Same:
                        if (SameProductAttributes())
                        {
                            ChangeSocialPrintProductTheme();
                        }
                        else
                        {
                            if (_currentBatch.NumberOfSources > 0)
                            {
                                CreateProducts(-1);
                            }
                            SetProductAttributes();        
                        }
                        break;
                }
            
            }
            catch (Exception ex)
            {
                _creatives = null;
                _logger.LogErr("LoadCreativesCB - Failed to load creatives" + ex);
            }
            finally
            {
                FireCreativesLoaded();
            }
        }

        /// <summary>
        /// Reads the layered composite, removes the first layer named "Caption" plus the index
        /// (index 0 matches "Caption0") and writes the composite back. Every layer's client object
        /// must be a NodeInfo with text attributes.
        /// </summary>
        private void RemoveExistingTextCaptionLayer(int index)
        {
            
            IEditImage editImage = CurrentProductInfo as IEditImage;

            LayeredCompositeHelper editHelper = editImage.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
            ILayeredComposite layeredComposite = (editHelper != null) ? editHelper.LayeredComposite : null;
            // The edit is closed right after reading and reopened for the write-back below.
            editImage.EndEdit(true);

            for(int i=0; i< layeredComposite.LayeredObjectCount; i++)
            {
                ILayeredObject layeredObject = layeredComposite.GetLayeredObject(i);
                MGCHelper.NodeInfo ni = (MGCHelper.NodeInfo)(layeredObject.ClientObj);
                if (ni.textAttributes.Name.Equals("Caption" + index.ToString()))
                {
                    layeredComposite.RemoveLayeredObject(i);
                    break;
                }
            }


            editHelper = editImage.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
            editHelper.LayeredComposite = layeredComposite;
            editImage.EndEdit(true);
        }

        /// <summary>
        /// Drops a trailing link that starts with the fixed prefix when nothing but non-whitespace
        /// follows it. Literal backslash sequences are then turned into real line breaks. Null or
        /// empty captions are returned unchanged.
        /// </summary>
        private string ProcessCaption(string caption)
        {
            string ret = caption;

            if (!String.IsNullOrEmpty(caption))
            {
                int indexOfInstUrl = caption.IndexOf("http://instagr.am/");
                if (indexOfInstUrl >= 0)
                {
                    bool containsWhitespace = false;
                    // Any whitespace after the prefix means more text follows the link, so the
                    // caption is kept whole.
                    for (int i = indexOfInstUrl; i < caption.Length; ++i)
                    {
                        if (Char.IsWhiteSpace(caption[i]))
                        {
                            containsWhitespace = true;
                            break;
                        }
                    }

                    if (!containsWhitespace)
                    {
                        ret = caption.Substring(0, indexOfInstUrl);
                    }
                }

                if (!String.IsNullOrEmpty(ret))
                {
                    // The two-character sequence for carriage return plus newline is replaced
                    // first; done the other way, the newline half would be converted alone and
                    // leave a literal backslash-r behind.
                    if (ret.Contains("\\r\\n"))
                    {
                        ret = ret.Replace("\\r\\n", Environment.NewLine);
                    }
                    if (ret.Contains("\\n"))
                    {
                        ret = ret.Replace("\\n", "\n");
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Adds one caption layer per text node on the current page, using the processed caption,
        /// the node's font, color, alignment and box. Each layer is written back to the product as
        /// it is added. Node names are set to Caption0, Caption1 and so on, which
        /// RemoveExistingTextCaptionLayer matches.
        /// </summary>
        private void PrepSocialPrint(string caption)
        {
            IEditImage editImage = CurrentProductInfo as IEditImage;

            LayeredCompositeHelper editHelper = editImage.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
            ILayeredComposite layeredComposite = (editHelper != null) ? editHelper.LayeredComposite : null;
            editImage.EndEdit(true);

            CreativePageInfo pageInfo = _pages[CurrentProductIndex];

            int captionIndex = 0;
            foreach (MGCHelper.NodeInfo nodeInfo in pageInfo.TextNodes) // social print only has one
            {
                string theText = ProcessCaption(caption);
                nodeInfo.textAttributes.Name = "Caption"+captionIndex.ToString();
                captionIndex++;
                Color color = Color.FromArgb(255,255,255);
                if (nodeInfo.textAttributes.FontColor.Length == 3)
                {
                    // FontColor holds fractions from 0 to 1; for example, 0.5 gives 127. Without
                    // exactly three entries the text stays white.
                    int red = (int)(nodeInfo.textAttributes.FontColor[0] * 255);
                    int green = (int)(nodeInfo.textAttributes.FontColor[1] * 255);
                    int blue = (int)(nodeInfo.textAttributes.FontColor[2] * 255);
                    color = Color.FromArgb(red,green,blue);
                }
                string font = nodeInfo.textAttributes.Font;
                TextJustification justification = nodeInfo.textAttributes.Justification;
                // not using position limited mode cannot set max composed width and height as we don't know about LocationLimitMode Roi at this time
                double fontSize = nodeInfo.textAttributes.FontSize;

                // Fix for TR 21033: No composed text appear on Greeting Card product. 
                // This insures text is not 0
                if (fontSize == 0)
                {
                    fontSize = _defaultFontSize;
                    _logger.LogWarn("LoadCreativesCB - Creative FontSize = 0. Using Default size of " + _defaultFontSize);
                }
                LayeredText newText = new LayeredText(theText, color, font, justification,false,false,false);
                newText.UseFixedTextSize = true;
                newText.SetMaxComposedWidthAndHeight(nodeInfo.textAttributes.Location.Width, nodeInfo.textAttributes.Location.Height);
                // Font points are converted against the creative's size, so the same size looks
                // alike on any page dimension.
                newText.TextSize = newText.ConvertToTextSize((int)fontSize, CurrentCreative.Width, CurrentCreative.Height);

                newText.ClientObj = nodeInfo;
                // Sample-only suggested text is cleared so the caption replaces it instead of
                // showing next to it.
                if (nodeInfo.textAttributes.SuggestedTextIsSampleTextOnly)
                {
                    nodeInfo.textAttributes.SuggestedTextIsSampleTextOnly = false;
                    newText.EnableSuggestedText = false;
                    nodeInfo.textAttributes.SuggestedText = "";
                }

                // Alignments not matched below keep the defaults of centre and middle.
                LayeredTextHorizontalAlignment horzAlignment = LayeredTextHorizontalAlignment.Center;
                LayeredTextVerticalAlignment vertAlignment = LayeredTextVerticalAlignment.Middle;

                switch (nodeInfo.textAttributes.HorzAlignment)
                {
                    case KImaging.ImageObjects.TextBoxTextHorizontalAlignment.AlignLeft:
                        horzAlignment = LayeredTextHorizontalAlignment.Left;
                        break;
                    case KImaging.ImageObjects.TextBoxTextHorizontalAlignment.AlignCenter:
                        horzAlignment = LayeredTextHorizontalAlignment.Center;
                        break;
                    case KImaging.ImageObjects.TextBoxTextHorizontalAlignment.AlignRight:
                        horzAlignment = LayeredTextHorizontalAlignment.Right;
                        break;
                }

                switch (nodeInfo.textAttributes.VertAlignment)
                {
                    case KImaging.ImageObjects.TextBoxTextVerticalAlignment.AlignBottom:
                        vertAlignment = LayeredTextVerticalAlignment.Bottom;
                        break;
                    case KImaging.ImageObjects.TextBoxTextVerticalAlignment.AlignCenter:
                        vertAlignment = LayeredTextVerticalAlignment.Middle;
                        break;
                    case KImaging.ImageObjects.TextBoxTextVerticalAlignment.AlignTop:
                        vertAlignment = LayeredTextVerticalAlignment.Top;
                        break;
                }

                Roi roi = new Roi(nodeInfo.textAttributes.Location.X, nodeInfo.textAttributes.Location.Y,
                            nodeInfo.textAttributes.Location.Width, nodeInfo.textAttributes.Location.Height);
                newText.SetTextAlignment(roi, horzAlignment, vertAlignment);
                layeredComposite.AddLayeredObject(newText);
                editHelper = editImage.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                editHelper.LayeredComposite = layeredComposite;
                editImage.EndEdit(true);
                // TextCaption is taken after the composite is written, from the text the layer
                // actually displays.
                newText.TextCaption = newText.DisplayedCaption;
            }
        }

        public ICreative CurrentCreative
        {
            get
            {
                if (_creatives != null)
                {
                    return _creatives[0];
                }
                else
                {
                    return null;
                }
            }
        }

        public int CurrentLayer
        {
            get
            {
                return _layer;
            }

            set
            {
                _layer = value;
            }
        }


        public TextJustification Justification2
        {
            get;
            set;
        }

        public Color CurrentColor
        {
            get;
            set;
        }

        public string CurrentFont
        {
            get;
            set;
        }


        /// <summary>
        /// Any failure, such as null _pages or an index out of range, is reported as 0 holes.
        /// </summary>
        public int FixedImageHolesOnCurrentPage
        {
            get
            {
                try
                {
                    return _pages[CurrentProductIndex].FixedImageNodes.Count;
                }
                catch (System.Exception)
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Builds the rectangle left after the text edit's margins. X and Y come from two margins,
        /// and Width and Height are 1 minus the start minus the opposite margin; for example, X 0.1
        /// and a right margin of 0.05 give a width of 0.85. The edit is ended without commit, so
        /// nothing changes.
        /// </summary>
        public RectangleF LocationLimitModeROI
        {
            get
            {
                RectangleF r = new RectangleF(0,0,1,1);
 
                IEditImage editImage = CurrentProductInfo as IEditImage;
                IEditFormHelper editHelper = editImage.BeginEdit(EditNames.TextName, true);
                r.X = (float)((KImaging.EditHelpers.TextHelper)editHelper).MarginSizeTop;
                r.Y = (float)((KImaging.EditHelpers.TextHelper)editHelper).MarginSizeLeft;
                r.Width = 1 - r.X - (float)((KImaging.EditHelpers.TextHelper)editHelper).MarginSizeRight;
                r.Height = 1 - r.Y - (float)((KImaging.EditHelpers.TextHelper)editHelper).MarginSizeBottom;
                editImage.EndEdit(false);

                return r;
            }
        }

        /// <summary>
        /// Renders the product with the active hole highlighted. It stores that image as the page
        /// background, so RequestPage treats the background as rendered, and raises
        /// PagePreviewReady with the image.
        /// </summary>
        public virtual void GetPreviewWithActiveHole()
        {
            int h = ActiveImageHole;
            IProductInfo9 info = GetMyProductInfo();
            Image img = info.GetPreviewImageWithHole(h, _previewMaxDim);

            CreativePageInfo creativePageInfo = _pages[CurrentProductIndex];
            creativePageInfo._background = img;

            FirePagePreviewWithActiveHoleReady(creativePageInfo, h, true, img);
        }

        public virtual IProductInfo9 GetMyProductInfo()
        {
            return CurrentProduct.RenderProduct() as IProductInfo9;
        }

        public void GetPreview()
        {
            CreativePageInfo creativePageInfo = _pages[CurrentProductIndex];

            RequestPage(creativePageInfo, PREVIEW_SUFFIX);
        }

        /// <summary>
        /// If every picture and the background are already rendered, it relinks the cached bitmaps
        /// and, for previews, raises PagePreviewReady at once. Otherwise it queues one request per
        /// missing picture and one for a missing background; PreviewRenderDone collects the
        /// results. Other render types get no completion handler.
        /// </summary>
        protected void RequestPage(CreativePageInfo CreativePageInfo, string renderType)
        {
            // if the image and all the text is already rendered, just call PagePreviewReady
            if (CreativePageInfo.NumberPicturesRendered(_renderedImages)
                            == CreativePageInfo._pictures.Count &&
                        CreativePageInfo.BackgroundRendered)
            {
                CreativePageInfo.UpdatePictureReferences(_renderedImages);


                if (renderType == PREVIEW_SUFFIX)
                {
                    FirePagePreviewReady(CreativePageInfo);
                }
            }
            else
            {
                if (renderType == PREVIEW_SUFFIX)
                {
                    // Every preview request shares this name, so deleting it first drops stale
                    // requests from an earlier page.
                    string tempstring = State["application-name"].ToString() + renderType;
                    RenderThread.Queue.Delete(tempstring);
                }

                try
                {
                    MyCreativePageRenderRequest renderReq = null;
                    RenderRequest.RenderDoneHandler happyCBhandler = null;
                    if (renderType == PREVIEW_SUFFIX)
                    {
                        happyCBhandler = new RenderRequest.RenderDoneHandler(PreviewRenderDone);
                    }


                    for (int j = 0; j < CreativePageInfo._pictures.Count; j++)
                    {
                        if (!CreativePageInfo.IsPictureRendered(j, _renderedImages))
                        {
                            IProductItem item = _mike.ConvertProductItemID(CreativePageInfo._pictures[j].TheProductItemIdentifier);
                            renderReq = CreateRenderRequest(item.RenderProductItem(),
                                happyCBhandler, 0, j, CreativePageInfo, renderType);



                            RenderThread.Queue.Add(renderReq);
                        }
                    }

                    IRenderable renderable2 = null;

                    if (CreativePageInfo._background == null)
                    {
                        renderable2 = CreateRenderableForBackground(CreativePageInfo._backgroundFilename);
                        renderReq = CreateRenderRequest(renderable2, happyCBhandler,
                            0, -1, CreativePageInfo, renderType);
                        RenderThread.Queue.Add(renderReq);
                    }
                }
                catch (System.Exception ex)
                {
                    _logger.LogErr("Exception in RequestPage(): " + ex.ToString());
                }

            }
        }

        // This event is generated when the render request is posted as completed.
        // This means that the requester can be notified of the completion of their request without
        // polling or blocking.
        protected void PreviewRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
        {
            // Detaches itself, stores the result and raises PagePreviewReady once the page is
            // complete. A failed render becomes a 1x1 placeholder. ImageIndex -1 marks the
            // background. A result that arrives when a value already exists is disposed, so each
            // bitmap has one owner.
            MyCreativePageRenderRequest request = req as MyCreativePageRenderRequest;
            if (request == null)
            {
                return;
            }

            // Each request gets its handler once; detaching avoids a second call for the same
            // request.
            request.OnRenderDone -= new RenderRequest.RenderDoneHandler(PreviewRenderDone);


            Image img;
            if (renderInfo.Status == RenderRequest.RenderState.Completed)
            {
                img = renderInfo.RenderedImage;
            }
            else
            {
                img = new Bitmap(1, 1);
            }

            CreativePageInfo CreativePageInfo = request.CreativePage;
            if (request.ImageIndex == -1)
            {
                if (CreativePageInfo._background == null)
                {
                    CreativePageInfo._background = img;
                }
                else
                {
                    img.Dispose();
                }
            }
            else
            {
                // Pictures are keyed by item ID string, the same key RequestPage checks, so a
                // picture shared between pages renders only once.
                string theKey = CreativePageInfo._pictures[request.ImageIndex].TheProductItemIdentifier.ItemID.ToString();

                if (!_renderedImages.ContainsKey(theKey))
                {
                    _renderedImages[theKey] = img;
                }
                else
                {
                    img.Dispose();
                }
            }


            if (CreativePageInfo.NumberPicturesRendered(_renderedImages)
                == CreativePageInfo._pictures.Count && CreativePageInfo.BackgroundRendered)
            {
                CreativePageInfo.UpdatePictureReferences(_renderedImages);

                FirePagePreviewReady(CreativePageInfo);
            }
        }

        /// <summary>
        /// Wraps the background file path as a file image source that the render queue can process
        /// like a photo.
        /// </summary>
        protected IRenderable CreateRenderableForBackground(string filename)
        {
            // first create a source out of the file name

            ImageSource tmpSource = new FileImageSource();
            tmpSource.OriginalFileName = filename;

            tmpSource.MediaObj = new InputMedia();
            tmpSource.MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";

            return tmpSource;
        }

        /// <summary>
        /// The request name is the application name plus renderType, which RequestPage uses to
        /// delete stale previews. Crop edits are excluded so whole images render at _previewMaxDim;
        /// pageIndex is always 0 from RequestPage.
        /// </summary>
        protected MyCreativePageRenderRequest CreateRenderRequest(IRenderable renderable,
                    RenderRequest.RenderDoneHandler renderDoneHander, int pageIndex, int imageIndex,
                    CreativePageInfo CreativePageInfo, string renderType)
        {
            return new MyCreativePageRenderRequest(State["application-name"].ToString() + renderType,
                        renderable,
                        renderDoneHander,
                        (uint)_previewMaxDim)
                        {
                            InputRes = KImaging.Common.ImageSize.Optimal,
                            EditExclusions = KImaging.Common.EditNames.CropName + "," + KImaging.Common.EditNames.ProductInputCropName,
                            CreativePageIndex = pageIndex,
                            ImageIndex = imageIndex,
                            CreativePage = CreativePageInfo
                        };
        }

        /// <summary>
        /// True without a current product or when the hole's node has no PictureInfo. Any exception
        /// yields false, whereas ActiveImageHoleEmpty yields true in the same case.
        /// </summary>
        public bool ImageHoleEmpty(int imageHole)
        {
            try
            {
                if (CurrentProduct == null)
                {
                    return true;
                }
                else
                {
                    if (_pages[CurrentProductIndex]._nodes[imageHole].imageAttributes.PictureInfo == null)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (System.Exception)
            {
                _logger.LogWarn("no image attributes to check");
                return false;
            }

        }
        public virtual IProductItem[] GetMyProductItems()
        {
            return CurrentProduct.GetProductItems();
        }

        /// <summary>
        /// Counts the items in the current product; a missing product gives 0.
        /// </summary>
        public virtual int GetMyNumberOfPicturesOnCurrentPage()
        {
            try
            {
                IProductItem[] photoItems = null;
                photoItems = CurrentProduct.GetProductItems();
                return photoItems.Length;
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Sets the destination and the spec file of creative creativeIndex on the new product; the
        /// base version ignores pig.
        /// </summary>
        public virtual void MyProductSetup(IProductInstance _prodInstance, ICreative[] creative,
                                    string _productDestination, IProductInfo5 pig,
                                    int creativeIndex)
        {
            _prodInstance.ProductDestination = _productDestination;
            _prodInstance.SetSpecFileName(creative[creativeIndex].SpecFileName, false);
        }


        /// <summary>
        /// Same render as GetImageInActiveHole, but for any hole and bounded by _maxDimension
        /// instead of the preview size.
        /// </summary>
        public Image GetImageInHole(int holeIndex)
        {
            Image img = null;

            RenderRequest renderRequest = new RenderRequest("FormBorderCompositionICEController+activeholeimage",
                GetRenderable(CurrentProductIndex, holeIndex), null, (uint)_maxDimension);
            renderRequest.InputRes = RetailPlatform.Imaging.Common.ImageSize.Optimal;
            renderRequest.Priority = 0;
            renderRequest.EditExclusions = RetailPlatform.Imaging.Common.EditNames.CropName + "," + RetailPlatform.Imaging.Common.EditNames.ProductInputCropName;

            RetailPlatform.Imaging.ImageObjects.RenderThread.Queue.AddAndWait(renderRequest, out img);


            return img;
        }

        /// <summary>
        /// Unlike NumberOfThumbnails, this throws when there is no item batch.
        /// </summary>
        public virtual int NumberOfSelectableThumbnails
        {
            get
            {
                return _currentItemBatch.NumberOfSelectableProducts; 
            }
        }
        public int NumberOfThumbnails
        {
            get
            {
                if (_currentItemBatch == null)
                    return 0;
                else
                    return _currentItemBatch.Count;
                
            }
        }

        public virtual void RecoverFromMediaRemoved()
        {            
        }



        #endregion

        #endregion

        #endregion


        #region KioskStateMachine Interface


        public int PageSize
        {
            set
            {
                _thumbsPerPage = value;
            }
        }

        /// <summary>
        /// Thumbnail ids are 1-based; index 0 shows as "1".
        /// </summary>
        public string GetThumbnailID(int index)
        {
            return (index + 1).ToString();
        }
        /// <summary>
        /// How many holes currently use thumbnail index, read from the tally; it is 0 when the
        /// thumbnail is unused or there are no thumbnails.
        /// </summary>
        public int GetThumbnailQuantity(int index)
        {
            if(NumberOfThumbnails == 0)
            {
                return 0;
            }
            int quantity = 0;
            if (_productItemTally.ContainsKey(_currentItemBatch[index].Identifier))
            {
                quantity = (int)_productItemTally[_currentItemBatch[index].Identifier];
            }
            return quantity;
        }

        public int ActiveImageHole
        {
            get
            {
                return _activeImageHole;
            }

            set
            {
                _activeImageHole = value;
            }
        }

        public int PreviousActiveImageHole
        {
            get
            {
                return _previousActiveImageHole;
            }

            set
            {
                _previousActiveImageHole = value;
            }
        }

        /// <summary>
        /// True when there is no product, the active hole's node has no PictureInfo, or the lookup
        /// fails.
        /// </summary>
        public bool ActiveImageHoleEmpty
        {
            get
            {
                try
                {
                    if (CurrentProduct == null)
                    {
                        return true;
                    }
                    else
                    {
                        return (null == _pages[CurrentProductIndex]._nodes[_activeImageHole].imageAttributes.PictureInfo);
                    }
                }
                catch (System.Exception)
                {
                    return true;
                }

            }
        }

        /// <summary>
        /// Records the selected cell. When the current page is full, with as many items as holes
        /// and at least one, it first starts a new page so the caller can place the picture there.
        /// The picture itself is not added here.
        /// </summary>
        public virtual void ImageSelected(int imageIndex)
        {
            State["BorderPrintSelectedCell"] = imageIndex;

            lock (this)
            {
                if (GetMyNumberOfPicturesOnCurrentPage() == FixedImageHolesOnCurrentPage &&
                                    GetMyNumberOfPicturesOnCurrentPage() > 0)
                {
                    AddNewProduct();
                }
            }
        }

        /// <summary>
        /// The larger side becomes _previewMaxDim; 800x600 gives 800, and equal sides take the
        /// height.
        /// </summary>
        public Size PreviewSize
        {
            set
            {
                _previewSize = value;
                if (_previewSize.Width > _previewSize.Height)
                {
                    _previewMaxDim = _previewSize.Width;
                }
                else
                {
                    _previewMaxDim = _previewSize.Height;
                }
            }
        }


        public bool HasCreativeSet
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Decrements the tally for every item in prod. Items must carry
        /// OriginalProductItemIdentifier, which CreateNewItem sets.
        /// </summary>
        private void RemoveTallyItemForPicture(IProductInstance prod)
        {
            for (int x = 0; x < prod.NumberOfItemsInProduct; x++)
            {
                // remove original identifier
                IProductItem item = prod[x];
                ProductItemIdentifier originalIdentifier = item.ClientData["OriginalProductItemIdentifier"] as ProductItemIdentifier;
                int instanceCount = 0;
                if (_productItemTally.ContainsKey(originalIdentifier))
                {
                    instanceCount = (int)_productItemTally[originalIdentifier];
                }
                instanceCount--;
                _productItemTally[originalIdentifier] = instanceCount;
            }
        }

        /// <summary>
        /// Replaces the current page with one built from new creatives. The new page is inserted at
        /// the old index, the first min(holes, old pictures) items move across, and the old page is
        /// deleted from the lists and from MIKE. Example: three pictures into a two-hole layout
        /// keeps the first two; the third loses its tally count and leaves both products.
        /// </summary>
        protected bool ChangeSocialPrintProduct()
        {
            bool ret = false;
            string productId = (string)State["Creative-ProductID"];
            IProductInstance oldProductInstance = CurrentProduct;
            int oldIndex = CurrentProductIndex;
            CreativePageInfo oldCreativePageInfo = _pages[CurrentProductIndex];

            int oldPics = oldProductInstance.NumberOfItemsInProduct;

            // Inserting at oldIndex pushes the old product and page to oldIndex + 1 while
            // CurrentProductIndex points at the new one.
            CreateProducts(oldIndex);

            SetProductAttributes();
            
            int keepThesePics = 0;
            int holes = _creatives[0].NumFixedImageHoles;
            if(holes < oldPics)
            {
                keepThesePics = holes;
            }
            else
            {
                keepThesePics = oldPics;
            }
            
            _activeImageHole = 0;
            // All old items are uncounted first; AddPictureToPage counts the kept ones again.
            RemoveTallyItemForPicture(oldProductInstance);
            for (int i = 0; i < keepThesePics; i++)
            {
                CurrentProduct[i] = oldProductInstance[i];
                AddPictureToPage(CurrentProduct[i], i);
            }
            
            // The old product's slots are cleared before it is deleted, so deleting it does not
            // affect the moved items.
            for (int j = 0; j < oldPics; j++)
            {
                oldProductInstance[j] = null;
            }

            CurrentProduct.Quantity = oldProductInstance.Quantity;
            try
            {
                _pages.Remove(oldCreativePageInfo);
                _product.Remove(oldProductInstance);
                // Removing the old entries shifts later ones down, so the index is set back to the
                // new page's position.
                CurrentProductIndex = oldIndex;
                _mike.RemoveProduct(oldProductInstance);
                _mike.DeleteProduct(oldProductInstance);
            }
            catch (System.Exception)
            {
                _logger.LogErr("could not delete a product from Mike .  Not sure if this is an error");
            }
            ret = true;

            _currentProductChanged = true;

            return ret;
        }


        /// <summary>
        /// Swaps the current product's creative content for the theme stored under
        /// SocialPrintsCreativeProduct and updates its spec file. Items and page nodes stay as they
        /// are. That State key must be present.
        /// </summary>
        protected void ChangeSocialPrintProductTheme()
        {
            CreativeContent content = new CreativeContent();


            IContent currentProduct = null;

            if (State.Contains("SocialPrintsCreativeProduct"))
            {
                currentProduct = State["SocialPrintsCreativeProduct"] as IContent;
            }
            content.CreativeIdentifier = currentProduct.Id;
            content.CreativeCategory = "";

            content.Description = StringOrEmpty(currentProduct.Name);
            content.Vendor = StringOrEmpty(currentProduct.Vendor);
            content.Artist = StringOrEmpty(currentProduct.Designer);
            content.CreativeContentType = StringOrEmpty(currentProduct.Class);

            content.Quantity = 1;
            CreativeContent[] oldContents = _product[CurrentProductIndex].GetCreativeContentItems();

            if (oldContents != null)
            {
                for (int i = 0; i < oldContents.Length; i++)
                {
                    _product[CurrentProductIndex].RemoveCreativeContent(oldContents[i]);
                }
            }
            _product[CurrentProductIndex].AddCreativeContent(content);
            _currentCreativeContent = content;
            State["MyGreetings-prod-identifier"] = _product[CurrentProductIndex].Identifier.InstanceID;
            _product[CurrentProductIndex].SetSpecFileName(_creatives[0].SpecFileName, false);
            _currentProductChanged = true;
        }




        /// <summary>
        /// Appends an empty page with the current creatives and starts at hole 0.
        /// </summary>
        public void AddNewProduct()
        {
            ActiveImageHole = 0;
            CreateProducts(-1);
            SetProductAttributes();
        }

        /// <summary>
        /// Deletes each picture from the last hole to the first, then removes the page and product
        /// from the lists and from MIKE. If it was the only page, a fresh empty one is created and
        /// CreativesLoaded raised. Deleting the last of three pages moves the index from 2 to 1;
        /// deleting index 0 keeps index 0, now the next page.
        /// </summary>
        public void DeleteCurrentProduct()
        {
            if (_pages == null || CurrentProduct == null)
            {
                return;
            }
            int currentIndex = CurrentProductIndex;


            IProductInstance toBeDeletedProductInstance = CurrentProduct;
            CreativePageInfo creativePageInfo = _pages[CurrentProductIndex];
            int prodSize = 0;
            if (_product != null)
            {
                prodSize = _product.Count;
            }

            #region Delete Pictures From Product and remove from Mike
            int itemCount = CurrentProduct.NumberOfItemsInProduct;
            for (int i = itemCount; i > 0; i--)
            {
                int index = i - 1;
                DeletePictureFromPage(index, false);
            }


            for (int j = 0; j < itemCount; j++)
            {
                CurrentProduct[j] = null;
            }

            _pages.Remove(creativePageInfo);
            _product.Remove(toBeDeletedProductInstance);

            _mike.RemoveProduct(toBeDeletedProductInstance);
            _mike.DeleteProduct(toBeDeletedProductInstance);


            #endregion

            ActiveImageHole = 0;


            if (prodSize == 1)
            {
                CurrentProductIndex = 0;
                _product = null;
                AddNewProduct();
                FireCreativesLoaded();
            }
            else if (currentIndex == (prodSize - 1))
            {
                CurrentProductIndex -= 1;
                ResetProduct();
            }
            else
            {
                ResetProduct();
            }
        }

        /// <summary>
        /// Points the layout and theme selectors at the values recorded when the current page was
        /// created. _pages and _product must contain CurrentProductIndex.
        /// </summary>
        private void ResetProduct()
        {
            ActiveImageHole = 0;
            CurrentLayoutIndex = _pages[CurrentProductIndex].LayoutIndex;
            _currentThemeIndex = _pages[CurrentProductIndex].ThemeIndex;

            if (_product[(int)CurrentProductIndex][ActiveImageHole] != null)
            {
                IEditImage image = _product[CurrentProductIndex][ActiveImageHole].GetItemDataSupplier(ActiveImageHole) as IEditImage;
                ProductEdits peg = image as ProductEdits;
                Roi roi = peg.RegionOfInterest;
                RectangleF cropRoi = new RectangleF((float)roi.XLoc, (float)roi.YLoc, (float)roi.Width, (float)roi.Height);

            }
        }

        public virtual bool PreviousProduct()
        {
            if (CurrentProductIndex == 0)
            {
                return false;
            }

            CurrentProductIndex -= 1;
            ResetProduct();
            _currentProductChanged = true;
            return true;
        }



        /// <summary>
        /// Stops at the last page; for three pages, index 2 returns false.
        /// </summary>
        public virtual bool NextProduct()
        {
            if ((CurrentProductIndex + 1) == NumberOfProducts)
            {
                return false;
            }

            CurrentProductIndex += 1;
            ResetProduct();
            _currentProductChanged = true;
            return true;
        }

        public int NumberOfProducts
        {
            get
            {
                if (_product == null)
                    return 0;
                else
                    return _product.Count;
            }
        }

        public int ActiveProductIndex
        {
            get
            {
                return CurrentProductIndex;
            }
        }

        /// <summary>
        /// Also true for a page with no image holes, since GetNextEmptyImageHole then finds
        /// nothing.
        /// </summary>
        public bool AllImageHolesFilled
        {
            get
            {
                bool retval = false;

                if(GetNextEmptyImageHole() == -1)
                {
                    retval = true;
                }
                return retval;
            }
        }
        public virtual void SetNextEmptyHole()
        {
            int tmpImageHole = GetNextEmptyImageHole();
            if (tmpImageHole != -1)
            {
                _activeImageHole = tmpImageHole;
            }
        }

        /// <summary>
        /// Gives a product with quantity 0 a quantity of 1, then saves and leaves for device
        /// selection. The item batch is nulled before SaveState and its key removed, so the next
        /// entry rebuilds it.
        /// </summary>
        public virtual void ChangeDevice()
        {
            if (CurrentProduct == null)
            {
                return;
            }
            // the customer is abandoning thumb select on print it
            // so we need to make sure the products at least have a
            // quantity of one
            if (CurrentProduct != null)
            {
                if (CurrentProduct.Quantity == 0)
                {
                    CurrentProduct.Quantity = 1;
                }
                _currentItemBatch = null;
            }
            SaveState();
            State["SkipToThumbs"] = false;
            State["context-product-tally"] = _productItemTally;
            State.Remove("itembatch-information");
            State.Remove("fbc-currentPage");
            EndBorderEdits();

            _asyncQueueThreadEndEvent.Set();
            Navigate("changedevice");
        }
        /// <summary>
        /// Reads creative 0; throws while _creatives is null.
        /// </summary>
        public int NumberOfImageHoles
        {
            get
            {
                return _creatives[0].NumFixedImageHoles;
            }
        }

        /// <summary>
        /// Scales the normalized hole by the border image size, then centres it in the preview
        /// control. Example: preview 400x300, border 400x240, hole at (0.1, 0.2) sized 0.5x0.5
        /// gives X 40, Y 48 + 30 = 78, width 200, height 120.
        /// </summary>
        protected Rectangle GetHoleRectangle(int productIndex, int holeIndex)
        {
            double xLoc = _productDefinition[productIndex].GetImageHoleXLocation(holeIndex);
            double yLoc = _productDefinition[productIndex].GetImageHoleYLocation(holeIndex);
            double imageWidth = _productDefinition[productIndex].GetImageHoleCompositionWidth(holeIndex);
            double imageHeight = _productDefinition[productIndex].GetImageHoleCompositionHeight(holeIndex);
            Rectangle imageRectangle = new Rectangle(0, 0, 0, 0);
            imageRectangle.X = (int)(xLoc * _borderSizeArray[productIndex].Width);
            imageRectangle.Y = (int)(yLoc * _borderSizeArray[productIndex].Height);
            imageRectangle.Width = (int)(imageWidth * _borderSizeArray[productIndex].Width);
            imageRectangle.Height = (int)(imageHeight * _borderSizeArray[productIndex].Height);
         
            // Adjust for position of the preview image within the control since this method
            // is called from mouse event handlers (which point to the control surface, not
            // the image within it).
            imageRectangle.X += (_previewSize.Width - _borderSizeArray[productIndex].Width) / 2;
            imageRectangle.Y += (_previewSize.Height - _borderSizeArray[productIndex].Height) / 2;

            return imageRectangle;
        }


        /// <summary>
        /// Always uses product slot 0, the only slot CreateProducts allocates in the definition and
        /// size arrays.
        /// </summary>
        public Rectangle GetHoleRectangle(int holeIndex)
        {
            return GetHoleRectangle(0,holeIndex);
        }


        public bool ShouldPlayAudio
        {
            get
            {
                return _shouldPlayAudio;
            }
        }

        public bool ShouldPlayEditPanelAudio
        {
            get
            {
                return _shouldPlayEditPanelAudio;
            }
            set
            {
                _shouldPlayEditPanelAudio = value;
            }
        }

        /// <summary>
        /// Returns the item batch's source count when _currentBatch exists; otherwise it logs what
        /// is available and returns 0.
        /// </summary>
        public int NumberOfSources
        {
            get
            {
                if(_currentBatch != null)
                {
                    if (_currentItemBatch != null)
                    {
                        _logger.LogWarn("Current Item Batch, how many sources: " + _currentItemBatch.NumberOfSources +
                            "Image sources: " + _currentItemBatch.NumberOfImageSources + " And video: " + _currentItemBatch.NumberOfVideoSources);
                    }
                    return _currentItemBatch.NumberOfSources;
                }
                else
                {
                    _logger.LogWarn("NumberOfSources is returning null, _currentBatch is null");
                    if(_currentItemBatch != null)
                    {
                        _logger.LogWarn("Current Item Batch isn't null, maybe we should be using that?! Number of Image Sources" 
                                           + _currentItemBatch.NumberOfImageSources + " Number of Sources" 
                                           + _currentItemBatch.NumberOfSources);
                    }
                    else
                    {
                        _logger.LogWarn("Current Item Batch is null, we are in deep trouble no batches exist!");
                    }
                }
                return 0;
            }
        }


        /// <summary>
        /// Out-of-range indices give false, as does an item whose source is not a VideoSource.
        /// </summary>
        public virtual bool IsVideoSource(int index)
        {
            bool bReturnValue = false;

            if (index < _currentItemBatch.Count)
            {
                IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                if (item != null)
                {
                    bReturnValue = item.InputSource.Source is KImaging.ImageObjects.VideoSource;
                }
            }

            return bReturnValue;
        }

        /// <summary>
        /// Returns an empty string for a non-video item, an out-of-range index or any failure.
        /// </summary>
        protected virtual string VideoFormat(int index)
        {
            string retFormat = "";

            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                    if (item != null && item.InputSource.Source is KImaging.ImageObjects.VideoSource)
                    {
                        KImaging.ImageObjects.IVideoSource videoSource = item.InputSource.Source as KImaging.ImageObjects.IVideoSource;
                        if (videoSource != null)
                        {
                            retFormat = videoSource.Format;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("There was a problem setting the video format..." +
                    "return an empty string {0}", ex.ToString());
            }

            return retFormat;
        }

        protected virtual string VideoCodec(int index)
        {
            string retCodec = "";

            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                    if (item != null && item.InputSource.Source is KImaging.ImageObjects.VideoSource)
                    {
                        KImaging.ImageObjects.IVideoSource videoSource = item.InputSource.Source as KImaging.ImageObjects.IVideoSource;
                        if (videoSource != null)
                        {
                            retCodec = videoSource.Codec;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("There was a problem setting the video codec..." +
                    "return an empty string {0}", ex.ToString());
            }

            return retCodec;
        }

        public virtual bool IsVideoFrameExtractionSupported(int index)
        {
            bool bReturnValue = false;

            if (index < _currentItemBatch.Count)
            {
                IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                if (item != null)
                {
                    KImaging.ImageObjects.IVideoSource videoSource = item.InputSource.Source as KImaging.ImageObjects.IVideoSource;
                    if (videoSource != null && videoSource.FrameExtractionSupported)
                    {
                        bReturnValue = true;
                    }
                }
            }

            return bReturnValue;
        }

        public virtual bool IsVideoSelectable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Formats the duration as hh:mm:ss only when frame extraction is supported. Example: 1 h 2
        /// min 5 s gives "01:02:05". Whole days are dropped, since Hours runs from 0 to 23.
        /// </summary>
        public virtual string VideoTime(int index)
        {
            string retVideoTime = "";

            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                    if (item != null)
                    {
                        KImaging.ImageObjects.IVideoSource videoSource = item.InputSource.Source as KImaging.ImageObjects.IVideoSource;
                        if (videoSource != null && videoSource.FrameExtractionSupported)
                        {
                            TimeSpan videoTimeSpan = videoSource.Duration;
                            string formattedTime = String.Format("{0:00}:{1:00}:{2:00}", videoTimeSpan.Hours, videoTimeSpan.Minutes, videoTimeSpan.Seconds);
                            retVideoTime = formattedTime;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("VideoTime - exception : {0}\n{1}", ex.Message, ex.StackTrace);
            }

            return retVideoTime;
        }

        public virtual int InitialDisplayImageIndex
        {
            get
            {
                if (State.Contains("context-image-index"))
                {
                    return (int)State["context-image-index"];
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Unsupported videos show an alert and stay on this form. Otherwise a one-item batch
        /// holding the video, with selected index 0, and its thumbnail index are stored for the
        /// extraction screen. CreateRestoreBatchItemBatch merges the returned frames on re-entry.
        /// </summary>
        public virtual void ExtractVideoThumbnailClicked(int index)
        {
            if (IsVideoFrameExtractionSupported(index) == false)
            {
                string format = VideoFormat(index);
                string codec = VideoCodec(index);

                string message = MediaSupport.Instance.GetTextStringSubst("FormVideoExtraction.UnSupportedVideoFormat", new string[] { format, codec });

                _logger.LogWarn(
                   "Video format is unsupported: format - " + format +
                   ", codec - " + codec + " .");

                Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox msg = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();

                msg.TextColor = System.Drawing.Color.White;
                msg.LabelDatabaseKeys = "Common.OK";
                msg.ButtonDatabaseKeys = "Dialog.Button.OK";
                msg.MessageDatabaseKey = message;
                msg.BackgroundDatabaseKey = "Dialog.Background.Alert";

                msg.ShowDialog();
				return;
			}

            State["context-product-tally"] = _productItemTally;
            State["itembatch-information"] = _currentItemBatch;

            ItemBatchInformation itemBatchInfo = new ItemBatchInformation(State, _currentItemBatch[index]);
            itemBatchInfo.SelectedIndex = 0;
            State["context-itembatch-info"] = itemBatchInfo;
            State["context-image-index"] = index;

            _asyncQueueThreadEndEvent.Set();
            SaveState();
            Navigate("extractVideo");
        }

        /// <summary>
        /// Only items valid for output are checked; a video among them is marked unselectable in
        /// the batch but kept in it.
        /// </summary>
        protected virtual void MarkVideoSourceProductsUnSelectable()
        {
            for (int i = 0; i < _currentItemBatch.Count; ++i)
            {
                IProductItem item = _currentItemBatch.GetProductItem(i, 0);
                if (item != null && item.ItemIsValidForOutput)
                {
                    if (item.InputSource.Source is KImaging.ImageObjects.VideoSource)
                    {
                        _currentItemBatch.MarkItemUnselectable(i);
                    }
                }
            }
        }

        public bool CanZoomIn
        {
            get { return _canZoomIn; }
        }

        public bool CanZoomOut
        {
            get { return _canZoomOut; }
        }

        public bool CanMoveLeft
        {
            get { return _canMoveLeft; }
        }

        public bool CanMoveRight
        {
            get { return _canMoveRight; }
        }

        public bool CanMoveUp
        {
            get
            {
                return _canMoveUp;
            }
        }

        public bool CanMoveDown
        {
            get
            {
                return _canMoveDown;
            }
        }
        /// <summary>
        /// Creates a product and a matching page, appending both when index &lt; 0 or inserting
        /// them at index, and makes that the current product. The new product gets the first
        /// available destination, creative content from SocialPrintsCreativeProduct (which must be
        /// in State), quantity 1, the creative 0 spec and a fresh definition.
        /// </summary>
        protected virtual void CreateProducts(int index)
        {

            // We should only do this when we are first entering
            SetInitialProduct();

            _productIdentifier = (string)State["Creative-ProductID"];
            _baseProductIdentifier =  (string)State["CURRENTPRODUCTID"];
            // Both arrays are reallocated with one slot on every call, so their values always
            // describe a single product.
            _borderSizeArray = new System.Drawing.Size[1];
            _maxSize = new uint[1];

            string[] destinations;
            string mediaType = (string)State["media-type"];
            string applicationName = (string)State["application-name"];
            string defaultDestination = "";
            string destination = (string)State["Destination"];

            if (destination == null)
            {
                destination = "";
            }

            bool pickupDelivery = false;
            // Only this destination name requests pickup-delivery destinations.
            if (destination.Equals("BehindTheCounterThermal"))
            {
                pickupDelivery = true;
            }

            bool got1 =
                ProductSupportMgr.Mgr.GetProductDestinationsAvailable(_baseProductIdentifier,
                                                                mediaType,
                                                                pickupDelivery,
                                                                out destinations);

            // Only the first destination returned is used; with none, the product is created with
            // an empty destination.
            if (destinations != null && destinations.Length != 0)
            {
                // originally we got every destination (it was an array) but we agreed 
                // just the first one would be ok since we expect only one the majority of the time. 
                // we are hardcoding the first one for now.
                defaultDestination = destinations[0];
            }

            IProductInstance prodInst = _mike.CreateProduct(_productIdentifier, defaultDestination, mediaType, applicationName);

            if (_product == null)
            {
                _product = new List<IProductInstance>();
            }

            if (_pages == null)
            {
                _pages = new List<CreativePageInfo>();
            }
            if (index < 0)
            {
                _product.Add(prodInst);
            }
            else
            {
                _product.Insert(index,prodInst);
            }

            CreativePageInfo tempCreativePageInfo = new CreativePageInfo(0, _mike);
            tempCreativePageInfo.LayoutIndex = CurrentLayoutIndex;
            tempCreativePageInfo.ThemeIndex = _currentThemeIndex;
            if (index < 0)
            {
                _pages.Add(tempCreativePageInfo);
            }
            else
            {
                _pages.Insert(index, tempCreativePageInfo);
            }
            // An append makes the new last entry current; an insert makes index current.
            if (index < 0)
            {
                CurrentProductIndex = _product.Count - 1;
            }
            else
            {
                CurrentProductIndex = index;
            }
            prodInst.BaseProductID = _baseProductIdentifier;

            CreativeContent creativeContent = new CreativeContent();
            IContent currentProduct = null;
            
            if (State.Contains("SocialPrintsCreativeProduct"))
            {
                currentProduct = State["SocialPrintsCreativeProduct"] as IContent;
            }
            creativeContent.CreativeIdentifier = currentProduct.Id;
            creativeContent.CreativeCategory = "";

            creativeContent.Description = StringOrEmpty(currentProduct.Name);
            creativeContent.Vendor = StringOrEmpty(currentProduct.Vendor);
            creativeContent.Artist = StringOrEmpty(currentProduct.Designer);
            creativeContent.CreativeContentType = StringOrEmpty(currentProduct.Class);

            creativeContent.Quantity = 1;
            prodInst.AddCreativeContent(creativeContent);
            _currentCreativeContent = creativeContent;
            prodInst.Quantity = 1;

            State["MyGreetings-prod-identifier"] = prodInst.Identifier.InstanceID;


            // this only addes the product to the itinerary - downstream there are two
            // paradigms for hooking the product into the media e nabler system.
            // in the old way - we have to create the product and add it to the itinerary
            // under the covers insurepro was added
            _mike.AddProduct(CurrentProduct);
            CurrentProduct.Quantity = 1;

            // Needs _currentBatch, which RefreshCartTotals dereferences.
            RefreshCartTotals();


            IProductInfo5 pig = null;
            MyProductSetup(prodInst, _creatives, defaultDestination, pig, 0);

            _currentProductChanged = true;

            _productDefinition = new ProductDefinition[1];
            CreateProductDefinition(0);
            _destination = defaultDestination;
        }

        private string _destination = "";

        private string StringOrEmpty(string s)
        {
            if (s == null)
            {
                return "";
            }
            return s;
        }

        /// <summary>
        /// Always reads CurrentProduct, whatever the slot i it fills.
        /// </summary>
        protected void CreateProductDefinition(int i)
        {
            _productDefinition[i] = ProductInfo.GetDefinition(CurrentProduct.ProductID);
            CurrentProduct.RenderProduct();
        }

        /// <summary>
        /// Resets all six flags and clears those the normalized ROI blocks. Example ROI (0, 0.2, 1,
        /// 0.6): the max side 1 allows zoom in, XLoc 0 clears _canMoveRight, a right edge of 1
        /// clears _canMoveLeft, and a width of 1 clears _canZoomOut.
        /// </summary>
        protected void CheckContraints(Roi roi, int productIndex)
        
            {
                _canMoveDown = true;
                _canMoveUp = true;
                _canMoveLeft = true;
                _canMoveRight = true;
                _canZoomOut = true;
                _canZoomIn = true;

                double max = Math.Max(roi.Width, roi.Height);

                if (max <= _minCropSize)
                    _canZoomIn = false;
                if (roi.XLoc <= 0)
                    _canMoveRight = false;
                if (roi.XLoc + roi.Width >= 1)
                    _canMoveLeft = false;
                if (roi.YLoc <= 0)
                    _canMoveDown = false;
                if (roi.YLoc + roi.Height >= 1)
                    _canMoveUp = false;
                if (roi.Width == 1 || roi.Height == 1)
                    _canZoomOut = false;    
        }

        /// <summary>
        /// A null crop disables every move and zoom. Zoom in is judged in border pixels: border
        /// 400x300 with a crop of 0.5x0.5 gives 200 and 150, and 150 / 400 = 0.375, which is at or
        /// below 0.5, so zoom in is off. Zoom out stops only when the crop touches a top-left edge
        /// and is full along one side.
        /// </summary>
        protected void CheckBorderContraints(int productIndex)
        {
            if (_productCrops[productIndex] == null)
            {
                _canMoveDown = false;
                _canMoveUp = false;
                _canMoveLeft = false;
                _canMoveRight = false;
                _canZoomOut = false;
                _canZoomIn = false;
                return;
            }
            Roi roi = _productCrops[productIndex];

            _canMoveDown = true;
            _canMoveUp = true;
            _canMoveLeft = true;
            _canMoveRight = true;
            _canZoomOut = true;
            _canZoomIn = true;

            // don't allow the underlying image to get too small
            double imgMax = Math.Max(_borderSizeArray[productIndex].Width, _borderSizeArray[productIndex].Height);
            double y = _borderSizeArray[productIndex].Height * roi.Height;
            double x = _borderSizeArray[productIndex].Width * roi.Width;
            double min = Math.Min(y, x);
            double imgMin = min / imgMax;
            if (imgMin <= _minCropSize)
                _canZoomIn = false;

            if (roi.XLoc <= 0)
                _canMoveRight = false;
            if (roi.XLoc + roi.Width >= 1)
                _canMoveLeft = false;
            if (roi.YLoc == 0)
                _canMoveDown = false;
            if (roi.YLoc + roi.Height >= 1)
                _canMoveUp = false;

            if (roi.XLoc == 0 || roi.YLoc == 0)
            {
                if (roi.Width == 1 || roi.Height == 1)
                    _canZoomOut = false;
            }
        }

        /// <summary>
        /// Available in this version of the state machine
        /// </summary>
        public IProductInstance CurrentProduct
        {
            // Null when the list is null, the index is negative or the slot is empty; any other
            // failure, such as an index past the end, also gives null. The setter overwrites the
            // slot and throws on a bad index.
            get
            {
                try
                {
                    if (_product == null)
                    {
                        return null;
                    }
                    if (CurrentProductIndex < 0)
                    {
                        return null;
                    }
                    if (_product[(int)CurrentProductIndex] == null)
                    {
                        return null;
                    }
                }
                catch (System.Exception)
                {
                    return null;
                }
                return _product[(int)CurrentProductIndex];

            }
            set
            {
                if (_product != null)
                {
                    _product[(int)CurrentProductIndex] = value;
                }
            }
        }

        /// <summary>
        /// Makes the first page whose item count is below its hole count current, as a side effect.
        /// If every page is full it returns -1 and leaves the index unchanged.
        /// </summary>
        public int GetNextEmptyProduct()
        {
            int index = -1;
            for (int i = 0; i < _product.Count; i++)
            {
                if(AllImagesFilledOnPage(i) == false)
                {
                    index = i;
                    CurrentProductIndex = i;
                    break;
                }
            }
            return index;
        }
        /// <summary>
        /// Scans only the first N nodes, where N is the count of fixed image nodes; this relies on
        /// SetProductAttributes putting image nodes ahead of text nodes.
        /// </summary>
        public int GetNextEmptyImageHole()
        {
            int holeIndex = -1;
            int imageHoles = FixedImageHolesOnCurrentPage;
            for (int j = 0; j < imageHoles; j++)
            {
                if (_pages[CurrentProductIndex]._nodes[j].imageAttributes.PictureInfo == null)
                {
                    holeIndex = j;
                    break;
                }
            }
            return holeIndex;
        }

        /// <summary>
        /// Compares counts only, so a page is full when it holds as many items as holes, whichever
        /// holes they occupy.
        /// </summary>
        public bool AllImagesFilledOnPage(int index)
        {
            int imageHoles = _pages[index].FixedImageNodes.Count;
            int storyIndex = _product[index].NumberOfItemsInProduct;
            if(storyIndex == imageHoles)
            {
                return true;
            }
            return false;
        }
        #region BorderInteface

        /// <summary>
        /// With refresh false and the same hole, it returns a copy of the cached values with a
        /// cloned bitmap the caller owns. Otherwise it computes the border geometry from the hole's
        /// border-edit chain, copies the pixels into a new 32bpp premultiplied bitmap and replaces
        /// the cache. The old cached bitmap is disposed first, and the transform is always
        /// released.
        /// </summary>
        private BorderInfo GetBorderInfo(bool refresh, int productIndex, int imageHole)
        {
            BorderInfo bi;
            bi = new BorderInfo();

            //we already have some cached values for the border.  Don't create a new image -- just return what we have in the cache.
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
            //this will only create the preview -- the getImageINhole method will draw the existing image into
            //the appropriate place.
            EpxCtsBorderInfo.IEpxCtsBorderInfo2 calc = new EpxCtsBorderInfo.CEpxCtsBorderInfoClass();
            
            ITransform xform = null;
            try
            {
                xform = ((ProductInfo)(GetActiveRenderable(productIndex))).GetChainForBorderEdit(ColorSpaceNames.Srgb8, RetailPlatform.Imaging.Common.ImageSize.Optimal, null, imageHole);
                object theChain = xform.Xform;

                object obj = null;
                EpxCtsBorderInfo.ImxOrientation imxOrientation = default(EpxCtsBorderInfo.ImxOrientation);
                calc.GetBorderInfo2(theChain, imageHole, _previewSize.Width, _previewSize.Height, ref obj, ref bi.borderW,
                                   ref bi.borderH, ref bi.userImageX, ref bi.userImageY,
                                   ref bi.userImageW, ref bi.userImageH, ref imxOrientation);

                bi.img = new Bitmap(bi.borderW, bi.borderH, PixelFormat.Format32bppPArgb);
                // The bitmap is locked so the border calculator can write straight into its pixel
                // buffer, with the locked stride passed along.
                BitmapData bitmapData = bi.img.LockBits(new Rectangle(0, 0, bi.borderW, bi.borderH), ImageLockMode.ReadWrite, PixelFormat.Format32bppPArgb);
                calc.CopyBits((int)bitmapData.Scan0, bitmapData.Stride);
                bi.img.UnlockBits(bitmapData);
            }
            catch(System.Exception ex)
            {
                _logger.LogErr(("Error in GetBorderImage" + ex));
                bi.img = null;
            }
            finally
            {
                if(xform != null)
                {
                    xform.Release();
                    xform = null;
                }
            }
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
            // The cache keeps its own clone, so disposing the returned bitmap does not affect it.
            _borderInfo.img = (Bitmap)bi.img.Clone();
            _borderInfo.imageHole = imageHole;
            return bi;
        }
 
        protected void RestoreSessionCheckpoint()
        {
            SessionManager.Instance.RestoreSession(State.TaskId, "appmgr");
        }

        /// <summary>
        /// Opens the text editor for the active hole's converted item, as modifyText when a text
        /// edit already exists and as addText otherwise. An existing crop, with CropName preferred,
        /// is removed and its ROI becomes the text edit's viewport. The ROI is also saved in State
        /// so RestoreTextEdit can put it back.
        /// </summary>
        public void AddPictureTextEdit()
        {
            string navigationPoint = "addText";
            ProductItemIdentifier higestPic = CurrentProduct[_activeImageHole].Identifier;
            IProductItem tmpItem = _mike.ConvertProductItemID(higestPic);
            State["image-to-edit"] = tmpItem.ItemDataSupplier;
            State["item-to-edit"] = tmpItem;

            // If page edit exits with a bad result, we need to restore it (TR 22097)
            IEditImage image = tmpItem.ItemDataSupplier as IEditImage;
            // If there is a text edit in the chain, we want to modify text
            if (image.EditIsInChain(KImaging.Common.EditNames.TextName))
            {
                navigationPoint = "modifyText";
            }

            // If crop edit in the edit chain, we need to move it inside the w/t/l panel (TR 22097)
            if (image.EditIsInChain(EditNames.CropName) || image.EditIsInChain(EditNames.ProductInputCropName))
            {
                // Pull apart the edits
                IEditFormHelper helper = null;
                Roi cropRoi = null;
                if (image.EditIsInChain(EditNames.CropName))
                {
                    helper = image.BeginEdit(EditNames.CropName, false);
                    cropRoi = helper.ReadNamedRoiParameter(ParameterNames.CropRegion);
                    image.RemoveEdit(EditNames.CropName);
                }
                else
                {
                    helper = image.BeginEdit(EditNames.ProductInputCropName, false);
                    cropRoi = helper.ReadNamedRoiParameter(ParameterNames.CropRegion);
                    image.RemoveEdit(EditNames.ProductInputCropName);
                }

                image.EndEdit(true);

                // Now add the text edit
                helper = image.BeginEdit(EditNames.TextName, true);
                helper.WriteNamedRoiParameter(ParameterNames.Viewport, cropRoi);
                // This key is how RestoreTextEdit knows a crop was moved and must be restored.
                State["text-edit-viewport-roi"] = cropRoi;
                image.EndEdit(true);
            }

            SaveState();
            Navigate(navigationPoint);
        }

        /// <summary>
        /// Returns null when the product has no text edit helper; otherwise it renders only the
        /// text at maxDimension.
        /// </summary>
        public Image GetPageTextImage(int maxDimension)
        {
            // Get the text helper for the current product.  If no helper (for now, it only 
            // works with a text edit) then return null, otherwise render the text and return 
            // the resulting image.
            Image retImage = null;
            IImageEditHelper editHelper = CurrentProduct.TextEditHelper;
            if (editHelper != null)
            {
                TextHelper textHelper = editHelper as TextHelper;
                retImage = textHelper.GenerateImageOfText(maxDimension);
            }

            return retImage;
        }

        protected int CurrentProductIndex { get { return _curIndex; } set { _curIndex = value; } }

        public bool ProductChanged
        {
            get
            {
                return _currentProductChanged;
            }
            set
            {
                _currentProductChanged = value;
            }
        }

        /// <summary>
        /// Writes each non-null crop into the CropName edit of the active hole's item in the
        /// matching product. _productCrops must not be null, and every product listed must hold an
        /// item at that hole.
        /// </summary>
        public virtual void CommitBorderProductCrops()
        {
            for (int i = 0; i < _productCrops.Length; i++)
            {
                Roi roiCrop = _productCrops[i];

                // If null, the border doesn't have a crop edit.
                if (roiCrop != null)
                {
                    KImaging.ImageObjects.IEditImage image = _product[i][_activeImageHole].ItemDataSupplier as KImaging.ImageObjects.IEditImage;
                    ProductEdits peg = image as ProductEdits;
                    peg.BeginEdit(KImaging.Common.EditNames.CropName, false);
                    peg.RegionOfInterest = roiCrop;
                    peg.EndEdit(true);
                }                
            }
        }

        public virtual void CommitBorderProductCrop()
        {
        }

        protected void ClearBorderProductCrops()
        {
            _productCrops = null;
        }

        /// <summary>
        /// Opens the crop edit paired with the creative compose edit; any failure is rethrown with
        /// the original exception text.
        /// </summary>
        protected void StartBorderEdit(ProductEdits peg)
        {
            try
            {
                peg.BeginEdit2(KImaging.Common.EditNames.CropName, KImaging.Common.EditNames.CreativeComposeName);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception caught when calling BeginEdit2 for crop edit:\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Ends the edit only when one is open, so calling it twice is harmless.
        /// </summary>
        protected void EndBorderEdit(ProductEdits peg, bool commit)
        {
            if (peg != null && peg.CurrentEdit != null)
            {
                peg.EndEdit(commit);
            }
        }

        protected void DeleteImageArray(Image[] images)
        {
            if (images != null)
            {
                for (int i = 0; i < images.Length; i++)
                {
                    DeleteImage(images[i]);
                }
                images = null;
            }
        }

        /// <summary>
        /// Dispose failures are logged as warnings and not rethrown.
        /// </summary>
        protected void DeleteImage(Image img)
        {
            if (img != null)
            {
                try
                {
                    img.Dispose();
                }
                catch (Exception ex)
                {
                    _logger.LogWarn("FormBorderCompositionController.DeleteImage --> Caught an exception trying to dispose an image.\n{0}\n{1}", ex.Message, ex.StackTrace);
                }
                finally
                {
                    img = null;
                }
            }
        }

        public int MaxDimension
        {
            get
            {
                return _maxDimension;
            }

            set
            {
                _maxDimension = value;
            }
        }
        #endregion

        /// <summary>
        /// Ends the border edit on each product whose render is a ProductInfo. It runs before
        /// leaving the form and during teardown so no edit stays open.
        /// </summary>
        protected virtual void EndBorderEdits()
        {
            // this should end any edit
            if (_product != null)
            {
                for (int i = 0; i < _product.Count; i++)
                {
                    if (_product[i]!= null)
                    {
                        IRenderable renderable = GetActiveRenderable(i);
                        if(renderable != null)
                        {
                            if(renderable is ProductInfo)
                            {
                                ((ProductInfo)renderable).EndBorderEdit();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Will assign the productIdentifier, but only if we are not using Director
        /// </summary>
        public void SetInitialProduct()
        {
            //director will always set this


            //if we didn't come from Director, we will have to set the product identifier
            if (!State.Contains("SocialPrintsProduct"))
            {
                // Without SocialPrintsProduct in State, Creative-ProductID falls back to the
                // default product when missing, and _productIdentifier is taken from it.
                if (!State.Contains("Creative-ProductID"))
                {
                    State.Add("Creative-ProductID", _defaultProductID);
                }
                _productIdentifier = (string)State["Creative-ProductID"];
            }
        }
        #endregion

        #region SocialPrint UI interface
        public Image GetLayoutImage(int index)
        {
            return LayoutDataCollection[index].Glyph;
        }
        public int CurrentLayoutIndex
        {
            get
            {
                return _currentLayoutIndex;
            }
            set
            {
                _currentLayoutIndex = value;
            }
        }

        public int CurrentThemeIndex
        {
            get
            {
                return _currentThemeIndex;
            }
            set
            {
                _currentThemeIndex = value;
            }
        }

        /// <summary>
        /// Marks the next creative load as a layout change, drops the cached creatives so fresh
        /// ones are requested, and restarts the theme lookup for the current layout.
        /// </summary>
        public void ChangeBackground()
        {
            _changeProduct = true;
            State.Remove("MyGreetings-Creatives"); //remove border info 
            GetThemeForLayout(true);
        }


        /// <summary>
        /// Selects theme index for the current layout, records it under
        /// SelectedSocialPrintBackgroundIndex and reloads the creatives. LoadCreativesCB then keeps
        /// the pictures if the hole geometry still matches.
        /// </summary>
        public void ApplyBackground(int index) 
        {
           _content = mCurrentContentThemeList[_currentLayoutIndex][index];
           currentLayoutThemeIndexList[_currentLayoutIndex] = index;
           State["SelectedSocialPrintBackgroundIndex"] = index;
           LoadCreatives(CreativeState.Same);
         
        }

        #endregion

        #region shopping cart
        /// <summary>
        /// Reports 1 when there is no product; the setter is ignored in that case.
        /// </summary>
        public int ProductQuantity
        {
            get
            {
                if (CurrentProduct == null)
                    return 1;
                else
                    return CurrentProduct.Quantity;
            }
            set
            {
                if (CurrentProduct != null)
                    CurrentProduct.Quantity = value;
            }
        }

        /// <summary>
        /// Refreshes pricing first, so the total includes products just created or removed.
        /// </summary>
        public string OrderTotal
        {
            get
            {
                PricingHelper.Refresh();

                decimal total = PricingHelper.Total;

                return PricingHelper.FormatAmount(total);
            }
        }

        /// <summary>
        /// Looked up from the task session on first use. It stays null, and is looked up again next
        /// time, when there is no session.
        /// </summary>
        protected PricingHelper PricingHelper
        {
            get
            {
                if (_pricingHelper == null)
                {
                    ISession Session = SessionManager.Instance.GetTaskSession(base.State.TaskId);

                    if (Session != null)
                        _pricingHelper = (PricingHelper)Session.GetBusinessObject("pricing-helper");
                }

                return _pricingHelper;
            }
        }

        public int PrintsOrdered
        {
            get { return PricingHelper.PrintsOrdered(false); }
        }

        public bool IsPricingEnabled
        {
            get { return PricingHelper.PricingEnabled; }
        }

        /// <summary>
        /// Unboxes the stored value; a missing or non-int entry throws.
        /// </summary>
        public int MaximumPrintCount
        {
            get { return (int)(State["maximum-print-count"]); }
        }

        public virtual void RefreshCartTotals()
        {
            _currentBatch.PricingHelper.Refresh();
        }

        /// <summary>
        /// Uses the batch's image source count when positive; otherwise it counts the sources of
        /// the session's current input collection, returning 0 on any failure.
        /// </summary>
        public virtual int TotalImages
        {
            get
            {
                if (_currentBatch.NumberOfImageSources > 0)
                {
                    return _currentBatch.NumberOfImageSources;
                }
                else
                {                
                    try
                    {
                        ISession Session = SessionManager.Instance.GetTaskSession(base.State.TaskId);

                        Velneto.PM.MIKEObjects.MIKE mikeobj = Session.GetBusinessObject("mike") as Velneto.PM.MIKEObjects.MIKE;

                        Hashtable state = (Hashtable)Session.GetBusinessObject("session-state");

                        return mikeobj.GetSources(state["current-input-source-collection"].ToString()).Length;
                    }
                    catch(System.Exception)
                    {
                        _logger.LogInfo("FormSocialPrintsCompositionController: Failed to display print scanner inputs, returning 0");
                        return 0;
                    }
                }
            }
        }

        /// <summary>
        /// Only the key's presence matters; setting false removes it.
        /// </summary>
        public bool PrintsExceededWarningDisplayed
        {
            get
            {
                return State.Contains("prints-exceeded-warning-displayed");
            }

            set
            {
                if (value)
                    State["prints-exceeded-warning-displayed"] = true;
                else
                    State.Remove("prints-exceeded-warning-displayed");
            }
        }

        public string GetPrintsExceededMessage(int maximum)
        {
            return MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.TooManyPictures", new string[] { maximum.ToString(), PrintsOrdered.ToString() });
        }

        #endregion Shopping cart

        #region AsyncJobRequest Nested class

        /// <summary>
        /// Describes one queued composition job. The product and hole indices default to -1 when
        /// not given, and only UpdatePreviewImage can change after construction.
        /// </summary>
        public class AsyncJobRequest
        {

            protected JobType _jobType;
            protected int _productIndex = -1;
            protected int _holeIndex = -1;
            protected bool _refresh;
            protected bool _updatePreviewImage;
            private FormBorderCompositionController _parent;
            public enum JobType
            {
                Unknown,
                Product,
                Border,
                MultiHole,
                Rotate,
                ZoomIn,
                ZoomOut,
                PanLeft,
                PanRight,
                PanUp,
                PanDown
            }

            public AsyncJobRequest(FormBorderCompositionController parent, JobType jobType)
            {
                _parent = parent;
                _jobType = jobType;
            }

            public AsyncJobRequest(FormBorderCompositionController parent, JobType jobType, int productIndex, int holeIndex)
            {
                _parent = parent;
                _jobType = jobType;
                _productIndex = productIndex;
                _holeIndex = holeIndex;

            }

            public AsyncJobRequest(FormBorderCompositionController parent, JobType jobType, int productIndex, int holeIndex, bool refresh, bool updatePreviewImage)
            {
                _parent = parent;
                _jobType = jobType;
                _productIndex = productIndex;
                _holeIndex = holeIndex;
                _refresh = refresh;
                _updatePreviewImage = updatePreviewImage;
            }

            public JobType GetJobType
            {
                get
                {
                    return _jobType;
                }
            }



            public FormBorderCompositionController Parent
            {
                get
                {
                    return _parent;
                }
            }

            public int ProductIndex
            {
                get
                {
                    return _productIndex;
                }
            }

            public int HoleIndex
            {
                get
                {
                    return _holeIndex;
                }
            }

            public bool Refresh
            {
                get
                {
                    return _refresh;
                }
            }
            public bool UpdatePreviewImage
            {
                get
                {
                    return _updatePreviewImage;
                }
                set
                {
                    _updatePreviewImage = value;
                }
            }
        }

        #endregion

        /// <summary>
        /// Initial adds a new page, NewLayout replaces the current page, and Same is a theme change
        /// that keeps the pictures when the hole geometry matches.
        /// </summary>
        private enum CreativeState
        {
            Initial,
            NewLayout,
            Same
        }


        #region KioskStateMachine private member variables

        protected Color _defaultFillColor = Color.FromArgb(255, 231, 232, 234);

        #endregion


        #region SocialPrint

        /// <summary>
        /// Substituted wherever a creative text hole reports a font size of 0.
        /// </summary>
        private double _defaultFontSize = 10;
        /// <summary>
        /// Replaces suggested text made only of spaces in SetProductAttributes.
        /// </summary>
        private string _defaultText = "";

        private bool _rotateEnabled = true;

        private bool _firstTimeIn = true;

        #endregion

    }
}
