/*
 * Lets the user put one picture onto page 0 of a photo book, shown in a layered composition
 * editor, and adjust it. A strip of thumbnails is filled through the scroller's render callbacks
 * (GetControl, ImageRenderable, ImageReady). Tapping a thumbnail, or dragging it onto the preview,
 * stores its index in the controller, calls AddPictureToPageInfo and asks for page 0 again. The
 * controller answers through PreviewPageReady, and DoPreviewPageReady rebuilds every editor layer
 * from the controller's holes and edits. The addingPicture flag blocks further input until that
 * rebuild finishes, and FormActive makes every handler return early while another view is in
 * front.
 */
using System.Runtime.InteropServices;

namespace Velneto.PM.Views.ImageEdit
{
    using System;
    using System.Drawing;
  using System.Windows.Forms;
  using System.Collections;
  using System.Collections.Generic;
  using System.ComponentModel;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Input;
    using Velneto.RetailPlatform.Imaging.Common;
    using Velneto.RetailPlatform.Imaging.ImageObjects;
    using Velneto.RetailPlatform.Logging;
    using Velneto.PM.MIKEObjects;
    using Velneto.PM.GUIComponents;

    using Velneto.RetailPlatform.Config;

    using Velneto.PM.AppObjects;
    using CutOutHelper = Velneto.PM.AppObjects.PhotoBookHelper.CutOutHelper;
    using Velneto.RetailPlatform.SpecialtyProduct.Common;
    using Velneto.PM.Views.SelectionViews;
    using Velneto.RetailPlatform.Media;
    using Velneto.RetailPlatform.PhotoBook;

	/// <summary>
	/// Summary description for FormTitlePageComposition.
	/// </summary>
	public class FormTitlePageComposition : KpkFormBase, IKioskViewTransition2, IKioskViewTransition3, IKioskActionSettings, IProvideIRenderables2, IProvideScrollingControls, IEditPicturePanel, IDragWindowTarget, ISortPanel
  {
    /// <summary>
    /// The form only ever works with page 0. Every controller call passes this value, and
    /// DoPreviewPageReady ignores events for any other page index.
    /// </summary>
    private const int _currentPreviewPage = 0;
    private System.ComponentModel.Container components;
    private LoggingHelper _logger;
    /// <summary>
    /// Layered editor. Layer 0 is the background. The picture layers, the "text" layer, the "box"
    /// cutout outline and the "margin" layer are added on top and are rebuilt on each preview
    /// event.
    /// </summary>
    private ImaCompositionEditor pagePreviewComposition;
    private SmoothScrollBox smoothScrollBox1;
    protected TransparentLabel titlePageLbl;
    private TransparentLabel bookNameSize;
    protected CutOutHelper _cutout;
    private TransparentLabel editPictureLbl;
    private ImageButton editPictureBtn;
    private TransparentLabel addTextLbl;
    private ImageButton addTextBtn;
    private TransparentLabel changeLayoutLbl;
    private ImageButton changeLayoutBtn;
    private TransparentLabel shuffleLbl;
    private ImageButton rotateBtn;
    private ImageBox imageBox1;
    /// <summary>
    /// Sized to NumberOfThumbnails in SetupThumbnails and filled by index in GetControl.
    /// </summary>
    private TNScrollImageCell[] _TNScrollImageCells;
    /// <summary>
    /// Created on mouse down over a selectable thumbnail. It is disposed and cleared in WasLetGo or
    /// in Dispose.
    /// </summary>
    private Velneto.PM.GUIComponents.DragWindow _dragWindow;
    /// <summary>
    /// Screen coordinates the drag window sets through Position before it calls WasLetGo. WasLetGo
    /// converts them with PointToClient before any hit test.
    /// </summary>
    private Point _dropPosition;
    /// <summary>
    /// Transparent overlay with the cutout rectangle, drawn in DoHighlight and disposed in Dispose.
    /// </summary>
    private Bitmap bmp;
    private FormEditPicturePanel _editpanel;
    /// <summary>
    /// Set to true once a picture is chosen. DoPreviewPageReady and KioskViewActivated clear it.
    /// While it is true, button clicks, taps and drags are ignored.
    /// </summary>
    private bool addingPicture;
    private bool _isEditPanelClosed;
    private IMediaSupport _media;
    private ImageButton nextThumbsBtn;
    private ImageButton previousThumbsBtn;
    /// <summary>
    /// Layer index that AddLayer returned for the "box" outline. addTextBtn_Click uses it to hide
    /// the outline while it takes its snapshot.
    /// </summary>
    private int _cutoutHighlightLayer;
    private TransparentLabel transparentLabel1;
    private ImageButton imageButton1;
    protected Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox pleaseWaitBox;
    private FormEditSortPanel _sortPanel;
    /// <summary>
    /// Starts at 1, the first layer above the background at 0. It is updated when a picture layer
    /// is added or chosen, and pan and zoom act on this layer.
    /// </summary>
    private int _currentSelectedImageLayer = 1;
    /// <summary>
    /// Cleared when a rotation is requested and set back to true when the next preview page has
    /// been applied.
    /// </summary>
    private bool _rotateEnabled = true;

    /// <summary>
    /// The base Controller cast to the nested IController. The as-cast gives null if the controller
    /// does not implement it.
    /// </summary>
    private IController MyController
    {
      get
      {
        return Controller as IController;
      }
    }

    /// <summary>
    /// Runs the designer setup, applies the editor's scale, hit-test and ROI modes, and creates the
    /// logger and the hidden please-wait box once for the form's lifetime.
    /// </summary>
    public FormTitlePageComposition(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings)
      : base(viewSettings)
    {
      InitializeComponent();

      pagePreviewComposition.DefaultScaleApplicationMode = ScaleApplicationMode.PropagateWhatYouCan;
      pagePreviewComposition.LayerHitTestMode = ImaCompositionEditor.HitTestMode.LayerLevel;
      pagePreviewComposition.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.Unmodified;

      _logger = new LoggingHelper("FormTitlePageComposition");
      _media = MediaSupport.Instance;
      InitPleaseWait();
    }

  #region webb - to dispose of forms
    /// <summary>
    /// Hides and disposes the edit panel and clears the field, so the next editPictureBtn_Click
    /// builds a fresh panel. It is called before each hand-off to a controller edit screen and when
    /// the form is suspended.
    /// </summary>
    private void DisposeEditPanels()
    {
      if (_editpanel != null)
      {
        _editpanel.Hide();
        _editpanel.Dispose();
        _editpanel = null;
      }

    }

