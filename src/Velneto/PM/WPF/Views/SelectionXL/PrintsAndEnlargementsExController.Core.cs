/*
 * Groups the session's pictures into folders, one set for each grouping algorithm the capture
 * device offers, and turns a folder's pictures into prints of the default size when it is opened.
 * EnteringForm reads the task settings and builds the groupers. BeginGrouping either shows the
 * cached folders of the active grouping or starts a grouper, whose result arrives through
 * InputSourceGroupEvent. The prints made for each folder are cached in _folderContentHelpers, so
 * quantities survive reopening. A quantity change adds the product to MIKE or removes it, and
 * keeps ProductsInOrder, the folder's selected count and the print limit in step. HandleAction
 * runs the price band notice, then at most one mounted panel upsell, then navigates "continue".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;
using VideoSource = Velneto.RetailPlatform.Imaging.ImageObjects.VideoSource;

namespace Velneto.PM.WPF.Views.SelectionXL
{
	/// <summary>
	/// Controller core of the "Ex" prints and enlargements screen: the folders of the customer's pictures (by the
	/// capture device's groupings), a folder's pictures as prints of the default size, their quantities and sizes,
	/// and Continue (price band notice, mounted panel upsell, then "continue").
	/// </summary>
	internal partial class PrintsAndEnlargementsExController
	{
		/// <summary>
		/// The settings section passed with each setting name to Cfg; the trailing backslash is
		/// part of the path.
		/// </summary>
		private const string PnE_SETTINGS_PATH = "PrintsAndEnlargementsValues\\";
		private const string MOUNTED_PANELS_MENU_NAME = "mountedPhotoPanelInlineUpsell";
		private const string PRICING_PRIVATE_CONFIG_KEY = "PricingPrivate";
		private const string GROUP_TIERED_PRICING = "GroupTieredPricing";
		private const string POSTER_CATEGORY = "ProdCat_PosterStandardPrintProducts";
		private const string MSR_SessionName = "media-surface-restriction-offered";

		protected const string A_VIEW = "FormPrintsAndEnlargementsEx";
		protected const string A_UPSELL_CATEGORY = "Inline-Upsell";
		protected const string A_EDITPANEL_CATEGORY = "Edit-Panel";
		protected const string A_ADD = "AddToCart";
		protected const string A_NO_THANKS = "NoThanks";
		protected const string A_OPEN = "Open";

		protected LoggingHelper _logger = new LoggingHelper("PrintsAndEnlargementsExController");
		private MIKE _mike;
		/// <summary>
		/// Stays "unknown" when State has no application-name; every product, item and source made
		/// through MIKE is given this name.
		/// </summary>
		private string _applicationName = "unknown";
		private IAnalytics _analytics;
		private Hashtable _sessionState;

		/// <summary>
		/// Folders for each grouping index, which is either a position in _isGroupers or the
		/// Grouping.AllPictures value. An empty list means that grouping still has to be built;
		/// BeginGrouping fills it once and reuses it afterwards.
		/// </summary>
		private readonly Dictionary<int, List<SelectionFolderViewModel>> _groupDictionary = new Dictionary<int, List<SelectionFolderViewModel>>();
		/// <summary>
		/// Set from the Grouping asked for; BeginGrouping moves it to the first grouper, or to
		/// AllPictures, when it is out of range.
		/// </summary>
		private int _activeGroupIndex;
		private List<IInputSourceGroup> _isGroupers = new List<IInputSourceGroup>();
		/// <summary>
		/// The grouper last started; its event subscription is removed in ClearOutEverything.
		/// </summary>
		private IInputSourceGroup _isGrouper;

		// the products made for the pictures of each folder opened, in the folder's order
		private readonly Dictionary<SelectionFolderViewModel, List<ProductViewModel>> _folderContentHelpers = new Dictionary<SelectionFolderViewModel, List<ProductViewModel>>();
		private Dictionary<ProductInstanceIdentifier, ProductViewModel> _productViewModels;
		private Dictionary<string, MoreSizesProductModel> _productSizesList;
		/// <summary>
		/// Product ids of the poster category, loaded on first use; RefreshCartTotals counts these
		/// as posters.
		/// </summary>
		private ArrayList _posterList;

		private string _busyMessage;
		private bool _viewBusy;
		private bool _indeterminateProgress;
		private int _progressValue;

		private readonly object _actionHandledLock = new object();
		private bool _actionHandled;
		/// <summary>
		/// Once set, HandleAction does not offer the upsell again, so the next Continue goes on to
		/// the next screen.
		/// </summary>
		private bool _processingMountedPanelUpsell;
		private bool _mountedPanelUpsellOpen;
		private MountedPanelUpsellViewModel _mountedPanelUpsellVM;
		private ProductSelectionList _mountedPanelUpsellProductList = new ProductSelectionList();
		private string[] _enabledPanelDestinations;
		private bool _isDIYProduct;
		private bool _startingOver;

		private PricingHelper _pricingHelper;
		private VideoFrameHelper _videoFrameHelper;
		private SelectionFolderViewModel _currentlySelectedFolder;
		private ImageDataViewModel _currentlySelectedItem;
		private ProductViewModel _currentlySelectedProduct;
		private bool _sizesTrayOpen;
		private bool _editsTrayOpen;

		/// <summary>
		/// The MIKE object comes from the task's session and is null without one;
		/// CreateProductForSource then returns null, so no prints are made.
		/// </summary>
		public PrintsAndEnlargementsExController(Navigator navigator)
			: base(navigator)
		{
			ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
			_mike = session == null ? null : session.GetBusinessObject("mike") as MIKE;
			// The key must be present and non-null, otherwise the default "unknown" stays.
			if (State.Contains("application-name") && State["application-name"] != null)
			{
				_applicationName = State["application-name"].ToString();
			}

			// The collections are created once and later only cleared, so views bound to them keep
			// the same instances.
			Folders = new ObservableCollection<SelectionFolderViewModel>();
			CurrentFolderContents = new ObservableCollection<object>();
			ProductsInOrder = new ObservableCollection<ProductViewModel>();
			SizesPanelItems = new ObservableCollection<SizesPanelItemViewModel>();
			FolderContentsCache = new ImageWindowCache();

			// Both commands can always run; the upsell's own state decides what they do.
			NoThanksMountedPanelUpsellCommand = new RpDelegateCommand(NoThanksMountedPanelUpsell, o => true);
			AddToCartMountedPanelUpsellCommand = new RpDelegateCommand(AddToCartMountedPanelUpsell, o => true);
		}

		#region Events

		public event WpfKpkFormBase.ShowMessageBoxHandler ShowMessageBox;
		public event ShowMessageImageBoxHandler ShowMessageImageBox;
		public event EventHandler ScrollSelectedFolderContentItemIntoView;
		public event FoldersFoundHandler NumFoldersFound;
		public event ShowDoublePrintsDialogHandler ShowDoublePrintsDialog;
		public event ShowTrayDeleteConfirmationHandler ShowDeleteConfirmationDialog;
		public event ScrollTrayItemIntoViewHandler ScrollTrayItemIntoView;
		public event EventHandler NewFoldersCache;
		public event WpfKpkFormBase.ShowHelpWindowHandler ShowHelpWindow;

		#endregion

		#region Task settings

		/// <summary>The media type of the task's prints (State "media-type")</summary>
		public string MediaType { get; protected set; }

		/// <summary>
		/// Null becomes an empty string, so comparisons never have to deal with null.
		/// </summary>
		protected string MediaTypeValue
		{
			get { return (MediaType ?? string.Empty).ToLowerInvariant(); }
		}

		/// <summary>The product categories whose sizes the screen offers, comma separated</summary>
		public string Categories { get; protected set; }

		/// <summary>The workflow's information text; none for prints and enlargements</summary>
		public virtual string WorkflowInformationText
		{
			get { return string.Empty; }
		}

		protected virtual void InitializeMediaType()
		{
			// A missing or non-string value gives an empty media type.
			MediaType = State["media-type"] as string ?? string.Empty;
		}

		protected virtual void InitializeCategories()
		{
			// A missing or empty "categories" value falls back to the standard print products.
			Categories = State["categories"] as string;
			if (string.IsNullOrEmpty(Categories))
			{
				Categories = Category.StandardPrintProducts;
			}
		}

		/// <summary>Videos are shown (and extracted from) when the task's input file types name them</summary>
		protected bool IncludeVideoSource
		{
			get
			{
				// The match ignores case and finds the word anywhere, so "jpg,Video" includes
				// videos.
				string fileTypes = State["input-file-types"] as string;
				return fileTypes != null && fileTypes.IndexOf("video", StringComparison.OrdinalIgnoreCase) >= 0;
			}
		}

		/// <summary>A picture is always shown, a video only when the task takes videos</summary>
		protected bool IncludeSource(ISource source)
		{
			// A null source is never shown.
			return source != null && (!(source is VideoSource) || IncludeVideoSource);
		}

		/// <summary>The most copies of a print (State "maximum-print-count", else PrintsAndEnlargementsValues MaxPrintCount; 999 when not set)</summary>
		public int MaximumPrintCount
		{
			get { return LimitSetting("maximum-print-count", "MaxPrintCount"); }
		}

		/// <summary>The most copies of a poster (State "maximum-wide-print-count", else MaxWidePrintCount; 999 when not set)</summary>
		public int MaximumWidePrintCount
		{
			get { return LimitSetting("maximum-wide-print-count", "MaxWidePrintCount"); }
		}

		/// <summary>
		/// The limit comes from State first, then from config. For example, State "12" gives 12.
		/// State "abc" falls back to config. A config value of 0, and any other value below 1,
		/// gives 999.
		/// </summary>
		private int LimitSetting(string stateKey, string cfgName)
		{
			int limit;
			// Convert.ToString lets a non-string State value such as the integer 5 parse as well.
			if (!(State.Contains(stateKey) && int.TryParse(Convert.ToString(State[stateKey]), out limit)))
			{
				limit = Cfg.GetInt(PnE_SETTINGS_PATH, cfgName, 0);
			}
			return limit > 0 ? limit : 999;
		}

		public bool ShowPanoramicThumbnails
		{
			get { return Cfg.GetBool(PnE_SETTINGS_PATH, "ShowPanoramicThumbnails", false); }
		}

		public bool DefaultIconSizeIsLarge
		{
			get { return Cfg.GetBool(PnE_SETTINGS_PATH, "DefaultIconSizeIsLarge", false); }
		}

		public bool FolderContentsStartAtBottom
		{
			// Any nonzero DefaultThumbnailListStart means the list starts at the bottom.
			get { return Cfg.GetInt(PnE_SETTINGS_PATH, "DefaultThumbnailListStart", 0) != 0; }
		}

		public bool CurrentDeviceIdentifierIsNullOrEmpty
		{
			get { return string.IsNullOrEmpty(SessionState["current-capture-device"] as string); }
		}

		/// <summary>The pricing helper of the customer's session</summary>
		public PricingHelper MyPricingHelper
		{
			get
			{
				// Looked up once per controller; a new PricingHelper is used when the session
				// holds none.
				if (_pricingHelper == null)
				{
					ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
					_pricingHelper = session.GetBusinessObject("pricing-helper") as PricingHelper ?? new PricingHelper();
				}
				return _pricingHelper;
			}
		}

		/// <summary>The sizes the pictures may be ordered in (the products of Categories), by product id</summary>
		public Dictionary<string, MoreSizesProductModel> ProductSizesList
		{
			get
			{
				// Built on first read. EnteringForm sets the field to null, so the categories of
				// each entry are applied again.
				if (_productSizesList == null)
				{
					SetupProductList();
				}
				return _productSizesList;
			}
		}

		protected virtual void SetupProductList()
		{
			// Each comma separated category is trimmed, so "a, b" gives "a" and "b".
			string[] categories = (Categories ?? Category.StandardPrintProducts).Split(',').Select(c => c.Trim()).ToArray();
			// A null product list is treated as empty, which leaves no sizes and a null
			// DefaultProductID.
			ProductSelectionList products = ProductSupportMgr.Mgr.GetProducts(categories, null, null, null, 0, null, new Hashtable(), null, true)
				?? new ProductSelectionList();

			Dictionary<string, MoreSizesProductModel> sizes = new Dictionary<string, MoreSizesProductModel>();
			foreach (ProductSelectionItem item in products)
			{
				// The first item with a given product id wins; later destinations or service
				// levels for the same id are dropped.
				if (!sizes.ContainsKey(item.ProductID))
				{
					sizes.Add(item.ProductID, new MoreSizesProductModel
					{
						ProductTextKey = item.ProductID,
						Destination = item.Destination,
						ServiceLevel = item.ServiceLevel,
						IsPoster = PosterList.Contains(item.ProductID)
					});
				}
			}
			// The field is assigned before the change is raised, so handlers that read
			// ProductSizesList do not build the list again.
			_productSizesList = sizes;
			RaisePropertyChanged("ProductSizesList");
		}

		private ArrayList PosterList
		{
			get
			{
				// EnteringForm does not reset this list, unlike the sizes.
				if (_posterList == null)
				{
					_posterList = new ArrayList();
					ProductSelectionList posters = ProductSupportMgr.Mgr.GetProducts(new string[] { POSTER_CATEGORY },
						null, null, null, 0, null, new Hashtable(), null, true);
					if (posters != null)
					{
						foreach (ProductSelectionItem item in posters)
						{
							_posterList.Add(item.ProductID);
						}
					}
				}
				return _posterList;
			}
		}

		/// <summary>The size a picture is first offered in: State "default-product" when offered, else the first size</summary>
		public string DefaultProductID
		{
			get
			{
				// The State value is used only when it is one of the offered sizes; otherwise the
				// first key is used, which is null when there are no sizes.
				string defaultProduct = State["default-product"] as string;
				if (!string.IsNullOrEmpty(defaultProduct) && ProductSizesList.ContainsKey(defaultProduct))
				{
					return defaultProduct;
				}
				return ProductSizesList.Keys.FirstOrDefault();
			}
		}

		#endregion

		#region Entering and leaving

		/// <summary>
		/// The screen shows: the task's media type, sizes and the folders of the session's pictures, grouped by the
		/// capture device's first grouping (one folder of all the pictures when it groups none)
		/// </summary>
		public void EnteringForm(ViewSettings viewSettings)
		{
			// Per-entry flags are cleared, so a new Continue is handled and the price band notice
			// can show again.
			_actionHandled = false;
			_startingOver = false;
			_analytics = AnalyticsHelper.GetAnalytics(State);
			InitializeMediaType();
			InitializeCategories();
			// Forces ProductSizesList to be built again from the categories just read.
			_productSizesList = null;

			// The busy overlay stays until ShowGroupFolders clears it or, when folders already
			// exist, until the else branch below.
			IndeterminateProgress = true;
			BusyMessage = MediaSupport.Instance.GetTextString("Dialog.PleaseWait");
			ViewBusy = true;

			// The groupers are rebuilt on each entry, one for each usable group algorithm of the
			// device.
			_isGroupers = new List<IInputSourceGroup>();
			string collectionName = SessionState["current-input-source-collection"] as string;
			// There is no collection when the session names none or there is no MIKE.
			IInputSourceCollection collection = string.IsNullOrEmpty(collectionName) || _mike == null
				? null : _mike.GetInputSourceCollection(collectionName);
			string deviceID = SessionState["current-capture-device"] as string;
			IFileCaptureDevice2 device = string.IsNullOrEmpty(deviceID)
				? null : Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(deviceID) as IFileCaptureDevice2;
			// Without both a device and a collection no groupers exist, and BeginGrouping falls
			// back to AllPictures.
			if (device != null && collection != null)
			{
				for (int i = 0; i < device.NumUsableGroupAlgs; i++)
				{
					_isGroupers.Add(new InputSourceGroup(collection, device.GetUsableGroupAlg(i)));
				}
			}

			// When folders are already shown (coming back to the screen), they are kept and only
			// the count is raised again.
			if (Folders.Count == 0)
			{
				BeginGrouping(collection);
			}
			else
			{
				ViewBusy = false;
				RaiseFoldersFound();
			}
		}

		/// <summary>Shows the grouping asked for, making its folders the first time</summary>
		public void ViewChangeRequested(Grouping grouping)
		{
			// The enum value is used directly as the grouping index.
			_activeGroupIndex = (int)grouping;
			string collectionName = SessionState["current-input-source-collection"] as string;
			BeginGrouping(string.IsNullOrEmpty(collectionName) || _mike == null ? null : _mike.GetInputSourceCollection(collectionName));
		}

		private void BeginGrouping(IInputSourceCollection collection)
		{
			// An index out of range is moved to a valid one. With two groupers an index of 5
			// becomes 0; with no groupers it becomes AllPictures.
			if (_activeGroupIndex >= _isGroupers.Count && _activeGroupIndex != (int)Grouping.AllPictures)
			{
				_activeGroupIndex = _isGroupers.Count > 0 ? 0 : (int)Grouping.AllPictures;
			}
			if (!_groupDictionary.ContainsKey(_activeGroupIndex))
			{
				_groupDictionary[_activeGroupIndex] = new List<SelectionFolderViewModel>();
			}
			// A grouping that was built before is shown from the cache without running again.
			if (_groupDictionary[_activeGroupIndex].Count > 0)
			{
				ShowGroupFolders();
				return;
			}

			if (_activeGroupIndex < _isGroupers.Count)
			{
				_isGrouper = _isGroupers[_activeGroupIndex];
				// The subscription is made before GroupInputSources, which reports its result
				// through the event. When the call returns false, the handler is removed and an
				// empty grouping is shown so the busy state ends.
				_isGrouper.InputSourceGroupEvent += isGrouper_InputSourceGroupEvent;
				IndeterminateProgress = false;
				if (!_isGrouper.GroupInputSources())
				{
					_isGrouper.InputSourceGroupEvent -= isGrouper_InputSourceGroupEvent;
					CreateFolderGroupEntry(null);
				}
			}
			else
			{
				if (collection != null)
				{
					// The AllPictures folders are made only when there is a collection;
					// ShowGroupFolders runs in both cases.
					CreateGroupFolderModelsForScanner(null);
				}
				ShowGroupFolders();
			}
		}

		/// <summary>The grouping is done: a folder for each of its groups that holds pictures</summary>
		private void CreateFolderGroupEntry(IInputSourceGroupInfo rootGroup)
		{
			// A null root still leads to ShowGroupFolders, so the busy overlay is cleared even
			// when nothing was grouped.
			if (rootGroup != null)
			{
				CreateGroupFolderModels(rootGroup, _isGrouper);
			}
			ShowGroupFolders();
		}

		private void ShowGroupFolders()
		{
			// Folders is refilled in place, so existing bindings see the new grouping.
			Folders.Clear();
			foreach (SelectionFolderViewModel folder in _groupDictionary[_activeGroupIndex])
			{
				Folders.Add(folder);
			}
			ViewBusy = false;
			// Progress goes back to indeterminate for the next busy period.
			IndeterminateProgress = true;
			NewFoldersCache?.Invoke(this, EventArgs.Empty);
			RaiseFoldersFound();
		}

		private void RaiseFoldersFound()
		{
			// Passes the folder count and whether anything is ordered yet.
			NumFoldersFound?.Invoke(Folders.Count, ProductsInOrder.Count > 0);
		}

		/// <summary>The customer starts over: no price band notice on the way out</summary>
		public void SetStartingOver()
		{
			_startingOver = true;
		}

		/// <summary>The media went: the pictures of it are gone, so are the screen's folders</summary>
		public void MediaWasRemoved()
		{
			ClearOutEverything(false);
		}

		/// <summary>The media is back: its folders again</summary>
		public void MediaRemovedRetry()
		{
			ClearOutEverything(false);
			EnteringForm(null);
		}

		/// <summary>Another source of pictures: back to the source selection (previous), else "newSource"</summary>
		public void DoNewSource(bool doingPrevious = false)
		{
			SetPNEChangeInputFlag();
			Navigate(doingPrevious ? "previous" : "newSource");
		}

		public void ClearOutEverything(bool disposing)
		{
			// The handler is removed so grouping results no longer reach this controller after it
			// is cleared.
			if (_isGrouper != null)
			{
				_isGrouper.InputSourceGroupEvent -= isGrouper_InputSourceGroupEvent;
				_isGrouper = null;
			}
			if (_videoFrameHelper != null)
			{
				_videoFrameHelper.Cleanup();
			}
			// Clearing both caches means the next entry groups again and makes new prints for
			// every folder.
			_groupDictionary.Clear();
			_folderContentHelpers.Clear();
			Folders.Clear();
			CurrentFolderContents.Clear();
			SizesPanelItems.Clear();
			FolderContentsCache = new ImageWindowCache();
			_currentlySelectedFolder = null;
			_currentlySelectedItem = null;
			_currentlySelectedProduct = null;
		}

		public StringBuilder DirListing()
		{
			StringBuilder listing = new StringBuilder();
			foreach (SelectionFolderViewModel folder in Folders)
			{
				// One line per folder, such as "Camera: 24".
				listing.AppendFormat("{0}: {1}", folder.FolderName, folder.FolderContentsCount).AppendLine();
			}
			return listing;
		}

		#endregion

		#region Folders and their pictures

		/// <summary>The folders of the grouping shown</summary>
		public ObservableCollection<SelectionFolderViewModel> Folders { get; private set; }

		/// <summary>The tiles of the folder open: its pictures as prints (and its videos)</summary>
		public ObservableCollection<object> CurrentFolderContents { get; private set; }

		protected ImageWindowCache FolderContentsCache { get; private set; }

		public SelectionFolderViewModel CurrentlySelectedFolder
		{
			get { return _currentlySelectedFolder; }
			private set { _currentlySelectedFolder = value; RaisePropertyChanged("CurrentlySelectedFolder"); }
		}

		public ImageDataViewModel CurrentlySelectedItem
		{
			get { return _currentlySelectedItem; }
			set
			{
				_currentlySelectedItem = value;
				RaisePropertyChanged("CurrentlySelectedItem");
				// Only a print tile changes the selected product; selecting a video tile leaves
				// the previous print selected.
				ProductViewModel product = value as ProductViewModel;
				if (product != null)
				{
					CurrentlySelectedProduct = product;
				}
			}
		}

		/// <summary>The print selected (its sizes panel shows its picture's sizes)</summary>
		public ProductViewModel CurrentlySelectedProduct
		{
			get { return _currentlySelectedProduct; }
			set
			{
				// The sizes panel is rebuilt on every set, even when the value is the same.
				_currentlySelectedProduct = value;
				RaisePropertyChanged("CurrentlySelectedProduct");
				RefreshSizesPanel();
			}
		}

		/// <summary>
		/// Opens the folder: each picture a print of the default size (quantity 0 until chosen), each video its tile
		/// </summary>
		public void FolderSelected(SelectionFolderViewModel folder)
		{
			if (folder == null)
			{
				return;
			}
			CurrentlySelectedFolder = folder;

			List<ProductViewModel> folderProducts;
			// A folder's prints are made only the first time it opens; later openings reuse them,
			// so their quantities persist.
			if (!_folderContentHelpers.TryGetValue(folder, out folderProducts))
			{
				folderProducts = new List<ProductViewModel>();
				_folderContentHelpers[folder] = folderProducts;
			}

			List<object> contents = new List<object>();
			if (folderProducts.Count > 0)
			{
				// the cached prints in the folder's order, with the folder's video tiles in their places
				int next = 0;
				// This merges the cached prints back into the folder's source order. For sources
				// [A, V, B] and cached prints [A 4x6, A 5x7, B 4x6], A takes both of its prints, V
				// gets a fresh video tile, and B takes its print.
				foreach (IInputSource inputSource in folder.InputSourceList ?? new IInputSource[0])
				{
					if (inputSource.Source is VideoSource && IncludeSource(inputSource.Source))
					{
						// Video tiles are not cached and are made again on each opening.
						IProductInstance video = CreateProductForSource(inputSource, DefaultProductID);
						if (video != null)
						{
							AppendViewModelForVideoSource(video, contents);
						}
						continue;
					}
					// This takes the run of consecutive cached prints whose first item is this
					// source, so extra sizes inserted after a print stay next to it.
					while (next < folderProducts.Count && folderProducts[next].ProductInstance != null
						&& folderProducts[next].ProductInstance.NumberOfItemsInProduct > 0
						&& folderProducts[next].ProductInstance[0].InputSource == inputSource)
					{
						contents.Add(folderProducts[next++]);
					}
				}
				// Cached prints that matched no source in order, such as frames extracted from a
				// video and appended at the end, go last.
				contents.AddRange(folderProducts.Skip(next).Cast<object>());
			}
			else
			{
				foreach (IInputSource inputSource in folder.InputSourceList ?? new IInputSource[0])
				{
					// Videos the task does not take, and null sources, are skipped.
					if (!IncludeSource(inputSource.Source))
					{
						continue;
					}
					IProductInstance product = CreateProductForSource(inputSource, DefaultProductID);
					if (product == null)
					{
						continue;
					}
					if (inputSource.Source is VideoSource)
					{
						AppendViewModelForVideoSource(product, contents);
					}
					else
					{
						AppendViewModelForProduct(product, contents);
						// The print tile just appended is recorded in the folder's cache; video
						// tiles are not recorded.
						folderProducts.Add((ProductViewModel)contents[contents.Count - 1]);
					}
				}
			}

			CurrentFolderContents.Clear();
			// A new window cache is filled in tile order, so cache positions match
			// CurrentFolderContents indexes.
			FolderContentsCache = new ImageWindowCache();
			foreach (object item in contents)
			{
				CurrentFolderContents.Add(item);
				// Every tile is cast to ImageDataViewModel; any other kind of item would throw
				// here.
				FolderContentsCache.InsertImage((ImageDataViewModel)item, FolderContentsCache.Images.Count);
			}
		}

		/// <summary>Back to the folders from a folder's pictures</summary>
		public void BackToFoldersRequested()
		{
			// The folder's cached prints are kept, so reopening it shows the same quantities.
			CurrentlySelectedFolder = null;
			CurrentFolderContents.Clear();
			FolderContentsCache = new ImageWindowCache();
			SizesTrayOpen = false;
		}

		/// <summary>A tap on a tile: a print is selected, and chosen (one copy) when not yet ordered; a video opens for extraction</summary>
		public void FolderContentItemSelected(ImageDataViewModel item)
		{
			CurrentlySelectedItem = item;
			ProductViewModel product = item as ProductViewModel;
			// The first tap orders one copy; later taps only select the print.
			if (product != null && product.Quantity == 0)
			{
				IncrementQuantity(product);
			}
			SelectionVideoViewModel video = item as SelectionVideoViewModel;
			if (video != null)
			{
				// Tapping a video makes it the source for VideoExtractFrame.
				VideoFrameExtractionHelper.CurrentVideoSource = video.InputSource.Source as IVideoSource;
			}
		}

		/// <summary>A product of the picture in the size, made for the task (not yet in the order)</summary>
		private IProductInstance CreateProductForSource(IInputSource inputSource, string productID)
		{
			MoreSizesProductModel size;
			// Returns null when there is no MIKE or no product id, or when the id is not among the
			// offered sizes.
			if (_mike == null || productID == null || !ProductSizesList.TryGetValue(productID, out size))
			{
				return null;
			}
			IProductInstance product = _mike.CreateProduct(productID, size.Destination, MediaType, _applicationName, size.ServiceLevel);
			// The item uses the same source and destination as its product.
			IProductItem item = _mike.CreateItem((IProductItem)null, inputSource, productID, size.Destination, _applicationName);
			product.AddProductItem(item);
			// A quantity of 0 means the print is not in the order; IncrementQuantity adds it to
			// MIKE at the first copy.
			product.Quantity = 0;
			return product;
		}

		public void SetFirstImage(ThumbnailCacheType cacheType, int firstImageIndex)
		{
			if (cacheType == ThumbnailCacheType.FolderContents)
			{
				// Only the folder contents cache is handled here; other cache types are ignored.
				FolderContentsCache.FirstImage = firstImageIndex;
			}
		}

		public void SetScrollModeWindowSize(ThumbnailCacheType cacheType, int numThumbsVisible, int firstImageIndex)
		{
			if (cacheType == ThumbnailCacheType.FolderContents)
			{
				FolderContentsCache.WindowSize = numThumbsVisible;
				FolderContentsCache.FirstImage = firstImageIndex;
			}
		}

		public uint DesiredContentThumbnailResolution { get; set; }

		#endregion

		#region Quantities, sizes and the order

		/// <summary>The prints ordered (quantity above 0)</summary>
		public ObservableCollection<ProductViewModel> ProductsInOrder { get; private set; }

		/// <summary>The sizes of the picture selected, each with its print in that size when ordered</summary>
		public ObservableCollection<SizesPanelItemViewModel> SizesPanelItems { get; private set; }

		/// <summary>The order holds as many prints (posters) as the limit allows</summary>
		public bool PrintLimitReached { get; private set; }

		public void IncrementQuantity(ProductViewModel product)
		{
			// Nothing happens once the print is at its own maximum or the order has reached its
			// print limit.
			if (product == null || product.ProductInstance == null || product.Quantity >= product.MaxQuantity || PrintLimitReached)
			{
				return;
			}
			if (product.Quantity == 0)
			{
				// The media surface restriction is checked only for the first copy and can refuse
				// it.
				if (ShouldSkipDueToMediaSurfaceRestriction(product.ProductInstance.ProductID))
				{
					return;
				}
				// The product enters MIKE's order only when its quantity goes from 0 to 1.
				_mike.AddProduct(product.ProductInstance);
			}
			product.Quantity++;
			// When the print is in no folder cache, the folder's selected count is left unchanged.
			ModifyProductsInOrderForProduct(product, FolderProductsOf(product), false);
			RefreshCartTotals();
			// Checked after the totals, so the new PrintLimitReached is seen. With
			// MaxOrderPrintCount 10, the copy that brings prints to 10 sets the flag, shows the
			// message and blocks further increments.
			CheckPrintLimits();
		}

		public void DecrementQuantity(ProductViewModel product)
		{
			if (product == null || product.Quantity <= 0)
			{
				return;
			}
			product.Quantity--;
			// Going from 1 to 0 removes the print from MIKE and from the tray. The totals are
			// recounted, which can clear PrintLimitReached again.
			if (product.Quantity == 0)
			{
				_mike.RemoveProduct(product.ProductInstance);
				ModifyProductsInOrderForProduct(product, FolderProductsOf(product), true);
			}
			RefreshCartTotals();
		}

		/// <summary>One more of the picture in the size: its print in that size is made (next to it) the first time</summary>
		public void IncrementQuantity(SizesPanelItemViewModel size)
		{
			if (size == null)
			{
				return;
			}
			// The print in this size is made on first use. AddPrintInSize returns null when there
			// is no selected print or the size is not offered, and IncrementQuantity ignores null.
			if (size.Product == null)
			{
				size.Product = AddPrintInSize(size.ProductID);
			}
			IncrementQuantity(size.Product);
			size.RefreshQuantity();
		}

		public void DecrementQuantity(SizesPanelItemViewModel size)
		{
			if (size != null)
			{
				DecrementQuantity(size.Product);
				size.RefreshQuantity();
			}
		}

		public void DeleteProduct(ProductViewModel product)
		{
			if (product == null || product.Quantity == 0)
			{
				return;
			}
			// Removes all copies at once instead of one.
			product.Quantity = 0;
			_mike.RemoveProduct(product.ProductInstance);
			ModifyProductsInOrderForProduct(product, FolderProductsOf(product), true);
			// The sizes panel is rebuilt so it shows the removed print as no longer ordered.
			RefreshSizesPanel();
			RefreshCartTotals();
		}

		public void DeleteProduct(SizesPanelItemViewModel size)
		{
			if (size != null)
			{
				DeleteProduct(size.Product);
				size.RefreshQuantity();
			}
		}

		/// <summary>The tray's delete: asked first unless SkipDeleteConfirmation</summary>
		public void DeleteFromTray(ProductViewModel productToRemove)
		{
			// When no handler is subscribed, the print is deleted without asking.
			if (SkipDeleteConfirmation || ShowDeleteConfirmationDialog == null)
			{
				DeleteProduct(productToRemove);
			}
			else
			{
				// The deletion runs only through the callback the dialog calls when the customer
				// confirms.
				ShowDeleteConfirmationDialog(() => DeleteProduct(productToRemove), productToRemove);
			}
		}

		public bool SkipDeleteConfirmation { get; set; }

		/// <summary>
		/// Returns -1 when the product is not in the sizes panel.
		/// </summary>
		public int SizesPanelItemsIndexOfProduct(ProductViewModel product)
		{
			for (int i = 0; i < SizesPanelItems.Count; i++)
			{
				if (SizesPanelItems[i].Product == product)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>Double prints: one more copy of each print ordered</summary>
		public void ProcessDoublePrints()
		{
			// The loop runs over a snapshot of the order. Prints already at MaxQuantity keep their
			// quantity, and the MIKE order is not changed because these prints are already in it.
			foreach (ProductViewModel product in ProductsInOrder.ToList())
			{
				if (product.Quantity < product.MaxQuantity)
				{
					product.Quantity++;
				}
			}
			RefreshCartTotals();
		}

		/// <summary>The print of the selected print's picture in another size, placed after it in the folder</summary>
		private ProductViewModel AddPrintInSize(string productID)
		{
			ProductViewModel selected = CurrentlySelectedProduct;
			if (selected == null || selected.ProductInstance == null || selected.ProductInstance.NumberOfItemsInProduct == 0)
			{
				return null;
			}
			IProductInstance product = CreateProductForSource(selected.ProductInstance[0].InputSource, productID);
			if (product == null)
			{
				return null;
			}
			// When the selected print is not shown, IndexOf returns -1 and the new print goes
			// first.
			int index = CurrentFolderContents.IndexOf(selected) + 1;
			List<ProductViewModel> folderProducts = FolderProductsOf(selected);
			if (folderProducts != null)
			{
				// In the folder's cache the new print is placed right after the selected one, so
				// FolderSelected keeps it next to its picture.
				folderProducts.Insert(Math.Max(0, folderProducts.IndexOf(selected) + 1), GetProductViewModelForInstance(product));
			}
			CurrentFolderContents.Insert(index, GetProductViewModelForInstance(product));
			if (FolderContentsCache != null)
			{
				FolderContentsCache.InsertImage(GetProductViewModelForInstance(product), index);
			}
			return GetProductViewModelForInstance(product);
		}

		private List<ProductViewModel> FolderProductsOf(ProductViewModel product)
		{
			// Searches every opened folder's cache; null when the print is in none.
			foreach (List<ProductViewModel> folderProducts in _folderContentHelpers.Values)
			{
				if (folderProducts.Contains(product))
				{
					return folderProducts;
				}
			}
			return null;
		}

		/// <summary>The order's prints follow the print's quantity (removing: it left the order)</summary>
		private void ModifyProductsInOrderForProduct(ProductViewModel product, List<ProductViewModel> folderProducts, bool removing)
		{
			lock (modifyLock)
			{
				if (removing || product.Quantity == 0)
				{
					ProductsInOrder.Remove(product);
				}
				else if (!ProductsInOrder.Contains(product))
				{
					ProductsInOrder.Add(product);
					ScrollTrayItemIntoView?.Invoke(product);
				}
			}
			if (folderProducts != null && CurrentlySelectedFolder != null)
			{
				// The count is the number of the folder's prints with a quantity above 0, set on
				// the folder that is currently selected.
				CurrentlySelectedFolder.ImagesSelectedCount = folderProducts.Count(p => p.Quantity > 0);
			}
		}

		private void RefreshSizesPanel()
		{
			// Cleared first, so the panel is empty when no print is selected.
			SizesPanelItems.Clear();
			ProductViewModel selected = CurrentlySelectedProduct;
			if (selected == null || selected.ProductInstance == null || selected.ProductInstance.NumberOfItemsInProduct == 0)
			{
				return;
			}
			IInputSource picture = selected.ProductInstance[0].InputSource;
			// A print that is in no folder cache is matched only against itself.
			List<ProductViewModel> folderProducts = FolderProductsOf(selected) ?? new List<ProductViewModel> { selected };
			foreach (MoreSizesProductModel size in ProductSizesList.Values)
			{
				SizesPanelItemViewModel item = new SizesPanelItemViewModel(size);
				// For each size, the panel item holds the print of the same picture with that
				// product id; it stays null until that size is first ordered.
				item.Product = folderProducts.FirstOrDefault(p => p.ProductInstance != null
					&& p.ProductInstance.ProductID == size.ProductTextKey
					&& p.ProductInstance.NumberOfItemsInProduct > 0
					&& p.ProductInstance[0].InputSource == picture);
				SizesPanelItems.Add(item);
			}
		}

		/// <summary>Counts the prints and posters ordered against the limits; the totals of the page follow</summary>
		protected virtual void RefreshCartTotals()
		{
			int prints = 0;
			int posters = 0;
			foreach (ProductViewModel product in ProductsInOrder)
			{
				// Copies are counted by quantity. Two prints at quantity 3 and a poster at
				// quantity 1 give 6 prints and 1 poster.
				if (PosterList.Contains(product.ProductInstance.ProductID))
				{
					posters += product.Quantity;
				}
				else
				{
					prints += product.Quantity;
				}
			}
			// When a limit is not configured it is int.MaxValue. A limit counts as reached on
			// equality, not only when it is passed.
			PrintLimitReached = prints >= Cfg.GetInt(PnE_SETTINGS_PATH, "MaxOrderPrintCount", int.MaxValue)
				|| posters >= Cfg.GetInt(PnE_SETTINGS_PATH, "MaxOrderWidePrintCount", int.MaxValue);
			RaisePropertyChanged("PrintLimitReached");
			RaisePropertyChanged("ProductsInOrder");
		}

		/// <summary>Tells the customer when the order reached its print limit</summary>
		private void CheckPrintLimits()
		{
			if (PrintLimitReached && ShowMessageBox != null)
			{
				MessageBoxModel model = new MessageBoxModel();
				model.ContentText = MediaSupport.Instance.GetTextString("PrintsAndEnlargements.PrintLimitReached");
				model.OkText = "Common.OK";
				ShowMessageBox(model);
			}
		}

		#endregion

		#region Edits

		public bool SizesTrayOpen
		{
			get { return _sizesTrayOpen; }
			set { _sizesTrayOpen = value; RaisePropertyChanged("SizesTrayOpen"); }
		}

		public bool EditsTrayOpen
		{
			get { return _editsTrayOpen; }
			set { _editsTrayOpen = value; RaisePropertyChanged("EditsTrayOpen"); }
		}

		/// <summary>Opens the edit panel on the print</summary>
		public void EditProduct(ProductViewModel product)
		{
			if (product == null)
			{
				return;
			}
			CurrentlySelectedItem = product;
			EditsTrayOpen = true;
			// Logged with the product id of the edited print.
			LogAnalyticsEditPanelOpened(product.ProductInstance.ProductID);
		}

		/// <summary>The edit panel moves to the next (previous) print of the order</summary>
		public void EditNextProduct(bool forward)
		{
			if (ProductsInOrder.Count == 0)
			{
				return;
			}
			// The index wraps around the order. With 3 prints, moving forward from index 2 gives
			// (2+1+3)%3 = 0, and moving back from 0 gives 2. A selection not in the order starts
			// at 0.
			int index = ProductsInOrder.IndexOf(CurrentlySelectedProduct);
			index = index < 0 ? 0 : (index + (forward ? 1 : -1) + ProductsInOrder.Count) % ProductsInOrder.Count;
			CurrentlySelectedItem = ProductsInOrder[index];
			ScrollTrayItemIntoView?.Invoke(ProductsInOrder[index]);
		}

		/// <summary>Tells why the print is marked: its picture is too small for the size</summary>
		public void ShowResolutionWarningInfoDialog(ProductViewModel product)
		{
			if (ShowMessageBox != null)
			{
				MessageBoxModel model = new MessageBoxModel();
				model.ContentText = MediaSupport.Instance.GetTextString("PrintsAndEnlargements.LowResolutionWarning");
				model.OkText = "Common.OK";
				ShowMessageBox(model);
			}
		}

		#endregion

		#region Video extraction

		public VideoFrameHelper VideoFrameExtractionHelper
		{
			get
			{
				// Made on first use; ClearOutEverything calls Cleanup on it.
				if (_videoFrameHelper == null)
				{
					_videoFrameHelper = new VideoFrameHelper();
				}
				return _videoFrameHelper;
			}
		}

		/// <summary>The frame shown becomes a picture of the session, a print of the default size in the folder</summary>
		public void VideoExtractFrame()
		{
			// Extracts from the video that FolderContentItemSelected set on the tap.
			ITemporaryFileImageSource frame = VideoFrameExtractionHelper.ExtractFrame();
			string collectionName = SessionState["current-input-source-collection"] as string;
			// Nothing happens without a frame, a MIKE object or a current collection.
			if (frame == null || _mike == null || string.IsNullOrEmpty(collectionName))
			{
				return;
			}
			IInputSource inputSource = _mike.AddSource(frame, collectionName, _applicationName);
			IProductInstance product = CreateProductForSource(inputSource, DefaultProductID);
			// The new print is added to the end of the open folder's cache; nothing is added when
			// no folder is open or the folder was never opened.
			List<ProductViewModel> folderProducts = CurrentlySelectedFolder == null ? null : FolderProductsOf(CurrentlySelectedFolder);
			if (product != null && folderProducts != null)
			{
				folderProducts.Add(GetProductViewModelForInstance(product));
				PneHelperAddedProduct(product, CurrentFolderContents.Count, true);
			}
		}

		private List<ProductViewModel> FolderProductsOf(SelectionFolderViewModel folder)
		{
			List<ProductViewModel> folderProducts;
			// Null when the folder was never opened.
			return _folderContentHelpers.TryGetValue(folder, out folderProducts) ? folderProducts : null;
		}

		#endregion

		#region Continue

		public RpDelegateCommand NoThanksMountedPanelUpsellCommand { get; private set; }

		public RpDelegateCommand AddToCartMountedPanelUpsellCommand { get; private set; }

		/// <summary>
		/// Continue: the price band notice (add more stays), then the mounted panel upsell when one fits a print of
		/// the order, then "continue"
		/// </summary>
		public override void HandleAction()
		{
			if (!PermissionToHandleAction)
			{
				return;
			}

			// Starting over skips the notice. Choosing AddMore clears _actionHandled, so Continue
			// can be pressed again.
			if (!_startingOver && CheckForPriceBandsNotification() == PriceBandNotificationAction.AddMore)
			{
				_actionHandled = false;
				return;
			}

			if (!_processingMountedPanelUpsell && MountedPanelUpsellAvailable)
			{
				IProductItem productItemForUpsell;
				IMultiPanelProductInstance panel = DeterminePanelProductToUpsell(out productItemForUpsell);
				if (panel != null)
				{
					// Set before the popup shows, so the Continue after its answer goes on instead
					// of offering again.
					_processingMountedPanelUpsell = true;
					MountedPanelUpsellViewModel upsell = new MountedPanelUpsellViewModel(panel, MyPricingHelper);
					// An item is added only when the panel has none, copying the edits of the
					// print it is offered for.
					if (productItemForUpsell != null && panel.NumberOfItemsInProduct == 0)
					{
						// the panel's picture with the edits of the print it is offered for
						panel.AddProductItem(_mike.CreateItem(productItemForUpsell, productItemForUpsell.InputSource,
							panel.ProductID, panel.ProductDestination, _applicationName));
					}
					ProductEdits edits = productItemForUpsell == null ? null : productItemForUpsell.ItemDataSupplier as ProductEdits;
					Roi roi = edits == null ? null : edits.RegionOfInterest;
					// A missing or invalid ROI keeps the default, which shows the whole picture.
					if (roi != null && ProductItemEditHelper.IsValidRoi(roi))
					{
						upsell.LayoutRoi = new System.Windows.Rect(roi.XLoc, roi.YLoc, roi.Width, roi.Height);
					}
					MountedPanelUpsell = upsell;
					DisplayMountedPanelUpsellPopup();
					// Navigation waits here for the customer's answer to the upsell.
					return;
				}
			}

			FinishHandleAction();
		}

		/// <summary>On to the next screen</summary>
		protected void FinishHandleAction()
		{
			Navigate("continue");
		}

		#endregion
	}
}
