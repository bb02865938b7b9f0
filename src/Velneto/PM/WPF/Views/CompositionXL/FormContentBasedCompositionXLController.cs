/*
 * Holds the fields, constructor and entry logic of the content-based composition controller that
 * the other partial files build on. The constructor binds each UI command to its handler. Previous
 * and Action are gated on NavigationEnabled, and the tray-closing commands on their tray being
 * open. ShouldShowForm decides whether the screen may open: for height-chart products with image
 * holes and no captured pictures, it sends the user back for pictures. EnteringForm then resets
 * per-visit state and picks up the MIKE object, media type and border helper from the task session
 * and State. ProductIdentifier resolves the product id lazily from State, and GetProductDimensions
 * turns that id into a page size.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.ContentInteractor;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Preview;
using Velneto.PM.WPF.Models;
using Velneto.PM.WPF.Views.SelectionXL;

using Velneto.RetailPlatform.Analytics;
using Velneto.RetailPlatform.Calendar;
using Velneto.RetailPlatform.ContentService;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Pricing;
using Velneto.RetailPlatform.SpecialtyProduct.Common;


using Microsoft.ApplicationBlocks.UIProcess;

using Rectangle = System.Drawing.Rectangle;


using Velneto.PM.Views.Keyboards;

using Velneto.PM.WPF.CommonXL;
using Velneto.RetailPlatform.BusinessObjects;
using Microsoft.Win32;
using Size = System.Windows.Size;

using Velneto.PM.WPF.Views.CompositionXL.Common;
namespace Velneto.PM.WPF.Views.CompositionXL
{
    public partial class FormContentBasedCompositionXLController : CompositionControllerBase, FormContentBasedCompositionXL.IController, IBottomTrayContent, Velneto.PM.WPF.Models.IBackgroundSelection
    {
        private const string CARDFACE_INDEX_HASH_KEY = "cardfaceindex";
        private const string IMAGEHOLE_INDEX_HASH_KEY = "imageholeindex";
        private const double MAX_EDITOR_WIDTH = 1450;
        private const double MAX_EDITOR_HEIGHT = 700;
        private const double MINIMUM_WRAP_PIXELS = 24;
        private const double YARD_SIGN_OVERLAY_SIZE_COEFF = 1.045;
        private const double PHOTO_STRIP_11X_OVERLAY_SIZE_COEFF = 1.051;
        private const double PHOTO_STRIP_8X_OVERLAY_SIZE_COEFF = 1.06;
        private const uint SMALL_FACE_DIMENSION = 130;

        /// <summary>
        /// Backing field for MyWpfEditor; assignments made through the property setter also run
        /// editor setup.
        /// </summary>
        private WpfImaCompositionEditor _wpfEditor;

        /// <summary>
        /// Current greeting-card product instance. Premium design changes adjust its product id
        /// when it supports IAdjustProduct.
        /// </summary>
        IGreetingCardProductInstance _gcpi;
        /// <summary>
        /// Filled by ShouldShowForm for height-chart products whose first face has image holes; if
        /// the batch is empty there, the user is redirected to add pictures.
        /// </summary>
        protected Velneto.PM.Views.Preview.ItemBatchInformation _currentItemBatch;
        /// <summary>
        /// Content of the chosen design, read from State under CreativeGreetingsProductContentInfo.
        /// It is also stored as creative content on the wrapping-paper product.
        /// </summary>
        Velneto.RetailPlatform.ContentServiceClient.IContentInfo _contentInfo;
        /// <summary>
        /// Card orientation; landscape selects the landscape premium mask in UpdatePremiumButtons.
        /// </summary>
        Velneto.PM.Views.ImageEdit.MGCHelper.Orientation _cardOrientation;
        Velneto.PM.Views.ImageEdit.MGCHelper.CardClass _cardClass;
        Velneto.PM.Views.ImageEdit.MGCHelper.Usage _cardUsage;
        /// <summary>
        /// Copied onto a newly created wrapping-paper product as its creative content category.
        /// </summary>
        string _creativeContentCategory;

        bool _startingOver = false;
        bool _doCommitEdit = false;
        bool _textNavigationInProgress = false;

        public event EventHandler CardClassChanged;
        public event ChangeDesignStartedHandler ChangeDesignStarted;
        public event ChangeDesignEndedHandler ChangeDesignEnded;
        public event UpdateEditorStartHandler EditorChanging;
        public event UpdateEditorDoneHandler EditorReady;
        public event UpdatePagesStartHandler PagesChanging;
        public event FadeInButtonsHandler FadeInButtons;
        public event CollapseExpandableTextEditMenuHandler CollapseTextEditTrayItemsStackPanel;
        public event HideKeyboardHandler HideKeyboard;
        public event ShowKeyboardHandler ShowKeyboard;
        public event HideSuggestedTextHandler HideSuggestedText;
        public event ShowSuggestedTextHandler ShowSuggestedText;
        public event CompleteTextProcessingHandler CompleteTextProcessing;

        #region Global Definitions and Initialization

        /// <summary>
        /// Reset to false each time the form is entered; a dedicated readonly lock object sits
        /// beside it.
        /// </summary>
        bool _actionHandled = false;
        readonly object _actionHandledLock = new object();
        bool _showResolutionWarning = false;
        private System.Windows.Threading.DispatcherTimer _hideProgressBarTimer;

        bool _alreadyAutoAddedImages = false;
        int _maxLayerDimension = 1300;
        /// <summary>
        /// Passed as both the width and the height limit when the first card face is rendered into
        /// the wrapping-paper tile.
        /// </summary>
        uint _maxBackgroundDimension = 1300;

        /// <summary>
        /// Starts at -1, which is outside every hole index, since hole indices count from 0.
        /// </summary>
        protected int _activeContentHole = -1;

        bool _autoSelectEmptyImageHole = true;
        bool _continuePressed = false;

        private float? _maxSize = null;
        private bool _editorRenderSizeUpdated = false;

        // This flag controls whether we show the postcard overlay that will assist users in laying out text on the postcard bordereds
        private readonly bool _postcardOverlayEnabled;

        /// <summary>
        /// Built once in the constructor from the shared placeholder helper.
        /// </summary>
        private Velneto.RetailPlatform.Imaging.ImageObjects.FileImageSource _placeHolderImageFileSource;

        private Velneto.RetailPlatform.Gui.WPF.ContentButton _sideOneContentButton;
        private Velneto.RetailPlatform.Gui.WPF.ContentButton _sideTwoContentButton;

        // Enables / disables the all the navigation commands of the parent form, this prevents
        // the user for leaving the screen while performing certain tasks
        private bool _navigationEnabled = false;
        /// <summary>
        /// Setting this makes Previous and Action query CanExecute again; both commands can execute
        /// only while it is true. EnteringForm turns it off on every entry.
        /// </summary>
        public bool NavigationEnabled
        {
            get
            {
                return _navigationEnabled;
            }

            set
            {
                _navigationEnabled = value;
                this.PreviousCommand.RaiseCanExecuteChanged();
                this.ActionCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        // Prevents the clearing of the keyboard text field when the value changes
        private bool _skipOpenKeyboard = false;

        #region E300xl customizations for large area tools

        public Thickness SelectedSideMargin { get; private set; } = new Thickness(-2);

        public Thickness InsideMargin { get; private set; } = new Thickness(2);

        /// <summary>
        /// Default drop-shadow opacity. UpdatePremiumButtons sets EditorDropShadowOpacity back to
        /// this same 0.35 and sets it to 0 while a premium mask is shown.
        /// </summary>
        private double _editorDropShadowOpacity = 0.35;

        public System.Windows.Controls.Orientation CardInnerStackPanelOrientation { get; set; } = System.Windows.Controls.Orientation.Vertical;

        private bool _smallCardFaceButtonsVisible = true;

        private bool _wrappingPaperGridVisible = true;

        private Thickness _smallCardFaceBackgroundMargin = new Thickness(-4);

        // Tracks whether the image placement logic is in progress to ensure that image add event handlers
        // do not recenter/zoom images in the middle of placing and loading new images
        private bool _imagePlacementInProgress = false;

        private int _showProgressCalls = 0;

        #endregion

        #region Left and Right
        private bool _canNextSide = true;
        private bool _canPreviousSide = true;
        #endregion

        #region Image Editing

        private string _productImage = "";
        #endregion

        #region Image Editing

        private bool _showTextFontEditorButton = true;
        private bool _showTextColorEditorButton = true;
        private bool _showTextSizeEditorButton = true;
        private bool _showTextAlignmentEditorButton = true;
        private bool _showTextPositionRotateEditorButton = true;
        private bool _showAddMoreTextButton = true;
        private bool _showDeleteTextButton = true;
        private bool _showNextTextButton = true;
        private string _suggestedTextHeader = "ContentBasedComposition.SuggestedText";
        private string _suggestedTextReplacement = "";
        #endregion

        #region Extra text

        /// <summary>
        /// Lowercase letters, digits, unshifted and shifted punctuation, uppercase letters and a
        /// space, joined in that order into one string.
        /// </summary>
        private readonly string alphabet = "abcdefghijklmnopqrstuvwxyz" + "1234567890-=[]\\;',./" + "!@#$%^&*()_+{}|:\"<>?" + "QWERTYUIOPASDFGHJKLZXCVBNM" + " ";
        private int _addedTextLayerIndex = -1;

        #endregion

        System.Diagnostics.Stopwatch _stopWatch = new System.Diagnostics.Stopwatch();

        #region Card Editor
        private readonly int _defaultApplicationMaxFontSize = 100;
        private int _sizeChange = 2;

        private bool _moveDownEnabled = true;
        private bool _moveUpEnabled = true;
        private bool _moveLeftEnabled = true;
        private bool _moveRightEnabled = true;

        private string _bottomDesignTrayPosition = "hidden";
        #endregion

        private bool _skipCollapseEditPanel = false;

        private bool _smallCardTextVisible = true;

        #region Interface data

        private CustomPanelViewModel _customPanelVM;

        // Used to control some visual elements
        private bool _pictureTrayVisible = false;
        private bool _addImageTipVisible = false;
        private bool _floatingEditTextButtonVisible = false;
        private bool _editTextButtonVisible = false;

        // Used for shading message, always hidden 
        private bool _showShadingMessage = false;

        // Used to show the shaded background 
        private bool _yourTextTrayOpen = false;

        #endregion Interface data

        #region Delay Text Movement
        System.Windows.Threading.DispatcherTimer _enableEditorTimer;
        const int ENABLE_EDITOR_TIME = 310;
        #endregion

        #region Editor Text Commands
        private bool _nextTextButtonEnabled = false;
        private bool _deleteTextButtonEnabled = false;
        private bool _addMoreTextButtonEnabled = false;
        private bool _textPositionRotateEditorEnabled = false;
        private bool _moveTextLeftEnabled = false;
        private bool _moveTextUpEnabled = false;
        private bool _moveTextRightEnabled = false;
        private bool _moveTextDownEnabled = false;
        private bool _rotateTextEnabled = false;
        private bool _textAlignmentEditorEnabled = false;
        private bool _textSizeEditorEnabled = false;
        private bool _textAdjustSizeDwnButtonEnabled = false;
        private bool _textAdjustSizeUpButtonEnabled = false;
        private bool _textColorEditorEnabled = false;
        private bool _textFontEditorEnabled = false;

        private bool _showYourTextButton = false;
        #endregion

        #region Photo Editor
        private bool _textLeftAlignmentSelected = false;
        private bool _textCenterAlignmentSelected = false;
        private bool _textRightAlignmentSelected = false;

        private bool _viewBusy = false;

        private bool _YourTextButtonEnabled = false;
        private bool _rotatePictureEnabled = false;
        private bool _editPictureEnabled = false;
        private bool _deletePictureEnabled = false;
        #endregion
        #region commands from the TOP tray
        private bool _showEditEnhancementButton = true;
        private bool _showEditColorEffectsButton = true;
        private bool _showEditBrightnessContrastButton = true;
        private bool _showEditColorAdjustButton = true;
        private bool _showEditRedeyeButton = true;
        private bool _showEditPeteyeButton = true;
        private bool _showEditRetouchButton = true;
        private bool _showEditZoomCropButton = true;
        private bool _showAddTextToPictureButton = true;
        private bool _showDeletePictureButton = true;
        #endregion

        #region commands from the BOTTOM tray

        private bool _showRotatePictureButton = true;

        private bool _showChangeDesignButton = false;
        private bool _showMugColorsButton = false;

        /// <summary>
        /// A public observable collection, so bound views see colors that are added or removed
        /// without a property change.
        /// </summary>
        public ObservableCollection<Velneto.PM.WPF.Models.ColorSelectionViewModel> CardColors = new ObservableCollection<Velneto.PM.WPF.Models.ColorSelectionViewModel>();

        // To show/hide the border selections
        private bool _showChangeWhiteBorderButton = false;
        private bool _changeWhiteBorderExpanded = false;
        private bool _changeWhiteBorderAlwaysExpanded = false;
        private bool _whiteBorderSelected = false;
        private bool _noBorderSelected = false;
        #endregion

        #region Main UI Front and Back Faces
        BitmapSource _frontFaceImage = null;
        BitmapSource _frontInsideFaceImage = null;
        BitmapSource _backInsideFaceImage = null;
        BitmapSource _backFaceImage = null;
        #endregion

        #region Text Editing Variables

        private bool _selectFirstTextLayer = false;
        private object editorTag;
        private double x;
        private double y;
        private double scale;
        private double angle;

        private bool _isCardBackgroundVisible = false;

        bool _rotatingTextBox = false;
        bool _movingTextBox = false;

        protected Velneto.PM.WPF.Models.ColorSelectionViewModel _selectedTextColor;

        private List<FontItem> _textFontList;
        private string _textCaptionToUse;
        /// <summary>
        /// Root configuration section for text composition; FontAttributesHelper reads per-font
        /// entries under its FontAttributes subsection.
        /// </summary>
        private const string TEXT_CONFIG_KEY = "TextConfig\\TextComposeAgg";
        private bool _isRoyalty = false;
        private const double MAX_WIDTH = 1000;
        private readonly List<string> _allFonts = new List<string>();
        private double _editorMaxWidth = 1000;
        public double EditorTextEditMaxWidth { get; set; } = 510;
        private double _wrapAmountInPixels = 24;
        private System.Windows.Media.Brush _wrapColorBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);
        /// <summary>
        /// Backing fields for the notifying text properties SuggestedText,
        /// ResetSuggestedTextVisibility and YourText.
        /// </summary>
        private string _suggestedText = "";
        private bool _resetSuggestedTextVisibility = true;
        private string _yourText = "";
        #endregion

        private string _borderType = "NoBorder";

        private double _borderDropShadowOpacity;

        private bool _showProductImage = false;

        private Velneto.PM.AppObjects.PricingHelper _pricingHelper = null;

        private bool _skipProfanityDialog = false;

        private ITextBox _exampleTextBox = null;
        private System.Windows.Forms.Timer _keepLayerSelectedTimer;
        private System.Windows.Threading.DispatcherTimer _refreshSmallCardFaceTimer;
        private bool _refreshingSmallFace = false;
        private Visibility _wpfEditorVisible;

        #region Card Background Selection

        private double _sideOneRotateAngle;
        private double _sideTwoRotateAngle;
        #endregion

        //Change Design commands
        private bool _changeDesignTrayOpen = false;
        private bool _showRotateMagnetButton = false;
        private double _keyboardGridHeight = 0;

        System.Drawing.Image _writableCardFaceImage = null;

        private bool _textDeletionInProgress = false;
        private int _timeSpan = 9000;
        private bool _lastTextOnFaceDeleted = false;
        private Velneto.RetailPlatform.Gui.WPF.KioskMessageWindowXL _profanityDialog;
        private bool _textEditInProgress = false;

        #region MIKE Field Requirements for Greeting Cards Specification

        /// <summary>
        /// Filled by SetupWrappingPaperTilePath and used when the wrapping-paper tile is saved as a
        /// JPEG at quality 100.
        /// </summary>
        private System.Drawing.Imaging.ImageCodecInfo _jpegEncoder;
        private System.Drawing.Imaging.EncoderParameters _jpegParameters;

        #endregion

        #region Mug customization
        private string _origMugProductID = "";
        #endregion

        #region Premium designs

        /// <summary>
        /// Maps premium product ids to price text. CheckForPremiumProducts takes it from State and
        /// it is kept across calls.
        /// </summary>
        private Dictionary<string, string> PremiumDesignList;
        private bool _premiumCardsVisible = false;
        public bool PremiumTextVisible { get; set; } = true;
        public string SquarePrice { get; set; } = "";
        public string RoundPrice { get; set; } = "";
        public string ScallopPrice { get; set; } = "";
        /// <summary>
        /// Starting overlay key; UpdatePremiumButtons replaces it with the rounded or scalloped
        /// mask for the card orientation.
        /// </summary>
        private string _premiumOverlay = "GreetingCardDesign.5x7_rounded_portrait_mask";

        #endregion

        #region Product overlays

        private bool _showPostcardOverlay = false;
        private bool _showSmallPostcardOverlay = false;
        /// <summary>
        /// Default postcard text margin: 314 on the left and 80 at the bottom, 0 on the other
        /// sides.
        /// </summary>
        private Thickness _postcardTextMargin = new Thickness(314, 0, 0, 80);
        private bool _showYardSignOverlay = false;
        private double _yardSignOverlayWidth;
        private Thickness _yardSignOverlayMargin = new Thickness(0, 0, 0, 0);
        private bool _showHangingPhotoStripOverlay = false;
        private double _hangingPhotoStripOverlayWidth;
        /// <summary>
        /// Starting overlay key for the hanging photo strip; the property setter can replace it.
        /// </summary>
        private string _hangingPhotoStripOverlay = "HangingPhotoStrip11x33.Overlay";
        private Thickness _hangingPhotoStripOverlayMargin = new Thickness(0, 0, 0, 0);

        #endregion

        #region wrapping paper

        private bool _isWrapped = false;
        private bool _isSampleText = false;
        private Visibility _suggestedTextVisibility = Visibility.Visible;
        private readonly ContentAccess _contentAccess = new ContentAccess();
        private bool _textEntryVisibility = false;

        /// <summary>
        /// Both stay null until the lazy WrappingPaperProductId and WrappingPaperDestination
        /// getters fill them; after that the cached values are returned.
        /// </summary>
        private string _wrappingPaperProductId;
        private string _wrappingPaperDestination;
        private System.Drawing.Image _wrappingPaperImage;
        /// <summary>
        /// Makes sure the wrapping-paper source collection is created only once;
        /// _currentSourceCollection keeps its name for later AddSources calls.
        /// </summary>
        private bool _sourceCollectionCreated = false;
        private string _wrappingPaperTilePath;
        /// <summary>
        /// Starts at 1. On return from review it takes the existing instance's quantity before that
        /// instance's items are deleted.
        /// </summary>
        private int WrappingPaperQuantity { get; set; } = 1;
        private string _currentSourceCollection = "";

        #endregion

        /// <summary>
        /// Creates the logger, the selection set and every command. Previous and Action can execute
        /// only while NavigationEnabled is true. The close commands for the edits, zoom and crop,
        /// change-design and your-text trays can execute only while the matching tray is open.
        /// Every other command is always executable.
        /// </summary>
        public FormContentBasedCompositionXLController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator) : base(navigator)
        {
            this.hq = new LoggingHelper("FormContentBasedCompositionXLController");

            SelectedSet = new ObservableCollection<object>();

            PreviousCommand = new RpDelegateCommand(o => this.HandlePrevious(), o => this.NavigationEnabled);
            ActionCommand = new RpDelegateCommand(o => this.HandleAction(), o => this.NavigationEnabled);

            // The edit-button flag is set before DoEditPicture runs, so it is already true when
            // the picture editor opens.
            EditPictureCommand = new RpDelegateCommand(o =>
            {
                _editButtonPressed = true;
                DoEditPicture();
            }, o => true);
            BritContCommand = new RpDelegateCommand(o =>  DoBritCont(), o => true);
            ColorBalanceCommand = new RpDelegateCommand(o => DoColorBalance(), o => true);
            ColorEffectsCommand = new RpDelegateCommand(o => DoColorEffects(), o => true);
            EnhanceCommand = new RpDelegateCommand(o => DoEnhance(), o => true);
            CloseEditsTrayCommand = new RpDelegateCommand(o => DoCloseEditsTray(), o => EditsTrayOpen);
            ZoomCropCommand = new RpDelegateCommand(o => DoZoomCrop(), o => true);
            CloseZoomCropTrayCommand = new RpDelegateCommand(o => DoCloseZoomCropTray(), o => ZoomCropTrayOpen);
            RotateMagnetCommand = new RpDelegateCommand(o => DoRotateMagnet(), o => true);
            RotatePictureCommand = new RpDelegateCommand(o => DoRotatePicture(), o => true);
            DeletePictureCommand = new RpDelegateCommand(o => DoDeleteCurrentPicture(), o => true);
            ChangeBorderCommand = new RpDelegateCommand(o => DoChangeBorder(), o => true);
            RemoveRedeyeCommand = new RpDelegateCommand(o => DoRemoveRedeye(), o => true);
            RemovePeteyeCommand = new RpDelegateCommand(o => DoRemovePetEye(), o => true);
            RetouchCommand = new RpDelegateCommand(o => DoFacialRetouch(), o => true);
            AddTextToPictureCommand = new RpDelegateCommand(o => DoAddTextToPicture(), o => true);
            CloseChangeDesignTrayCommand = new RpDelegateCommand(o => CloseChangeDesignTrays(), o => ChangeDesignTrayOpen);
            LowResCommand = new RpDelegateCommand(o => ShowLowResWarning(), o => true);
            SideChangedCommand = new RpDelegateCommand(o => DoSideChange(o), o => true);
            ChangeMugCommand = new RpDelegateCommand(o => DoChangeMug(), o => true);
            ChangeWhiteBorderCommand = new RpDelegateCommand(o => DoChangeWhiteBorder(o), o => true);
            YourTextCommand = new RpDelegateCommand(o => DoYourText(), o => true);
            EditTextButtonCommand = new RpDelegateCommand(o => DoEditText(), o => true);
            CloseYourTextTrayCommand = new RpDelegateCommand(o => DoCloseYourTextTray(), o => YourTextTrayOpen);
            AddMoreTextCommand = new RpDelegateCommand(o => DoAddMoreText(null), o => true);
            DeleteTextCommand = new RpDelegateCommand(o => DoDeleteText(), o => true);
            NextTextCommand = new RpDelegateCommand(o => DoNextText(), o => true);
            TextFontCommand = new RpDelegateCommand(o => DoTextFont(), o => true);
            TextColorCommand = new RpDelegateCommand(o => DoTextColor(), o => true);
            TextPositionRotateCommand = new RpDelegateCommand(o => DoTextPositionRotate(), o => true);
            TextAdjustSizeUpCommand = new RpDelegateCommand(o => DoTextAdjustSizeUp(), o => true);
            TextAdjustSizeDwnCommand = new RpDelegateCommand(o => DoTextAdjustSizeDwn(), o => true);
            // Left, right and center alignment pass 1, 2 and 3 to DoTextAlignment; because the
            // commands are listed left, center, right, the values appear here as 1, 3, 2.
            TextLeftAlignmentCommand = new RpDelegateCommand(o => DoTextAlignment(1), o => true);
            TextCenterAlignmentCommand = new RpDelegateCommand(o => DoTextAlignment(3), o => true);
            TextRightAlignmentCommand = new RpDelegateCommand(o => DoTextAlignment(2), o => true);
            // Each move command passes the compass direction of its arrow: left is west, up is
            // north, right is east and down is south.
            MoveTextLeftCommand = new RpDelegateCommand(o => DoMoveText(ImaCompositionEditor.ShiftDirection.west), o => true);
            MoveTextUpCommand = new RpDelegateCommand(o => DoMoveText(ImaCompositionEditor.ShiftDirection.north), o => true);
            MoveTextRightCommand = new RpDelegateCommand(o => DoMoveText(ImaCompositionEditor.ShiftDirection.east), o => true);
            MoveTextDownCommand = new RpDelegateCommand(o => DoMoveText(ImaCompositionEditor.ShiftDirection.south), o => true);
            RotateTextCommand = new RpDelegateCommand(o => DoRotateText(), o => true);
            ReplaceSuggestedTextCommand = new RpDelegateCommand(o => DoReplaceSuggestedText(), o => true);
            // Passes the command parameter, a product id string, to ChangePremiumDesign.
            SelectPremiumCommand = new RpDelegateCommand(
                o => ChangePremiumDesign(o), 
                o => true);

            // Check whether the build configuration includes postcard overlay enabled
            _postcardOverlayEnabled = Velneto.RetailPlatform.Config.Cfg.GetBool(@"MyGreetingsPrivate\", "PostcardOverlayEnabled", false);

            // The placeholder image source is built once for each controller instance.
            _placeHolderImageFileSource = PlaceHolderImageHelper.Instance.CreateFileImageSource();
        }

        #region Control Attributes and Property Binding

        /// <summary>
        /// Wpf Editor
        /// </summary>
        public WpfImaCompositionEditor MyWpfEditor
        {
            get
            {
                return _wpfEditor;
            }
            // Every assignment runs SetupWPFImaCompositionEditor with the new value, so assigning
            // the same editor again repeats the setup.
            set
            {
                _wpfEditor = value;
                SetupWPFImaCompositionEditor(_wpfEditor);
            }
        }

        /// <summary>
        /// Plain getter and setter for the side-one content button; no change notification is
        /// raised. The side-two button works the same way.
        /// </summary>
        public ContentButton SideOneSmallButton
        {
            get
            {
                return _sideOneContentButton;
            }
            set
            {
                _sideOneContentButton = value;
            }
        }

        public ContentButton SideTwoSmallButton
        {
            get
            {
                return _sideTwoContentButton;
            }
            set
            {
                _sideTwoContentButton = value;
            }
        }

        #endregion

        #region Global Setup Methods and Handlers

        /// <summary>
        /// Loaded from State in EnteringForm when border-background-helper holds a non-null value;
        /// otherwise the previous value stays.
        /// </summary>
        public BorderBackgroundHelper BorderBackgroundHelper { get; private set; }


        /// <summary>
        /// Only applications whose name contains heightchart, in any letter case, are checked; all
        /// others may always enter. For height charts, the design content must be in State; if it
        /// is not, the error is logged and the view stays. A temporary GreetingCard built from that
        /// content is used to count the image holes. If there are holes and the item batch is
        /// empty, the user is redirected to addMorePictures and the view stays; otherwise the
        /// change is allowed.
        /// </summary>
        public virtual Microsoft.ApplicationBlocks.UIProcess.ViewChange ShouldShowForm()
        {
            // The application name is read from State here and read again in EnteringForm.
            this._applicationName = State["application-name"].ToString();
            if (this._applicationName.ToLower().Contains("heightchart"))
            {
                if (State.Contains("CreativeGreetingsProductContentInfo"))
                {
                    // If State lacks this key, _contentInfo keeps whatever it held from an earlier
                    // visit.
                    _contentInfo = State["CreativeGreetingsProductContentInfo"] as Velneto.RetailPlatform.ContentServiceClient.IContentInfo;
                }

                if (_contentInfo == null)
                {
                    this.hq.LogErr("IContentInfo is null !!!!!!");
                    return ViewChange.HandleEventAndStay;
                }

                GreetingCard card = new GreetingCard(_contentInfo as Velneto.RetailPlatform.ContentServiceClient.ICardContent, null, null, ProductDestination, false);

                // Only the first face is inspected, so image holes on other faces do not affect
                // the check.
                GreetingCardFace face = card.GetFace(0) as GreetingCardFace;

                if (face.NumImageHoles > 0)
                {
                    // The item batch is built from State, and its Count decides whether pictures
                    // are still needed.
                    _currentItemBatch = new Velneto.PM.Views.Preview.ItemBatchInformation(State);

                    // If this item batch is empty (no images) we have to go back and get at least one image before we can continue
                    if (_currentItemBatch != null && _currentItemBatch.Count == 0)
                    {
                        // Send the user back to the Internal Media Collection page to capture at least one image
                        Redirect("addMorePictures");

                        // Change the page
                        return ViewChange.HandleEventAndStay;
                    }
                }
                else
                {
                    return ViewChange.AllowViewChange;
                }

                return ViewChange.AllowViewChange;
            }
            else
            {
                return ViewChange.AllowViewChange;
            }
        }

        /// <summary>
        /// Should run whenever we enter the form
        /// </summary>
        public override void EnteringForm()
        {
            // Per-visit reset. Navigation is turned off and the action flag cleared before
            // anything else, so both are in their starting state while the screen is rebuilt.
            ISession taskSession = SessionManager.Instance.GetTaskSession(State.TaskId);
            NavigationEnabled = false;
            _actionHandled = false;

            // Hide editor tabs when entering the screen
            SelectedSetTrayVisible = false;
            // Hidden keeps the editor's layout space while it is invisible, unlike Collapsed.
            WpfEditorVisible = Visibility.Hidden;

            // Hide editor and enable next button
            if (PagesChanging != null)
            {
                // Raised only when a handler is attached; the null check avoids invoking an event
                // with no subscribers.
                PagesChanging();
            }

            _navigatedToExternalEdit = false;
            _editButtonPressed = false;
            // Clearing _productId makes ProductIdentifier read State again on this visit.
            _productId = "";
            _productDestination = "";

            _mike = taskSession.GetBusinessObject("mike") as MIKE;
            _applicationName = State["application-name"].ToString();

            ShowProductImage = false;

            // Force updating the product selection in case we have come back from the border selection screen
            // This code would not be needed if we can determine how to get the binding to fire it's valueChanged event
            // when the BorderBackgroundHelper does its logic in its PropertyChanged event
            if (State.Contains("changedBorder"))
            {
                State.Remove("changedBorder");
                // This runs before BorderBackgroundHelper is reloaded from State further down, so
                // it uses the helper kept from an earlier entry.
                BackgroundHelper_OnCreativeDesignSelected(BorderBackgroundHelper.CurrentDesignSelectionViewModel, (Velneto.RetailPlatform.ContentServiceClient.ContentInfo)State["CreativeGreetingsProductContentInfo"]);
            }

            FinishImageTextEdit();

            // A greeting-card media type takes precedence over the general media type, and the
            // chosen type also sets the service level.
            if (State.Contains("gc-media-type"))
            {
                _mediaType = (string)State["gc-media-type"];
            }
            else
            {
                _mediaType = (string)State["media-type"];
            }
            _serviceLevel = Velneto.PM.AppObjects.MultiPanelHelper.GetServiceLevel(_mediaType);

            // The edit helper is created only once and reused on later entries.
            if (EditHelperInstance == null)
            {
                EditHelperInstance = new CompositionEditHelper();
            }

            SelectedInputIndex = -1;

            BuildEditExclusionList();

            if (State.Contains("border-background-helper") && State["border-background-helper"] != null)
            {
                BorderBackgroundHelper = State["border-background-helper"] as Velneto.PM.WPF.Views.SelectionXL.BorderBackgroundHelper;
            }

            // Notifies bindings to re-read HeaderText at the end of entry, after product and
            // application state have been reset.
            RaisePropertyChanged("HeaderText");
        }

        /// <summary>
        /// Resolves the product id once and caches it in _productId. CURRENTPRODUCTID takes
        /// precedence over PreselectedProduct, which takes precedence over default-product; with
        /// only PreselectedProduct and default-product in State, PreselectedProduct is used. A
        /// non-empty cached value is returned without checking State, which is why
        /// ChangePremiumDesign sets _productId directly and EnteringForm clears it. When none of
        /// the keys is present, the empty value is returned and the lookup repeats on the next
        /// read.
        /// </summary>
        protected override string ProductIdentifier
        {
            get
            {
                if (string.IsNullOrEmpty(_productId))
                {
                    if (State.Contains("CURRENTPRODUCTID"))
                    {
                        _productId = State["CURRENTPRODUCTID"].ToString();
                    }
                    else if (State.Contains("PreselectedProduct"))
                    {
                        _productId = State["PreselectedProduct"].ToString();
                    }
                    else if (State.Contains("default-product"))
                    {
                        _productId = State["default-product"].ToString();
                    }
                }
                return _productId;
            }
        }

        /// <summary>
        /// Gets the dimensions of the specified product
        /// </summary>
        /// <returns>Product dimensions</returns>
        public System.Windows.Size GetProductDimensions()
        {
            // Looks up the product definition for ProductIdentifier and returns its page width and
            // height. Any exception is logged with its stack trace and a zero-size Size is
            // returned, so callers can receive a width and height of 0.
            try
            {
                Velneto.RetailPlatform.ShoppingCart.ProductInfo.ProductDefinition productDefinition = Velneto.RetailPlatform.ShoppingCart.ProductInfo.GetDefinition(this.ProductIdentifier);
                return new Size(productDefinition.PageWidth, productDefinition.PageHeight);
            }
            catch (Exception e)
            {
                this.hq.LogErr("GetProductDimensions - " + e.ToString() + e.StackTrace);
                return new Size();
            }
        }

        #endregion
    }
}
