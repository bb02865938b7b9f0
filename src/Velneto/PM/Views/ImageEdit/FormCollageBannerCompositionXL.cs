/*
 * A kiosk view that edits a collage banner in an ImaCompositionEditor. On activation it hooks the
 * controller's CreativesLoaded and PagePreviewReady events, then asks the controller to load
 * creatives; each preview rebuilds the editor's border and text layers on the UI thread. User
 * edits come back as LayerChanged events, are queued, handled one at a time, and written into the
 * product's LayeredComposite through Editor.BeginEdit/EndEdit. Floating panels call back through
 * the interfaces this form implements. ViewBusy blocks navigation during a rebuild, and
 * LeavingForm commits the composite, unhooks events and tears the panels down.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.Views.ImageEdit;
using Velneto.RetailPlatform.GreetingCard;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Common.CTS;
using Image = System.Drawing.Image;
using TextJustification = Velneto.RetailPlatform.Imaging.Common.TextJustification;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ShoppingCart;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Imaging.EditHelpers;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormCollageBannerCompositionXL: KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IDragWindowTarget, IMorePicturesPanel, ITextEditPanel, IEditPicturePanel, IProvideFontNameList
    {
        /// <summary>
        /// Static, so every instance shares it. It is held while a picture is added or replaced,
        /// while PagePreviewReady rebuilds layers, and while LeavingForm writes the composite back.
        /// This keeps those steps from interleaving.
        /// </summary>
        private static Object _renderLock = new Object();
        private System.ComponentModel.Container components = null;
        private LoggingHelper _logger = null;
        /// <summary>
        /// Holds the hole indexes whose please-wait label should flash. It is locked on itself
        /// because the flash timer copies it while other code adds to it or clears it.
        /// </summary>
        private ArrayList _activePleaseWaitLabels = new ArrayList();
        /// <summary>
        /// The five flags are cached results. UpdatePanelButtons refreshes the four move flags from
        /// the editor's CanShiftSelectedLayer, and the move*Enabled getters return them only when a
        /// text layer is selected. The rotate flag is only stored and read back.
        /// </summary>
        private bool    _rotateEnabled     = true;
        private bool    _moveDownEnabled   = true;
        private bool    _moveUpEnabled     = true;
        private bool    _moveLeftEnabled   = true;
        private bool    _moveRightEnabled  = true;

        private ImaCompositionEditor flatCardEditor;
        private ImageBox imageBoxCardBackground;
        private double minScale = 0.2d;
        private TransparentLabel transparentLabelPleaseWait;
        private TextOptionsPanelXL _textOptionsPanel;
        private Timer _pleaseWaitFlashTimer = null;
        private bool _imageHolePleaseWaitVisible;
        /// <summary>
        /// True from KioskViewActivated until LeavingForm or KioskViewRemoved. CreativesLoaded,
        /// PagePreviewReady, RenderPreview and the ImageChanged handler return at once when it is
        /// false, so late callbacks after leaving change nothing.
        /// </summary>
        protected bool _formActive = false;
        /// <summary>
        /// Indexed by hole number in PositionPleaseWaitLabel and ActivateImageHolePleaseWait, which
        /// assume it has been allocated. LeavingForm disposes each label, removes it from Controls
        /// and nulls the array.
        /// </summary>
        private TransparentLabel[] _imageHolePleaseWaitLabels;
        private Timer _imageHolePleaseWaitFlashTimer = null;

        /// <summary>
        /// Each panel field stays null until its panel is first opened. DisposeEditPanels disposes
        /// and nulls them, except the more-pictures panel, which it only hides unless asked to
        /// dispose everything.
        /// </summary>
        private FormMorePicturesPanelXL    _morePicturesPanel = null;
        private FormEditPicturePanelXL     _editPicturePanel = null;
        private PositionDialogXL           _positionPanel = null;
        private ColorSelectionPanel2XL     _colorPanel = null;
        private CustomColorSelectionPanel  _customColorPanel = null;
        private FontSelectionPanel2XL      _fontPanel = null;
        private AlignmentPanel2XL          _alignmentPanel = null;
        /// <summary>
        /// Set by the drag source during a drag-and-drop. WasLetGo disposes it and clears it after
        /// a drop.
        /// </summary>
        private DragWindow _dragWindow;
        /// <summary>
        /// Screen point last reported through Position. WasLetGo tests it against the editor and
        /// resets it to (0,0).
        /// </summary>
        private Point _dropPosition = new Point(0,0);
        private Velneto.RetailPlatform.Media.IMediaSupport _media;
        /// <summary>
        /// The product's layered composite, which holds the text objects. It is read from the
        /// Editor's LayeredCompositeName edit on the first preview after activation and written
        /// back after each handled layer event and in LeavingForm.
        /// </summary>
        private Velneto.RetailPlatform.Imaging.ImageObjects.ILayeredComposite LayeredComposite { get; set; }
        /// <summary>
        /// The tag of the layer the last layer event concerned. Most control updates branch on its
        /// runtime type (text box, background image or floating image). It is cleared on activation
        /// and by InitCardPage.
        /// </summary>
        private Velneto.RetailPlatform.Imaging.ImageObjects.IEditableLayer  LayeredObject { get; set; }
        /// <summary>
        /// The controller's CurrentProductInfo cast to IEditImage, refreshed on every preview for
        /// the current page. It is also cast to ProductInfo for resolution checks and hole content.
        /// </summary>
        private Velneto.RetailPlatform.Imaging.ImageObjects.IEditImage  Editor { get; set; }
        private Dictionary<FloatingImageLayer, Layer> FloatingImageHoleLayers { get; set; }
        private Velneto.RetailPlatform.Imaging.Common.CTS.CTSFile ProductCTSFile { get; set; }
        private TransparentLabel transparentLabelNavPath;
        private ImageButton imageButtonTextEdit;
        private TransparentLabel transparentLabelMiscText;
        private System.Drawing.Bitmap _emptyHoleBmp;
    
        /// <summary>
        /// The tag and the x, y, scale and angle fields below receive the output of GetLayerInfo in
        /// RotateText; only the angle is used afterwards.
        /// </summary>
        private object editorTag;
        private double x, y, scale, angle;
        /// <summary>
        /// While non-null, ShowProblemWithBannerDialog and ShowProblemWithImagesDialog show
        /// nothing, so a run of failures produces one dialog. It is reset to null on activation and
        /// when the more-pictures panel reports a button.
        /// </summary>
        private KioskMessageBoxXL       _renderErrorDialog = null;
        /// <summary>
        /// Set when a preview request throws. VerifyStartOver then answers yes without asking the
        /// base class.
        /// </summary>
        private bool _forceStartOver = false;

        // add my controls
        ImageButtonWithLabel imageButtonYourText;
        ImageButtonWithLabel imageButtonEditPhoto;
        ImageButtonWithLabel imageButtonYourPicture;
        /// <summary>
        /// Null until KioskViewActivated points it at flatCardEditor, which is why Dispose checks
        /// it before unhooking.
        /// </summary>
        private ImaCompositionEditor currentEditor = null;
        /// <summary>
        /// KioskViewActivated sets it to (-1,-1), so the first border layer always reads as a size
        /// change. That triggers one resume and suspend of the editor's visual synchronization.
        /// </summary>
        private Size _savedBackgroundSize;
        /// <summary>
        /// A guard against overlapping picture adds. While it is true, PagePreviewReady leaves the
        /// existing text layers in place instead of rebuilding them. It is set by
        /// AddNewPictureToPageLargePreview and by a hole selection. It is cleared by the end of
        /// PagePreviewReady, by a loaded banner in CreativesLoaded, by error paths and by
        /// reactivation.
        /// </summary>
        private bool _addingPictureInProgress;
        /// <summary>
        /// An "as" cast, so it is null when the controller lacks the interface. Every access below
        /// then throws a null reference.
        /// </summary>
        private FormCollageBannerComposition.IController MyController
        {
            get
            {
                return Controller as FormCollageBannerComposition.IController;
            }
        }
        /// <summary>
        /// The same cast pattern for the video interface; only the video and initial-picture-index
        /// members go through it.
        /// </summary>
        private FormCollageBannerComposition.IController2 MyController2
        {
            get
            {
                return Controller as FormCollageBannerComposition.IController2;          
            }
        }	

        /// <summary>
        /// When true after a preview, PagePreviewReady moves the active hole to the first empty
        /// fixed hole on page 0 of soft-photo cards. It is cleared when a text layer or a
        /// low-resolution picture is selected, or when a filled hole is chosen.
        /// </summary>
        private bool _autoSelectEmptyImageHole = true;
        private TransparentLabel resolutionWarningLabel;
        private ImageBox imageBoxWarning;

        /// <summary>
        /// InitializeComponent runs first so the controls exist before the logger, the media
        /// singleton and the layer dictionary are set up.
        /// </summary>
        public FormCollageBannerCompositionXL(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormCollageBannerComposition");
            _media = MediaSupport.Instance;
            Editor = null;
            FloatingImageHoleLayers = new Dictionary<FloatingImageLayer, Layer>();
        }

        /// <summary>
        /// Unhooks the editor's LayerChanged handler and removes all of its layers before the base
        /// disposal. currentEditor is null if the view was never activated.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (currentEditor != null)
                {
                    currentEditor.LayerChanged -= new ImaCompositionEditor.LayerChangedEvent(pagePreviewComposition_LayerChanged);
                    currentEditor.Visible = false;
                    currentEditor.RemoveAllLayers(true);
                }

                if( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Designer layout. The editor's LayerChanged, ImageChanged, MouseDown and MouseUp handlers
        /// are wired here once for the form's lifetime. Each SetChildIndex(…, 0) call moves a
        /// control to the front, so the last one, the please-wait label, ends up topmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.imageBoxCardBackground = new ImageBox();
            this.transparentLabelPleaseWait = new TransparentLabel();
            this.transparentLabelNavPath = new TransparentLabel();
            this.imageButtonTextEdit = new ImageButton();
            this.transparentLabelMiscText = new TransparentLabel();
            this.flatCardEditor = new ImaCompositionEditor();
            this.imageButtonYourText = new ImageButtonWithLabel();
            this.imageButtonEditPhoto = new ImageButtonWithLabel();
            this.imageButtonYourPicture = new ImageButtonWithLabel();
            this.resolutionWarningLabel = new TransparentLabel();
            this.imageBoxWarning = new ImageBox();
            this.SuspendLayout();
            // 
            // imageBoxCardBackground
            // 
            this.imageBoxCardBackground.DatabaseKey = "FormEditAddTextMyGreetingsComposition.BorderlessCardBackground";
            this.imageBoxCardBackground.IdentifierForControl = "FormEditAddTextMyGreetingsComposition.BorderlessCardBackground";
            this.imageBoxCardBackground.Location = new System.Drawing.Point(297, 89);
            this.imageBoxCardBackground.Name = "imageBoxCardBackground";
            this.imageBoxCardBackground.Size = new System.Drawing.Size(950, 950);
            this.imageBoxCardBackground.StaticContentControl = false;
            this.imageBoxCardBackground.TabIndex = 92;
            this.imageBoxCardBackground.Visible = false;
            // 
            // transparentLabelPleaseWait
            // 
            this.transparentLabelPleaseWait.DatabaseKey = "Dialog.PleaseWait";
            this.transparentLabelPleaseWait.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.transparentLabelPleaseWait.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.transparentLabelPleaseWait.ForeColor = System.Drawing.Color.White;
            this.transparentLabelPleaseWait.IdentifierForControl = null;
            this.transparentLabelPleaseWait.Location = new System.Drawing.Point(564, 229);
            this.transparentLabelPleaseWait.Name = "transparentLabelPleaseWait";
            this.transparentLabelPleaseWait.Size = new System.Drawing.Size(411, 72);
            this.transparentLabelPleaseWait.StaticContentControl = true;
            this.transparentLabelPleaseWait.TabIndex = 93;
            this.transparentLabelPleaseWait.Text = "transparentLabelPleaseWait";
            this.transparentLabelPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelPleaseWait.TextAlignLocked = false;
            this.transparentLabelPleaseWait.TextColorKey = "ImageCellText.LightGray";
            this.transparentLabelPleaseWait.TextDatabaseKey = "Dialog.PleaseWait";
            this.transparentLabelPleaseWait.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.transparentLabelPleaseWait.TextMargin = 0;
            this.transparentLabelPleaseWait.TextOpacity = 255;
            this.transparentLabelPleaseWait.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.TextUseParentText = true;
            this.transparentLabelPleaseWait.Trimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.Visible = false;
            // 
            // transparentLabelNavPath
            //
            this.transparentLabelNavPath.DatabaseKey = null;
            this.transparentLabelNavPath.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.transparentLabelNavPath.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.transparentLabelNavPath.ForeColor = System.Drawing.Color.White;
            this.transparentLabelNavPath.IdentifierForControl = null;
            this.transparentLabelNavPath.Location = new System.Drawing.Point(450, 853);
            this.transparentLabelNavPath.Name = "transparentLabelNavPath";
            this.transparentLabelNavPath.Size = new System.Drawing.Size(664, 50);
            this.transparentLabelNavPath.StaticContentControl = true;
            this.transparentLabelNavPath.TabIndex = 95;
            this.transparentLabelNavPath.Text = "navPathLabel";
            this.transparentLabelNavPath.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelNavPath.TextAlignLocked = false;
            this.transparentLabelNavPath.TextColorKey = null;
            this.transparentLabelNavPath.TextDatabaseKey = null;
            this.transparentLabelNavPath.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.transparentLabelNavPath.TextMargin = 0;
            this.transparentLabelNavPath.TextOpacity = 255;
            this.transparentLabelNavPath.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelNavPath.TextUseParentText = true;
            this.transparentLabelNavPath.Trimming = System.Drawing.StringTrimming.Word;
            //
            // imageButtonTextEdit.
            //
            this.imageButtonTextEdit.DatabaseKey = "FormMyGreetingsComposition.EditText";
            this.imageButtonTextEdit.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLarge;
            this.imageButtonTextEdit.Hilighted = false;
            this.imageButtonTextEdit.IdentifierForControl = null;
            this.imageButtonTextEdit.Location = new System.Drawing.Point(1140, 229);
            this.imageButtonTextEdit.Name = "imageButtonTextEdit";
            this.imageButtonTextEdit.SecureLogging = false;
            this.imageButtonTextEdit.Size = new System.Drawing.Size(70, 44);
            this.imageButtonTextEdit.StaticContentControl = true;
            this.imageButtonTextEdit.TabIndex = 96;
            this.imageButtonTextEdit.Text = "imageButton1";
            this.imageButtonTextEdit.TextAlignLocked = false;
            this.imageButtonTextEdit.TextColorKey = null;
            this.imageButtonTextEdit.TextDatabaseKey = null;
            this.imageButtonTextEdit.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLarge;
            this.imageButtonTextEdit.TextMargin = 0;
            this.imageButtonTextEdit.TextOpacity = 255;
            this.imageButtonTextEdit.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonTextEdit.TextUseParentText = false;
            this.imageButtonTextEdit.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonTextEdit.UseVisualStyleBackColor = true;
            this.imageButtonTextEdit.Click += new System.EventHandler(this.imageButtonTextEdit_Click);
            //
            //transparentLabelMiscText
            //
            this.transparentLabelMiscText.DatabaseKey = "MyGreetings.YourTextHere";
            this.transparentLabelMiscText.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelMiscText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
            this.transparentLabelMiscText.ForeColor = System.Drawing.Color.White;
            this.transparentLabelMiscText.IdentifierForControl = null;
            this.transparentLabelMiscText.Location = new System.Drawing.Point(625, 415);
            this.transparentLabelMiscText.Name = "transparentLabelMiscText";
            this.transparentLabelMiscText.Size = new System.Drawing.Size(285, 236);
            this.transparentLabelMiscText.StaticContentControl = true;
            this.transparentLabelMiscText.TabIndex = 97;
            this.transparentLabelMiscText.Text = "transparentLabelMiscText";
            this.transparentLabelMiscText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelMiscText.TextAlignLocked = false;
            this.transparentLabelMiscText.TextColorKey = "";
            this.transparentLabelMiscText.TextDatabaseKey = "MyGreetings.YourTextHere";
            this.transparentLabelMiscText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
            this.transparentLabelMiscText.TextMargin = 0;
            this.transparentLabelMiscText.TextOpacity = 255;
            this.transparentLabelMiscText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelMiscText.TextUseParentText = true;
            this.transparentLabelMiscText.Trimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelMiscText.Visible = false;
            // 
            // flatCardEditor
            // 
            this.flatCardEditor.ActiveLayerCorners = ImaCompositionEditor.LayerCorners.All;
            this.flatCardEditor.BackColor = System.Drawing.Color.White;
            this.flatCardEditor.DefaultDropShadowAngle = 135F;
            this.flatCardEditor.DefaultDropShadowBlurWidth = 0.01F;
            this.flatCardEditor.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.flatCardEditor.DefaultDropShadowOffset = 0.01F;
            this.flatCardEditor.DefaultDropShadowOpacity = 0.5F;
            this.flatCardEditor.DefaultLocationLimitMode = ImaCompositionEditor.LocationLimitMode.LimitRoiIntoComposition;
            this.flatCardEditor.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.NotSet;
            this.flatCardEditor.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.ScaleRoi;
            this.flatCardEditor.DefaultScaleLimitMode = ImaCompositionEditor.ScaleLimitMode.LimitSizeToMaxRoi;
            this.flatCardEditor.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.flatCardEditor.DefaultSolidMarginCropBias = 0.2F;
            this.flatCardEditor.DefaultSolidMarginWidth = 0.005F;
            this.flatCardEditor.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.flatCardEditor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.flatCardEditor.HighlightWidth = 4F;
            this.flatCardEditor.HilightColor = System.Drawing.Color.Gold;
            this.flatCardEditor.LayerHitTestMode = ImaCompositionEditor.HitTestMode.Composite;
            this.flatCardEditor.Location = new System.Drawing.Point(181, 222);
            this.flatCardEditor.MinimumContentRoiWH = 0.25F;
            this.flatCardEditor.MinimumLayerRoiWH = 0.25F;
            this.flatCardEditor.MouseWheelMode = ImaCompositionEditor.WheelMode.ScaleSelectedLayer;
            this.flatCardEditor.MouseWheelRotateSnaps = false;
            this.flatCardEditor.Name = "flatCardEditor";
            this.flatCardEditor.RoiPanFactor = 0.1F;
            this.flatCardEditor.RotateSnapDegrees = 0F;
            this.flatCardEditor.Selectable = true;
            this.flatCardEditor.SelectionHilightVisibility = ImaCompositionEditor.HilightVisibility.Visible;
            this.flatCardEditor.SelectNextLayerOnClick = ImaCompositionEditor.SelectNextLayerOnClickMode.SkipEmpty;
            this.flatCardEditor.ShiftFactor = 0.01F;
            this.flatCardEditor.Size = new System.Drawing.Size(1138, 714);
            this.flatCardEditor.SizeHandleDimension = 150;
            this.flatCardEditor.TabIndex = 99;
            this.flatCardEditor.Text = "flatCardEditor";
            this.flatCardEditor.ZoomFactor = 1.05F;
            this.flatCardEditor.LayerChanged += new ImaCompositionEditor.LayerChangedEvent(this.pagePreviewComposition_LayerChanged);
            this.flatCardEditor.ImageChanged += new System.EventHandler(this.pagePreviewComposition_ImageChanged);
            this.flatCardEditor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pagePreviewComposition_MouseDown);
            this.flatCardEditor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pagePreviewComposition_MouseUp);
            // 
            // imageButtonYourText
            // 
            this.imageButtonYourText.ButtonSize = new System.Drawing.Size(111, 91);
            this.imageButtonYourText.Checked = false;
            this.imageButtonYourText.DatabaseKey = "Edit.AddText";
            this.imageButtonYourText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
            this.imageButtonYourText.Hilighted = false;
            this.imageButtonYourText.IdentifierForControl = null;
            this.imageButtonYourText.Location = new System.Drawing.Point(1614, 275);
            this.imageButtonYourText.Name = "imageButtonYourText";
            this.imageButtonYourText.SecureLogging = false;
            this.imageButtonYourText.Size = new System.Drawing.Size(191, 173);
            this.imageButtonYourText.StaticContentControl = true;
            this.imageButtonYourText.TabIndex = 100;
            this.imageButtonYourText.Text = "imageButtonYourText";
            this.imageButtonYourText.TextAlignLocked = false;
            this.imageButtonYourText.TextColorKey = "Dialog.ButtonText";
            this.imageButtonYourText.TextDatabaseKey = "MyGreetings.YourText";
            this.imageButtonYourText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
            this.imageButtonYourText.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.imageButtonYourText.TextMargin = 0;
            this.imageButtonYourText.TextOpacity = 255;
            this.imageButtonYourText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonYourText.TextUseParentText = false;
            this.imageButtonYourText.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonYourText.Click += new System.EventHandler(this.imageButtonYourText_Click);
            // 
            // imageButtonEditPhoto
            // 
            this.imageButtonEditPhoto.ButtonSize = new System.Drawing.Size(111, 91);
            this.imageButtonEditPhoto.Checked = false;
            this.imageButtonEditPhoto.DatabaseKey = "Edit.EditPicture";
            this.imageButtonEditPhoto.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
            this.imageButtonEditPhoto.Hilighted = false;
            this.imageButtonEditPhoto.IdentifierForControl = null;
            this.imageButtonEditPhoto.Location = new System.Drawing.Point(1614, 488);
            this.imageButtonEditPhoto.Name = "imageButtonEditPhoto";
            this.imageButtonEditPhoto.SecureLogging = false;
            this.imageButtonEditPhoto.Size = new System.Drawing.Size(191, 173);
            this.imageButtonEditPhoto.StaticContentControl = true;
            this.imageButtonEditPhoto.TabIndex = 101;
            this.imageButtonEditPhoto.Text = "imageButtonEditPhoto";
            this.imageButtonEditPhoto.TextAlignLocked = false;
            this.imageButtonEditPhoto.TextColorKey = "Dialog.ButtonText";
            this.imageButtonEditPhoto.TextDatabaseKey = "Edit.EditPhoto";
            this.imageButtonEditPhoto.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
            this.imageButtonEditPhoto.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.imageButtonEditPhoto.TextMargin = 0;
            this.imageButtonEditPhoto.TextOpacity = 255;
            this.imageButtonEditPhoto.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonEditPhoto.TextUseParentText = false;
            this.imageButtonEditPhoto.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonEditPhoto.Click += new System.EventHandler(this.imageButtonEditPhoto_Click);
            // 
            // imageButtonYourPicture
            // 
            this.imageButtonYourPicture.ButtonSize = new System.Drawing.Size(111, 91);
            this.imageButtonYourPicture.Checked = false;
            this.imageButtonYourPicture.DatabaseKey = "EditPanel.GetMorePictures";
            this.imageButtonYourPicture.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
            this.imageButtonYourPicture.Hilighted = false;
            this.imageButtonYourPicture.IdentifierForControl = null;
            this.imageButtonYourPicture.Location = new System.Drawing.Point(1614, 707);
            this.imageButtonYourPicture.Name = "imageButtonYourPicture";
            this.imageButtonYourPicture.SecureLogging = false;
            this.imageButtonYourPicture.Size = new System.Drawing.Size(191, 173);
            this.imageButtonYourPicture.StaticContentControl = true;
            this.imageButtonYourPicture.TabIndex = 102;
            this.imageButtonYourPicture.Text = "imageButtonYourPicture";
            this.imageButtonYourPicture.TextAlignLocked = false;
            this.imageButtonYourPicture.TextColorKey = "Dialog.ButtonText";
            this.imageButtonYourPicture.TextDatabaseKey = "MyGreetings.YourPhoto";
            this.imageButtonYourPicture.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
            this.imageButtonYourPicture.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.imageButtonYourPicture.TextMargin = 0;
            this.imageButtonYourPicture.TextOpacity = 255;
            this.imageButtonYourPicture.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonYourPicture.TextUseParentText = false;
            this.imageButtonYourPicture.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonYourPicture.Click += new System.EventHandler(this.imageButtonAddPicture_Click);
            //
            //resolutionWarningLabel
            //
            this.resolutionWarningLabel.DatabaseKey = "ImageHole.ResolutionWarningMessage";
            this.resolutionWarningLabel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
            this.resolutionWarningLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageHoleResolution;
            this.resolutionWarningLabel.ForeColor = System.Drawing.Color.White;
            this.resolutionWarningLabel.IdentifierForControl = null;
            this.resolutionWarningLabel.Location = new System.Drawing.Point(434, 222);
            this.resolutionWarningLabel.Name = "resolutionWarningLabel";
            this.resolutionWarningLabel.Size = new System.Drawing.Size(700, 106);
            this.resolutionWarningLabel.StaticContentControl = true;
            this.resolutionWarningLabel.TabIndex = 105;
            this.resolutionWarningLabel.Text = "resWarningLabel";
            this.resolutionWarningLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.resolutionWarningLabel.TextAlignLocked = false;
            this.resolutionWarningLabel.TextColorKey = "Common.Color.Red";
            this.resolutionWarningLabel.TextDatabaseKey = "ImageHole.ResolutionWarningMessage";
            this.resolutionWarningLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImageHoleResolution;
            this.resolutionWarningLabel.TextMargin = 0;
            this.resolutionWarningLabel.TextOpacity = 255;
            this.resolutionWarningLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.resolutionWarningLabel.TextUseParentText = true;
            this.resolutionWarningLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.resolutionWarningLabel.Visible = false;
            // 
            // imageBoxWarning
            // 
            this.imageBoxWarning.DatabaseKey = "TN32ImageCellXL.WarningGlyph";
            this.imageBoxWarning.IdentifierForControl = "TN32ImageCellXL.WarningGlyph";
            this.imageBoxWarning.Location = new System.Drawing.Point(398, 229);
            this.imageBoxWarning.Name = "imageBoxWarning";
            this.imageBoxWarning.Size = new System.Drawing.Size(20, 18);
            this.imageBoxWarning.StaticContentControl = false;
            this.imageBoxWarning.TabIndex = 106;
            this.imageBoxWarning.Visible = false;
            // 
            // FormCollageBannerComposition
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1292, 1036);
            this.Controls.Add(this.transparentLabelPleaseWait);
            this.Controls.Add(this.imageBoxWarning);
            this.Controls.Add(this.resolutionWarningLabel);
            this.Controls.Add(this.transparentLabelMiscText);
            this.Controls.Add(this.transparentLabelNavPath);
            this.Controls.Add(this.imageButtonTextEdit);
            this.Controls.Add(this.flatCardEditor);
            this.Controls.Add(this.imageButtonYourPicture);
            this.Controls.Add(this.imageButtonEditPhoto);
            this.Controls.Add(this.imageButtonYourText);
            this.Controls.Add(this.imageBoxCardBackground);
            this.MessageTextKey = "FormCollageBannerComposition.Message";
            this.Name = "FormCollageBannerCompositionXL";
            this.ShowInTaskbar = false;
            this.Text = "FormCollageBannerCompositionXL";
            this.Controls.SetChildIndex(this.imageBoxCardBackground, 0);
            this.Controls.SetChildIndex(this.imageButtonYourText, 0);
            this.Controls.SetChildIndex(this.imageButtonEditPhoto, 0);
            this.Controls.SetChildIndex(this.imageButtonYourPicture, 0);
            this.Controls.SetChildIndex(this.flatCardEditor, 0);
            this.Controls.SetChildIndex(this.imageButtonTextEdit, 0);
            this.Controls.SetChildIndex(this.transparentLabelNavPath, 0);
            this.Controls.SetChildIndex(this.transparentLabelMiscText, 0);
            this.Controls.SetChildIndex(this.resolutionWarningLabel, 0);
            this.Controls.SetChildIndex(this.imageBoxWarning, 0);
            this.Controls.SetChildIndex(this.transparentLabelPleaseWait, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Lets the controller decide whether this view is shown or skipped.
        /// </summary>
        public override ViewChange InitializeKioskFormView()
        {
            return MyController.ShouldShowForm();
        }

        /// <summary>
        /// The order matters. State is reset before EnteringForm. currentEditor must be set before
        /// PreviewSize reads its size. Handlers are hooked before LoadCreatives so that no
        /// controller event is missed. InitializeForm hides the editor until a preview arrives.
        /// </summary>
        public void KioskViewActivated()
        {
            _logger.LogInfo("KioskViewActivated - Entering");
            this.Interval = 3000;
            StartCheckingForMediaGone();
            // Each visit starts with empty-hole auto-selection on and no picture add pending.
            _autoSelectEmptyImageHole = true;
            _addingPictureInProgress = false;
            // reset so we get a new error dialog next time
            _renderErrorDialog = null;
            // A size no image can have, so the first AddBorderLayer always counts as a change.
            _savedBackgroundSize.Width = -1;
            _savedBackgroundSize.Height = -1;
            ViewBusy = false;
            _formActive = true;
            // Clearing the composite makes the next PagePreviewReady read it again from the Editor
            // instead of reusing the last visit's object.
            LayeredObject = null;
            LayeredComposite = null;
            MyController.EnteringForm();
            currentEditor = flatCardEditor;
            // Previews are rendered at the editor's own pixel size, so the image fills the control
            // without rescaling.
            MyController.PreviewSize = new Size(currentEditor.Width, currentEditor.Height);

            HookUpEventHandlers();
            InitializeForm();

            flatCardEditor.HilightColor = System.Drawing.Color.Gold;
            resolutionWarningLabel.Visible = false;
            imageBoxWarning.Visible = false;
            // StartPreviewPleaseWaitMsg forces its argument to true, so the please-wait label is
            // shown at once and flashes until a preview or an error stops the timer.
            StartPreviewPleaseWaitMsg(false);

            // Rendering is not started here. It begins in MyController_CreativesLoaded when the
            // controller raises CreativesLoaded.
            if (!MyController.LoadCreatives())
                ViewBusy = false;
        }

        private delegate void HelperDelegate(bool working);

        /// <summary>
        /// Called off the UI thread, it re-invokes itself synchronously on the UI thread; the
        /// UI-thread call has no further body.
        /// </summary>
        private void SetDoingLengthyOperation(bool working)
        {
            if (InvokeRequired)
            {
                Invoke(new HelperDelegate(SetDoingLengthyOperation), new object[] { working });
            }
        }

        public void KioskViewReActivated()
        {

        }

        /// <summary>
        /// Disposes the edit and text panels so their owned windows cannot cover other forms. The
        /// more-pictures panel is only hidden, and its visibility is recorded in the controller.
        /// </summary>
        public void KioskViewSuspended()
        {
            _logger.LogInfo("Form is no longer in the front.  We will dismiss the edit panels because it may block other forms and dialogs");
            DisposeEditPanels();
        }

        /// <summary>
        /// Clearing _formActive makes any callback still in flight return without touching the
        /// controls.
        /// </summary>
        public override void KioskViewRemoved()
        {
            _formActive = false;
            StopCheckingForMediaGone();
        }

        #region IKioskActionSettings Members

        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "Common.Done"; }
        }

        #endregion

        #region IKioskNavigationPanelSettings Members

        public override bool PreviousVisible
        {
            get
            {
                return true;
            }
        }

        public override bool StartOverVisible
        {
            get
            {
                return true;
            }
        }

        #endregion 

        #region Member variables

        /// <summary>
        /// Re-entrancy flag for ProcessNextLayerEvent. While one layer event is being handled,
        /// further events only wait in the queue.
        /// </summary>
        private bool _guiUpdateInProgress= false;
        /// <summary>
        /// A snapshot of one LayerChanged call's arguments, so that events raised during handling
        /// can be queued and processed later in order.
        /// </summary>
        private class LayerChangedEvent
        {
            public int layerIndex;
            public object tag;
            public ImaCompositionEditor.LayerChangeMode whatChanged;
            public double val1;
            public double val2;

            public LayerChangedEvent(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
            {
                this.layerIndex = layerIndex;
                this.tag = tag;
                this.whatChanged = whatChanged;
                this.val1 = val1;
                this.val2 = val2;
            }
        }
        /// <summary>
        /// FIFO of pending layer events. It is filled by pagePreviewComposition_LayerChanged and
        /// drained one event per call of ProcessNextLayerEvent.
        /// </summary>
        private Queue<LayerChangedEvent> layerChangedQueue = new Queue<LayerChangedEvent>();
        #endregion

        #region Delegate handlers

        /// <summary>
        /// Drop callback from the more-pictures panel. An empty active hole gets the picture added.
        /// A filled one is replaced only when the selected layer is a background or floating image.
        /// It returns true only when a render was queued. The render is posted with BeginInvoke, so
        /// it runs after the lock is released and this call returns.
        /// </summary>
        public bool AddNewPictureToPageLargePreview(int imageIndex, Point dropPoint)
        {
            bool retVal = false;

            // A second drop before the first preview arrives is refused. The flag is cleared by
            // PagePreviewReady, CreativesLoaded, a ProcessLayerEvent failure or reactivation.
            if (_addingPictureInProgress)
               return false;

            _addingPictureInProgress = true;
            // Stored in the controller, where the panel-creating code later halves it to pick the
            // starting thumbnail.
            InitialDisplayImageIndex = imageIndex;
            try
            { 
                lock (_renderLock)
                {
                    if (MyController.ActiveImageHoleEmpty)
                    {
                        MyController.AddPictureToPage(imageIndex);
                        BeginInvoke(new MethodInvoker(RenderPreview));
                        retVal = true;
                    }
                    else
                    {
                        // Reads the selected editor layer's tag to decide whether a replacement
                        // applies; text layers never take a picture.
                        IEditableLayer iel = (IEditableLayer)currentEditor.GetLayerTag(currentEditor.SelectedLayerIndex);
                        if (iel is ILayeredBackgroundImage || iel is FloatingImageLayer)
                        {
                            MyController.ReplacePictureOnPage(imageIndex);
                            BeginInvoke(new MethodInvoker(RenderPreview));
                            retVal = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormCollageBannerComposition: Error adding the image to the page:" + ex + ex.StackTrace);
            }
            return retVal;
        }

        /// <summary>
        /// This view never accepts drops onto the scroller.
        /// </summary>
        public bool AddNewPictureToPageOnSmoothScroller(int imageIndex, Point dropPoint)
        {
            return false;
        }

        // Callback for MorePicturesPanel
        public void morePicturesButtonClick(string buttonTag)
        {
            // Clearing the dialog field lets a later render failure show its dialog again.
            _renderErrorDialog = null;  // reset so we get a new error dialog next time

            // Only "changeInput" is acted on. The view leaves with all panels disposed and asks
            // the controller for new pictures, flagging that the pictures panel should pop up on
            // return.
            switch (buttonTag)
            {
                case "changeInput":
                    MyController.AutoPopupPicturesPanelOnEntry = true;
                    LeavingForm(true);
                    InitialDisplayImageIndex = 0;
                    MyController.GetUserPictures();
                    break;
            }
        }

        // This property is part of the ImorePicturePanel Interface.
        public bool MorePicturesPanelVisible
        {
            // Only records the state in the controller; showing and hiding the panel happen
            // elsewhere.
            set
            {
                MyController.MorePicturesPanelVisible = value;
            }
        }

        // This property is part of the ImorePicturePanel Interface.
        public bool ChangeBackgroundPanelVisible
        {
            // Writes are ignored; this view has no background panel.
            set
            {
            }
        }

        public Rectangle previewerBounds
        {
            get
            {
                // Editor bounds in this form's client coordinates, which the more-pictures panel
                // uses as its drop target.
                return currentEditor.Bounds;
            }
        }

        public Rectangle scrollerBounds
        {
            get
            {
                Rectangle foo = new Rectangle(0, 0, 1, 1);
                return foo;
            }
        }

        public void ShowMaxPicturesPerPageWarning(Form owner)
        {
        }


        #endregion

        /// <summary>
        /// Fonts offered by the font panel come straight from the controller.
        /// </summary>
        public List<string> FontNameList
        {
            get
            {
                return MyController.FontNameList;
            }
        }

        #region ITextEditPanel callbacks
        public bool rotateEnabled
        {
            get
            {
                return _rotateEnabled;
            }
            // Only stored; the Rotate command does not consult it.
            set
            {
                _rotateEnabled = value;
            }
        }

        /// <summary>
        /// Reads always return true. Any write, whatever its value, disposes the panels and puts
        /// the editor back in layer-highlight mouse mode.
        /// </summary>
        public bool editPanelClosed
        {
            get
            {
                return true;
            }
            set
            {
                DisposeEditPanels();
                currentEditor.MouseMode = ImaCompositionEditor.EditMode.HilightLayers;
            }
        }

        // Handles the click on the pan and zoom - direction pad
        public void anyButtonClick(string buttonTag)
        {
            if (ViewBusy)
                return;
            
            switch (buttonTag)
            {
                case "ZoomIn":
                    if( LayeredObject is FloatingImageLayer)
                    {
                        currentEditor.ZoomLayerIn(currentEditor.SelectedLayerIndex);
                    }
                    else
                    {
                        currentEditor.ZoomLayerContentIn(currentEditor.SelectedLayerIndex);
                    }
                    break;
                case "ZoomOut":
                    if( LayeredObject is FloatingImageLayer)
                    {
                        currentEditor.ZoomLayerOut(currentEditor.SelectedLayerIndex);
                    }
                    else
                    {
                        currentEditor.ZoomLayerContentOut(currentEditor.SelectedLayerIndex);
                    }
                    break;
                // Adding to X shifts the content window, and X is clamped so the window stays
                // inside the image. Example: width 0.6 and X 0.38 give 0.43, and 0.43 + 0.6 = 1.03
                // > 1, so X becomes 0.4. The new ROI is then sent through the same layer-changed
                // path the editor uses, so the model is updated as well.
                case "moveLeft":
                    System.Drawing.RectangleF roi;
                    if( LayeredObject is Velneto.RetailPlatform.LayeredCompositeUtilities.FloatingImageLayer)
                    {
                        roi = currentEditor.GetLayerRoi(currentEditor.SelectedLayerIndex);
                    }
                    else
                    {
                        // Receives the hole index from GetLayerContentRoi; it is not used here.
                        int edithole = 0;
                        roi = currentEditor.GetLayerContentRoi(currentEditor.SelectedLayerIndex, ref edithole);
                    }
                    roi.X += currentEditor.ZoomFactor - 1f;
                    // check for excessive left panning
                    if ((roi.X + roi.Width) > 1)
                    {
                        roi.X = 1f - roi.Width;
                    }
                    if (LayeredObject is Velneto.RetailPlatform.LayeredCompositeUtilities.FloatingImageLayer)
                    {
                        currentEditor.SetLayerRoi(currentEditor.SelectedLayerIndex, roi);
                        pagePreviewComposition_LayerChanged(currentEditor.SelectedLayerIndex, LayeredObject, ImaCompositionEditor.LayerChangeMode.BackgroundLayerContentMoved, roi.X, roi.Y);
                    }
                    else
                    {
                        currentEditor.SetLayerContentRoi(currentEditor.SelectedLayerIndex, roi);
                        pagePreviewComposition_LayerChanged(currentEditor.SelectedLayerIndex, LayeredObject, ImaCompositionEditor.LayerChangeMode.LayerContentMoved, roi.X, roi.Y);
                    }   
                    break;
                // The mirror of moveLeft: X decreases by one step and is clamped at 0.
                case "moveRight":
                    int editZoomIn = 0;
                    if (LayeredObject is Velneto.RetailPlatform.LayeredCompositeUtilities.FloatingImageLayer)
                    {
                        roi = currentEditor.GetLayerRoi(currentEditor.SelectedLayerIndex);
                    }
                    else
                    {
                        roi = currentEditor.GetLayerContentRoi(currentEditor.SelectedLayerIndex, ref editZoomIn);
                    }
                    roi.X -= currentEditor.ZoomFactor - 1f;
                    // check for excessive right panning
                    if (roi.X < 0)
                    {
                        roi.X = 0;
                    }

                    if (LayeredObject is Velneto.RetailPlatform.LayeredCompositeUtilities.FloatingImageLayer)
                    {
                        currentEditor.SetLayerRoi(currentEditor.SelectedLayerIndex, roi);
                        pagePreviewComposition_LayerChanged(currentEditor.SelectedLayerIndex, LayeredObject, ImaCompositionEditor.LayerChangeMode.BackgroundLayerContentMoved, roi.X, roi.Y);
                    }
                    else
                    {
                        currentEditor.SetLayerContentRoi(currentEditor.SelectedLayerIndex, roi);
                        pagePreviewComposition_LayerChanged(currentEditor.SelectedLayerIndex, LayeredObject, ImaCompositionEditor.LayerChangeMode.LayerContentMoved, roi.X, roi.Y);
                    }             
                    break;
                // Y increases by one step, and it is clamped so that Y + Height does not exceed 1.
                case "moveUp":
                    int editZoomOut = 0;
                    if (LayeredObject is Velneto.RetailPlatform.LayeredCompositeUtilities.FloatingImageLayer)
                    {
                        roi = currentEditor.GetLayerRoi(currentEditor.SelectedLayerIndex);
                    }
                    else
                    {
                        roi = currentEditor.GetLayerContentRoi(currentEditor.SelectedLayerIndex, ref editZoomOut);
                    }
                    roi.Y += currentEditor.ZoomFactor - 1f;
                    // check for excessive up panning
                    if ((roi.Y + roi.Height) > 1)
                    {
                        roi.Y = 1f - roi.Height;
                    }

                    if (LayeredObject is Velneto.RetailPlatform.LayeredCompositeUtilities.FloatingImageLayer)
                    {
                        currentEditor.SetLayerRoi(currentEditor.SelectedLayerIndex, roi);
                        pagePreviewComposition_LayerChanged(currentEditor.SelectedLayerIndex, LayeredObject, ImaCompositionEditor.LayerChangeMode.BackgroundLayerContentMoved, roi.X, roi.Y);
                    }
                    else
                    {
                        currentEditor.SetLayerContentRoi(currentEditor.SelectedLayerIndex, roi);
                        pagePreviewComposition_LayerChanged(currentEditor.SelectedLayerIndex, LayeredObject, ImaCompositionEditor.LayerChangeMode.LayerContentMoved, roi.X, roi.Y);
                    }                   
                    break;
                // Y decreases by one step and is clamped at 0.
                case "moveDown":
                    int editorZoomIn = 0;
                    if (LayeredObject is Velneto.RetailPlatform.LayeredCompositeUtilities.FloatingImageLayer)
                    {
                        roi = currentEditor.GetLayerRoi(currentEditor.SelectedLayerIndex);
                    }
                    else
                    {
                        roi = currentEditor.GetLayerContentRoi(currentEditor.SelectedLayerIndex, ref editorZoomIn);
                    }
                    roi.Y -= currentEditor.ZoomFactor - 1f;
                    // check for excessive down panning
                    if (roi.Y < 0)
                    {
                        roi.Y = 0;
                    }
                    	
                    if (LayeredObject is Velneto.RetailPlatform.LayeredCompositeUtilities.FloatingImageLayer)
                    {
                        currentEditor.SetLayerRoi(currentEditor.SelectedLayerIndex, roi);
                        pagePreviewComposition_LayerChanged(currentEditor.SelectedLayerIndex, LayeredObject, ImaCompositionEditor.LayerChangeMode.BackgroundLayerContentMoved, roi.X, roi.Y);
                    }
                    else
                    {
                        currentEditor.SetLayerContentRoi(currentEditor.SelectedLayerIndex, roi);
                        pagePreviewComposition_LayerChanged(currentEditor.SelectedLayerIndex, LayeredObject, ImaCompositionEditor.LayerChangeMode.LayerContentMoved, roi.X, roi.Y);
                    }   
                    
                    break;
                // Only background-image layers rotate. The controller rotates the picture data,
                // and the editor rotates its displayed content by 270° clockwise, so both views of
                // the picture stay in step.
                case "Rotate":
                    if (LayeredObject is ILayeredBackgroundImage)
                    {
                        MyController.RotatePicture();
                        currentEditor.RotateFlipLayerContentImage(currentEditor.SelectedLayerIndex,
                            System.Drawing.RotateFlipType.Rotate270FlipNone);
                    }
                    break;
                 // Each picture-edit command closes the panels first and then hands the flow to
                 // the controller's matching edit.
                 case "Enhancement":
                    DisposeEditPanels();
                    MyController.EnhancePictureEdit();
                    break;

                case "RetouchEditButton":
                    DisposeEditPanels();
                    MyController.RetouchPictureEdit();
                    break;

                case "PetEyeEditButton":
                    DisposeEditPanels();
                    MyController.PetEyePictureEdit();
                    break;

                case "RedEyeEditButton":
                    DisposeEditPanels();
                    MyController.RedEyePictureEdit();
                    break;

                case "BritContEditButton":
                    DisposeEditPanels();
                    MyController.BritContPictureEdit();
                    break;

                case "SepiaEditButton":
                    DisposeEditPanels();
                    MyController.SepiaPictureEdit();
                    break;

                case "ColorAdjustEditButton":
                    DisposeEditPanels();
                    MyController.ColorAdjustPictureEdit();
                    break;

                case "VibrancyEditButton":
                    DisposeEditPanels();
                    MyController.ColorRestoreEdit();
                    break;

                case "ZoomCropEditButton":
                    DisposeEditPanels();
                    MyController.ZoomCropPictureEdit();
                    break;

                // The picture is removed from the model with no hole left behind, and its editor
                // layer is dropped. CurrentLayer becomes -1, so the next preview chooses a default
                // selection.
                case "DeletePictureButton":
                    DisposeEditPanels();
                    MyController.DeletePictureFromPage(false);
                    currentEditor.RemoveLayer(currentEditor.SelectedLayerIndex, false);
                    MyController.CurrentLayer = -1;
                    BeginInvoke(new MethodInvoker(RenderPreview));
                    break;
            }
        }

        /// <summary>
        ///  Property that determines whether the 'move down' control is enabled.
        /// </summary>
        /// <remarks>
        /// <para>
        ///  This buttons moves the image down on this product.
        /// </para>
        /// </remarks>
        public bool moveDownEnabled
        {
            // False with no selection. Floating layers report whether the whole layer ROI can pan
            // down, and background images whether their content ROI can. Text layers return the
            // flag cached by UpdatePanelButtons. Writes are ignored.
            get
            {
                bool retVal = false;
                if (currentEditor.SelectedLayerIndex == -1)
                    return retVal;

                if (LayeredObject is FloatingImageLayer)
                {
                    ImaCompositionEditor.RoiPanDirection direction = currentEditor.CanPanLayerRoi(currentEditor.SelectedLayerIndex);
                    retVal = ((direction & ImaCompositionEditor.RoiPanDirection.Down) == ImaCompositionEditor.RoiPanDirection.Down);
                }
                else if (LayeredObject is ILayeredBackgroundImage)
                {
                    ImaCompositionEditor.RoiPanDirection direction = currentEditor.CanPanLayerContentRoi(currentEditor.SelectedLayerIndex);
                    retVal = ((direction & ImaCompositionEditor.RoiPanDirection.Down) == ImaCompositionEditor.RoiPanDirection.Down);
                }
                else if (LayeredObject is LayeredTextBox)
                {
                    retVal = _moveDownEnabled;
                }
                return retVal;               
            }
            set
            {
            }
        }

        /// <summary>
        ///  Property that determines whether the 'move left' control is enabled.
        /// </summary>
        /// <remarks>
        /// <para>
        ///  This buttons moves the image left on this product.
        /// </para>
        /// </remarks>
        public bool moveLeftEnabled
        {
            // Same per-layer-type rules as moveDownEnabled, testing the Left pan flag.
            get
            {
                bool retVal = false;
                if (currentEditor.SelectedLayerIndex == -1)
                    return retVal;

                if (LayeredObject is FloatingImageLayer)
                {
                    ImaCompositionEditor.RoiPanDirection direction = currentEditor.CanPanLayerRoi(currentEditor.SelectedLayerIndex);
                    retVal = ((direction & ImaCompositionEditor.RoiPanDirection.Left) == ImaCompositionEditor.RoiPanDirection.Left);
                }
                else if (LayeredObject is ILayeredBackgroundImage)
                {
                    ImaCompositionEditor.RoiPanDirection direction = currentEditor.CanPanLayerContentRoi(currentEditor.SelectedLayerIndex);
                    retVal = ((direction & ImaCompositionEditor.RoiPanDirection.Left) == ImaCompositionEditor.RoiPanDirection.Left);
                }
                else if (LayeredObject is LayeredTextBox)
                {
                    retVal = _moveLeftEnabled;
                }
                return retVal;
            }
            set
            {
            }
        }

        /// <summary>
        ///  Property that determines whether the 'move right' control is enabled.
        /// </summary>
        /// <remarks>
        /// <para>
        ///  This buttons moves the image right on this product.
        /// </para>
        /// </remarks>
        public bool moveRightEnabled
        {
            // Same per-layer-type rules as moveDownEnabled, testing the Right pan flag.
            get
            {
                bool retVal = false;
                if (currentEditor.SelectedLayerIndex == -1)
                    return retVal;

                if (LayeredObject is FloatingImageLayer)
                {
                    ImaCompositionEditor.RoiPanDirection direction = currentEditor.CanPanLayerRoi(currentEditor.SelectedLayerIndex);
                    retVal = ((direction & ImaCompositionEditor.RoiPanDirection.Right) == ImaCompositionEditor.RoiPanDirection.Right);
                }
                else if (LayeredObject is ILayeredBackgroundImage)
                {
                    ImaCompositionEditor.RoiPanDirection direction = currentEditor.CanPanLayerContentRoi(currentEditor.SelectedLayerIndex);
                    retVal = ((direction & ImaCompositionEditor.RoiPanDirection.Right) == ImaCompositionEditor.RoiPanDirection.Right);
                }
                else if (LayeredObject is LayeredTextBox)
                {
                    retVal = _moveRightEnabled;
                }
                return retVal;
            }
            set
            {
            }
        }

        /// <summary>
        ///  Property that determines whether the 'move up' control is enabled.
        /// </summary>
        /// <remarks>
        /// <para>
        ///  This buttons moves the image up on this product.
        /// </para>
        /// </remarks>
        public bool moveUpEnabled
        {
            // Same per-layer-type rules as moveDownEnabled, testing the Up pan flag.
            get
            {
                bool retVal = false;
                if (currentEditor.SelectedLayerIndex == -1)
                    return retVal;

                if (LayeredObject is FloatingImageLayer)
                {
                    ImaCompositionEditor.RoiPanDirection direction = currentEditor.CanPanLayerRoi(currentEditor.SelectedLayerIndex);
                    retVal = ((direction & ImaCompositionEditor.RoiPanDirection.Up) == ImaCompositionEditor.RoiPanDirection.Up);
                }
                else if (LayeredObject is ILayeredBackgroundImage)
                {
                    ImaCompositionEditor.RoiPanDirection direction = currentEditor.CanPanLayerContentRoi(currentEditor.SelectedLayerIndex);
                    retVal = ((direction & ImaCompositionEditor.RoiPanDirection.Up) == ImaCompositionEditor.RoiPanDirection.Up);
                }
                else if (LayeredObject is LayeredTextBox)
                {
                    retVal = _moveUpEnabled;
                }
                return retVal;
              }
            set
            {
            }
        }

        /// <summary>
        ///  Property that determines whether the 'zoom in' control is enabled.
        /// </summary>
        /// <remarks>
        /// <para>
        ///  This buttons zooms into the image right on this product.
        /// </para>
        /// </remarks>
        public bool zoomInEnabled
        {
            // Text layers ask CanZoomLayerIn like floating layers, because they scale as a whole
            // layer. Background images ask about zooming their content. Writes are ignored.
            get
            {
                bool retVal = false;
                if (currentEditor.SelectedLayerIndex == -1)
                    return retVal;

                if (LayeredObject is FloatingImageLayer)
                {
                    retVal = currentEditor.CanZoomLayerIn(currentEditor.SelectedLayerIndex);
                }
                else if (LayeredObject is ILayeredBackgroundImage)
                {
                    retVal = currentEditor.CanZoomContentIn(currentEditor.SelectedLayerIndex);
                }
                else if (LayeredObject is LayeredTextBox)
                {
                    retVal = currentEditor.CanZoomLayerIn(currentEditor.SelectedLayerIndex);
                }
                return retVal;
            }
            set
            {
            }
        }

        /// <summary>
        ///  Property that determines whether the 'zoom out' control is enabled.
        /// </summary>
        /// <remarks>
        /// <para>
        ///  This buttons zooms out of the image right on this product.
        /// </para>
        /// </remarks>
        public bool zoomOutEnabled
        {
            // The zoom-out counterpart of zoomInEnabled, with the same per-type split.
            get
            {
                bool retVal = false;
                if (currentEditor.SelectedLayerIndex == -1)
                    return retVal;

                if (LayeredObject is FloatingImageLayer)
                {
                    retVal = currentEditor.CanZoomLayerOut(currentEditor.SelectedLayerIndex);
                }
                else if (LayeredObject is ILayeredBackgroundImage)
                {
                    retVal = currentEditor.CanZoomContentOut(currentEditor.SelectedLayerIndex);
                }
                else if (LayeredObject is LayeredTextBox)
                {
                    retVal = currentEditor.CanZoomLayerOut(currentEditor.SelectedLayerIndex);
                }
                return retVal;
            }
            set
            {
            }
        }

        #region ITextEditPanel Properties
        /// <summary>
        /// This property and the six after it pass straight through to the controller, so the
        /// enable state survives panel re-creation.
        /// </summary>
        public bool colorEnabled
        {
            get
            {
                return MyController.ColorEnabled;
            }
            set
            {
                MyController.ColorEnabled = value;
            }
        }

        public bool fontEnabled
        {
            get
            {
                return MyController.FontEnabled;
            }
            set
            {
                MyController.FontEnabled = value;
            }
        }

        public bool alignmentEnabled
        {
            get
            {
                return MyController.AlignmentEnabled;
            }
            set
            {
                MyController.AlignmentEnabled = value;
            }
        }

        public bool positionEnabled
        {
            get
            {
                return MyController.PositionEnabled;
            }
            set
            {
                MyController.PositionEnabled = value;
            }
        }

        public bool addTextEnabled
        {
            get
            {
                return MyController.AddTextEnabled;
            }
            set
            {
                MyController.AddTextEnabled = value;
            }
        }

        public bool editTextEnabled
        {
            get
            {
                return MyController.EditTextEnabled;
            }
            set
            {
                MyController.EditTextEnabled = value;
            }
        }

        public bool deleteTextEnabled
        {
            get
            {
                return MyController.DeleteTextEnabled;
            }
            set
            {
                MyController.DeleteTextEnabled = value;
            }
        }
        #endregion

        #endregion 

        #region IDragWindowTarget Members

        /// <summary>
        /// The drag window reports the pointer in screen coordinates, and WasLetGo converts them
        /// with PointToClient.
        /// </summary>
        public Point Position
        {
            set
            {
                _dropPosition = value;
            }
        }

        /// <summary>
        /// With no current object or no layers it returns at once, leaving _dropPosition and
        /// _dragWindow untouched. A drop inside the editor swaps the selected picture with the one
        /// under the point. The swap needs a selected layer other than layer 0, and a different
        /// topmost layer at that point.
        /// </summary>
        public void WasLetGo(DragWindow dw)
        {
            if (LayeredObject == null || currentEditor.LayerCount == 0)
            {
                return;
            }
            bool tooMany = false;
            if (currentEditor.Bounds.Contains(PointToClient(_dropPosition)))
            {
                try
                {
                    // need to figure out what image is there
                    int[] indexAtScreenPoint = currentEditor.GetLayersAtScreenPoint(_dropPosition); // find the current image at that point try to swap current shown image with one user selected
                    // The first entry of the hit list is taken as the target layer.
                    if (indexAtScreenPoint != null && indexAtScreenPoint.Length > 0 && currentEditor.SelectedLayerIndex != 0 && indexAtScreenPoint[0] != currentEditor.SelectedLayerIndex)
                    {
                        // Non-picture tags give null through the "as" casts, and
                        // SwapPicturesInPage receives those nulls as they are.
                        CreativePictureInfo sourcePicture = currentEditor.GetLayerTag(currentEditor.SelectedLayerIndex) as CreativePictureInfo;
                        CreativePictureInfo destinationPicture = currentEditor.GetLayerTag(indexAtScreenPoint[0]) as CreativePictureInfo;
                        MyController.SwapPicturesInPage(MyController.CurrentPage, sourcePicture, destinationPicture);
                        BeginInvoke(new MethodInvoker(RenderPreview));
                        _logger.LogInfo("FormCollageBannerComposition--WasLetGo(): MyController.CurrentLayer:" + MyController.CurrentLayer.ToString()
                                        + "destinationPicture:" + indexAtScreenPoint[0].ToString() + "Current Page:" + MyController.CurrentPage);
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogErr("FormCollageBannerComposition--WasLetGo(): Dropped on Preview Page" + ex + ex.StackTrace);
                }
            }
            // Reset whether or not a swap happened, so a stale point cannot affect the next drop.
            _dropPosition = new Point(0,0);
            if (_dragWindow != null)
            {
                _dragWindow.Dispose();
                _dragWindow = null;
            }
            if (tooMany)
            {
                ShowMessageBoxWarning("FormMyGreetingComposition.MaxPicturesPerPageReached", new string[] { MyController.MaxPicturesPerPage.ToString() }, this);
            }
        }

        #endregion

        #region QueueManagerButton Property Members

        /// <summary>
        /// Indicates whether or not the Queue Management Button is visible
        /// </summary>
        public override bool QueueManagerButtonVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Indicates whether or not the Queue Management Button is visible when in idle mode
        /// </summary>
        public override bool QueueManagerButtonVisibleWhenIdle
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region methods moved from my base class

        /// <summary>
        /// With arguments, the text is built through the media's substitution lookup; without them,
        /// the key is resolved by the message box. It auto-dismisses on button 0 after 30 seconds
        /// and blocks until closed.
        /// </summary>
        protected void ShowMessageBoxWarning(string textKey, string[] messageArgs, Form owner)
        {
            KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 30;
            if (messageArgs == null)
                messageBox.MessageDatabaseKey = textKey;
            else
            {
                messageBox.MessageText = _media.GetTextStringSubst(textKey, messageArgs);
            }

            messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageBox.Owner = owner;
            messageBox.StartPosition = FormStartPosition.Manual;
            messageBox.Location = new Point(10, 121);
            messageBox.ShowDialog();
        }

        /// <summary>
        /// Like ShowMessageBoxWarning, but always with a plain message key.
        /// </summary>
        protected void ShowMessageBoxError(string textKey, Form owner)
        {
            KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
            messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 30;
            messageBox.MessageDatabaseKey = textKey;
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageBox.Owner = owner;
            messageBox.StartPosition = FormStartPosition.Manual;
            messageBox.Location = new Point(10, 121);
            messageBox.ShowDialog();
        }

        #endregion

        #region Interface Methods and local methods

        /// <summary>
        /// Returns null when nothing is selected or when the tag is not an ILayeredObject.
        /// </summary>
        private ILayeredObject SelectedLayer(ImaCompositionEditor editor)
        {
            int selectedIndex = editor.SelectedLayerIndex;
            if (selectedIndex >= 0)
            {
                return editor.GetLayerTag(selectedIndex) as ILayeredObject;
            }
            return null;
        }

        private string FormatEditorEvent(int editorIndex, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
        {
            return string.Format("Index = {0}, Event = {1}, val1 = {2}, val2 = {3}", editorIndex, whatChanged.ToString(), val1, val2);
        }

        /// <summary>
        /// Entry point for the editor's LayerChanged event, also called directly by the pan
        /// commands. The event is queued first so that a call made during handling is not lost.
        /// </summary>
        private void pagePreviewComposition_LayerChanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
        {
            layerChangedQueue.Enqueue(new LayerChangedEvent(layerIndex, tag, whatChanged, val1, val2));
            ProcessNextLayerEvent();
        }

        /// <summary>
        /// Handles at most one event per call. ProcessLayerEvent posts another call through
        /// BeginInvoke when it finishes, which drains the queue one event per message-loop turn.
        /// </summary>
        private void ProcessNextLayerEvent()
        {
           if (!_guiUpdateInProgress && layerChangedQueue.Count > 0)
           {
               _guiUpdateInProgress = true;
               LayerChangedEvent nextEvent = layerChangedQueue.Dequeue();
               ProcessLayerEvent(nextEvent);
               _guiUpdateInProgress = false;
           }
        }

        /// <summary>
        /// Records the tag as LayeredObject, then acts only for text boxes and background images.
        /// After the switch it commits LayeredComposite back through an edit on the Editor. Any
        /// failure cancels an open edit, and the next queued event is always scheduled.
        /// </summary>
        private void ProcessLayerEvent(LayerChangedEvent changeEvent)
        {
            int    layerIndex = changeEvent.layerIndex;
            object tag = changeEvent.tag;
            ImaCompositionEditor.LayerChangeMode whatChanged = changeEvent.whatChanged;
            double val1 = changeEvent.val1;
            double val2 = changeEvent.val2;

            string message = FormatEditorEvent(layerIndex, whatChanged, val1, val2);
            LayeredObject = (IEditableLayer)tag;
           
            try
            {
                if ((LayeredObject is ILayeredBackgroundImage) || (LayeredObject is LayeredTextBox))
                 {
                    switch (whatChanged)
                    {
                        case ImaCompositionEditor.LayerChangeMode.LayerSelected:
                            // On page 1 with no pictures and no text objects, selecting a layer
                            // with no client object prompts the user to add a picture or text
                            // instead of selecting it.
                            if (MyController.CurrentPage == 1 && MyController.GetNumberOfPicturesOnCurrentPage() == 0 && LayeredComposite.LayeredObjectCount ==  0)
                            {
                                ILayeredObject ilo = tag as ILayeredObject;   // not selectable while the locked image hole is empty
                                if (ilo.ClientObj == null)
                                {
                                    MyController.CurrentLayer = -1;
                                    ShowAddPictureTextDialog();
                                    RenderPreview();
                                }
                            }
                            else
                            {
                                // Records the selection. For text, the layer's color, font and
                                // justification are copied to the controller so the text panels
                                // open with its values, and the resolution warning is cleared.
                                MyController.CurrentLayer = layerIndex;
                                if (LayeredObject is LayeredTextBox)
                                {
                                    MyController.CurrentColor = (LayeredObject as LayeredTextBox).TextColor;
                                    MyController.CurrentFont = (LayeredObject as LayeredTextBox).TextFontName;
                                    MyController.Justification2 = (LayeredObject as LayeredTextBox).TextJustification;
                                    imageBoxWarning.Visible = false;
                                    flatCardEditor.HilightColor = System.Drawing.Color.Gold;
                                    resolutionWarningLabel.Visible = false;
                                    this._autoSelectEmptyImageHole = false;
                                }
                                else if (LayeredObject is LayeredBackgroundImage)
                                {
                                    // A filled hole is checked for resolution. A low one turns the
                                    // highlight red, shows the warning and stops empty-hole
                                    // auto-selection.
                                    if (!MyController.ActiveImageHoleEmpty)
                                    {
                                        bool isResolutionOK = (Editor as ProductInfo).ResolutionOK(MyController.ActiveImageHole);
                                        if (!isResolutionOK)
                                        {
                                            _autoSelectEmptyImageHole = false;
                                            flatCardEditor.HilightColor = System.Drawing.Color.Red;
                                            resolutionWarningLabel.Visible = true;
                                            imageBoxWarning.Visible = true;
                                        }
                                        else
                                        {
                                            _autoSelectEmptyImageHole = true;
                                            flatCardEditor.HilightColor = System.Drawing.Color.Gold;
                                            resolutionWarningLabel.Visible = false;
                                            imageBoxWarning.Visible = false;
                                        }
                                    }
                                    else
                                        _autoSelectEmptyImageHole = true;
                                }
                            }
                            UpdateControls(whatChanged);
                            break;
                        // Layer 0 is the background and is ignored. For text, the node is removed
                        // from the page info kept in the editor's Tag, and the object is removed
                        // from the composite. The composite index is the editor index minus the
                        // number of image layers. Example: border at 0 and text at 1 and 2;
                        // deleting editor layer 2 removes composite object 1.
                        case ImaCompositionEditor.LayerChangeMode.LayerDeleted:
                            if (layerIndex != 0) // bg
                            {
                                if (LayeredObject is LayeredTextBox)
                                {
                                    ILayeredObject ilo = tag as ILayeredObject;
                                    MGCHelper.NodeInfo mgcNodeInfo = ilo.ClientObj as MGCHelper.NodeInfo;
                                    if (mgcNodeInfo != null)
                                    {
                                        (currentEditor.Tag as CreativePageInfo)._nodes.Remove(mgcNodeInfo);
                                    }
                                    // remove the node from the layered composite
                                    int layersThatAreTextBoxes = 0;
                                    for (int i = 0; i < currentEditor.LayerCount; i++)
                                    {
                                        IEditableLayer iel = (IEditableLayer)currentEditor.GetLayerTag(i);
                                        if (iel is ILayeredBackgroundImage || iel is FloatingImageLayer)
                                        {
                                            layersThatAreTextBoxes++;
                                        }
                                    }

                                    LayeredComposite.RemoveLayeredObject(layerIndex - layersThatAreTextBoxes);
                                }
                                UpdateControls(whatChanged);
                                MyController.CurrentLayer = -1;
                                RenderPreview();
                            }
                            break;
                        case ImaCompositionEditor.LayerChangeMode.LayerInCompositionMoved:
                            {
                                // val1 and val2 carry the new location, copied onto the model
                                // object.
                                LayeredObject.XLocation = val1;
                                LayeredObject.YLocation = val2;
                                UpdateControls(whatChanged);
                                break;
                            }
                        case ImaCompositionEditor.LayerChangeMode.LayerInCompositionRotated:
                            {
                                // val1 carries the new angle.
                                LayeredObject.RotationAngle = val1;
                                break;
                            }
                        case ImaCompositionEditor.LayerChangeMode.LayerInCompositionZoomed:
                            {
                                // val1 carries the new scale. Text is re-rendered at the editor's
                                // long side so it stays sharp at the new size.
                                LayeredObject.ScaleFactor = val1;                                                                
                                 if (LayeredObject is LayeredTextBox)
                                {
                                    Image im = LayeredObject.GetImageForEditor(currentEditor.LongSideSize);
                                    LayeredTextBox lto = (LayeredTextBox)LayeredObject;
                                    currentEditor.SetLayerImage(layerIndex, im, true);
                                } 
                                break;
                            }
                        case ImaCompositionEditor.LayerChangeMode.BackgroundLayerContentMoved:
                        case ImaCompositionEditor.LayerChangeMode.BackgroundLayerContentRotated:
                            {
                                // The model ROI is replaced with the editor's layer ROI, and the
                                // picture panel's buttons are refreshed to match it.
                                LayeredObject.Roi = new Roi(currentEditor.GetLayerRoi(layerIndex));
                                if (_editPicturePanel != null) 
                                    _editPicturePanel.UpdateButtons();
                                break;
                            }
                        case ImaCompositionEditor.LayerChangeMode.LayerContentMoved:
                        case ImaCompositionEditor.LayerChangeMode.LayerContentRotated:
                            {
                                if (Editor is ProductInfo)
                                {
                                    // The controller's active hole is trusted over the hole the
                                    // editor reports. The two can differ when events arrive
                                    // quickly, in which case a warning is logged.
                                    int activeHole = MyController.ActiveImageHole;
                                    int editorHoleIndex = 0;
                                    Roi roi = new Roi(currentEditor.GetLayerContentRoi(layerIndex, ref editorHoleIndex));
                                    if (activeHole != editorHoleIndex)
                                    {
                                        _logger.LogWarn(@"Index's are out sync. usually caused by fast fingers. using last known good hole index,  holeIndex {0} , bad index is editorHoleIndex {1}", activeHole.ToString(), editorHoleIndex.ToString());
                                    }


                                    // Load the data into the LayeredComposite. Layer components will not update automatically.
                                    if (((Editor as ProductInfo)[activeHole] as IImageDataSupplier) != null)
                                    {
                                        ((Editor as ProductInfo)[activeHole] as IImageDataSupplier).RegionOfInterest = roi;
                                        // After the crop changes, the picture panel is refreshed
                                        // and resolution is checked again. The highlight turns red
                                        // or gold accordingly.
                                        if (_editPicturePanel != null)
                                            _editPicturePanel.UpdateButtons();
                                        bool isResolutionOK = (Editor as ProductInfo).ResolutionOK(activeHole);
                                        if (!isResolutionOK)
                                        {
                                            _autoSelectEmptyImageHole = false;
                                            flatCardEditor.HilightColor = System.Drawing.Color.Red;
                                            resolutionWarningLabel.Visible = true;
                                            imageBoxWarning.Visible = true;
                                        }
                                        else
                                        {
                                            flatCardEditor.HilightColor = System.Drawing.Color.Gold;
                                            resolutionWarningLabel.Visible = false;
                                            imageBoxWarning.Visible = false;
                                        }
                                    }
                                }
                                break;
                            }
                        case ImaCompositionEditor.LayerChangeMode.ImageHoleSelected:
                            currentEditor.SuspendVisualSynchronization();
                            // val1 carries the chosen hole. Auto-selection stays on only if that
                            // hole is empty.
                            MyController.ActiveImageHole = (int)val1;
                            if( MyController.ActiveImageHoleEmpty)
                            {
                                _autoSelectEmptyImageHole = true;
                            }
                            else
                            {
                                _autoSelectEmptyImageHole = false;
                            }
                            // Marks a picture change in flight, so the preview this render
                            // triggers keeps the text layers. Visual synchronization stays
                            // suspended until PagePreviewReady resumes it.
                            _addingPictureInProgress = true;
                            RenderPreview();
                            break;
                    }

                    // Write the changed object back into the LayeredComposite
                    LayeredCompositeHelper lc = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                    // The composite object is attached to the edit and committed with
                    // EndEdit(true). A null helper throws and is handled by the catch below.
                    lc.LayeredComposite = LayeredComposite;
                    Editor.EndEdit(true);
                }
            }
            catch (Exception e)
            {
                // A pending edit is cancelled so that the product info is not left in the middle
                // of an edit.
                if (Editor != null && Editor.CurrentEdit != null && Editor.CurrentEdit.Length > 0)
                {
                    Editor.EndEdit(false);
                }
                _addingPictureInProgress = false;
                _logger.LogErr("Exception thrown in pagePreviewComposition_LayerChanged {0}", e.ToString());
            }

            // try to deal with missed layer changed events and edits pump them back through after rendering is complete
            BeginInvoke(new MethodInvoker(ProcessNextLayerEvent));
           
        }

        private void pagePreviewComposition_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // After a drag ends, the controls are refreshed as for a move, so the text edit button
            // follows the layer.
            UpdateControls(ImaCompositionEditor.LayerChangeMode.LayerInCompositionMoved);

        }

        private void pagePreviewComposition_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The text edit button is hidden while the user drags, then repositioned on mouse up.
            if (imageButtonTextEdit.Visible)
                imageButtonTextEdit.Hide();
        }

        /// <summary>
        /// Tells the user that more photos are needed, with one button. HandleAction returns right
        /// after it, so the user stays on this view.
        /// </summary>
        private void ShowPhotosNeededDialog()
        {
            KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
            messageBox.ButtonDatabaseKeys = "Dialog.Yellow.Button.Previous";
            messageBox.LabelDatabaseKeys = "Common.OK";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            messageBox.MessageDatabaseKey = "FormCollageBanner.PhotosNeeded";
            messageBox.Owner = this;
            messageBox.ShowDialog();
        }

        /// <summary>
        /// Buttons are Continue (0) and Cancel (1). The method returns true only for Cancel, and
        /// HandleAction proceeds when it returns false.
        /// </summary>
        private bool ShowResolutionWarning()
        {
            KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
            messageBox.ButtonDatabaseKeys = "Dialog.Button.Continue,Dialog.Button.Cancel";
            messageBox.LabelDatabaseKeys = "Common.Continue,Common.Cancel";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            messageBox.MessageDatabaseKey = "MultiHoleProduct.ResolutionWarningMessage";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageBox.Owner = this;
            messageBox.ShowDialog();
            return (messageBox.ButtonPressed == 1);
        }

        /// <summary>
        /// Button 0 opens the picture flow, button 1 the text flow, and button 2 cancels.
        /// </summary>
        private void ShowAddPictureTextDialog()
        {
            KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Question";
            messageBox.ButtonDatabaseKeys = "FormOmOrderDetails.ChangeQty,FormBorderComposition.AddText,Dialog.Button.Cancel";
            messageBox.LabelDatabaseKeys = "MyGreetings.YourPhoto,MyGreetings.YourText,Common.Cancel";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            messageBox.MessageDatabaseKey = "MyGreetings.PlaceHolderMessage";
            messageBox.Owner = this;
            messageBox.ShowDialog();

            // handle cancel
            if (messageBox.ButtonPressed == 2) // Cancel
                return;

            if (messageBox.ButtonPressed == 1) // Your Text
            {
                yourText();
            }
            if (messageBox.ButtonPressed == 0) // Your Pictures
            {
                yourPicture();
            }
        }



        /// <summary>
        /// Reopens panels from controller state. The edit-picture panel opens on its saved page
        /// when that page is 0 or more, and the more-pictures panel opens when recorded as visible.
        /// </summary>
        private void ShowAnyPanels()
        {
            // Show the Edit Picture Panel
            if (MyController.EditPicturePanelPage >= 0)
            {
                if (_editPicturePanel == null)
                {
                    _editPicturePanel = new FormEditPicturePanelXL(this);
                }
                currentEditor.MouseMode = ImaCompositionEditor.EditMode.HilightLayers;
                _editPicturePanel.setCurrentPagePanel(MyController.EditPicturePanelPage);
                _editPicturePanel.Owner = this;
                _editPicturePanel.UpdateButtons();
                _editPicturePanel.Location = new Point(1480, 89); 
                _editPicturePanel.Show();
            }

            // Show the MorePicturesPanel
            if (MyController.MorePicturesPanelVisible)
            {
                if(_morePicturesPanel == null)
                {
                    int initialPictureIndex = InitialDisplayImageIndex/2;   // since each collage template has 2 photos, advance by alternating
                    // Reset after use, so later panels start from the first picture.
                    InitialDisplayImageIndex = 0;
                    _morePicturesPanel = new FormMorePicturesPanelXL(this, MyController.CurrentProductItems, initialPictureIndex);
                    _morePicturesPanel.Owner = this;
                    _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                    _morePicturesPanel.Location = new Point(1480, 89);
                }
                _morePicturesPanel.Show();
                MessageTextKey = "FormCollageBannerComposition.MessageMorePictures";
            }
        }

        /// <summary>
        /// Panels are closed but the more-pictures panel is kept, so it can be shown again quickly.
        /// </summary>
        private void DisposeEditPanels()
        {
            DisposeEditPanels(false);
        }

        /// <summary>
        /// The edit-picture panel records its page in the controller when visible, or -1 when
        /// hidden, so ShowAnyPanels can restore it. The more-pictures panel records its visibility
        /// and is hidden, and disposed only when disposeEverything is true. The four text panels
        /// are always disposed and nulled.
        /// </summary>
        private void DisposeEditPanels(bool disposeEverything)
        {
            if (_editPicturePanel != null)
            {
                if (_editPicturePanel.Visible)
                {
                    MyController.EditPicturePanelPage = _editPicturePanel.CurrentPagePanel;
                    _editPicturePanel.Hide();
                }
                else
                {
                    MyController.EditPicturePanelPage = -1; // just to be sure
                }

                _editPicturePanel.Dispose();
                _editPicturePanel = null;
            }
            if (_morePicturesPanel != null)
            {
                if (_morePicturesPanel.Visible)
                {
                    MyController.MorePicturesPanelVisible = true;
                }
                else
                {
                    MyController.MorePicturesPanelVisible = false;
                }
                _morePicturesPanel.Hide();
                if (disposeEverything)
                {
                    _morePicturesPanel.Dispose();
                    _morePicturesPanel = null;
                }
            }
            if (_textOptionsPanel != null)
            {
                _textOptionsPanel.Hide();
                _textOptionsPanel.Dispose();
                _textOptionsPanel = null;
            }
            if (_colorPanel != null)
            {
                _colorPanel.Hide();
                _colorPanel.Dispose();
                _colorPanel = null;
            }
            if (_positionPanel != null)
            {
                _positionPanel.Hide();
                _positionPanel.Dispose();
                _positionPanel = null;
            }
            if (_fontPanel != null)
            {
                _fontPanel.Hide();
                _fontPanel.Dispose();
                _fontPanel = null;
            }
            if (_alignmentPanel != null)
            {
                _alignmentPanel.Hide();
                _alignmentPanel.Dispose();
                _alignmentPanel = null;
            }
        }

        /// <summary>
        /// The controller's hole rectangle is relative to the editor, so the editor's location is
        /// added to get form coordinates. If the label's text measures wider than the hole, the
        /// label switches to the ButtonLarge font category.
        /// </summary>
        private void PositionPleaseWaitLabel(Graphics g, int i)
        {
            Rectangle holeRect = MyController.GetHoleRectangle(i);
            holeRect.X = holeRect.X + currentEditor.Location.X;
            holeRect.Y = holeRect.Y + currentEditor.Location.Y;
            _imageHolePleaseWaitLabels[i].Location = new Point(holeRect.X, holeRect.Y);
            _imageHolePleaseWaitLabels[i].Size = new System.Drawing.Size(holeRect.Width, holeRect.Height);
            string s = _imageHolePleaseWaitLabels[i].TextLoaded;
            if (g.MeasureString(s, _imageHolePleaseWaitLabels[i].TextFont).Width > _imageHolePleaseWaitLabels[i].Width)
            {
                _imageHolePleaseWaitLabels[i].FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLarge;
            }
        }

        /// <summary>
        /// Shows the hole's label at once and adds the hole to the flashing set under its lock.
        /// </summary>
        private void ActivateImageHolePleaseWait(int imageHole)
        {
            _imageHolePleaseWaitLabels[imageHole].RefreshBackground();
            _imageHolePleaseWaitLabels[imageHole].Visible = true;
            _imageHolePleaseWaitLabels[imageHole].Update();
            lock (_activePleaseWaitLabels)
            {
                _activePleaseWaitLabels.Add(imageHole);
            }
        }

        /// <summary>
        /// The set is copied under the lock, so adds or clears during iteration cannot break the
        /// loop. One shared visibility flag is toggled, so all active labels blink together.
        /// </summary>
        void ImageHolePleaseWaitFlashTimer_Tick(object sender, EventArgs e)
        {
            ArrayList activePleaseWaitLabels;
            lock (_activePleaseWaitLabels)
            {
                activePleaseWaitLabels = (ArrayList)_activePleaseWaitLabels.Clone();
            }
            _imageHolePleaseWaitVisible = !_imageHolePleaseWaitVisible;
            foreach (int imageHole in activePleaseWaitLabels)
            {
                if (_imageHolePleaseWaitLabels[imageHole] != null)
                {
                    _imageHolePleaseWaitLabels[imageHole].Visible = _imageHolePleaseWaitVisible;
                }
            }
        }

        /// <summary>
        /// The first read creates and starts a 500 ms timer. Setting null stops it, unhooks it and
        /// disposes it, while a non-null value is ignored, so the next read makes a fresh timer.
        /// </summary>
        private Timer ImageHolePleaseWaitFlashTimer
        {
            get
            {
                lock (this)
                {
                    if (_imageHolePleaseWaitFlashTimer == null)
                    {
                        _imageHolePleaseWaitFlashTimer = new Timer();
                        _imageHolePleaseWaitFlashTimer.Interval = 500;
                        _imageHolePleaseWaitFlashTimer.Tick += new EventHandler(ImageHolePleaseWaitFlashTimer_Tick);
                        _imageHolePleaseWaitFlashTimer.Enabled = true;
                    }
                    return _imageHolePleaseWaitFlashTimer;
                }
            }
            set
            {
                lock (this)
                {
                    if (value == null && _imageHolePleaseWaitFlashTimer != null)
                    {
                        _imageHolePleaseWaitFlashTimer.Stop();
                        _imageHolePleaseWaitFlashTimer.Tick -= new EventHandler(ImageHolePleaseWaitFlashTimer_Tick);
                        _imageHolePleaseWaitFlashTimer.Dispose();
                        _imageHolePleaseWaitFlashTimer = null;
                    }
                }
            }
        }

        /// <summary>
        /// May be raised off the UI thread, so it re-posts itself. With no banner it throws on
        /// purpose so the local catch runs: that disables the buttons, hides the editor and shows
        /// the could-not-display message.
        /// </summary>
        private void MyController_CreativesLoaded()
        {
            _logger.LogInfo("MyController_CreativesLoaded - Entering");
            try
            {
                if (!_formActive) return; // form closed

                if (InvokeRequired)
                {
                    BeginInvoke(new FormCollageBannerComposition.CreativesLoadedHandler(MyController_CreativesLoaded));
                    return;
                }

                if (MyController.BannerLoaded)
                {
                    _addingPictureInProgress = false;
                    // The render is posted rather than run here, so this handler returns before
                    // the controller starts work.
                    BeginInvoke(new MethodInvoker(RenderPreview));
                }
                else
                {
                    throw new Exception("Current creative is null. Creative Category Path: " + MyController.DisplayCreativeCategoryPath);
                }
            }
            catch (Exception ex)
            {
                ViewBusy = false;
                PleaseWaitFlashTimer = null;
                imageButtonEditPhoto.Enabled = false;
                imageButtonYourText.Enabled = false;
                imageButtonYourPicture.Enabled = false;
                imageButtonTextEdit.Hide();
                currentEditor.Hide();
                transparentLabelPleaseWait.Hide();
                transparentLabelMiscText.TextDatabaseKey = "FormCollageBanner.CouldNotDisplayBanner";
                transparentLabelMiscText.Show();
                _logger.LogErr("Exception caught in MyController_CreativesLoaded.\n" + ex.ToString());
            }
        }

        /// <summary>
        /// Only text layers whose size is editable can shrink. A missing minimum is logged and
        /// treated as no. The size compared is the best-fit size when set, otherwise the fixed size
        /// when UseFixedTextSize is on. Example: best-fit 40 and minimum 24 give true, while 24
        /// gives false.
        /// </summary>
        private bool CanShrinkSelectedLayer()
        {
            if (currentEditor.SelectedLayerIndex < 0)
                return false;
            IEditableLayer selectedIel = (IEditableLayer)currentEditor.GetLayerTag(currentEditor.SelectedLayerIndex);
            if (selectedIel is LayeredTextBox)
            {
                TextBoxRP tb = (TextBoxRP)(selectedIel as LayeredTextBox).TextBoxRP;
                if (tb.FontSizeReadOnly)
                    return false;

                float? minFontSize = (selectedIel as LayeredTextBox).FontPointSizeMin;
                if (!minFontSize.HasValue)
                {
                    _logger.LogErr("CanShrinkSelectedLayer encountered null FontPointSizeMin, using FontPointSize: {0} . Text sizing disabled for CardContent.Id; {1} ", (selectedIel as LayeredTextBox).FontPointSize.ToString(), MyController.CurrentCreative.MyCard.CardContent.Id.ToString());
                    return false;
                }
               
                minFontSize = (selectedIel as LayeredTextBox).FontPointSizeMin;
                if ((selectedIel as LayeredTextBox).FontPointSizeBestFit != null)
                    return (((selectedIel as LayeredTextBox).FontPointSizeBestFit > minFontSize) && ((selectedIel as LayeredTextBox).FontPointSizeBestFit != null));
                else if ((selectedIel as LayeredTextBox).UseFixedTextSize)
                    return (((selectedIel as LayeredTextBox).FontPointSize > minFontSize) && ((selectedIel as LayeredTextBox).FontPointSize != null));
                return false;
            }
            return false;
        }

        /// <summary>
        /// The ceiling is the smaller of the height-based maximum and FontPointSizeMax, rounded
        /// down. Example: 71.6 and 96 give 71, so a best-fit size of 60 can grow and 71 cannot. A
        /// missing FontPointSizeMax is logged and treated as no.
        /// </summary>
        private bool CanEnlargeSelectedLayer()
        {
            if (currentEditor.SelectedLayerIndex < 0)
                return false;
            IEditableLayer selectedIel = (IEditableLayer)currentEditor.GetLayerTag(currentEditor.SelectedLayerIndex);
            if (selectedIel is LayeredTextBox)
            {
                TextBoxRP tb = (TextBoxRP)(selectedIel as LayeredTextBox).TextBoxRP;
                if (tb.FontSizeReadOnly)
                    return false;

                float? maxFontSize = (selectedIel as LayeredTextBox).FontPointSizeMax;
                if (!maxFontSize.HasValue)
                {
                    _logger.LogErr("CanEnlargeSelectedLayer encountered null FontPointSizeMax, using FontPointSize: {0} . Text sizing disabled for CardContent.Id; {1} ", (selectedIel as LayeredTextBox).FontPointSize.ToString(), MyController.CurrentCreative.MyCard.CardContent.Id.ToString());
                    return false;
                }
                
                maxFontSize = tb.MaxFontSizeForHeight < maxFontSize ? tb.MaxFontSizeForHeight : (selectedIel as LayeredTextBox).FontPointSizeMax;
                maxFontSize = ((float)Math.Floor((double)maxFontSize));
                if ((selectedIel as LayeredTextBox).FontPointSizeBestFit != null)
                {
                    return (((selectedIel as LayeredTextBox).FontPointSizeBestFit < maxFontSize) && ((selectedIel as LayeredTextBox).FontPointSizeBestFit != null));
                }
                else if ((selectedIel as LayeredTextBox).UseFixedTextSize)
                {
                    return (((selectedIel as LayeredTextBox).FontPointSize < maxFontSize) && ((selectedIel as LayeredTextBox).FontPointSize != null));
                }

                return false;
            }
            return false;
        }

        //This should fire every time the selected creative or the selected page change
        //It must run on the UI thread because it changes the editor's layers.
        private void MyController_PagePreviewReady(int page, CreativePageInfo pageInfo, int holeIndex, Image img)
        {
            // Rebuilds the editor for the current page. It marks the view busy and stops the
            // please-wait flash. Under the render lock it places the border and hole content,
            // rebuilds the text layers, chooses a selection, and resumes drawing. Any failure
            // hides the editor and shows the could-not-display message.
            _logger.LogInfo("MyController_PagePreviewReady - Entering");
            try
            {
                if (!_formActive) return; // form closed

                if (InvokeRequired)
                {
                    object[] objArray = { page, pageInfo, holeIndex, img };
                    BeginInvoke(new FormCollageBannerComposition.PagePreviewReadyHandler(MyController_PagePreviewReady), objArray);
                    return;
                }

                // Navigation, timeouts and edits are ignored until the rebuild completes.
                ViewBusy = true;
                PleaseWaitFlashTimer = null;
                transparentLabelPleaseWait.Hide();
                transparentLabelMiscText.Hide();

                // Previews for a page other than the controller's current page change no layers.
                if (page == MyController.CurrentPage)
                {
                    lock (_renderLock)
                    {
                        // The page info is kept in the editor's Tag, where the layer-deleted
                        // branch reads its node list.
                        currentEditor.Tag = pageInfo;
                        // Drawing is held off until ResumeVisualSynchronization, so partial
                        // rebuilds are never shown.
                        currentEditor.SuspendVisualSynchronization();
                        currentEditor.ForeColor = currentEditor.BackColor; // this lets the init add/remove layers
                        Editor = MyController.CurrentProductInfo as IEditImage;  // gets the product info after load card

                        // The composite is read once per visit. EndEdit(false) closes the edit
                        // without committing anything.
                        if (LayeredComposite == null)
                        {
                            LayeredCompositeHelper lc = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                            LayeredComposite = lc != null ? lc.LayeredComposite : null;
                            Editor.EndEdit(false);
                        }

                        // Soft-photo cards with fixed holes on page 0 get a border layer with one
                        // rectangle per hole. With the active hole empty, the rendered preview is
                        // the background. Otherwise the page's own background is used, together
                        // with the active hole's content image and the controller's ROI.
                        if (MyController.CardClass == MGCHelper.CardClass.StandardSoftPhoto || MyController.CardClass == MGCHelper.CardClass.StandardSoftPhotoBirthday)
                        {
                            if (MyController.FixedImageHolesOnCurrentPage > 0 && MyController.CurrentPage == 0)
                            {
                                Image contentImage = null;
                                Image background = img;
                                RectangleF editorRoi = new RectangleF(0, 0, 1, 1);
                                List<RectangleF> hrlist = pageInfo.FixedImageNodeLocations;

                                ProductInfo productInfo = (Editor as ProductInfo);
                                if (!MyController.ActiveImageHoleEmpty)
                                {
                                    IImageDataSupplier ids = (IImageDataSupplier)productInfo[MyController.ActiveImageHole];
                                    background = pageInfo._background;
                                    if (background == null)
                                    {
                                        throw new Exception("productInfo.GetBorderImage returned a null image. Creative Category Path: " + MyController.DisplayCreativeCategoryPath);
                                    }
                                    editorRoi = MyController.ActiveImageROI;


                                    // The content is fetched at the editor's longer side, for
                                    // example 1138 for a 1138×714 editor.
                                    uint longSideSize = (uint)Math.Max(currentEditor.Width, currentEditor.Height);

                                    contentImage = productInfo.GetHoleContentImage(MyController.ActiveImageHole, longSideSize, Velneto.RetailPlatform.Imaging.Common.ImageSize.Product);

                                }

                                // The first preview adds the border layer. A background size
                                // different from the saved one cycles synchronization once, and
                                // the active hole is then selected on layer 0.
                                if (currentEditor.LayerCount == 0) // Initialize
                                {
                                    currentEditor.AddBorderLayer(background, hrlist.ToArray(), LayeredComposite.Background, 0, contentImage, editorRoi);
                                    if (_savedBackgroundSize != background.Size)
                                    {
                                        _savedBackgroundSize = background.Size;
                                        currentEditor.ResumeVisualSynchronization();
                                        currentEditor.SuspendVisualSynchronization();
                                    }
                                    currentEditor.SelectLayerContentHole(0, MyController.ActiveImageHole);
                                }
                                else
                                {
                                    // Later previews update layer 0's image and content in place
                                    // instead of adding a layer.
                                    int layerIndex = 0;
                                    currentEditor.SetLayerImageAndContent(layerIndex, img, true, contentImage, true, editorRoi);
                                }
                                // Resolution state is shown only for a filled active hole; an
                                // empty one always shows gold with no warning.
                                if (!MyController.ActiveImageHoleEmpty)
                                {
                                    bool isResolutionOK = productInfo.ResolutionOK(MyController.ActiveImageHole);
                                    if (!isResolutionOK)
                                    {
                                        _autoSelectEmptyImageHole = false;
                                        flatCardEditor.HilightColor = System.Drawing.Color.Red;
                                        resolutionWarningLabel.Visible = true;
                                        imageBoxWarning.Visible = true;
                                    }
                                    else
                                    {
                                        flatCardEditor.HilightColor = System.Drawing.Color.Gold;
                                        resolutionWarningLabel.Visible = false;
                                        imageBoxWarning.Visible = false;
                                    }
                                }
                                else
                                {
                                    flatCardEditor.HilightColor = System.Drawing.Color.Gold;
                                    resolutionWarningLabel.Visible = false;
                                    imageBoxWarning.Visible = false;
                                }
                            }
                        }

                        // Unless a picture change is in flight, every text layer is rebuilt from
                        // the composite. Removal runs from the top down to index 1, so removals do
                        // not shift indexes still to visit, and layer 0 is kept.
                        if (!_addingPictureInProgress)
                        {
                            // remove the text layers
                            for (int i = currentEditor.LayerCount - 1; i > 0; i--)
                            {
                                object objItem = currentEditor.GetLayerTag(i);
                                if (objItem is LayeredTextBox)
                                {
                                    currentEditor.RemoveLayer(i, false, false, false);
                                }
                            }

                            // add the nodes
                            _logger.LogInfo("MyController_PagePreviewReady - Adding Text Layers");
                            for (int i = 0; i < LayeredComposite.LayeredObjectCount; i++)
                            {
                                ILayeredObject ilo = LayeredComposite.GetLayeredObject(i);
                                TextBoxRP rp = (TextBoxRP)((LayeredTextBox)ilo).TextBoxRP;
                                Image im = ((IEditableLayer)ilo).GetImageForEditor(currentEditor.LongSideSize);

                                // Each composite object becomes a new top layer, and AddLayer
                                // returns its index for the settings below.
                                int layerIndex = currentEditor.AddLayer(im, (IEditableLayer)ilo); 

                                double maxScale = 1d;
                                double minScale = 0.01;

                                // A text layer may be placed anywhere inside the whole composition
                                // and scaled from 0.01 to 1, bounded by that area.
                                currentEditor.SetLayerContainRoi(layerIndex, new RectangleF(0f, 0f, 1f, 1f));
                                currentEditor.SetLayerLocationLimitMode(layerIndex, ImaCompositionEditor.LocationLimitMode.LimitLocationToComposition);
                                currentEditor.SetLayerMaxScale(layerIndex, maxScale);
                                currentEditor.SetLayerMinScale(layerIndex, minScale);
                                currentEditor.SetLayerScaleLimitMode(layerIndex, ImaCompositionEditor.ScaleLimitMode.LimitSizeToContainRoi);

                                try
                                {
                                    // Each pass overwrites the controller's values, so the last
                                    // text object's font, color and justification remain.
                                    MyController.CurrentFont = (LayeredComposite.GetLayeredObject(i) as LayeredTextBox).TextFontName;
                                    MyController.CurrentColor = (LayeredComposite.GetLayeredObject(i) as LayeredTextBox).TextColor;
                                    MyController.Justification2 = (LayeredComposite.GetLayeredObject(i) as LayeredTextBox).TextJustification;
                                }
                                catch (Exception logger)
                                {
                                    _logger.LogErr("Error trying to update the color, font and justification for the now selected node {0}", logger.ToString());
                                }

                                // Editable text boxes get a dotted gray outline over a
                                // half-transparent white fill, with alpha 0x80 = 128.
                                if (rp != null && !rp.SuggestedTextReadOnly)
                                {
                                    Color colorTextBoxBorder = Color.Gray;
                                    Color colorTextBoxBackground = Color.White;

                                    currentEditor.EnableLayerBoundsHighlight(layerIndex, Color.FromArgb(0xFF, colorTextBoxBorder), Color.FromArgb(0x80, colorTextBoxBackground), System.Drawing.Drawing2D.DashStyle.Dot, new float[] { 2, 2 });
                                }
                            }
                        }

                        // Select a layer. if current layer is empty optionally select a suggested text layer over a text box
                        _logger.LogInfo("MyController_PagePreviewReady - Selecting Layer");
                        // Selection order: the controller's current layer is kept. If it is -1,
                        // the first editable text layer is chosen, then a floating background,
                        // then the first fixed background.
                        int firstFixedBackgroundHole = -1;
                        int firstFloatingBackgroundHole = -1;
                        int firstTextBoxNotPrefilled = -1;
                        int curLayer = MyController.CurrentLayer;
                        int iEmptyHole;

                        // On soft-photo page 0, a saved selection of layer 0 is dropped when any
                        // fixed hole is empty, so the search below runs.
                        if ((MyController.CardClass == MGCHelper.CardClass.StandardSoftPhoto || MyController.CardClass == MGCHelper.CardClass.StandardSoftPhotoBirthday)
                                && MyController.CurrentPage == 0 && curLayer == 0)
                        {
                            for (iEmptyHole = 0; iEmptyHole < MyController.FixedImageHolesOnCurrentPage; iEmptyHole++)
                            {
                                if (MyController.ImageHoleEmpty(iEmptyHole))
                                {
                                    MyController.CurrentLayer = -1;
                                    curLayer = -1;
                                    break;
                                }
                            }
                        }

                        // look for the first editable text layer and the first background layer
                        for (int i = 0; i < currentEditor.LayerCount; i++)
                        {
                            IEditableLayer iel = (IEditableLayer)currentEditor.GetLayerTag(i);
                            if (iel is LayeredTextBox)
                            {
                                TextBoxRP tb = (TextBoxRP)(iel as LayeredTextBox).TextBoxRP;
                                if (!tb.SuggestedTextReadOnly && curLayer == -1 && firstTextBoxNotPrefilled == -1)
                                    firstTextBoxNotPrefilled = i;
                            }
                            else if ((iel is ILayeredBackgroundImage) && curLayer == -1 && firstFixedBackgroundHole == -1)
                            {
                                firstFixedBackgroundHole = i;
                            }
                        }


                        if (curLayer == -1)
                        {
                            if (firstTextBoxNotPrefilled != -1)
                            {
                                curLayer = firstTextBoxNotPrefilled;
                            }
                            else if (firstFloatingBackgroundHole != -1)
                            {
                                curLayer = firstFloatingBackgroundHole;
                            }
                            else if (firstFixedBackgroundHole != -1)
                            {
                                curLayer = firstFixedBackgroundHole;
                            }
                        }

                        // An empty fixed hole on soft-photo page 0 overrides the choice with the
                        // background layer. Example: hole 1 empty with layers [border, editable
                        // text] first picks 1, then switches to 0.
                        if ((MyController.CardClass == MGCHelper.CardClass.StandardSoftPhoto || MyController.CardClass == MGCHelper.CardClass.StandardSoftPhotoBirthday)
                            && (MyController.CurrentPage == 0))
                        {
                            for (iEmptyHole = 0; iEmptyHole < MyController.FixedImageHolesOnCurrentPage; iEmptyHole++)
                            {
                                if (MyController.ImageHoleEmpty(iEmptyHole))
                                {
                                    if (firstFixedBackgroundHole != -1)
                                    {
                                        curLayer = firstFixedBackgroundHole;
                                        break;
                                    }
                                    break;
                                }
                            }
                        }
                        // Drawing resumes before selection, so the chosen layer is highlighted on
                        // a complete composition.
                        currentEditor.ResumeVisualSynchronization();
                        currentEditor.SelectedLayerIndex = curLayer;

                        // Load any controls for this layer
                        UpdateForm();

                        // If the active hole is already filled, the first empty fixed hole on
                        // soft-photo page 0 becomes active, guiding the user to the next photo.
                        if (_autoSelectEmptyImageHole)
                        {
                            if (!MyController.ImageHoleEmpty(MyController.ActiveImageHole))
                            {
                                if (MyController.CardClass == MGCHelper.CardClass.StandardSoftPhoto || MyController.CardClass == MGCHelper.CardClass.StandardSoftPhotoBirthday)
                                {
                                    if (MyController.CurrentPage == 0)
                                    {
                                        for (int i = 0; i < MyController.FixedImageHolesOnCurrentPage; i++)
                                        {
                                            if (MyController.ImageHoleEmpty(i))
                                            {
                                                MyController.ActiveImageHole = i;
                                                currentEditor.SelectLayerContentHole(0, MyController.ActiveImageHole);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Reads back the editor's actual selection, which stays -1 when nothing
                        // was chosen.
                        MyController.CurrentLayer = currentEditor.SelectedLayerIndex;
                        if (!currentEditor.Visible)
                        {
                            currentEditor.Show();
                        }

                        // An image layer is selected, so the text edit button has nothing to act
                        // on.
                        if (currentEditor.SelectedLayerIndex != -1)
                        {
                            IEditableLayer iel = (IEditableLayer)currentEditor.GetLayerTag(currentEditor.SelectedLayerIndex);
                            if (iel is ILayeredBackgroundImage || iel is FloatingImageLayer)
                            {
                                imageButtonTextEdit.Hide();
                            }
                        }

                        PleaseWaitFlashTimer = null;

                        if (_editPicturePanel != null)
                            _editPicturePanel.UpdateButtons();

                        ViewBusy = false;
                    }
                }

                _logger.LogInfo("MyController_PagePreviewReady - Leaving");
                _addingPictureInProgress = false;
            }
            catch (Exception ex)
            {
                // Resets every busy and please-wait state, disables the buttons and shows the
                // could-not-display message in place of the editor.
                ViewBusy = false;
                PleaseWaitFlashTimer = null;
                _addingPictureInProgress = false;
                flatCardEditor.HilightColor = System.Drawing.Color.Gold;
                resolutionWarningLabel.Visible = false;
                imageBoxWarning.Visible = false;
                imageButtonEditPhoto.Enabled = false;
                imageButtonYourText.Enabled = false;
                imageButtonYourPicture.Enabled = false;
                imageButtonTextEdit.Hide();
                currentEditor.Hide();
                transparentLabelPleaseWait.Hide();
                transparentLabelMiscText.TextDatabaseKey = "FormCollageBanner.CouldNotDisplayBanner";
                transparentLabelMiscText.Show();
                _logger.LogErr("Exception caught in MyController_PagePreviewReady, may be rendering a file as we leave form.\n" + ex.ToString());
            }
        }

        private void UnHookEventHandlers()
        {
            MyController.PagePreviewReady -= new FormCollageBannerComposition.PagePreviewReadyHandler(MyController_PagePreviewReady);
            MyController.CreativesLoaded -= new FormCollageBannerComposition.CreativesLoadedHandler(MyController_CreativesLoaded);
        }
        /// <summary>
        /// Each handler is removed before it is added, so repeated activations leave exactly one
        /// subscription.
        /// </summary>
        private void HookUpEventHandlers()
        {
            MyController.PagePreviewReady -= new FormCollageBannerComposition.PagePreviewReadyHandler(MyController_PagePreviewReady);
            MyController.PagePreviewReady += new FormCollageBannerComposition.PagePreviewReadyHandler(MyController_PagePreviewReady);

            MyController.CreativesLoaded -= new FormCollageBannerComposition.CreativesLoadedHandler(MyController_CreativesLoaded);
            MyController.CreativesLoaded += new FormCollageBannerComposition.CreativesLoadedHandler(MyController_CreativesLoaded);            
        }

        /// <summary>
        /// Does nothing without a current object or layers. On page 0 the your-picture button
        /// follows whether the controller's current layer is an image layer. Text and picture
        /// updates then branch on the type of LayeredObject.
        /// </summary>
        private void UpdateControls(ImaCompositionEditor.LayerChangeMode whatChanged)
        {
            if (LayeredObject == null || currentEditor.LayerCount == 0)
            {
                return;
            }

            
            if(MyController.CurrentLayer >= 0 &&
                MyController.CurrentLayer < currentEditor.LayerCount &&
                MyController.CurrentPage == 0)
            {
                IEditableLayer iel = (IEditableLayer)currentEditor.GetLayerTag(MyController.CurrentLayer);
                if (iel is FloatingImageLayer || iel is ILayeredBackgroundImage)
                {
                    imageButtonYourPicture.Enabled = true;
                }
                else
                {
                    imageButtonYourPicture.Enabled = false;
                }
            }

            if (LayeredObject is LayeredTextBox)
            {
                UpdateTextControls(whatChanged);
                return;
            }

            if (LayeredObject is ILayeredBackgroundImage ||
                LayeredObject is FloatingImageLayer)
            {
                UpdatePictureControls(whatChanged);
            }
        }

        /// <summary>
        /// Selecting text closes the edit-picture panel, hides the more-pictures panel and
        /// repositions the text edit button. If the text options panel is open, its feature flags
        /// are set from the text box's read-only flags. Deletion disables every text control.
        /// Moves, rotations and zooms reposition the button, and other changes just show it.
        /// </summary>
        private void UpdateTextControls(ImaCompositionEditor.LayerChangeMode whatChanged)
        {
            switch (whatChanged)
            {
                case ImaCompositionEditor.LayerChangeMode.LayerSelected:
                    {
                        imageButtonEditPhoto.Enabled = false;
                        if (_editPicturePanel != null)
                        {
                            MyController.EditPicturePanelPage = -1; // clean this up
                            _editPicturePanel.Hide();
                            _editPicturePanel.Dispose();
                            _editPicturePanel = null;
                            editPanelClosedNamed("dummy");
                        }
                        if (_morePicturesPanel != null)
                        {
                            _morePicturesPanel.Hide();
                            MyController.MorePicturesPanelVisible = false;
                        }
                        if (_textOptionsPanel != null)
                        {
                            ShowTextOptionsPanel();
                        }
                        PositionTextEditControl();

                        if (_textOptionsPanel != null)
                        {
                            TextBoxRP tb = (TextBoxRP)(LayeredObject as LayeredTextBox).TextBoxRP;

                            if (tb.FontNameReadOnly)
                                MyController.FontEnabled = false;
                            else
                                MyController.FontEnabled = true;

                            if (tb.TextColorReadOnly)
                                MyController.ColorEnabled = false;
                            else
                                MyController.ColorEnabled = true;

                            if (tb.FontSizeReadOnly)
                            {
                                MyController.SizeDownEnabled = false;
                                MyController.SizeUpEnabled = false;
                            }
                            else
                            {
                                MyController.SizeDownEnabled = true;
                                MyController.SizeUpEnabled = true;
                            }

                            if (tb.JustificationReadOnly)
                                MyController.AlignmentEnabled = false;
                            else
                                MyController.AlignmentEnabled = true;

                            if (tb.PositionReadOnly)
                                MyController.PositionEnabled = false;
                            else
                                MyController.PositionEnabled = true;
                        }
                        UpdatePanelButtons();
                    }
                    break;

                case ImaCompositionEditor.LayerChangeMode.LayerDeleted:
                    imageButtonTextEdit.Hide();
                    MyController.FontEnabled = false;
                    MyController.ColorEnabled = false;
                    MyController.SizeDownEnabled = false;
                    MyController.SizeUpEnabled = false;
                    MyController.AlignmentEnabled = false;
                    MyController.PositionEnabled = false;
                    MyController.EditTextEnabled = false;
                    MyController.DeleteTextEnabled = false;
                    UpdatePanelButtons();
                    break;
                case ImaCompositionEditor.LayerChangeMode.LayerInCompositionMoved:
                    {
                        PositionTextEditControl();
                        UpdatePanelButtons();
                        break;
                    }

                case ImaCompositionEditor.LayerChangeMode.LayerInCompositionRotated:
                    {
                        PositionTextEditControl();
                        UpdatePanelButtons();
                        break;
                    }

                case ImaCompositionEditor.LayerChangeMode.LayerInCompositionZoomed:
                    {
                        PositionTextEditControl();
                        UpdatePanelButtons();
                        break;
                    }
                default:
                    {
                        imageButtonTextEdit.Show();
                        break;
                    }
            }
        }

        /// <summary>
        /// Indexes below 1 mean no selection or the background. The button is hidden first, and the
        /// finally block shows it again once the bounding-box lookup has succeeded, even when
        /// placement fails.
        /// </summary>
        private void PositionTextEditControl()
        {
            if (currentEditor.SelectedLayerIndex < 1)
            {
                return; // nothing selected
            }

            _logger.LogDebug("MyController.CurrentLayer:  " + MyController.CurrentLayer + " ,  currentEditor.SelectedLayerIndex:  " + currentEditor.SelectedLayerIndex);

            imageButtonTextEdit.Hide();

            if (currentEditor.SelectedLayerIndex == -1 || !(LayeredObject is LayeredTextBox))
            {
                return; // no text layers
            }

            double xloc, yloc;
            xloc = LayeredObject.XLocation;
            yloc = LayeredObject.YLocation;

            Rectangle? rect = null;
            try
            {
                rect = currentEditor.GetLayerScreenBoundingBox(currentEditor.SelectedLayerIndex);
                if (!rect.HasValue)
                {
                    _logger.LogErr("pagePreviewComposition.GetLayerScreenBoundingBox returned null");
                    return;
                }
            }
            catch (Exception e)
            {
                _logger.LogWarn("Exception caught in UpdateTextControls. This may not be a problem if the user did not click on a layer.\n" + e.ToString());
                return;
            }
            try
            {
                Rectangle clientRect = (Rectangle)rect;
                // The button goes right of the layer's box and is centred on it vertically.
                // Example: xloc 0.2, yloc 0.3, a 1138×714 editor at (181,222), a 300×100 box and a
                // 44-high button give X = 708 and Y = 486 - 22 = 464, before RectangleToClient.
                clientRect.X = (int)(xloc * currentEditor.Width + clientRect.Width + currentEditor.Location.X);
                clientRect.Y = (int)(yloc * currentEditor.Height + (clientRect.Height / 2) + currentEditor.Location.Y) - (imageButtonTextEdit.Height / 2);
                Rectangle rect2 = RectangleToClient(clientRect);
                imageButtonTextEdit.Location = new Point(rect2.X, rect2.Y);
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception caught in PositionTextEdit.\n" + e.ToString());
                return;
            }
            finally
            {
                imageButtonTextEdit.Show();
            }
        }

        /// <summary>
        /// The edit-photo button follows whether the active hole holds a picture. When a picture is
        /// selected, all open text panels are closed and disposed.
        /// </summary>
        private void UpdatePictureControls(ImaCompositionEditor.LayerChangeMode whatChanged)
        {
            if( MyController.ActiveImageHoleEmpty)
            {
                imageButtonEditPhoto.Enabled = false;
            }
            else
            {
                imageButtonEditPhoto.Enabled = true;
            }

            switch (whatChanged)
            {
                case ImaCompositionEditor.LayerChangeMode.LayerSelected:
                    {
                        if (_textOptionsPanel != null)
                        {
                            _textOptionsPanel.Hide();
                            _textOptionsPanel.Dispose();
                            _textOptionsPanel = null;
                            editPanelClosedNamed("dummy");
                        }
                        if (_colorPanel != null)
                        {
                            _colorPanel.Hide();
                            _colorPanel.Dispose();
                            _colorPanel = null;
                            editPanelClosedNamed("dummy");
                        }
                        if (_positionPanel != null)
                        {
                            _positionPanel.Hide();
                            _positionPanel.Dispose();
                            _positionPanel = null;
                            editPanelClosedNamed("dummy");
                        }
                        if (_fontPanel != null)
                        {
                            _fontPanel.Hide();
                            _fontPanel.Dispose();
                            _fontPanel = null;
                            editPanelClosedNamed("dummy");
                        }
                        if (_alignmentPanel != null)
                        {
                            _alignmentPanel.Hide();
                            _alignmentPanel.Dispose();
                            _alignmentPanel = null;
                            editPanelClosedNamed("dummy");
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Refreshes the page buttons and the text edit button. Your-text is enabled on
        /// StandardDeluxe page 0 and on page 3 when text objects exist. A pending auto-popup
        /// selects hole 0 and opens the pictures panel once, then clears the flag.
        /// </summary>
        private void UpdateForm()
        {
            UpdateCardPageButtons(true);
            imageButtonTextEdit.RefreshBackground();
            if (currentEditor.SelectedLayerIndex == -1) // no text layers
            {
                imageButtonTextEdit.Hide();
            }

            // add your text button will be enabled if your first page is selected and page has text content
            if (MyController.CardClass == MGCHelper.CardClass.StandardDeluxe && MyController.CurrentPage == 0 && LayeredComposite.LayeredObjectCount > 0)
            {
                imageButtonYourText.Enabled = true;
            }
            if (MyController.CurrentPage == 3 && LayeredComposite.LayeredObjectCount > 0)
            {
                imageButtonYourText.Enabled = true;
            }
            if (MyController.AutoPopupPicturesPanelOnEntry)
            {
                MyController.ActiveImageHole = 0;
                currentEditor.SelectLayerContentHole(0, MyController.ActiveImageHole);

                MyController.AutoPopupPicturesPanelOnEntry = false;
                if (_morePicturesPanel == null)
                {
                    int initialPictureIndex = InitialDisplayImageIndex/2;   // since each collage template has 2 photos, advance by alternating
                    InitialDisplayImageIndex = 0;
                    _morePicturesPanel = new FormMorePicturesPanelXL(this, MyController.CurrentProductItems, initialPictureIndex);
                    _morePicturesPanel.Owner = this;
                    _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                    _morePicturesPanel.Location = new Point(1480, 89);
                }
                _morePicturesPanel.Show();
                MessageTextKey = "FormCollageBannerComposition.MessageMorePictures";
            }
        }

        /// <summary>
        /// helper function to enable / disable pane buttons
        /// </summary>
        /// <param name="enable">enable or disable the buttons</param>
        private void UpdateCardPageButtons(bool enable)
        {
            // false disables all three buttons. true sets them by card class on page 0. For any
            // page, an image-layer selection enables edit-photo only when the active hole is
            // filled.
            if (!enable)
            {
                imageButtonYourText.Enabled = false;
                imageButtonYourPicture.Enabled = false;
                imageButtonEditPhoto.Enabled = false;
            }
            else
            {
                int currentPage = MyController.CurrentPage;
                if (currentPage == 0)
                {
                    if (MyController.CardClass == MGCHelper.CardClass.StandardSoftPhoto || MyController.CardClass == MGCHelper.CardClass.StandardSoftPhotoBirthday)
                    {
                        imageButtonYourText.Enabled = true; // They'll enable the your picture button if you click over a photo, or on a text item box.

                        // First page has double-sided text, if a text item is selected then it will not have an alternate side.                
                        if (currentEditor.SelectedLayerIndex != -1 && LayeredObject is LayeredTextBox)
                        {
                            imageButtonYourPicture.Enabled = false;
                        }
                        else
                        {
                            imageButtonYourPicture.Enabled = true;
                        }
                        imageButtonEditPhoto.Enabled = false;
                    }
                    else if (MyController.CardClass == MGCHelper.CardClass.StandardDeluxe)
                    {
                        imageButtonYourText.Enabled = false;
                        imageButtonYourPicture.Enabled = false;
                        imageButtonEditPhoto.Enabled = false;
                    }
                    else if (MyController.CardClass == MGCHelper.CardClass.Invitation)
                    {
                        imageButtonYourText.Enabled = true;
                        imageButtonYourPicture.Enabled = false;
                        imageButtonEditPhoto.Enabled = false;
                    }
                }

                if (LayeredObject != null && (LayeredObject is ILayeredBackgroundImage || LayeredObject is FloatingImageLayer))
                {
                    if (MyController.ActiveImageHoleEmpty)
                    {
                        imageButtonEditPhoto.Enabled = false;
                    }
                    else
                    {
                        imageButtonEditPhoto.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Initialize card page removing all layers and disabling the page buttons.
        /// </summary>
        private void InitCardPage()
        {
            // Clears all editor layers and the current object, and disables the page buttons until
            // a preview arrives.
            transparentLabelMiscText.Hide();
            imageButtonTextEdit.Hide();

            currentEditor.RemoveAllLayers(true, false);
            LayeredObject = null;

            UpdateCardPageButtons(false);
        }

        /// <summary>
        /// Creates the more-pictures panel without showing it. this.Update paints the form first,
        /// so the panel creation does not delay a repaint.
        /// </summary>
        protected virtual void InitMorePicturesPanel()
        {
            _logger.LogInfo("InitMorePicturesPanel - Entering");
            if (!_formActive) return; // form closed

            this.Update();

            int initialPictureIndex = InitialDisplayImageIndex/2;   // since each collage template has 2 photos, advance by alternating
            InitialDisplayImageIndex = 0;

            if (_morePicturesPanel == null)
            {
                _morePicturesPanel = new FormMorePicturesPanelXL(this, MyController.CurrentProductItems, initialPictureIndex);
                _morePicturesPanel.Owner = this;
                _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                _morePicturesPanel.Location = new Point(1480, 89);
            }
        }

        /// <summary>
        /// Shows the please-wait flash and asks the controller for a preview. On soft-photo page 0
        /// with fixed holes the preview includes the active hole. A thrown call forces start-over
        /// and shows the problem dialog. If the controller allows audio, a speech clip plays when
        /// text is still needed outside the text-edit chain, and the form's default audio plays
        /// otherwise.
        /// </summary>
        protected virtual void RenderPreview()
        {
            _logger.LogInfo("RenderPreview - Entering");

            if (!_formActive) return; // form closed

            StartPreviewPleaseWaitMsg(false);
            bool success = true;
            try
            {
                if (MyController.CardClass == MGCHelper.CardClass.StandardSoftPhoto || MyController.CardClass == MGCHelper.CardClass.StandardSoftPhotoBirthday)
                {
                    if (MyController.FixedImageHolesOnCurrentPage > 0 && MyController.CurrentPage == 0) 
                    {
                        MyController.GetPreviewWithActiveHole(); // owner is responsible for async processes and failures
                    }
                    else
                    {
                        MyController.GetPreview();
                    }

                }
                else
                {
                    MyController.GetPreview();
                }
            }
            catch(Exception ex)
            {
                _logger.LogErr("Error in Render Preview when calling GetPreviewWithActiveHole or GetPreview: {0}", ex.ToString());
                success = false;
                _forceStartOver = true; //force from bad file issues
            }

            if (!success)
            {
                ShowProblemWithBannerDialog();
            }

            if (MyController.ShouldPlayAudio)
            {
                if (MyController.NeedText && !(MyController.textEditInChain))
                    MediaSupport.Instance.PlayAudio("FormBorderCompositionCalendar.Audio", AudioCategory.Speech);
                else
                    this.PlayAudio();
            }
        }

        /// <summary>
        /// Shown only while _renderErrorDialog is null. After the modal dialog it calls
        /// base.HandleStartOver directly, skipping this class's ViewBusy check.
        /// </summary>
        private void ShowProblemWithBannerDialog()
        {
            if (_renderErrorDialog == null)
            {
                _renderErrorDialog = new KioskMessageBoxXL();
                _renderErrorDialog.ButtonDatabaseKeys = "Navigate.StartOver";
                _renderErrorDialog.LabelDatabaseKeys = "ICE_BTN_STARTOVER";
                _renderErrorDialog.AutoDismissButtonIndex = 0;
                _renderErrorDialog.AutoDismissSeconds = 0;
                _renderErrorDialog.MessageDatabaseKey = "FormCollageBanner.CouldNotDisplayBanner";
                _renderErrorDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                _renderErrorDialog.Owner = this;
                _renderErrorDialog.ShowDialog();

                base.HandleStartOver();
            }
        }

        /// <summary>
        /// Same as ShowProblemWithBannerDialog with an image-preparation message.
        /// </summary>
        private void ShowProblemWithImagesDialog()
        {
            if (_renderErrorDialog == null)
            {
                _renderErrorDialog = new KioskMessageBoxXL();
                _renderErrorDialog.ButtonDatabaseKeys = "Navigate.StartOver";
                _renderErrorDialog.LabelDatabaseKeys = "ICE_BTN_STARTOVER";
                _renderErrorDialog.AutoDismissButtonIndex = 0;
                _renderErrorDialog.AutoDismissSeconds = 0;
                _renderErrorDialog.MessageDatabaseKey = "PhotoBook.ProblemPreparingImages"; 
                _renderErrorDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                _renderErrorDialog.Owner = this;
                _renderErrorDialog.ShowDialog();

                base.HandleStartOver();
            }
        }

        /// <summary>
        /// Hides the editor and labels, clears the flashing set, shows the category path, and
        /// empties the editor. The error text is preset so a later failure only has to show the
        /// label.
        /// </summary>
        private void InitializeForm()
        {
            transparentLabelMiscText.Hide();
            transparentLabelMiscText.TextDatabaseKey = "FormCollageBanner.CouldNotDisplayBanner";

            imageButtonTextEdit.Hide();

            // Zero out the views
            transparentLabelPleaseWait.Visible = false;
            currentEditor.Visible = false;

            _activePleaseWaitLabels.Clear();

            transparentLabelNavPath.Text = MyController.DisplayCreativeCategoryPath;

            InitCardPage();
        }

        /// <summary>
        /// Forces the text edit button to repaint over the newly rendered composite.
        /// </summary>
        void pagePreviewComposition_ImageChanged(object sender, EventArgs e) //invoke on main thread
        {
            if (!_formActive) return;
            this.imageButtonTextEdit.RefreshBackground(); //not being repainted sometimes because the hosted composite is already rendered
            imageButtonTextEdit.Update();
        }

        #endregion

        #region KioskForm Overrides

        /// <summary>
        /// This handler and the two after it ignore navigation while a render or rebuild is
        /// pending.
        /// </summary>
        public override void HandleTimeout()  
        {
          if (ViewBusy)
          {
              return;
          }
          base.HandleTimeout();
        }

        public override bool HandleStartOver()
        {
            if (ViewBusy) 
            {
                return false;
            }
            return base.HandleStartOver();
        }

        public override void HandlePrevious()
        {
            if (ViewBusy) 
            {
                return;
            }
            base.HandlePrevious();
        }

        /// <summary>
        /// Does nothing while busy or before the editor is shown. Resolution is checked picture by
        /// picture until one fails. Soft-photo cards need every fixed hole on page 0 filled; for
        /// example 2 holes with 1 photo shows the photos-needed dialog. A low resolution asks to
        /// continue. Other card classes proceed at once.
        /// </summary>
        public override void HandleAction()
        {
            if (ViewBusy)
            {
                return;
            }

            if (currentEditor.Visible == false)
            {
                return; // do nothing
            }

            ProductInfo pi = Editor as ProductInfo;
            bool resOK = true;

            for (int i = 0; i < pi.ImagesCurrentlyInProduct; i++)
            {
                resOK = pi.ResolutionOK(i);
                if (!resOK)
                {
                    break;
                }
            }

            if(MyController.CardClass == MGCHelper.CardClass.StandardSoftPhotoBirthday || MyController.CardClass == MGCHelper.CardClass.StandardSoftPhoto) // No button press guarantees there will be enough pictures on the page
            {
                int fixedHoles = MyController.GetNumberOfFixedImageHolesOnPage(0);
                int fixedPhotos = MyController.GetNumberOfPicturesOnPage(0);

                if (fixedHoles != fixedPhotos)
                {
                    ShowPhotosNeededDialog();
                    return;
                }
                else if (!resOK)
                {
                    bool isOK = ShowResolutionWarning();
                    if (!isOK)
                    {
                        LeavingForm(true);
                        InitialDisplayImageIndex = 0;
                        base.HandleAction();
                    }
                }
                else
                {
                    LeavingForm(true);
                    InitialDisplayImageIndex = 0;
                    base.HandleAction();
                }
            }
            else
            {
               LeavingForm(true);
               InitialDisplayImageIndex = 0;
               base.HandleAction();
            }
        }

        private void imageButtonAddPicture_Click(object sender, EventArgs e)
        {
            yourPicture();
        }

        /// <summary>
        /// With pictures available, the panel is shown, created if needed. With none, the view
        /// leaves and asks the controller for pictures, flagged to pop the panel up on return.
        /// </summary>
        private void yourPicture()
        {
            // Add another photo
            if (MyController.CurrentProductItems.Count > 0)
            {
                MyController.AutoPopupPicturesPanelOnEntry = false;
                if (_morePicturesPanel == null)
                {
                    int initialPictureIndex = InitialDisplayImageIndex/2;   // since each collage template has 2 photos, advance by alternating
                    InitialDisplayImageIndex = 0;
                    _morePicturesPanel = new FormMorePicturesPanelXL(this, MyController.CurrentProductItems, initialPictureIndex);
                    _morePicturesPanel.Owner = this;
                    _morePicturesPanel.setTitle = _media.GetTextString("MyGreetings.YourPhoto");
                    _morePicturesPanel.Location = new Point(1480, 89);
                }
                _morePicturesPanel.Show();
                MessageTextKey = "FormCollageBannerComposition.MessageMorePictures";
            }
            else
            {
                LeavingForm();
                MyController.AutoPopupPicturesPanelOnEntry = true;
                MyController.GetUserPictures();
            }
        }

        /// <summary>
        /// Builds the edit-panel command list. Soft-photo page 0 leaves out DeletePictureButton. An
        /// existing panel is reshown with the list it was created with.
        /// </summary>
        private void imageButtonEditPhoto_Click(object sender, EventArgs e)
        {
            if (ViewBusy)
            {
                return;
            }

            this.currentEditor.MouseMode = ImaCompositionEditor.EditMode.HilightLayers;
            string buttonNames = "ZoomIn,ZoomOut,Rotate,DeletePictureButton,RetouchEditButton,PetEyeEditButton,RedEyeEditButton,SepiaEditButton,BritContEditButton,VibrancyEditButton,ColorAdjustEditButton,Enhancement";
            if (MyController.CardClass == MGCHelper.CardClass.StandardSoftPhoto || MyController.CardClass == MGCHelper.CardClass.StandardSoftPhotoBirthday)
            {
                if (MyController.CurrentPage == 0) // can't delete pictures if we're in a prescribed config
                {
                    buttonNames = "ZoomIn,ZoomOut,Rotate,RetouchEditButton,PetEyeEditButton,RedEyeEditButton,SepiaEditButton,BritContEditButton,VibrancyEditButton,ColorAdjustEditButton,Enhancement";
                }
            }
            string[] buttonArray = buttonNames.Split(',');
            ArrayList arrayList = new ArrayList();
            for (int i = 0; i < buttonArray.Length; i++)
            {
                arrayList.Add(buttonArray[i].ToString());
            }

            if (_editPicturePanel == null)
            {
                _editPicturePanel = new FormEditPicturePanelXL(this, arrayList);
            }
            _editPicturePanel.Owner = this;
            _editPicturePanel.Location = new Point(1480, 89);
            _editPicturePanel.Show();
        }

        private void imageButtonYourText_Click(object sender, EventArgs e)
        {
            yourText();
        }

        /// <summary>
        /// If the current object is not text, the first editable text layer is selected. If there
        /// is none, the selection is unchanged. The controller's layer is synced and the text
        /// options panel opens.
        /// </summary>
        private void yourText()
        {
            if (ViewBusy)
            {
                return;
            }

            int textLayer = -1;
            if (!(LayeredObject is LayeredTextBox))
            {
                for (int i = 0; i < currentEditor.LayerCount; i++)
                {
                    IEditableLayer iel = (IEditableLayer)currentEditor.GetLayerTag(i);
                    if (iel is LayeredTextBox)
                    {
                        TextBoxRP tb = (TextBoxRP)(iel as LayeredTextBox).TextBoxRP;
                        if (!tb.SuggestedTextReadOnly && textLayer == -1)
                            textLayer = i;
                    }
                }
                if (textLayer != -1)
                {
                    currentEditor.SelectedLayerIndex = textLayer;
                }
                MyController.CurrentLayer = currentEditor.SelectedLayerIndex;
            }
            ShowTextOptionsPanel();
        }

        /// <summary>
        /// The controller's layer index is adjusted only when the editor holds the composite's text
        /// layers plus two more. Example: 2 text objects, 4 layers and selection 3 set CurrentLayer
        /// to 2, then the controller adds one. The view then leaves for the text editor.
        /// </summary>
        private void imageButtonTextEdit_Click(object sender, EventArgs e)
        {
            if (ViewBusy)
            {
                return;
            }

            if(LayeredComposite.LayeredObjectCount > 0 && currentEditor.LayerCount == LayeredComposite.LayeredObjectCount+2)// this also contains a graphics layer, one for the background image and one for the border
            {
                MyController.CurrentLayer = currentEditor.SelectedLayerIndex - 1; // Deal with the "graphics layers" that were added for spacing purposes
                MyController.AddOneToCurrentLayer();
            }
            LeavingForm();
            MyController.NavigateEditText();
        }

        /// <summary>
        /// Leaves with the more-pictures panel hidden but kept.
        /// </summary>
        private void LeavingForm()
        {
            LeavingForm(false);
        }

        /// <summary>
        /// _formActive is cleared first so late callbacks bail. The composite is written back under
        /// the render lock. Then events are unhooked, panels closed, the flashing set and both
        /// timers cleared, and every hole label disposed and removed.
        /// </summary>
        private void LeavingForm(bool disposeEverything)
        {
            _formActive = false;
            if (Editor != null)
            {
                lock (_renderLock)
                {
                    LayeredCompositeHelper lc = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                    lc.LayeredComposite = LayeredComposite;
                    Editor.EndEdit(true);
                }
            }
            UnHookEventHandlers();
            DisposeEditPanels(disposeEverything);
            // remove any image hole please wait labels
            lock (_activePleaseWaitLabels)
            {
                _activePleaseWaitLabels.Clear();
            }
            ImageHolePleaseWaitFlashTimer = null;
            PleaseWaitFlashTimer = null;
            transparentLabelMiscText.Hide();


            if (_imageHolePleaseWaitLabels != null)
            {
                for (int i = 0; i < _imageHolePleaseWaitLabels.Length; i++)
                {
                    _imageHolePleaseWaitLabels[i].Visible = false;
                    _imageHolePleaseWaitLabels[i].Dispose();
                    Controls.Remove(_imageHolePleaseWaitLabels[i]);
                    _imageHolePleaseWaitLabels[i] = null;
                }
                _imageHolePleaseWaitLabels = null;
            }
        }

        /// <summary>
        /// Toggles the please-wait label on each 500 ms tick.
        /// </summary>
        private void _pleaseWaitFlashTimer_Tick(object sender, EventArgs e)
        {
            if (transparentLabelPleaseWait.Visible)
            {
                transparentLabelPleaseWait.Hide();
            }
            else
            {
                transparentLabelPleaseWait.Show();
            }
        }

        /// <summary>
        /// Same lazy create, start, and dispose-on-null pattern as ImageHolePleaseWaitFlashTimer.
        /// </summary>
        private Timer PleaseWaitFlashTimer
        {
            get
            {
                lock (this)
                {
                    if (_pleaseWaitFlashTimer == null)
                    {
                        _pleaseWaitFlashTimer = new Timer();
                        _pleaseWaitFlashTimer.Interval = 500;
                        _pleaseWaitFlashTimer.Tick += new EventHandler(_pleaseWaitFlashTimer_Tick);
                        _pleaseWaitFlashTimer.Enabled = true;
                    }
                    return _pleaseWaitFlashTimer;
                }
            }
            set
            {
                lock (this)
                {
                    if (value == null && _pleaseWaitFlashTimer != null)
                    {
                        _pleaseWaitFlashTimer.Stop();
                        _pleaseWaitFlashTimer.Tick -= new EventHandler(_pleaseWaitFlashTimer_Tick);
                        _pleaseWaitFlashTimer.Dispose();
                        _pleaseWaitFlashTimer = null;
                    }
                }
            }
        }

        /// <summary>
        /// showFirst is forced to true, so the label is always shown at once. Any running timer is
        /// disposed, and the getter makes a fresh one that starts flashing.
        /// </summary>
        private void StartPreviewPleaseWaitMsg(bool showFirst)
        {
            showFirst = true;
            PleaseWaitFlashTimer = null;
            if (showFirst)
            {
                transparentLabelPleaseWait.Show();
            }
            else
            {
                transparentLabelPleaseWait.Hide();
            }
            transparentLabelPleaseWait.RefreshBackground();
            PleaseWaitFlashTimer.Start();
        }

        /// <summary>
        /// After a failed render no confirmation is asked. A confirmed start-over leaves the view.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            bool answer = false;
            if (_forceStartOver)
            {
                answer = true;
            }
            else
            {
                answer = base.VerifyStartOver();
            }
            if (answer)
            {
                LeavingForm();
            }
            return answer;
        }

        /// <summary>
        /// A confirmed discard stops the media check and leaves the view.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            bool retVal = ShowDiscardChangesWarning();
            if (retVal)
            {
                StopCheckingForMediaGone();
                LeavingForm();
            }
            return retVal;
        }

        /// <summary>
        /// Buttons are Cancel (0) and Continue (1); the method returns true only for Continue.
        /// </summary>
        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
            messageBox.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            messageBox.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            messageBox.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageBox.Owner = this;
            messageBox.ShowDialog();
            return (messageBox.ButtonPressed == 1);
        }

        /// <summary>
        /// TopMost keeps the dialog above the floating panels. It returns true only for the second
        /// button.
        /// </summary>
        protected bool ConfirmDeleteText()
        {
            KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
            messageBox.TopMost = true;
            messageBox.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            messageBox.LabelDatabaseKeys = "Common.No,Common.Yes";
            messageBox.AutoDismissButtonIndex = 0;
            messageBox.AutoDismissSeconds = 0;
            messageBox.MessageDatabaseKey = "FormMyGreetingsComposition.ConfirmDeleteText";
            messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageBox.Owner = this;
            messageBox.ShowDialog();

            if (messageBox.ButtonPressed == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Creates the panel once. With no text objects or no text selected, only add-text is
        /// enabled. Otherwise the font, color, size and alignment controls follow the text box's
        /// read-only flags, and size limits come from CanEnlargeSelectedLayer and
        /// CanShrinkSelectedLayer.
        /// </summary>
        private void ShowTextOptionsPanel()
        {
            if (_textOptionsPanel == null)
            {
                _textOptionsPanel = new TextOptionsPanelXL(this, true, false, false, false);
                _textOptionsPanel.Owner = this;
                _textOptionsPanel.Location = new Point(1480, 89);
            }

            if (LayeredComposite.LayeredObjectCount == 0 || !(LayeredObject is LayeredTextBox))
            {
                MyController.FontEnabled = false;
                MyController.ColorEnabled = false;
                MyController.SizeUpEnabled = false;
                MyController.SizeDownEnabled = false;
                MyController.AlignmentEnabled = false;
                MyController.PositionEnabled = false;
                MyController.AddTextEnabled = true;
                MyController.EditTextEnabled = false;
                MyController.DeleteTextEnabled = false;
            }
            else
            {
                TextBoxRP tb = (TextBoxRP)(LayeredObject as LayeredTextBox).TextBoxRP;

                if (tb.FontNameReadOnly)
                    MyController.FontEnabled = false;
                else
                    MyController.FontEnabled = true;

                if (tb.TextColorReadOnly)
                    MyController.ColorEnabled = false;
                else
                    MyController.ColorEnabled = true;

                if(tb.FontSizeReadOnly)
                {
                    MyController.SizeUpEnabled = false;
                    MyController.SizeDownEnabled = false;
                }
                else
                {
                    MyController.SizeUpEnabled = true;
                    MyController.SizeDownEnabled = true;
                    MyController.SizeUpEnabled = CanEnlargeSelectedLayer();
                    MyController.SizeDownEnabled = CanShrinkSelectedLayer();
                }

                if (tb.JustificationReadOnly)
                    MyController.AlignmentEnabled = false;
                else
                    MyController.AlignmentEnabled = true;

                MyController.EditTextEnabled = true;
            }
            UpdatePanelButtons();
            _textOptionsPanel.Show();
        }

        /// <summary>
        /// Grows the text by 20 points, capped at the rounded-down ceiling, and switches the text
        /// to fixed size. Example: best-fit 60 with ceiling 71 becomes 71, not 80. RenderImage then
        /// pushes the style and queues a preview.
        /// </summary>
        private void TextLarger()
        {
            IEditableLayer iel = (IEditableLayer)currentEditor.GetLayerTag(currentEditor.SelectedLayerIndex);

            if (iel is LayeredTextBox)
            {
                TextBoxRP tb = (TextBoxRP)(iel as LayeredTextBox).TextBoxRP;
                float? maxFontSize = tb.MaxFontSizeForHeight < (iel as LayeredTextBox).FontPointSizeMax ? tb.MaxFontSizeForHeight : (iel as LayeredTextBox).FontPointSizeMax;
                maxFontSize = ((float)Math.Floor((double)maxFontSize));

                float? fps = (iel as LayeredTextBox).UseFixedTextSize ? (iel as LayeredTextBox).FontPointSize : (iel as LayeredTextBox).FontPointSizeBestFit;
                fps = fps.HasValue ? fps + 20 : null;
                fps = fps > maxFontSize ? maxFontSize : fps;
                (iel as LayeredTextBox).FontPointSize = fps;
                if(!(iel as LayeredTextBox).UseFixedTextSize)
                    (iel as LayeredTextBox).UseFixedTextSize = true;
                RenderImage();
            }
        }

        /// <summary>
        /// Shrinks the text by 20 points from the best-fit size, or from the set size when one
        /// exists, and floors it at the minimum. Example: 40 becomes 24 when the minimum is 24. The
        /// text is fixed-size afterwards.
        /// </summary>
        private void TextSmaller()
        {
            IEditableLayer iel = (IEditableLayer)currentEditor.GetLayerTag(currentEditor.SelectedLayerIndex);

            if (iel is LayeredTextBox)
            {
                TextBoxRP tb = (TextBoxRP)(iel as LayeredTextBox).TextBoxRP;
                float? minFontSize = (iel as LayeredTextBox).FontPointSizeMin;
                float? fps = tb.FontPointSizeAsSet == null ? (iel as LayeredTextBox).FontPointSizeBestFit : (iel as LayeredTextBox).FontPointSize;
                fps = fps.HasValue ? fps - 20 : null;
                fps = fps < minFontSize ? minFontSize : fps;
                (iel as LayeredTextBox).FontPointSize = fps;
                if (!(iel as LayeredTextBox).UseFixedTextSize)
                    (iel as LayeredTextBox).UseFixedTextSize = true;
                RenderImage();
            }
        }

        /// <summary>
        /// For selected text, the move and size flags are recomputed from the editor and the text
        /// limits. Otherwise all of them are cleared. Each open text panel is then asked to refresh
        /// its buttons.
        /// </summary>
        private void UpdatePanelButtons()
        {
            if (currentEditor.SelectedLayerIndex != -1 && LayeredObject is LayeredTextBox)
            {
                currentEditor.CanShiftSelectedLayer(out _moveUpEnabled, out _moveDownEnabled, out _moveLeftEnabled, out _moveRightEnabled);
                MyController.SizeUpEnabled = CanEnlargeSelectedLayer();
                MyController.SizeDownEnabled = CanShrinkSelectedLayer();
               
            }
            else
            {
                _moveUpEnabled    = false;
                _moveDownEnabled  = false;
                _moveLeftEnabled  = false;
                _moveRightEnabled = false;
                MyController.SizeDownEnabled = false;
                MyController.SizeUpEnabled   = false;
            }

            if (_colorPanel != null)
            {
                _colorPanel.UpdateButtons();
            }
            if (_alignmentPanel != null)
            {
                _alignmentPanel.UpdateButtons();
            }
            if (_fontPanel != null)
            {
                _fontPanel.UpdateButtons();
            }
            if (_textOptionsPanel != null)
            {
                _textOptionsPanel.UpdateButtons();
            }
            if (_positionPanel != null)
            {
                _positionPanel.UpdateButtons();
            }
        }

        public bool sizeUpEnabled
        {
            get
            {
                return MyController.SizeUpEnabled;
            }
            set
            {
                MyController.SizeUpEnabled = value;
            }
        }

        public bool sizeDownEnabled
        {
            get
            {
                return MyController.SizeDownEnabled;
            }
            set
            {
                MyController.SizeDownEnabled = value;
            }
        }


        #endregion

        #region ITextEditPanel method implementations

        /// <summary>
        /// Each closing panel reports its name. Closing a sub-panel reopens text options, and
        /// closing text options closes all panels. Unknown names such as "dummy" are ignored.
        /// </summary>
        public void editPanelClosedNamed(string name)
        {
            switch (name)
            {
                case "FormMorePicturesPanelXL":
                    MessageTextKey = "FormCollageBannerComposition.Message";
                    break;			

                case "TextOptionsPanelXL":
                    DisposeEditPanels();
                    break;

                case "ColorSelectionPanel2XL":
                    ShowTextOptionsPanel();
                    break;            

                case "PositionDialogXL":
                    ShowTextOptionsPanel();
                    break;            

                case "AlignmentDialogXL":
                    ShowTextOptionsPanel();
                    break;			

                case "ColorSelectionDialog2XL":
                    ShowTextOptionsPanel();
                    break;		

                case "FontSelectionPanel2XL":
                    ShowTextOptionsPanel();
                    break;		
            }
        }

        /// <summary>
        /// Text-panel command dispatcher, ignored while busy or with nothing selected. The
        /// localized your-text string is the default sample shown in the color and font panels.
        /// </summary>
        public void anybuttonclicked(string tag)
        {
            if (ViewBusy || LayeredObject == null || currentEditor.LayerCount == 0)
            {
                return;
            }

            string text = _media.GetTextString("MyGreetings.YourText");

            switch (tag)
            {
                case "editText": // Go to FormEditTextMyGreetingsComposition for advanced text editing options
                    // The same index adjustment as imageButtonTextEdit_Click before leaving for
                    // the text editor.
                    if (LayeredComposite.LayeredObjectCount > 0 && currentEditor.LayerCount == LayeredComposite.LayeredObjectCount + 2)// this also contains a graphics layer, one for the background image and one for the border
                    {
                        MyController.CurrentLayer = currentEditor.SelectedLayerIndex - 1; // Deal with the "graphics layers" that were added for spacing purposes
                        MyController.AddOneToCurrentLayer();
                    }
                    LeavingForm();
                    MyController.NavigateEditText();
                    break;

                case "deleteText":
                    // Only a text layer is removed. The model cleanup runs in the layer-deleted
                    // branch of ProcessLayerEvent.
                    if (ConfirmDeleteText())
                    {
                        IEditableLayer iel = (IEditableLayer)currentEditor.GetLayerTag(currentEditor.SelectedLayerIndex);
                        if (iel is LayeredTextBox)
                        {
                            currentEditor.RemoveLayer(currentEditor.SelectedLayerIndex, false);
                        }
                    }
                    break;

                case "textColor":
                    // The panel receives every text object's color, duplicates included, with the
                    // selected caption as the sample.
                    DisposeEditPanels();
                    {
                        if (LayeredObject is LayeredTextBox)
                        {
                            LayeredTextBox lto = LayeredObject as LayeredTextBox;
                            MyController.CurrentColor = lto.TextColor;
                            text = lto.TextCaption;
                        }
                        List<Color> colors = new List<Color>();
                        for (int i = 0; i < LayeredComposite.LayeredObjectCount; i++)
                        {
                            if (LayeredComposite.GetLayeredObject(i) is LayeredTextBox)
                            {
                                LayeredTextBox lto2 = LayeredComposite.GetLayeredObject(i) as LayeredTextBox;
                                colors.Add(lto2.TextColor);
                            }
                        }
                        _colorPanel = new ColorSelectionPanel2XL(this, colors, text, false, false);
                        _colorPanel.Owner = this;
                        UpdatePanelButtons();
                        _colorPanel.Show();
                        break;
                    }
                // The sample prefers a set non-empty caption, then the suggested caption, then the
                // default text.
                case "textFont":
                    DisposeEditPanels();
                    if (LayeredObject is LayeredTextBox)
                    {                       
                        LayeredTextBox ltb = LayeredObject as LayeredTextBox;
                        
                        if (ltb.TextCaptionSet && ltb.TextCaption != "")
                            text = ltb.TextCaption;
                        else
                        {
                            if (ltb.SuggestedTextCaption != "")
                                text = ltb.SuggestedTextCaption;
                        }                        
                    }

                    List<string> fonts = new List<string>();
                    for (int i = 0; i < LayeredComposite.LayeredObjectCount; i++)
                    {
                        if (LayeredComposite.GetLayeredObject(i) is LayeredTextBox)
                        {
                            fonts.Add((LayeredComposite.GetLayeredObject(i) as LayeredTextBox).TextFontName);
                        }
                    }
                    _fontPanel = new FontSelectionPanel2XL(this, fonts, text, false);
                    _fontPanel.Owner = this;
                    UpdatePanelButtons();
                    _fontPanel.Show();
                    break;
                case "textAlignment":
                    DisposeEditPanels();
                    {
                        // Used when no text is selected. RenderImage maps any value other than 1
                        // or 2 to Center, so 3 centers the text.
                        TextJustification just = new TextJustification(3);

                        if (LayeredObject is LayeredTextBox)
                        {
                            LayeredTextBox lto = LayeredObject as LayeredTextBox;
                            just = lto.TextJustification;
                        }

                        _alignmentPanel = new AlignmentPanel2XL(this, just, false);
                        _alignmentPanel.Owner = this;
                        UpdatePanelButtons();
                        _alignmentPanel.Show();
                        break;
                    }
                case "textPosition":
                    DisposeEditPanels();
                    _positionPanel = new PositionDialogXL(this, false);
                    _positionPanel.Owner = this;
                    UpdatePanelButtons();
                    _positionPanel.Show();
                    break;		
                case "customColor":
                    {
                        if (LayeredObject is LayeredTextBox)
                        {
                            LayeredTextBox lto = LayeredObject as LayeredTextBox;
                            text = lto.TextCaption;
                        }
                        // Opens with the controller's current color and the selected caption as
                        // the sample.
                        _customColorPanel = new CustomColorSelectionPanel(this, MyController.CurrentColor, text);
                        _customColorPanel.Location = new Point(1017, 46);
                        _customColorPanel.Owner = this;
                        UpdatePanelButtons();
                        _customColorPanel.Show();
                        break;
                    }
                case "textLarger":
                    TextLarger();
                    UpdatePanelButtons();
                    break;
                case "textSmaller":
                    TextSmaller();
                    UpdatePanelButtons();
                    break;
                case "moveLeft":
                    MoveLeft();
                    UpdatePanelButtons();
                    break;
                case "moveRight":
                    MoveRight();
                    UpdatePanelButtons();
                    break;
                case "moveUp":
                    MoveUp();
                    UpdatePanelButtons();
                    break;
                case "moveDown":
                    MoveDown();
                    UpdatePanelButtons();
                    break;
            }
        }
        #endregion

        #region IFormMyGreetingsComposition method implementations
        /// <summary>
        /// Copies the controller's color, font and justification onto the selected text object.
        /// Justification 1 becomes Left, 2 becomes Right and anything else Center. A preview is
        /// queued afterwards.
        /// </summary>
        public void RenderImage()
        {
            LayeredTextBox rto = LayeredObject as LayeredTextBox;
            Roi roi = new Roi(rto.XLocation, rto.YLocation,
                              rto.ComposedWidth, rto.ComposedHeight);
            // apply changes to the composite
            try
            {
                (LayeredObject as LayeredTextBox).TextColor = MyController.CurrentColor;
                (LayeredObject as LayeredTextBox).TextFontName = MyController.CurrentFont;
                (LayeredObject as LayeredTextBox).TextJustification = MyController.Justification2;
                if ((LayeredObject as LayeredTextBox).TextJustification.Value == 1)
                {
                    (LayeredObject as LayeredTextBox).HorizontalAlignment = Velneto.RetailPlatform.Imaging.ImageObjects.LayeredTextHorizontalAlignment.Left;
                }
                else if ((LayeredObject as LayeredTextBox).TextJustification.Value == 2)
                {
                    (LayeredObject as LayeredTextBox).HorizontalAlignment = Velneto.RetailPlatform.Imaging.ImageObjects.LayeredTextHorizontalAlignment.Right;
                }
                else
                {
                    (LayeredObject as LayeredTextBox).HorizontalAlignment = Velneto.RetailPlatform.Imaging.ImageObjects.LayeredTextHorizontalAlignment.Center;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Error in Render Image setting the color, font and justifcation on layered composite {0}", e.ToString());
            }
            BeginInvoke(new MethodInvoker(RenderPreview));
        }

        public Color CurrentColor
        {
            get
            {
                return MyController.CurrentColor;
            }
            set
            {
                MyController.CurrentColor = value;
            }
        }

        public string CurrentFont
        {
            get
            {
                return MyController.CurrentFont;
            }
            set
            {
                MyController.CurrentFont = value;
            }
        }

        public TextJustification Justification2
        {
            get
            {
                return MyController.Justification2;
            }
            set
            {
                MyController.Justification2 = value;
            }
        }

        /// <summary>
        /// This and the following ITextEditPanel members return fixed values and discard writes.
        /// </summary>
        public int CurrentColorNum
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public Velneto.RetailPlatform.Imaging.Common.IEditParameter Justification
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public int MaxColorNum
        {
            get
            {
                return 15;
            }
        }

        public int MinColorNum
        {
            get
            {
                return 0;
            }
        }

        public int MaxFontNum
        {
            get
            {
                return 10;
            }
        }

        public int MinFontNum
        {
            get
            {
                return 0;
            }
        }

        public int CurrentFontNum
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        public double XLoc
        {
            get
            {
                return 0d;
            }
            set
            {
            }
        }

        public double xLocation
        {
            get
            {
                return 0d;
            }
            set
            {
            }
        }

        public double yLocation
        {
            get
            {
                return 0d;
            }
            set
            {
            }
        }

        public double YLoc
        {
            get
            {
                return 0d;
            }
            set
            {
            }
        }

        public double MaxX
        {
            get
            {
                return 0d;
            }
            set
            {
            }
        }

        public double MinX
        {
            get
            {
                return 0d;
            }
            set
            {
            }
        }

        public double MaxY
        {
            get
            {
                return 0d;
            }
            set
            {
            }
        }

        public double MinY
        {
            get
            {
                return 0d;
            }
            set
            {
            }
        }

        public double PanAmt
        {
            get
            {
                return 0d;
            }
            set
            {
            }
        }

        public double maxXLoc
        {
            get
            {
                return 0d;
            }
            set
            {
            }
        }

        public double minXLoc
        {
            get
            {
                return 0d;
            }
            set
            {
            }
        }

        public double maxYLoc
        {
            get
            {
                return 0d;
            }
            set
            {
            }
        }

        public double minYLoc
        {
            get
            {
                return 0d;
            }
            set
            {
            }
        }

        public string Caption
        {
            get
            {
                return "";
            }
            set
            {
            }
        }

        public string CaptionSoFar
        {
            get
            {
                return "";
            }
            set
            {
            }
        }

        /// <summary>
        /// Turns the selected layer a quarter turn. Example: 300° becomes (300 + 90) % 360 = 30°.
        /// </summary>
        public void RotateText()
        {
            try 
            { 
                currentEditor.GetLayerInfo(currentEditor.SelectedLayerIndex, ref editorTag, ref x, ref y, ref scale, ref angle);
                angle = (angle + 90.0) % 360;
                currentEditor.SetLayerAngle(currentEditor.SelectedLayerIndex, angle);
            }
            catch (Exception e)
            {
                _logger.LogErr("Error Rotating text {0}", e.ToString());
            }
        }

        /// <summary>
        /// Shifts the selected layer one step and refreshes the panel buttons. The three methods
        /// below do the same for the other directions.
        /// </summary>
        public void MoveDown()
        {
            this.currentEditor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Down);
            UpdatePanelButtons();
        }

        public void MoveUp()
        {
            this.currentEditor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Up);
            UpdatePanelButtons();
        }

        public void MoveRight()
        {
            this.currentEditor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Right);
            UpdatePanelButtons();
        }

        public void MoveLeft()
        {
            this.currentEditor.ShiftSelectedLayer(ImaCompositionEditor.ShiftDirection.Left);
            UpdatePanelButtons();
        }

        #endregion

        #region IViewWithMorePictures members

        /// <summary>
        /// The video and thumbnail members here pass straight through to the second controller
        /// interface.
        /// </summary>
        public bool IsVideoSource(int index)
        {
            return MyController2.IsVideoSource(index);
        }

        public bool IsVideoFrameExtractionSupported(int index)
        {
            return MyController2.IsVideoFrameExtractionSupported(index);
        }

        public bool IsVideoSelectable
        {
            get
            {
                return MyController2.IsVideoSelectable;
            }
        }

        public string VideoTime(int index)
        {
            return MyController2.VideoTime(index);
        }

        public void ExtractVideoThumbnailClicked(int index)
        {
            LeavingForm(true);  // we want to get rid of the morepictures panel in this case since it's going to be opened up again after the extract thumbnail flow completes
            // The index is kept in the controller, so the reopened pictures panel can start at the
            // extracted frame.
            InitialDisplayImageIndex = index;
            MyController.AutoPopupPicturesPanelOnEntry = true;
            MyController2.ExtractVideoThumbnailClicked(index);          
        }

        /// <summary>
        /// Stored in the controller, so it survives leaving and re-entering the view. Panel
        /// creation halves it; for example 5 gives thumbnail 2.
        /// </summary>
        public int InitialDisplayImageIndex
        {
            get
            {
                return MyController2.InitialDisplayImageIndex;
            }
            set
            {
                MyController2.InitialDisplayImageIndex = value;
            }
        }

        public int NumberOfSelectableThumbnails
        {
            get
            {
                return MyController2.NumberOfSelectableThumbnails;
            }
        }

        #endregion

    }
}