	  /// <summary>
	  /// Unhooks PreviewPageReady first, so a late preview event cannot reach a form being torn
	  /// down. It then detaches both handlers from every thumbnail cell, row by row, before the
	  /// rows are removed. A failure on one cell is logged and the loop goes on, and a failure in
	  /// the outer block is swallowed so the remaining disposals still run.
	  /// </summary>
	  protected override void Dispose( bool disposing )
	  {
      if (disposing)
      {
        RemoveEventHandlers();

        try
        {
          if (smoothScrollBox1 != null)
          {
            for (int r = 0; r < smoothScrollBox1.NumberOfRows; r++)
            {
              foreach (Control c in smoothScrollBox1.GetControlsInRow(r))
              {
                try
                {
                  TNScrollImageCell imageCell = c as TNScrollImageCell;
                  if (imageCell != null)
                  {
                    imageCell.ImageCellTouched -= new EventHandler(_TNScrollImageCell_ImageCellTouched);
                    imageCell.MouseDown -= new MouseEventHandler(this._TNScrollImageCell_MouseDown);
                  }
                }
                catch (Exception x)
                {
                  _logger.LogErr("Error {0}", x.ToString());
                }
              }
            }
            smoothScrollBox1.RemoveAllRows();
          }
          _TNScrollImageCells = null;
        }
        catch (Exception)
        { }

        // Clears every editor layer before the base class disposes the child controls.
        try { suspendRendering(); }
        catch (Exception) {}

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

        if (_sortPanel != null)
        {
          _sortPanel.Dispose();
          _sortPanel = null;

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
        if (this.bmp != null)
        {
          this.bmp.Dispose();
          this.bmp = null;
        }
      }

      base.Dispose(disposing);
	  }
    #endregion

		#region Windows Form Designer generated code
	  /// <summary>
	  /// Lays out a 1024x768 form with the preview at top left, the thumbnail scroller across the
	  /// bottom and a column of buttons on the right. The sort button, its label and both thumbnail
	  /// arrows start hidden.
	  /// </summary>
	  private void InitializeComponent()
    {
      this.smoothScrollBox1 = new SmoothScrollBox();
      this.pagePreviewComposition = new ImaCompositionEditor();
      this.titlePageLbl = new TransparentLabel();
      this.bookNameSize = new TransparentLabel();
      this.editPictureLbl = new TransparentLabel();
      this.editPictureBtn = new ImageButton();
      this.addTextLbl = new TransparentLabel();
      this.addTextBtn = new ImageButton();
      this.changeLayoutLbl = new TransparentLabel();
      this.changeLayoutBtn = new ImageButton();
      this.shuffleLbl = new TransparentLabel();
      this.rotateBtn = new ImageButton();
      this.imageBox1 = new ImageBox();
      this.nextThumbsBtn = new ImageButton();
      this.previousThumbsBtn = new ImageButton();
      this.transparentLabel1 = new TransparentLabel();
      this.imageButton1 = new ImageButton();
      this.SuspendLayout();

      // 
      // smoothScrollBox1
      // 

      this.smoothScrollBox1.UseDeselection = true;
      this.smoothScrollBox1.UseScrollWrap = true;
      this.smoothScrollBox1.UseSlideScrolling = false;
      this.smoothScrollBox1.ImageKeyBackground = "Photobook.PageScrollerBackground";
      this.smoothScrollBox1.BorderAroundScrollList = 1;
      this.smoothScrollBox1.BorderBetweenControls = 21;
      this.smoothScrollBox1.BorderBetweenRows = 5;
      this.smoothScrollBox1.BorderAroundScrollList = 1;
      this.smoothScrollBox1.ImageKeyDownButton = "Common.TallArrowNext";
      this.smoothScrollBox1.HideScrollBar = true;
      this.smoothScrollBox1.BorderBetweenControls = 21;
      this.smoothScrollBox1.ImageKeyBackground = "Photobook.PageScrollerBackground";
      this.smoothScrollBox1.ImageKeyDivider = "";
      this.smoothScrollBox1.ImageKeyDownButton = "Common.TallArrowNext";
      this.smoothScrollBox1.ImageKeyScrollBar = "EditPanel.ScrollerBackground";
      this.smoothScrollBox1.ImageKeyScrollKnob = "Common.SmoothScrollVerticalKnob";
      this.smoothScrollBox1.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
      this.smoothScrollBox1.ImageKeyUpButton = "Common.TallArrowPrevious";
      this.smoothScrollBox1.Location = new System.Drawing.Point(10, 608);
      this.smoothScrollBox1.Name = "smoothScrollBox1";
      this.smoothScrollBox1.NumberOfSelectedRow = -1;
      this.smoothScrollBox1.PauseLayoutRedrawing = false;
      this.smoothScrollBox1.PauseLayoutRedrawing = false;
      this.smoothScrollBox1.ScrollingAppearance = ScrollBarType.AlwaysShown;
      this.smoothScrollBox1.ImageKeyScrollBar = "EditPanel.ScrollerBackground";
      this.smoothScrollBox1.ScrollingAmount = 4;
      this.smoothScrollBox1.ScrollingAppearance = ScrollBarType.AlwaysShown;
      this.smoothScrollBox1.ScrollingDirection = ScrollDirection.Horizontal;
      this.smoothScrollBox1.ScrollingSpeed = 10;
      this.smoothScrollBox1.ScrollingSteps = 15;
      this.smoothScrollBox1.ImageKeyScrollKnob = "Common.SmoothScrollVerticalKnob";
      this.smoothScrollBox1.NumberOfSelectedRow = -1;
      this.smoothScrollBox1.UseSelectionAlwaysVisible = false;
      this.smoothScrollBox1.UseSelectedRow = false;
      this.smoothScrollBox1.Size = new System.Drawing.Size(692, 152);
      this.smoothScrollBox1.TabIndex = 11;
      this.smoothScrollBox1.UseTopRowAlwaysSelected = false;
      this.smoothScrollBox1.ImageKeyUpButton = "Common.TallArrowPrevious";
      this.smoothScrollBox1.UseDeselection = true;
      this.smoothScrollBox1.UseDividers = false;
      this.smoothScrollBox1.UseScrollWrap = true;
      this.smoothScrollBox1.UseSelectedRow = false;
      this.smoothScrollBox1.UseSelectionAlwaysVisible = false;
      this.smoothScrollBox1.UseSlideScrolling = false;
      this.smoothScrollBox1.UseSnapToGrid = true;
      this.smoothScrollBox1.UseTopRowAlwaysSelected = false;
      this.smoothScrollBox1.UseDividers = false;
      this.smoothScrollBox1.ImageKeyDivider = "";
      this.smoothScrollBox1.ClickEvent += new ClickEventHandler(this.smoothScrollBox1_ClickEvent);

      // 
      // pagePreviewComposition
      // 

      this.pagePreviewComposition.ActiveLayerCorners = (ImaCompositionEditor.LayerCorners)15;
      this.pagePreviewComposition.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
      this.pagePreviewComposition.DefaultDropShadowAngle = 135;
      this.pagePreviewComposition.DefaultDropShadowBlurWidth = 0.01F;
      this.pagePreviewComposition.DefaultDropShadowColor = System.Drawing.Color.Black;
      this.pagePreviewComposition.DefaultDropShadowOffset = 0.01F;
      this.pagePreviewComposition.DefaultDropShadowOpacity = 0.5F;
      this.pagePreviewComposition.DefaultLocationLimitMode = ImaCompositionEditor.LocationLimitMode.LimitToContentRoi;
      this.pagePreviewComposition.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.Unmodified;
      this.pagePreviewComposition.DefaultScaleApplicationMode = RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.PropagateWhatYouCan;
      this.pagePreviewComposition.DefaultScaleLimitMode = ImaCompositionEditor.ScaleLimitMode.GrowAndShrink;
      this.pagePreviewComposition.DefaultSolidMarginColor = System.Drawing.Color.White;
      this.pagePreviewComposition.DefaultSolidMarginCropBias = 0.2F;
      this.pagePreviewComposition.DefaultSolidMarginWidth = 0.005F;
      this.pagePreviewComposition.DisabledColor = System.Drawing.Color.FromArgb(128, 128, 128, 128);
      this.pagePreviewComposition.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
      this.pagePreviewComposition.HighlightWidth = 3F;
      this.pagePreviewComposition.HilightColor = System.Drawing.Color.Red;
      this.pagePreviewComposition.LayerHitTestMode = ImaCompositionEditor.HitTestMode.LayerLevel;
      this.pagePreviewComposition.Location = new System.Drawing.Point(51, 113);
      this.pagePreviewComposition.MinimumContentRoiWH = 0F;
      this.pagePreviewComposition.MinimumLayerRoiWH = 0.5F;
      this.pagePreviewComposition.MouseWheelMode = ImaCompositionEditor.WheelMode.Off;
      this.pagePreviewComposition.MouseWheelRotateSnaps = false;
      this.pagePreviewComposition.Name = "pagePreviewComposition";
      this.pagePreviewComposition.RoiPanFactor = 0.1F;
      this.pagePreviewComposition.RotateSnapDegrees = 0F;
      this.pagePreviewComposition.Selectable = true;
      this.pagePreviewComposition.SelectionHilightVisibility = ImaCompositionEditor.HilightVisibility.SelectedLayerOnly;
      this.pagePreviewComposition.SelectNextLayerOnClick = ImaCompositionEditor.SelectNextLayerOnClickMode.Off;
      this.pagePreviewComposition.ShiftFactor = 0.01F;
      this.pagePreviewComposition.Size = new System.Drawing.Size(610, 486);
      this.pagePreviewComposition.SizeHandleDimension = 25;
      this.pagePreviewComposition.TabIndex = 8;
      this.pagePreviewComposition.Text = "pagePreviewComposition";
      this.pagePreviewComposition.ZoomFactor = 1.05F;
      this.pagePreviewComposition.LayerChanged += new ImaCompositionEditor.LayerChangedEvent(this.pagePreviewComposition_LayerChanged);
      this.pagePreviewComposition.MouseDown += new MouseEventHandler(this.pagePreviewComposition_MouseDown);
      // 
      // titlePageLbl
      // 
      this.titlePageLbl.DatabaseKey = "PhotoBook.TitlePage";
      this.titlePageLbl.Font = new System.Drawing.Font("Arial", 10F);
      this.titlePageLbl.FontCategory = TextCategory.FormHeading;
      this.titlePageLbl.ForeColor = System.Drawing.Color.White;
      this.titlePageLbl.IdentifierForControl = null;
      this.titlePageLbl.Location = new System.Drawing.Point(492, 87);
      this.titlePageLbl.Name = "titlePageLbl";
      this.titlePageLbl.Size = new System.Drawing.Size(169, 20);
      this.titlePageLbl.StaticContentControl = true;
      this.titlePageLbl.TabIndex = 81;
      this.titlePageLbl.Text = "PhotoBook.TitlePage";
      this.titlePageLbl.TextAlign = System.Drawing.ContentAlignment.BottomRight;
      this.titlePageLbl.TextAlignLocked = false;
      this.titlePageLbl.TextColorKey = null;
      this.titlePageLbl.TextDatabaseKey = "PhotoBook.TitlePage";
      this.titlePageLbl.TextFontCategory = TextCategory.FormHeading;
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
      this.bookNameSize.FontCategory = TextCategory.FormHeading;
      this.bookNameSize.ForeColor = System.Drawing.Color.White;
      this.bookNameSize.IdentifierForControl = null;
      this.bookNameSize.Location = new System.Drawing.Point(48, 87);
      this.bookNameSize.Name = "bookNameSize";
      this.bookNameSize.Size = new System.Drawing.Size(438, 23);
      this.bookNameSize.StaticContentControl = true;
      this.bookNameSize.TabIndex = 82;
      this.bookNameSize.Text = "bookNameSize";
      this.bookNameSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.bookNameSize.TextAlignLocked = false;
      this.bookNameSize.TextColorKey = null;
      this.bookNameSize.TextDatabaseKey = null;
      this.bookNameSize.TextFontCategory = TextCategory.FormHeading;
      this.bookNameSize.TextMargin = 0;
      this.bookNameSize.TextOpacity = 255;
      this.bookNameSize.TextTrimming = System.Drawing.StringTrimming.Word;
      this.bookNameSize.TextUseParentText = true;
      this.bookNameSize.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // editPictureLbl
      // 
      this.editPictureLbl.DatabaseKey = "Edit.EditPicture";
      this.editPictureLbl.Font = new System.Drawing.Font("Arial", 10F);
      this.editPictureLbl.FontCategory = TextCategory.MenuButtonLabel;
      this.editPictureLbl.ForeColor = System.Drawing.Color.White;
      this.editPictureLbl.IdentifierForControl = null;
      this.editPictureLbl.Location = new System.Drawing.Point(880, 436);
      this.editPictureLbl.Name = "editPictureLbl";
      this.editPictureLbl.Size = new System.Drawing.Size(144, 43);
      this.editPictureLbl.StaticContentControl = true;
      this.editPictureLbl.TabIndex = 91;
      this.editPictureLbl.Text = "editPictureLbl";
      this.editPictureLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.editPictureLbl.TextAlignLocked = false;
      this.editPictureLbl.TextColorKey = null;
      this.editPictureLbl.TextDatabaseKey = "Edit.EditPicture";
      this.editPictureLbl.TextFontCategory = TextCategory.MenuButtonLabel;
      this.editPictureLbl.TextMargin = 0;
      this.editPictureLbl.TextOpacity = 255;
      this.editPictureLbl.TextTrimming = System.Drawing.StringTrimming.Word;
      this.editPictureLbl.TextUseParentText = true;
      this.editPictureLbl.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // editPictureBtn
      // 
      this.editPictureBtn.DatabaseKey = "PhotoBook.EditPicture";
      this.editPictureBtn.FontCategory = TextCategory.FormHeading;
      this.editPictureBtn.Hilighted = false;
      this.editPictureBtn.IdentifierForControl = null;
      this.editPictureBtn.Location = new System.Drawing.Point(912, 354);
      this.editPictureBtn.Name = "editPictureBtn";
      this.editPictureBtn.Size = new System.Drawing.Size(79, 79);
      this.editPictureBtn.StaticContentControl = true;
      this.editPictureBtn.TabIndex = 90;
      this.editPictureBtn.Text = "editPictureBtn";
      this.editPictureBtn.TextAlignLocked = false;
      this.editPictureBtn.TextColorKey = null;
      this.editPictureBtn.TextDatabaseKey = null;
      this.editPictureBtn.TextFontCategory = TextCategory.FormHeading;
      this.editPictureBtn.TextMargin = 0;
      this.editPictureBtn.TextOpacity = 255;
      this.editPictureBtn.TextTrimming = System.Drawing.StringTrimming.Word;
      this.editPictureBtn.TextUseParentText = false;
      this.editPictureBtn.Trimming = System.Drawing.StringTrimming.Word;
      this.editPictureBtn.UseVisualStyleBackColor = true;
      this.editPictureBtn.Click += new System.EventHandler(this.editPictureBtn_Click);
      // 
      // addTextLbl
      // 
      this.addTextLbl.DatabaseKey = "Edit.AddText";
      this.addTextLbl.Font = new System.Drawing.Font("Arial", 10F);
      this.addTextLbl.FontCategory = TextCategory.MenuButtonLabel;
      this.addTextLbl.ForeColor = System.Drawing.Color.White;
      this.addTextLbl.IdentifierForControl = null;
      this.addTextLbl.Location = new System.Drawing.Point(880, 309);
      this.addTextLbl.Name = "addTextLbl";
      this.addTextLbl.Size = new System.Drawing.Size(144, 43);
      this.addTextLbl.StaticContentControl = true;
      this.addTextLbl.TabIndex = 89;
      this.addTextLbl.Text = "addTextLbl";
      this.addTextLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.addTextLbl.TextAlignLocked = false;
      this.addTextLbl.TextColorKey = null;
      this.addTextLbl.TextDatabaseKey = "Edit.AddText";
      this.addTextLbl.TextFontCategory = TextCategory.MenuButtonLabel;
      this.addTextLbl.TextMargin = 0;
      this.addTextLbl.TextOpacity = 255;
      this.addTextLbl.TextTrimming = System.Drawing.StringTrimming.Word;
      this.addTextLbl.TextUseParentText = true;
      this.addTextLbl.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // addTextBtn
      // 
      this.addTextBtn.DatabaseKey = "Edit.AddText";
      this.addTextBtn.FontCategory = TextCategory.FormHeading;
      this.addTextBtn.Hilighted = false;
      this.addTextBtn.IdentifierForControl = null;
      this.addTextBtn.Location = new System.Drawing.Point(912, 227);
      this.addTextBtn.Name = "addTextBtn";
      this.addTextBtn.Size = new System.Drawing.Size(79, 79);
      this.addTextBtn.StaticContentControl = true;
      this.addTextBtn.TabIndex = 88;
      this.addTextBtn.Text = "addTextBtn";
      this.addTextBtn.TextAlignLocked = false;
      this.addTextBtn.TextColorKey = null;
      this.addTextBtn.TextDatabaseKey = null;
      this.addTextBtn.TextFontCategory = TextCategory.FormHeading;
      this.addTextBtn.TextMargin = 0;
      this.addTextBtn.TextOpacity = 255;
      this.addTextBtn.TextTrimming = System.Drawing.StringTrimming.Word;
      this.addTextBtn.TextUseParentText = false;
      this.addTextBtn.Trimming = System.Drawing.StringTrimming.Word;
      this.addTextBtn.UseVisualStyleBackColor = true;
      this.addTextBtn.Click += new System.EventHandler(this.addTextBtn_Click);
      // 
      // changeLayoutLbl
      // 
      this.changeLayoutLbl.DatabaseKey = "FormBorderComposition.ChangeInput";
      this.changeLayoutLbl.Font = new System.Drawing.Font("Arial", 10F);
      this.changeLayoutLbl.FontCategory = TextCategory.MenuButtonLabel;
      this.changeLayoutLbl.ForeColor = System.Drawing.Color.White;
      this.changeLayoutLbl.IdentifierForControl = null;
      this.changeLayoutLbl.Location = new System.Drawing.Point(747, 437);
      this.changeLayoutLbl.Name = "changeLayoutLbl";
      this.changeLayoutLbl.Size = new System.Drawing.Size(144, 43);
      this.changeLayoutLbl.StaticContentControl = true;
      this.changeLayoutLbl.TabIndex = 87;
      this.changeLayoutLbl.Text = "changeLayoutLbl";
      this.changeLayoutLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.changeLayoutLbl.TextAlignLocked = false;
      this.changeLayoutLbl.TextColorKey = null;
      this.changeLayoutLbl.TextDatabaseKey = "FormBorderComposition.ChangeInput";
      this.changeLayoutLbl.TextFontCategory = TextCategory.MenuButtonLabel;
      this.changeLayoutLbl.TextMargin = 0;
      this.changeLayoutLbl.TextOpacity = 255;
      this.changeLayoutLbl.TextTrimming = System.Drawing.StringTrimming.Word;
      this.changeLayoutLbl.TextUseParentText = true;
      this.changeLayoutLbl.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // changeLayoutBtn
      // 
      this.changeLayoutBtn.DatabaseKey = "Common.ChangeLocation";
      this.changeLayoutBtn.FontCategory = TextCategory.FormHeading;
      this.changeLayoutBtn.Hilighted = false;
      this.changeLayoutBtn.IdentifierForControl = null;
      this.changeLayoutBtn.Location = new System.Drawing.Point(779, 355);
      this.changeLayoutBtn.Name = "changeLayoutBtn";
      this.changeLayoutBtn.Size = new System.Drawing.Size(79, 79);
      this.changeLayoutBtn.StaticContentControl = true;
      this.changeLayoutBtn.TabIndex = 86;
      this.changeLayoutBtn.Text = "changeLayoutBtn";
      this.changeLayoutBtn.TextAlignLocked = false;
      this.changeLayoutBtn.TextColorKey = null;
      this.changeLayoutBtn.TextDatabaseKey = null;
      this.changeLayoutBtn.TextFontCategory = TextCategory.FormHeading;
      this.changeLayoutBtn.TextMargin = 0;
      this.changeLayoutBtn.TextOpacity = 255;
      this.changeLayoutBtn.TextTrimming = System.Drawing.StringTrimming.Word;
      this.changeLayoutBtn.TextUseParentText = false;
      this.changeLayoutBtn.Trimming = System.Drawing.StringTrimming.Word;
      this.changeLayoutBtn.UseVisualStyleBackColor = true;
      this.changeLayoutBtn.Click += new System.EventHandler(this.changeLayoutBtn_Click);
      //
      // shuffleLbl
      // 
      this.shuffleLbl.DatabaseKey = "FormComboLayout.Rotate";
      this.shuffleLbl.Font = new System.Drawing.Font("Arial", 10F);
      this.shuffleLbl.FontCategory = TextCategory.MenuButtonLabel;
      this.shuffleLbl.ForeColor = System.Drawing.Color.White;
      this.shuffleLbl.IdentifierForControl = null;
      this.shuffleLbl.Location = new System.Drawing.Point(747, 309);
      this.shuffleLbl.Name = "shuffleLbl";
      this.shuffleLbl.Size = new System.Drawing.Size(144, 43);
      this.shuffleLbl.StaticContentControl = true;
      this.shuffleLbl.TabIndex = 85;
      this.shuffleLbl.Text = "shuffleLbl";
      this.shuffleLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.shuffleLbl.TextAlignLocked = false;
      this.shuffleLbl.TextColorKey = null;
      this.shuffleLbl.TextDatabaseKey = "FormComboLayout.Rotate";
      this.shuffleLbl.TextFontCategory = TextCategory.MenuButtonLabel;
      this.shuffleLbl.TextMargin = 0;
      this.shuffleLbl.TextOpacity = 255;
      this.shuffleLbl.TextTrimming = System.Drawing.StringTrimming.Word;
      this.shuffleLbl.TextUseParentText = true;
      this.shuffleLbl.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // rotateBtn
      // 
      this.rotateBtn.DatabaseKey = "Edit.Rotate";
      this.rotateBtn.FontCategory = TextCategory.FormHeading;
      this.rotateBtn.Hilighted = false;
      this.rotateBtn.IdentifierForControl = null;
      this.rotateBtn.Location = new System.Drawing.Point(779, 227);
      this.rotateBtn.Name = "rotateBtn";
      this.rotateBtn.Size = new System.Drawing.Size(79, 79);
      this.rotateBtn.StaticContentControl = true;
      this.rotateBtn.TabIndex = 84;
      this.rotateBtn.Text = "rotateBtn";
      this.rotateBtn.TextAlignLocked = false;
      this.rotateBtn.TextColorKey = null;
      this.rotateBtn.TextDatabaseKey = null;
      this.rotateBtn.TextFontCategory = TextCategory.FormHeading;
      this.rotateBtn.TextMargin = 0;
      this.rotateBtn.TextOpacity = 255;
      this.rotateBtn.TextTrimming = System.Drawing.StringTrimming.Word;
      this.rotateBtn.TextUseParentText = false;
      this.rotateBtn.Trimming = System.Drawing.StringTrimming.Word;
      this.rotateBtn.UseVisualStyleBackColor = true;
      this.rotateBtn.Click += new System.EventHandler(this.rotateBtn_Click);
      // 
      // imageBox1
      //
      this.imageBox1.DatabaseKey = "Common.LongButtonPlatform";
      this.imageBox1.Location = new System.Drawing.Point(704, 248);
      this.imageBox1.Name = "imageBox1";
      this.imageBox1.Size = new System.Drawing.Size(320, 520);
      this.imageBox1.TabIndex = 92;
      // 
      // nextThumbsBtn
      //
      this.nextThumbsBtn.DatabaseKey = "Common.TallArrowNext";
      this.nextThumbsBtn.FontCategory = TextCategory.FormHeading;
      this.nextThumbsBtn.Hilighted = false;
      this.nextThumbsBtn.IdentifierForControl = null;
      this.nextThumbsBtn.Location = new System.Drawing.Point(664, 647);
      this.nextThumbsBtn.Name = "nextThumbsBtn";
      this.nextThumbsBtn.Size = new System.Drawing.Size(38, 64);
      this.nextThumbsBtn.StaticContentControl = true;
      this.nextThumbsBtn.TabIndex = 94;
      this.nextThumbsBtn.Text = "nextThumbsBtn";
      this.nextThumbsBtn.TextAlignLocked = false;
      this.nextThumbsBtn.TextColorKey = null;
      this.nextThumbsBtn.TextDatabaseKey = null;
      this.nextThumbsBtn.TextFontCategory = TextCategory.FormHeading;
      this.nextThumbsBtn.TextMargin = 0;
      this.nextThumbsBtn.TextOpacity = 255;
      this.nextThumbsBtn.TextTrimming = System.Drawing.StringTrimming.Word;
      this.nextThumbsBtn.TextUseParentText = false;
      this.nextThumbsBtn.Trimming = System.Drawing.StringTrimming.Word;
      this.nextThumbsBtn.UseVisualStyleBackColor = true;
      this.nextThumbsBtn.Visible = false;
      this.nextThumbsBtn.Click += new System.EventHandler(this.nextThumbsBtn_Click);
      // 
      // previousThumbsBtn
      // 
      this.previousThumbsBtn.DatabaseKey = "Common.TallArrowPrevious";
      this.previousThumbsBtn.FontCategory = TextCategory.FormHeading;
      this.previousThumbsBtn.Hilighted = false;
      this.previousThumbsBtn.IdentifierForControl = null;
      this.previousThumbsBtn.Location = new System.Drawing.Point(10, 647);
      this.previousThumbsBtn.Name = "previousThumbsBtn";
      this.previousThumbsBtn.Size = new System.Drawing.Size(38, 64);
      this.previousThumbsBtn.StaticContentControl = true;
      this.previousThumbsBtn.TabIndex = 93;
      this.previousThumbsBtn.Text = "previousThumbsBtn";
      this.previousThumbsBtn.TextAlignLocked = false;
      this.previousThumbsBtn.TextColorKey = null;
      this.previousThumbsBtn.TextDatabaseKey = null;
      this.previousThumbsBtn.TextFontCategory = TextCategory.FormHeading;
      this.previousThumbsBtn.TextMargin = 0;
      this.previousThumbsBtn.TextOpacity = 255;
      this.previousThumbsBtn.TextTrimming = System.Drawing.StringTrimming.Word;
      this.previousThumbsBtn.TextUseParentText = false;
      this.previousThumbsBtn.Trimming = System.Drawing.StringTrimming.Word;
      this.previousThumbsBtn.UseVisualStyleBackColor = true;
      this.previousThumbsBtn.Visible = false;
      this.previousThumbsBtn.Click += new System.EventHandler(this.previousThumbsBtn_Click);
      // 
      // transparentLabel1
      // 
      this.transparentLabel1.DatabaseKey = "Common.Sort";
      this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F);
      this.transparentLabel1.FontCategory = TextCategory.MenuButtonLabel;
      this.transparentLabel1.ForeColor = System.Drawing.Color.White;
      this.transparentLabel1.IdentifierForControl = null;
      this.transparentLabel1.Location = new System.Drawing.Point(747, 565);
      this.transparentLabel1.Name = "transparentLabel1";
      this.transparentLabel1.Size = new System.Drawing.Size(144, 43);
      this.transparentLabel1.StaticContentControl = true;
      this.transparentLabel1.TabIndex = 96;
      this.transparentLabel1.Text = "transparentLabel1";
      this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.transparentLabel1.TextAlignLocked = false;
      this.transparentLabel1.TextColorKey = null;
      this.transparentLabel1.TextDatabaseKey = "Common.Sort";
      this.transparentLabel1.TextFontCategory = TextCategory.MenuButtonLabel;
      this.transparentLabel1.TextMargin = 0;
      this.transparentLabel1.TextOpacity = 255;
      this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
      this.transparentLabel1.TextUseParentText = true;
      this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
      this.transparentLabel1.Visible = false;
      // 
      // imageButton1
      // 

      this.imageButton1.DatabaseKey = "TN6ImageCell.ExtractVideo";
      this.imageButton1.FontCategory = TextCategory.FormHeading;
      this.imageButton1.Hilighted = false;
      this.imageButton1.IdentifierForControl = null;
      this.imageButton1.Location = new System.Drawing.Point(779, 483);
      this.imageButton1.Name = "imageButton1";
      this.imageButton1.Size = new System.Drawing.Size(79, 79);
      this.imageButton1.StaticContentControl = true;
      this.imageButton1.TabIndex = 95;
      this.imageButton1.Text = "imageButton1";
      this.imageButton1.TextAlignLocked = false;
      this.imageButton1.TextColorKey = null;
      this.imageButton1.TextDatabaseKey = null;
      this.imageButton1.TextFontCategory = TextCategory.FormHeading;
      this.imageButton1.TextMargin = 0;
      this.imageButton1.TextOpacity = 255;
      this.imageButton1.TextTrimming = System.Drawing.StringTrimming.Word;
      this.imageButton1.TextUseParentText = false;
      this.imageButton1.Trimming = System.Drawing.StringTrimming.Word;
      this.imageButton1.UseVisualStyleBackColor = true;
      this.imageButton1.Visible = false;
      this.imageButton1.Click += new System.EventHandler(this.imageButton1_Click);

      // 
      // FormTitlePageComposition
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(1024, 768);
      this.Controls.Add(this.transparentLabel1);
      this.Controls.Add(this.imageButton1);
      this.Controls.Add(this.nextThumbsBtn);
      this.Controls.Add(this.previousThumbsBtn);
      this.Controls.Add(this.editPictureLbl);
      this.Controls.Add(this.editPictureBtn);
      this.Controls.Add(this.addTextLbl);
      this.Controls.Add(this.addTextBtn);
      this.Controls.Add(this.changeLayoutLbl);
      this.Controls.Add(this.changeLayoutBtn);
      this.Controls.Add(this.shuffleLbl);
      this.Controls.Add(this.rotateBtn);
      this.Controls.Add(this.imageBox1);
      this.Controls.Add(this.bookNameSize);
      this.Controls.Add(this.titlePageLbl);
      this.Controls.Add(this.smoothScrollBox1);
      this.Controls.Add(this.pagePreviewComposition);
      this.MessageTextKey = "FormTitlePageComposition.Message";
      this.Name = "FormTitlePageComposition";
      this.ShowInTaskbar = false;
      this.Text = "FormTitlePageComposition";
      this.Controls.SetChildIndex(this.pagePreviewComposition, 0);
      this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
      this.Controls.SetChildIndex(this.titlePageLbl, 0);
      this.Controls.SetChildIndex(this.bookNameSize, 0);
      this.Controls.SetChildIndex(this.imageBox1, 0);
      this.Controls.SetChildIndex(this.rotateBtn, 0);
      this.Controls.SetChildIndex(this.shuffleLbl, 0);
      this.Controls.SetChildIndex(this.changeLayoutBtn, 0);
      this.Controls.SetChildIndex(this.changeLayoutLbl, 0);
      this.Controls.SetChildIndex(this.addTextBtn, 0);
      this.Controls.SetChildIndex(this.addTextLbl, 0);
      this.Controls.SetChildIndex(this.editPictureBtn, 0);
      this.Controls.SetChildIndex(this.editPictureLbl, 0);
      this.Controls.SetChildIndex(this.previousThumbsBtn, 0);
      this.Controls.SetChildIndex(this.nextThumbsBtn, 0);
      this.Controls.SetChildIndex(this.imageButton1, 0);
      this.Controls.SetChildIndex(this.transparentLabel1, 0);
      this.ResumeLayout(false);

    }
    #endregion

