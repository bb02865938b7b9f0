/*
 * Drives a WPF form for choosing photos and print sizes, and is one part of a partial class.
 * EnteringForm prepares each visit to the form. It shows a busy indicator and reads the default
 * thumbnail layout and starting point from configuration. It then picks the first view from the
 * type of the selected thumbnail, starts grouping and ticks the layout toggle that matches the
 * configured default. The constructor binds every command to a private handler and pulls the MIKE
 * business object from the task session. The 8-, 12- and 24-up handlers share _useLargeThumbnails,
 * _tnWidth and _tnRows and pass them to the view through the ScrollIntoView event. The large-view
 * popup's plus and minus buttons change the selected item's quantity, and their enabled state
 * comes from the print-limit flags.
 */
#region

using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using static Velneto.PM.WPF.Views.SelectionXL.FormPrintsAndEnlargementsXL;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Preview;
using Velneto.PM.WPF.CommonXL;
using Velneto.PM.WPF.Models;
using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input.Grouping;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ProductSupport;
using Microsoft.ApplicationBlocks.UIProcess;
using UserModeSettings = Velneto.RetailPlatform.Config.UserModeSettings;

#endregion

namespace Velneto.PM.WPF.Views.SelectionXL {
    public partial class
        FormPrintsAndEnlargementsXLController : KpkFormController, IController,
            INotifyPropertyChanged {
        /// <summary>
        /// Stays "unknown" unless the constructor finds a non-null "application-name" entry in
        /// State.
        /// </summary>
        private string _applicationName = "unknown";
        private const int MAX_EDIT_BUTTONS = 9;

        private const int MAX_PRODUCTS_PER_IMAGE =
            27;

        /// <summary>Indicates the data type of sources the media view has found</summary>
        protected string[] _sourceTypes = new[] { "Image" };

        private TnProductDataProvider _thumbnailProvider = null;

        // Model
        private BatchInformation _currentBatch;
        private LargeImageSetBatchInformation _largeImageSetBatch;
        private BatchConfigurationHelper _batchConfiguration;

        /// <summary>
        /// Set once in the constructor from the task session's "mike" object; the as-cast leaves it
        /// null if that object is missing or is another type.
        /// </summary>
        private MIKE _mike;
        private string _mediaTypeStateKey;
        private string _enlargementMediaType;
        private bool _allowVideoSources = false;
        private bool _audioSourceSupported = false;
        private bool _selectedProductMode = false;

        // View State
        private Brush _cropViewerShadingColor = new SolidColorBrush(Colors.Transparent);
        private bool _videoSourceSupported = false;
        private IEnumerable _currentFolderItems;
        private FORM_STATE_VIEWS _currentState;
        private FORM_STATE_VIEWS _priorState;

        protected LoggingHelper _logger;

        protected ColorEffectsPopupViewModel _colorEffectsPopupViewModel;
        protected MoreEditsPopupViewModel _moreEditsPopupViewModel;
        protected QuantitySelectorViewModel _quantitySelectorViewModel;
        private bool _moreEditsPopupInitialized;

        #region Overridden methods

        public event RotateCropBoxHandler RotateCropBox;

        public event ViewStateChangedHandler ShowViewStateChanged;

        public event ShowMessageBoxHandler ShowMessageBox;

        /// <summary>
        /// Each Show*images method raises this with true, the current thumbnail width and the row
        /// count, so the view can recompute its scroll position for the new layout.
        /// </summary>
        public event ScrollIntoViewHandler ScrollIntoView;

        public event ScrollAddedItemIntoViewHandler ScrollAddedItemIntoView;

        /// <summary>
        /// Raised after the thumbnail layout event on every 8-, 12- or 24-up change, so the folder
        /// list scrolls to match the new design.
        /// </summary>
        public event ScrollFoldersIntoViewHandler ScrollFoldersIntoView;

        public event RefreshThumbnailHandler RefreshThumbnails;

        public event LayoutDesignChangedHandler LayoutDesignChanged;

        public event NoImagesFoundHandler NoImagesFound;

        #region Listeners for Overrides

        /// <summary>
        /// Runs each time the form is entered, in a fixed order. Busy state and configuration come
        /// first, then grouping data and the initial view. The product list and quantity data
        /// follow, and grouping starts last, after StateView is set. The thumbnail layout toggles
        /// and the analytics object are set at the end.
        /// </summary>
        public void EnteringForm()
        {
            // Clears the flag on every entry so a value from an earlier visit does not carry over.
            _actionHandled = false;

            // The busy overlay uses an indeterminate progress bar and the localized please-wait
            // text; ViewBusy is turned off again once the view, product list and quantity data are
            // ready.
            IndeterminateProgress = true;
            BusyMessage = MediaSupport.Instance.GetTextString("Dialog.PleaseWait");
            ViewBusy = true;
            MediaRemoved = false;
            InitFromStateData();
            ActiveUpsellHelper.Instance.startMonitoring(base.State);

            // Both settings are stored as ints under PnE_SETTINGS_PATH and cast straight to their
            // enums; a missing key yields 0.
            _defaultThumbnailView =
                (DefaultViewType)Cfg.GetInt(
                    PnE_SETTINGS_PATH, DEFAULT_VIEW_KEY, 0);
            _defaultThumbnailsStartingPoint =
                (StartingPointType)Cfg.GetInt(
                    PnE_SETTINGS_PATH, DEFAULT_STARTING_POINT_KEY, 0);
            GetSourceCountAndGroupers();

            InitGroupTabCollection();

            // When the edit control set changes, the user must not be in the middle of
            // doing a text edit
            EditButtonSources = null;
            SelectedIndexChanged = false;

            AddProductsFromVideoExtraction();

            CleanUpAfterTextEdit();

            // The selection decides the first view. A product opens its edit controls, a video
            // opens frame extraction, and anything else, including no selection, opens the folder
            // view.
            TnItem item = SelectedThumbNailItem;
            if (item != null && item.ThumbNailType == TnType.Product)
            {
                SelectedThumbNailProduct.RefreshImage();

                this.StateView = FORM_STATE_VIEWS.ProductEditsView;

                InitEditButtonControls();

                RaisePropertyChanged("SelectedThumbNailProduct");
                // A product with creative gets a transparent crop shading. Any other product gets
                // the brush that ColorKeyToBrushConverter returns for the "PandE.Background" key,
                // cast to SolidColorBrush.
                if (SelectedThumbNailProduct.ProductItemHasCreative)
                {
                    CropViewerShadingColor =
                        new SolidColorBrush(Colors.Transparent);
                }
                else
                {
                    ColorKeyToBrushConverter converter =
                        new ColorKeyToBrushConverter();
                    CropViewerShadingColor =
                        (SolidColorBrush)converter.Convert(
                            "PandE.Background",
                            typeof (string), null, CultureInfo.InvariantCulture);
                }
            }
            else if (item != null && item.ThumbNailType == TnType.Video)
            {
                SelectedThumbNailVideo.RefreshVideoImages();

                StateView = FORM_STATE_VIEWS.VideoExtractionView;

                RaisePropertyChanged("SelectedThumbNailVideo");
            }
            else StateView = FORM_STATE_VIEWS.FolderView;


            SetupProductList();
            InitQuantitySelectorData();

            ViewBusy = false;

            // only do this after setting the StateView property so FolderView scrollbars aren't messed up
            BeginGrouping(null);
            SubscribeToSubControllerEvents();
            #region Adding User Mode Settings Here

            // Replaces the field's initial value of true with the user-mode setting on every
            // entry.
            IsAutoIncrement = UserModeSettings.IsEnabled(
                "UM_PRINT_AND_ENLARGEMENTS_AUTO_INCREMENT");
            // Ticks exactly one of the three layout toggles and sets _currentLayoutDesign to
            // match. A configured value other than EightView or TwelveView, including an unknown
            // number, falls to the 24-up layout.
            switch (_defaultThumbnailView)
            {
                case DefaultViewType.EightView:
                    EightViewIsChecked = true;
                    TwelveViewIsChecked = TwentyFourViewIsChecked = false;
                    _currentLayoutDesign = RootLayoutDesignOptions.EightCropViewer;
                    break;
                case DefaultViewType.TwelveView:
                    TwelveViewIsChecked = true;
                    EightViewIsChecked = TwentyFourViewIsChecked = false;
                    _currentLayoutDesign = RootLayoutDesignOptions.TwelveCropViewer;
                    break;
                default:
                    TwentyFourViewIsChecked = true;
                    EightViewIsChecked = TwelveViewIsChecked = false;
                    _currentLayoutDesign = RootLayoutDesignOptions.TwentyFourCropViewer;
                    break;
            }

            #endregion

            // Fetched per entry from the current State, so analytics follow the task this form is
            // running in.
            _analytics = AnalyticsHelper.GetAnalytics(State);
        }

        /// <summary>
        /// Hands the current capture device to a new DeviceHelper and returns its listing text.
        /// </summary>
        public System.Text.StringBuilder DirListing()
        {
            DeviceHelper deviceHelper = new DeviceHelper();
            return deviceHelper.DirListing(_device);
        }

        #region EightUp VisibiltyChange from Collapsed to Visible

        /// <summary>
        /// Starts collapsed; LoopThumbnailSize shows it outside the folder view.
        /// </summary>
        private Visibility _eightUp = Visibility.Collapsed;

        public Visibility EightUpVisible
        {
            get { return _eightUp; }
            set
            {
                _eightUp = value;
                RaisePropertyChanged("EightUpVisible");
            }
        }

        #endregion

        /// <summary>
        /// In the folder view this only hides the EightUp element. In other views it shows the
        /// element and copies _useLargeThumbnails into LargeVersion on each item, so every
        /// thumbnail matches the current size. Items change only when Thumbnails is an IList, and
        /// each element is cast to TnItem.
        /// </summary>
        private void LoopThumbnailSize()
        {
            if (StateView == FORM_STATE_VIEWS.FolderView)
            {
                EightUpVisible = Visibility.Collapsed;
                return;
            }

            IList thumbs = Thumbnails as IList;
            EightUpVisible = Visibility.Visible;
            if (thumbs != null)
            {
                foreach (object d in thumbs)
                    ((TnItem)d).LargeVersion = _useLargeThumbnails;
            }
        }

        /// <summary>
        /// The command parameter is the pressed button's text: "8", "12" or "24" pick the matching
        /// layout after a log entry, and any other string does nothing.
        /// </summary>
        private void ChangeThumbnailSize(object o)
        {
            var buttonType = o as string;
            if (buttonType.Equals("8"))
            {
                _logger.LogInfo("Button Pressed : {0} ", "EightUp");
                Show8images();
            }
            else if (buttonType.Equals("12"))
            {
                _logger.LogInfo("Button Pressed : {0} ", "TwelveUp");
                Show12images();
            }
            else if (buttonType.Equals("24"))
            {
                _logger.LogInfo("Button Pressed : {0} ", "TwentyFourUp");
                Show24images();
            }
        }

        #region Change Thumbnail Size

        /// <summary>
        /// Backed by _tnElementSize and raises a change on every set, even when the size is
        /// unchanged.
        /// </summary>
        public Size TnScrollViewerArea
        {
            get => _tnElementSize;
            set
            {
                _tnElementSize = value;
                RaisePropertyChanged("TnScrollViewerArea");
            }
        }

        /// <summary>
        /// Fixed at 155 by 172, the same area the 12- and 24-up layouts use for small thumbnails.
        /// </summary>
        public Size TnFolderScrollViewerArea
        {
            get => new Size(155d, 172d);
        }

        /// <summary>
        /// These start at the 8-up values: one row of 240-wide thumbnails with large thumbnails on.
        /// _tnElementSize starts at 240 by 280, and Show8images writes 240 by 240 only when
        /// switching back from small thumbnails.
        /// </summary>
        private int _tnRows = 1;
        private double _tnWidth = 240;
        private Size _tnElementSize = new Size(240, 280);

        /// <summary>Form should indicate that 8-up view is about to be seen</summary>
        public void Show8images()
        {
            // 8-up is one row of large thumbnails. If the small ones were showing, it sets width
            // 240 and area 240 by 240 and resizes each item. For example, 24-up then 8-up changes
            // _tnRows from 2 to 1 and _tnWidth from 155 to 240.
            _tnRows = 1;
            // Runs only on a switch from small thumbnails, so pressing 8 again skips the per-item
            // loop and only resets the design and scroll position.
            if (!_useLargeThumbnails)
            {
                _useLargeThumbnails = true;
                _tnWidth = 240;
                TnScrollViewerArea = new Size(240, 240);
                LoopThumbnailSize();
            }

            RootLayoutDesign = RootLayoutDesignOptions.EightCropViewer;
            // because the design is changing, the scrollbars will also need to change
            ScrollIntoView(true, _tnWidth, _tnRows);
            ScrollFoldersIntoView();
        }

        /// <summary>Form should indicate that 12-up view is about to be seen</summary>
        public void Show12images()
        {
            // 12-up is one row of small 155-wide thumbnails.
            _tnRows = 1;
            // Switching between 12 and 24 leaves _useLargeThumbnails false, so only the row count,
            // design and scroll position change and the items are not resized.
            if (_useLargeThumbnails)
            {
                _useLargeThumbnails = false;
                _tnWidth = 155;
                TnScrollViewerArea = new Size(155, 172);
                LoopThumbnailSize();
            }

            RootLayoutDesign = RootLayoutDesignOptions.TwelveCropViewer;
            ScrollIntoView(true, _tnWidth, _tnRows);
            ScrollFoldersIntoView();
        }

        /// <summary>Form should indicate that 24-up view is about to be seen</summary>
        public void Show24images()
        {
            // 24-up uses the same small 155 by 172 thumbnails as 12-up but in two rows, so
            // ScrollIntoView receives 2 rows.
            _tnRows = 2;
            if (_useLargeThumbnails)
            {
                _useLargeThumbnails = false;
                _tnWidth = 155;
                TnScrollViewerArea = new Size(155, 172);
                LoopThumbnailSize();
            }

            RootLayoutDesign = RootLayoutDesignOptions.TwentyFourCropViewer;
            ScrollIntoView(true, _tnWidth, _tnRows);
            ScrollFoldersIntoView();
        }

        #endregion

        #region ViewToggle Images

        /// <summary>
        /// Each toggle setter returns early when the value is unchanged, so a binding is only told
        /// about real changes.
        /// </summary>
        public bool EightViewIsChecked
        {
            get => _eightViewIsChecked;
            set
            {
                if (_eightViewIsChecked == value)
                {
                    return;
                }

                _eightViewIsChecked = value;
                RaisePropertyChanged("EightViewIsChecked");
            }
        }

        /// <summary>
        /// Resource keys for the on and off images of each layout toggle button.
        /// </summary>
        public string CheckedImageKey_8 => "PrintsAndEnlargements.8_ON";
        public string UncheckedImageKey_8 => "PrintsAndEnlargements.8_OFF";

        public bool TwelveViewIsChecked
        {
            get { return _twelveViewIsChecked; }
            set
            {
                if (_twelveViewIsChecked == value)
                {
                    return;
                }

                _twelveViewIsChecked = value;
                RaisePropertyChanged("TwelveViewIsChecked");
            }
        }

        public string CheckedImageKey_12 => "PrintsAndEnlargements.12_ON";
        public string UncheckedImageKey_12 => "PrintsAndEnlargements.12_OFF";

        public bool TwentyFourViewIsChecked
        {
            get { return _twentyFourViewIsChecked; }
            set
            {
                if (_twentyFourViewIsChecked == value)
                {
                    return;
                }

                _twentyFourViewIsChecked = value;
                RaisePropertyChanged("TwentyFourViewIsChecked");
            }
        }

        public string CheckedImageKey_24 => "PrintsAndEnlargements.24_ON";
        public string UncheckedImageKey_24 => "PrintsAndEnlargements.24_OFF";

        public string ProductCheckedImageKey => "TN1ImageCellXL.SelectedIcon";

        #endregion

        /// <summary>
        /// A plain field wrapper with no change notification, unlike the other bound properties;
        /// EnteringForm sets it from the user-mode setting.
        /// </summary>
        public bool IsAutoIncrement
        {
            get => _isAutoIncrement;
            set => _isAutoIncrement = value;
        }

        #region LargeViewPopup

        /// <summary>
        /// Only flips the flag; the LargeViewPopupOpen setter does the refresh work.
        /// </summary>
        private void DisplayLargeViewPopup()
        {
            LargeViewPopupOpen =
                !LargeViewPopupOpen;
        }

        private bool _largeViewPopupOpen = false;

        /// <summary>
        /// Opening the popup refreshes the full product image and re-evaluates the plus and minus
        /// buttons and the quantity badge. Closing it switches the selected product back to its
        /// crop image. A change is raised on every set.
        /// </summary>
        public bool LargeViewPopupOpen
        {
            get => _largeViewPopupOpen;
            set
            {
                _largeViewPopupOpen = value;
                RaisePropertyChanged("LargeViewPopupOpen");
                if (value)
                {

                    if (SelectedThumbNailProduct != null)
                    {
                        SelectedThumbNailProduct.RefreshProductImage();
                    }

                    RaisePropertyChanged("PopupIncrementEnabled");
                    RaisePropertyChanged("PopupDecrementEnabled");
                    RaisePropertyChanged("ImageHasQuantity");
                }
                else
                {
                    if (SelectedThumbNailProduct != null)
                    {
                        SelectedThumbNailProduct.RefreshCropImage();
                    }
                }
            }
        }

        /// <summary>Tracks whether or not the mounted panels popup is open or closed</summary>
        private bool _mountedPanelUpsellOpen = false;

        /// <summary>
        /// Logs the direction and then, only while the popup is open, adds change to the selected
        /// item's quantity. A decrease is skipped at zero: at quantity 0, -1 does nothing, and at
        /// quantity 1, -1 leaves 0. A change of 0 logs nothing, and the log entry is written even
        /// when the popup is closed and nothing changes.
        /// </summary>
        private void ChangeImageQuantity(int change)
        {
            if (change > 0)
            {
                _logger.LogInfo("Button Pressed : {0} Repeating?: {1}.",
                    "IncrementLargeImageView", true);
            }
            else if (change < 0)
            {
                _logger.LogInfo("Button Pressed : {0} Repeating?: {1}.",
                    "DecrementLargeImageView", true);
            }

            if (SelectedThumbNailItem != null)
            {
                // An increase always passes this check; a decrease needs a positive quantity
                // first.
                if (change > 0 || SelectedThumbNailItem.Quantity > 0)
                {
                    if (LargeViewPopupOpen)
                    {
                        SelectedThumbNailItem.Quantity += change;
                        UpdateQuantitySelectorControl();

                        RaisePropertyChanged("PopupDecrementEnabled");
                        RaisePropertyChanged("PopupIncrementEnabled");
                        RaisePropertyChanged("ImageHasQuantity");
                    }
                }
            }
        }

        #region Properties for Large View image

        /// <summary>
        /// Enabled unless the limit for the product's kind is reached, and IsPoster from
        /// ProductSizesList decides the kind. With _printLimitReached true, a non-poster product is
        /// disabled while a poster stays enabled until _widePrintLimitReached. Any exception from
        /// the lookup is caught, logged with the product name and treated as disabled.
        /// </summary>
        public bool PopupIncrementEnabled
        {
            get
            {
                try
                {
                    if (SelectedThumbNailProduct == null)
                        return false;

                    //Simple case: The print limit is reached, and the product is a normal print (not an enlargement)
                    if (_printLimitReached && !ProductSizesList[
                            SelectedThumbNailProduct.ProductName].IsPoster)
                    {
                        return false;
                    }

                    //Other case: The wide(enlargement) print limit is reached, and the product is an enlargement
                    if (_widePrintLimitReached &&
                        ProductSizesList[SelectedThumbNailProduct.ProductName].IsPoster)
                    {
                        return false;
                    }

                    return true;
                }
                catch
                {
                    _logger.LogErr(
                        "{0} Is not included in the Product list.  ",
                        SelectedThumbNailProduct.ProductName);
                    return false;
                }
            }
        }

        /// <summary>
        /// Enabled only when a product is selected and its TnItem quantity is above zero.
        /// </summary>
        public bool PopupDecrementEnabled
        {
            get
            {
                if (SelectedThumbNailProduct == null)
                    return false;

                if (((TnItem)SelectedThumbNailProduct).Quantity > 0)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Zero when no product is selected.
        /// </summary>
        public int CurrentImageQuantity =>
            SelectedThumbNailProduct != null ? ((TnItem)SelectedThumbNailProduct).Quantity : 0;

        /// <summary>
        /// Reading this also raises a change for CurrentImageQuantity, so the shown number
        /// refreshes each time the badge's visibility is re-read. Hidden rather than Collapsed
        /// keeps the badge's layout space when the quantity is zero.
        /// </summary>
        public Visibility ImageHasQuantity
        {
            get
            {
                RaisePropertyChanged("CurrentImageQuantity");
                if (SelectedThumbNailItem != null &&
                    SelectedThumbNailItem.Quantity > 0)
                {
                    return Visibility.Visible;
                }

                return Visibility.Hidden;
            }
        }

        #endregion

        #region Commands

        /// <summary>Command for the left chevron on the large image view</summary>
        public DelegateCommand LargeImageViewChevronLeftCommand { get; set; }

        /// <summary>Command for the right chevron on the large image view</summary>
        public DelegateCommand LargeImageViewChevronRightCommand { get; set; }

        /// <summary>Command for the + button on the large image view</summary>
        public DelegateCommand IncrementImageCommand { get; set; }

        /// <summary>Command for the - button on the large image view</summary>
        public DelegateCommand DecrementImageCommand { get; set; }

        #endregion

        #region ChangeThumbnailSize Button

        public DelegateCommand ChangeThumbnailSizeCommand { get; set; }

        #endregion

        #endregion // LargeViewPopup
        #endregion

        #endregion

        #region Properties

        #region Form Initialization Data

        /// <summary>
        /// Filled elsewhere; starts empty so bindings never see null.
        /// </summary>
        private ObservableCollection<MoreSizesProductModel> _defaultProductMenuItems =
            new ObservableCollection<MoreSizesProductModel>();

        private string _currentProductSize = "";
        private string _currentDefaultProductSize = "";

        // stores the intial data for the currently selected product (category, size, product id)
        private string _defaultProductID =
            "FormPrintsAndEnlargementsXL.NoneSelected";
        protected string _favOneProductID = "";
        protected string _favTwoProductID = "";
        private int _maxPrintCount = -1;

        private int _maxWidePrintCount = -1;
        private bool _isAutoIncrement = true;
        private bool _firstEntry = true;
        #endregion

        protected MountedPanelUpsellViewModel _mountedPanelUpsellVM;

        /// <summary>Collection of mounted panel upsells</summary>
        protected List<IMultiPanelProductInstance> _mountedPanelUpsellProducts;

        #region Thumbnail sizing properties

        /// <summary>
        /// Shared with Show8images, Show12images, Show24images and LoopThumbnailSize. It starts
        /// true, matching the initial 8-up width and row count.
        /// </summary>
        private bool _useLargeThumbnails = true;

        #endregion

        #region Thumbnail display with a threshold
        protected ProductSelectionList _currentProductList;

        protected int _sourceCount;

        protected int _imageThreshold;
        protected int _numGroupers; // Number of unique removable medias / groupings.
        protected int _activeGroupIndex;

        #endregion

        #region Thumbnail count
        private const int TWENTY_FOUR_UP_VERTICAL_OFFSET = 325;
        private const int EIGHT_UP_VERTICAL_OFFSET = 353;
        private const int TWELVE_UP_VERTICAL_OFFSET = 416;

        #endregion

        #region Selections
        private IEnumerable _selectedThumbnails;

        /// <summary>Represents the item in the ImageView that was right clicked</summary>
        private TnItem _selectedThumbNailItem;

        private TnProduct _selectedThumbNailProduct;

        private TnVideo _selectedThumbNailVideo;

        /// <summary>Maintains the item selected in a multi-select list</summary>
        private TnItem _lastSelectedThumbNailItem;

        private ObservableCollection<int> _selectedInputSourceIds =
            new ObservableCollection<int>();

        private int _selectedProductsIndex = -1;
        #endregion

        /// <summary>Holds ListItem(s) of TnItemUPP type that make up the ImageView</summary>
        private IEnumerable _thumbnails;

        private double _horzOffset;

        // Potentially temporary item to support more thread-safe canvas operations
        private ConcurrentRenderQueue _concurrentRenderQ;

        // Determines The layout of the Root Form
        private RootLayoutDesignOptions _currentLayoutDesign;

        /// <summary>
        /// The capture device whose listing DirListing returns.
        /// </summary>
        protected ICaptureDevice _device;

        /// <summary>A secondary data source that may not need to exist if the IPR classes
        /// are exposed to convert objects into IPR-compliant conatiners</summary>
        protected IFileCaptureDevice2 _device2;

        protected IGroup _grouper;
        protected IGroup[] _groupers;
        protected IGroupInfo _currentGroup;
        protected IGroupInfo _rootGroup;
        protected IList _itemThumbnails;
        /// <summary>
        /// Created empty in the constructor and keyed by an int to a list of folder thumbnails.
        /// </summary>
        protected Dictionary<int, List<TnFolder>> _groupDictionary;
        private bool _folderGroupCreated = false;
        protected TabContentItem _selectedTab;

        private string _currentFolderName = "FolderName";
        private string _displayableFormLabel = "";

        private EditControlHelper _editControlHelper = null;

        protected Hashtable _sessionState;

        #region Item Source Data

        protected string[] _editOptNames;
        // Saves content for up to MAX_EDIT_BUTTONS bound edit buttons
        private ObservableCollection<object> _editButtonSources;

        protected ObservableCollection<object> _editControls =
            new ObservableCollection<object>();

        protected ObservableCollection<object> _tabItemControls =
            new ObservableCollection<object>();

        #endregion

        private DispatcherTimer _blockEditTimer;
        private int _blockEditTimerInterval = 350;
        private bool _blockEditToFinishLastEdit = false;

        private DispatcherTimer _scrollToViewTimer;

        private DispatcherTimer _refreshTnTimer;

        // for refreshing folder counts after deleting images
        private DispatcherTimer _folderCountTimer;

        private BackgroundWorker _backgroundWorker;

        #region Default Product View options
        private bool _eightViewIsChecked;

        private bool _twelveViewIsChecked;
        private bool _twentyFourViewIsChecked;

        /// <summary>
        /// Both are read from configuration on every EnteringForm; the view setting picks which
        /// layout toggle starts ticked.
        /// </summary>
        private DefaultViewType _defaultThumbnailView;
        private StartingPointType _defaultThumbnailsStartingPoint;
        #endregion

        public DelegateCommand SelectPreviousCommand { get; set; }
        public DelegateCommand SelectActionCommand { get; set; }

        public DelegateCommand SelectLargeOrSmallCommand { get; set; }
        public DelegateCommand ColorEffectsCommand { get; set; }
        public DelegateCommand EnhanceEditCommand { get; set; }
        public DelegateCommand RotateFrameCommand { get; set; }
        public DelegateCommand MoreEditsCommand { get; set; }
        public DelegateCommand FullImageCropCommand { get; set; }
        public DelegateCommand ZoomCropCommand { get; set; }
        public DelegateCommand AddTextCommand { get; set; }
        public DelegateCommand ColorRestoreCommand { get; set; }
        public DelegateCommand RedeyeCommand { get; set; }
        public DelegateCommand BrightContrastCommand { get; set; }
        public DelegateCommand AdjustColorCommand { get; set; }
        public DelegateCommand PeteyeCommand { get; set; }
        public DelegateCommand RetouchCommand { get; set; }
        public DelegateCommand AddBorderCommand { get; set; }
        public DelegateCommand DoublePrintsCommand { get; set; }
        public DelegateCommand MakeCopyCommand { get; set; }
        public NoReferenceDelegateCommand MagnifyThumbnailCommand { get; set; }

        /// <summary>Do we want to refresh editbuttons</summary>
        private int _skipRefreshEditButtons;

        private bool _skipAutoIncrement;
        private bool _productViewClicked;
        public NoReferenceDelegateCommand SelectThumbnailCommand { get; set; }
        public DelegateCommand DisplayLargeViewPopupCommand { get; set; }

        public DelegateCommand GroupTabSelectedCommand { get; set; }
        public DelegateCommand SelectAllCommand { get; set; }
        public DelegateCommand DeselectAllCommand { get; set; }

        public DelegateCommand SelectChangeOrderCommand { get; set; }

        public DelegateCommand IncludePictureCommand { get; set; }

        /// <summary>Dictionary of products and sizes for the default product selection.</summary>
        private Dictionary<string, MoreSizesProductModel> _productSizesList;

        /// <summary>
        /// The two reached flags are what PopupIncrementEnabled tests: normal prints use
        /// _printLimitReached and poster products use _widePrintLimitReached.
        /// </summary>
        private bool _printLimitPopupShown = false;
        private bool _widePrintLimitPopupShown = false;
        private bool _printLimitReached = false;

        private bool _widePrintLimitReached = false;

        /// <summary>Message to be displayed when a long operation is in progress</summary>
        private string _busyMessage = "";

        private int _progressValue;

        private Visibility _showBackToFoldersGrid;
        private MessageBoxModel _iprExceedsLimitMsgBoxData;
        private bool _displayedIprLimitWarning;

        #region Observable Collections
        /// <summary>Folder tab items for closing/opening folder views</summary>
        private IEnumerable _folderTabItems;
        #endregion Observable Collections

        #region General Purpose commands

        public DelegateCommand MakeDoublePrintsDialogCommand { get; set; }

        public DelegateCommand CancelMakeDoublePrintsDialogCommand { get; set; }

        public DelegateCommand MakeCopyDialogCommand { get; set; }

        public DelegateCommand CancelMakeCopyDialogCommand { get; set; }

        #endregion

        #region Declarations

        private MessageBoxModel _messageBoxModel;

        private PricingHelper _pricingHelper = null;
        #endregion

        #endregion

        #region Observable Collections
        private ArrayList _posterList;

        #endregion Observable Collections

        #region Object declarations

        #region Local data items

        private bool _viewBusy;
        private bool _indeterminateProgress;
        private const string GROUP_BY_ALBUM = "GroupByAlbum";

        /// <summary>
        /// Configuration section read with Cfg.GetInt in EnteringForm, together with the two keys
        /// below.
        /// </summary>
        private const string PnE_SETTINGS_PATH =
            "PrintsAndEnlargementsValues\\";

        private const string DEFAULT_VIEW_KEY = "DefaultThumbnailView";
        private const string DEFAULT_STARTING_POINT_KEY = "DefaultThumbnailListStart";
        private const string MOUNTED_PANELS_MENU_NAME = "mountedPhotoPanelInlineUpsell";
        #endregion

        private List<IInputSourceGroup> _isGroupers;
        private IInputSourceGroup _isGrouper;
        private ThreadSafeObservableCollection<TnItem> _tsThumbnails = null;
        private TnItem _savedSelectedProduct;

        private ArrayList indexList;

        #endregion

        #region Thumbnail img event handling

        private object _actionHandledLock = new object();

        private bool _actionHandled;
        #region Analytics
        /// <summary>
        /// Fixed application, view, category and action names for analytics; _analytics itself is
        /// fetched at the end of EnteringForm.
        /// </summary>
        protected const string A_APP = "BatchPrintsAndEnlargementsAppXL";
        protected const string A_VIEW = "FormPrintsAndEnlargementsXL";
        protected const string A_CATEGORY = "Inline-Upsell";
        protected const string A_ADD = "AddToCart";
        protected const string A_NO_THANKS = "NoThanks";

        protected IAnalytics _analytics;
        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="navigator">The parent Navigator</param>
        public FormPrintsAndEnlargementsXLController(Navigator navigator) : base(
            navigator)
        {
            // The logger is created first, before any command handler can be bound.
            _logger =
                new LoggingHelper(
                    nameof (FormPrintsAndEnlargementsXLController));
            #region Setting up command objects

            // Every DelegateCommand here passes o => true, so the command never disables its
            // button. Enablement the view needs, such as the popup's plus and minus buttons, comes
            // from separate bound properties.
            IncludePictureCommand = new DelegateCommand(delegate
            {
                IncludePicturePressed();
            }, o => true);

            SelectChangeOrderCommand = new DelegateCommand(
                o => ChangeOrderPressed(),
                o => true);

            SelectPreviousCommand = new DelegateCommand(
                o => HandlePrevious(),
                o => true);

            SelectActionCommand = new DelegateCommand(
                o => HandleAction(),
                o => true);

            GroupTabSelectedCommand = new DelegateCommand(o => GroupTabSelected(o),
                o => true);

            SelectAllCommand = new DelegateCommand(o => SelectAll(o), o => true);

            DeselectAllCommand = new DelegateCommand(o => DeselectAll(o), o => true);

            MakeDoublePrintsDialogCommand = new DelegateCommand(
                o => MakeDoublePrintsDialogPressed(),
                o => true);

            CancelMakeDoublePrintsDialogCommand = new DelegateCommand(
                o => CancelMakeDoublePrintsDialogPressed(),
                o => true);

            MakeCopyDialogCommand = new DelegateCommand(
                o => MakeCopyDialogPressed(),
                o => true);

            CancelMakeCopyDialogCommand = new DelegateCommand(
                o => CancelMakeCopyDialogPressed(),
                o => true);

            // Both thumbnail commands forward their parameter to the handler unchanged.
            MagnifyThumbnailCommand = new NoReferenceDelegateCommand(o => SelectThumbnailAndShowLargeView(o));

            SelectThumbnailCommand = new NoReferenceDelegateCommand(o => SelectThumbnailOrResetQuantity(o));

            DisplayLargeViewPopupCommand = new DelegateCommand(
                o => DisplayLargeViewPopup(),
                o => true);

            LargeImageViewChevronLeftCommand = new DelegateCommand(
                o => PreviousImage(),
                o => true);

            LargeImageViewChevronRightCommand = new DelegateCommand(
                o => NextImage(),
                o => true);

            // The plus and minus buttons share ChangeImageQuantity and pass +1 and -1.
            IncrementImageCommand = new DelegateCommand(
                o => ChangeImageQuantity(1),
                o => true);

            DecrementImageCommand = new DelegateCommand(
                o => ChangeImageQuantity(-1),
                o => true);

            // Forwards the button's "8", "12" or "24" parameter.
            ChangeThumbnailSizeCommand = new DelegateCommand(
                o => ChangeThumbnailSize(o),
                o => true);


            #endregion

            _batchConfiguration = new BatchConfigurationHelper();

            // The session comes from State.TaskId in the base class.
            ISession session = SessionManager.Instance.GetTaskSession(State.TaskId);
            _mike = session.GetBusinessObject("mike") as MIKE;

            // The name is replaced only when the key exists and its value is non-null; otherwise
            // "unknown" stays.
            if (State.Contains("application-name") &&
                State["application-name"] != null)
            {
                _applicationName = State["application-name"].ToString();
            }
            #region Group by Folder

            _groupDictionary = new Dictionary<int, List<TnFolder>>();

            #endregion
        }

        #endregion

        #region Destructor

        /// <summary>
        /// Unsubscribing from sub-controller and edit-helper events happens in the finalizer. It
        /// therefore runs only when the garbage collector finalises this controller, on the
        /// finalizer thread and at no set time.
        /// </summary>
        ~FormPrintsAndEnlargementsXLController()
        {
            UnSubscribeFromSubControllerEvents();
            UnSubscribeFromEditControlHelperEvents();
        }
        #endregion

        #region Default Product

        /// <summary>Updated when the default product menu item changes</summary>
        private object _defaultProductMenuSelectedItem;

        private System.Windows.Input.ICommand _defaultSizesSelectedItemChangedCommand;

        private string _productCategoryString;
        private string _outputImmediacy;
        private string _btcDestination;

        #endregion

        private const int TICK_MS = 50;
    }
}
