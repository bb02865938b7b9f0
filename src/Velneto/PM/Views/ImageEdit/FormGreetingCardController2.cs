/*
 * Drives the greeting-card composition screen, shared by photo cards, ornaments, cubes, banners
 * and other specialty products. EnteringForm rebuilds the controller from the navigation State bag
 * and the task session: the product identifier, the list of product items, the product instance in
 * MIKE, the card class, usage and orientation, and the current face, layer and hole. LoadCreatives
 * then creates the greeting-card product instance, or reuses an existing one. User actions place
 * product items into holes of the current face and tag each item with its card face and hole in
 * ClientData, which is how the GetMyProductItems overloads find them again. Before moving to an
 * edit screen, SaveState writes the indices back into State so the next EnteringForm can restore
 * them. Timeout, Previous and StartOver delete the product and clear that state, and a latch lets
 * only one of these handlers run per form entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.ContentServiceClient;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using static Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor;
using MGCHelper = Velneto.PM.Views.ImageEdit.MGCHelper;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.PM.AppObjects;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.WirelessCapture;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Controller behind both composition form interfaces and the change-input button overrides.
    /// Values that must survive a trip to another screen are kept in the inherited State bag.
    /// Product instances and items are held by the MIKE object taken from the task session.
    /// </summary>
    public class FormGreetingCardCompositionController2 : KioskFormController, FormGreetingCardComposition.IController, FormGreetingCardComposition.IController2, IChangeInputButtonOverrides
    {
        private LoggingHelper _logger;
        private int? _currentLayerIndex;
        private MGCHelper.Orientation _cardOrientation;
        private IContentInfo _contentInfo;
        private IGreetingCardProductInstance _gcpi;
        private Velneto.RetailPlatform.GreetingCard.GreetingCard _greetingCard;
        /// <summary>
        /// Every item created by CreateProductItemAndAddToFace gets these three ClientData keys:
        /// source image index, card face and hole. The GetMyProductItems overloads unbox the face
        /// and hole values to int, so each item of the product must carry them.
        /// </summary>
        private const string IMAGE_INDEX_HASH_KEY = "imageindex";
        private const string CARDFACE_INDEX_HASH_KEY = "cardfaceindex";
        private const string IMAGEHOLE_INDEX_HASH_KEY = "imageholeindex";
        /// <summary>
        /// Config path for the font list. FontNameList appends a language subkey, or "Default Font
        /// List" when no subkey exists for the current language.
        /// </summary>
        private const string TEXT_CONFIG_KEY = "TextConfig\\TextComposeAgg";
        /// <summary>
        /// Appended to the application name to form the render queue key whose pending preview
        /// requests GetUserPictures deletes.
        /// </summary>
        protected const string PREVIEW_SUFFIX = "_preview";
        protected MIKE _mike;
        protected Dictionary<string, System.Drawing.Image> _renderedImages;
        protected double _pageHeight;
        protected double _pageWidth;
        protected IProductInstance _prodInstance;
        protected const int _mppIndexFront = 0;
        protected const int _mppIndexBack = 1;
        protected const int _mppIndexInside1 = 3;
        protected const int _mppIndexInside2 = 2;
        protected System.Drawing.Image _previewImageWithoutHighlight;
        private int _previewMaxDim;
        protected bool _shouldPlayAudio;
        protected bool _shouldPlayEditPanelAudio;
        private bool _morePicturesPanelVisible;
        protected List<IProductItem> _currentProductItems;
        private bool _autoPopupPicturesPanelOnEntry;
        private MGCHelper.CardClass _cardClass;
        private string _creativeCategoryPath;
        private string _displayCreativeCategoryPath;
        private IMediaSupport _media;
        protected MGCHelper.Usage _cardUsage;
        private string _creativeContentCategory;
        private bool _actionHandled;
        protected Hashtable _sessionState;
        /// <summary>
        /// Cache of rotation hints built once by ReadCTSFile. EnteringForm sets it to null so that
        /// the next cube placement reads the CTS file again.
        /// </summary>
        private List<Dictionary<int, Int32>> _rotationAngleHintList;
        /// <summary>
        /// Holds one current-layer value per card face. The four slots cover the largest face count
        /// that GetNumCardFaces returns. CurrentLayer indexes this array with CardFaceIndex, so a
        /// face index outside 0..3 throws.
        /// </summary>
        private int[] _cardFaceCurrentlayerIndex = new int[4];
        private string _productIdentifier = "";
        /// <summary>
        /// ClearOutEverything copies the live product identifier here before blanking it.
        /// EnteringForm starts from this value when State supplies neither CURRENTPRODUCTID nor
        /// PreselectedProduct.
        /// </summary>
        private string _savedProductIdentifier = "";
        private string _defaultIdentifier = "4x6";
        private string _appName = "";
        private string _mediaType = "";
        protected bool _previewImageWithoutHighlightNeedsUpdate = true;
        /// <summary>
        /// A value of -1 means no hole is selected. Properties that read it check the range or
        /// treat it as empty.
        /// </summary>
        protected int _activeContentHole = -1;
        protected System.Drawing.Size _previewSize = System.Drawing.Size.Empty;
        protected int _editPicturePanelPage = -1;
        private string _defaultText = "default text";
        private int _applicationMaxFontSize = 300;
        /// <summary>
        /// Lock guarding _actionHandled, so the test-and-set in PermissionToHandleAction is atomic
        /// when several callers reach the navigation handlers.
        /// </summary>
        private object _actionHandledLock = new object();

        /// <summary>
        /// Constructor for the formcontroller.  You must pass navigator to it.
        /// </summary>
        public FormGreetingCardCompositionController2(Navigator navigator) : base(navigator)
        {
            _logger = new LoggingHelper("FormGreetingCardController");
            _media = MediaSupport.Instance;
            // The placeholder text is looked up in the media string table once, at construction.
            // It therefore follows the language that is current when the controller is created.
            _defaultText = _media.GetTextString("MyGreetings.YourTextHere");
        }

        /// <summary>
        /// Returns the items of the given face in the order MIKE holds them. The result is
        /// compacted: its positions are not hole indices, so its length is the count of filled
        /// holes on that face.
        /// </summary>
        Velneto.PM.MIKEObjects.IProductItem[] GetMyProductItems(int cardFaceIndex)
        {
            var productItemsList = new List<IProductItem>(); 
            Velneto.PM.MIKEObjects.IProductItem[] prodItems = _gcpi.GetProductItems();
            for(int i = 0; i < prodItems.Length; i++)
            {
                if( (int)(prodItems[i].ClientData[CARDFACE_INDEX_HASH_KEY]) == cardFaceIndex )
                    productItemsList.Add(prodItems[i]);
            }
            return productItemsList.ToArray();
        }

        /// <summary>
        /// Get the collection of items associated with the current card face
        /// </summary>
        /// <returns>Returns a collection of items.</returns>
        Velneto.PM.MIKEObjects.IProductItem[] GetMyProductItems()
        {
            // Uses the same filter as the face overload, applied to CardFaceIndex. The result is
            // compacted, not hole-positioned. The picture counts, safe-region deletion and
            // GetRenderable rely on this form.
            var productItemsList = new List<IProductItem>();
            Velneto.PM.MIKEObjects.IProductItem[] prodItems = _gcpi.GetProductItems();
            for(int i = 0; i < prodItems.Length; i++)
            {
                if( (int)(prodItems[i].ClientData[CARDFACE_INDEX_HASH_KEY]) == this.CardFaceIndex )
                    productItemsList.Add(prodItems[i]);

            }
            return productItemsList.ToArray();
        }

        /// <summary>
        /// Builds an array with one slot per hole of the current face and puts each item at the
        /// hole index stored in its ClientData; holes without items stay null. Example: a face with
        /// 3 holes and items tagged to holes 0 and 2 gives [item, null, item]. A stored hole index
        /// at or beyond the hole count throws.
        /// </summary>
        Velneto.PM.MIKEObjects.IProductItem[] GetMyProductItems(bool preserveNullEntries)
        {
            Velneto.PM.MIKEObjects.IProductItem[] productItems 
                = new IProductItem[this.NumberHolesOnCurrentPage];
            for (int i = 0; i < productItems.Length; i++)
            {
                productItems[i] = null;
            }
            Velneto.PM.MIKEObjects.IProductItem[] prodItems = _gcpi.GetProductItems();
            for(int i = 0; i < prodItems.Length; i++)
            {
                if( (int)(prodItems[i].ClientData[CARDFACE_INDEX_HASH_KEY]) == this.CardFaceIndex )
                {
                    int holeIndex = (int)(prodItems[i].ClientData[IMAGEHOLE_INDEX_HASH_KEY]);
                    productItems[holeIndex] = prodItems[i];
                }
            }
            return productItems;
        }

        /// <summary>
        /// Filters by the given face, but sizes the array from the current face's hole count, so
        /// both faces need compatible hole numbering.
        /// </summary>
        Velneto.PM.MIKEObjects.IProductItem[] GetMyProductItems(int cardFaceIndex, bool preserveNullEntries)
        {
            Velneto.PM.MIKEObjects.IProductItem[] productItems
                = new IProductItem[this.NumberHolesOnCurrentPage];
            for (int i = 0; i < productItems.Length; i++)
            {
                productItems[i] = null;
            }
            Velneto.PM.MIKEObjects.IProductItem[] prodItems = _gcpi.GetProductItems();
            for(int i = 0; i < prodItems.Length; i++)
            {
                if( (int)(prodItems[i].ClientData[CARDFACE_INDEX_HASH_KEY]) == cardFaceIndex )
                {
                    int holeIndex = (int)(prodItems[i].ClientData[IMAGEHOLE_INDEX_HASH_KEY]);
                    productItems[holeIndex] = prodItems[i];
                }
            }
            return productItems;
        }

        /// <summary>
        /// Gets the current product being editted.
        /// </summary>
        /// <returns></returns>
        public virtual IProductInstance GetProductInstance()
        {
            return _gcpi;
        }

        /// <summary>
        /// Sets the current product being editted.
        /// </summary>
        /// <param name="prod"></param>
        public virtual void SetProductInstance(IProductInstance prod)
        {
            // Uses "as", so an instance that is not a greeting-card product instance leaves _gcpi
            // null. Callers then see no product.
            _gcpi = prod as IGreetingCardProductInstance;
        }

        /// <summary>
        /// en What are the total number of Card Faces for this product item?
        /// </summary>
        /// <returns></returns>
        public int GetNumCardFaces()
        {
            // FlatDuplexCard gives 2 faces, FlatCard gives 1, and every other usage gives 4. The 4
            // matches the size of _cardFaceCurrentlayerIndex.
            int noMap = 4;
            // Check how many faces we're going to have
            if( _cardUsage == MGCHelper.Usage.FlatDuplexCard ) { noMap = 2; }
            else if( _cardUsage == MGCHelper.Usage.FlatCard ) { return 1; }
            return noMap;
        }

        /// <summary>
        /// How many pictures does the sheet have?
        /// </summary>
        /// <returns>The number of pictures.</returns>
        public virtual int GetMyNumberOfPicturesOnPage(int pageIndex)
        {
            // Only items of that face tagged in ClientData are counted, whether or not they sit in
            // a fixed hole or a safe region.
            int itemsCount = GetMyProductItems(pageIndex).Length;
            return itemsCount;
        }

        public virtual int GetNumberOfPicturesInCard()
        {
            // Sums the per-face counts over every part of the card. This needs MyGreetingCard,
            // which CreateTheProduct sets, and it must be a SpecialtyProduct for the cast.
            int totalItems = 0;
            for (int i = 0; i < ((Velneto.RetailPlatform.SpecialtyProduct.Common.SpecialtyProduct)this.MyGreetingCard).NumberOfParts; ++i)
            {
                totalItems += GetMyProductItems(i).Length;
            }
            return totalItems;
        }
        

        public virtual int GetMyNumberOfPicturesOnCurrentPage()
        {
            int itemsCount = GetMyProductItems().Length;
            return itemsCount;
        }

        /// <summary>
        /// en Removes an item from the product.
        /// </summary>
        /// <param name="tmpItem">tmpItem is the item to remove.</param>
        public virtual void RemoveMyItem(IProductItem tmpItem)
        {
            _gcpi.RemoveProductItem( tmpItem );
        }

        public virtual void AddMyItem(IProductItem tmpItem)
        {
            _gcpi.AddProductItem( tmpItem );
        }

        public bool IsBlueToothMoreShopping()
        {
            bool retVal = false;

            // True only when the shopping cart already holds something and the current capture
            // device is wireless.
            if (IsMoreShopping() && IsBluetoothInput)
            {
                retVal = true;
            }

            return retVal;
        }

        private ICaptureDevice _device;

        private bool IsBluetoothInput
        {
            get
            {
                // The device is resolved once and then cached. Once found, later changes of the
                // capture device in session state are not seen by this controller instance.
                if (null == _device)
                {
                    _device = (ICaptureDevice)Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(CurrentDeviceIdentifier);
                }

                if (null != _device && _device is IWirelessCapture)
                {
                    return true;
                }

                return false;
            }
        }

        public bool IsRoyaltyBased()
        {
            bool isRoyaltyBased = false;

             // The lookup ID is null when the product does not expose vendor info. It is still
             // passed to the helper, which makes the decision.
             string royaltyBasedID = (_gcpi as Velneto.PM.MIKEObjects.ISupplyContentVendorInfo)?.RoyaltyBasedLookupID;
             isRoyaltyBased = RoyaltyBasedContentHelper.Instance.IsRoyaltyBased(royaltyBasedID);

            return isRoyaltyBased;
        }

        protected virtual string CurrentDeviceIdentifier
        {
            get
            {
                string deviceName = string.Empty;
                try
                {
                    // A missing key yields null from the Hashtable indexer. The fallback then
                    // copies the last-selected device into the current key, so later reads find it
                    // directly. Any exception, such as a non-string value, is logged and the empty
                    // string is returned.
                    deviceName = (string)SessionState["current-capture-device"];
                    if (string.IsNullOrEmpty(deviceName) && SessionState.ContainsKey("last-selected-capture-device"))
                    {
                        deviceName = (string)SessionState["last-selected-capture-device"];
                        SessionState["current-capture-device"] = deviceName;
                    }
                }
                catch(Exception ex)
                {
                    _logger.LogErr("get_CurrentDeviceIdentifier - exception.{0}{1}", Environment.NewLine, ex);
                }

                return deviceName;
            }
        }

        protected Hashtable SessionState
        {
            get
            {
                // The session-state Hashtable is fetched once and cached. CreateTheProduct,
                // InputSources and ClearOutEverything fetch it again instead of using this cache.
                if (_sessionState == null)
                {
                    ISession sess = SessionManager.Instance.GetTaskSession(this.State.TaskId);
                    _sessionState = (Hashtable)sess.GetBusinessObject("session-state");
                }

                return _sessionState;
            }
        }
        protected bool IsMoreShopping()
        {
            // Guid.Empty is passed as the cart argument; a non-empty cart means the customer is
            // continuing to shop.
            return (TaskEndManagement.TaskEndMonitor.ShoppingCartEmpty(Guid.Empty) == false);
        }

        /// <summary>
        /// Gets the product info of the rendered product.
        /// </summary>
        public virtual IProductInfo18 MyProductInfo18()
        {
            IProductInfo18 retVal = null;
            // RenderProduct is called once for the type test and again for the result, so a
            // matching product renders twice per call. Otherwise null is returned.
            if (_prodInstance.RenderProduct() is IProductInfo18)
            {
                retVal = (IProductInfo18)_prodInstance.RenderProduct();
            }
            return retVal;
        }

        /// <summary>
        /// en Adds a collection of files to the product.
        /// </summary>
        /// <param name="fileList">fileList is the collection of files to add to the product.</param>
        public virtual void AddFilesToList(List<string> fileList)
        {
            // The cast throws InvalidCastException if the product does not support extra files.
            // Files are added one at a time, so earlier files stay added if a later one fails.
            foreach (string file in fileList)
            {
                ((IAdditionalFilesForProduct)_gcpi).AddAdditionalFileForProduct(file);
            }
        }



        /// <summary>
        /// en Called by the GreetingCardCompositionView to determine if the form should be shown or if the event loop should handle the ViewChange
        /// </summary>
        /// <returns>ViewChange enum</returns>
        public virtual ViewChange ShouldShowForm()
        {
            // Content info is refreshed from State when present; otherwise the value left by an
            // earlier call is used. Without any, the view is told to continue rather than show the
            // form.
            if (State.Contains("CreativeGreetingsProductContentInfo"))
            {
                _contentInfo = State["CreativeGreetingsProductContentInfo"]
                    as IContentInfo;
            }
            if (_contentInfo == null)
            {
                _logger.LogErr("IContentInfo is null !!!!!!");
                return ViewChange.Continue;
            }

            ICardContent card = (ICardContent)_contentInfo;
            // A temporary card is built only to count the image holes on face 0. It is not kept
            // and not added to MIKE.
            GreetingCard newCard = new GreetingCard(card, null, null, this.ProductDestination, false);

            int numImageHoles = newCard.GetFace(0).NumImageHoles;

            if (numImageHoles > 0)
            {
                // An existing flag in State is left alone, so a choice already made for this card
                // survives a return to the screen. A card with no image holes always forces the
                // flag to false.
                if (!State.Contains("auto-popup-picture-panel"))
                {
                    _autoPopupPicturesPanelOnEntry = true;
                    State["auto-popup-picture-panel"] = _autoPopupPicturesPanelOnEntry;
                }
            }
            else
            {
                _autoPopupPicturesPanelOnEntry = false;
                State["auto-popup-picture-panel"] = _autoPopupPicturesPanelOnEntry;
            }

            return Microsoft.ApplicationBlocks.UIProcess.ViewChange.Default;
        }

        /// <summary>
        /// en Called by the GreetingCardCompositionView to determine if the form should be shown or if a program flow directive should denote these aren't the droids your looking for
        /// </summary>
        /// <returns>boolean (true denotes show the form, false says skip it)</returns>
        public virtual bool ShowViews()
        {
            // special case:  if this is a FlatCard then we don't need to show this view.....
            if(_cardUsage == MGCHelper.Usage.FlatCard )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Raised by FireCreativesLoaded once LoadCreatives has created or reused the product.
        /// </summary>
        public event FormGreetingCardComposition.CreativesLoadedHandler CreativesLoaded;

        /// <summary>
        /// en Called by the GreetingCardCompositionView when it is loaded
        /// </summary>
        public virtual void EnteringForm()
        {
            _logger.LogDebug("EnteringForm - Entering");
            // Clearing this flag re-arms PermissionToHandleAction, so each entry to the form
            // allows exactly one timeout, action, previous or start-over handler to run.
            this._actionHandled = false;
            this._shouldPlayAudio = false;
            this._shouldPlayEditPanelAudio = false;

            // Product id precedence: the saved id from ClearOutEverything, then CURRENTPRODUCTID,
            // then PreselectedProduct. The later sources override the earlier ones.
            if (!string.IsNullOrEmpty(_savedProductIdentifier))
            {
                _productIdentifier = _savedProductIdentifier;
            }
            if (this.State.Contains("CURRENTPRODUCTID"))
            {
                _productIdentifier = this.State[("CURRENTPRODUCTID")].ToString();
            }
            else if (this.State.Contains("PreselectedProduct"))
            {
                _productIdentifier = this.State[("PreselectedProduct")].ToString();
            }
            if (this.State.Contains("default-product"))
            {
                _defaultIdentifier = this.State[("default-product")].ToString();
            }
            ISession sess = SessionManager.Instance.GetTaskSession(this.State.TaskId);
            // MIKE is fetched on every entry. This is needed because ClearOutEverything sets _mike
            // to null.
            _mike = sess.GetBusinessObject("mike") as MIKE;

            List<IProductItem> tmpList = new List<IProductItem>();

            // Items saved by SaveState are reused as they are. Otherwise one item is created per
            // input source of the selected set, and null results are skipped. That path requires
            // SelectedImageSetID, TNDisplayProductID and application-name in State, since ToString
            // on a missing value throws.
            if (this.State.Contains("current-product-items"))
            {
                this.CurrentProductItems = State[("current-product-items")] as List<IProductItem>;
            }
            else
            {
                SelectedSetIdentifier selectedSetId = this.State["SelectedImageSetID"] as SelectedSetIdentifier;
                string displayProductId = this.State["TNDisplayProductID"].ToString();
                ISelectedSet selectedSet = _mike.GetSelectedSet(selectedSetId);
                string destination = this.ProductDestination;
                string applicationName = this.State["application-name"].ToString();
                if (selectedSet != null)
                {
                    foreach (IInputSource source in selectedSet.InputSourcesInSet)
                    {
                        IProductItem item = _mike.CreateItem((IProductItem)null, source, displayProductId, destination, applicationName, null);
                        if (item != null)
                        {
                            tmpList.Add(item);
                        }
                    }
                }
                this.CurrentProductItems = tmpList;
            }
            IProductInstance[] products = _mike.GetProducts(_productIdentifier, this.State["application-name"].ToString());
            // When an earlier LoadCreatives stored an instance identifier, only that exact
            // instance is taken. If no product matches, _gcpi keeps whatever it held before.
            if (this.State.Contains("GreetingCard-Product-Instance-Identifier"))
            {
                ProductInstanceIdentifier id
                    = State["GreetingCard-Product-Instance-Identifier"]
                    as ProductInstanceIdentifier;
                for (int i = 0; i < products.Length; i++)
                {
                    IProductInstance tmpPi = products[i];
                    if (tmpPi.Identifier.Equals(id) == true)
                    {
                        this.SetProductInstance(tmpPi);
                        break;
                    }
                }
            }
            else if (products.Length > 0)
            {
                // With no stored identifier, the newest instance for the product id is taken, the
                // last one MIKE returns.
                this.SetProductInstance(products[products.Length - 1]);//of we found the product we want
            }
            else if (products.Length == 0 || this.GetProductInstance() == null)
            {
                _logger.LogWarn("EnteringForm called, product instance not found in MIKE but may be created later:  defaultProductID = "
                    + _productIdentifier + "\r\nState[application-name] = " + this.State["application-name"].ToString());
            }

            // The product id is re-read with the same precedence. A saved id stays in effect only
            // when State names no product.
            if (this.State.Contains("CURRENTPRODUCTID"))
            {
                _productIdentifier = this.State[("CURRENTPRODUCTID")].ToString();
            }
            else if (this.State.Contains("PreselectedProduct"))
            {
                _productIdentifier = this.State[("PreselectedProduct")].ToString();
            }

            // gc-media-type wins over media-type. If neither is present, _mediaType keeps its
            // previous value.
            if (this.State.Contains("gc-media-type"))
            {
                _mediaType = (string)this.State["gc-media-type"];
            }
            else if (this.State.Contains("media-type"))
            {
                _mediaType = this.State[("media-type")].ToString();
            }
            if (this.State.Contains("application-name"))
            {
                _appName = (this.State[("application-name")].ToString());
            }
            if (this.State.Contains("auto-popup-picture-panel"))
            {
                this._autoPopupPicturesPanelOnEntry = (bool)this.State["auto-popup-picture-panel"];
            }
            if (this.State.Contains("CreativeGreetingsProductContentInfo"))
            {
                _contentInfo = this.State["CreativeGreetingsProductContentInfo"]
                    as IContentInfo;

                // The usage string must match an enum member name exactly, because both IsDefined
                // and Parse are case-sensitive here. Otherwise _cardUsage keeps its previous
                // value.
                if (_contentInfo.Usage != null && Enum.IsDefined(typeof(MGCHelper.Usage), _contentInfo.Usage))
                {
                    _cardUsage = (MGCHelper.Usage)Enum.Parse(typeof(MGCHelper.Usage), _contentInfo.Usage);
                }
            }
            if (this.State.Contains("CreativeGreetingsProduct"))
            {
                this.State.Remove("CreativeGreetingsProduct");
            }
            if(this.State.Contains("NavigationPath"))
            {
                // The raw navigation path is stored for DisplayCreativeCategoryPath. An empty path
                // makes that property show only the card name.
                this._creativeCategoryPath = this.State["NavigationPath"] as string;
            }
            else
            {
                this._creativeCategoryPath = "";
            }
            // CreativeContentCategory from State wins. NavigationPath is used only when the
            // category key is absent. CreateTheProduct stores the result on the product instance.
            if (this.State.Contains("NavigationPath")
                && !this.State.Contains("CreativeContentCategory"))
            {
                this._creativeContentCategory = this.State["NavigationPath"] as string;
            }
            else if (this.State.Contains("CreativeContentCategory"))
            {
                this._creativeContentCategory = this.State["CreativeContentCategory"] as string;
            }
            else
            {
                this._creativeContentCategory = "";
            }
            // The content class string is compared with ordinal, case-sensitive Equals. A class
            // not listed leaves _cardClass at its previous value. Ornament, cube and stationery
            // classes change later behaviour: text selectability, media surface and the category
            // path.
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
            else if (_contentInfo.Class.Equals("Banner"))
            {
                _cardClass = MGCHelper.CardClass.Banner;
            }

            else if (_contentInfo.Class.Equals("Mugs"))
            {
                _cardClass = MGCHelper.CardClass.Mugs;
            }
            else if (_contentInfo.Class.Equals("Ornament"))
            {
                _cardClass = MGCHelper.CardClass.Ornament;
            }
            else if (_contentInfo.Class.Equals("SnowflakeOrnament"))
            {
                _cardClass = MGCHelper.CardClass.SnowflakeOrnament;
            }
            else if (_contentInfo.Class.Equals("Desk Cube"))
            {
                _cardClass = MGCHelper.CardClass.Cube;
            }
                else if (_contentInfo.Class.Equals("Ornament Cube"))
            {
                _cardClass = MGCHelper.CardClass.OrnamentCube;
            }
            else if (_contentInfo.Class.Equals("Custom Panel"))
            {
                _cardClass = MGCHelper.CardClass.CustomPanel;
            }
            else if (_contentInfo.Class.Equals("Bamboo Ornament"))
            {
                _cardClass = MGCHelper.CardClass.BambooOrnament;
            }
            else if (_contentInfo.Class.Equals("Border"))
            {
                _cardClass = MGCHelper.CardClass.BorderedPrint;
            }

            // Width greater than height is Landscape. A square card counts as Portrait.
            if (_contentInfo.Width > _contentInfo.Height)
            {
                _cardOrientation = MGCHelper.Orientation.Landscape;
            }
            else
            {
                _cardOrientation = MGCHelper.Orientation.Portrait;
            }


            string categories = "UNKNOWN";
            if (this.State.Contains("categories"))
            {
                 categories = this.State["categories"] as string;
            }


            // The rendered-image cache saved by SaveState is reused, so images rendered before an
            // edit screen need not be rendered again.
            if (this.State.Contains("GreetingCard-Rendered-Images"))
            {
                _renderedImages = this.State["GreetingCard-Rendered-Images"]
                    as Dictionary<string, System.Drawing.Image>;
            }
            else
            {
                _renderedImages = new Dictionary<string, System.Drawing.Image>();
            }
            if (this.State.Contains("GreetingCard-Card-Face-Index"))
            {
                // The face index is restored before CurrentLayer is assigned, because CurrentLayer
                // writes into the slot of the current face. A stored value that is not an int
                // makes .Value throw.
                this.CardFaceIndex = (this.State["GreetingCard-Card-Face-Index"] as int?).Value;
            }
            else
            {
                this.CardFaceIndex = 0;
            }
            // Every face starts with no layer. Only the current face's layer is restored from
            // State.
            for (int i = 0; i < 4; ++i)
            {
                this._cardFaceCurrentlayerIndex[i] = -1;
            }
            if (this.State.Contains("GreetingCard-Current-Layer-Index"))
            {
                this.CurrentLayer = (this.State["GreetingCard-Current-Layer-Index"] as int?).Value;
            }
            else
            {
                this.CurrentLayer = -1;
            }
            if (this.State.Contains("AddOneToCurrentLayer"))
            {
                // Consumes the one-shot flag set by AddOneToCurrentLayer. Example: saved layer 2
                // becomes 3, and the flag is removed so the next entry does not add again.
                this.CurrentLayer += 1;
                this.State.Remove("AddOneToCurrentLayer");
            }

            if (this.State.Contains("GreetingCard-Current-Hole-Index"))
            {
                this.ActiveContentHole = (int)this.State["GreetingCard-Current-Hole-Index"];
            }
            else
            {
                this.ActiveContentHole = -1;
            }
            // The upsell helper watches this State for the rest of the visit. AddPictureToPage
            // later reports quantity changes to it.
            ActiveUpsellHelper.Instance.startMonitoring(this.State);

            if (_rotationAngleHintList != null)
            {
                // Dropping the cached rotation hints makes ReadCTSFile load the CTS file again for
                // the card now being edited.
                _rotationAngleHintList.Clear();
                _rotationAngleHintList = null;
            }
        }

        public bool ShouldPlayAudio
        {
            get { return _shouldPlayAudio; }
        }

        public bool ShouldPlayEditPanelAudio
        {
            get { return _shouldPlayEditPanelAudio; }
            set { _shouldPlayEditPanelAudio = value; }

        }

        public List<string> FontNameList
        {
            get
            {
                // Example: if a subkey for the current language exists under
                // TextConfig\TextComposeAgg, its values are listed; otherwise the values under
                // "Default Font List" are. Each value name's string becomes one font entry, in the
                // order the config returns them.
                string culture = "Default Font List";
                if (Cfg.KeyExists(TEXT_CONFIG_KEY + "\\" + MediaSupport.Instance.CurrentLanguage))
                {
                    culture = MediaSupport.Instance.CurrentLanguage;
                }

                string[] valueNames = Cfg.GetValueNames((TEXT_CONFIG_KEY + "\\" + culture));
                List<string> fontNameList = new List<string>();
                foreach (string fontEntry in valueNames)
                {
                    fontNameList.Add(Cfg.GetString(TEXT_CONFIG_KEY + "\\" + culture, fontEntry));
                }

                return fontNameList;
            }
        }

        /// <summary>
        /// en Called to perform the NavigateAddText (general text)
        /// </summary>
        public void NavigateAddText()
        {
            // State is saved before navigating so EnteringForm can restore face, hole and items on
            // return. The addText flag marks this as a new general text.
            this.SaveState();
            this.State[("addText")] = "yes";
            this.Navigate("addText");
        }
        /// <summary>
        /// en Called to perform the NavigateAddWritableText
        /// </summary>
        public void NavigateAddWriteableText(IEditableLayer2 writableLayer)
        {
            this.SaveState();
            // The layer must be a writable text layer or the cast throws. On return,
            // CreateTheProduct writes textWritables back into the editable input at
            // ActiveContentHole and then removes writableLayer.
            this.State[("textWritables")]
                = ((IEditableWritableTextLayer)writableLayer).WritableCaption;
            this.State[("writableLayer")] = writableLayer;
            this.Navigate("addWritableText");
        }

        /// <summary>
        /// en Called to perform the NavigateAddText (general text)
        /// </summary>
        public void NavigateEditText()
        {
            this.SaveState();
            this.Navigate("addText");
        }


        public void AddOneToCurrentLayer()
        {
            // Only sets a flag. The increment happens in the next EnteringForm, after the saved
            // layer has been restored.
            State["AddOneToCurrentLayer"] = true;
        }

        /// <summary>
        /// en Swaps the pictures making sure to move Input Sources and
        /// image editors, etc... where they need to be
        /// </summary>
        /// <param name="pageIndex"></param>
        /// <param name="sourcePicture"></param>
        /// <param name="destPicture"></param>
        public void SwapPicturesInPage(int pageIndex, CreativePictureInfo sourcePicture, CreativePictureInfo destPicture)
        {
            string[] itemsToProcess = new string[]{
                    sourcePicture.TheProductItemIdentifier.ItemID.ToString(),
                    destPicture.TheProductItemIdentifier.ItemID.ToString()
                };
        }

        /// <summary>
        /// en Used in the header region specifically as it doesn't match a state variable
        /// </summary>
        public string DisplayCreativeCategoryPath
        {
            get
            {
                // Joins the '|' separated path with " | " and appends the card name, except for
                // Stationery cards. Example: "Birthday|Kids" with name "Balloons" gives "Birthday
                // | Kids | Balloons". An empty path splits into one empty token, so only the name
                // is shown. CRLF pairs in the result become spaces.
                this._displayCreativeCategoryPath = "";
                string s = this._creativeCategoryPath;
                string[] tokens = s.Split(new char[] { '|' });              // 2nd -> 1st
                int index = 1;
                foreach (string token in tokens)
                {
                    if (index < tokens.Length)                              // 2nd
                    {
                        _displayCreativeCategoryPath = _displayCreativeCategoryPath + token + " | ";
                    }
                    else                                                    // 1st
                    {
                        _displayCreativeCategoryPath = _displayCreativeCategoryPath + token;
                    }
                    index++;
                }
                // if the _creativeCategoryPath is empty then the card was the selected category so no |card|
                if ((CardClass != MGCHelper.CardClass.Stationary) && _displayCreativeCategoryPath.Length > 0)
                {
                    _displayCreativeCategoryPath = _displayCreativeCategoryPath + " | " + this._contentInfo.Name;
                }
                else
                {
                    _displayCreativeCategoryPath = this._contentInfo.Name;
                }

                // Replace carriage returns with spaces
                _displayCreativeCategoryPath = _displayCreativeCategoryPath.Replace("\r\n", " ");

                return _displayCreativeCategoryPath;
            }
        }

        /// <summary>
        /// en The index of the card face that the view is currently displaying.
        /// </summary>
        public int CurrentCardFaceIndex
        {
            get
            {
                return CardFaceIndex;
            }
            set
            {
                // Wraps around the face count. With 4 faces, setting 4 gives 0 and setting -1
                // gives 3. With a FlatDuplexCard, setting 2 gives 0.
                CardFaceIndex = value;

                if (CardFaceIndex > this.GetNumCardFaces() - 1)
                {
                    CardFaceIndex = 0;
                }
                else if (CardFaceIndex < 0)
                {
                    CardFaceIndex = this.GetNumCardFaces() - 1;
                }
                IProductInstance productInstance = GetProductInstance();
            }
        }

        /// <summary>
        /// Holds the common string denoting the specifics of the type of card.
        /// </summary>
        public string ProductId
        {
            get
            {
                return _productIdentifier;
            }
        }

        public bool AutoPopupPicturesPanelOnEntry
        {
            get
            {
                return _autoPopupPicturesPanelOnEntry;
            }
            set
            {
                this._autoPopupPicturesPanelOnEntry = value;
            }
        }

        /// <summary>
        /// en The Orientation of the card (Landscape or portrait)
        /// </summary>
        public MGCHelper.Orientation CardOrientation
        {
            get
            {
                return _cardOrientation;
            }
        }

        /// <summary>
        /// en NumberOfPicturesOnPage
        /// </summary>
        public int NumberFixedImageHolesOnPage(int faceIndex)
        {
            // Counts only the fixed image holes defined by the card content on that face.
            // Safe-region inputs and text holes are not included.
            return MyGreetingCard.GetFace(faceIndex).NumImageHoles;
        }

        /// <summary>
        /// en NumberOfPicturesOnPage
        /// </summary>
        public virtual int NumberFixedImageHolesInCard()
        {
            int totalItems = 0;
            // Iterates the card's NumberOfParts, not GetNumCardFaces, and sums fixed image holes
            // per part.
            for (int i = 0; i < ((Velneto.RetailPlatform.SpecialtyProduct.Common.SpecialtyProduct)this.MyGreetingCard).NumberOfParts; ++i)
            {
                totalItems += MyGreetingCard.GetFace(i).NumImageHoles;
            }
            return totalItems;
        }
        
        /// <summary>
        /// Is the total of the picture holes and safe regions of the current card face
        /// </summary>
        public int NumberHolesOnCurrentPage
        {
            get
            {
                // Counts every hole of the face: fixed image holes, text holes and free-form
                // inputs already added. It throws when no card has been created yet, since
                // CurrentCardFace is then null.
                return this.CurrentCardFace.Holes.Count;
            }
        }

        /// <summary>
        /// Is the safe region count of the current card face
        /// </summary>
        public int FloatingImageHolesOnCurrentPage
        {
            get
            {
                // The cast requires the face to support safe regions, otherwise it throws.
                return ((Velneto.RetailPlatform.SpecialtyProduct.Common.IHaveSafeRegions)this.CurrentCardFace).NumSafeRegionInputs;
            }
        }

        public int SuggestedTextAreasOnCurrentPage
        {
            get
            {
                // Counts text holes whose first text box still shows sample text only. Each text
                // hole's input must be a text box collection with at least one box.
                int totalSuggestedPictureHoles = 0;

                foreach (IProductInputHole hole in  CurrentCardFace.Holes)
                {
                    if (hole.IsForATextBlock)
                    {
                        ITextBoxCollection tbs = hole.Input as ITextBoxCollection;
                        ITextBox box = tbs[0];
                        if (box.SuggestedTextIsSampleTextOnly)
                        {
                            ++totalSuggestedPictureHoles;
                        }
                    }
                }

                return totalSuggestedPictureHoles;
            }
        }
        /// <summary>
        /// The indexes of the text holes on the current card face.
        /// </summary>
        public List<int> TextHolesOnCurrentCardFace
        {
            get
            {
                // Indices are positions in the face's Holes list, the same numbering used for
                // ClientData hole indices and ActiveContentHole.
                List<int> textHoles = new List<int>();

                int index = 0;
                foreach (IProductInputHole hole in CurrentCardFace.Holes)
                {
                    if (hole.IsForATextBlock)
                    {
                        textHoles.Add(index);
                    }
                    index++;
                }

                return textHoles;
            }
        }

        /// <summary>
        /// Determine if this is an Amazing Tags ornament.
        /// </summary>
        public bool IsDiyOrnament
        {
            get
            {
                // Both Ornament and SnowflakeOrnament count, which makes their text holes
                // unselectable in HoleInfosForCurrentCardFace.
                return (CardClass == MGCHelper.CardClass.Ornament || CardClass == MGCHelper.CardClass.SnowflakeOrnament);
            }
        }


        /// <summary>
        /// Call this to get a collection of HoleInfos for the current card face.
        /// </summary>
        public List<HoleInfo> HoleInfosForCurrentCardFace
        {
            get
            {
                // One HoleInfo per hole, indexed by its position in Holes. Free-form text holes
                // cannot be resized, and text holes on ornaments cannot be selected. Everything
                // else is sizeable and selectable.
                List<HoleInfo> holeInfos = new List<HoleInfo>();

                int holeIndex = 0;
                foreach (IProductInputHole hole in CurrentCardFace.Holes)
                {
                    RectangleF imgRect = hole.InputNormalizedRoi.ToRectangleF();
                    bool isTextBox = hole.IsForATextBlock;
                    double rotationAngle = hole.RotationAngle;
                    Sizeability sizability = Velneto.RetailPlatform.Imaging.ImageObjects.Sizeability.Sizeable;
                    Selectability selectability = Velneto.RetailPlatform.Imaging.ImageObjects.Selectability.Selectable;
                    if ( (hole is ProductInputFFHole) && hole.IsForATextBlock )
                    {
                        sizability = Velneto.RetailPlatform.Imaging.ImageObjects.Sizeability.NotSizeable;
                    }
                    if (hole.IsForATextBlock && IsDiyOrnament)
                    {
                        selectability = Velneto.RetailPlatform.Imaging.ImageObjects.Selectability.NotSelectable;
                    }
                    HoleInfo info = new HoleInfo(imgRect, rotationAngle, holeIndex, isTextBox, selectability, sizability);
                    holeInfos.Add(info);
                    holeIndex++;
                }
                return holeInfos;
            }
        }

        /// <summary>
        /// Replaces the instruction text on the ornament to one suited for the 
        /// diy ornaments specifically.
        /// </summary>
        public void AddInstructionText()
        {
            // The counter is incremented before the test, so positions are 1-based: the text holes
            // at positions 3 to 6 get the four direction strings. Text holes at other positions
            // keep their text.
            int holeIndex = 0;
            foreach (IProductInputHole hole in CurrentCardFace.Holes)
            {
                ++holeIndex;
                if (hole.IsForATextBlock)
                {
                    ITextBoxCollection tbs = hole.Input as ITextBoxCollection;
                    ITextBox box = tbs[0];

                    if (holeIndex == 3)
                    {
                        box.Text = _media.GetTextString("Ornament.directions.partOne");
                    }
                    else if (holeIndex == 4)
                    {
                        box.Text = _media.GetTextString("Ornament.directions.partTwo");
                    }
                    else if (holeIndex == 5)
                    {
                        box.Text = _media.GetTextString("Ornament.directions.partThree");
                    }
                    else if (holeIndex == 6)
                    {
                        box.Text = _media.GetTextStringSubst("Ornament.directions.partFour", new string[] { "\u2022" });
                    }
                }
            }
        }

        /// <summary>
        /// Is the maximum safe region count of the current card face
        /// </summary>
        public int FloatingImageHolesMax
        {
            get
            {
                return ((Velneto.RetailPlatform.SpecialtyProduct.Common.IHaveSafeRegions)this.CurrentCardFace).MaxNumSafeRegionInputs;
            }
        }


        /// <summary>
        /// en The current layer
        /// </summary>
        /// <remarks> e.g. if this were hardware, none refers to layer zero, while background is layer 1, and certain blayers override layer 2, etc.</remarks>
        public int CurrentLayer
        {
            get
            {
                // Reads and writes the slot of the current face, so switching faces switches
                // layers. The setter also records the value in _currentLayerIndex.
                return this._cardFaceCurrentlayerIndex[this.CardFaceIndex];
            }
            set
            {
                this._cardFaceCurrentlayerIndex[this.CardFaceIndex] = value;
                _currentLayerIndex = value;
            }
        }

        public MGCHelper.CardClass CardClass
        {
            get { return _cardClass; }
        }
        public MGCHelper.Usage CardUsage
        {
            get { return _cardUsage; }
        }

        /// <summary>
        /// cn Holds the collection of product items, used to populate product instance.
        /// </summary>
        public List<IProductItem> CurrentProductItems
        {
            get
            {
                return this._currentProductItems;
            }
            private set
            {
                this._currentProductItems = value;
            }
        }

        public bool HasBorder()
        {
            // A product is borderless if its id is listed under any of the category groups below.
            // The checks run in order and stop at the first match. A null product id keeps the
            // default of true.
            bool hasBorder = true;
            string productID = this._productIdentifier;
            if (productID != null)
            {
                Velneto.RetailPlatform.BusinessObjects.BOFactory bosc = new Velneto.RetailPlatform.BusinessObjects.BOFactory();
                // The collection is read once; each following GetRows call filters it by category
                // name with the filter expression shown.
                Velneto.RetailPlatform.BusinessObjects.IRowCollection rc 
                    = (Velneto.RetailPlatform.BusinessObjects.IRowCollection)bosc.GetBO("CategoryToProductXRefCollection", true);
                Velneto.RetailPlatform.BusinessObjects.IRow[] rows 
                    = rc.GetRows(true, "CategoryName = 'ProdCat_GreetingDuplexThermal_SpecialtyProducts'");
                // Check for Thermal greeting cards without borders
                foreach (Velneto.RetailPlatform.BusinessObjects.IRow tmpRow in rows)
                {
                    string testProductID = tmpRow["ProductIdentifier"].ToString();
                    if (testProductID.Equals(productID))
                    {
                        hasBorder = false;
                        break;
                    }
                }
                // If we haven't found the product listed, then check
                if (hasBorder)
                {
                    rows = rc.GetRows(true, "CategoryName = 'ProdCat_GreetingCard_SpecialtyProducts'");
                    foreach (Velneto.RetailPlatform.BusinessObjects.IRow tmpRow in rows)
                    {
                        string testProductID = tmpRow["ProductIdentifier"].ToString();
                        if (testProductID.Equals(productID))
                        {
                            hasBorder = false;
                            break;
                        }
                    }
                }
                if (hasBorder)
                {
                    rows = rc.GetRows(true, "CategoryName = 'ProdCat_MugProducts'");
                    foreach (Velneto.RetailPlatform.BusinessObjects.IRow tmpRow in rows)
                    {
                        string testProductID = tmpRow["ProductIdentifier"].ToString();
                        if (testProductID.Equals(productID))
                        {
                            hasBorder = false;
                            break;
                        }
                    }
                }
                if (hasBorder)
                {
                    rows = rc.GetRows(true, "CategoryName = 'ProdCat_HeightCharts'");
                    foreach (Velneto.RetailPlatform.BusinessObjects.IRow tmpRow in rows)
                    {
                        string testProductID = tmpRow["ProductIdentifier"].ToString();
                        if (testProductID.Equals(productID))
                        {
                            hasBorder = false;
                            break;
                        }
                    }
                }
                if (hasBorder)
                {
                    rows 
                        = rc.GetRows(true, "CategoryName = 'ProdCat_DoorSigns' OR CategoryName = 'ProdCat_DoorSignRepositionableProducts' ");
                    foreach (Velneto.RetailPlatform.BusinessObjects.IRow tmpRow in rows)
                    {
                        string testProductID = tmpRow["ProductIdentifier"].ToString();
                        if (testProductID.Equals(productID))
                        {
                            hasBorder = false;
                            break;
                        }
                    }
                }
                if (hasBorder)
                {
                    rows 
                        = rc.GetRows(true, "CategoryName = 'ProdCat_EducationalChartSpecialtyProducts' OR CategoryName = 'ProdCat_EducationalChartRepositionableProducts'");
                    foreach (Velneto.RetailPlatform.BusinessObjects.IRow tmpRow in rows)
                    {
                        string testProductID = tmpRow["ProductIdentifier"].ToString();
                        if (testProductID.Equals(productID))
                        {
                            hasBorder = false;
                            break;
                        }
                    }
                }
                if (hasBorder)
                {
                    rows
                        = rc.GetRows(true, "CategoryName = 'ProdCat_BannerProducts' OR CategoryName = 'ProdCat_BannerMetallicProducts' OR CategoryName = 'ProdCat_BannerRepositionableProducts'");
                    foreach (Velneto.RetailPlatform.BusinessObjects.IRow tmpRow in rows)
                    {
                        string testProductID = tmpRow["ProductIdentifier"].ToString();
                        if (testProductID.Equals(productID))
                        {
                            hasBorder = false;
                            break;
                        }
                    }
                }
                if (hasBorder)
                {
                    rows 
                        = rc.GetRows(true, "CategoryName = 'ProdCat_Ornament' OR CategoryName = 'ProdCat_SnowflakeOrnament'");
                    foreach (Velneto.RetailPlatform.BusinessObjects.IRow tmpRow in rows)
                    {
                        string testProductID = tmpRow["ProductIdentifier"].ToString();
                        if (testProductID.Equals(productID))
                        {
                            hasBorder = false;
                            break;
                        }
                    }
                }

                if (hasBorder)
                {
                    rows 
                        = rc.GetRows(true, "CategoryName = 'ProdCat_DeskCubeProducts' OR CategoryName = 'ProdCat_OrnamentCubeProducts'");
                    foreach (Velneto.RetailPlatform.BusinessObjects.IRow tmpRow in rows)
                    {
                        string testProductID = tmpRow["ProductIdentifier"].ToString();
                        if (testProductID.Equals(productID))
                        {
                            hasBorder = false;
                            break;
                        }
                    }
                }
                if (hasBorder)
                {
                    rows
                        = rc.GetRows(true, "CategoryName = 'ProdCat_CustomPanelProducts_Silver' OR CategoryName = 'ProdCat_CustomPanelProducts_Black' OR CategoryName = 'ProdCat_CustomPanelProducts_Bamboo'");
                    foreach (Velneto.RetailPlatform.BusinessObjects.IRow tmpRow in rows)
                    {
                        string testProductID = tmpRow["ProductIdentifier"].ToString();
                        if (testProductID.Equals(productID))
                        {
                            hasBorder = false;
                            break;
                        }
                    }
                }
                if (hasBorder)
                {
                    rows
                        = rc.GetRows(true, "CategoryName = 'ProdCat_BambooOrnamentProducts'");
                    foreach (Velneto.RetailPlatform.BusinessObjects.IRow tmpRow in rows)
                    {
                        string testProductID = tmpRow["ProductIdentifier"].ToString();
                        if (testProductID.Equals(productID))
                        {
                            hasBorder = false;
                            break;
                        }
                    }
                }

                if (hasBorder)
                {
                    rows
                        = rc.GetRows(true, "CategoryName = 'ProdCat_PrintBorder_SpecialtyProduct'");
                    foreach (Velneto.RetailPlatform.BusinessObjects.IRow tmpRow in rows)
                    {
                        string testProductID = tmpRow["ProductIdentifier"].ToString();
                        if (testProductID.Equals(productID))
                        {
                            hasBorder = false;
                            break;
                        }
                    }
                }
            }
            return hasBorder;
        }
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

        /// <summary>
        /// en Navigates to the screen to get more pictures.
        /// </summary>
        public void GetUserPictures()
        {
            // Pending preview renders for this application are dropped before leaving, since the
            // items they use are deleted just below.
            Velneto.RetailPlatform.Imaging.ImageObjects.RenderThread.Queue.Delete(
                State["application-name"].ToString()+PREVIEW_SUFFIX);
            this.SaveState();

            // The working items are deleted and removed from State, so the pictures screen builds
            // a fresh selection and EnteringForm recreates items from it.
            ClearCurrentProductItems();

            if (this.State.Contains("current-product-items"))
            {
                this.State.Remove("current-product-items");
            }

            // A quantity of 0 is raised to 1 so the product still counts as ordered while the
            // customer is on the pictures screen.
            if (_gcpi.Quantity == 0)
            {
                _gcpi.Quantity = 1;
            }
            this.Navigate("getMorePictures");
        }

        /// <summary>
        ///  Creates the product for the selected creative and notifies listeners that the creatives are loaded.
        /// </summary>
        /// <returns>a true or false is the creative load succeeded, true if the content was loaded</returns>
        public bool LoadCreatives()
        {
            _logger.LogInfo("LoadCreatives - Entering");
  
            // Any exception from product creation, including the "not found in MIKE" exception
            // CreateTheProduct throws, is logged and reported as false. CreativesLoaded is then
            // not raised.
            try
            {
                CreateTheProduct();
                FireCreativesLoaded();
                return true;
            }
            catch(Exception ex)
            {
                _logger.LogErr("LoadCreatives - Failed to Load Creatives" + ex);
                return false;
            }
        }

        /// <summary>
        /// en ContentIndex passed from the view.
        /// </summary>
        public virtual int ActiveContentHole
        {
            get
            {
                return this._activeContentHole;
            }
            set
            {
                _activeContentHole = value;
            }
        }
        /// <summary>
        /// en tells you if the content hole is empty
        /// </summary>
        public bool ActiveContentHoleEmpty
        {
            get
            {
                // Empty when there is no product, when the active hole is out of range (including
                // -1), or when no item is tagged to that hole.
                if (this.CurrentProduct == null)
                {
                    return true;
                }
                IProductItem[] items = GetMyProductItems(true);
                if (items.Length > 0 &&
                    this.ActiveContentHole >= 0 &&
                    this.ActiveContentHole < items.Length)
                {
                    if (items[ActiveContentHole] != null)
                    {
                        return false;
                    }
                    return true;
                }
                return true;
            }
        }

        /// <summary>
        /// en tells you the next empty image hole (e.g. if there was an item at 0, but none at 1, the result is 1)
        /// 
        /// if no empty image hole on the current page, return -1
        /// </summary>
        public int NextEmptyImageHole
        {
            get
            {
                // Returns the first hole on the current face that has no item and is an image
                // hole. Text holes are skipped. Example: items in hole 0 only, hole 1 text, hole 2
                // image: the result is 2.
                if (this.CurrentProduct == null)
                {
                    return -1;
                }
                IProductItem[] items = GetMyProductItems(true);
                for (int holeIndex = 0; holeIndex < items.Length; ++holeIndex)
                {
                    if (items.Length > 0 &&
                        holeIndex < items.Length &&
                        items[holeIndex] == null &&
                        this.CurrentCardFace.Holes[holeIndex].IsForAnImage)
                    {
                        return holeIndex;
                    }
                }
                return -1;
            }
        }

        public bool ImageHoleEmpty(int imageHole)
        {
            if (this.CurrentProduct == null)
            {
                return true;
            }
            // Same test as ActiveContentHoleEmpty, for any hole index. An index at or past the
            // hole count counts as empty.
            IProductItem[] items = GetMyProductItems(true);
            if (items.Length > 0 &&
                imageHole < items.Length)
            {
                if (items[imageHole] != null)
                {
                    return false;
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// en Get or set the ROI of the active content hole.  
        /// </summary>
        /// <remarks>It is assumed the active hole is not a safe region hole nor a 
        /// freeform image hole.
        ///
        /// front-to-back coordinates (0,0) --> (1,1). propose for ICE user navigation 
        /// operations</remarks>
        public RectangleF ActiveImageROI
        {
            get
            {
                // The active hole must hold an item whose data supplier is a ProductEdits. The
                // stored Roi is converted field by field to a RectangleF.
                IProductItem[] items = GetMyProductItems(true);
                IEditImage activeImage = 
                    items[this.ActiveContentHole].GetItemDataSupplier( this.ActiveContentHole ) as IEditImage;
                Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits edit 
                    = activeImage as Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits;
                Roi roi = edit.RegionOfInterest;
                RectangleF roiAsRectF = new RectangleF(
                    (float)roi.XLoc, 
                    (float)roi.YLoc, 
                    (float)roi.Width, 
                    (float)roi.Height);
                return roiAsRectF;
            }
            set
            {
                // The rectangle is wrapped in a Roi and written to the active item's edits,
                // replacing its region of interest.
                Roi roiToSet = new Roi(value);
                IProductItem[] items = GetMyProductItems(true);
                IEditImage activeImage = 
                    items[this.ActiveContentHole].GetItemDataSupplier( this.ActiveContentHole ) as IEditImage;
                Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits edit 
                    = activeImage as Velneto.RetailPlatform.Imaging.ImageObjects.ProductEdits;
                edit.RegionOfInterest = roiToSet;
            }
        }

        /// <summary>
        /// en rectangle of hole normalized between 0 and 1 within one card face
        /// (x from 0 to -1 as you scroll left to right, y from 0 to -1 as you scroll top to bottom)
        /// </summary>
        /// <remarks>for ICE user navigation</remarks>
        public RectangleF PlaceHolderROI
        {
            get
            {
                // Centres a box sized from fixed 3 by 2 units, swapped for portrait, divided by
                // the content dimensions. Example: landscape content with width 6 and height 4
                // gives a size of 0.5 by 0.5 at X = Y = 0.25. If a dimension is below the fixed
                // size, the size exceeds 1 and the offset goes negative.
                RectangleF roiToSet = new RectangleF(0.0f,0.0f,1.0f,1.0f);
                // Use the Landscape height and width to make sure we use an accurate location
                if (CardOrientation == MGCHelper.Orientation.Landscape)
                {
                    // Height and width are in pixels, so the ratio is pretty small - calculate proper cutoff between
                    // width and height being counted in inches. Roughly speaking, the card is 3 inches by 2 inches.
                    double ratio = _contentInfo.Height / _contentInfo.Width;

                    float xSize = (3.0f / (float)_contentInfo.Width);
                    float ySize = (2.0f / (float)_contentInfo.Height);

                    roiToSet.X = (1.0f - xSize) / 2.0f;
                    roiToSet.Y = (1.0f - ySize) / 2.0f;
                    roiToSet.Width = xSize;
                    roiToSet.Height = ySize;
                }
                else                                        // Portrait 
                {
                    float xSize = (2.0f / (float)_contentInfo.Width);
                    float ySize = (3.0f / (float)_contentInfo.Height);

                    roiToSet.X = (1.0f - xSize) / 2.0f;
                    roiToSet.Y = (1.0f - ySize) / 2.0f;
                    roiToSet.Width = xSize;
                    roiToSet.Height = ySize;
                }
                return roiToSet;
            }
        }

        /// <summary>
        /// en Sets the preview size and its largest dimension.
        /// </summary>
        public Size PreviewSize
        {
            set
            {
                // Stores the size and its longer side. Example: 800x600 keeps 800, and 600x800
                // keeps 800. Equal sides take the height.
                this._previewSize = value;
                if (this._previewSize.Width > this._previewSize.Height)
                {
                    this._previewMaxDim = this._previewSize.Width;
                }
                else
                {
                    this._previewMaxDim = this._previewSize.Height;
                }
            }
        }

        public Rectangle GetHoleRectangle(int holeIndex)
        {
            // The hole index here counts image holes only, unlike ActiveContentHole, which counts
            // all holes.
            return this.GetHoleRectangle(this.CardFaceIndex, holeIndex);
        }

        /// <summary>
        /// en Property.
        /// </summary>
        public Velneto.RetailPlatform.GreetingCard.GreetingCard MyGreetingCard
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

        /// <summary>
        /// en Property.
        /// </summary>
        public Velneto.RetailPlatform.GreetingCard.IGreetingCardFace CurrentCardFace
        {
            get
            {
                // Returns null until a card exists, which happens after CreateTheProduct or when
                // the stored instance provides one.
                if (this.MyGreetingCard != null && 
                    (this.CardFaceIndex >= 0 && this.CardFaceIndex <= this.MyGreetingCard.NumberOfParts))
                {
                    return this.MyGreetingCard.GetFace(this.CardFaceIndex);
                }
                return null;
            }
        }

        /// <summary>
        /// en Property.
        /// </summary>
        public int CardFaceIndex
        {
            get;
            set;
        }


        /// <summary>
        /// en Specifically gets a preview image of the card, using CurrentCardFace, 
        /// the active hole is set to be the image.
        /// </summary>
        /// <param name="maxDimension">The maximum size that the output image items should
        /// be when resized.</param>
        public void NeedPreviewImage(int maxDimension)
        {
            // Builds a preview-resolution render request for the whole product, capped at
            // maxDimension, and blocks until the render queue finishes it.
            System.Drawing.Image outImage = null;
            Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest rr
                = new Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest(
                    "FormBorderCompositionICEController+fullPreview",
                    this.CurrentProduct.RenderProduct(),
                    null,
                    (uint)maxDimension);
            rr.InputRes = ImageSize.Preview;
            Velneto.RetailPlatform.Imaging.ImageObjects.RenderThread.Queue.AddAndWait(rr, out outImage);
        }

        /// <summary>
        /// en Calls GetMyNumberOfPicturesOnPage of the derived form
        /// </summary>
        /// <returns>Returns the number of picture on the par of the derived class.</returns>
        public int GetNumberOfPicturesOnPage(int pageIndex)
        {
            // With no product instance, 0 is returned without touching the overridable counting
            // method.
            if (this.GetProductInstance() == null)
            {
                return 0;
            }
            else
            {
                return this.GetMyNumberOfPicturesOnPage(pageIndex);
            }
        }

        /// <summary>
        /// en Calls GetNumberOfPicturesOnPage of derived form.
        /// </summary>
        /// <returns>Returns the number of pictures on the part of the derived class.</returns>
        public int GetNumberOfPicturesOnCurrentPage()
        {
            if (this.GetProductInstance() == null)
            {
                return 0;
            }
            else
            {
                return this.GetMyNumberOfPicturesOnCurrentPage();
            }
        }

        /// <summary>
        /// en Returns 1 because currently the screensaver is the only person that uses this values currently
        /// and we only use one image per page. Change this when multiimage per page is affected.
        /// </summary>
        public int MaxPicturesPerPage
        {
            get
            {
                // 0 with no product, otherwise 1 per page.
                if (this.GetProductInstance() == null)
                {
                    return 0;
                }
                return 1;
            }
        }

        /// <summary>
        /// cn Creates a new item, adds it to the current card face and returns it.
        /// Returns null in case of a problem
        /// </summary>
        /// <param name="imageIndex"></param>
        protected virtual IProductItem CreateProductItemAndAddToFace(int imageIndex)
        {
            // The new item is created from the working item at imageIndex, so CurrentProductItems
            // must hold that index. A null result from MIKE is logged and returned before anything
            // is added to the face.
            IProductItem newItem = null;
            string destination = this.ProductDestination;
            string applicationName = this.State["application-name"].ToString();
            try
            {
                newItem = 
                    _mike.CreateItem(CurrentProductItems[imageIndex],
                                     CurrentProductItems[imageIndex].InputSource,
                                     "Write1toDisk",
                                     destination,
                                     applicationName,
                                     null);
                if (newItem == null)
                {
                    _logger.LogErr("FormGreetingCardComposition:" + 
                        "Mike had a problem creating the product item, bailing out of CreateNewItem");
                    return newItem;
                }

                /// Add and publish the created product item
                this.AddProductItemToFace(newItem);

                // The ClientData tags are written after AddProductItemToFace because the
                // safe-region path assigns ActiveContentHole there. The hole index stored is the
                // one the item really occupies.
                newItem.ClientData.Add(IMAGE_INDEX_HASH_KEY, imageIndex);
                newItem.ClientData.Add(CARDFACE_INDEX_HASH_KEY, this.CardFaceIndex);
                newItem.ClientData.Add(IMAGEHOLE_INDEX_HASH_KEY, this.ActiveContentHole);
                this.AddMyItem(newItem);
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormGreetingCardComposition: " + 
                    "Error adding the copy of the image source to Mike" + ex);
            }
            return newItem;
        }

        private void AddProductItemToFace(Velneto.PM.MIKEObjects.IProductItem item)
        {
            // Three placements. A face that accepts safe-region input and has no predefined image
            // holes gets a free-form input, and its new hole becomes active. Cube products are
            // rotated per side and then added. Everything else goes into the active hole.
            IProductItem3 piCompound = item as IProductItem3;
            if (((IHaveSafeRegions)this.CurrentCardFace).CanAddSafeRegionInput && 
                this.CurrentCardFace.MaxNumPredefinedHoles(LayoutInputType.Image) == 0)
            {
                Dictionary<string, ISafeRegion> sfs = ((IHaveSafeRegions)this.CurrentCardFace).SafeRegions;
                string id = null;
                if (sfs != null && sfs.Count > 0)
                {
                    // Only the ID of the last safe region enumerated is kept. With no safe regions
                    // the ID stays null.
                    foreach (string key in sfs.Keys)
                    {
                        ISafeRegion sf = sfs[key];
                        id = sf.ID;
                    }
                }

                this.ActiveContentHole = 
                    ((IHaveSafeRegions)this.CurrentCardFace).AddFreeFormInput(id, 
                    piCompound.AsIProductCompoundInput, null, true);
            }
            else if (CurrentCardFace.MyCard.ProductUsage.Contains("Cube"))
            {
                // Because of the way the DiY Desk Cube works, we read the CTS file, so we can keep track
                // of the required rotation for each of the sides. We keep this in the list that we set
                // in the ReadCTSFile routine. Each time this is called we display the rotation for the
                // ActiveContentHole (which is equivalent to the desk cube side)
                string ctsFileName = ((GreetingCardFace)MyGreetingCard.GetFace(CardFaceIndex)).OriginalCTSFileName;
                // The face's CTS file supplies a rotation hint per side. ReadCTSFile loads it only
                // once per form entry.
                ReadCTSFile(ctsFileName);

                List<Dictionary<int, Int32>> rotationAngleHintList = GetRotationAngleHintList();

                int rotationAngle = 0;
                if (rotationAngleHintList != null)
                {
                    foreach (Dictionary<int, Int32> indexToAngle in rotationAngleHintList)
                    {
                        if (indexToAngle.ContainsKey(ActiveContentHole) == true)
                        {
                            rotationAngle = indexToAngle[ActiveContentHole];
                            // Quarter turns are mirrored: a hint of 90 becomes 270 and 270 becomes
                            // 90, while 0 and 180 are used as they are. A side without a hint is
                            // not rotated.
                            if (rotationAngle == 90 || rotationAngle == 270)
                            {
                                // We need to invert rotation for this because the DiY Desk Cube is
                                // built inside out
                                rotationAngle = 360 - rotationAngle;
                            }
                            break;
                        }
                    }
                }
                MIKE.RotateItem(item, rotationAngle, true);
                this.CurrentCardFace.AddInput(piCompound.AsIProductCompoundInput, this.ActiveContentHole);
            }
            else
            {
                this.CurrentCardFace.AddInput(piCompound.AsIProductCompoundInput, this.ActiveContentHole);
            }

        }

		/// <summary>
        /// This function reads the CTS file and creates a list of dictionaries. Each object in the list 
        /// contains a single KeyValuePair whose Key is an index and whose VALUE is rotation. This method
        /// of passing the information comes about because of the way that the CTS is written. The file
        /// is what drives the render and it contains hints as to how the render engine is accomplishing 
        /// the composition and rotation. Therefore, we have to attempt to read the file.
        /// </summary>
        /// <param name="filepathName"></param>
        /// <returns></returns>

        private bool ReadCTSFile(string filepathName)
        {
            // Returns true at once when hints are already cached, so the file is read at most once
            // between EnteringForm calls. Otherwise it returns true only if some image layer had
            // metadata.
            bool result = false;
            if (_rotationAngleHintList == null)
            {
                _rotationAngleHintList = new List<Dictionary<int, Int32>>();
            }
            else
            {
                return true;
            }

            FileStream fs = null;
            XmlSerializer serializer = new XmlSerializer(typeof(CTSFile));
            fs = new FileStream(filepathName, FileMode.Open, FileAccess.Read);
            CTSFile ctsFile = (CTSFile)serializer.Deserialize(fs);
            int index = -1;
            // Image layers are counted in document order across all canvases and layers. Each
            // image with metadata adds one dictionary to the list.
            for (int idxCnv = 0; idxCnv < ctsFile.Canvas.Length; idxCnv++)
            {
                Canvas cnv = ctsFile.Canvas[idxCnv];
                if (cnv != null && cnv.Layer != null)
                {
                    for (int idxLyr = 0; idxLyr < cnv.Layer.Length; idxLyr++)
                    {
                        Layer lyr = cnv.Layer[idxLyr];
                        if (lyr != null && lyr.Item != null && lyr.Item is Velneto.RetailPlatform.Imaging.Common.CTS.Image)
                        {
                            ++index;
                            Velneto.RetailPlatform.Imaging.Common.CTS.Image img =
                                lyr.Item as Velneto.RetailPlatform.Imaging.Common.CTS.Image;

                            if (img.ImageSource.MetaDatum != null &&
                                img.ImageSource.MetaDatum.Length > 0)
                            {
                                Dictionary<int, Int32> indexToAngle = new Dictionary<int, int>();
                                _rotationAngleHintList.Add(indexToAngle);
                                for (int idxDatum = 0; idxDatum < img.ImageSource.MetaDatum.Length; ++idxDatum)
                                {
                                    try
                                    {
                                        // Any tag containing RotateAngleHint is converted to an
                                        // int. A non-numeric datum or a duplicate key throws
                                        // inside the try and that datum is skipped.
                                        if (img.ImageSource.MetaDatum[idxDatum].Tag.Contains("RotateAngleHint"))
                                        {
                                            indexToAngle.Add(index-1, 
                                                Convert.ToInt32(img.ImageSource.MetaDatum[idxDatum].Datum));
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                result = true;
                            }
                        }
                    }
                }
            }
            fs.Close();
            return result;
        }
                
        private List<Dictionary<int, Int32>> GetRotationAngleHintList()
        {
            return _rotationAngleHintList;
        }
        
        private IInputSource[] InputSources()
        {
            // Reads the input-source collection name from session state and asks MIKE for its
            // sources. Without that key an empty array is returned.
            ISession sess = SessionManager.Instance.GetTaskSession(this.State.TaskId);
            Hashtable sessionState = sess.GetBusinessObject("session-state") as Hashtable;
            if (sessionState.Contains("current-input-source-collection"))
            {
                string str = (string)sessionState["current-input-source-collection"];
                return _mike.GetSources(str);

            }
            return new IInputSource[0];
        }

        public void ReplacePictureOnPage(int imageIndex)
        {
            // Deletes the item in the active hole, then adds a new item from imageIndex into the
            // same active hole.
            this.InternalDeletePictureFromPage(false);
            this.AddPictureToPage(imageIndex);
        }

        public void AddPictureToPage(int imageIndex)
        {
            IProductItem newProductItem = null;
            newProductItem = CreateProductItemAndAddToFace(imageIndex);

            if (newProductItem == null)
            {
                _logger.LogErr("FormGreetingCardComposition: " +
                    "Mike had a problem creating the product item, bailing out of AddPictureToPage");
                return;
            }
            // After a successful add, the upsell helper gets a quantity of 1 for that image and a
            // crash checkpoint is written when enabled.
            ActiveUpsellHelper.Instance.quantityChanged(imageIndex, 1);
            UpdateCrashRecoveryData();
        }

        public void DeletePictureFromPage()
        {
            InternalDeletePictureFromPage(true);
        }

        private void InternalDeletePictureFromPage(bool updateCrashRecoveryData = true)
        {
            ProductItemIdentifier targetItemIdentifier= this.CurrentProductItemIdentifier;

            // On faces with safe-region inputs the target is the first item of the face, not the
            // item at the active hole.
            if (((IHaveSafeRegions)this.CurrentCardFace).NumSafeRegionInputs > 0)
            {
                targetItemIdentifier = null;
                IProductItem[] items = this.GetMyProductItems();
                if (null != items[0])
                {
                    targetItemIdentifier = items[0].Identifier;
                }
            }

            if (targetItemIdentifier == null)
            {
                _logger.LogErr("FormGreetingCardComposition::DeletePictureFromPage, CurrentProductItemIdentifier returned null.");
                return;
            }
            IProductItem prodItem = _mike.ConvertProductItemID(targetItemIdentifier);
            this.RemoveMyItem(prodItem);
            // MIKE deletes the item only if removing it from the product really took it out of the
            // product's item list.
            IProductItem[] items2 = this.CurrentProduct.GetProductItems();
            bool test = false;
            foreach (IProductItem item in items2)
            {
                if (item.Identifier.Equals(prodItem.Identifier) == true)
                {
                    test = true;
                    break;
                }
            }
            if(prodItem != null && test == false)
            {
                _mike.DeleteItem( prodItem );
            }

            // FI Hole Removal 
            // need to call RemoveFromPart to remove the FreeFormInput hole
            IProductInputHole freeFormHole = this.CurrentCardFace.Holes[this.ActiveContentHole];
            if(freeFormHole != null && freeFormHole is ProductInputFFHole)
            {
                IProductCompoundInput piCompInput = this.CurrentCardFace.Holes[this.ActiveContentHole].Input;
                this.CurrentCardFace.MyCard.RemoveFromPart(piCompInput, true, this.CurrentCardFaceIndex);
                // The free-form hole was removed from the face, so no hole is active afterwards.
                this.ActiveContentHole = -1;
            }

            UpdateCrashRecoveryData();
        }

        public void ZoomCropPictureEdit()
        {
            NavigateToEdit("zoomCrop");
        }

        public void SepiaPictureEdit()
        {
            NavigateToEdit("sepia");
        }

        public virtual void RotatePicture()
        {
            // No need to navigate after rotation.

            ProductItemIdentifier targetItemIdentifier = this.CurrentProductItemIdentifier;
            if (targetItemIdentifier == null)
            {
                _logger.LogErr("FormGreetingCardComposition::RotatePicture, CurrentProductItemIdentifier returned null.");
                return;
            }
            IProductItem prodItem = _mike.ConvertProductItemID(targetItemIdentifier);
            // Each call turns the active item by 90 degrees in place. Nothing is saved to State
            // and no navigation happens.
            MIKE.RotateItem(prodItem, 90, true);
        }

        public void RetouchPictureEdit()
        {
            NavigateToEdit("retouch");
        }

        public void RedEyePictureEdit()
        {
            NavigateToEdit("redEye");
        }

        public void PetEyePictureEdit()
        {
            NavigateToEdit("petEye");
        }

        public void EnhancePictureEdit()
        {
            NavigateToEdit("autoEnhance");
        }

        public void ColorRestoreEdit()
        {
            NavigateToEdit("restore");
        }

        public void ColorAdjustPictureEdit()
        {
            NavigateToEdit("color");
        }

        public void BritContPictureEdit()
        {
            NavigateToEdit("britCont");
        }

        public void AddTextPictureEdit()
        {
            // Ornaments edit text on the active item directly. The route depends on whether a text
            // edit already exists in its edit chain: modify if yes, add if no.
            if (this._cardClass == MGCHelper.CardClass.Ornament || this._cardClass == MGCHelper.CardClass.SnowflakeOrnament)
            {
                // Ornaments are handled a little differently because we can only have one text entry box (although here
                // we call it picture and note the navigate calls below.
                ProductItemIdentifier targetItemIdentifier = this.CurrentProductItemIdentifier;
                IProductItem prodItem = _mike.ConvertProductItemID(targetItemIdentifier);
                State["image-to-edit"] = prodItem.ItemDataSupplier;
                State["item-to-edit"] = prodItem;
                State["auto-popup-picture-panel"] = _autoPopupPicturesPanelOnEntry;
                IEditImage activeImage = prodItem.ItemDataSupplier as IEditImage;
                if (activeImage.EditIsInChain(EditNames.TextName))
                {
                    this.Navigate("modifyOrnamentText");
                }
                else
                {
                    this.Navigate("addOrnamentText");
                }
            }
            else
            {
                NavigateToEdit("addText");
            }
        }
        /// <summary>
        /// Disposes the cached image before dropping its key. The key must be present, because the
        /// dictionary indexer throws otherwise.
        /// </summary>
        private void RemoveRenderedImage(string identifierKey)
        {
            // This discards the image then removes the key pair from the rendered map
            System.Drawing.Image img = _renderedImages[identifierKey];
            if (img != null)
            {
                img.Dispose();
            }
            _renderedImages.Remove(identifierKey);
        }

        private void NavigateToEdit(string editNavigation)
        {
            // Does nothing, apart from logging, when the active hole has no item. Otherwise it
            // publishes the image and item for the edit screen and saves state before navigating.
            ProductItemIdentifier targetItemIdentifier = this.CurrentProductItemIdentifier;
            if (targetItemIdentifier == null)
            {
                _logger.LogErr("FormGreetingCardComposition::NavigateToEdit, CurrentProductItemIdentifier returned null.");
                return;
            }
            IProductItem prodItem = _mike.ConvertProductItemID(targetItemIdentifier);
            State["image-to-edit"] = prodItem.ItemDataSupplier;
            State["item-to-edit"] = prodItem;
            State["auto-popup-picture-panel"] = _autoPopupPicturesPanelOnEntry;
            this.SaveState();
            this.Navigate(editNavigation);
        }

        /// <summary>
        /// en Property.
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

        public ProductItemIdentifier CurrentProductItemIdentifier
        {
            get
            {
                // Null when no hole is active, the index is out of range, or the hole is empty.
                IProductItem[] items = GetMyProductItems(true);
                if (this.ActiveContentHole >= 0 &&
                    this.ActiveContentHole < items.Length &&
                    items[this.ActiveContentHole] != null)
                {
                    return items[this.ActiveContentHole].Identifier;
                }
                else
                {
                    return null;
                }
            }
        }

        #region Buttons for EntryWithButtonsKioskUCHost
        /// <summary>
        /// Plain flags set and read by the text button host. No logic in this class depends on
        /// them.
        /// </summary>
        public bool ColorEnabled
        {
            set;
            get;
        }
        public bool FontEnabled
        {
            set;
            get;
        }
        public bool AlignmentEnabled
        {
            set;
            get;
        }
        public bool PositionEnabled
        {
            set;
            get;
        }
        public bool AddTextEnabled
        {
            set;
            get;
        }
        public bool EditTextEnabled
        {
            set;
            get;
        }
        public bool DeleteTextEnabled
        {
            set;
            get;
        }
        public bool SizeDownEnabled
        {
            set;
            get;
        }
        public bool SizeUpEnabled
        {
            set;
            get;
        }
        #endregion
        /// <summary>
        /// en Called when the user times out, cleans out the state and deals with various controller cleanup items.
        /// </summary>
        public override void HandleTimeout()
        {
            // Runs only if no other handler ran since EnteringForm. A timeout discards the product
            // and its items before the base handler moves on.
            if (this.PermissionToHandleAction == true)
            {
                DeleteTheProduct();
                this.ClearOutEverything();
                base.HandleTimeout();
            }
        }

        /// <summary>
        /// en Explicitly saves the state, some screens still use the KioskFormController.HandleAction()
        /// </summary>
        public override void HandleAction()
        {
            // Unlike Previous and StartOver, Action keeps the product and only saves state for the
            // next screen.
            if (this.PermissionToHandleAction == true)
            {
                this.SaveState();
                base.HandleAction();
            }
        }
        
        /// <summary>
        /// en Called when the user hits the Previous button, cleans out the state and deals with various controller cleanup items.
        /// </summary>
        public override void HandlePrevious()
        {
            if (this.PermissionToHandleAction == true)
            {
                // The cached preview is dropped and marked stale, since the product it showed is
                // deleted next.
                _previewImageWithoutHighlight = null;
                _previewImageWithoutHighlightNeedsUpdate = true;
                DeleteTheProduct();
                this.ClearOutEverything();
                base.HandlePrevious();
            }
        }

        /// <summary>
        /// en Called when the user hits the StartOver button, cleans out the state and deals with various controller cleanup items.
        /// </summary>
        public override bool HandleStartOver()
        {
            // Returns false without doing anything when another handler already ran for this
            // entry.
            if (this.PermissionToHandleAction == true)
            {
                _previewImageWithoutHighlight = null;
                _previewImageWithoutHighlightNeedsUpdate = true;
                DeleteTheProduct();
                this.ClearOutEverything();
                return base.HandleStartOver();
            }
            return false;
        }

        protected virtual void ClearCurrentProductItems()
        {
            // Each delete failure is logged and the loop continues. The list is cleared even if
            // some deletes failed.
            if (this.CurrentProductItems != null)
            {
                foreach (IProductItem deleteItem in CurrentProductItems)
                {
                    try
                    {
                        _mike.DeleteItem(deleteItem);
                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("Exception trying to delete product item. {0}",ex.ToString());
                    }
                }
                CurrentProductItems.Clear();
            }
        }

        private Rectangle GetHoleRectangle(int faceIndex, int holeIndex)
        {
            // Finds the image-hole-th image hole, skipping text holes, scales its normalized ROI
            // by the face size, then centres the face inside the preview. Example: ROI x 0.1 on a
            // face 500 wide in a preview 600 wide gives X = 50 + (600 - 500) / 2 = 100. An
            // out-of-range index returns an empty rectangle.
            Rectangle retVal = new Rectangle(0, 0, 0, 0);

            List<IProductInputHole> imageHoles = new List<IProductInputHole>();
            {
                foreach (IProductInputHole hole in this.MyGreetingCard.GetFace(faceIndex).Holes)
                {
                    if (hole.IsForAnImage)
                    {
                        imageHoles.Add(hole);
                    }
                }
            }
            if (imageHoles.Count >= 0 && 
                holeIndex < imageHoles.Count)
            {
                Roi imageRoi = imageHoles[holeIndex].ImageNormalizedRoi;
                double xRoi = imageRoi.XLoc;
                double yRoi = imageRoi.YLoc;
                double wRoi = imageRoi.Width;
                double hRoi = imageRoi.Height;

                retVal.X = (int)(xRoi * this.MyGreetingCard.GetFace(faceIndex).Width);
                retVal.Y = (int)(yRoi * this.MyGreetingCard.GetFace(faceIndex).Height);
                retVal.Width = (int)(wRoi * this.MyGreetingCard.GetFace(faceIndex).Width);
                retVal.Height = (int)(hRoi * this.MyGreetingCard.GetFace(faceIndex).Height);
                retVal.X += ((this._previewSize.Width - (int)(this.MyGreetingCard.GetFace(faceIndex).Width)) / 2);
                retVal.Y += ((this._previewSize.Height - (int)(this.MyGreetingCard.GetFace(faceIndex).Height)) / 2);
            }
            return retVal;
        }

        private IRenderable GetRenderable(int holeIndex)
        {
            IProductItem[] items = null;
            // The index selects from the compacted item list of the current face, not from a hole
            // position.
            items = GetMyProductItems();
            return items[holeIndex].RenderProductItem() as IRenderable;
        }

        /// <summary>
        /// en Property.
        /// </summary>
        public bool NeedText
        {
            get
            {
                bool retVal = false;
                // The value is trimmed and lowered before comparing, so " TRUE " counts as true. A
                // missing key or any other text is false.
                if (this.State.Contains("needs-text"))
                {
                    string text = this.State[("needs-text")].ToString();
                    if (text.ToLower().Trim().Equals("true"))
                    {
                        retVal = true;
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// en Property.
        /// </summary>
        public bool textEditInChain
        {
            get
            {
                // Any exception, including no product or a render that is not an edit image, is
                // logged and reported as false.
                try
                {
                    IEditImage imgedit = this.CurrentProduct.RenderProduct() as IEditImage;
                    return imgedit.EditIsInChain(EditNames.TextName);
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Exception when calculating if text edit is in chain, exception = " + ex.ToString());
                    return false;
                }
            }
        }

        /// <summary>
        /// en Memory clean up function.
        /// </summary>
        public void ClearOutEverything()
        {
            // Removes every State key this controller writes, so a fresh visit starts clean. The
            // working items are then deleted and removed from State.
            if (State.Contains("GetMorePicturesReDirected"))
            {
                State.Remove("GetMorePicturesReDirected");
            }
            if (State.Contains("itembatch-information"))
            {
                State.Remove("itembatch-information");
            }
            if (State.Contains("GreetingCard-Card-Face-Index"))
            {
                State.Remove("GreetingCard-Card-Face-Index");
            }
            if (State.Contains("GreetingCard-Current-Layer-Index"))
            {
                State.Remove("GreetingCard-Current-Layer-Index");
            }
            if (State.Contains("current-product-instance"))
            {
                State.Remove("current-product-instance");
            }
            if (State.Contains("auto-popup-picture-panel"))
            {
                State.Remove("auto-popup-picture-panel");
            }
            if (State.Contains("image-to-edit"))
            {
                State.Remove("image-to-edit");
            }
            if (State.Contains("GreetingCard-Rendered-Images"))
            {
                State.Remove("GreetingCard-Rendered-Images");
            }
            if (State.Contains("textWritables"))
            {
                State.Remove("textWritables");
            }
            if (State.Contains("writableLayer"))
            {
                State.Remove("writableLayer");
            }
            if (State.Contains("card-orientation"))
            {
                State.Remove("card-orientation");
            }
            if (State.Contains("AddOneToCurrentLayer"))
            {
                State.Remove("AddOneToCurrentLayer");
            }
            if (State.Contains("GreetingCard-Product-Instance-Identifier"))
            {
                State.Remove("GreetingCard-Product-Instance-Identifier");
            }
            if (State.Contains("GreetingCard-Current-Hole-Index"))
            {
                State.Remove("GreetingCard-Current-Hole-Index");
            }

            this.ClearCurrentProductItems();
            if (this.State.Contains("current-product-items"))
            {
                this.State.Remove("current-product-items");
            }
            
            // The product id is parked in _savedProductIdentifier for the next EnteringForm and
            // blanked now.
            this._savedProductIdentifier = this._productIdentifier;
            this._productIdentifier = "";

            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            if (session != null)
            {
                Hashtable sessionState = session.GetBusinessObject("session-state") as Hashtable;
                // The print finish choices are removed from session state, so the next product
                // does not inherit a surface in CreateTheProduct.
                if (sessionState.Contains("thermal-print-finish"))
                {
                    sessionState.Remove("thermal-print-finish");
                }
                if (sessionState.Contains("lab-print-finish"))
                {
                    sessionState.Remove("lab-print-finish");
                }
            }

            // _mike is set to null here. EnteringForm must run before any method that uses MIKE
            // again.
            this._mike = null;
            if (this._renderedImages != null)
            {
                // Every cached render is disposed, the cache is emptied and then dropped. The
                // State entry pointing to it was removed above.
                foreach (System.Drawing.Image img in this._renderedImages.Values)
                {
                    if (img != null)
                    {
                        img.Dispose();
                    }
                }
                this._renderedImages.Clear();
                this._renderedImages = null;
            }
            // The session is restored to the appmgr context as the last step of the cleanup.
            session.RestoreSession("appmgr");
        }

        private void DeleteFile(string path)
        {
            try
            {
                // The path is qualified first. A missing file is skipped, and any IO error is
                // logged instead of thrown.
                path = PathAccessor.Qualify(path, true);
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("CleanupExternalFileRefs exception" + ex);
            }
        }

        private void SaveState()
        {
            // EnteringForm reads the face index, hole index, rendered-image cache, popup flag and
            // item list back from these keys. The face index is written before anything that
            // depends on it is restored.
            State["GreetingCard-Card-Face-Index"] = this.CardFaceIndex;
            State["GreetingCard-Current-Hole-Index"] = this.ActiveContentHole;
            State["GreetingCard-Cardface"] = this.CurrentCardFace;
            State["GreetingCard-Rendered-Images"] = this._renderedImages;
            State["auto-popup-picture-panel"] = this._autoPopupPicturesPanelOnEntry;
            State["current-product-instance"] = GetProductInstance();
            State["current-product-items"] = this.CurrentProductItems;
            State["GreetingCard-Card-Class"] = this._cardClass;
            State["card-orientation"] = this._cardOrientation.ToString();
        }

        #region ITextImageCompositeController Members

        /// <summary>
        /// Property.
        /// </summary>
        public Velneto.RetailPlatform.Imaging.Common.TextJustification Justification2
        {
            get;
            set;
        }

        #endregion

        #region Private API of the controller
        private string ProductDestination
        {
            get
            {
                // An explicit non-null ProductDestination in State wins. Otherwise the destination
                // is looked up for the product id, taken from CURRENTPRODUCTID, then
                // PreselectedProduct, then default-product.
                if( this.State.Contains("ProductDestination"))
                {
                    if( this.State["ProductDestination"] != null )
                    {
                        return (string)this.State["ProductDestination"];
                    }
                }
                string defaultProductID = "";
                if (this.State.Contains("CURRENTPRODUCTID"))
                {
                    defaultProductID = this.State[("CURRENTPRODUCTID")].ToString();
                }
                else if (this.State.Contains("PreselectedProduct"))
                {
                    defaultProductID = this.State[("PreselectedProduct")].ToString();
                }
                else if (this.State.Contains("default-product"))
                {
                    defaultProductID = this.State[("default-product")].ToString();
                }

                string nMediaType = "";
                if (this.State.Contains("gc-media-type"))
                {
                    nMediaType = (string)this.State["gc-media-type"];
                }
                else
                {
                    nMediaType = (string)this.State["media-type"];
                }

                string nAppName = (string)this.State["application-name"];

                // A missing or null Destination throws inside the try and is treated as not
                // behind-the-counter thermal.
                bool isBTCT = false;
                try
                {
                    string providedDestination = (string)this.State["Destination"];
                    if (providedDestination.Equals("BehindTheCounterThermal"))
                    {
                        isBTCT = true;
                    }
                }
                catch
                {
                }
                string[] availDestinations;
                ProductSupportMgr.Mgr.GetProductDestinationsAvailable(defaultProductID, nMediaType, isBTCT,
                    out availDestinations);

                // The first available destination is used, or the empty string when none is
                // returned.
                string checkDestination = "";
                if (availDestinations != null)
                {
                    if (availDestinations.Length > 0)
                    {
                        checkDestination = availDestinations[0];
                    }
                }
                _logger.LogInfo(
                    "FormGreetingCardCompositionController2.ProductDestination - destination = \"{0}\"", checkDestination);
                return checkDestination;
            }
        }

        private int Servicetype
        {
            get
            {
                // -1 when the key is missing or null. A non-numeric value makes int.Parse throw.
                if( this.State.Contains("service-type") )
                {
                    if( this.State["service-type"] != null )
                    {
                        return int.Parse(this.State["service-type"].ToString());
                    }
                }
                return -1;
            }
        }

        /// <summary>
        /// en With the properties as defined above, builds the product and arranges for the product instance to be assigned to thee state in case of context jump.
        /// </summary>
        private void CreateTheProduct()
        {
            MediaSurface glossOrNot = MediaSurface.None;
            string res = "";

            // With an existing instance, the card is refreshed from it. Writable text returned
            // from the text screen is applied to the editable input at ActiveContentHole, and the
            // layer marker is removed.
            if( this._gcpi != null )
            {
                this._greetingCard = this._gcpi.GreetingCard;
                if (this.State.Contains("writableLayer")
                    && this.State.Contains("textWritables"))
                {
                    string t = this.State["textWritables"]
                        as string;
                    if (t != null && t.Length > 0)
                    {
                        IEditableLayer2 w = this.CurrentCardFace.GetEditableInput(this.ActiveContentHole);
                        ((IEditableWritableTextLayer)w).WritableCaption = t;
                        w.EndEdit(true);
                    }
                }
                if (this.State.Contains("writableLayer"))
                {
                    this.State.Remove("writableLayer");
                }
            }
            // A stored instance identifier with a resolvable face means the product already
            // exists, so no new product is created.
            if ( this.State.Contains("GreetingCard-Product-Instance-Identifier")
                && this.CurrentCardFace != null )
            {
                return;
            }
            IProductInstance newPi = _mike.CreateProduct(
                _productIdentifier, ProductDestination, 
                _mediaType, _appName, this.Servicetype, _contentInfo);
            // The new instance's identifier is recorded so that EnteringForm selects exactly this
            // instance and later calls take the early return above.
            this.State["GreetingCard-Product-Instance-Identifier"] = newPi.Identifier;
            this._gcpi = newPi as IGreetingCardProductInstance;
            _gcpi.CreativeContentCategory = this._creativeContentCategory;
            this._greetingCard = _gcpi.GreetingCard;
            _mike.AddProduct(this._gcpi);
            ISession sess = SessionManager.Instance.GetTaskSession(this.State.TaskId);
            Hashtable sessionState = sess.GetBusinessObject("session-state") as Hashtable;

            // The thermal finish takes precedence over the lab finish. An unknown or missing
            // finish maps to no surface.
            if (sessionState.Contains("thermal-print-finish"))
            {
                res = (string)sessionState["thermal-print-finish"];
            }
            else if (sessionState.Contains("lab-print-finish"))
            {
                res = (string)sessionState["lab-print-finish"];
            }

            switch (res)
            {
                case "Glossy":
                    glossOrNot = MediaSurface.Glossy;
                    break;
                case "Matte":
                    glossOrNot = MediaSurface.Matte;
                    break;
                case "Satin":
                    glossOrNot = MediaSurface.Satin;
                    break;
                default:
                    glossOrNot = MediaSurface.None;
                    break;
            }

            // Desk and ornament cubes always use the custom surface, whatever finish the session
            // holds.
            if (_cardClass == MGCHelper.CardClass.Cube || _cardClass == MGCHelper.CardClass.OrnamentCube)
            {
                glossOrNot = Velneto.RetailPlatform.BusinessObjects.MediaSurface.CustomVelneto2;
            }

            this._gcpi.SetAttribute("mediasurface", (int)glossOrNot);
            // The newest instance with this product id is taken as current. If MIKE returns none,
            // an exception is thrown, which LoadCreatives turns into false.
            IProductInstance[] products = _mike.GetProducts(_productIdentifier, this.State["application-name"].ToString());

            if (products.Length > 0)
            {
                // Make sure we point to the newly added instance, not some other instance of the same SKU
                SetProductInstance(products[products.Length - 1]);//of we found the product we want
            }

            if (products.Length == 0 || this.GetProductInstance() == null)
            {
                _logger.LogErr("EnteringForm called, product instance not found in MIKE:  defaultProductID = "
                    + _productIdentifier + "\r\nState[application-name] = " + this.State["application-name"].ToString());
                throw new Exception("Product instance not found in MIKE!");
            }

            if (this.GetProductInstance() == null)
            {
                _logger.LogErr("FormGreetingCardComposition.CreateTheProduct(\"{0}\",\"{1}\",\"{2}\",\"{3}\") " +
                    "returned product instance that does not implement GreetingCardProductInstance",
                    _productIdentifier, ProductDestination, _mediaType, _appName);
                return;
            }
            // The product starts with a quantity of one.
            _gcpi.Quantity = 1;
        }

        private string StringOrEmpty(string s)
        {
            if (s == null) return "";
            return s;
        }
                
        protected virtual void DeleteTheProduct()
        {
            try
            {
                // Each item is detached from the product and deleted in MIKE. The product's
                // quantity is then zeroed before it is removed and deleted.
                if (this._gcpi == null)
                {
                    return;
                }
                IProductItem[] items = this.CurrentProduct.GetProductItems();
                foreach (IProductItem item in items)
                {
                    this.CurrentProduct.RemoveProductItem(item);
                    this._mike.DeleteItem(item);
                }
                _gcpi.Quantity = 0;
                this._mike.RemoveProduct(this._gcpi);
                this._mike.DeleteProduct(this._gcpi);
                this._gcpi = null;
            }
            catch (Exception ex)
            {
                _logger.LogErr("There was a problem in deleting the product {0}", ex.ToString());
            }
            finally
            {
                // _gcpi is cleared even when deletion fails part way, so the controller never
                // keeps a reference to a half-deleted product.
                this._gcpi = null;
            }
        }

        /// <summary>
        /// cn Calls the event if available.
        /// </summary>
        protected virtual void FireCreativesLoaded()
        {
            _logger.LogInfo("FireCreativesLoaded - Entering");

            // Raising the event is skipped when nothing is subscribed.
            if (null != CreativesLoaded)
                CreativesLoaded();
        }

        #endregion
        
        /// <summary>
        /// en Property.
        /// </summary>
        private IProductInstance CurrentProduct
        {
            get
            {
                // Goes through the virtual GetProductInstance, so a subclass override decides the
                // product every caller here sees.
                if (this.GetProductInstance() == null)
                {
                    return null;
                }
                return this.GetProductInstance();
            }
        }
        
        /// <summary>
        /// en Property.
        /// </summary>
        public System.Drawing.Color CurrentColor
        {
            get;
            set;
        }

        /// <summary>
        /// en Property.
        /// </summary>
        public string CurrentFont
        {
            get;
            set;
        }

        /// <summary>
        /// en Property.
        /// </summary>
        private string CreativeDefaultFont
        {
            get;
            set;
        }

        /// <summary>
        /// If CrashSupport has create Checkpoint enabled, invoke the crash support API, which 
        /// will create a crash checkpoint file on the Kiosk
        /// </summary>
        private void UpdateCrashRecoveryData()
        {
            // A checkpoint is written only when crash checkpoints are enabled. It follows adding
            // or deleting a picture.
            if( CrashCheckpointSupport.Instance.CreateCrashCheckpointsEnabled )
            {
                CrashCheckpointSupport.Instance.CreateCrashCheckpoint();
            }
        }

        protected virtual string VideoFormat(int index)
        {
            // These video members return empty or false defaults. Subclasses that show video
            // sources override them.
            string format = "";
            return format;
        }

        protected virtual string VideoCodec(int index)
        {
            string codec = "";
            return codec;
        }

        #region ISiblingNavigation Members

        /// <summary>
        /// Returns true if the index thumbnail is a video
        /// </summary>
        /// <returns></returns>
        public virtual bool IsVideoSource(int index)
        {
            bool result = false;

            return result;
        }

        /// <summary>
        /// Returns true if external video format supports thumbnail extraction
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public virtual bool IsVideoFrameExtractionSupported(int index)
        {
            bool result = false;

            return result;
        }

        /// <summary>
        /// Returns true if control supports thumbnail selection
        /// </summary>
        public virtual bool IsVideoSelectable
        {
            get { return false; }
        }

        /// <summary>
        /// Returns the duration of the video clip in Hours:Minutes:Seconds
        /// </summary>
        public virtual string VideoTime(int index)
        {
            string time = "";
            return time;
        }

        public virtual void ExtractVideoThumbnailClicked(int index)
        {
            
        }

        public virtual int InitialDisplayImageIndex
        {
            get
            {
                // The value must be a boxed int when present. Without it the first thumbnail,
                // index 0, is shown.
                if (this.State.Contains("context-image-index"))
                {
                    return (int)this.State["context-image-index"];
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                this.State["context-image-index"] = value;
            }
        }

        public virtual int NumberOfSelectableThumbnails
        {
            get 
            {
                // One thumbnail per working product item, or 0 before any items exist.
                if (this.CurrentProductItems != null)
                {
                    return this.CurrentProductItems.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        #endregion

        public IProductCompoundInput CurrentProductCompoundInput
        {
            get
            {
                IProductItem3 targetItem = null;
                IProductItem[] items = this.GetMyProductItems(true);
                // The active hole must be in range. A filled hole's item must implement
                // IProductItem3 to yield its compound input; an empty hole gives null.
                if (items[ActiveContentHole] != null)
                {
                    targetItem = items[ActiveContentHole] as IProductItem3;
                    return targetItem.AsIProductCompoundInput;
                }
                return null;
            }
        }

        /// <summary>
        /// en Determines whether or not there has been any input at all.
        /// </summary>
        public bool WriteableTextSet
        {
            get
            {
                // True only when textWritables holds a non-empty string.
                if (State.Contains("textWritables"))
                {
                    string writableString
                        = State["textWritables"]
                        as string;
                    if (writableString != null && writableString.Length > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }


        /// <summary>
        /// Defines the applicationwide max font size.
        /// </summary>
        public int ApplicationMaxFontSize
        {
            get
            {
                return this._applicationMaxFontSize;
            }
        }

        #region IChangeInputButtonOverrides implementation

        /// <summary>
        /// Defines a resource key string used instead of the standard "Common.ChangePicture" string.
        /// If both this and ChangeInputButtonGraphicKey are empty, no button is rendered.  
        /// If one or the other or both are defined the standard button is rendered with the associated graphic and or string resources.
        /// </summary>
        public string ChangeInputButtonTextKey 
        {
            get
            { 
                // A fixed resource key. With the graphic key null, the button is rendered with
                // this text only.
                return "Common.AddPictures";
            }
        }

        /// <summary>
        /// Specifies the key string the app should use to lookup the string resource to display on the get pictures button or
        /// in the case of a graphical button, any alternative text that the graphic might possibly have.
        /// </summary>
        public string ChangeInputButtonGraphicKey 
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Protects us against duplicate commands from HandleAction or HandlePrevious calls.
        /// Needed because the UCHosts for the header/footer call HandlePrevious/HandleAction 
        /// among other controllers.
        /// </summary>
        private bool PermissionToHandleAction
        {
            get
            {
                // Reading this property has a side effect: the first read after EnteringForm
                // returns true and latches, and every later read returns false until the next
                // entry.
                lock (_actionHandledLock)
                {
                    if (this._actionHandled == true)
                    {
                        return false;
                    }

                    this._actionHandled = true;

                    return true;
                }
            }
        }

        #endregion

        public void FinishImageTextEdit()
        {
            // Runs only when the text screen left a viewport ROI. The text edit's viewport is
            // cleared, the ROI becomes the crop region of the product-input crop edit, and the key
            // is removed so this happens once.
            if (this.State.Contains("text-edit-viewport-roi"))
            {
                Roi resultRoi = this.State["text-edit-viewport-roi"] as Roi;
                IEditImage activeImage = this.State["image-to-edit"] as IEditImage;

                IEditFormHelper fh = activeImage.BeginEdit(EditNames.TextName, true);
                fh.WriteNamedRoiParameter(ParameterNames.Viewport, null);
                activeImage.EndEdit(true);

                fh = activeImage.BeginEdit(EditNames.ProductInputCropName, false);
                fh.WriteNamedRoiParameter(ParameterNames.CropRegion, resultRoi);
                activeImage.EndEdit(true);

                this.State.Remove("text-edit-viewport-roi");
            }
        }
    }
}