    #region webb - to make the initial layout happen
    /// <summary>
    /// ChosenForFirstEdit records the chosen layer and its hole. For ZoomedIn and ZoomedOut the
    /// tracked layer is reselected, its new ROI is stored through DoZoomPanEdit and page 0 is
    /// requested again. Every other change mode is ignored.
    /// </summary>
    private void pagePreviewComposition_LayerChanged(int layerIndex, object tag, ImaCompositionEditor.LayerChangeMode whatChanged, double val1, double val2)
    {
      switch (whatChanged)
      {
      case ImaCompositionEditor.LayerChangeMode.ChosenForFirstEdit:
        _currentSelectedImageLayer = pagePreviewComposition.SelectedLayerIndex;
        // The tag is whatever was passed to AddFloatingLayer, which is the hole in
        // DoPreviewPageReady. The as-cast gives null for any other tag.
        MyController.CurrentPictureInfo = tag as IProductInputHole;
        break;
      case ImaCompositionEditor.LayerChangeMode.ZoomedIn:
      case ImaCompositionEditor.LayerChangeMode.ZoomedOut:
        pagePreviewComposition.SelectedLayerIndex = _currentSelectedImageLayer;
        MyController.CurrentPictureInfo = tag as IProductInputHole;
        if (MyController.CurrentPictureInfo != null)
        {
          // Copies the layer's current ROI, so the controller records exactly the zoom the user
          // now sees.
          var _roi = new Roi(pagePreviewComposition.GetLayerRoi(pagePreviewComposition.SelectedLayerIndex));
          MyController.DoZoomPanEdit(MyController.CurrentPictureInfo, _roi);

          // Drawing stays suspended until DoPreviewPageReady rebuilds the layers and resumes it,
          // so the stale layers are not redrawn in between.
          pagePreviewComposition.SuspendVisualSynchronization();

          MyController.GetPreviewPage(_currentPreviewPage);

          if (_editpanel != null)
          {
            _editpanel.UpdateButtons();
          }
        }
        break;
      }
    }
    #endregion

