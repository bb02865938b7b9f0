/*
 * Drives a kiosk screen for a border (multi-hole) product. A composition editor shows the border
 * as layer 0, with one picture per hole, and a smooth-scrolling strip below or beside it shows the
 * source thumbnails. The form gets every image and decision from a controller that it casts from
 * the base Controller to IController, and optionally to IController3 for video sources.
 * KioskViewActivated rebuilds the editor, lays out the screen, subscribes to the controller's
 * events and starts a 100 ms one-shot timer; the timer's tick asks for the first preview. The
 * controller's events come back through handlers that move themselves onto the UI thread and
 * ignore everything once _formActive is false. LeavingForm turns that flag off and unhooks all
 * handlers before the screen is left.
 */
using System;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Drawing;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;
using System.Runtime.InteropServices;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Input;
using Velneto.PM.CommonForms;
using static Velneto.RetailPlatform.Config.UserModeSettings;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// The form both consumes and serves interfaces. It calls the controller for data and edits. It
    /// also answers the edit panel (the move/zoom properties, anyButtonClick, editPanelClosed), the
    /// drag window (Position, WasLetGo) and the scroller, which pulls thumbnail controls and
    /// renderables through GetControl and ImageRenderable.
    /// </summary>
    [System.CLSCompliant(false)]
    public class FormBorderComposition : Velneto.PM.Views.ImageEdit.KioskEditFormBase, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings, IKioskNavigationPanelSettings, IEditPicturePanel, IDragWindowTarget, IProvideScrollingControls, IProvideIRenderables4, IProvideIRenderables3, IProvideIRenderables2, IProvideIRenderables
    {
        private LoggingHelper _logger;
        /// <summary>
        /// Page offset used with _visibleImageCells in MyController_ThumbnailReady to turn a
        /// thumbnail index into a cell position; no shown code assigns it after this initializer.
        /// </summary>
        private int _page = -1;
        /// <summary>
        /// Count of thumbnail cells treated as visible: KioskViewActivated sets 6 for landscape
        /// products and 4 for portrait ones.
        /// </summary>
        private int _visibleImageCells = 6;
        /// <summary>
        /// True from the moment a thumbnail drag starts in imageCell_MouseIsDown until the drop is
        /// handled; WasLetGo uses it to tell a thumbnail drop (fill or replace a hole) from a
        /// hole-to-hole drag (swap).
        /// </summary>
        private bool _replacingPicture = false;
        /// <summary>
        /// Filled on each activation from IController3.InitialDisplayImageIndex.
        /// </summary>
        protected int _initialImage = 0;
        /// <summary>
        /// Gate for the controller event handlers: set true during activation and false by
        /// LeavingForm and KioskViewRemoved, so images that arrive after the user has left are
        /// dropped.
        /// </summary>
        protected bool _formActive = false;
        /// <summary>
        /// Created lazily by buttonEdit_Click or ShowEditPanel; DisposeEditPanels records the page
        /// it was showing in the controller, then disposes it and sets this back to null.
        /// </summary>
        private FormEditPicturePanel _editPicturePanel = null;
        /// <summary>
        /// Indexes into _imageHolePleaseWaitLabels of labels currently shown; the list itself is
        /// the lock object, because the ready handlers and LeavingForm each clear it.
        /// </summary>
        private ArrayList _activePleaseWaitLabels = new ArrayList();
        private TransparentLabel[] _imageHolePleaseWaitLabels;
        private ViewSettings _viewSettings;
        /// <summary>
        /// Hole that was active when the edit panel was last opened.
        /// </summary>
        private int _editActiveImageHole = -1;
        /// <summary>
        /// True while the edit panel is open; the form's own button, cell and mouse handlers return
        /// immediately while it is set.
        /// </summary>
        private bool _editing = false;
        /// <summary>
        /// Per-activation one-shot timer: created in KioskViewActivated, then stopped, unhooked and
        /// disposed either by its own first tick or by UnHookAllEventHandlers.
        /// </summary>
        private Timer _delayActivateTimer;
        /// <summary>
        /// Re-entrancy guard so a second product-button click is ignored while a product change is
        /// still in progress.
        /// </summary>
        private bool _isChangingProduct = false;
        /// <summary>
        /// Modal-looking wait dialog shown at activation and hidden by the activation timer's tick
        /// or when no images are found.
        /// </summary>
        private PleaseWaitDialog _pleaseWaitDlg = null;

        /// <summary>
        /// One slot per thumbnail, allocated in SetupSmoothScroller and filled by GetControl as the
        /// scroller asks for controls; DoneWithControl clears slots, and LeavingForm nulls the
        /// whole array so the next activation rebuilds the strip.
        /// </summary>
        protected IBatchSelectionImageCell3[] _imageCells = null;

        /// <summary>
        /// ToggleMode given to non-video cells in SetVideoMode; video cells always get true.
        /// </summary>
        private bool _toggleMode = false;

        /// <summary>
        /// Floating half-transparent window that follows the pointer during a drag; its Tag holds
        /// the source TNCollageCell for a thumbnail drag or the boxed hole index for a hole drag.
        /// </summary>
        private DragWindow _dragWindow;
        /// <summary>
        /// Set when a press lands on a hole in imaViewer_MouseDown and required by
        /// imaViewer_MouseMove to start a hole drag; MouseUp and WasLetGo clear it.
        /// </summary>
        private bool isMouseDown;

        private System.ComponentModel.Container components = null;
        private ImageButton startOverButton;
        private TransparentLabel startOverLabel;
        private ImageButton previousButton;
        private TransparentLabel previousLabel;
        private ImageButton saveButton;
        private TransparentLabel saveLabel;
        private ImageBox navigationBackground;
        private ImageBox collageArea;
        private ImageBox yellowReflect;
        private ImageBox blueReflection1;
        private ImageBox blueReflection2;
        private ImageButton newSourceButton;
        private TransparentLabel newSourceLabel;
        private ImageButton previousProductButton;
        private ImageButton nextProductButton;
        private TransparentLabel previousProductLabel;
        private TransparentLabel nextProductLabel;
        private TransparentLabel XofYLabel;
        private ImaCompositionEditor previewComposition;
        private ImageButton buttonPagePrevious;
        private TransparentLabel pleaseWaitLbl;
        private ImageButton editButton;
        private TransparentLabel editLabel;
        private SmoothScrollBox smoothScrollBox1;
        private ImageButton buttonPageNext;

        /// <summary>
        /// Signatures of the controller's events; each handler below re-posts itself through the
        /// matching delegate when it is called off the UI thread.
        /// </summary>
        public delegate void BackgroundReadyHandler(int holeIndex, Image img);
        public delegate void EditingDoneHandler();
        public delegate void ImageReadyHandler(int holeIndex, Image img);
        public delegate void NavigatingToEditHandler();
        public delegate void PreviewReadyHandler(Image img);
        public delegate void PreviewStartHandler(int[] imageHoles);
        public delegate void ThumbNailReadyHandler(int index, Image img);

        /// <summary>
        /// Everything the form needs from its controller: image and preview production, hole and
        /// product state, edit entry points, and the events that deliver rendered images back to
        /// the form.
        /// </summary>
        public interface IController
        {
            Image GetPageTextImage(int maxDimension);
            List<IProductItem> CurrentProductItems { get; }
            void EditingDone();
            void SwapPictures(int sourceHoleIndex, int destHoleIndex);
            void EnteringForm();
            int MaxDimension { get; set; }
            int NumberOfThumbnails { get; }
            Image GetImageInHole(int holeIndex);
            int GetThumbnailQuantity(int index);
            void EnhancePictureEdit();
            void RetouchPictureEdit();
            void PetEyePictureEdit();
            void RedEyePictureEdit();
            void BritContPictureEdit();
            void SepiaPictureEdit();
            void ColorAdjustPictureEdit();
            void ColorRestoreEdit();
            void ZoomCropPictureEdit();
            void AutoEnhanceButtonClicked();
            void AddPictureTextEdit();
            void ImageHoleSelected(double xloc, double yloc, double imageWidth, double imageHeight);
            int RotateActiveImage();
            OrientationEnum ProductOrientation { get; }
            int EditPicturePanelPage { get; set; }
            void EditButtonClicked();
            /// <summary>
            /// The hole whose picture the form shows with corner brackets; written by hole touches,
            /// drags and swaps, and read back when deciding whether that hole is empty.
            /// </summary>
            int ActiveImageHole { get; set; }
            /// <summary>
            /// Hole rectangles passed unchanged to the editor's AddBorderLayer when layer 0 is
            /// built.
            /// </summary>
            List<RectangleF> ImageHoles { get; }
            void NeedPreviewImageWithActiveHole();
            void CommitBorderProductCrop();
            int GetNextEmptyImageHole();
            /// <summary>
            /// The form always passes the larger side of the preview control, e.g. 635 for the
            /// 635x451 landscape preview.
            /// </summary>
            void NeedPreviewImageWithActiveHole(int x);
            /// <summary>
            /// The form writes the editor's current content crop of layer 0 here and then calls
            /// CommitBorderProductCrop; the preview handlers read it back when the active hole is
            /// filled.
            /// </summary>
            RectangleF ActiveImageROI { get; set; }
            Image GetImageInActiveHole();
            bool ActiveImageHoleEmpty { get; }
            void ImageSelected(int imageIndex);
            void RemoveActiveImage();
            Size PreviewSize { set; }
            bool RotateEnabled { get; set; }
            bool HasCreativeSet { get; }
            bool AllImageHolesFilled { get; }
            void RecoverFromMediaRemoved();
            /// <summary>
            /// The product buttons treat a false result as "busy" and leave the current product
            /// shown.
            /// </summary>
            bool PreviousProduct();
            bool NextProduct();
            int NumberOfProducts { get; }
            int ActiveProductIndex { get; }
            void SetNextEmptyHole();
            int NumberOfImageHoles { get; }
            void ChangeDevice();
            System.Drawing.Rectangle GetHoleRectangle(int holeIndex);
            int CurrentPage { get; }
            bool ShouldPlayAudio { get; }
            bool ShouldPlayEditPanelAudio { get; set; }
            event ThumbNailReadyHandler ThumbnailReady;
            event PreviewStartHandler PreviewStart;
            event PreviewReadyHandler PreviewReady;
            event EditingDoneHandler EditingDoneEvent;
            event NavigatingToEditHandler NavigatingToEditEvent;
            event BackgroundReadyHandler BackgroundReady;
            event ImageReadyHandler ImageReady;
            int NumberOfSources { get; }
            void HandlePrevious();            
            bool NeedText { get; }
            bool textEditInChain { get; }
            /// <summary>
            /// Saved when a thumbnail is touched and restored by SetupSmoothScroller, so a rebuilt
            /// strip scrolls back to the same row.
            /// </summary>
            int ScrollerTopRow { get; set; }
        }

        /// <summary>
        /// Null when no controller is attached; a controller that does not implement IController
        /// also yields null through the as-cast.
        /// </summary>
        private IController MyController
        {
            get
            {
                if ((this.Controller == null))
                    return null;
                return this.Controller as IController;
            }
        }

        /// <summary>
        /// Optional second controller contract for video sources; SetVideoMode checks that the
        /// controller implements it before using it.
        /// </summary>
        public interface IController3
        {
            // added for video frame extraction
            bool IsVideoSource(int index);
            bool IsVideoSelectable { get; }
            void ExtractVideoThumbnailClicked(int index);
            int NumberOfSelectableThumbnails { get; }
            string VideoTime(int index);
            int InitialDisplayImageIndex { get; }
            bool IsVideoFrameExtractionSupported(int index);
        }

        /// <summary>
        /// Null when the controller does not implement IController3.
        /// </summary>
        private IController3 MyController3
        {
            get
            {
                return this.Controller as IController3;
            }
        }


        /// <summary>
        /// Set at the end of SetupFormForLandscapeProduct or SetupFormForPortraitProduct to the
        /// layout last applied.
        /// </summary>
        protected OrientationEnum _currentFormOrientation = OrientationEnum.Landscape;

        /// <summary>
        /// Tags given to FormEditPicturePanel when it is created; each is a case in anyButtonClick,
        /// which also handles further tags the panel may send.
        /// </summary>
        protected static string[] _buttonArray = new string[] { "ZoomIn", "ZoomOut", "Rotate", "Enhancement", "MoreEdits" };

        /// <summary>
        /// Builds the designer controls and a wait dialog, but starts nothing; all controller
        /// wiring happens in KioskViewActivated.
        /// </summary>
        public FormBorderComposition(ViewSettings viewSettings)
            : base(viewSettings)
        {
            _viewSettings = viewSettings;

            // Required for Windows Form Designer support
            InitializeComponent();

            _logger = new LoggingHelper("FormBorderComposition");
            _pleaseWaitDlg = new PleaseWaitDialog();
            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.SetLabelText("Dialog.PleaseWait");
                _pleaseWaitDlg.SetLabelFontCategory(Velneto.RetailPlatform.Media.TextCategory.Small);
            }
        }

        /// <summary>
        /// Detaches controller events first through UnHookAllEventHandlers, then the button and
        /// mouse handlers the designer attached. The preview handlers are removed from whatever
        /// editor instance is current, which after activation is the one initViewer built and
        /// wired.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnHookAllEventHandlers();
                this.buttonPagePrevious.Click -= new EventHandler(this.buttonPageLeft_Click);
                this.buttonPagePrevious.AutoClick -= new EventHandler(this.buttonPageLeft_Click);
                this.buttonPageNext.Click -= new EventHandler(this.buttonPageRight_Click);
                this.buttonPageNext.AutoClick -= new EventHandler(this.buttonPageRight_Click);
                this.previewComposition.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseDown);
                this.previewComposition.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseMove);
                this.startOverButton.Click -= new EventHandler(this.startOverButton_Click);
                this.previousButton.Click -= new EventHandler(this.previousButton_Click);
                this.saveButton.Click -= new EventHandler(this.saveButton_Click);
                this.previousProductButton.Click -= new EventHandler(this.previousProductButton_Click);
                this.nextProductButton.Click -= new EventHandler(this.nextProductButton_Click);
                this.newSourceButton.Click -= new EventHandler(newSourceButton_Click);
                this.editButton.Click -= new EventHandler(this.buttonEdit_Click);
                if (_pleaseWaitDlg != null)
                {
                    _pleaseWaitDlg.Visible = false;
                    _pleaseWaitDlg.Dispose();
                    _pleaseWaitDlg = null;
                }
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonPagePrevious = new ImageButton();
            this.buttonPageNext = new ImageButton();
            this.previewComposition = new ImaCompositionEditor();
            this.XofYLabel = new TransparentLabel();
            this.navigationBackground = new ImageBox();
            this.startOverButton = new ImageButton();
            this.startOverLabel = new TransparentLabel();
            this.previousButton = new ImageButton();
            this.previousLabel = new TransparentLabel();
            this.saveButton = new ImageButton();
            this.saveLabel = new TransparentLabel();
            this.collageArea = new ImageBox();
            this.previousProductButton = new ImageButton();
            this.nextProductButton = new ImageButton();
            this.yellowReflect = new ImageBox();
            this.blueReflection1 = new ImageBox();
            this.blueReflection2 = new ImageBox();
            this.newSourceButton = new ImageButton();
            this.newSourceLabel = new TransparentLabel();
            this.previousProductLabel = new TransparentLabel();
            this.nextProductLabel = new TransparentLabel();
            this.pleaseWaitLbl = new TransparentLabel();
            this.editButton = new ImageButton();
            this.editLabel = new TransparentLabel();
            this.smoothScrollBox1 = new SmoothScrollBox();
            this.SuspendLayout();
            // 
            // buttonPagePrevious
            // 
            this.buttonPagePrevious.AutoClickEnabled = true;
            this.buttonPagePrevious.AutoClicksPerSecond = 10;
            this.buttonPagePrevious.DatabaseKey = "FormBatchSelectTN.PageLeft";
            this.buttonPagePrevious.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonPagePrevious.Hilighted = false;
            this.buttonPagePrevious.IdentifierForControl = null;
            this.buttonPagePrevious.Location = new System.Drawing.Point(6, 687);
            this.buttonPagePrevious.Name = "buttonPagePrevious";
            this.buttonPagePrevious.Size = new System.Drawing.Size(53, 76);
            this.buttonPagePrevious.StaticContentControl = true;
            this.buttonPagePrevious.TabIndex = 15;
            this.buttonPagePrevious.Text = "PagePrevious";
            this.buttonPagePrevious.TextAlignLocked = false;
            this.buttonPagePrevious.TextColorKey = null;
            this.buttonPagePrevious.TextDatabaseKey = null;
            this.buttonPagePrevious.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonPagePrevious.TextMargin = 0;
            this.buttonPagePrevious.TextOpacity = 255;
            this.buttonPagePrevious.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPagePrevious.TextUseParentText = false;
            this.buttonPagePrevious.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPagePrevious.Visible = false;
            this.buttonPagePrevious.AutoClick += new EventHandler(this.buttonPageLeft_Click);
            this.buttonPagePrevious.Click += new EventHandler(this.buttonPageLeft_Click);
            // 
            // buttonPageNext
            // 
            this.buttonPageNext.AutoClickEnabled = true;
            this.buttonPageNext.AutoClicksPerSecond = 10;
            this.buttonPageNext.DatabaseKey = "FormBatchSelectTN.PageRight";
            this.buttonPageNext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonPageNext.Hilighted = false;
            this.buttonPageNext.IdentifierForControl = null;
            this.buttonPageNext.Location = new System.Drawing.Point(834, 687);
            this.buttonPageNext.Name = "buttonPageNext";
            this.buttonPageNext.Size = new System.Drawing.Size(53, 76);
            this.buttonPageNext.StaticContentControl = true;
            this.buttonPageNext.TabIndex = 16;
            this.buttonPageNext.Text = "buttonPageNext";
            this.buttonPageNext.TextAlignLocked = false;
            this.buttonPageNext.TextColorKey = null;
            this.buttonPageNext.TextDatabaseKey = null;
            this.buttonPageNext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonPageNext.TextMargin = 0;
            this.buttonPageNext.TextOpacity = 255;
            this.buttonPageNext.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageNext.TextUseParentText = false;
            this.buttonPageNext.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPageNext.Visible = false;
            this.buttonPageNext.AutoClick += new EventHandler(this.buttonPageRight_Click);
            this.buttonPageNext.Click += new EventHandler(this.buttonPageRight_Click);
            // 
            // previewComposition
            // 
            this.previewComposition.ActiveLayerCorners = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.All;
            this.previewComposition.BackColor = Color.White;
            this.previewComposition.DefaultDropShadowAngle = 135F;
            this.previewComposition.DefaultDropShadowBlurWidth = 0.01F;
            this.previewComposition.DefaultDropShadowColor = Color.Black;
            this.previewComposition.DefaultDropShadowOffset = 0.01F;
            this.previewComposition.DefaultDropShadowOpacity = 0.5F;
            this.previewComposition.DefaultLocationLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.Free;
            this.previewComposition.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.AlwaysFitOnLayerReplace;
            this.previewComposition.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.Fit;
            this.previewComposition.DefaultScaleLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ScaleLimitMode.Overlap;
            this.previewComposition.DefaultSolidMarginColor = Color.White;
            this.previewComposition.DefaultSolidMarginCropBias = 0.2F;
            this.previewComposition.DefaultSolidMarginWidth = 0.005F;
            this.previewComposition.DisabledColor = Color.FromArgb(128, 128, 128, 128);
            this.previewComposition.ForeColor = Color.White;
            this.previewComposition.HighlightWidth = 3F;
            this.previewComposition.HilightColor = Color.Red;
            this.previewComposition.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.FullLayerRoi;
            this.previewComposition.Location = new Point(77, 92);
            this.previewComposition.MinimumContentRoiWH = 0.3F;
            this.previewComposition.MinimumLayerRoiWH = 0.3F;
            this.previewComposition.MouseWheelMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.WheelMode.Off;
            this.previewComposition.MouseWheelRotateSnaps = false;
            this.previewComposition.Name = "previewComposition";
            this.previewComposition.RoiPanFactor = 0.05F;
            this.previewComposition.RotateSnapDegrees = 0F;
            this.previewComposition.Selectable = true;
            this.previewComposition.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.None;
            this.previewComposition.SelectNextLayerOnClick = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.SelectNextLayerOnClickMode.Never;
            this.previewComposition.ShiftFactor = 0.01F;
            this.previewComposition.Size = new Size(635, 451);
            this.previewComposition.SizeHandleDimension = 25;
            this.previewComposition.TabIndex = 90;
            this.previewComposition.Text = "_imaViewer";
            this.previewComposition.ZoomFactor = 1.05F;
            this.previewComposition.LayerChanged += new ImaCompositionEditor.LayerChangedEvent(this.previewComposition_LayerChanged);
            this.previewComposition.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseDown);
            this.previewComposition.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseMove);
            this.previewComposition.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseUp);
            // 
            // XofYLabel
            // 
            this.XofYLabel.DatabaseKey = null;
            this.XofYLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.XofYLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Legal;
            this.XofYLabel.ForeColor = Color.White;
            this.XofYLabel.IdentifierForControl = null;
            this.XofYLabel.Location = new Point(748, 527);
            this.XofYLabel.Name = "XofYLabel";
            this.XofYLabel.Size = new Size(123, 16);
            this.XofYLabel.StaticContentControl = true;
            this.XofYLabel.TabIndex = 85;
            this.XofYLabel.Text = "Reset";
            this.XofYLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.XofYLabel.TextAlignLocked = false;
            this.XofYLabel.TextColorKey = null;
            this.XofYLabel.TextDatabaseKey = null;
            this.XofYLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Legal;
            this.XofYLabel.TextMargin = 0;
            this.XofYLabel.TextOpacity = 255;
            this.XofYLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.XofYLabel.TextUseParentText = true;
            this.XofYLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // navigationBackground
            // 
            this.navigationBackground.DatabaseKey = "FormBorderComposition.EditNavigationExtra";
            this.navigationBackground.Location = new Point(887, 79);
            this.navigationBackground.Name = "navigationBackground";
            this.navigationBackground.Size = new Size(137, 682);
            this.navigationBackground.TabIndex = 61;
            // 
            // startOverButton
            // 
            this.startOverButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Silence;
            this.startOverButton.DatabaseKey = "Navigate.StartOver";
            this.startOverButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.startOverButton.Hilighted = false;
            this.startOverButton.IdentifierForControl = null;
            this.startOverButton.Location = new Point(919, 372);
            this.startOverButton.Name = "startOverButton";
            this.startOverButton.Size = new Size(77, 77);
            this.startOverButton.StaticContentControl = true;
            this.startOverButton.TabIndex = 51;
            this.startOverButton.Text = null;
            this.startOverButton.TextAlignLocked = false;
            this.startOverButton.TextColorKey = null;
            this.startOverButton.TextDatabaseKey = null;
            this.startOverButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.startOverButton.TextMargin = 0;
            this.startOverButton.TextOpacity = 255;
            this.startOverButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverButton.TextUseParentText = false;
            this.startOverButton.Trimming = System.Drawing.StringTrimming.Word;
            this.startOverButton.Click += new EventHandler(this.startOverButton_Click);
            // 
            // startOverLabel
            // 
            this.startOverLabel.DatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.startOverLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Legal;
            this.startOverLabel.ForeColor = Color.White;
            this.startOverLabel.IdentifierForControl = null;
            this.startOverLabel.Location = new Point(900, 453);
            this.startOverLabel.Name = "startOverLabel";
            this.startOverLabel.Size = new Size(116, 45);
            this.startOverLabel.StaticContentControl = true;
            this.startOverLabel.TabIndex = 52;
            this.startOverLabel.Text = "Reset";
            this.startOverLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.startOverLabel.TextAlignLocked = false;
            this.startOverLabel.TextColorKey = null;
            this.startOverLabel.TextDatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Legal;
            this.startOverLabel.TextMargin = 0;
            this.startOverLabel.TextOpacity = 255;
            this.startOverLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverLabel.TextUseParentText = true;
            this.startOverLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousButton
            // 
            this.previousButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Silence;
            this.previousButton.DatabaseKey = "Navigate.Previous";
            this.previousButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.previousButton.Hilighted = false;
            this.previousButton.IdentifierForControl = null;
            this.previousButton.Location = new Point(919, 237);
            this.previousButton.Name = "previousButton";
            this.previousButton.Size = new Size(77, 77);
            this.previousButton.StaticContentControl = true;
            this.previousButton.TabIndex = 49;
            this.previousButton.Text = null;
            this.previousButton.TextAlignLocked = false;
            this.previousButton.TextColorKey = null;
            this.previousButton.TextDatabaseKey = null;
            this.previousButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.previousButton.TextMargin = 0;
            this.previousButton.TextOpacity = 255;
            this.previousButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousButton.TextUseParentText = false;
            this.previousButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousButton.Click += new EventHandler(this.previousButton_Click);
            // 
            // previousLabel
            // 
            this.previousLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.previousLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Legal;
            this.previousLabel.ForeColor = Color.White;
            this.previousLabel.IdentifierForControl = null;
            this.previousLabel.Location = new Point(900, 318);
            this.previousLabel.Name = "previousLabel";
            this.previousLabel.Size = new Size(116, 45);
            this.previousLabel.StaticContentControl = true;
            this.previousLabel.TabIndex = 50;
            this.previousLabel.Text = "Reset";
            this.previousLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.previousLabel.TextAlignLocked = false;
            this.previousLabel.TextColorKey = null;
            this.previousLabel.TextDatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Legal;
            this.previousLabel.TextMargin = 0;
            this.previousLabel.TextOpacity = 255;
            this.previousLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousLabel.TextUseParentText = true;
            this.previousLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // saveButton
            // 
            this.saveButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Silence;
            this.saveButton.DatabaseKey = "Navigate.Action.Done";
            this.saveButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.saveButton.Hilighted = false;
            this.saveButton.IdentifierForControl = null;
            this.saveButton.Location = new Point(905, 83);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new Size(104, 104);
            this.saveButton.StaticContentControl = true;
            this.saveButton.TabIndex = 46;
            this.saveButton.Text = null;
            this.saveButton.TextAlignLocked = false;
            this.saveButton.TextColorKey = null;
            this.saveButton.TextDatabaseKey = null;
            this.saveButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.saveButton.TextMargin = 0;
            this.saveButton.TextOpacity = 255;
            this.saveButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveButton.TextUseParentText = false;
            this.saveButton.Trimming = System.Drawing.StringTrimming.Word;
            this.saveButton.Click += new EventHandler(this.saveButton_Click);
            // 
            // saveLabel
            // 
            this.saveLabel.DatabaseKey = "Common.Done";
            this.saveLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.saveLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.saveLabel.ForeColor = Color.White;
            this.saveLabel.IdentifierForControl = null;
            this.saveLabel.Location = new Point(900, 190);
            this.saveLabel.Name = "saveLabel";
            this.saveLabel.Size = new Size(116, 45);
            this.saveLabel.StaticContentControl = true;
            this.saveLabel.TabIndex = 47;
            this.saveLabel.Text = "Save";
            this.saveLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.saveLabel.TextAlignLocked = false;
            this.saveLabel.TextColorKey = null;
            this.saveLabel.TextDatabaseKey = "Common.Done";
            this.saveLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.saveLabel.TextMargin = 0;
            this.saveLabel.TextOpacity = 255;
            this.saveLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveLabel.TextUseParentText = true;
            this.saveLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // collageArea
            // 
            this.collageArea.DatabaseKey = "FormBorderComposition.LandscapeCollageArea";
            this.collageArea.Location = new Point(0, 79);
            this.collageArea.Name = "collageArea";
            this.collageArea.Size = new Size(889, 480);
            this.collageArea.TabIndex = 62;
            // 
            // previousProductButton
            // 
            this.previousProductButton.DatabaseKey = "Common.ScrollNoBarArrowPrev";
            this.previousProductButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.previousProductButton.Hilighted = false;
            this.previousProductButton.IdentifierForControl = null;
            this.previousProductButton.Location = new Point(22, 282);
            this.previousProductButton.Name = "previousProductButton";
            this.previousProductButton.Size = new Size(53, 76);
            this.previousProductButton.StaticContentControl = true;
            this.previousProductButton.TabIndex = 63;
            this.previousProductButton.Text = null;
            this.previousProductButton.TextAlignLocked = false;
            this.previousProductButton.TextColorKey = null;
            this.previousProductButton.TextDatabaseKey = null;
            this.previousProductButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.previousProductButton.TextMargin = 0;
            this.previousProductButton.TextOpacity = 255;
            this.previousProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.TextUseParentText = false;
            this.previousProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.Click += new EventHandler(previousProductButton_Click);
            // 
            // nextProductButton
            // 
            this.nextProductButton.DatabaseKey = "Common.ScrollNoBarArrowNext";
            this.nextProductButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.nextProductButton.Hilighted = false;
            this.nextProductButton.IdentifierForControl = null;
            this.nextProductButton.Location = new Point(822, 282);
            this.nextProductButton.Name = "nextProductButton";
            this.nextProductButton.Size = new Size(53, 76);
            this.nextProductButton.StaticContentControl = true;
            this.nextProductButton.TabIndex = 64;
            this.nextProductButton.Text = null;
            this.nextProductButton.TextAlignLocked = false;
            this.nextProductButton.TextColorKey = null;
            this.nextProductButton.TextDatabaseKey = null;
            this.nextProductButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.nextProductButton.TextMargin = 0;
            this.nextProductButton.TextOpacity = 255;
            this.nextProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.TextUseParentText = false;
            this.nextProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.Click += new EventHandler(nextProductButton_Click);
            // 
            // yellowReflect
            // 
            this.yellowReflect.DatabaseKey = "Common.LargeYellowReflection";
            this.yellowReflect.Location = new Point(910, 182);
            this.yellowReflect.Name = "yellowReflect";
            this.yellowReflect.Size = new Size(94, 29);
            this.yellowReflect.TabIndex = 78;
            // 
            // blueReflection1
            // 
            this.blueReflection1.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection1.Location = new Point(924, 307);
            this.blueReflection1.Name = "blueReflection1";
            this.blueReflection1.Size = new Size(67, 29);
            this.blueReflection1.TabIndex = 79;
            // 
            // blueReflection2
            // 
            this.blueReflection2.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection2.Location = new Point(924, 442);
            this.blueReflection2.Name = "blueReflection2";
            this.blueReflection2.Size = new Size(67, 29);
            this.blueReflection2.TabIndex = 80;
            // 
            // newSourceButton
            // 
            this.newSourceButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Silence;
            this.newSourceButton.DatabaseKey = "Common.ChangeDevice";
            this.newSourceButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.newSourceButton.Hilighted = false;
            this.newSourceButton.IdentifierForControl = null;
            this.newSourceButton.Location = new Point(918, 632);
            this.newSourceButton.Name = "newSourceButton";
            this.newSourceButton.Size = new Size(79, 79);
            this.newSourceButton.StaticContentControl = true;
            this.newSourceButton.TabIndex = 81;
            this.newSourceButton.Text = null;
            this.newSourceButton.TextAlignLocked = false;
            this.newSourceButton.TextColorKey = null;
            this.newSourceButton.TextDatabaseKey = null;
            this.newSourceButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.newSourceButton.TextMargin = 0;
            this.newSourceButton.TextOpacity = 255;
            this.newSourceButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.newSourceButton.TextUseParentText = false;
            this.newSourceButton.Trimming = System.Drawing.StringTrimming.Word;
            this.newSourceButton.Click += new EventHandler(this.newSourceButton_Click);
            // 
            // newSourceLabel
            // 
            this.newSourceLabel.DatabaseKey = "FormBorderComposition.ChangeInput";
            this.newSourceLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.newSourceLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Legal;
            this.newSourceLabel.ForeColor = Color.White;
            this.newSourceLabel.IdentifierForControl = null;
            this.newSourceLabel.Location = new Point(900, 712);
            this.newSourceLabel.Name = "newSourceLabel";
            this.newSourceLabel.Size = new Size(116, 32);
            this.newSourceLabel.StaticContentControl = true;
            this.newSourceLabel.TabIndex = 82;
            this.newSourceLabel.Text = "Reset";
            this.newSourceLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.newSourceLabel.TextAlignLocked = false;
            this.newSourceLabel.TextColorKey = null;
            this.newSourceLabel.TextDatabaseKey = "FormBorderComposition.ChangeInput";
            this.newSourceLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Legal;
            this.newSourceLabel.TextMargin = 0;
            this.newSourceLabel.TextOpacity = 255;
            this.newSourceLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.newSourceLabel.TextUseParentText = true;
            this.newSourceLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousProductLabel
            // 
            this.previousProductLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousProductLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.previousProductLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Legal;
            this.previousProductLabel.ForeColor = Color.White;
            this.previousProductLabel.IdentifierForControl = null;
            this.previousProductLabel.Location = new Point(18, 359);
            this.previousProductLabel.Name = "previousProductLabel";
            this.previousProductLabel.Size = new Size(57, 54);
            this.previousProductLabel.StaticContentControl = true;
            this.previousProductLabel.TabIndex = 83;
            this.previousProductLabel.Text = "Reset";
            this.previousProductLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.previousProductLabel.TextAlignLocked = false;
            this.previousProductLabel.TextColorKey = null;
            this.previousProductLabel.TextDatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousProductLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Legal;
            this.previousProductLabel.TextMargin = 0;
            this.previousProductLabel.TextOpacity = 255;
            this.previousProductLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousProductLabel.TextUseParentText = true;
            this.previousProductLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // nextProductLabel
            // 
            this.nextProductLabel.DatabaseKey = "ICE_BTN_NEXT";
            this.nextProductLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.nextProductLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Legal;
            this.nextProductLabel.ForeColor = Color.White;
            this.nextProductLabel.IdentifierForControl = null;
            this.nextProductLabel.Location = new Point(818, 359);
            this.nextProductLabel.Name = "nextProductLabel";
            this.nextProductLabel.Size = new Size(57, 54);
            this.nextProductLabel.StaticContentControl = true;
            this.nextProductLabel.TabIndex = 84;
            this.nextProductLabel.Text = "Reset";
            this.nextProductLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.nextProductLabel.TextAlignLocked = false;
            this.nextProductLabel.TextColorKey = null;
            this.nextProductLabel.TextDatabaseKey = "ICE_BTN_NEXT";
            this.nextProductLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Legal;
            this.nextProductLabel.TextMargin = 0;
            this.nextProductLabel.TextOpacity = 255;
            this.nextProductLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextProductLabel.TextUseParentText = true;
            this.nextProductLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // pleaseWaitLbl
            // 
            this.pleaseWaitLbl.DatabaseKey = "Dialog.PleaseWait";
            this.pleaseWaitLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.pleaseWaitLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Medium;
            this.pleaseWaitLbl.ForeColor = Color.White;
            this.pleaseWaitLbl.IdentifierForControl = null;
            this.pleaseWaitLbl.Location = new Point(77, 92);
            this.pleaseWaitLbl.Name = "pleaseWaitLbl";
            this.pleaseWaitLbl.Size = new Size(739, 451);
            this.pleaseWaitLbl.StaticContentControl = true;
            this.pleaseWaitLbl.TabIndex = 86;
            this.pleaseWaitLbl.Text = "transparentLabel1";
            this.pleaseWaitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pleaseWaitLbl.TextAlignLocked = false;
            this.pleaseWaitLbl.TextColorKey = "ImageCell1.PleaseWait";
            this.pleaseWaitLbl.TextDatabaseKey = "Dialog.PleaseWait";
            this.pleaseWaitLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Medium;
            this.pleaseWaitLbl.TextMargin = 0;
            this.pleaseWaitLbl.TextOpacity = 255;
            this.pleaseWaitLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pleaseWaitLbl.TextUseParentText = true;
            this.pleaseWaitLbl.Trimming = System.Drawing.StringTrimming.Word;
            this.pleaseWaitLbl.Visible = false;
            // 
            // editButton
            // 
            this.editButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.Silence;
            this.editButton.DatabaseKey = "TN6ImageCell.EditsEnlargements";
            this.editButton.Enabled = false;
            this.editButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.editButton.Hilighted = false;
            this.editButton.IdentifierForControl = null;
            this.editButton.Location = new Point(918, 516);
            this.editButton.Name = "editButton";
            this.editButton.Size = new Size(79, 79);
            this.editButton.StaticContentControl = true;
            this.editButton.TabIndex = 87;
            this.editButton.Text = null;
            this.editButton.TextAlignLocked = false;
            this.editButton.TextColorKey = null;
            this.editButton.TextDatabaseKey = null;
            this.editButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.editButton.TextMargin = 0;
            this.editButton.TextOpacity = 255;
            this.editButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editButton.TextUseParentText = false;
            this.editButton.Trimming = System.Drawing.StringTrimming.Word;
            this.editButton.Click += new EventHandler(this.buttonEdit_Click);
            // 
            // editLabel
            // 
            this.editLabel.DatabaseKey = "FormBorderComposition.edit";
            this.editLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.editLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Legal;
            this.editLabel.ForeColor = Color.White;
            this.editLabel.IdentifierForControl = null;
            this.editLabel.Location = new Point(900, 596);
            this.editLabel.Name = "editLabel";
            this.editLabel.Size = new Size(116, 32);
            this.editLabel.StaticContentControl = true;
            this.editLabel.TabIndex = 88;
            this.editLabel.Text = "Reset";
            this.editLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.editLabel.TextAlignLocked = false;
            this.editLabel.TextColorKey = null;
            this.editLabel.TextDatabaseKey = "FormBorderComposition.edit";
            this.editLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Legal;
            this.editLabel.TextMargin = 0;
            this.editLabel.TextOpacity = 255;
            this.editLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editLabel.TextUseParentText = true;
            this.editLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // smoothScrollBox1
            // 
            this.smoothScrollBox1.AllowDeselection = true;
            this.smoothScrollBox1.AllowScrollWrap = false;
            this.smoothScrollBox1.AllowSlideScrolling = false;
            this.smoothScrollBox1.BackgroundImageKey = "Photobook.PageScrollerBackground";
            this.smoothScrollBox1.BorderAroundScrollList = 1;
            this.smoothScrollBox1.BorderBetweenControls = 10;
            this.smoothScrollBox1.BorderBetweenRows = 10;
            this.smoothScrollBox1.BorderSize = 1;
            this.smoothScrollBox1.DownButtonImageKey = "Common.ScrollNoBarArrowNext";
            this.smoothScrollBox1.EnhanceSlideScrollingControl = 0;
            this.smoothScrollBox1.HideScrollBar = false;
            this.smoothScrollBox1.HorizontalBuffer = 10;
            this.smoothScrollBox1.ImageKeyBackground = "Photobook.PageScrollerBackground";
            this.smoothScrollBox1.ImageKeyDivider = "";
            this.smoothScrollBox1.ImageKeyDownButton = "Common.ScrollNoBarArrowNext";
            this.smoothScrollBox1.ImageKeyScrollBar = "EditPanel.ScrollerBackground";
            this.smoothScrollBox1.ImageKeyScrollKnob = "Common.SmoothScrollVerticalKnob";
            this.smoothScrollBox1.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScrollBox1.ImageKeyUpButton = "Common.ScrollNoBarArrowPrev";
            this.smoothScrollBox1.LeftMargin = 0;
            this.smoothScrollBox1.Location = new Point(54, 549);
            this.smoothScrollBox1.Name = "smoothScrollBox1";
            this.smoothScrollBox1.NumberOfSelectedRow = -1;
            this.smoothScrollBox1.PauseLayoutRedrawing = false;
            this.smoothScrollBox1.PauseUpdating = false;
            this.smoothScrollBox1.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
            this.smoothScrollBox1.ScrollBarImageKey = "EditPanel.ScrollerBackground";
            this.smoothScrollBox1.ScrollingAmount = 4;
            this.smoothScrollBox1.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
            this.smoothScrollBox1.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Horizontal;
            this.smoothScrollBox1.ScrollingSpeed = 10;
            this.smoothScrollBox1.ScrollingSteps = 15;
            this.smoothScrollBox1.ScrollKnobImageKey = "Common.SmoothScrollVerticalKnob";
            this.smoothScrollBox1.SelectedRow = -1;
            this.smoothScrollBox1.SelectionAlwaysVisible = false;
            this.smoothScrollBox1.ShowSelectedRow = false;
            this.smoothScrollBox1.Size = new Size(677, 195);
            this.smoothScrollBox1.TabIndex = 11;
            this.smoothScrollBox1.TopMargin = 0;
            this.smoothScrollBox1.TopRowAlwaysSelected = false;
            this.smoothScrollBox1.UpButtonImageKey = "Common.ScrollNoBarArrowPrev";
            this.smoothScrollBox1.UseDeselection = true;
            this.smoothScrollBox1.UseDividers = false;
            this.smoothScrollBox1.UseScrollWrap = false;
            this.smoothScrollBox1.UseSelectedRow = false;
            this.smoothScrollBox1.UseSelectionAlwaysVisible = false;
            this.smoothScrollBox1.UseSlideScrolling = false;
            this.smoothScrollBox1.UseSnapToGrid = true;
            this.smoothScrollBox1.UseTopRowAlwaysSelected = false;
            this.smoothScrollBox1.UseVerticalDivider = false;
            this.smoothScrollBox1.VerticalBuffer = 10;
            this.smoothScrollBox1.VerticalDividerImageKey = "";
            // 
            // FormBorderComposition
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new Size(1024, 768);
            this.Controls.Add(this.smoothScrollBox1);
            this.Controls.Add(this.editLabel);
            this.Controls.Add(this.editButton);
            this.Controls.Add(this.startOverButton);
            this.Controls.Add(this.previousButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.pleaseWaitLbl);
            this.Controls.Add(this.XofYLabel);
            this.Controls.Add(this.nextProductLabel);
            this.Controls.Add(this.previousProductLabel);
            this.Controls.Add(this.newSourceLabel);
            this.Controls.Add(this.newSourceButton);
            this.Controls.Add(this.startOverLabel);
            this.Controls.Add(this.previousLabel);
            this.Controls.Add(this.blueReflection2);
            this.Controls.Add(this.blueReflection1);
            this.Controls.Add(this.saveLabel);
            this.Controls.Add(this.yellowReflect);
            this.Controls.Add(this.buttonPageNext);
            this.Controls.Add(this.buttonPagePrevious);
            this.Controls.Add(this.nextProductButton);
            this.Controls.Add(this.previousProductButton);
            this.Controls.Add(this.navigationBackground);
            this.Controls.Add(this.previewComposition);
            this.Controls.Add(this.collageArea);
            this.MessageTextKey = "FormBorderComposition.Message";
            this.Name = "FormBorderComposition";
            this.ShowInTaskbar = false;
            this.Text = "FormBorderComposition";
            this.Controls.SetChildIndex(this.collageArea, 0);
            this.Controls.SetChildIndex(this.previewComposition, 0);
            this.Controls.SetChildIndex(this.navigationBackground, 0);
            this.Controls.SetChildIndex(this.previousProductButton, 0);
            this.Controls.SetChildIndex(this.nextProductButton, 0);
            this.Controls.SetChildIndex(this.buttonPagePrevious, 0);
            this.Controls.SetChildIndex(this.buttonPageNext, 0);
            this.Controls.SetChildIndex(this.yellowReflect, 0);
            this.Controls.SetChildIndex(this.saveLabel, 0);
            this.Controls.SetChildIndex(this.blueReflection1, 0);
            this.Controls.SetChildIndex(this.blueReflection2, 0);
            this.Controls.SetChildIndex(this.previousLabel, 0);
            this.Controls.SetChildIndex(this.startOverLabel, 0);
            this.Controls.SetChildIndex(this.newSourceButton, 0);
            this.Controls.SetChildIndex(this.newSourceLabel, 0);
            this.Controls.SetChildIndex(this.previousProductLabel, 0);
            this.Controls.SetChildIndex(this.nextProductLabel, 0);
            this.Controls.SetChildIndex(this.XofYLabel, 0);
            this.Controls.SetChildIndex(this.pleaseWaitLbl, 0);
            this.Controls.SetChildIndex(this.saveButton, 0);
            this.Controls.SetChildIndex(this.previousButton, 0);
            this.Controls.SetChildIndex(this.startOverButton, 0);
            this.Controls.SetChildIndex(this.editButton, 0);
            this.Controls.SetChildIndex(this.editLabel, 0);
            this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Keeps the controller in step with touches and edits inside the editor. Only two kinds of
        /// change are acted on; all others are ignored.
        /// </summary>
        protected virtual void previewComposition_LayerChanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged,
            double val1, double val2)
        {
            int maxDimension;

            switch (whatChanged)
            {
                // The crop of the hole being left is saved while the controller still has the old
                // active hole. Only after that does val1 become the active hole, so the saved crop
                // goes to the hole it was made in.
                case ImaCompositionEditor.LayerChangeMode.HighlightedContentRoiChanged:

                    // User touched a hole, so set the ActiveImageHole to that hole.
                    try
                    {
                        // p only satisfies the ref parameter; its value is never read.
                        int p = 0;
                        MyController.ActiveImageROI = previewComposition.GetLayerContentRoi(0, ref p);
                        MyController.CommitBorderProductCrop();
                    }
                    catch (Exception) { }
                    MyController.ActiveImageHole = (int)val1;

                    // Largest side of the editor: 635 for the 635x451 landscape layout, 634 for
                    // the 541x634 portrait layout.
                    if (previewComposition.Width >= previewComposition.Height)
                        maxDimension = previewComposition.Width;
                    else
                        maxDimension = previewComposition.Height;

                    // Tell the preview tool that we need an new image with the new hole highlighted.
                    MyController.NeedPreviewImageWithActiveHole(maxDimension);
                    break;

                // A pan or a scale of the layer changes what the edit panel's move and zoom
                // buttons may offer, so the panel, if open, is told to refresh them.
                case ImaCompositionEditor.LayerChangeMode.LayerPositionChanged:
                case ImaCompositionEditor.LayerChangeMode.LayerScaleFactorChanged:
                    if (_editPicturePanel != null)
                    {
                        _editPicturePanel.UpdateButtons();
                    }
                    break;
            }
        }

        /// <summary>
        /// Entry point each time the screen is shown. It orders the steps: wait dialog, editor
        /// rebuild, empty-input check, layout by orientation, scroller, event wiring, and finally
        /// the delayed first preview request on the timer.
        /// </summary>
        public void KioskViewActivated()
        {
            _logger.LogInfo("KioskViewActivated - Entering");
            base.Interval = 3000;
            StartCheckingForMediaGone();
            // The dialog is null after Dispose, so it is recreated here if needed.
            if (_pleaseWaitDlg == null) _pleaseWaitDlg = new PleaseWaitDialog();
            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.SetLabelText("Dialog.PleaseWait");
                _pleaseWaitDlg.SetLabelFontCategory(Velneto.RetailPlatform.Media.TextCategory.Small);

                // Owned by the currently active form so it stays above it while the screen is
                // built.
                _pleaseWaitDlg.Owner = Form.ActiveForm;
                _pleaseWaitDlg.Visible = true;
                _pleaseWaitDlg.BringToFront();
                _pleaseWaitDlg.Update();
            }
            _formActive = true;
            // Clears any edit state left from a previous visit so the form's buttons respond
            // again.
            SetEditingStatus(false);

            // Hidden until MyController_BackgroundReady or MyController_ImageReady has a composed
            // image to show.
            previewComposition.Visible = false;

            // tell the controller we're entering the form so that it can create an undo/redo stack.
            MyController.EnteringForm();

            try
            {
                // initViewer disposes the existing editor and builds a fresh one; a failure is
                // only logged and activation carries on.
                initViewer();
            }
            catch (Exception exc)
            {
                _logger.LogInfo("FormBorderComposition: Problem disposing and reinstantiating viewer" + exc + exc.StackTrace);
            }

            // Get the background graphic for the "active hole" corner graphic.
            try
            {
                // Loads the zoom corner artwork for the editor's top-right layer corner; if it
                // cannot be loaded, the corner simply shows without it.
                Image activeHoleCornerGraphic = MediaSupport.Instance.GetButtonGraphic("Corner.Zoom", ButtonGraphicType.Normal);
                previewComposition.SetLayerCornerGraphic(ImaCompositionEditor.LayerCorners.TopRight, activeHoleCornerGraphic);
            }
            catch (Exception)
            {
                //don't crash the control.  We'll just not see it.
            }

            // With no sources and no thumbnails there is nothing to place, so the user is told and
            // sent back.
            if ((MyController.NumberOfSources < 1) &&
                (MyController.NumberOfThumbnails < 1))
            {
                if (_pleaseWaitDlg != null) _pleaseWaitDlg.Visible = false;

                _logger.LogWarn("BatchInformation contains no valid images - backing up");
                Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox messageBoxForm = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
                messageBoxForm.TextColor = Color.White;
                messageBoxForm.LabelDatabaseKeys = "Common.OK";
                messageBoxForm.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageBoxForm.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound"; ;
                messageBoxForm.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBoxForm.ShowDialog();
                // BeginInvoke queues NoImagesFound to run after this method has returned, instead
                // of leaving the screen from inside activation.
                this.BeginInvoke(new NoImagesFoundDelegate(NoImagesFound));
                return;
            }

            // The save label follows ActionTextKey, so it reads "add text" while text is still
            // required and no text edit is queued.
            saveLabel.DatabaseKey = this.ActionTextKey;
            if (MyController.NeedText && !MyController.textEditInChain)
            {
                this.MessageTextKey = "FormBorderComposition.AddTextMessage";
            }
            else
            {
                this.MessageTextKey = "FormBorderComposition.Message";
            }

            // Orientation picks both the number of visible cells and the whole layout.
            // SetupSmoothScroller runs after it so that the strip is built at its final position
            // and size.
            if (MyController.ProductOrientation == OrientationEnum.Landscape)
            {
                _visibleImageCells = 6;
                SetupFormForLandscapeProduct();
            }
            else
            {
                _visibleImageCells = 4;
                SetupFormForPortraitProduct();
            }
            SetupSmoothScroller();

            // Product arrows and the X-of-Y label are shown only when the controller has a set of
            // products.
            if (MyController.HasCreativeSet)
            {
                SetupFormForProductsSet();
            }
            else
            {
                SetupFormForSingleCreative();
            }

            // Same larger-side rule as elsewhere, now applied to the layout just chosen.
            if (previewComposition.Width >= previewComposition.Height)
                MyController.MaxDimension = this.previewComposition.Width;
            else
                MyController.MaxDimension = this.previewComposition.Height;

            UpdateProductNavigationGUI();

            MyController.PreviewSize = new Size(previewComposition.Width, previewComposition.Height);

            // Each subscription is removed before it is added. Removing a delegate that was never
            // added does nothing, and delegates compare equal by target and method, so repeated
            // activations leave one subscription each.
            MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.ThumbnailReady += new ThumbNailReadyHandler(MyController_ThumbnailReady);

            MyController.PreviewStart -= new PreviewStartHandler(MyController_PreviewStart);
            MyController.PreviewStart += new PreviewStartHandler(MyController_PreviewStart);

            MyController.EditingDoneEvent -= new EditingDoneHandler(MyController_EditingDone);
            MyController.EditingDoneEvent += new EditingDoneHandler(MyController_EditingDone);

            MyController.NavigatingToEditEvent -= new NavigatingToEditHandler(MyController_NavigatingToEditEvent);
            MyController.NavigatingToEditEvent += new NavigatingToEditHandler(MyController_NavigatingToEditEvent);

            MyController.BackgroundReady -= new BackgroundReadyHandler(MyController_BackgroundReady);
            MyController.BackgroundReady += new BackgroundReadyHandler(MyController_BackgroundReady);

            MyController.ImageReady -= new ImageReadyHandler(MyController_ImageReady);
            MyController.ImageReady += new ImageReadyHandler(MyController_ImageReady);

            // This repeats the NavigatingToEditEvent pair above; the remove-then-add still leaves
            // a single subscription.
            MyController.NavigatingToEditEvent -= new NavigatingToEditHandler(MyController_NavigatingToEditEvent);
            MyController.NavigatingToEditEvent += new NavigatingToEditHandler(MyController_NavigatingToEditEvent);

            this.smoothScrollBox1.ScrollEvent -= new Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler(smoothScrollBox1_ScrollEvent);
            this.smoothScrollBox1.ScrollEvent += new Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler(smoothScrollBox1_ScrollEvent);

            // MyController3 is dereferenced here without a type check, unlike in SetVideoMode.
            _initialImage = MyController3.InitialDisplayImageIndex; ;

            // Hiding the dialog, requesting the first preview and reopening the edit panel all
            // happen on this timer's first tick, 100 ms after activation returns.
            _delayActivateTimer = new Timer();
            _delayActivateTimer.Tick += new EventHandler(_delayActivateTimer_Tick);
            _delayActivateTimer.Interval = 100;

            _delayActivateTimer.Start();
        }

        /// <summary>
        /// Builds the preview from a newly rendered border image and the active hole's picture and
        /// crop. It also adds a text layer when the controller supplies one and re-enables the form
        /// for input. Invoke is synchronous, so the controller's thread waits until the UI thread
        /// has finished.
        /// </summary>
        private void MyController_BackgroundReady(int holeIndex, Image img)
        {
            try
            {
                if (!_formActive) return;

                if (this.InvokeRequired)
                {
                    this.Invoke(new BackgroundReadyHandler(MyController_BackgroundReady), new object[] { holeIndex, img });
                    return;
                }

                Image holeImage;
                RectangleF srcRectF;
                if (MyController.ActiveImageHoleEmpty)
                {
                    holeImage = new Bitmap(10, 10);  // This is a hack to avoid null reference exception.
                    // Instead, we could modify the method ImaMask that uses the hole image
                    // to check if it is has no pixels, and return a fully transparent mask in that case.
                    srcRectF = new RectangleF(0, 0, 1, 1);
                }
                else
                {
                    holeImage = MyController.GetImageInActiveHole();
                    // The crop the controller holds for the active hole, used as the source
                    // rectangle of that hole's picture.
                    srcRectF = MyController.ActiveImageROI;
                }

                // Any per-hole wait labels still showing are hidden now that an image has arrived.
                lock (_activePleaseWaitLabels)
                {
                    foreach (int waitLabelIndex in _activePleaseWaitLabels)
                    {
                        _imageHolePleaseWaitLabels[waitLabelIndex].Visible = false;
                    }
                    _activePleaseWaitLabels.Clear();
                }

                // Layer changes are batched between Suspend and ResumeVisualSynchronization so the
                // editor redraws once.
                previewComposition.SuspendVisualSynchronization();
                previewComposition.RemoveAllLayers(true, false);

                // If the removal left no layers, the border layer is created and its active hole
                // selected. If a layer survived, layer 0 gets its image and content replaced in
                // place.
                if (previewComposition.LayerCount == 0)
                {
                    previewComposition.AddBorderLayer(img, MyController.ImageHoles.ToArray(), "border", 0, holeImage, srcRectF);
                    previewComposition.SelectLayerContentHole(0, MyController.ActiveImageHole);  // This creates the corner bracket graphics.
                }
                else
                {
                    previewComposition.SetLayerImageAndContent(0, img, true, holeImage, true, srcRectF);
                }

                previewComposition.SelectedLayerIndex = 0;
                // Selects layer 0 and the active hole on both paths, so the corner brackets always
                // follow ActiveImageHole.
                previewComposition.SelectLayerContentHole(0, MyController.ActiveImageHole);

                // A page text image sized to the larger side, when present, goes on top as a
                // second layer; a null result means no text layer.
                Image textImage = MyController.GetPageTextImage(System.Math.Max(previewComposition.Size.Width,  previewComposition.Size.Height));
                if (textImage != null)
                    previewComposition.AddLayer(textImage, "text");

                previewComposition.ResumeVisualSynchronization();
                if (previewComposition.Visible == false)
                    previewComposition.Show();

                // Update Edit button
                if (MyController.ActiveImageHoleEmpty)
                    editButton.Enabled = false;
                else
                    editButton.Enabled = true;

                // Rotation is disabled in anyButtonClick while a rotate is processed and comes
                // back here once a new preview has arrived.
                MyController.RotateEnabled = true;

                if (_editPicturePanel != null)
                {
                    _editPicturePanel.UpdateButtons();
                }
                // Pairs with MyController_PreviewStart, which marks the view busy when a render
                // begins.
                ViewBusy = false;
            }
            catch (Exception exc)
            {
                _logger.LogWarn("Exception caught in MyController_BackgroundReady, may be rendering a file as we leave form.\n" + exc.ToString());
            }

        }

        /// <summary>
        /// A simpler version of MyController_BackgroundReady. It always rebuilds the border layer
        /// from scratch with the full 0..1 source rectangle and does not select a hole or add a
        /// text layer. It then makes the editor visible directly.
        /// </summary>
        private void MyController_ImageReady(int holeIndex, Image img)
        {
            try
            {
                if (!_formActive) return;

                if (this.InvokeRequired)
                {
                    this.Invoke(new ImageReadyHandler(MyController_ImageReady), new object[] { holeIndex, img });
                    return;
                }

                Image holeImage;
                RectangleF srcRectF = new RectangleF(0, 0, 1, 1);
                if (MyController.ActiveImageHoleEmpty)
                {
                    holeImage = new Bitmap(10, 10);  // This is a hack to avoid null reference exception.
                    // Instead, we could modify the method ImaMask that uses the hole image
                    // to check if it is has no pixels, and return a fully transparent mask in that case.
                }
                else
                {
                    holeImage = MyController.GetImageInActiveHole();
                }

                lock (_activePleaseWaitLabels)
                {
                    foreach (int waitLabelIndex in _activePleaseWaitLabels)
                    {
                        _imageHolePleaseWaitLabels[waitLabelIndex].Visible = false;
                    }
                    _activePleaseWaitLabels.Clear();
                }

                previewComposition.SuspendVisualSynchronization();
                previewComposition.RemoveAllLayers(true);
                previewComposition.AddBorderLayer(img, MyController.ImageHoles.ToArray(), "border", 0, holeImage, srcRectF);
                previewComposition.ResumeVisualSynchronization();

                previewComposition.Visible = true;
                MyController.RotateEnabled = true;

                if (_editPicturePanel != null)
                {
                    _editPicturePanel.UpdateButtons();
                }

                ViewBusy = false;
            }
            catch (Exception exc)
            {
                _logger.LogWarn("Exception caught in MyController_ImageReady, may be rendering a file as we leave form.\n" + exc.ToString());
            }
        }

        /// <summary>
        /// If the panel is visible, its current page is stored in the controller so that
        /// _delayActivateTimer_Tick reopens it at that page on return. Otherwise -1 is stored,
        /// which means "do not reopen".
        /// </summary>
        private void DisposeEditPanels()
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
                    MyController.EditPicturePanelPage = -1;
                }

                _editPicturePanel.Dispose();
                _editPicturePanel = null;
            }
        }

        /// <summary>
        /// Called when the view is removed: input from the controller is ignored from now on and
        /// the media-gone check stops.
        /// </summary>
        public override void KioskViewRemoved()
        {
            _formActive = false;
            StopCheckingForMediaGone();
        }

        /// <summary>
        /// This and the overrides below hide the shell's standard action, previous, start-over and
        /// queue buttons; the form's own buttons on the right-hand panel stand in for them.
        /// </summary>
        public bool ActionVisible
        {
            get { return false; }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        /// <summary>
        /// Example: NeedText true and textEditInChain false gives "Edit.AddText"; any other
        /// combination gives "Common.Done".
        /// </summary>
        public string ActionTextKey
        {
            get
            {
                if (MyController.NeedText && !MyController.textEditInChain)
                    return "Edit.AddText";
                else
                    return "Common.Done";
            }
        }

        public override bool PreviousVisible
        {
            get { return false; }
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }

        /// <summary>
        /// The base class decides; the form is torn down only when start-over will go ahead.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            bool continueToStartOver = base.VerifyStartOver();
            if (continueToStartOver)
            {
                LeavingForm();
            }
            return continueToStartOver;
        }

        /// <summary>
        /// Leaves only when the user confirms discarding changes (the second button); otherwise the
        /// navigation is cancelled.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            if (ShowDiscardChangesWarning())
            {
                StopCheckingForMediaGone();
                LeavingForm();
                return true;
            }

            return false;
        }

        public override bool QueueManagerButtonVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Like the other navigation handlers, this does nothing while editing. With every hole
        /// filled it leaves and hands off to the action. Otherwise it warns the user, moves the
        /// active hole to the next empty one and requests a preview that shows the brackets there.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            if (_editing) return;
            if (_editPicturePanel != null && _editPicturePanel.IsEditing) return;

            if (MyController.AllImageHolesFilled)
            {
                // Handlers are unhooked and the strip dropped before HandleAction navigates, so
                // late controller events cannot touch this form.
                LeavingForm();
                // BatchSelectTN's Continue method updates the batch image information before
                // continuing to preview.
                HandleAction();
            }
            else
            {
                // The dialog is modal, so the hole change and new preview happen after the user
                // dismisses it.
                ShowFillHolesDialog();
                MyController.SetNextEmptyHole();
                int width;
                if (this.previewComposition.Width >= this.previewComposition.Height)
                    width = this.previewComposition.Width;
                else
                    width = this.previewComposition.Height;

                MyController.NeedPreviewImageWithActiveHole(width);
                UpdateProductNavigationGUI();

            }
        }

        private void previousButton_Click(object sender, EventArgs e)
        {
            if (_editing) return;
            if (_editPicturePanel != null && _editPicturePanel.IsEditing) return;
            HandlePrevious();
        }


        private void startOverButton_Click(object sender, EventArgs e)
        {
            if (_editing) return;
            if (_editPicturePanel != null && _editPicturePanel.IsEditing) return;
            HandleStartOver();
        }


        /// <summary>
        /// Tears the form down before asking the controller to switch input devices.
        /// </summary>
        private void newSourceButton_Click(object sender, EventArgs e)
        {
            if (_editing) return;
            if (_editPicturePanel != null && _editPicturePanel.IsEditing) return;
            LeavingForm();
            MyController.ChangeDevice();
        }

        /// <summary>
        /// Saves the current crop, steps the controller back one product, then requests a preview
        /// for it and refreshes the arrows. The flag is set before the work and reset on every path
        /// that finishes it, so a quick second click is ignored.
        /// </summary>
        private void previousProductButton_Click(object sender, EventArgs e)
        {
            if (_editing) return;
            if (_editPicturePanel != null && _editPicturePanel.IsEditing) return;
            if (_isChangingProduct) return;

            _isChangingProduct = true;
            try
            {
                // The crop is committed before the switch so the product being left keeps the
                // user's adjustment; errors are swallowed so the switch is still attempted.
                int p = 0;
                MyController.ActiveImageROI = previewComposition.GetLayerContentRoi(0, ref p);
                MyController.CommitBorderProductCrop();
            }
            catch (Exception) { }

            // If user clicks previous product button while the preview tool is still busy, then don't
            // go to the next product until done with the present preview.  (Product switching would
            // mess up the preview tool in this case.

            if (MyController.PreviousProduct() == false)  // preview tool busy, so return.
            {
                _isChangingProduct = false;
                return;
            }

            // Larger side of the editor, as in the other preview requests.
            int width;
            if (this.previewComposition.Width >= this.previewComposition.Height)
                width = this.previewComposition.Width;
            else
                width = this.previewComposition.Height;

            MyController.NeedPreviewImageWithActiveHole(width);

            UpdateProductNavigationGUI();
            _isChangingProduct = false;
        }

        /// <summary>
        /// Mirror of previousProductButton_Click going forward one product; the same guard, crop
        /// commit and busy handling apply.
        /// </summary>
        private void nextProductButton_Click(object sender, EventArgs e)
        {
            if (_editing) return;
            if (_editPicturePanel != null && _editPicturePanel.IsEditing) return;
            if (_isChangingProduct) return;

            _isChangingProduct = true;
            try
            {
                int p = 0;
                MyController.ActiveImageROI = previewComposition.GetLayerContentRoi(0, ref p);
                MyController.CommitBorderProductCrop();
            }
            catch (Exception) { }

            // If user clicks "next product" button while the preview tool is still busy, then don't
            // go to the next product until done with the present preview.  (Product switching would
            // mess up the preview tool in this case.

            if (MyController.NextProduct() == false)  // preview tool is busy, so do nothing.
            {
                _isChangingProduct = false;
                return;
            }

            int width;
            if (this.previewComposition.Width >= this.previewComposition.Height)
                width = this.previewComposition.Width;
            else
                width = this.previewComposition.Height;

            MyController.NeedPreviewImageWithActiveHole(width);
            UpdateProductNavigationGUI();
            _isChangingProduct = false;
        }

        /// <summary>
        /// Ends the press started in imaViewer_MouseDown, so later mouse moves no longer start a
        /// hole drag.
        /// </summary>
        private void imaViewer_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            isMouseDown = false;
        }

        /// <summary>
        /// A press on a hole makes that hole active, requests a preview with its brackets and arms
        /// a possible drag. This needs more than one hole and the editor in ContentRoiCorrection
        /// mode; ShowEditPanel switches it to Hilight, which turns this off while the panel is
        /// open.
        /// </summary>
        private void imaViewer_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_editing) return;

            try
            {
                if ((MyController.NumberOfImageHoles > 1) &&
                    (previewComposition.MouseMode == ImaCompositionEditor.EditMode.ContentRoiCorrection))
                {
                    bool hoCornerGrabbed;
                    // The corner-grab flag is returned but not used.
                    int? holeIndex = previewComposition.GetLayerContentHoleAtPoint(0, e.Location, out hoCornerGrabbed);
                    if (holeIndex != null)
                    {
                        MyController.ActiveImageHole = holeIndex.Value;
                        int width;
                        if (this.previewComposition.Width >= this.previewComposition.Height)
                            width = this.previewComposition.Width;
                        else
                            width = this.previewComposition.Height;
                        // Tell the preview tool that we need an new image with the new hole highlighted.
                        MyController.NeedPreviewImageWithActiveHole(width);

                        isMouseDown = true;
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.LogErr("Exception creating drag window! - " + exc.ToString());
            }
        }

        /// <summary>
        /// Replaces the editor with a new instance carrying the same settings as the designer copy.
        /// It adds ContentRoiCorrection mouse mode and a hand cursor, starts hidden and is placed
        /// at child index 0, in front of the other controls.
        /// </summary>
        private void initViewer()
        {
            if (previewComposition != null)
            {
                previewComposition.Dispose();
                previewComposition = null;
            }
            this.previewComposition = new ImaCompositionEditor();
            this.previewComposition.Visible = false;
            this.previewComposition.MouseMode = ImaCompositionEditor.EditMode.ContentRoiCorrection;
            this.previewComposition.ActiveLayerCorners = ImaCompositionEditor.LayerCorners.All;
            this.previewComposition.BackColor = Color.White;
            this.previewComposition.DefaultDropShadowAngle = 135F;
            this.previewComposition.DefaultDropShadowBlurWidth = 0.01F;
            this.previewComposition.DefaultDropShadowColor = Color.Black;
            this.previewComposition.DefaultDropShadowOffset = 0.01F;
            this.previewComposition.DefaultDropShadowOpacity = 0.5F;
            this.previewComposition.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.AlwaysFitOnLayerReplace;
            this.previewComposition.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.Fit;
            this.previewComposition.DefaultScaleLimitMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.ScaleLimitMode.Overlap;
            this.previewComposition.DefaultSolidMarginColor = Color.White;
            this.previewComposition.DefaultSolidMarginCropBias = 0.2F;
            this.previewComposition.DefaultSolidMarginWidth = 0.005F;
            this.previewComposition.DisabledColor = Color.FromArgb(128, 128, 128, 128);
            this.previewComposition.ForeColor = Color.White;
            this.previewComposition.HighlightWidth = 3F;
            this.previewComposition.HilightColor = Color.Red;
            this.previewComposition.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.FullLayerRoi;
            this.previewComposition.Location = new Point(77, 92);
            this.previewComposition.MinimumContentRoiWH = 0.3F;
            this.previewComposition.MinimumLayerRoiWH = 0.3F;
            this.previewComposition.MouseWheelMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.WheelMode.Off;
            this.previewComposition.MouseWheelRotateSnaps = false;
            this.previewComposition.Name = "previewComposition";
            this.previewComposition.RoiPanFactor = 0.05F;
            this.previewComposition.RotateSnapDegrees = 0F;
            this.previewComposition.SetCursor(Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.MouseCursorContext.HandOfGod, System.Windows.Forms.Cursors.Hand);
            this.previewComposition.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.None;
            this.previewComposition.SelectNextLayerOnClick = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.SelectNextLayerOnClickMode.Never;
            this.previewComposition.Size = new Size(635, 451);
            this.previewComposition.SizeHandleDimension = 25;
            this.previewComposition.TabIndex = 90;
            this.previewComposition.Text = "previewComposition";
            this.previewComposition.ZoomFactor = 1.05F;
            this.previewComposition.LayerChanged += new ImaCompositionEditor.LayerChangedEvent(this.previewComposition_LayerChanged);
            this.previewComposition.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseDown);
            this.previewComposition.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseMove);
            this.previewComposition.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseUp);
            this.Controls.Add(previewComposition);
            this.Controls.SetChildIndex(this.previewComposition, 0);
        }

        /// <summary>
        /// A touch on a selectable, non-video thumbnail puts that picture into the active hole,
        /// replacing what was there, and requests a new preview. A touch on a video or unselectable
        /// cell toggles its expanded state instead.
        /// </summary>
        protected virtual void imageCell_ImageCellTouched(object sender, EventArgs e)
        {
            if (_editing) return;
            IBatchSelectionImageCell3 item = sender as IBatchSelectionImageCell3;
            if (item == null) return;

            // The scroll position is saved first because the selection may lead to a rebuild of
            // the strip.
            MyController.ScrollerTopRow = smoothScrollBox1.NumberOfTopRow;

            if ((item.VideoMode == false) && (item.Selectable))
            {
                CollapseAllCells(item);

                // Empty hole: the cell shows quantity 1 at once and is repainted before the
                // controller records the selection.
                if (MyController.ActiveImageHoleEmpty)
                {
                    item.Quantity = 1;
                    this.Invalidate(true);
                    this.Update();

                    MyController.ImageSelected(item.CellIndex);
                    UpdateThumbnailSelectedStatus();
                    MyController.EditingDone();
                }
                else
                {
                    // Occupied hole: the old picture is removed before the new one is selected so
                    // the hole never holds two.
                    MyController.RemoveActiveImage();
                    MyController.ImageSelected(item.CellIndex);
                    UpdateThumbnailSelectedStatus();
                    this.Invalidate(true);
                    this.Update();

                    // If, after EditingDone, the active hole reports empty and no edit is running,
                    // the hole that was just refilled is made active again.
                    int origHole = MyController.ActiveImageHole;
                    MyController.EditingDone();
                    if (MyController.ActiveImageHoleEmpty && !_editing)
                        MyController.ActiveImageHole = origHole;
                }
                MyController.NeedPreviewImageWithActiveHole(MyController.MaxDimension);
            }
            else
            {
                // Only one cell stays expanded: all others collapse before this one opens, and
                // touching an expanded cell collapses everything.
                if (item.Expanded == false)
                {
                    CollapseAllCells(item);
                    item.Expanded = true;
                }
                else
                {
                    CollapseAllCells(null);
                }
            }
        }

        /// <summary>
        /// Collapses every visible, existing cell, including the one passed in; callers that want a
        /// cell open set Expanded on it afterwards.
        /// </summary>
        protected void CollapseAllCells(IBatchSelectionImageCell3 cell)
        {
            int cells = _imageCells.Length;
            for (int index = 0; index < cells; index++)
            {
                if ((_imageCells[index] != null) && (_imageCells[index].Visible == true))
                {
                    _imageCells[index].Expanded = false;
                }
            }
        }


        /// <summary>
        /// Stores the cell index as the scroller's top row before handing the frame-extraction
        /// request to the IController3 controller.
        /// </summary>
        protected virtual void imageCell_ExtractVideoButtonClicked(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 item = sender as IBatchSelectionImageCell3;

            if (item != null)
            {
                MyController.ScrollerTopRow = item.CellIndex;
                MyController3.ExtractVideoThumbnailClicked(item.CellIndex);
            }
        }

        /// <summary>
        /// Refuses to edit an empty hole and shows the fill-holes message instead. Otherwise it
        /// creates the edit panel on first use with a copy of the button tags and shows it.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            if (MyController.ActiveImageHoleEmpty)
            {
                ShowFillHolesDialog();
                return;
            }

            if (_editPicturePanel == null)
            {
                ArrayList buttonArray = new ArrayList(_buttonArray.Length);
                foreach (string name in _buttonArray)
                {
                    buttonArray.Add(name);
                }

                _editPicturePanel = new FormEditPicturePanel(this, buttonArray);
            }

            ShowEditPanel();
        }

        private void buttonPageLeft_Click(object sender, EventArgs e)
        {
        }

        private void buttonPageRight_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Marks the view busy when the controller starts a render; MyController_BackgroundReady
        /// and MyController_ImageReady clear it. A null hole list or an inactive form is ignored.
        /// </summary>
        private void MyController_PreviewStart(int[] imageHoles)
        {
            try
            {
                if (imageHoles == null) return;
                if (!_formActive) return;

                if (this.InvokeRequired)
                {
                    this.Invoke(new PreviewStartHandler(MyController_PreviewStart), new object[] { imageHoles });
                    return;
                }

                ViewBusy = true;

                if (MyController.HasCreativeSet == false)
                    return;
            }
            catch (Exception exc)
            {
                _logger.LogWarn("Exception caught in MyController_PreviewStart, may be rendering a file as we leave form.\n" + exc.ToString());
            }
        }

        private void MyController_PreviewReady(Image img)
        {
        }

        // Gets called by the IBatchSelectionController once the thumbnail is loaded
        private void MyController_ThumbnailReady(int index, Image img)
        {
            try
            {
                if (!_formActive) return;

                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new ThumbNailReadyHandler(MyController_ThumbnailReady), new object[] { index, img });
                    return;
                }

                int cellIndex = index - (_page * _visibleImageCells);
                if ((cellIndex < 0) || (cellIndex >= _visibleImageCells))
                    return;

                IBatchSelectionImageCell3 imageCell = ImageCell[cellIndex];
                
                imageCell.PleaseWaitVisible = false;
                imageCell.Picture = img;
                imageCell.PictureVisible = true;
                // A null image leaves the cell visible but not selectable.
                imageCell.Selectable = (img != null);
                if( MyController3.IsVideoSource(imageCell.CellIndex) )
                {
                    imageCell.VideoTime = MyController3.VideoTime(imageCell.CellIndex);
                }

                // Once a cell has its picture, the first visible cell still lacking one gets the
                // wait marquee, so loading appears to move along the strip.
                int nextCell = cellIndex + 1;
                if ((nextCell < _visibleImageCells) && (ImageCell[nextCell].Visible))
                {
                    // The next image cell is visible, so put up the "please wait" marquee.
                    PleaseWaitNextCell();
                }
            }
            catch (Exception exc)
            {
                _logger.LogWarn("Exception caught in MyController_ThumbnailReady, may be rendering a file as we leave form.\n" + exc.ToString());
            }
        }

        private IBatchSelectionImageCell3[] CreateImageCells()
        {
            IBatchSelectionImageCell3[] cells = new IBatchSelectionImageCell3[ImageCellCount];

            for (int index = 0; index < ImageCellCount; index++)
            {
                cells[index] = CreateImageCell(index);
                Controls.Add((Control)cells[index]);
                Controls.SetChildIndex((Control)cells[index], 1);

            }

            return cells;
        }

        /// <summary>
        /// Gives a new cell neutral defaults, applies the overridable InitializeImageCell and
        /// positions it. CellIndex is left at 0 here; GetControl sets the real index.
        /// </summary>
        private IBatchSelectionImageCell3 CreateImageCell(int index)
        {
            IBatchSelectionImageCell3 cell = InstantiateImageCell();
            cell.CellIndex = 0;
            cell.EditsButtonVisible = false;
            cell.Expanded = false;
            // Cells that support a title get an empty title; older cells get an empty file name
            // instead.
            if (cell is IBatchSelectionImageCell4)
                (cell as IBatchSelectionImageCell4).Title = "";
            else
            {
                cell.Filename = "";
            }
            cell.ImageID = "";
            cell.MaximumQuantity = -1;
            cell.PictureVisible = false;
            cell.ProductInfo = "";
            cell.Quantity = 0;
            cell.Selectable = true;
            cell.ToggleMode = true;
            cell.WarningVisible = false;

            Control cellControl = (Control)(object)cell;

            InitializeImageCell(cell, index);

            cellControl.Location = HorizontalImageCellLocation(index, cellControl);
            return cell;
        }

        protected IBatchSelectionImageCell3[] ImageCell
        {
            get
            {
                return _imageCells;
            }
        }

        protected virtual int ImageCellCount
        {
            get { return 7; }
        }

        /// <summary>
        /// InitializeImageCell and GetControl cast the result to TNCollageCell, so an override
        /// returning another type must override those as well.
        /// </summary>
        protected virtual IBatchSelectionImageCell3 InstantiateImageCell()
        {
            return new TNCollageCell();
        }

        /// <summary>
        /// Lays cells out seven to a row, left to right. Example: index 9 with a 100x120 cell gives
        /// row 1, column 2, so (2 + 200, 552 + 1*220) = (202, 772); each row step is the cell
        /// height plus 100.
        /// </summary>
        protected virtual Point HorizontalImageCellLocation(int index, Control cell)
        {
            int columns = 7;
            int width = cell.Width;
            int height = 100 + cell.Height;

            int row = index / columns;
            int column = index % columns;

            return new Point(2 + (column * width), 552 + (row * height));
        }

        /// <summary>
        /// Column-major variant: the column index moves down and the row index moves right.
        /// Example: index 3 with a 100x120 cell gives (686, 83 + 3*121) = (686, 446).
        /// </summary>
        protected virtual Point VerticalImageCellLocation(int index, Control cell)
        {
            int columns = 7;
            int width = cell.Width;
            int height = 1 + cell.Height;

            int row = index / columns;
            int column = index % columns;

            return new Point(686 + (row * width), 83 + (column * height));
        }

        protected virtual void InitializeImageCell(IBatchSelectionImageCell3 cell, int index)
        {
            TNCollageCell typedCell = (TNCollageCell)cell;
            typedCell.EditsButtonVisible = false;
            typedCell.EditsButtonDatabaseKey = CellEditsAndEnlargementsButtonKey;
            typedCell.RegularBackgroundDatabaseKey = "FormBorderComposition.ImageCellLandscapeBackground1";
            typedCell.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnselectedIcon";
            typedCell.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
            typedCell.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
            typedCell.Name = "imageCell" + index.ToString();
        }

        protected virtual string CellEditsAndEnlargementsButtonKey
        {
            get { return "TN6ImageCell.EditsEnlargements"; }
        }

        /// <summary>
        /// Marks at most one cell per call: the first of the visible cells, in index order, that
        /// has no picture yet.
        /// </summary>
        private void PleaseWaitNextCell()
        {
            // Look for the first visible cell without a picture.
            for (int index = 0; index < _visibleImageCells; index++)
            {
                IBatchSelectionImageCell3 imageCell = (IBatchSelectionImageCell3)ImageCell[index];
                if (!imageCell.PictureVisible)
                {
                    // This is the first cell without a picture.
                    imageCell.PleaseWaitVisible = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Applies video settings only when the controller implements IController3. Video cells use
        /// selection that is minimized when the UM_VIDEO_EXTRACTION_ENABLED user-mode setting is
        /// hidden or disabled, and show the frame-extraction glyph only where the controller
        /// supports it. Other cells are reset to still-image defaults.
        /// </summary>
        private void SetVideoMode(IBatchSelectionImageCell3 cell)
        {
            if (Controller is IController3)
            {
                if (MyController3.IsVideoSource(cell.CellIndex))
                {
                    UserModeSetting video_ext_enabled = new UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
                    if ((video_ext_enabled.Hidden) || (!video_ext_enabled.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED")))
                    {
                        cell.MinimizedSelection = true;
                    }
                    cell.ShowVideoTimeLabel = true;
                    cell.VideoMode = true;
                    cell.ToggleMode = true;
                    cell.VideoSelectable = MyController3.IsVideoSelectable;
                    cell.ShowVideoGlyph = MyController3.IsVideoFrameExtractionSupported(cell.CellIndex);
                }
                else
                {
                    cell.ShowVideoTimeLabel = false;
                    cell.VideoMode = false;
                    cell.ToggleMode = _toggleMode;
                    cell.VideoSelectable = true;
                    cell.VideoTime = "";
                    cell.ShowVideoGlyph = false;
                }
            }
        }

        /// <summary>
        /// Matches the 105 that MaxDimension reports to the renderer.
        /// </summary>
        protected virtual int MaximumImageDimension
        {
            get { return 105; }
        }

        /// <summary>
        /// The controller is about to open a separate edit screen, so this form tears itself down
        /// first. The callback is re-posted through EditingDoneHandler, which has the same empty
        /// signature.
        /// </summary>
        private void MyController_NavigatingToEditEvent()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EditingDoneHandler(MyController_NavigatingToEditEvent));
                return;
            }
            LeavingForm();
        }

        /// <summary>
        /// Product arrows and the X-of-Y text are refreshed after every completed edit.
        /// </summary>
        private void MyController_EditingDone()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EditingDoneHandler(MyController_EditingDone));
                return;
            }

            UpdateProductNavigationGUI();
        }

        /// <summary>
        /// Opens the edit panel at the page remembered in the controller, if any, and marks the
        /// form as editing so its own buttons stop responding. Edit-panel audio plays only once,
        /// because the flag is cleared before playing. Switching the editor to Hilight mode turns
        /// off hole touches and drags until editPanelClosed restores ContentRoiCorrection.
        /// </summary>
        private void ShowEditPanel()
        {
            if (_editPicturePanel == null)
            {
                ArrayList buttonArray = new ArrayList(_buttonArray.Length);
                foreach (string name in _buttonArray)
                {
                    buttonArray.Add(name);
                }

                _editPicturePanel = new FormEditPicturePanel(this, buttonArray);
            }

            if (MyController.EditPicturePanelPage != -1)
            {
                _editPicturePanel.setCurrentPagePanel(MyController.EditPicturePanelPage);
            }

            _editPicturePanel.Owner = this;
            _editPicturePanel.UpdateButtons();

            SetEditingStatus(true);
            _editActiveImageHole = MyController.ActiveImageHole;
            _editPicturePanel.IsEditing = false;

            if (MyController.ShouldPlayEditPanelAudio)
            {
                MyController.ShouldPlayEditPanelAudio = false;
                MediaSupport.Instance.PlayAudio("FormBorderCompositionEditPanel.Audio", AudioCategory.Navigation);
            }
            this.MessageTextKey = "FormBorderCompositionEditPanel.Message";
            _editPicturePanel.Show();

            previewComposition.MouseMode = ImaCompositionEditor.EditMode.Hilight;

            // The message set for the panel is replaced here by the form's text-dependent message.
            if(MyController.NeedText)
            {
                this.MessageTextKey = "FormBorderComposition.AddTextMessage";
            }
            else
            {
                this.MessageTextKey = "FormBorderComposition.Message"; 
            }
        }

        /// <summary>
        /// Returns the index of the pressed button; the button keys are listed in the order
        /// replace, cancel.
        /// </summary>
        private int ShowReplaceDialog()
        {
            Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox messageBoxForm = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
            messageBoxForm.BackgroundDatabaseKey = "Dialog.Background.Question";
            messageBoxForm.ButtonDatabaseKeys = "FormBorderComposition.ReplacePicture,Common.SmallRedCancel";
            messageBoxForm.LabelDatabaseKeys = "FormBorderComposition.Replace,FormBorderComposition.Cancel";
            messageBoxForm.AutoDismissButtonIndex = 0;
            messageBoxForm.AutoDismissSeconds = 0;
            messageBoxForm.MessageDatabaseKey = "FormBorderComposition.ReplacePicture";
            messageBoxForm.Owner = this;

            messageBoxForm.ShowDialog();
            return messageBoxForm.ButtonPressed;
        }

        /// <summary>
        /// Returns the index of the pressed button, with the buttons in the order edit, replace,
        /// cancel.
        /// </summary>
        private int ShowEditReplaceDialog()
        {
            Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox messageBoxForm = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
            messageBoxForm.BackgroundDatabaseKey = "Dialog.Background.Question";
            messageBoxForm.ButtonDatabaseKeys = "FormBorderComposition.EditPicture,FormBorderComposition.ReplacePicture,Common.SmallRedCancel";
            messageBoxForm.LabelDatabaseKeys = "FormBorderComposition.Edit,FormBorderComposition.Replace,FormBorderComposition.Cancel";
            messageBoxForm.AutoDismissButtonIndex = 0;
            messageBoxForm.AutoDismissSeconds = 0;
            messageBoxForm.MessageDatabaseKey = "FormBorderComposition.EditReplacePicture";
            messageBoxForm.Owner = this;

            messageBoxForm.ShowDialog();
            return messageBoxForm.ButtonPressed;
        }

        /// <summary>
        /// A single-button notice; the result is not read.
        /// </summary>
        private void ShowFillHolesDialog()
        {
            Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox messageBoxForm = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
            messageBoxForm.BackgroundDatabaseKey = "Dialog.Background.Question";
            messageBoxForm.ButtonDatabaseKeys = "Dialog.Yellow.Button.Previous";
            messageBoxForm.LabelDatabaseKeys = "Common.OK";
            messageBoxForm.AutoDismissButtonIndex = 0;
            messageBoxForm.AutoDismissSeconds = 0;
            messageBoxForm.MessageDatabaseKey = "FormBorderComposition.LayoutNeedToFillHoles";
            messageBoxForm.Owner = this;
            messageBoxForm.ShowDialog();
        }

        /// <summary>
        /// Copies each visible cell's quantity from the controller by the cell's thumbnail index;
        /// null slots, left after DoneWithControl, are skipped. It runs after selections, after
        /// scrolling and on the activation tick.
        /// </summary>
        private void UpdateThumbnailSelectedStatus()
        {
            int cells = _imageCells.Length;
            for (int index = 0; index < cells; index++)
            {
                if ((_imageCells[index] != null) && (_imageCells[index].Visible == true))
                {
                    _imageCells[index].Quantity = MyController.GetThumbnailQuantity(_imageCells[index].CellIndex);
                    _imageCells[index].Update();
                }
            }
        }

        /// <summary>
        /// Sets every position and size explicitly, so switching back from a portrait product
        /// restores the landscape layout. The thumbnail strip runs horizontally along the bottom
        /// and scrolls 6 cells at a time.
        /// </summary>
        private void SetupFormForLandscapeProduct()
        {
            this.SuspendLayout();

            // Reset the background image to the separation graphic with no pips.
            this.collageArea.DatabaseKey = "FormBorderComposition.LandscapeCollageArea";
            this.collageArea.Location = new Point(0, 79);
            this.collageArea.Size = new Size(889, 480);

            // Reset the preview image control to the min width and height.
            this.previewComposition.Location = new Point(77, 92);
            this.previewComposition.Size = new Size(635, 451);

            // Reset Product Navigation Buttons
            this.previousProductButton.Location = new Point(22, 282);
            this.previousProductButton.Size = new Size(53, 76);

            this.nextProductButton.Location = new Point(822, 282);
            this.nextProductButton.Size = new Size(53, 76);

            this.previousProductLabel.Location = new Point(18, 359);
            this.nextProductLabel.Location = new Point(818, 359);

            this.XofYLabel.Location = new Point(748, 527);
            this.XofYLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;

            // Image Page Navigation Buttons
            this.buttonPagePrevious.DatabaseKey = "FormBatchSelectTN.PageLeft";
            this.buttonPagePrevious.Location = new Point(6, 687);
            this.buttonPagePrevious.Size = new Size(53, 76);

            this.buttonPageNext.DatabaseKey = "FormBatchSelectTN.PageRight";
            this.buttonPageNext.Location = new Point(834, 687);
            this.buttonPageNext.Size = new Size(53, 76);

            //Set the smooth scroll box correctly for landscape items.
            this.smoothScrollBox1.AllowScrollWrap = true;
            this.smoothScrollBox1.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Horizontal;
            this.smoothScrollBox1.Location = new Point(20, 550);
            this.smoothScrollBox1.Size = new Size(845, 216);
            this.smoothScrollBox1.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
            this.smoothScrollBox1.ScrollingAmount = 6;
            this.smoothScrollBox1.HorizontalBuffer = 10;
            this.smoothScrollBox1.ScrollingSpeed = 10;
            this.smoothScrollBox1.ScrollingSteps = 10;
            this.smoothScrollBox1.ImageKeyBackground = "Photobook.PageScrollerBackground";
            this.smoothScrollBox1.ImageKeyDivider = "";
            this.smoothScrollBox1.ImageKeyDownButton = "FormBatchSelectTN.PageRight";
            this.smoothScrollBox1.ImageKeyScrollBar = "FormBorderComposition.LandscapeTrackbar";
            this.smoothScrollBox1.ImageKeyScrollKnob = "FormBorderComposition.HorizTrackKnob";
            this.smoothScrollBox1.ImageKeyUpButton = "FormBatchSelectTN.PageLeft";
            this.smoothScrollBox1.ScrollEvent += new Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler(smoothScrollBox1_ScrollEvent);

            //Reset PleaseWait
            this.pleaseWaitLbl.Location = new Point(80, 96);
            this.pleaseWaitLbl.Size = new Size(728, 440);

            this.ResumeLayout();
            _currentFormOrientation = OrientationEnum.Landscape;
        }

        /// <summary>
        /// Quantities are refreshed after scrolling because the scroller may have created new cells
        /// for the rows now showing.
        /// </summary>
        private void smoothScrollBox1_ScrollEvent(int rownum)
        {
            UpdateThumbnailSelectedStatus();
        }

        /// <summary>
        /// Portrait layout: the preview becomes the tall 541x634 area on the left, and the
        /// thumbnail strip turns vertical on the right, scrolling 4 cells at a time.
        /// </summary>
        private void SetupFormForPortraitProduct()
        {
            this.SuspendLayout();

            // Set the background image to the separation graphic with no pips.
            this.collageArea.DatabaseKey = "FormBorderComposition.PortraitCollageArea";
            this.collageArea.Location = new Point(0, 79);
            this.collageArea.Size = new Size(691, 682);

            // Set the preview image control to fit well with the above background image.
            this.previewComposition.Location = new Point(75, 94);
            this.previewComposition.Size = new Size(541, 634);

            // Set up Product Navigation Buttons
            this.previousProductButton.Location = new Point(16, 385);
            this.nextProductButton.Location = new Point(610, 385);

            this.previousProductLabel.Location = new Point(2, 463);
            this.nextProductLabel.Location = new Point(606, 463);

            this.XofYLabel.Location = new Point(273, 725);
            this.XofYLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // Set up Image Page Navigation Buttons
            this.buttonPagePrevious.DatabaseKey = "Common.ScrollArrowUp";
            this.buttonPagePrevious.Location = new Point(804, 84);
            this.buttonPagePrevious.Size = new Size(76, 53);

            this.buttonPageNext.DatabaseKey = "Common.ScrollArrowDown";
            this.buttonPageNext.Location = new Point(814, 711);
            this.buttonPageNext.Size = new Size(76, 53);

            //Set the smooth scroll box correctly for portrait items.
            this.smoothScrollBox1.AllowScrollWrap = true;
            this.smoothScrollBox1.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.smoothScrollBox1.Location = new Point(640, 94);
            this.smoothScrollBox1.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
            this.smoothScrollBox1.Size = new Size(240, 634);
            this.smoothScrollBox1.ScrollingAmount = 4;
            this.smoothScrollBox1.ScrollingSpeed = 10;
            this.smoothScrollBox1.ScrollingSteps = 10;
            this.smoothScrollBox1.BorderBetweenRows = 10;
            this.smoothScrollBox1.BorderBetweenControls = 10;
            this.smoothScrollBox1.VerticalBuffer = 20;

            this.smoothScrollBox1.ImageKeyDownButton = "Common.ScrollArrowDown";
            this.smoothScrollBox1.ImageKeyUpButton = "Common.ScrollArrowUp";
            this.smoothScrollBox1.ImageKeyScrollBar = "FormBorderComposition.PortraitTrackbar";
            this.smoothScrollBox1.ImageKeyScrollKnob = "FormBorderComposition.VertTrackKnob";

            this.smoothScrollBox1.ScrollEvent += new Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler(smoothScrollBox1_ScrollEvent);

            //Reset PleaseWait
            this.pleaseWaitLbl.Location = new Point(79, 94);
            this.pleaseWaitLbl.Size = new Size(541, 634);

            this.ResumeLayout();
            _currentFormOrientation = OrientationEnum.Portrait;
        }

        /// <summary>
        /// A product set shows the arrow buttons and the X-of-Y label; the arrow captions stay
        /// hidden in both modes.
        /// </summary>
        private void SetupFormForProductsSet()
        {
            this.previousProductButton.Visible = true;
            this.nextProductButton.Visible = true;
            this.previousProductLabel.Visible = false;
            this.nextProductLabel.Visible = false;
            this.XofYLabel.Visible = true;
        }

        private void SetupFormForSingleCreative()
        {
            this.previousProductButton.Visible = false;
            this.nextProductButton.Visible = false;
            this.previousProductLabel.Visible = false;
            this.nextProductLabel.Visible = false;
            this.XofYLabel.Visible = false;
        }

        /// <summary>
        /// Disables the arrow at each end of the product range. Example: with 3 products and index
        /// 0, previous is disabled, next is enabled, and the label gets "1" and "3" substituted
        /// into its text. With a single product both arrows are disabled and the label text is not
        /// rewritten.
        /// </summary>
        private void UpdateProductNavigationGUI()
        {
            if (MyController.HasCreativeSet)
            {
                this.previousProductButton.Enabled = true;
                this.nextProductButton.Enabled = true;
                if (MyController.ActiveProductIndex == 0)
                    this.previousProductButton.Enabled = false;

                if (MyController.ActiveProductIndex == MyController.NumberOfProducts - 1)
                    this.nextProductButton.Enabled = false;

                if (previousProductButton.Enabled || nextProductButton.Enabled)
                {
                    string xOfY = MediaSupport.Instance.GetTextStringSubst("FormBorderComposition.XofY", 
                        new string[] { (MyController.ActiveProductIndex + 1).ToString(), MyController.NumberOfProducts.ToString() }); 
                    XofYLabel.Text = xOfY;
                }
            }
        }

        /// <summary>
        /// True only when the second button, Continue, is pressed; dismissing with the first button
        /// keeps the user on the screen.
        /// </summary>
        protected bool ShowDiscardChangesWarning()
        {
            Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox messageBoxForm = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
            messageBoxForm.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            messageBoxForm.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
            messageBoxForm.AutoDismissButtonIndex = 0;
            messageBoxForm.AutoDismissSeconds = 0;
            messageBoxForm.MessageDatabaseKey = "FormBatchSelectTN.BackupMessage";
            messageBoxForm.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageBoxForm.Owner = this;

            messageBoxForm.ShowDialog();
            return (messageBoxForm.ButtonPressed == 1);
        }

        /// <summary>
        /// The order matters. _formActive goes false first so callbacks already queued return
        /// without touching the UI, and then the handlers are unhooked. With
        /// removeScrollerComponents the cell array is dropped and the scroller rows removed, which
        /// makes the next SetupSmoothScroller rebuild. The edit-panel page is reset to -1, the
        /// value the activation tick reads as "do not reopen the panel".
        /// </summary>
        private void LeavingForm(bool removeScrollerComponents)
        {
            _formActive = false;

            UnHookAllEventHandlers();

            if (removeScrollerComponents)
            {
                _imageCells = null;
                smoothScrollBox1.RemoveAllRows(true);
            }

            this.previewComposition.Visible = false;
            lock (_activePleaseWaitLabels)
            {
                _activePleaseWaitLabels.Clear();
            }

            MyController.EditPicturePanelPage = -1;
        }

        /// <summary>
        /// Every caller in this form removes the scroller components.
        /// </summary>
        private void LeavingForm()
        {
            LeavingForm(true);
        }

        /// <summary>
        /// Removing with new delegate instances works because delegates compare by target and
        /// method. Disposing a pending activation timer here means a form left within its 100 ms
        /// never requests that first preview.
        /// </summary>
        private void UnHookAllEventHandlers()
        {
            MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.PreviewReady -= new PreviewReadyHandler(MyController_PreviewReady);
            MyController.PreviewStart -= new PreviewStartHandler(MyController_PreviewStart);
            MyController.EditingDoneEvent -= new EditingDoneHandler(MyController_EditingDone);
            MyController.NavigatingToEditEvent -= new NavigatingToEditHandler(MyController_NavigatingToEditEvent);

            MyController.BackgroundReady -= new BackgroundReadyHandler(MyController_BackgroundReady);
            MyController.ImageReady -= new ImageReadyHandler(MyController_ImageReady);

            smoothScrollBox1.ScrollEvent -= new Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler(smoothScrollBox1_ScrollEvent);

            try
            {
                if (_delayActivateTimer != null)
                {
                    _delayActivateTimer.Tick -= new EventHandler(_delayActivateTimer_Tick);
                    _delayActivateTimer.Stop();
                    _delayActivateTimer.Dispose();
                    _delayActivateTimer = null;
                }
            }
            catch (Exception exc)
            {
                _logger.LogErr("Error stopping, unregistering, disposing and/or nulling out _delayActivateTimer in UnHookAllEventHandlers: {0}", exc.ToString());
            }
        }

        /// <summary>
        /// The dialog is hidden before the null check so a late tick still clears it. The timer is
        /// then disposed so it fires once. The controller finishes any pending edit and renders the
        /// first preview, and the edit panel is reopened if a page was remembered; otherwise the
        /// screen's audio plays if the controller wants it.
        /// </summary>
        private void _delayActivateTimer_Tick(object sender, EventArgs e)
        {
            if (_pleaseWaitDlg != null) _pleaseWaitDlg.Visible = false;
            if (_delayActivateTimer == null) return;
            _delayActivateTimer.Stop();
            _delayActivateTimer.Tick -= new EventHandler(_delayActivateTimer_Tick);
            _delayActivateTimer.Dispose();
            _delayActivateTimer = null;

            MyController.EditingDone();
            MyController.NeedPreviewImageWithActiveHole(MyController.MaxDimension);

            if (MyController.EditPicturePanelPage >= 0)
                ShowEditPanel();
            else if (MyController.ShouldPlayAudio)
            {
                // play audio in main form.
                if (MyController.NeedText && !MyController.textEditInChain)
                    MediaSupport.Instance.PlayAudio("FormBorderCompositionCalendar.Audio", AudioCategory.Navigation);
                else
                    PlayAudio();
            }

            try
            {
                UpdateThumbnailSelectedStatus();
            }
            catch (Exception exc)
            {
                _logger.LogErr("Exception updating thumbnail selected status in _delayActivateTimer_Tick: {0}", exc.ToString());
            }
        }

        /// <summary>
        /// Runs through BeginInvoke from KioskViewActivated after the no-images message has been
        /// dismissed.
        /// </summary>
        private delegate void NoImagesFoundDelegate();
        protected void NoImagesFound()
        {
            LeavingForm();
            MyController.ChangeDevice();
        }

        void SetEditingStatus(bool newStatus)
        {
            _editing = newStatus;
        }

        /// <summary>
        /// True only when the Up flag is set in the pan directions the editor reports for layer 0;
        /// any exception gives false. The setter ignores the value because the editor is the only
        /// source of this state.
        /// </summary>
        public bool moveUpEnabled
        {
            get
            {
                bool b = false;
                try
                {
                    ImaCompositionEditor.RoiPanDirection crop = previewComposition.CanPanLayerContentRoi(0);
                    b = ((crop & ImaCompositionEditor.RoiPanDirection.Up) == ImaCompositionEditor.RoiPanDirection.Up);
                }
                catch (Exception exc)
                {
                    _logger.LogErr("Error checking if moveUpEnabled in FormBorderComposition: {0}", exc.ToString());
                }
                return b;
            }
            set
            {
            }
        }

        /// <summary>
        /// Same bit test as moveUpEnabled, for the Down direction.
        /// </summary>
        public bool moveDownEnabled
        {
            get
            {
                bool b = false;
                try
                {
                    ImaCompositionEditor.RoiPanDirection crop = previewComposition.CanPanLayerContentRoi(0);
                    b = ((crop & ImaCompositionEditor.RoiPanDirection.Down) == ImaCompositionEditor.RoiPanDirection.Down);
                }
                catch (Exception exc)
                {
                    _logger.LogErr("Error checking if moveUpEnabled in FormBorderComposition: {0}", exc.ToString());
                }
                return b;
            }
            set
            {
            }
        }

        /// <summary>
        /// Same bit test as moveUpEnabled, for the Left direction.
        /// </summary>
        public bool moveLeftEnabled
        {
            get
            {
                bool b = false;
                try
                {
                    ImaCompositionEditor.RoiPanDirection crop = previewComposition.CanPanLayerContentRoi(0);
                    b = ((crop & ImaCompositionEditor.RoiPanDirection.Left) == ImaCompositionEditor.RoiPanDirection.Left);
                }
                catch (Exception exc)
                {
                    _logger.LogErr("Error checking if moveLeftEnabled in FormBorderComposition: {0}", exc.ToString());
                }
                return b;
            }
            set
            {
            }
        }

        /// <summary>
        /// Same bit test as moveUpEnabled, for the Right direction.
        /// </summary>
        public bool moveRightEnabled
        {
            get
            {
                bool b = false;
                try
                {
                    ImaCompositionEditor.RoiPanDirection crop = previewComposition.CanPanLayerContentRoi(0);
                    b = ((crop & ImaCompositionEditor.RoiPanDirection.Right) == ImaCompositionEditor.RoiPanDirection.Right);
                }
                catch (Exception exc)
                {
                    _logger.LogErr("Error checking if moveRightEnabled in FormBorderComposition: {0}", exc.ToString());
                }
                return b;
            }
            set
            {
            }
        }

        /// <summary>
        /// Asks the editor whether layer 0's content can zoom in further; false on any exception,
        /// and the setter is ignored.
        /// </summary>
        public bool zoomInEnabled
        {
            get
            {
                bool b = false;
                try
                {
                    b = previewComposition.CanZoomContentIn(0);
                }
                catch (Exception exc)
                {
                    _logger.LogErr("Error checking if zoomIn in FormBorderComposition: {0}", exc.ToString());
                }
                return b;
            }
            set
            {
            }
        }

        /// <summary>
        /// Asks the editor whether layer 0's content can zoom out further; false on any exception,
        /// and the setter is ignored.
        /// </summary>
        public bool zoomOutEnabled
        {
            get
            {
                bool b = false;
                try
                {
                    b = previewComposition.CanZoomContentOut(0);
                }
                catch (Exception exc)
                {
                    _logger.LogErr("Error checking if zoomOutEnabled in FormBorderComposition: {0}", exc.ToString());
                }
                return b;
            }
            set
            {
            }
        }

        /// <summary>
        /// Dispatches edit-panel button tags. Zoom and move act on layer 0's content in the editor
        /// directly. Every other edit first disposes the panel (remembering its page) and then
        /// hands control to the controller. Unknown tags are ignored and any exception is logged.
        /// </summary>
        public void anyButtonClick(string buttonTag)
        {
            try
            {
                switch (buttonTag)
                {
                    case "ZoomIn":
                        previewComposition.ZoomLayerContentIn(0);
                        break;
                    case "ZoomOut":
                        previewComposition.ZoomLayerContentOut(0);
                        break;
                    case "moveLeft":
                        previewComposition.PanLayerContentRoi(0, Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.RoiPanDirection.Left);
                        break;
                    case "moveRight":
                        previewComposition.PanLayerContentRoi(0, Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.RoiPanDirection.Right);
                        break;
                    case "moveUp":
                        previewComposition.PanLayerContentRoi(0, Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.RoiPanDirection.Up);
                        break;
                    case "moveDown":
                        previewComposition.PanLayerContentRoi(0, Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.RoiPanDirection.Down);
                        break;
                    case "Rotate":
                        // Rotate disables further rotation until a new preview re-enables it. The
                        // controller rotates the stored picture and returns its thumbnail index.
                        // The editor turns the shown content 270 degrees clockwise straight away,
                        // and the scroller redraws that thumbnail.
                        MyController.RotateEnabled = false;
                        int index = MyController.RotateActiveImage();
                        previewComposition.RotateFlipLayerContentImage(0, System.Drawing.RotateFlipType.Rotate270FlipNone);
                        smoothScrollBox1.FlushRender(index, 0, 0);
                        break;
                    case "Enhancement":
                        // Enhancement saves and commits the current crop before leaving; the other
                        // single-purpose edits below leave without saving it.
                        DisposeEditPanels();
                        try
                        {
                            { int p = 0; MyController.ActiveImageROI = previewComposition.GetLayerContentRoi(0, ref p); }
                        }
                        catch (Exception exc)
                        {
                            _logger.LogErr("Error setting the active image ROI in Enhancement button press {0}", exc.ToString());
                        }
                        MyController.CommitBorderProductCrop();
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
                    case "AddTextEditButton":
                        DisposeEditPanels();
                        MyController.AddPictureTextEdit();
                        break;
                    case "MoreEdits":
                        // MoreEdits stores the crop in the controller but does not commit it
                        // before handing over.
                        DisposeEditPanels();
                        try
                        {
                            { int p = 0; MyController.ActiveImageROI = previewComposition.GetLayerContentRoi(0, ref p); }
                        }
                        catch (Exception exc)
                        {
                            _logger.LogErr("Error setting the active image ROI in Enhancement button press {0}", exc.ToString());
                        }
                        MyController.EditButtonClicked();
                        break;
                }
            }
            catch (Exception exc)
            {
                _logger.LogErr("Exception in AnyButtonClicked {0}", exc.ToString());
            }
        }

        /// <summary>
        /// Any assignment means the panel has closed, whatever the value: editing ends, touches and
        /// drags work again, the crop is committed and a new preview with the active hole's
        /// brackets is requested. The 400 default is always replaced by the larger preview side.
        /// </summary>
        public bool editPanelClosed
        {
            get { return false; }
            set
            {
                _editing = false;
                previewComposition.MouseMode = ImaCompositionEditor.EditMode.ContentRoiCorrection;
                int width = 400;
                if (this.previewComposition.Width >= this.previewComposition.Height)
                    width = this.previewComposition.Width;
                else
                    width = this.previewComposition.Height;
                try
                {
                    int p = 0;
                    MyController.ActiveImageROI = previewComposition.GetLayerContentRoi(0, ref p);
                }
                catch (Exception) { }
                MyController.CommitBorderProductCrop();
                // Tell the preview tool that we need an new image with the new hole highlighted.
                MyController.NeedPreviewImageWithActiveHole(width);
            }
        }

        /// <summary>
        /// Screen coordinates of the drop point, set by the drag window through Position and
        /// converted to client coordinates in WasLetGo.
        /// </summary>
        private Point _dropPosition;
        public Point Position
        {
            set
            {
                _dropPosition = value;
            }
        }

        /// <summary>
        /// Win32 call that fills the point with the cursor's screen coordinates.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "GetCursorPos")]
        private static extern bool GetCursorPos(ref System.Drawing.Point lpPoint);

        #region DragWindowTarget Members
        /// <summary>
        /// Ends a drag in one of three ways. A thumbnail dropped on the preview selects the hole
        /// under it and fills that hole. A hole dropped on another hole swaps the two pictures. A
        /// drop on a thumbnail cell in the strip is treated as a touch on the dragged cell. Any
        /// other drop just closes the drag window.
        /// </summary>
        public void WasLetGo(DragWindow dw)
        {
            isMouseDown = false;

            // set the position to picture shifts to go to the destination hole.
            if (previewComposition.Bounds.Contains(this.PointToClient(_dropPosition)))
            {
                bool ignored = false;
                if (_replacingPicture)
                {
                    try
                    {
                        int? clickedHole = previewComposition.GetLayerContentHoleAtScreenPoint(0, _dropPosition, out ignored);
                        // The tag is read before the window is disposed; it is the cell where the
                        // drag started.
                        object imageCell = _dragWindow.Tag;
                        if (_dragWindow != null) { _dragWindow.Dispose(); _dragWindow = null; }
                        // Selecting the drop hole in the editor raises LayerChanged, which makes
                        // it the controller's active hole before the touch fills it.
                        if (clickedHole != null && clickedHole != MyController.ActiveImageHole)
                        {
                            previewComposition.SelectLayerContentHole(0, (int)clickedHole);
                        }
                        imageCell_ImageCellTouched(imageCell, null);
                        _replacingPicture = false;
                        MyController.EditingDone();
                        MyController.NeedPreviewImageWithActiveHole(MyController.MaxDimension);
                    }
                    catch (Exception exc)
                    {
                        _logger.LogErr("Exception in WasLetGo in FormBorderComposition: {0}", exc.ToString());
                    }
                }
                else
                {
                    try
                    {
                        int? clickedHole = previewComposition.GetLayerContentHoleAtScreenPoint(0, _dropPosition, out ignored);
                        // For a hole drag the tag is the boxed source hole index; dropping on the
                        // same hole or outside any hole does nothing.
                        int? sourceHole = _dragWindow.Tag as int?;
                        if (clickedHole != null && clickedHole != sourceHole)
                        {
                            MyController.SwapPictures((int)sourceHole, (int)clickedHole);
                            int width;
                            if (this.previewComposition.Width >= this.previewComposition.Height)
                                width = this.previewComposition.Width;
                            else
                                width = this.previewComposition.Height;
                            // Tell the preview tool that we need an new image with the new hole highlighted.
                            MyController.ActiveImageHole = (int)clickedHole;
                            MyController.NeedPreviewImageWithActiveHole(width);
                        }
                    }
                    catch (Exception exc)
                    {
                        _logger.LogErr("Error in WasLetGo in FormBorderComposition (swapping): {0}", exc.ToString());
                    }
                }
            }
            else
            {
                try
                {
                    Point clickPoint = this.smoothScrollBox1.PointToClient(_dropPosition);
                    Control tn = this.smoothScrollBox1.GetControlAtPoint(clickPoint);
                    if ((tn != null) && (tn is TNCollageCell))
                    {
                        // The cell passed on is the one that was dragged, not the one under the
                        // drop; a hole drag's int tag makes imageCell_ImageCellTouched return at
                        // its null check.
                        object imageCell = _dragWindow.Tag;
                        if (_dragWindow != null)
                        {
                            _dragWindow.Dispose();
                            _dragWindow = null;
                        }

                        imageCell_ImageCellTouched(imageCell, null);
                        _replacingPicture = false;
                        MyController.EditingDone();
                        MyController.NeedPreviewImageWithActiveHole(MyController.MaxDimension);
                    }
                }
                catch (Exception)
                {
                }
            }

            // Any drag window still open is closed on every path.
            if (_dragWindow != null) { _dragWindow.Dispose(); _dragWindow = null; }
        }

        #endregion

        #region IProvideScrollingControls Members

        /// <summary>
        /// Rebuilds the strip only when no cell array exists. The array must be allocated before
        /// AddPsuedoControls because GetControl(0), evaluated as an argument, already stores into
        /// slot 0. The saved top row is restored last so the strip reopens where the user left it.
        /// </summary>
        protected virtual void SetupSmoothScroller()
        {
            if (_imageCells == null)
            {
                int tempTopRow = MyController.ScrollerTopRow;

                smoothScrollBox1.RemoveAllRows();

                _imageCells = new IBatchSelectionImageCell3[MyController.NumberOfThumbnails];

                smoothScrollBox1.AddPsuedoControls(0, MyController.NumberOfThumbnails, 1, GetControl(0), this, this);

                smoothScrollBox1.ScrollUntilRowAtTop(tempTopRow);
            }
        }

        #endregion

        #region IProvideIRenderables Members

        /// <summary>
        /// The scroller renders images for each control instead of the form drawing them.
        /// </summary>
        public bool RenderImagesByControl(Control control, int controlnum)
        {
            return true;
        }

        public Velneto.RetailPlatform.Imaging.Common.ImageSize ImageSize(Control control, int controlnum, int imagenum)
        {
            return Velneto.RetailPlatform.Imaging.Common.ImageSize.Thumbnail;
        }

        /// <summary>
        /// Called by the scroller's renderer with a finished thumbnail; BeginInvoke moves it to the
        /// UI thread without blocking the renderer. A control that is not an image cell makes the
        /// cast null, and the resulting exception is logged.
        /// </summary>
        public void ImageReady(Image img, Control control, int controlnum, int imagenum)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new IProvideIRenderablesReadyHandler(ImageReady), new object[] { img, control, controlnum, imagenum });
                return;
            }

            try
            {
                IBatchSelectionImageCell3 cell = control as IBatchSelectionImageCell3;
                cell.PleaseWaitVisible = false;
                cell.Picture = img;
                cell.PictureVisible = true;
                cell.Selectable = (img != null);
            }
            catch (Exception exc)
            {
                _logger.LogErr("Image Ready threw an error. " + exc.Message + exc.StackTrace);
            }
        }

        /// <summary>
        /// Prefers the product item's own rendering and falls back to its input source when that
        /// source is renderable; it can return null.
        /// </summary>
        public IRenderable ImageRenderable(Control control, int controlnum, int imagenum)
        {
            IRenderable r = MyController.CurrentProductItems[controlnum].RenderProductItem();

            if (r != null)
            {
                return r;
            }

            r = MyController.CurrentProductItems[controlnum].InputSource.Source as IRenderable;
            return r;
        }

        /// <summary>
        /// The maximum rendered dimension
        /// </summary>
        public int MaxDimension(Control control, int controlnum, int imagenum)
        {
            return 105;
        }

        /// <summary>
        /// One image per thumbnail control.
        /// </summary>
        public int NumberofRenders(Control control, int controlnum)
        {
            return 1;
        }

        /// <summary>
        /// The scroller calls this when it discards a control. Its slot is cleared so later
        /// quantity updates skip it, and the control is disposed. The condition (controlnum + 1)
        /// &lt;= Length is the same as controlnum &lt; Length.
        /// </summary>
        public void DoneWithControl(Control control, int controlnum)
        {
            if (_imageCells != null && (controlnum + 1) <= _imageCells.Length)
            {
                _imageCells[controlnum] = null;
            }
            if (control != null)
                control.Dispose();
        }

        /// <summary>
        /// Starts a thumbnail drag when the editor is in ContentRoiCorrection mode. The window
        /// shows the cell's picture centered on the cursor: for a 100x80 picture at cursor (500,
        /// 600) it is placed at (450, 560). StartDragging hands the drop back to WasLetGo on this
        /// form.
        /// </summary>
        protected virtual void imageCell_MouseIsDown(object sender, EventArgs e)
        {
            TNCollageCell sourceCell = sender as TNCollageCell;
            try
            {
                if ((previewComposition.MouseMode == ImaCompositionEditor.EditMode.ContentRoiCorrection) &&
                    (sourceCell != null))
                {
                    _replacingPicture = true;
                    _dragWindow = new DragWindow();
                    _dragWindow.Opacity = 0.5;

                    _dragWindow.Tag = sourceCell;

                    _dragWindow.Image = (sourceCell).Picture;

                    Point point = new Point();
                    GetCursorPos(ref point);

                    _dragWindow.Location = new Point(point.X - (_dragWindow.Image.Width / 2), point.Y - (_dragWindow.Image.Height / 2));
                    _dragWindow.TopMost = true;
                    _dragWindow.Show();

                    // Width and height are set after Show, to the full size of the cell's picture.
                    _dragWindow.Width = (sourceCell).Picture.Width;
                    _dragWindow.Height = (sourceCell).Picture.Height;
                    _dragWindow.BringToFront();

                    _dragWindow.StartDragging(this);
                }
            }
            catch (Exception exc)
            {
                _logger.LogErr("Exception creating drag window! - " + exc.ToString());
            }
        }

        /// <summary>
        /// Builds the cell for a thumbnail on demand. It takes the real CellIndex and a 1-based
        /// ImageID, and wires its touch, drag and video events. It is stored in _imageCells, so the
        /// array must already be allocated with controlnum inside its bounds.
        /// </summary>
        public Control GetControl(int controlnum)
        {
            IBatchSelectionImageCell3 imageCell = CreateImageCell(controlnum);

            imageCell.CellIndex = controlnum;
            imageCell.ShowProductLabel = false;
            imageCell.ImageID = (controlnum + 1).ToString();
            imageCell.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            ((TNCollageCell)imageCell).MouseIsDown += new EventHandler(imageCell_MouseIsDown);

            imageCell.ExtractVideoButtonClicked += new EventHandler(imageCell_ExtractVideoButtonClicked);

            SetVideoMode(imageCell);

            _imageCells[controlnum] = imageCell;
            return (Control)((object)imageCell);
        }

        /// <summary>
        /// Lets the scroller queue up to 10 outstanding renders.
        /// </summary>
        public int NumOutstandingRendersToQueue()
        {
            return 10;
        }

        #endregion

        #region IKioskViewTransition3 Members

        /// <summary>
        /// Passes straight through to the controller, which the preview handlers and the Rotate
        /// case also update.
        /// </summary>
        public bool rotateEnabled
        {
            get
            {
                return MyController.RotateEnabled;
            }
            set
            {
                MyController.RotateEnabled = value;
            }
        }

        #endregion

        /// <summary>
        /// Starts a hole drag when the pointer moves while pressed on the active hole, with several
        /// holes present and the editor in ContentRoiCorrection mode. The drag window shows the
        /// hole's picture at half size, centred on the pointer: for a 400x300 picture at editor
        /// point (100, 50) with the editor at (77, 92), the form point is (77 + 100 - 100, 92 + 50
        /// - 75) = (77, 67), then converted to screen coordinates. The tag holds the hole index
        /// that WasLetGo swaps from.
        /// </summary>
        private void imaViewer_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_editing) return;

            try
            {
                if ((MyController.NumberOfImageHoles > 1) &&
                    isMouseDown &&
                    (previewComposition.MouseMode == ImaCompositionEditor.EditMode.ContentRoiCorrection))
                {
                    bool hoCornerGrabbed;
                    int? holeIndex = previewComposition.GetLayerContentHoleAtPoint(0, e.Location, out hoCornerGrabbed);
                    if ((holeIndex != null) && (holeIndex.Equals(MyController.ActiveImageHole)))
                    {
                        Image img = MyController.GetImageInHole((int)holeIndex);
                        _dragWindow = new DragWindow();
                        _dragWindow.Opacity = 0.5;

                        MouseEventArgs mea = e as MouseEventArgs;
                        int x = previewComposition.Location.X + mea.X - (img.Width / 4);
                        int y = previewComposition.Location.Y + mea.Y - (img.Height / 4);
                        _dragWindow.Location = this.PointToScreen(new Point(x, y));
                        _dragWindow.Image = img;
                        _dragWindow.Width = img.Width / 2;
                        _dragWindow.Height = img.Height / 2;
                        _dragWindow.TopMost = true;
                        _dragWindow.Tag = holeIndex;
                        _dragWindow.Show();
                        _dragWindow.BringToFront();

                        _dragWindow.StartDragging(this);
                    }
                }
            }
            catch (Exception exc)
            {
                _logger.LogErr("Exception creating drag window! - " + exc.ToString());
            }
        }
    }
}
