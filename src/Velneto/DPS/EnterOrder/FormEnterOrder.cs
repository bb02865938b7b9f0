/*
 * Declares the controls and shared state of an order-entry kiosk form. The constructor calls
 * InitializeComponent, sets up a logger, and sets this form as UIPManager's InvokeControl. It then
 * collects the six package buttons and the six input-source positions into arrays so that code can
 * address them by index. Dispose releases the components container before handing off to the base
 * form.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.DPS.ManageOrders;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.DPS.EnterOrder
{
	public partial class FormEnterOrder 
		: FormDPSBase, IKioskViewTransition, IKioskViewTransition2, IKioskLanguageChangeHandler
	{
		/// <summary>
		/// Holds designer-created components. Dispose releases it only when disposing and only if
		/// it is non-null.
		/// </summary>
		private Container components;

		private ImageButton btnFilm;
		private ImageButton btnDigital;
		private ImageButton btnArchive;
		private ImageButton btnModify;

		private TransparentLabel lblFirstName;
		private TransparentLabel lblLastName;
		private TransparentLabel lblPhone;
		private TransparentLabel lblEmail;
		private TransparentLabel lblPicturePackages;
		private TransparentLabel lblInputSource;
		private TransparentLabel lblOrderSettings;
		private TransparentLabel lblModify;

        // Colorful text boxes
        private ColorfulTextInput txtOrderNumber;
        private ColorfulTextInput txtFirstName;
        private ColorfulTextInput txtLastName;
        private ColorfulTextInput txtEmail;
        private ColorfulTextInput txtPhone1;
        // for twins
        private ColorfulTextInput txtClaimCheck;

        private TransparentLabel lblPrintSize;
		private TransparentLabel lblProduct;

		private ImageButton btnProductUp;
		private ImageButton btnProductDown;

		private TransparentLabel lblIndexPrint;
		private TransparentLabel lblMoreProducts;

		private ImageButton btnStart;
		private TransparentLabel lblStart;
		private ImageButton btnRecall;

        private ImageBox editOrderNumber;
        private ImageBox editFirstname;
		private ImageBox editLastname;

		private TransparentLabel lblOrderNumber;
		private TransparentLabel lblOrderInformation;


        // Package buttons need to be handled specially since there is a code variable
        // to extract the active button
		private ImageButton btnPackage_0;
		private ImageButton btnPackage_1;
		private ImageButton btnPackage_2;
		private ImageButton btnPackage_3;
		private ImageButton btnPackage_4;
		private ImageButton btnPackage_5;

		private ImageButton btnFlatbedScan;

        // Order Settings
        private TransparentLabel lblEnablePreview;
        private ImageToggleButton btnEnablePreview;
        private TransparentLabel lblGlossyFinish;
        private ImageToggleButton btnGlossyFinish;
        private TransparentLabel lblSatinFinish;
        private ImageToggleButton btnSatinFinish;

        // "More products..." buttons
        private ImageButton btnPhotoID;
        private ImageButton btnPosterPrint;
        ImageButton btn5InchPrint;
        ImageButton btnSquarePrints;
        ImageButton btnEnlargement;
        ImageToggleButton btnFileExport;
        ImageToggleButton btnDVDArchive;
        ImageToggleButton btnCDIndexPrint;
        ImageToggleButton btnPictureCD;
        ImageToggleButton btnDVDCover;

        // Text labels
        private TransparentLabel lblPictureCD;
        private TransparentLabel lblCDIndexPrint;
        private TransparentLabel lblDVDArchive;
        private TransparentLabel lblPosterPrint;
        private TransparentLabel lblPhotoID;
        private TransparentLabel lbl5InchPrint;
        private TransparentLabel lblSquarePrints;
        private TransparentLabel lblFileExport;
        private TransparentLabel lblDVDCover;
        private TransparentLabel lblEnlargement;

		private LoggingHelper m_log;

        /// <summary>
        /// The cast uses "as", so this is null whenever the base Controller does not implement
        /// IController. Callers must check for null before using it.
        /// </summary>
        private IController MyController => Controller as IController;
        /// <summary>
        /// Field initializers like this run before the constructor body, so the shared MediaSupport
        /// instance is already set by the time InitializeComponent runs.
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance;

        private System.Collections.Generic.List<System.Windows.Forms.Control> _productQuantityAdjusters;
        private const int productQuantityAdjusterSpacing = 75;

        /// <summary>
        /// The six positions form a two-column grid with x at 26 and 163 and rows at y 237, 291 and
        /// 345, each 54 apart. Index 0 is the top left and index 5 is the bottom right.
        /// </summary>
        private System.Drawing.Point INPUT1_LOCATION = (new System.Drawing.Point(26, 237));
        private System.Drawing.Point INPUT2_LOCATION = (new System.Drawing.Point(163, 237));
        private System.Drawing.Point INPUT3_LOCATION = (new System.Drawing.Point(26, 291));
        private System.Drawing.Point INPUT4_LOCATION = (new System.Drawing.Point(163, 291));
        private System.Drawing.Point INPUT5_LOCATION = (new System.Drawing.Point(26, 345));
        private System.Drawing.Point INPUT6_LOCATION = (new System.Drawing.Point(163, 345));

        private int PRODUCT_LIST_NAME_MAX_FOR_TRUNCACTION = 38;
        private string PRODUCT_LIST_NAME_TRUNCACTION_SUFFIX = "...";
        /// <summary>
        /// The three scanner helpers are taken from their shared Instance properties once, when the
        /// form is constructed.
        /// </summary>
        private FilmScannerHelper _filmscannerhelper = FilmScannerHelper.Instance;
        private BatchScannerHelper _batchscanhelper = BatchScannerHelper.Instance;
        private FlatbedScannerHelper _flatbedscanhelper = FlatbedScannerHelper.Instance;
        private System.Drawing.Point[] _inputSourceLocs;


        private TextField fieldProduct;
        private TransparentLabel lblProducts;
        private TransparentLabel lblWhiteBorders;
        private ImageToggleButton btnWhiteBorders;

		private ImageBox Input_imageBox;
		private ImageBox OrderSettingsWide_imageBox;
		private BorderPanel PrintSize_imageBox;
		private BorderPanel MoreProducts_imageBox;
		private ImageBox imageBox1;
		private SmoothScrollBox OrderedProductList_SmoothScrollBox;
		private TransparentLabel lblRecall;
		private ImageButton btnFilmDrop;
		private SmoothScrollBox ssb_ordersettingspane;
		private ImageToggleButton btnIndexPrint;
		/// <summary>
		/// Filled by the constructor in index order, so element i is btnPackage_i.
		/// </summary>
		private ImageButton[] _picturePackageButtons;
		private ImageButton btnResetOrder;
		private TransparentLabel lblResetOrder;
		private BorderPanel borderPhone;
		private BorderPanel borderEmail;
		private BorderPanel borderTwinCheck;
		private TransparentLabel lblAdditionalInfo;
        private TransparentLabel lblFullImage;
        private ImageToggleButton btnFullImage;
		private ImageButton btnProject;
		private SmoothScrollBox ssb_MoreProductsList;

		public FormEnterOrder(ViewSettings viewSettings)
			: base(viewSettings) {
			// This call has to come before the arrays below are built. The arrays copy the button
			// references as they stand at that moment, so building them first would leave them
			// full of nulls.
			InitializeComponent();
            m_log = new LoggingHelper("FormEnterOrder");
            // Runs only after the controls exist, so this form is fully built when it is set as
            // the invoke control.
            UIPManager.InvokeControl = this;

			// Tooltips are turned on as soon as the form is created.
			ToolTipsActive = true;
            _picturePackageButtons = new ImageButton[] {
				btnPackage_0, btnPackage_1, btnPackage_2, btnPackage_3, btnPackage_4, btnPackage_5
			};

            // Point is a struct, so the array holds copies of the six values. Changing an
            // INPUTn_LOCATION field after construction does not change the array.
            _inputSourceLocs = new Point[] {
                INPUT1_LOCATION, INPUT2_LOCATION, INPUT3_LOCATION,
                INPUT4_LOCATION, INPUT5_LOCATION, INPUT6_LOCATION
            };
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Managed components are released only on an explicit Dispose (disposing is true). The
			// null check covers the case where no component container was ever created.
			if (disposing && components != null) {
				components.Dispose();
			}
			// Always called, whatever the disposing flag is, so the base form can release its own
			// resources.
			base.Dispose(disposing);
		}
    }
}
