/*
 * Runs a kiosk screen for a bordered product with one or more image holes. The border and the
 * pictures in its holes are shown in an ImaCompositionEditor, next to a horizontal scroller of
 * thumbnail cells and buttons for editing and moving between products. KioskViewActivated shows a
 * please-wait dialog, prepares the viewer and scroller, and subscribes to controller events. It
 * then starts a 100 ms timer whose tick asks the controller for the first preview. The controller
 * answers through BackgroundReady or ImageReady, which are moved onto the UI thread and rebuild
 * the editor layers. Touching or dragging thumbnails, dragging between holes, edit-panel buttons
 * and product navigation all store the current crop ROI in the controller and ask for a new
 * preview. LeavingForm unhooks everything, and _formActive, _editing and the lock on
 * _activePleaseWaitLabels coordinate the UI thread with controller callbacks.
 */
namespace Velneto.PM.Views.ImageEdit
{
    using Velneto.RetailPlatform.GreetingCard;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.PM.GUIComponents;
    using Velneto.PM.CommonForms;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Imaging.Common;
    using static Velneto.RetailPlatform.Config.UserModeSettings;
    using ScrollEventHandler = Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler;
    
    /// <summary>
    /// The public members further down serve the interfaces listed here: the edit panel gets this
    /// form in buttonEdit_Click and calls back into anyButtonClick, the move/zoom flags and
    /// editPanelClosed; DragWindow reports to Position and WasLetGo; the scroller pulls cells from
    /// GetControl and pictures through the renderable members.
    /// </summary>
    [CLSCompliant(false)]
    public class FormBorderCompositionXL : KioskEditFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings, IEditPicturePanel, IDragWindowTarget, IProvideScrollingControls, IProvideIRenderables4
    {
        /// <summary>
        /// Lets MyController_BackgroundReady re-invoke itself on the UI thread through
        /// Control.Invoke when the controller raises it from another thread.
        /// </summary>
        public delegate void BackgroundReadyHandler(int holeIndex, Image img);
        /// <summary>
        /// Same role for MyController_ImageReady, which re-invokes itself on the UI thread when
        /// raised from a worker thread.
        /// </summary>
        public delegate void ImageReadyHandler(int holeIndex, Image img);

        /// <summary>
        /// Used with BeginInvoke in KioskViewActivated so NoImagesFound runs from the message loop
        /// after activation has returned.
        /// </summary>
        private delegate void NoImagesFoundDelegate();

        private LoggingHelper _logger;
        /// <summary>
        /// Set when a drag starts from a thumbnail cell in imageCell_MouseIsDown; WasLetGo reads it
        /// to choose between placing that thumbnail's picture and swapping two holes, then clears
        /// it.
        /// </summary>
        private bool _replacingPicture = false;
        /// <summary>
        /// Copy of the controller's InitialDisplayImageIndex taken on each activation.
        /// </summary>
        protected int _initialImage;
        /// <summary>
        /// True from KioskViewActivated until LeavingForm or KioskViewRemoved; controller callbacks
        /// return at once while it is false, so renders that finish after the form is left do not
        /// touch the controls.
        /// </summary>
        protected bool _formActive;
        /// <summary>
        /// Created on demand by buttonEdit_Click or ShowEditPanel and released by
        /// DisposeEditPanels; while it reports IsEditing, navigation and button handlers return
        /// without acting.
        /// </summary>
        private FormEditPicturePanelXL _editPicturePanel;
        /// <summary>
        /// Indexed by the hole numbers held in _activePleaseWaitLabels; the ready callbacks hide
        /// each listed label before they redraw.
        /// </summary>
        private TransparentLabel[] _imageHolePleaseWaitLabels;
        private ViewSettings _viewSettings;
        /// <summary>
        /// True while the edit panel is open (ShowEditPanel), false after activation and after
        /// editPanelClosed; most input handlers return early while it is set.
        /// </summary>
        private bool _editing = false;
        /// <summary>
        /// One-shot timer created on each activation; its tick disposes it and sets it to null, and
        /// UnHookAllEventHandlers does the same if the form is left first.
        /// </summary>
        private System.Windows.Forms.Timer _delayActivateTimer;
        /// <summary>
        /// Re-entry guard for the product arrows, held from the crop commit until the new preview
        /// has been requested.
        /// </summary>
        private bool _isChangingProduct = false;

        private PleaseWaitDialogXL _pleaseWaitDlg;

        /// <summary>
        /// One slot per controller thumbnail, sized in SetupSmoothScroller; GetControl fills a slot
        /// and DoneWithControl empties it. Setting it to null in LeavingForm makes the next
        /// activation rebuild the scroller.
        /// </summary>
        private IBatchSelectionImageCell3[] _imageCells; 
        /// <summary>
        /// Button tags passed as the filter to FormEditPicturePanelXL; they match cases handled in
        /// anyButtonClick.
        /// </summary>
        protected static string[] _buttonArray = { "ZoomIn", "ZoomOut", "Rotate", "Enhancement", "MoreEdits" };
        
        /// <summary>
        /// Copied into ToggleMode of every non-video cell by SetVideoMode.
        /// </summary>
        private bool _toggleMode;
        /// <summary>
        /// The half-transparent image that follows a drag. Its Tag holds the source thumbnail cell
        /// for a drag from the scroller, or the source hole index (int?) for a drag between holes,
        /// and WasLetGo reads it accordingly.
        /// </summary>
        private DragWindow _dragWindow;

        /// <summary>
        /// Returns null when there is no controller; for any other controller the `as` cast also
        /// returns null if the controller does not implement IController.
        /// </summary>
        private FormBorderComposition.IController MyController
        {
            get
            {
                // Controller may be null if form is used only for editing
                if (this.Controller == null)
                    return null;
                return this.Controller as FormBorderComposition.IController;
            }
        }

        /// <summary>
        /// Null when the controller does not implement IController3; SetVideoMode checks the
        /// controller type before it uses this property.
        /// </summary>
        private FormBorderComposition.IController3 MyController3
        {
            get
            {
                return this.Controller as FormBorderComposition.IController3;
            }
        }
        /// <summary>
        /// MyController_ThumbnailReady uses _page and _visibleImageCells to turn a controller
        /// thumbnail index into a cell slot, as index minus page times cells per page.
        /// </summary>
        private int _page = -1;
        /// <summary>
        /// Also returned by ImageCellCount, which bounds the loops in PleaseWaitNextCell and
        /// CreateImageCells.
        /// </summary>
        private int _visibleImageCells = 10;
        
        private System.ComponentModel.Container components = null;
        
        /// <summary>
        /// Hole indices whose please-wait label is showing. Every read or clear of this list takes
        /// a Monitor lock on the list itself, because the ready callbacks and LeavingForm both
        /// clear it.
        /// </summary>
        private ArrayList _activePleaseWaitLabels = new ArrayList();
        
        #region Crop Editor
        protected OrientationEnum _currentFormOrientation = OrientationEnum.portrait;
        #endregion Crop Editor
        private ImageButton previousProductButton;
        private ImageButton nextProductButton;
        private TransparentLabel XofYLabel;
        private ImaCompositionEditor previewComposition;
        private TransparentLabel pleaseWaitLbl;
        private SmoothScrollBox smoothScrollBox1;
        private ImageButtonWithLabel editButton;
        private ImageButtonWithLabel newSourceButton;
        /// <summary>
        /// Records which hole was active when the edit panel opened.
        /// </summary>
        private int _editActiveImageHole = -1;

        /// <summary>
        /// Win32 call that fills the point with the cursor position in screen coordinates;
        /// imageCell_MouseIsDown uses it to centre the drag window on the cursor.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(ref Point lpPoint);

        /// <summary>
        /// Builds the child controls and a please-wait dialog that is kept for reuse;
        /// KioskViewActivated creates a new dialog if this one has since been disposed.
        /// </summary>
        public FormBorderCompositionXL( ViewSettings viewSettings )
            : base( viewSettings)
        {
            _viewSettings = viewSettings;
            InitializeComponent();

            _logger = new LoggingHelper("FormBorderCompositionXL");
            _pleaseWaitDlg = new PleaseWaitDialogXL();
            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.SetLabelText("Common.PreparingPreview");
                _pleaseWaitDlg.SetLabelFontCategory(TextCategory.Size30ButtonText);
            }
        }
        /// <summary>
        /// Removes controller and timer handlers through UnHookAllEventHandlers, detaches the click
        /// and mouse handlers hooked in InitializeComponent, and hides and disposes the please-wait
        /// dialog before the base dispose runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnHookAllEventHandlers();
                
                previewComposition.MouseDown -= new MouseEventHandler(this.imaViewer_MouseDown);
                previewComposition.MouseMove -= new MouseEventHandler(this.imaViewer_MouseMove);
                previousProductButton.Click -= new EventHandler(this.previousProductButton_Click);
                nextProductButton.Click -= new EventHandler(this.nextProductButton_Click);
                newSourceButton.Click -= new EventHandler(this.newSourceButton_Click);
                editButton.Click -= new EventHandler(this.buttonEdit_Click);
                