    #region webb - to make the smoothscroller's panels repond to clicks
    /// <summary>
    /// Wired up in InitializeComponent and left empty, so mouse down on the preview only gets the
    /// editor's own handling.
    /// </summary>
    private void pagePreviewComposition_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
    }

    /// <summary>
    /// Wired up in InitializeComponent and left empty. Thumbnails react through their own
    /// ImageCellTouched and MouseDown handlers instead.
    /// </summary>
    private void smoothScrollBox1_ClickEvent(int rownum)
    {
    }
    #endregion

    #region make layout 'pages' - there only 1 for this form
    /// <summary>
    /// The request does not return the page. It arrives later through PreviewPageReady, and only if
    /// the handler is subscribed.
    /// </summary>
    private void GetLayoutPages()
    {
      MyController.GetPreviewPage(_currentPreviewPage);
      UpdatePageScrollingButtons();
    } 
    #endregion

    /// <summary>
    /// Modal confirmation with two buttons. It returns true only when the first button, index 0, is
    /// pressed, and the box is disposed before the result is returned.
    /// </summary>
    protected bool ShowDiscardChangesWarning()
    {
      KioskMessageBox box = new KioskMessageBox();
      box.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
      box.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
      box.AutoDismissButtonIndex = 0;
      box.AutoDismissSeconds = 0;
      box.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
      box.BackgroundDatabaseKey = "Dialog.Background.Alert";
      box.Owner = this;
      box.ShowDialog();
      int button = box.ButtonPressed;
      box.Dispose();
      box = null;
      return button == 0;

    }

    /// <summary>
    /// Moving on needs a chosen picture, and an index of -1 means none is chosen, so the user gets
    /// a notice instead. Otherwise the images are sorted if they have not been sorted yet, and the
    /// controller takes over.
    /// </summary>
    public override void HandleAction()
    {
      if (!FormActive)
      {
        return;
      }

      if (MyController.imageSelectedIndex == -1)
      {
        var box = new KioskMessageBox();
        box.BackgroundDatabaseKey = "Dialog.Background.Alert";
        box.MessageDatabaseKey = "FormTitlePageComposition.NeedImage";
        box.ButtonDatabaseKeys = "Dialog.Button.OK";
        box.LabelDatabaseKeys = "Common.OK";
        box.ShowDialog();
        box.Dispose();
        box = null;
      }
      else
      {
        var box = new KioskMessageBox();

        if (MyController.firstTimeSort)
        {
          MyController.SortImages();
        }

        if (box != null)
        {
          box.Dispose();
          box = null;
        }

        MyController.HandleAction();
      }
     }

    /// <summary>
    /// Goes back only after the user confirms losing changes. The edit and sort panels are hidden,
    /// not disposed, so they do not stay on top of the previous view.
    /// </summary>
    public override  void HandlePrevious()
    {
       if (!FormActive)
       {
          return;
       }

       if (ShowDiscardChangesWarning())
       {
          StopCheckingForMediaGone();

          if (_editpanel != null)
          {
            _editpanel.Hide();
          }

          if (_sortPanel != null)
          {
            _sortPanel.Hide();
          }
          MyController.HandlePrevious();
       }
    }

    /// <summary>
    /// Returns false while inactive and true at once when ForceStartOver is set, without asking the
    /// base. On a confirmed start over, the edit panel is hidden.
    /// </summary>
    protected override bool VerifyStartOver()
    {
      bool result = false;

      if (!FormActive)
      {
        return false;
      }

      if (ForceStartOver)
      {
        return true;
      }

      result = base.VerifyStartOver();

      if (result && _editpanel != null)
      {
        _editpanel.Hide();
      }
      return result;
    }


    /// <summary>
    /// Defers entirely to the base class timeout handling.
    /// </summary>
    public override void HandleTimeout()
    {
        base.HandleTimeout();
    }

    #region web: changed per the layout change delegate
    /// <summary>
    /// May be raised off the UI thread. BeginInvoke queues the work without blocking the caller,
    /// and the event is dropped if the form is no longer the active form.
    /// </summary>
    private void MyController_PreviewPageReady(int pageIndex, Image page)
    {
      if (InvokeRequired)
      {
        // if the invoke comes late, e.g. we are not on the screen anymore, we shoudl ignore it
        if (!IsActiveForm)
          return;
        this.BeginInvoke(new PreviewPageReadyHandler(DoPreviewPageReady), new object[] { pageIndex, page});
      }
      else
      {
        DoPreviewPageReady(pageIndex, page);
      }
    }

