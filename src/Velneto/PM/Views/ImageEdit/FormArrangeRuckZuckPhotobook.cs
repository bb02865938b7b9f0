/*
 * Shows a photo book's pages as thumbnails in a 4×4 grid, 16 cells per screen page. The user can
 * select a page, move it with arrow buttons or by dragging, add, remove, rotate or edit it, and
 * leaf through pages with buttons, a track bar or a drag held over the side arrows. On activation
 * the form reads the page count and cached thumbnail list from the controller, typed as the nested
 * IController. If that list is empty, a one-shot timer requests every thumbnail and ThumbnailReady
 * events fill it. After edits the form re-reads CachedImageList and redraws through
 * DisplayThumbnails and ShowPage; moves change the local list and call RelocatePage.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.GUIComponents;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Preview;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// This form lets the user arrange the pages of a photo book.
    /// </summary>
    public class FormArrangeRuckZuckPhotobook : KpkFormBase, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings, IDragWindowTarget, IEditPicturePanel, IMorePicturesPanel
    {
        #region Fields
        /// <summary>
        /// Cells per screen page, also sent to the controller as PageSize and used in all page
        /// arithmetic. Page 0 holds the back cover plus entries 0–14, and page p ≥ 1 holds entries
        /// p*16-1 through p*16+14.
        /// </summary>
        const int NUMTHUMBNAILS = 16;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private Container components = null;
        private LoggingHelper _logger;
        /// <summary>
        /// Kept hidden; only its bounds are used, as the drop area in
        /// AddNewPictureToPageLargePreview and as previewerBounds.
        /// </summary>
        private ImageBox platform;
        private ImageCellSimple2x3 imageCell1;
        private ImageCellSimple2x3 imageCell2;
        private ImageCellSimple2x3 imageCell3;
        private ImageCellSimple2x3 imageCell4;
        private ImageCellSimple2x3 imageCell5;
        private ImageCellSimple2x3 imageCell6;
        private ImageCellSimple2x3 imageCell7;
        private ImageCellSimple2x3 imageCell8;
        private ImageCellSimple2x3 imageCell9;
        private ImageCellSimple2x3 imageCell10;
        private ImageCellSimple2x3 imageCell11;
        private ImageCellSimple2x3 imageCell12;
        private ImageCellSimple2x3 imageCell13;
        private ImageCellSimple2x3 imageCell14;
        private ImageCellSimple2x3 imageCell15;
        private ImageCellSimple2x3 imageCell16;
        private ImageButton buttonPageLeft;
        private ImageButton buttonPageRight;
        private KioskTrackBar trackBar;
        private ImageButton moveUp;
        private ImageButton moveRight;
        private ImageButton moveDown;
        private ImageButton moveLeft;
        private TransparentLabel preparingLabel;
        private ImageBox previousArrow;
        private ImageBox nextArrow;
        private ImageBox insertBar;
        /// <summary>
        /// Shows the page total and, when pricing is enabled, the order total; filled by
        /// UpdateOrderTotals.
        /// </summary>
        protected OrderInformationFields orderFields;
        private TransparentLabel editPictureLbl;
        private ImageButton editPictureBtn;
        private TransparentLabel addPageLbl;
        private ImageButton addPageBtn;
        private TransparentLabel removePageLbl;
        private ImageButton removePageBtn;
        private TransparentLabel rotatePictureLbl;
        private ImageButton rotatePictureBtn;
        private ImageBox longButtonPlatform;

        private Timer _thumbnailRenderTimer = null;
        /// <summary>
        /// Created on first read with a 200 ms interval. Assigning null stops, unhooks and disposes
        /// it, and any non-null assignment is ignored. Its tick handler nulls it first, so each
        /// Start yields a single tick.
        /// </summary>
        private Timer ThumbnailRenderTimer
        {
            get
            {
                lock(this)
                {
                    if (_thumbnailRenderTimer == null)
                    {
                        _thumbnailRenderTimer = new Timer();
                        _thumbnailRenderTimer.Interval = 200;
                        _thumbnailRenderTimer.Tick += new EventHandler(_thumbnailRenderTimer_Tick);
                    }
                    return _thumbnailRenderTimer;
                }
            }
            set
            {
                lock(this)
                {
                    if (value == null && _thumbnailRenderTimer != null)
                    {
                        _thumbnailRenderTimer.Stop();
                        _thumbnailRenderTimer.Tick -= new EventHandler(_thumbnailRenderTimer_Tick);
                        _thumbnailRenderTimer.Dispose();
                        _thumbnailRenderTimer = null;
                    }
                }
            }
        }

        /// <summary>
        /// Set by KioskViewActivated and cleared on removal or LeavingForm. While false, late
        /// ThumbnailReady events, Previous and media-removal retries are ignored.
        /// </summary>
        protected bool _formActive = false;
        private string _origAudioKey = "";

        /// <summary>
        /// Panels opened by this form; DisposeEditPanels closes both and clears these references.
        /// </summary>
        private FormMorePicturesPanel _morePicturesPanel;
        private FormEditPicturePanel _editPanel;

        protected bool _pagingForward = false;
        private Timer _pagingTimer = null;
        /// <summary>
        /// Uses the same create-on-read, dispose-on-null pattern as ThumbnailRenderTimer, with a
        /// 1.5 s interval. Because each tick disposes it, a later read gives a new, stopped timer.
        /// This lets the Position setter start paging again while a drag still hovers over an
        /// arrow.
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
        /// True from the start of thumbnail rendering until every requested thumbnail has arrived;
        /// HandleAction refuses Done while it is set.
        /// </summary>
        protected bool _preparingThumbnails = false;
        /// <summary>
        /// Index into _cachedImages of the first entry on the shown page. When nothing is selected,
        /// DisplayThumbnails turns it into the page to show.
        /// </summary>
        protected int _initialImage = 0;
        /// <summary>
        /// -1 means no page is shown yet, so the first ShowPage call always draws; ForceShowPage
        /// resets it to force a redraw of the same page.
        /// </summary>
        private int _page = -1;
        /// <summary>
        /// Entry count reported by the controller; thumbnail loading is complete when _cachedImages
        /// reaches this count.
        /// </summary>
        protected int _totalThumbnails = 0;
        protected int _thumbnailSize;

        /// <summary>
        /// Page thumbnails as CachedImageInfo entries in book order. List position is the page
        /// index used by cells, selection and controller calls. Replaced with the controller's
        /// CachedImageList after every controller-side change.
        /// </summary>
        protected ArrayList _cachedImages;
        /// <summary>
        /// Image shown in the non-selectable first cell of page 0.
        /// </summary>
        private System.Drawing.Image _backCover;

        /// <summary>
        /// Format text for the track bar label, loaded once on first need.
        /// </summary>
        private string _positionText;

        private ProgressBar progressBar;

        /// <summary>
        /// Index into _cachedImages, not into _imageCells, of the selected page; -1 means none.
        /// SelectCell only accepts indexes of 1 or more.
        /// </summary>
        private int _selectedCellIndex = -1;
        /// <summary>
        /// Insertion point for MoveImage, counted before the selected entry is removed. 0 means no
        /// target, and MoveImage resets it to 0 after every call.
        /// </summary>
        private int _moveToIndex = 0;

        /// <summary>
        /// The 16 designer cells in grid order, row by row, so array index = row*4 + column.
        /// </summary>
        private ImageCellSimple2x3[] _imageCells;
        /// <summary>
        /// Per cell, where the insert bar goes for a drop on its left or right half.
        /// </summary>
        private DropIndicatorPosition[] _insertBarPositions;
        /// <summary>
        /// Semi-transparent copy of a thumbnail that follows the pointer during a drag; created on
        /// mouse-down and disposed on release.
        /// </summary>
        private DragWindow _dw;

        /// <summary>
        /// Delays the start of a drag by 100 ms so that a tap can cancel it.
        /// </summary>
        private Timer _dragStartTimer;
        #endregion
        #region Initialization
        /// <summary>
        /// Constructor for use by inheritors
        /// </summary>
        public FormArrangeRuckZuckPhotobook(ViewSettings viewSettings) : base(viewSettings)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            _logger = new LoggingHelper("FormArrangeRuckZuckPhotobook");

            _imageCells = new ImageCellSimple2x3[]{imageCell1,
													 imageCell2,
													 imageCell3,
													 imageCell4,
													 imageCell5,
													 imageCell6,
                                                     imageCell7,
                                                     imageCell8,
                                                     imageCell9,
                                                     imageCell10,
                                                     imageCell11,
                                                     imageCell12,
                                                     imageCell13,
                                                     imageCell14,
                                                     imageCell15,
                                                     imageCell16
												 };


            // Thumbnail edge length requested from the controller, taken from the cells' own
            // maximum image size.
            _thumbnailSize = imageCell1.MaxImageSize;

            // Twenty insert bar points in four rows of five. Each row's points are the left edge
            // of column 1, the three gaps between columns and the right edge of column 4, so
            // neighbouring cells share a point.
            Point[] _insertBarPositionsRaw = new Point[]{new Point(2,110),//first column
															  new Point(177,110),//second column
															  new Point(349,110),//third column
															  new Point(521,110),//fourth column
															  new Point(696,110),//fifth column
															  new Point(2,257),//first column
															  new Point(177,257),//second column
															  new Point(349,257),//third column
															  new Point(521,257),//fourth column
															  new Point(696,257),
                                                              new Point(2,404),//first column
															  new Point(177,404),//second column
															  new Point(349,404),//third column
															  new Point(521,404),//fourth column
															  new Point(696,404),//fifth column
															  new Point(2,551),//first column
															  new Point(177,551),//second column
															  new Point(349,551),//third column
															  new Point(521,551),//fourth column
															  new Point(696,551)//fifth column
														  };

            _insertBarPositions = new DropIndicatorPosition[_imageCells.Length];

            // Gives cell i the pair (raw[j], raw[j+1]) and advances j; at the start of each new
            // row j skips the previous row's fifth point. Trace: cells 0–3 get pairs 0/1 to 3/4.
            // At i = 4, j goes from 4 to 5, so cell 4 gets 5/6, and cell 15 ends with 18/19, the
            // last raw point.
            for (int i = 0, j = 0; i < _imageCells.Length; i++)
            {
                if (i > 0 && (i % 4) == 0)
                    j = j + 1;

                // The prefix ++j makes this cell's right side the left side of the next cell in
                // the same row.
                _insertBarPositions[i] = new DropIndicatorPosition(_insertBarPositionsRaw[j],
                                                                    _insertBarPositionsRaw[++j]);
            }
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only designer-owned components are disposed here; the render and paging timers, the
            // drag window and the edit panels are released by their own code paths.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion



        #region Windows Form Designer generated code
        /// <summary>
        /// Lays out the 16 cells as a 4×4 grid at x 18, 185, 361/362 and 529 and y 105, 252, 399
        /// and 546. Every cell's touch, mouse-down and leave events go to the same three handlers.
        /// The page buttons and track bar sit below the grid, and the move and edit buttons sit on
        /// the right-hand platform.
        /// </summary>
        private void InitializeComponent()
        {
            this.platform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageCell1 = new Velneto.PM.GUIComponents.ImageCellSimple2x3();
            this.imageCell2 = new Velneto.PM.GUIComponents.ImageCellSimple2x3();
            this.imageCell3 = new Velneto.PM.GUIComponents.ImageCellSimple2x3();
            this.imageCell4 = new Velneto.PM.GUIComponents.ImageCellSimple2x3();
            this.imageCell5 = new Velneto.PM.GUIComponents.ImageCellSimple2x3();
            this.imageCell10 = new Velneto.PM.GUIComponents.ImageCellSimple2x3();
            this.imageCell9 = new Velneto.PM.GUIComponents.ImageCellSimple2x3();
            this.imageCell8 = new Velneto.PM.GUIComponents.ImageCellSimple2x3();
            this.imageCell7 = new Velneto.PM.GUIComponents.ImageCellSimple2x3();
            this.imageCell6 = new Velneto.PM.GUIComponents.ImageCellSimple2x3();
            this.imageCell15 = new Velneto.PM.GUIComponents.ImageCellSimple2x3();
            this.imageCell14 = new Velneto.PM.GUIComponents.ImageCellSimple2x3();
            this.imageCell13 = new Velneto.PM.GUIComponents.ImageCellSimple2x3();
            this.imageCell12 = new Velneto.PM.GUIComponents.ImageCellSimple2x3();
            this.imageCell11 = new Velneto.PM.GUIComponents.ImageCellSimple2x3();
            this.imageCell16 = new Velneto.PM.GUIComponents.ImageCellSimple2x3();
            this.trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar();
            this.buttonPageLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPageRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFields();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.preparingLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previousArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.nextArrow = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.insertBar = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.editPictureLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.editPictureBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.addPageLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.addPageBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.removePageLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.removePageBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.rotatePictureLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.rotatePictureBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.longButtonPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // platform
            // 
            this.platform.DatabaseKey = null;
            this.platform.Location = new System.Drawing.Point(0, 79);
            this.platform.Name = "platform";
            this.platform.Size = new System.Drawing.Size(696, 612);
            this.platform.Visible = false;
            // 
            // imageCell1
            // 
            this.imageCell1.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell1.EditsButtonLabelDatabaseKey = null;
            this.imageCell1.LocalizedCoordsLanguage = "";
            this.imageCell1.Location = new System.Drawing.Point(18, 105);
            this.imageCell1.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell1.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell1.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell1.Size = new System.Drawing.Size(167, 136);
            this.imageCell1.TabIndex = 8;
            this.imageCell1.Title = "";
            this.imageCell1.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
            this.imageCell1.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            this.imageCell1.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            this.imageCell1.Leave += new EventHandler(imageCell_Leave);
            // 
            // imageCell2
            // 
            this.imageCell2.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell2.EditsButtonLabelDatabaseKey = null;
            this.imageCell2.LocalizedCoordsLanguage = "";
            this.imageCell2.Location = new System.Drawing.Point(185, 105);
            this.imageCell2.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell2.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell2.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell2.Size = new System.Drawing.Size(167, 136);
            this.imageCell2.TabIndex = 9;
            this.imageCell2.Title = "";
            this.imageCell2.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
            this.imageCell2.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            this.imageCell2.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            this.imageCell2.Leave += new EventHandler(imageCell_Leave);
            // 
            // imageCell3
            // 
            this.imageCell3.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell3.EditsButtonLabelDatabaseKey = null;
            this.imageCell3.LocalizedCoordsLanguage = "";
            this.imageCell3.Location = new System.Drawing.Point(361, 105);
            this.imageCell3.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell3.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell3.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell3.Size = new System.Drawing.Size(167, 136);
            this.imageCell3.TabIndex = 10;
            this.imageCell3.Title = "";
            this.imageCell3.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
            this.imageCell3.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            this.imageCell3.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            this.imageCell3.Leave += new EventHandler(imageCell_Leave);
            // 
            // imageCell4
            // 
            this.imageCell4.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell4.EditsButtonLabelDatabaseKey = null;
            this.imageCell4.LocalizedCoordsLanguage = "";
            this.imageCell4.Location = new System.Drawing.Point(529, 105);
            this.imageCell4.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell4.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell4.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell4.Size = new System.Drawing.Size(167, 136);
            this.imageCell4.TabIndex = 11;
            this.imageCell4.Title = "";
            this.imageCell4.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
            this.imageCell4.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            this.imageCell4.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            this.imageCell4.Leave += new EventHandler(imageCell_Leave);
            // 
            // imageCell5
            // 
            this.imageCell5.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell5.EditsButtonLabelDatabaseKey = null;
            this.imageCell5.LocalizedCoordsLanguage = "";
            this.imageCell5.Location = new System.Drawing.Point(18, 252);
            this.imageCell5.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell5.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell5.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell5.Size = new System.Drawing.Size(167, 136);
            this.imageCell5.TabIndex = 12;
            this.imageCell5.Title = "";
            this.imageCell5.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
            this.imageCell5.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            this.imageCell5.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            this.imageCell5.Leave += new EventHandler(imageCell_Leave);
            // 
            // imageCell10
            // 
            this.imageCell10.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell10.EditsButtonLabelDatabaseKey = null;
            this.imageCell10.LocalizedCoordsLanguage = "";
            this.imageCell10.Location = new System.Drawing.Point(185, 399);
            this.imageCell10.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell10.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell10.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell10.Size = new System.Drawing.Size(167, 136);
            this.imageCell10.TabIndex = 17;
            this.imageCell10.Title = "";
            this.imageCell10.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
            this.imageCell10.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            this.imageCell10.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            this.imageCell10.Leave += new EventHandler(imageCell_Leave);
            // 
            // imageCell9
            // 
            this.imageCell9.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell9.EditsButtonLabelDatabaseKey = null;
            this.imageCell9.LocalizedCoordsLanguage = "";
            this.imageCell9.Location = new System.Drawing.Point(18, 399);
            this.imageCell9.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell9.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell9.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell9.Size = new System.Drawing.Size(167, 136);
            this.imageCell9.TabIndex = 16;
            this.imageCell9.Title = "";
            this.imageCell9.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
            this.imageCell9.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            this.imageCell9.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            this.imageCell9.Leave += new EventHandler(imageCell_Leave);
            // 
            // imageCell8
            // 
            this.imageCell8.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell8.EditsButtonLabelDatabaseKey = null;
            this.imageCell8.LocalizedCoordsLanguage = "";
            this.imageCell8.Location = new System.Drawing.Point(529, 252);
            this.imageCell8.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell8.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell8.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell8.Size = new System.Drawing.Size(167, 136);
            this.imageCell8.TabIndex = 15;
            this.imageCell8.Title = "";
            this.imageCell8.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
            this.imageCell8.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            this.imageCell8.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            this.imageCell8.Leave += new EventHandler(imageCell_Leave);
            // 
            // imageCell7
            // 
            this.imageCell7.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell7.EditsButtonLabelDatabaseKey = null;
            this.imageCell7.LocalizedCoordsLanguage = "";
            this.imageCell7.Location = new System.Drawing.Point(362, 252);
            this.imageCell7.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell7.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell7.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell7.Size = new System.Drawing.Size(167, 136);
            this.imageCell7.TabIndex = 14;
            this.imageCell7.Title = "";
            this.imageCell7.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
            this.imageCell7.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            this.imageCell7.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            this.imageCell7.Leave += new EventHandler(imageCell_Leave);
            // 
            // imageCell6
            // 
            this.imageCell6.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell6.EditsButtonLabelDatabaseKey = null;
            this.imageCell6.LocalizedCoordsLanguage = "";
            this.imageCell6.Location = new System.Drawing.Point(185, 252);
            this.imageCell6.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell6.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell6.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell6.Size = new System.Drawing.Size(167, 136);
            this.imageCell6.TabIndex = 13;
            this.imageCell6.Title = "";
            this.imageCell6.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
            this.imageCell6.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            this.imageCell6.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            this.imageCell6.Leave += new EventHandler(imageCell_Leave);
            // 
            // imageCell15
            // 
            this.imageCell15.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell15.EditsButtonLabelDatabaseKey = null;
            this.imageCell15.LocalizedCoordsLanguage = "";
            this.imageCell15.Location = new System.Drawing.Point(362, 546);
            this.imageCell15.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell15.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell15.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell15.Size = new System.Drawing.Size(167, 136);
            this.imageCell15.TabIndex = 22;
            this.imageCell15.Title = "";
            this.imageCell15.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
            this.imageCell15.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            this.imageCell15.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            this.imageCell15.Leave += new EventHandler(imageCell_Leave);
            // 
            // imageCell14
            // 
            this.imageCell14.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell14.EditsButtonLabelDatabaseKey = null;
            this.imageCell14.LocalizedCoordsLanguage = "";
            this.imageCell14.Location = new System.Drawing.Point(185, 546);
            this.imageCell14.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell14.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell14.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell14.Size = new System.Drawing.Size(167, 136);
            this.imageCell14.TabIndex = 21;
            this.imageCell14.Title = "";
            this.imageCell14.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
            this.imageCell14.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            this.imageCell14.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            this.imageCell14.Leave += new EventHandler(imageCell_Leave);
            // 
            // imageCell13
            // 
            this.imageCell13.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell13.EditsButtonLabelDatabaseKey = null;
            this.imageCell13.LocalizedCoordsLanguage = "";
            this.imageCell13.Location = new System.Drawing.Point(18, 546);
            this.imageCell13.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell13.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell13.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell13.Size = new System.Drawing.Size(167, 136);
            this.imageCell13.TabIndex = 20;
            this.imageCell13.Title = "";
            this.imageCell13.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
            this.imageCell13.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            this.imageCell13.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            this.imageCell13.Leave += new EventHandler(imageCell_Leave);
            // 
            // imageCell12
            // 
            this.imageCell12.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell12.EditsButtonLabelDatabaseKey = null;
            this.imageCell12.LocalizedCoordsLanguage = "";
            this.imageCell12.Location = new System.Drawing.Point(529, 399);
            this.imageCell12.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell12.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell12.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell12.Size = new System.Drawing.Size(167, 136);
            this.imageCell12.TabIndex = 19;
            this.imageCell12.Title = "";
            this.imageCell12.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
            this.imageCell12.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            this.imageCell12.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            this.imageCell12.Leave += new EventHandler(imageCell_Leave);
            // 
            // imageCell11
            // 
            this.imageCell11.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell11.EditsButtonLabelDatabaseKey = null;
            this.imageCell11.LocalizedCoordsLanguage = "";
            this.imageCell11.Location = new System.Drawing.Point(362, 399);
            this.imageCell11.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell11.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell11.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell11.Size = new System.Drawing.Size(167, 136);
            this.imageCell11.TabIndex = 18;
            this.imageCell11.Title = "";
            this.imageCell11.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
            this.imageCell11.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            this.imageCell11.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            this.imageCell11.Leave += new EventHandler(imageCell_Leave);
            // 
            // imageCell16
            // 
            this.imageCell16.EditsButtonDatabaseKey = "TN20ImageCell.EditsEnlargements";
            this.imageCell16.EditsButtonLabelDatabaseKey = null;
            this.imageCell16.LocalizedCoordsLanguage = "";
            this.imageCell16.Location = new System.Drawing.Point(529, 546);
            this.imageCell16.RegularBackgroundDatabaseKey = "ImageCellSimple2x3.Background";
            this.imageCell16.SelectionIconNotSelectedDatabaseKey = "ImageCellSimple2x3.Unselected";
            this.imageCell16.SelectionIconSelectedDatabaseKey = "ImageCellSimple2x3.Selected";
            this.imageCell16.Size = new System.Drawing.Size(167, 136);
            this.imageCell16.TabIndex = 23;
            this.imageCell16.Title = "";
            this.imageCell16.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";
            this.imageCell16.ImageCellTouched += new EventHandler(imageCell_ImageCellTouched);
            this.imageCell16.MouseIsDown += new EventHandler(imageCell_MouseIsDown);
            this.imageCell16.Leave += new EventHandler(imageCell_Leave);
            // 
            // trackBar
            // 
            this.trackBar.BarKey = "FormBatchSelectTN.TrackbarBackground";
            this.trackBar.DrawBarToWidth = true;
            this.trackBar.KnobKey = "FormBatchSelectTN.TrackbarKnob";
            this.trackBar.LocalizedCoordsLanguage = "";
            this.trackBar.Location = new System.Drawing.Point(60, 688);
            this.trackBar.Maximum = 100;
            this.trackBar.Minimum = 0;
            this.trackBar.Name = "trackBar";
            this.trackBar.PositionTextBackgroundVisible = true;
            this.trackBar.PositionTextBorderVisible = true;
            this.trackBar.Size = new System.Drawing.Size(576, 65);
            this.trackBar.TabIndex = 28;
            this.trackBar.Value = 0;
            this.trackBar.ValueModified += new EventHandler(trackBar_ValueModified);
            this.trackBar.PositionTextNeeded += new KioskTrackBar.StringRequest(trackBar_PositionTextNeeded);
            this.trackBar.Click += new EventHandler(trackBar_Click);
            // 
            // buttonPageLeft
            // 
            this.buttonPageLeft.AutoClicksPerSecond = 10F;
            this.buttonPageLeft.DatabaseKey = "FormBatchSelectTN.PageLeft";
            this.buttonPageLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.buttonPageLeft.Hilighted = false;
            this.buttonPageLeft.IdentifierForControl = null;
            this.buttonPageLeft.Location = new System.Drawing.Point(0, 687);
            this.buttonPageLeft.Name = "buttonPageLeft";
            this.buttonPageLeft.SecureLogging = false;
            this.buttonPageLeft.Size = new System.Drawing.Size(53, 76);
            this.buttonPageLeft.StaticContentControl = true;
            this.buttonPageLeft.TabIndex = 29;
            this.buttonPageLeft.Text = "buttonPageLeft";
            this.buttonPageLeft.TextAlignLocked = false;
            this.buttonPageLeft.TextColorKey = null;
            this.buttonPageLeft.TextDatabaseKey = null;
            this.buttonPageLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.buttonPageLeft.TextMargin = 0;
            this.buttonPageLeft.TextOpacity = ((byte)(255));
            this.buttonPageLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageLeft.TextUseParentText = false;
            this.buttonPageLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPageLeft.Click += new EventHandler(buttonPageLeft_Click);
            // 
            // buttonPageRight
            // 
            this.buttonPageRight.AutoClicksPerSecond = 10F;
            this.buttonPageRight.DatabaseKey = "FormBatchSelectTN.PageRight";
            this.buttonPageRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.buttonPageRight.Hilighted = false;
            this.buttonPageRight.IdentifierForControl = null;
            this.buttonPageRight.Location = new System.Drawing.Point(646, 687);
            this.buttonPageRight.Name = "buttonPageRight";
            this.buttonPageRight.SecureLogging = false;
            this.buttonPageRight.Size = new System.Drawing.Size(53, 76);
            this.buttonPageRight.StaticContentControl = true;
            this.buttonPageRight.TabIndex = 30;
            this.buttonPageRight.Text = "buttonPageRight";
            this.buttonPageRight.TextAlignLocked = false;
            this.buttonPageRight.TextColorKey = null;
            this.buttonPageRight.TextDatabaseKey = null;
            this.buttonPageRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.buttonPageRight.TextMargin = 0;
            this.buttonPageRight.TextOpacity = ((byte)(255));
            this.buttonPageRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageRight.TextUseParentText = false;
            this.buttonPageRight.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPageRight.Click += new EventHandler(buttonPageRight_Click);
            // 
            // moveUp
            // 
            this.moveUp.AutoClickDelay = 250;
            this.moveUp.AutoClicksPerSecond = 15F;
            this.moveUp.DatabaseKey = "FormEditZoomCrop.PanUp";
            this.moveUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.moveUp.Hilighted = false;
            this.moveUp.IdentifierForControl = null;
            this.moveUp.Location = new System.Drawing.Point(824, 231);
            this.moveUp.Name = "moveUp";
            this.moveUp.SecureLogging = false;
            this.moveUp.Size = new System.Drawing.Size(76, 53);
            this.moveUp.StaticContentControl = true;
            this.moveUp.TabIndex = 34;
            this.moveUp.Text = "moveUp";
            this.moveUp.TextAlignLocked = false;
            this.moveUp.TextColorKey = null;
            this.moveUp.TextDatabaseKey = null;
            this.moveUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.moveUp.TextMargin = 0;
            this.moveUp.TextOpacity = ((byte)(255));
            this.moveUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveUp.TextUseParentText = false;
            this.moveUp.Trimming = System.Drawing.StringTrimming.Word;
            this.moveUp.Click += new EventHandler(moveUp_Click);
            // 
            // moveRight
            // 
            this.moveRight.AutoClickDelay = 250;
            this.moveRight.AutoClicksPerSecond = 15F;
            this.moveRight.DatabaseKey = "FormEditZoomCrop.PanRight";
            this.moveRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.moveRight.Hilighted = false;
            this.moveRight.IdentifierForControl = null;
            this.moveRight.Location = new System.Drawing.Point(894, 275);
            this.moveRight.Name = "moveRight";
            this.moveRight.SecureLogging = false;
            this.moveRight.Size = new System.Drawing.Size(53, 76);
            this.moveRight.StaticContentControl = true;
            this.moveRight.TabIndex = 33;
            this.moveRight.Text = "moveRight";
            this.moveRight.TextAlignLocked = false;
            this.moveRight.TextColorKey = null;
            this.moveRight.TextDatabaseKey = null;
            this.moveRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.moveRight.TextMargin = 0;
            this.moveRight.TextOpacity = ((byte)(255));
            this.moveRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveRight.TextUseParentText = false;
            this.moveRight.Trimming = System.Drawing.StringTrimming.Word;
            this.moveRight.Click += new EventHandler(moveRight_Click);
            // 
            // moveDown
            // 
            this.moveDown.AutoClickDelay = 250;
            this.moveDown.AutoClicksPerSecond = 15F;
            this.moveDown.DatabaseKey = "FormEditZoomCrop.PanDown";
            this.moveDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.moveDown.Hilighted = false;
            this.moveDown.IdentifierForControl = null;
            this.moveDown.Location = new System.Drawing.Point(824, 342);
            this.moveDown.Name = "moveDown";
            this.moveDown.SecureLogging = false;
            this.moveDown.Size = new System.Drawing.Size(76, 53);
            this.moveDown.StaticContentControl = true;
            this.moveDown.TabIndex = 32;
            this.moveDown.Text = "moveDown";
            this.moveDown.TextAlignLocked = false;
            this.moveDown.TextColorKey = null;
            this.moveDown.TextDatabaseKey = null;
            this.moveDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.moveDown.TextMargin = 0;
            this.moveDown.TextOpacity = ((byte)(255));
            this.moveDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveDown.TextUseParentText = false;
            this.moveDown.Trimming = System.Drawing.StringTrimming.Word;
            this.moveDown.Click += new EventHandler(moveDown_Click);
            // 
            // moveLeft
            // 
            this.moveLeft.AutoClickDelay = 250;
            this.moveLeft.AutoClicksPerSecond = 15F;
            this.moveLeft.DatabaseKey = "FormEditZoomCrop.PanLeft";
            this.moveLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.moveLeft.Hilighted = false;
            this.moveLeft.IdentifierForControl = null;
            this.moveLeft.Location = new System.Drawing.Point(773, 275);
            this.moveLeft.Name = "moveLeft";
            this.moveLeft.SecureLogging = false;
            this.moveLeft.Size = new System.Drawing.Size(53, 76);
            this.moveLeft.StaticContentControl = true;
            this.moveLeft.TabIndex = 31;
            this.moveLeft.Text = "moveLeft";
            this.moveLeft.TextAlignLocked = false;
            this.moveLeft.TextColorKey = null;
            this.moveLeft.TextDatabaseKey = null;
            this.moveLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.moveLeft.TextMargin = 0;
            this.moveLeft.TextOpacity = ((byte)(255));
            this.moveLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveLeft.TextUseParentText = false;
            this.moveLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.moveLeft.Click += new EventHandler(moveLeft_Click);
            // 
            // orderFields
            // 
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(748, 640);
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
            this.orderFields.Size = new System.Drawing.Size(276, 128);
            this.orderFields.TabIndex = 37;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(48, 360);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(624, 40);
            this.progressBar.Step = 1;
            this.progressBar.TabIndex = 38;
            // 
            // preparingLabel
            // 
            this.preparingLabel.DatabaseKey = "Common.PreparingImages";
            this.preparingLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.preparingLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
            this.preparingLabel.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(0)));
            this.preparingLabel.IdentifierForControl = null;
            this.preparingLabel.Location = new System.Drawing.Point(48, 304);
            this.preparingLabel.Name = "preparingLabel";
            this.preparingLabel.Size = new System.Drawing.Size(624, 40);
            this.preparingLabel.StaticContentControl = true;
            this.preparingLabel.TabIndex = 39;
            this.preparingLabel.Text = "transparentLabel1";
            this.preparingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.preparingLabel.TextAlignLocked = false;
            this.preparingLabel.TextColorKey = null;
            this.preparingLabel.TextDatabaseKey = "Common.PreparingImages";
            this.preparingLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.InformationalText;
            this.preparingLabel.TextMargin = 0;
            this.preparingLabel.TextOpacity = ((byte)(255));
            this.preparingLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.preparingLabel.TextUseParentText = true;
            this.preparingLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousArrow
            // 
            this.previousArrow.DatabaseKey = "FormArrangeDVDImages.PreviousPage";
            this.previousArrow.Location = new System.Drawing.Point(6, 329);
            this.previousArrow.Name = "previousArrow";
            this.previousArrow.Size = new System.Drawing.Size(34, 100);
            this.previousArrow.TabIndex = 40;
            // 
            // nextArrow
            // 
            this.nextArrow.DatabaseKey = "FormArrangeDVDImages.NextPage";
            this.nextArrow.Location = new System.Drawing.Point(665, 329);
            this.nextArrow.Name = "nextArrow";
            this.nextArrow.Size = new System.Drawing.Size(34, 100);
            this.nextArrow.TabIndex = 41;
            // 
            // insertBar
            // 
            this.insertBar.DatabaseKey = "FormArrangeDVDImages.InsertBar";
            this.insertBar.Location = new System.Drawing.Point(156, 113);
            this.insertBar.Name = "insertBar";
            this.insertBar.Size = new System.Drawing.Size(16, 105);
            this.insertBar.TabIndex = 42;
            // 
            // editPictureLbl
            // 
            this.editPictureLbl.DatabaseKey = "Edit.EditPicture";
            this.editPictureLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.editPictureLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLegend;
            this.editPictureLbl.ForeColor = System.Drawing.Color.White;
            this.editPictureLbl.IdentifierForControl = null;
            this.editPictureLbl.Location = new System.Drawing.Point(870, 479);
            this.editPictureLbl.Name = "editPictureLbl";
            this.editPictureLbl.Size = new System.Drawing.Size(119, 47);
            this.editPictureLbl.StaticContentControl = true;
            this.editPictureLbl.TabIndex = 22;
            this.editPictureLbl.Text = "editPictureLbl";
            this.editPictureLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.editPictureLbl.TextAlignLocked = false;
            this.editPictureLbl.TextColorKey = null;
            this.editPictureLbl.TextDatabaseKey = "Edit.EditPicture";
            this.editPictureLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLegend;
            this.editPictureLbl.TextMargin = 0;
            this.editPictureLbl.TextOpacity = ((byte)(255));
            this.editPictureLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editPictureLbl.TextUseParentText = true;
            this.editPictureLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // editPictureBtn
            // 
            this.editPictureBtn.DatabaseKey = "PhotoBook.EditPicture";
            this.editPictureBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.editPictureBtn.Hilighted = false;
            this.editPictureBtn.IdentifierForControl = null;
            this.editPictureBtn.Location = new System.Drawing.Point(890, 398);
            this.editPictureBtn.Name = "editPictureBtn";
            this.editPictureBtn.SecureLogging = false;
            this.editPictureBtn.Size = new System.Drawing.Size(79, 79);
            this.editPictureBtn.StaticContentControl = true;
            this.editPictureBtn.TabIndex = 21;
            this.editPictureBtn.Text = "editPictureBtn";
            this.editPictureBtn.TextAlignLocked = false;
            this.editPictureBtn.TextColorKey = null;
            this.editPictureBtn.TextDatabaseKey = null;
            this.editPictureBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.editPictureBtn.TextMargin = 0;
            this.editPictureBtn.TextOpacity = ((byte)(255));
            this.editPictureBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editPictureBtn.TextUseParentText = false;
            this.editPictureBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.editPictureBtn.UseVisualStyleBackColor = true;
            this.editPictureBtn.Click += new EventHandler(editPictureBtn_Click);
            // 
            // addPageLbl
            // 
            this.addPageLbl.DatabaseKey = "Common.AddPicture";
            this.addPageLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.addPageLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLegend;
            this.addPageLbl.ForeColor = System.Drawing.Color.White;
            this.addPageLbl.IdentifierForControl = null;
            this.addPageLbl.Location = new System.Drawing.Point(734, 607);
            this.addPageLbl.Name = "addPageLbl";
            this.addPageLbl.Size = new System.Drawing.Size(119, 32);
            this.addPageLbl.StaticContentControl = true;
            this.addPageLbl.TabIndex = 22;
            this.addPageLbl.Text = "addPageLbl";
            this.addPageLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.addPageLbl.TextAlignLocked = false;
            this.addPageLbl.TextColorKey = null;
            this.addPageLbl.TextDatabaseKey = "Common.AddPicture";
            this.addPageLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLegend;
            this.addPageLbl.TextMargin = 0;
            this.addPageLbl.TextOpacity = ((byte)(255));
            this.addPageLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.addPageLbl.TextUseParentText = true;
            this.addPageLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // addPageBtn
            // 
            this.addPageBtn.DatabaseKey = "PhotoBook.AddPage";
            this.addPageBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.addPageBtn.Hilighted = false;
            this.addPageBtn.IdentifierForControl = null;
            this.addPageBtn.Location = new System.Drawing.Point(754, 526);
            this.addPageBtn.Name = "addPageBtn";
            this.addPageBtn.SecureLogging = false;
            this.addPageBtn.Size = new System.Drawing.Size(79, 79);
            this.addPageBtn.StaticContentControl = true;
            this.addPageBtn.TabIndex = 21;
            this.addPageBtn.Text = "addPageBtn";
            this.addPageBtn.TextAlignLocked = false;
            this.addPageBtn.TextColorKey = null;
            this.addPageBtn.TextDatabaseKey = null;
            this.addPageBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.addPageBtn.TextMargin = 0;
            this.addPageBtn.TextOpacity = ((byte)(255));
            this.addPageBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.addPageBtn.TextUseParentText = false;
            this.addPageBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.addPageBtn.UseVisualStyleBackColor = true;
            this.addPageBtn.Click += new EventHandler(addPageBtn_Click);
            // 
            // removePageLbl
            // 
            this.removePageLbl.DatabaseKey = "PhotoBook.DeltePicture";
            this.removePageLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.removePageLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLegend;
            this.removePageLbl.ForeColor = System.Drawing.Color.White;
            this.removePageLbl.IdentifierForControl = null;
            this.removePageLbl.Location = new System.Drawing.Point(870, 607);
            this.removePageLbl.Name = "removePageLbl";
            this.removePageLbl.Size = new System.Drawing.Size(119, 32);
            this.removePageLbl.StaticContentControl = true;
            this.removePageLbl.TabIndex = 22;
            this.removePageLbl.Text = "removePageLbl";
            this.removePageLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.removePageLbl.TextAlignLocked = false;
            this.removePageLbl.TextColorKey = null;
            this.removePageLbl.TextDatabaseKey = "PhotoBook.DeltePicture";
            this.removePageLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLegend;
            this.removePageLbl.TextMargin = 0;
            this.removePageLbl.TextOpacity = ((byte)(255));
            this.removePageLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.removePageLbl.TextUseParentText = true;
            this.removePageLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // removePageBtn
            // 
            this.removePageBtn.DatabaseKey = "FormBorderCompositionEditPanel2.RemovePicture";
            this.removePageBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.removePageBtn.Hilighted = false;
            this.removePageBtn.IdentifierForControl = null;
            this.removePageBtn.Location = new System.Drawing.Point(891, 526);
            this.removePageBtn.Name = "removePageBtn";
            this.removePageBtn.SecureLogging = false;
            this.removePageBtn.Size = new System.Drawing.Size(79, 79);
            this.removePageBtn.StaticContentControl = true;
            this.removePageBtn.TabIndex = 21;
            this.removePageBtn.Text = "removePageBtn";
            this.removePageBtn.TextAlignLocked = false;
            this.removePageBtn.TextColorKey = null;
            this.removePageBtn.TextDatabaseKey = null;
            this.removePageBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.removePageBtn.TextMargin = 0;
            this.removePageBtn.TextOpacity = ((byte)(255));
            this.removePageBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.removePageBtn.TextUseParentText = false;
            this.removePageBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.removePageBtn.UseVisualStyleBackColor = true;
            this.removePageBtn.Click += new EventHandler(removePageBtn_Click);
            // 
            // rotatePictureLbl
            // 
            this.rotatePictureLbl.DatabaseKey = "FormOrientPicture.RotateButton";
            this.rotatePictureLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.rotatePictureLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLegend;
            this.rotatePictureLbl.ForeColor = System.Drawing.Color.White;
            this.rotatePictureLbl.IdentifierForControl = null;
            this.rotatePictureLbl.Location = new System.Drawing.Point(734, 479);
            this.rotatePictureLbl.Name = "rotatePictureLbl";
            this.rotatePictureLbl.Size = new System.Drawing.Size(119, 47);
            this.rotatePictureLbl.StaticContentControl = true;
            this.rotatePictureLbl.TabIndex = 22;
            this.rotatePictureLbl.Text = "rotatePictureLbl";
            this.rotatePictureLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rotatePictureLbl.TextAlignLocked = false;
            this.rotatePictureLbl.TextColorKey = null;
            this.rotatePictureLbl.TextDatabaseKey = "FormOrientPicture.RotateButton";
            this.rotatePictureLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLegend;
            this.rotatePictureLbl.TextMargin = 0;
            this.rotatePictureLbl.TextOpacity = ((byte)(255));
            this.rotatePictureLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rotatePictureLbl.TextUseParentText = true;
            this.rotatePictureLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // rotatePictureBtn
            // 
            this.rotatePictureBtn.DatabaseKey = "Edit.Rotate";
            this.rotatePictureBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.rotatePictureBtn.Hilighted = false;
            this.rotatePictureBtn.IdentifierForControl = null;
            this.rotatePictureBtn.Location = new System.Drawing.Point(754, 398);
            this.rotatePictureBtn.Name = "rotatePictureBtn";
            this.rotatePictureBtn.SecureLogging = false;
            this.rotatePictureBtn.Size = new System.Drawing.Size(79, 79);
            this.rotatePictureBtn.StaticContentControl = true;
            this.rotatePictureBtn.TabIndex = 21;
            this.rotatePictureBtn.Text = "rotatePictureBtn";
            this.rotatePictureBtn.TextAlignLocked = false;
            this.rotatePictureBtn.TextColorKey = null;
            this.rotatePictureBtn.TextDatabaseKey = null;
            this.rotatePictureBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuText;
            this.rotatePictureBtn.TextMargin = 0;
            this.rotatePictureBtn.TextOpacity = ((byte)(255));
            this.rotatePictureBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rotatePictureBtn.TextUseParentText = false;
            this.rotatePictureBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.rotatePictureBtn.UseVisualStyleBackColor = true;
            this.rotatePictureBtn.Click += new EventHandler(rotatePictureBtn_Click);
            // 
            // longButtonPlatform
            // 
            this.longButtonPlatform.DatabaseKey = "KioskFormBase.ButtonPlatform";
            this.longButtonPlatform.IdentifierForControl = "KioskFormBase.ButtonPlatform";
            this.longButtonPlatform.Location = new System.Drawing.Point(704, 241);
            this.longButtonPlatform.Name = "BtnPlatform";
            this.longButtonPlatform.Size = new System.Drawing.Size(320, 411);
            this.longButtonPlatform.StaticContentControl = false;
            this.longButtonPlatform.TabIndex = 94;
            // 
            // FormArrangeRuckZuckPhotobook
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.insertBar);
            this.Controls.Add(this.nextArrow);
            this.Controls.Add(this.previousArrow);
            this.Controls.Add(this.buttonPageRight);
            this.Controls.Add(this.trackBar);
            this.Controls.Add(this.rotatePictureLbl);
            this.Controls.Add(this.rotatePictureBtn);
            this.Controls.Add(this.removePageLbl);
            this.Controls.Add(this.removePageBtn);
            this.Controls.Add(this.addPageLbl);
            this.Controls.Add(this.addPageBtn);
            this.Controls.Add(this.editPictureLbl);
            this.Controls.Add(this.editPictureBtn);
            this.Controls.Add(this.imageCell10);
            this.Controls.Add(this.imageCell9);
            this.Controls.Add(this.imageCell8);
            this.Controls.Add(this.imageCell7);
            this.Controls.Add(this.imageCell6);
            this.Controls.Add(this.preparingLabel);
            this.Controls.Add(this.imageCell15);
            this.Controls.Add(this.imageCell14);
            this.Controls.Add(this.imageCell13);
            this.Controls.Add(this.imageCell12);
            this.Controls.Add(this.imageCell11);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.buttonPageLeft);
            this.Controls.Add(this.moveUp);
            this.Controls.Add(this.moveRight);
            this.Controls.Add(this.moveDown);
            this.Controls.Add(this.moveLeft);
            this.Controls.Add(this.imageCell16);
            this.Controls.Add(this.imageCell5);
            this.Controls.Add(this.imageCell4);
            this.Controls.Add(this.imageCell3);
            this.Controls.Add(this.imageCell2);
            this.Controls.Add(this.imageCell1);
            this.Controls.Add(this.longButtonPlatform);
            this.Name = "FormArrangeRuckZuckPhotobook";
            this.ShowInTaskbar = false;
            this.Text = "FormArrangeRuckZuckPhotobook";
            this.Controls.SetChildIndex(this.longButtonPlatform, 0);
            this.Controls.SetChildIndex(this.imageCell1, 0);
            this.Controls.SetChildIndex(this.imageCell2, 0);
            this.Controls.SetChildIndex(this.imageCell3, 0);
            this.Controls.SetChildIndex(this.imageCell4, 0);
            this.Controls.SetChildIndex(this.imageCell5, 0);
            this.Controls.SetChildIndex(this.imageCell16, 0);
            this.Controls.SetChildIndex(this.moveLeft, 0);
            this.Controls.SetChildIndex(this.moveDown, 0);
            this.Controls.SetChildIndex(this.moveRight, 0);
            this.Controls.SetChildIndex(this.moveUp, 0);
            this.Controls.SetChildIndex(this.buttonPageLeft, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.imageCell11, 0);
            this.Controls.SetChildIndex(this.imageCell12, 0);
            this.Controls.SetChildIndex(this.imageCell13, 0);
            this.Controls.SetChildIndex(this.imageCell14, 0);
            this.Controls.SetChildIndex(this.imageCell15, 0);
            this.Controls.SetChildIndex(this.preparingLabel, 0);
            this.Controls.SetChildIndex(this.imageCell6, 0);
            this.Controls.SetChildIndex(this.imageCell7, 0);
            this.Controls.SetChildIndex(this.imageCell8, 0);
            this.Controls.SetChildIndex(this.imageCell9, 0);
            this.Controls.SetChildIndex(this.imageCell10, 0);
            this.Controls.SetChildIndex(this.editPictureBtn, 0);
            this.Controls.SetChildIndex(this.editPictureLbl, 0);
            this.Controls.SetChildIndex(this.addPageBtn, 0);
            this.Controls.SetChildIndex(this.addPageLbl, 0);
            this.Controls.SetChildIndex(this.removePageBtn, 0);
            this.Controls.SetChildIndex(this.removePageLbl, 0);
            this.Controls.SetChildIndex(this.rotatePictureBtn, 0);
            this.Controls.SetChildIndex(this.rotatePictureLbl, 0);
            this.Controls.SetChildIndex(this.trackBar, 0);
            this.Controls.SetChildIndex(this.buttonPageRight, 0);
            this.Controls.SetChildIndex(this.previousArrow, 0);
            this.Controls.SetChildIndex(this.nextArrow, 0);
            this.Controls.SetChildIndex(this.insertBar, 0);
            this.ResumeLayout(false);

        }
        #endregion

        #region KpkFormBase Overrides

        #region IKioskViewTransition
        /// <summary>
        /// See base for function details. Any work which must be performed because this form has been activated should go here
        /// </summary>
        public void KioskViewActivated()
        {
            // Marked active first so the ThumbnailReady handler accepts events produced by this
            // activation.
            _formActive = true;
            _preparingThumbnails = false;

            MyController.ThumbnailSize = _thumbnailSize;
            MyController.PageSize = NUMTHUMBNAILS;

            MyController.EnteringForm();
            // Removing before adding keeps each handler subscribed once, however often the form is
            // activated.
            MyController.ThumbnailReady -= new Velneto.PM.Views.Preview.ThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.ThumbnailReady += new Velneto.PM.Views.Preview.ThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.LeavingForm -= new EventHandler(MyController_LeavingForm);
            MyController.LeavingForm += new EventHandler(MyController_LeavingForm);

            // Everything starts hidden; BeginPreparingThumbnails or DisplayThumbnails reveals what
            // is needed.
            HideControls();

            // turn off native nav buttons
            ButtonPlatformVisible = false;
            StartCheckingForMediaGone();

            // The cached list must be read before UpdateButtons, which reads its Count.
            _totalThumbnails = MyController.NumberOfThumbnails;
            _cachedImages = MyController.CachedImageList;

            // Takes the controller's active page as the selection, so DisplayThumbnails opens the
            // page holding it.
            _selectedCellIndex = MyController.ActivePage;

            _backCover = MyController.GetBackCover();

            UpdateButtons();
            UpdateOrderTotals();

            // Either shows cached thumbnails at once or starts the progress bar and the render
            // timer.
            BeginPreparingThumbnails();
            // Reopens the more-pictures panel if DisposeEditPanels recorded it as open.
            ShowAnyPanels();

            PlayAudio();
        }
        #endregion

        #region IKioskViewTransition3
        /// <summary>
        /// See base for function details. Any work which must be performed because this form has been deactivated should go here
        /// </summary>
        public void KioskViewRemoved()
        {
            _formActive = false;
            StopCheckingForMediaGone();
        }
        #endregion

        #region IKioskActionSettings
        /// <summary>
        /// Gets whether or not the action button (Done) on the native navigation should be visible
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the graphic to be used on the action button (Done) on the native navigation
        /// </summary>
        public string ActionGraphicKey
        {
            get
            {
                return "Navigate.Action.Done";
            }
        }

        /// <summary>
        /// Gets the text to be used on the action button (Done) on the native navigation
        /// </summary>
        public string ActionTextKey
        {
            get
            {
                return "Common.Done";
            }
        }
        #endregion

        #region NativeNavigation
        /// <summary>
        /// 'Action' method for Done button
        /// </summary>
        public override void HandleAction()
        {
            if (_preparingThumbnails)
            {
                // Need to tell the guests to wait until the progress bar
                // has compeleted since they won't have a way to tell if they
                // are running in a non-visual state
                ShowInProgressDialog();
                return;
            }

            base.HandleAction();
        }

        /// <summary>
        /// 'Prev' method for Previous button
        /// </summary>
        public override void HandlePrevious()
        {
            // Ignored once the form is no longer active.
            if (!_formActive)
            {
                return;
            }
            base.HandlePrevious();
        }

        /// <summary>
        /// Override verify previous to fire up prompting
        /// </summary>
        /// <returns>True if the guest is permitted to back out</returns>
        protected override bool VerifyPrevious()
        {
            // Backing out is allowed only after the guest confirms. Only then are media checks
            // stopped and panels disposed, so cancelling leaves the form fully working.
            bool retval = ShowDiscardChangesWarning();
            if (retval)
            {
                StopCheckingForMediaGone();
                DisposeEditPanels();
            }

            return retval;
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// A completed touch cancels a pending drag before selecting, so a tap selects without
        /// opening the drag window.
        /// </summary>
        protected virtual void imageCell_ImageCellTouched(object sender, EventArgs e)
        {
            KillDragStartTimer();
            SelectCell(sender);
        }

        /// <summary>
        ///  Select a particular cell
        /// </summary>
        /// <param name="sender"></param>
        protected virtual void SelectCell(object sender)
        {
            IBatchSelectionImageCell cell = sender as IBatchSelectionImageCell;
            if (cell == null)
                return;

            // Cells with CellIndex below 1 are never selected: the back cover cell (-1) and the
            // entry at list index 0.
            if (cell.CellIndex < 1)
                return;

            // Quantity 1 marks the one selected cell; every other cell is reset to 0 first.
            for (int i = 0; i < _imageCells.Length; ++i)
                _imageCells[i].Quantity = 0;

            _initialImage = cell.CellIndex;
            _selectedCellIndex = cell.CellIndex;
            cell.Quantity = 1;

            UpdateButtons();
        }
        #endregion


        #region Miscellaneous Helpers
        /// <summary>
        /// Ask the guest if they really want to throw away their changes
        /// </summary>
        /// <returns>True if the guest chose to continue and discard the changes</returns>
        protected bool ShowDiscardChangesWarning()
        {
            // Two-button alert with Cancel first and Continue second. The result counts as
            // confirmation only when ButtonPressed equals the numeric value of DialogResult.OK.
            KioskMessageBox dlg = new KioskMessageBox();
            dlg.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            dlg.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
            dlg.AutoDismissButtonIndex = 0;
            dlg.AutoDismissSeconds = 0;
            dlg.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dlg.Owner = this;
            dlg.ShowDialog();
            return dlg.ButtonPressed == (int)DialogResult.OK;
        }
        #endregion


        /// <summary>
        /// Used by inheritors to specify what the largest maximumbreadth/height of an image should be
        /// It's not always the imageCell.Size
        /// </summary>
        protected virtual int MaximumImageDimension
        {
            get
            {
                // Fixed at 105 here; inheritors may override it.
                return 105;
            }
        }


        #region Shared Implementation (Batch Select And Multi Select -> created due to inheritance conflict)

        protected void UpdateOrderTotals()
        {
            // The page count is written only while that field is visible. The order total is shown
            // when pricing is enabled and is never hidden again here.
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
        #endregion

        #region Editing helpers
        public void editPageButtonClick(string buttonTag)
        {
            // Only the getMorePictures tag has an effect: it opens a new more-pictures panel owned
            // by this form. Other tags are ignored.
            switch (buttonTag)
            {
                case "getMorePictures":
                    _morePicturesPanel = new FormMorePicturesPanel(this, MyController.CurrentProductItems);
                    _morePicturesPanel.Owner = this;
                    _morePicturesPanel.Show();
                    break;
                default:
                    break;
            }
        }

        #endregion

        private void MyController_ThumbnailReady(int index, Image img)
        {
            // Events arriving after the form was left are dropped.
            if (!_formActive)
            {
                return;
            }

            // The controller may raise this off the UI thread; Invoke re-enters on the UI thread
            // before the list and progress bar are touched.
            if (InvokeRequired)
            {
                Invoke(new ThumbNailReadyHandler(MyController_ThumbnailReady), new object[] { index, img });
                return;
            }
            // Entries are appended in arrival order, with the index carried inside
            // CachedImageInfo; the progress bar steps by 1 per thumbnail.
            _cachedImages.Add(new CachedImageInfo(index, img));
            progressBar.PerformStep();
            // When the count reaches _totalThumbnails, say 40 of 40, the list goes to the
            // controller, the grid is drawn and Done is allowed again.
            if (_cachedImages.Count == _totalThumbnails)
            {
                MyController.AllThumbnailsReady(_cachedImages);
                DisplayThumbnails();
                _preparingThumbnails = false;
            }
        }

        private void buttonPageLeft_Click(object sender, EventArgs e)
        {
            int newPage;

            // Wraps from the first page to the last.
            if (_page == 0)
                newPage = LastPage;
            else
                newPage = _page - 1;

            ShowPage(newPage);
        }

        private void buttonPageRight_Click(object sender, EventArgs e)
        {
            int newPage;

            // Wraps from the last page to the first.
            if (_page == LastPage)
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
            // Track bar values are page numbers, since ShowPage sets its range to 0..LastPage.
            ShowPage(trackBar.Value);
        }

        /// <summary>
        /// Builds the label from trackBar.Value as the range of list indexes on that page. Page 0
        /// gives 1–14, because cell 0 holds the back cover and entry 0 carries a cover label. Page
        /// 1 gives 15–30, and the last page ends at NumberOfThumbnails - 1. A one-entry range
        /// returns just that number.
        /// </summary>
        private string trackBar_PositionTextNeeded(object sender, int position)
        {
            int val = trackBar.Value;
            string minString;
            string maxString;
            if (val == 0)
            {
                minString = "1";
                maxString = Convert.ToString((NUMTHUMBNAILS - 2));
            }
            else
            {
                minString = Convert.ToString((val * NUMTHUMBNAILS) - 1);
                if (val < LastPage)
                    maxString = Convert.ToString((val * NUMTHUMBNAILS) + NUMTHUMBNAILS - 2);
                else
                    maxString = Convert.ToString(MyController.NumberOfThumbnails - 1);
            }
            if (maxString.Equals(minString))
            {
                return maxString;
            }
            else
            {
                // The format text is fetched once and reused; it receives the first and last
                // index.
                if (_positionText == null)
                {
                    _positionText = MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");
                }

                return String.Format(_positionText, minString, maxString);
            }
        }

        private void _thumbnailRenderTimer_Tick(object sender, EventArgs e)
        {
            // Nulling the property stops and disposes this timer first, so the requests run once
            // per Start.
            ThumbnailRenderTimer = null;

            // Render thumbnails starting with the first page
            Cursor.Current = Cursors.WaitCursor;
            // Asks the controller for every thumbnail in list order; results come back through
            // ThumbnailReady.
            for (int i = 0; i < _totalThumbnails; i++)
            {
                MyController.NeedThumbnailImage(i, _thumbnailSize);
            }
            Cursor.Current = Cursors.Default;
        }

        private void _pagingTimer_Tick(object sender, EventArgs e)
        {
            // One-shot: the timer is disposed, then one page step is taken in the direction the
            // Position setter chose, wrapping at either end.
            PagingTimer = null;
            int newPage;
            Cursor.Current = Cursors.WaitCursor;

            if (_pagingForward)
            {
                if (_page == LastPage)
                    newPage = 0;
                else
                    newPage = _page + 1;

                ShowPage(newPage);
            }
            else
            {
                if (_page == 0)
                    newPage = LastPage;
                else
                    newPage = _page - 1;

                ShowPage(newPage);
            }

            // Arrow visibility follows the new page: there is no previous arrow on page 0 and no
            // next arrow on the last page.
            UpdatePagingButtons();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Up targets index - 4, one row earlier in the four-column grid. MoveImage removes the
        /// entry first and inserts it there, so entry 9 ends at 5.
        /// </summary>
        private void moveUp_Click(object sender, EventArgs e)
        {
            // Move image up one row
            _moveToIndex = _selectedCellIndex - 4;

            MoveImage();

        }

        /// <summary>
        /// Right passes index + 2 because MoveImage inserts before removing and then subtracts one,
        /// so entry 6 ends at 7.
        /// </summary>
        private void moveRight_Click(object sender, EventArgs e)
        {
            // Move image right one column
            _moveToIndex = _selectedCellIndex + 2;
            MoveImage();

        }

        /// <summary>
        /// Down passes index + 5 for the same reason. Entry 6 is inserted at 11 and the original at
        /// 6 is removed, so it ends at 10, one row lower.
        /// </summary>
        private void moveDown_Click(object sender, EventArgs e)
        {
            // Move image down one row
            _moveToIndex = _selectedCellIndex + 5;

            MoveImage();
        }

        /// <summary>
        /// Left passes index - 1, which is already the final index, so entry 6 ends at 5.
        /// </summary>
        private void moveLeft_Click(object sender, EventArgs e)
        {
            // Move image left one column
            _moveToIndex = _selectedCellIndex - 1;
            MoveImage();

        }

        #region IEditablePicturePanel
        /// <summary>
        /// Hit-tests a screen point for drag feedback. Over a visible paging arrow it starts the
        /// paging timer if it is not running. Elsewhere it cancels paging and checks the cells: a
        /// cell with CellIndex above 0 sets _moveToIndex to its index for the left half, or index +
        /// 1 for the right half, and moves the insert bar to that edge. Example: on page 1, cell 5
        /// holds entry 20, so its right half gives 21 and a bar at (349,257).
        /// </summary>
        public Point Position
        {
            set
            {
                Point p = PointToClient(value);
                if (nextArrow.Visible)
                {
                    Rectangle nextArrowRect = nextArrow.Bounds;
                    if (nextArrowRect.Contains(p))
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
                    Rectangle previousArrowRect = previousArrow.Bounds;
                    if (previousArrowRect.Contains(p))
                    {
                        if (!PagingTimer.Enabled)
                        {
                            _pagingForward = false;
                            PagingTimer.Start();
                        }
                        return;
                    }
                }

                // Leaving the arrows cancels any pending page turn.
                PagingTimer = null;

                for (int i = 0; i < _imageCells.Length; i++)
                {
                    if (_imageCells[i].Visible)
                    {
                        Rectangle bounds = _imageCells[i].Bounds;
                        if (bounds.Contains(p))
                        {
                            // Cells at index 0 or below are never drop targets. Over no eligible
                            // cell, _moveToIndex and the bar keep their last values.
                            if (_imageCells[i].CellIndex > 0)
                            {
                                if (p.X <= _imageCells[i].Bounds.X + (_imageCells[i].Bounds.Width / 2))
                                {
                                    _moveToIndex = _imageCells[i].CellIndex;
                                    insertBar.Location = _insertBarPositions[i].leftSide;
                                }
                                else
                                {
                                    _moveToIndex = _imageCells[i].CellIndex + 1;
                                    insertBar.Location = _insertBarPositions[i].rightSide;
                                }
                                insertBar.Show();
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region IDragWindowTarget
        /// <summary>
        /// Ends a drag: cancels paging, hides the arrows and insert bar, applies the move to the
        /// last target set by the Position setter and disposes the drag window.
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
                this._dw.Dispose();
                _dw = null;
            }
        }
        #endregion

        public bool MorePicturesPanelVisible
        {
            set
            {
                // Forwards to the controller, where ShowAnyPanels reads it back.
                MyController.MorePicturesPanelVisible = value;
            }
        }

        /// <summary>
        /// Closing existing panels first records the more-pictures panel state, then a fresh
        /// more-pictures panel is shown.
        /// </summary>
        public void addPageBtn_Click(object sender, EventArgs e)
        {
            AudioKey = "FormPhotoBookComposition.EditPicturePanel.Audio";
            PlayAudio();
            DisposeEditPanels();
            _morePicturesPanel = new FormMorePicturesPanel(this, MyController.CurrentProductItems);
            _morePicturesPanel.Owner = this;
            _morePicturesPanel.Show();
        }

        public void morePicturesButtonClick(string buttonTag)
        {
            // Only changeInput acts; panels are closed before the controller switches input.
            switch (buttonTag)
            {
                case "changeInput":
                    DisposeEditPanels();
                    MyController.ChangeInput();
                    break;
                default:
                    break;
            }
        }

        public void removePageBtn_Click(object sender, EventArgs e)
        {
            // On refusal, the guest sees a warning filled with RequiredMinimumQuantity.
            bool retVal = MyController.RemovePage(_selectedCellIndex);
            if (retVal)
            {
                _totalThumbnails = MyController.NumberOfThumbnails;
                _cachedImages = MyController.CachedImageList;

                // When the removed entry was the last one and also the first on the current page,
                // that page no longer exists, so the view steps back one entry. Example: with 32
                // entries, page 2 shows only entry 31. Removing it leaves 31, and 31 == 2*16-1, so
                // _initialImage becomes 30 and DisplayThumbnails opens page (30+1)/16 = 1.
                if ((_selectedCellIndex == _totalThumbnails) && (_selectedCellIndex == ((trackBar.Value * NUMTHUMBNAILS) - 1)))
                {
                    _initialImage = _selectedCellIndex - 1;
                }
                else
                {
                    _initialImage = _selectedCellIndex;
                }
                // Selection is cleared so DisplayThumbnails uses _initialImage to pick the page.
                _selectedCellIndex = -1;

                UpdateButtons();
                UpdateOrderTotals();
                DisplayThumbnails();
            }
            else
            {
                string min = MyController.RequiredMinimumQuantity.ToString();
                PostRequirementWarning("FormRuckZuckSelect.MinQuantityNotMet", min);
            }
        }

        public void rotatePictureBtn_Click(object sender, EventArgs e)
        {
            // After a controller edit the local list is replaced by CachedImageList, so cells show
            // the re-rendered thumbnail.
            MyController.RotatePicture(_selectedCellIndex);
            _cachedImages = MyController.CachedImageList;
            UpdateButtons();
            DisplayThumbnails();
        }

        public void editPanelClosedNamed(string name)
        {
            // Puts AudioKey back to _origAudioKey after a panel closes.
            AudioKey = _origAudioKey;
        }

        /// <summary>
        /// Adds picture imageIndex as a new page. A drop inside platform's bounds is placed by
        /// FindPage. Otherwise the page goes after the selected page, or at the end when nothing is
        /// selected; in that case _initialImage points at the end so the redraw shows it. Returns
        /// false after a warning with MaximumPrintCount when the controller refuses.
        /// </summary>
        public bool AddNewPictureToPageLargePreview(int imageIndex, Point dropPoint)
        {
            bool retVal = true;
            int newPageIndex = _totalThumbnails;

            if (platform.Bounds.Contains(dropPoint))
            {
                newPageIndex = FindPage(dropPoint);
            }
            else
            {
                if (_selectedCellIndex != -1)
                    newPageIndex = _selectedCellIndex + 1;
                else
                    _initialImage = _totalThumbnails;
            }

            bool addSuccessful = MyController.AddNewPictureToPage(imageIndex, newPageIndex);
            if (addSuccessful)
            {
                _totalThumbnails = MyController.NumberOfThumbnails;
                _cachedImages = MyController.CachedImageList;
                UpdateButtons();
                UpdateOrderTotals();
                DisplayThumbnails();
            }
            else
            {
                string max = MyController.MaximumPrintCount.ToString();
                PostRequirementWarning("FormRuckZuckArrange.MaxMessage", max);
                retVal = false;
            }
            return retVal;
        }

        /// <summary>
        /// Smooth scroller isn't used in FormArrangeRuckZuckPhotobook, but still necessary
        /// </summary>
        /// <param name="imageIndex"></param>
        /// <param name="dropPoint"></param>
        /// <returns>True</returns>
        public bool AddNewPictureToPageOnSmoothScroller(int imageIndex, Point dropPoint)
        {
            // Reports success without adding anything.
            return true;
        }

        public Rectangle previewerBounds
        {
            get
            {
                return platform.Bounds;
            }
        }

        /// <summary>
        /// Smooth scroller isn't used in FormArrangeRuckZuckPhotobook, but still necessary
        /// </summary>
        public Rectangle scrollerBounds
        {
            get
            {
                // An empty rectangle, so no point ever falls inside it.
                return new Rectangle(0, 0, 0, 0);
            }
        }

        public void ShowMaxPicturesPerPageWarning(Form owner)
        {

        }

        #region IVideoEditAvailablePanel
        /// <summary>
        /// Video is never offered here: every video query reports false, empty text or zero.
        /// </summary>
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
            get
            {
                return false;
            }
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
            get
            {
                return 0;
            }
        }

        public int NumberOfSelectableThumbnails
        {
            get
            {
                return 0;
            }
        }
        #endregion

        #region IEditPicturePanel
        /// <summary>
        /// Handles edit panel tags in two groups. Zoom, pan and rotate change the selected page in
        /// place through the controller, then the form re-reads CachedImageList, refreshes buttons
        /// and redraws. The editor tags first close all panels, recording the more-pictures panel
        /// state, then hand the selected page to the matching controller editor. Unknown tags do
        /// nothing.
        /// </summary>
        public void anyButtonClick(string buttonTag)
        {
            switch (buttonTag)
            {
                case "ZoomIn":
                    MyController.ZoomInPicture(_selectedCellIndex);
                    _cachedImages = MyController.CachedImageList;
                    UpdateButtons();
                    DisplayThumbnails();
                    break;

                case "ZoomOut":
                    MyController.ZoomOutPicture(_selectedCellIndex);
                    _cachedImages = MyController.CachedImageList;
                    UpdateButtons();
                    DisplayThumbnails();
                    break;

                case "moveLeft":
                    MyController.PanLeft(_selectedCellIndex);
                    _cachedImages = MyController.CachedImageList;
                    UpdateButtons();
                    DisplayThumbnails();
                    break;

                case "moveRight":
                    MyController.PanRight(_selectedCellIndex);
                    _cachedImages = MyController.CachedImageList;
                    UpdateButtons();
                    DisplayThumbnails();
                    break;

                case "moveUp":
                    MyController.PanUp(_selectedCellIndex);
                    _cachedImages = MyController.CachedImageList;
                    UpdateButtons();
                    DisplayThumbnails();
                    break;

                case "moveDown":
                    MyController.PanDown(_selectedCellIndex);
                    _cachedImages = MyController.CachedImageList;
                    UpdateButtons();
                    DisplayThumbnails();
                    break;
                case "Rotate":
                    MyController.RotatePicture(_selectedCellIndex);
                    _cachedImages = MyController.CachedImageList;
                    UpdateButtons();
                    DisplayThumbnails();
                    break;

                case "Enhancement":
                    DisposeEditPanels();
                    MyController.EnhancePictureEdit(_selectedCellIndex);
                    break;

                case "RetouchEditButton":
                    DisposeEditPanels();
                    MyController.RetouchPictureEdit(_selectedCellIndex);
                    break;

                case "PetEyeEditButton":
                    DisposeEditPanels();
                    MyController.PetEyePictureEdit(_selectedCellIndex);
                    break;

                case "RedEyeEditButton":
                    DisposeEditPanels();
                    MyController.RedEyePictureEdit(_selectedCellIndex);
                    break;

                case "BritContEditButton":
                    DisposeEditPanels();
                    MyController.BritContPictureEdit(_selectedCellIndex);
                    break;

                case "SepiaEditButton":
                    DisposeEditPanels();
                    MyController.SepiaPictureEdit(_selectedCellIndex);
                    break;

                case "ColorAdjustEditButton":
                    DisposeEditPanels();
                    MyController.ColorAdjustPictureEdit(_selectedCellIndex);
                    break;

                case "VibrancyEditButton":
                    DisposeEditPanels();
                    MyController.ColorRestoreEdit(_selectedCellIndex);
                    break;

                case "ZoomCropEditButton":
                    DisposeEditPanels();
                    MyController.ZoomCropPictureEdit(_selectedCellIndex);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// These enabled properties read live state from the controller and ignore their setters;
        /// rotation is always available.
        /// </summary>
        public bool rotateEnabled
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public bool moveDownEnabled
        {
            get
            {
                return MyController.CanPanDown;
            }
            set
            {
            }
        }

        public bool moveLeftEnabled
        {
            get
            {
                return MyController.CanPanLeft;
            }
            set
            {
            }
        }

        public bool moveRightEnabled
        {
            get
            {
                return MyController.CanPanRight;
            }
            set
            {
            }
        }

        public bool moveUpEnabled
        {
            get
            {
                return MyController.CanPanUp;
            }
            set
            {
            }
        }

        public bool zoomInEnabled
        {
            get
            {
                return MyController.CanZoomIn;
            }
            set
            {
            }
        }

        public bool zoomOutEnabled
        {
            get
            {
                return MyController.CanZoomOut;
            }
            set
            {
            }
        }

        /// <summary>
        /// Always reports open; assigning any value only restores AudioKey.
        /// </summary>
        public bool editPanelClosed
        {
            get
            {
                return false;
            }
            set
            {
                AudioKey = _origAudioKey;
            }
        }
        #endregion

        #region Media Gone Handlers
        /// <summary>
        /// After media removal, rebuilds state only when the form is active, otherwise returns
        /// false. Events are unhooked so ClearOutEverything and EnteringForm raise nothing into
        /// this form. They are then rehooked, and the same reload as KioskViewActivated follows
        /// before returning true.
        /// </summary>
        protected override bool MediaRemovedRetry()
        {
            if (!_formActive)
            {
                return false;
            }

            // remove and re-hook up event handlers
            MyController.ThumbnailReady -= new Velneto.PM.Views.Preview.ThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.LeavingForm -= new EventHandler(MyController_LeavingForm);

            MyController.ClearOutEverything();
            MyController.EnteringForm();

            MyController.ThumbnailReady += new Velneto.PM.Views.Preview.ThumbNailReadyHandler(MyController_ThumbnailReady);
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
        #endregion
        #endregion

        #region Other Event Handlers
        /// <summary>
        /// Modal notice shown when Done is pressed while thumbnails are still being prepared.
        /// </summary>
        private void ShowInProgressDialog()
        {
            KioskMessageBox dlg = new KioskMessageBox();
            dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dlg.MessageDatabaseKey = "FormSelectMusic.OperationMustComplete";
            dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
            dlg.LabelDatabaseKeys = "Common.OK";
            dlg.ShowDialog();
        }

        /// <summary>
        /// Mark the form inactive and hide the wait indicators when we leave the form.
        /// </summary>
        private void MyController_LeavingForm(object sender, EventArgs e)
        {
            // ThumbnailReady events are ignored from now on, so the please-wait indicators are
            // cleared here.
            _formActive = false;
            for (int i = 0; i < NUMTHUMBNAILS; i++)
            {
                _imageCells[i].PleaseWaitVisible = false;
            }
        }

        /// <summary>
        /// Index of the last screen page: NumberOfThumbnails / 16 with integer division. Page 0
        /// holds only 15 entries, so 15 entries give 0, 16 give 1, 31 give 1 and 32 give 2, with
        /// entry 31 alone on page 2.
        /// </summary>
        private int LastPage
        {
            get
            {
                int numThumbs = MyController.NumberOfThumbnails;
                int lastPage = numThumbs / NUMTHUMBNAILS;

                return lastPage;
            }
        }

        /// <summary>
        /// Puts the please-wait indicator only on the first cell without a picture, so it advances
        /// one cell per call as pictures appear.
        /// </summary>
        private void PleaseWaitNextCell()
        {
            for (int i = 0; i < NUMTHUMBNAILS; i++)
            {
                IBatchSelectionImageCell cell = _imageCells[i];
                if (!cell.PictureVisible)
                {
                    cell.PleaseWaitVisible = true;
                    break;
                }
            }
        }

        private void ForceShowPage(int page)
        {
            // Resetting _page defeats the same-page shortcut in ShowPage, which is needed when the
            // data changed but the page number did not.
            _page = -1;
            ShowPage(page);
        }

        /// <summary>
        /// Draws screen page page from _cachedImages. Page 0 puts the back cover in cell 0 and
        /// entries 0–14 in cells 1–15. Page p ≥ 1 starts at entry p*16-1, so page 1 shows 15–30.
        /// Cells past the end of the list stay hidden by HideCells.
        /// </summary>
        private void ShowPage(int page)
        {
            if (_page == page)
                return;

            HideCells();
            // _page is set before the track bar is updated, so if that update re-enters through
            // ValueModified, the same-page check returns at once.
            _page = page;

            // For page 0 this is -1, clamped to 0.
            _initialImage = _page * NUMTHUMBNAILS - 1;
            if (_initialImage < 0)
            {
                _initialImage = 0;
            }

            // If we' only have one page, then the prev/next buttons don't do much.
            bool enablePaging = (LastPage != 0);

            // Page buttons are enabled only where a step is possible, even though their handlers
            // wrap.
            buttonPageRight.Enabled = _page < LastPage;
            buttonPageLeft.Enabled = _page > 0;

            // With a single page the track bar is disabled and its range is left unchanged.
            if (enablePaging)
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

            //Show the cell with the back cover image in it
            int tempBackPageOffset = 0;
            // The back cover cell gets CellIndex -1 and is not selectable, so SelectCell, the drag
            // code and the Position setter all ignore it.
            if (_initialImage == 0)
            {
                tempBackPageOffset = 1;
                IBatchSelectionImageCell cell = _imageCells[0];
                cell.PleaseWaitVisible = false;
                cell.Selectable = false;
                cell.CellIndex = -1;
                cell.ToggleMode = true;
                cell.Picture = _backCover;
                cell.ImageID = MediaSupport.Instance.GetTextString("FormArrangeRuckZuckPhotobook.BackCover");
                cell.Expanded = false;
                cell.WarningVisible = false;
                cell.QuantityControlsVisible = false;
                cell.EditsButtonVisible = false;
                cell.Visible = true;
            }

            // Copies entries into cells until the cells or the list run out. Each cell's CellIndex
            // is its list index, which selection, dragging and moves rely on.
            for (int target = tempBackPageOffset, source = _initialImage; (target < NUMTHUMBNAILS) && (source < _cachedImages.Count); target++, source++)
            {
                IBatchSelectionImageCell cell = _imageCells[target];
                cell.PleaseWaitVisible = false;
                cell.Selectable = true;
                cell.ToggleMode = true;
                CachedImageInfo cache = (CachedImageInfo)_cachedImages[source];

                cell.Picture = cache.renderedImage;
                cell.CellIndex = source;

                // Re-marks the selected entry, since HideCells cleared all marks.
                if (cell.CellIndex == _selectedCellIndex)
                    cell.Quantity = 1;

                cell.Expanded = false;

                // Entry 0 on page 0 gets a text-key label; all other entries show their list
                // index.
                if (_initialImage == 0 && source == 0)
                {
                    cell.ImageID = MediaSupport.Instance.GetTextString("FormBorderComposition.DuplexCalendar.Cover");
                }
                else
                {
                    cell.ImageID = source.ToString();
                }
                cell.WarningVisible = false;
                cell.QuantityControlsVisible = false;
                cell.EditsButtonVisible = false;

                cell.Visible = true;
            }
        }

        /// <summary>
        /// Moves the selected entry to insertion point _moveToIndex in the local list and, via
        /// RelocatePage, in the controller, then selects it and redraws its new page. Skipped when
        /// nothing is selected, the target is just after the entry, the target is 0 or it is past
        /// the end.
        /// </summary>
        private void MoveImage()
        {
            if (_selectedCellIndex != -1 && _selectedCellIndex != _moveToIndex - 1 && _moveToIndex > 0 && _moveToIndex <= _totalThumbnails)
            {
                CachedImageInfo cii = _cachedImages[_selectedCellIndex] as CachedImageInfo;
                // Inserting before removing keeps the original index valid but shifts the target
                // down by one, hence the decrement. Example: moving entry 3 to point 8 inserts at
                // 8, removes index 3 and ends at 7.
                if (_moveToIndex > _selectedCellIndex) //inserting picture to the right of location
                {
                    _cachedImages.Insert(_moveToIndex, cii); //Insert image in new location
                    _cachedImages.RemoveAt(_selectedCellIndex); //Remove original image
                    _moveToIndex--;
                }
                else //inserting picture to the left of location
                {
                    // Moving left, the target lies before the entry, so removing first does not
                    // shift it.
                    _cachedImages.RemoveAt(_selectedCellIndex); //Remove original image
                    _cachedImages.Insert(_moveToIndex, cii); //Insert image in new location
                }

                // The controller receives the final index, after the adjustment.
                MyController.RelocatePage(_selectedCellIndex, _moveToIndex);
                _selectedCellIndex = _moveToIndex;

                // Page of the moved entry by the same (index + 1) / 16 rule as ShowPage: index 14
                // is on page 0, index 15 on page 1.
                int nextPage = (_selectedCellIndex + 1) / NUMTHUMBNAILS;
                if (nextPage < 0)
                {
                    nextPage = 0;
                }

                ForceShowPage(nextPage);
                UpdateButtons();
            }
            // Cleared on every call so an old target never moves anything later.
            _moveToIndex = 0;
        }

        private void UpdatePagingButtons()
        {
            // Arrows show only where a page step is possible.
            previousArrow.Visible = _page > 0;
            nextArrow.Visible = _page < LastPage;
        }

        /// <summary>
        /// Move buttons are enabled only when the target stays in range. Up needs index ≥ 5 so
        /// index - 4 ≥ 1, and left needs index &gt; 1. Right needs a later entry, and down needs
        /// index ≤ Count - 5 so index + 4 is still an entry. Entry 0 never moves.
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
                // Count - 1 is compared, so with MaximumPrintCount 20, adding stays possible at 20
                // entries (19 < 20) and stops at 21.
                if (_cachedImages.Count - 1 < MyController.MaximumPrintCount)
                {
                    addPageBtn.Enabled = true;
                }
                else
                {
                    addPageBtn.Enabled = false;
                }
            }
            else
            {

                moveUp.Enabled = (_selectedCellIndex >= 5) ? true : false;
                moveRight.Enabled = (((_selectedCellIndex > 0) && (_selectedCellIndex < _cachedImages.Count - 1)) ? true : false);
                moveDown.Enabled = ((_selectedCellIndex > 0) && (_selectedCellIndex <= _cachedImages.Count - 5) ? true : false);
                moveLeft.Enabled = (_selectedCellIndex > 1) ? true : false;

                rotatePictureBtn.Enabled = true;
                editPictureBtn.Enabled = true;
                removePageBtn.Enabled = true;
                if (_cachedImages.Count - 1 < MyController.MaximumPrintCount)
                {
                    addPageBtn.Enabled = true;
                }
                else
                {
                    addPageBtn.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Hides the progress indicators and shows the page holding the selected entry. When
        /// nothing above index 0 is selected, it shows the page holding _initialImage, computed as
        /// (index + 1) / 16. Paging controls appear once there are 16 or more entries, and nothing
        /// here hides them again.
        /// </summary>
        private void DisplayThumbnails()
        {
            progressBar.Hide();
            preparingLabel.Hide();

            int page = _initialImage;
            if (_selectedCellIndex > 0)
            {
                page = _selectedCellIndex;
            }

            int nextPage = (page + 1) / NUMTHUMBNAILS;
            if (nextPage < 0)
            {
                nextPage = 0;
            }
            ForceShowPage(nextPage);

            if (_totalThumbnails > NUMTHUMBNAILS - 1)
            {
                trackBar.Show();
                buttonPageLeft.Show();
                buttonPageRight.Show();
            }
        }

        /// <summary>
        /// Builds the edit panel once with the twelve tags that anyButtonClick handles and reuses
        /// it until DisposeEditPanels. Each opening refreshes its buttons and plays the panel
        /// audio.
        /// </summary>
        private void editPictureBtn_Click(object sender, EventArgs e)
        {
            if (_editPanel == null)
            {
                ArrayList arr = new ArrayList();
                string[] stringArr = new string[]{"ZoomIn",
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
                                                          "ColorAdjustEditButton"};
                for (int i = 0; i < stringArr.Length; i++)
                {
                    arr.Add(stringArr[i]);
                }

                _editPanel = new FormEditPicturePanel(this, arr);
            }

            _editPanel.Owner = this;
            _editPanel.UpdateButtons();
            this.AudioKey = "FormPhotoBookComposition.EditPicturePanel.Audio";
            this.PlayAudio();
            _editPanel.Show();
        }

        /// <summary>
        /// Uses the same left-half/right-half rule as the Position setter: the left half gives the
        /// cell's index, the right half the next index. A point outside every visible cell returns
        /// _totalThumbnails, the end of the book.
        /// </summary>
        private int FindPage(Point pos)
        {
            int result = _totalThumbnails;
            for (int i = 0; i < _imageCells.Length; i++)
            {
                if (_imageCells[i].Visible)
                {
                    Rectangle bounds = _imageCells[i].Bounds;
                    if (bounds.Contains(pos))
                    {
                        if (pos.X <= _imageCells[i].Bounds.X + (_imageCells[i].Bounds.Width / 2))
                        {
                            result = _imageCells[i].CellIndex;
                        }
                        else
                        {
                            result = _imageCells[i].CellIndex + 1;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Selects the cell and prepares, but does not show, a half-transparent drag window holding
        /// its thumbnail at the pointer's screen position. A 100 ms timer then starts the drag
        /// unless a touch or Leave stops it first. There is no drag for the back cover, entry 0 or
        /// an entry without a rendered image.
        /// </summary>
        private void imageCell_MouseIsDown(object sender, EventArgs e)
        {
            SelectCell(sender);
            ImageCellSimple2x3 imgCell = sender as ImageCellSimple2x3;
            if (imgCell.CellIndex < 1)
                return;

            CachedImageInfo cache = (CachedImageInfo)_cachedImages[imgCell.CellIndex];
            if (cache.renderedImage == null)
                return;

            _dw = new DragWindow();
            _dw.Opacity = .5;
            // X and Y from the mouse arguments are relative to the cell, so the cell location is
            // added before PointToScreen.
            MouseEventArgs evnt = (MouseEventArgs)e;
            _dw.Location = this.PointToScreen(new Point(imgCell.Location.X + evnt.X, imgCell.Location.Y + evnt.Y));
            _dw.Image = (Image)cache.renderedImage;
            _dw.Width = cache.renderedImage.Width;
            _dw.Height = cache.renderedImage.Height;
            _dragStartTimer = new Timer();
            _dragStartTimer.Interval = 100;
            _dragStartTimer.Tick += new EventHandler(_dragStartTimer_Tick);
            _dragStartTimer.Start();
        }

        private void imageCell_Leave(object sender, EventArgs e)
        {
            KillDragStartTimer();
        }

        /// <summary>
        /// The delay passed without a tap: the window is shown, the drag begins with this form as
        /// target, and the paging arrows for the current page appear.
        /// </summary>
        private void _dragStartTimer_Tick(object sender, EventArgs e)
        {
            KillDragStartTimer();
            _dw.Show();
            _dw.StartDragging(this);
            UpdatePagingButtons();
        }

        private void KillDragStartTimer()
        {
            // Does nothing when no timer is pending, so it can be called repeatedly.
            if (_dragStartTimer != null)
            {
                _dragStartTimer.Stop();
                _dragStartTimer.Dispose();
                _dragStartTimer = null;
            }
        }

        /// <summary>
        /// Reopens the more-pictures panel when the controller's flag says it was open, creating it
        /// if needed. Pairs with DisposeEditPanels, which writes that flag before disposing the
        /// panel.
        /// </summary>
        private void ShowAnyPanels()
        {
            if (MyController.MorePicturesPanelVisible)
            {
                if (_morePicturesPanel == null)
                {
                    _morePicturesPanel = new FormMorePicturesPanel(this, MyController.CurrentProductItems);
                }
                _morePicturesPanel.Owner = this;
                _morePicturesPanel.Show();
            }
        }

        /// <summary>
        /// Closes both panels and drops their references. The more-pictures panel's visibility is
        /// written to the controller first, so leaving for an editor and returning restores it
        /// through ShowAnyPanels.
        /// </summary>
        private void DisposeEditPanels()
        {
            if (_editPanel != null)
            {
                if (_editPanel.Visible)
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
        /// Information box at a fixed position with one OK button; value is substituted into the
        /// text found under msgDBKey.
        /// </summary>
        private void PostRequirementWarning(string msgDBKey, string value)
        {
            KioskMessageBox dlg = new KioskMessageBox();
            dlg.ButtonDatabaseKeys = "Dialog.Button.OK";
            dlg.LabelDatabaseKeys = "Common.OK";
            dlg.AutoDismissButtonIndex = 0;
            dlg.AutoDismissSeconds = 0;
            dlg.BackgroundDatabaseKey = "Dialog.Background.Info";
            dlg.StartPosition = FormStartPosition.Manual;
            dlg.Location = new Point(10, 121);
            dlg.Owner = this;
            string message = Velneto.RetailPlatform.Media.
                MediaSupport.Instance.GetTextStringSubst(msgDBKey, value);
            dlg.MessageText = message;
            dlg.ShowDialog();
        }

        /// <summary>
        /// Hides the grid, progress indicators, insert bar, paging controls and arrows; callers
        /// reveal what they need afterwards.
        /// </summary>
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

        /// <summary>
        /// Also resets every cell's Quantity so no selection mark survives a redraw.
        /// </summary>
        protected virtual void HideCells()
        {
            for (int i = 0; i < _imageCells.Length; ++i)
            {
                _imageCells[i].Quantity = 0;
                _imageCells[i].Hide();
            }
        }

        /// <summary>
        /// With thumbnails already cached it draws at once. Otherwise it marks preparation in
        /// progress, sizes the progress bar to _totalThumbnails (40 pages give 40 steps of 1) and
        /// shows it with its label. It then starts the 200 ms render timer, whose tick requests
        /// every thumbnail.
        /// </summary>
        protected virtual void BeginPreparingThumbnails()
        {
            if (_cachedImages.Count > 0)
            {
                DisplayThumbnails();
            }
            else
            {
                _preparingThumbnails = true;
                progressBar.Value = 0;
                progressBar.Maximum = _totalThumbnails;
                progressBar.Show();
                GuiUtils.SetProgressBarColors(progressBar,
                                              MediaSupport.Instance.GetColor("ProgressBar.Background", Color.White),
                                              MediaSupport.Instance.GetColor("ProgressBar.Foreground", Color.Blue));
                preparingLabel.Show();
                ThumbnailRenderTimer.Start();
            }
        }
        #endregion

        #region IController Interface
        /// <summary>
        /// Everything the form needs from its controller: page counts and limits, the shared
        /// thumbnail list, per-page edit operations taking list indexes, and the ThumbnailReady and
        /// LeavingForm events.
        /// </summary>
        public interface IController
        {
            int NumberOfThumbnails { get; }
            int PageSize { set; }
            int ThumbnailSize { get; set; }
            int InitialDisplayImageIndex { get; }
            int PrintsOrdered { get; }
            int TotalSelectedImages { get; }
            int MaximumPrintCount { get; }
            ArrayList CachedImageList { get; }
            void EnteringForm();
            void ClearOutEverything();
            void AllThumbnailsReady(ArrayList thumbs);
            void NeedThumbnailImage(int index, int maxDimension);
            void RelocatePage(int oldIndex, int newIndex);
            string DefaultProductID { get; }
            event Preview.ThumbNailReadyHandler ThumbnailReady;
            event EventHandler LeavingForm;
            bool MorePicturesPanelVisible { get; set; }
            bool AddNewPictureToPage(int imageIndex, int pageIndex);
            void ChangeInput();
            List<IProductItem> CurrentProductItems { get; }
            bool RemovePage(int pageIndex);
            void RotatePicture(int pageIndex);
            void ZoomInPicture(int pageIndex);
            void ZoomOutPicture(int pageIndex);
            void PanLeft(int pageIndex);
            void PanRight(int pageIndex);
            void PanUp(int pageIndex);
            void PanDown(int pageIndex);
            void EnhancePictureEdit(int pageIndex);
            void RetouchPictureEdit(int pageIndex);
            void PetEyePictureEdit(int pageIndex);
            void RedEyePictureEdit(int pageIndex);
            void BritContPictureEdit(int pageIndex);
            void SepiaPictureEdit(int pageIndex);
            void ColorAdjustPictureEdit(int pageIndex);
            void ColorRestoreEdit(int pageIndex);
            void ZoomCropPictureEdit(int pageIndex);
            System.Drawing.Image GetBackCover();
            bool IsPricingEnabled { get; }
            string OrderTotal { get; }
            int RequiredMinimumQuantity { get; }
            bool CanPanLeft { get; }
            bool CanPanRight { get; }
            bool CanPanUp { get; }
            bool CanPanDown { get; }
            bool CanZoomIn { get; }
            bool CanZoomOut { get; }
            int ActivePage { get; }
        }

        /// <summary>
        /// The controller must implement IController; the as cast returns null otherwise.
        /// </summary>
        IController MyController
        {
            get
            {
                return this.Controller as IController;
            }
        }
        #endregion
    }
}