                if (_pleaseWaitDlg != null)
                {
                    _pleaseWaitDlg.Visible = false;
                    _pleaseWaitDlg.Dispose();
                    _pleaseWaitDlg = null;
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Lays the screen out at fixed positions on a 1920 by 1080 client area, with a 1040 by 680
        /// preview editor at (220, 134) and the thumbnail scroller along the bottom. Each
        /// SetChildIndex(x, 0) call moves x to the front, so the last call wins: XofYLabel ends
        /// frontmost, then previewComposition, then the please-wait label and so on in reverse
        /// order of the calls.
        /// </summary>
        private void InitializeComponent()
        {
            this.previewComposition = new ImaCompositionEditor();
            this.XofYLabel = new TransparentLabel();
            this.previousProductButton = new ImageButton();
            this.nextProductButton = new ImageButton();
            this.pleaseWaitLbl = new TransparentLabel();
            this.smoothScrollBox1 = new SmoothScrollBox();
            this.editButton = new ImageButtonWithLabel();
            this.newSourceButton = new ImageButtonWithLabel();
            this.SuspendLayout();
            this.previewComposition.ActiveLayerCorners = ImaCompositionEditor.LayerCorners.UL | ImaCompositionEditor.LayerCorners.UR | ImaCompositionEditor.LayerCorners.LL | ImaCompositionEditor.LayerCorners.LR;
            this.previewComposition.BackColor = System.Drawing.Color.White;
            this.previewComposition.DefaultDropShadowAngle = 135F;
            this.previewComposition.DefaultDropShadowBlurWidth = 0.01F;
            this.previewComposition.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.previewComposition.DefaultDropShadowOffset = 0.01F;
            this.previewComposition.DefaultDropShadowOpacity = 0.5F;
            this.previewComposition.DefaultLocationLimitMode = ImaCompositionEditor.LocationLimitMode.None;
            this.previewComposition.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.Default;
            this.previewComposition.DefaultScaleApplicationMode = ScaleApplicationMode.Fit;
            this.previewComposition.DefaultScaleLimitMode = ImaCompositionEditor.ScaleLimitMode.ForceCoverArea;
            this.previewComposition.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.previewComposition.DefaultSolidMarginCropBias = 0.2F;
            this.previewComposition.DefaultSolidMarginWidth = 0.005F;
            this.previewComposition.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.previewComposition.ForeColor = System.Drawing.Color.White;
            this.previewComposition.HighlightWidth = 3F;
            this.previewComposition.HilightColor = System.Drawing.Color.Red;
            this.previewComposition.LayerHitTestMode = ImaCompositionEditor.HitTestMode.LayerUR;
            this.previewComposition.Location = new System.Drawing.Point(220, 134);
            this.previewComposition.MinimumContentRoiWH = 0.3F;
            this.previewComposition.MinimumLayerRoiWH = 0.3F;
            this.previewComposition.MouseWheelMode = ImaCompositionEditor.WheelMode.Zoom_Active;
            this.previewComposition.MouseWheelRotateSnaps = false;
            this.previewComposition.Name = "previewComposition";
            this.previewComposition.RoiPanFactor = 0.05F;
            this.previewComposition.RotateSnapDegrees = 0F;
            this.previewComposition.Selectable = true;
            this.previewComposition.SelectionHilightVisibility = ImaCompositionEditor.HilightVisibility.Visible;
            this.previewComposition.SelectNextLayerOnClick = ImaCompositionEditor.SelectNextLayerOnClickMode.None;
            this.previewComposition.ShiftFactor = 0.01F;
            this.previewComposition.Size = new System.Drawing.Size(1040, 680);
            this.previewComposition.SizeHandleDimension = 25;
            this.previewComposition.TabIndex = 90;
            this.previewComposition.Text = "previewComposition";
            this.previewComposition.ZoomFactor = 1.05F;
            this.previewComposition.LayerChanged += new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangedEvent(this.previewComposition_LayerChanged);
            this.previewComposition.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseDown);
            this.previewComposition.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseMove);
            this.previewComposition.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseUp);
            this.XofYLabel.DatabaseKey = null;
            this.XofYLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.XofYLabel.FontCategory = TextCategory.Control;
            this.XofYLabel.ForeColor = System.Drawing.Color.White;
            this.XofYLabel.IdentifierForControl = null;
            this.XofYLabel.Location = new System.Drawing.Point(220, 97);
            this.XofYLabel.Name = "XofYLabel";
            this.XofYLabel.Size = new System.Drawing.Size(1040, 31);
            this.XofYLabel.StaticContentControl = true;
            this.XofYLabel.TabIndex = 85;
            this.XofYLabel.Text = "X of Y ";
            this.XofYLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.XofYLabel.TextAlignLocked = false;
            this.XofYLabel.TextColorKey = null;
            this.XofYLabel.TextDatabaseKey = null;
            this.XofYLabel.TextFontCategory = TextCategory.Control;
            this.XofYLabel.TextMargin = 0;
            this.XofYLabel.TextOpacity = ((byte)(255));
            this.XofYLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.XofYLabel.TextUseParentText = true;
            this.XofYLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.DatabaseKey = "Common.LongArrowPrev";
            this.previousProductButton.FontCategory = TextCategory.Common;
            this.previousProductButton.Hilighted = false;
            this.previousProductButton.IdentifierForControl = null;
            this.previousProductButton.Location = new System.Drawing.Point(49, 452);
            this.previousProductButton.Name = "previousProductButton";
            this.previousProductButton.SecureLogging = false;
            this.previousProductButton.Size = new System.Drawing.Size(44, 44);
            this.previousProductButton.StaticContentControl = true;
            this.previousProductButton.TabIndex = 63;
            this.previousProductButton.Text = null;
            this.previousProductButton.TextAlignLocked = false;
            this.previousProductButton.TextColorKey = null;
            this.previousProductButton.TextDatabaseKey = null;
            this.previousProductButton.TextFontCategory = TextCategory.Common;
            this.previousProductButton.TextMargin = 0;
            this.previousProductButton.TextOpacity = ((byte)(255));
            this.previousProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.TextUseParentText = false;
            this.previousProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.Click += new System.EventHandler(this.previousProductButton_Click);
            this.nextProductButton.DatabaseKey = "Common.LongArrowNext";
            this.nextProductButton.FontCategory = TextCategory.Common;
            this.nextProductButton.Hilighted = false;
            this.nextProductButton.IdentifierForControl = null;
            this.nextProductButton.Location = new System.Drawing.Point(1387, 452);
            this.nextProductButton.Name = "nextProductButton";
            this.nextProductButton.SecureLogging = false;
            this.nextProductButton.Size = new System.Drawing.Size(44, 44);
            this.nextProductButton.StaticContentControl = true;
            this.nextProductButton.TabIndex = 64;
            this.nextProductButton.Text = null;
            this.nextProductButton.TextAlignLocked = false;
            this.nextProductButton.TextColorKey = null;
            this.nextProductButton.TextDatabaseKey = null;
            this.nextProductButton.TextFontCategory = TextCategory.Common;
            this.nextProductButton.TextMargin = 0;
            this.nextProductButton.TextOpacity = ((byte)(255));
            this.nextProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.TextUseParentText = false;
            this.nextProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.Click += new System.EventHandler(this.nextProductButton_Click);
            this.pleaseWaitLbl.DatabaseKey = "Common.PreparingPreview";
            this.pleaseWaitLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.pleaseWaitLbl.FontCategory = TextCategory.Control;
            this.pleaseWaitLbl.ForeColor = System.Drawing.Color.White;
            this.pleaseWaitLbl.IdentifierForControl = null;
            this.pleaseWaitLbl.Location = new System.Drawing.Point(368, 249);
            this.pleaseWaitLbl.Name = "pleaseWaitLbl";
            this.pleaseWaitLbl.Size = new System.Drawing.Size(739, 451);
            this.pleaseWaitLbl.StaticContentControl = true;
            this.pleaseWaitLbl.TabIndex = 86;
            this.pleaseWaitLbl.Text = "transparentLabel1";
            this.pleaseWaitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pleaseWaitLbl.TextAlignLocked = false;
            this.pleaseWaitLbl.TextColorKey = "ImageCell1.PleaseWait";
            this.pleaseWaitLbl.TextDatabaseKey = "Common.PreparingPreview";
            this.pleaseWaitLbl.TextFontCategory = TextCategory.Control;
            this.pleaseWaitLbl.TextMargin = 0;
            this.pleaseWaitLbl.TextOpacity = ((byte)(255));
            this.pleaseWaitLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pleaseWaitLbl.TextUseParentText = true;
            this.pleaseWaitLbl.Trimming = System.Drawing.StringTrimming.Word;
            this.pleaseWaitLbl.Visible = false;
            this.smoothScrollBox1.AllowDeselection = true;
            this.smoothScrollBox1.AllowScrollWrap = false;
            this.smoothScrollBox1.AllowSlideScrolling = false;
            this.smoothScrollBox1.BackColor = System.Drawing.Color.Black;
            this.smoothScrollBox1.BackgroundImageKey = "FormBorderCompositionXL.ScrollerBackground";
            this.smoothScrollBox1.BorderAroundScrollList = 1;
            this.smoothScrollBox1.BorderBetweenControls = 5;
            this.smoothScrollBox1.BorderBetweenRows = 5;
            this.smoothScrollBox1.BorderSize = 1;
            this.smoothScrollBox1.DownButtonImageKey = "Common.LongArrowNext";
            this.smoothScrollBox1.EnhanceSlideScrollingControl = 0;
            this.smoothScrollBox1.HideScrollBar = false;
            this.smoothScrollBox1.HorizontalBuffer = 5;
            this.smoothScrollBox1.ImageKeyBackground = "FormBorderCompositionXL.ScrollerBackground";
            this.smoothScrollBox1.ImageKeyDivider = "";
            this.smoothScrollBox1.ImageKeyDownButton = "Common.LongArrowNext";
            this.smoothScrollBox1.ImageKeyScrollBar = "FormBatchSelectTN.TrackbarBackground";
            this.smoothScrollBox1.ImageKeyScrollKnob = "FormBatchSelectTN.TrackbarKnob";
            this.smoothScrollBox1.ImageKeySelectionBox = "";
            this.smoothScrollBox1.ImageKeyUpButton = "Common.LongArrowPrev";
            this.smoothScrollBox1.LeftMargin = 0;
            this.smoothScrollBox1.Location = new System.Drawing.Point(49, 826);
            this.smoothScrollBox1.Name = "smoothScrollBox1";
            this.smoothScrollBox1.NumberOfSelectedRow = -1;
            this.smoothScrollBox1.PauseLayoutRedrawing = false;
            this.smoothScrollBox1.PauseUpdating = false;
            this.smoothScrollBox1.ScrollBarAppearance = ScrollBarType.VerticalRight;
            this.smoothScrollBox1.ScrollBarImageKey = "FormBatchSelectTN.TrackbarBackground";
            this.smoothScrollBox1.ScrollingAmount = 10;
            this.smoothScrollBox1.ScrollingAppearance = ScrollBarType.VerticalRight;
            this.smoothScrollBox1.ScrollingDirection = ScrollDirection.Horizontal;
            this.smoothScrollBox1.ScrollingSpeed = 10;
            this.smoothScrollBox1.ScrollingSteps = 15;
            this.smoothScrollBox1.ScrollKnobImageKey = "FormBatchSelectTN.TrackbarKnob";
            this.smoothScrollBox1.SelectedRow = -1;
            this.smoothScrollBox1.SelectionAlwaysVisible = false;
            this.smoothScrollBox1.ShowSelectedRow = false;
            this.smoothScrollBox1.Size = new System.Drawing.Size(1382, 187);
            this.smoothScrollBox1.TabIndex = 11;
            this.smoothScrollBox1.TopMargin = 0;
            this.smoothScrollBox1.TopRowAlwaysSelected = false;
            this.smoothScrollBox1.UpButtonImageKey = "Common.LongArrowPrev";
            this.smoothScrollBox1.UseDeselection = true;
            this.smoothScrollBox1.UseDividers = false;
            this.smoothScrollBox1.UseScrollWrap = false;
            this.smoothScrollBox1.UseSelectedRow = false;
            this.smoothScrollBox1.UseSelectionAlwaysVisible = false;
            this.smoothScrollBox1.UseSlideScrolling = false;
            this.smoothScrollBox1.UseSnapToGrid = true;
            this.smoothScrollBox1.UseTopRowAlwaysSelected = false;
            this.smoothScrollBox1.UseVerticalDivider = false;
            this.smoothScrollBox1.VerticalBuffer = 5;
            this.smoothScrollBox1.VerticalDividerImageKey = "";
            this.smoothScrollBox1.ScrollEvent += new ScrollEventHandler(this.smoothScrollBox1_ScrollEvent);
            this.editButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.editButton.Checked = false;
            this.editButton.DatabaseKey = "Edit.EditPicture";
            this.editButton.FontCategory = TextCategory.Control;
            this.editButton.Hilighted = false;
            this.editButton.IdentifierForControl = null;
            this.editButton.Location = new System.Drawing.Point(1512, 260);
            this.editButton.Name = "editButton";
            this.editButton.SecureLogging = false;
            this.editButton.Size = new System.Drawing.Size(186, 159);
            this.editButton.StaticContentControl = true;
            this.editButton.TabIndex = 91;
            this.editButton.Text = "editButton";
            this.editButton.TextAlignLocked = false;
            this.editButton.TextColorKey = "Form.SmallButtonLabel";
            this.editButton.TextDatabaseKey = "FormBorderComposition.edit";
            this.editButton.TextFontCategory = TextCategory.Control;
            this.editButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.editButton.TextMargin = 0;
            this.editButton.TextOpacity = ((byte)(255));
            this.editButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editButton.TextUseParentText = false;
            this.editButton.Trimming = System.Drawing.StringTrimming.Word;
            this.editButton.UseVisualStyleBackColor = true;
            this.editButton.Click += new System.EventHandler(this.buttonEdit_Click);
            this.newSourceButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.newSourceButton.Checked = false;
            this.newSourceButton.DatabaseKey = "EditPanel.GetMorePictures";
            this.newSourceButton.FontCategory = TextCategory.Control;
            this.newSourceButton.Hilighted = false;
            this.newSourceButton.IdentifierForControl = null;
            this.newSourceButton.Location = new System.Drawing.Point(1706, 260);
            this.newSourceButton.Name = "newSourceButton";
            this.newSourceButton.SecureLogging = false;
            this.newSourceButton.Size = new System.Drawing.Size(186, 159);
            this.newSourceButton.StaticContentControl = true;
            this.newSourceButton.TabIndex = 92;
            this.newSourceButton.Text = "newSourceButton";
            this.newSourceButton.TextAlignLocked = false;
            this.newSourceButton.TextColorKey = "Form.SmallButtonLabel";
            this.newSourceButton.TextDatabaseKey = "EditPanel.GetMorePictures";
            this.newSourceButton.TextFontCategory = TextCategory.Control;
            this.newSourceButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.newSourceButton.TextMargin = 0;
            this.newSourceButton.TextOpacity = ((byte)(255));
            this.newSourceButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.newSourceButton.TextUseParentText = false;
            this.newSourceButton.Trimming = System.Drawing.StringTrimming.Word;
            this.newSourceButton.UseVisualStyleBackColor = true;
            this.newSourceButton.Click += new System.EventHandler(this.newSourceButton_Click);
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.XofYLabel);
            this.Controls.Add(this.previewComposition);
            this.Controls.Add(this.pleaseWaitLbl);
            this.Controls.Add(this.nextProductButton);
            this.Controls.Add(this.previousProductButton);
            this.Controls.Add(this.newSourceButton);
            this.Controls.Add(this.editButton);
            this.Controls.Add(this.smoothScrollBox1);
            this.MessageTextKey = "FormBorderComposition.Message";
            this.Name = "FormBorderCompositionXL";
            this.ShowInTaskbar = false;
            this.Text = "FormBorderCompositionXL";
            this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
            this.Controls.SetChildIndex(this.editButton, 0);
            this.Controls.SetChildIndex(this.newSourceButton, 0);
            this.Controls.SetChildIndex(this.previousProductButton, 0);
            this.Controls.SetChildIndex(this.nextProductButton, 0);
            this.Controls.SetChildIndex(this.pleaseWaitLbl, 0);
            this.Controls.SetChildIndex(this.previewComposition, 0);
            this.Controls.SetChildIndex(this.XofYLabel, 0);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Editor callback. When the user picks another hole, the crop ROI of layer 0 is read and
        /// committed while the controller still points at the hole being left. Only then does val1
        /// become the active hole and a new preview get requested. Layer selection and ROI changes
        /// only refresh the edit-panel buttons. A failed ROI read is logged and the hole switch
        /// still goes ahead.
        /// </summary>
        protected virtual void previewComposition_LayerChanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
        {
            int referenceHoleIndex = 0, maxPreviewImageDimension;
            switch (whatChanged)
            {
                case ImaCompositionEditor.LayerChangeMode.ImageHoleChanged:
                    try
                    {
                        // Passed by ref to GetLayerContentRoi, which may write a hole index back
                        // into it.
                        referenceHoleIndex = 0;
                        MyController.ActiveImageROI = previewComposition.GetLayerContentRoi(referenceHoleIndex,
                            ref referenceHoleIndex);
                        MyController.CommitBorderProductCrop();
                    }
                    catch (Exception e)
                    {
                        _logger.LogWarn("Exception in previewComposition_LayerChanged: {0}", e.ToString());
                    }
                    MyController.ActiveImageHole = (int)val1;
                    // The preview is requested at the editor's longer side; for the designer size
                    // of 1040 by 680 that is 1040.
                    if (previewComposition.Width >= previewComposition.Height)
                    {
                        maxPreviewImageDimension = previewComposition.Width; // Can be square
                    }    
                    else
                    {
                        maxPreviewImageDimension = previewComposition.Height; // Can be square
                    }
                    MyController.NeedPreviewImageWithActiveHole(maxPreviewImageDimension);
                    break;
                case ImaCompositionEditor.LayerChangeMode.LayerSelected:
                case ImaCompositionEditor.LayerChangeMode.RoiChanged:
                    if (_editPicturePanel != null)
                    {
                        _editPicturePanel.UpdateButtons();
                    }
                    break;
            }
        }
        /// <summary>
        /// Activation sequence: show the please-wait dialog, reset editing, hide the editor,
        /// prepare the viewer, leave early if there are no pictures, set up scroller and
        /// navigation, give the controller the preview size, subscribe to events and start the
        /// delayed-activation timer. The preview stays hidden until BackgroundReady or ImageReady
        /// shows it.
        /// </summary>
        public override void KioskViewActivated()
        {
            _logger.LogInfo("KioskViewActivated - Entering");
            // Sets the base class Interval before StartCheckingForMediaGone starts its check.
            Interval = 3000;
            StartCheckingForMediaGone();
            //Must create the pleaseWaitDlg in the UI Thread - Otherwise it could
            //get created in a backend thread and then caching the image hierarchy
            //in the Image class fails when trying to load the image from the Media
            //Manifest.
            if (_pleaseWaitDlg == null)
            {
                _pleaseWaitDlg = new PleaseWaitDialogXL();
            }
            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.SetLabelText("Common.PreparingPreview");
                _pleaseWaitDlg.SetLabelFontCategory(TextCategory.Size30ButtonText);
                _pleaseWaitDlg.Owner = this;
                _pleaseWaitDlg.StartPosition = FormStartPosition.CenterScreen;
                _pleaseWaitDlg.Visible = true;
                _pleaseWaitDlg.BringToFront();
                _pleaseWaitDlg.Update();
            }
            _formActive = true;
            // Clears any editing state left from an earlier visit, so input handlers are not
            // blocked on entry.
            SetEditingStatus(false);
            previewComposition.Visible = false;
            MyController.EnteringForm();
            //
            //Make sure the viewer is initialized to all of the values
            //that we do on the load event.
            //
            try
            {
                // Reapplies all editor settings on every activation; a failure is logged and
                // activation continues with whatever state the editor has.
                initViewer();
            }
            catch (Exception oops)
            {
                _logger.LogInfo("FormBorderComposition: Problem disposing and reinstantiating viewer" +
                    oops + oops.StackTrace);
            }
            try
            {
                // Puts the zoom graphic on the lower-right layer corner; if loading it throws, the
                // corner keeps its current graphic.
                Image img
                    = MediaSupport.Instance.GetButtonGraphic("Corner.Zoom",
                    ButtonGraphicType.Normal); 
                previewComposition.SetLayerCornerGraphic(ImaCompositionEditor.LayerCorners.LR, img);
            }
            catch (Exception)
            {
            }
            // With neither sources nor thumbnails there is nothing to compose. The dialog is
            // hidden, a modal alert is shown, and NoImagesFound is queued with BeginInvoke. The
            // return skips event subscription and the timer, so no preview is requested.
            if (MyController.NumberOfSources < 1 && MyController.NumberOfThumbnails < 1)
            {
                if (_pleaseWaitDlg != null)
                {
                    _pleaseWaitDlg.Visible = false;
                }
                _logger.LogWarn("BatchInformation contains no valid images - backing up");
                KioskMessageBoxXL alert = new KioskMessageBoxXL();
                alert.TextColor = Color.White;
                alert.LabelDatabaseKeys = "Common.OK";
                alert.ButtonDatabaseKeys = "Dialog.Button.OK";
                alert.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
                alert.BackgroundDatabaseKey = "Dialog.Background.Alert";
                alert.ShowDialog();
                BeginInvoke(new NoImagesFoundDelegate(NoImagesFound));
                return;
            }
            // Same test as ActionTextKey: while text still has to be added and no text edit is in
            // the chain, the prompt asks for text.
            if (MyController.NeedText && !MyController.textEditInChain)
            {
                this.MessageTextKey = "FormBorderComposition.AddTextMessage";
            }
            else
            {
                this.MessageTextKey = "FormBorderComposition.Message";
            }
            // Builds scroller cells only when _imageCells is null, that is on first entry or after
            // LeavingForm.
            SetupSmoothScroller();
            // A creative set shows the previous/next arrows and the X of Y label; a single
            // creative hides them.
            if (MyController.HasCreativeSet)
            {
                SetupFormForProductsSet();
            }
            else
            {
                SetupFormForSingleCreative();
            }
            // Same longest-side rule as the preview requests; _delayActivateTimer_Tick and the
            // thumbnail handlers reuse this value.
            if (previewComposition.Width >= previewComposition.Height)
            {
                MyController.MaxDimension = previewComposition.Width; // Can be square
            }   
            else
            {
                MyController.MaxDimension = previewComposition.Height; // Can be square
            }
            UpdateProductNavigationGUI();
            MyController.PreviewSize = new Size(previewComposition.Width, previewComposition.Height);
            // Each event is removed before it is added, so repeated activations leave exactly one
            // subscription per handler; the second NavigatingToEditEvent pair still ends with a
            // single subscription.
            MyController.ThumbnailReady -= new FormBorderComposition.ThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.ThumbnailReady += new FormBorderComposition.ThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.PreviewStart -= new FormBorderComposition.PreviewStartHandler(MyController_PreviewStart);
            MyController.PreviewStart += new FormBorderComposition.PreviewStartHandler(MyController_PreviewStart);
            MyController.EditingDoneEvent -= new FormBorderComposition.EditingDoneHandler(MyController_EditingDone);
            MyController.EditingDoneEvent += new FormBorderComposition.EditingDoneHandler(MyController_EditingDone);
            MyController.NavigatingToEditEvent -= new FormBorderComposition.NavigatingToEditHandler(MyController_NavigatingToEditEvent);
            MyController.NavigatingToEditEvent += new FormBorderComposition.NavigatingToEditHandler(MyController_NavigatingToEditEvent);
            MyController.BackgroundReady -= new FormBorderComposition.BackgroundReadyHandler(MyController_BackgroundReady);
            MyController.BackgroundReady += new FormBorderComposition.BackgroundReadyHandler(MyController_BackgroundReady);
            MyController.ImageReady -= new FormBorderComposition.ImageReadyHandler(MyController_ImageReady);
            MyController.ImageReady += new FormBorderComposition.ImageReadyHandler(MyController_ImageReady);
            MyController.NavigatingToEditEvent -= new FormBorderComposition.NavigatingToEditHandler(MyController_NavigatingToEditEvent);
            MyController.NavigatingToEditEvent += new FormBorderComposition.NavigatingToEditHandler(MyController_NavigatingToEditEvent);
            smoothScrollBox1.ScrollEvent -= new ScrollEventHandler(smoothScrollBox1_ScrollEvent);
            smoothScrollBox1.ScrollEvent += new ScrollEventHandler(smoothScrollBox1_ScrollEvent);
            int saveInitialImage = MyController3.InitialDisplayImageIndex;
            _initialImage = saveInitialImage;
            // The tick runs from the message loop after this method has returned, and only then is
            // the first preview requested.
            _delayActivateTimer = new System.Windows.Forms.Timer();
            _delayActivateTimer.Tick += new EventHandler(_delayActivateTimer_Tick);
            _delayActivateTimer.Interval = 100;
            _delayActivateTimer.Start();
        }
        /// <summary>
        /// Runs on the UI thread; a call from elsewhere is re-sent with Invoke, which blocks the
        /// raising thread until the redraw is done. The border image img becomes layer 0 with the
        /// active hole's picture and stored ROI. An empty hole gets a blank 10 by 10 bitmap and the
        /// full ROI (0,0,1,1) instead. A text layer is added when the controller supplies one.
        /// Finally the editor is shown, Edit is enabled only for a filled hole, rotation is
        /// re-enabled and ViewBusy, set by PreviewStart, is cleared.
        /// </summary>
        void MyController_BackgroundReady(int holeIndex, Image img)
        {
            bool lockTaken = false;
            try
            {
                if (_formActive == false)
                    return;
                if (InvokeRequired)
                {
                    BackgroundReadyHandler e = new BackgroundReadyHandler(MyController_BackgroundReady);
                    this.Invoke(e, new Object[] { holeIndex, img });
                    return;
                }

                Image activeImage;
                RectangleF activeImageROI;

                if (MyController.ActiveImageHoleEmpty)
                {
                    activeImage = new Bitmap(10, 10);
                    activeImageROI = new RectangleF(0, 0, 1, 1);
                }
                else
                {
                    activeImage = MyController.GetImageInActiveHole();
                    activeImageROI = MyController.ActiveImageROI;
                }

                // The lock is shared with MyController_ImageReady and LeavingForm; lockTaken
                // ensures Exit runs only when Enter succeeded.
                try
                {
                    // Clear all please wait labels
                    Monitor.Enter(_activePleaseWaitLabels, ref lockTaken);
                    foreach (int index in _activePleaseWaitLabels)
                    {
                        _imageHolePleaseWaitLabels[index].Visible = false;
                    }

                    _activePleaseWaitLabels.Clear();

                }
                finally
                {
                    if (lockTaken) Monitor.Exit(_activePleaseWaitLabels);
                }


                // Suspend and Resume bracket every layer change, so the editor is rebuilt as a
                // whole before it is drawn again.
                previewComposition.SuspendVisualSynchronization();

                previewComposition.RemoveAllLayers(true, false);
                // Depending on what RemoveAllLayers kept, layer 0 is either created with the holes
                // and the active picture or has its border and content images replaced in place.
                if (previewComposition.LayerCount == 0)
                {
                    previewComposition.AddBorderLayer(
                                           img,
                                           MyController.ImageHoles.ToArray(),
                                           "border",
                                           0,
                                           activeImage,
                                           activeImageROI);
                    previewComposition.SelectLayerContentHole(0, MyController.ActiveImageHole);
                }
                else
                {
                    previewComposition.SetLayerImageAndContent(0, img, true /*primary image*/, activeImage, true /*active image*/, activeImageROI);
                }

                // Selects layer 0 and the active hole again after the rebuild, so the highlight
                // and later ROI reads refer to the hole the controller treats as active.
                previewComposition.SelectedLayerIndex = 0;
                previewComposition.SelectLayerContentHole(0, MyController.ActiveImageHole);

                // The text overlay is rendered at the editor's longer side; with no page text the
                // controller returns null and no text layer is added.
                Image tempImage = MyController.GetPageTextImage(Math.Max(previewComposition.Size.Width, previewComposition.Size.Height));
                if (tempImage != null)
                    previewComposition.AddLayer(tempImage, "text", 0, 0, 1 /*scale*/, 0 /*rotation*/, 2,
                                                Selectability.Content, Rotatability.Location, Movability.All, Sizeability.All);

                previewComposition.ResumeVisualSynchronization();

                if (!previewComposition.Visible)
                {
                    previewComposition.Show();
                }

                if (MyController.ActiveImageHoleEmpty)
                {
                    editButton.Enabled = false;
                }
                else
                {
                    editButton.Enabled = true;
                }
                MyController.RotateEnabled = true;
                if (_editPicturePanel != null)
                {
                    _editPicturePanel.UpdateButtons();
                }
                this.ViewBusy = false;
            }
            catch (Exception e)
            {
                _logger.LogWarn("Exception caught in MyController_BackgroundReady, may be rendering a file as we leave form.\n" + e.ToString());
            }

        }
        /// <summary>
        /// Counterpart of MyController_BackgroundReady for the ImageReady event. It always rebuilds
        /// layer 0 from the border, the holes and the active picture, with the full ROI (0,0,1,1)
        /// rather than the stored crop. It adds no text layer and does not reselect the hole, but
        /// it does clear the please-wait labels, show the editor, re-enable rotation and clear
        /// ViewBusy.
        /// </summary>
        void MyController_ImageReady(int holeIndex, Image img)
        {
            bool lockTaken = false;
            try
            {
                if (_formActive == false)
                    return;
                if (InvokeRequired)
                {
                    ImageReadyHandler e = new ImageReadyHandler(MyController_ImageReady);
                    this.Invoke(e, new Object[] { holeIndex, img });
                    return;
                }

                Image activeImage;

                if (MyController.ActiveImageHoleEmpty)
                {
                    activeImage = new Bitmap(10, 10);
                }
                else
                {
                    activeImage = MyController.GetImageInActiveHole();
                }

                try
                {
                    // Clear all please wait labels
                    Monitor.Enter(_activePleaseWaitLabels, ref lockTaken);
                    foreach (int index in _activePleaseWaitLabels)
                    {
                        _imageHolePleaseWaitLabels[index].Visible = false;
                    }

                    _activePleaseWaitLabels.Clear();

                }
                finally
                {
                    if (lockTaken) Monitor.Exit(_activePleaseWaitLabels);
                }


                previewComposition.SuspendVisualSynchronization();

                previewComposition.RemoveAllLayers(true /*border layer*/);

                previewComposition.AddBorderLayer(
                                       img,
                                       MyController.ImageHoles.ToArray(),
                                       "border",
                                       0,
                                       activeImage,
                                       new RectangleF(0, 0, 1, 1)); //full image

                previewComposition.ResumeVisualSynchronization();

                previewComposition.Visible = true;

                MyController.RotateEnabled = true;
                if (_editPicturePanel != null)
                {
                    _editPicturePanel.UpdateButtons();
                }
                this.ViewBusy = false;
            }
            catch (Exception e)
            {
                _logger.LogWarn("Exception caught in MyController_ImageReady, may be rendering a file as we leave form.\n" + e.ToString());
            }

        }

        /// <summary>
        /// Records the panel page before disposing it: the current page if the panel is showing,
        /// otherwise -1. _delayActivateTimer_Tick reopens the panel on the recorded page only when
        /// it is 0 or more.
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
        /// Only marks the form inactive and stops the media check; event handlers are removed in
        /// LeavingForm, and late callbacks are dropped by the _formActive check.
        /// </summary>
        public override void KioskViewRemoved()
        {
            _formActive = false;
            StopCheckingForMediaGone();
        }
        #region IKioskActionSetting Members
        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }
        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }
        /// <summary>
        /// Uses the same condition as the message chosen in KioskViewActivated: "Edit.AddText"
        /// while text is still needed and no text edit is in the chain, otherwise "Common.Done".
        /// </summary>
        public string ActionTextKey
        {
            get
            {
                if (MyController.NeedText && !MyController.textEditInChain)
                {
                    return "Edit.AddText";
                }
                return "Common.Done";
            }
        }
        #endregion
        /// <summary>
        /// The form is left only when the base class confirms the start-over; otherwise state and
        /// handlers stay as they are.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            bool VerifyStartOver = base.VerifyStartOver();
            if (VerifyStartOver)
            {
                LeavingForm();
            }
            return VerifyStartOver;
        }
        /// <summary>
        /// Asks the user to confirm discarding; only the Continue choice stops the media check,
        /// leaves the form and lets Previous go ahead.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            if( ShowDiscardChangesWarning() == true )
            {
                base.StopCheckingForMediaGone();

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
        /// Back navigation is ignored while this form or the edit panel reports editing.
        /// </summary>
        public override void HandlePrevious()
        {
            if (_editing == true)
            {
                return;
            }
            if (_editPicturePanel != null && _editPicturePanel.IsEditing == true)
            {
                return;
            }
            base.HandlePrevious();
        }
        public override bool HandleStartOver()
        {
            if (_editing == true)
            {
                return false;
            }
            if (_editPicturePanel != null && _editPicturePanel.IsEditing == true)
            {
                return false;
            }
            return base.HandleStartOver();
        }
        /// <summary>
        /// Done proceeds only when every hole has a picture. Otherwise the user is told to fill the
        /// holes, the controller moves to the next empty hole, and a preview of that hole is
        /// requested.
        /// </summary>
        public override void HandleAction()
        {
            if (_editing == true)
            {
                return;
            }
            if (_editPicturePanel != null && _editPicturePanel.IsEditing == true)
            {
                return;
            }
            if (MyController.AllImageHolesFilled == true)
            {
                LeavingForm();
                base.HandleAction();
            }
            else
            {
                ShowFillHolesDialog();
                MyController.SetNextEmptyHole();
                int maxPreviewImageDimension;
                if (previewComposition.Width >= previewComposition.Height)
                {
                    maxPreviewImageDimension = previewComposition.Width; // Can be square
                }
                else
                {
                    maxPreviewImageDimension = previewComposition.Height; // Can be square
                }
                MyController.NeedPreviewImageWithActiveHole(maxPreviewImageDimension);
                UpdateProductNavigationGUI();
            }
        }
        /// <summary>
        /// Leaves the form before handing control to the controller to pick another picture source.
        /// </summary>
        private void newSourceButton_Click(object sender, System.EventArgs e)
        {
            if (_editing == true)
            {
                return;
            }
            if (_editPicturePanel != null && _editPicturePanel.IsEditing == true)
            {
                return;
            }
            LeavingForm();
            MyController.ChangeDevice();
        }
        /// <summary>
        /// Commits the crop of the current product before moving to the previous one. The preview
        /// and the X of Y label are refreshed only when PreviousProduct reports a move, and the
        /// guard flag is cleared in either case.
        /// </summary>
        private void previousProductButton_Click(object sender, EventArgs e)
        {
            if (_editing == true)
            {
                return;
            }
            if (_editPicturePanel != null && _editPicturePanel.IsEditing == true)
            {
                return;
            }
            
            // I need the isChangingProduct to guard against a double click that would result in ApplyingBorderCrop exception (infinite border crop loop).
            if (_isChangingProduct == true)
            {
                return;
            }
            else
            {
                _isChangingProduct = true;
            }
            
            // A failed ROI read or commit is logged and the product change still goes ahead.
            int referenceHoleIndex;
            try
            {
                referenceHoleIndex = 0;
                MyController.ActiveImageROI = previewComposition.GetLayerContentRoi(
                    0, ref referenceHoleIndex);
                MyController.CommitBorderProductCrop();
            }
            catch (Exception ex)
            {
                _logger.LogWarn("Exception in previousProductButton_Click: {0}", ex.ToString());
            }

            if (MyController.PreviousProduct())
            {
                int maxPreviewImageDimension;
                if (previewComposition.Width >= previewComposition.Height)
                {
                    maxPreviewImageDimension = previewComposition.Width; // Can be square
                }
                else
                {
                    maxPreviewImageDimension = previewComposition.Height; // Can be square
                }
                MyController.NeedPreviewImageWithActiveHole(maxPreviewImageDimension);
                UpdateProductNavigationGUI();
            }
            _isChangingProduct = false;
        }
        /// <summary>
        /// Mirror of previousProductButton_Click for the next product.
        /// </summary>
        private void nextProductButton_Click(object sender, System.EventArgs e)
        {
            if (_editing == true)
            {
                return;
            }
            if (_editPicturePanel != null && _editPicturePanel.IsEditing == true)
            {
                return;
            }

            // I need the isChangingProduct to guard against a double click that would result in ApplyingBorderCrop exception (infinite border crop loop).
            if (_isChangingProduct == true)
            {
                return;
            }
            else
            {
                _isChangingProduct = true;
            }

            int referenceHoleIndex;
            try
            {
                referenceHoleIndex = 0;
                MyController.ActiveImageROI = previewComposition.GetLayerContentRoi(0,
                    ref referenceHoleIndex);
                MyController.CommitBorderProductCrop();
            }
            catch (Exception ex)
            {
                _logger.LogWarn("Exception in nextProductButton_Click: {0}", ex.ToString());
            }

            if (MyController.NextProduct())
            {
                int maxPreviewImageDimension;
                if (previewComposition.Width >= previewComposition.Height)
                {
                    maxPreviewImageDimension = previewComposition.Width; //Can be square
                }
                else
                {
                    maxPreviewImageDimension = previewComposition.Height; //Can be square
                }
                MyController.NeedPreviewImageWithActiveHole(maxPreviewImageDimension);
                UpdateProductNavigationGUI();
            }
            _isChangingProduct = false;
        }
        /// <summary>
        /// Ends the press started in imaViewer_MouseDown, so imaViewer_MouseMove no longer starts a
        /// hole drag.
        /// </summary>
        private void imaViewer_MouseUp(object sender, MouseEventArgs e)
        {
            isMouseDown = false;
        }
        /// <summary>
        /// True from a press on a hole until mouse-up or a drop in WasLetGo; imaViewer_MouseMove
        /// needs it before starting a drag.
        /// </summary>
        bool isMouseDown = false;
        /// <summary>
        /// Works only with two or more holes and while the editor is in MoveLayerContentRoi mode,
        /// which ShowEditPanel switches off. A press on a hole makes that hole active, requests its
        /// preview and arms isMouseDown for dragging.
        /// </summary>
        private void imaViewer_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_editing == true)
            {
                return;
            }
            try
            {
                if (MyController.NumberOfImageHoles > 1
                    && previewComposition.MouseMode == ImaCompositionEditor.EditMode.MoveLayerContentRoi)
                {
                    bool onResizeHandle;
                    int? hitHole = previewComposition.GetLayerContentHoleAtPoint(0, e.Location, out onResizeHandle,
                        null /*reserved for future*/);
                    if (hitHole != null)
                    {
                        // We hit an image hole, so select that image and set it 
                        // to the image that will be used for enhancement button
                        // software zoom used by HawkXL.
                        MyController.ActiveImageHole = (int)hitHole;
                        int maximgdim;
                        if (previewComposition.Width >= previewComposition.Height)
                        {
                            maximgdim = previewComposition.Width; // Can be square
                        }
                        else
                        {
                            maximgdim = previewComposition.Height; // Can be square
                        }
                        MyController.NeedPreviewImageWithActiveHole(maximgdim);

                        isMouseDown = true;
                    }
                }
            }
            catch (Exception ee)
            {
                _logger.LogErr("Exception creating drag window! - " + ee.ToString());
            }

        }
        /// <summary>
        /// Repeats the designer settings of the editor and adds the drag mouse mode and a hand
        /// cursor for the resize context. Each editor handler is removed before it is added, so the
        /// handlers from InitializeComponent are not attached a second time.
        /// </summary>
        private void initViewer()
        {
            previewComposition.Visible = false;
            previewComposition.MouseMode = ImaCompositionEditor.EditMode.MoveLayerContentRoi;
            previewComposition.ActiveLayerCorners = ImaCompositionEditor.LayerCorners.UL |
                                                    ImaCompositionEditor.LayerCorners.UR |
                                                    ImaCompositionEditor.LayerCorners.LL |
                                                    ImaCompositionEditor.LayerCorners.LR;
            previewComposition.BackColor = System.Drawing.Color.White;
            previewComposition.DefaultDropShadowAngle = 135F;
            previewComposition.DefaultDropShadowBlurWidth = 0.01F;
            previewComposition.DefaultDropShadowColor = System.Drawing.Color.Black;
            previewComposition.DefaultDropShadowOffset = 0.01F;
            previewComposition.DefaultDropShadowOpacity = 0.5F;
            previewComposition.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.Default;
            previewComposition.DefaultScaleApplicationMode = ScaleApplicationMode.Fit;
            previewComposition.DefaultScaleLimitMode = ImaCompositionEditor.ScaleLimitMode.ForceCoverArea;
            previewComposition.DefaultSolidMarginColor = System.Drawing.Color.White;
            previewComposition.DefaultSolidMarginCropBias = 0.2F;
            previewComposition.DefaultSolidMarginWidth = 0.005F;
            previewComposition.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            previewComposition.ForeColor = System.Drawing.Color.White;
            previewComposition.HighlightWidth = 3F;
            previewComposition.HilightColor = System.Drawing.Color.Red;
            previewComposition.LayerHitTestMode = ImaCompositionEditor.HitTestMode.LayerUR;
            previewComposition.MinimumContentRoiWH = 0.3F;
            previewComposition.MinimumLayerRoiWH = 0.3F;
            previewComposition.MouseWheelMode = ImaCompositionEditor.WheelMode.Zoom_Active;
            previewComposition.MouseWheelRotateSnaps = false;
            previewComposition.RoiPanFactor = 0.05F;
            previewComposition.RotateSnapDegrees = 0F;
            previewComposition.SetCursor(ImaCompositionEditor.MouseCursorContext.LayerResizeCursor1,
                System.Windows.Forms.Cursors.Hand);
            previewComposition.SelectionHilightVisibility = ImaCompositionEditor.HilightVisibility.Visible;
            previewComposition.SelectNextLayerOnClick = ImaCompositionEditor.SelectNextLayerOnClickMode.None;
            previewComposition.SizeHandleDimension = 25;
            previewComposition.TabIndex = 90;
            previewComposition.ZoomFactor = 1.05F;
            previewComposition.LayerChanged -= new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangedEvent(this.previewComposition_LayerChanged);
            previewComposition.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseDown);
            previewComposition.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseMove);
            previewComposition.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseUp);
            previewComposition.LayerChanged += new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangedEvent(this.previewComposition_LayerChanged);
            previewComposition.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseDown);
            previewComposition.MouseMove += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseMove);
            previewComposition.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseUp);
        }
        /// <summary>
        /// Touching a selectable, non-video cell puts its picture into the active hole, either
        /// directly or by removing the current picture first, and then requests a preview. Touching
        /// any other cell toggles its expansion. WasLetGo also calls this with the dragged cell as
        /// sender and null args; a sender that is not a cell is ignored.
        /// </summary>
        protected virtual void imageCell_ImageCellTouched(object sender, System.EventArgs e)
        {
            if (_editing == true)
            {
                return;
            }
            IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
            if( cell == null )
                return;
            // Remembers the scroller position so SetupSmoothScroller can restore it on the next
            // activation.
            MyController.ScrollerTopRow = smoothScrollBox1.NumberOfTopRow;
            if (cell.VideoMode == false && cell.Selectable == true)
            {
                CollapseAllCells(cell);
                if (MyController.ActiveImageHoleEmpty)
                {
                    cell.Quantity = 1;
                    Invalidate(true);
                    Update();
                    MyController.ImageSelected(cell.CellIndex);
                    UpdateThumbnailSelectedStatus();
                    MyController.EditingDone();
                    MyController.NeedPreviewImageWithActiveHole(MyController.MaxDimension);
                }
                else
                {
                    //We want to save the current Image Hole while we do the
                    //image replacing.  Since we're removing the image first,
                    //and then replacing it, we need to restore the Active
                    //Image Hole after the swap completes.
                    MyController.RemoveActiveImage();
                    MyController.ImageSelected(cell.CellIndex);
                    UpdateThumbnailSelectedStatus();
                    Invalidate(true);
                    Update();
                    // The hole is saved after the swap; if EditingDone moves the controller to an
                    // empty hole while the panel is closed, the picture's hole is made active
                    // again.
                    int saveImageHole = MyController.ActiveImageHole;
                    MyController.EditingDone();
                    if (MyController.ActiveImageHoleEmpty && _editing == false )
                    {
                        MyController.ActiveImageHole = saveImageHole;
                    }
                    MyController.NeedPreviewImageWithActiveHole(MyController.MaxDimension);
                }
            }
            else
            {
                // Video or unselectable cells only expand or collapse; a second touch on an
                // expanded cell collapses all cells.
                if (cell.Expanded == false)
                {
                    CollapseAllCells(cell);
                    cell.Expanded = true;
                }
                else
                {
                    CollapseAllCells(null);
                }
            }
        }
        /// <summary>
        /// Collapses every visible cell, including the one passed in; callers that want one cell
        /// open set its Expanded flag afterwards.
        /// </summary>
        protected void CollapseAllCells(IBatchSelectionImageCell3 cell)
        {
            // Slots emptied by DoneWithControl are null and are skipped.
            for (int i = _imageCells.Length, j = 0; j < i; j++)
            {
                if (_imageCells[j] != null)
                {
                    if (_imageCells[j].Visible == true)
                    {
                        _imageCells[j].Expanded = false;
                    }
                }
            }
        }
        /// <summary>
        /// Stores the cell's index as the scroller position and passes the frame-extraction request
        /// to the controller, which must implement IController3.
        /// </summary>
        protected virtual void imageCell_ExtractVideoButtonClicked(object sender, System.EventArgs e)
        {
            IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
            if (cell != null)
            {
                MyController.ScrollerTopRow = cell.CellIndex;
                MyController3.ExtractVideoThumbnailClicked(cell.CellIndex);
            }        
        }
        /// <summary>
        /// An empty hole gets the fill-holes warning instead of the edit panel.
        /// </summary>
        private void buttonEdit_Click(object sender, EventArgs e)
        {
            if( MyController.ActiveImageHoleEmpty )
            {
                ShowFillHolesDialog();
                return;
            }
            else if( _editPicturePanel == null )
            {
                ArrayList buttonFilter = new ArrayList(_buttonArray.Length);
                foreach (string button in _buttonArray)
                {
                    buttonFilter.Add(button);
                }
                _editPicturePanel = new FormEditPicturePanelXL(this, buttonFilter);
            }
            ShowEditPanel();
        }
        /// <summary>
        /// Marks the view busy until BackgroundReady or ImageReady clears it. The call is re-sent
        /// to the UI thread with Invoke, and a null hole array is ignored.
        /// </summary>
        void MyController_PreviewStart(int[] imageHoles)
        {
            if (imageHoles == null)
                return;
            try
            {
                if (_formActive == false)
                    return;
                if (InvokeRequired)
                {
                    FormBorderComposition.PreviewStartHandler e = new FormBorderComposition.PreviewStartHandler(MyController_PreviewStart);
                    this.Invoke(e, new Object[] { imageHoles });
                    return;
                }
                
                this.ViewBusy = true;

                if (MyController.HasCreativeSet == false)
                    return;
            }
            catch (Exception e)
            {
                _logger.LogWarn("Exception caught in MyController_PreviewStart, may be rendering a file as we leave form.\n" + e.ToString());
            }
        }
        /// <summary>
        /// Has no body; UnHookAllEventHandlers removes it from PreviewReady.
        /// </summary>
        void MyController_PreviewReady(Image img)
        {

        }
        /// <summary>
        /// Uses BeginInvoke, so the raising thread does not wait. Indices that fall outside the
        /// cell slots are dropped. The picture is put in its cell, which becomes selectable only
        /// for a non-null image, and the please-wait marker moves to the next cell still without a
        /// picture.
        /// </summary>
        void MyController_ThumbnailReady(int index, Image img)
        {
            try
            {
                if (_formActive == false)
                    return;
                if (InvokeRequired)
                {
                    Velneto.PM.Views.Preview.ThumbNailReadyHandler e = new Velneto.PM.Views.Preview.ThumbNailReadyHandler(MyController_ThumbnailReady);
                    this.BeginInvoke(e, new Object[] { index, img });
                    return;
                }
                int cellIndex = index - (_page * _visibleImageCells);
                if( cellIndex < 0 || cellIndex >= _visibleImageCells )
                    return;
                IBatchSelectionImageCell3 cell = ImageCell[cellIndex];
                cell.PleaseWaitVisible = false;
                cell.Picture = img;
                cell.PictureVisible = true;
                cell.Selectable = (img != null);
                if (MyController3.IsVideoSource(cell.CellIndex))
                {
                    cell.VideoTime = MyController3.VideoTime(cell.CellIndex);
                }
                int nextCellForPleaseWait = cellIndex + 1;
                if (nextCellForPleaseWait < _visibleImageCells && ImageCell[nextCellForPleaseWait].Visible)
                {
                    PleaseWaitNextCell();
                }
            }
            catch (Exception e)
            {
                _logger.LogWarn("Exception caught in MyController_ThumbnailReady, may be rendering a file as we leave form.\n" + e.ToString());
            }
        }
        /// <summary>
        /// Creates ImageCellCount cells, adds them to the form and moves each to z-order position
        /// 1.
        /// </summary>
        private IBatchSelectionImageCell3[] CreateImageCells()
        {
            IBatchSelectionImageCell3[] cells = new IBatchSelectionImageCell3[ImageCellCount];
            for (int i = 0; i < ImageCellCount; ++i)
            {
                cells[i] = CreateImageCell(i);
                Controls.Add((Control)cells[i]);
                Controls.SetChildIndex((Control)cells[i], 1);
            }
            return cells;
        }
        /// <summary>
        /// Returns a cell in a neutral state: no picture, quantity 0, selectable, toggle mode on.
        /// CellIndex is left at 0 for GetControl to set. Cells that implement
        /// IBatchSelectionImageCell4 have their Title cleared instead of Filename.
        /// </summary>
        private IBatchSelectionImageCell3 CreateImageCell(int index)
        {
            IBatchSelectionImageCell3 cell = InstantiateImageCell();
            cell.CellIndex = 0;
            cell.EditsButtonVisible = false;
            cell.Expanded = false;
            if (cell is IBatchSelectionImageCell4)
            {
                ((IBatchSelectionImageCell4)cell).Title = "";
            }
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
            Control currCell = (Control)cell;
            InitializeImageCell(cell, index);
            return cell;
        }
        protected IBatchSelectionImageCell3[] ImageCell
        {
            get
            {
                return _imageCells;
            }
        }
        /// <summary>
        /// Subclasses may override this; CreateImageCells and PleaseWaitNextCell loop up to
        /// _visibleImageCells.
        /// </summary>
        protected virtual int ImageCellCount
        {
            get
            {
                return _visibleImageCells;
            }
        }
        /// <summary>
        /// Subclasses may return another cell type, but InitializeImageCell and GetControl cast it
        /// to TNCollageCellXL and TN32ImageCellXL, so any replacement must pass those casts.
        /// </summary>
        protected virtual IBatchSelectionImageCell3 InstantiateImageCell()
        {
            IBatchSelectionImageCell3 cell = new TNCollageCellXL();

            return cell;
        }
        /// <summary>
        /// Seven cells per row, rows spaced by cell height plus 100, starting at y 552. For a 150
        /// by 120 cell, index 9 is in row 1 and column 2, giving x = 2 + 2 * 150 = 302 and y = 1 *
        /// 220 + 552 = 772.
        /// </summary>
        protected virtual Point HorizontalImageCellLocation(int index, Control cell)
        {
            int numberOfImageCellsPerRow = 7; // for two rows of seven
            int singleColumnWidth = cell.Width;
            int singleColumnHeight = 100 + cell.Height;
            int rowIndex = index / numberOfImageCellsPerRow;
            int colIndex = index % numberOfImageCellsPerRow;
            return new Point(2 + (colIndex * singleColumnWidth), (rowIndex * singleColumnHeight) + 552);
        }
        /// <summary>
        /// The cast throws if the cell is not a TNCollageCellXL.
        /// </summary>
        protected virtual void InitializeImageCell(IBatchSelectionImageCell3 cell, int index)
        {
            TNCollageCellXL typedCell = (TNCollageCellXL)cell;
            typedCell.EditsButtonVisible = false;
            typedCell.Name = "imageCell" + index;
        }
        protected virtual string CellEditsAndEnlargementsButtonKey
        {
            get
            {
                return "TN6ImageCell.EditsEnlargements";
            }
        }
        /// <summary>
        /// Shows the please-wait marker on the first cell that has no picture yet, and on no other
        /// cell.
        /// </summary>
        private void PleaseWaitNextCell()
        {
            for (int i = 0; i < _visibleImageCells; i++)
            {
                IBatchSelectionImageCell3 cell = ImageCell[i];
                if (!cell.PictureVisible)
                {
                    cell.PleaseWaitVisible = true;
                    break;
                }
            }
        }
        /// <summary>
        /// Only acts for controllers that implement IController3. A video cell shows its duration,
        /// toggles, and shows the video glyph only when frame extraction is supported. Its
        /// selection is minimized when the UM_VIDEO_EXTRACTION_ENABLED user-mode setting is hidden
        /// or disabled. A still cell has the video state cleared and takes _toggleMode.
        /// </summary>
        private void SetVideoMode(IBatchSelectionImageCell3 cell)
        {            
            if( Controller is FormBorderComposition.IController3 )
            {
                if (MyController3.IsVideoSource(cell.CellIndex))
                {
                    UserModeSetting videoFrameExtractionSetting = new UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
                    if (videoFrameExtractionSetting.Hidden == true || videoFrameExtractionSetting.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED") == false)
                    {
                        cell.MinimizedSelection = true;
                    }                    
                    cell.VideoTime = MyController3.VideoTime(cell.CellIndex);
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
        /// Same 105 as MaxDimension, the thumbnail render size.
        /// </summary>
        protected virtual int MaximumImageDimension
        {
            get
            {
                return 105;
            }
        }
        /// <summary>
        /// Re-sent to the UI thread with Invoke; the controller is about to navigate to an edit
        /// screen, so the form is left first.
        /// </summary>
        void MyController_NavigatingToEditEvent()
        {
            if (InvokeRequired)
            {
                Invoke(new FormBorderComposition.EditingDoneHandler(MyController_NavigatingToEditEvent), new object[] { });
                return;
            }

            LeavingForm();
        }
        /// <summary>
        /// Refreshes the product arrows and the X of Y label after the controller finishes an edit.
        /// </summary>
        void MyController_EditingDone()
        {
            if (InvokeRequired)
            {
                Invoke(new FormBorderComposition.EditingDoneHandler(MyController_EditingDone), new object[] { });
                return;
            }
            UpdateProductNavigationGUI();
        }
        /// <summary>
        /// Opens the edit panel, creating it if needed, on the page recorded by DisposeEditPanels.
        /// The form is marked as editing and the editor's mouse mode is set to None, so holes
        /// cannot be picked or dragged until editPanelClosed restores it. The panel audio plays
        /// only while the controller flag is set, and that flag is cleared on first use.
        /// </summary>
        private void ShowEditPanel()
        {
            if (_editPicturePanel == null)
            {
                ArrayList buttonFilter = new ArrayList(_buttonArray.Length);
                foreach (string button in _buttonArray)
                {
                    buttonFilter.Add(button);
                }
                _editPicturePanel = new FormEditPicturePanelXL(this, buttonFilter);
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
                MediaSupport.Instance.PlayAudio("FormBorderCompositionEditPanel.Audio", AudioCategory.Voice);
            }

            this.MessageTextKey = "FormBorderCompositionEditPanel.Message";
            _editPicturePanel.Location = new Point(1480, 89); //New location for the edit panel on the screen.
            _editPicturePanel.Show();

            previewComposition.MouseMode = ImaCompositionEditor.EditMode.None;

            if (MyController.NeedText == true)
            {
                this.MessageTextKey = "FormBorderComposition.AddTextMessage";
            }
            else
            {
                this.MessageTextKey = "FormBorderComposition.Message";
            }
        }
        /// <summary>
        /// Returns the index of the pressed button, in the order of ButtonDatabaseKeys: 0 for
        /// Replace, 1 for Cancel.
        /// </summary>
        private int ShowReplaceDialog()
        {
            KioskMessageBoxXL alert = new KioskMessageBoxXL();
            alert.BackgroundDatabaseKey = "Dialog.Background.Question";
            alert.ButtonDatabaseKeys = "FormBorderComposition.ReplacePicture,Dialog.Button.CancelPopUp";
            alert.LabelDatabaseKeys = "FormBorderComposition.Replace,FormBorderComposition.Cancel";
            alert.AutoDismissButtonIndex = 0;
            alert.AutoDismissSeconds = 0;
            alert.MessageDatabaseKey = "FormBorderComposition.ReplacePicture";
            alert.Owner = this;
            alert.ShowDialog();
            return alert.ButtonPressed;
        }
        /// <summary>
        /// Returns 0 for Edit, 1 for Replace and 2 for Cancel, in the order of ButtonDatabaseKeys.
        /// </summary>
        private int ShowEditReplaceDialog()
        {
            KioskMessageBoxXL alert = new KioskMessageBoxXL();
            alert.BackgroundDatabaseKey = "Dialog.Background.Question";
            alert.ButtonDatabaseKeys = "FormBorderComposition.EditPicture,FormBorderComposition.ReplacePicture,Dialog.Button.CancelPopUp";
            alert.LabelDatabaseKeys = "FormBorderComposition.Edit,FormBorderComposition.Replace,FormBorderComposition.Cancel";
            alert.AutoDismissButtonIndex = 0;
            alert.AutoDismissSeconds = 0;
            alert.MessageDatabaseKey = "FormBorderComposition.EditReplacePicture";
            alert.Owner = this;
            alert.ShowDialog();
            return alert.ButtonPressed;
        }
        /// <summary>
        /// Modal warning shown when an action needs every hole filled or the active hole is empty.
        /// </summary>
        private void ShowFillHolesDialog()
        {
            KioskMessageBoxXL alert = new KioskMessageBoxXL();
            alert.BackgroundDatabaseKey = "Dialog.Background.Alert";
            alert.ButtonDatabaseKeys = "Dialog.Button.OK";
            alert.LabelDatabaseKeys = "Common.OK";
            alert.AutoDismissButtonIndex = 0;
            alert.AutoDismissSeconds = 0;
            alert.MessageDatabaseKey = "FormBorderComposition.LayoutNeedToFillHoles";
            alert.Owner = this;
            alert.ShowDialog();
        }
        /// <summary>
        /// Shows, in each visible live cell, the quantity the controller holds for that thumbnail,
        /// and repaints the cell at once.
        /// </summary>
        private void UpdateThumbnailSelectedStatus()
        {
            for (int i = _imageCells.Length, j = 0; j < i; j++)
            {
                if (_imageCells[j] != null)
                {
                    if (_imageCells[j].Visible == true)
                    {
                        _imageCells[j].Quantity = MyController.GetThumbnailQuantity(_imageCells[j].CellIndex);
                        _imageCells[j].Update();
                    }
                }
            }
        }
        /// <summary>
        /// Scrolling brings other cells into view, so their quantities are refreshed.
        /// </summary>
        private void smoothScrollBox1_ScrollEvent(int rownum)
        {
            UpdateThumbnailSelectedStatus();
        }
        private void SetupFormForProductsSet()
        {
            previousProductButton.Visible = true;
            nextProductButton.Visible = true;
            XofYLabel.Visible = true;
        }
        private void SetupFormForSingleCreative()
        {
            previousProductButton.Visible = false;
            nextProductButton.Visible = false;
            XofYLabel.Visible = false;
        }
        /// <summary>
        /// With a creative set, the previous arrow is disabled on the first product and the next
        /// arrow on the last. For 3 products at index 0, previous is off, next is on and the label
        /// gets "1" and "3" substituted. XofYtext is still null at the test, so the label is
        /// refreshed on every call; single creatives change nothing.
        /// </summary>
        private void UpdateProductNavigationGUI()
        {
            if (MyController.HasCreativeSet)
            {
                previousProductButton.Enabled = true;
                nextProductButton.Enabled = true;
                if (MyController.ActiveProductIndex == 0)
                {
                    previousProductButton.Enabled = false;
                }
                if (MyController.ActiveProductIndex == MyController.NumberOfProducts - 1)
                {
                    nextProductButton.Enabled = false;
                }
                string XofYtext = null;
                if (previousProductButton.Enabled == true || nextProductButton.Enabled == true || XofYtext == null)
                {
                    XofYtext = MediaSupport.Instance.GetTextStringSubst("FormBorderComposition.XofY",
                        (MyController.ActiveProductIndex + 1).ToString(), MyController.NumberOfProducts.ToString());
                    this.XofYLabel.Text = XofYtext;
                }
            }
        }
        /// <summary>
        /// Returns true only for the second button, Continue; Cancel gives false.
        /// </summary>
        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBoxXL alert = new KioskMessageBoxXL();
            alert.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            alert.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
            alert.AutoDismissButtonIndex = 0;
            alert.AutoDismissSeconds = 0;
            alert.MessageDatabaseKey = "FormBatchSelectTN.BackupMessage";
            alert.BackgroundDatabaseKey = "Dialog.Background.Alert";
            alert.Owner = this;
            alert.ShowDialog();
            return (alert.ButtonPressed == 1);
        }
        /// <summary>
        /// Clears _formActive first, so callbacks already in flight return early, then removes all
        /// handlers. When asked, it drops the cell array and the scroller rows so the next
        /// activation rebuilds them. It hides the editor, empties the please-wait list under its
        /// lock and resets the remembered edit-panel page to -1.
        /// </summary>
        private void LeavingForm(bool removeScrollerComponents)
        {
            _formActive = false;
            UnHookAllEventHandlers();
            if (removeScrollerComponents == true)
            {
                _imageCells = null;
                smoothScrollBox1.RemoveAllRows(true);
            }
            previewComposition.Visible = false;
            bool lockTaken = false;
            try
            {
                Monitor.Enter(_activePleaseWaitLabels, ref lockTaken);
                // Clear all please wait labels
                _activePleaseWaitLabels.Clear();
            }
            finally
            {
                if (lockTaken) Monitor.Exit(_activePleaseWaitLabels);
            }
            MyController.EditPicturePanelPage = -1;
        }
        private void LeavingForm()
        {
            LeavingForm(true);
        }
        /// <summary>
        /// Controller events are removed only when there is a controller, as there may be none when
        /// the form is used only for editing. The delayed-activation timer is stopped and disposed
        /// here too, so a pending tick cannot run after the form is left; a failure there is
        /// logged.
        /// </summary>
        private void UnHookAllEventHandlers()
        {
            if (MyController != null)
            {
                MyController.ThumbnailReady -= new FormBorderComposition.ThumbNailReadyHandler(MyController_ThumbnailReady);
                MyController.PreviewReady -= new FormBorderComposition.PreviewReadyHandler(MyController_PreviewReady);
                MyController.PreviewStart -= new FormBorderComposition.PreviewStartHandler(MyController_PreviewStart);
                MyController.EditingDoneEvent -= new FormBorderComposition.EditingDoneHandler(MyController_EditingDone);

                MyController.NavigatingToEditEvent -= new FormBorderComposition.NavigatingToEditHandler(MyController_NavigatingToEditEvent);
                MyController.BackgroundReady -= new FormBorderComposition.BackgroundReadyHandler(MyController_BackgroundReady);
                MyController.ImageReady -= new FormBorderComposition.ImageReadyHandler(MyController_ImageReady);
            }
            smoothScrollBox1.ScrollEvent -= new ScrollEventHandler(smoothScrollBox1_ScrollEvent);
            try
            {
                if (_delayActivateTimer != null)
                {
                    _delayActivateTimer.Tick -= new System.EventHandler(this._delayActivateTimer_Tick);
                    _delayActivateTimer.Stop();
                    _delayActivateTimer.Dispose();
                    _delayActivateTimer = null;
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("Error stopping, unregistering, disposing and/or nulling out _delayActivateTimer in UnHookAllEventHandlers: {0}", ex.ToString());
            }
        }
        /// <summary>
        /// One-shot: hides the please-wait dialog, then disposes the timer so it cannot tick again.
        /// It returns early if the timer is already gone. It tells the controller editing is done
        /// and requests the first preview. It then reopens the edit panel if a page was recorded,
        /// or else plays the screen's audio when the controller asks for it.
        /// </summary>
        private void _delayActivateTimer_Tick(object sender, System.EventArgs e)
        {
            //Obliterate the Please Wait Dialog
            if (_pleaseWaitDlg != null)
            {
                _pleaseWaitDlg.Visible = false;
            }
            if (_delayActivateTimer == null)
            {
                return;
            }
            //Stop the timer, unregister from it and dispose of it to get rid of the memory
            _delayActivateTimer.Stop();
            _delayActivateTimer.Tick -= new System.EventHandler(this._delayActivateTimer_Tick);
            _delayActivateTimer.Dispose();
            _delayActivateTimer = null;
            MyController.EditingDone();
            MyController.NeedPreviewImageWithActiveHole(MyController.MaxDimension);
            if (MyController.EditPicturePanelPage >= 0)
            {
                ShowEditPanel();
            }
            else if (MyController.ShouldPlayAudio)
            {
                if (MyController.NeedText && !MyController.textEditInChain)
                {
                    MediaSupport.Instance.PlayAudio("FormBorderCompositionCalendar.Audio", AudioCategory.Voice);
                }
                else
                    this.PlayAudio();
            }
            try
            {
                UpdateThumbnailSelectedStatus();
            }
            catch (Exception ex)
            {
                _logger.LogErr("Exception updating thumbnail selected status in _delayActivateTimer_Tick: {0}", ex.ToString());
            }
        }
        /// <summary>
        /// Queued from KioskViewActivated when there are no pictures; leaves the form and sends the
        /// user back to pick a source.
        /// </summary>
        protected void NoImagesFound()
        {
            LeavingForm();
            MyController.ChangeDevice();
        }
        private void SetEditingStatus(bool newStatus)
        {
            _editing = newStatus;
        }
        /// <summary>
        /// True when the Up flag is set in the pan directions reported for layer 0; for Up|Left
        /// this returns true while moveDownEnabled returns false. An exception is logged and gives
        /// false, and the setter ignores its value.
        /// </summary>
        public bool moveUpEnabled
        {
            get
            {
                bool bCanMove = false;
                try
                {
                    ImaCompositionEditor.RoiPanDirection possibleMoves = previewComposition.CanPanLayerContentRoi(0);
                    bCanMove = ((possibleMoves & ImaCompositionEditor.RoiPanDirection.Up) ==
                        ImaCompositionEditor.RoiPanDirection.Up);

                }
                catch (Exception ex)
                {
                    _logger.LogErr("Error checking if moveUpEnabled in FormBorderComposition: {0}", ex.ToString());
                }
                return bCanMove;
            }
            set
            {
                //not implemented
            }
        }
        /// <summary>
        /// Same test for the Down flag; errors give false and the setter ignores its value.
        /// </summary>
        public bool moveDownEnabled
        {
            get
            {
                bool bCanMove = false;
                try
                {
                    ImaCompositionEditor.RoiPanDirection possibleMoves = previewComposition.CanPanLayerContentRoi(0);
                    bCanMove = ((possibleMoves & ImaCompositionEditor.RoiPanDirection.Down) ==
                        ImaCompositionEditor.RoiPanDirection.Down);

                }
                catch (Exception ex)
                {
                    _logger.LogErr("Error checking if moveUpEnabled in FormBorderComposition: {0}", ex.ToString());
                }
                return bCanMove;
            }
            set
            {
                //not implemented
            }
        }
        /// <summary>
        /// Same test for the Left flag.
        /// </summary>
        public bool moveLeftEnabled
        {
            get
            {
                bool bCanMove = false;
                try
                {
                    ImaCompositionEditor.RoiPanDirection possibleMoves = previewComposition.CanPanLayerContentRoi(0);
                    bCanMove = ((possibleMoves & ImaCompositionEditor.RoiPanDirection.Left) ==
                        ImaCompositionEditor.RoiPanDirection.Left);

                }
                catch (Exception ex)
                {
                    _logger.LogErr("Error checking if moveLeftEnabled in FormBorderComposition: {0}", ex.ToString());
                }
                return bCanMove;
            }
            set
            {
                //not implemented
            }
        }
        /// <summary>
        /// Same test for the Right flag.
        /// </summary>
        public bool moveRightEnabled
        {
            get
            {
                bool bCanMove = false;
                try
                {
                    ImaCompositionEditor.RoiPanDirection possibleMoves = previewComposition.CanPanLayerContentRoi(0);
                    bCanMove = ((possibleMoves & ImaCompositionEditor.RoiPanDirection.Right) ==
                        ImaCompositionEditor.RoiPanDirection.Right);

                }
                catch (Exception ex)
                {
                    _logger.LogErr("Error checking if moveRightEnabled in FormBorderComposition: {0}", ex.ToString());
                }
                return bCanMove;
            }
            set
            {
                //not implemented
            }
        }
        /// <summary>
        /// Asks the editor whether layer 0's content can zoom in further; errors give false.
        /// </summary>
        public bool zoomInEnabled
        {
            get
            {
                bool canZoomIn = false;
                try
                {
                    canZoomIn = previewComposition.CanZoomContentIn(0);
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Error checking if zoomIn in FormBorderComposition: {0}", ex.ToString());
                }
                return canZoomIn;
            }
            set
            {
                //not implemented
            }
        }
        /// <summary>
        /// Asks the editor whether layer 0's content can zoom out further; errors give false.
        /// </summary>
        public bool zoomOutEnabled
        {
            get
            {
                bool canZoomOut = false;
                try
                {
                    canZoomOut = previewComposition.CanZoomContentOut(0);
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Error checking if zoomOutEnabled in FormBorderComposition: {0}", ex.ToString());
                }
                return canZoomOut;
            }
            set
            {
                //not implemented
            }
        }
        /// <summary>
        /// Reads and writes the controller's flag; the ready callbacks set it back to true after
        /// each redraw.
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
        /// <summary>
        /// Dispatches edit-panel button tags. Zoom and pan act directly on layer 0 in the editor.
        /// Rotate and the edit tags go through the controller. Exceptions from any branch are
        /// logged and dropped.
        /// </summary>
        public void anyButtonClick(string buttonTag)
        {
            try
            {
                int referenceHoleIndex;
                switch (buttonTag)
                {
                    case "ZoomIn":
                        previewComposition.ZoomLayerContentIn(0);
                        break;
                    case "ZoomOut":
                        previewComposition.ZoomLayerContentOut(0);
                        break;
                    case "moveLeft":
                        previewComposition.PanLayerContentRoi(0, ImaCompositionEditor.RoiPanDirection.Left);
                        break;
                    case "moveRight":
                        previewComposition.PanLayerContentRoi(0, ImaCompositionEditor.RoiPanDirection.Right);
                        break;
                    case "moveUp":
                        previewComposition.PanLayerContentRoi(0, ImaCompositionEditor.RoiPanDirection.Up);
                        break;
                    case "moveDown":
                        previewComposition.PanLayerContentRoi(0, ImaCompositionEditor.RoiPanDirection.Down);
                        break;
                    // Rotation stays disabled until the next BackgroundReady or ImageReady
                    // re-enables it. The editor turns its displayed content by Rotate270FlipNone,
                    // so the preview changes without waiting for a render. The number returned by
                    // RotateActiveImage is passed to the scroller's FlushRender.
                    case "Rotate":
                        // Disable Rotate button to avoid Windows thread exception
                        MyController.RotateEnabled = false;
                        
                        int resizeCropEditorPages = MyController.RotateActiveImage();
                        previewComposition.RotateFlipLayerContentImage(0, RotateFlipType.Rotate270FlipNone);
                        smoothScrollBox1.FlushRender(resizeCropEditorPages, 0, 0);
                        break;
                    case "Enhancement":
                    case "RetouchEditButton":
                    case "PetEyeEditButton":
                    case "RedEyeEditButton":
                    case "BritContEditButton":
                    case "SepiaEditButton":
                    case "ColorAdjustEditButton":
                    case "VibrancyEditButton":
                    case "ZoomCropEditButton":
                    case "AddTextEditButton":
                    case "MoreEdits": 
                        // The panel is disposed first, which records its page, and then control
                        // passes to the controller's edit. Enhancement and MoreEdits first save
                        // the current ROI, and only Enhancement commits the crop before its edit.
                        DisposeEditPanels();
                        if (buttonTag == "Enhancement" || buttonTag == "MoreEdits")
                        {
                            try
                            {
                                referenceHoleIndex = 0;
                                MyController.ActiveImageROI = previewComposition.GetLayerContentRoi(
                                    0, ref referenceHoleIndex);
                            }
                            catch (Exception ex)
                            {
                                _logger.LogErr("Error setting the active image ROI in Enhancement button press {0}",
                                    ex.ToString());
                            }
                        }
                        if (buttonTag == "Enhancement")
                        {
                            MyController.CommitBorderProductCrop();
                            MyController.EnhancePictureEdit();
                        }
                        else if (buttonTag == "RetouchEditButton")
                        {
                            MyController.RetouchPictureEdit();
                        }
                        else if (buttonTag == "PetEyeEditButton")
                        {
                            MyController.PetEyePictureEdit();
                        }
                        else if (buttonTag == "RedEyeEditButton")
                        {
                            MyController.RedEyePictureEdit();
                        }
                        else if (buttonTag == "BritContEditButton")
                        {
                            MyController.BritContPictureEdit();
                        }
                        else if (buttonTag == "SepiaEditButton")
                        {
                            MyController.SepiaPictureEdit();
                        }
                        else if (buttonTag == "ColorAdjustEditButton")
                        {
                            MyController.ColorAdjustPictureEdit();
                        }
                        else if (buttonTag == "VibrancyEditButton")
                        {
                            MyController.ColorRestoreEdit();
                        }
                        else if (buttonTag == "ZoomCropEditButton")
                        {
                            MyController.ZoomCropPictureEdit();
                        }
                        else if (buttonTag == "AddTextEditButton")
                        {
                            MyController.AddPictureTextEdit();
                        }
                        else if (buttonTag == "MoreEdits") 
                        {
                            MyController.EditButtonClicked();
                        }       
                        break;
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception in AnyButtonClicked {0}", e.ToString());
            }
        }
        /// <summary>
        /// The getter always returns false. Setting it to any value ends editing, restores drag
        /// mode, saves the ROI, commits the crop and requests a preview at the editor's longer
        /// side; the initial 400 is always overwritten.
        /// </summary>
        public bool editPanelClosed
        {
            get
            {
                return false; //not implemented
            }
            set
            {
                _editing = false;
                previewComposition.MouseMode = ImaCompositionEditor.EditMode.MoveLayerContentRoi;
                int maximgdim = 400;
                if (previewComposition.Width >= previewComposition.Height)
                {
                    maximgdim = previewComposition.Width; // Can be square
                }
                else
                {
                    maximgdim = previewComposition.Height; // Can be square
                }

                try
                {
                    int refIndex = 0;
                    MyController.ActiveImageROI = previewComposition.GetLayerContentRoi(0,
                        ref refIndex);
                }
                catch (Exception e)
                {
                    _logger.LogWarn("Exception in editPanelClosed: {0}", e.ToString());
                }
                MyController.CommitBorderProductCrop();
                MyController.NeedPreviewImageWithActiveHole(maximgdim);
            }
        }
        /// <summary>
        /// Drop point in screen coordinates; the drag window updates it through Position, and it
        /// starts at the drag window's location.
        /// </summary>
        private Point _dropPosition;
        public Point Position
        {
            set { _dropPosition = value; }
        }
        /// <summary>
        /// A drop inside the editor either places a thumbnail's picture, possibly in the hole under
        /// the drop, or swaps the dragged hole's picture with the hole under the drop. A drop
        /// outside the editor onto a thumbnail cell behaves like touching the dragged cell. In
        /// every case the drag window is disposed at the end.
        /// </summary>
        public void WasLetGo(DragWindow dw)
        {
            isMouseDown = false;
            
            if (this.previewComposition.Bounds.Contains(this.PointToClient(this._dropPosition)))
            {
                bool onResizeHandle = false;

                if (this._replacingPicture)
                {
                    try
                    {
                        int? hitHole =
                            previewComposition.GetLayerContentHoleAtScreenPoint(0, _dropPosition, out onResizeHandle,
                                null);

                        // The tag must be read before the drag window is disposed just below.
                        object sender = _dragWindow.Tag;


                        if (_dragWindow != null)
                        {
                            _dragWindow.Dispose();
                            _dragWindow = null;
                        }


                        // Dropping on a different hole selects it in the editor first, so the
                        // touched picture goes into that hole.
                        if (hitHole != null)
                        {
                            if (hitHole != MyController.ActiveImageHole)
                            {
                                previewComposition.SelectLayerContentHole(0, (int)hitHole);
                            }
                        }
                        imageCell_ImageCellTouched(sender, null);

                        _replacingPicture = false;
                        MyController.EditingDone();
                        MyController.NeedPreviewImageWithActiveHole(MyController.MaxDimension);


                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("Exception in WasLetGo in FormBorderComposition: {0}", ex.ToString());
                    }
                }
                else
                {
                    //Swap Pictures

                    try
                    {
                        int? hitHole =
                            previewComposition.GetLayerContentHoleAtScreenPoint(0, _dropPosition, out onResizeHandle,
                                null);

                        // In this branch the drag began on a hole in imaViewer_MouseMove, so the
                        // tag is that hole's index.
                        int? originalHole = _dragWindow.Tag as int?;

                        if (hitHole != null)
                        {
                            if (hitHole != originalHole)
                            {
                                // A drop on the source hole or outside any hole changes nothing; a
                                // real swap makes the target hole active and redraws.
                                MyController.SwapPictures((int)originalHole, (int)hitHole);

                                int maximgdim;
                                if (previewComposition.Width >= previewComposition.Height)
                                {
                                    maximgdim = previewComposition.Width; // Can be square
                                }
                                else
                                {
                                    maximgdim = previewComposition.Height; // Can be square
                                }
                                MyController.ActiveImageHole = (int)hitHole;
                                MyController.NeedPreviewImageWithActiveHole(maximgdim);
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("Error in WasLetGo in FormBorderComposition (swapping): {0}", ex.ToString());
                    }
                }
            }
            else
            {
                //Try for edit/replace (trash can drag/drop)
                try
                {
                    // When the drag began on a hole, the tag is an int, so the touch handler's
                    // cast gives null and it returns; EditingDone and the preview request still
                    // run.
                    Point loc = this.smoothScrollBox1.PointToClient(this._dropPosition);
                    Control c = smoothScrollBox1.GetControlAtPoint(loc);
                    if (c != null)
                    {
                        if (c is TNCollageCellXL)
                        {
                            object sender = _dragWindow.Tag;

                            if (_dragWindow != null)
                            {
                                _dragWindow.Dispose();
                                _dragWindow = null;
                            }

                            imageCell_ImageCellTouched(sender, null);

                            _replacingPicture = false;
                            MyController.EditingDone();
                            MyController.NeedPreviewImageWithActiveHole(MyController.MaxDimension);
                        }
                    }
                }
                catch
                {
                }
            }
            if (_dragWindow != null)
            {
                _dragWindow.Dispose();
                _dragWindow = null;
            }
        }
        /// <summary>
        /// Builds the scroller only when no cell array exists. The array is sized to the thumbnail
        /// count and the scroller gets this form as both control and image provider, with cell 0
        /// from GetControl. The saved top row is scrolled back into view.
        /// </summary>
        protected virtual void SetupSmoothScroller()
        {
            if (this._imageCells == null)
            {
                int savedTopRow = MyController.ScrollerTopRow;
                smoothScrollBox1.RemoveAllRows();
                this._imageCells = new IBatchSelectionImageCell3[MyController.NumberOfThumbnails];
                //Animate the icons in
                smoothScrollBox1.AddPsuedoControls(0, MyController.NumberOfThumbnails, 1, GetControl(0), 
                    (IProvideScrollingControls)this, (IProvideIRenderables)this);
                //Restore the scroller to its position
                smoothScrollBox1.ScrollUntilRowAtTop(savedTopRow);
            }
        }

        public bool RenderImagesByControl(Control control, int controlnum)
        {
            return true;
        }

        public Velneto.RetailPlatform.Imaging.Common.ImageSize ImageSize(Control control, int controlnum, int imagenum)
        {
            return Velneto.RetailPlatform.Imaging.Common.ImageSize.Size_Smaller;
        }

        /// <summary>
        /// Re-sent to the UI thread with BeginInvoke. The picture goes into the scroller cell,
        /// which becomes selectable only for a non-null image; a control that is not a cell makes
        /// the assignment throw, and the error is logged.
        /// </summary>
        public void ImageReady(Image img, Control control, int controlnum, int imagenum)
        {
            if (InvokeRequired)
            {
                IProvideIRenderablesReadyHandler m2 = new IProvideIRenderablesReadyHandler(ImageReady);
                this.BeginInvoke(m2, new Object[] { img, control, controlnum, imagenum });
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
            catch (Exception e)
            {
                _logger.LogErr("Image Ready threw an error. " + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Prefers the rendered product item for the thumbnail and falls back to its input source
        /// when that source is renderable. The result is null when neither gives an IRenderable.
        /// </summary>
        public Velneto.RetailPlatform.Input.IRenderable ImageRenderable(Control control, int controlnum, int imagenum)
        {
            Velneto.RetailPlatform.Input.IRenderable r 
                = (Velneto.RetailPlatform.Input.IRenderable)MyController.CurrentProductItems[controlnum].RenderProductItem();
            if (r != null)
                return r;
            r = MyController.CurrentProductItems[controlnum].InputSource.Source as Velneto.RetailPlatform.Input.IRenderable;

            return r;
        }

        public int MaxDimension(Control control, int controlnum, int imagenum)
        {
            return 105; //max width of the containing PictureBoxXL
        }

        /// <summary>
        /// One image per scroller cell.
        /// </summary>
        public int NumberofRenders(Control control, int controlnum)
        {
            return 1;
        }

        /// <summary>
        /// Called as the scroller releases a cell: empties its slot when the index is inside the
        /// array (controlnum + 1 &lt;= Length, so 11 is the last valid index for 12 slots) and
        /// disposes the control.
        /// </summary>
        public void DoneWithControl(Control control, int controlnum)
        {
            if (this._imageCells != null)
            {
                if (controlnum + 1 <= this._imageCells.Length)
                {
                    this._imageCells[controlnum] = null;
                }
            }
            if (control != null)
            {
                control.Dispose();
            }
        }

        /// <summary>
        /// Creates the cell for thumbnail controlnum, with a 1-based label (index 0 shows "1"). It
        /// hooks touch, press and video-extract handlers, applies video mode and stores the cell in
        /// its slot. The press hook needs the cell to be a TN32ImageCellXL.
        /// </summary>
        public Control GetControl(int controlnum)
        {
            IBatchSelectionImageCell3 cell = CreateImageCell(controlnum);
            cell.CellIndex = controlnum;
            cell.AlternateProductText = (controlnum + 1).ToString();
            cell.UseAlternateProductText = true;
            cell.ShowProductLabel = true;
            cell.ImageCellTouched += new System.EventHandler(imageCell_ImageCellTouched);
            ((TN32ImageCellXL)(TNCollageCellXL)cell).MouseIsDown+= imageCell_MouseIsDown;
            cell.ExtractVideoButtonClicked += new System.EventHandler(imageCell_ExtractVideoButtonClicked);
            SetVideoMode(cell);
            _imageCells[controlnum] = cell;
            return (Control)cell;
        }
        /// <summary>
        /// Starts a drag from a thumbnail only in MoveLayerContentRoi mode, so not while the edit
        /// panel is open. The window is placed using the full image size, then shrunk to a quarter:
        /// for a cursor at (800, 900) and a 100 by 80 picture it sits at (750, 860) and becomes 25
        /// by 20. StartDragging receives this form as drop target.
        /// </summary>
        protected virtual void imageCell_MouseIsDown(object sender, EventArgs e)
        {
            TNCollageCellXL t = sender as TNCollageCellXL;

            try
            {
                if (previewComposition.MouseMode == ImaCompositionEditor.EditMode.MoveLayerContentRoi)
                {
                    if (t != null)
                    {
                        _replacingPicture = true;
                        _dragWindow = new DragWindow();
                        _dragWindow.Opacity = .5;
                        _dragWindow.Tag = t;
                        _dragWindow.Image = t.Picture;
                        Point p = new Point();
                        GetCursorPos(ref p);
                        _dragWindow.Location = new Point(p.X - _dragWindow.Image.Width / 2, p.Y - _dragWindow.Image.Height / 2);
                        _dropPosition = _dragWindow.Location;
                        _dragWindow.TopMost = true;
                        _dragWindow.Show();
                        _dragWindow.Width = _dragWindow.Image.Width / 4;
                        _dragWindow.Height = _dragWindow.Image.Height / 4;
                        _dragWindow.BringToFront();
                        _dragWindow.StartDragging(this);
                    }
                }
            }
            catch (Exception ee)
            {
                _logger.LogErr("Exception creating drag window! - " + ee.ToString());
            }
        }

        /// <summary>
        /// Tells the scroller how many renders it may queue at once: 10.
        /// </summary>
        public int NumOutstandingRendersToQueue()
        {
            return 10;
        }

        /// <summary>
        /// Starts a drag of the active hole's picture while the button is held after
        /// imaViewer_MouseDown, once per press, since an existing drag window blocks another. The
        /// 1/8 offset is half of the quarter-size window, so the window is centred on the cursor.
        /// With the editor at (220, 134), the mouse at (300, 200) and a 400 by 320 picture, the
        /// client point is (470, 294) for a 100 by 80 window.
        /// </summary>
        private void imaViewer_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_editing == true)
            {
                return;
            }
            try
            {
                if (MyController.NumberOfImageHoles > 1 && isMouseDown
                    && previewComposition.MouseMode == ImaCompositionEditor.EditMode.MoveLayerContentRoi)
                {
                    bool onResizeHandle;
                    int? hitHole = previewComposition.GetLayerContentHoleAtPoint(0, e.Location, out onResizeHandle,
                        null /*reserved for future*/);
                    if (hitHole != null && hitHole.Equals(MyController.ActiveImageHole) && _dragWindow == null)
                    {
                        Image imageInHole = MyController.GetImageInHole(hitHole.Value);
                        _dragWindow = new DragWindow();
                        _dragWindow.Opacity = .5;

                        MouseEventArgs m = e;
                        int x = previewComposition.Location.X + m.X - imageInHole.Width / 8;
                        int y =  previewComposition.Location.Y + m.Y - imageInHole.Height / 8;
                        _dragWindow.Location = this.PointToScreen(new Point(x, y));

                        _dropPosition = _dragWindow.Location;
                        _dragWindow.Image = imageInHole;
                        _dragWindow.Width = _dragWindow.Image.Width / 4;
                        _dragWindow.Height = _dragWindow.Image.Height / 4;
                        _dragWindow.TopMost = true;
                        _dragWindow.Tag = hitHole;
                        _dragWindow.Show();
                        _dragWindow.BringToFront();
                        _dragWindow.StartDragging(this);
                    }

                }
            }
            catch (Exception ee)
            {
                _logger.LogErr("Exception creating drag window! - " + ee.ToString());
            }

        }
    }
}
