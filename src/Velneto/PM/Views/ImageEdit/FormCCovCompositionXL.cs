/*
 * Runs the photo book cover editing screen. The user picks the front or back cover, fills its
 * picture holes from a horizontal strip of thumbnails by tapping or dragging, pans, zooms and
 * rotates the picture inside the active hole, and moves text layers. The form keeps the on-screen
 * state, and a FormCCovComposition.IController reached through MyController does the page work. A
 * typical round trip is a user action that updates the controller, a GetPreviewPage request, the
 * PreviewPageReady event moved onto the UI thread, and DoPreviewPageReady, which rebuilds the
 * editor with the page border and its holes as layer 0 and the text layers above it. Every
 * LayerChanged event writes the shared LayeredComposite back into the page under the static
 * _renderLock. The addingPicture flag blocks further picture actions from the moment a picture is
 * applied until the next preview has been rendered, and FormActive gates the handlers between
 * KioskViewActivated and LeavingForm.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.ImageEdit;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PhotoBook;
using Velneto.RetailPlatform.SpecialtyProduct.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.LayeredCompositeUtilities;

using ImaCompEditor = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// A form which allows placing, editing and cropping of the images used on the front and back covers of a photo book
    /// </summary>
    public class FormCCovCompositionXL : KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IProvideIRenderables2, IProvideIRenderables, IProvideScrollingControls, IEditPicturePanel, IDragWindowTarget, ISortPanel
    {
        #region Win32 Functions and Structures
        /// <summary>
        /// Win32 call that fills the point with the cursor position in screen coordinates; the
        /// thumbnail drag handler needs it because MouseIsDown passes plain EventArgs with no
        /// position.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        private static extern bool GetCursorPos(ref Point lpPoint);
        #endregion

        #region Members

        /// <summary>
        /// Container for the components used in this class
        /// </summary>
        private Container components = null;

        /// <summary>
        /// Provides simplified logging 
        /// </summary>
        private LoggingHelper _logger = null;

        /// <summary>
        /// The image edit composition control provided by the Retail Platform for editing card compositions
        /// </summary>
        private ImaCompositionEditor pagePreviewComposition;

        protected PhotoBookHelper.CutOutHelper _cutout;
        /// <summary>
        /// Holds one thumbnail cell per scroller row, indexed by row number. SetupThumbnails sizes
        /// it to NumberOfThumbnails and GetControl fills each slot as the scroller asks for it, so
        /// the array must exist before the first GetControl call.
        /// </summary>
        private TNCollageCellXL[] _TNScrollImageCells;
        /// <summary>
        /// The translucent copy of a thumbnail that follows the finger during a drag. The thumbnail
        /// MouseDown handler creates it, and WasLetGo, ReleaseDragWindows or Dispose disposes it.
        /// </summary>
        private DragWindow _dragWindow = null;
        /// <summary>
        /// Screen coordinates of the drag window. The cursor position at mouse down seeds it, the
        /// Position setter updates it during the drag, and WasLetGo hit-tests it against the editor
        /// and the scroller.
        /// </summary>
        private Point _dropPosition;

        //Contains a background image used when rendering pagePreviewComposition's single layer
        private Bitmap bmp;

        /// <summary>
        /// Reference to form which allows us to edit a selected picture
        /// </summary>
        private FormEditPicturePanelXL _editpanel;

        /// <summary>
        /// Flag to stop the adding of pictures when theuser is dragging around images.
        /// </summary>
        private bool addingPicture = false;
        /// <summary>
        /// Backs editPanelClosed. While it is false, KioskViewActivated reselects the last selected
        /// layer and shows an existing edit panel again.
        /// </summary>
        private bool _isEditPanelClosed = false;

        /// <summary>
        /// Provides access to the media support object
        /// </summary>
        private IMediaSupport _media;
        /// <summary>
        /// Index of the layer that addTextBtn_Click hides during its freeze when a cutout is on.
        /// </summary>
        private int _cutoutHighlightLayer;
        protected KioskMessageBoxXL pleaseWaitBox;

        private SmoothScrollBox smoothScrollBox1;
        private TransparentLabel bookNameSize;
        private ImageButtonWithLabel rotateBtn;
        private ImageButtonWithLabel editTextBtn;
        private ImageButtonWithLabel changeInputBtn;
        private ImageButtonWithLabel editPictureBtn;
        private ImageButton imageButtonTextEdit;
        /// <summary>
        /// Set when the user switches cover and cleared on activation.
        /// </summary>
        private bool _changesMade = false;
        /// <summary>
        /// Hole index remembered for the front cover while the back cover is shown; _backActiveHole
        /// does the same for the back cover. SetupCoverRadioButtons swaps these with the
        /// controller's ActiveImageHole.
        /// </summary>
        private int _frontActiveHole = 0;
        private int _backActiveHole = 0;
        protected ImageButtonWithLabel nextImageHoleBtn;
        private ImageToggleButton BackCoverRadioBtn;
        private ImageToggleButton FrontCoverRadioBtn;
        private TransparentLabel FrontCoverLabel;
        private TransparentLabel transparentLabel1;
        private Bitmap _emptyHoleBmp;
        /// <summary>
        /// Static, so every instance of this form shares one lock. It keeps the composite
        /// write-back in pagePreviewComposition_LayerChanged apart from the layer rebuild in
        /// DoPreviewPageReady.
        /// </summary>
        private static object _renderLock = new object();
        /// <summary>
        /// True from a LayerHoleSelected event until DoPreviewPageReady has put the new hole's
        /// content on layer 0. Content pan and scale events are ignored in that window, so nothing
        /// is cropped while the hole is switching.
        /// </summary>
        private bool _holeSelectionInProcess = false;

        /// <summary>
        /// Editor layer index recorded at the last LayerSelected event, or -1 before one arrives.
        /// Zoom actions and their enabled checks use this index rather than the editor's current
        /// selection.
        /// </summary>
        private int _currentSelectedImageLayer = -1;
        /// <summary>
        /// Default scale bounds and page size, used until FindProductDimensions succeeds.
        /// FindProductDimensions overwrites maxScale, width and height, and DoPreviewPageReady
        /// resets minScale and maxScale for each text layer it adds.
        /// </summary>
        private double maxScale = 1d;
        private double minScale = 0.1;
        private double width = 6.5;
        private double height = 4.5;
        #endregion

        /// <summary>
        /// Tag of the layer last reported by LayerChanged, taken only when the tag is an
        /// ILayeredObject; other tags leave it unchanged, and activation sets it to null. Location
        /// changes, the move*Enabled checks, UpdateControls and the text button placement all read
        /// it.
        /// </summary>
        private IEditableLayer layeredObjectLastSelected;
        private IEditableLayer LayeredObjectLastSelected
        {
            get
            {
                return layeredObjectLastSelected;
            }
            set
            {
                layeredObjectLastSelected = value;
            }
        }


        /// <summary>
        /// The page's layered composite, fetched when the editor has no layers. DoPreviewPageReady
        /// builds the text layers and the border background from it, and every LayerChanged call
        /// stores it back into the page.
        /// </summary>
        private ILayeredComposite layeredComposite;
        private ILayeredComposite LayeredComposite
        {
            get { return layeredComposite; }
            set { layeredComposite = value; }
        }



        /// <summary>
        /// The view's controller cast with 'as' to the cover composition interface. It is null if
        /// the assigned controller does not implement that interface, and every call made through
        /// it then throws.
        /// </summary>
        private FormCCovComposition.IController MyController
        {
            get
            {
                return Controller as FormCCovComposition.IController;
            }
        }

        #region Construction & Disposal

        /// <summary>
        /// Wraps around the default constructor to provide form initialization specific to this form
        /// </summary>
        public FormCCovCompositionXL()
        {
            //our form is built here
            InitializeComponent();
        }

        /// <summary>
        /// Wraps around the contructor that accepts a ViewSettings object
        /// </summary>
        /// <param name="viewSettings">Container for settings used to initialize this form</param>
        public FormCCovCompositionXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //our form is built here
            InitializeComponent();

            // This value must be manually set in designer when .NET framework 2.0
            pagePreviewComposition.DefaultScaleApplicationMode = ScaleApplicationMode.GlobalScale;
            // Both of these settings repeat the values set in InitializeComponent. The GlobalScale
            // assignment above does replace the UniformScale set there, because it runs after
            // InitializeComponent.
            pagePreviewComposition.LayerHitTestMode = ImaCompEditor.HitTestMode.Trimmed;
            pagePreviewComposition.DefaultPrimaryLayerRoiTreatment = ImaCompEditor.PrimaryLayerRoiTreatment.Default;

            // Initialize logging
            _logger = new LoggingHelper("FormCCovComposition");

            // Only this constructor creates the logger, the media access and the please-wait box.
            // With the parameterless constructor these stay null, and showPleaseWait and
            // hidePleaseWait then do nothing.
            _media = MediaSupport.Instance;

            // Creating the box once here lets showPleaseWait and hidePleaseWait reuse it on every
            // later activation.
            InitPleaseWait();
        }

        /// <summary>
        /// Removes any references incurred by dynamically loading the edit panel.
        /// Make sure we are getting rid of any edit panels that are sitting around.
        /// It seems that we load up another one, so we need to make sure we get rid of
        /// any other loaded panels.
        /// </summary>
        private void DisposeEditPanels()
        {
            // Hiding the panel takes it off screen before it is disposed. Setting the field to
            // null makes the next edit-picture click build a new panel with its full button list.
            if (_editpanel != null)
            {
                _editpanel.Hide();
                _editpanel.Dispose();
                _editpanel = null;
            }
        }

        /// <summary>
        /// Clean up any resources that are in use by this form
        /// </summary>
        /// <param name="disposing">True if this form is being disposed; false if this form is being finalized.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unhooking PreviewPageReady first stops the controller from calling into this
                // form while its controls are being torn down.
                RemoveEventHandlers();

                // Clean up the smooth scroll dialog
                if (smoothScrollBox1 != null)
                {
                    // Walks every scroller row and unhooks the thumbnail events of each cell. An
                    // error on one cell is logged and the loop goes on with the next.
                    for (int i = 0; i < smoothScrollBox1.NumberOfRows; i++)
                    {
                        foreach (Control ctrl in smoothScrollBox1.GetControlsInRow(i))
                        {
                            try
                            {
                                TNCollageCellXL imageCell = ctrl as TNCollageCellXL;

                                if (imageCell != null)
                                {
                                    imageCell.ImageCellTouched -= new System.EventHandler(this._TNScrollImageCell_ImageCellTouched);
                                    imageCell.MouseDown -= new MouseEventHandler(this._TNScrollImageCell_MouseDown);
                                }
                            }
                            catch (Exception ex)
                            {
                                _logger.LogErr("Error {0}", ex.ToString());
                            }
                        }
                    }
                    smoothScrollBox1.RemoveAllRows();
                }
                _TNScrollImageCells = null;
                try
                {
                    // suspendRendering also removes every editor layer. A failure here is
                    // swallowed so that the rest of the cleanup still runs.
                    suspendRendering();
                }
                catch (Exception)
                {
                    // don't care if we fail to suspend rendering if the FormCCovComposition was instanciated.
                }

                // Each owned window and resource is disposed once and its field set to null, so
                // code that checks these fields for null skips them afterwards.
                if (pleaseWaitBox != null)
                {
                    pleaseWaitBox.Dispose();
                    pleaseWaitBox = null;
                }

                if (_editpanel != null)
                {
                    _editpanel.Dispose();
                    _editpanel = null;
                }

                if (_dragWindow != null)
                {
                    _dragWindow.Dispose();
                    _dragWindow = null;
                }

                // Clean up the container
                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }

                if (bmp != null)
                {
                    bmp.Dispose();
                    bmp = null;
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Automatically Generated Code

        /// <summary>
        /// Initializes the components of this form -- this form's flowLayoutPanelComponent.
        /// </summary>
        private void InitializeComponent()
        {
            this.pagePreviewComposition = new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor();
            this.smoothScrollBox1 = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.bookNameSize = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.rotateBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.editTextBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.changeInputBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.editPictureBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.imageButtonTextEdit = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.nextImageHoleBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.BackCoverRadioBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.FrontCoverRadioBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.FrontCoverLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // pagePreviewComposition
            // 
            this.pagePreviewComposition.ActiveLayerCorners = ((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners)((((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.NorthWest | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.NorthEast) 
            | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.SouthWest) 
            | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.SouthEast)));
            this.pagePreviewComposition.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pagePreviewComposition.DefaultDropShadowAngle = 135F;
            this.pagePreviewComposition.DefaultDropShadowBlurWidth = 0.01F;
            this.pagePreviewComposition.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.pagePreviewComposition.DefaultDropShadowOffset = 0.01F;
            this.pagePreviewComposition.DefaultDropShadowOpacity = 0.5F;
            this.pagePreviewComposition.DefaultLocationLimitMode = ImaCompEditor.LocationLimitMode.Constrained;
            this.pagePreviewComposition.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.Default;
            this.pagePreviewComposition.DefaultScaleApplicationMode = Velneto.RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.UniformScale;
            this.pagePreviewComposition.DefaultScaleLimitMode = ImaCompEditor.ScaleLimitMode.Constrained;
            this.pagePreviewComposition.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.pagePreviewComposition.DefaultSolidMarginCropBias = 0.2F;
            this.pagePreviewComposition.DefaultSolidMarginWidth = 0.005F;
            this.pagePreviewComposition.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.pagePreviewComposition.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.pagePreviewComposition.HighlightWidth = 3F;
            this.pagePreviewComposition.HilightColor = System.Drawing.Color.Gold;
            this.pagePreviewComposition.LayerHitTestMode = ImaCompEditor.HitTestMode.Trimmed;
            this.pagePreviewComposition.Location = new System.Drawing.Point(344, 145);
            this.pagePreviewComposition.MinimumContentRoiWH = 0.25F;
            this.pagePreviewComposition.MinimumLayerRoiWH = 0.25F;
            this.pagePreviewComposition.MouseWheelMode = ImaCompEditor.WheelMode.Scale;
            this.pagePreviewComposition.MouseWheelRotateSnaps = false;
            this.pagePreviewComposition.Name = "pagePreviewComposition";
            this.pagePreviewComposition.RoiPanFactor = 0.1F;
            this.pagePreviewComposition.RotateSnapDegrees = 0F;
            this.pagePreviewComposition.Selectable = true;
            this.pagePreviewComposition.SelectionHilightVisibility = ImaCompEditor.HilightVisibility.Manipulating;
            this.pagePreviewComposition.SelectNextLayerOnClick = ImaCompEditor.SelectNextLayerOnClickMode.OncePerMouseDown;
            this.pagePreviewComposition.ShiftFactor = 0.01F;
            this.pagePreviewComposition.Size = new System.Drawing.Size(792, 612);
            this.pagePreviewComposition.SizeHandleDimension = 150;
            this.pagePreviewComposition.TabIndex = 8;
            this.pagePreviewComposition.Text = "pagePreviewComposition";
            this.pagePreviewComposition.ZoomFactor = 1.05F;
            this.pagePreviewComposition.LayerChanged += new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangedEvent(this.pagePreviewComposition_LayerChanged);
            this.pagePreviewComposition.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pagePreviewComposition_MouseDown);
            this.pagePreviewComposition.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pagePreviewComposition_MouseUp);
            // 
            // smoothScrollBox1
            // 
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
            this.smoothScrollBox1.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.NoArrows;
            this.smoothScrollBox1.ScrollBarImageKey = "FormBatchSelectTN.TrackbarBackground";
            this.smoothScrollBox1.ScrollingAmount = 10;
            this.smoothScrollBox1.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.NoArrows;
            this.smoothScrollBox1.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Horizontal;
            this.smoothScrollBox1.ScrollingSpeed = 10;
            this.smoothScrollBox1.ScrollingSteps = 15;
            this.smoothScrollBox1.ScrollKnobImageKey = "FormBatchSelectTN.TrackbarKnob";
            this.smoothScrollBox1.SelectedRow = -1;
            this.smoothScrollBox1.SelectionAlwaysVisible = false;
            this.smoothScrollBox1.ShowSelectedRow = false;
            this.smoothScrollBox1.Size = new System.Drawing.Size(1382, 187);
            this.smoothScrollBox1.TabIndex = 97;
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
            // 
            // bookNameSize
            // 
            this.bookNameSize.DatabaseKey = "";
            this.bookNameSize.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bookNameSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
            this.bookNameSize.ForeColor = System.Drawing.Color.White;
            this.bookNameSize.IdentifierForControl = null;
            this.bookNameSize.Location = new System.Drawing.Point(29, 96);
            this.bookNameSize.Name = "bookNameSize";
            this.bookNameSize.Size = new System.Drawing.Size(630, 42);
            this.bookNameSize.StaticContentControl = true;
            this.bookNameSize.TabIndex = 98;
            this.bookNameSize.Text = "bookNameSize";
            this.bookNameSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bookNameSize.TextAlignLocked = false;
            this.bookNameSize.TextColorKey = null;
            this.bookNameSize.TextDatabaseKey = "";
            this.bookNameSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
            this.bookNameSize.TextMargin = 0;
            this.bookNameSize.TextOpacity = ((byte)(255));
            this.bookNameSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.bookNameSize.TextUseParentText = true;
            this.bookNameSize.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // rotateBtn
            // 
            this.rotateBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.rotateBtn.Checked = false;
            this.rotateBtn.DatabaseKey = "Edit.Rotate";
            this.rotateBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
            this.rotateBtn.Hilighted = false;
            this.rotateBtn.IdentifierForControl = null;
            this.rotateBtn.Location = new System.Drawing.Point(1506, 270);
            this.rotateBtn.Name = "rotateBtn";
            this.rotateBtn.SecureLogging = false;
            this.rotateBtn.Size = new System.Drawing.Size(186, 159);
            this.rotateBtn.StaticContentControl = true;
            this.rotateBtn.TabIndex = 108;
            this.rotateBtn.Text = "rotateBtn";
            this.rotateBtn.TextAlignLocked = false;
            this.rotateBtn.TextColorKey = "Form.SmallButtonLabel";
            this.rotateBtn.TextDatabaseKey = "FormComboLayout.Rotate";
            this.rotateBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
            this.rotateBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.rotateBtn.TextMargin = 0;
            this.rotateBtn.TextOpacity = ((byte)(255));
            this.rotateBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rotateBtn.TextUseParentText = false;
            this.rotateBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.rotateBtn.UseVisualStyleBackColor = true;
            this.rotateBtn.Click += new System.EventHandler(this.rotateBtn_Click);
            // 
            // editTextBtn
            // 
            this.editTextBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.editTextBtn.Checked = false;
            this.editTextBtn.DatabaseKey = "Edit.AddText";
            this.editTextBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
            this.editTextBtn.Hilighted = false;
            this.editTextBtn.IdentifierForControl = null;
            this.editTextBtn.Location = new System.Drawing.Point(1716, 270);
            this.editTextBtn.Name = "editTextBtn";
            this.editTextBtn.SecureLogging = false;
            this.editTextBtn.Size = new System.Drawing.Size(186, 159);
            this.editTextBtn.StaticContentControl = true;
            this.editTextBtn.TabIndex = 113;
            this.editTextBtn.Text = "Edit.ChangeText";
            this.editTextBtn.TextAlignLocked = false;
            this.editTextBtn.TextColorKey = "Form.SmallButtonLabel";
            this.editTextBtn.TextDatabaseKey = "Edit.ChangeText";
            this.editTextBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
            this.editTextBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.editTextBtn.TextMargin = 0;
            this.editTextBtn.TextOpacity = ((byte)(255));
            this.editTextBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editTextBtn.TextUseParentText = false;
            this.editTextBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.editTextBtn.UseVisualStyleBackColor = true;
            this.editTextBtn.Click += new System.EventHandler(this.imageButtonTextEdit_Click);
            // 
            // changeInputBtn
            // 
            this.changeInputBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.changeInputBtn.Checked = false;
            this.changeInputBtn.DatabaseKey = "Common.ChangeLocation";
            this.changeInputBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
            this.changeInputBtn.Hilighted = false;
            this.changeInputBtn.IdentifierForControl = null;
            this.changeInputBtn.Location = new System.Drawing.Point(1506, 459);
            this.changeInputBtn.Name = "changeInputBtn";
            this.changeInputBtn.SecureLogging = false;
            this.changeInputBtn.Size = new System.Drawing.Size(186, 159);
            this.changeInputBtn.StaticContentControl = true;
            this.changeInputBtn.TabIndex = 114;
            this.changeInputBtn.Text = "changeLayoutBtn";
            this.changeInputBtn.TextAlignLocked = false;
            this.changeInputBtn.TextColorKey = "Form.SmallButtonLabel";
            this.changeInputBtn.TextDatabaseKey = "FormBorderComposition.ChangeInput";
            this.changeInputBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
            this.changeInputBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.changeInputBtn.TextMargin = 0;
            this.changeInputBtn.TextOpacity = ((byte)(255));
            this.changeInputBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeInputBtn.TextUseParentText = false;
            this.changeInputBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.changeInputBtn.UseVisualStyleBackColor = true;
            this.changeInputBtn.Click += new System.EventHandler(this.changeInputBtn_Click);
            // 
            // editPictureBtn
            // 
            this.editPictureBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.editPictureBtn.Checked = false;
            this.editPictureBtn.DatabaseKey = "Edit.EditPicture";
            this.editPictureBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
            this.editPictureBtn.Hilighted = false;
            this.editPictureBtn.IdentifierForControl = null;
            this.editPictureBtn.Location = new System.Drawing.Point(1716, 459);
            this.editPictureBtn.Name = "editPictureBtn";
            this.editPictureBtn.SecureLogging = false;
            this.editPictureBtn.Size = new System.Drawing.Size(186, 159);
            this.editPictureBtn.StaticContentControl = true;
            this.editPictureBtn.TabIndex = 115;
            this.editPictureBtn.Text = "editPictureBtn";
            this.editPictureBtn.TextAlignLocked = false;
            this.editPictureBtn.TextColorKey = "Form.SmallButtonLabel";
            this.editPictureBtn.TextDatabaseKey = "Edit.EditPicture";
            this.editPictureBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
            this.editPictureBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.editPictureBtn.TextMargin = 0;
            this.editPictureBtn.TextOpacity = ((byte)(255));
            this.editPictureBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editPictureBtn.TextUseParentText = false;
            this.editPictureBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.editPictureBtn.UseVisualStyleBackColor = true;
            this.editPictureBtn.Click += new System.EventHandler(this.editPictureBtn_Click);
            // 
            // imageButtonTextEdit
            // 
            this.imageButtonTextEdit.DatabaseKey = "FormMyGreetingsComposition.EditText";
            this.imageButtonTextEdit.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.imageButtonTextEdit.Hilighted = false;
            this.imageButtonTextEdit.IdentifierForControl = null;
            this.imageButtonTextEdit.Location = new System.Drawing.Point(1147, 459);
            this.imageButtonTextEdit.Name = "imageButtonTextEdit";
            this.imageButtonTextEdit.SecureLogging = false;
            this.imageButtonTextEdit.Size = new System.Drawing.Size(70, 44);
            this.imageButtonTextEdit.StaticContentControl = true;
            this.imageButtonTextEdit.TabIndex = 121;
            this.imageButtonTextEdit.Text = "imageButton1";
            this.imageButtonTextEdit.TextAlignLocked = false;
            this.imageButtonTextEdit.TextColorKey = null;
            this.imageButtonTextEdit.TextDatabaseKey = null;
            this.imageButtonTextEdit.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.imageButtonTextEdit.TextMargin = 0;
            this.imageButtonTextEdit.TextOpacity = ((byte)(255));
            this.imageButtonTextEdit.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonTextEdit.TextUseParentText = false;
            this.imageButtonTextEdit.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonTextEdit.UseVisualStyleBackColor = true;
            this.imageButtonTextEdit.Visible = false;
            this.imageButtonTextEdit.Click += new System.EventHandler(this.imageButtonTextEdit_Click);
            // 
            // nextImageHoleBtn
            // 
            this.nextImageHoleBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.nextImageHoleBtn.Checked = false;
            this.nextImageHoleBtn.DatabaseKey = "CCovCompostion.NextImageNode";
            this.nextImageHoleBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
            this.nextImageHoleBtn.Hilighted = false;
            this.nextImageHoleBtn.IdentifierForControl = null;
            this.nextImageHoleBtn.Location = new System.Drawing.Point(1222, 647);
            this.nextImageHoleBtn.Name = "nextImageHoleBtn";
            this.nextImageHoleBtn.SecureLogging = false;
            this.nextImageHoleBtn.Size = new System.Drawing.Size(191, 158);
            this.nextImageHoleBtn.StaticContentControl = true;
            this.nextImageHoleBtn.TabIndex = 122;
            this.nextImageHoleBtn.Text = "nextTextAreaBtn";
            this.nextImageHoleBtn.TextAlignLocked = false;
            this.nextImageHoleBtn.TextColorKey = "Form.SmallButtonLabel";
            this.nextImageHoleBtn.TextDatabaseKey = "Common.NextImageHole";
            this.nextImageHoleBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
            this.nextImageHoleBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.nextImageHoleBtn.TextMargin = 0;
            this.nextImageHoleBtn.TextOpacity = ((byte)(255));
            this.nextImageHoleBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextImageHoleBtn.TextUseParentText = false;
            this.nextImageHoleBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextImageHoleBtn.UseVisualStyleBackColor = true;
            this.nextImageHoleBtn.Click += new System.EventHandler(this.nextImageHoleBtn_Click);
            // 
            // BackCoverRadioBtn
            // 
            this.BackCoverRadioBtn.Checked = false;
            this.BackCoverRadioBtn.DatabaseKey = "CCovCompostion.Radio.BackCover";
            this.BackCoverRadioBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.BackCoverRadioBtn.Hilighted = false;
            this.BackCoverRadioBtn.IdentifierForControl = null;
            this.BackCoverRadioBtn.Location = new System.Drawing.Point(1276, 338);
            this.BackCoverRadioBtn.Name = "BackCoverRadioBtn";
            this.BackCoverRadioBtn.SecureLogging = false;
            this.BackCoverRadioBtn.Size = new System.Drawing.Size(100, 100);
            this.BackCoverRadioBtn.StaticContentControl = true;
            this.BackCoverRadioBtn.TabIndex = 126;
            this.BackCoverRadioBtn.Text = null;
            this.BackCoverRadioBtn.TextAlignLocked = false;
            this.BackCoverRadioBtn.TextColorKey = null;
            this.BackCoverRadioBtn.TextDatabaseKey = null;
            this.BackCoverRadioBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.BackCoverRadioBtn.TextMargin = 0;
            this.BackCoverRadioBtn.TextOpacity = ((byte)(255));
            this.BackCoverRadioBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.BackCoverRadioBtn.TextUseParentText = false;
            this.BackCoverRadioBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.BackCoverRadioBtn.Click += new System.EventHandler(this.BackCoverRadioBtn_Click);
            // 
            // FrontCoverRadioBtn
            // 
            this.FrontCoverRadioBtn.Checked = false;
            this.FrontCoverRadioBtn.DatabaseKey = "CCovCompostion.Radio.FrontCover";
            this.FrontCoverRadioBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.FrontCoverRadioBtn.Hilighted = false;
            this.FrontCoverRadioBtn.IdentifierForControl = null;
            this.FrontCoverRadioBtn.Location = new System.Drawing.Point(1276, 167);
            this.FrontCoverRadioBtn.Name = "FrontCoverRadioBtn";
            this.FrontCoverRadioBtn.SecureLogging = false;
            this.FrontCoverRadioBtn.Size = new System.Drawing.Size(100, 100);
            this.FrontCoverRadioBtn.StaticContentControl = true;
            this.FrontCoverRadioBtn.TabIndex = 125;
            this.FrontCoverRadioBtn.Text = null;
            this.FrontCoverRadioBtn.TextAlignLocked = false;
            this.FrontCoverRadioBtn.TextColorKey = null;
            this.FrontCoverRadioBtn.TextDatabaseKey = null;
            this.FrontCoverRadioBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.FrontCoverRadioBtn.TextMargin = 0;
            this.FrontCoverRadioBtn.TextOpacity = ((byte)(255));
            this.FrontCoverRadioBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.FrontCoverRadioBtn.TextUseParentText = false;
            this.FrontCoverRadioBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.FrontCoverRadioBtn.Click += new System.EventHandler(this.FrontCoverRadioBtn_Click);
            // 
            // FrontCoverLabel
            // 
            this.FrontCoverLabel.DatabaseKey = "CCovComposition.FrontCover";
            this.FrontCoverLabel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FrontCoverLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
            this.FrontCoverLabel.ForeColor = System.Drawing.Color.White;
            this.FrontCoverLabel.IdentifierForControl = null;
            this.FrontCoverLabel.Location = new System.Drawing.Point(1221, 249);
            this.FrontCoverLabel.Name = "FrontCoverLabel";
            this.FrontCoverLabel.Size = new System.Drawing.Size(210, 50);
            this.FrontCoverLabel.StaticContentControl = true;
            this.FrontCoverLabel.TabIndex = 127;
            this.FrontCoverLabel.Text = "navPathLabel";
            this.FrontCoverLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.FrontCoverLabel.TextAlignLocked = false;
            this.FrontCoverLabel.TextColorKey = "Form.SmallButtonLabel";
            this.FrontCoverLabel.TextDatabaseKey = "CCovComposition.FrontCover";
            this.FrontCoverLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
            this.FrontCoverLabel.TextMargin = 0;
            this.FrontCoverLabel.TextOpacity = ((byte)(255));
            this.FrontCoverLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.FrontCoverLabel.TextUseParentText = true;
            this.FrontCoverLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "CCovComposition.BackCover";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(1221, 422);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(210, 50);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 128;
            this.transparentLabel1.Text = "navPathLabel";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = "Form.SmallButtonLabel";
            this.transparentLabel1.TextDatabaseKey = "CCovComposition.BackCover";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryText;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = ((byte)(255));
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormCCovCompositionXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.FrontCoverLabel);
            this.Controls.Add(this.BackCoverRadioBtn);
            this.Controls.Add(this.FrontCoverRadioBtn);
            this.Controls.Add(this.nextImageHoleBtn);
            this.Controls.Add(this.imageButtonTextEdit);
            this.Controls.Add(this.editPictureBtn);
            this.Controls.Add(this.changeInputBtn);
            this.Controls.Add(this.editTextBtn);
            this.Controls.Add(this.rotateBtn);
            this.Controls.Add(this.bookNameSize);
            this.Controls.Add(this.smoothScrollBox1);
            this.Controls.Add(this.pagePreviewComposition);
            this.MessageTextKey = "FormCCovComposition.Message";
            this.Name = "FormCCovCompositionXL";
            this.ScreenTitleTextKey = "CCovComposition.FrontAndBack.Instructions";
            this.ShowInTaskbar = false;
            this.Text = "FormCCovComposition";
            this.Controls.SetChildIndex(this.pagePreviewComposition, 0);
            this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
            this.Controls.SetChildIndex(this.bookNameSize, 0);
            this.Controls.SetChildIndex(this.rotateBtn, 0);
            this.Controls.SetChildIndex(this.editTextBtn, 0);
            this.Controls.SetChildIndex(this.changeInputBtn, 0);
            this.Controls.SetChildIndex(this.editPictureBtn, 0);
            this.Controls.SetChildIndex(this.imageButtonTextEdit, 0);
            this.Controls.SetChildIndex(this.nextImageHoleBtn, 0);
            this.Controls.SetChildIndex(this.FrontCoverRadioBtn, 0);
            this.Controls.SetChildIndex(this.BackCoverRadioBtn, 0);
            this.Controls.SetChildIndex(this.FrontCoverLabel, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Event fires when any layer gets changed.
        /// </summary>
        /// <param name="layerIndex">The layer index of the layer affected.</param>
        /// <param name="tag">The tag object that is attached with the layer affected, if any.</param>
        /// <param name="whatChanged">What layer operation happened.</param>
        /// <param name="val1">A generic double that is messaged per the whatChanged parameter</param>
        /// <param name="val2">A generic double that is messaged per the whatChanged parameter</param>
        void pagePreviewComposition_LayerChanged(int layerIndex, object tag, ImaCompEditor.LayerChangeMode whatChanged, double val1, double val2)
        {
            // Only ILayeredObject tags replace the last-selected layer. An event for a layer with
            // any other tag acts on the layer object recorded earlier.
            if (tag is ILayeredObject)
            {
                LayeredObjectLastSelected = (IEditableLayer)tag;
            }

            switch (whatChanged)
            {
                case ImaCompEditor.LayerChangeMode.LayerSelected:
                    // Records the index for the zoom actions. A text layer also becomes the
                    // controller's active text layer and disables rotate and edit picture, while a
                    // picture layer enables them again.
                    _currentSelectedImageLayer = layerIndex;
                    if (tag is LayeredText)
                    {
                        MyController.ActiveTextLayer = layerIndex;
                        this.rotateBtn.Enabled = false;
                        this.editPictureBtn.Enabled = false;
                    }
                    else
                    {
                        this.rotateBtn.Enabled = true;
                        this.editPictureBtn.Enabled = true;

                        // Make sure that the text edit button is not visible now, the selected layer is an image layer
                        this.imageButtonTextEdit.Hide();
                    }
                    // UpdateControls shows and places the text edit button for a text layer, or
                    // sets the edit picture button for the background image.
                    UpdateControls(whatChanged);
                    break;


                case ImaCompEditor.LayerChangeMode.LayerLocation:

                    // In this mode val1 and val2 carry the layer's new X and Y location. They are
                    // copied onto the last selected layer object before the text button is moved
                    // to follow it.
                    LayeredObjectLastSelected.XLocation = val1;
                    LayeredObjectLastSelected.YLocation = val2;
                    UpdateControls(whatChanged);

                    break;

                case ImaCompEditor.LayerChangeMode.LayerRotation:
                case ImaCompEditor.LayerChangeMode.LayerScale:
                    // For rotation and scale, the editor's layer ROI is copied into the layer
                    // object, and an open edit panel refreshes its buttons to match.
                    LayeredObjectLastSelected.Roi = new Roi(pagePreviewComposition.GetLayerRoi(layerIndex)); 

                    if (_editpanel != null)
                    {
                        _editpanel.UpdateButtons();
                    }
                    break;


                case ImaCompEditor.LayerChangeMode.LayerContentScale:
                case ImaCompEditor.LayerChangeMode.LayerContentPan:
                    //set image ROI here.
                    if (!_holeSelectionInProcess)
                    {
                        // Applies the editor's content ROI as the crop of the active picture. The
                        // editor is asked for the layer's selected content hole first, and that
                        // hole is passed by ref to GetLayerContentRoi.
                        IPhotoBookPage pbPage = this.MyController.GetMyPhotoBookPage();
                        if (pbPage != null)
                        {
                            int hole = 0;
                            hole = pagePreviewComposition.GetLayerSelectedContentHole(layerIndex);
                            Roi newRoiAsReceived = new Roi(pagePreviewComposition.GetLayerContentRoi(layerIndex, ref hole));
                            // A rectangle that is zero in all four values is taken as a failed
                            // read. It is logged, and the picture keeps its previous crop.
                            if (newRoiAsReceived.XLoc == 0 && newRoiAsReceived.YLoc == 0 && newRoiAsReceived.Height == 0 && newRoiAsReceived.Width == 0)
                            {
                                _logger.LogErr("Error in pagePreviewComposition_LayerChanged: GetLayerContentRoi() returned all RegionOfInterest of 0,0,0,0"); 
                            }
                            else
                            {
                                this.MyController.CropActivePicture(newRoiAsReceived);

                                if (_editpanel != null)
                                {
                                    _editpanel.UpdateButtons();
                                }
                            }
                        }
                    }
                    break;

                case ImaCompEditor.LayerChangeMode.LayerHoleSelected:
                    // Starts a hole switch. The flag stops crops, Update paints any pending
                    // changes before visual sync is suspended, and the editor stays disabled until
                    // DoPreviewPageReady enables it again, so the old content cannot be edited
                    // while the new one loads.
                    _holeSelectionInProcess = true;
                    pagePreviewComposition.Update();
                    pagePreviewComposition.SuspendVisualSynchronization();                    
                    pagePreviewComposition.Enabled = false;
                    imageButtonTextEdit.Hide();
                    // In this mode val1 carries the index of the newly selected hole.
                    this.MyController.ActiveImageHole = (int)val1;
                    // The preview request runs on a thread-pool thread (see GetPreviewPage), so
                    // this handler returns at once. The result comes back through
                    // PreviewPageReady.
                    System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(GetPreviewPage));
                    if (_editpanel != null)
                    {
                        _editpanel.UpdateButtons();
                    }
                    break;

                // Crop rotation and skew need no handling here, but like every other mode they
                // still reach the write-back below.
                case ImaCompEditor.LayerChangeMode.LayerCropRotation:
                    break;
                case ImaCompEditor.LayerChangeMode.LayerCropSkew:
                    break;

            }

            // freeze the current parameters of each layer.
            bool lockTaken = false;
            // After every change, including the modes that do nothing above, the current
            // LayeredComposite is written into the page through a long edit. Monitor.Enter with
            // lockTaken makes sure the finally block calls Exit only if the lock was actually
            // taken.
            try
            {
                Monitor.Enter(_renderLock, ref lockTaken);
                IPhotoBookPage pbPage = this.MyController.GetMyPhotoBookPage();
                IEditImage pbPageLongEdit = pbPage;
                // BeginEdit returns the page's layered-composite helper, the helper receives this
                // form's composite, and EndEdit(true) closes the edit.
                LayeredCompositeHelper helper = pbPageLongEdit.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
                helper.LayeredComposite = LayeredComposite;
                pbPageLongEdit.EndEdit(true);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_renderLock);
                }
            
            }

             
        }

        private void pagePreviewComposition_MouseDown(object sender, MouseEventArgs e)
        {

        }

        private void pagePreviewComposition_MouseUp(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// Runs on a thread-pool thread. After the pause it asks the controller for the preview of
        /// the current page, and MyController_PreviewPageReady moves any PreviewPageReady raised
        /// from this thread back to the UI thread.
        /// </summary>
        private void GetPreviewPage(object a)
        {
            // Give a little time for the SwitcherGrid control to update our dummy image 
            // with the placeholder image, before we update the preview page
            System.Threading.Thread.Sleep(500);
            MyController.GetPreviewPage(MyController.CurrentPreviewPage);
        
        }

        /// <summary>
        /// Modal two-button confirmation. It returns true only when the first button (index 0) is
        /// pressed; any other button keeps the user on the form.
        /// </summary>
        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBoxXL box = new KioskMessageBoxXL();
            box.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            box.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
            box.AutoDismissButtonIndex = 0;
            box.AutoDismissSeconds = 0;
            box.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            box.BackgroundDatabaseKey = "Dialog.Background.Alert";
            box.Owner = this;
            box.ShowDialog();

            // The pressed index is read before the box is disposed.
            int rtn = box.ButtonPressed;
            box.Dispose();
            box = null;
            return rtn == 0;
        }

        /// <summary>
        /// Proceeds to the next view, unless a hole on the covers has not been filled yet.
        /// </summary>
        public override void HandleAction()
        {
            // An inactive form ignores the action.
            if (!FormActive)
            {
                return;
            }
            
            // check to see if there are empty holes that did not get filled.
            if (MyController.FoundEmptyHolesOnCoverPages())
            {
                // While the controller reports empty cover holes, navigation is blocked: the user
                // sees a one-button alert and stays on this form.
                KioskMessageBoxXL nextTap = new KioskMessageBoxXL();
                nextTap.BackgroundDatabaseKey = "Dialog.Background.Alert";

                nextTap.MessageDatabaseKey = "FormCCovComposition.NeedImage";

                nextTap.ButtonDatabaseKeys = "Dialog.Button.OK";
                nextTap.LabelDatabaseKeys = "Common.OK";
                
                nextTap.ShowDialog();
                nextTap.Dispose();
                nextTap = null;
                return;

            } 

            // continue with the HandleAction()
            MyController.HandleAction();           
        }

        /// <summary>
        /// Requests control's view show its previous form
        /// </summary>
        public override void HandlePrevious()
        {
            // Going back needs confirmation. Only after a yes are the media checks stopped, the
            // edit panel hidden (not disposed) and the controller told to go back.
            if (FormActive)
            {
                if (ShowDiscardChangesWarning())
                {
                    this.StopCheckingForMediaGone();

                    if (_editpanel != null)
                    {
                        _editpanel.Hide();
                    }

                    MyController.HandlePrevious();
                }
            }
        }

        /// <summary>
        /// Verify that the user wants to exit this edit workflow.
        /// </summary>
        /// <returns>Returns true if the user wants to reset</returns>
        protected override bool VerifyStartOver()
        {
            bool rtn = false;

            // An inactive form never starts over.
            if (!FormActive)
            {
                return false;
            }


            // A forced start-over skips the prompt. Otherwise the base class asks the user, and
            // the edit panel is hidden only when the answer is yes.
            if (ForceStartOver)
            {
                return true;
            }
            else
            {
                rtn = base.VerifyStartOver();
                if (rtn)
                {
                    if (_editpanel != null)
                    {
                        _editpanel.Hide();
                    }
                }
            }
            return rtn;
        }

        public override void HandleTimeout()
        {
            // Adds nothing to the base class handling.
            base.HandleTimeout();
        }

        /// <summary>
        /// Records the dimensions of the current page and the resulting maximum scale.
        /// </summary>
        void FindProductDimensions()
        {
            try
            {
                // The longer side goes into width and the shorter into height, whatever the
                // orientation; equal sides take the else branch. The ratio given to Math.Max is
                // the shorter side over the longer, which is at most 1 for positive sides, so for
                // example a page 12 wide and 8 high gives width 12, height 8 and a maxScale of 1.
                if (this.MyController.GetMyPhotoBookPage().Width > this.MyController.GetMyPhotoBookPage().Height)
                {
                    this.maxScale = Math.Max(1, this.MyController.GetMyPhotoBookPage().Height / this.MyController.GetMyPhotoBookPage().Width);
                    this.width = this.MyController.GetMyPhotoBookPage().Width;
                    this.height = this.MyController.GetMyPhotoBookPage().Height;
                }
                else
                {
                    this.maxScale = Math.Max(1, this.MyController.GetMyPhotoBookPage().Width / this.MyController.GetMyPhotoBookPage().Height);
                    this.width = this.MyController.GetMyPhotoBookPage().Height;
                    this.height = this.MyController.GetMyPhotoBookPage().Width;
                }
            }

            catch (Exception ex)
            {
                // Any failure, such as a null page, is logged and leaves the previous values in
                // place.
                _logger.LogErr("Error setting max scale of imaCompositionEditor {0}", ex.ToString());
            }
        }

        /// <summary>
        /// Pixel limit passed for both sides when the border image around a filled hole is
        /// requested.
        /// </summary>
        private int _renderMaxSize = 800;

        /// <summary>
        /// Renders the selected image in imaCompositionEditor, and places a border appropriately if the product supports it
        /// </summary>
        private void MyController_PreviewPageReady(int pageIndex, Image page)
        {
            // The controller can raise this event off the UI thread, because GetPreviewPage is
            // queued to the thread pool. In that case the work is posted with BeginInvoke, or
            // dropped if the form is not the active form. On the UI thread it runs directly.
            if (InvokeRequired)
            {
                if (!IsActiveForm)
                {
                    return;
                }
                FormCCovComposition.PreviewPageReadyHandler hostedMethod =
                    new FormCCovComposition.PreviewPageReadyHandler(DoPreviewPageReady);
                object[] args = new object[] { pageIndex, page };
                this.BeginInvoke(hostedMethod, args);
            }
            else 
            {
                this.DoPreviewPageReady(pageIndex, page);
            }

        }


        private void DoPreviewPageReady(int pageIndex, Image img)
        {
            try
            {

                // A hole switch disables the editor, and only the matching-page branch below
                // enables it again.
                if (!this.FormActive)
                {
                    return;
                }

                // Results for a page other than the current preview page skip the rebuild, but
                // addingPicture is still cleared and the buttons are refreshed after it.
                if (pageIndex == this.MyController.CurrentPreviewPage)
                {
                    this.FindProductDimensions();
                    bool lockTaken = false;

                    try
                    {
                        Monitor.Enter(_renderLock, ref lockTaken);

                        //Turn off the rendering
                        pagePreviewComposition.Tag = pageIndex;
                        // The editor's Tag records which page it shows. Visual sync stays
                        // suspended until all layers are rebuilt.
                        this.pagePreviewComposition.SuspendVisualSynchronization();

                        // Change the preview to the product size
                        if (img == null)
                        {
                            // Without an image from the controller, one is fetched at the editor's
                            // own size, which InitializeComponent sets to 792 by 612.
                            img = this.MyController.GetImage((uint)this.pagePreviewComposition.Width, (uint)this.pagePreviewComposition.Height);
                        }

                        if (System.IO.File.Exists(@"C:\temp\CCovPreview_img.png"))
                        {
                            img.Save(@"C:\temp\CCovPreview_img.png");
                        }

                        Image holeImageToDisplay = null;
                        Image borderImage = null;
                        // When the page has holes, an empty active hole gets the whole page image
                        // as its border and a blank 10 by 10 bitmap as content. A filled hole gets
                        // a border rendered around that hole, capped at _renderMaxSize pixels, and
                        // the picture placed in that hole. With no holes, both images stay null.
                        if (this.MyController.GetMyPhotoBookPage().Holes.Count > 0)
                        {
                            if (this.MyController.ActiveImageHoleEmpty)
                            {
                                borderImage = img;
                                holeImageToDisplay = new Bitmap(10, 10);
                            }
                            else
                            {

                                

                                borderImage = this.MyController.GetMyPhotoBookPage().GetPreviewImageWithHole((uint)_renderMaxSize, (uint)_renderMaxSize, this.MyController.ActiveImageHole);

                                if (System.IO.File.Exists(@"C:\temp\CCovPreview_borderImage.png"))
                                {
                                    borderImage.Save(@"C:\temp\CCovPreview_borderImage.png");
                                }

                                // A null border stops the rebuild. The outer catch logs it, and
                                // the inner finally has already released the lock.
                                if (borderImage == null)
                                {
                                    throw new Exception("productInfo.GetBorderImage returned a null image.  ");
                                }

                                int controlWidth = this.pagePreviewComposition.Width;
                                int controlHeight = this.pagePreviewComposition.Height;
                                holeImageToDisplay = this.MyController.GetImageInActiveHole();
                                if (System.IO.File.Exists(@"C:\temp\CCovPreview_holeContentImage.png"))
                                {
                                        holeImageToDisplay.Save(@"C:\temp\CCovPreview_holeContentImage.png");
                                }

                            }

                          }

                        #region MyCode
                        // An empty editor, as on first load or after a cover switch or
                        // LeavingForm, is built from scratch. The composite is fetched, and layer
                        // 0 is added as the border with every hole's rectangle and rotation angle,
                        // the composite's background, and the active hole's content and ROI. If no
                        // composite comes back, no layer is added and the hole-selection flag
                        // stays set.
                        if (this.pagePreviewComposition.LayerCount == 0)
                        {

                            //grab layeredComposite
                            LayeredComposite = this.MyController.GetPageLayeredCompositeObjectForCurrentPage();


                                if (LayeredComposite != null)
                                {
                                    this.pagePreviewComposition.AddBorderLayer(
                                                borderImage,
                                                this.MyController.CurrentPageHoleRectangles,
                                                this.MyController.CurrentPageHoleRotationAngles,
                                                LayeredComposite.Background,
                                                0,
                                                holeImageToDisplay,
                                                this.MyController.ActiveImageROI);
                                    // Selecting the active hole on layer 0 keeps the editor's hole
                                    // in step with the controller's ActiveImageHole.
                                    this.pagePreviewComposition.SelectLayerContentHole(0, this.MyController.ActiveImageHole);
                                    _holeSelectionInProcess = false;
                                }
                        }
                        else
                            {
                                // When layers already exist, only layer 0's border, content and
                                // ROI are replaced, and the composite fetched earlier is kept.
                                this.pagePreviewComposition.SetLayerImageAndContent(
                                    0,
                                    borderImage, 
                                    holeImageToDisplay, 
                                    this.MyController.ActiveImageROI);
                                _holeSelectionInProcess = false;
                            }
                        #endregion MyCode



                            // The loop runs from the top index down, so removing a layer never
                            // shifts an index it has yet to visit. The text layers are added again
                            // below from the composite.
                            int count = this.pagePreviewComposition.LayerCount;
                            // Remove the text layers, but keep the border layer at index 0.
                            for (int i = count - 1; i > 0; i--)
                            {
                                object tag = this.pagePreviewComposition.GetLayerTag(i);
                                if (tag is LayeredText)
                                {
                                    this.pagePreviewComposition.RemoveLayer(i, true, false);
                                }
                            }



                            if (this.LayeredComposite!=null)
                            {
                                // Every layered object is treated as text: its ClientObj is cast
                                // to TextNodeContainer.
                                for (int i = 0; i < this.LayeredComposite.LayeredObjectCount; i++)
                                {
                                    ILayeredObject lo = this.LayeredComposite.GetLayeredObject(i);

                                    // An object that holds only sample text gets its suggested
                                    // text turned on before rendering, so the editor shows the
                                    // suggestion.
                                    bool sampleText = ((TextNodeContainer)lo.ClientObj).textAttributes.SuggestedTextIsSampleTextOnly;
                                    if (sampleText)
                                    {
                                        ((ILayeredText)lo).EnableSuggestedText = true;
                                    }



                                    // Rendered at the editor's long-side size. A null image means
                                    // the object gets no layer and is only logged.
                                    Image imgText = lo.GetImageForEditor(this.pagePreviewComposition.LongSideSize);
                                    if (imgText != null)
                                    {

                                        int textIndex = this.pagePreviewComposition.AddLayer(imgText, lo);

                                        // now that we have an index for the text, we should also set the properties and locations.
                                        this.minScale = 0.1;

                                        // Each text layer is kept inside the controller's
                                        // containment ROI, scales uniformly up to that ROI's
                                        // width, can be moved and resized but not rotated, and
                                        // shows a dotted gray and white outline. Location limit
                                        // mode is set to unconstrained, so the contain ROI is the
                                        // bound set here.
                                        RectangleF contain = this.MyController.LocationLimitModeROI;
                                        this.pagePreviewComposition.SetLayerContainRoi(textIndex, contain);

                                        this.pagePreviewComposition.SetLayerLocationLimitMode(textIndex, RetailPlatform.Gui.WinForm.ImaCompositionEditor.LocationLimitMode.Unconstrained);
                                        this.pagePreviewComposition.SetLayerScaleApplicationMode(textIndex, ScaleApplicationMode.UniformScale);
                                        this.maxScale = contain.Width;
                                        this.pagePreviewComposition.SetLayerMaxScale(textIndex, this.maxScale);

                                        this.pagePreviewComposition.SetLayerProperties(textIndex,
                                            Movability.Movable, Sizeability.MovableHeightWidth,
                                            Rotatability.FixedRotation, Selectability.Selectable);

                                        this.pagePreviewComposition.EnableLayerBoundsHighlight(textIndex, Color.FromArgb(255, Color.Gray), Color.FromArgb(128, Color.White), System.Drawing.Drawing2D.DashStyle.Dot, 2f, 2f);
                                    }
                                    else
                                    {
                                        this._logger.LogErr("Could not add ILayeredObject for Text! Could not render image for text layer.");
                                    }
                                }
                            }
                                

                            

                            // The rebuild is done: the editor is enabled again (undoing a hole
                            // switch's disable), synchronized, and left with the border layer
                            // selected.
                            this.pagePreviewComposition.Enabled = true;
                            this.pagePreviewComposition.ResumeVisualSynchronization();

                            int layercount = this.pagePreviewComposition.LayerCount;
                            this.pagePreviewComposition.SelectedLayerIndex = 0;

                            if (!this.pagePreviewComposition.Visible)
                            {
                                this.pagePreviewComposition.Show();
                            }
                        
                    }
                    finally
                    {
                        if (lockTaken)
                        {
                            Monitor.Exit(_renderLock);
                        }
                    }
                }

                // Clearing addingPicture ends the block set when a picture was applied.
                // SetupButtons then matches the buttons to the controller's selection and hole
                // state.
                this.addingPicture = false;
                this.SetupButtons();
                // If the selected layer's tag is the background image, the text edit button is
                // hidden.
                IEditableLayer pageTag = (IEditableLayer)this.pagePreviewComposition.GetLayerTag(this.pagePreviewComposition.SelectedLayerIndex);
                if (pageTag is ILayeredBackgroundImage)
                {
                    this.imageButtonTextEdit.Hide();
                }
            }
            catch (Exception e)
            {
                // On any error the text edit button is hidden and the exception logged. The lock,
                // if taken, has already been released by the inner finally.
                this.imageButtonTextEdit.Hide();
                this._logger.LogErr("DoPreviewPageReady(): Error updating ImaCompositionEditor!  " + e.ToString());
            }

        }
        /// <summary>
        /// Sets the title of the form to the current PB page nameSize
        /// </summary>
        protected void setNameSizeLabel()
        {
            // The book name is turned into a metric or English text key, and the localized string
            // for that key becomes the label.
            string key = _media.GetMetricOrEnglishKey(this.MyController.PhotoBookName);
            this.bookNameSize.Text = _media.GetTextString(key);
        }

        /// <summary>
        /// Executes when this view appears.
        /// </summary>
        public override void KioskViewActivated()
        {
            // Clear out the last selected layer, so the text edit control is not visible
            LayeredObjectLastSelected = null;
            // Drops the layer selection and composite from the previous visit. The composite is
            // fetched again when the editor has no layers.
            LayeredComposite = null;

            // FormActive must be true before anything below runs, because nearly every handler
            // returns early while it is false.
            this.FormActive = true;
            this.ForceStartOver = false;
            imageButtonTextEdit.Hide();

            // ensure that the last-recorded preview size matches our current control size
            this.MyController.EnteringForm();
            // The controller records the editor's pixel size, so previews it renders fit the
            // control.
            this.MyController.PreviewSize = new Size(this.pagePreviewComposition.Width, this.pagePreviewComposition.Height);
            // The please-wait box is reused with a generic message while the form is prepared.
            // hidePleaseWait at the end also enables the form again.
            this.pleaseWaitBox.MessageDatabaseKey = "Dialog.PleaseWait";
            // Turn on the Please Wait sign
            this.showPleaseWait();
            string[] args = new string[] { "" };

            this.AudioKey = "FormCCovComposition.Instructions";
            this.MessageText = RetailPlatform.Media.MediaSupport.Instance.GetTextStringSubst("FormCCovComposition.Message", args);
            this.MessageTextKey = "";
            this.Interval = 3000;

            
            StartCheckingForMediaGone();



            // With no thumbnail chosen yet, the preview handler is attached, after being removed
            // first so it is never attached twice. When a thumbnail is already chosen, the
            // editor's visual sync is suspended instead.
            if (MyController.imageSelectedIndex == -1)
            {
                MyController.PreviewPageReady -= new FormCCovComposition.PreviewPageReadyHandler(this.MyController_PreviewPageReady);
                MyController.PreviewPageReady += new FormCCovComposition.PreviewPageReadyHandler(this.MyController_PreviewPageReady);
            }
            else
            {
                this.pagePreviewComposition.SuspendVisualSynchronization();
            }



            this.SetupThumbnails();

            this.SetupButtons();

            // Both remembered holes restart at 0. SetupCoverRadioButtons then stores the
            // controller's current hole for the side that is not shown.
            this._frontActiveHole = 0;
            this._backActiveHole = 0;

            // setup the cover radio buttons and get the initial set of holes and contents for the front cover
            SetupCoverRadioButtons(MyController.CurrentPageType == PhotoBookPageType.HardCoverFrontCover);

            // prep this form and the controller....
            MyController.PrepPhotobookCovers();
            this._changesMade = false;
            // set up a way to re-enable rendering at the end of this method.
            this.pagePreviewComposition.SuspendVisualSynchronization();

            // Unless the edit panel was closed, the last selected layer is selected again and an
            // existing panel is shown at its fixed position.
            if (!editPanelClosed)
            {
                this.pagePreviewComposition.SelectedLayerIndex = _currentSelectedImageLayer;
                // Open EditPanel
                if (_editpanel != null)
                {
                    _editpanel.Owner = this;
                    _editpanel.Location = new Point(1480, 89);
                    _editpanel.Show();
                }

            }

            setNameSizeLabel();
            
            
             
            // Clears any picture-action block left over from the previous visit.
            this.addingPicture = false;
            this.hidePleaseWait();


        }

        /// <summary>
        /// remove the image from the view.
        /// </summary>
        public virtual void KioskViewRemoved()
        {
            LeavingForm();
        }

        /// <summary>
        /// Removes the image from the display
        /// </summary>
        private void LeavingForm()
        {
            // Removing all layers makes the next DoPreviewPageReady rebuild the editor from the
            // composite. Setting FormActive to false makes the handlers ignore input from then on.
            this.pagePreviewComposition.RemoveAllLayers(true, false);
            this.FormActive = false;
            // Stop looking for media removal
            StopCheckingForMediaGone();
        }

        #region Please Wait

        /// <summary>
        /// Show the "please wait" sign
        /// </summary>
        protected void showPleaseWait()
        {
            // Does nothing when the box was never created by InitPleaseWait.
            if (this.pleaseWaitBox != null)
            {
                this.pleaseWaitBox.BringToFront();
                this.pleaseWaitBox.Visible = true;
                this.pleaseWaitBox.Update();
            }

        }

        /// <summary>
        /// Instantiates the please wait box and shows it
        /// </summary>
        protected void InitPleaseWait()
        {
            this.pleaseWaitBox = new KioskMessageBoxXL();
            this.pleaseWaitBox.TextColor = Color.White;
            this.pleaseWaitBox.MessageDatabaseKey = "PleaseWaitPhotobook";
            this.pleaseWaitBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            this.pleaseWaitBox.StartPosition = FormStartPosition.CenterScreen;
            this.pleaseWaitBox.SendToBack();
            this.pleaseWaitBox.Visible = false;
            this.pleaseWaitBox.Owner = this;
            // Manual replaces the CenterScreen set above, so the location computed next is the one
            // used.
            this.pleaseWaitBox.StartPosition = FormStartPosition.Manual;
            // Centres the box on the form. For example, a 1920 by 1080 form at (0,0) with a 600 by
            // 300 box places the box at (660, 390).
            this.pleaseWaitBox.Location = new Point(
                this.Location.X + (this.Width - this.pleaseWaitBox.Width) / 2, this.Location.Y + (this.Height - this.pleaseWaitBox.Height) / 2);
            // Show and Update display the box immediately, after the Visible = false above.
            this.pleaseWaitBox.Show();
            this.pleaseWaitBox.Update();
        }

        /// <summary>
        /// Hide the "please wait" sign
        /// </summary>
        protected void hidePleaseWait()
        {
            if (this.pleaseWaitBox != null)
            {
                this.pleaseWaitBox.SendToBack();
                this.pleaseWaitBox.Visible = false;
                // Hiding the box also enables the form, so a form disabled while waiting accepts
                // input again.
                this.Enabled = true;
            }

        }

        #endregion Please Wait

        #region IProvideScrollingControls Methods

        //graphic to use for the action when it's visible
        public bool ActionVisible
        {
            // The navigation action button is always visible and always uses fixed graphic and
            // text keys.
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
        public string ActionTextKey
        {
            get
            {
                return "Common.Continue";
            }
        }

        /// <summary>
        /// called when the smoothScrollBox is done with the control.
        /// Note: we won't be re-using these controls.
        /// </summary>
        /// <param name="control"></param>
        /// <param name="controlnum"></param>
        public void DoneWithControl(Control control, int controlnum)
        {
            // Cells are not reused. The disposed cell's slot in _TNScrollImageCells still holds
            // its reference.
            control.Dispose();
        } // end DoneWithControl
        /// <summary>
        /// Builds one thumbnail cell for a scroller row. The row number is stored three times: in
        /// CellIndex, in Tag (read by drag and drop), and in the visible one-based label that the
        /// touch handler parses back. For example, row 4 shows "5", which parses back to 4.
        /// </summary>
        public Control GetControl(int controlnum)
        {
            TNCollageCellXL rtnTNScrollImage = new TNCollageCellXL();
            rtnTNScrollImage.CellIndex = controlnum;
            rtnTNScrollImage.EditsButtonVisible = false;
            rtnTNScrollImage.Expanded = false;

            rtnTNScrollImage.AlternateProductText = String.Format("{0}", controlnum + 1);
            rtnTNScrollImage.UseAlternateProductText = true;
            rtnTNScrollImage.ShowProductLabel = true;

            // A touch selects the picture at once, and MouseIsDown starts a drag.
            rtnTNScrollImage.ImageCellTouched += new EventHandler(this._TNScrollImageCell_ImageCellTouched);
            rtnTNScrollImage.MouseIsDown += new EventHandler(this._TNScrollImageCell_MouseDown);

            rtnTNScrollImage.Tag = controlnum;
            rtnTNScrollImage.ImageID = "";

            rtnTNScrollImage.Name = String.Format("imageCell{0}", controlnum);

            if (rtnTNScrollImage != null)
            {
                ((IBatchSelectionImageCell4)rtnTNScrollImage).Title = "";
            }
            else
            {
                rtnTNScrollImage.Filename = "";
            }

            rtnTNScrollImage.MaximumQuantity = -1;

            rtnTNScrollImage.ProductInfo = "";
            rtnTNScrollImage.Quantity = 0;
            // Starts out selectable; ImageReady later sets Selectable from whether an image
            // actually arrived.
            rtnTNScrollImage.Selectable = true;
            rtnTNScrollImage.ToggleMode = true;
            rtnTNScrollImage.WarningVisible = false;

            // Written into the array allocated by SetupThumbnails, at the row's index.
            _TNScrollImageCells[controlnum] = rtnTNScrollImage;
            return rtnTNScrollImage;
    
        }

        private void _TNScrollImageCell_MouseDown(object sender, EventArgs e)
        {
            
            // Cells without a picture are not selectable and cannot be dragged.
            if (!((TNCollageCellXL)sender).Selectable)
            {
                return;
            }

            // No drag starts while a picture is still being applied.
            if (!this.addingPicture)
            {
                this._dragWindow = new DragWindow();
                this._dragWindow.Opacity = 0.5;
                this._dragWindow.Image = ((TNCollageCellXL)sender).Picture;

                // The drag window is centred on the cursor. For example, a cursor at (500, 900)
                // with a 148 by 148 picture puts the window's corner at (426, 826).
                Point mousePosition = new Point();
                GetCursorPos(ref mousePosition);
                this._dragWindow.Location = new Point(
                    mousePosition.X - (this._dragWindow.Image.Width / 2),
                    mousePosition.Y - (this._dragWindow.Image.Height / 2));
                // The starting location also serves as the drop position if the drag never reports
                // a new one.
                this._dropPosition = this._dragWindow.Location;

                // The cell's row index travels with the drag window and identifies the picture
                // when it is dropped.
                _dragWindow.Tag = ((Control)sender).Tag;

                this._dragWindow.TopMost = true;
                this._dragWindow.Show();
                this._dragWindow.Width = this._dragWindow.Image.Width;
                this._dragWindow.Height = this._dragWindow.Image.Height;
                this._dragWindow.BringToFront();

                // This form is passed as the IDragWindowTarget, whose Position and WasLetGo
                // members take the drag's position and its release.
                _dragWindow.StartDragging(this);
            }
        }

        /// <summary>
        /// Suspend visual syncing on controls with flicker potential
        /// and remove their layers
        /// </summary>
        public void suspendRendering()
        {
            // Also removes every layer, so after resumeRendering the editor shows nothing until a
            // preview rebuilds it.
            if (this.pagePreviewComposition != null)
            {
                //Turn off the rendering
                this.pagePreviewComposition.SuspendVisualSynchronization();
                this.pagePreviewComposition.RemoveAllLayers(false);
            }
        }

        /// <summary>
        /// Resume visual syncing on controls with flicker potential and make
        /// sure the preview is visible
        /// </summary>
        public void resumeRendering()
        {
            this.pagePreviewComposition.ResumeVisualSynchronization();

            if (!this.pagePreviewComposition.Visible)
            {
                this.pagePreviewComposition.Show();
            }
        }


        /// <summary>
        /// Event is executed when one of the thumbnails is tapped
        /// </summary>
        /// <param name="sender">The TNScrollImage that called this method</param>
        /// <param name="e">EventArgs containing the number of times this smooth scroll was clicked</param>
        public void _TNScrollImageCell_ImageCellTouched(object sender, EventArgs e)
        {
            // A tap is ignored while the form is inactive, for a cell without a picture, or while
            // another picture is still being applied.
            if (!FormActive)
            {
                return;
            }
            
            if (!((TNCollageCellXL)sender).Selectable)
            {
                return;
            }

            
            if (!this.addingPicture)
            {
                this.addingPicture = true;
                // addingPicture blocks further picture actions until DoPreviewPageReady clears it.
                // The row index is recovered from the cell's one-based label.
                int controlnum = int.Parse(((TNCollageCellXL)sender).AlternateProductText) - 1;

                this.MyController.imageSelectedIndex = controlnum;
                if (this._cutout == null)
                {
                    PhotoBookHelper.Instance.GetCutOutInfoForSize(this.MyController.ProductID);
                }
                else
                {
                    PhotoBookHelper.CutOutHelper cutout = new PhotoBookHelper.CutOutHelper(this._cutout);
                }

                // The chosen picture is recorded on the page, the preview handler is attached once
                // (removed, then added), and a new preview of the current page is requested.
                this.MyController.AddPictureToPageInfo();
                MyController.PreviewPageReady -= new FormCCovComposition.PreviewPageReadyHandler(this.MyController_PreviewPageReady);
                MyController.PreviewPageReady += new FormCCovComposition.PreviewPageReadyHandler(this.MyController_PreviewPageReady);

                this.MyController.GetPreviewPage(this.MyController.CurrentPreviewPage);
            }
        }

        #endregion



        /// <summary>
        /// Method "provides the display method with image type and display requirements"
        /// </summary>
        /// <param name="img">The image to be displayed</param>
        /// <param name="control">The IProvideIRenderables object that called us.</param>
        /// <param name="controlnum">The smooth scroller index number - which specifies which row of the smooth scroller that the calling object is in.</param>
        /// <param name="imagenum">The index number of the IRenderable object to be presented.</param>
        public void ImageReady(Image img, Control control, int controlnum, int imagenum)
        {
            // Moves the call to the UI thread the same way the preview handler does. Results that
            // arrive off the UI thread are dropped when the form is not the active form.
            if (InvokeRequired)
            {
                if (!IsActiveForm)
                {
                    return;
                }
                IProvideIRenderablesReadyHandler hostedMethod =
                    new IProvideIRenderablesReadyHandler(ImageReady);
                object[] args = new object[] { img, control, controlnum, imagenum };
                this.BeginInvoke(hostedMethod, args);
            }
            else
            {
                try
                {
                    //simply set the image
                    TNCollageCellXL image = control as TNCollageCellXL;
                    // A null image clears the picture and makes the cell unselectable, which
                    // blocks both touch and drag for it.
                    if (image != null)
                    {
                        image.Picture = img;
                    }
                    if (image != null)
                    {
                        image.Selectable = !(img == null);
                    }
                }
                catch (Exception x)
                {
                    _logger.LogErr("Image Ready threw an error. " + x.Message + x.StackTrace);
                }
            }
        }

        /// <summary>
        /// Retrieves the image thumbnails that are in the media provider.
        /// </summary>
        /// <param name="control">The calling control</param>
        /// <param name="controlnum">The smooth scroller row that the renderables will be placed.</param>
        /// <param name="imagenum">The index within the render array for the render to be drawn.</param>
        /// <returns>Returns an array of the renderables that's been created.</returns>
        public IRenderable ImageRenderable(Control control, int controlnum, int imagenum)
        {
            // One renderable per row, taken from the controller's product item at that row index.
            return MyController.CurrentProductItems[controlnum].RenderProductItem();
        }

        /// <summary>
        /// Determines the max dimension of the image thumbnails in box area.
        /// </summary>
        /// <param name="control">This is the calling control, smoothScrollBox1</param>
        /// <param name="controlnum">The control number that's being used in the scroller.</param>
        /// <param name="imagenum">The image number that's being used in the scroller.</param>
        /// <returns>Returns the maximum renderable size in pixels.</returns>
        public int MaxDimension(Control control, int controlnum, int imagenum)
        {
            // Thumbnails are rendered at most 148 pixels on a side.
            return 148;
        }

        /// <summary>
        /// Gets the number of images in a particular smooth scroller row.
        /// </summary>
        /// <param name="control">The Scroller that's being used.</param>
        /// <param name="controlnum">The current row that we are retrieving the number of renderables from.</param>
        /// <returns></returns>
        public int NumberofRenders(Control control, int controlnum)
        {
            //retrieves only one
            return 1;
        }

        #region Event Handlers

        /// <summary>
        /// Event is executed when the edit button is pressed
        /// </summary>
        private void editPictureBtn_Click(object sender, EventArgs e)
        {
            if (!FormActive)
            {
                return;
            }

            if (!this.addingPicture)
            {
                // The panel is built once with a fixed list of button names. It is reused until
                // DisposeEditPanels, a text selection or a suspension discards it.
                if (_editpanel == null)
                {
                    //create an array list for our main buttons
                    ArrayList allButtons = new ArrayList();
                    string buttons = "ZoomIn,ZoomOut,Rotate,Enhancement,RetouchEditButton,PetEyeEditButton,RedEyeEditButton,SepiaEditButton,BritContEditButton,VibrancyEditButton,ColorAdjustEditButton";

                    //Check for tokenizer/splitter
                    string[] arrbuttons = buttons.Split(',');
                    for (int i = 0; i < arrbuttons.Length; i++)
                    {
                        allButtons.Add(arrbuttons[i].ToString());
                    }

                    _editpanel = new FormEditPicturePanelXL(this, allButtons);
                }
                
                //make sure to set this to false
                editPanelClosed = false;
                // editPanelClosed is cleared just above, so the next activation shows this panel
                // again.
                _editpanel.Owner = this;
                _editpanel.Location = new Point(1480, 89);
                _editpanel.Show();
            }
        }

        private void addTextBtn_Click(object sender, EventArgs e)
        {
            if (!FormActive)
            {
                return;
            }

            if (!this.addingPicture)
            {
                // Takes a snapshot of the composition without its text layer, and without the
                // cutout highlight layer when a cutout is on and there are more than two layers.
                // Both layers are then shown again, and the snapshot goes to the controller with
                // the current page.
                PhotoBookHelper.CutOutHelper cutoutHelper = PhotoBookHelper.Instance.GetCutOutInfoForSize(this.MyController.ProductID);

                pagePreviewComposition.SuspendVisualSynchronization();

                // Pull down the text
                int textLayerIndex = pagePreviewComposition.GetLayerIndex("text");
                if (textLayerIndex >= 0)
                {
                    pagePreviewComposition.SetLayerVisibility(textLayerIndex, false);
                }

                // Hide the highlight layers if cutout enabled, so they wont show up in the freeze
                if ((cutoutHelper != null) && (cutoutHelper.IsOn) && (pagePreviewComposition.LayerCount > 2))
                {
                    pagePreviewComposition.SetLayerVisibility(this._cutoutHighlightLayer, false);
                }

                // Visual sync resumes before Freeze, so the snapshot is taken with those layers
                // hidden.
                pagePreviewComposition.ResumeVisualSynchronization();

                // Freeze
                Image freeze = pagePreviewComposition.Freeze();

                // Put the text back up again
                if (textLayerIndex >= 0)
                {
                    pagePreviewComposition.SetLayerVisibility(textLayerIndex, true);
                }

                // Put the highlight layers back up if cutout is enabled
                if ((cutoutHelper != null) && (cutoutHelper.IsOn) && (pagePreviewComposition.LayerCount > 2))
                {
                    pagePreviewComposition.SetLayerVisibility(this._cutoutHighlightLayer, true);
                }

                // Get the page preview at the active page
                MyController.AddPageTextButtonClicked(MyController.CurrentPreviewPage, freeze);
            }
        }

        /// <summary>
        /// Event fires when the rotate button is pressed
        /// </summary>
        private void rotateBtn_Click(object sender, EventArgs e)
        {
            if (FormActive)
            {
                if (!this.addingPicture)
                {
                    try
                    {
                        // Rotate the image and bring it back
                        this.MyController.RotatePicture(this.MyController.CurrentPictureInfo);
                        // The controller's picture and the editor's content are rotated together,
                        // so the stored picture and the screen stay in step. Rotate270FlipNone
                        // turns the content 270 degrees clockwise.
                        this.pagePreviewComposition.RotateFlipLayerContentImage(this.pagePreviewComposition.SelectedLayerIndex, System.Drawing.RotateFlipType.Rotate270FlipNone);
                    }
                    catch (Exception ex)
                    {

                        // A failed rotation is only logged; the form stays as it is.
                        _logger.LogErr("rotateBtn_Click: Exception: {0}", ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Event fires when the change input button is pressed
        /// </summary>
        private void changeInputBtn_Click(object sender, EventArgs e)
        {
            if (!FormActive)
            {
                return;
            }

            if (!this.addingPicture)
            {
                // Ignored while a picture is being applied; otherwise the controller handles the
                // change of input.
                this.MyController.ChangeInput();
            }
        }

        /// <summary>
        /// Handles button tags, such as the names passed to FormEditPicturePanelXL. The move tags
        /// shift the content ROI, the zoom tags zoom the layer recorded at the last selection, the
        /// editing tags hand over to the controller's edit flows, and Rotate rotates in place.
        /// </summary>
        public void anyButtonClick(string buttonTag)
        {
            if (!FormActive)
            {
                return;
            }

            switch (buttonTag)
            {
                case "moveUp":
                    {
                        try
                        {
                            if (moveUpEnabled)
                            {
                                // moveUp adds one zoom step (ZoomFactor - 1, about 0.05 with the
                                // 1.05 set in InitializeComponent) to the content ROI's Y, then
                                // clamps it so the ROI ends at 1. For example, Y 0.9 with height
                                // 0.2 becomes 0.95, whose bottom edge 1.15 is past 1, so Y is set
                                // to 0.8.
                                int holeIndex = 0;
                                RectangleF content = pagePreviewComposition.GetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, ref holeIndex);
                                content.Y += (this.pagePreviewComposition.ZoomFactor - 1.0f);

                                //handle overflows...
                                if ((content.Y + content.Height) > 1)
                                {
                                    content.Y = 1 - content.Height;
                                }
                                pagePreviewComposition.SetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, content);
                                // The change handler is called directly with LayerContentScale,
                                // which applies the new crop to the active picture and writes the
                                // composite back.
                                pagePreviewComposition_LayerChanged(pagePreviewComposition.SelectedLayerIndex, this.LayeredObjectLastSelected, ImaCompositionEditor.LayerChangeMode.LayerContentScale, content.X, content.Y);
                            }
                        }
                        catch (Exception)
                        {
                            this._logger.LogWarn("trying to move up but could not");
                        }
                    }
                    break;

                case "moveDown":
                    {
                        try
                        {
                            if (moveDownEnabled)
                            {
                                int holeIndex = 0;

                                RectangleF content = pagePreviewComposition.GetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, ref  holeIndex);
                                // moveDown subtracts the same step from Y and clamps it at 0. For
                                // example, Y 0.03 becomes -0.02 and is then set to 0.
                                content.Y -= (this.pagePreviewComposition.ZoomFactor - 1.0f);

                                //handle overflows..
                                if ((content.Y) < 0)
                                {
                                    content.Y = 0;
                                }
                                pagePreviewComposition.SetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, content);
                                pagePreviewComposition_LayerChanged(pagePreviewComposition.SelectedLayerIndex, this.LayeredObjectLastSelected, ImaCompositionEditor.LayerChangeMode.LayerContentScale, content.X, content.Y);
                            }
                        }
                        catch (Exception)
                        {
                            this._logger.LogWarn("trying to move down but could not");
                        }
                        break;
                    }

                case "moveLeft":
                    {
                        try
                        {
                            if (moveLeftEnabled)
                            {
                                int holeIndex = 0;

                                RectangleF content = pagePreviewComposition.GetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, ref holeIndex);
                                // moveLeft adds the step to X and clamps it so the ROI ends at 1,
                                // in the same way as moveUp on Y.
                                content.X += (this.pagePreviewComposition.ZoomFactor - 1.0f);

                                //handle overflows
                                if ((content.X + content.Width) > 1)
                                {
                                    content.X = 1 - content.Width;
                                }

                                pagePreviewComposition.SetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, content);
                                pagePreviewComposition_LayerChanged(pagePreviewComposition.SelectedLayerIndex, this.LayeredObjectLastSelected, ImaCompositionEditor.LayerChangeMode.LayerContentScale, content.X, content.Y);
                            }
                        }
                        catch (Exception)
                        {
                            this._logger.LogWarn("trying to move left but could not");
                        }

                        break;
                    }

                case "moveRight":
                    {
                        try
                        {
                            if (moveRightEnabled)
                            {
                                int holeIndex = 0;

                                RectangleF content = pagePreviewComposition.GetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, ref holeIndex);
                                // moveRight subtracts the step from X and clamps it at 0, in the
                                // same way as moveDown on Y.
                                content.X -= (this.pagePreviewComposition.ZoomFactor - 1.0f);

                                //handle overflows
                                if ((content.X) < 0)
                                {
                                    content.X = 0;
                                }

                                pagePreviewComposition.SetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, content);
                                pagePreviewComposition_LayerChanged(pagePreviewComposition.SelectedLayerIndex, this.LayeredObjectLastSelected, ImaCompositionEditor.LayerChangeMode.LayerContentScale, content.X, content.Y);
                            }
                        }
                        catch (Exception)
                        {
                            this._logger.LogWarn("trying to move right but could not");
                        }
                        break;
                    }

                case "ZoomIn":
                    {
                        try
                        {
                            if (zoomInEnabled)
                            {
                                // Zoom acts on _currentSelectedImageLayer, the layer from the last
                                // LayerSelected event.
                                pagePreviewComposition.ZoomLayerContentIn(_currentSelectedImageLayer);
                            }
                        }
                        catch (Exception)
                        {
                            this._logger.LogWarn("trying to zoom but could not");
                        }
                        break;
                    }
                case "ZoomOut":
                    {
                        try
                        {
                            if (zoomOutEnabled)
                            {
                                pagePreviewComposition.ZoomLayerContentOut(_currentSelectedImageLayer);
                            }
                        }
                        catch (Exception)
                        {
                            this._logger.LogWarn("trying to zoom out but could not");
                        }
                        break;
                    }

                case "Enhancement":
                    // Each edit flow first disposes the edit panel, then passes the current
                    // preview page and picture to the controller, and returns without further
                    // work.
                    this.DisposeEditPanels();
                    this.MyController.EnhancePictureEdit(this.MyController.CurrentPreviewPage, this.MyController.CurrentPictureInfo);
                    return;

                case "RetouchEditButton":
                    this.DisposeEditPanels();
                    this.MyController.RetouchPictureEdit(this.MyController.CurrentPreviewPage, this.MyController.CurrentPictureInfo);
                    return;

                case "PetEyeEditButton":
                    this.DisposeEditPanels();
                    this.MyController.PetEyePictureEdit(this.MyController.CurrentPreviewPage, this.MyController.CurrentPictureInfo);
                    return;

                case "RedEyeEditButton":
                    this.DisposeEditPanels();
                    this.MyController.RedEyePictureEdit(this.MyController.CurrentPreviewPage, this.MyController.CurrentPictureInfo);
                    return;

                case "BritContEditButton":
                    this.DisposeEditPanels();
                    this.MyController.BritContPictureEdit(this.MyController.CurrentPreviewPage, this.MyController.CurrentPictureInfo);
                    return;

                case "SepiaEditButton":
                    this.DisposeEditPanels();
                    this.MyController.SepiaPictureEdit(this.MyController.CurrentPreviewPage, this.MyController.CurrentPictureInfo);
                    return;

                case "ColorAdjustEditButton":
                    this.DisposeEditPanels();
                    this.MyController.ColorAdjustPictureEdit(this.MyController.CurrentPreviewPage, this.MyController.CurrentPictureInfo);
                    return;

                case "VibrancyEditButton":
                    this.DisposeEditPanels();
                    this.MyController.ColorRestoreEdit(this.MyController.CurrentPreviewPage, this.MyController.CurrentPictureInfo);
                    return;

                case "ZoomCropEditButton":
                    this.DisposeEditPanels();
                    this.MyController.ZoomCropPictureEdit(this.MyController.CurrentPreviewPage, this.MyController.CurrentPictureInfo);
                    return;

                case "AddTextEditButton":
                    this.DisposeEditPanels();
                    this.MyController.AddPictureTextEdit(this.MyController.CurrentPreviewPage, this.MyController.CurrentPictureInfo);
                    return;

                case "Rotate":
                    // rotateEnabled is false while the controller and the editor rotate the
                    // picture, and true again once both calls return.
                    this.rotateEnabled = false;
                    this.MyController.RotatePicture(this.MyController.CurrentPictureInfo);
                    this.pagePreviewComposition.RotateFlipLayerContentImage(this.pagePreviewComposition.SelectedLayerIndex, System.Drawing.RotateFlipType.Rotate270FlipNone);
                    this.rotateEnabled = true;
                    break;
            }
        }

        public bool moveDownEnabled
        {
            get
            {
                try
                {
                    bool moveD = false;
                    // False when no layer is selected or when the last selected layer object is
                    // not the background image. Otherwise the editor's pan-direction flags decide,
                    // and any exception counts as false.
                    if (this.pagePreviewComposition.SelectedLayerIndex == -1)
                    {
                        return moveD;
                    }

                    if (this.LayeredObjectLastSelected is ILayeredBackgroundImage)
                    {
                        int holeIndex = 0;
                        ImaCompositionEditor.RoiPanDirection canPan = this.pagePreviewComposition.CanPanLayerContentRoi(pagePreviewComposition.SelectedLayerIndex);
                        // CanPanLayerContentRoi returns a set of direction flags. For example, a
                        // value holding both Up and Down passes this Down test.
                        moveD = ((canPan & ImaCompositionEditor.RoiPanDirection.Down) == ImaCompositionEditor.RoiPanDirection.Down);
                    }

                    return moveD;

                }
                catch (Exception)
                {

                    return false;
                }

            }
            // The setter ignores its value; the getter always computes the answer fresh.
            set
            {
                //do nothing.  read-only property
            }
        }

        public bool moveLeftEnabled
        {
            get
            {
                try
                {
                    bool moveL = false;
                    if (this.pagePreviewComposition.SelectedLayerIndex == -1)
                    {
                        return moveL;
                    }
                    if (this.LayeredObjectLastSelected is ILayeredBackgroundImage)
                    {
                        int holeIndex = 0;
                        ImaCompositionEditor.RoiPanDirection canPan = this.pagePreviewComposition.CanPanLayerContentRoi(pagePreviewComposition.SelectedLayerIndex);
                        moveL = ((canPan & ImaCompositionEditor.RoiPanDirection.Left) == ImaCompositionEditor.RoiPanDirection.Left);
                    }
                    return moveL;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            set
            {
                //do nothing.  read-only property
            }
        }

        public bool moveRightEnabled
        {
            get
            {
                try
                {
                    bool moveR = false;
                    if (this.pagePreviewComposition.SelectedLayerIndex == -1)
                    {
                        return moveR;
                    }

                    if (this.LayeredObjectLastSelected is ILayeredBackgroundImage)
                    {
                        int holeIndex = 0;
                        ImaCompositionEditor.RoiPanDirection canPan = this.pagePreviewComposition.CanPanLayerContentRoi(pagePreviewComposition.SelectedLayerIndex);
                        moveR = ((canPan & ImaCompositionEditor.RoiPanDirection.Right) == ImaCompositionEditor.RoiPanDirection.Right);
                    }
                    return moveR;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            set
            {
                //do nothing.  read-only property
            }
        }

        public bool moveUpEnabled
        {
            get
            {
                bool moveU = false;
                // Makes the same checks as moveDownEnabled but has no try block. anyButtonClick
                // reads it inside its own try.
                if (this.pagePreviewComposition.SelectedLayerIndex == -1)
                {
                    return moveU;
                }

                if (this.LayeredObjectLastSelected is ILayeredBackgroundImage)
                {
                    int holeIndex = 0;
                    ImaCompositionEditor.RoiPanDirection canPan = this.pagePreviewComposition.CanPanLayerContentRoi(pagePreviewComposition.SelectedLayerIndex);
                    moveU = ((canPan & ImaCompositionEditor.RoiPanDirection.Up) == ImaCompositionEditor.RoiPanDirection.Up);
                }

                return moveU;
            }
            set
            {
                //do nothing.  read-only property
            }
        }

        public bool zoomInEnabled
        {
            get
            {
                try
                {
                    bool zoomI = false;
                    if (this.pagePreviewComposition.SelectedLayerIndex == -1)
                    {
                        return zoomI;
                    }

                    // Asks the editor about the layer from the last LayerSelected event, not the
                    // current selection.
                    zoomI = this.pagePreviewComposition.CanZoomContentIn(_currentSelectedImageLayer);
                    return zoomI;
                }
                catch (Exception)
                {
                    return false;                   
                }
            }

            set
            {
                //do nothing.  read-only property
            }
        }

        public bool zoomOutEnabled
        {
            get
            {
                try
                {
                    bool zoomO = false;
                    if (this.pagePreviewComposition.SelectedLayerIndex == -1)
                    {
                        return zoomO;
                    }

                    zoomO = this.pagePreviewComposition.CanZoomContentOut(_currentSelectedImageLayer);
                    return zoomO;
                }
                catch (Exception)
                {
                    this._logger.LogWarn("way to fast and normally would crash");
                    return false;
                }
            }

            set
            {
                //do nothing.  read-only property
            }
        }

        #endregion Event Handlers

        #region IEditPicturePanel Members

        /// <summary>
        /// Set to false whenever the edit picture button opens the panel. Activation reads it to
        /// decide whether to open the panel again.
        /// </summary>
        public bool editPanelClosed
        {
            get
            {
                return _isEditPanelClosed;
            }
            set
            {
                _isEditPanelClosed = value;
            }
        }

        #endregion IEditPicturePanel Members

        #region IDragWindowTarget Members
        public Point Position
        {
            // Receives the drag window's current screen position during a drag.
            set
            {
                _dropPosition = value;
            }
        }

        public void WasLetGo(DragWindow dw)
        {
            // A drop is refused, and both drag windows released, when the form is inactive or when
            // any layer other than the border layer 0 is selected.
            if (!this.FormActive)
            {
                ReleaseDragWindows(dw);
                return;
            }
            if (this.pagePreviewComposition.SelectedLayerIndex !=0)
            {
                ReleaseDragWindows(dw);
                return;
            }

            // Set the index of the selected image via the controller
            if (!this.addingPicture)
            {
                // Make sure that we have dropped this image into the page preview
                // And that the correct layer is selected
                if (pagePreviewComposition.Bounds.Contains(this.PointToClient(this._dropPosition)))
                {
                    // The drop landed inside the editor: the screen point was converted to form
                    // coordinates and tested against the editor's bounds. The picture index comes
                    // from the tag on this form's own drag window.
                    try
                    {
                        int[] layersattouch = pagePreviewComposition.GetLayersAtScreenPoint(_dropPosition);
                        if (layersattouch != null && layersattouch.Length > 0 && this.pagePreviewComposition.SelectedLayerIndex == 0)
                        {
                            int newLayerIndex = layersattouch[0];
                            int pasgeLayerIndex = this.pagePreviewComposition.SelectedLayerIndex;
                        }
                        // addingPicture is set before the controller is touched, so any further
                        // drop or tap is ignored until the preview arrives.
                        this.addingPicture = true;

                        #region MyCode
                        // Apply change to controller
                        int index = int.Parse(((Control)_dragWindow).Tag.ToString());
                        this.MyController.imageSelectedIndex = index;

                        // Apply the change to the backend
                        this.MyController.AddPictureToPageInfo();
                        this.MyController.PreviewPageReady -= new FormCCovComposition.PreviewPageReadyHandler(this.MyController_PreviewPageReady);
                        this.MyController.PreviewPageReady += new FormCCovComposition.PreviewPageReadyHandler(this.MyController_PreviewPageReady);
                        // If the editor's hole on layer 0 already matches the controller's active
                        // hole, the preview is requested directly; otherwise the hole is selected
                        // first.
                        if (this.pagePreviewComposition.GetLayerSelectedContentHole(0) == this.MyController.ActiveImageHole)
                        {
                            //The same hole selected, go ahead and GetPreviewPage
                            this.MyController.GetPreviewPage(this.MyController.CurrentPreviewPage);
                        }
                        else
                        {
                            //This makes a call back to the method that calls get preview page, and then performs a sizing constraint
                            this.pagePreviewComposition.SelectLayerContentHole(0, this.MyController.ActiveImageHole);
                        }
                        #endregion MyCode



                    }
                    catch (Exception ex)
                    {
                        _logger.LogErr("FormCCovCompositionXL--WasLetGo(): Dropped on Preview Page"+ ex+ ex.StackTrace);
                    }
                }
                else
                {
                    // We need to determine if the image is being dropped onto the smoothscroller in the right position
                    try
                    {
                        // A drop outside the editor counts only when it lands back on the
                        // thumbnail it came from, where the cell's tag matches the drag window's
                        // tag. That drop applies the picture in the same way; a drop anywhere else
                        // changes nothing.
                        Point pt = this.smoothScrollBox1.PointToClient(this._dropPosition);
                        Control ctl = this.smoothScrollBox1.GetControlAtPoint(pt);
                        if ((ctl != null) && (ctl is TNCollageCellXL))
                        {
                            int? index = ctl.Tag as int?;
                            if (index == int.Parse(dw.Tag.ToString()))
                            {
                                this.addingPicture = true;

                                // Apply change to controller
                                int controlInx = int.Parse(dw.Tag.ToString());
                                this.MyController.imageSelectedIndex = controlInx;

                                // Apply the change to the backend
                                this.MyController.AddPictureToPageInfo();
                                this.MyController.PreviewPageReady -= new FormCCovComposition.PreviewPageReadyHandler(this.MyController_PreviewPageReady);
                                this.MyController.PreviewPageReady += new FormCCovComposition.PreviewPageReadyHandler(this.MyController_PreviewPageReady);
                                if (this.pagePreviewComposition.GetLayerSelectedContentHole(0) == this.MyController.ActiveImageHole)
                                {
                                    //The same hole selected, go ahead and GetPreviewPage
                                    this.MyController.GetPreviewPage(this.MyController.CurrentPreviewPage);
                                }
                                else
                                {
                                    //This makes a call back to the method that calls get preview page, and then performs a sizing constraint
                                    this.pagePreviewComposition.SelectLayerContentHole(0, this.MyController.ActiveImageHole);
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Do nothing here, the image cell component will reset itself
                    }
                }
            }

            // Whatever the outcome, both this form's drag window and the one passed in are
            // disposed.
            if (_dragWindow != null)
            {
                _dragWindow.Dispose();
                _dragWindow = null;
            }

            if (dw != null)
            {
                dw.Dispose();
                dw = null;
            }
        }

        private void ReleaseDragWindows(DragWindow dw)
        {
            if (_dragWindow != null)
            {
                _dragWindow.Dispose();
                _dragWindow = null;
            }

            if (dw != null)
            {
                dw.Dispose();
            }
        }

        #endregion IDragWindowTarget

        #region IProvideIRenderablesAndImageSize Members


        /// <summary>
        /// Determines the size of the image that will be used when requestion the IRenderable.
        /// </summary>
        /// <param name="control">The calling control, this.smoothScrollBox1.</param>
        /// <param name="controlnum">The smooth scroller row</param>
        /// <param name="imagenum">The index within the row.</param>
        /// <returns>Returns an image size enumeration that's used to specify the size of the image to be rendered.</returns>
        public ImageSize ImageSize(Control control, int controlnum, int imagenum)
        {
            // Thumbnails are requested at the small image size.
            return Velneto.RetailPlatform.Imaging.Common.ImageSize.Small;
        }

        #endregion IProvideIRenderablesAndImageSize

        #region Private Methods

        private void RemoveEventHandlers()
        {
            // Removing a handler that is not attached has no effect, so this is used both at
            // dispose time and at media retry.
            MyController.PreviewPageReady -= new FormCCovComposition.PreviewPageReadyHandler(this.MyController_PreviewPageReady);
        } // end RemoveEventHandlers

        private void nextThumbsBtn_Click(object sender, EventArgs e)
        {
            if (!FormActive)
            {
                return;
            }

            // Get the current top row, and scroll from there
            int topRow = this.smoothScrollBox1.NumberOfTopRow;
            // Jumps ScrollingAmount rows (10 in InitializeComponent) and clamps to the last row.
            // For example, top row 95 of 100 thumbnails gives 105, which is clamped to 99.
            topRow += this.smoothScrollBox1.ScrollingAmount;
            if (topRow >= MyController.NumberOfThumbnails)
            {
                topRow = MyController.NumberOfThumbnails - 1;
            }
            this.smoothScrollBox1.ScrollUntilRowAtTop(topRow);
        }

        private void previousThumbsBtn_Click(object sender, EventArgs e)
        {
            if (!FormActive)
            {
                return;
            }

            int topRow = this.smoothScrollBox1.NumberOfTopRow;
            // Steps back by the same amount and clamps at 0. For example, top row 4 gives -6,
            // which is clamped to 0.
            topRow -= this.smoothScrollBox1.ScrollingAmount;
            if (topRow < 0)
            {
                topRow = 0;
            }
            this.smoothScrollBox1.ScrollUntilRowAtTop(topRow);
        }

        private void SetupButtons()
        {
            // With no thumbnail chosen, or with an active hole that is empty, edit picture and
            // rotate are disabled and the panel is hidden. Otherwise both buttons are enabled and
            // an open panel refreshes its buttons.
            if (MyController.imageSelectedIndex == -1)
            {
                //this needs to be disabled until an image is selected after each start over.
                this.editPictureBtn.Enabled = false;
                this.rotateBtn.Enabled = false;

                if (this._editpanel != null)
                {
                    this._editpanel.Hide();
                }
            }
            else if (this.MyController.ActiveImageHole>=0 && this.MyController.ActiveImageHoleEmpty)
            {
                this.editPictureBtn.Enabled = false;
                this.rotateBtn.Enabled = false;
                if (this._editpanel != null)
                {
                    this._editpanel.Hide();
                }
            }
            else
            {
                this.editPictureBtn.Enabled = true;
                this.rotateBtn.Enabled = true;
                if (this._editpanel != null)
                {
                    this._editpanel.UpdateButtons();
                }
            }
        }

        private void SetupThumbnails()
        {
            try
            {
                // Set up thumbnails
                this.smoothScrollBox1.RemoveAllRows(true);
                this._TNScrollImageCells = new TNCollageCellXL[MyController.NumberOfThumbnails];
                this.smoothScrollBox1.AddPsuedoControls(0, MyController.NumberOfThumbnails, 1, this.GetControl(0), this, this);
            }
            catch (Exception ex)
            {
                // A failure leaves the scroller empty or partly filled; it is logged and
                // activation carries on.
                _logger.LogErr("Problem setting up the form's smooth scroller.", ex);
            }
        }

        /// <summary>
        /// Value showing whether the form is in the current flow.
        /// </summary>
        public bool FormActive { get; set; }

        #region IKioskViewTransition3 Members

        /// <summary>
        /// Re-activates the View after control has returned to this form
        /// </summary>
        public void KioskViewReActivated()
        {

        }

        /// <summary>
        /// Deactivates the View, which happens when control has navigated away from view, 
        /// but not necessarily kioskViewRemoved. KisokViewSuspended covers the use case
        /// where a new KioskView is forcefully presented by a controller, and needs
        /// the user to stop acting on this view.
        /// </summary>
        public void KioskViewSuspended()
        {
            // Panels are disposed rather than hidden, so the next edit click builds a new one.
            this._logger.LogInfo("Form is no longer in the front.  We will dismiss the edit panels because it may block other forms and dialogs");
            this.DisposeEditPanels();           
        }

        #endregion IKioskViewTransition3

        #region rotationtime

        private bool _rotateEnabled = true;
        public bool rotateEnabled
        {
            get { return _rotateEnabled; }
            set { _rotateEnabled = value; }
        }

        private bool _moveDownEnabled = true;
        private bool _moveUpEnabled = true;
        private bool _moveLeftEnabled = true;
        private bool _moveRightEnabled = true;


        #endregion

        /// <summary>
        /// Redo call after the media has been gone
        /// </summary>
        /// <returns>Returns true if this view can, in fact, handle the retry</returns>
        protected override bool MediaRemovedRetry()
        {
            // An inactive form declines the retry.
            if (!FormActive)
            {
                return false;
            }

            // After media loss, the controller is cleared and entered again, the cached thumbnail
            // renders are flushed, and the thumbnails, buttons and preview are rebuilt. The
            // preview handler is removed first and then added, so it ends up attached once.
            RemoveEventHandlers();
            MyController.ClearOutEverything();
            smoothScrollBox1.FlushAllRenders();
            MyController.EnteringForm();


            SetupThumbnails();

            SetupButtons();

            MyController.PreviewPageReady += new FormCCovComposition.PreviewPageReadyHandler(this.MyController_PreviewPageReady);
            MyController.GetPreviewPage(MyController.CurrentPreviewPage);

            return true;
        }

        #region ISortPanel Interface

        /// <summary>
        /// Control sending us to this form may specify a sorting option
        /// </summary>
        public bool SortByDate
        {
            get
            {
                // Passes straight through to the controller's sort setting in both directions.
                return MyController.SortByDate;
            }
            set
            {
                MyController.SortByDate = value;
            }
        }

        #endregion
        /// <summary>
        /// Notification that a named edit panel has been closed.
        /// </summary>
        /// <param name="tag"></param>
        public void editPanelClosedNamed(string tag)
        {
        }

        private void SetupCoverRadioButtons(bool frontEnabled)
        {
            // The two toggles act as a radio pair: exactly one of them is checked.
            FrontCoverRadioBtn.Checked = frontEnabled;
            BackCoverRadioBtn.Checked = !frontEnabled;

            if (frontEnabled)
            {
                // we really don't need to do this, but we do it anyway to be consistent with other forms.
                MyController.CurrentPageType = PhotoBookPageType.HardCoverFrontCover;
                // Switching side saves the controller's current hole for the side being left and
                // restores the hole remembered for the side being shown. For example, leaving the
                // back cover on hole 2 stores 2 in _backActiveHole and sets ActiveImageHole to
                // _frontActiveHole.
                this._backActiveHole = MyController.ActiveImageHole;
                MyController.ActiveImageHole = this._frontActiveHole;

            }
            else
            {
                MyController.CurrentPageType = PhotoBookPageType.HardCoverBackCover;
                this._frontActiveHole = MyController.ActiveImageHole;
                MyController.ActiveImageHole = this._backActiveHole;
            }

            // setup the next undone node button
            this.nextImageHoleBtn.Enabled = (MyController.NumOfHolesOnCurrentPage > 1);
            this.editTextBtn.Enabled = (MyController.NumOfTextNodesOnCurrentPage > 0);
        }

        private void FrontCoverRadioBtn_Click(object sender, EventArgs e)
        {
            this._changesMade = true;
            imageButtonTextEdit.Hide();

            SetupCoverRadioButtons(true);

            // Removing all layers makes DoPreviewPageReady take its empty-editor path and rebuild
            // layer 0 and the text layers for the chosen cover.
            pagePreviewComposition.RemoveAllLayers(true, false);
            this.MyController.GetPreviewPage(this.MyController.CurrentPreviewPage);
        }

        private void BackCoverRadioBtn_Click(object sender, EventArgs e)
        {
            this._changesMade = true;
            imageButtonTextEdit.Hide();

            SetupCoverRadioButtons(false);

            pagePreviewComposition.RemoveAllLayers(true, false);
            this.MyController.GetPreviewPage(this.MyController.CurrentPreviewPage);
        }

        private void imageButtonTextEdit_Click(object sender, EventArgs e)
        {
            // Ignored while the view is busy. Both text buttons share this handler, and it empties
            // the editor and marks the form inactive before the controller moves to text editing.
            if (this.ViewBusy)
            {
                return;
            }

            // Remove image thumbnails from memory
            LeavingForm();
            this.MyController.NavigateEditText();
        }

        /// <summary>
        /// Positions an image east of the selected text layer
        /// </summary>
        private void PositionTextEditControl()
        {
            if (LayeredObjectLastSelected == null)
            {
                return;
            }

            // Only a text layer has a text button to place.
            if (!(LayeredObjectLastSelected is ILayeredText))
            {
                return;
            }

            if ((pagePreviewComposition.SelectedLayerIndex != -1) &&
               !(LayeredObjectLastSelected is ILayeredText))
            {
                return;
            }

            //Text location is center-justified
            double x = LayeredObjectLastSelected.XLocation;
            double y = LayeredObjectLastSelected.YLocation;
            
            Rectangle? textBoundingBox = null;

            //Get the text layers layer
            try
            {
                // A missing bounding box or an exception, such as when no layer is selected,
                // leaves the button where it was.
                textBoundingBox = pagePreviewComposition.GetLayerScreenBoundingBox(pagePreviewComposition.SelectedLayerIndex);

                if (!textBoundingBox.HasValue)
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
                Rectangle bbox = textBoundingBox.Value;

                // Places the button to the right of the text and centres it vertically on the
                // text. Each coordinate is the layer's location fraction times the editor size
                // plus the editor's offset; X then adds the box width, and Y adds half the box
                // height and subtracts half the button height. For example, x 0.5, an editor 792
                // wide at X 344 and a box 100 wide give 396 + 100 + 344 = 840.
                bbox.X = (int)(x * this.pagePreviewComposition.Width + bbox.Width + this.pagePreviewComposition.Location.X);

                bbox.Y = (int)(y * this.pagePreviewComposition.Height + bbox.Height / 2 + this.pagePreviewComposition.Location.Y) - imageButtonTextEdit.Height / 2;

                // The computed rectangle goes through RectangleToClient before its corner becomes
                // the button's location.
                Rectangle textLayerRect = this.RectangleToClient(bbox);

                this.imageButtonTextEdit.Location = new Point(textLayerRect.X, textLayerRect.Y);
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception caught in PositionTextEdit.\n" + e.ToString());
            }
        }

        /// <summary>
        /// Updates the textedit button only if the layer changed
        /// properties indicates that a position change happened, or
        /// a layer was selected.
        /// </summary>
        private void UpdateControls(ImaCompositionEditor.LayerChangeMode whatChanged)
        {
            // Does nothing before a layer object has been recorded or while the editor has no
            // layers. A text layer drives the text edit button, and the background image drives
            // the picture buttons.
            if (LayeredObjectLastSelected == null || pagePreviewComposition.LayerCount == 0)
            {
                return;
            }

            if (LayeredObjectLastSelected is ILayeredText)
            {
                UpdateTextControls(whatChanged);
            }
            else if (LayeredObjectLastSelected is ILayeredBackgroundImage)
            {
                UpdatePictureControls(whatChanged);
            }
        }

        private void UpdatePictureControls(ImaCompositionEditor.LayerChangeMode whatChanged)
        {
            imageButtonTextEdit.Hide();

            // check if this hole has an image on it.
            if (this.MyController.ActiveImageHoleEmpty)
            {
                editPictureBtn.Enabled = false;
            }
            else
            {
                editPictureBtn.Enabled = true;
            }

            switch (whatChanged)
            {
                default:
                    // Do nothing
                    break;
            }
        }

        /// <summary>
        /// updates the position of the edit text button.
        /// </summary>
        /// <param name="whatChanged">used to see what we need to change with this method.</param>
        private void UpdateTextControls(ImaCompositionEditor.LayerChangeMode whatChanged)
        {
            switch (whatChanged)
            {
                case ImaCompositionEditor.LayerChangeMode.LayerSelected:

                    // Selecting text closes any picture edit panel: the controller's panel page is
                    // reset to -1, the panel is disposed and the closed notification is sent. The
                    // text button is then shown and placed beside the text.
                    if (this._editpanel != null)
                    {
                        this.MyController.EditPicturePanelPage = -1;
                        this._editpanel.Hide();
                        this._editpanel.Dispose();
                        this._editpanel = null;
                        //release the editpanel here.
                        this.editPanelClosedNamed("dummy");

                    }


                    imageButtonTextEdit.Show();
                    //turn it on.
                    PositionTextEditControl();

                    break;

                case ImaCompositionEditor.LayerChangeMode.LayerLocation:

                    // When the text layer moves, the button is placed again so it follows the
                    // text.
                    PositionTextEditControl();
                    break;

                case ImaCompositionEditor.LayerChangeMode.LayerUnselected:
                    imageButtonTextEdit.Hide();
                    break;
            }
        }

        private void nextImageHoleBtn_Click(object sender, EventArgs e)
        {
            try
            {
                // The controller's NextActiveImageHole is read, then the editor selects the
                // controller's ActiveImageHole on layer 0. Any exception is logged and the
                // selection stays as it was.
                int nextHole = this.MyController.NextActiveImageHole;

                this.pagePreviewComposition.SelectLayerContentHole(0, this.MyController.ActiveImageHole);
            }
            catch (Exception ex)
            {

                _logger.LogErr("nextImageHoleBtn_Click: Exception: {0}", ex.Message);
            }
        }

        #endregion Private Methods
    }
}
