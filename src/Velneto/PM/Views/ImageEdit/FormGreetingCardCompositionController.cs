/*
 * Drives the greeting-card composition screen: it reads content info, the image batch and saved
 * positions from the navigator State, then finds or creates a greeting-card product instance in
 * the MIKE business object. Each picture placed on the card is a product item tagged in ClientData
 * with its source image index, card face index and hole index, and the GetMyProductItems overloads
 * use these tags to map items back to faces and holes. The expected order is ShouldShowForm, then
 * EnteringForm (which fetches MIKE), then LoadCreatives (which builds the product and card); hole
 * and face members dereference the card only after that. Before each navigation SaveState writes
 * the face and hole into State so the next EnteringForm can restore them. Previous, Start Over and
 * timeout delete the product and strip the sticky State keys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.EnablerManagement;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;


using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.PM.Views.SelectionViews;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.Device;

using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Controller behind both composition form interfaces; the views query hole geometry, face and
    /// layer positions here and call the action methods, which either change the product in MIKE or
    /// save state and navigate.
    /// </summary>
    public class FormGreetingCardCompositionController : KioskFormController, FormGreetingCardComposition.IController
                                                                            ,FormGreetingCardComposition.IController2
    {
        #region class members
        private LoggingHelper _logger;
        /// <summary>
        /// Set on each EnteringForm from the content info: Landscape when width exceeds height,
        /// otherwise Portrait.
        /// </summary>
        private MGCHelper.Orientation _cardOrientation;
        private IContentInfo _contentInfo;
        /// <summary>
        /// Greeting-card view of the current product, assigned only through an "as" cast in
        /// SetProductInstance or CreateTheProduct, so a product of another type leaves it null;
        /// DeleteTheProduct resets it to null.
        /// </summary>
        private IGreetingCardProductInstance _gcpi;

        /// <summary>
        /// Card whose faces supply holes, safe regions and sizes; copied from _gcpi.GreetingCard in
        /// CreateTheProduct, and it stays null until that has run.
        /// </summary>
        private GreetingCard _greetingCard;

        /// <summary>
        /// Fetched from the task session on EnteringForm and set to null in ClearOutEverything, so
        /// product creation and deletion must happen between those two calls.
        /// </summary>
        protected Velneto.PM.MIKEObjects.MIKE _mike;
        /// <summary>
        /// Shared with later visits through the State key "GreetingCard-Rendered-Images";
        /// ClearOutEverything disposes every image in it, so no image may be used after that.
        /// </summary>
        protected Dictionary<string, Image> _renderedImages;
        /// <summary>
        /// Batch of input images; built from State in ShouldShowForm and again on EnteringForm,
        /// where it may also be merged with items returned from a secondary source.
        /// </summary>
        protected Velneto.PM.Views.Preview.ItemBatchInformation _currentItemBatch;
    
        /// <summary>
        /// Height of the page in inches
        /// </summary>
        protected double _pageHeight;
        /// <summary>
        /// Width of the page in inches
        /// </summary>
        protected double _pageWidth;
        /// <summary>
        /// product instance (x3)
        /// </summary>
        protected IProductInstance _prodInstance;

        // To minimize the time between re-renders of the image for the new highlight,
        // we keep a clone of the previous rendering without highlights and simply
        // composite it with the new highlight.
        protected Image _previewImageWithoutHighlight;
        
        /// <summary>
        /// max(width, height)
        /// </summary>
        private int _previewMaxDim;
        protected bool _shouldPlayAudio;
        protected bool _shouldPlayEditPanelAudio;
        private bool _morePicturesPanelVisible;
        /// <summary>
        /// Restored from State key "auto-popup-picture-panel", which ShouldShowForm sets to true
        /// only when the key is absent, so a saved false value survives later visits.
        /// </summary>
        private bool _autoPopupPicturesPanelOnEntry;
        private MGCHelper.CardClass _cardClass;
        private string _creativeCategoryPath;
        private string _displayCreativeCategoryPath;
        private IMediaSupport _media;

        /// <summary>
        /// Parsed from the content info Usage string; it decides the face count in GetNumCardFaces
        /// and whether ShowViews returns false.
        /// </summary>
        protected MGCHelper.Usage _cardUsage;

        /// <summary>
        /// Uses the explicit CreativeContentCategory from State when present, otherwise
        /// NavigationPath, otherwise empty; CreateTheProduct copies it onto the new product.
        /// </summary>
        private string _creativeContentCategory;  // this is the CreativeContentCategory used to access the title screen through NavigationConfiguration.xml
        
        public event FormGreetingCardComposition.CreativesLoadedHandler CreativesLoaded;

        /// <summary>
        /// The three ClientData keys are written together in CreateProductItemAndAddToFace, and
        /// every GetMyProductItems overload expects each item to carry the face key.
        /// </summary>
        const string IMAGE_INDEX_HASH_KEY = "imageindex";
        const string CARDFACE_INDEX_HASH_KEY = "cardfaceindex";
        const string IMAGEHOLE_INDEX_HASH_KEY = "imageholeindex";
        const string TEXT_CONFIG_KEY = "TextConfig\\TextComposeAgg";
        protected const string PREVIEW_SUFFIX = "_preview";
        /// <summary>
        /// Named face positions; note the two inside faces are numbered 3 and 2 as declared.
        /// </summary>
        protected const int _mppIndexFront = 0;
        protected const int _mppIndexBack = 1;
        protected const int _mppIndexInside1 = 3;
        protected const int _mppIndexInside2 = 2;

        /// <summary>
        /// One current-layer slot per card face, four slots to match the largest face count;
        /// EnteringForm resets all of them to -1.
        /// </summary>
        private int[] _cardFaceCurrentlayerIndex = new int[4];
        /// <summary>
        /// Holds the last value written through the CurrentLayer setter, whatever face was current
        /// then.
        /// </summary>
        private int? _currentLayerIndex = null;
        private string _productIdentifier = "";
        /// <summary>
        /// Fallback product identifier; EnteringForm replaces it whenever State holds
        /// "default-product".
        /// </summary>
        private string _defaultIdentifier = "4x6";
        private string _appName = "";
        private string _mediaType = "";
        /// <summary>
        /// Lets the view know the unhighlighted preview cache is stale; Previous and Start Over set
        /// it back to true when they drop the cache.
        /// </summary>
        protected bool _previewImageWithoutHighlightNeedsUpdate = true;
        /// <summary>
        /// Index into the current face's Holes list; -1 means no hole is active.
        /// </summary>
        protected int _activeContentHole = -1;
        protected System.Drawing.Size _previewSize = System.Drawing.Size.Empty;
        /// <summary>
        /// Holds only batch items not yet placed on any product; CreateProductItemAndAddToFace
        /// indexes into this list, not into the full batch.
        /// </summary>
        private List<IProductItem> _currentProductItems = new List<IProductItem>();
        protected int _editPicturePanelPage = -1;
        #endregion

        #region Initialization, ctor, dtor, and general oversight
        /// <summary>
        /// Fetches the localized placeholder text once; it replaces the field's initial "default
        /// text" value.
        /// </summary>
        public FormGreetingCardCompositionController(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormGreetingCardController");
		 _media=MediaSupport.Instance;
	    _defaultText=_media.GetTextString("MyGreetings.YourTextHere");
        }

        #region MikeHelpers
        /// <summary>
        /// Returns the items tagged with the given face index, in the order the product lists them;
        /// holes that have no item simply don't appear. For example, three items tagged with faces
        /// 0, 2 and 0, queried with 0, give the first and third items.
        /// </summary>
        private IProductItem[] GetMyProductItems(int cardFaceIndex)
        {
            List<IProductItem> myList = new List<IProductItem>();
            IProductItem[] myItems = _gcpi.GetProductItems();
            for (int i = 0; i < myItems.Length; i++)
            {
                int faceIndex = (int)myItems[i].ClientData[CARDFACE_INDEX_HASH_KEY];
                if (faceIndex == cardFaceIndex)
                {
                    myList.Add(myItems[i]);
                }
            }
            return myList.ToArray();
        }

        /// <summary>
        /// Same filter as the face-index overload, but it uses the CardFaceIndex property, so its
        /// result follows every change of the current face.
        /// </summary>
        private IProductItem[] GetMyProductItems()
        {
            List<IProductItem> myList = new List<IProductItem>();
            IProductItem[] myItems = _gcpi.GetProductItems();
            for (int i = 0; i < myItems.Length; i++)
            {
                int faceIndex = (int)myItems[i].ClientData[CARDFACE_INDEX_HASH_KEY];
                if (faceIndex == CardFaceIndex)
                {
                    myList.Add(myItems[i]);
                }
            }
            return myList.ToArray();
        }

        /// <summary>
        /// Builds a slot array indexed by hole number: each current-face item goes into the slot
        /// named by its hole tag, and empty holes stay null. The flag's value is never read; any
        /// bool picks this overload. Example: a face with 3 holes and one item tagged hole 2 gives
        /// [null, null, item]. A hole tag at or past the array length throws
        /// IndexOutOfRangeException.
        /// </summary>
        private IProductItem[] GetMyProductItems(bool preserveNullEntries)
        {
            IProductItem[] myItems = new IProductItem[NumberHolesOnCurrentPage];
            for (int i = 0; i < myItems.Length; i++)
            {
                myItems[i] = null;
            }

            IProductItem[] allItems = _gcpi.GetProductItems();
            for (int i = 0; i < allItems.Length;i++ )
            {
                int faceIndex = (int)allItems[i].ClientData[CARDFACE_INDEX_HASH_KEY];
                if (faceIndex == CardFaceIndex)
                {
                    int holeIndex = (int)allItems[i].ClientData[IMAGEHOLE_INDEX_HASH_KEY];
                    myItems[holeIndex] = allItems[i];
                }
            }

            return myItems;
        }

        /// <summary>
        /// Same slot layout for an explicit face index, with the array length still taken from the
        /// current face's hole count.
        /// </summary>
        private IProductItem[] GetMyProductItems(int cardFaceIndex, bool preserveNullEntries)
        {
            IProductItem[] myItems = new IProductItem[NumberHolesOnCurrentPage];
            for (int i = 0; i < myItems.Length; i++)
            {
                myItems[i] = null;
            }

            IProductItem[] allItems = _gcpi.GetProductItems();
            for (int i = 0; i < allItems.Length; i++)
            {
                int faceIndex = (int)allItems[i].ClientData[CARDFACE_INDEX_HASH_KEY];
                if (faceIndex == cardFaceIndex)
                {
                    int holeIndex = (int)allItems[i].ClientData[IMAGEHOLE_INDEX_HASH_KEY];
                    myItems[holeIndex] = allItems[i];
                }
            }

            return myItems;
        }         
        #endregion

        #region virtual methods, overrideable from deriving classes
        /// <summary>
        /// Method added to enable overriding GCCController and use PhotoBookCompositionController
        /// so that PhotoBookCompositionICEController is a subclass of FormGreetingCardCompositionICEController
        /// </summary>
        /// <returns></returns>
        public virtual IProductInstance GetProductInstance()
        {
            return _gcpi;
        }

        /// <summary>
        /// This method is virtual to enable an UpgradeController to set prodinst to a new item
        /// </summary>
        /// <param name="prod"></param>
        public virtual void SetProductInstance(IProductInstance prod)
        {
            // The "as" cast gives null for a product that isn't a greeting-card instance, and
            // callers then treat that as having no product.
            _gcpi = prod as IGreetingCardProductInstance;
        }

        /// <summary>
        /// Return the total number of card faces for this greeting card
        /// </summary>
        /// <returns></returns>
        public int GetNumCardFaces()
        {
            // By default, all GCs have 4 card faces
            int numCardFaces = 4;
                
            // Example: FlatDuplexCard gives 2 faces and FlatCard 1; every other usage keeps the
            // default of 4. CurrentCardFaceIndex wraps within this range.
            if (_cardUsage == MGCHelper.Usage.FlatDuplexCard)
            {
                numCardFaces = 2;
            }
            else if (_cardUsage == MGCHelper.Usage.FlatCard)
            {
                return 1;
            }
            
            return numCardFaces;    
        }

        /// <summary>
        /// Get the number of pictures on the specified page.  The page index should be within [0..GetNumCardFaces())
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public virtual int GetMyNumberOfPicturesOnPage(int pageIndex)
        {
            // Counts only the items placed on that face, so empty holes and holes holding text
            // aren't counted.
            int items = GetMyProductItems(pageIndex).Length;
            return items;
        }

        /// <summary>
        /// Returns the number of pictures on the current page
        /// </summary>
        /// <returns></returns>
        public virtual int GetMyNumberOfPicturesOnCurrentPage() 
        {
            int items = GetMyProductItems().Length;
            return items; ;
        }

        /// <summary>
        /// Removes an item
        /// </summary>
        /// <param name="tmpItem"></param>
        public virtual void RemoveMyItem(IProductItem tmpItem)
        {
            // Only detaches the item from the product; DeletePictureFromPage decides afterwards
            // whether MIKE should delete the item itself.
            _gcpi.RemoveProductItem(tmpItem);
        }

        /// <summary>
        /// Adds an item
        /// </summary>
        /// <param name="tmpItem"></param>
        public virtual void AddMyItem(IProductItem tmpItem)
        {
            // Adds to the product as-is; the ClientData tags must already be set so the face and
            // hole filters can find the item.
            _gcpi.AddProductItem(tmpItem);
        }

        /// <summary>
        /// Accesses the current product info 18 (returns null if there isn't one)
        /// </summary>
        /// <returns></returns>
        public virtual IProductInfo18 MyProductInfo18()
        {
            IProductInfo18 productInfo18 = null;
            // Works on _prodInstance rather than _gcpi and calls RenderProduct a second time for
            // the cast; it returns null when the render product isn't an IProductInfo18.
            if (_prodInstance.RenderProduct() is IProductInfo18)
            {
                productInfo18 = (IProductInfo18)(_prodInstance.RenderProduct());
            }

            return productInfo18;
        }

        /// <summary>
        /// Add a list of file paths to my backing product model
        /// </summary>
        /// <param name="fileList"></param>
        public virtual void AddFilesToList(List<string> fileList)
        {
            // Each path goes to the product through an explicit cast, which throws
            // InvalidCastException if the instance doesn't implement IAdditionalFilesForProduct.
            foreach (string str in fileList)
            {
                ((IAdditionalFilesForProduct)_gcpi).AddAdditionalFileForProduct(str);
            }
        }
        #endregion

        #region Interface methods, including overrides
        /// <summary>
        /// Interface form controller - common
        /// </summary>
        /// <returns></returns>
        public virtual ViewChange ShouldShowForm()
        {
            // Refreshes the content info from State when present; without any content info the
            // form isn't shown.
            if (State.Contains("CreativeGreetingsProductContentInfo"))
            {
                _contentInfo = State["CreativeGreetingsProductContentInfo"] as IContentInfo;
            }

            if (_contentInfo == null)
            {
                _logger.LogErr("IContentInfo is null !!!!!!");
                return ViewChange.NO_VIEW_CHANGE;
            }

            // Only the two photo card classes need pictures; when their batch is empty the user is
            // redirected to pick more, with a flag recording the redirect that ClearOutEverything
            // later removes.
            if (_contentInfo.Class.Equals("Photo Greeting Card") || _contentInfo.Class.Equals("Photo Greeting Card Flat"))
            {
                // In the case that the Photo Panel is hidden, but you have no images to select
                // due to the destination or the aspect ratio, we'll have to control
                // the panel auto-pops from FormController.  So we need to make it a state
                // variable that is saved between forms, and is (only) turned off
                // on reaching EnteringForm here.
                if (!State.Contains("auto-popup-picture-panel"))
                {
                    State["auto-popup-picture-panel"] = true;
                }
                _currentItemBatch = new ItemBatchInformation(State);
                if (_currentItemBatch.Count == 0)
                {
                    State["GetMorePicturesReDirected"] = true;
                    Redirect("getMorePictures");
                    return ViewChange.NO_VIEW_CHANGE;
                }
                else
                {
                    return ViewChange.FULL_VIEW_CHANGE;
                }
            }
            else
            {
                return ViewChange.FULL_VIEW_CHANGE;
            }             
        }

        /// <summary>
        /// Check if views 
        /// </summary>
        /// <returns></returns>
        public virtual bool ShowViews()
        {
            // A flat card has one face, so there are no other views to switch to.
            if (_cardUsage == MGCHelper.Usage.FlatCard)
                return false;

            return true;
        }

        /// <summary>
        /// Interface form controller - iPhone
        /// </summary>
        public virtual void EnteringForm()
        {
            _logger.LogDebug("EnteringForm - Entering");
            _shouldPlayAudio = false;
            _shouldPlayEditPanelAudio = false;

            #region Get latest ItemBatch from IB+ if necessary
            // On a first entry the batch is built from State, and it is saved back only when
            // non-empty, so an empty batch is rebuilt on the next entry.
            if (!State.Contains("itembatch-information"))
            {
                _currentItemBatch = null;
                _currentItemBatch = new ItemBatchInformation(State);
                if (_currentItemBatch.Count > 0)
                {
                    State["itembatch-information"] = _currentItemBatch;
                }                
            }
            else
            {
                _currentItemBatch = State["itembatch-information"] as ItemBatchInformation;

                // A stored context batch means the user is returning from a secondary source such
                // as video extraction, which sets this key and "context-image-index" before
                // navigating.
                if (State["context-itembatch-info"] != null)
                {
                    // Unboxing cast: "context-image-index" must hold an int whenever the context
                    // batch is present.
                    int newImageIndex = (int)State["context-image-index"];

                    // We have come back from a secondary source. Insert new sources if necessary
                    ItemBatchInformation secondaryImageBatch = State["context-itembatch-info"] as ItemBatchInformation;

                    List<Velneto.PM.MIKEObjects.IProductItem> productItemsToAdd = new List<IProductItem>();

                    int numItems = secondaryImageBatch.NumberOfProducts;
                    for (int i = 0; i < numItems; i++)
                    {
                        IProductItem item = secondaryImageBatch[i];
                        int itemIndex = _currentItemBatch.FindItemIndex(item);

                        // Only items missing from the current batch are collected; they are
                        // inserted together at the saved index.
                        if (itemIndex == -1)
                        {
                            productItemsToAdd.Add(item);
                        }
                        else
                        {
                            int oldImageIndex = Math.Max(itemIndex - 10, 0);
                        }
                    }

                    _currentItemBatch.InsertNewProductItems(productItemsToAdd, newImageIndex);

                    // Build a sorted list of indexes of newly inserted items.
                    ArrayList indexes = new ArrayList(productItemsToAdd.Count);
                    for (int i = 0; i < productItemsToAdd.Count; ++i)
                    {
                        indexes.Add(_currentItemBatch.FindItemIndex(productItemsToAdd[i]));
                    }
                    indexes.Sort();

                    // The display index becomes the current position of the item that was selected
                    // in the secondary batch, plus one when anything was inserted. Example:
                    // selected item now at 5 and two items inserted gives 6.
                    IProductItem image = secondaryImageBatch[secondaryImageBatch.SelectedIndex];
                    newImageIndex = _currentItemBatch.FindItemIndex(image);
                    if (indexes.Count > 0)
                    {
                        newImageIndex++;
                    }

                    // Storing the index and dropping the context batch makes this merge run only
                    // once per return.
                    State["context-image-index"] = newImageIndex;
                    State.Remove("context-itembatch-info");
                }
            }
            #endregion

            if (State.Contains("CURRENTPRODUCTID")) _productIdentifier = State["CURRENTPRODUCTID"].ToString();
            if (State.Contains("default-product")) _defaultIdentifier = State["default-product"].ToString();

            #region Filter _currentItemBatch for view purposes.  This is the only screen that
            // users want to show unplaced storytelling images first
            List<IProductItem> unplacedInputs = new List<IProductItem>();
            // Only items whose ProductRefs array exists and is empty count as unplaced; null
            // entries and items with null refs are left out of the thumbnail list.
            for (int i = 0; i < _currentItemBatch.Count; ++i)
            {
                IProductItem item = _currentItemBatch[i];
                if (item != null && item.ProductRefs != null && item.ProductRefs.Length == 0)
                {
                    unplacedInputs.Add(item);
                }
            }
            _currentProductItems = unplacedInputs;
            #endregion

            // MIKE comes from the task session's business objects; every later product call goes
            // through it.
            ISession mySession = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = mySession.GetBusinessObject("mike") as MIKE;

            #region Entering form for the first time
            IProductInstance[] products = _mike.GetProducts(_productIdentifier, State["application-name"].ToString());

            // If the card was chosen based on size/aspect ratio after selecting a photo and/or border that affect
            // image formatting, then there may already be a product instance, which we should reuse.
            if (State.Contains("GreetingCard-Product-Instance-Identifier"))
            {
                ProductInstanceIdentifier identifier = State["GreetingCard-Product-Instance-Identifier"] as ProductInstanceIdentifier;
                foreach (IProductInstance p in products)
                {
                    if (p.Identifier.Equals(identifier))
                    {
                        SetProductInstance(p);
                        break;
                    }
                }
            }            
            else if (products.Length > 0)
            {
                // With no recorded identifier, the last product listed for this product ID and
                // application is taken.
                SetProductInstance(products[products.Length - 1]);
            }
            
            // This is the initial case, from the title screen, where there won't be a product instance in MIKE
            // for this card.  Considering that we're filtering out products based on an aspect ratio and/or
            // one of the Photo options, we may not even have access to a product configuration yet,
            // and adding a configuration file with all of them just to have something to work with
            // would be inaccurate, so we'll create it when we have enough info in CreateTheProduct
            // in CurrentCardPictures
            else if (products.Length == 0 || GetProductInstance() == null)
            {
                _logger.LogWarn("EnteringForm called, product instance not found in MIKE but may be created later:  defaultProductID = " + _productIdentifier + "\r\nState[application-name] = " + State["application-name"].ToString());
            }
            #endregion
            
            #region Get smaller chunks of data from State
            if (State.Contains("CURRENTPRODUCTID"))
            {
                _productIdentifier = State["CURRENTPRODUCTID"].ToString();
            }
            // The greeting-card specific media type wins over the general "media-type" key.
            if (State.Contains("gc-media-type"))
            {
                _mediaType = (string)State["gc-media-type"];
            }
            else if (State.Contains("media-type"))
            {
                _mediaType = State["media-type"].ToString();
            }

            if (State.Contains("application-name"))
            {
                _appName = State["application-name"].ToString();  
            }

            if (State.Contains("auto-popup-picture-panel"))
            {
                // Unboxing cast: the State value must be a bool.
                _autoPopupPicturesPanelOnEntry = (bool)State["auto-popup-picture-panel"];
            }
            #endregion

            #region CreativeGreetingsProductContentInfo IContentInfo
            if (State.Contains("CreativeGreetingsProductContentInfo"))
            {
                // Reads the content info again directly; when this key is absent the value from
                // ShouldShowForm stays in use, and later lines require it to be non-null.
                _contentInfo = State["CreativeGreetingsProductContentInfo"] as IContentInfo;

                // Default usage
                if (_contentInfo.Usage != null && Enum.IsDefined(typeof(MGCHelper.Usage), _contentInfo.Usage)) 
                {
                    _cardUsage = (MGCHelper.Usage)Enum.Parse(typeof(MGCHelper.Usage), _contentInfo.Usage);
                }

            }
            if (State.Contains("CreativeGreetingsProduct"))
            {
                State.Remove("CreativeGreetingsProduct");
            }
            if (State.Contains("NavigationPath"))
            {
                _creativeCategoryPath = State["NavigationPath"] as string;
            }
            else
            {
                _creativeCategoryPath = "";
            }
            if (State.Contains("NavigationPath") && !State.Contains("CreativeContentCategory"))
            {
                _creativeContentCategory = State["NavigationPath"] as string;
            }
            else if (State.Contains("CreativeContentCategory"))
            {
                _creativeContentCategory = State["CreativeContentCategory"] as string;
            }
            else
            {
                _creativeContentCategory = "";
            }

            // Exact string matches; "Photo Greeting Card Flat" does not match the first test, and
            // an unknown class leaves _cardClass unchanged.
            if (_contentInfo.Class.Equals("Photo Greeting Card"))
            {
                _cardClass = MGCHelper.CardClass.Photo;
            }
            else if (_contentInfo.Class.Equals("Stationery Greeting Card"))
            {
                _cardClass = MGCHelper.CardClass.Stationary;
            }
            else if (_contentInfo.Class.Equals("Writeable Greeting Card"))
            {
                _cardClass = MGCHelper.CardClass.Writable;
            }
            else if (_contentInfo.Class.Equals("Photo Greeting Card Flat"))
            {
                _cardClass = MGCHelper.CardClass.PhotoFlat;
            }

            // A square card (equal width and height) is treated as Portrait.
            if (_contentInfo.Width > _contentInfo.Height)
            {
                _cardOrientation = MGCHelper.Orientation.Landscape;
            }
            else
            {
                _cardOrientation = MGCHelper.Orientation.Portrait;
            }

            if (State.Contains("categories"))
            {
                // don't use this anymore
                ArrayList al = State["categories"] as ArrayList;
            }
            #endregion

            #region Set our sticky states
            // The rendered-image dictionary is shared through State across visits and created
            // fresh only when none is stored.
            if (State.Contains("GreetingCard-Rendered-Images"))
            {
                _renderedImages = State["GreetingCard-Rendered-Images"] as Dictionary<string, Image>;
            }
            else
            {
                 _renderedImages = new Dictionary<string, Image>();
            }
            
            // The face index must be restored before CurrentLayer, because the layer property
            // reads and writes the slot of the current face.
            if (State.Contains("GreetingCard-Card-Face-Index"))
            {
                CardFaceIndex = (State["GreetingCard-Card-Face-Index"] as int?).Value;
            }
            else
            {
                CardFaceIndex = 0;
            }

            // All per-face layer slots are cleared, so only the current face's layer can be
            // restored from State.
            for (int i = 0; i < _cardFaceCurrentlayerIndex.Length; i++)
            {
                _cardFaceCurrentlayerIndex[i] = -1;
            }

            if (State.Contains("GreetingCard-Current-Layer-Index"))
            {
                CurrentLayer = (State["GreetingCard-Current-Layer-Index"] as int?).Value;
            }
            else
            {
                CurrentLayer = -1;
            }

            // Flag set by AddOneToCurrentLayer before a text edit; it raises the layer once (for
            // example 2 becomes 3) and is removed so later entries don't repeat it.
            if (State.Contains("AddOneToCurrentLayer"))
            {
                CurrentLayer = CurrentLayer + 1;
                State.Remove("AddOneToCurrentLayer");
            }

            // Unboxing cast: the saved hole index must be an int; SaveState writes
            // ActiveContentHole under this key.
            if (State.Contains("GreetingCard-Current-Hole-Index"))
            {
                ActiveContentHole = (int)State["GreetingCard-Current-Hole-Index"];
            }
            else
            {
                ActiveContentHole = -1;
            }

            ActiveUpsellHelper.Instance.startMonitoring(State);
            #endregion
        }

        /// <summary>
        /// Interface form controller - iPhone
        /// </summary>
        public bool ShouldPlayAudio
        {
            get
            {
                return _shouldPlayAudio;
            }
        }

        /// <summary>
        /// Interface form controller - iPhone
        /// </summary>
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
        /// Method to return Current Writeable Font List
        /// </summary>
        public List<string> FontNameList
        {
            get
            {
                // Uses the language-specific config key when it exists, otherwise the "Default
                // Font List" key, and returns the string stored under each value name in the order
                // the names are listed.
                string currentLanguage = "Default Font List";
                if (Cfg.KeyExists("TextConfig\\TextComposeAgg\\" + MediaSupport.Instance.CurrentLanguage))
                {
                    currentLanguage = MediaSupport.Instance.CurrentLanguage;
                }
                string[] values = Cfg.GetValueNames("TextConfig\\TextComposeAgg\\" + currentLanguage);

                List<string> fontFaceNameList = new List<string>();
                foreach (string valueName in values)
                {
                    fontFaceNameList.Add(Cfg.GetString("TextConfig\\TextComposeAgg\\" + currentLanguage, valueName));
                }

                return fontFaceNameList;
            }
        }

        /// <summary>
        /// Interface form controller - iPhone
        /// </summary>
        public void NavigateAddText()
        {
            // SaveState runs first so the face and hole are restored when the text screen returns
            // here.
            SaveState();
            State["addText"] = "yes";
            Navigate("addText");
        }

        /// <summary>
        /// Navigate to the WritableText entry view
        /// </summary>
        /// <param name="writeableLayer"></param>
        public void NavigateAddWriteableText(IEditableLayer2 writeableLayer)
        {
            // The layer is kept in State under "writeableLayer", which CreateTheProduct reads and
            // then removes on the next load.
            SaveState();           
            State["textWriteables"] = ((IEditableWritableTextLayer)(writeableLayer)).WritableCaption;
            State["writeableLayer"] = writeableLayer;
            Navigate("addWritableText");
        }

        /// <summary>
        /// Interface form controller - iPhone
        /// </summary>
        public void NavigateEditText()
        {
            SaveState();
            Navigate("addText");
        }

        /// <summary>
        /// When we go into editing a text layer, add one to give us the layer above the one you were on to start
        /// </summary>
        public void AddOneToCurrentLayer()
        {
            // Only sets a flag; the layer actually moves up one on the next EnteringForm.
            State["AddOneToCurrentLayer"] = true;
        }

        /// <summary>
        /// Interface form controller
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="sourcePicture"></param>
        /// <param name="destPicture"></param>
        public void SwapPicturesInPage(int pageIndex, CreativePictureInfo sourcePicture, CreativePictureInfo destPicture) 
        {
            int sourceItemBatchIndex = sourcePicture.TheProductItemIdentifier.ItemID;
            sourceItemBatchIndex.ToString();

            int destItemBatchIndex = destPicture.TheProductItemIdentifier.ItemID;
            destItemBatchIndex.ToString();

                       
        }

        /// <summary>
        /// Interface form controller - iPhone
        /// </summary>
        public string DisplayCreativeCategoryPath
        {
            // Rejoins the '|'-separated navigation path with " | " and, except for stationery,
            // appends the content name; line breaks become spaces. Example: "Birthday|Kids" with
            // name "Balloons" gives "Birthday | Kids | Balloons".
            get
            {
                _displayCreativeCategoryPath = "";
                string temp = _creativeCategoryPath;
                string[] test = temp.Split(new char[] { '|' });
                int i = 1;
                foreach (string s in test)
                {
                    if (i < test.Length)
                    {
                        _displayCreativeCategoryPath = _displayCreativeCategoryPath + s + " | ";
                    }
                    else
                    {
                        _displayCreativeCategoryPath += s;
                    }
                    i++;
                }

                // DR 519085
                if (CardClass != MGCHelper.CardClass.Stationary)
                {
                    _displayCreativeCategoryPath = _displayCreativeCategoryPath + " | " + _contentInfo.Name;
                }
                _displayCreativeCategoryPath = _displayCreativeCategoryPath.Replace("\r\n", " ");
                return _displayCreativeCategoryPath;
            }
        }

        /// <summary>
        /// Interface form controller
        /// </summary>
        public int CurrentCardFaceIndex
        {
            get
            {
                return CardFaceIndex;
            }
            // Wraps out-of-range values: anything above the last face becomes 0 and anything below
            // 0 becomes the last face, so with 4 faces, 4 gives 0 and -1 gives 3.
            set
            {
                CardFaceIndex = value;
               
                if (CardFaceIndex > GetNumCardFaces() - 1)
                {
                    CardFaceIndex = 0;
                }
                if (CardFaceIndex < 0)
                {
                    CardFaceIndex = GetNumCardFaces() - 1;
                }
                IProductInstance tmpInst = GetProductInstance();
                
            }
        }  

        /// <summary>
        /// Interface form controller
        /// </summary>
        public bool AutoPopupPicturesPanelOnEntry
        {
            get
            {
                return _autoPopupPicturesPanelOnEntry;
            }
            set
            {
                _autoPopupPicturesPanelOnEntry = value;
            }
        }

        /// <summary>
        /// Interface form controller
        /// </summary>
        public MGCHelper.Orientation CardOrientation
        {
            get
            {
                return _cardOrientation;
            }
        }

        /// <summary>
        /// Interface form controller
        /// </summary>
        /// <returns></returns>
        public int NumberFixedImageHolesOnPage(int faceIndex)
        {
            // Changing to explicit cast from implicit as we now have a strongly typed method
            // in greeting card to get a face.
            return ((ISpecialtyProductPart)this.MyGreetingCard.GetFace(faceIndex)).NumImageHoles;
        }

        /// <summary>
        /// Return the total number of image holes that appear on the current page
        /// </summary>
        public int NumberHolesOnCurrentPage
        {
            get
            {

                // Counts every hole on the face, image and text alike; this is the length of the
                // slot arrays built by GetMyProductItems.
                return ((ISpecialtyProductPart)CurrentCardFace).Holes.Count;
            }
        }

        /// <summary>
        /// Interface form controller
        /// </summary>
        public int FloatingImageHolesOnCurrentPage
        {
            get
            {
                return ((IHaveSafeRegions)CurrentCardFace).NumSafeRegionInputs;
            }
        }

        /// <summary>
        /// Interface form controller
        /// </summary>
        public int SuggestedTextAreasOnCurrentPage
        {
            get
            {
                // Counts text-block holes whose first text box holds only sample text; each text
                // hole's input must be a text box collection with at least one box.
                int suggestedTextAreas = 0;
                foreach(IProductInputHole holes in ((ISpecialtyProductPart)CurrentCardFace).Holes)
                {
                    if (holes.IsForATextBlock)
                    {
                        ITextBoxCollection textboxes = holes.Input as ITextBoxCollection;
                        ITextBox textbox = textboxes[0];
                        if (textbox.SuggestedTextIsSampleTextOnly)
                        {
                            suggestedTextAreas++;
                        }
                    }

                }
                return suggestedTextAreas;
            }
        }

        /// <summary>
        /// This is a new method for iPad which returns a list of hole indices that are text holes
        /// </summary>
        /// <returns></returns>
        public List<int> TextHolesOnCurrentCardFace
        {
            get
            {
                // Indices are positions in the face's full Holes list, so they match the slot
                // indices used by ActiveContentHole.
                List<int> textHoles = new List<int>();
                int i = 0;
                foreach (IProductInputHole holes in ((ISpecialtyProductPart)CurrentCardFace).Holes)
                {
                    if (holes.IsForATextBlock)
                    {
                        textHoles.Add(i);
                    }
                    i++;
                }
                return textHoles;
            }
        }

        /// <summary>
        /// This is a new method for iPad which returns a list of holeinfo for the List<HoleInfo> constructor in ImaCompositionEditor
        /// </summary>
        /// <returns></returns>
        public List<ImaCompositionEditor.HoleInfo> HoleInfosForCurrentCardFace
        {
            get
            {
                // Produces one entry per hole, in hole order, using the normalized input ROI and
                // rotation; every hole is unselectable, and free-form text holes are neither
                // expandable nor contractable.
                List<ImaCompositionEditor.HoleInfo> infos = new List<ImaCompositionEditor.HoleInfo>();
                int i = 0;
                foreach (IProductInputHole holes in ((ISpecialtyProductPart)CurrentCardFace).Holes)
                {
                    System.Drawing.RectangleF r = holes.InputNormalizedRoi.ToRectangleF();
                    bool belongsToTextBlock = holes.IsForATextBlock;
                    double angle = holes.RotationAngle;
                    Sizeability s = Sizeability.Contractable | Sizeability.Expandable;
                    if (holes is ProductInputFFHole && holes.IsForATextBlock)
                    {
                        s = Sizeability.Neither; // this fixed ICE FF on graphics layer with sizer error
                    }
                    Selectability sel = Selectability.Unselectable;
                    ImaCompositionEditor.HoleInfo hi = new ImaCompositionEditor.HoleInfo(r, angle, i, belongsToTextBlock, sel, s);
                    infos.Add(hi);
                    i++;
                }

                return infos;
            }
        }

        /// <summary>
        /// Interface form controller
        /// </summary>
        public int FloatingImageHolesMax
        {
            get
            {
                return ((IHaveSafeRegions)CurrentCardFace).MaxNumSafeRegionInputs;
            }
        }
        
        /// <summary>
        /// Get/set the current card pictures CurrentLayer index
        /// </summary>
        public int CurrentLayer
        {
            get
            {
                // Reads the slot for the current face, so changing CardFaceIndex changes the layer
                // returned; the face index must lie within 0..3.
                return _cardFaceCurrentlayerIndex[CardFaceIndex];
            }
            set
            {
                _cardFaceCurrentlayerIndex[CardFaceIndex] = value;
                _currentLayerIndex = value;
            }
        }

        /// <summary>
        /// Return the card class for the Greeting Card content
        /// </summary>
        public MGCHelper.CardClass CardClass
        {
            get 
            {
                return _cardClass;
            }
        }

        /// <summary>
        /// Return the usage class for the Greeting Card content
        /// </summary>
        public MGCHelper.Usage CardUsage
        {
            get
            {
                return _cardUsage;
            }
        }
        
        /// <summary>
        /// Interface form controller
        /// </summary>
        public List<IProductItem> CurrentProductItems
        {
            get
            {
                return _currentProductItems;
            }
        }

        /// <summary>
        /// Interface form controller
        /// </summary>
        /// <returns></returns>
        public bool HasBorder()
        {
            // Returns false when the product ID appears in either of the two borderless specialty
            // categories, and true otherwise, including when the ID is null. Both filters run
            // against a single loaded cross-reference collection.
            bool hasBorder = true;   
            string currentProduct = _productIdentifier;

            if ((currentProduct != null))
            {
                IBOFactory boFactory = new BOFactory();
                IRowCollection categoryProducts = (IRowCollection)boFactory.GetBO("CategoryToProductXRefCollection", true);

                IRow[] filteredProducts = categoryProducts.GetRows(true, "CategoryName = 'ProdCat_GreetingDuplexThermal_SpecialtyProducts'");
                foreach (IRow row in filteredProducts)
                {

                    string pid = row["ProductIdentifier"].ToString();

                    if (pid.Equals(currentProduct))
                    {
                        hasBorder = false;
                        break;
                    }
                }

                filteredProducts = categoryProducts.GetRows(true, "CategoryName = 'ProdCat_GreetingCard_SpecialtyProducts'");
                foreach (IRow row in filteredProducts)
                {

                    string pid = row["ProductIdentifier"].ToString();

                    if (pid.Equals(currentProduct))
                    {
                        hasBorder = false;
                        break;
                    }
                }
            }
            return hasBorder;
        }

        /// <summary>
        /// Interface form controller - iPad-only
        /// </summary>
        public bool MorePicturesPanelVisible
        {
            get
            {
                return _morePicturesPanelVisible;
            }
            set
            {
                _morePicturesPanelVisible = value;
            }
        }
        #endregion


        public void GetUserPictures()
        {
            // Cancels any queued preview render for this application before leaving, and makes
            // sure the product has a quantity of at least 1 while the user picks pictures.
            Velneto.RetailPlatform.Imaging.ImageObjects.RenderThread.Queue.Delete(State["application-name"].ToString() + PREVIEW_SUFFIX);

            SaveState();  
            if (_gcpi.Quantity == 0)
            {
                _gcpi.Quantity = 1;
            }
            Navigate("getMorePictures");
        }
        
        public bool LoadCreatives()
        {
            _logger.LogInfo("LoadCreatives - Entering");
            // Any exception from CreateTheProduct, including its own throw when MIKE doesn't list
            // the new product, is logged and turned into false; the event fires only on success.
            try
            {
                CreateTheProduct();
                FireCreativesLoaded();
                return true;
            }
            catch (Exception ex)
            {
                _logger.LogErr("LoadCreatives - Failed to Load Creatives" + ex);
                return false;
            }            
        }
        /// <summary>
        /// Active hole control for toggling the Add/Change and Remove button, as well as
        /// applying the card image/settings to the editor panel.
        /// </summary>
        public virtual int ActiveContentHole
        {
            get
            {
                return _activeContentHole;
            }
            // No range check here; callers compare it against the slot array length before use.
            set
            {
                _activeContentHole = value;
            }
        }

        /// <summary>
        /// Convenience property to see if the current active content hole is empty.
        /// </summary>
        public bool ActiveContentHoleEmpty
        {
            get
            {
                // True when there is no product, when the active hole is outside the slot array
                // (including -1), or when that slot is empty.
                if (CurrentProduct == null)
                {
                    return true;
                }

                IProductItem[] items = GetMyProductItems(true);
                if (items.Length > 0 && ActiveContentHole >= 0 && ActiveContentHole < items.Length)
                {
                    if (items[ActiveContentHole] != null)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Attempt to find the next open image hole index 
        /// </summary>
        public int NextEmptyImageHole
        {
            get
            {
                if (CurrentProduct == null)
                {
                    return -1;
                }
                
                // Returns the first empty slot whose hole takes an image, so empty text holes are
                // skipped. Example: slots [item, empty text hole, empty image hole] give 2; -1
                // means none or no product.
                IProductItem[] items = GetMyProductItems(true);
                for(int i=0;i < items.Length;i++)
                {
                    if (items.Length>0 && i<items.Length && items[i]==null && ((ISpecialtyProductPart)CurrentCardFace).Holes[i].IsForAnImage)
                    {
                        return i;
                    }
                }
                return -1;
                
            }
        }

        /// <summary>
        /// Convenience method to see if hole index imageHole is empty.
        /// </summary>
        /// <param name="imageHole"></param>
        /// <returns></returns>
        public bool ImageHoleEmpty(int imageHole)
        {
            // Same test as ActiveContentHoleEmpty, for an explicit hole index.
            if (CurrentProduct == null)
            {
                return true;
            }

            IProductItem[] items = GetMyProductItems(true);
            if (items.Length > 0 && imageHole >= 0 && imageHole < items.Length)
            {
                if (items[imageHole] != null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return true;
        }

        public RectangleF ActiveImageROI
        {
            get
            {
                // Requires an item in the active hole; its data supplier must be a ProductEdits,
                // whose region of interest is copied into a RectangleF.
                IProductItem[] items = GetMyProductItems(true);

                ProductEdits edits = (items[ActiveContentHole].GetItemDataSupplier(ActiveContentHole) as IEditImage) as ProductEdits;

                Roi roi = edits.RegionOfInterest;
                RectangleF retRoi = new RectangleF((float)roi.XLoc, (float)roi.YLoc, (float)roi.Width, (float)roi.Height);
                return retRoi;
            }
            set
            {
                // Writes a new Roi straight into the active item's edits; the active hole must
                // hold an item.
                Roi roi = new Roi(value);
                IProductItem[] items = GetMyProductItems(true);

                ProductEdits edits = (items[ActiveContentHole].GetItemDataSupplier(ActiveContentHole) as IEditImage) as ProductEdits;
                edits.RegionOfInterest = roi;
            }
        }

        public RectangleF PlaceHolderROI
        {
            get
            {
                // Centers a 3-by-2 box (2-by-3 for portrait) inside the card, as fractions of the
                // content width and height. Example: landscape content 7 by 5 gives width 3/7 ≈
                // 0.429 and height 0.4, so X ≈ 0.286 and Y = 0.3.
                RectangleF roi = new RectangleF(0.0f, 0.0f, 1.0f, 1.0f);

                if (CardOrientation == MGCHelper.Orientation.Landscape)
                {
                    float width = 3.0f / (float)_contentInfo.Width;
                    float height = 2.0f / (float)_contentInfo.Height;
                    roi.X = (1.0f - width) / 2;
                    roi.Y = (1.0f - height) / 2;
                    roi.Width = width;
                    roi.Height = height;
                }
                else
                {
                    float width = 2.0f / (float)_contentInfo.Width;
                    float height = 3.0f / (float)_contentInfo.Height;
                    roi.X = (1.0f - width) / 2;
                    roi.Y = (1.0f - height) / 2;
                    roi.Width = width;
                    roi.Height = height;
                }
                return roi;
            }
        }

        /// <summary>
        /// PreviewSize is a property of the FormGreetingCardCompositionController because the controller needs it to calculate hole placements on a GreetingCard (Hole Roi is available, but not max(width,heigth) 
        /// </summary>
        public System.Drawing.Size PreviewSize 
        {
            set
            {
                // Also records the larger side, for example 600 for 800x600 swapped to 600x800
                // gives 800 either way.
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
        
        public Rectangle GetHoleRectangle(int holeIndex)
        {
            // Uses the current face; the hole index counts image holes only, as in the private
            // overload.
            return GetHoleRectangle(CardFaceIndex, holeIndex);
        }

        public GreetingCard MyGreetingCard
        {
            get
            {
                return _greetingCard;
            }
            set
            {
                _greetingCard = value;
            }
        }

        public IGreetingCardFace CurrentCardFace
        {
            get
            {
                // Null when there is no card yet; otherwise the face at the current index, which
                // the setter of CurrentCardFaceIndex keeps in range.
                if (MyGreetingCard != null)
                {
                    if ((CardFaceIndex >= 0) && (CardFaceIndex <= MyGreetingCard.NumberOfParts))
                    {                        
                        return MyGreetingCard.GetFace(CardFaceIndex);
                    }
                }
                return null;
            }
        }

        public int CardFaceIndex
        {
            // Plain storage with no wrapping; only CurrentCardFaceIndex applies the range rules.
            get;
            set;
        }

        public void NeedPreviewImage(int maxDimension)
        {
            int holeIndex = ActiveContentHole;
            Image image = null;

            // Renders the whole product at preview input resolution, blocking until the queue
            // returns, and disposes the returned image right away so no bitmap is kept here.
            RenderRequest request = new RenderRequest(
                "FormBorderCompositionICEController+fullPreview",
                CurrentProduct.RenderProduct(), null, (uint)maxDimension);
            request.InputRes = ImageSize.Preview;
            RenderThread.Queue.AddAndWait(request, out image);
            if (image != null)
            {
                image.Dispose();
            }
        }

        /// <summary>
        /// The numbers of cards on the specified page
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <returns></returns>
        public int GetNumberOfPicturesOnPage(int pageIndex)
        {
            // Zero without a product; otherwise counts the items tagged with that face.
            if (GetProductInstance() == null)
            {
                return 0;
            }
            else
            {
                return GetMyNumberOfPicturesOnPage(pageIndex);
            }
        }

        /// <summary>
        /// Returns the number of cards on the current page
        /// </summary>
        /// <returns></returns>
        public int GetNumberOfPicturesOnCurrentPage()
        {
            if (GetProductInstance() == null)
            {
                return 0;
            }
            else
            {
                return GetMyNumberOfPicturesOnCurrentPage();
            }
        }

        /// <summary>
        /// Maximum pictures per page
        /// </summary>
        public int MaxPicturesPerPage
        {
            get
            {
                // One picture per page whenever a product exists.
                if (GetProductInstance() == null)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// virtual create and add item method
        /// </summary>
        /// <param name="imageIndex"></param>
        /// <returns></returns>
        protected virtual IProductItem CreateProductItemAndAddToFace(int imageIndex)
        {
            IProductItem productItem = null;
            // Destination and application name come straight from State and are passed to MIKE
            // when creating the item.
            string dest = (string)State["Destination"];
            string appname = State["application-name"].ToString();
            try
            {                
                // The image index selects from the unplaced items list, and the new item is a copy
                // made by MIKE from that item and its input source.
                productItem = _mike.CreateItem(CurrentProductItems[imageIndex], CurrentProductItems[imageIndex].InputSource, "Write1toDisk", dest, appname, null);
                if (productItem == null)
                {
                    _logger.LogErr("FormGreetingCardComposition:Mike had a problem creating the product item, bailing out of CreateNewItem");
                    return productItem;
                }

                // Placement comes before tagging because a free-form placement assigns a new
                // ActiveContentHole, and the hole tag below must record that index.
                AddProductItemToFace(productItem);

                productItem.ClientData.Add(IMAGE_INDEX_HASH_KEY, imageIndex);
                productItem.ClientData.Add(CARDFACE_INDEX_HASH_KEY, CardFaceIndex);
                productItem.ClientData.Add(IMAGEHOLE_INDEX_HASH_KEY, ActiveContentHole);
                // Added to the product only after all three tags exist, so the face and hole
                // filters find it straight away.
                AddMyItem(productItem);
            }
            catch (Exception ex)
            {
                // Failures are logged and the item created so far, or null, is returned;
                // AddPictureToPage treats null as failure.
                _logger.LogErr("FormGreetingCardComposition: Error adding the copy of the image source to Mike" + ex);
            }
            return productItem;
        }

        /// <summary>
        /// add product item to greeting card or card face
        /// </summary>
        /// <param name="item"></param>
       private void AddProductItemToFace(IProductItem item)
        {
            IProductItem3 item3 = item as IProductItem3;

            // Faces that accept safe-region inputs get a free-form input; the region ID used is
            // the last one enumerated, or null when the face has none.
            if (CurrentCardFace.CanAddSafeRegionInput)
            {
                    Dictionary<string, ISafeRegion> allRegions = CurrentCardFace.SafeRegions;
                    string srId = null;
                    if (allRegions != null && allRegions.Count > 0)
                    {
                        foreach(string key in allRegions.Keys)
                        {
                            ISafeRegion myRegion = allRegions[key];
                            srId = myRegion.ID;
                        }
                    }
                    // The new free-form hole's index becomes the active hole.
                    ActiveContentHole = CurrentCardFace.AddFreeFormInput(srId, item3.AsIProductCompoundInput,
                                                    null, true);
                }
                else
                {
                    // Fixed holes receive the input at the current active hole, which must be
                    // chosen beforehand.
                    CurrentCardFace.AddInput(item3.AsIProductCompoundInput, ActiveContentHole);
                }
        }

 

        private IInputSource[] InputSources()
        {
            // The input source collection name lives in the session's "session-state" hashtable;
            // without it an empty array is returned.
            ISession localSession = SessionManager.Instance.GetTaskSession(State.TaskId);
            Hashtable ht = localSession.GetBusinessObject("session-state") as Hashtable;
            if (ht.Contains("current-input-source-collection"))
            {
                string currentInputSourceCollection = (string)ht["current-input-source-collection"];
                return _mike.GetSources(currentInputSourceCollection);
            }
            return new IInputSource[0];
        }

        public void ReplacePictureOnPage(int imageIndex)
        {
            // Delete runs first on the active hole; for free-form holes it resets
            // ActiveContentHole to -1, and the add then proceeds from whatever index the delete
            // left.
            DeletePictureFromPage();
            AddPictureToPage(imageIndex);
        }

        public void AddPictureToPage(int imageIndex)
        {
            // Because we're adding in normal LTR language
            IProductItem productItem = null;

            productItem = CreateProductItemAndAddToFace(imageIndex);
            if (productItem == null)
            {
                _logger.LogErr("FormGreetingCardComposition: Mike had a problem creating the product item, bailing out of AddPictureToPage");
                return;
            }

            // The upsell helper is told about one more copy of that image only when the item was
            // created.
            ActiveUpsellHelper.Instance.quantityChanged(imageIndex, 1);
        }
        
        /// <summary>
        /// Interface form controller
        /// </summary>
        public void DeletePictureFromPage()
        {

            // Normally targets the item in the active hole; on faces with safe-region inputs it
            // takes the face's first item in product order instead.
            ProductItemIdentifier rtlIdentifier = CurrentProductItemIdentifier;
            if (CurrentCardFace.NumSafeRegionInputs > 0)
            {
                rtlIdentifier = null;
                IProductItem[] myItems = GetMyProductItems();
                if (myItems[0] != null)
                {
                    rtlIdentifier = myItems[0].Identifier;
                }
            }

            if (rtlIdentifier == null)
            {
                _logger.LogErr("FormGreetingCardComposition::DeletePictureFromPage, CurrentProductItemIdentifier returned null.");
                return;
            }
            IProductItem prod = _mike.ConvertProductItemID(rtlIdentifier);


            // The item is detached from the product first, then deleted in MIKE only if the
            // product no longer lists it.
            RemoveMyItem(prod);
            IProductItem[] items = CurrentProduct.GetProductItems();
            bool match = false;
            foreach (IProductItem item in items)
            {
                if (item.Identifier.Equals(prod.Identifier))
                {
                    match = true;
                    break;
                }
            }
            if (prod != null && !match)
            {
                _mike.DeleteItem(prod);  // try to keep management of the item instance in PRODUCT
            }

            
            // For a free-form hole the input is also removed from the card part and no hole stays
            // active; fixed holes keep their index.
            IProductInputHole tmpHole = CurrentCardFace.Holes[ActiveContentHole];
            if (tmpHole != null)
            {
                if (tmpHole is ProductInputFFHole)
                {
                    IProductCompoundInput input = CurrentCardFace.Holes[ActiveContentHole].Input;
                    ((ISpecialtyProduct)CurrentCardFace.MyCard).RemoveFromPart(input, true, CurrentCardFaceIndex);
                    ActiveContentHole = -1;
                }
            }
        }
        
        /// <summary>
        /// Interface form controller
        /// </summary>
        public void ZoomCropPictureEdit()
        {
            NavigateToEdit("zoomCrop");
        }

        /// <summary>
        /// Interface form controller
        /// </summary>
        public void SepiaPictureEdit()
        {
            NavigateToEdit("sepia");
        }

        /// <summary>
        /// Interface form controller
        /// </summary>
        /// <returns></returns>
        public virtual void RotatePicture()
        {
            // Rotates the active hole's item by 90 degrees through MIKE; without an item in the
            // active hole it only logs.
            ProductItemIdentifier identifier = CurrentProductItemIdentifier;
            if (identifier == null)
            {
                _logger.LogErr("FormGreetingCardComposition::RotatePicture, CurrentProductItemIdentifier returned null.");
                return;
            }
            IProductItem item = _mike.ConvertProductItemID(identifier);
            MIKE.RotateItem(item, 90, true);
        }

        /// <summary>
        /// Interface form controller
        /// </summary>
        public void RetouchPictureEdit()
        {
           NavigateToEdit("retouch");
        }

        public void RedEyePictureEdit()
        {
            NavigateToEdit("redEye");
        }
        /// <summary>
        /// Interface form controller
        /// </summary>
        public void PetEyePictureEdit()
        {
            NavigateToEdit("petEye");

        }

        /// <summary>
        /// Interface form controller
        /// </summary>
        public void EnhancePictureEdit()
        {
            NavigateToEdit("autoEnhance");
        }

        /// <summary>
        /// Interface form controller
        /// </summary>
        public void ColorRestoreEdit()
        {
            NavigateToEdit("restore");
        }

        /// <summary>
        /// Interface form controller
        /// </summary>
        public void ColorAdjustPictureEdit()
        {
            NavigateToEdit("color");
        }

        /// <summary>
        /// Interface form controller
        /// </summary>
        public void BritContPictureEdit()
        {
            NavigateToEdit("britCont");
        }

        /// <param name="editNavigation"></param>
        private void NavigateToEdit(string editNavigation)
        {
            // Edit screens get the active item and its data supplier through State; SaveState
            // keeps the face and hole so the return lands on the same picture.
            ProductItemIdentifier productItemIdentifier = CurrentProductItemIdentifier;
            if (productItemIdentifier == null)
            {
                _logger.LogErr("FormGreetingCardComposition::NavigateToEdit, CurrentProductItemIdentifier returned null.");
                return;
            }
            IProductItem prod = _mike.ConvertProductItemID(productItemIdentifier);

            State["image-to-edit"] = prod.ItemDataSupplier;
            State["item-to-edit"] = prod;
            SaveState();
            Navigate(editNavigation);
        }

        /// <summary>
        /// Interface form controller
        /// </summary>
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
        /// Interface form controller temp method, copied from Delete.  Returns the identifier, which we need
        /// since the identifier changes when we convert SMI for the product item ID
        /// </summary>
        public ProductItemIdentifier CurrentProductItemIdentifier
        {
            get
            {
                // Identifier of the item in the active hole, or null when no hole is active or it
                // is empty.
                IProductItem[] items = GetMyProductItems(true);
                if (ActiveContentHole >= 0 && ActiveContentHole < items.Length && items[ActiveContentHole] != null)
                {
                    return items[ActiveContentHole].Identifier;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Div Change API Feb2013: Color .. property.. enabeld 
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
        /// The product is deleted before ClearOutEverything because that method sets _mike to null,
        /// which DeleteTheProduct needs.
        /// </summary>
        public override void HandleTimeout()
        {
            DeleteTheProduct();
            ClearOutEverything();
            base.HandleTimeout();
        }
        /// <summary>
        /// Saves face, hole and product references so the next screen and a later return can read
        /// them.
        /// </summary>
        public override void HandleAction()
        {
            SaveState();
            base.HandleAction();
        }
        public override void HandlePrevious()
        {
            // Drops the cached preview so the next visit renders again, then deletes the product
            // while MIKE is still set.
            _previewImageWithoutHighlight = null;
            _previewImageWithoutHighlightNeedsUpdate = true;
            DeleteTheProduct();
            ClearOutEverything();
            base.HandlePrevious();
        }
        /// <summary>
        /// Interface form controller
        /// </summary>
        /// <returns></returns>
        public override bool HandleStartOver()
        {
            // Same teardown as Previous before the base start-over handling returns its result.
            _previewImageWithoutHighlight = null;
            _previewImageWithoutHighlightNeedsUpdate = true;
            DeleteTheProduct();
            ClearOutEverything();
            return base.HandleStartOver();
        }        

        /// <param name="faceIndex"></param>
        /// <param name="holeIndex"></param>
        /// <returns></returns>
        private Rectangle GetHoleRectangle(int faceIndex, int holeIndex)
        {
            // Only image holes are listed, so holeIndex counts image holes and not positions in
            // the full Holes list.
            Rectangle roi = new Rectangle(0, 0, 0, 0);

            List<IProductInputHole>cardFaceHoles = new List<IProductInputHole>();
            foreach (IProductInputHole holes in ((ISpecialtyProductPart)MyGreetingCard.GetFace(faceIndex)).Holes)
            {
                if (holes.IsForAnImage)
                {
                    cardFaceHoles.Add(holes);
                }
            }

            // Scales the normalized ROI by the face size, then shifts by half the difference
            // between preview and face size to center the face. Example: face 600x400, preview
            // 800x600, ROI (0.1, 0.2, 0.5, 0.5) gives (60, 80, 300, 200) then (160, 180, 300,
            // 200). An index out of range gives an empty rectangle.
            if (cardFaceHoles.Count >= 0 && holeIndex < cardFaceHoles.Count)
            {
                Roi myRoi = cardFaceHoles[holeIndex].ImageNormalizedRoi;
                double dx = myRoi.XLoc;
                double dy = myRoi.YLoc;
                double dwidth = myRoi.Width;
                double dheight = myRoi.Height;

                // These are the internal pixel coordinates for said hole
                roi.X = (int)(dx * ((ISpecialtyProductPart)MyGreetingCard.GetFace(faceIndex)).Width);
                roi.Y = (int)(dy * ((ISpecialtyProductPart)MyGreetingCard.GetFace(faceIndex)).Height);
                roi.Width = (int)(dwidth * ((ISpecialtyProductPart)MyGreetingCard.GetFace(faceIndex)).Width);
                roi.Height = (int)(dheight * ((ISpecialtyProductPart)MyGreetingCard.GetFace(faceIndex)).Height);

                roi.X = roi.X + (_previewSize.Width - (int)((ISpecialtyProductPart)MyGreetingCard.GetFace(faceIndex)).Width) / 2;
                roi.Y = roi.Y + (_previewSize.Height - (int)((ISpecialtyProductPart)MyGreetingCard.GetFace(faceIndex)).Height) / 2;
            }

            return roi;
        }

        private IRenderable GetRenderable(int holeIndex)
        {            
            // Indexes the compact current-face list in product order, not the hole slots.
            IProductItem[] items = null;
            items = GetMyProductItems();
            return items[holeIndex].RenderProductItem();                    
        }

        /// <summary>
        /// New interface method
        /// </summary>
        /// <returns></returns>
        public bool NeedText
        {
            get
            {
                // True only when "needs-text" reads "true" after trimming, ignoring case.
                bool needsText = false;
                if (State.Contains("needs-text"))
                {
                    string txt = State["needs-text"].ToString();
                    if (txt.ToLower().Trim().Equals("true"))
                    {
                        needsText = true;        
                    }
                }

                return needsText;
            }
        }

        public bool textEditInChain
        {
            get
            {
                // The render product must be an IEditImage; a failed cast or any other exception
                // is logged and read as false.
                try
                {
                    Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage anieditimage = (Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage)CurrentProduct.RenderProduct();
                    return anieditimage.EditIsInChain(Velneto.RetailPlatform.Imaging.Common.EditNames.TextName);
                }
                catch (Exception e)
                {
                    _logger.LogErr("Exception when calculating if text edit is in chain, exception = " + e.ToString());
                    return false;
                }
               
            }
        }

        
        public void ClearOutEverything()
        {
            // Removes every sticky key this screen uses so the next product starts clean, and
            // drops MIKE.
            if (State.Contains("GetMorePicturesReDirected")) State.Remove("GetMorePicturesReDirected");
            if (State.Contains("itembatch-information")) State.Remove("itembatch-information");
            if (State.Contains("GreetingCard-Card-Face-Index")) State.Remove("GreetingCard-Card-Face-Index");
            if (State.Contains("GreetingCard-Current-Layer-Index")) State.Remove("GreetingCard-Current-Layer-Index");
            if (State.Contains("current-product-instance")) State.Remove("current-product-instance");
            if (State.Contains("auto-popup-picture-panel")) State.Remove("auto-popup-picture-panel");
            if (State.Contains("image-to-edit")) State.Remove("image-to-edit");
            if (State.Contains("GreetingCard-Rendered-Images")) State.Remove("GreetingCard-Rendered-Images");
            if (State.Contains("textWritables")) State.Remove("textWritables");
            if (State.Contains("writeableLayer")) State.Remove("writeableLayer");
            if (State.Contains("card-orientation")) State.Remove("card-orientation");
            if (State.Contains("AddOneToCurrentLayer")) State.Remove("AddOneToCurrentLayer");
            _mike = null;

            if (State.Contains("GreetingCard-Product-Instance-Identifier")) State.Remove("GreetingCard-Product-Instance-Identifier");
            if (State.Contains("GreetingCard-Current-Hole-Index")) State.Remove("GreetingCard-Current-Hole-Index");
            // Disposes and clears the shared rendered-image dictionary; the same instance was
            // stored in State, so nothing may keep using those images.
            if (_renderedImages != null)
            {
                foreach (Image image in _renderedImages.Values)
                {
                    if (image != null)
                    {
                        image.Dispose();
                    }
                }
                _renderedImages.Clear();
                _renderedImages = null;
            }
        }

        /// <summary>
        /// Remove the file no matter if it's qualified or not.  
        /// This function swallows any exceptions if it's unable to clean.  Released memory 
        /// must be at least "attempted" as per DR 237618 (so that the released memory
        /// we now don't attempt to use won't kill somebody later).
        /// </summary>
        /// <param name="path"></param>
        private void DeleteFile(string path)
        {
            // Qualifies the path before checking it, and logs any failure instead of throwing.
            try
            {
                path = PathAccessor.Qualify(path, true);
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("CleanupExternalFileRefs exception" + ex);
            }
        }

        private void SaveState()
        {
            // These keys are what EnteringForm and the following screens read back; the face index
            // must be written here for the face to survive the round trip.
            State["GreetingCard-Card-Face-Index"] = CardFaceIndex;
            State["GreetingCard-Current-Hole-Index"] = ActiveContentHole;
            State["GreetingCard-Cardface"] = CurrentCardFace;
            State["GreetingCard-Rendered-Images"] = _renderedImages;
            State["auto-popup-picture-panel"] = _autoPopupPicturesPanelOnEntry;
            State["current-product-instance"] = GetProductInstance();
            State["GreetingCard-Card-Class"] = _cardClass;
            State["card-orientation"] = _cardOrientation.ToString();
        }


        /// <summary>
        /// GreetingCardCompositionICEViewModel2 interface 
        /// </summary>
         public Velneto.RetailPlatform.Imaging.Common.TextJustification Justification2 
        {
            get;
            set;
        }

        private string ProductDestination
        {
            get
            {
                // An explicit "ProductDestination" in State wins; otherwise the first destination
                // the product support manager offers for this product and media type is used, or
                // an empty string when none is offered.
                if (State.Contains("ProductDestination") && State["ProductDestination"] != null)
                {
                    return (string)State["ProductDestination"];
                }
                
                string currentProduct = (string)State["CURRENTPRODUCTID"];
                string mediaType = "";

                if (State.Contains("gc-media-type"))
                {
                    mediaType = (string)State["gc-media-type"];
                }
                else
                {
                    mediaType = (string)State["media-type"];
                }
                string appName = (string)State["application-name"];
                string[] destinationsAvailable;
                bool forBtc = false;
                // A missing "Destination" key makes the comparison throw, which is swallowed so
                // the behind-the-counter flag stays false.
                try
                {
                    if ((((string)State["Destination"])).Equals("BehindTheCounterThermal"))
                    {
                        forBtc = true;
                    }
                }
                catch {}
                ProductSupportMgr.Mgr.GetProductDestinationsAvailable(currentProduct, mediaType,forBtc, out destinationsAvailable);
                string defaultDestination= "";
                if (destinationsAvailable!=null&&destinationsAvailable.Length>0)
                {
                    defaultDestination = destinationsAvailable[0];
                }
                _logger.LogInfo("FormGreetingCardCompositionController.ProductDestination - destination = \"{0}\"", defaultDestination);
                return defaultDestination;
            }
        }
        private int Servicetype
        {
            get
            {
                // Parsed from the State text; -1 when the key is absent or null, and int.Parse
                // throws on non-numeric text.
                if (State.Contains("service-type") && State["service-type"] != null)
                {
                    return int.Parse(State["service-type"].ToString());
                }
                return -1;
            }

        }

        private void CreateTheProduct()
        {
            // When a product already exists, the card is refreshed and any pending writable
            // caption is applied to its layer and committed; the layer key is removed either way.
            if (_gcpi != null) // This will be the case when a new image is drawn and the enablers are cleared
            {
                _greetingCard = _gcpi.GreetingCard;
                // Then we need to add the writables
                if (State.Contains("writeableLayer") && State.Contains("textWritables"))
                {
                    string writablesString = (State["textWritables"]) as string;
                    if (writablesString != null && writablesString.Length > 0)
                    {
                        IEditableLayer2 layer = State["writeableLayer"] as IEditableLayer2;
                        ((IEditableWritableTextLayer)(layer)).WritableCaption = writablesString;
                        layer.EndEdit(true);
                    }
                }
                if (State.Contains("writeableLayer")) 
                {
                    State.Remove("writeableLayer");
                }
            }

            // A recorded identifier means the product already exists in MIKE, so nothing new is
            // created.
            if (State.Contains("GreetingCard-Product-Instance-Identifier"))
            {
                return;
            }
        
            // Creation uses the destination, media type, application, service type and content
            // info; the identifier is stored so later entries reuse this instance.
            IProductInstance prod = _mike.CreateProduct(_productIdentifier, ProductDestination, _mediaType, _appName, Servicetype, _contentInfo);
            State["GreetingCard-Product-Instance-Identifier"] = prod.Identifier;
            _gcpi = prod as IGreetingCardProductInstance;

            _gcpi.CreativeContentCategory = _creativeContentCategory;
            
            
            _greetingCard = _gcpi.GreetingCard;
            _mike.AddProduct(_gcpi);

            
            // The instance is then taken back from MIKE's product list as the last one listed, and
            // not finding any is an error that LoadCreatives catches.
            IProductInstance[] products = _mike.GetProducts(_productIdentifier, State["application-name"].ToString());
            if (products.Length > 0)
            {
                SetProductInstance(products[products.Length - 1]);
            }
            
            if (products.Length == 0 || GetProductInstance() == null)
            {
                _logger.LogErr("EnteringForm called, product instance not found in MIKE:  defaultProductID = " + _productIdentifier + "\r\nState[application-name] = " + State["application-name"].ToString());
                throw new Exception("Product instance not found in MIKE!");
            }
            if (GetProductInstance() == null)
            {
                _logger.LogErr("FormGreetingCardComposition.CreateTheProduct(\"{0}\",\"{1}\",\"{2}\",\"{3}\") returned product instance that does not implement GreetingCardProductInstance", _productIdentifier, ProductDestination, _mediaType, _appName);
                return;
            }

            // A new product starts with one copy.
            _gcpi.Quantity = 1;
            
        }
        /// <summary>
        /// Quick patch to get past the problem where state["destination"] is not an option
        /// when we Start Over
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        private string StringOrEmpty(string s)
        {
            // Maps null to an empty string; other strings pass through unchanged.
            if (s == null)
            {
                return "";
            }
            return s;
        }
        
        protected virtual void DeleteTheProduct()
        {
            // Every item is detached and deleted in MIKE, then the product is zeroed, removed and
            // deleted; errors are logged, and _gcpi is cleared in finally even when a step fails.
            try
            {
                if (_gcpi== null)
                    return;
                
                IProductItem[] items = CurrentProduct.GetProductItems();
                foreach (IProductItem item in items)
                {
                    CurrentProduct.RemoveProductItem(item);
                    _mike.DeleteItem(item);
                }

                _gcpi.Quantity = 0;
                _mike.RemoveProduct(_gcpi);  // try to keep management of the product instance in MIKE
                _mike.DeleteProduct(_gcpi);  
            }
            catch (Exception ex)
            {
                _logger.LogErr("There was a problem in deleting the product {0}", ex.ToString());
            }
            finally
            {
                _gcpi = null;
            }
        }
        /// <summary>
        /// Fire Creatives Loaded Event
        /// </summary>
        protected virtual void FireCreativesLoaded()
        {
            _logger.LogInfo("FireCreativesLoaded - Entering");
            // Raised only when a handler is attached.
            if (CreativesLoaded != null)
            {
                CreativesLoaded();
            }
        }

        private IProductInstance CurrentProduct
        {
            get
            {
                // Goes through the overridable GetProductInstance, so a subclass's product is used
                // here.
                if (GetProductInstance() == null)
                {
                    return null;
                }
                return GetProductInstance();
            }
        }


        /// <summary>
        /// Interface form controller
        /// </summary>
        public Color CurrentColor
        {
            get;
            set;
        }

        /// <summary>
        /// Interface form controller
        /// </summary>
        public string CurrentFont
        {
            get;
            set;
        }

        /// <summary>
        /// Interface form controller
        /// </summary>
        private string CreativeDefaultFont
        {
            get;
            set;
        }

        #region Methods/properties used for video screens

        protected virtual string VideoFormat(int index)
        {
            // Looks only at the first item of the batch entry and returns its video format, or an
            // empty string when the entry isn't a video or any lookup throws.
            string svideoFormat = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                    if (item != null && item.InputSource.Source is VideoSource)
                    {
                        IVideoSource vidSrc = item.InputSource.Source as IVideoSource;
                        if (vidSrc != null)
                        {
                            svideoFormat = vidSrc.Format;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("There was a problem setting the video format...return an empty string {0}", e.ToString());
            }
            return svideoFormat;
        }

        protected virtual string VideoCodec(int index)
        {
            // Same lookup as VideoFormat, returning the codec.
            string vCodec = "";
            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem item = _currentItemBatch.GetProductItem(index, 0);
                    if (item != null && item.InputSource.Source is VideoSource)
                    {
                        IVideoSource vidSrc = item.InputSource.Source as IVideoSource;
                        if (vidSrc != null)
                        {
                            vCodec = vidSrc.Codec;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("There was a problem setting the video codec...return an empty string {0}", e.ToString());
            }
            return vCodec;
        }

        public virtual bool IsVideoSource(int index)
        {
            bool isVidSource = false;
            try
            {
                // Indices past the batch count give false; exceptions are logged and also give
                // false.
                if (index < _currentItemBatch.Count)
                {
                    IProductItem item = _currentItemBatch.GetProductItem(index, 0); // we want the first one always
                    if (item != null)
                    {
                        isVidSource = item.InputSource.Source is VideoSource;
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("There was a problem checking for VideoSource for index {0}   ", index.ToString() + e.ToString());
            }
            return isVidSource;
        }

        public virtual bool IsVideoFrameExtractionSupported(int index)
        {
            bool extractionSupported = false;
            try
            {
                // True only when the first item's source is a video that reports frame extraction
                // as supported.
                if (index < _currentItemBatch.Count)
                {
                    IProductItem item = _currentItemBatch.GetProductItem(index, 0); // we want the first one always
                    if (item != null)
                    {
                        IVideoSource vidSrc = item.InputSource.Source as IVideoSource;
                        if ((vidSrc != null) && (vidSrc.FrameExtractionSupported))
                        {
                            extractionSupported = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("There was a problem checking for VideoFrameExtractionSupported for index {0}  ", index.ToString() + e.ToString());
            }
            return extractionSupported;
        }

        public virtual bool IsVideoSelectable
        {
            get
            {
            // Subclasses can override; this controller never allows selecting videos.
            return false;
            }
        }

        public virtual string VideoTime(int index)
        {
            string retVideoTime = "";

            try
            {
                if (index < _currentItemBatch.Count)
                {
                    IProductItem item = _currentItemBatch.GetProductItem(index, 0); // we want the first one always
                    if (item != null)
                    {
                        IVideoSource vidSrc = item.InputSource.Source as IVideoSource;
                        if ((vidSrc != null) && (vidSrc.FrameExtractionSupported))
                        {
                            // Formats the duration as hours:minutes:seconds with two digits each,
                            // for example 1 h 5 min 9 s gives "01:05:09"; it is empty when
                            // extraction isn't supported.
                            TimeSpan d = vidSrc.Duration;
                            string duration = String.Format("{0:00}:{1:00}:{2:00}", d.Hours, d.Minutes, d.Seconds);
                            retVideoTime = duration;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("VideoTime - exception : {0}\n{1}", e.Message, e.StackTrace);
            }
            return retVideoTime;
        }



        public virtual void ExtractVideoThumbnailClicked(int index)
        {
            // Unsupported videos get an alert with format and codec filled in, and the user stays
            // on this screen.
            if (!IsVideoFrameExtractionSupported(index))
            {
                string vFormat = VideoFormat(index);
                string vCodec = VideoCodec(index);
                string message = MediaSupport.Instance.GetTextStringSubst("FormVideoExtraction.UnSupportedVideoFormat", new string[]{vFormat, vCodec});
                _logger.LogWarn("Video format is unsupported: format - " + vFormat + ", codec - " + vCodec + " .");

                Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox messageBox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
                messageBox.TextColor = Color.White;

                messageBox.LabelDatabaseKeys = "Common.OK";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageBox.MessageDatabaseKey = message;
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBox.ShowDialog();
                return;
            }

            // The full batch is saved, and a single-entry batch for the chosen video plus its
            // index are stored as context so EnteringForm merges extracted frames on return.
            State["itembatch-information"] = _currentItemBatch;

            Velneto.PM.Views.Preview.ItemBatchInformation itemBatchInfo = new Velneto.PM.Views.Preview.ItemBatchInformation(State, _currentItemBatch[index]);
            itemBatchInfo.SelectedIndex = 0;


            State["context-itembatch-info"] = itemBatchInfo;
            State["context-image-index"] = index;
            
            SaveState();
            Navigate("extractVideo");
        }
        #endregion Video screens

        public virtual int InitialDisplayImageIndex
        {
            get
            {
                // Defaults to 0 when no index was saved.
                if (State.Contains("context-image-index"))
                {
                    return (int)State["context-image-index"];
                }
                return 0;
            }
            set
            {
                State["context-image-index"] = value;
            }
        }
        public virtual int NumberOfSelectableThumbnails
        {
            get
            {
                return _currentItemBatch.NumberOfSelectableProducts;
            }
        }
                /// <summary>
        /// Interface form controller
        /// 
        /// This should be the default IProductCompoundInput (normally the first one, not an edit chain alternate).
        /// </summary>
        public IProductCompoundInput CurrentProductCompoundInput
        {
            get
            {
                // Requires ActiveContentHole to be a valid slot index, since -1 makes the array
                // access throw; an empty slot gives null.
                IProductItem3 prod=null;

                IProductItem[] items = GetMyProductItems(true);
                if (items[ActiveContentHole] != null)
                {
                    prod = items[ActiveContentHole] as IProductItem3;
                    return prod.AsIProductCompoundInput; 
                }
                else
                {
                    return null;
                }
            }
        }
        
        public bool WriteableTextSet
        {
            get
            {
                // True only when "textWritables" holds a non-empty string.
                if (State.Contains("textWritables"))
                {
                    string writablesString = (State["textWritables"]) as string;
                    if (writablesString != null && writablesString.Length > 0)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
        }
       
        /// <summary>
        /// Fixed upper font size, exposed read-only through ApplicationMaxFontSize.
        /// </summary>
        private int _applicationMaxFontSize = 72;
        private string _defaultText = "default text";

        public int ApplicationMaxFontSize
        {
            get { return _applicationMaxFontSize; }
        }
        #endregion
    }
}
