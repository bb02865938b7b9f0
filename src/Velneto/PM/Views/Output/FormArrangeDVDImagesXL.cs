/*
 * Lets the user reorder a set of selected images shown as thumbnails, 28 per page on a 7-by-4
 * grid, by selecting a cell and then pressing one of four move buttons or dragging the cell to an
 * insertion point. On activation the form takes the controller's cached image list. If that list
 * is empty, a one-shot timer asks the controller for every thumbnail, and ThumbnailReady appends
 * each result until the count reaches the selected total; only then is a page shown. A cell's
 * CellIndex, _selectedCellIndex and the insertion slot _moveToIndex are all global indices into
 * _cachedImages. MoveImage moves the entry within that list, reports the move through
 * RelocateMovieImage and redraws the destination page. Dragging uses a DragWindow that calls back
 * into Position and WasLetGo, and hovering over the page arrows during a drag turns pages on a
 * timer.
 */
#region File Header

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using Velneto.PM.AppObjects;
using System.Threading;

using Velneto.PM.Common.Session;



using Velneto.PM.GUIComponents;
using Microsoft.ApplicationBlocks.UIProcess;

#endregion File Header

namespace Velneto.PM.Views.Output
{
  public class FormArrangeDVDImagesXL : Velneto.PM.GUIComponents.KpkFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings, IDragWindowTarget
  {
    /// <summary>
    /// Cells per page. The move arithmetic is built on it: 28 / 4 = 7 is the row width used by
    /// moveUp and moveDown, and 28 / 5 + 2 = 7 gives the same step for moveUp, so changing it
    /// changes those steps.
    /// </summary>
    const int NumThumbnails = 28;

    #region Private variables

    private System.ComponentModel.Container components = null;
    private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

    /// <summary>
    /// Declared in a scrambled order; _imageCells fixes the real order, imageCell1 to imageCell28,
    /// reading left to right and then top to bottom.
    /// </summary>
    private ImageCellSimpleXL imageCell1, imageCell2, imageCell3, imageCell4, imageCell5, imageCell10, imageCell9, imageCell8, imageCell7, imageCell6;
    private ImageCellSimpleXL imageCell15, imageCell14, imageCell13, imageCell12, imageCell11, imageCell20, imageCell19, imageCell18, imageCell17, imageCell16;
    private ImageCellSimpleXL imageCell21, imageCell22, imageCell23, imageCell24, imageCell25, imageCell26, imageCell27, imageCell28;
    private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonPageLeft, buttonPageRight;
    private Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar trackBar;
    private Velneto.RetailPlatform.Gui.WinForm.ImageButton moveUp, moveRight, moveDown, moveLeft;
    private Velneto.RetailPlatform.Gui.WinForm.ImaViewer activeImageViewer;
    private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel preparingLabel;
    private Velneto.RetailPlatform.Gui.WinForm.ImageBox previousArrow;
    private Velneto.RetailPlatform.Gui.WinForm.ImageBox nextArrow;
    private Velneto.RetailPlatform.Gui.WinForm.ImageBox insertBar;
    private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel movingPictureLabel;
    protected Velneto.PM.GUIComponents.OrderInformationFieldsXL orderFields;

    private DummyController _dummy;

    protected bool _formActive = false;
    /// <summary>
    /// Page currently shown, or -1 when none. ShowPage does nothing when asked for this same page,
    /// so ForceShowPage resets it to -1 first.
    /// </summary>
    private int _page = -1;
    protected bool _pagingForward = false;
    protected bool _preparingThumbnails = false;
    /// <summary>
    /// Global index of the first image on the shown page, or of the last selected cell;
    /// DisplayThumbnails divides it by 28 to choose its start page.
    /// </summary>
    protected int _initialImage;
    protected int _totalSelectedImages;
    protected int _thumbnailSize;
    /// <summary>
    /// Global index into _cachedImages of the selected image. The value -1 means nothing is
    /// selected, which disables all four move buttons.
    /// </summary>
    private int _selectedCellIndex = -1;
    /// <summary>
    /// Taken from the controller on activation and reordered in place by MoveImage.
    /// </summary>
    protected ArrayList _cachedImages;
    private string _positionText;

    private System.Windows.Forms.ProgressBar progressBar;
    /// <summary>
    /// Insertion slot in _cachedImages, counted before the selected entry is removed. A slot one
    /// past the selected index therefore means no move.
    /// </summary>
    private int _moveToIndex;
    private Velneto.PM.GUIComponents.ImageCellSimpleXL[] _imageCells;
    /// <summary>
    /// Parallel to _imageCells: holds the left and right insert-bar locations for each cell.
    /// </summary>
    private DropIndicatorPosition[] _insertBarPositions;
    private Velneto.PM.GUIComponents.DragWindow _dw;
    private System.Windows.Forms.Timer _thumbnailRenderTimer;
    private System.Windows.Forms.Timer _pagingTimer;
    private System.Windows.Forms.PictureBox panelLine2;
    private System.Windows.Forms.PictureBox imageViewerBckgnd;
    /// <summary>
    /// Created on each press and disposed by KillDragStartTimer; a press becomes a drag only when
    /// this timer ticks.
    /// </summary>
    private System.Windows.Forms.Timer _dragStartTimer;
    #endregion Private variables

    #region Constructor


