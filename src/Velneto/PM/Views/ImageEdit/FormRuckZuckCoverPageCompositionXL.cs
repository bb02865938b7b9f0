/*
 * Runs a kiosk screen for building a photo book cover page. A composition editor shows the chosen
 * picture inside a hole of a background border layer, with a text layer on top, and a horizontal
 * strip shows thumbnails of the product's pictures. On activation the form subscribes to
 * controller events and calls LayoutPages; layout completion asks for preview page 0, and
 * PreviewPageReady rebuilds every editor layer from the controller's current product info. Tapping
 * or dragging a thumbnail calls PutPictureOnPage and lays the pages out again, and addingPicture
 * blocks further input until the new preview arrives. Pans are written back to the picture's
 * region of interest, and on leaving the layered composite is stored back into the editor under a
 * static lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.PM.GUIComponents;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.MIKEObjects;

using Velneto.RetailPlatform.Gui.WinForm;

using LoggingHelper = Velneto.RetailPlatform.Logging.LoggingHelper;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.LayeredCompositeUtilities;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Controller callbacks can arrive off the UI thread; the handlers for them use BeginInvoke and
	/// drop the call when the form is not the active one, so queued work does not pile up.
	/// </summary>
	public class FormRuckZuckCoverPageCompositionXL : KpkFormBaseXL,
        IKioskViewTransition3,
        IKioskActionSettings,
	    IProvideIRenderables2,
	    IProvideScrollingControls,
	    IEditPicturePanel,
		IDragWindowTarget
	{
		#region Constants
		/// <summary>
		/// Index of the only preview page this form shows; DoPreviewPageReady ignores notifications
		/// for any other page index.
		/// </summary>
		private const int _currentPreviewPage = 0;
		#endregion

		#region Delegates

		/// <summary>
		/// Signature used to marshal the controller's layout-complete notification onto the UI
		/// thread.
		/// </summary>
		public delegate void PageLayoutCompleteHandler();

		/// <summary>
		/// Signature used to marshal a finished preview image, with its page index, onto the UI
		/// thread.
		/// </summary>
		public delegate void PreviewPageReadyHandler(int pageIndex, Image img);

		#endregion

		#region Declarations

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Holds the border layer with the picture hole and, when the controller supplies one, a
		/// non-selectable text layer added at the top level.
		/// </summary>
		private ImaCompositionEditor pagePreviewComposition;
		/// <summary>
		/// Horizontal strip of thumbnail cells; this form supplies both the cells and their renders
		/// to it.
		/// </summary>
		private SmoothScrollBox smoothScrollBox1;
		private TransparentLabel titlePageLbl;
		private TransparentLabel bookNameSize;
		private ImageButtonWithLabel editPictureBtn;
		private ImageButtonWithLabel addTextBtn;
        private ImageButtonWithLabel changeInputBtn;
        private ImageButtonWithLabel rotateBtn;
		
		private LoggingHelper _logger;

		/// <summary>
		/// Cells created by GetControl, indexed by control number; SetupThumbnails sizes it to the
		/// controller's thumbnail count, so a control number must be below that count.
		/// </summary>
		private TNCollageCellXL[] _TNScrollImageCells;

		/// <summary>
		/// Semi-transparent copy of a thumbnail that follows the cursor while dragging; it is
		/// disposed when it is let go and again in Dispose.
		/// </summary>
		private DragWindow _dragWindow = null;
		/// <summary>
		/// When true, the next activation calls ApplyGraphicBackground once and clears it; going
		/// back or confirming a start over sets it again.
		/// </summary>
		bool _applyBackground = true;

		/// <summary>
		/// Drop point in screen coordinates, delivered by the drag window through the Position
		/// setter and converted with PointToClient in WasLetGo.
		/// </summary>
		private Point _dropPosition;
		/// <summary>
		/// Floating edit tool panel; recreated on each Edit Picture click and disposed before any
		/// full-screen edit, on suspend, and on leaving.
		/// </summary>
		private FormEditPicturePanelXL _editPicturePanel;
        /// <summary>
        /// Index of the border layer holding the picture; set when the layer is added and when the
        /// user selects a layer, and used for zoom, rotate and the pan-direction queries.
        /// </summary>
        private int _currentSelectedImageLayer;
		/// <summary>
		/// Set when a picture is placed on the page and cleared when its preview arrives; while
		/// set, thumbnail taps, drags and the side buttons do nothing.
		/// </summary>
		private bool addingPicture = false;
		/// <summary>
		/// Set by the edit panel through editPanelClosed; activation re-shows an existing panel
		/// only while this is false.
		/// </summary>
		private bool _isEditPanelClosed = false;
		/// <summary>
		/// Static, so it is shared by every instance of this form; it keeps the write-back in
		/// LeavingForm from running during a layer rebuild in DoPreviewPageReady.
		/// </summary>
		static readonly object _renderLock = new object();

		private IMediaSupport _media = null;

		/// <summary>
		/// Shown at the start of KioskViewActivated and disposed at its end by hidePleaseWait.
		/// </summary>
		protected KioskMessageBoxXL _pleaseWaitBox = null;
		#endregion

		#region Methods
		/// <summary>
		/// Reads the cursor in screen coordinates so a new drag window can be centred under the
		/// finger.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern bool GetCursorPos(ref System.Drawing.Point lpPoint);

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.smoothScrollBox1 = new SmoothScrollBox();
			this.pagePreviewComposition = new ImaCompositionEditor();
            this.titlePageLbl = new TransparentLabel();
			this.bookNameSize = new TransparentLabel();
            this.editPictureBtn = new ImageButtonWithLabel();
            this.addTextBtn = new ImageButtonWithLabel();
            this.changeInputBtn = new ImageButtonWithLabel();
            this.rotateBtn = new ImageButtonWithLabel();
            this.SuspendLayout();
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
            this.smoothScrollBox1.Location = new System.Drawing.Point(49, 860);
            this.smoothScrollBox1.Name = "smoothScrollBox1";
            this.smoothScrollBox1.NumberOfSelectedRow = -1;
            this.smoothScrollBox1.PauseLayoutRedrawing = false;
            this.smoothScrollBox1.PauseUpdating = false;
            this.smoothScrollBox1.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
            this.smoothScrollBox1.ScrollBarImageKey = "FormBatchSelectTN.TrackbarBackground";
            this.smoothScrollBox1.ScrollingAmount = 10;
            this.smoothScrollBox1.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.None;
            this.smoothScrollBox1.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Horizontal;
            this.smoothScrollBox1.ScrollingSpeed = 10;
            this.smoothScrollBox1.ScrollingSteps = 15;
            this.smoothScrollBox1.ScrollKnobImageKey = "FormBatchSelectTN.TrackbarKnob";
            this.smoothScrollBox1.SelectedRow = -1;
            this.smoothScrollBox1.SelectionAlwaysVisible = false;
            this.smoothScrollBox1.ShowSelectedRow = false;
            this.smoothScrollBox1.Size = new System.Drawing.Size(1382, 187);
            this.smoothScrollBox1.TabIndex = 100;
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
			this.smoothScrollBox1.ScrollEvent += new Velneto.RetailPlatform.Gui.WinForm.ScrollEventHandler(smoothScrollBox1_ScrollEvent);
			// 
			// pagePreviewComposition
			// 
			this.pagePreviewComposition.ActiveLayerCorners = ((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners)((((Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.TopLeft | Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.TopRight)
							| Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.BottomRight)
							| Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerCorners.BottomLeft)));
			this.pagePreviewComposition.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.pagePreviewComposition.DefaultDropShadowAngle = 135F;
			this.pagePreviewComposition.DefaultDropShadowBlurWidth = 0.01F;
			this.pagePreviewComposition.DefaultDropShadowColor = System.Drawing.Color.Black;
			this.pagePreviewComposition.DefaultDropShadowOffset = 0.01F;
			this.pagePreviewComposition.DefaultDropShadowOpacity = 0.5F;
			this.pagePreviewComposition.DefaultLocationLimitMode = ImaCompositionEditor.LocationLimitMode.StayInside;
			this.pagePreviewComposition.DefaultPrimaryLayerRoiTreatment = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.RoiAppliesToContentRegion;
			this.pagePreviewComposition.DefaultScaleApplicationMode = ScaleApplicationMode.FitToLayerBounds;
			this.pagePreviewComposition.DefaultScaleLimitMode = ImaCompositionEditor.ScaleLimitMode.MinDimension;
			this.pagePreviewComposition.DefaultSolidMarginColor = System.Drawing.Color.White;
			this.pagePreviewComposition.DefaultSolidMarginCropBias = 0.2F;
			this.pagePreviewComposition.DefaultSolidMarginWidth = 0.005F;
			this.pagePreviewComposition.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.pagePreviewComposition.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.pagePreviewComposition.HighlightWidth = 3F;
			this.pagePreviewComposition.HilightColor = System.Drawing.Color.Red;
			this.pagePreviewComposition.LayerHitTestMode = ImaCompositionEditor.HitTestMode.HitTestRoi;
			this.pagePreviewComposition.Location = new System.Drawing.Point(344, 138);
			this.pagePreviewComposition.MinimumContentRoiWH = 0F;
			this.pagePreviewComposition.MinimumLayerRoiWH = 0.5F;
			this.pagePreviewComposition.MouseWheelMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.WheelMode.MoveSelectedLayerContent;
			this.pagePreviewComposition.MouseWheelRotateSnaps = false;
			this.pagePreviewComposition.Name = "pagePreviewComposition";
			this.pagePreviewComposition.RoiPanFactor = 0.1F;
			this.pagePreviewComposition.RotateSnapDegrees = 0F;
			this.pagePreviewComposition.Selectable = true;
			this.pagePreviewComposition.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.ShowAlways;
			this.pagePreviewComposition.SelectNextLayerOnClick = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.SelectNextLayerOnClickMode.None;
			this.pagePreviewComposition.ShiftFactor = 0.01F;
			this.pagePreviewComposition.Size = new System.Drawing.Size(792, 680);
			this.pagePreviewComposition.SizeHandleDimension = 25;
			this.pagePreviewComposition.TabIndex = 8;
			this.pagePreviewComposition.Text = "pagePreviewComposition";
			this.pagePreviewComposition.ZoomFactor = 1.05F;
			this.pagePreviewComposition.LayerChanged += new Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.LayerChangedEvent(pagePreviewComposition_LayerChanged);
			this.pagePreviewComposition.Click += new System.EventHandler(this.pagePreviewComposition_Click);
			this.pagePreviewComposition.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pagePreviewComposition_MouseDown);

            this.titlePageLbl.DatabaseKey = "FormBorderComposition.DuplexCalendar.Cover";
            this.titlePageLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.titlePageLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.titlePageLbl.ForeColor = System.Drawing.Color.White;
            this.titlePageLbl.IdentifierForControl = null;
            this.titlePageLbl.Location = new System.Drawing.Point(1185, 99);
            this.titlePageLbl.Name = "titlePageLbl";
            this.titlePageLbl.Size = new System.Drawing.Size(262, 36);
            this.titlePageLbl.StaticContentControl = true;
            this.titlePageLbl.TabIndex = 81;
            this.titlePageLbl.Text = "Cover Page";
            this.titlePageLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.titlePageLbl.TextAlignLocked = false;
            this.titlePageLbl.TextColorKey = null;
            this.titlePageLbl.TextDatabaseKey = "FormBorderComposition.DuplexCalendar.Cover";
            this.titlePageLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.titlePageLbl.TextMargin = 0;
            this.titlePageLbl.TextOpacity = 255;
            this.titlePageLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.titlePageLbl.TextUseParentText = true;
            this.titlePageLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // bookNameSize
            // 
            this.bookNameSize.DatabaseKey = null;
            this.bookNameSize.Font = new System.Drawing.Font("Arial", 10F);
            this.bookNameSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.bookNameSize.ForeColor = System.Drawing.Color.White;
            this.bookNameSize.IdentifierForControl = null;
            this.bookNameSize.Location = new System.Drawing.Point(29, 99);
            this.bookNameSize.Name = "bookNameSize";
            this.bookNameSize.Size = new System.Drawing.Size(512, 36);
            this.bookNameSize.StaticContentControl = true;
            this.bookNameSize.TabIndex = 82;
            this.bookNameSize.Text = "bookNameSize";
            this.bookNameSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bookNameSize.TextAlignLocked = false;
            this.bookNameSize.TextColorKey = null;
            this.bookNameSize.TextDatabaseKey = null;
            this.bookNameSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.bookNameSize.TextMargin = 0;
            this.bookNameSize.TextOpacity = 255;
            this.bookNameSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.bookNameSize.TextUseParentText = true;
            this.bookNameSize.Trimming = System.Drawing.StringTrimming.Word;

            this.editPictureBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.editPictureBtn.Checked = false;
            this.editPictureBtn.DatabaseKey = "Edit.EditPicture";
            this.editPictureBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.editPictureBtn.Hilighted = false;
            this.editPictureBtn.IdentifierForControl = null;
            this.editPictureBtn.Location = new System.Drawing.Point(1706, 460);
            this.editPictureBtn.Name = "editPictureBtn";
            this.editPictureBtn.SecureLogging = false;
            this.editPictureBtn.Size = new System.Drawing.Size(190, 160);
            this.editPictureBtn.StaticContentControl = true;
            this.editPictureBtn.TabIndex = 99;
            this.editPictureBtn.Text = "editPictureBtn";
            this.editPictureBtn.TextAlignLocked = false;
            this.editPictureBtn.TextColorKey = "Form.SmallButtonLabel";
            this.editPictureBtn.TextDatabaseKey = "Edit.EditPicture";
            this.editPictureBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.editPictureBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.editPictureBtn.TextMargin = 0;
            this.editPictureBtn.TextOpacity = 255;
            this.editPictureBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editPictureBtn.TextUseParentText = false;
            this.editPictureBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.editPictureBtn.UseVisualStyleBackColor = true;
            this.editPictureBtn.Click += new System.EventHandler(this.editPictureBtn_Click);
            // 
            // addTextBtn
            // 
            this.addTextBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.addTextBtn.Checked = false;
            this.addTextBtn.DatabaseKey = "Edit.AddText";
            this.addTextBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.addTextBtn.Hilighted = false;
            this.addTextBtn.IdentifierForControl = null;
            this.addTextBtn.Location = new System.Drawing.Point(1706, 260);
            this.addTextBtn.Name = "addTextBtn";
            this.addTextBtn.SecureLogging = false;
            this.addTextBtn.Size = new System.Drawing.Size(190, 160);
            this.addTextBtn.StaticContentControl = true;
            this.addTextBtn.TabIndex = 100;
            this.addTextBtn.Text = "addTextBtn";
            this.addTextBtn.TextAlignLocked = false;
            this.addTextBtn.TextColorKey = "Form.SmallButtonLabel";
            this.addTextBtn.TextDatabaseKey = "Edit.AddText";
            this.addTextBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.addTextBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.addTextBtn.TextMargin = 0;
            this.addTextBtn.TextOpacity = 255;
            this.addTextBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.addTextBtn.TextUseParentText = false;
            this.addTextBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.addTextBtn.UseVisualStyleBackColor = true;
            this.addTextBtn.Click += new System.EventHandler(this.addTextBtn_Click);

            this.changeInputBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.changeInputBtn.Checked = false;
            this.changeInputBtn.DatabaseKey = "EditPanel.GetMorePictures";
            this.changeInputBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.changeInputBtn.Hilighted = false;
            this.changeInputBtn.IdentifierForControl = null;
            this.changeInputBtn.Location = new System.Drawing.Point(1512, 460);
            this.changeInputBtn.Name = "changeInputBtn";
            this.changeInputBtn.SecureLogging = false;
            this.changeInputBtn.Size = new System.Drawing.Size(190, 160);
            this.changeInputBtn.StaticContentControl = true;
            this.changeInputBtn.TabIndex = 99;
            this.changeInputBtn.Text = "changeLayoutBtn";
            this.changeInputBtn.TextAlignLocked = false;
            this.changeInputBtn.TextColorKey = "Form.SmallButtonLabel";
            this.changeInputBtn.TextDatabaseKey = "FormBorderComposition.ChangeInput";
            this.changeInputBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.changeInputBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.changeInputBtn.TextMargin = 0;
            this.changeInputBtn.TextOpacity = 255;
            this.changeInputBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeInputBtn.TextUseParentText = false;
            this.changeInputBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.changeInputBtn.UseVisualStyleBackColor = true;
            this.changeInputBtn.Click += new System.EventHandler(this.changeInputBtn_Click);

			this.rotateBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.rotateBtn.Checked = false;
			this.rotateBtn.DatabaseKey = "Edit.Rotate";
			this.rotateBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.rotateBtn.Hilighted = false;
            this.rotateBtn.IdentifierForControl = null;
            this.rotateBtn.Location = new System.Drawing.Point(1512, 260);
            this.rotateBtn.Name = "rotateBtn";
            this.rotateBtn.SecureLogging = false;
            this.rotateBtn.Size = new System.Drawing.Size(190, 160);
            this.rotateBtn.StaticContentControl = true;
            this.rotateBtn.TabIndex = 99;
            this.rotateBtn.Text = "rotateBtn";
            this.rotateBtn.TextAlignLocked = false;
            this.rotateBtn.TextColorKey = "Form.SmallButtonLabel";
            this.rotateBtn.TextDatabaseKey = "FormComboLayout.Rotate";
            this.rotateBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Standard;
            this.rotateBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.rotateBtn.TextMargin = 0;
            this.rotateBtn.TextOpacity = 255;
            this.rotateBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rotateBtn.TextUseParentText = false;
            this.rotateBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.rotateBtn.UseVisualStyleBackColor = true;
            this.rotateBtn.Click += new System.EventHandler(this.rotateBtn_Click);
			// 
			// FormRuckZuckCoverPageComposition
			// 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.editPictureBtn);
			this.Controls.Add(this.addTextBtn);
            this.Controls.Add(this.changeInputBtn);
            this.Controls.Add(this.rotateBtn);
            this.Controls.Add(this.bookNameSize);
            this.Controls.Add(this.titlePageLbl);
			this.Controls.Add(this.smoothScrollBox1);
			this.Controls.Add(this.pagePreviewComposition);
            this.MessageTextKey = "FormRuckZuckCoverPageComposition.Message";
			this.Name = "FormRuckZuckCoverPageCompositionXL";
            this.ShowInTaskbar = false;
			this.Text = "FormRuckZuckCoverPageCompositionXL";
            this.Controls.SetChildIndex(this.pagePreviewComposition, 0);
            this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
            this.Controls.SetChildIndex(this.titlePageLbl, 0);
            this.Controls.SetChildIndex(this.bookNameSize, 0);
            this.Controls.SetChildIndex(this.rotateBtn, 0);
            this.Controls.SetChildIndex(this.changeInputBtn, 0);
            this.Controls.SetChildIndex(this.addTextBtn, 0);
            this.Controls.SetChildIndex(this.editPictureBtn, 0);
            this.ResumeLayout(false);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Composite metadata read from Editor on each preview rebuild; its Background feeds the
		/// border layer, and LeavingForm writes it back.
		/// </summary>
		ILayeredComposite LayeredComposite { get; set; }
        /// <summary>
        /// The product being edited, refreshed from the controller's CurrentProductInfo on each
        /// preview; null until the first preview arrives, which makes LeavingForm skip the
        /// write-back.
        /// </summary>
        IEditImage Editor { get; set; }

		/// <summary>
		/// Uses an as cast, so it is null when the base Controller is not this view's controller
		/// type.
		/// </summary>
		FormRuckZuckCoverPageComposition.IController MyController
		{
			get { return Controller as FormRuckZuckCoverPageComposition.IController; }
		}

		#endregion

		#region Constructor

		public FormRuckZuckCoverPageCompositionXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings)
            : base(viewSettings)
		{
			// The lines after this override some InitializeComponent values; most visibly the
			// selection highlight becomes ShowWhenFocused instead of ShowAlways.
			InitializeComponent();

			//Setup the editor with the RuckZuckPageEditor requirements
			pagePreviewComposition.DefaultScaleApplicationMode = ScaleApplicationMode.FitToLayerBounds;
			pagePreviewComposition.LayerHitTestMode = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HitTestMode.HitTestRoi;
			pagePreviewComposition.DefaultPrimaryLayerRoiTreatment =
				Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.PrimaryLayerRoiTreatment.RoiAppliesToContentRegion;
			pagePreviewComposition.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.ShowWhenFocused;

			_logger = new LoggingHelper("FormRuckZuckCoverPageCompositionXL");
			_media = MediaSupport.Instance;
            Editor = null;
		}

		/// <summary>
		/// Hides and disposes the edit panel and clears the field, so a later click or activation
		/// sees no panel; it does nothing when there is none.
		/// </summary>
		private void DisposeEditPanels()
		{
			if (_editPicturePanel != null)
			{
				_editPicturePanel.Hide();
				_editPicturePanel.Dispose();
				_editPicturePanel = null;
			}
		}

		#endregion

		#region Dispose
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unsubscribes from the controller first so no preview or layout callback reaches
				// a form being torn down.
				RemoveEventHandlers();

				if (smoothScrollBox1 != null)
				{
					// Walks every row of the strip to detach the cell handlers before the rows are
					// removed; a failure on one cell is logged and the loop goes on.
					for (int j = 0; j < smoothScrollBox1.NumberOfRows; j++)
					{
						foreach (Control ctrl in smoothScrollBox1.GetControlsInRow(j))
						{
							try
							{
								TNCollageCellXL tnSmallCell = ctrl as TNCollageCellXL;
								if (tnSmallCell != null)
								{
									tnSmallCell.ImageCellTouched -= _TNScrollImageCell_ImageCellTouched;
									tnSmallCell.MouseDown -= _TNScrollImageCell_MouseDown;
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
				// Suspends the editor and clears its layers; any exception here is ignored so the
				// rest of the disposal still runs.
				try
				{
					suspendRendering();
				}
				catch (Exception)
				{
				}

				if (_pleaseWaitBox != null)
				{
					_pleaseWaitBox.Dispose();
					_pleaseWaitBox = null;
				}

				if (_editPicturePanel != null)
				{
					_editPicturePanel.Dispose();
					_editPicturePanel = null;
				}
				if (_dragWindow != null)
				{
					_dragWindow.Dispose();
					_dragWindow = null;
				}

				if (components != null)
				{
					components.Dispose();
					components = null;
				}
			}
			base.Dispose(disposing);
		}
		#endregion
		#region Events

		/// <summary>
		/// Keeps the product model in step with the editor: a selection change records the layer
		/// index, and a content ROI or image change copies that layer's ROI back into the picture
		/// it shows.
		/// </summary>
		private void pagePreviewComposition_LayerChanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
		{
			int pageImageIndex;
			switch (whatChanged)
			{
				case ImaCompositionEditor.LayerChangeMode.SelectedLayer:
					{
						//we have selected a layer. Let's figure it out
						_currentSelectedImageLayer = pagePreviewComposition.SelectedLayerIndex;
						break;
					}
				case ImaCompositionEditor.LayerChangeMode.LayerContentRoi:
				case ImaCompositionEditor.LayerChangeMode.LayerContentImage:
					{
                        if (Editor is ProductInfo)
						{
							Roi tempRoi;
							pageImageIndex = 0;
							// GetLayerContentRoi returns the ROI in image space and writes the
							// picture's index into pageImageIndex, which then picks the image
							// supplier inside ProductInfo.
							tempRoi = new Roi(pagePreviewComposition.GetLayerContentRoi(layerIndex, ref pageImageIndex));

                            ((IImageDataSupplier)((ProductInfo)Editor)[pageImageIndex]).RegionOfInterest = tempRoi;
                            // The panel's move and zoom buttons depend on the ROI just changed, so
                            // they are refreshed here.
                            if (_editPicturePanel != null)
                            {
                                _editPicturePanel.UpdateButtons();
                            }
						}
						break;
					}
			}
		}

		private void pagePreviewComposition_MouseDown(object sender, MouseEventArgs e)
		{
		}
		//This event is what we do after we receive top level instructions from the presenter
		//figure out what we need to display on the controls and show them
		private void MyController_PageLayoutComplete()
		{
			//Do we need to use an invoke to get to the display thread from the command thread?
			if (this.InvokeRequired)
			{
				//check the current active form.  If we aren't active, we don't want to 
				//initiate any more events, because they just pile up waiting.
				if (!IsActiveForm) return;
				// Asynchronous, so the controller's thread is not blocked while the UI thread
				// handles the layout.
				BeginInvoke(new PageLayoutCompleteHandler(DoLayoutComplete));
			}
			else
			{
				DoLayoutComplete();
			}
		}

		/// <summary>
		/// Execute the implementation inside of the form's thread
		/// </summary>
		private void DoLayoutComplete()
		{
			// Asks only for page 0; the image comes back through PreviewPageReady. Nothing is
			// asked for while the form is inactive or the media-removed dialog is showing.
			if (IsActiveForm && !MediaRemovedDialogUp)
            {
                MyController.GetPreviewPage(0);
            }
		}

		/// <summary>
		/// Shows a modal OK/Cancel warning and returns true only when the first button (index 0) is
		/// pressed.
		/// </summary>
		protected bool ShowDiscardChangesWarning()
		{
			KioskMessageBoxXL areYouSureBox = new KioskMessageBoxXL();
			//The Yes button should be the default (image) button, and the No button should be the "other" (text) button
			areYouSureBox.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
			areYouSureBox.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
			areYouSureBox.AutoDismissButtonIndex = 0;
			areYouSureBox.AutoDismissSeconds = 0;
			areYouSureBox.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            areYouSureBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
			areYouSureBox.Owner = this;
			areYouSureBox.ShowDialog();

			int ind = areYouSureBox.ButtonPressed;
			areYouSureBox.Dispose();
			areYouSureBox = null;

			// Uh, okay, Yes is the default. 
			return ind == 0;
		}
		#endregion

		#region Workflow


		/// <summary>
		/// The user has failed to request this form the "normal" way, by clicking a button
		/// They have instead started down a whole different path. Do whatever cleanup we need
		/// to do before moving on to their next action.
		/// </summary>
		public override void HandleAction()
		{
			// Every entry point checks FormActive, so actions arriving after the form has been
			// left are ignored.
			if (!FormActive) 
				return;
			LeavingForm();
			MyController.HandleAction();
		}

		private void LeavingForm()
		{
			// Cleared before anything else so preview callbacks still in flight return at their
			// FormActive check.
			FormActive = false;

			//update the metadata
			if (Editor != null)
			{
				lock (_renderLock)
				{
					// Stores the current LayeredComposite back into the product through its edit
					// helper, under the render lock so it cannot interleave with a layer rebuild.
					var editHelper = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
					editHelper.LayeredComposite = LayeredComposite;
					Editor.EndEdit(true);
				}
			}
			DisposeEditPanels();
			pagePreviewComposition.Visible = false;
		}

		/// <summary>
		/// The user has clicked the previous button, Move to the previous view
		/// </summary>
		public override void HandlePrevious()
		{
			if (!FormActive) 
				return;
			// Going back and returning later reapplies the graphic background on the next
			// activation.
			_applyBackground = true;
			StopCheckingForMediaGone();

			if (_editPicturePanel != null)
				_editPicturePanel.Hide();

			MyController.HandlePrevious();
		}


		/// <summary>
		/// The user has decided that they wish to restart their current order (it's still unprinted)
		/// ask them if this is what they really want
		/// </summary>
		/// <returns></returns>
		protected override bool VerifyStartOver()
		{
			// A forced start over returns true without asking; otherwise the base class asks, and
			// a confirmed reset hides the edit panel and marks the background for reapplying.
			bool returnVal = false;
			if (!FormActive) 
				return false;
			//Check whether or not we should indeed abort this form, based on the model
			//this is also the authority to ask the user if they really want to do this.
			if (ForceStartOver)
			{
				//We are for sure aborting, don't bother the customer with silly questions. Just
				//return the cancel value;
				return true;
			}
			returnVal = base.VerifyStartOver();

			if (returnVal)
			{
				if (_editPicturePanel != null)
					_editPicturePanel.Hide();

				//Reset the director object here.
				_applyBackground = true;
			}
			return returnVal;
		}	

		/// <summary>
		/// The system has determined that our time is about up, reset to start over.
		/// </summary>
		public override void HandleTimeout()
		{
			base.HandleTimeout();
		}

		#endregion


		#region Custom Events
		/// <summary>
		/// Entry point for the controller's PreviewPageReady event; moves the call to the UI thread
		/// when needed and drops it off-thread if the form is not active.
		/// </summary>
		private void MyController_PreviewPageReady(int pageIndex, Image img)
		{
			if (this.InvokeRequired)
			{
				if (!IsActiveForm) return;
				BeginInvoke(new PreviewPageReadyHandler(DoPreviewPageReady), new object[] { pageIndex, img });
			}
			else
			{
				DoPreviewPageReady(pageIndex, img);
			}
		}

		/// <summary>
		/// Rebuilds the whole preview from the controller's current state instead of patching the
		/// old layers; visual synchronization is suspended while layers are added and resumed at
		/// the end.
		/// </summary>
		private void DoPreviewPageReady(int pageIndex, Image img)
		{
			try
			{
				if (!FormActive)
					return;
				if (pageIndex == _currentPreviewPage)
				{
					lock (_renderLock)
					{
						//Suspend the rendering of the composition editor until all of the layers have been setup
						//resume the rendering once all of the setup has finished
						pagePreviewComposition.SuspendVisualSynchronization();
						int existingLayer = pagePreviewComposition.GetLayerIndex("text");

						//Remove the text layer - we will add it back in after we update the image layer
						if (existingLayer >= 0)
							pagePreviewComposition.RemoveLayer(existingLayer);

						// After the text layer is removed by name, every other layer is cleared
						// too, and ForeColor is matched to BackColor.
						pagePreviewComposition.RemoveAllLayers();
						pagePreviewComposition.ForeColor = pagePreviewComposition.BackColor;

						//Get an updated composite metadata information to setup all of the layers again
						Editor = MyController.CurrentProductInfo as IEditImage;
						var editHelper = Editor.BeginEdit(EditNames.LayeredCompositeName, false) as LayeredCompositeHelper;
						// A null helper leaves LayeredComposite null.
						LayeredComposite = editHelper == null ? null : editHelper.LayeredComposite;
						Editor.EndEdit(true);

						Image bkgImg = null;
						Image overMediaImg = img;
						RectangleF activeImageRoi = MyController.ActiveImageROI;
						// The cover uses a single hole: index 0's rectangle and angle are passed
						// to AddBorderLayer as one-element arrays.
						var holeRect = new List<RectangleF> { MyController.GetImageHole(0) };
						var holeAngle = new List<double> { MyController.GetImageHoleAngle(0) };
						bkgImg = MyController.GetImageInCover();

						//Setup content in the background image
						//we have selected a layer, we're forcing the setting of the image for the layer
						//then we will deselect it because we don't want to monitor it anymore
						if (pagePreviewComposition.LayerCount == 0)
						{
							// The border layer carries the composite's background, the cover image
							// from GetImageInCover and the active ROI; hole 0 is then selected so
							// SetLayerImageAndContent below fills it.
							_currentSelectedImageLayer = pagePreviewComposition.AddBorderLayer(
								overMediaImg,
								holeRect.ToArray(),
								holeAngle.ToArray(),
								LayeredComposite.Background, 0, bkgImg, activeImageRoi);
							pagePreviewComposition.SelectLayerContentHole(_currentSelectedImageLayer, 0);
						}

						pagePreviewComposition.SetLayerImageAndContent(_currentSelectedImageLayer, img, true, bkgImg, true, activeImageRoi);
						pagePreviewComposition.SelectedLayerIndex = _currentSelectedImageLayer;
						// The picture is switched to fill the layer bounds rather than the
						// constructor's default fit, and the bounds highlight is turned off for
						// this layer.
						pagePreviewComposition.SetLayerScaleApplicationMode(_currentSelectedImageLayer, ScaleApplicationMode.FillLayerBounds);
						pagePreviewComposition.DisableLayerBoundsHilight(_currentSelectedImageLayer);

						// The text image is requested at the editor's larger side; at the editor
						// size set in InitializeComponent (792 by 680) that is 792.
						Image txtImg = MyController.GetPageTextImage(pageIndex, Math.Max(pagePreviewComposition.Size.Width, pagePreviewComposition.Size.Height));

						//Add the text layer back - it will be at the top level, which is where we will want it
						if (txtImg != null)
						{
							// Added last, at the top level, and locked against selection,
							// rotation, moving and sizing so touches reach the picture beneath it.
							pagePreviewComposition.AddLayer(txtImg, "text", 0, 0, 1, 0, ImaCompositionEditor.AddLayerInfluence.AddAtTopLevel, Selectability.NotSelectable, Rotatability.NotRotatable, Movability.Immovable, Sizeability.Immovable);
						}
						pagePreviewComposition.SelectionHilightVisibility = Velneto.RetailPlatform.Gui.WinForm.ImaCompositionEditor.HilightVisibility.ShowWhenFocused;

						pagePreviewComposition.ResumeVisualSynchronization();

						if (!pagePreviewComposition.Visible)
						{
							pagePreviewComposition.Show();
						}
					}
				}
				// Clearing this re-enables thumbnail taps, drags and the side buttons once the new
				// preview is in place.
				addingPicture = false;
				//Update the state of these buttons, because somehow we haven't been doing this correctly.
				if (_editPicturePanel != null)
				{
					_editPicturePanel.UpdateButtons();
				}

				SetupButtons();
			}
			catch (Exception e)
			{
				// Errors are logged and not rethrown, because this runs as an event callback on
				// the UI thread.
				_logger.LogErr("DoPreviewPageReady(): Error updating ImaCompositionEditor!  " + e.ToString());
			}
		}
		#endregion

		#region private methods
        protected void setNameSizeLabel()
        {
            // The book name is turned into a metric or English text key before its display text is
            // looked up.
            string nameKey = _media.GetMetricOrEnglishKey(MyController.PhotoBookName);
            bookNameSize.Text = _media.GetTextString(nameKey);
        }

		#endregion

		#region KioskViewBase overrides

		/// <summary>
		/// Activation order matters: the please-wait box is shown first, the controller is entered,
		/// events are re-subscribed before LayoutPages so the completion is not missed, and the box
		/// is hidden last.
		/// </summary>
		public override void KioskViewActivated()
		{
			InitPleaseWait();
			FormActive = true;
			ForceStartOver = false;

			MyController.EnteringForm();
			if (_applyBackground)
			{
				MyController.ApplyGraphicBackground();
				_applyBackground = false;
			}
			// Removing before adding keeps one subscription even when the form is activated more
			// than once.
			MyController.PageLayoutComplete -= MyController_PageLayoutComplete;
			MyController.PageLayoutComplete += MyController_PageLayoutComplete;
            String[] stringargs = { "" };
            AudioKey = "FormRuckZuckCoverPageComposition.Instructions";
            MessageText = MediaSupport.Instance.GetTextStringSubst("FormRuckZuckCoverPageComposition.Message", stringargs);
            MessageTextKey = "";
			Interval = 3000;

			//Tell the photobook to start checking for the media being gone
			StartCheckingForMediaGone();
			MyController.PreviewPageReady -= MyController_PreviewPageReady;
			MyController.PreviewPageReady += MyController_PreviewPageReady;
			// Starts the asynchronous layout; the preview arrives later through PageLayoutComplete
			// and then PreviewPageReady.
			MyController.LayoutPages();
			SetupThumbnails();
			SetupButtons();
			pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.RoiPanning;

			// A missing corner graphic is ignored; the editor keeps working without the zoom icon.
			try
			{
				//Get the icon for the moving of the image normally on the preview
				Image iconImage = MediaSupport.Instance.GetButtonGraphic("Corner.Zoom", ButtonGraphicType.Normal);
				pagePreviewComposition.SetLayerCornerGraphic(ImaCompositionEditor.LayerCorners.BottomRight, iconImage);
			}
			catch (Exception)
			{
			}

			// Restores an edit panel left open when the form was last shown, in the mouse mode the
			// panel needs.
			if (!editPanelClosed && _editPicturePanel != null)
			{
				pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.SelectionAndExpansion;
				pagePreviewComposition.SelectedLayerIndex = _currentSelectedImageLayer;
				_editPicturePanel.Owner = this;
				_editPicturePanel.Show();
			}

			setNameSizeLabel();

			//Don't add picture until we get here
			addingPicture = false;

			//Don't highlight the edit area
			pagePreviewComposition.HilightColor = Color.FromArgb(0, 0, 0, 0);
			hidePleaseWait();
		}

		public virtual void KioskViewRemoved()
		{
			FormActive = false;
			StopCheckingForMediaGone();
		}

		/// <summary>
		/// Centres the box over the form: for a form 1920 wide at X 0 and a box 600 wide, X is
		/// (1920 - 600) / 2 = 660.
		/// </summary>
		protected void InitPleaseWait()
		{
			_pleaseWaitBox = new KioskMessageBoxXL();
			_pleaseWaitBox.MessageDatabaseKey = "Common.PreparingPreview";
			_pleaseWaitBox.BackgroundDatabaseKey = "Dialog.Background.Info";
			_pleaseWaitBox.Owner = this;
			_pleaseWaitBox.Location = new System.Drawing.Point(Location.X + (Width - _pleaseWaitBox.Width) / 2, Location.Y + (Height - _pleaseWaitBox.Height) / 2);
			_pleaseWaitBox.Show();
			_pleaseWaitBox.BringToFront();
		}

		/// <summary>
		/// Also re-enables the form; it does nothing when no box is showing.
		/// </summary>
		protected void hidePleaseWait()
		{
			if (_pleaseWaitBox != null)
			{
				_pleaseWaitBox.SendToBack();
				_pleaseWaitBox.Hide();
				_pleaseWaitBox.Visible = false;
				this.Enabled = true;
				_pleaseWaitBox.Dispose();
				_pleaseWaitBox = null;
			}
		}
		#endregion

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
			get { return "Common.Continue"; }
		}

		#endregion

		#region IProvideScrollingControls Members

		/// <summary>
		/// Called by the scroll box when it no longer needs a cell, which is disposed here.
		/// </summary>
		public void DoneWithControl(Control control, int controlnum)
		{
			control.Dispose();
		}

		/// <summary>
		/// Builds the cell for thumbnail controlnum; its label is the 1-based number (control 0
		/// shows "1"), and its Tag keeps the 0-based index that a drag carries to the drop.
		/// </summary>
		public Control GetControl(int controlnum)
		{
			TNCollageCellXL _TNScrollEndSheetCell = new TNCollageCellXL();
			_TNScrollEndSheetCell.CellIndex = controlnum;
			_TNScrollEndSheetCell.EditsButtonVisible = false;
			_TNScrollEndSheetCell.Expanded = false;
			_TNScrollEndSheetCell.AlternateProductText = String.Format("{0}", controlnum + 1);
			_TNScrollEndSheetCell.UseAlternateProductText = true;
			_TNScrollEndSheetCell.ShowProductLabel = true;
			_TNScrollEndSheetCell.ImageCellTouched += _TNScrollImageCell_ImageCellTouched;
			_TNScrollEndSheetCell.MouseIsDown += _TNScrollImageCell_MouseDown;
			_TNScrollEndSheetCell.Tag = controlnum;
			_TNScrollEndSheetCell.ImageID = "";
			_TNScrollEndSheetCell.Name = String.Format("imageCell{0}", controlnum);

			if (_TNScrollEndSheetCell != null)
				_TNScrollEndSheetCell.Title = "";
			else
				_TNScrollEndSheetCell.Filename = "";

			_TNScrollEndSheetCell.MaximumQuantity = -1;
			_TNScrollEndSheetCell.ProductInfo = "";
			_TNScrollEndSheetCell.Quantity = 0;
			_TNScrollEndSheetCell.Selectable = true;
			_TNScrollEndSheetCell.ToggleMode = true;
			_TNScrollEndSheetCell.WarningVisible = false;

			// Stores the cell in the array created by SetupThumbnails, so controlnum must be below
			// NumberOfThumbnails.
			_TNScrollImageCells[controlnum] = _TNScrollEndSheetCell;
			return _TNScrollEndSheetCell;
		}

		/// <summary>
		/// Starts a drag of the thumbnail unless a picture is being placed; the window is centred
		/// on the cursor, so with the cursor at (500, 900) and a 148 by 100 image it sits at (426,
		/// 850).
		/// </summary>
		private void _TNScrollImageCell_MouseDown(object sender, EventArgs e)
		{
			if (!((TNCollageCellXL)sender).Selectable) return;
			if (!addingPicture)
			{
				_dragWindow = new DragWindow();
				_dragWindow.Opacity = 0.5;
				_dragWindow.Image = ((TN32ImageCellXL)((TNCollageCellXL)sender)).Picture;

				Point p = new Point();
				GetCursorPos(ref p);
				_dragWindow.Location = new Point(p.X - _dragWindow.Image.Width / 2,
					p.Y - _dragWindow.Image.Height / 2);

				_dragWindow.Tag = ((TNCollageCellXL)sender).Tag;
				_dragWindow.TopMost = true;
				_dragWindow.Show();
				_dragWindow.Width = _dragWindow.Image.Width;
				_dragWindow.Height = _dragWindow.Image.Height;
				_dragWindow.BringToFront();
				// This form receives the drop through IDragWindowTarget: Position gets the drop
				// point, then WasLetGo is called.
				_dragWindow.StartDragging(this);
			}
		}

		/// <summary>
		/// Suspend the rendering of the compositino editor
		/// </summary>
		public void suspendRendering()
		{
			if (pagePreviewComposition != null)
			{
				pagePreviewComposition.SuspendVisualSynchronization();
				pagePreviewComposition.RemoveAllLayers();
			}
		}
		/// <summary>
		/// Resume the rendering of the compositino editor
		/// </summary>
		public void resumeRendering()
		{
			pagePreviewComposition.ResumeVisualSynchronization();
			if (!pagePreviewComposition.Visible)
			{
				pagePreviewComposition.Show();
			}
		}
		/// <summary>
		/// A tap places the touched picture: it is put on the page by CellIndex and the pages are
		/// laid out again, with addingPicture blocking more taps until DoPreviewPageReady clears
		/// it.
		/// </summary>
		public void _TNScrollImageCell_ImageCellTouched(object sender, EventArgs e)
		{
			if (!FormActive)
				return;

			//we consume and ignore selects of disabled TN. this protects against system response weirdness
			if (!((TNCollageCellXL)sender).Selectable) return;

			//launch the add images to layout asynchronous thing
			if (!addingPicture)
			{
				addingPicture = true;
				int pictureIndex = ((TN32ImageCellXL)((TNCollageCellXL)sender)).CellIndex;
				MyController.PutPictureOnPage(pictureIndex);

				//Ask the controller to layout pages, ask to for notification that the layout is complete
				MyController.PreviewPageReady -= MyController_PreviewPageReady;
				MyController.PreviewPageReady += MyController_PreviewPageReady;
				MyController.LayoutPages();
			}
		}

		#endregion
		#region IProvideIRenderables Members

		/// <summary>
		/// Renders come back asynchronously and in any order; each carries its control, so the
		/// picture goes to the right cell.
		/// </summary>
		public void ImageReady(Image img, Control control, int controlnum, int imagenum)
		{
			if (this.InvokeRequired)
			{
				if (!IsActiveForm) return;
				BeginInvoke(new IProvideIRenderablesReadyHandler(ImageReady), new object[] { img, control, controlnum, imagenum });
			}
			else
			{
				try
				{
					//Note that we are asynchronously responding to renderables being available
					//there is no guarantee that they come in the order that we request them in
					//but each knows the page number, so we can set them accordingly.

					TNCollageCellXL tnCell = control as TNCollageCellXL;
					if (tnCell != null)
					{
						tnCell.Picture = img;
					}
					// A cell without an image is made unselectable, so it cannot be tapped or
					// dragged.
					tnCell.Selectable = ((img == null) ? false : true);
				}
				catch (Exception ex)
				{
					_logger.LogErr("Image Ready threw an error. " + ex.Message + ex.StackTrace);
				}
			}
		}

		/// <summary>
		/// Renders come from the controller's product item at controlnum; the result is delivered
		/// later through ImageReady.
		/// </summary>
		public IRenderable ImageRenderable(Control control, int controlnum, int imagenum)
		{
			// The control isn't a UCBatchFileTN so we have to get the renderable through the
			// controller, which will call our ImageReady() call when it gets done.
			return MyController.CurrentProductItems[controlnum].RenderProductItem();
		}

		public int MaxDimension(Control control, int controlnum, int imagenum)
		{
			return 148;
		}

		public int NumberofRenders(Control control, int controlnum)
		{
			return 1;
		}

		#endregion
		#region IEditPicturePanel Members

		/// <summary>
		/// Opens a fresh edit panel whose button tags are all handled in anyButtonClick, and
		/// switches the editor to selection and expansion mode.
		/// </summary>
		private void editPictureBtn_Click(object sender, EventArgs e)
		{
			if (!FormActive)
				return;
			if (!addingPicture)
			{
				ArrayList btns = new ArrayList();
				string[] buttons = { "ZoomIn", "ZoomOut", "Rotate", "Enhancement", "ZoomCropEditButton", "RetouchEditButton", 
										   "PetEyeEditButton", "RedEyeEditButton", "SepiaEditButton", "BritContEditButton", "VibrancyEditButton", "ColorAdjustEditButton" };
				foreach (string button in buttons)
					btns.Add(button);
				DisposeEditPanels();
				_editPicturePanel = new FormEditPicturePanelXL(this, btns);
				_isEditPanelClosed = false;

				pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.SelectionAndExpansion;
				_editPicturePanel.Owner = this;
				_editPicturePanel.Show();
			}
		}

		/// <summary>
		/// Snapshots the page without its text: the text layer is hidden, the editor is frozen to
		/// an image, and the layer is shown again before the snapshot goes to the controller for
		/// page 0.
		/// </summary>
		private void addTextBtn_Click(object sender, EventArgs e)
		{
			if (!FormActive)
				return;
			if (!addingPicture)
			{
				//Find the text layer and hide it
				pagePreviewComposition.SuspendVisualSynchronization();
				int existingLayer = pagePreviewComposition.GetLayerIndex("text");

				if (existingLayer >= 0)
				{
					pagePreviewComposition.SetLayerVisibility(existingLayer, false);
				}
				pagePreviewComposition.ResumeVisualSynchronization();
				//no text should be shown - we have hidden the layer

				Image runtimeImage = pagePreviewComposition.Freeze();
				
                //turn the layer back on
				if (existingLayer >= 0)
					pagePreviewComposition.SetLayerVisibility(existingLayer, true);

                //Add text to the page image, and bring it back to the display
                MyController.AddPageTextButtonClicked(0, runtimeImage);
			}
		}

        /// <summary>
        /// The controller rotates the real picture, and the preview layer is turned locally by
        /// Rotate270FlipNone so the screen changes at once without a new render.
        /// </summary>
        private void rotateBtn_Click(object sender, EventArgs e)
        {
            if (!FormActive)
                return;
            if (!addingPicture)
            {
                // Actually do the rotate
                MyController.RotatePicture(0);

                // Fix the preview sheet with a fake rotate. 
                pagePreviewComposition.RotateFlipLayerContentImage(pagePreviewComposition.SelectedLayerIndex, System.Drawing.RotateFlipType.Rotate270FlipNone);
            }
        }

		/// <summary>
		/// Hands the change of input source to the controller; the button does nothing while a
		/// picture is being placed.
		/// </summary>
		private void changeInputBtn_Click(object sender, EventArgs e)
		{
			if (!FormActive)
				return;
			if (!addingPicture)
			{
				//Call the controller command to remove the image at this index
				MyController.ChangeInput();
			}
		}

        /// <summary>
        /// Handles the edit panel's button tags. The first switch sends the full-screen edit tools
        /// to the controller after disposing the panel and returns; move, zoom and rotate fall
        /// through to the second switch; unknown tags do nothing.
        /// </summary>
        public void anyButtonClick(string buttonTag)
        {
            if (!FormActive)
                return;
            switch (buttonTag)
            {
                case "moveUp":
                case "moveDown":
                case "moveLeft":
                case "moveRight":
                case "ZoomIn":
                case "ZoomOut":
                case "Rotate":
                    break;
                case "Enhancement":
                    DisposeEditPanels();
                    MyController.EnhancePictureEdit(0);
                    return;
                case "RetouchEditButton":
                    DisposeEditPanels();
                    MyController.RetouchPictureEdit(0);
                    return;
                case "PetEyeEditButton":
                    DisposeEditPanels();
                    MyController.PetEyePictureEdit(0);
                    return;
                case "RedEyeEditButton":
                    DisposeEditPanels();
                    MyController.RedEyePictureEdit(0);
                    return;
                case "BritContEditButton":
                    DisposeEditPanels();
                    MyController.BritContPictureEdit(0);
                    return;
                case "SepiaEditButton":
                    DisposeEditPanels();
                    MyController.SepiaPictureEdit(0);
                    return;
                case "ColorAdjustEditButton":
                    DisposeEditPanels();
                    MyController.ColorAdjustPictureEdit(0);
                    return;
                case "VibrancyEditButton":
                    DisposeEditPanels();
                    MyController.ColorRestoreEdit(0);
                    return;
                case "ZoomCropEditButton":
                    DisposeEditPanels();
                    MyController.ZoomCropPictureEdit(0);
                    return;
            }

            switch (buttonTag)
            {
                // Each move step is ZoomFactor - 1 in image space, 0.05 at the editor's 1.05
                // factor. Here Y grows and is clamped so the ROI ends at 1: Y 0.9 with height 0.2
                // becomes 0.95, then is clamped to 0.8.
                case "moveUp":
                    {
                        RectangleF imgRoi;
                        //Get picture index 
                        int imgInd = 0;
                        //Get the actual RegionOfInterrest in image space for selected image layer
                        imgRoi = pagePreviewComposition.GetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, ref imgInd);

                        //Update the RegionOfInterrest for selected image layer in image space
                        imgRoi.Y += pagePreviewComposition.ZoomFactor - 1;
                        if ((imgRoi.Y + imgRoi.Height) > 1.0F)
                        {
                            imgRoi.Y = 1.0F - imgRoi.Height;
                        }
                        //Set the update RegionOfInterrest for selected image layer
                        pagePreviewComposition.SetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, imgRoi);
                    
                        // Called directly so the nudged ROI reaches the product model the same way
                        // an interactive pan does.
                        pagePreviewComposition_LayerChanged(
                            pagePreviewComposition.SelectedLayerIndex,
                            LayeredComposite,
                            ImaCompositionEditor.LayerChangeMode.LayerContentRoi,
                            imgRoi.X,
                            imgRoi.Y);
                        break;
                    }
                // Y shrinks by one step and stops at 0: Y 0.03 becomes -0.02, then is clamped to
                // 0.
                case "moveDown":
                    {
                        RectangleF imgRoi;
                        //Get picture index 
                        int imgInd = 0;
                        //Get the actual RegionOfInterrest in image space for selected image layer
                        imgRoi = pagePreviewComposition.GetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, ref imgInd);

                        //Update the RegionOfInterrest for selected image layer in image space
                        imgRoi.Y -= pagePreviewComposition.ZoomFactor - 1;
                        if (imgRoi.Y < 0.0F)
                        {
                            imgRoi.Y = 0.0F;
                        }
                        //Set the update RegionOfInterrest for selected image layer
                        pagePreviewComposition.SetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, imgRoi);
                        
                        pagePreviewComposition_LayerChanged(
                            pagePreviewComposition.SelectedLayerIndex,
                            LayeredComposite,
                            ImaCompositionEditor.LayerChangeMode.LayerContentRoi,
                            imgRoi.X,
                            imgRoi.Y);
                        break;
                    }
                // X grows by one step and is clamped so the ROI's right edge stays at or below 1.
                case "moveLeft":
                    {
                        RectangleF imgRoi;
                        //Get picture index 
                        int imgInd = 0;
                        //Get the actual RegionOfInterrest in image space for selected image layer
                        imgRoi = pagePreviewComposition.GetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, ref imgInd);

                        //Update the RegionOfInterrest for selected image layer in image space
                        imgRoi.X += pagePreviewComposition.ZoomFactor - 1;
                        if ((imgRoi.X + imgRoi.Width) > 1.0F)
                        {
                            imgRoi.X = 1.0F - imgRoi.Width;
                        }
                        //Set the update RegionOfInterrest for selected image layer
                        pagePreviewComposition.SetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, imgRoi);
                        
                        pagePreviewComposition_LayerChanged(
                            pagePreviewComposition.SelectedLayerIndex,
                            LayeredComposite,
                            ImaCompositionEditor.LayerChangeMode.LayerContentRoi,
                            imgRoi.X,
                            imgRoi.Y);
                        break;
                    }
                // X shrinks by one step and is clamped at 0.
                case "moveRight":
                    {
                        RectangleF imgRoi;
                        //Get picture index 
                        int imgInd = 0;
                        //Get the actual RegionOfInterrest in image space for selected image layer
                        imgRoi = pagePreviewComposition.GetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, ref imgInd);

                        //Update the RegionOfInterrest for selected image layer in image space
                        imgRoi.X -= pagePreviewComposition.ZoomFactor - 1;
                        if (imgRoi.X < 0.0F)
                        {
                            imgRoi.X = 0.0F;
                        }
                        //Set the update RegionOfInterrest for selected image layer
                        pagePreviewComposition.SetLayerContentRoi(pagePreviewComposition.SelectedLayerIndex, imgRoi);
                        
                        pagePreviewComposition_LayerChanged(
                            pagePreviewComposition.SelectedLayerIndex,
                            LayeredComposite,
                            ImaCompositionEditor.LayerChangeMode.LayerContentRoi,
                            imgRoi.X,
                            imgRoi.Y);
                        break;
                    }
                case "ZoomIn":
                    {
                        pagePreviewComposition.ZoomLayerContentIn(_currentSelectedImageLayer);
                        break;
                    }
                case "ZoomOut":
                    {
                        pagePreviewComposition.ZoomLayerContentOut(_currentSelectedImageLayer);
                        break;
                    }
                // Same real and preview rotation as the Rotate button, applied to the tracked
                // picture layer.
                case "Rotate":
                    {
                        // Actually do the rotate
                        MyController.RotatePicture(0);

                        // Fix the preview sheet with a fake rotate. 
                        pagePreviewComposition.RotateFlipLayerContentImage(_currentSelectedImageLayer, System.Drawing.RotateFlipType.Rotate270FlipNone);
                        break;
                    }

            }
        }

        /// <summary>
        /// Reports false when no layer is selected; otherwise it tests the Down flag from the
        /// editor's pan directions. Assignments are ignored.
        /// </summary>
        public bool moveDownEnabled
        {
            get
            {
                bool canMoveDown = false;

                if (pagePreviewComposition.SelectedLayerIndex == -1)
                {
                    return canMoveDown;
                }

                // CanPanLayerContentRoi returns a flag set, and each direction is tested with a
                // bitwise AND.
                ImaCompositionEditor.RoiPanDirection availableDirs = pagePreviewComposition.CanPanLayerContentRoi(_currentSelectedImageLayer);
                canMoveDown = ((availableDirs & ImaCompositionEditor.RoiPanDirection.Down) == ImaCompositionEditor.RoiPanDirection.Down);
                return canMoveDown;
            }
            set { }
        }

        public bool moveLeftEnabled
        {
            get
            {
                ImaCompositionEditor.RoiPanDirection availableDirs = pagePreviewComposition.CanPanLayerContentRoi(_currentSelectedImageLayer);
                bool canMoveLeft = ((availableDirs & ImaCompositionEditor.RoiPanDirection.Left) == ImaCompositionEditor.RoiPanDirection.Left);
                return canMoveLeft;
            }
            set { }
        }

        public bool moveRightEnabled
        {
            get
            {
                ImaCompositionEditor.RoiPanDirection availableDirs = pagePreviewComposition.CanPanLayerContentRoi(_currentSelectedImageLayer);
                bool canMoveRight = ((availableDirs & ImaCompositionEditor.RoiPanDirection.Right) == ImaCompositionEditor.RoiPanDirection.Right);
                return canMoveRight;
            }
            set { }
        }

        public bool moveUpEnabled
        {
            get
            {
                ImaCompositionEditor.RoiPanDirection availableDirs = pagePreviewComposition.CanPanLayerContentRoi(_currentSelectedImageLayer);
                bool canMoveUp = ((availableDirs & ImaCompositionEditor.RoiPanDirection.Up) == ImaCompositionEditor.RoiPanDirection.Up);
                return canMoveUp;
            }
            set { }
        }

        /// <summary>
        /// Asks the editor whether the picture layer can zoom further; the empty setter ignores
        /// assignments.
        /// </summary>
        public bool zoomInEnabled
        {
            get
            {
                return pagePreviewComposition.CanZoomContentIn(_currentSelectedImageLayer);
            }
            set { }
        }

        public bool zoomOutEnabled
        {
            get
            {
                return pagePreviewComposition.CanZoomContentOut(_currentSelectedImageLayer);
            }
            set { }
        }

		public bool editPanelClosed
		{
			get { return _isEditPanelClosed; }
			set { _isEditPanelClosed = value; }
		}
		#endregion

		#region IDragWindowTarget Members

		/// <summary>
		/// Write-only; the drag window sets the drop point just before WasLetGo.
		/// </summary>
		public Point Position
		{
			set
			{
				_dropPosition = value;
			}
		}
		/// <summary>
		/// A drop inside the preview places the dragged picture; a drop back on the same thumbnail
		/// it came from counts as a tap. Any other drop only disposes the drag windows.
		/// </summary>
		public void WasLetGo(DragWindow dw)
		{
			if (FormActive && !addingPicture)
			{
				// The preview's bounds are in form client coordinates, so the screen drop point is
				// converted with the form's PointToClient.
				if (pagePreviewComposition.Bounds.Contains(PointToClient(_dropPosition)))
				{
					addingPicture = true;
					int pictureIndex = int.Parse((_dragWindow.Tag).ToString());
					MyController.PutPictureOnPage(pictureIndex);
					MyController.PreviewPageReady -= MyController_PreviewPageReady;
					MyController.PreviewPageReady += MyController_PreviewPageReady;
					MyController.LayoutPages();
				}
				else
				{
					try
					{
						Point pt = smoothScrollBox1.PointToClient(_dropPosition);
						Control ctrl = smoothScrollBox1.GetControlAtPoint(pt);
						if (ctrl != null)
						{
							TNCollageCellXL smallCell = ctrl as TNCollageCellXL;
							if (smallCell != null)
							{
								int? nullableTag = smallCell.Tag as int?;
								// The picture is placed only when the cell under the drop has the
								// same index as the drag's Tag; any exception in this check is
								// ignored.
								if (nullableTag.Value == int.Parse((dw.Tag).ToString()))
								{
									addingPicture = true;
									int pictureIndex = int.Parse((dw.Tag).ToString());
									MyController.PutPictureOnPage(pictureIndex);
									MyController.PreviewPageReady -= MyController_PreviewPageReady;
									MyController.PreviewPageReady += MyController_PreviewPageReady;
									MyController.LayoutPages();
								}
							}
						}
					}
					catch (Exception)
					{
					}
				}
			}
			// Both the stored drag window and the one passed in are disposed, whichever branch
			// ran.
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

		#endregion

		#region IProvideIRenderables2 Members

		/// <summary>
		/// Thumbnails ask for medium-size images.
		/// </summary>
		public ImageSize ImageSize(Control control, int controlnum, int imagenum)
		{
			return Velneto.RetailPlatform.Imaging.Common.ImageSize.Medium;
		}

		#endregion

		/// <summary>
		/// Gates every handler; set by activation and cleared by LeavingForm and KioskViewRemoved.
		/// </summary>
		public bool FormActive { get; set; }

		#region IKioskViewTransition3 Members

		public void KioskViewReActivated()
		{
		}

		/// <summary>
		/// Disposing the panels keeps a floating panel from covering other forms and dialogs.
		/// </summary>
		public void KioskViewSuspended()
		{
            _logger.LogInfo("Form is no longer in the front.  We will dismiss the edit panels because it may block other forms and dialogs");
            DisposeEditPanels();
		}
		#endregion


        public bool rotateEnabled
        {
            get
            {
                return true;
            }
            set
            { }
        }

		/// <summary>
		/// After the media comes back, the model is cleared, cached renders are flushed, and the
		/// form is rebuilt as on activation. It returns false only when the form is not active.
		/// </summary>
		protected override bool MediaRemovedRetry()
		{
			if (!FormActive)
				return false;

            // Handlers are removed first so the += below does not add a second subscription.
            RemoveEventHandlers();
            //Get rid of things out of the model that we no longer want to have
            MyController.ClearOutEverything();

            //Flush the rendering cache - we don't want to show file not found if we had a render in progress earlier
            smoothScrollBox1.FlushAllRenders();

			MyController.EnteringForm();

			MyController.PageLayoutComplete += MyController_PageLayoutComplete;
			MyController.PreviewPageReady += MyController_PreviewPageReady;
            MyController.LayoutPages();


            SetupThumbnails();
			SetupButtons();
			pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.RoiPanning;

			try
			{
				//Get the icon for the moving of the image normally on the preview
				Image iconImage = MediaSupport.Instance.GetButtonGraphic("Corner.Zoom", ButtonGraphicType.Normal);
				pagePreviewComposition.SetLayerCornerGraphic(ImaCompositionEditor.LayerCorners.BottomRight, iconImage);
			}
			catch (Exception)
			{
			}

			if (!editPanelClosed && _editPicturePanel != null)
			{
				pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.SelectionAndExpansion;
				pagePreviewComposition.SelectedLayerIndex = _currentSelectedImageLayer;
				_editPicturePanel.Owner = this;
				_editPicturePanel.Show();
			}
			return true;
		}

		private void RemoveEventHandlers()
		{
			MyController.PageLayoutComplete -= MyController_PageLayoutComplete;
			MyController.PreviewPageReady -= MyController_PreviewPageReady;
		}

		/// <summary>
		/// Scrolls forward by ScrollingAmount rows, clamped to the last thumbnail: with 25
		/// thumbnails, top row 20 plus 10 gives 30, clamped to 24.
		/// </summary>
		private void nextThumbsBtn_Click(object sender, EventArgs e)
		{
			if (!FormActive)
				return;
			//Scroll the sheets next by one screenty
			//Determine where we are scrolled to, move one screenful
			//That is the number of rows on the screen area
			int topRow = smoothScrollBox1.NumberOfTopRow;
			topRow += smoothScrollBox1.ScrollingAmount;
			if (topRow >= MyController.NumberOfThumbnails)
			{
				topRow = MyController.NumberOfThumbnails - 1;
			}

			smoothScrollBox1.ScrollUntilRowAtTop(topRow);
		}

		/// <summary>
		/// Scrolls back by ScrollingAmount rows, clamped at row 0.
		/// </summary>
		private void previousThumbsBtn_Click(object sender, EventArgs e)
		{
			if (!FormActive)
				return;
			//Scroll the sheets back by one screenful
			int topRow = smoothScrollBox1.NumberOfTopRow;
			//reverse scrolled - back by the amount required
			topRow -= smoothScrollBox1.ScrollingAmount;
			if (topRow < 0)
			{
				topRow = 0;
			}

			smoothScrollBox1.ScrollUntilRowAtTop(topRow);
		}
		/// <summary>
		/// Enables the edit, rotate and add-text buttons; it runs on activation, after each preview
		/// and after a media retry.
		/// </summary>
		private void SetupButtons()
		{
            editPictureBtn.Enabled = true;
            rotateBtn.Enabled = true;
            addTextBtn.Enabled = true;
		}

		/// <summary>
		/// Rebuilds the strip: old rows are removed, a cell array sized to the thumbnail count is
		/// created, and pseudo controls are added with cell 0 as the template and this form as both
		/// the control and render provider.
		/// </summary>
		private void SetupThumbnails()
		{
			try
			{
					smoothScrollBox1.RemoveAllRows(true);
					_TNScrollImageCells = new TNCollageCellXL[MyController.NumberOfThumbnails];
					smoothScrollBox1.AddPsuedoControls(0, MyController.NumberOfThumbnails, 1, GetControl(0), this, this);
			}
			catch (Exception e)
			{
				// Errors are logged, leaving the strip empty rather than failing activation.
				_logger.LogErr("Problem setting up the form's smooth scroller.", e);
			}
		}
		private void smoothScrollBox1_ScrollEvent(int rownum)
		{
		}

		private void pagePreviewComposition_Click(object sender, EventArgs e)
		{
            //XL version does not need to have this functionality
		}

	}
}
