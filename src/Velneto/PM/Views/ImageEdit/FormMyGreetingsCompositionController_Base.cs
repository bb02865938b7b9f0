/*
 * Drives a greeting-card composition screen. On entry it restores the card session from the shared
 * State dictionary. It then loads the card's creatives asynchronously, creates a product in the
 * MIKE business object and builds a node list of image and text holes for each creative page. User
 * actions add, replace, rotate or delete pictures in holes, open edit and text screens, and
 * request preview renders whose completion raises PagePreviewReady. Before navigating to another
 * screen it writes pages, creatives, rendered images and page position back into State (SaveState,
 * or a subset in NavigateToEdit) so the next EnteringForm can restore them. Timeout, previous and
 * start-over delete the product, and ClearOutEverything removes those keys. EnteringForm has to
 * run before LoadCreatives, and the creatives must be loaded before the page, hole and preview
 * members are used.
 */
namespace Velneto.PM.Views.ImageEdit
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Drawing;
    using System.IO;
	using System.Text;

	using Microsoft.ApplicationBlocks.UIProcess;

    using Velneto.PM.CommonForms;
    using Velneto.PM.AppObjects;
    using Velneto.PM.Common.Session;
    using Velneto.PM.MIKEObjects;
    using Velneto.PM.Views.Preview;
    using Velneto.PM.EnablerManagement;
    using Velneto.RetailPlatform.BusinessObjects;
    using Velneto.RetailPlatform.Config;
    using Velneto.RetailPlatform.ContentAccessor;
    using Velneto.RetailPlatform.Device;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.EditHelpers;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Imaging.Transforms;
	using Velneto.RetailPlatform.Input;

	using Velneto.RetailPlatform.Logging;
	using Velneto.RetailPlatform.LayeredCompositeUtilities;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.ProductSupport;
	using Velneto.RetailPlatform.ShoppingCart;
    using Velneto.RetailPlatform.PhotoBook;
	using static MGCHelper;

    /// <summary>
    /// Kiosk form controller behind the greeting-card composition view. Its state lives partly in
    /// fields and partly in the navigator's State dictionary, which survives navigation to sibling
    /// forms (edit, add text, get more pictures, video extraction) and back.
    /// </summary>
    public class FormMyGreetingsCompositionController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, FormMyGreetingsComposition.IController, FormMyGreetingsComposition.IController2
    {
		protected const string PREVIEW_SUFFIX = "_preview";

		/// <summary>
		/// Product page indices used by the CurrentPage setter and by CreativeForCurrentPage.
		/// Inside1 is 3 and Inside2 is 2, so the display order and the product page order differ
		/// for folded cards.
		/// </summary>
		protected const int _mppIndexFront   = 0;
		protected const int _mppIndexBack    = 1;
		protected const int _mppIndexInside1 = 3;
		protected const int _mppIndexInside2 = 2;

		private LoggingHelper _logger;

		private MGCHelper.Orientation _cardOrientation;
		private IContent _content;
		private ICreative[] _creatives;
		private string _customerAssetsFolder;
		protected List<CreativePageInfo> _pages;
		protected MIKE _mike;
		/// <summary>
		/// Rendered picture images keyed by the product item ID as a string. The dictionary is
		/// shared through State so a returning form can reuse finished renders; ClearOutEverything
		/// disposes its images.
		/// </summary>
		protected Dictionary<string, Image> _renderedImages;
		protected ItemBatchInformation _currentItemBatch;
		protected double _pageHeight;
		protected double _pageWidth;
		protected IProductInstance _prodInstance;
		protected string _productDestination;
		protected Image _previewImageWithoutHighlight;
		protected int _activeImageHole;
		private int _previewMaxDim;

		protected bool _shouldPlayAudio;
		protected bool _shouldPlayEditPanelAudio;

		/// <summary>
		/// Nullable so that the State round trip can store it directly. The CurrentPage getter
		/// casts it to int, so the getter throws until the setter has run once (EnteringForm sets
		/// it).
		/// </summary>
		private int? _currentPage = null;
		private int? _currentLayer = null;
		/// <summary>
		/// Selected layer for each of up to four pages. CurrentLayer indexes this with CurrentPage,
		/// so a page index of 4 or more would be out of range.
		/// </summary>
		private int[] _currentLayerPage = new int[4];

		private bool _morePicturesPanelVisible;

		private bool _autoPopupPicturesPanelOnEntry;
		private CardClass _cardClass;
		private string _creativeCategoryPath;
		private string _displayCreativeCategoryPath;
		private string _productIdentifier = "";
		private string _defaultIdentifier = "4x6";
		private string _appName = "";
		private string _mediaType = "";
		private bool _writableImageAvailable;
		private IMediaSupport _media;
		protected Usage _cardUsage;

		/// <summary>
		/// Set to false by FirePagePreviewWithActiveHoleReady and back to true by HandlePrevious
		/// and HandleStartOver.
		/// </summary>
		protected bool _previewImageWithoutHighlightNeedsUpdate = true;

		protected Size _previewSize = Size.Empty;

		/// <summary>
		/// Items from the current batch that no product uses yet. imageIndex arguments of the add
		/// and create methods index into this list, not into the batch.
		/// </summary>
		private List<IProductItem> _currentProductItems = new List<IProductItem>();

		protected int _editPicturePanelPage = -1;

		private string _myGreetingsEasterEggText = "MY GREETINGS";


		/// <summary>
		/// Fallback font size for text holes whose creative gives neither FontSize nor MaxFontSize.
		/// </summary>
		private double _defaultFontSize = 10.0;
		private string _defaultText = "default text";

        public FormMyGreetingsCompositionController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("MyGreetingsControllerBase");
			_media = MediaSupport.Instance;
			// The placeholder text is read from the media text table. LoadCreativesCB uses it for
			// suggested text that consists only of spaces.
			_defaultText = _media.GetTextString("MyGreetings.YourTextHere");
        }


		//These two methods will have to be overridden to get a reference to the product 
		//instance on Mike. Both must be implemented.
		public virtual IProductItem[] GetMyProductItems()
		{	
			// Without preserved null entries, the returned array holds only the filled holes, so
			// its indices need not match hole indices.
			return GetMyProductItems(false);
		}

		public virtual IProductItem[] GetMyProductItems(bool preserveNullEntries)
		{
			// With preserveNullEntries true, empty holes stay as null slots, so the array index
			// equals the hole index. ActiveImageHoleEmpty and CurrentProductItemIdentifier depend
			// on this.
			return _prodInstance.GetProductItems(preserveNullEntries);
		}

		public virtual IProductInstance GetProductInstance()
		{
			return _prodInstance;
		}

		public virtual void SetProductInstance(IProductInstance prod)
		{
			_prodInstance = prod;
		}

		public virtual int GetNumPages()
		{
			// The base controller treats the product as one page. The CurrentPage setter wraps
			// against this value, and LoadCreativesCB requires exactly this many creatives.
			return 1;
		}

		public virtual void SetCurrentPageIndex(int currentPage)
		{

		}

		public virtual IProductInfo9 GetMyProductInfo()
		{
     		return _prodInstance.RenderProduct() as IProductInfo9;
		}

		public virtual int GetMyNumberOfPicturesOnPage(int pageIndex)
		{
			//if this is a single page/image product this should return
			//a 1 because a card can only have 1 image on it.

			IProductItem[] productItems = null;
			// Counts every item of the product regardless of pageIndex.
			productItems = _prodInstance.GetProductItems();
			return productItems.Length;
		}

		public virtual int GetMyNumberOfPicturesOnCurrentPage()
		{
			IProductItem[] productItems = null;
			productItems = _prodInstance.GetProductItems();
			return productItems.Length;
		}

		public virtual void RemoveMyItem(int activeImage, IProductItem tmpItem, bool leaveHole)
		{
			_prodInstance.RemoveProductItem(tmpItem);
		}

		public virtual void AddMyItem(int activeImage, IProductItem tmpItem)
		{
			// The item is added to the product first and then inserted at the hole index, so the
			// item lands in the slot for activeImage.
			_prodInstance.AddProductItem(tmpItem);
			_prodInstance.InsertProductItem(tmpItem, activeImage);
		}

		public virtual void MyProductSetup(ICreative[] creative, string _productDestination, IProductInfo5 pig)
		{
			// Only the first creative's spec file is applied to the product here.
			_prodInstance.ProductDestination = _productDestination;
			_prodInstance.SetSpecFileName(creative[0].SpecFileName, false);
		}

		public virtual IProductInfo18 MyProductInfo18()
		{
			return (IProductInfo18)_prodInstance.RenderProduct();
		}

		public virtual void AddFilesToList(List<string> fileList)
		{
		}

		public virtual ViewChange ShouldShowForm()
		{
			//this must be a new card session so pick up our creative content object
			if (State.Contains("CreativeGreetingsProduct"))
			{
				// A fresh card session puts the chosen creative content under this key. Otherwise
				// the _content from the previous pass stays in use, and it must not be null.
				_content = State["CreativeGreetingsProduct"] as IContent;
			}

			if (_content.Class.Equals("Photo Greeting Card") || _content.Class.Equals("Photo Greeting Card Flat"))
			{
				// Turns the picture panel popup on by default only when no earlier pass has set a
				// value.
				if (!State.Contains("auto-popup-picture-panel"))
				{
					State["auto-popup-picture-panel"] = true;
				}
				

				_currentItemBatch = new ItemBatchInformation(State);
				// An empty batch means there are no pictures to place. The form redirects to
				// picture selection and sets a flag that ClearOutEverything later removes.
				if (_currentItemBatch.Count == 0)
				{
					//	bailing out to the getMorePictures form since we have no enabled products.
					State["GetMorePicturesReDirected"] = true;
					this.Redirect("getMorePictures");
					return ViewChange.ReplacedFormState;
				}

				return ViewChange.NoChange;
			}
			else
			{
				return ViewChange.NoChange;
			}
		}

		public virtual bool ShowViews()
		{
			return false;
		}

		public virtual void EnteringForm()
		{
			// Rebuilds the whole controller from State. First it sets up the item batch and merges
			// the results of a video context batch. Next it picks the product instance in MIKE,
			// then the card class, orientation and usage. Finally it sets up the customer asset
			// folder and restores pages, creatives cache, current page and layer.
			_logger.LogDebug("EnteringForm - Entering");
			_shouldPlayAudio = false;
			_shouldPlayEditPanelAudio = false;

			// On the first entry the batch is built from State and kept only when it holds items.
			// On later entries the saved batch is reused.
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
				// Set by ExtractVideoThumbnailClicked. Items picked in that context batch and
				// missing here are inserted at the context index, and the index of the selected
				// item is written back for InitialDisplayImageIndex.
				if (State["context-itembatch-info"] != null)
				{
					//merge the items picked in the context batch back into our batch
					int contextImageIndex = (int)State["context-image-index"];
					ItemBatchInformation contextBatch = State["context-itembatch-info"] as ItemBatchInformation;
					List<IProductItem> newItems = new List<IProductItem>();
					for (int i = 0; i < contextBatch.NumberOfProducts; i++)
					{
						IProductItem contextItem = contextBatch[i];
						if (_currentItemBatch.FindItemIndex(contextItem) == -1)
						{
							newItems.Add(contextItem);
						}
					}
					_currentItemBatch.InsertNewProductItems(newItems, contextImageIndex);

					IProductItem selectedItem = contextBatch[contextBatch.SelectedIndex];
					contextImageIndex = _currentItemBatch.FindItemIndex(selectedItem);
					// When items were inserted, the stored index is one past where the selected
					// item was found. For example, if the item is found at 6 after insertion, 7 is
					// stored.
					if (newItems.Count > 0)
					{
						contextImageIndex++;
					}
					State["context-image-index"] = contextImageIndex;
					// The context batch is consumed here, so the merge happens only once for each
					// extraction.
					State.Remove("context-itembatch-info");
				}
			}

			if (State.Contains("CURRENTPRODUCTID"))
			{
				_productIdentifier = State["CURRENTPRODUCTID"].ToString();
			}

			if (State.Contains("default-product"))
			{
				_defaultIdentifier = State["default-product"].ToString();
			}

			//only items not yet used by a product are offered
			List<IProductItem> availableItems = new List<IProductItem>();
			for (int i = 0; i < _currentItemBatch.Count; i++)
			{
				IProductItem item = _currentItemBatch[i];
				// An item counts as available only when its ProductRefs array exists and is empty.
				// Null items and items already used by a product are left out.
				if (item != null && item.ProductRefs != null && item.ProductRefs.Length == 0)
				{
					availableItems.Add(item);
				}
			}
			_currentProductItems = availableItems;

			ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
			_mike = session.GetBusinessObject("mike") as MIKE;
			IProductInstance[] products = _mike.GetProducts(_productIdentifier, State["application-name"].ToString());
			// When CreateTheProduct has stored an instance ID, that exact product is chosen.
			// Otherwise the last product MIKE reports for this identifier and application is used.
			// If there is none, the product is created later by LoadCreativesCB.
			if (State.Contains("MyGreetings-prod-identifier"))
			{
				object prodIdentifier = State["MyGreetings-prod-identifier"];
				foreach (IProductInstance product in products)
				{
					if (product.Identifier.InstanceID.Equals(prodIdentifier))
					{
						SetProductInstance(product);
						break;
					}
				}
			}
			else if (products.Length > 0)
			{
				SetProductInstance(products[products.Length - 1]);
			}
			else
			{
				_logger.LogWarn("EnteringForm called, product instance not found in MIKE but may be created later:  defaultProductID = " + _productIdentifier + "\r\nState[application-name] = " + State["application-name"].ToString());
			}

			// The greeting-card specific media type takes precedence over the general one.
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
				_autoPopupPicturesPanelOnEntry = (bool)State["auto-popup-picture-panel"];
			}

			if (State.Contains("CreativeGreetingsProduct"))
			{
				_content = State["CreativeGreetingsProduct"] as IContent;
				// Usage is taken from the content only when the string names a defined Usage
				// value. Otherwise the category fallback further down decides.
				if (_content.Usage != null && Enum.IsDefined(typeof(Usage), _content.Usage))
				{
					_cardUsage = (Usage)Enum.Parse(typeof(Usage), _content.Usage);
				}
			}

			if (State.Contains("NavigationPath"))
			{
				_creativeCategoryPath = State["NavigationPath"] as string;
			}
			else
			{
				_creativeCategoryPath = "";
			}

			// Classes other than these four leave _cardClass at its previous value.
			if (_content.Class.Equals("Photo Greeting Card"))
			{
				_cardClass = CardClass.Photo;
			}
			else if (_content.Class.Equals("Stationery Greeting Card"))
			{
				_cardClass = CardClass.Stationary;
			}
			else if (_content.Class.Equals("Writeable Greeting Card"))
			{
				_cardClass = CardClass.Writable;
			}
			else if (_content.Class.Equals("Photo Greeting Card Flat"))
			{
				_cardClass = CardClass.PhotoFlat;
			}

			// Orientation follows the content's aspect. A square card counts as portrait.
			if (_content.Width > _content.Height)
			{
				_cardOrientation = MGCHelper.Orientation.Landscape;
			}
			else
			{
				_cardOrientation = MGCHelper.Orientation.Portrait;
			}

			//fall back to the product categories when the content has no usage
			string categories = "UNKNOWN";
			if (State.Contains("categories"))
			{
				categories = State["categories"] as string;
			}

			// Only runs when no usage came from the content. The category list is matched by
			// substring. If the categories key is absent, "UNKNOWN" matches no branch and usage
			// stays at its default.
			if (_cardUsage == default(Usage))
			{
				if (categories.Contains("ProdCat_GreetingCard_SpecialtyProducts") ||
					categories.Contains("ProdCat_Greeting4x8") ||
					categories.Contains("ProdCat_Greeting5x7") ||
					categories.Contains("ProdCat_Greeting6x8") ||
					categories.Contains("ProdCat_Greeting4x6"))
				{
					_cardUsage = Usage.FlatCard;
				}
				else if (categories.Contains("ProdCat_MyGreetings_SpecialtyProducts") ||
					categories.Contains("ProdCat_Greeting_FoldedPhoto") ||
					categories.Contains("ProdCat_Greeting_FoldedStationary") ||
					categories.Contains(" ProdCat_Greeting_FoldedWritable"))
				{
					_cardUsage = Usage.FoldedCard;
				}
				else if (categories.Contains("ProdCat_MyGreetingsFlat_SpecialtyProducts") ||
					categories.Contains("ProdCat_Greeting_FlatPhoto") ||
					categories.Contains("ProdCat_GreetingDuplexThermal_SpecialtyProducts"))
				{
					_cardUsage = Usage.FlatDuplexCard;
				}
			}

			IOrderAccessor orderAccessor = (IOrderAccessor)session.GetBusinessObject("order-accessor");
			StringBuilder assetsFolder = new StringBuilder();
			// The folder is "{customer-assets-root}" qualified, plus "\Order_" and the order ID.
			// It is created on demand and receives the creative files written by GetCreatives.
			assetsFolder.Append(PathAccessor.Qualify("{customer-assets-root}"));
			assetsFolder.Append("\\Order_");
			assetsFolder.Append(((int)orderAccessor.Order.Id).ToString());
			if (!Directory.Exists(assetsFolder.ToString()))
			{
				Directory.CreateDirectory(assetsFolder.ToString());
			}
			_customerAssetsFolder = assetsFolder.ToString();

			// The ProductDestination getter caches its result in _productDestination, so this
			// assignment keeps the cached value.
			_productDestination = ProductDestination;

			if (State.Contains("MyGreetingsCard-Rendered-Images"))
			{
				_renderedImages = State["MyGreetingsCard-Rendered-Images"] as Dictionary<string, Image>;
			}
			else
			{
				_renderedImages = new Dictionary<string, Image>();
			}

			if (State.Contains("MyGreetings-Page-List"))
			{
				_pages = State["MyGreetings-Page-List"] as List<CreativePageInfo>;
			}
			else
			{
				_pages = new List<CreativePageInfo>(4);
			}

			// Setting CurrentPage also calls SetCurrentPageIndex once a product instance exists.
			if (State.Contains("MyGreetings-Current-Page"))
			{
				CurrentPage = (State["MyGreetings-Current-Page"] as int?).Value;
			}
			else
			{
				CurrentPage = 0;
			}

			// All per-page layers are reset to -1. Only the current page's layer is then restored
			// from State.
			for (int i = 0; i < 4; i++)
			{
				_currentLayerPage[i] = -1;
			}

			if (State.Contains("MyGreetings-Current-Layer"))
			{
				CurrentLayer = (State["MyGreetings-Current-Layer"] as int?).Value;
			}
			else
			{
				CurrentLayer = -1;
			}

			// A flag left by AddOneToCurrentLayer is consumed here, so the layer advances by
			// exactly one on the next entry.
			if (State.Contains("AddOneToCurrentLayer"))
			{
				CurrentLayer += 1;
				State.Remove("AddOneToCurrentLayer");
			}

			if (State.Contains("MyGreetings-Writable-Image-Available"))
			{
				_writableImageAvailable = (bool)State["MyGreetings-Writable-Image-Available"];
			}
			else
			{
				_writableImageAvailable = false;
			}

			_activeImageHole = 0;

			Velneto.PM.Views.Preview.ActiveUpsellHelper.Instance.startMonitoring(State);

			// Stale limit regions from an earlier text screen are dropped. NavigateAddText and
			// NavigateEditText store a fresh one.
			if (State.Contains("MyGreetings-LocationLimitModeRoi"))
			{
				State.Remove("MyGreetings-LocationLimitModeRoi");
			}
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

		public void NavigateAddText()
		{
			SaveState();
			// The front of a writable card uses its own text screen. No text suggestions or limit
			// region are passed to that screen.
			if (CardClass == CardClass.Writable && CurrentPage == 0)
			{
				this.Navigate("addWritableText");
				return;
			}
			State["addText"] = "yes";

            // The text screen reads these suggestions from State. They come from the first text
            // hole of the current creative.
            double[] cardColor = SuggestedTextColorOnCurrentPage;
            State["SuggestedTextColor"] = cardColor;

            string cardFont = SuggestedTextFontOnCurrentPage;
            State["SuggestedTextFont"] = cardFont;

			// The region the text screen may place text in. It is computed from the card usage and
			// the current page.
			RectangleF roi = LocationLimitModeROI;
			State["MyGreetings-LocationLimitModeRoi"] = roi;

			this.Navigate("addText");
		}

		public void NavigateEditText()
		{
			SaveState();
			// Unlike NavigateAddText, the addText flag and the color and font suggestions are not
			// set here.
			RectangleF roi = LocationLimitModeROI;
			State["MyGreetings-LocationLimitModeRoi"] = roi;
			this.Navigate("addText");
		}

		public void AddOneToCurrentLayer()
		{
			// Only sets a flag. EnteringForm applies the increment on the next entry.
			State["AddOneToCurrentLayer"] = true;
		}

		public void SwapPicturesInPage(int pageIndex, CreativePictureInfo sourcePicture, CreativePictureInfo destPicture)
		{
			int srcID;
			int destID;

			srcID  = (int)sourcePicture.TheProductItemIdentifier.ItemID;
			destID = (int)destPicture.TheProductItemIdentifier.ItemID;

            srcID.ToString();
            destID.ToString();
		}

		//
		// Properties
		//

		public string DisplayCreativeCategoryPath
		{
			get
			{
				_displayCreativeCategoryPath = "";
				string workPath = _creativeCategoryPath;
				// The category path is split on '|' and rejoined with " | ". The content name is
				// appended unless the card is stationery, and line breaks become spaces. For
				// example "Birthday|Kids" becomes "Birthday | Kids | " followed by the content
				// name.
				string[] categoriesNames = workPath.Split(new char[] { '|' });
				int i = 1;
				foreach (string value in categoriesNames)
				{
					if (i < categoriesNames.Length)
					{
						_displayCreativeCategoryPath += value + " | ";
					}
					else
					{
						_displayCreativeCategoryPath = _displayCreativeCategoryPath + value;
					}
					i++;
				}
				if (CardClass != CardClass.Stationary)
				{
					_displayCreativeCategoryPath += " | " + _content.Name;
				}

				_displayCreativeCategoryPath = _displayCreativeCategoryPath.Replace("\r\n", " ");
				return _displayCreativeCategoryPath;
			}
		}

		public int CurrentPage
		{
			get
			{
				return (int)_currentPage;
			}
			set
			{
				// Out-of-range values wrap around. With four pages, 4 becomes 0 and -1 becomes 3.
				// With the base GetNumPages of 1, every value becomes 0.
				_currentPage = value;

				if (_currentPage > GetNumPages() - 1)
				{
					_currentPage = 0;
				}
				if (_currentPage < 0)
				{
					_currentPage = GetNumPages() - 1;
				}

				// Without a product instance only the index is stored. There is no product page to
				// switch to.
				if (GetProductInstance() == null)
				{
					return;
				}

				// Maps the display page to a product page. Page 1 maps to product page 1 (back) on
				// flat duplex cards and to product page 3 otherwise. Page 3 maps to 1 and page 2
				// maps to 2.
				switch (_currentPage)
				{
					case _mppIndexFront:
						SetCurrentPageIndex(_mppIndexFront);
						break;

					case _mppIndexBack:
						if (_cardUsage == Usage.FlatDuplexCard)
						{
							SetCurrentPageIndex(_mppIndexBack);
						}
						else
						{
							SetCurrentPageIndex(_mppIndexInside1);
						}
						break;

					case _mppIndexInside1:
						SetCurrentPageIndex(_mppIndexBack);
						break;

					case _mppIndexInside2:
						SetCurrentPageIndex(_mppIndexInside2);
						break;
				}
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
				_autoPopupPicturesPanelOnEntry = value;
			}
		}

		public MGCHelper.Orientation CardOrientation
		{
			get
			{
				return _cardOrientation;
			}
		}

		/// <summary>
		/// Return the number of image holes on the given page.
		/// </summary>
		/// <param name="pageIndex"></param>
		/// <returns></returns>
		public int GetNumberOfFixedImageHolesOnPage(int pageIndex)
		{
			// Index by creative, so pageIndex must be less than the number of loaded creatives.
			return _creatives[pageIndex].NumFixedImageHoles;
		}

		public int FixedImageHolesOnCurrentPage
		{
			get
			{
				return CurrentCreative.NumFixedImageHoles;
			}
		}

		public int FloatingImageHolesOnCurrentPage
		{
			get
			{
				// Floating holes are the image holes that are not fixed.
				return CurrentCreative.NumImageHoles - CurrentCreative.NumFixedImageHoles;
			}
		}

		public int SuggestedTextAreasOnCurrentPage
		{
			get
			{
				int result = 0;

				// Counts only text holes whose suggested text is a sample to be replaced, not
				// fixed text.
				for (int i = 0; i < CurrentCreative.NumTextHoles; i++)
				{
					ITextHoleAttrs attrs = CurrentCreative.TextHoleAttrs(i);
					if (attrs.SuggestedTextIsSampleTextOnly)
					{
						result++;
					}
				}
				return result;
			}
		}

        public double[] SuggestedTextColorOnCurrentPage
        {
            get
            {
                // Dark grey in fractional RGB is the default. The first text hole's color replaces
                // it only when it has exactly three components.
                double[] color = { 0.27, 0.27, 0.27 };

                if (CurrentCreative.NumTextHoles > 0)
                {
                    ITextHoleAttrs attrs = CurrentCreative.TextHoleAttrs(0);
                    string font = attrs.Font;
                    if (attrs.FontColor.Length == 3)
                    {
                        color = attrs.FontColor;
                    }
                }

                return color;
            }
        }

        public string SuggestedTextFontOnCurrentPage
        {
            get
            {
                string font = "Comic Sans MS";
                // The first text hole's font is used when the creative has text holes. Otherwise
                // the font is the first one found while LoadCreativesCB built text nodes across
                // all creatives, which may be null.
                if (CurrentCreative.NumTextHoles > 0)
                {
                    ITextHoleAttrs attrs = CurrentCreative.TextHoleAttrs(0);
                    font = attrs.Font;

                    return font;
                }

                font = CreativeDefaultFont;

                return font;
            }
        }

		/// <summary>
		/// returns the current number of floating image holes on the current page
		/// </summary>
		public int FloatingImageHolesMax
		{
			get
			{
				int floating = 0;
				// Counts floating image nodes built for the current page by LoadCreativesCB. This
				// is the number of floating areas the creative offered at load time.
				for (int i = 0; i < _pages[CurrentPage]._nodes.Count; i++)
				{
					if (_pages[CurrentPage]._nodes[i].nodeType == NodeType.FloatingImage)
					{
						floating++;
					}
				}

				return floating;
			}
		}

		public int CurrentLayer
		{
			get
			{
				return _currentLayerPage[CurrentPage];
			}
			set
			{
				// The layer is kept per page, and _currentLayer mirrors the current page's value
				// so SaveState can store it.
				_currentLayerPage[CurrentPage] = value;
				_currentLayer = _currentLayerPage[CurrentPage];
			}
		}

        public CardClass CardClass
        {
            get
            {
                return _cardClass;
            }
        }

        public Usage CardUsage
        {
            get
            {
                return _cardUsage;
            }
        }

        public List<IProductItem> CurrentProductItems
        {
            get
            {
                return _currentProductItems;
            }
        }

        public bool HasBorder()
        {
			bool result = true;
			// The product has a border unless its SKU is listed in either the duplex thermal or
			// the greeting card specialty category. A null SKU keeps the default of true.
			string sku = _productIdentifier;
			if (sku != null)
			{
				IBOFactory myFactory = new BOFactory();

				IRowCollection catSkuRows = (IRowCollection) myFactory.GetBO("CategoryToProductXRefCollection", true);
				// Category-to-product rows are filtered by category name. A match in either query
				// ends that loop and clears the border flag.
				IRow[] borderSkus = catSkuRows.GetRows(true, "CategoryName = 'ProdCat_GreetingDuplexThermal_SpecialtyProducts'");
				foreach (IRow row in borderSkus)
				{
					string skuNum = row[ "ProductIdentifier"].ToString();
					if (skuNum.Equals(sku))
					{
						result = false;
						break;
					}
				}

				// Specialty products without border
				borderSkus = catSkuRows.GetRows(true, "CategoryName = 'ProdCat_GreetingCard_SpecialtyProducts'");
				foreach (IRow row in borderSkus)
				{
                    string skuNum = row["ProductIdentifier"].ToString();
					if (skuNum.Equals(sku))
					{
						result = false;
						break;
					}
				}
			}

			return result;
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

		public void GetUserPictures()
		{
            // Pending preview renders for this application are cancelled before leaving for
            // picture selection, so their callbacks do not arrive while that form is active.
            Velneto.RetailPlatform.Imaging.ImageObjects.RenderThread.Queue.Delete((string)State["application-name"] + PREVIEW_SUFFIX);
			SaveState();
			this.Navigate("getMorePictures");
		}

		public bool LoadCreatives()
		{
			_logger.LogInfo("LoadCreatives - Entering");
			try
			{
				// On a return visit the cached creatives are reused and CreativesLoaded is raised
				// synchronously. On a first visit they are fetched asynchronously and
				// LoadCreativesCB raises the event. The return value therefore means the load was
				// started, not that it finished.
				if (State.Contains("MyGreetings-Creatives"))
				{
					_creatives = State["MyGreetings-Creatives"] as ICreative[];
					FireCreativesLoaded();
				}
				else
				{
					// The content itself is passed as client data. LoadCreativesCB compares it by
					// reference to reject callbacks for other content.
					_content.GetCreatives(null, _content, _customerAssetsFolder, CreativeResolution.GC_Highq128, LoadCreativesCB);
				}
                return true;
			}
			catch (Exception ex)
			{
				_logger.LogErr("LoadCreatives - Failed to Load Creatives" + ex);
                return false;
			}
		}



		public void GetPreview()
		{
			_logger.LogInfo("GetPreview - Entering");
			//Render the background
			CreativePageInfo tpi = _pages[CurrentPage];
			RequestPage(CurrentPage, tpi, PREVIEW_SUFFIX);
		}

		public virtual int ActiveImageHole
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

		public bool ActiveImageHoleEmpty
		{
			//to be safe you can come in here from the background thread that
			//closes the getMorePictures form, so make sure the product is not
			//null.
			get
			{
				if (CurrentProduct == null)
				{
					return true;
				}
				// Null slots are kept so the array index equals the hole index. A missing product,
				// an index past the end and a null slot all count as empty.
				IProductItem[] productItems = GetMyProductItems(true);
				if (productItems.Length > 0 && ActiveImageHole < productItems.Length)
				{
				    if (productItems[ActiveImageHole] != null)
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

		public bool ImageHoleEmpty(int imageHole)
		{
			if (CurrentProduct == null)
			{
				return true;
			}

			// Same rule as ActiveImageHoleEmpty, but for an arbitrary hole index.
			IProductItem[] productItems = GetMyProductItems(true);
			if (productItems.Length > 0 && imageHole < productItems.Length)
			{
				if (productItems[imageHole] != null)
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

		/// <summary>
		/// to set the ROI on the product input source.
		/// this roi is in the space of the product input
		/// meaning it is the roi of what appears in the
		/// hole, not the ROI of the full CTS scan.
		/// </summary>
		/// <returns></returns>
		public RectangleF ActiveImageROI
		{
			get
			{
				// The active hole must hold an item whose data supplier is ProductEdits. An empty
				// hole makes both accessors throw.
				IProductItem[] productItems = GetMyProductItems(true);
				IEditImage editImage = productItems[ActiveImageHole].GetItemDataSupplier(ActiveImageHole) as IEditImage;
				ProductEdits prodEdits = editImage as ProductEdits;
				Roi tmpROI = prodEdits.RegionOfInterest;
				RectangleF roi = new RectangleF((float)tmpROI.XLoc, (float)tmpROI.YLoc, (float)tmpROI.Width, (float)tmpROI.Height);
				return roi;
			}
			set
			{
				Roi tmpROI = new Roi(value);
				IProductItem[] productItems = GetMyProductItems(true);
				IEditImage editImage = productItems[ActiveImageHole].GetItemDataSupplier(ActiveImageHole) as IEditImage;
				ProductEdits prodEdits = editImage as ProductEdits;
				prodEdits.RegionOfInterest = tmpROI;
			}
		}

		public RectangleF PlaceHolderROI
		{
			get
			{
				// Centers a 3 by 2 box (landscape) or a 2 by 3 box (portrait), in the creative's
				// units, normalized to the page. For a 7 by 5 landscape creative: width 3/7 ≈
				// 0.43, height 2/5 = 0.4, X ≈ 0.29, Y = 0.3.
				RectangleF roi = new RectangleF(0, 0, 1, 1);
				if (CardOrientation == MGCHelper.Orientation.Landscape)
				{
					float ratio = (float)CurrentCreative.Height / (float) CurrentCreative.Width;
					float width = (3.0f) / (float)CurrentCreative.Width;
					float height = (2.0f) / (float)CurrentCreative.Height;

					roi.X = (1.0f - width) / 2.0f;
					roi.Y = (1.0f - height) / 2.0f;
					roi.Width = width;
					roi.Height = height;
				}
				else //portrait
				{
					float width = (2.0f) / (float)CurrentCreative.Width;
					float height = (3.0f) / (float)CurrentCreative.Height;

					roi.X = (1.0f - width) / 2.0f;
					roi.Y = (1.0f - height) / 2.0f;
					roi.Width = width;
					roi.Height = height;
				}

				return roi;
			}
		}
		
		public RectangleF LocationLimitModeROI
		{
			get
			{
				// The whole page is the default region. The two folded and duplex cases keep the
				// bottom tenth free. Flat cards and borderless duplex fronts are inset by the text
				// helper's margins.
				RectangleF roi = new RectangleF(0, 0, 1, 1);

                if (CardUsage == Usage.FlatDuplexCard && CreativeForCurrentPage.FloatingImageHoleAreas != null && CreativeForCurrentPage.FloatingImageHoleAreas.Length > 0 && CurrentPage == 1)
                {
                    roi.Height = .9f;
                }
				else if (CardUsage == Usage.FoldedCard && CurrentPage == 3)
				{
					roi.Height = .9f;
				}
                else if (CardUsage == Usage.FlatCard || (CardUsage == Usage.FlatDuplexCard && !HasBorder() && CurrentPage == 0))
                {
                    // A text edit session is opened on the product only to read its margin sizes,
                    // and it is ended again before returning.
                    IEditImage printCard = CurrentProductInfo as IEditImage;
                    IEditFormHelper ef = printCard.BeginEdit(EditNames.TextName, true);
                    TextHelper th = ef as TextHelper;

                    roi.X = (float) th.MarginSizeTop;
                    roi.Y = (float) th.MarginSizeLeft;
                    roi.Width = 1.0f - roi.X - (float) th.MarginSizeRight;
                    roi.Height = 1.0f - roi.Y - (float) th.MarginSizeBottom;

                    printCard.EndEdit(false);
                }

				return roi;
			}
		}

		public Image GetImageInActiveHole()
		{
			Image editImage = null;

            // Rendered synchronously at the larger preview dimension. Crop and product-input crop
            // edits are excluded, so the image shows the whole input rather than the cropped
            // result.
            int maxDimension = Math.Max(_previewSize.Width, _previewSize.Height);
			RenderRequest renderRequest = new RenderRequest("FormMyGreetingsCompositionController+activeholeimage", GetRenderable(ActiveImageHole), null, (uint)maxDimension);
			renderRequest.InputRes = ImageSize.READONLYNOLARGERTHANCTS150;
			renderRequest.Priority = 0;
			renderRequest.EditExclusions = EditNames.CropName + "," + EditNames.ProductInputCropName;

			Velneto.RetailPlatform.Imaging.ImageObjects.RenderThread.Queue.AddAndWait(renderRequest, out editImage);

			return editImage;
		}

		public Size PreviewSize
		{
			set
			{
				// The larger side becomes the maximum dimension for every preview render request.
				// If this setter is never called, the value stays 0.
				_previewSize = value;
				_previewMaxDim = _previewSize.Width > _previewSize.Height ? _previewSize.Width : _previewSize.Height;
			}
		}

		public Rectangle GetHoleRectangle(int holeIndex)
		{
			return GetHoleRectangle(CurrentPage, holeIndex);
		}

		public ICreative CreativeForCurrentPage
		{
			//Map the curent page to a page within the card.
			get
			{
				int page = 0;

				// Uses the same display-to-product page mapping as the CurrentPage setter to pick
				// the creative. CurrentCreative, by contrast, indexes _creatives by CurrentPage
				// directly.
				switch (_currentPage)
				{
					case _mppIndexFront:
						page = _mppIndexFront;
						break;

					case _mppIndexBack:
						if (_cardUsage == Usage.FlatDuplexCard)
						{
							page = _mppIndexBack;
						}
						else
						{
							page = _mppIndexInside1;
						}
						break;

					case _mppIndexInside1:
						page = _mppIndexBack;
						break;

					case _mppIndexInside2:
						page = _mppIndexInside2;
						break;
				}
				return _creatives[page];
			}
		}

		public ICreative CurrentCreative
		{
			get
			{
                if (_creatives != null)
                {
                    // Returns null until LoadCreativesCB has stored the creatives. The property
                    // getters above dereference it without a check.
                    return _creatives[CurrentPage];
                }
				return null;
			}
		}

		public virtual void GetPreviewWithActiveHole()
		{
			_logger.LogInfo("GetPreviewWithActiveHole - Entering");
			//get the background preview from the creative so we don't have
			//to pay for rendering it twice.
			int selectedImageHole = ActiveImageHole;

            IProductInfo9 info = GetMyProductInfo();
			// The product draws the preview with the selected hole marked. That image becomes the
			// page background, so the background is not rendered a second time.
			Image img = info.GetPreviewImageWithHole(selectedImageHole, _previewMaxDim);

			CreativePageInfo tmpPageInfo = _pages[CurrentPage];
			tmpPageInfo._background = img;

            // The image is written only when this file already exists, so creating the file turns
            // the dump on.
            if (File.Exists(@"C:\temp\greetingsPreviewWithActiveHole.png"))
            {
                img.Save(@"C:\temp\greetingsPreviewWithActiveHole.png");
            }

			FirePagePreviewWithActiveHoleReady(CurrentPage, tmpPageInfo, selectedImageHole, img);
		}

		public void NeedPreviewImage(int maxDimension)
		{
			int selectedImageHole = ActiveImageHole;
			Image img = null;

			// Synchronous full render of the product at the requested size. The result is
			// delivered through the same event as the active-hole preview.
			RenderRequest renderRequest = new RenderRequest("FormBorderCompositionICEController+fullPreview", this.CurrentProduct.RenderProduct(), null, (uint)maxDimension);
			renderRequest.InputRes = ImageSize.READONLYNOLARGERTHANCTS150;
			RenderThread.Queue.AddAndWait(renderRequest, out img);

			CreativePageInfo tmpPageInfo = _pages[CurrentPage];
			FirePagePreviewWithActiveHoleReady(CurrentPage, tmpPageInfo, selectedImageHole, img);
		}

		/// <summary>
		/// Gets the number of pictures on the specified page.
		/// </summary>
		/// <param name="pageIndex">The zero-based index of the page for which to retrieve the number of pictures.</param>
		/// <returns>The number of pictures.</returns>
		public int GetNumberOfPicturesOnPage(int pageIndex)
		{
			if (GetProductInstance() == null)
				return 0;
		
			return GetMyNumberOfPicturesOnPage(pageIndex);
		}

		/// <summary>
		/// returns the number of pictures in the product instance
		/// </summary>
		/// <returns>The number of pictures on the current page.</returns>
		public int GetNumberOfPicturesOnCurrentPage()
		{
			if (GetProductInstance() == null)
				return 0;

			return GetMyNumberOfPicturesOnCurrentPage();
		}
		
		public int MaxPicturesPerPage
		{
			get
			{
				if (GetProductInstance() == null)
					return 0;
			
				return 1;
			}
		}

		protected virtual IProductItem CreateNewItem(int imageIndex, int pageIndex)
		{
			IProductItem tmpItem = null;

			// Both values are read from State and passed to MIKE. A missing key gives null rather
			// than an exception.
			string destination = (string)State["Destination"];
			string appName = (string)State["application-name"];

			try
			{
				// MIKE creates a new item from the available item at imageIndex and its input
				// source. The copy, not the batch item, is placed in the product.
				tmpItem = _mike.CreateItem(CurrentProductItems[imageIndex], CurrentProductItems[imageIndex].InputSource,
					"Write1toDisk", destination, appName, null);

				if (tmpItem == null)
				{
					_logger.LogErr("FormMyGreetingComposition:Mike had a problem creating the product item, bailing out of CreateNewItem");
					return tmpItem;
				}

				// The new item goes into the active hole, not into imageIndex or pageIndex. An
				// exception is logged and the item, possibly already created, is still returned.
				AddMyItem(ActiveImageHole, tmpItem);
			}
			catch (Exception m)
			{
				_logger.LogErr("FormMyGreetingComposition: Error adding the copy of the image source to Mike" + m);
			}

			return tmpItem;
		}

        protected virtual IProductItem CreateNewFloatingItem(int imageIndex, int pageIndex)
        {
            IProductItem tmpItem = null;

            string destination = (string)State["Destination"];
			string appName = (string)State["application-name"];

            try
            {
                tmpItem = _mike.CreateItem(CurrentProductItems[imageIndex], CurrentProductItems[imageIndex].InputSource,
                    "Write1toDisk", destination, appName, null);

                if (tmpItem == null)
                {
					_logger.LogErr("FormMyGreetingComposition:Mike had a problem creating the product item, bailing out of CreateNewFloatingItem");
                    return tmpItem;
                }

                // Builds a floating layer whose placement follows the page aspect (width / height)
                // and the size of the floating area at the active hole. That layer's placement is
                // then added to the creative as a new floating hole.
                IImageDataSupplier imgSource = tmpItem.ItemDataSupplier;
                double w = CurrentCreative.Width;
                double h = CurrentCreative.Height;
                Roi floatingArea = CurrentCreative.FloatingImageHoleAreas[ActiveImageHole];
                FloatingImageLayer fi = new FloatingImageLayer(imgSource, w / h, floatingArea.Width, floatingArea.Height);
                CurrentCreative.AddFloatingImageHole(fi.RoiOnProduct, fi.ImageHoleAttrs);
				string tmpSpecFileName = CurrentCreative.SpecFileName;

                // Adding a floating hole can change the creative's spec file. When it differs from
                // the product's, the product takes the new spec and the creative's external file
                // references.
                if (!((string)CurrentProductInfo.GetAttribute("SpecFileName")).Equals(tmpSpecFileName))
                {
                    CurrentProductInfo.SetSpecFileName(tmpSpecFileName, true);
                    List<string> tmpList = CurrentCreative.ExternalFileRefs;
                    if (tmpList != null)
                    {
                        AddFilesToList(tmpList);
                    }
                    CurrentProductInfo.AddExternalFileRefs(tmpList);
                }

                AddMyItem(ActiveImageHole, tmpItem);
            }
            catch (Exception m)
            {
				_logger.LogErr("FormMyGreetingComposition: Error adding the copy of the image source to Mike" + m);
            }

			return tmpItem;
        }

        private IInputSource[] InputSources()
		{
			ISession tmpSession = SessionManager.Instance.GetTaskSession(State.TaskId);
			Hashtable tmpHash;
			IInputSource[] tmpIIS;
			tmpHash = tmpSession.GetBusinessObject("session-state") as Hashtable;

			// The input source collection name comes from the session state table. Without it an
			// empty array is returned.
			if (tmpHash.Contains("current-input-source-collection"))
			{
				string tmpInputSourceCollection = (string)tmpHash["current-input-source-collection"];
				tmpIIS = _mike.GetSources(tmpInputSourceCollection);
			}
			else
			{
				tmpIIS = new IInputSource[0];
			}
			return tmpIIS;
		}

		//currently, single page cards don't support floating images so the only
		//pages this method will get called on are _mppIndexFront & _mppIndexInside1.
		public void ReplacePictureOnPage(int imageIndex)
		{
			DeletePictureFromPage(true);
			AddPictureToPage(imageIndex);
		}

		//currently, single page cards don't support floating images so the only
		//pages this method will get called on are _mppIndexFront & _mppIndexInside1.
		public void AddPictureToPage(int imageIndex)
		{
			// The page and the node at ActiveImageHole are updated at the end. Floating pages take
			// the ROI of the whole image; fixed holes get a centered crop that matches the hole's
			// aspect.
			CreativePageInfo thePage = _pages[CurrentPage];
			ISource[] sources = { CurrentProductItems[imageIndex].InputSource.Source };

			RectangleF roi = new RectangleF(0, 0, 1, 1);

            IProductItem tmpItem = null;

			if (CurrentCreative.FloatingImageHoleAreas != null && CurrentCreative.FloatingImageHoleAreas.Length > 0)
			{
				tmpItem = CreateNewFloatingItem(imageIndex, CurrentPage);
				if (tmpItem == null)
				{
					// bail out if item creation failed
					_logger.LogErr("FormMyGreetingComposition: Mike had a problem creating the product item, bailing out of AddPictureToPage");
					return;
				}
			}
			else
			{
                tmpItem = CreateNewItem(imageIndex, CurrentPage);
				if (tmpItem == null)
				{
					// bail out if item creation failed
					_logger.LogErr("FormMyGreetingComposition: Mike had a problem creating the product item, bailing out of AddPictureToPage");
					return;
				}

				// Node order from LoadCreativesCB puts fixed holes first, so ActiveImageHole also
				// indexes the fixed-hole nodes here.
				RectangleF areaOut = thePage.FixedImageNodes[ActiveImageHole].imageAttributes.Location;

                IImageDataSupplier2 imgInputSource = sources[0] as IImageDataSupplier2;
                double photoWidth = imgInputSource.WidthPixels;
                double photoHeigth = imgInputSource.HeightPixels;

                //get the orientation of the product item to set the width, height of the photo
                ProductEdits prodEdits = tmpItem.ItemDataSupplier as ProductEdits;
				switch (prodEdits.Orientation)
				{
					case Velneto.RetailPlatform.Imaging.Common.Orientation.TRight:
					case Velneto.RetailPlatform.Imaging.Common.Orientation.TLeft:
                        // For a 90-degree orientation the displayed photo has swapped sides, so
                        // width and height are exchanged before the crop is fitted.
                        photoWidth = imgInputSource.HeightPixels;
                        photoHeigth = imgInputSource.WidthPixels;
						break;
				}

                // The hole's physical aspect is its normalized size times the content size. A 0.5
                // by 0.5 hole on a 5 by 7 card gives 2.5 by 3.5 and a ratio of about 0.714.
                float placeAreaWidth = areaOut.Width * (float)_content.Width;
                float placeAreaHeight = areaOut.Height * (float)_content.Height;
				float placeAreaRatio = placeAreaWidth / placeAreaHeight;

                // ratioCorrectedPhotoHeight holds the horizontal extent of the crop and
                // ratioCorrectedPhotoWidth the vertical one. The crop first tries full photo
                // height: a 3000 by 2000 photo with ratio 0.714 gives 1428.6 wide by 2000 high.
                float ratioCorrectedPhotoWidth = (float)photoHeigth;
                float ratioCorrectedPhotoHeight = (float)photoHeigth * placeAreaRatio;

                //crop to make the longest side (1ncorrected width or height) the same as the longest side of the preview crop window
                if (ratioCorrectedPhotoHeight > photoWidth)
                {
                    // If the full-height crop would be wider than the photo, the photo width
                    // limits it instead. A 2000 by 3000 photo gives 3000 × 0.714 ≈ 2143 > 2000, so
                    // the crop is 2000 wide by 2800 high.
                    ratioCorrectedPhotoHeight = (float)photoWidth;
                    ratioCorrectedPhotoWidth = (float)photoWidth / placeAreaRatio;
                }

                // Half the leftover space on each axis centers the crop. In the 3000 by 2000
                // example this gives X = 785.7 / 3000 ≈ 0.262, Y = 0, W ≈ 0.476 and H = 1.
                float croppedPhotoSpaceWidth = ((float)photoWidth - ratioCorrectedPhotoHeight) / 2.0f;
                float croppedPhotoSpaceHeight = ((float)photoHeigth - ratioCorrectedPhotoWidth) / 2.0f;
                
                float normalizedX = croppedPhotoSpaceWidth / (float)photoWidth;
				float normalizedY = croppedPhotoSpaceHeight / (float)photoHeigth;
                float normalizedW = ratioCorrectedPhotoHeight / (float)photoWidth;
                float normalizedH = ratioCorrectedPhotoWidth / (float)photoHeigth;
                
                roi = new RectangleF(normalizedX, normalizedY,
                    normalizedW, normalizedH);
			}

			// Reports one use of this picture to the upsell monitor started in EnteringForm.
			Velneto.PM.Views.Preview.ActiveUpsellHelper.Instance.quantityChanged(imageIndex, 1);

			CreativePictureInfo pInfo = new CreativePictureInfo(_mike);
			pInfo.TheProductItemIdentifier = tmpItem.Identifier;
			pInfo.Source = sources[0];
			pInfo.Roi = roi;
			// The picture info is stored on the hole's node and also added to the page's picture
			// list, which RequestPage renders.
			_pages[CurrentPage]._nodes[ActiveImageHole].imageAttributes.PictureInfo = pInfo;

			thePage.AddPicture(pInfo);
		}

		//currently, single page cards don't support floating images so the only
		//pages this method will get called on are _mppIndexFront & _mppIndexInside1.
		public void DeletePictureFromPage(bool leaveHole)
		{
			ProductItemIdentifier pp = CurrentProductItemIdentifier;

            if (pp == null)
            {
                _logger.LogErr("FormMyGreetingComposition::DeletePictureFromPage, CurrentProductItemIdentifier returned null.");
                return;
            }
            
            // The item is taken out of the product first. The MIKE item is deleted only if the
            // product holds no other reference to the same identifier.
            IProductItem tmpItem = _mike.ConvertProductItemID(pp);
            RemoveMyItem(_activeImageHole, tmpItem, leaveHole);

            // Are there any other locations which need this item?
            IProductItem[] instanceItems = CurrentProduct.GetProductItems();
            bool usedElsewhere = false;
            foreach (IProductItem item in instanceItems)
            {
                if (item.Identifier.Equals(tmpItem.Identifier))
                {
                    usedElsewhere = true;
                    break;
                }
            }

            if (tmpItem != null && !usedElsewhere)
            {
                _mike.DeleteItem(tmpItem);
            }

            // Page and node are cleared for the active hole, so ActiveImageHole must still point
            // at the deleted picture.
            CreativePageInfo thePage = _pages[CurrentPage];
			thePage.RemovePicture(pp);
            _pages[CurrentPage]._nodes[ActiveImageHole].imageAttributes.PictureInfo = null;

			// On pages with floating areas, the most recently added floating hole is removed,
			// undoing the AddFloatingImageHole done by CreateNewFloatingItem.
			if (CurrentCreative.FloatingImageHoleAreas != null && CurrentCreative.FloatingImageHoleAreas.Length > 0)
			{
				int numR = CurrentCreative.FloatingImageHoleAreas.Length;
				CurrentCreative.RemoveFloatingImageHole(numR - 1);
			}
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
            ProductItemIdentifier pp = CurrentProductItemIdentifier;

            if (pp == null)
            {
                _logger.LogErr("FormMyGreetingComposition::RotatePicture, CurrentProductItemIdentifier returned null.");
                return;
            }

            IProductItem tmpItem = _mike.ConvertProductItemID(pp);
			// Rotates the item by 90 degrees through MIKE. Previews have to be requested again to
			// show the change.
			MIKE.RotateItem(tmpItem, 90, true);
		}

		public virtual void RotateFloatingPicture()
		{
            try
            {
                ProductItemIdentifier pp = CurrentProductItemIdentifier;

                if (pp == null)
                {
                    _logger.LogErr("FormMyGreetingComposition::RotateFloatingPicture, CurrentProductItemIdentifier returned null.");
                    return;
                }

                IProductItem productItem = _mike.ConvertProductItemID(pp);
                // After the rotation the floating hole is replaced. The last one is removed and a
                // new one is added whose placement is based on the rotated image, so the hole
                // follows the new aspect.
                MIKE.RotateItem(productItem, 90, true);

                IImageDataSupplier imageDataSupplier = productItem.ItemDataSupplier;

                // Remove the existing floating image holes
                if (CurrentCreative.FloatingImageHoleAreas != null && CurrentCreative.FloatingImageHoleAreas.Length > 0)
                {
                    int numR = CurrentCreative.FloatingImageHoleAreas.Length;
                    CurrentCreative.RemoveFloatingImageHole(numR - 1);
                }

                double w = CurrentCreative.Width;
                double h = CurrentCreative.Height;
                // Reads the floating area at ActiveImageHole after the removal. Any exception is
                // logged and the method returns.
                Roi floatingArea = CurrentCreative.FloatingImageHoleAreas[ActiveImageHole];
                FloatingImageLayer fi = new FloatingImageLayer(imageDataSupplier, w / h, floatingArea.Width, floatingArea.Height);
                CurrentCreative.AddFloatingImageHole(fi.RoiOnProduct, fi.ImageHoleAttrs);
            }
            catch(Exception ex)
            {
				_logger.LogErr("FormMyGreetingComposition: Error rotating a floating picture. " + ex);
            }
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

		private void NavigateToEdit(string editNavigation)
		{
			ProductItemIdentifier pp = CurrentProductItemIdentifier;

            if (pp == null)
            {
                _logger.LogErr("FormMyGreetingComposition::NavigateToEdit, CurrentProductItemIdentifier returned null.");
                return;
            }

            IProductItem tmpItem = _mike.ConvertProductItemID(pp);

			// load up the current image source for editing
			this.State["image-to-edit"] = tmpItem.ItemDataSupplier;	// old method of editing the image source
			// The item is stored under both keys, followed by the page state, so the edit screen
			// works on this item and EnteringForm restores the same page on return.
			this.State["item-to-edit"] = tmpItem;	// new method of editing the product item

			// A subset of SaveState. Rendered images and the product instance are not written
			// here.
			this.State["MyGreetings-Current-Page"] = _currentPage;
			this.State["MyGreetings-Current-Layer"] = _currentLayer;
			this.State["MyGreetings-Page-List"] = _pages;
			this.State["MyGreetings-Creatives"] = _creatives;
			this.State["auto-popup-picture-panel"] = _autoPopupPicturesPanelOnEntry;
			this.Navigate(editNavigation);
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

		public ProductItemIdentifier CurrentProductItemIdentifier
		{
			get
			{
				// Get currently set product item
				IProductItem[] tmpItemArray = GetMyProductItems(true);

                // Null for an empty hole. Every caller checks for null and logs before going on.
                if (tmpItemArray[ActiveImageHole] != null)
                {
                    return tmpItemArray[ActiveImageHole].Identifier;
                }

                return null;
			}
		}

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

		public override void HandleTimeout()
		{
			// Timeout, previous and start over all delete the MIKE product and then clear the
			// session keys before the base class navigates. The card is discarded on these paths.
			DeleteTheProduct();
			ClearOutEverything();
			base.HandleTimeout();
		}

		public override void HandleAction()
		{
            // Sample-only text is cleared before SaveState, so the product carried forward holds
            // only text the user entered.
            FinishGreetingCard();
			SaveState();
			base.HandleAction();
		}

		public override void HandlePrevious()
		{
			// The cached preview and the writable image flag are reset along with the product.
			_previewImageWithoutHighlight = null;
			_previewImageWithoutHighlightNeedsUpdate = true;
			_writableImageAvailable = false;
            DeleteTheProduct();
			ClearOutEverything();
			base.HandlePrevious();
		}

		public override bool HandleStartOver()
		{
			_previewImageWithoutHighlight = null;
			_previewImageWithoutHighlightNeedsUpdate = true;
			_writableImageAvailable = false;
			DeleteTheProduct();
			ClearOutEverything();
			return base.HandleStartOver();
		}

		private Rectangle GetHoleRectangle(int page, int holeIndex)
		{
			//This is the normalized box in page space
			Roi box = _creatives[page].ImageHoleRoi(holeIndex);
			// Normalized hole box of the given creative page. It is scaled by the creative size
			// and then offset by half the difference between preview and creative size, centering
			// the creative in the preview.
			double normalX = box.XLoc;
			double normalY = box.YLoc;
			double normalW = box.Width;
			double normalH = box.Height;

			//get the empty rect in image space
			Rectangle imgR = new Rectangle(0, 0, 0, 0);
			// Example: X = 0.2 on a creative 5 wide gives 1. With a preview 500 wide, 247 is
			// added, for 248.
			imgR.X = (int)(normalX * _creatives[page].Width);
			imgR.Y = (int)(normalY * _creatives[page].Height);
			imgR.Width = (int)(normalW * _creatives[page].Width);
			imgR.Height = (int)(normalH * _creatives[page].Height);

			//get the empty rect in preview space
			imgR.X += (_previewSize.Width - (int)_creatives[page].Width) / 2;
			imgR.Y += (_previewSize.Height - (int)_creatives[page].Height) / 2;

			return imgR;
		}

		//method for getting the provided holeIndex from both
		//background and preview threads.
		private IRenderable GetRenderable(int holeIndex)
		{
			IProductItem[] tmpPIA = null;
			tmpPIA = GetMyProductItems(true);
			// Indexes with null slots kept, so holeIndex is a hole index. An empty hole throws.
			return tmpPIA[holeIndex].RenderProductItem();
		}

		public bool NeedText
		{
			get
			{
				bool result = false;
				if (State.Contains("needs-text"))
				{
					// Only the literal "true", ignoring case and surrounding spaces, turns this
					// on.
					string needsText = State["needs-text"].ToString();
					if (needsText.ToLower().Trim().Equals("true"))
					{
						result = true;
					}
				}
				return result;
			}
		}

        public bool textEditInChain
        {
            get
            {
                try
                {
                    // Any failure, including a missing product, is logged and reported as false.
                    IEditImage productInfo = CurrentProduct.RenderProduct() as IEditImage;
                    return productInfo.EditIsInChain(EditNames.TextName);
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
			//complete removal of everything we ever created in our cage and
			//out on the street...
			if (State.Contains("GetMorePicturesReDirected"))
			{
				// Removes every State key this controller or its sibling screens write for the
				// card. Then it drops MIKE, disposes rendered images and page backgrounds, and
				// deletes the creatives' external files.
				State.Remove("GetMorePicturesReDirected");
			}

			if (State.Contains("itembatch-information"))
			{
				State.Remove("itembatch-information");
			}

			if (State.Contains("MyGreetings-Current-Page"))
			{
				State.Remove("MyGreetings-Current-Page");
			}

			if (State.Contains("MyGreetings-Current-Layer"))
			{
				State.Remove("MyGreetings-Current-Layer");
			}

			if (State.Contains("MyGreetings-Page-List"))
			{
				State.Remove("MyGreetings-Page-List");
			}

			if (State.Contains("current-product-instance"))
			{
				State.Remove("current-product-instance");
			}

			if (State.Contains("MyGreetings-Creatives"))
			{
				State.Remove("MyGreetings-Creatives");
			}

			if (State.Contains("auto-popup-picture-panel"))
			{
				State.Remove("auto-popup-picture-panel");
			}

			if (State.Contains("image-to-edit"))
			{
				State.Remove("image-to-edit");
			}

			if (State.Contains("selectedCardIndex"))
			{
				State.Remove("selectedCardIndex");
			}

			if (State.Contains("MyGreetingsCard-Rendered-Images"))
			{
				State.Remove("MyGreetingsCard-Rendered-Images");
			}
			if (State.Contains("textWritables"))
			{
				State.Remove("textWritables");
			}

			if (State.Contains("saveTextWritables"))
			{
				State.Remove("saveTextWritables");
			}

			if (State.Contains("MyGreetings-Writable-Image-Available"))
			{
				State.Remove("MyGreetings-Writable-Image-Available");
			}
			
			if (State.Contains("card-orientation"))
			{
				State.Remove("card-orientation");
			}
			
			if (State.Contains("AddOneToCurrentLayer"))
			{
				State.Remove("AddOneToCurrentLayer");
			}

			if (State.Contains("MyGreetings-prod-identifier"))
			{
				State.Remove("MyGreetings-prod-identifier");
			}

			// _mike is nulled, so any later call that uses MIKE needs a new EnteringForm first.
			_mike = null;

			if (_renderedImages != null)
			{
				// Images are disposed before the dictionary is cleared, because State shares the
				// same dictionary.
				foreach (Image img in _renderedImages.Values)
				{
					if (img != null)
					{
						img.Dispose();
					}
				}
				_renderedImages.Clear();
				_renderedImages = null;
			}

			if (_pages != null)
			{
				foreach (CreativePageInfo cpi in _pages)
				{
					if (cpi._background != null)
					{
						cpi._background.Dispose();
					}

					cpi._nodes.Clear();

				}

				_pages = null;
			}

			// Files referenced by the creatives are deleted from disk. Clearing the destination
			// makes the ProductDestination getter look it up again on the next entry.
			CleanupExternalFileRefs();
			_productDestination = null;
		}

		private void CleanupExternalFileRefs()
		{
			try
			{
				if (_creatives == null)
				{
					return;
				}

				// DeleteFile catches its own failures, so one bad path does not stop the remaining
				// deletes.
				foreach (ICreative myCreatives in _creatives)
				{
					if (myCreatives != null &&
						myCreatives.ExternalFileRefs != null)
					{
						foreach (string tmpString in myCreatives.ExternalFileRefs)
						{
							if (tmpString != null)
							{
								DeleteFile(tmpString);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("CleanupExternalFileRefs exception" + ex);
			}
		}

		private void DeleteFile(string path)
		{
			string qualifiedPath = null;
			try
			{
				// The path is qualified before the existence check. A missing file is skipped
				// without error.
				qualifiedPath = PathAccessor.Qualify(path, true);
				if (File.Exists(qualifiedPath))
				{
					File.Delete(qualifiedPath);
				}
			}
			catch (Exception ex)
			{
				_logger.LogErr("CleanupExternalFileRefs exception" + ex);
			}
		}

		private void SaveState()
		{
			// Writes the session back for the next EnteringForm. image-to-edit receives the
			// product info, which renders the product, so a product instance must exist.
			State["MyGreetings-Current-Page"] = _currentPage;
			State["MyGreetings-Current-Layer"] = _currentLayer;
			State["MyGreetings-Page-List"] = _pages;
			State["MyGreetings-Creatives"] = _creatives;
			State["MyGreetingsCard-Rendered-Images"] = _renderedImages;
			State["auto-popup-picture-panel"] = _autoPopupPicturesPanelOnEntry;
			State["current-product-instance"] = GetProductInstance();
            State["image-to-edit"] = CurrentProductInfo;
			State["card-orientation"] = _cardOrientation.ToString();
			State["MyGreetings-Writable-Image-Available"] = WritableImageAvailable;
			State["MyGreetings-Current-Page-Type"] = _cardClass;
		}

		private void LoadCreativesCB(string cookie, object ClientData, ContentAccessorError err, ICreative[] creatives)
		{
			_logger.LogInfo("LoadCreativesCB - Entering");
			// Cleared first, so any failed check leaves _creatives null. CreativesLoaded still
			// fires from the finally block, and listeners have to check CurrentCreative for null.
			_creatives = null;
			try //call finally to ensure FireCreativesLoaded is called
			{
				try
				{
					// Rejects a callback for content other than the current _content, compared by
					// reference with the client data LoadCreatives passed.
					if (_content == null)
						throw new Exception("LoadCreativesCB - unexpected. _content = null.");

					if (!object.ReferenceEquals(ClientData, _content))
						throw new Exception("LoadCreativesCB - unexpected _content not equal to ClientData. Creative Category Path: " + DisplayCreativeCategoryPath);

					if (creatives == null)
						throw new Exception("LoadCreativesCB - unexpected Failed to load creatives. Content Server returned null creatives. Creative Category Path: " + DisplayCreativeCategoryPath);

					// Exactly one creative per page is required, so the base controller accepts
					// exactly one.
					if (creatives.Length != this.GetNumPages())
						throw new Exception("LoadCreativesCB - unexpected number of creatives loaded. Actual number loaded: " + creatives.Length + " Creative Category Path: " + DisplayCreativeCategoryPath);

                    _creatives = creatives;
					// The product is created before the pages are built, so PrepGreetingCard can
					// edit its layers.
					CreateTheProduct();

                    // Appends one page info for each creative. A page list restored from State
                    // already holds entries, and these are added after them.
                    for(int i = 0; i < creatives.Length; i++)
					{
						//initialize the page infos
						_pages.Add(new CreativePageInfo(0, _mike));
					}

                    // Reset so the loop below records the first text hole font it builds a node
                    // for, across all creatives.
                    CreativeDefaultFont = null;
					int creativeIndex = 0;
					foreach (ICreative creative in _creatives)
					{
						List<NodeInfo> tmpList = new List<NodeInfo>();
						_pages[creativeIndex]._nodes = tmpList;
						NodeInfo tmpNode;
						ImageAttributes tmpImg;
						//test for all fixed image holes
						for (int i = 0; i < creative.NumFixedImageHoles; i++)
						{
							// Nodes are added in a fixed order: fixed image holes, then floating
							// areas, then text holes. This keeps fixed hole i at node index i.
							tmpNode = new NodeInfo();
							tmpNode.textAttributes = null;
							tmpImg = new ImageAttributes();
							tmpNode.nodeType = NodeType.FixedImage;
							tmpNode.userFilled = false;
							//set some default placements and stuff
							Roi tmpROI = creative.ImageHoleRoi(i);
							RectangleF iRec = new RectangleF((float)tmpROI.XLoc, (float)tmpROI.YLoc, (float)tmpROI.Width, (float)tmpROI.Height);
							tmpImg.Location = iRec;
							tmpNode.imageAttributes = tmpImg;
							_pages[creativeIndex]._nodes.Add(tmpNode);
						}

						//test for all floating areas
						Roi[] fRoiArray = creative.FloatingImageHoleAreas;
						if (fRoiArray != null)
						{
							for (int j = 0; j < fRoiArray.Length; j++)
							{
								tmpNode = new NodeInfo();
								tmpNode.textAttributes = null;
								tmpImg = new ImageAttributes();
								tmpNode.nodeType = NodeType.FloatingImage;
								tmpNode.userFilled = false;
								//set some default placements and stuff
								Roi tmpROI = fRoiArray[j];
								RectangleF iRec = new RectangleF((float)tmpROI.XLoc, (float)tmpROI.YLoc, (float)tmpROI.Width, (float)tmpROI.Height);
								tmpImg.Location = iRec;
								tmpNode.imageAttributes = tmpImg;
								_pages[creativeIndex]._nodes.Add(tmpNode);
							}
						}

						//test for all text areas
						for (int i = 0; i < creative.NumTextHoles; i++)
						{
							// Text holes with empty suggested text get no node.
							ITextHoleAttrs tmp = creative.TextHoleAttrs(i);
							if (tmp.SuggestedText.Length > 0)
							{
								//legacy code, for some reason the creative
								//system was passing back space as the sample text
								//and thus was not putting default in.  We recongnize
								//space as a sample text for nothing, so we are testing
								//for it and replacing it with our default text.
								bool isEmpty = false;
								int spaceCount = 0;
								// Counts spaces. When the suggested text consists only of spaces
								// it is treated as empty and replaced by the localized default
								// text below.
								for (int j = 0; j < tmp.SuggestedText.Length; j ++)
								{
									char space = ' ';
									char test = tmp.SuggestedText[j];
									if (test == space)
									{
										spaceCount++;
									}
								}
								if (spaceCount == tmp.SuggestedText.Length)
								{
									isEmpty = true;
								}


								tmpNode = new NodeInfo();
								tmpNode.imageAttributes = null;
								TextAttributes tmpText = new TextAttributes();
								tmpNode.nodeType = NodeType.Text;
								tmpNode.userFilled = false;
								//set some default placements and stuff
								Roi tmpROI = tmp.RegionOfInterest;
								RectangleF iRec = new RectangleF((float)tmpROI.XLoc, (float)tmpROI.YLoc, (float)tmpROI.Width, (float)tmpROI.Height);
								tmpText.Location = iRec;
								tmpText.Font = tmp.Font;
								tmpText.FontColor = tmp.FontColor;
								tmpText.FontColorReadonly = tmp.FontColorReadonly;
								tmpText.FontReadonly = tmp.FontReadonly;
								tmpText.FontSize = tmp.FontSize;
								// A zero font size falls back first to the creative's maximum size
								// and then to the 10-point default. Both fallbacks are logged.
								if (tmpText.FontSize == 0 && tmp.MaxFontSize > 0)
								{
									tmpText.FontSize = tmp.MaxFontSize;
									_logger.LogWarn("LoadCreativesCB - Creative FontSize = 0. Using MaxFontSize of " + tmp.MaxFontSize);
								}
								if (tmpText.FontSize == 0)
								{
									tmpText.FontSize = _defaultFontSize;
									_logger.LogWarn("LoadCreativesCB - Creative FontSize = 0. Using Default size of " + _defaultFontSize);
								}
								tmpText.FontSizeReadonly = tmp.FontSizeReadonly;
								tmpText.Justification = tmp.Justification;
								tmpText.JustificationReadonly = tmp.JustificationReadonly;
								tmpText.PositionReadonly = tmp.PositionReadonly;
								tmpText.SuggestedText = tmp.SuggestedText;
								if (isEmpty)
								{
									tmpText.SuggestedText = _defaultText; 
								}
								tmpText.SuggestedTextIsAppendable = tmp.SuggestedTextIsAppendable;
								tmpText.SuggestedTextIsSampleTextOnly = tmp.SuggestedTextIsSampleTextOnly;
								tmpText.SuggestedTextReadonly = tmp.SuggestedTextReadonly;
								tmpNode.textAttributes = tmpText;
								
								_pages[creativeIndex]._nodes.Add(tmpNode);

                                if (CreativeDefaultFont == null)
                                {
                                    CreativeDefaultFont = tmp.Font;
                                }
							}
						}

						//set creative properties into our page info
						_pages[creativeIndex]._cardClass = _cardClass;
						// The page keeps the card class, orientation, size in inches and
						// background path that RequestPage and the view use.
						_pages[creativeIndex]._orientation = _cardOrientation;
						_pages[creativeIndex]._pageWidthInInches = creative.Width;
						_pages[creativeIndex]._pageHeightInInches = creative.Height;
						_pages[creativeIndex]._backgroundFilename = creative.BackgroundImagePath;
						creativeIndex++;
					}

					// Adds the default text layers to every page once the nodes exist.
					PrepGreetingCard();

                }
                catch (Exception ex)
                {
                    _creatives = null;
					_logger.LogErr("LoadCreativesCB - Failed to load creatives" + ex);
                }
			}
			finally
			{
				FireCreativesLoaded();
			}
		}

        public TextJustification Justification2
        {
            get;
            set;
        }

		private string ProductDestination
		{
			get
			{
				// Once computed, the destination is cached. It is set to "" before the lookup, so
				// a lookup that finds nothing is also cached as "".
				if (_productDestination != null)
				{
					return _productDestination;
				}

                string pjNum = (string)State["CURRENTPRODUCTID"];

                // get the media type
                string pjMediaType = "";
				if (State.Contains("gc-media-type"))
				{
					pjMediaType = (string)State["gc-media-type"];
				}
				else
				{
					pjMediaType = (string)State["media-type"];
				}

				string appName = (string)State["application-name"];

				_productDestination = "";

				string[] tmpDests;

				// Behind-the-counter thermal orders select a different destination list. A missing
				// or non-string Destination is ignored.
				bool behindTheCounterThermal = false;

				try
				{
					string dest = (string)State["Destination"];
					if (dest.Equals("BehindTheCounterThermal"))
					{
						behindTheCounterThermal = true;
					}
				}
				catch
				{
					// exception here in edit centric mode
				}

				// The first available destination for the product number and media type is used.
				ProductSupportMgr.Mgr.GetProductDestinationsAvailable(pjNum, pjMediaType, behindTheCounterThermal, out tmpDests);

				if ((tmpDests != null) && (tmpDests.Length > 0))
				{
					_productDestination = tmpDests[0];
				}

				_logger.LogInfo("FormMyGreetingsCompositionController.ProductDestination - destination = \"{0}\"", _productDestination);
				return _productDestination;
			}
		}

		private void CreateTheProduct()
		{
            // Creates the product in MIKE and attaches creative metadata with quantity 1. It then
            // re-reads the product list and makes the last instance current, throwing when none
            // exists.
            IProductInstance prodInstance = _mike.CreateProduct(_productIdentifier, _productDestination, _mediaType, _appName);
			if (prodInstance == null)
			{
				_logger.LogErr("FormMyGreetingsComposition_Controller.SetupMultiPageProduct - MIKE.CreateProduct(\"{0}\",\"{1}\",\"{2}\",\"{3}\") returned null",
						_productIdentifier,
						_productDestination,
						_mediaType,
						_appName);

				return;
			}
			// The instance ID is stored so EnteringForm can find this product again instead of
			// taking the last one.
			State["MyGreetings-prod-identifier"] = prodInstance.Identifier.InstanceID;
			
			CreativeContent cont = new CreativeContent();
			cont.CreativeIdentifier = _content.Id;
			cont.CreativeCategory = _creativeCategoryPath;
			cont.Description = StringOrEmpty(_content.Name);
			cont.Vendor = StringOrEmpty(_content.Vendor);
			cont.Artist = StringOrEmpty(_content.Designer);
			cont.CreativeContentType = StringOrEmpty(_content.Class);
			cont.Quantity = 1;
			prodInstance.AddCreativeContent(cont);
			_mike.AddProduct(prodInstance);

			IProductInstance[] tmpProdInstances = _mike.GetProducts(_productIdentifier, (string)State["application-name"]);
			if (tmpProdInstances.Length > 0)
			{
				SetProductInstance(tmpProdInstances[tmpProdInstances.Length - 1]);
			}
			if ((tmpProdInstances.Length == 0) || (GetProductInstance() == null))
			{
				_logger.LogErr("EnteringForm called, product instance not found in MIKE:  defaultProductID = " + _productIdentifier + "\r\nState[application-name] = " + (string)State["application-name"]);
				throw new Exception("Product instance not found in MIKE!");
			}

			if (GetProductInstance() == null)
			{
				_logger.LogErr("FormMyGreetingsComposition_Controller.CreateTheProduct(\"{0}\",\"{1}\",\"{2}\",\"{3}\") returned product instance that does not implement IMultiPageProductInstance",
						_productIdentifier,
						_productDestination,
						_mediaType,
						_appName);

				return;
			}

			IProductInfo5 tmp = null;

			// Applies destination and spec file through MyProductSetup, then sets the product
			// quantity to 1.
			MyProductSetup(_creatives, _productDestination, tmp);
            prodInstance.Quantity = 1;
		}

		private string StringOrEmpty(string s)
		{
			if (s == null)
			{
				return "";
			}
			return s;
		}
		
		protected virtual void DeleteTheProduct()
		{
			try
			{
				if (GetProductInstance() == null)
					return;

                // Each item is removed from the product and deleted in MIKE. Then the product is
                // zeroed, removed and deleted.
                IProductItem[] productItems = GetMyProductItems();
				foreach (IProductItem item in productItems)
				{
					GetProductInstance().RemoveProductItem(item);
					_mike.DeleteItem(item);
				}

				GetProductInstance().Quantity = 0;
				_mike.RemoveProduct(GetProductInstance());
				_mike.DeleteProduct(GetProductInstance());
			}
			catch (Exception e)
			{
				_logger.LogErr("FormMyGreetingsCompositionController.DeleteTheProduct caught an exception: {0}", e.ToString());
			}
			finally
			{
				// The instance reference is cleared even when deletion fails, so later calls see
				// no product.
				SetProductInstance(null);
				_prodInstance = null;
			}
		}

		/// <summary>
		/// When every picture on the page is cached and the background exists, the page is reported
		/// ready at once for previews. Otherwise the missing pictures and the background are
		/// queued, and PreviewRenderDone reports the page once all have arrived.
		/// </summary>
		protected void RequestPage(int pageIndex, CreativePageInfo CreativePageInfo, string renderType)
		{
			//first check if the page is already rendered
            if (CreativePageInfo.NumberPicturesRendered(_renderedImages) == CreativePageInfo._pictures.Count &&
				CreativePageInfo.BackgroundRendered)
			{
				CreativePageInfo.UpdatePictureReferences(_renderedImages);
				if (renderType == PREVIEW_SUFFIX)
                {               
					FirePagePreviewReady(pageIndex, CreativePageInfo);
				}
			}
			else //create a render request to get it from very cool "G"
			{
				if (renderType == PREVIEW_SUFFIX)
				{
                    // Earlier preview requests share the application-name plus suffix key, so they
                    // are cancelled before new ones are queued.
                    Velneto.RetailPlatform.Imaging.ImageObjects.RenderThread.Queue.Delete((string)State["application-name"] + renderType);
				}
				try
				{
					MyCreativePageRenderRequest renderReq = null;

					// Only preview requests get a completion handler. Other render types queue
					// without one.
					RenderRequest.RenderDoneHandler doneEvent = null;

					if (renderType == PREVIEW_SUFFIX)
					{
						doneEvent = PreviewRenderDone;
					}

					//request the pictures
					for (int i = 0; i < CreativePageInfo._pictures.Count; i++)
					{
						if (!CreativePageInfo.IsPictureRendered(i, _renderedImages))
						{
							IProductItem pi =  _mike.ConvertProductItemID(CreativePageInfo._pictures[i].TheProductItemIdentifier);
							// Picture requests carry their index in the page's picture list. The
							// background request carries -1, which PreviewRenderDone uses to tell
							// them apart.
							renderReq = CreateRenderRequest(pi.RenderProductItem(), doneEvent, pageIndex, i, CreativePageInfo, renderType);

                            Velneto.RetailPlatform.Imaging.ImageObjects.RenderThread.Queue.Add(renderReq);
						}
					}

					//request the background
					IRenderable bg = null;
					if (CreativePageInfo._background == null)
					{
						bg = CreateRenderableForBackground(CreativePageInfo._backgroundFilename);
						renderReq = CreateRenderRequest(bg, doneEvent, pageIndex, -1, CreativePageInfo, renderType);

                        Velneto.RetailPlatform.Imaging.ImageObjects.RenderThread.Queue.Add(renderReq);
					}
				}
				catch(Exception ex)
				{
					_logger.LogErr("Exception in RequestPage(): " + ex.ToString());
				}
			}
		}

		protected IRenderable CreateRenderableForBackground(string filename)
		{
            ImageSource imgSource = new FileImageSource();
			imgSource.OriginalFileName = filename;
			imgSource.MediaObj = new InputMedia();
			imgSource.MediaObj.MediaType = "IDS_PICTURE_EXCHANGE_KIOSK_DEVICE";
			return imgSource;
		}

		protected MyCreativePageRenderRequest CreateRenderRequest(IRenderable renderable, RenderRequest.RenderDoneHandler renderDoneHander,
			int pageIndex, int imageIndex, CreativePageInfo CreativePageInfo, string renderType)
		{
			// The request name is the same key RequestPage and GetUserPictures pass to Delete, so
			// these requests can be cancelled by name.
			MyCreativePageRenderRequest renderReq =
				new MyCreativePageRenderRequest((string) State["application-name"] + renderType, renderable, renderDoneHander, (uint) _previewMaxDim);
			renderReq.InputRes = ImageSize.READONLYNOLARGERTHANCTS150;
			renderReq.EditExclusions = EditNames.CropName + "," + EditNames.ProductInputCropName;
			renderReq.CreativePageIndex = pageIndex;
			renderReq.ImageIndex = imageIndex;
			renderReq.CreativePage = CreativePageInfo;
			return renderReq;
		}

		protected void PreviewRenderDone(RenderRequest req, RenderDoneEventArgs renderInfo)
		{
			MyCreativePageRenderRequest rendReq = req as MyCreativePageRenderRequest;

			if (rendReq == null)
				return;

			// Detaches the handler so a request does not deliver twice to this controller.
			rendReq.OnRenderDone -= this.PreviewRenderDone;

			Image img;
			if (renderInfo.Status == RenderRequest.RenderState.kComplete)
			{
				img = renderInfo.RenderedImage;
			}
			else
			{
				// A failed render yields a 1 by 1 bitmap. The page can still complete instead of
				// waiting forever.
				img = new Bitmap(1, 1);
			}

			CreativePageInfo page = rendReq.CreativePage;

			// The first image for a slot is kept and any later duplicate is disposed. The
			// background goes on the page, and pictures go into the shared dictionary under their
			// item ID.
			if (rendReq.ImageIndex == -1)
			{
				if (page._background == null)
				{
					page._background = img;
				}
				else
				{
					img.Dispose();
				}
			}
			else
			{
                string key = page._pictures[rendReq.ImageIndex].TheProductItemIdentifier.ItemID.ToString();
				if (!_renderedImages.ContainsKey(key))
				{
					_renderedImages[key] = img;
				}
				else
				{
					img.Dispose();
				}
			}

			// Only the result that completes the page raises the ready event.
			if (page.NumberPicturesRendered(_renderedImages) == page._pictures.Count && page.BackgroundRendered)
			{
				page.UpdatePictureReferences(_renderedImages);

                FirePagePreviewReady(rendReq.CreativePageIndex, page);
			}
		}

        public event FormMyGreetingsComposition.PagePreviewReadyHandler PagePreviewReady;

        protected virtual void FirePagePreviewReady(int page, CreativePageInfo pageInfo)
        {
			// This event carries hole 0 and a new 1 by 1 bitmap. The view reads the page images
			// from the page info.
			Image t = new Bitmap(1, 1);
            if (PagePreviewReady != null)
            {
				PagePreviewReady(page, pageInfo, 0, t);
            }
        }

		protected virtual void FirePagePreviewWithActiveHoleReady(int page, CreativePageInfo pageInfo, int holeIndex, Image img)
		{
			// A preview with the active hole marked counts as the current unhighlighted preview,
			// so the needs-update flag is cleared.
			_previewImageWithoutHighlightNeedsUpdate = false;
			if (PagePreviewReady != null)
			{
				PagePreviewReady(page, pageInfo, holeIndex, img);
			}
		}

        public event FormMyGreetingsComposition.CreativesLoadedHandler CreativesLoaded;

        protected virtual void FireCreativesLoaded()
        {
			_logger.LogInfo("FireCreativesLoaded - Entering");
            if (CreativesLoaded != null)
            {
                CreativesLoaded();
            }
        }

        public event FormMyGreetingsComposition.WritableImageRenderedHandler WritableImageRendered;

        protected virtual void FireWritableImageRendered()
        {
            if (WritableImageRendered != null)
            {
                WritableImageRendered();
            }
        }

		private IProductInstance CurrentProduct
		{
			get
			{
				if (GetProductInstance() == null)
				{
					return null;
				}

				return GetProductInstance() as IProductInstance;
			}
		}

        public IProductInfo18 CurrentProductInfo
        {
            get
            {
                IProductInfo18 prodInfo = null;
                // Renders the product on every access through MyProductInfo18.
                prodInfo = MyProductInfo18();
                if (prodInfo == null)
                {
                    return null;
                }
                return prodInfo;
            }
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

        private string CreativeDefaultFont
        {
            get;
            set;
        }

		public void GenerateWritableImage()
		{
			try
			{
				// Use current selection for writable image
                IWritablesCreative writablesCreative = CurrentCreative as IWritablesCreative;
                // The whole text from State is sent as a single row. The image arrives through
                // GenerateWritableImageCB, and until then the writable image counts as
                // unavailable.
                string[] rows = new string[1];
                rows[0] = State["textWritables"] as string;
				writablesCreative.GenerateWritablesImage(null, null, rows, GenerateWritableImageCB);
                _writableImageAvailable = false;
			}
			catch (Exception e)
			{
				_logger.LogErr("Error in GenerateWritableImage: " + e.ToString());
			}
		}

		public bool EasterEgg
		{
			get
			{
				if (State.Contains("textWritables"))
				{
					string tmp = State["textWritables"] as string;

					// Exact, case-sensitive match against the fixed text.
					return tmp.Equals(_myGreetingsEasterEggText);
				}
				return false;
			}
		}

		private void GenerateWritableImageCB(string cookie, object clientData, ContentAccessorError err, string imagePathname)
		{
			try
			{
				if (imagePathname == null)
				{
					_logger.LogErr("Error in GenerateWritableImageCB: imagePathname = null");
				}

				// check for easter egg, only swap out background if Easter Egg
				string tmpSpecFileName = CurrentCreative.SpecFileName;
				// For the easter-egg text on a landscape card, a media bitmap overwrites the
				// creative's background file on disk.
				if (this.CardOrientation == MGCHelper.Orientation.Landscape &&
					EasterEgg &&
					_media.IsValidBitmap("MyGreetings.WritableEE"))
				{
					Bitmap tmp = _media.GetBitmap("MyGreetings.WritableEE");
					string background = CurrentCreative.BackgroundImagePath;
					tmp.Save(background);
				}
				
				// The product takes the creative's spec file if it differs. Its external file
				// references are then replaced with the creative's current list.
				if (!((string)this.CurrentProductInfo.GetAttribute("SpecFileName")).Equals(tmpSpecFileName))
				{
					CurrentProductInfo.SetSpecFileName(tmpSpecFileName, false);
				}

				CurrentProductInfo.ClearExternalFileRefs();
				List<string> tmpList = CurrentCreative.ExternalFileRefs;
				if (tmpList != null)
				{
					AddFilesToList(tmpList);
				}
				CurrentProductInfo.AddExternalFileRefs(tmpList);
			}
			catch (Exception e)
			{
				_logger.LogErr("Error in GenerateWritableImageCB: " + e.ToString());
			}
			finally
			{
                // Runs even after an error. The rendered text is recorded, the image is marked
                // available and listeners are notified, so NeedWritableRendering compares later
                // edits against this text.
                State["saveTextWritables"] = State["textWritables"] as string;
				_writableImageAvailable = true;
				FireWritableImageRendered();
			}
		}

		public bool WritableImageAvailable
		{
			get
			{
				// Only writable cards ever report an available image.
				if (CardClass != CardClass.Writable)
				{
					return false;
				}
				return _writableImageAvailable;
			}
		}

        public bool NeedWritableRendering
        {
            get
            {
				bool result = false;

				// Only applies to page 0 of writable
				if ((CardClass != MGCHelper.CardClass.Writable) ||
						(CurrentPage != 0))
				{
					return result;
				}

				if (State.Contains("textWritables"))
				{
					string val = State["textWritables"] as string;
					string save = "";

                    if (State.Contains("saveTextWritables"))
                    {
                        save = State["saveTextWritables"] as string;
                    }

                    // An empty text is stored back as a single space, so it still counts as text
                    // that needs rendering.
                    if (val.Length == 0)
                    {
                        val = " ";
                        State["textWritables"] = val;
                    }

					// Rendering is needed when nothing has been rendered yet or the text has
					// changed. For example, "Hi" against a saved "Hi" gives false, and "Hi!" gives
					// true.
					if (val.Length > 0 && save.Length == 0)
					{
						result = true;
					}
					else if (val.Length > 0 && save.Length > 0 && !val.Equals(save))
					{
						result = true;
					}
					else
					{
						result = false;
					}
				}
				else
				{
					result = false;
				}

				// A needed render also marks the current image unavailable.
				if (result)
				{
					// Texts do not match, writable must be regenerated
					_writableImageAvailable = false;
				}

				return result;
            }
        }

        private void PrepGreetingCard()
        {
            _logger.LogDebug("PrepGreetingCard - Entering");
            //need to do the adding of layers for the other pages at edit time
            //because the text needs to be there to write in the edit panels.
            //therefore, do not want this restricted to normal.
            int tmpCurrentPage = CurrentPage;
            // Visits each page through the CurrentPage setter, which maps it to a product page
            // with SetCurrentPageIndex. The original page is restored at the end.
            for (int i = 0; i < _pages.Count; i++)
            {
                CurrentPage = i;
                IEditImage currProd = CurrentProductInfo as IEditImage;
                // A layered composite edit is opened only to read the composite, then ended. Pages
                // without a composite are skipped.
                LayeredCompositeHelper pieceLCH = currProd.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                ILayeredComposite localLC = null;
                //if we have no layers to populate, then just continue.
                localLC = pieceLCH != null ? pieceLCH.LayeredComposite : null;
                currProd.EndEdit(true);
                if (localLC == null)
                {
                    continue;
                }
                //need to get the current page and get all the text boxes
                //to sort the layer order, i it is not try again.
                CreativePageInfo thePage = _pages[CurrentPage];
                // Text layers are added only to an empty composite, so a page that already has
                // layers is not filled twice. The front of a writable card gets none, because its
                // text comes from the writable image.
                if (localLC.LayeredObjectCount == 0)
                {
                    if (!(CardClass == CardClass.Writable && CurrentPage == 0))
                    {
						//Assign the text object to it's own layer and color
						foreach (NodeInfo myNodeInfo in thePage.TextNodes)
						{
							//convert it to a format layered text understands.
							string text = myNodeInfo.textAttributes.SuggestedText;
							// Node colors are fractions from 0 to 1 scaled to bytes. For example,
							// 0.27 becomes 68. Without a three-part color the text is white.
							System.Drawing.Color myColor = System.Drawing.Color.FromArgb(255, 255, 255);
							//if there is a suggested color, set the suggest color
							//otherwise it will be white (the default text color)
							if (myNodeInfo.textAttributes.FontColor.Length == 3)
							{
								int r = (int)(myNodeInfo.textAttributes.FontColor[0] * 255.0);
								int g = (int)(myNodeInfo.textAttributes.FontColor[1] * 255.0);
								int b = (int)(myNodeInfo.textAttributes.FontColor[2] * 255.0);
								myColor = System.Drawing.Color.FromArgb(r, g, b);
							}
							//set the font if there is one (default comic sans)
							string font = myNodeInfo.textAttributes.Font;

                            //get the suggested justification
                            TextJustification just = myNodeInfo.textAttributes.Justification;

							// Same zero-size fallback as in LoadCreativesCB, for nodes that still
							// carry 0.
							double fontSize = myNodeInfo.textAttributes.FontSize;
							if (fontSize == 0)
							{
								fontSize = _defaultFontSize;
								_logger.LogWarn("LoadCreativesCB - Creative FontSize = 0. Using Default size of " + _defaultFontSize);
							}

							//get the Roi
							float w = myNodeInfo.textAttributes.Location.Width;
							float h = myNodeInfo.textAttributes.Location.Height;
							float x = myNodeInfo.textAttributes.Location.X;
							float y = myNodeInfo.textAttributes.Location.Y;

							Roi loc = new Roi(x, y, w, h);
							//add it to an ILayeredObject
							LayeredText theText = new LayeredText(text, myColor, font, just, false, false, false);

                            // The point size is converted to a layered text size relative to the
                            // current creative's width and height.
                            theText.TextSize = theText.ConvertToTextSize((int)fontSize, CurrentCreative.Width, CurrentCreative.Height);
                            
                            theText.ClientObj = myNodeInfo;
							// Sample-only text gets no caption and is shown as suggested text.
							// FinishGreetingCard switches that display off before the card moves
							// on.
							if (myNodeInfo.textAttributes.SuggestedTextIsSampleTextOnly)
							{
								theText.TextCaption = null;
								theText.SuggestedTextCaption = myNodeInfo.textAttributes.SuggestedText;
								theText.EnableSuggestedText = true;
							}
							// The node is kept as ClientObj. FinishGreetingCard casts every
							// layer's ClientObj back to NodeInfo.
							localLC.AddLayeredObject(theText);
							theText.SetTextAlignmentToJustification(loc);
							// On page index 3, the first time in the session, an editor image is
							// rendered at 200. The first-render key keeps this to one time.
							if (i == 3)
							{
								if (!State.Contains("first-render"))
								{
									State["first-render"] = true;
									ILayeredObject tmpLayeredObject = theText as ILayeredObject;
                                    ((IEditableLayer)tmpLayeredObject).GetImageForEditor(200);
								}
							}

							//reassign the layered composite because it was serialized at some point.
							pieceLCH = currProd.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
							// Writes the composite back into a new edit session after each added
							// text.
							pieceLCH.LayeredComposite = localLC;
							currProd.EndEdit(true);
						}
                    }
                }
            }
            //reset our current page to where we really where before our
            //filthy leecher mucked up the works...
            CurrentPage = tmpCurrentPage;
        }

        private void FinishGreetingCard()
        {
            int tmpCurrentPage = CurrentPage;
            // Visits four pages through the CurrentPage setter, so values past GetNumPages() - 1
            // wrap to 0. The original page is restored afterwards.
            for (int i = 0; i < 4; i++)
            {
                CurrentPage = i;
                IEditImage currProd = CurrentProductInfo as IEditImage;
                LayeredCompositeHelper pieceLCH = currProd.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                ILayeredComposite localLC = null;
                //if we have no layers to populate, then just continue.
                localLC = pieceLCH != null ? pieceLCH.LayeredComposite : null;
                currProd.EndEdit(true);
                if (localLC == null)
                {
                    continue;
                }
                CreativePageInfo thePage = _pages[CurrentPage];

                for (int layers = 0; layers < localLC.LayeredObjectCount; layers++)
                {
                    ILayeredObject tmpLay = localLC.GetLayeredObject(layers);
                    // Every layer's ClientObj is expected to be the NodeInfo set in
                    // PrepGreetingCard.
                    NodeInfo myNode = (NodeInfo)tmpLay.ClientObj;
                    if (myNode.textAttributes.SuggestedTextIsSampleTextOnly)
                    {
                        ((ILayeredText)tmpLay).EnableSuggestedText = false;
                        //nul out the text we don't use for the frame if it is equal to the suggested text.
                        string tmpSuggText = ((ILayeredText)tmpLay).SuggestedTextCaption;
                        string tmpText = ((IBaseLayeredText)((ILayeredText)tmpLay)).TextCaption;
                        // Suggested text display is turned off. A caption equal to the suggestion
                        // is cleared, so unchanged sample text is not kept as the card's text.
                        if (tmpSuggText.Equals(tmpText))
                        {
                            ((IBaseLayeredText)((ILayeredText)tmpLay)).TextCaption = null;
                        }
                        //reassign the layered composite because it was serialized at some point.
                        pieceLCH = currProd.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                        // Writes the changed composite back into a new edit session, as
                        // PrepGreetingCard does.
                        pieceLCH.LayeredComposite = localLC;
                        currProd.EndEdit(true);
                    }
                }
            }
            CurrentPage = tmpCurrentPage;
		}

		// Video support functions

		protected virtual string VideoFormat(int index)
		{
			string format = "";

			try
			{
				// Indexes the batch's first product item at this position. An out-of-range index,
				// a non-video source or an error returns the empty string.
				if (index < _currentItemBatch.Count)
				{
					IProductItem productItem = _currentItemBatch.GetProductItem(index, 0);
					if ((productItem != null) && (productItem.InputSource.Source is VideoSource))
					{
						IVideoSource source = productItem.InputSource.Source as VideoSource;
						if (source != null)
						{
							format = source.Format;
						}
					}
				}
			}
			catch (Exception e)
			{
				_logger.LogErr("There was a problem setting the video format...return an empty string {0}", e.ToString());
			}

			return format;
		}

		protected virtual string VideoCodec(int index)
		{
			string codec = "";

			try
			{
				if (index < _currentItemBatch.Count)
				{
					IProductItem productItem = _currentItemBatch.GetProductItem(index, 0);
					if ((productItem != null) && (productItem.InputSource.Source is VideoSource))
					{
						IVideoSource source = productItem.InputSource.Source as VideoSource;
						if (source != null)
						{
							codec = source.Codec;
						}
					}
				}
			}
			catch (Exception e)
			{
				_logger.LogErr("There was a problem setting the video codec...return an empty string {0}", e.ToString());
			}

			return codec;
		}

		public virtual bool IsVideoSource(int index)
		{
			bool isVideoSource = false;
			try
			{
				if (index < _currentItemBatch.Count)
				{
					IProductItem productItem = _currentItemBatch.GetProductItem(index, 0);
					if ((productItem != null) && (productItem.InputSource.Source is VideoSource))
					{
						isVideoSource = true;
					}
				}
			}
			catch (Exception)
			{
				_logger.LogErr("There was a problem checking for VideoSource for index {0}", index.ToString());
			}

			return isVideoSource;
		}

		public virtual bool IsVideoFrameExtractionSupported(int index)
		{
			bool frameExtractionSupported = false;
			try
			{
				if (index < _currentItemBatch.Count)
				{
					IProductItem productItem = _currentItemBatch.GetProductItem(index, 0);
					if (productItem != null)
					{
						// True only for a video source that reports frame extraction support.
						// Failures are logged and return false.
						IVideoSource source = productItem.InputSource.Source as VideoSource;

						if ((source != null) && (source.FrameExtractionSupported))
						{
							frameExtractionSupported = true;
						}
					}
				}
			}
			catch (Exception)
			{
				_logger.LogErr("There was a problem checking for VideoFrameExtractionSupported for index {0}", index.ToString());
			}

			return frameExtractionSupported;
		}

		public virtual bool IsVideoSelectable
		{
			get
			{
				return false;
			}
		}

		public virtual string VideoTime(int index)
		{
			String time = "";

			try
			{
				if (index < _currentItemBatch.Count)
				{
					IProductItem productItem = _currentItemBatch.GetProductItem(index, 0);
					if (productItem != null)
					{
						IVideoSource source = productItem.InputSource.Source as VideoSource;

						if ((source != null) && (source.FrameExtractionSupported))
						{
							TimeSpan duration = source.Duration;

							// The duration is formatted as hh:mm:ss from its hours, minutes and
							// seconds parts. For example, 1 h 5 min 9 s becomes "01:05:09". Whole
							// days are not shown.
							String durationStr = String.Format("{0:00}:{1:00}:{2:00}",
								duration.Hours, duration.Minutes, duration.Seconds);

							time = durationStr;
						}
					}
				}
			}
			catch (Exception e)
			{
				_logger.LogErr("VideoTime - exception : {0}\n{1}", e.Message, e.StackTrace);
			}

			return time;
		}

		public virtual void ExtractVideoThumbnailClicked(int index)
		{
			// Unsupported videos show an alert naming the format and codec, and the form stays
			// put.
			if (!IsVideoFrameExtractionSupported(index))
			{
				string format = VideoFormat(index);
				string codec = VideoCodec(index);

				string unsupportedFormatText = MediaSupport.Instance.GetTextStringSubst("FormVideoExtraction.UnSupportedVideoFormat", new string[] { format, codec });

				_logger.LogWarn("Video format is unsupported: format - " + format + ", codec - " + codec + " .");

                // show an alert for unsupported video format
                KioskMessageBox kioskMessageBox = new KioskMessageBox();
                kioskMessageBox.TextColor = Color.White;
                kioskMessageBox.LabelDatabaseKeys = "Common.OK";
                kioskMessageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                kioskMessageBox.MessageDatabaseKey = unsupportedFormatText;
                kioskMessageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                kioskMessageBox.ShowDialog();

				return;
			}

			// The full batch is saved before leaving, so EnteringForm can merge the frames picked
			// on the extraction screen back into it.
			State["itembatch-information"] = _currentItemBatch;

			// A context batch with only the clicked item, selected at 0, is handed to the
			// extraction screen, along with the index to insert new frames at.
			ItemBatchInformation itemBatch = new ItemBatchInformation(State, _currentItemBatch[index]);
            itemBatch.SelectedIndex = 0;
			State["context-itembatch-info"] = itemBatch;
			State["context-image-index"] = index;
			SaveState();
			this.Navigate("extractVideo");
		}

		public virtual int InitialDisplayImageIndex
		{
			get
			{
				// The index written by EnteringForm after a context merge, or 0 when none was
				// stored.
				if (State.Contains("context-image-index"))
				{
					return (int)State["context-image-index"];
				}
				else
				{
					return 0;
				}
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
    }
}