    /// <summary>
    /// Rebuilds the preview in a fixed order with drawing suspended. It clears the layers, adds the
    /// background, then a floating layer per filled hole, then text, then resumes drawing, and
    /// DoHighlight adds the box and margin layers. The flags are reset and the buttons refreshed
    /// afterwards. If anything throws, the error is logged and addingPicture and _rotateEnabled
    /// keep their old values.
    /// </summary>
    private void DoPreviewPageReady(int pageIndex, Image img)
    {
      try
      {
        //Stop processing event if this form is no longer active - 
        //It means we are on some other page right now
        if (!FormActive)
        {
          return;
        }

        // Events for other pages skip the rebuild, but the flags below are still reset.
        if (pageIndex == _currentPreviewPage)
        {
          // first, remove all the uneditable items that can't be influenced by the user
          // such as the background
          pagePreviewComposition.SuspendVisualSynchronization();


          int marginindex = pagePreviewComposition.GetLayerIndex("margin");

          if (marginindex >= 0)
          {
            pagePreviewComposition.RemoveLayer(marginindex, true, true, false);
          }

          int textindex = pagePreviewComposition.GetLayerIndex("text");

          if (textindex >= 0)
          {
            pagePreviewComposition.RemoveLayer(textindex, true, true, false);
          }

          // Removes every remaining layer, so each event rebuilds the page from nothing.
          pagePreviewComposition.RemoveAllLayers(false);

          // When the event carries no page image, the controller renders one at the editor's pixel
          // size.
          if (img == null)
          {
             img = MyController.GetImage((uint)pagePreviewComposition.Width, (uint)pagePreviewComposition.Height);
          }
          
          // The background is locked in every respect, so the picture layers are the only ones the
          // user can change.
          pagePreviewComposition.AddLayer(img, "background", 0, 0, 1, 0, 0, Selectability.Unselectable, Rotatability.Unrotatable, Movability.Immovable, Sizeability.Unsizeable);

          // add in each image in its proper place
          foreach (IProductInputHole hole in (MyController.GetMyPhotoBookPage(pageIndex)).Holes)
          {
              float ml = 0;
              float mr = 0;
              float mt = 0;
              float mb = 0;
              double width;
              double height;
              double left;
              double top;

              // CTS pages place the picture by its bare image ROI. Other pages place it by the
              // larger ROI that includes the shadow, and keep the shadow widths as margins.
              if (MyController.GetMyPhotoBookPage(pageIndex) is PhotoBookCTSPage)
              {
                  width = hole.ImageNormalizedRoi.Width;
                  height = hole.ImageNormalizedRoi.Height;
                  left = hole.ImageNormalizedRoi.XLoc;
                  top = hole.ImageNormalizedRoi.YLoc;
              }
              else
              {
                  width = hole.ImageWithShadowNormalizedRoi.Width;
                  height = hole.ImageWithShadowNormalizedRoi.Height;
                  left = hole.ImageWithShadowNormalizedRoi.XLoc;
                  top = hole.ImageWithShadowNormalizedRoi.YLoc;
                  // Example: shadow ROI X=0.10, W=0.50 and image ROI X=0.12, W=0.44 give ml=0.02
                  // and mr=0.50-(0.02+0.44)=0.04. mt and mb are worked out the same way from Y and
                  // the height.
                  ml = (float)(hole.ImageNormalizedRoi.XLoc - hole.ImageWithShadowNormalizedRoi.XLoc);
                  mr = (float)(hole.ImageWithShadowNormalizedRoi.Width - (ml + hole.ImageNormalizedRoi.Width));
                  mt = (float)(hole.ImageNormalizedRoi.YLoc - hole.ImageWithShadowNormalizedRoi.YLoc);
                  mb = (float)(hole.ImageWithShadowNormalizedRoi.Height - (mt + hole.ImageNormalizedRoi.Height));
              }

              // Holes without an input get no layer, so an empty page shows only the background
              // and text.
              if (hole.Input != null)
              {
                  ProductEdits pictureEdits = hole.Input as ProductEdits;

                    if (MyController.GetMyPhotoBookPage(pageIndex) is PhotoBookCTSPage)
                    {
                        // A crop edit still at the full-image ROI (0,0,1,1) means the user never
                        // panned or zoomed, so it is replaced by the default crop for the hole's
                        // pixel size. Any other ROI is kept, and a CTS picture with no crop edit
                        // at all gets the default crop.
                        if (pictureEdits.EditIsInChain(EditNames.CropName))
                        {
                            Roi _editedroi = new Roi(0f, 0f, 1f, 1f);

                            if (pictureEdits.RegionOfInterest.Equals(_editedroi))
                            {
                            // if the user didn't pan/zoom-don't use the xml coordinates
                            pictureEdits.DeleteEdit(EditNames.CropName);
                            pictureEdits.ApplyDefaultCrop(hole.ImageNonNormalizedRoi.Width, hole.ImageNonNormalizedRoi.Height, false);
                            }

                        }
                        else if (pictureEdits.EditIsInChain(EditNames.ProductInputCropName))
                        {
                            Roi _editedroi = new Roi(0f, 0f, 1f, 1f);
                            if (pictureEdits.RegionOfInterest.Equals(_editedroi))
                            {
                                // if the user didn't pan/zoom-don't use the xml coordinates
                                pictureEdits.DeleteEdit(EditNames.ProductInputCropName);
                                pictureEdits.ApplyDefaultCrop(hole.ImageNonNormalizedRoi.Width, hole.ImageNonNormalizedRoi.Height, false);
                            }
                        }
                    else
                        {
                            pictureEdits.ApplyDefaultCrop(hole.ImageNonNormalizedRoi.Width, hole.ImageNonNormalizedRoi.Height, false);
                        }
                    }
                    


                  // The hole becomes the layer's tag, which LayerChanged reads back. The image is
                  // whatever the controller returns for its active hole, and the same call is made
                  // for each hole.
                  int _i = pagePreviewComposition.AddFloatingLayer(
                                    MyController.GetImageInActiveHole(),
                                    hole,
                                    left, top, width, 0, 1);

                  if (!(MyController.GetMyPhotoBookPage(pageIndex) is PhotoBookCTSPage))
                  {
                      // A transparent solid margin as wide as the shadow on each side keeps the
                      // picture inside the hole while the layer covers the shadow area.
                      pagePreviewComposition.SetLayerSolidMarginSettings(_i, true, Color.FromArgb(0, 0, 0, 0),
                        null, 0.5F, ml, mr, mt, mb);
                  }

                  // The newest picture layer becomes selected and becomes the target of pan and
                  // zoom.
                  _currentSelectedImageLayer = _i;
                  pagePreviewComposition.SelectedLayerIndex = _currentSelectedImageLayer;
                  // Applies the stored crop ROI to the layer, so the preview shows the user's
                  // earlier pan and zoom.
                  RectangleF _rectf = new RectangleF((Single)pictureEdits.RegionOfInterest.XLoc,
                                                  (Single)pictureEdits.RegionOfInterest.YLoc,
                                                  (Single)pictureEdits.RegionOfInterest.Width,
                                                  (Single)pictureEdits.RegionOfInterest.Height);
                  pagePreviewComposition.SetLayerRoi(_i, _rectf);

                  pagePreviewComposition.SetLayerProperties(_i, Movability.Movable,
                                 Sizeability.Sizeable);

                  pagePreviewComposition.SelectedLayerIndex = _i;
              }
          }

          //Put last so text renders above image
          Image _image = MyController.GetPageTextImage(pageIndex, Math.Max(pagePreviewComposition.Size.Width, pagePreviewComposition.Size.Height));
          if (_image != null)
          {
            pagePreviewComposition.AddLayer(_image, "text", 0, 0, 1, 0, 2, Selectability.Unselectable, Rotatability.Unrotatable, Movability.Immovable, Sizeability.Unsizeable);
          }

          pagePreviewComposition.ResumeVisualSynchronization();

          // Runs after drawing resumes. It adds the cutout outline and the binding margin layers
          // on top.
          DoHighlight();

          if (!pagePreviewComposition.Visible)
          {
            pagePreviewComposition.Show();
          }
        }

        addingPicture = false;
        _rotateEnabled = true;

        if (_editpanel != null)
        {
          _editpanel.UpdateButtons();
        }

        // Enables or disables the edit, rotate and text buttons from the current selection. This
        // also turns the rotate button back on after a rotation.
        SetupButtons();

      }
      catch (Exception e)
      {
        _logger.LogErr("DoPreviewPageReady(): Error updating ImaCompositionEditor!  " + e.ToString());
      }
    }
    #endregion

    /// <summary>
    /// Shows the localized text for the book name, looked up through a metric or English key.
    /// </summary>
    protected void setNameSizeLabel ()
    {
        string key = MediaSupport.Instance.GetMetricOrEnglishKey(MyController.PhotoBookName);
        
        bookNameSize.Text = MediaSupport.Instance.GetTextString(key);
    }


    #region web changed to match interface
    /// <summary>
    /// Entry point each time the view comes to the front. It marks the form active, lets the
    /// controller prepare, sorts the images on the first visit behind the please-wait box, sets the
    /// instruction text and audio from the cutout state, then builds the thumbnails, requests the
    /// preview and restores an edit panel that was left open.
    /// </summary>
    public override void KioskViewActivated() // base class was virtual, so we may override
    {
      FormActive = true;
      ForceStartOver = false;
      MyController.EnteringForm();

      // Only later visits switch the box to the generic wait text. The first visit, which sorts,
      // keeps the text set in InitPleaseWait.
      if (!MyController.firstTimeSort)
      {
        pleaseWaitBox.MessageDatabaseKey = "Dialog.PleaseWait";
      }
      showPleaseWait();
      if (MyController.firstTimeSort)
      {
        MyController.SortImages();
      }

      string[] message = new string[]{""};
      CutOutHelper co;

      // A _cutout stored on the form takes precedence. Otherwise the cutout settings come from the
      // product ID.
      if (_cutout == null)
      {
        co = PhotoBookHelper.Instance.GetCutOutInfoForSize(MyController.ProductID);
      }
      else
      {
        co = new CutOutHelper(_cutout);
      }

      // With a cutout, the cover instructions fill the message placeholder and set the audio key.
      // Without one, the placeholder is filled with an empty string.
      if (co.IsOn)
      {
        message[0] = MediaSupport.Instance.GetTextString("FormTitlePageComposition.Instructions_cover");
        AudioKey = "FormTitlePageComposition.Instructions_cover";
      }
      else
      {
        AudioKey = "FormTitlePageComposition.Instructions";
      }
      this.MessageText = MediaSupport.Instance.GetTextStringSubst("FormTitlePageComposition.Message",
        message);

      this.MessageTextKey = "";
      Interval = 3000;

      this.StartCheckingForMediaGone();

      // since we might get here without going through previous, we
      // might need to get the page the first time
      // e.g. the welcome screen
      if (MyController.imageSelectedIndex == -1)
      {
        // Unsubscribing first means repeated activations leave exactly one subscription. The else
        // branch relies on a subscription made earlier.
        MyController.PreviewPageReady -= new PreviewPageReadyHandler(this.MyController_PreviewPageReady);
        MyController.PreviewPageReady += new PreviewPageReadyHandler(this.MyController_PreviewPageReady);

        GetLayoutPages();
      }
      else
      {
        MyController.GetPreviewPage(_currentPreviewPage);
      }

      SetupThumbnails();
      SetupButtons();
      UpdatePageScrollingButtons();

      // Drawing is left suspended here. DoPreviewPageReady resumes it when the page arrives.
      pagePreviewComposition.SuspendVisualSynchronization();
      pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.Span;

      // If the zoom corner graphic cannot be loaded, the editor keeps its default handle.
      try
      {
        Image _zoom = MediaSupport.Instance.GetButtonGraphic("Corner.Zoom", ButtonGraphicType.Focused);
        pagePreviewComposition.SetLayerCornerGraphic(ImaCompositionEditor.LayerCorners.BottomCenter, _zoom);
      }
      catch (Exception)
      {
      }

      // Restores an edit panel that was still open when the form was left, together with Pan mode
      // and the tracked layer.
      if (!editPanelClosed && _editpanel != null)
      {
        pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.Pan;

        pagePreviewComposition.SelectedLayerIndex = _currentSelectedImageLayer;
        _editpanel.Owner = this;
        _editpanel.Show();
      }

      setNameSizeLabel();

      addingPicture = false;
      MediaSupport.Instance.PlayAudio("FormFileInputSelectOneForTitlePage.SelectOneAudio", AudioCategory.Touch);

      // A fully transparent highlight color, so the selection outline is not drawn.
      pagePreviewComposition.HilightColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
      hidePleaseWait();
    }
    #endregion

    #region web: to come back later on
    /// <summary>
    /// Marks the form inactive, which makes the guarded handlers return and drops late preview
    /// events. The controller subscription is kept.
    /// </summary>
    public virtual void KioskViewRemoved()
    {
      FormActive = false;
      StopCheckingForMediaGone();
    }
    #endregion

    #region default
    /// <summary>
    /// Update paints the box at once, so it shows before the synchronous work that follows, such as
    /// SortImages.
    /// </summary>
    protected void showPleaseWait()
    {
       if (pleaseWaitBox != null)
       {
          pleaseWaitBox.BringToFront();
          pleaseWaitBox.Visible = true;
          pleaseWaitBox.Update();
       }
    }
    #endregion

    #region webb - this belongs somewhere else!  but the error doesn't exist AND i don't want to break someone elses stuff
    /// <summary>
    /// Created once, shown but invisible and sent to the back. Showing and hiding it later only
    /// toggles visibility and z-order.
    /// </summary>
    protected void InitPleaseWait()
    {
      this.pleaseWaitBox = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
      this.pleaseWaitBox.TextColor = System.Drawing.Color.White;
      this.pleaseWaitBox.MessageDatabaseKey = "PleaseWaitPhotobook";
      this.pleaseWaitBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
      this.pleaseWaitBox.SendToBack();
      this.pleaseWaitBox.Visible = false;
      this.pleaseWaitBox.Show();
      this.pleaseWaitBox.Update();

    }

    /// <summary>
    /// Also re-enables the form itself.
    /// </summary>
    protected void hidePleaseWait()
    {
      if (pleaseWaitBox != null)
      {
        pleaseWaitBox.SendToBack();
        pleaseWaitBox.Visible = false;
        this.Enabled = true;
      }
    }
    #endregion

