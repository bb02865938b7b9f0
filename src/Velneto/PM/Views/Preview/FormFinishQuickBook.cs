/*
 * Shows a photo book's rendered pages as a paged 4x4 grid of thumbnails, with a trackbar and arrow
 * buttons to move between pages and up/down buttons to set how many books to order. On activation
 * the form calls the controller's EnteringForm, copies the cached image list, selected image count
 * and product quantity into fields, then refreshes the quantity controls, the totals, the cell
 * layout and the first page. ShowPage alone maps a page number to a slice of the cached list and
 * fills the cells; the arrow buttons, trackbar and paging timer all go through it, and its _page
 * field lets a repeated request for the same page return early. Duplex books shift every page
 * after the first back by one image, because page 0 leaves its first cell empty beside the title
 * page. Quantity changes are written straight back to the controller, which also supplies the
 * limits and the order total.
 */
namespace Velneto.PM.Views.Preview
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using Velneto.PM.AppObjects;
    using Velneto.PM.GUIComponents;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Microsoft.ApplicationBlocks.UIProcess;

    /// <summary>
    /// This view represents the PhotoBook finish screen.
    /// </summary>
    /// <remarks>
    /// The view displays the pages of the PhotoBook as thumbnails and lets the user
    /// choose the number of books to order.
    /// </remarks> 
    public class FormFinishQuickBook : KpkFormBase, IKioskViewTransition, IKioskActionSettings
    {
        /// <summary>
        /// IController interface that will handle application logic.  Interface based since this is a 
        /// widely used screen.
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Get the number of thumbnails for the screen. If it is a duplex book, then number
            /// thumbnails will be duplexed until the end of the book. When there is an odd number
            /// of thumbnails, the last thumbnail will not have a back thumbnail.
            /// </summary>
            int NumberOfThumbnails { get; }

            /// <summary>
            /// Gets the number of prints ordered.
            /// </summary>
            int PrintsOrdered { get; }

            /// <summary>
            /// TotalSelectedImages does not work in the PhotoBook workflow.  See PBCController.TotalSelectedImages.
            /// </summary>
            int TotalSelectedImages { get; }

            /// <summary>
            /// MaximumPrintCount must be delegated to avoid a build problem.  To remove the need for it here would mean
            /// delegating entire TotalSelectedImages property, which can't be done because it doesn't work in the 
            /// PhotoBook world.
            /// </summary>
            int MaximumPrintCount { get; }

            // The following was added to avoid the code that built pages.
            // this could potentially be changed to act as the model layer
            // for paging.
            /// <summary>
            /// Gets the list of images.
            /// </summary>
            ArrayList CachedImageList { get; }

            /// <summary>
            /// KioskViewActivated calls this before it reads any other controller value.
            /// </summary>
            void EnteringForm();
            /// <summary>
            /// Called when the page is moved so that the controller can be up to date with the view.
            /// </summary>
            /// <param name="newPageNumber">New current page number.</param>
            void PageChanged(int newPageNumber);

            /// <summary>
            /// Get/Set the product quantity value
            /// </summary>
            int ProductQuantity
            {
                // KioskViewActivated reads this to seed _curQuantity.
                get;
                // The quantity button handlers write the new count here before the controls are
                // refreshed.
                set;
            }

            /// <summary>
            /// Get the max number of products/books in the order
            /// </summary>
            int MaxBooksPerOrder { get; }

            /// <summary>
            /// Check for additional services that require pricing
            /// </summary>
            bool IsPricingEnabled { get; }

            /// <summary>
            /// Gets the order total for ordering the quantity of photobooks requested
            /// </summary>
            string OrderTotal { get; }

            /// <summary>
            /// Determines if the user made any changes on the form.
            /// </summary>
            bool ChangesMade { get; }

            /// <summary>
            /// Determines the default product type
            /// </summary>
            string DefaultProductID { get; }

            /// <summary>
            /// When true, ShowPage leaves cell 0 empty on page 0 and starts later pages one image
            /// earlier, and SetupThumbLocations reshapes and moves the cells.
            /// </summary>
            bool BookIsDuplex { get; }
        }

        #region Constants

        /// <summary>
        /// A constant that specifies the number of thumbnails to display on each page.
        /// </summary>
        private const int NUMTHUMBNAILS = 16;

        #endregion Constants

        #region Fields

        private System.ComponentModel.Container components;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        /// <summary>
        /// Chooses the direction of the paging timer's tick: forward to the next page when true,
        /// back to the previous page when false.
        /// </summary>
        private bool _pagingForward;
        /// <summary>
        /// Index into the cached image list of the first image on the current page. It is kept
        /// between activations, and DisplayThumbnails derives its starting page from it.
        /// </summary>
        private int _initialImage;
        /// <summary>
        /// Copied from the controller on activation; more than NUMTHUMBNAILS makes
        /// DisplayThumbnails show the paging controls.
        /// </summary>
        private int _totalSelectedImages;
        /// <summary>
        /// Set once in the constructor from the first cell's MaxImageSize.
        /// </summary>
        private int _thumbnailSize;
        /// <summary>
        /// Entries are cast to CachedImageInfo in ShowPage.
        /// </summary>
        private ArrayList _cachedImages;
        /// <summary>
        /// Format string with two placeholders, loaded on first use in trackBar_PositionTextNeeded
        /// and cached from then on.
        /// </summary>
        private string _positionText;
        /// <summary>
        /// Holds the sixteen cells in grid reading order, so index 0 is imageCell1 and index 15 is
        /// imageCell16. The designer creates and adds them out of order, so code that walks the
        /// grid must use this array.
        /// </summary>
        private ImageCellSimple2x3[] _imageCells;
        /// <summary>
        /// Created lazily by PagingTimer and set back to null when disposed.
        /// </summary>
        private System.Windows.Forms.Timer _pagingTimer;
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
        private OrderInformationFields orderFields;
        private TransparentLabel quantityLabel;
        private TransparentLabel quantityValue;
        private ImageButton quantityDownBtn;
        private ImageButton quantityUpBtn;

        /// <summary>
        /// Currently displayed page.
        /// </summary>
        private int _page = -1;

        /// <summary>
        /// Current number of books ordered.
        /// </summary>
        private int _curQuantity = 1;

        #endregion Fields

        #region Construction and Destruction

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FormFinishQuickBook(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            //
            // Get a logger instance
            //
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormFinishQuickBook");

            //
            // Get references to the image cells
            //
            this._imageCells = new ImageCellSimple2x3[16]
			{
				this.imageCell1, 
				this.imageCell2, 
				this.imageCell3, 
				this.imageCell4, 
				this.imageCell5, 
				this.imageCell6,
				this.imageCell7, 
				this.imageCell8, 
				this.imageCell9, 
				this.imageCell10, 
				this.imageCell11, 
				this.imageCell12,
				this.imageCell13, 
				this.imageCell14, 
				this.imageCell15, 
				this.imageCell16
			};
            // Calculate the thumbnail size.
            _thumbnailSize = this.imageCell1.MaxImageSize;
        }
        #endregion Construction and Destruction

        #region Controller

        /// <summary>
        /// Gets the controller attached to this view.
        /// </summary>
        private IController MyController
        {
            // The as-cast yields null when the attached controller does not implement IController,
            // and every member call on MyController would then throw.
            get { return base.Controller as IController; }
        }

        #endregion Controller

        #region Paging

        /// <summary>
        /// Get/Set the PagingTimer.
        /// </summary>
        /// <remarks>
        /// The PagingTimer is lazy evaluated, based on a thread-safe getter.
        /// </remarks>
        private System.Windows.Forms.Timer PagingTimer
        {
            get
            {
                // The getter and setter share this lock, so a check-and-create and a
                // stop-and-dispose cannot interleave.
                lock (this)
                {
                    if (this._pagingTimer == null)
                    {
                        this._pagingTimer = new System.Windows.Forms.Timer();
                        // 1500 ms between creation and the single tick the handler allows before
                        // it disposes the timer.
                        this._pagingTimer.Interval = 1500;
                        this._pagingTimer.Tick += new EventHandler(this._pagingTimer_Tick);
                    }
                    return this._pagingTimer;
                }
            }
            set
            {
                lock (this)
                {
                    // Only a null assignment does anything; any other value is ignored, and the
                    // getter always owns the instance.
                    if (value == null)
                    {
                        if (this._pagingTimer != null)
                        {
                            this._pagingTimer.Stop();
                            // A new delegate with the same target and method compares equal, so
                            // this removes the handler added in the getter.
                            this._pagingTimer.Tick -= new EventHandler(this._pagingTimer_Tick);
                            this._pagingTimer.Dispose();
                            // Clearing the field makes the next PagingTimer read build a fresh
                            // timer.
                            this._pagingTimer = null;
                        }
                    }
                }
            }
        }
        #endregion Paging


        #region Methods

        /// <summary>
        /// Resources management.
        /// </summary>
        /// <param name="disposing">Specifies if disposing.</param>
        protected override void Dispose(bool disposing)
        {
            // components is released only on an explicit dispose, not from the finalizer path.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Setup the designer elements on the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.imageCell1 = new ImageCellSimple2x3();
            this.imageCell2 = new ImageCellSimple2x3();
            this.imageCell3 = new ImageCellSimple2x3();
            this.imageCell4 = new ImageCellSimple2x3();
            this.imageCell5 = new ImageCellSimple2x3();
            this.imageCell10 = new ImageCellSimple2x3();
            this.imageCell9 = new ImageCellSimple2x3();
            this.imageCell8 = new ImageCellSimple2x3();
            this.imageCell7 = new ImageCellSimple2x3();
            this.imageCell6 = new ImageCellSimple2x3();
            this.imageCell15 = new ImageCellSimple2x3();
            this.imageCell14 = new ImageCellSimple2x3();
            this.imageCell13 = new ImageCellSimple2x3();
            this.imageCell12 = new ImageCellSimple2x3();
            this.imageCell11 = new ImageCellSimple2x3();
            this.imageCell16 = new ImageCellSimple2x3();
            this.trackBar = new KioskTrackBar();
            this.buttonPageLeft = new ImageButton();
            this.buttonPageRight = new ImageButton();
            this.orderFields = new OrderInformationFields();
            this.quantityLabel = new TransparentLabel();
            this.quantityValue = new TransparentLabel();
            this.quantityDownBtn = new ImageButton();
            this.quantityUpBtn = new ImageButton();
            this.SuspendLayout();

            // Image Cell 1
            this.imageCell1.BackColor = System.Drawing.Color.FromArgb(231, 232, 233);
            this.imageCell1.EditsButtonLabelDatabaseKey = null;
            this.imageCell1.LocalizedCoordsLanguage = "";
            this.imageCell1.Location = new System.Drawing.Point(12, 105);
            this.imageCell1.Size = new System.Drawing.Size(167, 136);
            this.imageCell1.TabIndex = 8;
            this.imageCell1.Title = "";
            this.imageCell1.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";

            // Image Cell 2
            this.imageCell2.BackColor = System.Drawing.Color.FromArgb(231, 232, 233);
            this.imageCell2.EditsButtonLabelDatabaseKey = null;
            this.imageCell2.LocalizedCoordsLanguage = "";
            this.imageCell2.Location = new System.Drawing.Point(187, 105);
            this.imageCell2.Size = new System.Drawing.Size(167, 136);
            this.imageCell2.TabIndex = 9;
            this.imageCell2.Title = "";
            this.imageCell2.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";

            // Image Cell 3
            this.imageCell3.BackColor = System.Drawing.Color.FromArgb(231, 232, 233);
            this.imageCell3.EditsButtonLabelDatabaseKey = null;
            this.imageCell3.LocalizedCoordsLanguage = "";
            this.imageCell3.Location = new System.Drawing.Point(361, 105);
            this.imageCell3.Size = new System.Drawing.Size(167, 136);
            this.imageCell3.TabIndex = 10;
            this.imageCell3.Title = "";
            this.imageCell3.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";

            // Image Cell 4
            this.imageCell4.BackColor = System.Drawing.Color.FromArgb(231, 232, 233);
            this.imageCell4.EditsButtonLabelDatabaseKey = null;
            this.imageCell4.LocalizedCoordsLanguage = "";
            this.imageCell4.Location = new System.Drawing.Point(535, 105);
            this.imageCell4.Size = new System.Drawing.Size(167, 136);
            this.imageCell4.TabIndex = 11;
            this.imageCell4.Title = "";
            this.imageCell4.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";

            // Image Cell 5
            this.imageCell5.BackColor = System.Drawing.Color.FromArgb(231, 232, 233);
            this.imageCell5.EditsButtonLabelDatabaseKey = null;
            this.imageCell5.LocalizedCoordsLanguage = "";
            this.imageCell5.Location = new System.Drawing.Point(12, 252);
            this.imageCell5.Size = new System.Drawing.Size(167, 136);
            this.imageCell5.TabIndex = 12;
            this.imageCell5.Title = "";
            this.imageCell5.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";

            // Image Cell 10
            this.imageCell10.BackColor = System.Drawing.Color.FromArgb(230, 231, 232);
            this.imageCell10.EditsButtonLabelDatabaseKey = null;
            this.imageCell10.LocalizedCoordsLanguage = "";
            this.imageCell10.Location = new System.Drawing.Point(187, 399);
            this.imageCell10.Size = new System.Drawing.Size(167, 136);
            this.imageCell10.TabIndex = 17;
            this.imageCell10.Title = "";
            this.imageCell10.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";

            // Image Cell 9
            this.imageCell9.BackColor = System.Drawing.Color.FromArgb(230, 231, 232);
            this.imageCell9.EditsButtonLabelDatabaseKey = null;
            this.imageCell9.LocalizedCoordsLanguage = "";
            this.imageCell9.Location = new System.Drawing.Point(12, 399);
            this.imageCell9.Size = new System.Drawing.Size(167, 136);
            this.imageCell9.TabIndex = 16;
            this.imageCell9.Title = "";
            this.imageCell9.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";

            // Image Cell 8
            this.imageCell8.BackColor = System.Drawing.Color.FromArgb(231, 232, 233);
            this.imageCell8.EditsButtonLabelDatabaseKey = null;
            this.imageCell8.LocalizedCoordsLanguage = "";
            this.imageCell8.Location = new System.Drawing.Point(535, 252);
            this.imageCell8.Size = new System.Drawing.Size(167, 136);
            this.imageCell8.TabIndex = 15;
            this.imageCell8.Title = "";
            this.imageCell8.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";

            // Image Cell 7
            this.imageCell7.BackColor = System.Drawing.Color.FromArgb(231, 232, 233);
            this.imageCell7.EditsButtonLabelDatabaseKey = null;
            this.imageCell7.LocalizedCoordsLanguage = "";
            this.imageCell7.Location = new System.Drawing.Point(362, 252);
            this.imageCell7.Size = new System.Drawing.Size(167, 136);
            this.imageCell7.TabIndex = 14;
            this.imageCell7.Title = "";
            this.imageCell7.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";

            // Image Cell 6
            this.imageCell6.BackColor = System.Drawing.Color.FromArgb(231, 232, 233);
            this.imageCell6.EditsButtonLabelDatabaseKey = null;
            this.imageCell6.LocalizedCoordsLanguage = "";
            this.imageCell6.Location = new System.Drawing.Point(187, 252);
            this.imageCell6.Size = new System.Drawing.Size(167, 136);
            this.imageCell6.TabIndex = 13;
            this.imageCell6.Title = "";
            this.imageCell6.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";

            // Image Cell 15
            this.imageCell15.BackColor = System.Drawing.Color.FromArgb(202, 204, 205);
            this.imageCell15.EditsButtonLabelDatabaseKey = null;
            this.imageCell15.LocalizedCoordsLanguage = "";
            this.imageCell15.Location = new System.Drawing.Point(362, 546);
            this.imageCell15.Size = new System.Drawing.Size(167, 136);
            this.imageCell15.TabIndex = 22;
            this.imageCell15.Title = "";
            this.imageCell15.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";

            // Image Cell 14
            this.imageCell14.BackColor = System.Drawing.Color.FromArgb(202, 204, 205);
            this.imageCell14.EditsButtonLabelDatabaseKey = null;
            this.imageCell14.LocalizedCoordsLanguage = "";
            this.imageCell14.Location = new System.Drawing.Point(187, 546);
            this.imageCell14.Size = new System.Drawing.Size(167, 136);
            this.imageCell14.TabIndex = 21;
            this.imageCell14.Title = "";
            this.imageCell14.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";

            // Image Cell 13
            this.imageCell13.BackColor = System.Drawing.Color.FromArgb(202, 204, 205);
            this.imageCell13.EditsButtonLabelDatabaseKey = null;
            this.imageCell13.LocalizedCoordsLanguage = "";
            this.imageCell13.Location = new System.Drawing.Point(12, 546);
            this.imageCell13.Size = new System.Drawing.Size(167, 136);
            this.imageCell13.TabIndex = 20;
            this.imageCell13.Title = "";
            this.imageCell13.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";

            // Image Cell 12
            this.imageCell12.BackColor = System.Drawing.Color.FromArgb(230, 231, 232);
            this.imageCell12.EditsButtonLabelDatabaseKey = null;
            this.imageCell12.LocalizedCoordsLanguage = "";
            this.imageCell12.Location = new System.Drawing.Point(535, 399);
            this.imageCell12.Size = new System.Drawing.Size(167, 136);
            this.imageCell12.TabIndex = 19;
            this.imageCell12.Title = "";
            this.imageCell12.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";

            // Image Cell 11
            this.imageCell11.BackColor = System.Drawing.Color.FromArgb(230, 231, 232);
            this.imageCell11.EditsButtonLabelDatabaseKey = null;
            this.imageCell11.LocalizedCoordsLanguage = "";
            this.imageCell11.Location = new System.Drawing.Point(362, 399);
            this.imageCell11.Size = new System.Drawing.Size(167, 136);
            this.imageCell11.TabIndex = 18;
            this.imageCell11.Title = "";
            this.imageCell11.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";

            // Image Cell16
            this.imageCell16.BackColor = System.Drawing.Color.FromArgb(202, 204, 205);
            this.imageCell16.EditsButtonLabelDatabaseKey = null;
            this.imageCell16.LocalizedCoordsLanguage = "";
            this.imageCell16.Location = new System.Drawing.Point(535, 546);
            this.imageCell16.Size = new System.Drawing.Size(167, 136);
            this.imageCell16.TabIndex = 23;
            this.imageCell16.Title = "";
            this.imageCell16.WarningGlyphDatabaseKey = "TN20ImageCell.WarningGlyph";

            // trackBar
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
            this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
            this.trackBar.PositionTextNeeded += new KioskTrackBar.StringRequest(this.trackBar_PositionTextNeeded);
            this.trackBar.Click += new System.EventHandler(this.trackBar_Click);

            // buttonPageLeft
            this.buttonPageLeft.AutoClicksPerSecond = 10f;
            this.buttonPageLeft.DatabaseKey = "FormBatchSelectTN.PageLeft";
            this.buttonPageLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTop;
            this.buttonPageLeft.Hilighted = false;
            this.buttonPageLeft.IdentifierForControl = null;
            this.buttonPageLeft.Location = new System.Drawing.Point(6, 687);
            this.buttonPageLeft.Name = "buttonPageLeft";
            this.buttonPageLeft.SecureLogging = false;
            this.buttonPageLeft.Size = new System.Drawing.Size(53, 76);
            this.buttonPageLeft.StaticContentControl = true;
            this.buttonPageLeft.TabIndex = 29;
            this.buttonPageLeft.Text = "buttonPageLeft";
            this.buttonPageLeft.TextAlignLocked = false;
            this.buttonPageLeft.TextColorKey = null;
            this.buttonPageLeft.TextDatabaseKey = null;
            this.buttonPageLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTop;
            this.buttonPageLeft.TextMargin = 0;
            this.buttonPageLeft.TextOpacity = 255;
            this.buttonPageLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageLeft.TextUseParentText = false;
            this.buttonPageLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPageLeft.Click += new EventHandler(this.buttonPageLeft_Click);

            // buttonPageRight
            this.buttonPageRight.AutoClicksPerSecond = 10f;
            this.buttonPageRight.DatabaseKey = "FormBatchSelectTN.PageRight";
            this.buttonPageRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTop;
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
            this.buttonPageRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTop;
            this.buttonPageRight.TextMargin = 0;
            this.buttonPageRight.TextOpacity = 255;
            this.buttonPageRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageRight.TextUseParentText = false;
            this.buttonPageRight.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPageRight.Click += new EventHandler(this.buttonPageRight_Click);

            // orderFields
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

            // quantityLabel
            this.quantityLabel.DatabaseKey = "PhotoBook.Products";
            this.quantityLabel.Font = new System.Drawing.Font("Arial", 10f);
            this.quantityLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category5;
            this.quantityLabel.ForeColor = System.Drawing.Color.White;
            this.quantityLabel.IdentifierForControl = null;
            this.quantityLabel.Location = new System.Drawing.Point(822, 297);
            this.quantityLabel.Name = "quantityLabel";
            this.quantityLabel.Size = new System.Drawing.Size(194, 123);
            this.quantityLabel.StaticContentControl = true;
            this.quantityLabel.TabIndex = 53;
            this.quantityLabel.Text = "quantityLabel";
            this.quantityLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.quantityLabel.TextAlignLocked = false;
            this.quantityLabel.TextColorKey = null;
            this.quantityLabel.TextDatabaseKey = "PhotoBook.Products";
            this.quantityLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category5;
            this.quantityLabel.TextMargin = 0;
            this.quantityLabel.TextOpacity = 255;
            this.quantityLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityLabel.TextUseParentText = true;
            this.quantityLabel.Trimming = System.Drawing.StringTrimming.Word;

            // quantityValue
            this.quantityValue.DatabaseKey = null;
            this.quantityValue.Font = new System.Drawing.Font("Arial", 10f);
            this.quantityValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Category5;
            this.quantityValue.ForeColor = System.Drawing.Color.Black;
            this.quantityValue.IdentifierForControl = null;
            this.quantityValue.Location = new System.Drawing.Point(747, 342);
            this.quantityValue.Name = "quantityValue";
            this.quantityValue.Size = new System.Drawing.Size(58, 34);
            this.quantityValue.StaticContentControl = true;
            this.quantityValue.TabIndex = 52;
            this.quantityValue.Text = "9";
            this.quantityValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.quantityValue.TextAlignLocked = false;
            this.quantityValue.TextColorKey = null;
            this.quantityValue.TextDatabaseKey = null;
            this.quantityValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Category5;
            this.quantityValue.TextMargin = 0;
            this.quantityValue.TextOpacity = 255;
            this.quantityValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityValue.TextUseParentText = true;
            this.quantityValue.Trimming = System.Drawing.StringTrimming.Word;

            // quantityDownBtn
            this.quantityDownBtn.DatabaseKey = "FormBatchCustomSelect2.QuantityDown";
            this.quantityDownBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTop;
            this.quantityDownBtn.Hilighted = false;
            this.quantityDownBtn.IdentifierForControl = null;
            this.quantityDownBtn.Location = new System.Drawing.Point(738, 377);
            this.quantityDownBtn.Name = "quantityDownBtn";
            this.quantityDownBtn.SecureLogging = false;
            this.quantityDownBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityDownBtn.StaticContentControl = true;
            this.quantityDownBtn.TabIndex = 51;
            this.quantityDownBtn.Text = null;
            this.quantityDownBtn.TextAlignLocked = false;
            this.quantityDownBtn.TextColorKey = null;
            this.quantityDownBtn.TextDatabaseKey = null;
            this.quantityDownBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTop;
            this.quantityDownBtn.TextMargin = 0;
            this.quantityDownBtn.TextOpacity = 255;
            this.quantityDownBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.TextUseParentText = false;
            this.quantityDownBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityDownBtn.Click += new System.EventHandler(this.quantityDownBtn_Click);

            // quantityUpBtn
            this.quantityUpBtn.DatabaseKey = "FormBatchCustomSelect2.QuantityUp";
            this.quantityUpBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTop;
            this.quantityUpBtn.Hilighted = false;
            this.quantityUpBtn.IdentifierForControl = null;
            this.quantityUpBtn.Location = new System.Drawing.Point(738, 297);
            this.quantityUpBtn.Name = "quantityUpBtn";
            this.quantityUpBtn.SecureLogging = false;
            this.quantityUpBtn.Size = new System.Drawing.Size(75, 43);
            this.quantityUpBtn.StaticContentControl = true;
            this.quantityUpBtn.TabIndex = 50;
            this.quantityUpBtn.Text = null;
            this.quantityUpBtn.TextAlignLocked = false;
            this.quantityUpBtn.TextColorKey = null;
            this.quantityUpBtn.TextDatabaseKey = null;
            this.quantityUpBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.DialogTop;
            this.quantityUpBtn.TextMargin = 0;
            this.quantityUpBtn.TextOpacity = 255;
            this.quantityUpBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.TextUseParentText = false;
            this.quantityUpBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.quantityUpBtn.Click += new System.EventHandler(this.quantityUpBtn_Click);

            // FormFinishQuickBook
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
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
            this.Controls.Add(this.quantityLabel);
            this.Controls.Add(this.quantityValue);
            this.Controls.Add(this.quantityDownBtn);
            this.Controls.Add(this.quantityUpBtn);
            this.Controls.Add(this.buttonPageLeft);
            this.Controls.Add(this.imageCell16);
            this.Controls.Add(this.imageCell5);
            this.Controls.Add(this.imageCell4);
            this.Controls.Add(this.imageCell3);
            this.Controls.Add(this.imageCell2);
            this.Controls.Add(this.imageCell1);
            this.Name = "FormFinishQuickBook";
            this.ShowInTaskbar = false;
            this.Text = "FormFinishQuickBook";
            this.Controls.SetChildIndex(this.imageCell1, 0);
            this.Controls.SetChildIndex(this.imageCell2, 0);
            this.Controls.SetChildIndex(this.imageCell3, 0);
            this.Controls.SetChildIndex(this.imageCell4, 0);
            this.Controls.SetChildIndex(this.imageCell5, 0);
            this.Controls.SetChildIndex(this.imageCell16, 0);
            this.Controls.SetChildIndex(this.buttonPageLeft, 0);
            this.Controls.SetChildIndex(this.quantityUpBtn, 0);
            this.Controls.SetChildIndex(this.quantityDownBtn, 0);
            this.Controls.SetChildIndex(this.quantityValue, 0);
            this.Controls.SetChildIndex(this.quantityLabel, 0);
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
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Load the state from the controller and display the thumbnails.
        /// </summary>
        public void KioskViewActivated()
        {
            // Runs first, ahead of every read from the controller below.
            this.MyController.EnteringForm();
            this._totalSelectedImages = this.MyController.TotalSelectedImages;
            this._cachedImages = this.MyController.CachedImageList;
            _curQuantity = MyController.ProductQuantity;
            // Uses _curQuantity, so it must come after the quantity is loaded.
            UpdateQuantityControl();
            this.UpdateOrderTotals();
            // The cells are reshaped and placed before DisplayThumbnails assigns images to them.
            SetupThumbLocations();
            this.DisplayThumbnails();
        }

        /// <summary>
        /// Always show Done button
        /// </summary>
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
        /// Special verification routine.  If any selections were made, then a warning
        /// dialog is displayed.
        /// </summary>
        /// <remarks>
        /// Remember that this is called for the previous <b>button</b>, not the return button.
        /// </remarks> 
        /// <returns>True if dismissing dialog okayed.</returns>
        protected override bool VerifyPrevious()
        {
            bool backSoPleaze = true;

            // With no changes the user leaves without a prompt; otherwise the dialog's answer
            // decides.
            if (this.MyController.ChangesMade)
            {
                backSoPleaze = ShowDiscardChangesWarning();
            }

            return backSoPleaze;
        }

        /// <summary>
        /// Hide all of the image cells
        /// </summary>
        protected virtual void HideCells()
        {
            // Zeroing Quantity and hiding every cell means that on a partial last page the cells
            // past the end of the list stay hidden.
            for (int i = 0; i < this._imageCells.Length; ++i)
            {
                this._imageCells[i].Quantity = 0;
                this._imageCells[i].Hide();
            }
        }

        /// <summary>
        /// Display popup dialog warning that user selections will be lost.
        /// </summary>
        /// <returns>True if Continue selected.</returns>
        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBox f = new KioskMessageBox();

            // Button order here fixes the ButtonPressed index: Cancel is 0 and Continue is 1.
            f.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            f.LabelDatabaseKeys = "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes";
            f.AutoDismissButtonIndex = 0;
            f.AutoDismissSeconds = 0;
            f.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            ((DialogBaseForm)f).BackgroundDatabaseKey = "Dialog.Background.Alert";
            f.Owner = this;
            // ShowDialog is modal, so ButtonPressed is read only after the user has answered.
            f.ShowDialog();

            // Continue is the second button.
            return f.ButtonPressed == 1;
        }

        /// <summary>
        /// Gets the maximum dimension for the image.
        /// </summary>
        protected virtual int MaximumImageDimension
        {
            get { return 210; }
        }
        /// <summary>
        /// LastPage divides by this value, while ShowPage and the position text use NUMTHUMBNAILS
        /// directly; an override must keep them equal for page numbers to line up.
        /// </summary>
        protected virtual int ImageCellCount
        {
            get { return NUMTHUMBNAILS; }
        }

        /// <summary>
        /// Updates the total number of images that the user has elected to print.
        /// </summary>
        protected void UpdateOrderTotals()
        {
            //
            // Update the totals
            //
            if (orderFields.TotalPicturesVisible)
            {
                // TotalPicturesVisible is set true in InitializeComponent, so this runs unless
                // something hides the field.
                orderFields.TotalPictures = MyController.TotalSelectedImages.ToString();
            }
        }
        #endregion Methods

        #region Private Members and Methods

        #region Images and Paging

        /// <summary>
        /// Gets the last page vaild for the paging system.
        /// </summary>
        private int LastPage
        {
            get
            {
                // Decimal division followed by an int cast truncates, giving a zero-based page
                // index; for example 35 thumbnails give 35 / 16 = 2.1875, so LastPage is 2 and
                // pages 0 to 2 exist.
                Decimal numberOfThumbnails = MyController.NumberOfThumbnails;
                int value = (int)(numberOfThumbnails / (decimal)this.ImageCellCount);

                return value;
            }
        }

        // Set the page to a specific value even if the cache persists information.
        private void ForceShowPage(int page)
        {
            // Resetting _page to -1 defeats ShowPage's same-page check, so the cells are refilled
            // even when the page number has not changed.
            this._page = -1;
            this.ShowPage(page);
        }

        /// <summary>
        /// Display a page.
        /// </summary>
        /// <param name="page">Page to seek.</param>
        private void ShowPage(int page)
        {
            // Also stops a redraw loop if setting trackBar.Value below raises ValueModified for
            // the page already shown.
            if (this._page == page)
            {
                return;
            }

            // _imageCells
            this.HideCells();

            this._page = page;

            // Pages start at multiples of NUMTHUMBNAILS, for example page 2 starts at image 32.
            this._initialImage = this._page * NUMTHUMBNAILS;
            
            // verify that this is not a negative number
            if (_initialImage < 0) 
            {   
                // Guards the -1 that ForceShowPage can leave in _page.
                _initialImage = 0; 
            }
            
            if (this.MyController.BookIsDuplex && _page > 0)
            {
                // Page 0 of a duplex book holds only 15 images (cells 1 to 15), so each later page
                // starts one image earlier: page 1 at 15, page 2 at 31.
                this._initialImage = this._page * NUMTHUMBNAILS - 1;
            }

            // With LastPage 0 there is a single page and the trackbar is disabled.
            bool enableTrackBar = (LastPage != 0);

            // if there is only one page, disable paging arrows, otherwise set them properly.
            this.buttonPageRight.Enabled = (this._page < this.LastPage);
            // Together with the line above, the left arrow is off on page 0 and the right arrow is
            // off on the last page.
            this.buttonPageLeft.Enabled = (this._page > 0);

            // if there is only one page, disable trackbar, otherwise set relatively.
            if (enableTrackBar)
            {
                this.trackBar.Minimum = 0;
                this.trackBar.Maximum = this.LastPage;
                // Set after Minimum and Maximum so the value falls within the new range.
                this.trackBar.Value = page;
                this.trackBar.Enabled = true;
            }
            else
            {
                this.trackBar.Enabled = false;
            }

            int current = 0;

            // PhotoBook duplex workflow includes special handling for the title page,
            // which only shows one image.
            if (this.MyController.BookIsDuplex && this._initialImage == 0)
            {
                // Cell 0 stays blank so the title image in cell 1 sits on its own, like a
                // right-hand page.
                current = 1;

                IBatchSelectionImageCell c = this._imageCells[0];
                c.Selectable = false;
                c.Visible = false;
            }

            // Display the thumbnails in the queue.
            for (int j = current, i = this._initialImage; j < NUMTHUMBNAILS && i < this._cachedImages.Count; j++, i++)
            {

                // j walks cells and i walks images; the loop stops at the last cell or at the end
                // of the list, whichever comes first.
                IBatchSelectionImageCell c = this._imageCells[j];

                c.PleaseWaitVisible = false;

                c.Selectable = true;
                c.ToggleMode = true;

                // Prep an image from _renderedCache.
                CachedImageInfo img = _cachedImages[i] as CachedImageInfo;
                // Each entry must be a CachedImageInfo; the as-cast gives null otherwise and this
                // line throws.
                c.Picture = img.renderedImage;
                // The cell keeps the absolute list index, not its position on the page.
                c.CellIndex = i;

                c.Expanded = false;

                // Show a title page caption for the first image in the title page,
                // otherwise show the photo index number.
                if (this._initialImage == 0 && i == 0)
                {
                    // Only image 0 on page 0 gets the localized title caption; every other image
                    // is numbered from 1.
                    c.ImageID = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("PhotoBook.TitlePage");
                }
                else
                {
                    // IDs are one-based list positions, so a duplex page 1 starting at index 15
                    // shows 16 as its first ID.
                    c.ImageID = (i + 1).ToString();
                }

                c.WarningVisible = false;
                c.QuantityControlsVisible = false;
                c.EditsButtonVisible = false;

                c.Visible = true;

            }
        }

        /// <summary>
        /// Execute paging of a batch of thumbnails.
        /// </summary>
        private void DisplayThumbnails()
        {
            // Integer division turns the stored first image back into a page number; on the first
            // activation _initialImage is 0, so page 0 is shown.
            int page = this._initialImage / NUMTHUMBNAILS;

            // The force is needed because _page may still hold the value from an earlier
            // activation.
            this.ForceShowPage(page);

            if (this._totalSelectedImages > NUMTHUMBNAILS)
            {
                // These controls are only shown here, when the images fill more than one grid;
                // this method never hides them.
                this.trackBar.Show();
                this.buttonPageLeft.Show();
                this.buttonPageRight.Show();
            }

            this.PlayAudio();
        }

        /// <summary>
        /// Update the quantity, total, remaining text values and their respective labels
        /// </summary>
        private void UpdateQuantityControl()
        {
            quantityValue.Text = _curQuantity.ToString();

            // Make sure the quantity label i plural or non-plural as needed
            if (_curQuantity == 1)
            {
                // Switches between singular and plural label text to match the count.
                this.quantityLabel.DatabaseKey = "FormCDCopies.Copy";
            }
            else
            {
                this.quantityLabel.DatabaseKey = "FormCDCopies.Copies";
            }

            // Update the buttons
            if (_curQuantity == 1)
            {
                // The down button is disabled at 1, which keeps the quantity from going below one.
                this.quantityDownBtn.Enabled = false;
            }
            else
            {
                this.quantityDownBtn.Enabled = true;
            }

            // The up button is disabled once the count reaches the per-order book limit or the
            // controller's prints ordered reach its maximum print count; with a limit of 5, a
            // count of 5 disables it.
            if (_curQuantity >= MyController.MaxBooksPerOrder || MyController.PrintsOrdered >= MyController.MaximumPrintCount)
            {
                this.quantityUpBtn.Enabled = false;
            }
            else
            {
                this.quantityUpBtn.Enabled = true;
            }

            if (MyController.IsPricingEnabled)
            {
                // Pricing only ever turns the total on; when pricing is off the field keeps its
                // designer state, hidden.
                this.orderFields.OrderTotal = MyController.OrderTotal;
                this.orderFields.OrderTotalVisible = true;
            }
        }

        private void quantityUpBtn_Click(object sender, EventArgs e)
        {
            // No bounds are checked here; the limits come from the button states set by
            // UpdateQuantityControl.
            ++_curQuantity;
            // The controller gets the new value before the refresh, so the order total and print
            // counts read back reflect it.
            MyController.ProductQuantity = _curQuantity;
            UpdateQuantityControl();
        }

        private void quantityDownBtn_Click(object sender, EventArgs e)
        {
            --_curQuantity;
            MyController.ProductQuantity = _curQuantity;
            UpdateQuantityControl();
        }

        private void buttonPageLeft_Click(object sender, EventArgs e)
        {
            int newPage;
            // Wraps from the first page to the last.
            if (_page == 0)
            {
                newPage = this.LastPage;
            }
            else
            {
                newPage = _page - 1;
            }

            this.ShowPage(newPage);
        }

        private void buttonPageRight_Click(object sender, EventArgs e)
        {
            int newPage;
            // Wraps from the last page to the first.
            if (_page == this.LastPage)
            {
                newPage = 0;
            }
            else
            {
                newPage = _page + 1;
            }

            this.ShowPage(newPage);
        }

        /// <summary>
        /// Event to handle trackBar presses.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event args.</param>
        /// <remarks>
        /// The trackbar is used for showing a jump to various parts of the batch of images.
        /// </remarks> 
        private void trackBar_Click(object sender, EventArgs e)
        {
            // Needed because the track bar's thumb's lock tends to lock up the trackbar.
            this.trackBar.KnobLocked = false;
        }

        /// <summary>
        /// Show the page selected on the trackbar.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void trackBar_ValueModified(object sender, EventArgs e)
        {
            // The trackbar range is 0 to LastPage, so its value is used directly as the page
            // number.
            this.ShowPage(this.trackBar.Value);
        }

        /// <summary>
        /// Add additional information to the trackbar.
        /// </summary>
        /// <param name="position">Position of the trackbar.</param>
        /// <returns>Location to display.</returns>
        /// <remarks>
        /// This adds a label to the displayed trackbar once it is moved over.
        /// </remarks> 
        private string trackBar_PositionTextNeeded(object sender, int position)
        {
            // The position argument is not used; the range text is built from the trackbar's
            // current value.
            int newPosition = this.trackBar.Value;

            string start;
            string end;

            // If the image is duplex, we have to render differently because of the first page.
            if (this.MyController.BookIsDuplex)
            {
                if (newPosition < this.LastPage)
                {
                    // Duplex page 0 holds images 1 to 15 and later pages are shifted back one, so
                    // page 1 shows 16 to 31 and page 2 shows 32 to 47.
                    start = (newPosition == 0) ? (1).ToString() : (newPosition * NUMTHUMBNAILS).ToString();
                    end = ((newPosition * NUMTHUMBNAILS) + NUMTHUMBNAILS - 1).ToString();
                }
                else
                {
                    start = (newPosition * NUMTHUMBNAILS).ToString();
                    // The last duplex page ends at the thumbnail count, for example 32 to 40 when
                    // there are 40.
                    end = MyController.NumberOfThumbnails.ToString();
                }
            }
            else
            {
                // Pages without duplex start at value * 16 + 1, for example page 1 starts at 17.
                start = ((newPosition * NUMTHUMBNAILS) + 1).ToString();

                if (newPosition < this.LastPage)
                {
                    end = ((newPosition * NUMTHUMBNAILS) + NUMTHUMBNAILS).ToString();
                }
                else
                {
                    // The last page ends at the thumbnail count instead of a full page; with 35
                    // thumbnails page 2 shows 33 to 35.
                    end = MyController.NumberOfThumbnails.ToString();
                }
            }

            // If the ends are the same, just send back the number.
            if (end.Equals(start))
            {
                // A one-image range is shown as a single number instead of start and end.
                return end;
            }

            // Lazy evaluate this string when an event occurs.
            if (this._positionText == null)
            {
                this._positionText = Velneto.RetailPlatform.Media.MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");
            }

            return String.Format(this._positionText, start, end);
        }

        /// <summary>
        /// Callback for next and previous timer.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void _pagingTimer_Tick(object sender, EventArgs e)
        {
            // Disposing the timer before paging turns each tick into a single shot; another
            // delayed page needs a new PagingTimer read and start.
            this.PagingTimer = null;
            Cursor.Current = Cursors.WaitCursor;

            int newPage;
            if (this._pagingForward)
            {
                // Same wrap-around rules as the arrow buttons: forward past the last page returns
                // to 0 and back from 0 goes to LastPage.
                if (_page == this.LastPage)
                {
                    newPage = 0;
                }
                else
                {
                    newPage = _page + 1;
                }

                this.ShowPage(newPage);
            }
            else
            {
                if (this._page == 0)
                {
                    newPage = this.LastPage;
                }
                else
                {
                    newPage = this._page - 1;
                }

                this.ShowPage(newPage);
            }

            // Restores the cursor after the WaitCursor set above.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Lays out the thumbnail in the grid
        /// </summary>
        private void SetupThumbLocations()
        {
            if (this.MyController.BookIsDuplex)
            {
                // If book is duplex, adjust the aspect of the thumbs
                string defaultProdID = this.MyController.DefaultProductID;
                for (int x = 0; x < _imageCells.Length; x++)
                {
                    // Each cell takes its shape from the controller's default product ID before it
                    // is moved.
                    _imageCells[x].Reshape(defaultProdID);
                }

                // Adjust the positions of the thumbnails
                this.imageCell1.Location = new System.Drawing.Point(12, 94);
                // Columns at 12, 179, 368 and 535 with 167-pixel cells make cells 1 and 2 touch,
                // and cells 3 and 4 touch, so each row reads as two facing pairs.
                this.imageCell2.Location = new System.Drawing.Point(179, 94);
                this.imageCell3.Location = new System.Drawing.Point(368, 94);
                this.imageCell4.Location = new System.Drawing.Point(535, 94);

                // Rows are 150 pixels apart, starting at 94; non-duplex books keep the designer's
                // rows at 105, 252, 399 and 546.
                this.imageCell5.Location = new System.Drawing.Point(12, 244);
                this.imageCell6.Location = new System.Drawing.Point(179, 244);
                this.imageCell7.Location = new System.Drawing.Point(368, 244);
                this.imageCell8.Location = new System.Drawing.Point(535, 244);

                this.imageCell9.Location = new System.Drawing.Point(12, 394);
                this.imageCell10.Location = new System.Drawing.Point(179, 394);
                this.imageCell11.Location = new System.Drawing.Point(368, 394);
                this.imageCell12.Location = new System.Drawing.Point(535, 394);

                this.imageCell13.Location = new System.Drawing.Point(12, 544);
                this.imageCell14.Location = new System.Drawing.Point(179, 544);
                this.imageCell15.Location = new System.Drawing.Point(368, 544);
                this.imageCell16.Location = new System.Drawing.Point(535, 544);
            }
        }
        #endregion Images and Paging
        #endregion Private Members and Methods
    }
}
