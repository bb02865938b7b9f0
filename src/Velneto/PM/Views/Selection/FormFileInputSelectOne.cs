/*
 * Presents a kiosk page that lays out a controller's thumbnails in a three-by-three grid, pages
 * through them with arrow buttons and a trackbar, and passes the touched item to the controller.
 * InitializeKioskFormView decides whether the page can be shown at all. KioskViewActivated then
 * subscribes to the controller's ThumbnailReady event and draws the starting page. ShowPage fills
 * the cells and reports the page to the controller, and thumbnails then arrive one by one through
 * the event, are moved to the UI thread and placed into their cells. The shared fields _page and
 * _formActive tie these steps together, and LeavingView must run before each navigation away so
 * late thumbnails are ignored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

using Velneto.PM.GUIComponents;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform;

using Velneto.PM.Views.Preview;

namespace Velneto.PM.Views.Selection
{
    // -----------------------------------------------------
    // Class: FormFileInputSelectOne
    // -----------------------------------------------------
    public class FormFileInputSelectOne : Microsoft.ApplicationBlocks.UIProcess.KioskFormBase, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition
    {
        /// <summary>
        /// Index of the page now drawn; the starting value of -1 matches no real page, so the first
        /// ShowPage call is never skipped.
        /// </summary>
        private int _page = -1;
        /// <summary>
        /// Index of the first thumbnail on the current page, i.e. _page times the cell count; page
        /// 2 gives 18.
        /// </summary>
        protected int _initialImage;
        /// <summary>
        /// Set on activation and cleared by LeavingView; while false, incoming thumbnails are
        /// dropped without being reserved.
        /// </summary>
        private bool _formActive;
        /// <summary>
        /// Toggle mode given to non-video cells by SetVideoMode.
        /// </summary>
        private bool _toggleMode;

        /// <summary>
        /// Read from the navigator's ShowChangeInputButton attribute in the constructor and handed
        /// to the controller each time the view is initialized.
        /// </summary>
        private bool _viewSettingsShowDeviceInputButton = true;

        private const int bottomRowStartsAt = 6;

        private System.ComponentModel.Container components;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        /// <summary>
        /// Contract the form needs from its controller: whether to show, messages and buttons,
        /// thumbnail names, IDs and images, paging notices, and the action for a touched item.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Returning FormExit here makes InitializeKioskFormView leave without any other
            /// controller call.
            /// </summary>
            Microsoft.ApplicationBlocks.UIProcess.ViewChange ShouldShowForm();//returns formExit if we can't show this page
            void EnteringForm();//called whenever we enter this form - good for reseting state variables

            string MessageKey { get; }
            string AudioKey { get; }
            bool ShowTheChangeDeviceButton();
            void ChangeDevice();
            bool ShowThePreviousButton();

            int NumberOfThumbnails { get; }
            System.Text.StringBuilder DirListing();
            int ThumbnailSize { get; set; }
            event ThumbNailReadyHandler ThumbnailReady;
            string GetThumbnailFilename(int index);
            string GetThumbnailID(int index);
            void SetThumbnailQuantity(int index, int quantity);
            bool ShowWarningForThumbnail(int index);

            int InitialDisplayImageIndex { get; }

            /// <summary>
            /// Receives the page now shown, or -1 from LeavingView once the form no longer shows
            /// any page.
            /// </summary>
            void PageChanged(int newPageNumber);
            int TotalImages { get; }
            void HandleAction(int index);
            /// <summary>
            /// Reserve and Unreserve are called in pairs around each image the form puts into a
            /// cell.
            /// </summary>
            void ReserveThumbnailImage(Image img);
            void UnreserveThumbnailImage(Image img);
            bool ViewSettingsChangeDeviceButton { set; }
            bool SupportsDirListing { get; }
            int PageSize { set; }

        }

        /// <summary>
        /// Optional video support; the form checks for it by type, so a controller that lacks it
        /// gets plain thumbnail cells.
        /// </summary>
        public interface IController2
        {
            bool IsVideoSource(int index);
            bool IsVideoSelectable { get; }
            void ExtractVideoThumbnailClicked(int index);
			int NumberOfSelectableThumbnails { get; }
            string VideoTime(int index);
            bool IsVideoFrameExtractionSupported(int index);

        }
        #region Accessors
        /// <summary>
        /// Returns the controller as IController; when there is no controller and DebugMode is on,
        /// it creates one fallback FileInputSelectOneController on first use and reuses it
        /// afterwards.
        /// </summary>
        private FormFileInputSelectOne.IController MyController
        {
            get
            {
                if (this.Controller == null && this.DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new FileInputSelectOneController(null);
                    return _dummy;
                }
                return Controller as IController;
            }
        }

        /// <summary>
        /// Null whenever the controller does not implement IController2, so callers must test for
        /// that first.
        /// </summary>
        private FormFileInputSelectOne.IController2 MyController2
        {
            get
            {
                return Controller as IController2;
            }
        }
        #endregion Accessors


        /// <summary>
        /// Builds the controls, then gathers the nine cells into one array whose order fixes each
        /// cell's slot on a page.
        /// </summary>
        public FormFileInputSelectOne(Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings)  : base(viewSettings)
        {
            InitializeComponent();
            _viewSettings = viewSettings;

            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormFileInputSelectOne");

            // The order is row by row, matching the designer positions (rows at y 82, 283 and
            // 484), so slot 0 is the top left and slot 8 the bottom right.
            _imageCells = new TN9ImageCell[9] { imageCell1, imageCell2, imageCell3, imageCell4, imageCell5, imageCell6, imageCell7, imageCell8, imageCell9 };
            
            // The page buttons follow the trackbar's image changes, which keeps the three controls
            // looking consistent.
            trackBar.ImageChanged += buttonPageLeft.UnderlyingImageChangedHandler;
            trackBar.ImageChanged += buttonPageRight.UnderlyingImageChangedHandler;

            // Any attribute value other than "true", in any letter case, turns the change-device
            // button setting off.
            _viewSettingsShowDeviceInputButton = (_viewSettings.Navigator.GetAttribute("ShowChangeInputButton", "").ToLower() == "true");
        }


        // -----------------------------------------------------
        // Function: Dispose
        // -----------------------------------------------------
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed children are disposed only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        
        private ImageBox subButtonPlatform;
        private ImageButton buttonPageLeft;
        private ImageButton buttonPageRight;
        private KioskTrackBar trackBar;
        private TN9ImageCell imageCell1;
        private TN9ImageCell imageCell2;
        private TN9ImageCell imageCell3;
        private TN9ImageCell imageCell4;
        private TN9ImageCell imageCell5;
        private TN9ImageCell imageCell6;
        private TN9ImageCell imageCell7;
        private TN9ImageCell imageCell8;
        private TN9ImageCell imageCell9;
        private OrderInformationFields orderFields;
        private ImageButton buttonNewSource;
        private TransparentLabel labelNewSource;

        private Microsoft.ApplicationBlocks.UIProcess.ViewSettings _viewSettings;

        private FileInputSelectOneController _dummy = null;

        private TN9ImageCell[] _imageCells;	
        private void InitializeComponent()
        {
            this.subButtonPlatform = new ImageBox();
            this.buttonNewSource = new ImageButton();
            this.buttonPageLeft = new ImageButton();
            this.buttonPageRight = new ImageButton();
            this.trackBar = new KioskTrackBar();
            this.imageCell1 = new TN9ImageCell();
            this.imageCell2 = new TN9ImageCell();
            this.imageCell3 = new TN9ImageCell();
            this.imageCell4 = new TN9ImageCell();
            this.imageCell5 = new TN9ImageCell();
            this.imageCell6 = new TN9ImageCell();
            this.imageCell7 = new TN9ImageCell();
            this.imageCell8 = new TN9ImageCell();
            this.imageCell9 = new TN9ImageCell();
            this.orderFields = new OrderInformationFields();
            this.labelNewSource = new TransparentLabel();
            this.SuspendLayout();
            // 
            // subButtonPlatform
            // 
            this.subButtonPlatform.DatabaseKey = "FormFileInputSelectOne.oneButtonPlatform";
            this.subButtonPlatform.Location = new System.Drawing.Point(712, 241);
            this.subButtonPlatform.Name = "subButtonPlatform";
            this.subButtonPlatform.Size = new System.Drawing.Size(312, 213);
            this.subButtonPlatform.TabIndex = 7;
            // 
            // buttonNewSource
            // 
            this.buttonNewSource.DatabaseKey = "Common.ChangeDevice";
            this.buttonNewSource.FontCategory = TextCategory.StNormalBold;
            this.buttonNewSource.Hilighted = false;
            this.buttonNewSource.Location = new System.Drawing.Point(829, 275);
            this.buttonNewSource.Name = "buttonNewSource";
            this.buttonNewSource.Size = new System.Drawing.Size(79, 79);
            this.buttonNewSource.TabIndex = 10;
            this.buttonNewSource.Text = "imageButton1";
            this.buttonNewSource.TextAlignLocked = false;
            this.buttonNewSource.TextColorKey = null;
            this.buttonNewSource.TextDatabaseKey = null;
            this.buttonNewSource.TextFontCategory = TextCategory.StNormalBold;
            this.buttonNewSource.TextMargin = 0;
            this.buttonNewSource.TextOpacity = 255;
            this.buttonNewSource.TextTrimming = StringTrimming.Word;
            this.buttonNewSource.TextUseParentText = false;
            this.buttonNewSource.Trimming = StringTrimming.Word;
            this.buttonNewSource.Click += new System.EventHandler(this.buttonNewSource_Click);
            // 
            // buttonPageLeft
            // 
            this.buttonPageLeft.DatabaseKey = "FormBatchSelectTN.PageLeft";
            this.buttonPageLeft.FontCategory = TextCategory.StNormalBold;
            this.buttonPageLeft.Hilighted = false;
            this.buttonPageLeft.Location = new System.Drawing.Point(6, 687);
            this.buttonPageLeft.Name = "buttonPageLeft";
            this.buttonPageLeft.Size = new System.Drawing.Size(53, 76);
            this.buttonPageLeft.TabIndex = 15;
            this.buttonPageLeft.Text = "imageButton1";
            this.buttonPageLeft.TextAlignLocked = false;
            this.buttonPageLeft.TextColorKey = null;
            this.buttonPageLeft.TextDatabaseKey = null;
            this.buttonPageLeft.TextFontCategory = TextCategory.StNormalBold;
            this.buttonPageLeft.TextMargin = 0;
            this.buttonPageLeft.TextOpacity = 255;
            this.buttonPageLeft.TextTrimming = StringTrimming.Word;
            this.buttonPageLeft.TextUseParentText = false;
            this.buttonPageLeft.Trimming = StringTrimming.Word;
            this.buttonPageLeft.Click += new System.EventHandler(this.buttonPageLeft_Click);
            // 
            // buttonPageRight
            // 
            this.buttonPageRight.DatabaseKey = "FormBatchSelectTN.PageRight";
            this.buttonPageRight.FontCategory = TextCategory.StNormalBold;
            this.buttonPageRight.Hilighted = false;
            this.buttonPageRight.Location = new System.Drawing.Point(699, 687);
            this.buttonPageRight.Name = "buttonPageRight";
            this.buttonPageRight.Size = new System.Drawing.Size(53, 76);
            this.buttonPageRight.TabIndex = 16;
            this.buttonPageRight.Text = "imageButton2";
            this.buttonPageRight.TextAlignLocked = false;
            this.buttonPageRight.TextColorKey = null;
            this.buttonPageRight.TextDatabaseKey = null;
            this.buttonPageRight.TextFontCategory = TextCategory.StNormalBold;
            this.buttonPageRight.TextMargin = 0;
            this.buttonPageRight.TextOpacity = 255;
            this.buttonPageRight.TextTrimming = StringTrimming.Word;
            this.buttonPageRight.TextUseParentText = false;
            this.buttonPageRight.Trimming = StringTrimming.Word;
            this.buttonPageRight.Click += new System.EventHandler(this.buttonPageRight_Click);
            // 
            // trackBar
            // 
            this.trackBar.BackColor = System.Drawing.Color.White;
            this.trackBar.BarKey = "FormBatchSelectTN.TrackbarBackground";
            this.trackBar.DrawBarToWidth = true;
            this.trackBar.KnobKey = "FormBatchSelectTN.TrackbarKnob";
            this.trackBar.LocalizedCoordsLanguage = "";
            this.trackBar.Location = new System.Drawing.Point(56, 692);
            this.trackBar.Maximum = 100;
            this.trackBar.Minimum = 0;
            this.trackBar.Name = "trackBar";
            this.trackBar.PositionTextBackgroundVisible = true;
            this.trackBar.Size = new System.Drawing.Size(642, 65);
            this.trackBar.TabIndex = 17;
            this.trackBar.TextFontCategory = TextCategory.StNormal;
            this.trackBar.Value = 100;
            this.trackBar.Click += new System.EventHandler(this.trackBar_Click);
            this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
            this.trackBar.PositionTextNeeded += new KioskTrackBar.StringRequest(this.trackBar_PositionTextNeeded);
            // 
            // imageCell1
            // 
            this.imageCell1.EditsButtonDatabaseKey = null;
            this.imageCell1.EditsButtonLabelDatabaseKey = null;
            this.imageCell1.EditsButtonVisible = false;
            this.imageCell1.Expanded = false;
            this.imageCell1.ExpandedBackgroundDatabaseKey = null;
            this.imageCell1.LocalizedCoordsLanguage = "";
            this.imageCell1.Location = new System.Drawing.Point(54, 82);
            this.imageCell1.Name = "imageCell1";
            this.imageCell1.ProductInfo = null;
            this.imageCell1.RegularBackgroundDatabaseKey = "TN9ImageCell.background";
            this.imageCell1.Size = new System.Drawing.Size(214, 202);
            this.imageCell1.TabIndex = 18;
            this.imageCell1.ToggleMode = false;
            this.imageCell1.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
            this.imageCell1.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            this.imageCell1.ExtractVideoButtonClicked += new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
            // 
            // imageCell2
            // 
            this.imageCell2.EditsButtonDatabaseKey = null;
            this.imageCell2.EditsButtonLabelDatabaseKey = null;
            this.imageCell2.EditsButtonVisible = false;
            this.imageCell2.Expanded = false;
            this.imageCell2.ExpandedBackgroundDatabaseKey = null;
            this.imageCell2.LocalizedCoordsLanguage = "";
            this.imageCell2.Location = new System.Drawing.Point(270, 82);
            this.imageCell2.Name = "imageCell2";
            this.imageCell2.ProductInfo = null;
            this.imageCell2.RegularBackgroundDatabaseKey = "TN9ImageCell.background";
            this.imageCell2.Size = new System.Drawing.Size(214, 202);
            this.imageCell2.TabIndex = 19;
            this.imageCell2.ToggleMode = false;
            this.imageCell2.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
            this.imageCell2.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            this.imageCell2.ExtractVideoButtonClicked += new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
            // 
            // imageCell3
            // 
            this.imageCell3.EditsButtonDatabaseKey = null;
            this.imageCell3.EditsButtonLabelDatabaseKey = null;
            this.imageCell3.EditsButtonVisible = false;
            this.imageCell3.Expanded = false;
            this.imageCell3.ExpandedBackgroundDatabaseKey = null;
            this.imageCell3.LocalizedCoordsLanguage = "";
            this.imageCell3.Location = new System.Drawing.Point(486, 82);
            this.imageCell3.Name = "imageCell3";
            this.imageCell3.ProductInfo = null;
            this.imageCell3.RegularBackgroundDatabaseKey = "TN9ImageCell.background";
            this.imageCell3.Size = new System.Drawing.Size(214, 202);
            this.imageCell3.TabIndex = 20;
            this.imageCell3.ToggleMode = false;
            this.imageCell3.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
            this.imageCell3.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            this.imageCell3.ExtractVideoButtonClicked += new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
            // 
            // imageCell4
            // 
            this.imageCell4.EditsButtonDatabaseKey = null;
            this.imageCell4.EditsButtonLabelDatabaseKey = null;
            this.imageCell4.EditsButtonVisible = false;
            this.imageCell4.Expanded = false;
            this.imageCell4.ExpandedBackgroundDatabaseKey = null;
            this.imageCell4.LocalizedCoordsLanguage = "";
            this.imageCell4.Location = new System.Drawing.Point(53, 283);
            this.imageCell4.Name = "imageCell4";
            this.imageCell4.ProductInfo = null;
            this.imageCell4.RegularBackgroundDatabaseKey = "TN9ImageCell.background";
            this.imageCell4.Size = new System.Drawing.Size(214, 202);
            this.imageCell4.TabIndex = 21;
            this.imageCell4.ToggleMode = false;
            this.imageCell4.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
            this.imageCell4.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            this.imageCell4.ExtractVideoButtonClicked += new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
            // 
            // imageCell5
            // 
            this.imageCell5.EditsButtonDatabaseKey = null;
            this.imageCell5.EditsButtonLabelDatabaseKey = null;
            this.imageCell5.EditsButtonVisible = false;
            this.imageCell5.Expanded = false;
            this.imageCell5.ExpandedBackgroundDatabaseKey = null;
            this.imageCell5.LocalizedCoordsLanguage = "";
            this.imageCell5.Location = new System.Drawing.Point(270, 283);
            this.imageCell5.Name = "imageCell5";
            this.imageCell5.ProductInfo = null;
            this.imageCell5.RegularBackgroundDatabaseKey = "TN9ImageCell.background";
            this.imageCell5.Size = new System.Drawing.Size(214, 202);
            this.imageCell5.TabIndex = 22;
            this.imageCell5.ToggleMode = false;
            this.imageCell5.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
            this.imageCell5.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            this.imageCell5.ExtractVideoButtonClicked += new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
            // 
            // imageCell6
            // 
            this.imageCell6.EditsButtonDatabaseKey = null;
            this.imageCell6.EditsButtonLabelDatabaseKey = null;
            this.imageCell6.EditsButtonVisible = false;
            this.imageCell6.Expanded = false;
            this.imageCell6.ExpandedBackgroundDatabaseKey = null;
            this.imageCell6.LocalizedCoordsLanguage = "";
            this.imageCell6.Location = new System.Drawing.Point(486, 283);
            this.imageCell6.Name = "imageCell6";
            this.imageCell6.ProductInfo = null;
            this.imageCell6.RegularBackgroundDatabaseKey = "TN9ImageCell.background";
            this.imageCell6.Size = new System.Drawing.Size(214, 202);
            this.imageCell6.TabIndex = 23;
            this.imageCell6.ToggleMode = false;
            this.imageCell6.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
            this.imageCell6.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            this.imageCell6.ExtractVideoButtonClicked += new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
            // 
            // imageCell7
            // 
            this.imageCell7.EditsButtonDatabaseKey = null;
            this.imageCell7.EditsButtonLabelDatabaseKey = null;
            this.imageCell7.EditsButtonVisible = false;
            this.imageCell7.Expanded = false;
            this.imageCell7.ExpandedBackgroundDatabaseKey = null;
            this.imageCell7.LocalizedCoordsLanguage = "";
            this.imageCell7.Location = new System.Drawing.Point(53, 484);
            this.imageCell7.Name = "imageCell7";
            this.imageCell7.ProductInfo = null;
            this.imageCell7.RegularBackgroundDatabaseKey = "TN9ImageCell.background";
            this.imageCell7.Size = new System.Drawing.Size(214, 202);
            this.imageCell7.TabIndex = 21;
            this.imageCell7.ToggleMode = false;
            this.imageCell7.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
            this.imageCell7.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            this.imageCell7.ExtractVideoButtonClicked += new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
            // 
            // imageCell8
            // 
            this.imageCell8.EditsButtonDatabaseKey = null;
            this.imageCell8.EditsButtonLabelDatabaseKey = null;
            this.imageCell8.EditsButtonVisible = false;
            this.imageCell8.Expanded = false;
            this.imageCell8.ExpandedBackgroundDatabaseKey = null;
            this.imageCell8.LocalizedCoordsLanguage = "";
            this.imageCell8.Location = new System.Drawing.Point(270, 484);
            this.imageCell8.Name = "imageCell8";
            this.imageCell8.ProductInfo = null;
            this.imageCell8.RegularBackgroundDatabaseKey = "TN9ImageCell.background";
            this.imageCell8.Size = new System.Drawing.Size(214, 202);
            this.imageCell8.TabIndex = 22;
            this.imageCell8.ToggleMode = false;
            this.imageCell8.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
            this.imageCell8.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            this.imageCell8.ExtractVideoButtonClicked += new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
            // 
            // imageCell9
            // 
            this.imageCell9.EditsButtonDatabaseKey = null;
            this.imageCell9.EditsButtonLabelDatabaseKey = null;
            this.imageCell9.EditsButtonVisible = false;
            this.imageCell9.Expanded = false;
            this.imageCell9.ExpandedBackgroundDatabaseKey = null;
            this.imageCell9.LocalizedCoordsLanguage = "";
            this.imageCell9.Location = new System.Drawing.Point(486, 484);
            this.imageCell9.Name = "imageCell9";
            this.imageCell9.ProductInfo = null;
            this.imageCell9.RegularBackgroundDatabaseKey = "TN9ImageCell.background";
            this.imageCell9.Size = new System.Drawing.Size(214, 202);
            this.imageCell9.TabIndex = 23;
            this.imageCell9.ToggleMode = false;
            this.imageCell9.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
            this.imageCell9.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
            this.imageCell9.ExtractVideoButtonClicked += new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
            // 
            // orderFields
            // 
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(748, 640);
            this.orderFields.Name = "orderFields";
            this.orderFields.OrderTotal = "";
            this.orderFields.OrderTotalVisible = false;
            this.orderFields.PrintsOrdered = "";
            this.orderFields.PrintsOrderedVisible = false;
            this.orderFields.Size = new System.Drawing.Size(276, 128);
            this.orderFields.TabIndex = 24;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = true;
            // 
            // labelNewSource
            // 
            this.labelNewSource.DatabaseKey = "Common.ChangeDevice";
            this.labelNewSource.Font = new System.Drawing.Font("Arial", 10F);
            this.labelNewSource.FontCategory = TextCategory.StNormal;
            this.labelNewSource.ForeColor = System.Drawing.Color.White;
            this.labelNewSource.Location = new System.Drawing.Point(789, 360);
            this.labelNewSource.Name = "labelNewSource";
            this.labelNewSource.Size = new System.Drawing.Size(160, 46);
            this.labelNewSource.TabIndex = 27;
            this.labelNewSource.Text = "label";
            this.labelNewSource.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.labelNewSource.TextAlignLocked = false;
            this.labelNewSource.TextColorKey = null;
            this.labelNewSource.TextDatabaseKey = "Common.ChangeDevice";
            this.labelNewSource.TextFontCategory = TextCategory.StNormal;
            this.labelNewSource.TextMargin = 0;
            this.labelNewSource.TextOpacity = 255;
            this.labelNewSource.TextTrimming = StringTrimming.Word;
            this.labelNewSource.TextUseParentText = true;
            this.labelNewSource.Trimming = StringTrimming.Word;
            // 
            // FormFileInputSelectOne
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.buttonNewSource);
            this.Controls.Add(this.labelNewSource);
            this.Controls.Add(this.buttonPageRight);
            this.Controls.Add(this.orderFields);
            this.Controls.Add(this.buttonPageLeft);
            this.Controls.Add(this.imageCell9);
            this.Controls.Add(this.imageCell8);
            this.Controls.Add(this.imageCell7);
            this.Controls.Add(this.imageCell1);
            this.Controls.Add(this.imageCell2);
            this.Controls.Add(this.imageCell3);
            this.Controls.Add(this.imageCell6);
            this.Controls.Add(this.imageCell5);
            this.Controls.Add(this.imageCell4);
            this.Controls.Add(this.trackBar);
            this.Controls.Add(this.subButtonPlatform);
            this.MessageTextKey = "FormFileInputSelectOne.Message";
            this.Name = "FormFileInputSelectOne";
            this.ShowInTaskbar = false;
            this.Text = "FormFileInputSelectOne";
            this.Controls.SetChildIndex(this.subButtonPlatform, 0);
            this.Controls.SetChildIndex(this.trackBar, 0);
            this.Controls.SetChildIndex(this.imageCell4, 0);
            this.Controls.SetChildIndex(this.imageCell5, 0);
            this.Controls.SetChildIndex(this.imageCell6, 0);
            this.Controls.SetChildIndex(this.imageCell3, 0);
            this.Controls.SetChildIndex(this.imageCell2, 0);
            this.Controls.SetChildIndex(this.imageCell1, 0);
            this.Controls.SetChildIndex(this.imageCell7, 0);
            this.Controls.SetChildIndex(this.imageCell8, 0);
            this.Controls.SetChildIndex(this.imageCell9, 0);
            this.Controls.SetChildIndex(this.buttonPageLeft, 0);
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.buttonPageRight, 0);
            this.Controls.SetChildIndex(this.labelNewSource, 0);
            this.Controls.SetChildIndex(this.buttonNewSource, 0);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Decides whether the page can be shown before it is activated; an empty source leads to
        /// an alert, an optional file listing, and a step back to the previous view.
        /// </summary>
        public override Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
        {
            if (MyController.ShouldShowForm() == Microsoft.ApplicationBlocks.UIProcess.ViewChange.FormExit)
            {
                // Form exit
                return Microsoft.ApplicationBlocks.UIProcess.ViewChange.FormExit;
            }

            // The setting goes to the controller before the thumbnail count is read, so the
            // controller has it before any later query.
            MyController.ViewSettingsChangeDeviceButton = _viewSettingsShowDeviceInputButton;

            if (MyController.NumberOfThumbnails <= 0)
            {
                // The second button opens the file listing, so it is dropped when the controller
                // cannot list the directory and the alert then offers only OK.
                string buttons = "Dialog.Button.OK,FormOrderSummary.ReviewItems";
                if (!MyController.SupportsDirListing)
                {
                    buttons = "Dialog.Button.OK";
                }

                _logger.LogWarn("No valid images - backing up");
                Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox imageDialog = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
                imageDialog.TextColor = System.Drawing.Color.White;
                imageDialog.LabelDatabaseKeys = "Common.OK,Common.CheckMedia";
                imageDialog.ButtonDatabaseKeys = buttons;
                imageDialog.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
                imageDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                imageDialog.ShowDialog();

                // Index 1 is the second button, the review-items choice.
                if (imageDialog.ButtonPressed == 1)
                {
                    // Review the items
                    FormViewFileList viewFilesDialog = new FormViewFileList();
                    viewFilesDialog.LabelDatabaseKeys = "Common.OK";
                    viewFilesDialog.ButtonDatabaseKeys = "Dialog.Button.OK";
                    viewFilesDialog.messageLabel.Items.Clear();
                    // The listing is one string with entries separated by semicolons, so
                    // "a.jpg;b.txt" becomes two rows.
                    String[] files = MyController.DirListing().ToString().Split(';');
                    foreach (string file in files)
                    {
                        viewFilesDialog.messageLabel.Items.Add(file);
                    }
                    viewFilesDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    viewFilesDialog.ShowDialog();
                }

                // Goes back before reporting FormExit so the user does not stay on an empty page.
                this.HandlePrevious();

                // Form exit
                return Microsoft.ApplicationBlocks.UIProcess.ViewChange.FormExit;
            }
            // No Form exit
            return Microsoft.ApplicationBlocks.UIProcess.ViewChange.Success;
        }

        /// <summary>
        /// Runs each time the page becomes active: it resets the controller, subscribes to
        /// thumbnails, picks the message and buttons, and draws the page that holds the initial
        /// image.
        /// </summary>
        public virtual new void KioskViewActivated()
        {
            _formActive = true;

            // The size is set before EnteringForm and before the subscription, so thumbnails made
            // afterwards use it.
            MyController.ThumbnailSize = 190;
            MyController.EnteringForm();
            // Paired with the unsubscribe in LeavingView; every way out of the page calls that
            // method, so the handler is not added twice when the page is entered again.
            MyController.ThumbnailReady += new ThumbNailReadyHandler(MyController_ThumbnailReady);

            //if we come back to this form through previous, we need to set
            // message key properly
            string messageBoxMessageKey = _viewSettings.Navigator.GetAttribute("MessageTextKey", "");
            // A MessageTextKey set on the navigator overrides the controller's message, which
            // keeps the right message when the user returns through Previous.
            if (messageBoxMessageKey != null && messageBoxMessageKey.Length > 0)
                MessageTextKey = messageBoxMessageKey;
            else
                MessageTextKey = MyController.MessageKey;

            if (MyController.ShowTheChangeDeviceButton())
            {
                buttonNewSource.Visible = true;
                labelNewSource.Visible = true;
            }
            else
            {
                buttonNewSource.Visible = false;
                labelNewSource.Visible = false;
            }

            if (MyController.NumberOfThumbnails > 0)
            {
                UpdateOrderTotals();
                // Integer division finds the page that holds the initial image; index 13 with nine
                // cells gives page 1.
                ForceShowPage(MyController.InitialDisplayImageIndex / ImageCellCount);
                string audioKey = MyController.AudioKey;
                if (audioKey != null)
                {
                    AudioKey = audioKey;
                }
                PlayAudio();
            }
            else
            {
                _logger.LogWarn("No valid images - backing up");
                Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox imageDialog = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBox();
                imageDialog.TextColor = System.Drawing.Color.White;
                imageDialog.LabelDatabaseKeys = "Common.OK,Common.CheckMedia";
                imageDialog.ButtonDatabaseKeys = "Dialog.Button.OK,FormOrderSummary.ReviewItems";
                imageDialog.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
                imageDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                imageDialog.ShowDialog();

                // The review choice here is offered even when SupportsDirListing is false.
                if (imageDialog.ButtonPressed == 1)
                {
                    // Review the items
                    FormViewFileList viewFilesDialog = new FormViewFileList();
                    viewFilesDialog.LabelDatabaseKeys = "Common.OK";
                    viewFilesDialog.ButtonDatabaseKeys = "Dialog.Button.OK";
                    viewFilesDialog.messageLabel.Items.Clear();
                    String[] files = MyController.DirListing().ToString().Split(';');
                    foreach (string file in files)
                    {
                        viewFilesDialog.messageLabel.Items.Add(file);
                    }
                    viewFilesDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    viewFilesDialog.ShowDialog();
                }

            }
        }

        /// <summary>
        /// Cleans up only when the base class confirms the start-over; if it is cancelled, the page
        /// stays live and keeps receiving thumbnails.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            bool doIt = base.VerifyStartOver();
            if (doIt)
            {
                LeavingView();
            }

            return doIt;
        }

        /// <summary>
        /// Always allows going back, after detaching from thumbnail events.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            LeavingView();
            return true;
        }

        public override bool PreviousVisible
        {
            get
            {
                return MyController.ShowThePreviousButton();
            }
        }

        /// <summary>
        /// Collapses every cell except the one passed in; passing null collapses all of them.
        /// </summary>
        private void CollapseAllCells(IBatchSelectionImageCell3 cell)
        {
            for (int idx = 0; idx < ImageCellCount; idx++)
            {
                if (ImageCell[idx] != cell)
                {
                    ImageCell[idx].Expanded = false;
                }
            }
        }

        /// <summary>
        /// Only acts when the controller implements IController2; otherwise the cell keeps the
        /// settings ShowPage just gave it.
        /// </summary>
        private void SetVideoMode(IBatchSelectionImageCell3 cell)
        {
            if (Controller is IController2)
            {
                if (MyController2.IsVideoSource(cell.CellIndex))
                {
                    Velneto.RetailPlatform.Config.UserModeSettings.UserModeSetting videoExtractionSetting = new Velneto.RetailPlatform.Config.UserModeSettings.UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
                    // The selection is drawn minimized when the video extraction user-mode setting
                    // is hidden or turned off.
                    if (videoExtractionSetting.Hidden || !videoExtractionSetting.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED"))
                    {
                        cell.MinimizedSelection = true;
                    }

                    cell.VideoMode = true;
                    // Video cells always toggle, so a touch expands or collapses them instead of
                    // selecting at once.
                    cell.ToggleMode = true;
                    cell.VideoSelectable = MyController2.IsVideoSelectable;
                    cell.ShowVideoGlyph = MyController2.IsVideoFrameExtractionSupported(cell.CellIndex);
                    return;
                }

                // Non-video cells are reset explicitly because the same cell may have shown a
                // video on an earlier page.
                cell.VideoMode = false;
                cell.ToggleMode = _toggleMode;
                cell.VideoSelectable = true;
                cell.VideoTime = "";
                cell.ShowVideoGlyph = false;
            }
        }

        /// <summary>
        /// Clears _page so ShowPage redraws even if the requested page is the one already shown,
        /// which matters on re-activation.
        /// </summary>
        private void ForceShowPage(int page)
        {
            _page = -1;
            ShowPage(page);
        }

        /// <summary>
        /// Redraws the grid for the given page, updates paging controls, tells the controller the
        /// new page, and starts the loading indicator; a request for the current page does nothing.
        /// </summary>
        private void ShowPage(int page)
        {
            if (_page == page)
            {
                return;
            }

            _page = page;
            // _page is assigned before the trackbar is moved, so a re-entrant call for the same
            // page returns at once.
            _initialImage = _page * ImageCellCount;

            // enable or disable page buttons
            bool pageSelectionEnabled = (LastPage != 0);
            // With a single page LastPage is 0, so both arrows and the trackbar are disabled.
            buttonPageRight.Enabled = pageSelectionEnabled;
            buttonPageLeft.Enabled = pageSelectionEnabled;

            // show the proper trackbar position
            if (pageSelectionEnabled)
            {
                trackBar.Enabled = true;
                trackBar.Minimum = 0;
                trackBar.Maximum = LastPage;
                trackBar.Value = page;
            }
            else
            {
                trackBar.Enabled = false;
            }

            // update the image cells
            int total = MyController.NumberOfThumbnails;
            IBatchSelectionImageCell3 cell;
            for (int idx = 0; idx < ImageCellCount; idx++)
            {
                cell = ImageCell[idx];

                cell.PleaseWaitVisible = false;
                cell.Selectable = true;
                // Slot idx on page p maps to thumbnail p*9+idx; on page 1, slot 4 is thumbnail 13.
                cell.CellIndex = _page * ImageCellCount + idx;
                // Slots past the end are hidden; with 20 thumbnails, page 2 shows slots 0 and 1
                // only.
                cell.Visible = (cell.CellIndex < total);
                cell.Expanded = false;
                // Toggle and expansion are cleared here and set again by SetVideoMode for video
                // items.
                cell.ToggleMode = false;

                if (cell.Visible == true)
                {
                    // Cells of the newer cell interface show the filename as a title instead of a
                    // filename.
                    if (cell is IBatchSelectionImageCell4)
                    {
                        ((IBatchSelectionImageCell4)cell).Title = MyController.GetThumbnailFilename(cell.CellIndex);
                    }
                    else
                    {
                        cell.Filename = MyController.GetThumbnailFilename(cell.CellIndex);
                    }

                    cell.ImageID = MyController.GetThumbnailID(cell.CellIndex);
                    // The picture stays hidden until its thumbnail arrives, which
                    // PleaseWaitNextCell relies on to find unloaded cells.
                    cell.PictureVisible = false;
                }

                SetVideoMode(cell);
                cell.Update();
            }

            // Told after the cells have their indices, so thumbnails sent for this page find the
            // matching cells.
            MyController.PageChanged(page);

            this.Update();

            PleaseWaitNextCell();
        }

        private IBatchSelectionImageCell3[] ImageCell
        {
            get { return _imageCells; }
        }

        private int ImageCellCount
        {
            get { return _imageCells.Length; }
        }

        /// <summary>
        /// Zero-based index of the last page, by rounding up total/9 and subtracting one; 20
        /// thumbnails give 20/9=2, the remainder raises it to 3, so the result is 2; exactly 9 give
        /// 0.
        /// </summary>
        private int LastPage
        {
            get
            {
                int total = MyController.NumberOfThumbnails;
                int lastPage = total / ImageCellCount;
                if (total > (lastPage * ImageCellCount))
                {
                    ++lastPage;
                }

                return lastPage - 1;
            }
        }


        private void QuantityChanged()
        {
        }

        private void QuantityChanged(IBatchSelectionImageCell3 cell)
        {
        }

        /// <summary>
        /// Updates the total only while that field is shown; the designer makes it visible.
        /// </summary>
        private void UpdateOrderTotals()
        {
            if (orderFields.TotalPicturesVisible)
            {
                orderFields.TotalPictures = MyController.TotalImages.ToString();
            }
        }

        /// <summary>
        /// Touching a non-video cell leaves the page and sends the item to the controller; touching
        /// a video cell only toggles its expansion, with at most one cell expanded.
        /// </summary>
        private void imageCell_ImageCellTouched(object sender, EventArgs e)
        {
            TN9ImageCell cell = sender as TN9ImageCell;
            if (cell == null)//just in case someone uses the wrong cell type
            {
                return;
            }

            if (!cell.VideoMode)
            {
                CollapseAllCells(null);
                // LeavingView runs before HandleAction so the page stops listening for thumbnails
                // before the controller moves on.
                LeavingView();
                MyController.HandleAction(cell.CellIndex);
                return;
            }

            if (!cell.Expanded)
            {
                cell.Expanded = true;
                CollapseAllCells(cell);
            }
            else
            {
                CollapseAllCells(null);
            }
        }

        private void buttonSelectAll_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Forwards a video extract request with the cell's thumbnail index; it relies on the
        /// controller implementing IController2.
        /// </summary>
        protected virtual void imageCell_ExtractVideoButtonClicked(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
            if (cell != null)
            {
                MyController2.ExtractVideoThumbnailClicked(cell.CellIndex);
            }
        }

        private void imageCell_QuantityChanged(object sender, EventArgs e)
        {
        }


        private void imageCell_EditsButtonClicked(object sender, EventArgs e)
        {
        }

        private void buttonDoublePrints_Click(object sender, EventArgs e)
        {
        }

        private void buttonDeselectAll_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// May be raised off the UI thread; the image is reserved before it is handed over so it
        /// stays held until DoThumbnailProcessing releases it.
        /// </summary>
        private void MyController_ThumbnailReady(int index, Image img)
        {
            if (!_formActive)
            {
                return;
            }

            MyController.ReserveThumbnailImage(img);

            if (InvokeRequired)
            {
                // BeginInvoke queues the work on the UI thread without blocking the thread that
                // raised the event.
                BeginInvoke(new ThumbNailReadyHandler(DoThumbnailProcessing), new object[] { index, img });
            }
            else
            {
                DoThumbnailProcessing(index, img);
            }
        }

        /// <summary>
        /// Places a thumbnail into its cell if it belongs to the current page, then moves the wait
        /// indicator onward; the image is released on every path.
        /// </summary>
        private void DoThumbnailProcessing(int index, Image img)
        {
            // The slot is found relative to the current page; with _page 1, thumbnail 12 goes to
            // slot 3, while thumbnail 5 gives -4 and is dropped.
            int offset = index - (_page * ImageCellCount);
            if (offset < 0 || offset >= ImageCellCount)
            {
                MyController.UnreserveThumbnailImage(img);
                return;
            }

            IBatchSelectionImageCell3 cell = ImageCell[offset];

            cell.PleaseWaitVisible = false;
            cell.Picture = img;
            cell.PictureVisible = true;
            // A null image means no thumbnail could be made, so the cell cannot be selected and
            // the item's quantity is set to zero.
            cell.Selectable = (img != null);

            if (MyController2 != null && MyController2.IsVideoSource(cell.CellIndex))
            {
                cell.VideoTime = MyController2.VideoTime(cell.CellIndex);
            }
            
            if (img == null)
            {
                MyController.SetThumbnailQuantity(cell.CellIndex, 0);
                QuantityChanged(cell);
            }

            if (cell.Selectable)
            {
                cell.WarningVisible = MyController.ShowWarningForThumbnail(cell.CellIndex);
            }

            MyController.UnreserveThumbnailImage(img);

            // The indicator moves only while the following slot is visible, so it stops at the
            // last item of a short page.
            int nextCell = offset + 1;
            if (nextCell < ImageCellCount && ImageCell[nextCell].Visible)
            {
                PleaseWaitNextCell();
            }
        }

        /// <summary>
        /// Steps one page back and wraps from page 0 to LastPage.
        /// </summary>
        private void buttonPageLeft_Click(object sender, EventArgs e)
        {
            int newPage;

            if (_page == 0)
            {
                newPage = LastPage;
            }
            else
            {
                newPage = _page - 1;
            }

            ShowPage(newPage);
        }

        /// <summary>
        /// Steps one page forward and wraps from LastPage to page 0.
        /// </summary>
        private void buttonPageRight_Click(object sender, EventArgs e)
        {
            int newPage;

            if (_page == LastPage)
            {
                newPage = 0;
            }
            else
            {
                newPage = _page + 1;
            }

            ShowPage(newPage);
        }


        private void trackBar_Click(object sender, EventArgs e)
        {
            trackBar.KnobLocked = false;
        }

        private void trackBar_ValueModified(object sender, System.EventArgs e)
        {
            ShowPage(trackBar.Value);
        }

        /// <summary>
        /// Builds the trackbar label from the first and last thumbnail IDs on the page at the knob;
        /// with 20 items, page 1 spans indices 9 to 17, and the last page ends at index 19.
        /// </summary>
        private string trackBar_PositionTextNeeded(object sender, int position)
        {
            int value = trackBar.Value;
            string firstID = MyController.GetThumbnailID(value * ImageCellCount);
            string lastID;

            if (value < LastPage)
            {
                lastID = MyController.GetThumbnailID((value * ImageCellCount) + ImageCellCount - 1);
            }
            else
            {
                lastID = MyController.GetThumbnailID(MyController.NumberOfThumbnails - 1);
            }

            return MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.ScrollPosition", new string[]{firstID, lastID});
        }



        /// <summary>
        /// The controller is told first, then the page detaches from thumbnail events before
        /// navigating to "changedevice".
        /// </summary>
        private void buttonNewSource_Click(object sender, EventArgs e)
        {
            MyController.ChangeDevice();

            LeavingView();

            this.Navigator.Navigate("changedevice");
        }

        private void RenderSubmitsFinished(IAsyncResult result)
        {
            ((EventHandler)result.AsyncState).EndInvoke(result);
        }

        /// <summary>
        /// Scans the slots in order and shows the wait indicator only on the first one whose
        /// picture is not yet visible, so one indicator moves through the grid as thumbnails
        /// arrive.
        /// </summary>
        private void PleaseWaitNextCell()
        {
            // Find first image that hasn't been loaded
            for (int idx = 0; idx < ImageCellCount; idx++)
            {
                IBatchSelectionImageCell3 cell = ImageCell[idx];
                if (cell.PictureVisible == false)
                {
                    cell.PleaseWaitVisible = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Handles any cleanup tasks when leaving the view. For fixing defect #396644
        /// </summary>
        private void LeavingView()
        {
            // Set form being not active and main controller not listening to thumbnail ready event
            _formActive = false;
            // Page -1 tells the controller that no page is showing any more.
            MyController.PageChanged(-1);
            // Removing a new delegate works because delegates are equal when they have the same
            // target and method.
            MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);

            // Reset PleaseWait functionality so that no background images are rapidly showing and hiding
            for (int idx = 0; idx < ImageCellCount; idx++)
            {
                IBatchSelectionImageCell3 cell = ImageCell[idx];
                cell.PleaseWaitVisible = false;
            }
        }
    }


}