    #region from interface
    /// <summary>
    /// Fixed settings for the action button, which is always visible with the same graphic and text
    /// keys.
    /// </summary>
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

    public string ActionTextKey
    {
        get
        {
            return "Common.Continue";
        }
    }
    #endregion

    #region changeform - live
    /// <summary>
    /// Outlines the cutout area on the preview. The first cutout ROI of page 0 is scaled from
    /// product pixels to editor pixels. Example: product 3000 wide, editor 610, ROI X=600, W=1500
    /// gives left 600*610/3000=122 and width 305. A 6-pixel green rectangle is drawn on a
    /// transparent bitmap of the editor's size and added as the "box" layer.
    /// </summary>
    protected void DoHighlight()
    {
      CutOutHelper co;
      if (_cutout == null)
      {
        co = PhotoBookHelper.Instance.GetCutOutInfoForSize(MyController.ProductID);
      }
      else
      {
        co = new CutOutHelper(_cutout);
      }
      if (co != null && co.IsOn)
      {
        try
        {
          // normalize the cutout coords
          Size _size = MyController.GetCollageProductSize();
          IPhotoBookPage _page = MyController.GetMyPhotoBookPage(0);
          Roi _roi = _page.CutoutNonNormalizedRois[0];
          double _width = (_roi.Width * pagePreviewComposition.Size.Width) / _size.Width;
          double _height = (_roi.Height * pagePreviewComposition.Size.Height) / _size.Height;
          double _left = (_roi.XLoc * pagePreviewComposition.Size.Width) / _size.Width;
          double _top = (_roi.YLoc * pagePreviewComposition.Size.Height) / _size.Height;

          this.bmp = new System.Drawing.Bitmap(pagePreviewComposition.Size.Width, pagePreviewComposition.Size.Height);
          Rectangle _r = new Rectangle((int)_left, (int)_top, (int)_width, (int)_height);
          using (Graphics _gr = Graphics.FromImage(bmp))
          {
            using (Pen _p = new Pen(System.Drawing.Brushes.Green, 6.0f))
            {
              _gr.DrawRectangle(_p, _r);
            }
          }

          pagePreviewComposition.DefaultScaleApplicationMode = RetailPlatform.Imaging.ImageObjects.ScaleApplicationMode.PropagateWhatYouCan;
          int _hili = pagePreviewComposition.AddLayer(bmp, "box", 0, 0, 1, 0, 99, Selectability.Unselectable, Rotatability.Unrotatable, Movability.Immovable, Sizeability.Unsizeable);
          _cutoutHighlightLayer = _hili;
          pagePreviewComposition.SetLayerProperties(_hili, Movability.Immovable, Sizeability.Unsizeable);
        }
        catch (Exception)
        {
          // A failure only loses the outline, and the margin layer below is still added.
          _logger.LogErr("no highlight.  Only mismatch of cutout from xml to database should get here");
        }
      }
      // One overlay image covers both the binding margin and the page numbers. It is added when
      // either one is on.
      if (MyController.ShowBindingMargin || MyController.PrintPageNumbers)
      {
        System.Drawing.Bitmap _bmp = MyController.GetBindingMarginImage(pagePreviewComposition.Size.Width, pagePreviewComposition.Size.Height, 0);
        pagePreviewComposition.AddLayer(_bmp, "margin", 0, 0, 1, 0, 3, Selectability.Unselectable, Rotatability.Unrotatable, Movability.Immovable, Sizeability.Unsizeable);
      }
    }
    #endregion

    #region slider - not used, but you must have it
    /// <summary>
    /// The scroller hands back a cell it no longer needs, and the cell is disposed.
    /// </summary>
    public void DoneWithControl(System.Windows.Forms.Control control, int controlnum)
    {
      control.Dispose();
    }
    #endregion

    #region webb - not sure who this belong to
    /// <summary>
    /// Builds the thumbnail cell for one product item. ImageID holds the 1-based number as text and
    /// Tag holds the 0-based index. The tap handler reads the first and the drag code reads the
    /// second.
    /// </summary>
    public System.Windows.Forms.Control GetControl(int controlnum)
    {
      TNScrollImageCell cell = new TNScrollImageCell();
      cell.Name = string.Format("imageCell{0}", controlnum);
      cell.Size = new Size(130, 148);
      cell.Filename = MyController.CurrentProductItems[controlnum].InputSource.Source.OriginalFileName;
      cell.ImageID = string.Format("{0}", (controlnum + 1));
      cell.ImageCellTouched +=new EventHandler(this._TNScrollImageCell_ImageCellTouched);
      cell.MouseDown += new MouseEventHandler(this._TNScrollImageCell_MouseDown);
      cell.Tag = controlnum;
      _TNScrollImageCells[controlnum] = cell;
      return cell;
    }

    /// <summary>
    /// Starts a drag only for a selectable thumbnail and only while no picture is being added. The
    /// half-transparent window carries the thumbnail index in its Tag, and StartDragging registers
    /// this form as the target, which later receives Position and WasLetGo.
    /// </summary>
    private void _TNScrollImageCell_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    {
      // If it can't be selected, let's not drag it
      if (!((TNScrollImageCell)sender).Selectable)
      {
        return;
      }
      if (!addingPicture)
      {
        _dragWindow = new Velneto.PM.GUIComponents.DragWindow();
        _dragWindow.Opacity = 0.5D;
        _dragWindow.Image = ((TNScrollImageCell)sender).Picture;

        Point p = new Point();
        // Uses the screen cursor position, because the mouse event coordinates are relative to the
        // cell.
        GetCursorPos(ref p);

        // Centers the window on the cursor. For example, cursor (400,650) and a 130x148 image give
        // (335,576).
        int _x = p.X - (_dragWindow.Image.Width / 2);
        int _y = p.Y - (_dragWindow.Image.Height / 2);

        _dragWindow.Location = new System.Drawing.Point(_x,_y);

        _dragWindow.Tag = ((TNScrollImageCell)sender).Tag;

        _dragWindow.TopMost = true;
        _dragWindow.Show();
        _dragWindow.Width = _dragWindow.Image.Width;
        _dragWindow.Height = _dragWindow.Image.Height;

        _dragWindow.BringToFront();
        // Tell the drag window that we are going to be using it
        _dragWindow.StartDragging(this);

      }
    }
    #endregion webb

    #region live - the rest of it is all dead
    /// <summary>
    /// Suspends drawing and drops all layers. Dispose also calls this, inside a try block.
    /// </summary>
    public void suspendRendering()
    {
      if (pagePreviewComposition != null)
      {
        pagePreviewComposition.SuspendVisualSynchronization();
        pagePreviewComposition.RemoveAllLayers(false);
      }
    }
    /// <summary>
    /// Counterpart of suspendRendering. Drawing resumes and the editor is shown if it was hidden.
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
    /// A tap on a rendered thumbnail chooses it for the page. Setting addingPicture first makes
    /// repeated taps do nothing until the page comes back.
    /// </summary>
    public void _TNScrollImageCell_ImageCellTouched(object sender, EventArgs e)
    {

      if (!FormActive)
      {
        return;
      }
      // If the cell cannot be selected, don't select it
      if (!((TNScrollImageCell)sender).Selectable)
      {
        return;
      }

      if (!addingPicture)
      {
        addingPicture = true;
        string imageIDStr = ((TNScrollImageCell)sender).ImageID;
        // ImageID "3" gives index 2.
        int selectedImageIndex = int.Parse(imageIDStr) - 1;

        MyController.imageSelectedIndex = selectedImageIndex;

        CutOutHelper co;
        if (_cutout == null)
        {
          co = PhotoBookHelper.Instance.GetCutOutInfoForSize(MyController.ProductID);
        }
        else
        {
          co = new CutOutHelper(_cutout);
        }
        // AddPictureToPageInfo runs after imageSelectedIndex is set, so it sees the newly chosen
        // picture.
        MyController.AddPictureToPageInfo();

        MyController.PreviewPageReady -= new PreviewPageReadyHandler(this.MyController_PreviewPageReady);
        MyController.PreviewPageReady += new PreviewPageReadyHandler(this.MyController_PreviewPageReady);

        GetLayoutPages();
      }
    }

    /// <summary>
    /// Render callback from the scroller. Off the UI thread it is re-run synchronously through
    /// Invoke, and dropped if the form is no longer active. A cell becomes selectable only once it
    /// has an image, so thumbnails that failed to render cannot be tapped or dragged.
    /// </summary>
    public void ImageReady(System.Drawing.Image img, System.Windows.Forms.Control control, int controlnum, int imagenum)
    {
      if (InvokeRequired)
      {
        // if the invoke comes late, e.g. we are not on the screen anymore, we shoudl ignore it
        if (!IsActiveForm)
          return;
        Invoke(new IProvideIRenderablesReadyHandler(ImageReady), new object[] { img, control, controlnum, imagenum });
      }
      else
      {
        try
        {
          TNScrollImageCell cell = control as TNScrollImageCell;
          if (cell != null)
          {
            cell.Picture = img;
          }
          cell.Selectable = (img != null);
        }
        catch (Exception ex)
        {
          _logger.LogErr(@"Image Ready threw an error. " + ex.Message + ex.StackTrace);
        }
      }
    }

    /// <summary>
    /// Each thumbnail is rendered from the product item at the same index.
    /// </summary>
    public Velneto.RetailPlatform.Input.IRenderable ImageRenderable(System.Windows.Forms.Control control, int controlnum, int imagenum)
    {
      return (Velneto.RetailPlatform.Input.IRenderable)MyController.CurrentProductItems[controlnum].RenderProductItem();
    }

    /// <summary>
    /// Matches the 148-pixel cell height set in GetControl.
    /// </summary>
    public int MaxDimension(System.Windows.Forms.Control control, int controlnum, int imagenum)
    {
      return 148;
    }

    /// <summary>
    /// One render per thumbnail cell.
    /// </summary>
    public int NumberofRenders(System.Windows.Forms.Control control, int controlnum)
    {
      return 1;
    }

    /// <summary>
    /// Creates the edit panel on first use with a fixed button list. The panel reports presses
    /// through anyButtonClick. Before that, a selected index of 0 or below (background or nothing)
    /// is moved to 1, the first layer above the background.
    /// </summary>
    private void editPictureBtn_Click(object sender, System.EventArgs e)
    {
      if (!FormActive)
      {
        return;
      }

      if (pagePreviewComposition.SelectedLayerIndex <= 0)
      {
        pagePreviewComposition.SelectedLayerIndex = 1;
      }
      if (!addingPicture)
      {
        if (_editpanel == null)
        {
          ArrayList buttons = new ArrayList();
          string strTouchButtons = "ZoomIn,ZoomOut,Rotate,Enhancement,RetouchEditButton,PetEyeEditButton,RedEyeEditButton,AddTextEditButton,SepiaEditButton,BritContEditButton,VibrancyEditButton,ColorAdjustEditButton";
          string[] namesofbuttons = strTouchButtons.Split(',');
          for (int i = 0; i < namesofbuttons.Length; i++)
          {
            buttons.Add(namesofbuttons[i].ToString());
          }
          _editpanel = new FormEditPicturePanel(this, buttons);
        }
        editPanelClosed = false;
        pagePreviewComposition.MouseMode = ImaCompositionEditor.EditMode.Pan;
        _editpanel.Owner = this;
        _editpanel.Show();
      }
    }

