/*
 * Drives a photobook arrangement screen. It shows the book's pages as a paged grid of 24 thumbnail
 * cells and lets the user select, reorder, rotate, zoom, pan, add and remove pages, and open edit
 * and more-pictures panels. All page data comes from the controller cast from Controller. On
 * activation the form reads the thumbnail count and the cached image list; if the cache is empty
 * it asks the controller to render every thumbnail and collects the results through ThumbnailReady
 * until the count is reached. Positions are list indices into _cachedImages, and page 0 gives its
 * first cell to the back cover, so page p shows indices p*24-1 through p*24+22. Arrow buttons and
 * drags both end in MoveImage, which edits the local list, reports the move with RelocatePage and
 * redraws.
 */
using System;
using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Preview; 
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.ImageEdit
{
  /// <summary>
  /// Summary description for FormArrangeRuckZuckPhotobookXL.
  /// </summary>
  public class FormArrangeRuckZuckPhotobookXL : Velneto.PM.GUIComponents.KpkFormBaseXL, IKioskViewTransition3, IKioskActionSettings, IDragWindowTarget, IEditPicturePanel, IMorePicturesPanel
  {
    #region Member Variables

    /// <summary>
    /// Cells per page, four rows of six. It is also the PageSize given to the controller and the
    /// divisor in every page calculation here.
    /// </summary>
    private const int NUMTHUMBNAILS = 24;
    /// <summary>
    /// Row length of the grid. The move handlers and the insert-bar loop use the literal values 6
    /// and 7 instead.
    /// </summary>
    private const int ROWSIZE = 6;

    private System.ComponentModel.Container components = null;
    private LoggingHelper _logger;

    private string _origAudioKey = string.Empty;//Audio tag for Add picture page and replacing it by original (non-empty) tag on edit panels close


    #region Form FormArrangeRuckZuckPhotobook controls



    /// <summary>
    /// The designer leaves this hidden. Only its Bounds are used: as the drop area in
    /// AddNewPictureToPageLargePreview and as previewerBounds.
    /// </summary>
    private Velneto.RetailPlatform.Gui.WinForm.ImageBox platform;

    /// <summary>
    /// The 24 grid cells, which the constructor collects in display order into _imageCells.
    /// </summary>
    private Velneto.PM.GUIComponents.ImageCellSimple2x3XL imageCell1, imageCell2, imageCell3, imageCell4, imageCell5, imageCell6, imageCell7, imageCell8, imageCell9, imageCell10, imageCell11, imageCell12, imageCell13, imageCell14, imageCell15, imageCell16, imageCell17, imageCell18, imageCell19, imageCell20, imageCell21, imageCell22, imageCell23, imageCell24;


    private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonPageLeft;
    private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonPageRight;
    private Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar trackBar;
    private Velneto.RetailPlatform.Gui.WinForm.ImageButton  moveUp, moveRight, moveDown, moveLeft;
    private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel preparingLabel;
    private Velneto.RetailPlatform.Gui.WinForm.ImageBox previousArrow;
    private Velneto.RetailPlatform.Gui.WinForm.ImageBox nextArrow;
    /// <summary>
    /// Thin marker moved to a DropIndicatorPosition during a drag, showing where the dragged page
    /// would be inserted.
    /// </summary>
    private Velneto.RetailPlatform.Gui.WinForm.ImageBox insertBar;
    protected Velneto.PM.GUIComponents.OrderInformationFieldsXL orderFields;
    private System.Windows.Forms.PictureBox panelLine2;

    private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel editPictureBtn;
    private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel addPageBtn;
    private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel removePageBtn;
    private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel rotatePictureBtn;
    #endregion


    /// <summary>
    /// Cleared on removal or on the controller's LeavingForm event; while false, thumbnail
    /// callbacks and media retries are ignored.
    /// </summary>
    protected bool _formActive = false;
    /// <summary>
    /// Created on demand and disposed by DisposeEditPanels.
    /// </summary>
    private FormMorePicturesPanelXL _morePicturesPanel = null;
    private FormEditPicturePanelXL _editPanel = null;
    /// <summary>
    /// Direction for the next paging timer tick, set by the drag Position setter.
    /// </summary>
    protected bool _pagingForward = false;
    /// <summary>
    /// True from the start of rendering until every thumbnail has arrived. HandleAction refuses
    /// Done while it is set.
    /// </summary>
    protected bool _preparingThumbnails = false;
    /// <summary>
    /// _initialImage is the list index used to pick the page when nothing is selected, and ShowPage
    /// overwrites it with the page's first index. _totalThumbnails is the page count reported by
    /// the controller.
    /// </summary>
    protected int _initialImage = -1, _totalThumbnails;
    /// <summary>
    /// Largest image size of a cell, passed to the controller as the thumbnail size to render.
    /// </summary>
    protected int _thumbnailSize;
    /// <summary>
    /// Rendered page images. List position is the page index used by every page calculation,
    /// selection and move in this form.
    /// </summary>
    protected ArrayList _cachedImages = null;
    /// <summary>
    /// _page is the page on screen, -1 before the first ShowPage. _selectedCellIndex is the list
    /// index of the selected page, -1 when none.
    /// </summary>
    protected int _page = -1, _selectedCellIndex = -1;
    /// <summary>
    /// Image placed in cell 0 of page 0, fetched from the controller on activation and on media
    /// retry.
    /// </summary>
    private Image _backCover = null;
    /// <summary>
    /// Lazily created 1500 ms timer that turns pages while a drag hovers over a paging arrow.
    /// Assigning null stops, unhooks and disposes it; any other assignment is ignored. Each tick
    /// assigns null, so the timer fires once per start.
    /// </summary>
    private Timer PagingTimer
    {
      get
      {
        lock(this)
        {
          if (_pagingTimer == null)
          {
            _pagingTimer = new Timer();
            _pagingTimer.Interval = 1500;
            _pagingTimer.Tick += new EventHandler(_pagingTimer_Tick); 
          }
          return _pagingTimer;
        }
      }
      set
      {
        lock(this)
        {
          if (value == null && _pagingTimer != null)
          {
            _pagingTimer.Stop(); 
            _pagingTimer.Tick -= new EventHandler(_pagingTimer_Tick); 
            _pagingTimer.Dispose();
            _pagingTimer = null; 
          }
        }
      }
    }

    /// <summary>
    /// The controller cast with as, so it is null when Controller has another type. Every use below
    /// dereferences it directly.
    /// </summary>
    private FormArrangeRuckZuckPhotobook.IController MyController
    {
      get
      {
        return Controller as FormArrangeRuckZuckPhotobook.IController;
      }
    }

    /// <summary>
    /// Caption format for the track bar, read from media on first need and then reused.
    /// </summary>
    private string _positionText = null;

    private System.Windows.Forms.ProgressBar progressBar;
    /// <summary>
    /// Insertion target for the pending move: the moved page goes before the page currently at this
    /// index. 0 means no target, because MoveImage rejects 0 and resets the field to it.
    /// </summary>
    private int _moveToIndex = 0;
    private Velneto.PM.GUIComponents.ImageCellSimple2x3XL[] _imageCells;
    /// <summary>
    /// Left and right insert-bar points for each cell, filled by the constructor.
    /// </summary>
    private DropIndicatorPosition[] _insertBarPositions;
    #region DragDrop Vars

    /// <summary>
    /// Drag window created on mouse down and disposed in WasLetGo.
    /// </summary>
    Velneto.PM.GUIComponents.DragWindow _dw = null;
    System.Windows.Forms.Timer _pagingTimer = null;
    /// <summary>
    /// 100 ms timer between a press and the start of a drag. A touch or Leave kills it first, so a
    /// quick tap only selects.
    /// </summary>
    System.Windows.Forms.Timer _dragStartTimer = null;

    #endregion DragDrop Vars

    #endregion

    #region Timers

    private System.Windows.Forms.Timer _thumbnailRenderTimer = null;

    /// <summary>
    /// Lazily created 200 ms timer whose single tick sends every thumbnail request. Assigning null
    /// disposes it in the same way as PagingTimer.
    /// </summary>
    private System.Windows.Forms.Timer ThumbnailRenderTimer
    {
      get
      {
        lock( this )
        {
          if( _thumbnailRenderTimer == null )
          {
            _thumbnailRenderTimer = new System.Windows.Forms.Timer();
            _thumbnailRenderTimer.Interval = 200;
            _thumbnailRenderTimer.Tick += new EventHandler( _thumbnailRenderTimer_Tick );
          }
          return _thumbnailRenderTimer;
        }
      }
      set
      {
        lock( this )
        {
          if( value == null && _thumbnailRenderTimer != null )
          {
            _thumbnailRenderTimer.Stop();
            _thumbnailRenderTimer.Tick -= new EventHandler( _thumbnailRenderTimer_Tick );
            _thumbnailRenderTimer.Dispose();
            _thumbnailRenderTimer = null;
          }
        }
      }
    }

    #endregion

    public FormArrangeRuckZuckPhotobookXL( Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings ) : base( viewSettings )
    {
      // Must run first, because the cell array, the thumbnail size and the insert-bar positions
      // all read controls it creates.
      InitializeComponent();
      _logger = new LoggingHelper("FormArrangeRuckZuckPhotobookXL");

      #region _imageCells

            _imageCells = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL[NUMTHUMBNAILS] { imageCell1, imageCell2, imageCell3, imageCell4, imageCell5, imageCell6, imageCell7, imageCell8, imageCell9, imageCell10, imageCell11, imageCell12, imageCell13, imageCell14, imageCell15, imageCell16, imageCell17, imageCell18, imageCell19, imageCell20, imageCell21, imageCell22, imageCell23, imageCell24};

      _thumbnailSize = imageCell1.MaxImageSize;

      #endregion

      #region _insertBarPositions

      // Four rows of seven points. Each row has one more point than it has cells, so a cell's
      // right point is also the next cell's left point.
      Point[] pos = {  new Point(48, 153),  new Point(279, 153),  new Point(518, 153),  new Point(749, 153),  new Point(988, 153),  new Point(1219, 153),  new Point(1450, 153),
                       new Point(48, 358),  new Point(279, 358),  new Point(518, 358),  new Point(749, 358),  new Point(988, 358),  new Point(1219, 358),  new Point(1450, 358), 
                       new Point(48, 563),  new Point(279, 563),  new Point(518, 563),  new Point(749, 563),  new Point(988, 563),  new Point(1219, 563),  new Point(1450, 563),  
                       new Point(48, 768),  new Point(279, 768), new Point(518, 768), new Point(749, 768), new Point(988, 768), new Point(1219, 768), new Point(1450, 768)  };

      _insertBarPositions = new DropIndicatorPosition[_imageCells.Length]; 
      int ind2 = 0; 
      for (int i = 0; i < _imageCells.Length; i++)
      {
        // ind2 advances once per cell and once more at each row start, skipping the row's last
        // point. Cell 5 uses points 5 and 6, cell 6 uses 7 and 8, and cell 23 uses 26 and 27.
        if (i > 0 && i%6 == 0)
        {
          ind2++; 
        }
        _insertBarPositions[i] = new DropIndicatorPosition(pos[ind2], pos[ind2 + 1]);
        ind2++;
      }


      #endregion 
    }

    #region Dispose
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }

      base.Dispose( disposing );
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.platform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.imageCell1 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell2 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell3 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell4 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell5 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell10 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell9 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell8 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell7 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell6 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell15 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell14 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell13 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell12 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell11 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell16 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell17 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell18 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell19 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell20 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell21 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell22 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell23 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.imageCell24 = new Velneto.PM.GUIComponents.ImageCellSimple2x3XL();
      this.trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar();
      this.buttonPageLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.buttonPageRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.moveUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.moveRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.moveDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.moveLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFieldsXL();
      this.progressBar = new System.Windows.Forms.ProgressBar();
      this.preparingLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.previousArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.nextArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.insertBar = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.panelLine2 = new System.Windows.Forms.PictureBox();
      this.editPictureBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
      this.addPageBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
      this.removePageBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
      this.rotatePictureBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
      ((System.ComponentModel.ISupportInitialize)(this.panelLine2)).BeginInit();
      this.SuspendLayout();
      // 
      // platform
      // 
      this.platform.DatabaseKey = null;
      this.platform.IdentifierForControl = null;
      this.platform.Location = new System.Drawing.Point(0, 79);
      this.platform.Name = "platform";
      this.platform.Size = new System.Drawing.Size(696, 612);
      this.platform.StaticContentControl = false;
      this.platform.TabIndex = 0;
      this.platform.Visible = false;
      // 
      // imageCell1
      // 
      this.imageCell1.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell1.EditsButtonLabelDatabaseKey = null;
      this.imageCell1.IdentifierForControl = null;
      this.imageCell1.LocalizedCoordsLanguage = "";
      this.imageCell1.Location = new System.Drawing.Point(60, 150);
      this.imageCell1.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell1.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell1.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell1.Size = new System.Drawing.Size(225, 202);
      this.imageCell1.StaticContentControl = true;
      this.imageCell1.TabIndex = 8;
      this.imageCell1.Title = "";
      this.imageCell1.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell1.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell1.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell1.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell2
      // 
      this.imageCell2.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell2.EditsButtonLabelDatabaseKey = null;
      this.imageCell2.IdentifierForControl = null;
      this.imageCell2.LocalizedCoordsLanguage = "";
      this.imageCell2.Location = new System.Drawing.Point(285, 150);
      this.imageCell2.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell2.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell2.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell2.Size = new System.Drawing.Size(225, 202);
      this.imageCell2.StaticContentControl = true;
      this.imageCell2.TabIndex = 9;
      this.imageCell2.Title = "";
      this.imageCell2.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell2.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell2.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell2.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell3
      // 
      this.imageCell3.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell3.EditsButtonLabelDatabaseKey = null;
      this.imageCell3.IdentifierForControl = null;
      this.imageCell3.LocalizedCoordsLanguage = "";
      this.imageCell3.Location = new System.Drawing.Point(530, 150);
      this.imageCell3.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell3.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell3.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell3.Size = new System.Drawing.Size(225, 202);
      this.imageCell3.StaticContentControl = true;
      this.imageCell3.TabIndex = 10;
      this.imageCell3.Title = "";
      this.imageCell3.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell3.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell3.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell3.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell4
      // 
      this.imageCell4.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell4.EditsButtonLabelDatabaseKey = null;
      this.imageCell4.IdentifierForControl = null;
      this.imageCell4.LocalizedCoordsLanguage = "";
      this.imageCell4.Location = new System.Drawing.Point(755, 150);
      this.imageCell4.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell4.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell4.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell4.Size = new System.Drawing.Size(225, 202);
      this.imageCell4.StaticContentControl = true;
      this.imageCell4.TabIndex = 11;
      this.imageCell4.Title = "";
      this.imageCell4.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell4.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell4.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell4.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell5
      // 
      this.imageCell5.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell5.EditsButtonLabelDatabaseKey = null;
      this.imageCell5.IdentifierForControl = null;
      this.imageCell5.LocalizedCoordsLanguage = "";
      this.imageCell5.Location = new System.Drawing.Point(1000, 150);
      this.imageCell5.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell5.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell5.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell5.Size = new System.Drawing.Size(225, 202);
      this.imageCell5.StaticContentControl = true;
      this.imageCell5.TabIndex = 12;
      this.imageCell5.Title = "";
      this.imageCell5.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell5.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell5.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell5.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell10
      // 
      this.imageCell10.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell10.EditsButtonLabelDatabaseKey = null;
      this.imageCell10.IdentifierForControl = null;
      this.imageCell10.LocalizedCoordsLanguage = "";
      this.imageCell10.Location = new System.Drawing.Point(755, 355);
      this.imageCell10.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell10.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell10.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell10.Size = new System.Drawing.Size(225, 202);
      this.imageCell10.StaticContentControl = true;
      this.imageCell10.TabIndex = 17;
      this.imageCell10.Title = "";
      this.imageCell10.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell10.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell10.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell10.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell9
      // 
      this.imageCell9.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell9.EditsButtonLabelDatabaseKey = null;
      this.imageCell9.IdentifierForControl = null;
      this.imageCell9.LocalizedCoordsLanguage = "";
      this.imageCell9.Location = new System.Drawing.Point(530, 355);
      this.imageCell9.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell9.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell9.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell9.Size = new System.Drawing.Size(225, 202);
      this.imageCell9.StaticContentControl = true;
      this.imageCell9.TabIndex = 16;
      this.imageCell9.Title = "";
      this.imageCell9.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell9.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell9.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell9.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell8
      // 
      this.imageCell8.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell8.EditsButtonLabelDatabaseKey = null;
      this.imageCell8.IdentifierForControl = null;
      this.imageCell8.LocalizedCoordsLanguage = "";
      this.imageCell8.Location = new System.Drawing.Point(285, 355);
      this.imageCell8.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell8.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell8.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell8.Size = new System.Drawing.Size(225, 202);
      this.imageCell8.StaticContentControl = true;
      this.imageCell8.TabIndex = 15;
      this.imageCell8.Title = "";
      this.imageCell8.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell8.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell8.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell8.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell7
      // 
      this.imageCell7.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell7.EditsButtonLabelDatabaseKey = null;
      this.imageCell7.IdentifierForControl = null;
      this.imageCell7.LocalizedCoordsLanguage = "";
      this.imageCell7.Location = new System.Drawing.Point(60, 355);
      this.imageCell7.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell7.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell7.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell7.Size = new System.Drawing.Size(225, 202);
      this.imageCell7.StaticContentControl = true;
      this.imageCell7.TabIndex = 14;
      this.imageCell7.Title = "";
      this.imageCell7.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell7.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell7.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell7.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell6
      // 
      this.imageCell6.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell6.EditsButtonLabelDatabaseKey = null;
      this.imageCell6.IdentifierForControl = null;
      this.imageCell6.LocalizedCoordsLanguage = "";
      this.imageCell6.Location = new System.Drawing.Point(1225, 150);
      this.imageCell6.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell6.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell6.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell6.Size = new System.Drawing.Size(225, 202);
      this.imageCell6.StaticContentControl = true;
      this.imageCell6.TabIndex = 13;
      this.imageCell6.Title = "";
      this.imageCell6.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell6.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell6.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell6.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell15
      // 
      this.imageCell15.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell15.EditsButtonLabelDatabaseKey = null;
      this.imageCell15.IdentifierForControl = null;
      this.imageCell15.LocalizedCoordsLanguage = "";
      this.imageCell15.Location = new System.Drawing.Point(530, 560);
      this.imageCell15.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell15.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell15.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell15.Size = new System.Drawing.Size(225, 202);
      this.imageCell15.StaticContentControl = true;
      this.imageCell15.TabIndex = 22;
      this.imageCell15.Title = "";
      this.imageCell15.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell15.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell15.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell15.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell14
      // 
      this.imageCell14.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell14.EditsButtonLabelDatabaseKey = null;
      this.imageCell14.IdentifierForControl = null;
      this.imageCell14.LocalizedCoordsLanguage = "";
      this.imageCell14.Location = new System.Drawing.Point(285, 560);
      this.imageCell14.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell14.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell14.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell14.Size = new System.Drawing.Size(225, 202);
      this.imageCell14.StaticContentControl = true;
      this.imageCell14.TabIndex = 21;
      this.imageCell14.Title = "";
      this.imageCell14.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell14.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell14.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell14.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell13
      // 
      this.imageCell13.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell13.EditsButtonLabelDatabaseKey = null;
      this.imageCell13.IdentifierForControl = null;
      this.imageCell13.LocalizedCoordsLanguage = "";
      this.imageCell13.Location = new System.Drawing.Point(60, 560);
      this.imageCell13.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell13.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell13.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell13.Size = new System.Drawing.Size(225, 202);
      this.imageCell13.StaticContentControl = true;
      this.imageCell13.TabIndex = 20;
      this.imageCell13.Title = "";
      this.imageCell13.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell13.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell13.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell13.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell12
      // 
      this.imageCell12.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell12.EditsButtonLabelDatabaseKey = null;
      this.imageCell12.IdentifierForControl = null;
      this.imageCell12.LocalizedCoordsLanguage = "";
      this.imageCell12.Location = new System.Drawing.Point(1225, 355);
      this.imageCell12.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell12.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell12.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell12.Size = new System.Drawing.Size(225, 202);
      this.imageCell12.StaticContentControl = true;
      this.imageCell12.TabIndex = 19;
      this.imageCell12.Title = "";
      this.imageCell12.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell12.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell12.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell12.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell11
      // 
      this.imageCell11.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell11.EditsButtonLabelDatabaseKey = null;
      this.imageCell11.IdentifierForControl = null;
      this.imageCell11.LocalizedCoordsLanguage = "";
      this.imageCell11.Location = new System.Drawing.Point(1000, 355);
      this.imageCell11.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell11.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell11.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell11.Size = new System.Drawing.Size(225, 202);
      this.imageCell11.StaticContentControl = true;
      this.imageCell11.TabIndex = 19;
      this.imageCell11.Title = "";
      this.imageCell11.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell11.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell11.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell11.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell16
      // 
      this.imageCell16.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell16.EditsButtonLabelDatabaseKey = null;
      this.imageCell16.IdentifierForControl = null;
      this.imageCell16.LocalizedCoordsLanguage = "";
      this.imageCell16.Location = new System.Drawing.Point(755, 560);
      this.imageCell16.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell16.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell16.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell16.Size = new System.Drawing.Size(225, 202);
      this.imageCell16.StaticContentControl = true;
      this.imageCell16.TabIndex = 23;
      this.imageCell16.Title = "";
      this.imageCell16.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell16.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell16.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell16.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell17
      // 
      this.imageCell17.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell17.EditsButtonLabelDatabaseKey = null;
      this.imageCell17.IdentifierForControl = null;
      this.imageCell17.LocalizedCoordsLanguage = "";
      this.imageCell17.Location = new System.Drawing.Point(1000, 560);
      this.imageCell17.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell17.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell17.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell17.Size = new System.Drawing.Size(225, 202);
      this.imageCell17.StaticContentControl = true;
      this.imageCell17.TabIndex = 23;
      this.imageCell17.Title = "";
      this.imageCell17.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell17.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell17.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell17.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell18
      // 
      this.imageCell18.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell18.EditsButtonLabelDatabaseKey = null;
      this.imageCell18.IdentifierForControl = null;
      this.imageCell18.LocalizedCoordsLanguage = "";
      this.imageCell18.Location = new System.Drawing.Point(1225, 560);
      this.imageCell18.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell18.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell18.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell18.Size = new System.Drawing.Size(225, 202);
      this.imageCell18.StaticContentControl = true;
      this.imageCell18.TabIndex = 21;
      this.imageCell18.Title = "";
      this.imageCell18.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell18.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell18.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell18.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell19
      // 
      this.imageCell19.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell19.EditsButtonLabelDatabaseKey = null;
      this.imageCell19.IdentifierForControl = null;
      this.imageCell19.LocalizedCoordsLanguage = "";
      this.imageCell19.Location = new System.Drawing.Point(60, 765);
      this.imageCell19.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell19.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell19.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell19.Size = new System.Drawing.Size(225, 202);
      this.imageCell19.StaticContentControl = true;
      this.imageCell19.TabIndex = 21;
      this.imageCell19.Title = "";
      this.imageCell19.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell19.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell19.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell19.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell20
      // 
      this.imageCell20.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell20.EditsButtonLabelDatabaseKey = null;
      this.imageCell20.IdentifierForControl = null;
      this.imageCell20.LocalizedCoordsLanguage = "";
      this.imageCell20.Location = new System.Drawing.Point(285, 765);
      this.imageCell20.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell20.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell20.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell20.Size = new System.Drawing.Size(225, 202);
      this.imageCell20.StaticContentControl = true;
      this.imageCell20.TabIndex = 21;
      this.imageCell20.Title = "";
      this.imageCell20.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell20.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell20.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell20.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell21
      // 
      this.imageCell21.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell21.EditsButtonLabelDatabaseKey = null;
      this.imageCell21.IdentifierForControl = null;
      this.imageCell21.LocalizedCoordsLanguage = "";
      this.imageCell21.Location = new System.Drawing.Point(530, 765);
      this.imageCell21.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell21.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell21.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell21.Size = new System.Drawing.Size(225, 202);
      this.imageCell21.StaticContentControl = true;
      this.imageCell21.TabIndex = 21;
      this.imageCell21.Title = "";
      this.imageCell21.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell21.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell21.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell21.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell22
      // 
      this.imageCell22.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell22.EditsButtonLabelDatabaseKey = null;
      this.imageCell22.IdentifierForControl = null;
      this.imageCell22.LocalizedCoordsLanguage = "";
      this.imageCell22.Location = new System.Drawing.Point(755, 765);
      this.imageCell22.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell22.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell22.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell22.Size = new System.Drawing.Size(225, 202);
      this.imageCell22.StaticContentControl = true;
      this.imageCell22.TabIndex = 21;
      this.imageCell22.Title = "";
      this.imageCell22.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell22.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell22.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell22.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell23
      // 
      this.imageCell23.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell23.EditsButtonLabelDatabaseKey = null;
      this.imageCell23.IdentifierForControl = null;
      this.imageCell23.LocalizedCoordsLanguage = "";
      this.imageCell23.Location = new System.Drawing.Point(1000, 765);
      this.imageCell23.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell23.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell23.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell23.Size = new System.Drawing.Size(225, 202);
      this.imageCell23.StaticContentControl = true;
      this.imageCell23.TabIndex = 21;
      this.imageCell23.Title = "";
      this.imageCell23.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell23.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell23.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell23.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // imageCell24
      // 
      this.imageCell24.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
      this.imageCell24.EditsButtonLabelDatabaseKey = null;
      this.imageCell24.IdentifierForControl = null;
      this.imageCell24.LocalizedCoordsLanguage = "";
      this.imageCell24.Location = new System.Drawing.Point(1225, 765);
      this.imageCell24.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
      this.imageCell24.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
      this.imageCell24.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
      this.imageCell24.Size = new System.Drawing.Size(225, 202);
      this.imageCell24.StaticContentControl = true;
      this.imageCell24.TabIndex = 21;
      this.imageCell24.Title = "";
      this.imageCell24.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell24.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell24.MouseIsDown += new System.EventHandler(this.imageCell_MouseIsDown);
      this.imageCell24.Leave += new System.EventHandler(this.imageCell_Leave);
      // 
      // trackBar
      // 
      this.trackBar.BarKey = "FormBatchSelectTN.TrackbarBackground";
      this.trackBar.DrawBarToWidth = true;
      this.trackBar.IdentifierForControl = null;
      this.trackBar.KnobKey = "FormBatchSelectTN.TrackbarKnob";
      this.trackBar.LocalizedCoordsLanguage = "";
      this.trackBar.Location = new System.Drawing.Point(93, 990);
      this.trackBar.Maximum = 100;
      this.trackBar.Minimum = 0;
      this.trackBar.Name = "trackBar";
      this.trackBar.PositionTextBackgroundVisible = true;
      this.trackBar.PositionTextBorderVisible = true;
      this.trackBar.Size = new System.Drawing.Size(1293, 44);
      this.trackBar.StaticContentControl = true;
      this.trackBar.TabIndex = 28;
      this.trackBar.Value = 0;
      this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
      this.trackBar.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar.StringRequest(this.trackBar_PositionTextNeeded);
      this.trackBar.Click += new System.EventHandler(this.trackBar_Click);
      // 
      // buttonPageLeft
      // 
      this.buttonPageLeft.AutoClicksPerSecond = 10F;
      this.buttonPageLeft.DatabaseKey = "Common.LongArrowPrev";
      this.buttonPageLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
      this.buttonPageLeft.Hilighted = false;
      this.buttonPageLeft.IdentifierForControl = null;
      this.buttonPageLeft.Location = new System.Drawing.Point(49, 990);
      this.buttonPageLeft.Name = "buttonPageLeft";
      this.buttonPageLeft.SecureLogging = false;
      this.buttonPageLeft.Size = new System.Drawing.Size(44, 44);
      this.buttonPageLeft.StaticContentControl = true;
      this.buttonPageLeft.TabIndex = 29;
      this.buttonPageLeft.Text = "buttonPageLeft";
      this.buttonPageLeft.TextAlignLocked = false;
      this.buttonPageLeft.TextColorKey = null;
      this.buttonPageLeft.TextDatabaseKey = null;
      this.buttonPageLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
      this.buttonPageLeft.TextMargin = 0;
      this.buttonPageLeft.TextOpacity = ((System.Byte)(255));
      this.buttonPageLeft.TextTrimming = System.Drawing.StringTrimming.Word;
      this.buttonPageLeft.TextUseParentText = false;
      this.buttonPageLeft.Trimming = System.Drawing.StringTrimming.Word;
      this.buttonPageLeft.Click += new System.EventHandler(this.buttonPageLeft_Click);
      // 
      // buttonPageRight
      // 
      this.buttonPageRight.AutoClicksPerSecond = 10F;
      this.buttonPageRight.DatabaseKey = "Common.LongArrowNext";
      this.buttonPageRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
      this.buttonPageRight.Hilighted = false;
      this.buttonPageRight.IdentifierForControl = null;
      this.buttonPageRight.Location = new System.Drawing.Point(1387, 990);
      this.buttonPageRight.Name = "buttonPageRight";
      this.buttonPageRight.SecureLogging = false;
      this.buttonPageRight.Size = new System.Drawing.Size(44, 44);
      this.buttonPageRight.StaticContentControl = true;
      this.buttonPageRight.TabIndex = 30;
      this.buttonPageRight.Text = "buttonPageRight";
      this.buttonPageRight.TextAlignLocked = false;
      this.buttonPageRight.TextColorKey = null;
      this.buttonPageRight.TextDatabaseKey = null;
      this.buttonPageRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
      this.buttonPageRight.TextMargin = 0;
      this.buttonPageRight.TextOpacity = ((System.Byte)(255));
      this.buttonPageRight.TextTrimming = System.Drawing.StringTrimming.Word;
      this.buttonPageRight.TextUseParentText = false;
      this.buttonPageRight.Trimming = System.Drawing.StringTrimming.Word;
      this.buttonPageRight.Click += new System.EventHandler(this.buttonPageRight_Click);
      // 
      // moveUp
      // 
      this.moveUp.AutoClickDelay = 250;
      this.moveUp.AutoClicksPerSecond = 15F;
      this.moveUp.DatabaseKey = "FormEditZoomCrop.PanUp";
      this.moveUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
      this.moveUp.Hilighted = false;
      this.moveUp.IdentifierForControl = null;
      this.moveUp.Location = new System.Drawing.Point(1667, 215);
      this.moveUp.Name = "moveUp";
      this.moveUp.SecureLogging = false;
      this.moveUp.Size = new System.Drawing.Size(76, 53);
      this.moveUp.StaticContentControl = true;
      this.moveUp.TabIndex = 34;
      this.moveUp.Text = "moveUp";
      this.moveUp.TextAlignLocked = false;
      this.moveUp.TextColorKey = null;
      this.moveUp.TextDatabaseKey = null;
      this.moveUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
      this.moveUp.TextMargin = 0;
      this.moveUp.TextOpacity = ((System.Byte)(255));
      this.moveUp.TextTrimming = System.Drawing.StringTrimming.Word;
      this.moveUp.TextUseParentText = false;
      this.moveUp.Trimming = System.Drawing.StringTrimming.Word;
      this.moveUp.Click += new System.EventHandler(this.moveUp_Click);
      // 
      // moveRight
      // 
      this.moveRight.AutoClickDelay = 250;
      this.moveRight.AutoClicksPerSecond = 15F;
      this.moveRight.DatabaseKey = "FormEditZoomCrop.PanRight";
      this.moveRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
      this.moveRight.Hilighted = false;
      this.moveRight.IdentifierForControl = null;
      this.moveRight.Location = new System.Drawing.Point(1740, 259);
      this.moveRight.Name = "moveRight";
      this.moveRight.SecureLogging = false;
      this.moveRight.Size = new System.Drawing.Size(53, 76);
      this.moveRight.StaticContentControl = true;
      this.moveRight.TabIndex = 33;
      this.moveRight.Text = "moveRight";
      this.moveRight.TextAlignLocked = false;
      this.moveRight.TextColorKey = null;
      this.moveRight.TextDatabaseKey = null;
      this.moveRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
      this.moveRight.TextMargin = 0;
      this.moveRight.TextOpacity = ((System.Byte)(255));
      this.moveRight.TextTrimming = System.Drawing.StringTrimming.Word;
      this.moveRight.TextUseParentText = false;
      this.moveRight.Trimming = System.Drawing.StringTrimming.Word;
      this.moveRight.Click += new System.EventHandler(this.moveRight_Click);
      // 
      // moveDown
      // 
      this.moveDown.AutoClickDelay = 250;
      this.moveDown.AutoClicksPerSecond = 15F;
      this.moveDown.DatabaseKey = "FormEditZoomCrop.PanDown";
      this.moveDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
      this.moveDown.Hilighted = false;
      this.moveDown.IdentifierForControl = null;
      this.moveDown.Location = new System.Drawing.Point(1667, 326);
      this.moveDown.Name = "moveDown";
      this.moveDown.SecureLogging = false;
      this.moveDown.Size = new System.Drawing.Size(76, 53);
      this.moveDown.StaticContentControl = true;
      this.moveDown.TabIndex = 32;
      this.moveDown.Text = "moveDown";
      this.moveDown.TextAlignLocked = false;
      this.moveDown.TextColorKey = null;
      this.moveDown.TextDatabaseKey = null;
      this.moveDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
      this.moveDown.TextMargin = 0;
      this.moveDown.TextOpacity = ((System.Byte)(255));
      this.moveDown.TextTrimming = System.Drawing.StringTrimming.Word;
      this.moveDown.TextUseParentText = false;
      this.moveDown.Trimming = System.Drawing.StringTrimming.Word;
      this.moveDown.Click += new System.EventHandler(this.moveDown_Click);
      // 
      // moveLeft
      // 
      this.moveLeft.AutoClickDelay = 250;
      this.moveLeft.AutoClicksPerSecond = 15F;
      this.moveLeft.DatabaseKey = "FormEditZoomCrop.PanLeft";
      this.moveLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
      this.moveLeft.Hilighted = false;
      this.moveLeft.IdentifierForControl = null;
      this.moveLeft.Location = new System.Drawing.Point(1616, 259);
      this.moveLeft.Name = "moveLeft";
      this.moveLeft.SecureLogging = false;
      this.moveLeft.Size = new System.Drawing.Size(53, 76);
      this.moveLeft.StaticContentControl = true;
      this.moveLeft.TabIndex = 31;
      this.moveLeft.Text = "moveLeft";
      this.moveLeft.TextAlignLocked = false;
      this.moveLeft.TextColorKey = null;
      this.moveLeft.TextDatabaseKey = null;
      this.moveLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Meta;
      this.moveLeft.TextMargin = 0;
      this.moveLeft.TextOpacity = ((System.Byte)(255));
      this.moveLeft.TextTrimming = System.Drawing.StringTrimming.Word;
      this.moveLeft.TextUseParentText = false;
      this.moveLeft.Trimming = System.Drawing.StringTrimming.Word;
      this.moveLeft.Click += new System.EventHandler(this.moveLeft_Click);
      // 
      // orderFields
      // 
      this.orderFields.IdentifierForControl = null;
      this.orderFields.LocalizedCoordsLanguage = "";
      this.orderFields.Location = new System.Drawing.Point(1491, 890);
      this.orderFields.MaxSelectable = "";
      this.orderFields.MaxSelectableLabelKey = "OrderInformation.MaxSelectable";
      this.orderFields.MaxSelectableVisible = false;
      this.orderFields.Name = "orderFields";
      this.orderFields.OrderTotal = "";
      this.orderFields.OrderTotalVisible = false;
      this.orderFields.PrintsOrdered = "";
      this.orderFields.PrintsOrderedVisible = false;
      this.orderFields.PrintsRemaining = "";
      this.orderFields.PrintsRemainingVisible = false;
      this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
      this.orderFields.setTotalPicturesLabel = "Common.TotalPages";
      this.orderFields.Size = new System.Drawing.Size(421, 175);
      this.orderFields.StaticContentControl = true;
      this.orderFields.TabIndex = 24;
      this.orderFields.TotalPictures = "";
      this.orderFields.TotalPicturesVisible = true;
      // 
      // progressBar
      // 
      this.progressBar.Location = new System.Drawing.Point(160, 530);
      this.progressBar.Name = "progressBar";
      this.progressBar.Size = new System.Drawing.Size(1190, 40);
      this.progressBar.Step = 1;
      this.progressBar.TabIndex = 38;
      // 
      // preparingLabel
      // 
      this.preparingLabel.DatabaseKey = "Common.PreparingImages";
      this.preparingLabel.Font = new System.Drawing.Font("Arial", 10F);
      this.preparingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
      this.preparingLabel.ForeColor = System.Drawing.Color.Black;
      this.preparingLabel.IdentifierForControl = null;
      this.preparingLabel.Location = new System.Drawing.Point(160, 474);
      this.preparingLabel.Name = "preparingLabel";
      this.preparingLabel.Size = new System.Drawing.Size(1190, 40);
      this.preparingLabel.StaticContentControl = true;
      this.preparingLabel.TabIndex = 39;
      this.preparingLabel.Text = "transparentLabel1";
      this.preparingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.preparingLabel.TextAlignLocked = false;
      this.preparingLabel.TextColorKey = null;
      this.preparingLabel.TextDatabaseKey = "Common.PreparingImages";
      this.preparingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
      this.preparingLabel.TextMargin = 0;
      this.preparingLabel.TextOpacity = ((System.Byte)(255));
      this.preparingLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.preparingLabel.TextUseParentText = true;
      this.preparingLabel.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // previousArrow
      // 
      this.previousArrow.DatabaseKey = "FormArrangeDVDImages.PreviousPage";
      this.previousArrow.IdentifierForControl = "FormArrangeDVDImages.PreviousPage";
      this.previousArrow.Location = new System.Drawing.Point(-1, 150);
      this.previousArrow.Name = "previousArrow";
      this.previousArrow.Size = new System.Drawing.Size(44, 195);
      this.previousArrow.StaticContentControl = false;
      this.previousArrow.TabIndex = 40;
      // 
      // nextArrow
      // 
      this.nextArrow.DatabaseKey = "FormArrangeDVDImages.NextPage";
      this.nextArrow.IdentifierForControl = "FormArrangeDVDImages.NextPage";
      this.nextArrow.Location = new System.Drawing.Point(1452, 767);
      this.nextArrow.Name = "nextArrow";
      this.nextArrow.Size = new System.Drawing.Size(44, 195);
      this.nextArrow.StaticContentControl = false;
      this.nextArrow.TabIndex = 41;
      // 
      // insertBar
      // 
      this.insertBar.DatabaseKey = "FormArrangeDVDImages.InsertBar";
      this.insertBar.IdentifierForControl = "FormArrangeDVDImages.InsertBar";
      this.insertBar.Location = new System.Drawing.Point(49, 150);
      this.insertBar.Name = "insertBar";
      this.insertBar.Size = new System.Drawing.Size(12, 195);
      this.insertBar.StaticContentControl = false;
      this.insertBar.TabIndex = 42;
      // 
      // panelLine2
      // 
      this.panelLine2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(58)), ((System.Byte)(58)), ((System.Byte)(58)));
      this.panelLine2.Location = new System.Drawing.Point(1489, 770);
      this.panelLine2.Name = "panelLine2";
      this.panelLine2.Size = new System.Drawing.Size(421, 1);
      this.panelLine2.TabIndex = 40;
      this.panelLine2.TabStop = false;
      // 
      // editPictureBtn
      // 
      this.editPictureBtn.ButtonSize = new System.Drawing.Size(111, 91);
      this.editPictureBtn.Checked = false;
      this.editPictureBtn.DatabaseKey = "Edit.EditPicture";
      this.editPictureBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Action;
      this.editPictureBtn.Hilighted = false;
      this.editPictureBtn.IdentifierForControl = null;
      this.editPictureBtn.Location = new System.Drawing.Point(1706, 400);
      this.editPictureBtn.Name = "editPictureBtn";
      this.editPictureBtn.SecureLogging = false;
      this.editPictureBtn.Size = new System.Drawing.Size(190, 160);
      this.editPictureBtn.StaticContentControl = true;
      this.editPictureBtn.TabIndex = 99;
      this.editPictureBtn.Text = "editPictureBtn";
      this.editPictureBtn.TextAlignLocked = false;
      this.editPictureBtn.TextColorKey = "Form.SmallButtonLabel";
      this.editPictureBtn.TextDatabaseKey = "Edit.EditPicture";
      this.editPictureBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Action;
      this.editPictureBtn.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(System.Windows.Forms.TextImageRelation.ImageAboveText));
      this.editPictureBtn.TextMargin = 0;
      this.editPictureBtn.TextOpacity = ((System.Byte)(255));
      this.editPictureBtn.TextTrimming = System.Drawing.StringTrimming.Word;
      this.editPictureBtn.TextUseParentText = false;
      this.editPictureBtn.Trimming = System.Drawing.StringTrimming.Word;
      this.editPictureBtn.UseVisualStyleBackColor = true;
      this.editPictureBtn.Click += new System.EventHandler(this.editPictureBtn_Click);
      // 
      // addPageBtn
      // 
      this.addPageBtn.ButtonSize = new System.Drawing.Size(111, 91);
      this.addPageBtn.Checked = false;
      this.addPageBtn.DatabaseKey = "EditPanel.GetMorePictures";
      this.addPageBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Action;
      this.addPageBtn.Hilighted = false;
      this.addPageBtn.IdentifierForControl = null;
      this.addPageBtn.Location = new System.Drawing.Point(1512, 600);
      this.addPageBtn.Name = "addPageBtn";
      this.addPageBtn.SecureLogging = false;
      this.addPageBtn.Size = new System.Drawing.Size(190, 160);
      this.addPageBtn.StaticContentControl = true;
      this.addPageBtn.TabIndex = 99;
      this.addPageBtn.Text = "addPageBtn";
      this.addPageBtn.TextAlignLocked = false;
      this.addPageBtn.TextColorKey = "Form.SmallButtonLabel";
      this.addPageBtn.TextDatabaseKey = "Common.AddPicture";
      this.addPageBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Action;
      this.addPageBtn.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(System.Windows.Forms.TextImageRelation.ImageAboveText));
      this.addPageBtn.TextMargin = 0;
      this.addPageBtn.TextOpacity = ((System.Byte)(255));
      this.addPageBtn.TextTrimming = System.Drawing.StringTrimming.Word;
      this.addPageBtn.TextUseParentText = false;
      this.addPageBtn.Trimming = System.Drawing.StringTrimming.Word;
      this.addPageBtn.UseVisualStyleBackColor = true;
      this.addPageBtn.Click += new System.EventHandler(this.addPageBtn_Click);
      // 
      // removePageBtn
      // 
      this.removePageBtn.ButtonSize = new System.Drawing.Size(111, 91);
      this.removePageBtn.Checked = false;
      this.removePageBtn.DatabaseKey = "FormBorderCompositionEditPanel2.RemovePicture";
      this.removePageBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Action;
      this.removePageBtn.Hilighted = false;
      this.removePageBtn.IdentifierForControl = null;
      this.removePageBtn.Location = new System.Drawing.Point(1706, 600);
      this.removePageBtn.Name = "removePageBtn";
      this.removePageBtn.SecureLogging = false;
      this.removePageBtn.Size = new System.Drawing.Size(190, 160);
      this.removePageBtn.StaticContentControl = true;
      this.removePageBtn.TabIndex = 99;
      this.removePageBtn.Text = "removePageBtn";
      this.removePageBtn.TextAlignLocked = false;
      this.removePageBtn.TextColorKey = "Form.SmallButtonLabel";
      this.removePageBtn.TextDatabaseKey = "PhotoBook.DeltePicture";
      this.removePageBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Action;
      this.removePageBtn.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(System.Windows.Forms.TextImageRelation.ImageAboveText));
      this.removePageBtn.TextMargin = 0;
      this.removePageBtn.TextOpacity = ((System.Byte)(255));
      this.removePageBtn.TextTrimming = System.Drawing.StringTrimming.Word;
      this.removePageBtn.TextUseParentText = false;
      this.removePageBtn.Trimming = System.Drawing.StringTrimming.Word;
      this.removePageBtn.UseVisualStyleBackColor = true;
      this.removePageBtn.Click += new System.EventHandler(this.removePageBtn_Click);
      // 
      // rotatePictureBtn
      // 
      this.rotatePictureBtn.ButtonSize = new System.Drawing.Size(111, 91);
      this.rotatePictureBtn.Checked = false;
      this.rotatePictureBtn.DatabaseKey = "Edit.Rotate";
      this.rotatePictureBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Action;
      this.rotatePictureBtn.Hilighted = false;
      this.rotatePictureBtn.IdentifierForControl = null;
      this.rotatePictureBtn.Location = new System.Drawing.Point(1512, 400);
      this.rotatePictureBtn.Name = "rotatePictureBtn";
      this.rotatePictureBtn.SecureLogging = false;
      this.rotatePictureBtn.Size = new System.Drawing.Size(190, 160);
      this.rotatePictureBtn.StaticContentControl = true;
      this.rotatePictureBtn.TabIndex = 99;
      this.rotatePictureBtn.Text = "rotatePictureBtn";
      this.rotatePictureBtn.TextAlignLocked = false;
      this.rotatePictureBtn.TextColorKey = "Form.SmallButtonLabel";
      this.rotatePictureBtn.TextDatabaseKey = "FormOrientPicture.RotateButton";
      this.rotatePictureBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Action;
      this.rotatePictureBtn.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(System.Windows.Forms.TextImageRelation.ImageAboveText));
      this.rotatePictureBtn.TextMargin = 0;
      this.rotatePictureBtn.TextOpacity = ((System.Byte)(255));
      this.rotatePictureBtn.TextTrimming = System.Drawing.StringTrimming.Word;
      this.rotatePictureBtn.TextUseParentText = false;
      this.rotatePictureBtn.Trimming = System.Drawing.StringTrimming.Word;
      this.rotatePictureBtn.UseVisualStyleBackColor = true;
      this.rotatePictureBtn.Click += new System.EventHandler(this.rotatePictureBtn_Click);
      // 
      // FormArrangeRuckZuckPhotobookXL
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(1920, 1080);
      this.Controls.Add(this.panelLine2);
      this.Controls.Add(this.insertBar);
      this.Controls.Add(this.nextArrow);
      this.Controls.Add(this.previousArrow);
      this.Controls.Add(this.buttonPageRight);
      this.Controls.Add(this.trackBar);
      this.Controls.Add(this.rotatePictureBtn);
      this.Controls.Add(this.removePageBtn);
      this.Controls.Add(this.addPageBtn);
      this.Controls.Add(this.editPictureBtn);
      this.Controls.Add(this.progressBar);
      this.Controls.Add(this.orderFields);
      this.Controls.Add(this.buttonPageLeft);
      this.Controls.Add(this.moveUp);
      this.Controls.Add(this.moveRight);
      this.Controls.Add(this.moveDown);
      this.Controls.Add(this.moveLeft);
      this.Controls.Add(this.preparingLabel);
      this.Controls.Add(this.imageCell24);
      this.Controls.Add(this.imageCell23);
      this.Controls.Add(this.imageCell22);
      this.Controls.Add(this.imageCell21);
      this.Controls.Add(this.imageCell20);
      this.Controls.Add(this.imageCell19);
      this.Controls.Add(this.imageCell18);
      this.Controls.Add(this.imageCell17);
      this.Controls.Add(this.imageCell10);
      this.Controls.Add(this.imageCell9);
      this.Controls.Add(this.imageCell8);
      this.Controls.Add(this.imageCell7);
      this.Controls.Add(this.imageCell6);
      this.Controls.Add(this.imageCell15);
      this.Controls.Add(this.imageCell14);
      this.Controls.Add(this.imageCell13);
      this.Controls.Add(this.imageCell12);
      this.Controls.Add(this.imageCell11);
      this.Controls.Add(this.imageCell16);
      this.Controls.Add(this.imageCell5);
      this.Controls.Add(this.imageCell4);
      this.Controls.Add(this.imageCell3);
      this.Controls.Add(this.imageCell2);
      this.Controls.Add(this.imageCell1);
      this.Name = "FormArrangeRuckZuckPhotobookXL";
      this.ShowInTaskbar = false;
      this.Text = "FormArrangeRuckZuckPhotobookXL";
      this.Controls.SetChildIndex(this.imageCell1, 0);
      this.Controls.SetChildIndex(this.imageCell2, 0);
      this.Controls.SetChildIndex(this.imageCell3, 0);
      this.Controls.SetChildIndex(this.imageCell4, 0);
      this.Controls.SetChildIndex(this.imageCell5, 0);
      this.Controls.SetChildIndex(this.imageCell16, 0);
      this.Controls.SetChildIndex(this.imageCell11, 0);
      this.Controls.SetChildIndex(this.imageCell12, 0);
      this.Controls.SetChildIndex(this.imageCell13, 0);
      this.Controls.SetChildIndex(this.imageCell14, 0);
      this.Controls.SetChildIndex(this.imageCell15, 0);
      this.Controls.SetChildIndex(this.imageCell6, 0);
      this.Controls.SetChildIndex(this.imageCell7, 0);
      this.Controls.SetChildIndex(this.imageCell8, 0);
      this.Controls.SetChildIndex(this.imageCell9, 0);
      this.Controls.SetChildIndex(this.imageCell10, 0);
      this.Controls.SetChildIndex(this.imageCell17, 0);
      this.Controls.SetChildIndex(this.imageCell18, 0);
      this.Controls.SetChildIndex(this.imageCell19, 0);
      this.Controls.SetChildIndex(this.imageCell20, 0);
      this.Controls.SetChildIndex(this.imageCell21, 0);
      this.Controls.SetChildIndex(this.imageCell22, 0);
      this.Controls.SetChildIndex(this.imageCell23, 0);
      this.Controls.SetChildIndex(this.imageCell24, 0);
      this.Controls.SetChildIndex(this.preparingLabel, 0);
      this.Controls.SetChildIndex(this.moveLeft, 0);
      this.Controls.SetChildIndex(this.moveDown, 0);
      this.Controls.SetChildIndex(this.moveRight, 0);
      this.Controls.SetChildIndex(this.moveUp, 0);
      this.Controls.SetChildIndex(this.buttonPageLeft, 0);
      this.Controls.SetChildIndex(this.orderFields, 0);
      this.Controls.SetChildIndex(this.progressBar, 0);
      this.Controls.SetChildIndex(this.editPictureBtn, 0);
      this.Controls.SetChildIndex(this.addPageBtn, 0);
      this.Controls.SetChildIndex(this.removePageBtn, 0);
      this.Controls.SetChildIndex(this.rotatePictureBtn, 0);
      this.Controls.SetChildIndex(this.trackBar, 0);
      this.Controls.SetChildIndex(this.buttonPageRight, 0);
      this.Controls.SetChildIndex(this.previousArrow, 0);
      this.Controls.SetChildIndex(this.nextArrow, 0);
      this.Controls.SetChildIndex(this.insertBar, 0);
      this.Controls.SetChildIndex(this.panelLine2, 0);
      ((System.ComponentModel.ISupportInitialize)(this.panelLine2)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    #region IKioskViewTransition3 Members

    /// <summary>
    /// Order matters here. Size and page size are set before EnteringForm. Handlers are removed
    /// before being added, so repeated activation subscribes only once. Counts, cache and active
    /// page are read only after EnteringForm.
    /// </summary>
    public void KioskViewActivated()
    {
      _formActive = true;
      _preparingThumbnails = false;

      MyController.ThumbnailSize = _thumbnailSize;
      MyController.PageSize = NUMTHUMBNAILS;
      MyController.EnteringForm();

      MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
      MyController.ThumbnailReady += new ThumbNailReadyHandler(MyController_ThumbnailReady);
      MyController.LeavingForm -= new EventHandler(MyController_LeavingForm)  ;
      MyController.LeavingForm += new EventHandler(MyController_LeavingForm);

      // Cells, progress indicators and paging controls start hidden; DisplayThumbnails or
      // BeginPreparingThumbnails then shows whatever applies.
      HideControls();
      StartCheckingForMediaGone();

      _totalThumbnails = MyController.NumberOfThumbnails;
      _cachedImages = MyController.CachedImageList;
      // Selection starts at the controller's active page.
      _selectedCellIndex = MyController.ActivePage;

      _backCover = MyController.GetBackCover();

      UpdateButtons();
            
      UpdateOrderTotals();

      BeginPreparingThumbnails();
      // Reopens the more-pictures panel if DisposeEditPanels recorded it as visible.
      ShowAnyPanels();
    }


    public override void KioskViewRemoved()
    {
      _formActive = false;
      StopCheckingForMediaGone();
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
      get { return "Common.Done"; }
    }

    #endregion

    #region FormBaseXL override

    /// <summary>
    /// Done is answered with a message instead of the base action while thumbnails are still
    /// rendering.
    /// </summary>
    public override void HandleAction()
    {
      if (_preparingThumbnails)
      {
        ShowInProgressDialog();
        return;
      }
      base.HandleAction();
    }

    public override void HandlePrevious()
    {
      if (!_formActive)
        return;

      base.HandlePrevious();
    }

    /// <summary>
    /// Going back first asks whether to discard changes. Only when the user agrees are media checks
    /// stopped and panels disposed, before the base class navigates.
    /// </summary>
    protected override bool VerifyPrevious()
    {
       bool discard = ShowDiscardChangesWarning(); 
       if (discard)
       {
          StopCheckingForMediaGone();
          DisposeEditPanels();
       }
       return discard;  
    }
    #endregion

    #region UI Handlers

    protected virtual void imageCell_ImageCellTouched( object sender, EventArgs e )
    {
      // A finished touch cancels the pending drag start, so a tap only selects.
      KillDragStartTimer();

      SelectCell(sender); 
    }

    /// <summary>
    /// Selection is shown as Quantity 1 on one cell after every cell is zeroed. Cells with
    /// CellIndex below 1, the back cover (-1) and the cover at index 0, cannot be selected.
    /// </summary>
    protected virtual void SelectCell(object sender)
    {
      IBatchSelectionImageCell thumbnailContainer = sender as IBatchSelectionImageCell;
      if( thumbnailContainer == null )
        return;

      if( thumbnailContainer.CellIndex < 1 )
      {
        return;
      }  

      for (int i = 0; i < _imageCells.Length; ++i)
      {
        _imageCells[i].Quantity = 0;
      }

      // Both fields hold the list index, not the cell position, so the selection survives paging.
      _initialImage = thumbnailContainer.CellIndex;
      _selectedCellIndex = thumbnailContainer.CellIndex;
      thumbnailContainer.Quantity = 1;
                    
      UpdateButtons();
    }

    #endregion

    #region Local functions

    protected virtual void HideControls()
    {
      HideCells();
      progressBar.Hide();
      preparingLabel.Hide();
      insertBar.Hide();
      trackBar.Hide();
      buttonPageLeft.Hide();
      buttonPageRight.Hide();
      previousArrow.Hide();
      nextArrow.Hide();
    }

    protected virtual void HideCells()
    {
      for(int x=0; x<_imageCells.Length; x++)
      {
        // Resetting Quantity also clears the selection mark.
        _imageCells[x].Quantity = 0;
        _imageCells[x].Hide();
      }
    }

    /// <summary>
    /// A non-empty cache is shown at once. Otherwise the progress bar is sized to the thumbnail
    /// count, and ThumbnailReady steps it once per image. The requests are sent from the timer
    /// tick, after this method has returned.
    /// </summary>
    protected virtual void BeginPreparingThumbnails()
    {
      if (_cachedImages.Count > 0)
      {
        DisplayThumbnails();
        return;
      }

      _preparingThumbnails = true;

      // Show progress bar
      progressBar.Value = 0;
      progressBar.Maximum = _totalThumbnails;
      progressBar.Show();
      Velneto.RetailPlatform.Gui.WinForm.GuiUtils.SetProgressBarColors( progressBar, MediaSupport.Instance.GetColor( "ProgressBar.Background", Color.White ),MediaSupport.Instance.GetColor( "ProgressBar.Foreground", Color.Blue ) );
      preparingLabel.Show();
      // Prepare the thumbnails
      ThumbnailRenderTimer.Start();
    }

    /// <summary>
    /// Returns true only for the second button, Continue; Cancel and any other result return false.
    /// </summary>
    protected bool ShowDiscardChangesWarning( )
    {
      KioskMessageBoxXL msgBox = new KioskMessageBoxXL();
      msgBox.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
      msgBox.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
      msgBox.AutoDismissButtonIndex = 0;   // no autodismiss
      msgBox.AutoDismissSeconds = 0;
      msgBox.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
      msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
      msgBox.Owner = this; 
      msgBox.ShowDialog();
      // Continue: the user discards changes.
      return msgBox.ButtonPressed == 1;
    }
    /// <summary>
    /// The page count is written only while its field is visible. The order total is shown only
    /// with pricing enabled, and is otherwise left as it was.
    /// </summary>
    protected void UpdateOrderTotals()
    {
      if (orderFields.TotalPicturesVisible)
      {
        orderFields.TotalPictures = MyController.TotalSelectedImages.ToString();
      }

      if (MyController.IsPricingEnabled)
      {
        orderFields.OrderTotal = MyController.OrderTotal;
        orderFields.OrderTotalVisible = true;
      }
    }

    /// <summary>
    /// The "getMorePictures" tag opens a new more-pictures panel; other tags do nothing.
    /// </summary>
    public void editPageButtonClick(string buttonTag)
    {
      switch (buttonTag)
      {
        case "getMorePictures":
          {
            _morePicturesPanel = new FormMorePicturesPanelXL(this, MyController.CurrentProductItems);
            _morePicturesPanel.Owner = this; 
            _morePicturesPanel.Show();
            break;
          }
      }
    }

    #endregion

    #region Controller event handlers


    /// <summary>
    /// Can arrive on another thread, so it re-invokes itself on the UI thread. Each call appends
    /// one image and steps the progress bar. Once the list holds _totalThumbnails entries, the
    /// controller receives the full list, the grid is drawn and Done is allowed again.
    /// </summary>
    void MyController_ThumbnailReady( int index, System.Drawing.Image img )
    {
      if( !_formActive )
        return;

      if( this.InvokeRequired )
      {
        ThumbNailReadyHandler handler = new ThumbNailReadyHandler(MyController_ThumbnailReady);
        this.Invoke(handler, new object[] {index, img } );
        return;
      }

      _cachedImages.Add( new CachedImageInfo( index, img ) ) ;
      progressBar.PerformStep();
      if( _cachedImages.Count == _totalThumbnails )
      {
        MyController.AllThumbnailsReady(_cachedImages);
        DisplayThumbnails( );
        _preparingThumbnails = false;
      }
    }

    #region Button handlers

    /// <summary>
    /// Steps back one page, wrapping from page 0 to LastPage.
    /// </summary>
    private void buttonPageLeft_Click(object sender, EventArgs e)
    {
      int newPage;

      if (_page == 0)
        newPage = LastPage ;
      else
        newPage = _page - 1;

      ShowPage(newPage);
    }

    /// <summary>
    /// Steps forward one page, wrapping from LastPage to 0.
    /// </summary>
    private void buttonPageRight_Click(object sender, EventArgs e)
    {
      int newPage;

      if( _page == LastPage)
        newPage = 0;
      else
        newPage = _page + 1;

      ShowPage(newPage);

    }


    private void trackBar_Click(object sender, EventArgs e)
    {
      trackBar.KnobLocked = false;
    }

    private void trackBar_ValueModified(object sender, EventArgs e)
    {
      // ShowPage returns at once when the value equals _page, so ShowPage setting trackBar.Value
      // cannot loop.
      ShowPage(trackBar.Value);
    }

    /// <summary>
    /// Captions the knob with the first and last page number on that page, matching the ImageID
    /// numbering. Page 0 reads 1 to 22, because cell 0 holds the back cover and index 0 the cover.
    /// Page 1 reads 23 to 46. The last page ends at NumberOfThumbnails - 1, for example 29 with 30
    /// thumbnails.
    /// </summary>
    private string trackBar_PositionTextNeeded(object sender, int position)
    {
      int pos = trackBar.Value ;
      string first, last;

      if (pos == 0)
      {
        first = "1";
        last = (NUMTHUMBNAILS-2).ToString() ;
      }
      else
      {
        int temp = pos * NUMTHUMBNAILS - 1;
        first = temp.ToString() ;

        if (pos < LastPage )
          last = ((pos * NUMTHUMBNAILS) + NUMTHUMBNAILS - 2).ToString();
        else
          last = (MyController.NumberOfThumbnails -1).ToString() ;

      }
      // A page holding a single item shows one number instead of a range.
      if (last.Equals(first))
        return last;

      if (_positionText == null)
        _positionText = MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");

      return string.Format(_positionText, first,last);
    }

    #endregion

    #region Timer event handlers

    private void _thumbnailRenderTimer_Tick( object sender, EventArgs e )
    {
      // Disposing the timer first makes this tick run only once. Every thumbnail index is then
      // requested under a wait cursor, and the images return through ThumbnailReady.
      ThumbnailRenderTimer = null;

      Cursor.Current = Cursors.WaitCursor;
      for( int i = 0; i < _totalThumbnails; ++i )
        MyController.NeedThumbnailImage( i, _thumbnailSize );
      Cursor.Current = Cursors.Default;
    }

    private void _pagingTimer_Tick(object sender, EventArgs e)
    {
      // Runs 1.5 s after a drag entered an arrow. It turns one page with wraparound and refreshes
      // the arrows for the new page.
      PagingTimer= null; 
      Cursor.Current = Cursors.WaitCursor; 
      int newPage;
      if (_pagingForward)
      {
        if ( _page == LastPage)
          newPage = 0;
        else
          newPage = _page + 1;

        ShowPage(newPage);
      }
      else
      {
        if (_page == 0)
          newPage = LastPage ;
        else
          newPage = _page - 1;
        ShowPage(newPage);
      }
      UpdatePagingButtons();
      Cursor.Current = Cursors.Default; 
    }

    #endregion

    private void moveUp_Click(object sender, EventArgs e)
    {
      // MoveImage inserts before the target, and a forward move lands one lower. So -6 moves one
      // row up, +2 one place right, +7 one row down and -1 one place left. Index 9 up gives target
      // 3 and final index 3; index 3 down gives target 10 and final index 9.
      _moveToIndex = _selectedCellIndex - 6 ;
      MoveImage();
    }

    private void moveRight_Click(object sender, EventArgs e)
    {
      _moveToIndex = _selectedCellIndex + 2 ;
      MoveImage();
    }

    private void moveDown_Click(object sender, EventArgs e)
    {
      _moveToIndex = _selectedCellIndex + 7 ;
      MoveImage();
    }

    private void moveLeft_Click(object sender, EventArgs e)
    {
      _moveToIndex = _selectedCellIndex - 1 ;
      MoveImage();
    }

    #region IDragWindowTarget Members

    /// <summary>
    /// Receives the screen position while a drag window moves. Over a visible paging arrow it
    /// starts the paging timer if not already running and checks nothing else. Anywhere else it
    /// stops paging. Over a cell with CellIndex above 0, the left half targets that index and the
    /// right half the next index, with the insert bar placed at that side. A position over no cell
    /// keeps the previous target.
    /// </summary>
    public Point Position
    {
      set
      {
        Point widgetLocation = PointToClient(value);

        // check paging arrows
        if (nextArrow.Visible)
        {
          Rectangle rc = nextArrow.Bounds;
          if (rc.Contains(widgetLocation))
          {
            if (!PagingTimer.Enabled)
            {
              _pagingForward = true; 
              PagingTimer.Start(); 
            }
            return; 
          }
        }
        if (previousArrow.Visible)
        {
          Rectangle rc = previousArrow.Bounds;
          if (rc.Contains(widgetLocation))
          {
            if (!PagingTimer.Enabled)
            {
              _pagingForward = false; 
              PagingTimer.Start(); 
            }
            return; 
          }
        }

        PagingTimer = null; 

        // Check the image controls
        for (int imageContainerIndex = 0; imageContainerIndex < _imageCells.Length; imageContainerIndex++)
        {
          if (_imageCells[imageContainerIndex].Visible)
          {
            Rectangle rc = _imageCells[imageContainerIndex].Bounds;
            if (rc.Contains(widgetLocation))
            {
              if (_imageCells[imageContainerIndex].CellIndex > 0)
              {
                // Example: the right half of the cell showing index 7 gives target 8. If index 7
                // is the dragged page, MoveImage treats that as no move.
                if (widgetLocation.X <= _imageCells[imageContainerIndex].Bounds.X + _imageCells[imageContainerIndex].Bounds.Width/2)
                {
                  _moveToIndex = _imageCells[imageContainerIndex].CellIndex;
                  insertBar.Location = _insertBarPositions[imageContainerIndex].leftSide;
                }
                else
                {
                  _moveToIndex = _imageCells[imageContainerIndex].CellIndex + 1;
                  insertBar.Location = _insertBarPositions[imageContainerIndex].rightSide;
                }
                insertBar.Show();
              }
            }
          } 
        }
      }
    }
    /// <summary>
    /// A drop stops paging, hides the drag indicators, applies the last target through MoveImage
    /// and disposes the drag window.
    /// </summary>
    public void WasLetGo(Velneto.PM.GUIComponents.DragWindow dw)
    {
      PagingTimer = null; 
      nextArrow.Hide();
      previousArrow.Hide();
      insertBar.Hide();
      MoveImage();
      if (_dw != null)
      {
        _dw.Dispose();
        _dw=null; 
      }
    }

    #endregion IDragWindowTarget Members

    #region IMorePicturesPanel members
    public bool MorePicturesPanelVisible
    {
      set
      {
        // Stored in the controller, so ShowAnyPanels can reopen the panel on the next activation.
        MyController.MorePicturesPanelVisible = value;
      }
    }
    #endregion

    #region operation button events
    /// <summary>
    /// Switches to the edit-panel audio and closes any open panels, then opens a fresh
    /// more-pictures panel.
    /// </summary>
    public void addPageBtn_Click(object sender, EventArgs e)
    {
      AudioKey = "FormPhotoBookComposition.EditPicturePanel.Audio";
      DisposeEditPanels(); 
      _morePicturesPanel = new FormMorePicturesPanelXL(this, MyController.CurrentProductItems);
      _morePicturesPanel.Owner = this; 
      _morePicturesPanel.Show();
    }

    public void morePicturesButtonClick(string buttonTag)
    {
      switch (buttonTag)
      {
        case "changeInput":
          {
            // Panels are closed before the controller changes input; tags other than "changeInput"
            // are ignored.
            DisposeEditPanels(); 
            MyController.ChangeInput();
            break;
          }
      }
    }
    
    public void removePageBtn_Click(object sender, EventArgs e)
    {
      // The controller can refuse the removal; the else branch then shows the minimum quantity it
      // requires.
      bool success = MyController.RemovePage(_selectedCellIndex);

      if (success)
      {
        _totalThumbnails = MyController.NumberOfThumbnails;
        _cachedImages = MyController.CachedImageList;
        // Example: 24 pages, with index 23 selected and alone on page 1. After removal the total
        // is 23 and 23 equals 1*24-1, so _initialImage becomes 22. DisplayThumbnails then shows
        // page (22+1)/24 = 0 instead of an empty page 1.
        if (_selectedCellIndex == _totalThumbnails && _selectedCellIndex == trackBar.Value*NUMTHUMBNAILS - 1)
        {
          // removed the last picture on the page, move the select bar to the previous picture
          _initialImage = _selectedCellIndex - 1;
        }
        else
        {
          _initialImage = _selectedCellIndex;
        }
        // Clearing the selection makes DisplayThumbnails use _initialImage and disables the
        // selection-dependent buttons.
        _selectedCellIndex = -1;
        UpdateButtons();
        UpdateOrderTotals();
        DisplayThumbnails();
      }
      else
      {
        // Scene7 has a minimum count requirement and it's not met
        string value = MyController.RequiredMinimumQuantity.ToString();
        PostRequirementWarning("FormRuckZuckSelect.MinQuantityNotMet", value);
      }

    }

    public void rotatePictureBtn_Click(object sender, EventArgs e)
    {
      // The controller rotates the selected page; the cache is reread before redrawing so the new
      // image appears.
      MyController.RotatePicture(_selectedCellIndex);
      _cachedImages = MyController.CachedImageList;
      UpdateButtons();
      DisplayThumbnails();
    }
    

    /// <summary>
    /// Called from edit panel when panel has been dismissed by making a selection or pressing the X.
    /// The audio key is restored to the value prior to showing the edit panel.  One of the edit panels
    /// may have set a key such that a more specific audio clip is played.
    /// </summary>
    public void editPanelClosedNamed(string name)
    {
      AudioKey = _origAudioKey;   // restore original key
    }
    #endregion

    #region more pictures callbacks
    /// <summary>
    /// Picks the insertion index. A drop inside the platform bounds uses FindPage; otherwise the
    /// page goes after the selected one; with no selection it goes at the end, and _initialImage
    /// moves there so the new page is on screen. Returns false after showing the maximum count when
    /// the controller refuses.
    /// </summary>
    public bool AddNewPictureToPageLargePreview(int imageIndex, Point dropPoint)
    {
      bool retVal = true;

      int nextAddPage = _totalThumbnails; // default to back
      if (platform.Bounds.Contains(dropPoint))
        nextAddPage = FindPage(dropPoint);
      else if (_selectedCellIndex != -1)
        nextAddPage = _selectedCellIndex + 1; 
      else
        _initialImage = _totalThumbnails; 

      bool success = MyController.AddNewPictureToPage(imageIndex, nextAddPage);

      if (success)
      {
        _totalThumbnails = MyController.NumberOfThumbnails;
        _cachedImages = MyController.CachedImageList;

        UpdateButtons();
        UpdateOrderTotals();
        DisplayThumbnails();
      }
      else
      {
        // Scene7 max count warning - can't add
         string value = MyController.MaximumPrintCount.ToString();
        PostRequirementWarning("FormRuckZuckArrange.MaxMessage", value);
        retVal = false; 
      }
      return retVal;
    }

    public bool AddNewPictureToPageOnSmoothScroller(int imageIndex, Point dropPoint)
    {
      return true; 
    }


    public System.Drawing.Rectangle previewerBounds
    {
      get 
      {
        return this.platform.Bounds;
      }
    }

    public System.Drawing.Rectangle scrollerBounds
    {
      get
      {
        return new Rectangle();
      }
    }

    public void ShowMaxPicturesPerPageWarning(Form owner)
    {
      //not used in photobook
    }

    public bool IsVideoSource(int index)
    {
      return false;
    }

    public bool IsVideoFrameExtractionSupported(int index)
    {
      return false;
    }

    public bool IsVideoSelectable
    {
      get{return false;}
    }

    public string VideoTime(int index)
    {
      return "";
    }

    public void ExtractVideoThumbnailClicked(int index)
    {
    }

    public int InitialDisplayImageIndex
    {
      get{return 0;}
    }

    public int NumberOfSelectableThumbnails
    {
      get{return 0;}
    }

    #endregion more pictures callbacks
   
    #region IEditPicturePanel Members

    /// <summary>
    /// Zoom, pan and rotate tags change the selected page in place, reread the cache and redraw
    /// while the panel stays open. The other tags close all panels first and hand the page to a
    /// controller edit. Unknown tags do nothing.
    /// </summary>
    public void anyButtonClick(string buttonTag)
    {
      switch (buttonTag)
      {
        case "ZoomIn":
          {
            MyController.ZoomInPicture(_selectedCellIndex); 
            _cachedImages = MyController.CachedImageList;
            UpdateButtons();
            DisplayThumbnails();
            break;
          }
        case "ZoomOut":
          {
            MyController.ZoomOutPicture(_selectedCellIndex); 
            _cachedImages = MyController.CachedImageList;
            UpdateButtons();
            DisplayThumbnails();
            break;
          }
        case "moveLeft":
          {
            MyController.PanLeft(_selectedCellIndex);
            _cachedImages = MyController.CachedImageList;
            UpdateButtons();
            DisplayThumbnails();
            break;
          }
        case "moveRight":
          {
            MyController.PanRight(_selectedCellIndex); 
            _cachedImages = MyController.CachedImageList;
            UpdateButtons();
            DisplayThumbnails();
            break;
          }
        case "moveUp":
          {
            MyController.PanUp(_selectedCellIndex);
            _cachedImages = MyController.CachedImageList;
            UpdateButtons();
            DisplayThumbnails();
            break;
          }
        case "moveDown":
          {
            MyController.PanDown(_selectedCellIndex); 
            _cachedImages = MyController.CachedImageList;
            UpdateButtons();
            DisplayThumbnails();
            break;
          }
        case "Rotate":
          {
            MyController.RotatePicture(_selectedCellIndex); 
            _cachedImages = MyController.CachedImageList;
            UpdateButtons();
            DisplayThumbnails();
            break;
          }
        case "Enhancement":
          {
            DisposeEditPanels(); 
            MyController.EnhancePictureEdit(_selectedCellIndex);
            break;
          }
        case "RetouchEditButton":
          {
            DisposeEditPanels(); 
            MyController.RetouchPictureEdit(_selectedCellIndex);
            break;
          }

        case "PetEyeEditButton":
          {
            DisposeEditPanels(); 
            MyController.PetEyePictureEdit(_selectedCellIndex);
            break;
          }
        case "RedEyeEditButton":
          {
            DisposeEditPanels(); 
            MyController.RedEyePictureEdit(_selectedCellIndex);
            break;
          }

        case "BritContEditButton":
          {
            DisposeEditPanels(); 
            MyController.BritContPictureEdit(_selectedCellIndex);
            break;
          }
        case "SepiaEditButton":
          {
            DisposeEditPanels(); 
            MyController.SepiaPictureEdit(_selectedCellIndex);
            break;
          }
        case "ColorAdjustEditButton":
          {
            DisposeEditPanels(); 
            MyController.ColorAdjustPictureEdit(_selectedCellIndex);
            break;
          }
        case "VibrancyEditButton":
          {
            DisposeEditPanels(); 
            MyController.ColorRestoreEdit(_selectedCellIndex);
            break;
          }
        case "ZoomCropEditButton":
          {
            DisposeEditPanels();
            MyController.ZoomCropPictureEdit(_selectedCellIndex);
            break;
          }
      }
    }

    public bool rotateEnabled
    {
      get
      {
        return true; 
      }
      set // don't need a setter
      {
        //nothing
      }
    }

    /// <summary>
    /// These capability getters read the controller on each call; their setters discard the value.
    /// </summary>
    public bool moveDownEnabled
    {
      get
      {
        return MyController.CanPanDown; 
      }
      set // don't need a setter
      {
        //nothing
      }
    }
    public bool moveLeftEnabled
    {
      get
      {
        return MyController.CanPanLeft; 
      }
      set // don't need a setter
      {
        //nothing
      }
    }
    public bool moveRightEnabled
    {
      get
      {
        return MyController.CanPanRight; 
      }
      set // don't need a setter
      {
        //nothing
      }
    }
    public bool moveUpEnabled
    {
      get
      {
        return MyController.CanPanUp; 
      }
      set // don't need a setter
      {
        //nothing
      }
    }
    public bool zoomInEnabled
    {
      get
      {
        return MyController.CanZoomIn; 
      }
      set // don't need a setter
      {
        //nothing
      }
    }
    public bool zoomOutEnabled
    {
      get
      {
        return MyController.CanZoomOut; 
      }
      set // don't need a setter
      {
        //nothing
      }
    }

    /// <summary>
    /// The getter always returns false. Any assignment restores the audio key held in
    /// _origAudioKey.
    /// </summary>
    public bool editPanelClosed
    {
      get
      {
        return false;
      }
      set
      {
        AudioKey = _origAudioKey;   // restore original key
      }
    }
    #endregion IEditPicturePanel Members

    /// <summary>
    /// Returns false when the form is inactive. Otherwise it detaches the handlers, clears and
    /// re-enters the controller, then reattaches them, so each event stays subscribed once. It
    /// reloads state as KioskViewActivated does, restarts rendering and returns true.
    /// </summary>
    protected override bool MediaRemovedRetry()
    {
      // The file system must have changed and we need to restart everything.
      if (!_formActive)
        return false;

      MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
      MyController.LeavingForm -= new EventHandler(MyController_LeavingForm);

      MyController.ClearOutEverything();  // in the controller

      MyController.EnteringForm();

      MyController.ThumbnailReady += new ThumbNailReadyHandler(MyController_ThumbnailReady);
      MyController.LeavingForm += new EventHandler(MyController_LeavingForm);

      _totalThumbnails = MyController.NumberOfThumbnails;
      _cachedImages = MyController.CachedImageList;
      _selectedCellIndex = MyController.ActivePage;

      _backCover = MyController.GetBackCover();

      UpdateButtons();

      UpdateOrderTotals();

      BeginPreparingThumbnails();
      ShowAnyPanels();
      return true; 
    }

    /// <summary>
    /// OK-only alert shown when Done is pressed during rendering.
    /// </summary>
    void ShowInProgressDialog()
    {
      KioskMessageBoxXL msgBox = new KioskMessageBoxXL();
      msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
      msgBox.MessageDatabaseKey = "FormSelectMusic.OperationMustComplete";
      msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
      msgBox.LabelDatabaseKeys = "Common.OK";
      msgBox.ShowDialog();
    }

    void MyController_LeavingForm(object sender, EventArgs e)
    {
      // With this cleared, later ThumbnailReady calls return early.
      _formActive = false;
      for (int i = 0; i < NUMTHUMBNAILS; i ++)
      {
        _imageCells[i].PleaseWaitVisible = false; 
      }
    }

    /// <summary>
    /// Uses integer division, because page 0 holds 23 pages and later grid pages hold 24. 23
    /// thumbnails give 0, 24 give 1 (index 23 opens page 1), 47 give 1, and 48 give 2.
    /// </summary>
    private int LastPage
    {
      get 
      {
        int numThumbnails = MyController.NumberOfThumbnails;
        int last = numThumbnails / NUMTHUMBNAILS;
        return last;
      }
    }

    /// <summary>
    /// Shows please-wait on the first cell that has no picture, and on no other cell.
    /// </summary>
    private void PleaseWaitNextCell()
    {
      for (int i = 0; i < NUMTHUMBNAILS; ++i)
      {
        IBatchSelectionImageCell imageContainer = _imageCells[i];
        if (!imageContainer.PictureVisible)
        {
          imageContainer.PleaseWaitVisible = true; 
          break; 
        }
      }
    }
    private void ForceShowPage(int page)
    {
      // Resetting _page defeats the early return in ShowPage, forcing a redraw of the same page.
      _page = -1;// reset page to force refresh
      ShowPage(page);
    }
    /// <summary>
    /// Hides and clears every cell, then sets _initialImage to the page's first list index:
    /// page*24-1, or 0 on page 0. It updates the page buttons and track bar, then fills cells in
    /// order until cells or images run out. Any cells left over stay hidden.
    /// </summary>
    private void ShowPage(int page)
    {
      if (_page == page)
        return; 
      HideCells();
      _page = page; 
      _initialImage = _page * NUMTHUMBNAILS - 1;
      if (_initialImage < 0)
        _initialImage = 0; 
      // The track bar is usable only with more than one page; its range is 0 to LastPage.
      bool multiPage = !(LastPage == 0);
      buttonPageRight.Enabled = _page < LastPage;
      buttonPageLeft.Enabled = _page > 0; 
      if (multiPage)
      {
        trackBar.Minimum = 0;
        trackBar.Maximum = LastPage;

        trackBar.Value = page;
        trackBar.Enabled = true;
      }
      else
      {
        trackBar.Enabled = false; 
      }

      int i = 0;
      // On page 0, cell 0 gets the back cover with CellIndex -1, which selection and dragging
      // ignore. The images then start at cell 1.
      if (_initialImage == 0) // add the back cover
      {
        i = 1; // the back cover goes in cell 0
        IBatchSelectionImageCell imageContainer = _imageCells[0];
        imageContainer.PleaseWaitVisible = false ;
        imageContainer.Selectable = false;
        imageContainer.CellIndex = -1;
        imageContainer.ToggleMode = true;
        imageContainer.Picture = _backCover; 
        imageContainer.ImageID = MediaSupport.Instance.GetTextString("FormArrangeRuckZuckPhotobook.BackCover") ;
        imageContainer.Expanded = false;
        imageContainer.WarningVisible = false;
        imageContainer.QuantityControlsVisible = false;
        imageContainer.EditsButtonVisible = false ;
        imageContainer.Visible = true;
        
      }
      for (int count = i, index = _initialImage; count < NUMTHUMBNAILS && index < _cachedImages.Count; ++count, ++index)
      {
        IBatchSelectionImageCell imageContainer = _imageCells[count];
        imageContainer.PleaseWaitVisible = false; 
        imageContainer.Selectable = true; 
        imageContainer.ToggleMode = true;
        CachedImageInfo cachedImageInfo = _cachedImages[index] as CachedImageInfo; 
        imageContainer.Picture = cachedImageInfo.renderedImage;
    
        imageContainer.CellIndex = index;
        // Restores the selection mark that HideCells cleared.
        if (imageContainer.CellIndex == _selectedCellIndex)
          imageContainer.Quantity = 1;
        imageContainer.Expanded = false;
        // Index 0 on page 0 is labelled as the cover; every other cell shows its list index.
        if (_initialImage == 0 && index == 0)
        {
          imageContainer.ImageID = MediaSupport.Instance.GetTextString("FormBorderComposition.DuplexCalendar.Cover");
        }
        else
        {
          imageContainer.ImageID = index.ToString();
        }
        imageContainer.WarningVisible = false;
        imageContainer.QuantityControlsVisible = false;
        imageContainer.EditsButtonVisible = false ;
        imageContainer.Visible = true;
      }  
    }

    private void MoveImage()
    {
      // Applies a move only with a selection, a target from 1 to _totalThumbnails, and a target
      // that is not directly after the selected page. Forward moves insert before removing, so the
      // page lands one lower: selected 3 with target 5 inserts at 5, removes 3 and ends at 4.
      // Backward moves remove first and then insert at the target.
      if (_selectedCellIndex != -1 && _selectedCellIndex != _moveToIndex-1 && _moveToIndex > 0 && _moveToIndex <= _totalThumbnails)
      {

        CachedImageInfo cachedImageInfo = _cachedImages[_selectedCellIndex] as CachedImageInfo;
        if (_moveToIndex > _selectedCellIndex)
        {
          _cachedImages.Insert(_moveToIndex, cachedImageInfo);
          _cachedImages.RemoveAt(_selectedCellIndex);
          _moveToIndex--;
        }
        else
        {
          _cachedImages.RemoveAt(_selectedCellIndex);
          _cachedImages.Insert(_moveToIndex, cachedImageInfo);
        }
        MyController.RelocatePage( _selectedCellIndex, _moveToIndex );
        // The selection follows the moved page, and its page is redrawn even if unchanged.
        _selectedCellIndex = _moveToIndex;
        // The page of list index n is (n+1)/24: index 22 is on page 0 and index 23 on page 1.
        int newPage = (_selectedCellIndex + 1)/ NUMTHUMBNAILS;
        if (newPage < 0)
          newPage = 0;
        ForceShowPage(newPage);
        UpdateButtons();
      }
      // Reset on every call, so a rejected target never carries over to the next drag.
      _moveToIndex = 0;
    }

    /// <summary>
    /// The arrows serve only as drag-paging targets, shown only where a neighbouring page exists.
    /// </summary>
    private void UpdatePagingButtons()
    {
      previousArrow.Visible = _page > 0;
      nextArrow.Visible = _page < LastPage;
    }

    /// <summary>
    /// With no selection, only adding can be enabled. Adding is allowed while Count - 1, the pages
    /// other than index 0, is below MaximumPrintCount.
    /// </summary>
    private void UpdateButtons()
    {
      if (_selectedCellIndex == -1)
      {
        moveUp.Enabled = false;
        moveRight.Enabled = false;
        moveDown.Enabled = false;
        moveLeft.Enabled = false;
        rotatePictureBtn.Enabled = false;
        editPictureBtn.Enabled = false;
        removePageBtn.Enabled = false; 
        if (_cachedImages.Count - 1 < MyController.MaximumPrintCount)
          addPageBtn.Enabled = true;
        else
          addPageBtn.Enabled = false;
        return;
      }
      moveUp.Enabled = _selectedCellIndex >= 5;//1for BCov and 6 for 1 row
      // These bounds only gate the buttons. MoveImage checks the resulting target again and does
      // nothing if it is out of range.
      moveRight.Enabled = (_selectedCellIndex > 0) && (_selectedCellIndex < _cachedImages.Count-1);
      moveDown.Enabled =  (_selectedCellIndex > 0) &&  (_selectedCellIndex <= _cachedImages.Count-5);
      moveLeft.Enabled = _selectedCellIndex > 1;
      rotatePictureBtn.Enabled = true;
      editPictureBtn.Enabled = true;
      removePageBtn.Enabled = true; 
      if (_cachedImages.Count - 1 < MyController.MaximumPrintCount)
        addPageBtn.Enabled = true;
      else
        addPageBtn.Enabled = false;
    }

    /// <summary>
    /// Hides the rendering progress and redraws. It uses the selected index when above 0, else
    /// _initialImage, and converts it to a page with (n+1)/24. Paging controls appear once there
    /// are more than 23 pages, more than page 0 holds; this method never hides them.
    /// </summary>
    private void DisplayThumbnails()
    {
      progressBar.Hide();
      preparingLabel.Hide();

      int todisplayImagePage = _initialImage;
      if (_selectedCellIndex > 0)
        todisplayImagePage = _selectedCellIndex;

      int showpage = (todisplayImagePage + 1) / NUMTHUMBNAILS;
      if( showpage < 0 )
        showpage = 0;
      ForceShowPage(showpage);
      if (_totalThumbnails > NUMTHUMBNAILS-1 )
      {
        trackBar.Show( );
        buttonPageLeft.Show( );
        buttonPageRight.Show( );
      }
    }

    private void editPictureBtn_Click(object sender, EventArgs e)
    {
      // The panel is built once with a fixed command list and reused on later clicks;
      // UpdateButtons runs before every Show.
      if (_editPanel == null)
      {
        ArrayList commandsArray = new ArrayList();
        // The loop body runs once and leaves through the break.
        while (true)
        {
          string[] items = {
                             "ZoomIn",
                             "ZoomOut",
                             "Rotate",
                             "Enhancement",
                             "ZoomCropEditButton",
                             "RetouchEditButton",
                             "PetEyeEditButton",
                             "RedEyeEditButton",
                             "SepiaEditButton",
                             "BritContEditButton",
                             "VibrancyEditButton",
                             "ColorAdjustEditButton"
                           };
          foreach (string item in items)
          {
            commandsArray.Add(item);
          }
          break;
        }
        _editPanel = new FormEditPicturePanelXL(this, commandsArray);
      }
      _editPanel.Owner = this; 
      _editPanel.UpdateButtons(); 
      _editPanel.Show();
    }

    /// <summary>
    /// Returns an insertion index for a drop point, using the same half-cell rule as the drag
    /// Position setter and defaulting to the end. Every visible cell is tested, including the back
    /// cover cell, whose CellIndex is -1.
    /// </summary>
    private int FindPage(Point pos)
    {
      int retVal = _totalThumbnails; // Default to the back 
      for (int i = 0; i < _imageCells.Length; ++i)
      {
        if (_imageCells[i].Visible)
        {
          Rectangle rc = _imageCells[i].Bounds;
          {
            if (rc.Contains(pos))
            {
              if (pos.X <= _imageCells[i].Bounds.X + _imageCells[i].Bounds.Width/2)
              {
                retVal = _imageCells[i].CellIndex;
              }
              else
              {
                retVal = _imageCells[i].CellIndex + 1;
              }
            }
          }
        } 
      }
      return retVal; 
    }
    /// <summary>
    /// Selects the cell first. For a page from index 1 up with a rendered image, it prepares a
    /// half-transparent drag window at the pointer's screen position and starts the drag-start
    /// timer. The back cover and the cover never start a drag.
    /// </summary>
    private void imageCell_MouseIsDown(object sender, EventArgs e)
    {
      SelectCell( sender );

      ImageCellSimple2x3XL imageCell = sender as ImageCellSimple2x3XL;
      if (imageCell.CellIndex < 1)
        return;

      CachedImageInfo cachedImageInfo = _cachedImages[imageCell.CellIndex] as CachedImageInfo; 

      if (cachedImageInfo.renderedImage != null)
      {
        _dw = new Velneto.PM.GUIComponents.DragWindow();
        _dw.Opacity = .5;
        MouseEventArgs m = e as MouseEventArgs;
        _dw.Location = PointToScreen(new Point(imageCell.Location.X + m.X, imageCell.Location.Y + m.Y));
        _dw.Image = cachedImageInfo.renderedImage;
        _dw.Width = cachedImageInfo.renderedImage.Width;
        _dw.Height = cachedImageInfo.renderedImage.Height;

        _dragStartTimer = new Timer(); 
        _dragStartTimer.Interval = 100;
        _dragStartTimer.Tick += new EventHandler(_dragStartTimer_Tick); 
        _dragStartTimer.Start(); 
      }

    }

    private void imageCell_Leave(object sender, EventArgs e)
    {
      KillDragStartTimer(); 
    }
    private void _dragStartTimer_Tick(object sender, EventArgs e)
    {
      // After 100 ms of holding, the drag starts with this form as the target that receives
      // Position and WasLetGo.
      KillDragStartTimer(); 
      _dw.Show();
      _dw.StartDragging(this);
      UpdatePagingButtons(); 
    }

    /// <summary>
    /// Does nothing when no timer is pending, so touch, Leave and tick handlers can all call it.
    /// </summary>
    private void KillDragStartTimer()
    {
      if (_dragStartTimer != null)
      {
        _dragStartTimer.Stop(); 
        _dragStartTimer.Dispose(); 
        _dragStartTimer = null; 
      }
    }
    /// <summary>
    /// Shows the more-pictures panel when the controller flag is set, reusing an existing instance.
    /// </summary>
    private void ShowAnyPanels()
    {
      if (MyController.MorePicturesPanelVisible)
      {
        if (_morePicturesPanel == null)
        {
          _morePicturesPanel = new FormMorePicturesPanelXL(this, MyController.CurrentProductItems);
        }
        _morePicturesPanel.Owner = this; 
        _morePicturesPanel.Show();

      }
    }

    /// <summary>
    /// Closes both panels. It stores the more-pictures panel's visibility in the controller before
    /// disposing it, so ShowAnyPanels can reopen the panel.
    /// </summary>
    private void DisposeEditPanels()
    {
      if (_editPanel != null)
      {
        if (_editPanel.Visible )
        {
          _editPanel.Hide(); 
        }
        _editPanel.Dispose(); 
        _editPanel = null; 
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
        _morePicturesPanel.Dispose(); 
        _morePicturesPanel = null; 
      }
    }

    /// <summary>
    /// Info dialog at a fixed screen position. The message comes from msgDBKey with value
    /// substituted into it.
    /// </summary>
    private void PostRequirementWarning(string msgDBKey, string value)
    {
      KioskMessageBoxXL msgBox = new KioskMessageBoxXL();

      msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
      msgBox.LabelDatabaseKeys = "Common.OK";
      msgBox.AutoDismissButtonIndex = 0;
      msgBox.AutoDismissSeconds = 0;
      msgBox.BackgroundDatabaseKey = "Dialog.Background.Info";
      msgBox.StartPosition = FormStartPosition.Manual;
      msgBox.Location = new Point(10, 121);


      msgBox.Owner = this;
      msgBox.MessageText = MediaSupport.Instance.GetTextStringSubst(msgDBKey, new string[] { value });

      msgBox.ShowDialog();
    } 
    #endregion

  }
}
