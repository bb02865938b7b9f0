/*
 * Kiosk screen that shows the customer's pictures as pages of thumbnail cells and builds print
 * sheets from them. A controller, reached through MyController and the optional MyController2,
 * owns the pictures, quantities, sheets and totals. The form asks it for data one page at a time
 * and gets thumbnails and rendered sheets back through the ThumbnailReady and SheetReady events;
 * these can arrive off the UI thread and are marshalled back with BeginInvoke. KioskViewActivated
 * must run first on each visit: it sizes the pages, subscribes to the events, then shows the page
 * holding the initial image and the last sheet. Touches and button clicks change the selection
 * through the controller, then ShowPage, ShowSheet and UpdateOrderTotals bring the cells, the
 * sheet preview and the order fields back in step.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.PM.GUIComponents;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.AppObjects;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// Virtual members (cell count, cell factory, layout, button keys) let a subclass change the
	/// grid. The constructor reads them, so by C# rules the overrides run before the subclass
	/// constructor body, and they must not rely on fields that body assigns.
	/// </summary>
	[CLSCompliant(false)]
    public class FormBatchSelectThumbMultiXL : KioskFormBaseXL, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings, IKioskVersionLabelSettings
	{
		private System.ComponentModel.Container components = null;
        private LoggingHelper _logger;

        private ImageButton buttonPageLeft;
        private ImageButton buttonPageRight;
        private KioskTrackBar trackBar;
        protected OrderInformationFieldsXL orderFields;
        /// <summary>
        /// Created lazily by MyController, and only when there is no controller and DebugMode is
        /// on.
        /// </summary>
        private DummyController _dummy;
        /// <summary>
        /// Set from the AllowChangeLayout attribute. When true, remove-all asks for confirmation
        /// first. With no sheets, the remove-all button then stays enabled if the controller allows
        /// the middle button.
        /// </summary>
        private bool _allowChangeLayout;
        /// <summary>
        /// Format text for the trackbar's position label, loaded from media on first use and kept.
        /// </summary>
        private string _positionText;

        /// <summary>
        /// Overall thumbnail index used as the action context when no cell is expanded. ShowPage
        /// resets it to the first index of the page, and a touch sets it to the touched cell's
        /// index.
        /// </summary>
        protected int _initialImage;
        protected TransparentLabel transparentLabelSheetInfo;
        protected ImageButton imageButtonSheetDown;
        protected ImageButton imageButtonSheetUp;
        
        private ImageBox imageBoxHorzLine;
        private ImaViewer imaViewerSheet;
        private TransparentLabel transparentLabelPleaseWait;
        private System.Windows.Forms.Timer _pleaseWaitTimer;
        /// <summary>
        /// Placeholder put in the sheet viewer while a new sheet renders; KioskViewActivated picks
        /// it per default product.
        /// </summary>
        private System.Drawing.Image _blankProductPreview;
        private System.Windows.Forms.PictureBox panelLine2;
        private ImageButtonWithLabel buttonRemoveLast;
        private ImageButtonWithLabel buttonRemoveAll;
        private ImageButtonWithLabel buttonAddAll;

        /// <summary>
        /// Sheet now shown, where -1 means there are no sheets. The start value -2 matches neither
        /// a sheet nor -1, so the first ShowSheet call always puts up the blank preview.
        /// </summary>
        private int _sheet = -2;
        /// <summary>
        /// Both flags default to true and are switched off only by a "false" attribute; they govern
        /// how HandleAction and MaximumPrintCountCheck treat counts above the maximum.
        /// </summary>
        private bool _enforceMaxPrints = true;
        private bool _notifyMaxPrints = true;

        /// <summary>
        /// Passed to the controller as ThumbnailSize on each activation.
        /// </summary>
        protected virtual int MaximumImageDimension
        {
            get { return 243; }
        }
        /// <summary>
        /// Number of cells per page. It fixes the size of the cell array built once in the
        /// constructor, the page size sent to the controller, and all page arithmetic. An override
        /// must therefore stay constant for the form's life and be at least 1.
        /// </summary>
        protected virtual int ImageCellCount
        {
            get { return 8; }
        }
        /// <summary>
        /// First cell index whose expansion locks the trackbar knob; with 8 cells in 4 columns that
        /// is the second row, cells 4 to 7.
        /// </summary>
        protected virtual int BottomRowStartsAt
        {
            get { return 4; }
        }

        //Fields to handle lay out of image cells.
        protected int _numCols = 4;
        /// <summary>
        /// The column and row gaps are added to a cell's width and height to give the pitch between
        /// cells; the start gaps offset the whole grid from the form's top-left corner.
        /// </summary>
        protected int _colGap = 7;
        protected int _rowGap = 145;
        protected int _startColGap = 118;
        protected int _startRowGap = 105;

        /// <summary>
        /// Built once and reused for every page; ShowPage only rebinds each cell's CellIndex and
        /// content.
        /// </summary>
        private IBatchSelectionImageCell3[] _imageCells;

        /// <summary>
        /// Reads optional attributes from the view's navigator. The flag values are lowercased
        /// before comparing, so any value other than "false" or "true" keeps the default: enforce
        /// and notify on, layout changes off.
        /// </summary>
        public FormBatchSelectThumbMultiXL(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            this.transparentLabelPleaseWait.Visible = false;
            _logger = new LoggingHelper("FormBatchSelectThumbMulti");

            string attribute = viewSettings.Navigator.GetAttribute("EnforceMaxPrints", "");
            if (attribute != null && attribute.ToLower().Equals("false"))
                _enforceMaxPrints = false;

            attribute = viewSettings.Navigator.GetAttribute("NotifyMaxPrints", "");
            if (attribute != null && attribute.ToLower().Equals("false"))
                _notifyMaxPrints = false;

            attribute = viewSettings.Navigator.GetAttribute("AllowChangeLayout", "");
            if (attribute != null && attribute.ToLower().Equals("true"))
                _allowChangeLayout = true;

            // Non-empty Btn1 and Btn2 attributes replace the image and text keys that the designer
            // gave the add-all and remove-all buttons.
            attribute = viewSettings.Navigator.GetAttribute("Btn1Bitamp", "");
            if (attribute != null && attribute.Length > 0)
                this.buttonAddAll.DatabaseKey = attribute;

            attribute = viewSettings.Navigator.GetAttribute("Btn1Text", "");
            if (attribute != null && attribute.Length > 0)
                this.buttonAddAll.TextDatabaseKey = attribute;

            attribute = viewSettings.Navigator.GetAttribute("Btn2Bitamp", "");
            if (attribute != null && attribute.Length > 0)
                this.buttonRemoveAll.DatabaseKey = attribute;

            attribute = viewSettings.Navigator.GetAttribute("Btn2Text", "");
            if (attribute != null && attribute.Length > 0)
                this.buttonRemoveAll.TextDatabaseKey = attribute;

            // Cells are created last so the designer controls already exist. Each cell goes to
            // z-order 0, in front of them.
            _imageCells = CreateImageCells();
        }

        protected IBatchSelectionImageCell3[] ImageCell
        {
            get { return _imageCells; }
        }
        /// <summary>
        /// Casts to TN8ImageCellXL. A subclass whose InstantiateImageCell returns another cell type
        /// must override this too, or the cast throws InvalidCastException. The edits key set here
        /// is replaced by the no-enlargements key on every activation.
        /// </summary>
        protected virtual void InitializeImageCell(IBatchSelectionImageCell3 cell, int index)
        {
            TN8ImageCellXL imageCell = (TN8ImageCellXL)cell;
            imageCell.EditsButtonVisible = true;
            imageCell.ExpandedBackgroundDatabaseKey = "TN8ImageCellXL.ExpandedBackground";
            imageCell.EditsButtonDatabaseKey = CellEditsAndEnlargementsButtonKey;
            imageCell.EditsButtonLabelDatabaseKey = "FormBatchSelectTN.EditsAndEnlargements";
            imageCell.RegularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
            imageCell.SelectionIconNotSelectedDatabaseKey = "TN8ImageCellXL.UnselectedIcon";
            imageCell.SelectionIconSelectedDatabaseKey = "TN8ImageCellXL.SelectedIcon";
            imageCell.WarningGlyphDatabaseKey = "TN8ImageCellXL.WarningGlyph";
            imageCell.Name = "imageCell" + index;
        }
        /// <summary>
        /// Lays cells out row by row. For example, index 6 with 4 columns gives row 1 and column 2,
        /// so x = 118 + 2 × (7 + width) and y = 105 + 1 × (145 + height). The pitch comes from the
        /// cell passed in, so every cell should share one size.
        /// </summary>
        protected virtual Point ImageCellLocation(int index, Control cell)
        {
            int cols = _numCols;
            int cellWidthPlusGap = _colGap + cell.Width;
            int cellHeightPlusGap = _rowGap + cell.Height;

            int row = index / cols;
            int col = index % cols;

            return new Point(_startColGap + (col * cellWidthPlusGap), _startRowGap + (row * cellHeightPlusGap));
        }
        protected virtual IBatchSelectionImageCell3 InstantiateImageCell()
        {
           return new Velneto.PM.GUIComponents.TN8ImageCellXL();
        }
        protected virtual string CellEditsNoEnlargementsButtonKey
        {
            get {return "TN8ImageCellXL.EditsNoEnlargements";}
        }
        protected virtual string CellEditsAndEnlargementsButtonKey
        {
            get {return "TN8ImageCellXL.EditsEnlargements";}
        }
        /// <summary>
        /// Forwards the cell's overall thumbnail index, not its position on the page, to the second
        /// controller interface.
        /// </summary>
        protected virtual void imageCell_ExtractVideoButtonClicked(object sender, System.EventArgs e)
        {
            IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
            if (cell != null)
                this.MyController2.ExtractVideoThumbnailClicked(cell.CellIndex);
        }
   
        /// <summary>
        /// Passes the cell's overall thumbnail index to the controller's edit handling.
        /// </summary>
        protected virtual void imageCell_EditsButtonClicked(object sender, System.EventArgs e)
        {
            IBatchSelectionImageCell3 imageCell = sender as IBatchSelectionImageCell3;
            if (imageCell != null)
                this.MyController.EditThumbnailClicked(imageCell.CellIndex);
        }     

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.buttonPageLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPageRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.trackBar = new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFieldsXL();
            this.transparentLabelSheetInfo = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageButtonSheetDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButtonSheetUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageBoxHorzLine = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imaViewerSheet = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.transparentLabelPleaseWait = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.panelLine2 = new System.Windows.Forms.PictureBox();
            this.buttonRemoveLast = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonRemoveAll = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonAddAll = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            ((System.ComponentModel.ISupportInitialize)(this.panelLine2)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonPageLeft
            // 
            this.buttonPageLeft.AutoClickEnabled = true;
            this.buttonPageLeft.AutoClicksPerSecond = 10F;
            this.buttonPageLeft.DatabaseKey = "Common.LongArrowPrev";
            this.buttonPageLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel3;
            this.buttonPageLeft.Hilighted = false;
            this.buttonPageLeft.IdentifierForControl = null;
            this.buttonPageLeft.Location = new System.Drawing.Point(49, 985);
            this.buttonPageLeft.Name = "buttonPageLeft";
            this.buttonPageLeft.SecureLogging = false;
            this.buttonPageLeft.Size = new System.Drawing.Size(44, 44);
            this.buttonPageLeft.StaticContentControl = true;
            this.buttonPageLeft.TabIndex = 15;
            this.buttonPageLeft.Text = "imageButton1";
            this.buttonPageLeft.TextAlignLocked = false;
            this.buttonPageLeft.TextColorKey = null;
            this.buttonPageLeft.TextDatabaseKey = null;
            this.buttonPageLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel3;
            this.buttonPageLeft.TextMargin = 0;
            this.buttonPageLeft.TextOpacity = ((byte)(255));
            this.buttonPageLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageLeft.TextUseParentText = false;
            this.buttonPageLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPageLeft.AutoClick += new System.EventHandler(this.buttonPageLeft_Click);
            this.buttonPageLeft.Click += new System.EventHandler(this.buttonPageLeft_Click);
            // 
            // buttonPageRight
            // 
            this.buttonPageRight.AutoClickEnabled = true;
            this.buttonPageRight.AutoClicksPerSecond = 10F;
            this.buttonPageRight.DatabaseKey = "Common.LongArrowNext";
            this.buttonPageRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel3;
            this.buttonPageRight.Hilighted = false;
            this.buttonPageRight.IdentifierForControl = null;
            this.buttonPageRight.Location = new System.Drawing.Point(1387, 985);
            this.buttonPageRight.Name = "buttonPageRight";
            this.buttonPageRight.SecureLogging = false;
            this.buttonPageRight.Size = new System.Drawing.Size(44, 44);
            this.buttonPageRight.StaticContentControl = true;
            this.buttonPageRight.TabIndex = 16;
            this.buttonPageRight.Text = "buttonPageRight";
            this.buttonPageRight.TextAlignLocked = false;
            this.buttonPageRight.TextColorKey = null;
            this.buttonPageRight.TextDatabaseKey = null;
            this.buttonPageRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel3;
            this.buttonPageRight.TextMargin = 0;
            this.buttonPageRight.TextOpacity = ((byte)(255));
            this.buttonPageRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageRight.TextUseParentText = false;
            this.buttonPageRight.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPageRight.AutoClick += new System.EventHandler(this.buttonPageRight_Click);
            this.buttonPageRight.Click += new System.EventHandler(this.buttonPageRight_Click);
            // 
            // trackBar
            // 
            this.trackBar.BackColor = System.Drawing.Color.White;
            this.trackBar.BarKey = "FormBatchSelectTN.TrackbarBackground";
            this.trackBar.DrawBarToWidth = true;
            this.trackBar.IdentifierForControl = null;
            this.trackBar.KnobKey = "FormBatchSelectTN.TrackbarKnob";
            this.trackBar.LocalizedCoordsLanguage = "";
            this.trackBar.Location = new System.Drawing.Point(93, 985);
            this.trackBar.Maximum = 100;
            this.trackBar.Minimum = 0;
            this.trackBar.Name = "trackBar";
            this.trackBar.PositionTextBackgroundVisible = true;
            this.trackBar.PositionTextBorderVisible = true;
            this.trackBar.Size = new System.Drawing.Size(1293, 44);
            this.trackBar.StaticContentControl = true;
            this.trackBar.TabIndex = 17;
            this.trackBar.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel1;
            this.trackBar.Value = 100;
            this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
            this.trackBar.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar.StringRequest(this.trackBar_PositionTextNeeded);
            this.trackBar.Click += new System.EventHandler(this.trackBar_Click);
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
            this.orderFields.OrderTotalVisible = true;
            this.orderFields.PrintsOrdered = "";
            this.orderFields.PrintsOrderedVisible = true;
            this.orderFields.PrintsRemaining = "";
            this.orderFields.PrintsRemainingVisible = false;
            this.orderFields.setPrintsOrderedLabel = "OrderInformation.PrintsOrdered";
            this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
            this.orderFields.Size = new System.Drawing.Size(421, 175);
            this.orderFields.StaticContentControl = true;
            this.orderFields.TabIndex = 24;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            // 
            // transparentLabelSheetInfo
            // 
            this.transparentLabelSheetInfo.DatabaseKey = null;
            this.transparentLabelSheetInfo.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelSheetInfo.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel2;
            this.transparentLabelSheetInfo.ForeColor = System.Drawing.Color.White;
            this.transparentLabelSheetInfo.IdentifierForControl = null;
            this.transparentLabelSheetInfo.Location = new System.Drawing.Point(1583, 488);
            this.transparentLabelSheetInfo.Name = "transparentLabelSheetInfo";
            this.transparentLabelSheetInfo.Size = new System.Drawing.Size(232, 60);
            this.transparentLabelSheetInfo.StaticContentControl = true;
            this.transparentLabelSheetInfo.TabIndex = 29;
            this.transparentLabelSheetInfo.Text = "label";
            this.transparentLabelSheetInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelSheetInfo.TextAlignLocked = false;
            this.transparentLabelSheetInfo.TextColorKey = null;
            this.transparentLabelSheetInfo.TextDatabaseKey = null;
            this.transparentLabelSheetInfo.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel2;
            this.transparentLabelSheetInfo.TextMargin = 0;
            this.transparentLabelSheetInfo.TextOpacity = ((byte)(255));
            this.transparentLabelSheetInfo.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelSheetInfo.TextUseParentText = true;
            this.transparentLabelSheetInfo.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageButtonSheetDown
            // 
            this.imageButtonSheetDown.DatabaseKey = "Common.LongArrowNext";
            this.imageButtonSheetDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel3;
            this.imageButtonSheetDown.Hilighted = false;
            this.imageButtonSheetDown.IdentifierForControl = null;
            this.imageButtonSheetDown.Location = new System.Drawing.Point(1821, 495);
            this.imageButtonSheetDown.Name = "imageButtonSheetDown";
            this.imageButtonSheetDown.SecureLogging = false;
            this.imageButtonSheetDown.Size = new System.Drawing.Size(44, 44);
            this.imageButtonSheetDown.StaticContentControl = true;
            this.imageButtonSheetDown.TabIndex = 30;
            this.imageButtonSheetDown.Text = null;
            this.imageButtonSheetDown.TextAlignLocked = false;
            this.imageButtonSheetDown.TextColorKey = null;
            this.imageButtonSheetDown.TextDatabaseKey = null;
            this.imageButtonSheetDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel3;
            this.imageButtonSheetDown.TextMargin = 0;
            this.imageButtonSheetDown.TextOpacity = ((byte)(255));
            this.imageButtonSheetDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSheetDown.TextUseParentText = false;
            this.imageButtonSheetDown.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSheetDown.Click += new System.EventHandler(this.imageButtonSheetDown_Click);
            // 
            // imageButtonSheetUp
            // 
            this.imageButtonSheetUp.DatabaseKey = "Common.LongArrowPrev";
            this.imageButtonSheetUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel3;
            this.imageButtonSheetUp.Hilighted = false;
            this.imageButtonSheetUp.IdentifierForControl = null;
            this.imageButtonSheetUp.Location = new System.Drawing.Point(1525, 495);
            this.imageButtonSheetUp.Name = "imageButtonSheetUp";
            this.imageButtonSheetUp.SecureLogging = false;
            this.imageButtonSheetUp.Size = new System.Drawing.Size(44, 44);
            this.imageButtonSheetUp.StaticContentControl = true;
            this.imageButtonSheetUp.TabIndex = 31;
            this.imageButtonSheetUp.Text = null;
            this.imageButtonSheetUp.TextAlignLocked = false;
            this.imageButtonSheetUp.TextColorKey = null;
            this.imageButtonSheetUp.TextDatabaseKey = null;
            this.imageButtonSheetUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel3;
            this.imageButtonSheetUp.TextMargin = 0;
            this.imageButtonSheetUp.TextOpacity = ((byte)(255));
            this.imageButtonSheetUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSheetUp.TextUseParentText = false;
            this.imageButtonSheetUp.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonSheetUp.Click += new System.EventHandler(this.imageButtonSheetUp_Click);
            // 
            // imageBoxHorzLine
            // 
            this.imageBoxHorzLine.DatabaseKey = "FormBatchSelectThumbMulti.HorizontalLine";
            this.imageBoxHorzLine.IdentifierForControl = "FormBatchSelectThumbMulti.HorizontalLine";
            this.imageBoxHorzLine.Location = new System.Drawing.Point(720, 506);
            this.imageBoxHorzLine.Name = "imageBoxHorzLine";
            this.imageBoxHorzLine.Size = new System.Drawing.Size(290, 3);
            this.imageBoxHorzLine.StaticContentControl = false;
            this.imageBoxHorzLine.TabIndex = 33;
            // 
            // imaViewerSheet
            // 
            this.imaViewerSheet.BackColor = System.Drawing.Color.Gray;
            this.imaViewerSheet.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imaViewerSheet.ForeColor = System.Drawing.Color.White;
            this.imaViewerSheet.Location = new System.Drawing.Point(1539, 256);
            this.imaViewerSheet.Name = "imaViewerSheet";
            this.imaViewerSheet.Size = new System.Drawing.Size(322, 209);
            this.imaViewerSheet.TabIndex = 34;
            // 
            // transparentLabelPleaseWait
            // 
            this.transparentLabelPleaseWait.DatabaseKey = "TN6ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelPleaseWait.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel3;
            this.transparentLabelPleaseWait.ForeColor = System.Drawing.Color.White;
            this.transparentLabelPleaseWait.IdentifierForControl = null;
            this.transparentLabelPleaseWait.Location = new System.Drawing.Point(1539, 256);
            this.transparentLabelPleaseWait.Name = "transparentLabelPleaseWait";
            this.transparentLabelPleaseWait.Size = new System.Drawing.Size(322, 209);
            this.transparentLabelPleaseWait.StaticContentControl = true;
            this.transparentLabelPleaseWait.TabIndex = 35;
            this.transparentLabelPleaseWait.Text = "transparentLabel1";
            this.transparentLabelPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelPleaseWait.TextAlignLocked = false;
            this.transparentLabelPleaseWait.TextColorKey = "ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.TextDatabaseKey = "TN6ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel3;
            this.transparentLabelPleaseWait.TextMargin = 0;
            this.transparentLabelPleaseWait.TextOpacity = ((byte)(255));
            this.transparentLabelPleaseWait.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.TextUseParentText = false;
            this.transparentLabelPleaseWait.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // panelLine2
            // 
            this.panelLine2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            this.panelLine2.Location = new System.Drawing.Point(1489, 770);
            this.panelLine2.Name = "panelLine2";
            this.panelLine2.Size = new System.Drawing.Size(421, 1);
            this.panelLine2.TabIndex = 41;
            this.panelLine2.TabStop = false;
            // 
            // buttonRemoveLast
            // 
            this.buttonRemoveLast.ButtonSize = new System.Drawing.Size(111, 91);
            this.buttonRemoveLast.Checked = false;
            this.buttonRemoveLast.DatabaseKey = "FormBatchSelectTN.RemoveLast";
            this.buttonRemoveLast.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel2;
            this.buttonRemoveLast.Hilighted = false;
            this.buttonRemoveLast.IdentifierForControl = null;
            this.buttonRemoveLast.Location = new System.Drawing.Point(1766, 590);
            this.buttonRemoveLast.Name = "buttonRemoveLast";
            this.buttonRemoveLast.SecureLogging = false;
            this.buttonRemoveLast.Size = new System.Drawing.Size(133, 165);
            this.buttonRemoveLast.StaticContentControl = true;
            this.buttonRemoveLast.TabIndex = 47;
            this.buttonRemoveLast.Text = "buttonRemoveLast_WL";
            this.buttonRemoveLast.TextAlignLocked = false;
            this.buttonRemoveLast.TextColorKey = "Dialog.ButtonText";
            this.buttonRemoveLast.TextDatabaseKey = "FormBatchSelectThumbMulti.RemoveLast";
            this.buttonRemoveLast.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel2;
            this.buttonRemoveLast.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonRemoveLast.TextMargin = 0;
            this.buttonRemoveLast.TextOpacity = ((byte)(255));
            this.buttonRemoveLast.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonRemoveLast.TextUseParentText = false;
            this.buttonRemoveLast.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonRemoveLast.UseVisualStyleBackColor = true;
            this.buttonRemoveLast.Click += new System.EventHandler(this.buttonRemoveLast_Click);
            // 
            // buttonRemoveAll
            // 
            this.buttonRemoveAll.ButtonSize = new System.Drawing.Size(111, 91);
            this.buttonRemoveAll.Checked = false;
            this.buttonRemoveAll.DatabaseKey = "FormBatchSelectTN.DeselectAll";
            this.buttonRemoveAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel2;
            this.buttonRemoveAll.Hilighted = false;
            this.buttonRemoveAll.IdentifierForControl = null;
            this.buttonRemoveAll.Location = new System.Drawing.Point(1627, 590);
            this.buttonRemoveAll.Name = "buttonRemoveAll";
            this.buttonRemoveAll.SecureLogging = false;
            this.buttonRemoveAll.Size = new System.Drawing.Size(133, 165);
            this.buttonRemoveAll.StaticContentControl = true;
            this.buttonRemoveAll.TabIndex = 46;
            this.buttonRemoveAll.Text = "buttonRemoveAll";
            this.buttonRemoveAll.TextAlignLocked = false;
            this.buttonRemoveAll.TextColorKey = "Dialog.ButtonText";
            this.buttonRemoveAll.TextDatabaseKey = "FormBatchSelectThumbMulti.DeselectAll";
            this.buttonRemoveAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel2;
            this.buttonRemoveAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonRemoveAll.TextMargin = 0;
            this.buttonRemoveAll.TextOpacity = ((byte)(255));
            this.buttonRemoveAll.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonRemoveAll.TextUseParentText = false;
            this.buttonRemoveAll.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonRemoveAll.UseVisualStyleBackColor = true;
            this.buttonRemoveAll.Click += new System.EventHandler(this.buttonRemoveAll_Click);
            // 
            // buttonAddAll
            // 
            this.buttonAddAll.ButtonSize = new System.Drawing.Size(111, 91);
            this.buttonAddAll.Checked = false;
            this.buttonAddAll.DatabaseKey = "FormBatchSelectTN.SelectAll";
            this.buttonAddAll.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel2;
            this.buttonAddAll.Hilighted = false;
            this.buttonAddAll.IdentifierForControl = null;
            this.buttonAddAll.Location = new System.Drawing.Point(1489, 590);
            this.buttonAddAll.Name = "buttonAddAll";
            this.buttonAddAll.SecureLogging = false;
            this.buttonAddAll.Size = new System.Drawing.Size(133, 165);
            this.buttonAddAll.StaticContentControl = true;
            this.buttonAddAll.TabIndex = 45;
            this.buttonAddAll.Text = "buttonAddAll";
            this.buttonAddAll.TextAlignLocked = false;
            this.buttonAddAll.TextColorKey = "Dialog.ButtonText";
            this.buttonAddAll.TextDatabaseKey = "FormBatchSelectThumbMulti.SelectAll";
            this.buttonAddAll.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FormScreenLevel2;
            this.buttonAddAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.buttonAddAll.TextMargin = 0;
            this.buttonAddAll.TextOpacity = ((byte)(255));
            this.buttonAddAll.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonAddAll.TextUseParentText = false;
            this.buttonAddAll.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonAddAll.UseVisualStyleBackColor = true;
            this.buttonAddAll.Click += new System.EventHandler(this.buttonAddAll_Click);
            // 
            // FormBatchSelectThumbMultiXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.imageButtonSheetUp);
            this.Controls.Add(this.buttonRemoveLast);
            this.Controls.Add(this.buttonRemoveAll);
            this.Controls.Add(this.buttonAddAll);
            this.Controls.Add(this.panelLine2);
            this.Controls.Add(this.trackBar);
            this.Controls.Add(this.transparentLabelPleaseWait);
            this.Controls.Add(this.imaViewerSheet);
            this.Controls.Add(this.imageBoxHorzLine);
            this.Controls.Add(this.imageButtonSheetDown);
            this.Controls.Add(this.transparentLabelSheetInfo);
            this.Controls.Add(this.buttonPageRight);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.buttonPageLeft);
            this.Name = "FormBatchSelectThumbMultiXL";
            this.ShowInTaskbar = false;
            this.Text = "FormBatchSelectThumbMultiXL";
            this.Controls.SetChildIndex(this.buttonPageLeft, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.buttonPageRight, 0);
            this.Controls.SetChildIndex(this.transparentLabelSheetInfo, 0);
            this.Controls.SetChildIndex(this.imageButtonSheetDown, 0);
            this.Controls.SetChildIndex(this.imageBoxHorzLine, 0);
            this.Controls.SetChildIndex(this.imaViewerSheet, 0);
            this.Controls.SetChildIndex(this.transparentLabelPleaseWait, 0);
            this.Controls.SetChildIndex(this.trackBar, 0);
            this.Controls.SetChildIndex(this.panelLine2, 0);
            this.Controls.SetChildIndex(this.buttonAddAll, 0);
            this.Controls.SetChildIndex(this.buttonRemoveAll, 0);
            this.Controls.SetChildIndex(this.buttonRemoveLast, 0);
            this.Controls.SetChildIndex(this.imageButtonSheetUp, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelLine2)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// With no thumbnails no audio key is returned, so no prompt plays while the form backs
        /// out; setting always goes to the base.
        /// </summary>
        protected override string AudioKey
        {
            get
            {
                if (this.MyController.NumberOfThumbnails < 1)
                    return null;
                return base.AudioKey;
            }
            set
            {
                base.AudioKey = value;
            }
        }

        /// <summary>
        /// True between activation and leaving. The thumbnail and sheet callbacks drop any result
        /// that arrives while it is false.
        /// </summary>
        protected bool _formActive = false;

        public virtual void KioskViewActivated()
        {
            _formActive = true;
            // Resetting _page makes the ShowPage call below redraw, even when the initial page
            // equals the one last shown.
            this._page = -1;
            // Thumbnail size and page size are given before EnteringForm so that the controller
            // starts with them.
            this.MyController.ThumbnailSize = this.MaximumImageDimension;
            this.MyController.PageSize = this.ImageCellCount;
            this.MyController.EnteringForm();
            // Removing before adding leaves exactly one subscription per event, even when the form
            // is activated again without LeavingForm having fired.
            this.MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
            this.MyController.ThumbnailReady += new ThumbNailReadyHandler(MyController_ThumbnailReady);
            this.MyController.SheetReady -= new ThumbNailReadyHandler(MyController_SheetReady);
            this.MyController.SheetReady += new ThumbNailReadyHandler(MyController_SheetReady);
            this.MyController.LeavingForm -= new EventHandler(MyController_LeavingForm);
            this.MyController.LeavingForm += new EventHandler(MyController_LeavingForm);
            
            // Looks for a blank preview keyed by the default product and falls back to the generic
            // blank layout.
            string defaultLayout = "FormBatchSelectThumbMulti.blank_" + MyController.DefaultProductID;
            if (MediaSupport.Instance.IsValidBitmap(defaultLayout))
                _blankProductPreview = MediaSupport.Instance.GetBitmap(defaultLayout);
            else
                _blankProductPreview = MediaSupport.Instance.GetBitmap("FormBatchSelectThumbMulti.blank_layout");
            
            
            // Every cell's edits button goes back to the no-enlargements key and the plain edits
            // label.
            for (int i = 0; i < this.ImageCellCount; i++)
            {
                this.ImageCell[i].EditsButtonDatabaseKey = this.CellEditsNoEnlargementsButtonKey;
                this.ImageCell[i].EditsButtonLabelDatabaseKey = "FormBatchSelectTN.Edits";
            }

            // Set before UpdateOrderTotals, which reads this visibility to decide what to refresh.
            this.orderFields.OrderTotalVisible = this.MyController.ShowOrderTotal;
            
            UpdateOrderTotals();

            // With no thumbnails the user is told and sent back. Pressing button 1 also opens a
            // list of the controller's directory listing, split on semicolons into one row per
            // item.
            if (this.MyController.NumberOfThumbnails <= 0)
            {
                _logger.LogWarn("No valid images - backing up");
                KioskMessageBoxXL theMessageBoxForm = new KioskMessageBoxXL();

                theMessageBoxForm.TextColor = Color.White;
                theMessageBoxForm.LabelDatabaseKeys = "Common.OK,Common.CheckMedia";
                theMessageBoxForm.ButtonDatabaseKeys = "Dialog.Button.OK,FormOrderSummary.ReviewItems";
                theMessageBoxForm.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
                theMessageBoxForm.BackgroundDatabaseKey = "Dialog.Background.Alert";
                theMessageBoxForm.ShowDialog();

                if (theMessageBoxForm.ButtonPressed == 1) // check media
                {
                    FormViewFileList theMessageBoxForm2 = new FormViewFileList();

                    theMessageBoxForm2.LabelDatabaseKeys = "Common.OK";
                    theMessageBoxForm2.ButtonDatabaseKeys = "Dialog.Button.OK";

                    theMessageBoxForm2.messageLabel.Items.Clear();

                    string[] theListings = MyController.DirListing().ToString().Split(';');

                    foreach (string item in theListings)
                    {
                        theMessageBoxForm2.messageLabel.Items.Add(item);
                    }

                    theMessageBoxForm2.BackgroundDatabaseKey = "Dialog.Background.Alert";

                    theMessageBoxForm2.ShowDialog();
                }

                // Going back is posted, so it runs after this activation call has returned rather
                // than inside it.
                this.BeginInvoke(new NoImagesFoundDelegate(NoImagesFound));
                return;
            }

            // Integer division picks the page: index 13 with 8 cells opens page 1. _initialImage
            // is set after ShowPage because ShowPage overwrites it with the page's first index,
            // which is 8 here.
            int initialIndex = this.MyController.InitialDisplayImageIndex;
            this.ShowPage(initialIndex / this.ImageCellCount);
            this._initialImage = initialIndex;
            // Shows the last sheet. With no sheets that is index -1, which ShowSheet treats as the
            // empty state.
            this.ShowSheet(this.MyController.GetNumberOfSheets() - 1);
            return;
        }

        public void KioskViewRemoved()
        {
            _formActive = false;
        }

        #region IKioskActionSettings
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
            get { return "FormBatchSelectTN.ActionLabel"; }
        }
        #endregion

        /// <summary>
        /// Zero prints always stops with a warning, and a maximum of -1 means there is no limit.
        /// Above the limit, enforcement blocks the action. Otherwise the warning shows if
        /// notification is on and the controller's warned flag is clear, and the action goes ahead.
        /// Example: maximum 50 with 60 ordered either warns and stays, or warns the first time and
        /// moves on.
        /// </summary>
        public override void HandleAction()
        {
            int printsOrdered = this.MyController.PrintsOrdered;
            int maximumCount = this.MyController.MaximumPrintCount;
            if (printsOrdered == 0)
            {
                ShowNoPrintsWarning();
                return;
            }
            if (printsOrdered <= maximumCount || maximumCount == -1)
            {
                this.MyController.HandleAction(this.ContextIndex);
                return;
            }
            if (_enforceMaxPrints)
            {
                ShowPrintsExceededWarning(maximumCount);
                return;
            }
            if (!this.MyController.PrintsExceededWarningDisplayed && _notifyMaxPrints)
                ShowPrintsExceededWarning(maximumCount);
            this.MyController.HandleAction(this.ContextIndex);
        }

        protected override bool VerifyStartOver()
        {
            bool result = base.VerifyStartOver();
            return result;
        }

        /// <summary>
        /// Going back is allowed only when the user confirms that changes will be lost.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            bool result = ShowDiscardChangesWarning();
            return result;
        }

        /// <summary>
        /// Goes back only when the controller handles "previous"; otherwise the form stays on
        /// screen.
        /// </summary>
        protected void NoImagesFound()
        {
            IKioskPreviousHandler previousHandler = this.Controller as IKioskPreviousHandler;
            if (previousHandler != null)
                previousHandler.HandlePrevious();
        }

        #region Methods to create the image cells to an arbitrary number
        /// <summary>
        /// Fills the array in index order. Each cell is added to Controls and brought to the front,
        /// so cell controls sit above the designer controls.
        /// </summary>
        private IBatchSelectionImageCell3[] CreateImageCells()
        {
            IBatchSelectionImageCell3[] theArray = new IBatchSelectionImageCell3[this.ImageCellCount];
            for (int i = 0; i < this.ImageCellCount; i++)
            {
                theArray[i] = this.CreateImageCell(i);
                this.Controls.Add((Control)theArray[i]);
                this.Controls.SetChildIndex((Control)theArray[i], 0);
            }
            return theArray;
        }

        /// <summary>
        /// Puts a new cell in a neutral state: picture hidden, quantity 0, no maximum. It also
        /// hooks the cell's touch, edits and video events. The CellIndex of 0 is overwritten by
        /// ShowPage. The location uses the cell's size from before InitializeImageCell runs, so a
        /// size change made there does not move the grid.
        /// </summary>
        private IBatchSelectionImageCell3 CreateImageCell(int index)
        {
            IBatchSelectionImageCell3 theCell = this.InstantiateImageCell();
            theCell.CellIndex = 0;
            theCell.EditsButtonVisible = true;
            theCell.Expanded = false;
            // Cells with the fourth interface get a title instead of a filename; ShowPage makes
            // the same choice.
            if (theCell is IBatchSelectionImageCell4)
                ((IBatchSelectionImageCell4)theCell).Title = "";
            else
                theCell.Filename = "";
            theCell.ImageID = "";
            theCell.MaximumQuantity = -1;
            theCell.PictureVisible = false;
            theCell.ProductInfo = "0 - 0 - ";
            theCell.Quantity = 0;
            theCell.QuantityControlsVisible = false;
            theCell.Selectable = true;
            theCell.ToggleMode = false;
            theCell.WarningVisible = false;
            theCell.EditsButtonClicked += new EventHandler(imageCell_EditsButtonClicked);
            theCell.ImageCellTouched += new EventHandler(this.imageCell_ImageCellTouched);
            theCell.ExtractVideoButtonClicked += new EventHandler(this.imageCell_ExtractVideoButtonClicked);

            Control cell = (Control)theCell;
            cell.Location = this.ImageCellLocation(index, cell);

            this.InitializeImageCell(theCell, index);
            return theCell;
        }
        #endregion

        #region Tracbar locking methods
        /// <summary>
        /// Locks the knob while any bottom-row cell is expanded; trackBar_Click collapses the cells
        /// and clears the lock.
        /// </summary>
        private void LockTrackbarKnobIfNecessary()
        {
            for (int i = this.BottomRowStartsAt; i < this.ImageCellCount; i++)
            {
                if (this.ImageCell[i].Expanded)
                {
                    trackBar.KnobLocked = true;
                    return;
                }
            }
            trackBar.KnobLocked = false;
        }
        #endregion

        #region Paging methods - reworked
        /// <summary>
        /// -1 means no page is shown. ShowPage does nothing when asked for the current page, so
        /// ForceShowPage clears this value to force a redraw.
        /// </summary>
        private int _page = -1;

        private void ForceShowPage(int page)
        {
            _page = -1;
            ShowPage(page);
        }

        /// <summary>
        /// Rebinds every cell to the thumbnails of the given page and tells the controller about
        /// it. The pictures arrive later through MyController_ThumbnailReady.
        /// </summary>
        private void ShowPage(int page)
        {
            if (_page == page)
                return;
            _page = page;
            _initialImage = _page * this.ImageCellCount;
            
            // The arrows and the trackbar are enabled only when there is more than one page, that
            // is, when LastPage is not 0.
            bool enablePageArrows = (this.LastPage != 0);
            buttonPageRight.Enabled = enablePageArrows;
            buttonPageLeft.Enabled = enablePageArrows;
           
            if (enablePageArrows)
            {
                trackBar.Minimum = 0;
                trackBar.Maximum = this.LastPage;
                trackBar.Value = page;
                trackBar.Enabled = true;
            }
            else
            {
                trackBar.Enabled = false;
            }
            
            int numberOfThumbnails = this.MyController.NumberOfThumbnails;
            for (int i = 0; i < ImageCellCount; i++)
            {
                IBatchSelectionImageCell3 cell = this.ImageCell[i];                
                cell.PleaseWaitVisible = false;
                cell.Selectable = true;
                // Cell i on page p shows thumbnail p × count + i, and cells past the last
                // thumbnail are hidden. With 20 thumbnails and 8-cell pages, page 2 covers 16 to
                // 23, so cells 4 to 7 are hidden.
                cell.CellIndex = _page * this.ImageCellCount + i;
                cell.Visible = (cell.CellIndex < numberOfThumbnails);
                cell.Expanded = false;
                if (cell.Visible)
                {
                    cell.Quantity = this.MyController.GetThumbnailQuantity(cell.CellIndex);
                    string thumbnailInfo = this.MyController.GetThumbnailInfo(cell.CellIndex);
                    // Product text comes from the product's metric-name key for the thumbnail
                    // info, with "_SINGLE" appended.
                    ProductNameHelper helper = new ProductNameHelper();
                    string metricOrEnglishKey = helper.ProductMetricNameKey(thumbnailInfo);
                    metricOrEnglishKey += "_SINGLE";
                    cell.ProductInfo = MediaSupport.Instance.GetTextString(metricOrEnglishKey);
                    if (cell is IBatchSelectionImageCell4)
                        ((IBatchSelectionImageCell4)cell).Title = this.MyController.GetThumbnailFilename(cell.CellIndex);
                    else
                        cell.Filename = this.MyController.GetThumbnailFilename(cell.CellIndex);
                    cell.ImageID = this.MyController.GetThumbnailID(cell.CellIndex);
                    // The picture stays hidden until its thumbnail arrives.
                    cell.PictureVisible = false;
                }
                // Video mode is set on every cell, hidden ones included, before the cell repaints.
                SetVideoMode(cell);
                cell.Update();
            }
            // The controller hears of the page only after all cells are bound. Then the first cell
            // still without a picture gets the please-wait marker.
            this.MyController.PageChanged(page);
            this.Update();
            this.PleaseWaitNextCell();
        }

        /// <summary>
        /// Zero-based index of the last page, with a partial page counted as a page. 17 thumbnails
        /// in 8-cell pages: 17 / 8 = 2, and 17 &gt; 16 makes 3 pages, so the result is 2. 16
        /// thumbnails give 1, and 0 give -1.
        /// </summary>
        private int LastPage
        {
            get
            {
                int theCount = this.MyController.NumberOfThumbnails;
                int theLastPage = theCount / this.ImageCellCount;
                if (theCount > theLastPage * this.ImageCellCount)
                    theLastPage++;
                return theLastPage - 1;
            }
        }

        /// <summary>
        /// -1 when the controller reports no sheets.
        /// </summary>
        private int LastSheet
        {
            get
            {
                return this.MyController.GetNumberOfSheets() - 1;
            }
        }

        #endregion

        #region Form/pagingCell interraction methods

        /// <summary>
        /// Re-reads a cell's quantity and product text from the controller after its selection has
        /// changed.
        /// </summary>
        [CLSCompliant(false)]
		protected void QuantityChanged(IBatchSelectionImageCell3 cell)
        {
            cell.Quantity = this.MyController.GetThumbnailQuantity(cell.CellIndex);
            string thumbnailInfo = this.MyController.GetThumbnailInfo(cell.CellIndex);
            string metricOrEnglishKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetMetricOrEnglishKey(thumbnailInfo);
            metricOrEnglishKey += "_SINGLE";
            cell.ProductInfo = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(metricOrEnglishKey);
        }

        /// <summary>
        /// Cart totals are refreshed only while the order total or the prints-ordered field is
        /// showing. The total-pictures field and the select-all and deselect-all texts use the
        /// selectable count when IController2 is present, else all thumbnails. It ends with the
        /// maximum-print check, so any call can open a modal warning.
        /// </summary>
        protected void UpdateOrderTotals()
        {
            if (this.orderFields.OrderTotalVisible || this.orderFields.PrintsOrderedVisible)
                this.MyController.RefreshCartTotals();
            if (this.orderFields.OrderTotalVisible)
                this.orderFields.OrderTotal = this.MyController.OrderTotal;
			
            if( this.orderFields.TotalPicturesVisible )
                this.orderFields.TotalPictures = (this.MyController2 != null ? this.MyController2.NumberOfSelectableThumbnails : this.MyController.NumberOfThumbnails).ToString();
			
            if (this.orderFields.PrintsOrderedVisible)
                this.orderFields.PrintsOrdered = this.MyController.PrintsOrdered.ToString();
            string numberOfImages = (this.MyController2 != null ? this.MyController2.NumberOfSelectableThumbnails : this.MyController.NumberOfThumbnails).ToString();
            this.buttonAddAll.Text = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.SelectAll", new string[] { numberOfImages });
            this.buttonRemoveAll.Text = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.DeselectAll", new string[] { numberOfImages });
            MaximumPrintCountCheck();
        }

        /// <summary>
        /// Warns only when notification is on, a limit is set (not -1), the count is above it and
        /// the controller's warned flag is clear. ShowPrintsExceededWarning sets that flag, so
        /// later calls stay quiet while it stays set.
        /// </summary>
        private void MaximumPrintCountCheck()
        {
            if (!_notifyMaxPrints)
                return;
            int maximumCount = this.MyController.MaximumPrintCount;
			if (maximumCount == -1)
				return;
            if (this.MyController.PrintsOrdered <= maximumCount)
                return;
            if (this.MyController.PrintsExceededWarningDisplayed)
                return;
            ShowPrintsExceededWarning(maximumCount);
        }

        /// <summary>
        /// Collapses every cell except the given one; passing null collapses them all.
        /// </summary>
        protected void CollapseAllCells(IBatchSelectionImageCell3 cell)
        {
            for (int i = 0; i < this.ImageCellCount; i++)
            {
                if (this.ImageCell[i] != cell)
                    this.ImageCell[i].Expanded = false;
            }
        }

        /// <summary>
        /// With a single cell, that cell counts as expanded whatever its state. Otherwise the
        /// result is the first expanded cell, or null.
        /// </summary>
        private IBatchSelectionImageCell3 FindExpandedCell()
        {
            if (this.ImageCellCount == 1)
                return this.ImageCell[0];
            for (int i = 0; i < this.ImageCellCount; i++)
            {
                if (this.ImageCell[i].Expanded)
                    return this.ImageCell[i];
            }
            return null;
        }

        /// <summary>
        /// Simulates a touch on the cell that shows the given overall index, which also adds that
        /// thumbnail to a sheet. It does nothing when the thumbnail is not on the current page.
        /// </summary>
        private void ExpandCellByIndex(int index)
        {
            for (int i = 0; i < this.ImageCellCount; i++)
            {
                if (this.ImageCell[i].CellIndex == index)
                {
                    this.imageCell_ImageCellTouched(this.ImageCell[i], null);
                    return;
                }
            }
        }

        /// <summary>
        /// Index handed to the controller's HandleAction: the expanded cell's thumbnail, else
        /// _initialImage.
        /// </summary>
        private int ContextIndex
        {
            get
            {
                int theResult = _initialImage;
                IBatchSelectionImageCell3 boxCell = this.FindExpandedCell();
                if (boxCell != null)
                {
                    theResult = boxCell.CellIndex;
                }
                return theResult;
            }
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// For a non-video cell, each touch expands it and adds one copy to a sheet through the
        /// controller. It then shows the sheet the controller returns and refreshes the quantity,
        /// the totals and the knob lock. A video cell only toggles expansion and adds nothing.
        /// </summary>
        protected virtual void imageCell_ImageCellTouched(object sender, System.EventArgs e)
        {
            IBatchSelectionImageCell3 imageCell = sender as IBatchSelectionImageCell3;
            if (imageCell == null)
                return;

            if (!imageCell.VideoMode)
            {
                this._initialImage = imageCell.CellIndex;

                if (!imageCell.Expanded)
                {
                    CollapseAllCells(imageCell);
                    imageCell.Expanded = true;
                }
                int sheetIndex = this.MyController.AddThumbnailToSheet(imageCell.CellIndex);
                this.ShowSheet(sheetIndex);
                QuantityChanged(imageCell);
                UpdateOrderTotals();
                LockTrackbarKnobIfNecessary();
                // With the passport guide on, the first copy (quantity 1) collapses all cells and
                // opens editing at once.
                if (this.MyController.PassportGuideEnabled)
                { 
                    if (imageCell.Quantity == 1)
                    {
                        CollapseAllCells(null);
                        this.MyController.EditThumbnailClicked(imageCell.CellIndex);
                    }
                }
            }
            else
            {
                // Expanded is set first because CollapseAllCells skips the cell it is given;
                // touching an expanded video cell collapses every cell.
                if (!imageCell.Expanded)
                {
                    imageCell.Expanded = true;
                    CollapseAllCells(imageCell);
                    return;
                }
                else
                {
                    CollapseAllCells(null);
                }
            }
        }

        /// <summary>
        /// Acts only when the controller implements IController2; otherwise cells keep their video
        /// settings. A video cell gets video and toggle mode, and minimized selection when the
        /// UM_VIDEO_EXTRACTION_ENABLED user-mode setting is hidden or off. Any other cell takes
        /// _toggleMode and has its video time and glyph cleared.
        /// </summary>
        private void SetVideoMode(IBatchSelectionImageCell3 cell)
        {
            if (this.Controller is FormBatchSelectThumbMulti.IController2)
            {
                if (this.MyController2.IsVideoSource(cell.CellIndex))
                {
	                Velneto.RetailPlatform.Config.UserModeSettings.UserModeSetting useLowResSettingFromConfigXML = new Velneto.RetailPlatform.Config.UserModeSettings.UserModeSetting( "UM_VIDEO_EXTRACTION_ENABLED" );
                    if (useLowResSettingFromConfigXML.Hidden || !useLowResSettingFromConfigXML.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED"))
                        cell.MinimizedSelection = true;
                    cell.VideoMode = true;
                    cell.ToggleMode = true;
                    cell.VideoSelectable = this.MyController2.IsVideoSelectable;
                    cell.ShowVideoGlyph = this.MyController2.IsVideoFrameExtractionSupported(cell.CellIndex);
                }
                else
                {
                    cell.VideoMode = false;
                    cell.ToggleMode = _toggleMode;
                    cell.VideoSelectable = true;
                    cell.VideoTime = "";
                    cell.ShowVideoGlyph = false;
                }
            }
        }

        /// <summary>
        /// Drops results once the form has left and marshals the call to the UI thread. It then
        /// maps the overall index to a cell on the current page: index 19 on page 2 with 8 cells is
        /// cell 3. Indexes from other pages are ignored.
        /// </summary>
        private void MyController_ThumbnailReady(int index, System.Drawing.Image img)
        {
            if (!_formActive)
                return;

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ThumbNailReadyHandler(MyController_ThumbnailReady), new object[] { index, img });
                return;
            }

            int imageCellIndex = index - this._page * this.ImageCellCount;

            if (imageCellIndex < 0 || imageCellIndex >= this.ImageCellCount)
                return;

            IBatchSelectionImageCell3 cell = this.ImageCell[imageCellIndex];
            
            cell.PleaseWaitVisible = false;
            cell.Picture = img;
            cell.PictureVisible = true;
            // A null image makes the cell unselectable. If the cell already had copies, its
            // quantity and the totals are re-read.
            cell.Selectable = (img != null);
            if (MyController2 != null && MyController2.IsVideoSource(cell.CellIndex))
            {
                cell.VideoTime = MyController2.VideoTime(cell.CellIndex);
            }
            if (img == null && cell.Quantity > 0)
            {
                this.QuantityChanged(cell);
                this.UpdateOrderTotals();
            }
            if (cell.Selectable)
            {
                cell.WarningVisible = this.MyController.ShowWarningForThumbnail(cell.CellIndex);
            }
            // Moves the please-wait marker on, so it advances cell by cell as the thumbnails come
            // in.
            int theNextCellIndex = imageCellIndex + 1;
            if (theNextCellIndex < this.ImageCellCount
                && this.ImageCell[theNextCellIndex].Visible)
            {
                PleaseWaitNextCell();
            }
        }

        /// <summary>
        /// The page arrows wrap: left from page 0 goes to the last page, and right from the last
        /// page goes to page 0.
        /// </summary>
        private void buttonPageLeft_Click(object sender, System.EventArgs e)
        {
            int page;
            if (_page == 0)
                page = this.LastPage;
            else
                page = _page - 1;
            this.ShowPage(page);
        }

        private void buttonPageRight_Click(object sender, System.EventArgs e)
        {
            int page;
            if (_page == this.LastPage)
                page = 0;
            else
                page = _page + 1;
            this.ShowPage(page);
        }

        /// <summary>
        /// A click on the bar collapses all cells, which is why the knob lock can be cleared here.
        /// </summary>
        private void trackBar_Click(object sender, System.EventArgs e)
        {
            CollapseAllCells(null);
            trackBar.KnobLocked = false;
        }

        /// <summary>
        /// The trackbar value is a page number, since ShowPage sets Maximum to LastPage.
        /// </summary>
        private void trackBar_ValueModified(object sender, System.EventArgs e)
        {
            int page = trackBar.Value;
            this.ShowPage(page);
        }

        /// <summary>
        /// Reads the trackbar value and ignores the position argument. For 20 thumbnails in 8-cell
        /// pages, page 1 spans IDs at 8 and 15, and page 2, the last, ends at index 19. Equal first
        /// and last IDs return just that ID; otherwise the ScrollPosition text is used as a format
        /// with {0} and {1}.
        /// </summary>
        private string trackBar_PositionTextNeeded(object sender, int position)
        {
            int page = trackBar.Value;
            string firstImage = this.MyController.GetThumbnailID(page * this.ImageCellCount);
            string lastImage;
            if (page < this.LastPage)
                lastImage = this.MyController.GetThumbnailID(page * this.ImageCellCount + this.ImageCellCount - 1);
            else
                lastImage = this.MyController.GetThumbnailID(this.MyController.NumberOfThumbnails - 1);
            if (lastImage.Equals(firstImage))
                return lastImage;
            if (_positionText == null)
                _positionText = MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");
            return String.Format(_positionText, firstImage, lastImage);
        }
        
        #endregion

        #region Please wait notification
        /// <summary>
        /// Marks only the first cell that has no visible picture.
        /// </summary>
        private void PleaseWaitNextCell()
        {
            for (int i = 0; i < this.ImageCellCount; i++)
            {
                IBatchSelectionImageCell3 cell = this.ImageCell[i];
                if (!cell.PictureVisible)
                {
                    cell.PleaseWaitVisible = true;
                    break;
                }
            }
        }
        #endregion

        #region Form utilities

        #region DiscardChangesWarning
        /// <summary>
        /// Returns true only when button 0, the OK button, is pressed.
        /// </summary>
        private bool ShowDiscardChangesWarning()
        {
            KioskMessageBoxXL theMessageBoxForm = new KioskMessageBoxXL();

            theMessageBoxForm.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            theMessageBoxForm.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
            theMessageBoxForm.AutoDismissButtonIndex = 0;
            theMessageBoxForm.AutoDismissSeconds = 0;
            theMessageBoxForm.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            theMessageBoxForm.BackgroundDatabaseKey = "Dialog.Background.Alert";
            theMessageBoxForm.Owner = this;
            theMessageBoxForm.ShowDialog();

            return (theMessageBoxForm.ButtonPressed == 0);
        }
        #endregion

        #region Print count warnings
        /// <summary>
        /// The message comes from the TooManyPictures text, filled with the maximum and the current
        /// count.
        /// </summary>
        private void ShowPrintsExceededWarning(int maximum)
        {
            KioskMessageBoxXL theMessageBoxForm = new KioskMessageBoxXL();

            theMessageBoxForm.ButtonDatabaseKeys = "Dialog.Button.OK";
            theMessageBoxForm.LabelDatabaseKeys = "Common.OK";
            theMessageBoxForm.AutoDismissButtonIndex = 0;
            theMessageBoxForm.AutoDismissSeconds = 0;
            string vkey = MediaSupport.Instance.GetTextStringSubst(
                "FormBatchSelectTN.TooManyPictures", 
                new string[] { maximum.ToString(), this.MyController.PrintsOrdered.ToString() });
            theMessageBoxForm.MessageDatabaseKey = vkey;
            theMessageBoxForm.Owner = this;
            theMessageBoxForm.BackgroundDatabaseKey = "Dialog.Background.Info";
            theMessageBoxForm.ShowDialog();
            MyController.PrintsExceededWarningDisplayed = true;
        }

        private void ShowNoPrintsWarning()
        {
            KioskMessageBoxXL theMessageBoxForm = new KioskMessageBoxXL();
            theMessageBoxForm.ButtonDatabaseKeys = "Dialog.Button.OK";
            theMessageBoxForm.LabelDatabaseKeys = "Common.OK";
            theMessageBoxForm.AutoDismissButtonIndex = 0;
            theMessageBoxForm.AutoDismissSeconds = 0;
            theMessageBoxForm.MessageDatabaseKey = "FormBatchSelectTN.NoPicturesWarning";
            theMessageBoxForm.BackgroundDatabaseKey = "Dialog.Background.Info";
            theMessageBoxForm.Owner = this;
            theMessageBoxForm.ShowDialog();
        }
        #endregion

        #region No picture selected warning
        private void ShowNoPictureSelectedWarning()
        {
            KioskMessageBoxXL theMessageBoxForm = new KioskMessageBoxXL();

            theMessageBoxForm.ButtonDatabaseKeys = "Dialog.Button.OK";
            theMessageBoxForm.LabelDatabaseKeys = "Common.OK";
            theMessageBoxForm.AutoDismissButtonIndex = 0;
            theMessageBoxForm.AutoDismissSeconds = 0;
            theMessageBoxForm.MessageDatabaseKey = "FormBatchSelectTN.MustSelectPicture";
            theMessageBoxForm.BackgroundDatabaseKey = "Dialog.Background.Info";
            theMessageBoxForm.Owner = this;
            theMessageBoxForm.ShowDialog();
        }
        #endregion

        #endregion

        #region Old style form control event handlers

        /// <summary>
        /// AddAll returns the sheet to show. Visible cells re-read their quantities before the
        /// totals are refreshed. The wait cursor covers the whole operation.
        /// </summary>
        private void buttonAddAll_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (this.MyController.AnyThumbNailsAvailable())
            {
                int sheetIndex = this.MyController.AddAll();
                this.ShowSheet(sheetIndex);
				foreach (IBatchSelectionImageCell3 cell in this.ImageCell)
				{
                    if (cell.Visible)
                        this.QuantityChanged(cell);
				}
                this.UpdateOrderTotals();
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// With layout changes allowed, removal happens only after ConfirmChangeLayout, and this
        /// branch does nothing more. Otherwise everything is removed, cells that had copies re-read
        /// their values, and the last sheet (or the empty state) is shown.
        /// </summary>
        private void buttonRemoveAll_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
			if (_allowChangeLayout)
			{
				if (this.ConfirmChangeLayout())
					this.MyController.RemoveAll();
			}
			else
			{
				this.MyController.RemoveAll();
				foreach (IBatchSelectionImageCell3 cell in this.ImageCell)
				{
					if (cell.Quantity > 0 && cell.Visible)
						this.QuantityChanged(cell);
				}
                this.ShowSheet(this.LastSheet);
                this.UpdateOrderTotals();
			}
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// The controller removes the most recent copy and returns the sheet to show. Afterwards
        /// only the quantities of visible cells are re-read.
        /// </summary>
        private void buttonRemoveLast_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            int sheetIndex = this.MyController.RemoveLastPicture();
            this.ShowSheet(sheetIndex);
            this.UpdateOrderTotals();
            for (int i = 0; i < this.ImageCellCount; i++)
            {
                IBatchSelectionImageCell3 cell = this.ImageCell[i];
                if (cell.Visible)
                {
                    cell.Quantity = this.MyController.GetThumbnailQuantity(cell.CellIndex);
                }
            }
            Cursor.Current = Cursors.Default;
        }

        #endregion

        /// <summary>
        /// Uses the same active check and UI-thread marshalling as thumbnails. A sheet for any
        /// index other than the one shown is dropped, so a slow render cannot replace a newer
        /// sheet. Exceptions from the viewer are swallowed.
        /// </summary>
        private void MyController_SheetReady(int index, Image img)
        {
            if (!_formActive)
                return;

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new ThumbNailReadyHandler(MyController_SheetReady), new object[] { index, img });
                return;
            }

            if (index != this._sheet)
                return;
            try
            {
                this.imaViewerSheet.PreRenderedImageSource = img;
                this.imaViewerSheet.Visible = true;
            }
            catch { }
        }

        #region Sheet navigation handling
        /// <summary>
        /// The sheet arrows clamp at 0 and at LastSheet instead of wrapping.
        /// </summary>
        private void imageButtonSheetDown_Click(object sender, System.EventArgs e)
        {
            int theSheet = _sheet + 1;
            if (theSheet > this.LastSheet)
                theSheet = this.LastSheet;
            
            ShowSheet(theSheet);
        }

        private void imageButtonSheetUp_Click(object sender, System.EventArgs e)
        {
            int theSheet = _sheet - 1;
            if (theSheet < 0)
               theSheet = 0;

            ShowSheet(theSheet);
        }
        #endregion

        #region ShowSheet methods
        /// <summary>
        /// ToggleMode that SetVideoMode gives to non-video cells.
        /// </summary>
        bool _toggleMode = false;
        /// <summary>
        /// A negative index is the no-sheet state: remove-last is disabled, cells collapse, the
        /// label is cleared, and the controller is not asked to show a sheet. Otherwise the
        /// controller shows the sheet, and the label gets the SheetInfo text with the one-based
        /// position, the sheet count and the product. For example, index 0 of 3 sheets gives 1 and
        /// 3.
        /// </summary>
        private void ShowSheet(int index)
        {
            // Changing to another sheet, don't make the user stare at an old sheet
            // while the new one bulds, then just swap the sheet in when it looks larger.
            if (_sheet != index)
                imaViewerSheet.PreRenderedImageSource = _blankProductPreview;

           _sheet = index;
           this.imageButtonSheetUp.Enabled = (this._sheet > 0);
           this.imageButtonSheetDown.Enabled = (this._sheet < this.LastSheet);
           if (index < 0)
           {
                this.buttonRemoveLast.Enabled = false;
                this.CollapseAllCells(null);

                // The previous code hid removeAll.  Now the user can only gray it because we 
                // are using the layout to get the button labels we want, so we cannot move or hide it.
		        if (_allowChangeLayout && this.MyController.AllowMiddleButton)
                    this.buttonRemoveAll.Enabled = true;
                else
                    this.buttonRemoveAll.Enabled = false;

                this.transparentLabelSheetInfo.Text = "";
                return;
           }
           else
           {
               this.buttonRemoveLast.Enabled = true;
               if (this.MyController.AllowMiddleButton)
                   this.buttonRemoveAll.Enabled = true;
               else
                   this.buttonRemoveAll.Enabled = false;
               this.MyController.ShowSheet(index);
           }
           string metricOrEnglishKey = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetMetricOrEnglishKey(this.MyController.GetSheetProductID(index));
           string productInfo = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString(metricOrEnglishKey);
           string theText = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectThumbMulti.SheetInfo", 
               new string[] {(index + 1).ToString(), this.MyController.GetNumberOfSheets().ToString(), productInfo});

           transparentLabelSheetInfo.Text = theText;
        }
        #endregion

        #region Please wait notification
        /// <summary>
        /// Creates the timer on first use and restarts it, so the label first toggles 1000 ms
        /// later.
        /// </summary>
        private void ShowPleaseWaitNotification()
        {
            if (_pleaseWaitTimer == null)
            {
                _pleaseWaitTimer = new System.Windows.Forms.Timer();
                _pleaseWaitTimer.Tick += new EventHandler(_pleaseWaitTimer_Tick);
            }
            this.transparentLabelPleaseWait.Visible = false;
            _pleaseWaitTimer.Stop();
            _pleaseWaitTimer.Interval = 1000;
            _pleaseWaitTimer.Start();
        }

        /// <summary>
        /// Stops, unhooks and disposes the timer, so the next show builds a fresh one.
        /// </summary>
        private void HidePleaseWaitNotification()
        {
            this.transparentLabelPleaseWait.Visible = false;
            if (_pleaseWaitTimer != null)
            {
                _pleaseWaitTimer.Stop();
                _pleaseWaitTimer.Tick -= new EventHandler(_pleaseWaitTimer_Tick);
                _pleaseWaitTimer.Dispose();
                _pleaseWaitTimer = null;
            }
        }


        /// <summary>
        /// Each tick blanks the sheet viewer, flips the label's visibility and rearms at 250 ms,
        /// which makes the label blink. The null check covers a tick that was queued before the
        /// timer was removed.
        /// </summary>
        private void _pleaseWaitTimer_Tick(object sender, System.EventArgs e)
        {
            if (_pleaseWaitTimer == null)
                return;
            _pleaseWaitTimer.Stop();

            this.imaViewerSheet.PreRenderedImageSource = _blankProductPreview;

            this.transparentLabelPleaseWait.Visible = !this.transparentLabelPleaseWait.Visible;
            _pleaseWaitTimer.Interval = 250;
            _pleaseWaitTimer.Start();           
        }
        #endregion


        /// <summary>
        /// Marks the form inactive and unhooks all three events, so late thumbnails and sheets are
        /// ignored; KioskViewActivated hooks them again.
        /// </summary>
        private void MyController_LeavingForm(object sender, EventArgs e)
        {
            _formActive = false;
            this.MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);
            this.MyController.SheetReady -= new ThumbNailReadyHandler(MyController_SheetReady);
            this.MyController.LeavingForm -= new EventHandler(MyController_LeavingForm);
            for (int i = 0; i < this.ImageCellCount; i++)
            {
                this.ImageCell[i].PleaseWaitVisible = false;
            }
        }

        /// <summary>
        /// Asks only when prints are ordered; button 0 is Cancel and means no.
        /// </summary>
        private bool ConfirmChangeLayout()
        {
            bool confirmed = true;
            if (this.MyController.PrintsOrdered > 0)
            {
                KioskMessageBoxXL theMessageBoxForm = new KioskMessageBoxXL();

                theMessageBoxForm.LabelDatabaseKeys = "Common.Cancel,Common.OK";
                theMessageBoxForm.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.OK";
                theMessageBoxForm.AutoDismissButtonIndex = 0;
                theMessageBoxForm.AutoDismissSeconds = 0;
                theMessageBoxForm.MessageDatabaseKey = "FormBatchSelectTN.ConfirmChangeLayout";
                theMessageBoxForm.BackgroundDatabaseKey = "Dialog.Background.Question";
                theMessageBoxForm.Owner = this;
                theMessageBoxForm.ShowDialog();

                if (theMessageBoxForm.ButtonPressed == 0)
                    confirmed = false;
            }
            return confirmed;
        }


        /// <summary>
        /// With no controller and DebugMode on, it returns a DummyController made on first use;
        /// otherwise it returns null when the controller lacks the interface.
        /// </summary>
        private FormBatchSelectThumbMulti.IController MyController
        {
            get
            {
                if ((this.Controller == null) && (this.DebugMode))
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController();
                    }
                    return _dummy;
                }
                return this.Controller as FormBatchSelectThumbMulti.IController ;
            }
        }

        /// <summary>
        /// Null whenever the current controller does not also implement IController2.
        /// </summary>
        private FormBatchSelectThumbMulti.IController2 MyController2
        {
            get
            {
                return MyController as FormBatchSelectThumbMulti.IController2;
            }
        }

        /// <summary>
        /// Returns zeros, nulls and empty values, so a form running on it reports no thumbnails and
        /// takes the no-images path on activation.
        /// </summary>
        private class DummyController : FormBatchSelectThumbMulti.IController, FormBatchSelectThumbMulti.IController2
        {
            #region IController Members

            public string DefaultProductID
            {
                get { return "mini"; }
            }

            public void EnteringForm()
            {
            }

            public int NumberOfThumbnails
            {
                get
                {
                    return 0;
                }
            }

            public int PageSize
            {
                set
                {
                }
            }

            public void PageChanged(int newPageNumber)
            {
            }

            public int ThumbnailSize
            {
                get
                {
                    return 0;
                }
                set
                {
                }
            }

            public int InitialDisplayImageIndex
            {
                get
                {
                    return 0;
                }
            }

            public string GetThumbnailID(int index)
            {
                return null;
            }

            public string GetThumbnailFilename(int index)
            {
                return null;
            }

            public int GetThumbnailQuantity(int index)
            {
                return 0;
            }

            public void SetThumbnailQuantity(int index, int quantity)
            {
            }

            public bool ShowWarningForThumbnail(int index)
            {
                return false;
            }

            public string GetThumbnailInfo(int index)
            {
                return null;
            }

            public event ThumbNailReadyHandler ThumbnailReady;

            public event EventHandler LeavingForm;

            public void RefreshCartTotals()
            {
            }

            public int PrintsOrdered
            {
                get
                {
                    return 0;
                }
            }

            public int TotalImages
            {
                get
                {
                    return 0;
                }
            }

            public bool ShowOrderTotal
            {
                get
                {
                    return false;
                }
            }

            public string OrderTotal
            {
                get
                {
                    return null;
                }
            }

            public int MaximumPrintCount
            {
                get
                {
                    return 0;
                }
            }

            public bool PrintsExceededWarningDisplayed
            {
                get
                {
                    return false;
                }
                set
                {
                }
            }

            public void EditThumbnailClicked(int index)
            {
            }

            public int AddAll()
            {
                return 0;
            }

            public bool AnyThumbNailsAvailable()
            {
                return true;
            }

            public void RemoveAll()
            {
            }

            public int RemoveLastPicture()
            {
                return 0;
            }

            public void HandleAction(int index)
            {
            }
            #endregion

            #region IController2 Members

            public int GetNumberOfSheets()
            {
                return 0;
            }

            public event ThumbNailReadyHandler SheetReady;

            public void ShowSheet(int index)
            {
            }

            public int AddThumbnailToSheet(int index)
            {
                return 0;
            }

            public string GetSheetProductID(int index)
            {
                return null;
            }

            public bool PassportGuideEnabled
            {
                get
                {
                    return false;
                }
            }

            public bool AllowMiddleButton
            {
                get
                {
                    return true;
                }
            }

		
            public System.Text.StringBuilder DirListing()
            {
                return null;
            }

            public bool IsVideoSource(int index)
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
            public void ExtractVideoThumbnailClicked(int index)
            {

            }
            public int NumberOfSelectableThumbnails
            {
                get
                {
                    return 1;
                }
            }
            public string VideoTime(int index)
            {
                return "";
            }
            public bool IsVideoFrameExtractionSupported(int index)
            {
                return false;
            }
            #endregion
        }

        public bool VersionLabelVisible
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Posted with BeginInvoke to run NoImagesFound after activation returns.
        /// </summary>
        private delegate void NoImagesFoundDelegate();
    }
}