    /// <summary>
    /// Takes a snapshot of the page without the text layer and the cutout outline, restores both,
    /// and passes the snapshot to the controller for the text screen.
    /// </summary>
    private void addTextBtn_Click(object sender, System.EventArgs e)
    {
      if (!FormActive)
      {
        return;
      }

      if (!addingPicture)
      {
        CutOutHelper co = PhotoBookHelper.Instance.GetCutOutInfoForSize(MyController.ProductID);
        pagePreviewComposition.SuspendVisualSynchronization();
        int textindex = pagePreviewComposition.GetLayerIndex("text");

        if (textindex >= 0)
        {
          pagePreviewComposition.SetLayerVisibility(textindex, false);
        }

        if (co != null && co.IsOn)
        {
          // A cutout outline is only assumed to exist when the editor has more than two layers.
          if (pagePreviewComposition.LayerCount > 2)
          {
            pagePreviewComposition.SetLayerVisibility(_cutoutHighlightLayer, false);
          }
        }

        pagePreviewComposition.ResumeVisualSynchronization();

        // Freeze comes after ResumeVisualSynchronization, so the snapshot reflects the hidden
        // layers.
        Image _imagetouse = pagePreviewComposition.Freeze();

        if (textindex >= 0)
        {
          pagePreviewComposition.SetLayerVisibility(textindex, true);
        }

        if (co != null && co.IsOn)
        {
          if (pagePreviewComposition.LayerCount > 2)
          {
            pagePreviewComposition.SetLayerVisibility(_cutoutHighlightLayer, true);
          }
        }

        MyController.AddPageTextButtonClicked(_currentPreviewPage, _imagetouse);
      }
    }

    /// <summary>
    /// The button stays disabled until the re-rendered page arrives and SetupButtons enables it
    /// again. Drawing is suspended until DoPreviewPageReady resumes it.
    /// </summary>
    private void rotateBtn_Click(object sender, System.EventArgs e)
    {
      if (!FormActive)
      {
        return;
      }
      if (!addingPicture)
      {
        _rotateEnabled = false;
        rotateBtn.Enabled = false;
        pagePreviewComposition.SuspendVisualSynchronization();
        MyController.RotatePicture(_currentPreviewPage, MyController.CurrentPictureInfo);
        MyController.GetPreviewPage(_currentPreviewPage);
      }
    }

    private void changeLayoutBtn_Click(object sender, System.EventArgs e)
    {
      if (!FormActive)
      {
        return;
      }

      if (!addingPicture)
      {
        // Passes through to the controller unless a picture is being added.
        MyController.ChangeInput();
      }
    }

    /// <summary>
    /// Receives button presses from the edit panel by tag. Pan and zoom are applied here to the
    /// tracked layer, only when the editor reports the move is possible, and failures are logged as
    /// warnings. Every edit tag except Rotate disposes the panel and hands off to a controller edit
    /// screen. Unknown tags do nothing.
    /// </summary>
    public void anyButtonClick(string buttonTag)
    {
      if (!FormActive)
      {
        return;
      }

      switch (buttonTag)
      {
        case "moveUp": // pan up
          try
          {
            if (moveUpEnabled)
            {
              pagePreviewComposition.PanLayerRoi(_currentSelectedImageLayer, ImaCompositionEditor.RoiPanDirection.Up);
            }
          }
          catch (Exception)
          {
            _logger.LogWarn("trying to move up but could not");
          }
          break;

        case "moveDown": // pan down
          try
          {
            if (moveDownEnabled)
            {
              pagePreviewComposition.PanLayerRoi(_currentSelectedImageLayer, ImaCompositionEditor.RoiPanDirection.Down);
            }
          }
          catch (Exception)
          {
            _logger.LogWarn("trying to move down but could not");
          }
          break;

        case "moveLeft": // pan left
          try
          {
            if (moveLeftEnabled)
            {
              pagePreviewComposition.PanLayerRoi(_currentSelectedImageLayer, ImaCompositionEditor.RoiPanDirection.Left);
            }
          }
          catch (Exception)
          {
            _logger.LogWarn("trying to move left but could not");
          }
          break;

        case "moveRight": // pan right
          try
          {
            if (moveRightEnabled)
            {
              pagePreviewComposition.PanLayerRoi(_currentSelectedImageLayer, ImaCompositionEditor.RoiPanDirection.Right);
            }
          }
          catch (Exception)
          {
            _logger.LogWarn("trying to move right but could not");
          }
          break;

        case "ZoomIn":   // zoom in
          try
          {
            if (zoomInEnabled)
            {
              pagePreviewComposition.ZoomLayerIn(_currentSelectedImageLayer);
            }
          }
          catch (Exception)
          {
            _logger.LogWarn("trying to zoom but could not");
          }
          break;

        case "ZoomOut":  // zoom out
          try
          {
            if (zoomOutEnabled)
            {
              pagePreviewComposition.ZoomLayerOut(_currentSelectedImageLayer);

            }
          }
          catch (Exception)
          {
            _logger.LogWarn("trying to zoom out but could not");
          }
          break;

        case "Enhancement":
          DisposeEditPanels();
          MyController.EnhancePictureEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
          break;

        case "RetouchEditButton":
          DisposeEditPanels();
          MyController.RetouchPictureEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
          break;

        case "PetEyeEditButton":
          DisposeEditPanels();
          MyController.PetEyePictureEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
          break;

        case "RedEyeEditButton":
          DisposeEditPanels();
          MyController.RedEyePictureEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
          break;

        case "BritContEditButton":
          DisposeEditPanels();
          MyController.BritContPictureEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
          break;

        case "SepiaEditButton":
          DisposeEditPanels();
          MyController.SepiaPictureEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
          break;

        case "ColorAdjustEditButton":
          DisposeEditPanels();
          MyController.ColorAdjustPictureEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
          break;

        case "VibrancyEditButton":
          DisposeEditPanels();
          MyController.ColorRestoreEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
          break;
        case "ZoomCropEditButton":
          DisposeEditPanels();
          MyController.ZoomCropPictureEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
          break;

        case "AddTextEditButton":
          DisposeEditPanels();
          MyController.AddPictureTextEdit(_currentPreviewPage, MyController.CurrentPictureInfo);
          break;

        // Rotate keeps the edit panel open and re-renders page 0 the same way as rotateBtn_Click.
        case "Rotate":
          _rotateEnabled = false;
          pagePreviewComposition.SuspendVisualSynchronization();
          MyController.RotatePicture(_currentPreviewPage, MyController.CurrentPictureInfo);
          MyController.GetPreviewPage(_currentPreviewPage);
          break;

      }
    }


    //interface code
    #region buttons
    public bool moveDownEnabled
    {
      // CanPanLayerRoi returns a set of direction flags, and each of the four pan properties tests
      // its own bit. Any exception reads as false. Setters ignore the value.
      get
      {
        try
        {
          ImaCompositionEditor.RoiPanDirection _dir = this.pagePreviewComposition.CanPanLayerRoi(_currentSelectedImageLayer);
          bool result = (_dir & ImaCompositionEditor.RoiPanDirection.Down) == ImaCompositionEditor.RoiPanDirection.Down;
          return result;
        }
        catch (Exception)
        {
          return false;
        }
      }
      set
      {
      }
    }

    public bool moveLeftEnabled
    {
      get
      {
        try
        {
          ImaCompositionEditor.RoiPanDirection _dir = this.pagePreviewComposition.CanPanLayerRoi(_currentSelectedImageLayer);
          bool result = (_dir & ImaCompositionEditor.RoiPanDirection.Left) == ImaCompositionEditor.RoiPanDirection.Left;
          return result;
        }
        catch (Exception)
        {
          return false;
        }
      }
      set
      {
      }
    }

    public bool moveRightEnabled
    {
      get
      {
        try
        {
          ImaCompositionEditor.RoiPanDirection _dir = this.pagePreviewComposition.CanPanLayerRoi(_currentSelectedImageLayer);
          bool result = (_dir & ImaCompositionEditor.RoiPanDirection.Right) == ImaCompositionEditor.RoiPanDirection.Right;
          return result;
        }
        catch (Exception)
        {
          return false;
        }
      }
      set
      {
      }
    }

    public bool moveUpEnabled
    {
      get
      {
        try
        {

          ImaCompositionEditor.RoiPanDirection _dir = this.pagePreviewComposition.CanPanLayerRoi(_currentSelectedImageLayer);
          bool result = (_dir & ImaCompositionEditor.RoiPanDirection.Up) == ImaCompositionEditor.RoiPanDirection.Up;
          return result;
        }
        catch (Exception)
        {
          return false;
        }
      }
      set
      {
      }
    }

    public bool zoomInEnabled
    {
      get
      {
        try
        {
          // Asks the editor whether the tracked layer can zoom in further. Any exception reads as
          // false.
          bool result = this.pagePreviewComposition.CanZoomLayerIn(this._currentSelectedImageLayer);
          return result;
        }
        catch (Exception)
        {
          return false;
        }
      }
      set
      {
      }
    }

    public bool zoomOutEnabled
    {
      get
      {
        try
        {
          // Asks the editor whether the tracked layer can zoom out further. An exception logs a
          // warning and reads as false.
          bool result = this.pagePreviewComposition.CanZoomLayerOut(this._currentSelectedImageLayer);
          return result;
        }
        catch (Exception) // do not know why this happens, but the state of zoom is changing as fast as this code executes
        {
          _logger.LogWarn("way to fast and normally would crash");
          return false;
        }
      }
      set
      {
      }
    }

    #endregion buttons

    #region properties
    /// <summary>
    /// Set to false when the edit panel opens. KioskViewActivated reopens the panel only while it
    /// is false.
    /// </summary>
    public bool editPanelClosed
    {
      get
      {
        return this._isEditPanelClosed;
      }
      set
      {
        this._isEditPanelClosed = value;
      }
    }


    /// <summary>
    /// Write-only. The drag window sets it before it calls WasLetGo.
    /// </summary>
    public Point Position
    {
      set
      {
        _dropPosition = value;
      }
    }
    #endregion

    #region This is a drag window response handler for Image edit, and maps to the interface