    public FormArrangeDVDImagesXL(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings)
      : base(viewSettings)
    {
      InitializeComponent();
      _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormArrangeDVDImages");
      // Order matters: position i in this array is cell i of the page, so cell i shows global
      // image page * 28 + i.
      _imageCells = new ImageCellSimpleXL[] {
        imageCell1 , imageCell2 , imageCell3 , imageCell4 , imageCell5 , imageCell6 , imageCell7 , imageCell8 , imageCell9 , imageCell10,
        imageCell11, imageCell12, imageCell13, imageCell14, imageCell15, imageCell16, imageCell17, imageCell18, imageCell19, imageCell20,
        imageCell21, imageCell22, imageCell23, imageCell24, imageCell25, imageCell26, imageCell27, imageCell28
      };
      // Pixel limit passed to NeedThumbnailImage for every thumbnail request.
      _thumbnailSize = imageCell1.MaxImageSize;

      // NOTE:  modifying _imageCells layout requires changing _insertBarPositions too.
      Point[] insertBarDeviceRGB;
      // Eight boundary points per row of seven cells, over four rows. Each cell's left and right
      // insert positions are neighbouring points of its row.
      insertBarDeviceRGB = new Point[] {
        new Point(112, 144), new Point(292, 144), new Point(472, 144), new Point(652, 144), new Point(832, 144), new Point(1012, 144), new Point(1192, 144), new Point(1360, 144),
        new Point(112, 348), new Point(292, 348), new Point(472, 348), new Point(652, 348), new Point(832, 348), new Point(1012, 348), new Point(1192, 348), new Point(1360, 348),
        new Point(112, 551), new Point(292, 551), new Point(472, 551), new Point(652, 551), new Point(832, 551), new Point(1012, 551), new Point(1192, 551), new Point(1360, 551),
        new Point(112, 754), new Point(292, 754), new Point(472, 754), new Point(652, 754), new Point(832, 754), new Point(1012, 754), new Point(1192, 754), new Point(1360, 754)
      };
      _insertBarPositions = new DropIndicatorPosition[_imageCells.Length];
      int col = 0;
      // col walks the points and skips the last point of each row. Index 0 uses points 0 and 1,
      // and index 6 uses 6 and 7. At index 7 the extra increment moves col from 7 to 8, so the
      // second row starts with points 8 and 9.
      for (int index = 0; index < _imageCells.Length; index++)
      {
        if ((index > 0) && ((index % 7) == 0))
        {
          col++;
        }
        _insertBarPositions[index] = new DropIndicatorPosition(insertBarDeviceRGB[col], insertBarDeviceRGB[col + 1]);
        col++;
      }
    }


    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out a 1920 by 1080 client with the cells on a 180-pixel column and roughly 203-pixel
    /// row pitch, each wired to the same touch, press and leave handlers. Each closing
    /// SetChildIndex call brings a control to the front. The last one, activeImageViewer, therefore
    /// ends up drawn over imageViewerBckgnd, which shares its bounds.
    /// </summary>
    private void InitializeComponent()
    {
      this.imageCell1 = new ImageCellSimpleXL();
      this.imageCell2 = new ImageCellSimpleXL();
      this.imageCell3 = new ImageCellSimpleXL();
      this.imageCell4 = new ImageCellSimpleXL();
      this.imageCell5 = new ImageCellSimpleXL();
      this.imageCell10 = new ImageCellSimpleXL();
      this.imageCell9 = new ImageCellSimpleXL();
      this.imageCell8 = new ImageCellSimpleXL();
      this.imageCell7 = new ImageCellSimpleXL();
      this.imageCell6 = new ImageCellSimpleXL();
      this.imageCell15 = new ImageCellSimpleXL();
      this.imageCell14 = new ImageCellSimpleXL();
      this.imageCell13 = new ImageCellSimpleXL();
      this.imageCell12 = new ImageCellSimpleXL();
      this.imageCell11 = new ImageCellSimpleXL();
      this.imageCell20 = new ImageCellSimpleXL();
      this.imageCell19 = new ImageCellSimpleXL();
      this.imageCell18 = new ImageCellSimpleXL();
      this.imageCell17 = new ImageCellSimpleXL();
      this.imageCell16 = new ImageCellSimpleXL();
      this.imageCell21 = new ImageCellSimpleXL();
      this.imageCell22 = new ImageCellSimpleXL();
      this.imageCell23 = new ImageCellSimpleXL();
      this.imageCell24 = new ImageCellSimpleXL();
      this.imageCell25 = new ImageCellSimpleXL();
      this.imageCell26 = new ImageCellSimpleXL();
      this.imageCell27 = new ImageCellSimpleXL();
      this.imageCell28 = new ImageCellSimpleXL();
      this.trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar();
      this.buttonPageLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.buttonPageRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.moveUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.moveRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.moveDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.moveLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
      this.activeImageViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
      this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFieldsXL();
      this.progressBar = new System.Windows.Forms.ProgressBar();
      this.preparingLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.previousArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.nextArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.insertBar = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
      this.movingPictureLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
      this.panelLine2 = new System.Windows.Forms.PictureBox();
      this.imageViewerBckgnd = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.panelLine2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.imageViewerBckgnd)).BeginInit();
      this.SuspendLayout();
      // 
      // imageCell1
      // 
      this.imageCell1.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell1.EditsButtonLabelDatabaseKey = null;
      this.imageCell1.LocalizedCoordsLanguage = "";
      this.imageCell1.Location = new System.Drawing.Point(112, 141);
      this.imageCell1.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell1.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell1.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell1.Size = new System.Drawing.Size(180, 203);
      this.imageCell1.TabIndex = 8;
      this.imageCell1.Title = "";
      this.imageCell1.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell1.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell1.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell1.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell2
      // 
      this.imageCell2.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell2.EditsButtonLabelDatabaseKey = null;
      this.imageCell2.LocalizedCoordsLanguage = "";
      this.imageCell2.Location = new System.Drawing.Point(292, 141);
      this.imageCell2.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell2.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell2.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell2.Size = new System.Drawing.Size(180, 203);
      this.imageCell2.TabIndex = 9;
      this.imageCell2.Title = "";
      this.imageCell2.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell2.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell2.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell2.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell3
      // 
      this.imageCell3.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell3.EditsButtonLabelDatabaseKey = null;
      this.imageCell3.LocalizedCoordsLanguage = "";
      this.imageCell3.Location = new System.Drawing.Point(472, 141);
      this.imageCell3.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell3.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell3.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell3.Size = new System.Drawing.Size(180, 203);
      this.imageCell3.TabIndex = 10;
      this.imageCell3.Title = "";
      this.imageCell3.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell3.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell3.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell3.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell4
      // 
      this.imageCell4.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell4.EditsButtonLabelDatabaseKey = null;
      this.imageCell4.LocalizedCoordsLanguage = "";
      this.imageCell4.Location = new System.Drawing.Point(652, 141);
      this.imageCell4.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell4.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell4.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell4.Size = new System.Drawing.Size(180, 203);
      this.imageCell4.TabIndex = 11;
      this.imageCell4.Title = "";
      this.imageCell4.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell4.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell4.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell4.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell5
      // 
      this.imageCell5.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell5.EditsButtonLabelDatabaseKey = null;
      this.imageCell5.LocalizedCoordsLanguage = "";
      this.imageCell5.Location = new System.Drawing.Point(832, 141);
      this.imageCell5.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell5.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell5.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell5.Size = new System.Drawing.Size(180, 203);
      this.imageCell5.TabIndex = 12;
      this.imageCell5.Title = "";
      this.imageCell5.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell5.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell5.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell5.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell10
      // 
      this.imageCell10.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell10.EditsButtonLabelDatabaseKey = null;
      this.imageCell10.LocalizedCoordsLanguage = "";
      this.imageCell10.Location = new System.Drawing.Point(472, 344);
      this.imageCell10.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell10.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell10.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell10.Size = new System.Drawing.Size(180, 203);
      this.imageCell10.TabIndex = 17;
      this.imageCell10.Title = "";
      this.imageCell10.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell10.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell10.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell10.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell9
      // 
      this.imageCell9.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell9.EditsButtonLabelDatabaseKey = null;
      this.imageCell9.LocalizedCoordsLanguage = "";
      this.imageCell9.Location = new System.Drawing.Point(292, 344);
      this.imageCell9.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell9.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell9.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell9.Size = new System.Drawing.Size(180, 203);
      this.imageCell9.TabIndex = 16;
      this.imageCell9.Title = "";
      this.imageCell9.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell9.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell9.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell9.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell8
      // 
      this.imageCell8.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell8.EditsButtonLabelDatabaseKey = null;
      this.imageCell8.LocalizedCoordsLanguage = "";
      this.imageCell8.Location = new System.Drawing.Point(112, 344);
      this.imageCell8.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell8.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell8.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell8.Size = new System.Drawing.Size(180, 203);
      this.imageCell8.TabIndex = 15;
      this.imageCell8.Title = "";
      this.imageCell8.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell8.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell8.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell8.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell7
      // 
      this.imageCell7.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell7.EditsButtonLabelDatabaseKey = null;
      this.imageCell7.LocalizedCoordsLanguage = "";
      this.imageCell7.Location = new System.Drawing.Point(1192, 141);
      this.imageCell7.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell7.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell7.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell7.Size = new System.Drawing.Size(180, 203);
      this.imageCell7.TabIndex = 14;
      this.imageCell7.Title = "";
      this.imageCell7.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell7.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell7.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell7.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell6
      // 
      this.imageCell6.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell6.EditsButtonLabelDatabaseKey = null;
      this.imageCell6.LocalizedCoordsLanguage = "";
      this.imageCell6.Location = new System.Drawing.Point(1012, 141);
      this.imageCell6.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell6.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell6.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell6.Size = new System.Drawing.Size(180, 203);
      this.imageCell6.TabIndex = 13;
      this.imageCell6.Title = "";
      this.imageCell6.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell6.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell6.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell6.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell15
      // 
      this.imageCell15.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell15.EditsButtonLabelDatabaseKey = null;
      this.imageCell15.LocalizedCoordsLanguage = "";
      this.imageCell15.Location = new System.Drawing.Point(112, 547);
      this.imageCell15.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell15.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell15.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell15.Size = new System.Drawing.Size(180, 203);
      this.imageCell15.TabIndex = 22;
      this.imageCell15.Title = "";
      this.imageCell15.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell15.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell15.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell15.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell14
      // 
      this.imageCell14.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell14.EditsButtonLabelDatabaseKey = null;
      this.imageCell14.LocalizedCoordsLanguage = "";
      this.imageCell14.Location = new System.Drawing.Point(1192, 344);
      this.imageCell14.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell14.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell14.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell14.Size = new System.Drawing.Size(180, 203);
      this.imageCell14.TabIndex = 21;
      this.imageCell14.Title = "";
      this.imageCell14.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell14.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell14.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell14.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell13
      // 
      this.imageCell13.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell13.EditsButtonLabelDatabaseKey = null;
      this.imageCell13.LocalizedCoordsLanguage = "";
      this.imageCell13.Location = new System.Drawing.Point(1012, 344);
      this.imageCell13.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell13.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell13.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell13.Size = new System.Drawing.Size(180, 203);
      this.imageCell13.TabIndex = 20;
      this.imageCell13.Title = "";
      this.imageCell13.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell13.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell13.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell13.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell12
      // 
      this.imageCell12.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell12.EditsButtonLabelDatabaseKey = null;
      this.imageCell12.LocalizedCoordsLanguage = "";
      this.imageCell12.Location = new System.Drawing.Point(832, 344);
      this.imageCell12.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell12.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell12.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell12.Size = new System.Drawing.Size(180, 203);
      this.imageCell12.TabIndex = 19;
      this.imageCell12.Title = "";
      this.imageCell12.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell12.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell12.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell12.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell11
      // 
      this.imageCell11.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell11.EditsButtonLabelDatabaseKey = null;
      this.imageCell11.LocalizedCoordsLanguage = "";
      this.imageCell11.Location = new System.Drawing.Point(652, 344);
      this.imageCell11.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell11.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell11.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell11.Size = new System.Drawing.Size(180, 203);
      this.imageCell11.TabIndex = 18;
      this.imageCell11.Title = "";
      this.imageCell11.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell11.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell11.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell11.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell20
      // 
      this.imageCell20.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell20.EditsButtonLabelDatabaseKey = null;
      this.imageCell20.LocalizedCoordsLanguage = "";
      this.imageCell20.Location = new System.Drawing.Point(1012, 547);
      this.imageCell20.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell20.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell20.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell20.Size = new System.Drawing.Size(180, 203);
      this.imageCell20.TabIndex = 27;
      this.imageCell20.Title = "";
      this.imageCell20.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell20.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell20.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell20.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell19
      // 
      this.imageCell19.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell19.EditsButtonLabelDatabaseKey = null;
      this.imageCell19.LocalizedCoordsLanguage = "";
      this.imageCell19.Location = new System.Drawing.Point(832, 547);
      this.imageCell19.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell19.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell19.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell19.Size = new System.Drawing.Size(180, 203);
      this.imageCell19.TabIndex = 26;
      this.imageCell19.Title = "";
      this.imageCell19.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell19.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell19.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell19.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell18
      // 
      this.imageCell18.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell18.EditsButtonLabelDatabaseKey = null;
      this.imageCell18.LocalizedCoordsLanguage = "";
      this.imageCell18.Location = new System.Drawing.Point(652, 547);
      this.imageCell18.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell18.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell18.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell18.Size = new System.Drawing.Size(180, 203);
      this.imageCell18.TabIndex = 25;
      this.imageCell18.Title = "";
      this.imageCell18.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell18.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell18.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell18.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell17
      // 
      this.imageCell17.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell17.EditsButtonLabelDatabaseKey = null;
      this.imageCell17.LocalizedCoordsLanguage = "";
      this.imageCell17.Location = new System.Drawing.Point(472, 547);
      this.imageCell17.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell17.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell17.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell17.Size = new System.Drawing.Size(180, 203);
      this.imageCell17.TabIndex = 24;
      this.imageCell17.Title = "";
      this.imageCell17.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell17.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell17.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell17.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell16
      // 
      this.imageCell16.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell16.EditsButtonLabelDatabaseKey = null;
      this.imageCell16.LocalizedCoordsLanguage = "";
      this.imageCell16.Location = new System.Drawing.Point(292, 547);
      this.imageCell16.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell16.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell16.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell16.Size = new System.Drawing.Size(180, 203);
      this.imageCell16.TabIndex = 23;
      this.imageCell16.Title = "";
      this.imageCell16.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell16.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell16.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell16.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell21
      // 
      this.imageCell21.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell21.EditsButtonLabelDatabaseKey = null;
      this.imageCell21.LocalizedCoordsLanguage = "";
      this.imageCell21.Location = new System.Drawing.Point(1192, 547);
      this.imageCell21.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell21.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell21.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell21.Size = new System.Drawing.Size(180, 203);
      this.imageCell21.TabIndex = 45;
      this.imageCell21.Title = "";
      this.imageCell21.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell21.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell21.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell21.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell22
      // 
      this.imageCell22.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell22.EditsButtonLabelDatabaseKey = null;
      this.imageCell22.LocalizedCoordsLanguage = "";
      this.imageCell22.Location = new System.Drawing.Point(112, 750);
      this.imageCell22.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell22.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell22.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell22.Size = new System.Drawing.Size(180, 203);
      this.imageCell22.TabIndex = 46;
      this.imageCell22.Title = "";
      this.imageCell22.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell22.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell22.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell22.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell23
      // 
      this.imageCell23.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell23.EditsButtonLabelDatabaseKey = null;
      this.imageCell23.LocalizedCoordsLanguage = "";
      this.imageCell23.Location = new System.Drawing.Point(292, 750);
      this.imageCell23.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell23.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell23.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell23.Size = new System.Drawing.Size(180, 203);
      this.imageCell23.TabIndex = 47;
      this.imageCell23.Title = "";
      this.imageCell23.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell23.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell23.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell23.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell24
      // 
      this.imageCell24.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell24.EditsButtonLabelDatabaseKey = null;
      this.imageCell24.LocalizedCoordsLanguage = "";
      this.imageCell24.Location = new System.Drawing.Point(472, 750);
      this.imageCell24.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell24.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell24.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell24.Size = new System.Drawing.Size(180, 203);
      this.imageCell24.TabIndex = 48;
      this.imageCell24.Title = "";
      this.imageCell24.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell24.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell24.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell24.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell25
      // 
      this.imageCell25.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell25.EditsButtonLabelDatabaseKey = null;
      this.imageCell25.LocalizedCoordsLanguage = "";
      this.imageCell25.Location = new System.Drawing.Point(652, 750);
      this.imageCell25.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell25.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell25.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell25.Size = new System.Drawing.Size(180, 203);
      this.imageCell25.TabIndex = 49;
      this.imageCell25.Title = "";
      this.imageCell25.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell25.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell25.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell25.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell26
      // 
      this.imageCell26.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell26.EditsButtonLabelDatabaseKey = null;
      this.imageCell26.LocalizedCoordsLanguage = "";
      this.imageCell26.Location = new System.Drawing.Point(832, 750);
      this.imageCell26.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell26.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell26.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell26.Size = new System.Drawing.Size(180, 203);
      this.imageCell26.TabIndex = 50;
      this.imageCell26.Title = "";
      this.imageCell26.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell26.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell26.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell26.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell27
      // 
      this.imageCell27.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell27.EditsButtonLabelDatabaseKey = null;
      this.imageCell27.LocalizedCoordsLanguage = "";
      this.imageCell27.Location = new System.Drawing.Point(1012, 750);
      this.imageCell27.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell27.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell27.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell27.Size = new System.Drawing.Size(180, 203);
      this.imageCell27.TabIndex = 51;
      this.imageCell27.Title = "";
      this.imageCell27.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell27.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell27.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell27.Leave += new EventHandler(imageCell_Leave);
      // 
      // imageCell28
      // 
      this.imageCell28.EditsButtonDatabaseKey = "TN32ImageCellXL.EditsEnlargements";
      this.imageCell28.EditsButtonLabelDatabaseKey = null;
      this.imageCell28.LocalizedCoordsLanguage = "";
      this.imageCell28.Location = new System.Drawing.Point(1192, 750);
      this.imageCell28.RegularBackgroundDatabaseKey = "TN32ImageCellXL.RegularBackground";
      this.imageCell28.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
      this.imageCell28.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
      this.imageCell28.Size = new System.Drawing.Size(180, 203);
      this.imageCell28.TabIndex = 52;
      this.imageCell28.Title = "";
      this.imageCell28.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
      this.imageCell28.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
      this.imageCell28.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
      this.imageCell28.Leave += new EventHandler(imageCell_Leave);
      // 
      // trackBar
      // 
      this.trackBar.BarKey = "FormBatchSelectTN.TrackbarBackground";
      this.trackBar.DrawBarToWidth = true;
      this.trackBar.KnobKey = "FormBatchSelectTN.TrackbarKnob";
      this.trackBar.LocalizedCoordsLanguage = "";
      this.trackBar.Location = new System.Drawing.Point(112, 985);
      this.trackBar.Maximum = 100;
      this.trackBar.Minimum = 0;
      this.trackBar.Name = "trackBar";
      this.trackBar.PositionTextBackgroundVisible = true;
      this.trackBar.PositionTextBorderVisible = true;
      this.trackBar.Size = new System.Drawing.Size(1260, 44);
      this.trackBar.TabIndex = 28;
      this.trackBar.Value = 0;
      this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
      this.trackBar.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar.StringRequest(this.trackBar_PositionTextNeeded);
      this.trackBar.Click += new EventHandler(trackBar_Click);
      // 
      // buttonPageLeft
      // 
      this.buttonPageLeft.AutoClicksPerSecond = 10F;
      this.buttonPageLeft.DatabaseKey = "Common.LongArrowPrev";
      this.buttonPageLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
      this.buttonPageLeft.Hilighted = false;
      this.buttonPageLeft.IdentifierForControl = null;
      this.buttonPageLeft.Location = new System.Drawing.Point(61, 985);
      this.buttonPageLeft.Name = "buttonPageLeft";
      this.buttonPageLeft.SecureLogging = false;
      this.buttonPageLeft.Size = new System.Drawing.Size(44, 44);
      this.buttonPageLeft.StaticContentControl = true;
      this.buttonPageLeft.TabIndex = 29;
      this.buttonPageLeft.Text = "buttonPageLeft";
      this.buttonPageLeft.TextAlignLocked = false;
      this.buttonPageLeft.TextColorKey = null;
      this.buttonPageLeft.TextDatabaseKey = null;
      this.buttonPageLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
      this.buttonPageLeft.TextMargin = 0;
      this.buttonPageLeft.TextOpacity = 255;
      this.buttonPageLeft.TextTrimming = System.Drawing.StringTrimming.Word;
      this.buttonPageLeft.TextUseParentText = false;
      this.buttonPageLeft.Trimming = System.Drawing.StringTrimming.Word;
      this.buttonPageLeft.Click += new System.EventHandler(this.buttonPageLeft_Click);
      // 
      // buttonPageRight
      // 
      this.buttonPageRight.AutoClicksPerSecond = 10F;
      this.buttonPageRight.DatabaseKey = "Common.LongArrowNext";
      this.buttonPageRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
      this.buttonPageRight.Hilighted = false;
      this.buttonPageRight.IdentifierForControl = null;
      this.buttonPageRight.Location = new System.Drawing.Point(1378, 985);
      this.buttonPageRight.Name = "buttonPageRight";
      this.buttonPageRight.SecureLogging = false;
      this.buttonPageRight.Size = new System.Drawing.Size(44, 44);
      this.buttonPageRight.StaticContentControl = true;
      this.buttonPageRight.TabIndex = 30;
      this.buttonPageRight.Text = "buttonPageRight";
      this.buttonPageRight.TextAlignLocked = false;
      this.buttonPageRight.TextColorKey = null;
      this.buttonPageRight.TextDatabaseKey = null;
      this.buttonPageRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
      this.buttonPageRight.TextMargin = 0;
      this.buttonPageRight.TextOpacity = 255;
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
      this.moveUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
      this.moveUp.Hilighted = false;
      this.moveUp.IdentifierForControl = null;
      this.moveUp.Location = new System.Drawing.Point(1667, 402);
      this.moveUp.Name = "moveUp";
      this.moveUp.SecureLogging = false;
      this.moveUp.Size = new System.Drawing.Size(71, 46);
      this.moveUp.StaticContentControl = true;
      this.moveUp.TabIndex = 34;
      this.moveUp.Text = "moveUp";
      this.moveUp.TextAlignLocked = false;
      this.moveUp.TextColorKey = null;
      this.moveUp.TextDatabaseKey = null;
      this.moveUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
      this.moveUp.TextMargin = 0;
      this.moveUp.TextOpacity = 255;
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
      this.moveRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
      this.moveRight.Hilighted = false;
      this.moveRight.IdentifierForControl = null;
      this.moveRight.Location = new System.Drawing.Point(1794, 502);
      this.moveRight.Name = "moveRight";
      this.moveRight.SecureLogging = false;
      this.moveRight.Size = new System.Drawing.Size(46, 71);
      this.moveRight.StaticContentControl = true;
      this.moveRight.TabIndex = 33;
      this.moveRight.Text = "moveRight";
      this.moveRight.TextAlignLocked = false;
      this.moveRight.TextColorKey = null;
      this.moveRight.TextDatabaseKey = null;
      this.moveRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
      this.moveRight.TextMargin = 0;
      this.moveRight.TextOpacity = 255;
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
      this.moveDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
      this.moveDown.Hilighted = false;
      this.moveDown.IdentifierForControl = null;
      this.moveDown.Location = new System.Drawing.Point(1667, 631);
      this.moveDown.Name = "moveDown";
      this.moveDown.SecureLogging = false;
      this.moveDown.Size = new System.Drawing.Size(71, 46);
      this.moveDown.StaticContentControl = true;
      this.moveDown.TabIndex = 32;
      this.moveDown.Text = "moveDown";
      this.moveDown.TextAlignLocked = false;
      this.moveDown.TextColorKey = null;
      this.moveDown.TextDatabaseKey = null;
      this.moveDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
      this.moveDown.TextMargin = 0;
      this.moveDown.TextOpacity = 255;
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
      this.moveLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
      this.moveLeft.Hilighted = false;
      this.moveLeft.IdentifierForControl = null;
      this.moveLeft.Location = new System.Drawing.Point(1565, 502);
      this.moveLeft.Name = "moveLeft";
      this.moveLeft.SecureLogging = false;
      this.moveLeft.Size = new System.Drawing.Size(46, 71);
      this.moveLeft.StaticContentControl = true;
      this.moveLeft.TabIndex = 31;
      this.moveLeft.Text = "moveLeft";
      this.moveLeft.TextAlignLocked = false;
      this.moveLeft.TextColorKey = null;
      this.moveLeft.TextDatabaseKey = null;
      this.moveLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
      this.moveLeft.TextMargin = 0;
      this.moveLeft.TextOpacity = 255;
      this.moveLeft.TextTrimming = System.Drawing.StringTrimming.Word;
      this.moveLeft.TextUseParentText = false;
      this.moveLeft.Trimming = System.Drawing.StringTrimming.Word;
      this.moveLeft.Click += new System.EventHandler(this.moveLeft_Click);
      // 
      // activeImageViewer
      // 
      this.activeImageViewer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(216)))), ((int)(((byte)(211)))));
      this.activeImageViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.activeImageViewer.ForeColor = System.Drawing.Color.White;
      this.activeImageViewer.Location = new System.Drawing.Point(1626, 464);
      this.activeImageViewer.Name = "activeImageViewer";
      this.activeImageViewer.Size = new System.Drawing.Size(153, 153);
      this.activeImageViewer.TabIndex = 36;
      // 
      // orderFields
      // 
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
      this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
      this.orderFields.Size = new System.Drawing.Size(421, 175);
      this.orderFields.TabIndex = 37;
      this.orderFields.TotalPictures = "";
      this.orderFields.TotalPicturesVisible = true;
      // 
      // progressBar
      // 
      this.progressBar.Location = new System.Drawing.Point(112, 525);
      this.progressBar.Name = "progressBar";
      this.progressBar.Size = new System.Drawing.Size(1260, 33);
      this.progressBar.Step = 1;
      this.progressBar.TabIndex = 38;
      // 
      // preparingLabel
      // 
      this.preparingLabel.DatabaseKey = "Common.PreparingImages";
      this.preparingLabel.Font = new System.Drawing.Font("Arial", 10F);
      this.preparingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTitle;
      this.preparingLabel.ForeColor = System.Drawing.Color.White;
      this.preparingLabel.IdentifierForControl = null;
      this.preparingLabel.Location = new System.Drawing.Point(419, 460);
      this.preparingLabel.Name = "preparingLabel";
      this.preparingLabel.Size = new System.Drawing.Size(624, 40);
      this.preparingLabel.StaticContentControl = true;
      this.preparingLabel.TabIndex = 39;
      this.preparingLabel.Text = "transparentLabel1";
      this.preparingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.preparingLabel.TextAlignLocked = false;
      this.preparingLabel.TextColorKey = "ImageCell.PleaseWait";
      this.preparingLabel.TextDatabaseKey = "Common.PreparingImages";
      this.preparingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormTitle;
      this.preparingLabel.TextMargin = 0;
      this.preparingLabel.TextOpacity = 255;
      this.preparingLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.preparingLabel.TextUseParentText = true;
      this.preparingLabel.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // previousArrow
      // 
      this.previousArrow.DatabaseKey = "FormArrangeDVDImages.PreviousPage";
      this.previousArrow.IdentifierForControl = "FormArrangeDVDImages.PreviousPage";
      this.previousArrow.Location = new System.Drawing.Point(61, 144);
      this.previousArrow.Name = "previousArrow";
      this.previousArrow.Size = new System.Drawing.Size(44, 195);
      this.previousArrow.StaticContentControl = false;
      this.previousArrow.TabIndex = 40;
      // 
      // nextArrow
      // 
      this.nextArrow.DatabaseKey = "FormArrangeDVDImages.NextPage";
      this.nextArrow.IdentifierForControl = "FormArrangeDVDImages.NextPage";
      this.nextArrow.Location = new System.Drawing.Point(1378, 756);
      this.nextArrow.Name = "nextArrow";
      this.nextArrow.Size = new System.Drawing.Size(44, 195);
      this.nextArrow.StaticContentControl = false;
      this.nextArrow.TabIndex = 41;
      // 
      // insertBar
      // 
      this.insertBar.DatabaseKey = "FormArrangeDVDImages.InsertBar";
      this.insertBar.IdentifierForControl = "FormArrangeDVDImages.InsertBar";
      this.insertBar.Location = new System.Drawing.Point(112, 144);
      this.insertBar.Name = "insertBar";
      this.insertBar.Size = new System.Drawing.Size(12, 195);
      this.insertBar.StaticContentControl = false;
      this.insertBar.TabIndex = 42;
      // 
      // movingPictureLabel
      // 
      this.movingPictureLabel.DatabaseKey = "FormArrangeDVDImages.MovingPicture";
      this.movingPictureLabel.Font = new System.Drawing.Font("Arial", 10F);
      this.movingPictureLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Video;
      this.movingPictureLabel.ForeColor = System.Drawing.Color.White;
      this.movingPictureLabel.IdentifierForControl = null;
      this.movingPictureLabel.Location = new System.Drawing.Point(1540, 270);
      this.movingPictureLabel.Name = "movingPictureLabel";
      this.movingPictureLabel.Size = new System.Drawing.Size(337, 113);
      this.movingPictureLabel.StaticContentControl = true;
      this.movingPictureLabel.TabIndex = 43;
      this.movingPictureLabel.Text = "transparentLabel1";
      this.movingPictureLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.movingPictureLabel.TextAlignLocked = false;
      this.movingPictureLabel.TextColorKey = null;
      this.movingPictureLabel.TextDatabaseKey = "FormArrangeDVDImages.MovingPicture";
      this.movingPictureLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Video;
      this.movingPictureLabel.TextMargin = 0;
      this.movingPictureLabel.TextOpacity = 255;
      this.movingPictureLabel.TextTrimming = System.Drawing.StringTrimming.Word;
      this.movingPictureLabel.TextUseParentText = true;
      this.movingPictureLabel.Trimming = System.Drawing.StringTrimming.Word;
      // 
      // panelLine2
      // 
      this.panelLine2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
      this.panelLine2.Location = new System.Drawing.Point(1489, 770);
      this.panelLine2.Name = "panelLine2";
      this.panelLine2.Size = new System.Drawing.Size(421, 1);
      this.panelLine2.TabIndex = 44;
      this.panelLine2.TabStop = false;
      // 
      // imageViewerBckgnd
      // 
      this.imageViewerBckgnd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(219)))), ((int)(((byte)(216)))), ((int)(((byte)(211)))));
      this.imageViewerBckgnd.Location = new System.Drawing.Point(1626, 464);
      this.imageViewerBckgnd.Name = "imageViewerBckgnd";
      this.imageViewerBckgnd.Size = new System.Drawing.Size(153, 153);
      this.imageViewerBckgnd.TabIndex = 55;
      this.imageViewerBckgnd.TabStop = false;
      // 
      // FormArrangeDVDImagesXL
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(1920, 1080);
      this.Controls.Add(this.activeImageViewer);
      this.Controls.Add(this.imageViewerBckgnd);
      this.Controls.Add(this.insertBar);
      this.Controls.Add(this.progressBar);
      this.Controls.Add(this.imageCell28);
      this.Controls.Add(this.imageCell27);
      this.Controls.Add(this.imageCell26);
      this.Controls.Add(this.imageCell25);
      this.Controls.Add(this.imageCell24);
      this.Controls.Add(this.imageCell23);
      this.Controls.Add(this.imageCell22);
      this.Controls.Add(this.imageCell21);
      this.Controls.Add(this.preparingLabel);
      this.Controls.Add(this.panelLine2);
      this.Controls.Add(this.movingPictureLabel);
      this.Controls.Add(this.nextArrow);
      this.Controls.Add(this.previousArrow);
      this.Controls.Add(this.buttonPageRight);
      this.Controls.Add(this.trackBar);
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
      this.Controls.Add(this.orderFields);
      this.Controls.Add(this.buttonPageLeft);
      this.Controls.Add(this.moveUp);
      this.Controls.Add(this.moveRight);
      this.Controls.Add(this.moveDown);
      this.Controls.Add(this.moveLeft);
      this.Controls.Add(this.imageCell20);
      this.Controls.Add(this.imageCell19);
      this.Controls.Add(this.imageCell18);
      this.Controls.Add(this.imageCell17);
      this.Controls.Add(this.imageCell16);
      this.Controls.Add(this.imageCell5);
      this.Controls.Add(this.imageCell4);
      this.Controls.Add(this.imageCell3);
      this.Controls.Add(this.imageCell2);
      this.Controls.Add(this.imageCell1);
      this.Name = "FormArrangeDVDImagesXL";
      this.ShowInTaskbar = false;
      this.Text = "FormArrangeDVDImages";
      this.Controls.SetChildIndex(this.imageCell1, 0);
      this.Controls.SetChildIndex(this.imageCell2, 0);
      this.Controls.SetChildIndex(this.imageCell3, 0);
      this.Controls.SetChildIndex(this.imageCell4, 0);
      this.Controls.SetChildIndex(this.imageCell5, 0);
      this.Controls.SetChildIndex(this.imageCell16, 0);
      this.Controls.SetChildIndex(this.imageCell17, 0);
      this.Controls.SetChildIndex(this.imageCell18, 0);
      this.Controls.SetChildIndex(this.imageCell19, 0);
      this.Controls.SetChildIndex(this.imageCell20, 0);
      this.Controls.SetChildIndex(this.moveLeft, 0);
      this.Controls.SetChildIndex(this.moveDown, 0);
      this.Controls.SetChildIndex(this.moveRight, 0);
      this.Controls.SetChildIndex(this.moveUp, 0);
      this.Controls.SetChildIndex(this.buttonPageLeft, 0);
      this.Controls.SetChildIndex(this.orderFields, 0);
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
      this.Controls.SetChildIndex(this.trackBar, 0);
      this.Controls.SetChildIndex(this.buttonPageRight, 0);
      this.Controls.SetChildIndex(this.previousArrow, 0);
      this.Controls.SetChildIndex(this.nextArrow, 0);
      this.Controls.SetChildIndex(this.movingPictureLabel, 0);
      this.Controls.SetChildIndex(this.panelLine2, 0);
      this.Controls.SetChildIndex(this.preparingLabel, 0);
      this.Controls.SetChildIndex(this.imageCell21, 0);
      this.Controls.SetChildIndex(this.imageCell22, 0);
      this.Controls.SetChildIndex(this.imageCell23, 0);
      this.Controls.SetChildIndex(this.imageCell24, 0);
      this.Controls.SetChildIndex(this.imageCell25, 0);
      this.Controls.SetChildIndex(this.imageCell26, 0);
      this.Controls.SetChildIndex(this.imageCell27, 0);
      this.Controls.SetChildIndex(this.imageCell28, 0);
      this.Controls.SetChildIndex(this.progressBar, 0);
      this.Controls.SetChildIndex(this.insertBar, 0);
      this.Controls.SetChildIndex(this.imageViewerBckgnd, 0);
      this.Controls.SetChildIndex(this.activeImageViewer, 0);
      ((System.ComponentModel.ISupportInitialize)(this.panelLine2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.imageViewerBckgnd)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion Constructor


    #region KioskView Implementation

    /// <summary>
    /// Runs on each activation and hands the thumbnail size and page size to the controller before
    /// EnteringForm. Handlers are removed before being added, so repeated activations leave one
    /// subscription each. Selection is cleared and the move buttons disabled before thumbnails
    /// appear, either at once from the controller's cache or after rendering.
    /// </summary>
    public override void KioskViewActivated()
    {
      _formActive = true;
      StartCheckingForMediaGone();
      _preparingThumbnails = false;

      MyController.ThumbnailSize = MaximumImageDimension;
      MyController.PageSize = ImageCellCount;
      MyController.EnteringForm();
      MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
      MyController.ThumbnailReady += new ThumbNailReadyHandler(MyController_ThumbnailReady);
      MyController.LeavingForm -= new EventHandler(MyController_LeavingForm);
      MyController.LeavingForm += new EventHandler(MyController_LeavingForm);

      HideControls();
      // Target count that ThumbnailReady compares the growing list against to detect completion.
      _totalSelectedImages = MyController.TotalSelectedImages;
      _cachedImages = MyController.CachedImageList;
      _selectedCellIndex = -1;
      UpdateMoveButtons();
      UpdateOrderTotals();

      BeginPreparingThumbnails();
    }

    /// <summary>
    /// Clearing _formActive makes later ThumbnailReady callbacks return at once.
    /// </summary>
    public void KioskViewRemoved()
    {
      _formActive = false;
    }

    #endregion KioskView Implementation


    #region KioskActionSettings Implementation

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

    /// <summary>
    /// While thumbnails are still being prepared, the Done action only shows a must-complete
    /// dialog. The base action runs once the last ThumbnailReady clears _preparingThumbnails.
    /// </summary>
    public override void HandleAction()
    {
      if (_preparingThumbnails)
      {
        ShowInProgressDialog();
      }
      else
      {
        base.HandleAction();
      }
    }

    #endregion KioskActionSettings Implementation


    /// <summary>
    /// Going back proceeds only when the user presses Continue in the discard-changes dialog.
    /// </summary>
    protected override bool VerifyPrevious()
    {
      return ShowDiscardChangesWarning();
    }

    /// <summary>
    /// Killing the drag timer here means a touch reported before the 100 ms delay ends is only a
    /// selection, not a drag.
    /// </summary>
    protected virtual void imageCell_ImageCellTouched(object sender, EventArgs e)
    {
      KillDragStartTimer();
      this.SelectCell(sender);
    }

    /// <summary>
    /// Selects the cell, then prepares a half-transparent drag window holding the rendered image at
    /// the pointer. The drag begins only if the 100 ms timer ticks before a touch or Leave kills
    /// it. A cell whose image has no rendering can be selected but not dragged. CellIndex is
    /// global, so it indexes _cachedImages directly.
    /// </summary>
    private void imageCell_MouseIsDown(object sender, EventArgs e)
    {
      this.SelectCell(sender);
      ImageCellSimpleXL imgCell = sender as ImageCellSimpleXL;
      CachedImageInfo img = _cachedImages[imgCell.CellIndex] as CachedImageInfo;
      if (img.renderedImage == null)
      {
        return;
      }
      _dw = new DragWindow();
      this._dw.Opacity = 0.5;
      // The event arguments are read as MouseEventArgs: the cell location plus the press offset
      // inside the cell gives a client point, which is converted to screen coordinates.
      MouseEventArgs mouseEv = e as MouseEventArgs;
      this._dw.Location = PointToScreen(new Point(imgCell.Location.X + mouseEv.X, imgCell.Location.Y + mouseEv.Y));
      _dw.Image = img.renderedImage;
      this._dw.Width = img.renderedImage.Width;
      this._dw.Height = img.renderedImage.Height;

      _dragStartTimer = new System.Windows.Forms.Timer();
      _dragStartTimer.Interval = 100;
      _dragStartTimer.Tick += new EventHandler(_dragStartTimer_Tick);
      _dragStartTimer.Start();
    }

    private void imageCell_Leave(object sender, EventArgs e)
    {
      KillDragStartTimer();
    }

    /// <summary>
    /// One-shot: the timer is disposed first. The window then starts dragging with this form as
    /// target, and the paging arrows are shown according to the current page.
    /// </summary>
    private void _dragStartTimer_Tick(object sender, System.EventArgs e)
    {
      KillDragStartTimer();
      if (_dw != null)
      {
        _dw.Show();
        _dw.StartDragging(this);
        UpdatePagingButtons();
      }
    }
    /// <summary>
    /// Does nothing when no timer exists, so touch, leave and tick can each call it.
    /// </summary>
    private void KillDragStartTimer()
    {
      if (_dragStartTimer != null)
      {
        _dragStartTimer.Stop();
        _dragStartTimer.Tick -= new EventHandler(_dragStartTimer_Tick);
        _dragStartTimer.Dispose();
        _dragStartTimer = null;
      }
    }

    /// <summary>
    /// Quantity 1 serves as the selection mark. All cells are reset to 0 and only the touched one
    /// is set, so one cell at a time is marked. Senders that are not IBatchSelectionImageCell are
    /// ignored. Storing the index in _initialImage also makes a later DisplayThumbnails open on
    /// this cell's page.
    /// </summary>
    protected virtual void SelectCell(object sender)
    {
      IBatchSelectionImageCell selectedCell = sender as IBatchSelectionImageCell;
      if (selectedCell == null) return;

      for (int i = 0; i < _imageCells.Length; i++)
      {
        _imageCells[i].Quantity = 0;
      }

      _initialImage = selectedCell.CellIndex;
      _selectedCellIndex = selectedCell.CellIndex;
      selectedCell.Quantity = 1;
      UpdateActiveImage(selectedCell.CellIndex);

      UpdateMoveButtons();
    }


    protected virtual void HideControls()
    {
      HideCells();
      progressBar.Hide();
      preparingLabel.Hide();
      activeImageViewer.Hide();
      insertBar.Hide();
      trackBar.Hide();
      buttonPageLeft.Hide();
      buttonPageRight.Hide();
      previousArrow.Hide();
      nextArrow.Hide();
    }

    /// <summary>
    /// Resetting Quantity clears every selection mark; ShowPage re-marks the selected cell after
    /// calling this.
    /// </summary>
    protected virtual void HideCells()
    {
      for (int i = 0; i < _imageCells.Length; i++)
      {
        _imageCells[i].Quantity = 0;
        _imageCells[i].Hide();
      }
    }

    /// <summary>
    /// When the controller already holds cached images, the page is shown at once. Otherwise the
    /// progress bar maximum is set to the selected total, since ThumbnailReady steps it once per
    /// image. The thumbnail requests are then made from a 200 ms timer tick rather than here.
    /// </summary>
    protected virtual void BeginPreparingThumbnails()
    {
      if (_cachedImages.Count > 0)
      {
        DisplayThumbnails();
        return;
      }

      _preparingThumbnails = true;
      progressBar.Value = 0;
      this.progressBar.Maximum = _totalSelectedImages;
      progressBar.Show();
      Velneto.RetailPlatform.Gui.WinForm.GuiUtils.SetProgressBarColors(progressBar, Velneto.RetailPlatform.Media.MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White), Velneto.RetailPlatform.Media.MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));
      preparingLabel.Show();
      ThumbnailRenderTimer.Start();
    }

    /// <summary>
    /// index is a global index into _cachedImages, not a cell position.
    /// </summary>
    protected virtual void UpdateActiveImage(int index)
    {
      CachedImageInfo imgInfo = _cachedImages[index] as CachedImageInfo;
      activeImageViewer.PreRenderedImageSource = imgInfo.renderedImage;
      activeImageViewer.Show();
    }

    /// <summary>
    /// Returns true only for the second button, Continue; Cancel or any other button index gives
    /// false.
    /// </summary>
    protected bool ShowDiscardChangesWarning()
    {
      Velneto.RetailPlatform.Gui.WPF.KioskMessageWindowXL messageWindow = new Velneto.RetailPlatform.Gui.WPF.KioskMessageWindowXL();
      messageWindow.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
      messageWindow.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
      messageWindow.AutoDismissButtonIndex = 0;
      messageWindow.AutoDismissSeconds = 0;
      messageWindow.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
      messageWindow.BackgroundDatabaseKey = "Dialog.Background.Alert";

      messageWindow.ShowDialog();
      return (messageWindow.ButtonPressed == 1);
    }

    /// <summary>
    /// Passed to the controller as ThumbnailSize on activation; derived forms can override it, as
    /// they can ImageCellCount.
    /// </summary>
    protected virtual int MaximumImageDimension
    {
      get { return 105; }
    }

    protected virtual int ImageCellCount
    {
      get { return NumThumbnails; }
    }

    /// <summary>
    /// Writes the controller's total only when the total-pictures field is visible.
    /// </summary>
    protected void UpdateOrderTotals()
    {
      if (orderFields.TotalPicturesVisible == true)
      {
        orderFields.TotalPictures = MyController.TotalSelectedImages.ToString();
      }
    }

    private void ShowInProgressDialog()
    {
      Velneto.RetailPlatform.Gui.WPF.KioskMessageWindowXL messageWindow = new Velneto.RetailPlatform.Gui.WPF.KioskMessageWindowXL();
      messageWindow.BackgroundDatabaseKey = "Dialog.Background.Alert";
      messageWindow.MessageDatabaseKey = "FormSelectMusic.OperationMustComplete";
      messageWindow.ButtonDatabaseKeys = "Dialog.Button.OK";
      messageWindow.LabelDatabaseKeys = "Common.OK";
      messageWindow.ShowDialog();
    }

    /// <summary>
    /// Marks the form inactive so late ThumbnailReady calls are dropped, and clears please-wait on
    /// every cell of the page.
    /// </summary>
    private void MyController_LeavingForm(object sender, EventArgs e)
    {
      _formActive = false;
      for (int i = 0; i < ImageCellCount; i++)
      {
        _imageCells[i].PleaseWaitVisible = false;
      }
    }

    /// <summary>
    /// Zero-based index of the last page, found by rounding the image count up to whole pages. With
    /// 29 images, 29 / 28 = 1, plus 1 for the remainder, so LastPage is 1. Exactly 28 images give
    /// 0, and no images give -1.
    /// </summary>
    private int LastPage
    {
      get
      {
        int numImages = MyController.TotalSelectedImages;
        int page = numImages / ImageCellCount;
        if (numImages > (page * ImageCellCount))
        {
          page++;
        }
        return page - 1;
      }
    }

    /// <summary>
    /// Shows the please-wait mark only on the first cell that still lacks a picture.
    /// </summary>
    private void PleaseWaitNextCell()
    {
      for (int i = 0; i < ImageCellCount; i++)
      {
        IBatchSelectionImageCell imageCell = _imageCells[i];
        if (!imageCell.PictureVisible)
        {
          imageCell.PleaseWaitVisible = true;
          break;
        }
      }
    }

    /// <summary>
    /// Resetting _page defeats the same-page check in ShowPage, so the page is redrawn after a
    /// reorder or on first display.
    /// </summary>
    private void ForceShowPage(int page)
    {
      _page = -1;
      ShowPage(page);
    }

    /// <summary>
    /// Redraws the cells for one page; page 1 starts at global index 28. Cells past the end of
    /// _cachedImages stay hidden by HideCells, so a last page of 3 images shows three cells. The
    /// trackbar spans 0 to LastPage and is enabled only when there is more than one page.
    /// </summary>
    private void ShowPage(int page)
    {
      if (_page == page)
      {
        return;
      }

      HideCells();
      _page = page;
      _initialImage = _page * ImageCellCount;

      bool multiplePages = LastPage != 0;

      // Page buttons are disabled at the ends, although their click handlers also wrap around.
      buttonPageRight.Enabled = (_page < LastPage);
      buttonPageLeft.Enabled = (_page > 0);
      if (multiplePages)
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

      // Set the ImageCell's with whatever thumbnail images we have available now, and handle the
      //  movie images
      for (int i = 0, index = _initialImage; (i < ImageCellCount) && (index < _cachedImages.Count); i++, index++)
      {
        IBatchSelectionImageCell imageCell = _imageCells[i];
        imageCell.PleaseWaitVisible = false;
        imageCell.Selectable = true;
        imageCell.ToggleMode = true;
        CachedImageInfo imgInfo = _cachedImages[index] as CachedImageInfo;
        imageCell.Picture = imgInfo.renderedImage;
        imageCell.CellIndex = index;
        // HideCells cleared every mark, so the selection mark is restored here when it falls on
        // this page.
        if (imageCell.CellIndex == _selectedCellIndex)
        {
          imageCell.Quantity = 1;
        }

          imageCell.Expanded = false;
          // Image IDs shown to the user are 1-based: global index 0 is labelled 1.
          int num = index + 1;
          imageCell.ImageID = num.ToString();
          imageCell.WarningVisible = false;
          imageCell.QuantityControlsVisible = false;
          imageCell.EditsButtonVisible = false;
          imageCell.Visible = true;
        
      }
    }

    /// <summary>
    /// Acts only when the slot differs from selected + 1 and lies between 0 and the total count.
    /// Moving forward inserts first, so the old entry is still at _selectedCellIndex to remove, and
    /// the slot then drops by one. For example, with selected 3 and slot 10 the copy lands at 10,
    /// removing 3 shifts it to 9, and _moveToIndex becomes 9. Moving back removes first: with
    /// selected 10 and slot 3 the entry ends at 3. The controller is told the old and new index,
    /// and the selection follows the image to its redrawn page.
    /// </summary>
    private void MoveImage()
    {
      if ((_selectedCellIndex != (_moveToIndex - 1)) && (_moveToIndex >= 0) && (_moveToIndex <= _totalSelectedImages))
      {
        CachedImageInfo tempImageInfo = _cachedImages[_selectedCellIndex] as CachedImageInfo;
        if (_moveToIndex > _selectedCellIndex)
        {
          _cachedImages.Insert(_moveToIndex, tempImageInfo);
          _cachedImages.RemoveAt(_selectedCellIndex);

          _moveToIndex--;
        }
        else
        {
          _cachedImages.RemoveAt(_selectedCellIndex);
          _cachedImages.Insert(_moveToIndex, tempImageInfo);
        }
        MyController.RelocateMovieImage(_selectedCellIndex, _moveToIndex);
        _selectedCellIndex = _moveToIndex;

        int destinationPageNumber = _selectedCellIndex / NumThumbnails;
        ForceShowPage(destinationPageNumber);
        UpdateMoveButtons();
      }
    }

    /// <summary>
    /// Called when a drag starts and after each hover page turn; WasLetGo hides both arrows again.
    /// </summary>
    private void UpdatePagingButtons()
    {
      previousArrow.Visible = (_page > 0);
      nextArrow.Visible = (_page < LastPage);
    }

    /// <summary>
    /// Enables each direction only if the resulting index exists. Up needs a row above (index 7 or
    /// more), right needs a later image, and left needs an earlier one. Down needs an image seven
    /// places on: with 30 images the index must be 22 or less.
    /// </summary>
    private void UpdateMoveButtons()
    {
      if (_selectedCellIndex == -1)
      {
        moveUp.Enabled = false;
        moveRight.Enabled = false;
        moveDown.Enabled = false;
        moveLeft.Enabled = false;
        return;
      }

      moveUp.Enabled = (_selectedCellIndex >= NumThumbnails / 4);
      moveRight.Enabled = (_selectedCellIndex < (_cachedImages.Count - 1));
      moveDown.Enabled = (_selectedCellIndex <= (_cachedImages.Count - (NumThumbnails / 4 + 1)));
      moveLeft.Enabled = (_selectedCellIndex > 0);
    }

    /// <summary>
    /// Opens on the page of _initialImage. The trackbar and page buttons appear only when there are
    /// more than 28 images.
    /// </summary>
    private void DisplayThumbnails()
    {
      progressBar.Hide();
      preparingLabel.Hide();
      int startPage = _initialImage / NumThumbnails;
      ForceShowPage(startPage);
      if (_totalSelectedImages > NumThumbnails)
      {
        trackBar.Show();
        buttonPageLeft.Show();
        buttonPageRight.Show();
      }
      PlayAudio();
    }

    /// <summary>
    /// Called by the controller, possibly on another thread, so it re-enters itself on the UI
    /// thread through Invoke. Each result is appended in arrival order, with its index stored in
    /// the CachedImageInfo. When the list reaches the selected total, the controller is told, the
    /// first page is drawn and the Done action is unblocked.
    /// </summary>
    private void MyController_ThumbnailReady(int index, Image img)
    {
      if (!_formActive) return;

      if (InvokeRequired)
      {
        Invoke(new ThumbNailReadyHandler(MyController_ThumbnailReady), new object[] { index, img });
      }
      else
      {
        _cachedImages.Add(new CachedImageInfo(index, img));

        progressBar.PerformStep();
        if (_cachedImages.Count == _totalSelectedImages)
        {
          MyController.AllThumbnailsReady();
          DisplayThumbnails();
          _preparingThumbnails = false;
        }
      }
    }

    /// <summary>
    /// Wraps from the first page to the last.
    /// </summary>
    private void buttonPageLeft_Click(object sender, EventArgs e)
    {
      int page;
      if (_page == 0)
      {
        page = LastPage;
      }
      else
      {
        page = _page - 1;
      }
      ShowPage(page);
    }

    /// <summary>
    /// Wraps from the last page to the first.
    /// </summary>
    private void buttonPageRight_Click(object sender, EventArgs e)
    {
      int page;
      if (_page == LastPage)
      {
        page = 0;
      }
      else
      {
        page = _page + 1;
      }
      ShowPage(page);
    }

    private void trackBar_Click(object sender, EventArgs e)
    {
      trackBar.KnobLocked = false;
    }

    /// <summary>
    /// The trackbar value is the page number, from 0 to LastPage, as set in ShowPage.
    /// </summary>
    private void trackBar_ValueModified(object sender, EventArgs e)
    {
      ShowPage(trackBar.Value);
    }

    /// <summary>
    /// Builds the label from the trackbar's current value, not from the position argument. It shows
    /// the IDs of the first and last image on that page, and the last page ends at
    /// NumberOfThumbnails - 1. A page that holds one image shows a single ID. The format string is
    /// read once and then reused.
    /// </summary>
    private string trackBar_PositionTextNeeded(object sender, int position)
    {
      int page = trackBar.Value;
      string page1 = MyController.GetThumbnailID(page * ImageCellCount);
      string page2;
      if (page < LastPage)
      {
        page2 = MyController.GetThumbnailID(page * ImageCellCount + ImageCellCount - 1);
      }
      else
      {
        page2 = MyController.GetThumbnailID(MyController.NumberOfThumbnails - 1);
      }
      if (page2.Equals(page1))
      {
        return page2;
      }
      if (_positionText == null)
      {
        _positionText = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");
      }
      return String.Format(_positionText, page1, page2);
    }

    /// <summary>
    /// One-shot: the timer is disposed first so it cannot fire again. Every thumbnail is then
    /// requested, and the results arrive through ThumbnailReady.
    /// </summary>
    private void _thumbnailRenderTimer_Tick(object sender, EventArgs e)
    {
      ThumbnailRenderTimer = null;
      Cursor.Current = Cursors.WaitCursor;
      for (int i = 0; i < _totalSelectedImages; i++)
      {
        MyController.NeedThumbnailImage(i, _thumbnailSize);
      }
      Cursor.Current = Cursors.Default;
    }

    /// <summary>
    /// Turns one page while the pointer hovers over an arrow during a drag, in the direction
    /// Position set in _pagingForward, wrapping at both ends. The arrows are then updated for the
    /// new page.
    /// </summary>
    private void _pagingTimer_Tick(object sender, System.EventArgs e)
    {
      PagingTimer = null;
      Cursor.Current = Cursors.WaitCursor;
      if (_pagingForward)
      {
        int nextPage;
        if (_page == LastPage)
        {
          nextPage = 0;
        }
        else
        {
          nextPage = _page + 1;
        }

        ShowPage(nextPage);
      }
      else
      {
        int previousPage;
        if (_page == 0)
        {
          previousPage = LastPage;
        }
        else
        {
          previousPage = _page - 1;
        }

        ShowPage(previousPage);
      }
      UpdatePagingButtons();
      Cursor.Current = Cursors.Default;
    }

    /// <summary>
    /// A slot 28 / 5 + 2 = 7 places back lands the image one row up, at selected - 7.
    /// </summary>
    private void moveUp_Click(object sender, EventArgs e)
    {
      _moveToIndex = _selectedCellIndex - (NumThumbnails / 5 + 2);
      MoveImage();
    }

    /// <summary>
    /// Slot selected + 2 is one past the next image; MoveImage subtracts one after the insert, so
    /// the image ends at selected + 1.
    /// </summary>
    private void moveRight_Click(object sender, EventArgs e)
    {
      _moveToIndex = _selectedCellIndex + 2;
      MoveImage();
    }

    /// <summary>
    /// Slot selected + 8 ends at selected + 7 after MoveImage's forward adjustment, which is one
    /// row down.
    /// </summary>
    private void moveDown_Click(object sender, EventArgs e)
    {
      _moveToIndex = _selectedCellIndex + (NumThumbnails / 4 + 1);
      MoveImage();
    }

    /// <summary>
    /// A backward slot needs no adjustment, so the image ends at selected - 1.
    /// </summary>
    private void moveLeft_Click(object sender, EventArgs e)
    {
      _moveToIndex = _selectedCellIndex - 1;
      MoveImage();
    }

    #region IDragWindowTarget Members

    /// <summary>
    /// Receives the drag pointer in screen coordinates. Over a visible arrow it starts the paging
    /// timer in that direction, unless it is already running, and returns. Anywhere else the timer
    /// is disposed, so leaving an arrow cancels a pending page turn. Over a visible cell, the left
    /// half sets the slot before that image and the right half the slot after it, and the insert
    /// bar moves to the matching boundary. Over no cell, the last slot and bar position are kept.
    /// </summary>
    public Point Position
    {
      set
      {
        Point newCoord = PointToClient(value);

        if (nextArrow.Visible)
        {
          if (nextArrow.Bounds.Contains(newCoord))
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
          if (previousArrow.Bounds.Contains(newCoord))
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


        for (int i = 0; i < _imageCells.Length; i++)
        {
          if (_imageCells[i].Visible)
          {
            if (_imageCells[i].Bounds.Contains(newCoord))
            {
              // For example, the first column starts at 112 and is 180 wide, so any X up to 202
              // inserts before that cell.
              if (newCoord.X <= (_imageCells[i].Bounds.X + _imageCells[i].Bounds.Width / 2))
              {
                // insert to left of image
                _moveToIndex = _imageCells[i].CellIndex;
                insertBar.Location = _insertBarPositions[i].leftSide;
              }
              else
              {
                // insert to right of image
                _moveToIndex = _imageCells[i].CellIndex + 1;
                insertBar.Location = _insertBarPositions[i].rightSide;
              }

              insertBar.Show();
            }
          }
        }
      }
    }

    /// <summary>
    /// Hover paging, the arrows and the insert bar are cleared first. The drop then performs the
    /// move to the last slot set by Position and disposes the drag window.
    /// </summary>
    public void WasLetGo(DragWindow dw)
    {
      PagingTimer = null;
      nextArrow.Hide();
      previousArrow.Hide();
      insertBar.Hide();
      MoveImage();
      if (_dw != null)
      {
        _dw.Dispose();
        _dw = null;
      }
    }

    #endregion

    /// <summary>
    /// Created lazily on first get. Assigning null stops, unhooks and disposes the timer, and any
    /// non-null assignment is ignored. The next get after that creates a fresh timer.
    /// </summary>
    private System.Windows.Forms.Timer ThumbnailRenderTimer
    {
      get
      {
        lock (this)
        {
          if (_thumbnailRenderTimer == null)
          {
            _thumbnailRenderTimer = new System.Windows.Forms.Timer();
            _thumbnailRenderTimer.Interval = 200;
            _thumbnailRenderTimer.Tick += new System.EventHandler(_thumbnailRenderTimer_Tick);
          }
          return _thumbnailRenderTimer;
        }
      }
      set
      {
        lock (this)
        {
          if (value == null && _thumbnailRenderTimer != null)
          {
            _thumbnailRenderTimer.Stop();
            _thumbnailRenderTimer.Tick -= new System.EventHandler(_thumbnailRenderTimer_Tick);
            _thumbnailRenderTimer.Dispose();
            _thumbnailRenderTimer = null;
          }
        }
      }
    }
    /// <summary>
    /// Same lazy pattern as ThumbnailRenderTimer, with a 1500 ms delay before each hover page turn.
    /// </summary>
    private System.Windows.Forms.Timer PagingTimer
    {
      get
      {
        lock (this)
        {
          if (_pagingTimer == null)
          {
            _pagingTimer = new System.Windows.Forms.Timer();
            _pagingTimer.Interval = 1500;
            _pagingTimer.Tick += new System.EventHandler(_pagingTimer_Tick);
          }
          return _pagingTimer;
        }
      }
      set
      {
        lock (this)
        {
          if (value == null && _pagingTimer != null)
          {
            _pagingTimer.Stop();
            _pagingTimer.Tick -= new System.EventHandler(_pagingTimer_Tick);
            _pagingTimer.Dispose();
            _pagingTimer = null;
          }
        }
      }
    }
    /// <summary>
    /// Returned by MyController in debug mode when no Controller is set. It reports zero images and
    /// an empty cached list, and this code never raises its events.
    /// </summary>
    public class DummyController : Microsoft.ApplicationBlocks.UIProcess.KioskFormController, FormArrangeDVDImages.IController
    {
      public DummyController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
        : base(navigator)
      {
      }

      public void EnteringForm() { }
      public void AllThumbnailsReady() { }
      public Microsoft.ApplicationBlocks.UIProcess.ViewChange ShouldShowForm() { return Microsoft.ApplicationBlocks.UIProcess.ViewChange.None; }
      public string DefaultProductID
      {
        get { return "floppy"; }
      }
      public void NeedThumbnailImage(int index, int maxDimension) { }
      public void RelocateMovieImage(int oldIndex, int newIndex) { }
      public string GetThumbnailID(int index) { return null; }
      public void HandleAction(int index) { }
      public int InitialDisplayImageIndex
      {
        get { return 0; }
      }
      public event ThumbNailReadyHandler ThumbnailReady;
      public event System.EventHandler LeavingForm;
      public int MaximumPrintCount
      {
        get { return 0; }
      }
      public int NumberOfThumbnails
      {
        get { return 0; }
      }
      public void PageChanged(int newPageNumber) { }
      public int PageSize
      {
        set { }
      }
      public int PrintsOrdered
      {
        get { return 0; }
      }
      public void RefreshCartTotals() { }
      public int ThumbnailSize
      {
        get { return 0; }
        set { }
      }
      public int TotalSelectedImages
      {
        get { return 0; }
      }
      public System.Collections.ArrayList CachedImageList
      {
        get { return new System.Collections.ArrayList(); }
      }
    }

    /// <summary>
    /// Uses the lazily created DummyController only when Controller is null and DebugMode is on.
    /// Otherwise the as-cast yields null when Controller does not implement the interface.
    /// </summary>
    private FormArrangeDVDImages.IController MyController
    {
      get
      {
        if ((Controller == null) && (DebugMode))
        {
          if (_dummy == null)
            _dummy = new DummyController(null);
          return _dummy;
        }
        else
          return Controller as FormArrangeDVDImages.IController;
      }
    }
  }
}