    /// <summary>
    /// Handles the end of a drag. A drop on the preview adds the picture. A drop back onto the same
    /// thumbnail it came from counts as a tap. Any other drop is discarded. The drag windows are
    /// disposed in every case.
    /// </summary>
    public void WasLetGo(Velneto.PM.GUIComponents.DragWindow dw)
    {
      //Stop processing event if this form is no longer active - 
      //It means we are on some other page right now
      if (!FormActive)
      {
        return;
      }

      if (!addingPicture)
      {
        // Make sure we dropped the picture on the image composition editor
        if (pagePreviewComposition.Bounds.Contains(this.PointToClient(_dropPosition)))
        {
          addingPicture = true;
          // Reads the thumbnail index from the Tag set in _TNScrollImageCell_MouseDown.
          int selectedImageIndex = int.Parse(_dragWindow.Tag.ToString());
          MyController.imageSelectedIndex = selectedImageIndex;

          CutOutHelper co;
          if (_cutout == null)
          {
            co = PhotoBookHelper.Instance.GetCutOutInfoForSize(MyController.ProductID);
          }
          else
          {
            co = new CutOutHelper(_cutout);
          }

          MyController.AddPictureToPageInfo();

          MyController.PreviewPageReady -= new PreviewPageReadyHandler(this.MyController_PreviewPageReady);
          MyController.PreviewPageReady += new PreviewPageReadyHandler(this.MyController_PreviewPageReady);

          GetLayoutPages();
        }
        else
        {
          try
          {
            // Translate the coordinates of the drop location
            // with respect to the scroll box
            Point ptWhichIsDraggedTo
              = this.smoothScrollBox1.PointToClient(_dropPosition);
            // Let's See if the dropped the image on the ImageCell they dragged it from
            Control c = this.smoothScrollBox1.GetControlAtPoint(ptWhichIsDraggedTo);
            // Only a thumbnail cell under the drop point counts. An empty area or another control
            // is ignored, and any exception in this branch is swallowed.
            if (c != null && c is TNScrollImageCell)
            {
              // Which image we are dropping onto
              int? selectedImageNumber = c.Tag as int?;
              // Which image we are dragging
              if ((int)selectedImageNumber == int.Parse(dw.Tag.ToString()))
              {
                addingPicture = true;
                int selectedImageIndex = int.Parse(dw.Tag.ToString());
                MyController.imageSelectedIndex = selectedImageIndex;
                CutOutHelper co;
                if (_cutout == null)
                {
                  co = PhotoBookHelper.Instance.GetCutOutInfoForSize(MyController.ProductID);
                }
                else
                {
                  co = new CutOutHelper(_cutout);
                }
                MyController.AddPictureToPageInfo();
                MyController.PreviewPageReady -= new PreviewPageReadyHandler(this.MyController_PreviewPageReady);
                MyController.PreviewPageReady += new PreviewPageReadyHandler(this.MyController_PreviewPageReady);
                GetLayoutPages();
              }
            }
          }
          catch (Exception)
          {
          }
        }
      }

      // The form's own window and the window passed in are both disposed.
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

    #region slider- not used
    public Velneto.RetailPlatform.Imaging.Common.ImageSize ImageSize(System.Windows.Forms.Control control, int controlnum, int imagenum)
    {
      return Velneto.RetailPlatform.Imaging.Common.ImageSize.ImageSizeUI;
    }
    #endregion

    #region web-stuff about the disser and the panels

    /// <summary>
    /// Removes this form's PreviewPageReady handler from the controller.
    /// </summary>
    private void RemoveEventHandlers()
    {
      MyController.PreviewPageReady -= new PreviewPageReadyHandler(this.MyController_PreviewPageReady);
    }

    /// <summary>
    /// Scrolls the thumbnails forward by one scrolling amount and clamps the target to the last
    /// index. Example: top 4 and amount 4 give 8, and with 6 thumbnails the target becomes 5.
    /// </summary>
    private void nextThumbsBtn_Click(object sender, System.EventArgs e)
    {
      if (!FormActive)
      {
        return;
      }
      int navButtonIndex = smoothScrollBox1.NumberOfTopRow;
      navButtonIndex += smoothScrollBox1.ScrollingAmount;
      if (navButtonIndex >= MyController.NumberOfThumbnails)
      {
        navButtonIndex = MyController.NumberOfThumbnails - 1;
      }
      smoothScrollBox1.ScrollUntilRowAtTop(navButtonIndex);

      UpdatePageScrollingButtons();
    }

    /// <summary>
    /// Scrolls the thumbnails back by one scrolling amount and clamps at 0. Example: top 2 and
    /// amount 4 give -2, which becomes 0.
    /// </summary>
    private void previousThumbsBtn_Click(object sender, System.EventArgs e)
    {
      if (!FormActive)
      {
        return;
      }
      int navButtonIndex = smoothScrollBox1.NumberOfTopRow;
      navButtonIndex -= smoothScrollBox1.ScrollingAmount;
      if (navButtonIndex < 0)
      {
        navButtonIndex = 0;
      }
      smoothScrollBox1.ScrollUntilRowAtTop(navButtonIndex);

      UpdatePageScrollingButtons();

    }

    /// <summary>
    /// Previous is enabled past the first row. Next is enabled while top plus amount is at most the
    /// count. Example: 10 thumbnails with top 8 give 12 &gt; 10, so next is disabled.
    /// </summary>
    private void UpdatePageScrollingButtons()
    {
      previousThumbsBtn.Enabled = (smoothScrollBox1.NumberOfTopRow > 0);
      nextThumbsBtn.Enabled = ((smoothScrollBox1.NumberOfTopRow + smoothScrollBox1.ScrollingAmount) <= MyController.NumberOfThumbnails);
    }

    /// <summary>
    /// Until a picture is chosen (index -1), editing, rotating and adding text are unavailable. The
    /// layout button is not affected.
    /// </summary>
    private void SetupButtons()
    {
      // if we have not selected in image, don't allow the enable of some buttons
      if (MyController.imageSelectedIndex == -1)
      {
        editPictureBtn.Enabled = false;
        rotateBtn.Enabled = false;
        addTextBtn.Enabled = false;
      }
      else
      {
        editPictureBtn.Enabled = true;
        rotateBtn.Enabled = true;
        addTextBtn.Enabled = true;

      }
    }

    /// <summary>
    /// Clears the scroller, resizes the cell array to the current thumbnail count and registers the
    /// form as control and render provider. Any error is logged and the strip stays as built so
    /// far.
    /// </summary>
    private void SetupThumbnails()
    {
      try
      {
        smoothScrollBox1.RemoveAllRows(true);
        _TNScrollImageCells = new TNScrollImageCell[MyController.NumberOfThumbnails];
        smoothScrollBox1.AddPsuedoControls(0, MyController.NumberOfThumbnails, 1, GetControl(0), this, this);

      }
      catch (Exception e)
      {
        _logger.LogErr("Problem setting up the form's smooth scroller.", e);
      }
    }


    /// <summary>
    /// Set by KioskViewActivated and cleared by KioskViewRemoved. Every user handler checks it
    /// first.
    /// </summary>
    public bool FormActive { get; set; }

    #endregion

  /// <summary>
  /// Nothing to restore when the view returns from suspension.
  /// </summary>
  public void KioskViewReActivated() { }
  public void KioskViewSuspended()
  {
    // the drag window and the Panel can cover up the
    // dialog boxes, we need to remove them
    _logger.LogInfo("Form is no longer in the front.  We will dismiss the edit panels because it may block other forms and dialogs");
    // Only the edit panel is disposed here. The sort panel and the drag window are left as they
    // are.
    DisposeEditPanels();
  }

  #region web getters and setters
  /// <summary>
  /// Read and written by the edit panel. DoPreviewPageReady sets it back to true.
  /// </summary>
  public bool rotateEnabled
  {
    get
    {
      return (_rotateEnabled);
    }
    set
    {
      _rotateEnabled = value;
    }
  }
  #endregion

  /// <summary>
  /// Rebuilds after the media comes back. It unsubscribes, flushes pending renders, re-enters the
  /// controller, rebuilds thumbnails and buttons, resubscribes and requests page 0. It returns
  /// false while inactive.
  /// </summary>
  protected override bool MediaRemovedRetry()
  {
    if (!FormActive)
    {
      return false;
    }

    RemoveEventHandlers();
    smoothScrollBox1.FlushAllRenders();
    MyController.EnteringForm();
    SetupThumbnails();
    SetupButtons();
    UpdatePageScrollingButtons();
    MyController.PreviewPageReady += new PreviewPageReadyHandler(this.MyController_PreviewPageReady);
    GetLayoutPages();
    return true;
  }

  /// <summary>
  /// Asks the controller whether to show the form. On Skip, the controller's rejection handling
  /// runs before the answer is returned.
  /// </summary>
  public override ViewChange InitializeKioskFormView()
  {
    ViewChange change = MyController.ShouldShowForm();
    if (change == ViewChange.Skip)
    {
      MyController.HandleRejection();
    }
    return change;
  }

  /// <summary>
  /// The sort panel is created on first use and reused after that.
  /// </summary>
  private void imageButton1_Click(object sender, System.EventArgs e)
  {
    if (_sortPanel == null)
    {
      _sortPanel = new FormEditSortPanel(this, false);
    }
    _sortPanel.Owner = this;
    _sortPanel.Show();
  }

  /// <summary>
  /// Passes straight through to the controller's sort setting.
  /// </summary>
  public bool SortByDate
  {
    get
    {
      return MyController.SortByDate;
    }
    set
    {
      MyController.SortByDate = value;
    }
  }

  /// <summary>
  /// Edit panel callback, accepted and ignored.
  /// </summary>
  public void editPanelClosedNamed(string tag)
  {
  }
  #endregion

  #region dll import for the mouse click and drag boxes

  /// <summary>
  /// Win32 call that fills in the cursor position in screen coordinates.
  /// </summary>
  [DllImport("user32.dll")]
  static extern bool GetCursorPos(ref System.Drawing.Point lpPoint);
  #endregion

  #region moovd this bnuddy to the bottom to the class
  /// <summary>
  /// Contract that the form's controller must implement. The form reaches it only through
  /// MyController.
  /// </summary>
  public interface IController
  {
    Microsoft.ApplicationBlocks.UIProcess.ViewChange ShouldShowForm();
    void HandleRejection();

    #region web - to go read after the welcome screen is gone
    void EnteringForm();
    #endregion

    bool SortByDate
    {
      get;
      set;
    }

    string CreativeName { get; }
    string CreativeSize { get; }
    int NumPhotobookPages { get; }
    bool PrintPageNumbers { get; }
    bool ShowBindingMargin { get; }
    bool SortingSucceeded { get; }
    Size GetCollageProductSize();
    string ProductID { get; }

    int NumberOfThumbnails { get; }
    IInputSource[] InputSources();
    IEditImage CurrentImage { get; set; }
    void setSelectedImageInProduct();

    int imageSelectedIndex
    {
      get;
      set;
    }
    RectangleF pageInfoRoi
    {
      get;
      set;
    }

    /// <summary>
    /// Does not return the page. The result comes back through PreviewPageReady with the same
    /// index.
    /// </summary>
    void GetPreviewPage(int page);
    int NumberOfPages { get; }
    Image GetPageTextImage(int page, int maxDimension);
    Bitmap GetBindingMarginImage(int previewWidth, int previewHeight, int pageIndex);
    void AddTextButtonClicked(int pageIndex, System.Drawing.Image renderedPage);

    #region web: to adapt to the pooler handlers
    /// <summary>
    /// Raised when a requested preview page is ready, possibly off the UI thread.
    /// </summary>
    event FormTitlePageComposition.PreviewPageReadyHandler PreviewPageReady;
    event FormTitlePageComposition.PageLayoutCompleteHandler PageLayoutComplete;
    #endregion

    /// <summary>
    /// The form calls this right after setting imageSelectedIndex.
    /// </summary>
    void AddPictureToPageInfo();
    void RotatePicture(int pageIndex, IProductInputHole pictureInfo);

    void EnhancePictureEdit(int pageIndex, IProductInputHole pictureInfo);
    void RetouchPictureEdit(int pageIndex, IProductInputHole pictureInfo);
    void PetEyePictureEdit(int pageIndex, IProductInputHole pictureInfo);
    void RedEyePictureEdit(int pageIndex, IProductInputHole pictureInfo);
    void BritContPictureEdit(int pageIndex, IProductInputHole pictureInfo);
    void SepiaPictureEdit(int pageIndex, IProductInputHole pictureInfo);
    void ColorAdjustPictureEdit(int pageIndex, IProductInputHole pictureInfo);
    void ColorRestoreEdit(int pageIndex, IProductInputHole pictureInfo);
    void ZoomCropPictureEdit(int pageIndex, IProductInputHole pictureInfo);
    void AddPictureTextEdit(int pageIndex, IProductInputHole pictureInfo);
    void AddPageTextButtonClicked(int pageIndex, System.Drawing.Image renderedPage);
    void ChangeInput();
    IProductInputHole CurrentPictureInfo { get; set; }

    void HandlePrevious();
    void HandleAction();
    void ClearOutEverything();
    string PhotoBookName { get; }

    void HandleTimeout();
    List<IProductItem> CurrentProductItems { get; }

    void SortImages();
    bool firstTimeSort { get; }

    /// <summary>
    /// Fallback background render at the given size, used when a preview event carries no image.
    /// </summary>
    System.Drawing.Image GetImage(uint width, uint heigth);

    System.Drawing.Image GetRenderedImage(string identifier);

    IPhotoBookPage GetMyPhotoBookPage(int index);
    System.Drawing.Image GetImageInActiveHole();

    Size PreviewSize { set; }

    /// <summary>
    /// Stores the ROI the user reached by zooming as the picture's pan and zoom edit.
    /// </summary>
    void DoZoomPanEdit(IProductInputHole picture, Roi roi);
  }
  #endregion
    /// <summary>
    /// Signature of PreviewPageReady: the page index and the rendered page, which may be null.
    /// </summary>
    public delegate void PreviewPageReadyHandler(int pageIndex, Image page);
    public delegate void PageLayoutCompleteHandler();
  }

}
