/*
 * Shows a kiosk screen of creative thumbnails that come from a FormSelectStyle controller. Pages
 * are either a 12-cell grid or one large cell, and the screen can add a quantity panel and a
 * multi-select mode. The constructor reads the viewMode attribute to choose preview, review or
 * select behaviour. KioskViewActivated reads the panel attributes, configures the controller in a
 * fixed order, subscribes to ThumbnailReady and forces the first page. ShowPage gives each visible
 * cell an absolute item index and tells the controller the page. Images arrive later through
 * MyController_ThumbnailReady, which is marshalled to the UI thread; in duplex mode it composes
 * two halves onto one bitmap per cell. Every exit path clears _formActive and unsubscribes before
 * handing control to the controller or the base form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using ImageEditing = Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Media;
using ProductsObjects = Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Products
{
	/// <summary>
	/// View for FormViewMonths. 
	/// </summary>
	public class FormViewMonths : KioskFormBase, IKioskViewTransition, IKioskActionSettings
	{
		/// <summary>
		/// Fixed-value implementation of FormSelectStyle.IController, used by MyController only
		/// when no real controller is attached and DebugMode is set; its members ignore their
		/// arguments and report one creative with no duplex, so the form can be laid out without a
		/// controller.
		/// </summary>
		public class DummyController : KioskFormController, FormSelectStyle.IController
		{
			#region Constructors

			public DummyController(Navigator navigator)
				: base(navigator)
			{
			}

			#endregion

			#region IController Members

			/// <summary>
			/// Entering Form
			/// </summary>
			public void EnteringForm()
			{
			}

			/// <summary>
			/// Image Hole Count
			/// </summary>
			public string ImageHoleCount
			{
				get { return "1"; }
				set { }
			}

			/// <summary>
			/// Should Form Be Shown
			/// </summary>
			public ViewChange ShouldShowForm()
			{
				// Returns the enum's default member, whatever that is defined as.
				return default(ViewChange);
			}

			/// <summary>
			/// Gets Creative ID
			/// </summary>
			public string GetCreativeID(int whichList, int index)
			{
				return "BorderA";
			}

			/// <summary>
			/// Gets Product ID
			/// </summary>
			public string GetProductID(int whichList, int index)
			{
				return "4L1234test";
			}

			/// <summary>
			/// Page Changed
			/// </summary>
			public void PageChanged(int newPageNumber)
			{
			}

			/// <summary>
			/// Update Quantity
			/// </summary>
			public void UpdateQuantity(int qty)
			{
			}

			/// <summary>
			/// Number of Creatives
			/// </summary>
			public int NumberOfCreatives(int whichList)
			{
				return 1;
			}

			/// <summary>
			/// Number of Selected Creatives
			/// </summary>
			public int NumberOfSelectedCreatives(int whichList)
			{
				return 1;
			}

			/// <summary>
			/// Set Media State
			/// </summary>
			public string MediaState
			{
				set { }
			}

			/// <summary>
			/// Formatted Order Total
			/// </summary>
			public string FormattedOrderTotal
			{
				get { return ""; }
			}

			/// <summary>
			/// Maximum Print Count
			/// </summary>
			public int MaximumPrintCount
			{
				// A negative value here makes KioskViewActivated treat the quantity ceiling as
				// 999.
				get { return -1; }
			}

			/// <summary>
			/// Prints Ordered
			/// </summary>
			public int PrintsOrdered
			{
				get { return 1; }
			}

			/// <summary>
			/// Handle Action
			/// </summary>
			public void HandleAction(int index, bool changed)
			{
			}

			/// <summary>
			/// Go Preview
			/// </summary>
			public void GoPreview(int index)
			{
			}

			public void HaveSets()
			{
			}

			public void ReviewMode()
			{
			}

			public void ThumbsPerPage(int num)
			{
			}

			public event FSSThumbNailReadyHandler ThumbnailReady;

			public int ThumbnailSize { get { return 0; } set { } }
			public string AdditionalSetInfo { get { return null; } set { } }
			public System.Collections.ArrayList CreativeSetSelectionList { get { return null; } set { } }
			public string RetainSelection { get { return null; } set { } }
			public void StopCaching() { }
			/// <summary>
			/// With no duplex, thumbnails go straight into cells and no render pads are built.
			/// </summary>
			public bool HaveDuplex { get { return false; } }
			#endregion
		}

		/// <summary>
		/// Every controller call in this form goes through here; the DummyController is created
		/// lazily on first use and then reused through _dummy, so event subscriptions in debug mode
		/// target one instance.
		/// </summary>
		private FormSelectStyle.IController MyController
		{
			get
			{
				if (null == Controller && DebugMode)
				{
					return _dummy ?? (_dummy = new DummyController(null));
				}
				else
				{
					// The as-cast yields null when Controller does not implement the interface,
					// which HandleAction checks for.
					return Controller as FormSelectStyle.IController;
				}
			}
		}

        #region Data/Objects

        private LoggingHelper _logger = null;

        private System.ComponentModel.Container components = null;

		/// <summary>
		/// The Media Manager used for obtaining image files
		/// </summary>
		private IMediaSupport _mm = MediaSupport.Instance;

		/// <summary>
		/// This buttons are defined IN THIS form for function purposes and overlayed on to the template for graphics purposes.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton arrowPrev;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton arrowNext;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton arrowUp;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton arrowDown;

        /// <summary>
        /// Quantity to appear on the screen.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.TextField calendarQty;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel calendarQtyLabel;

		/// <summary>
		/// The platform behind the buttons
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel bigButtonPlatform;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel smallButtonPlatform;

		/// <summary>
		/// The ImageCell controls for the thumbnails
		/// </summary>
		private ProductsObjects.OrderInformationFields orderFields;

        /// <summary>
        /// Used instead of the twelve grid cells whenever view1Btn is highlighted.
        /// </summary>
        private CreativeThumb imageCellBig;
        private CreativeThumb imageCell1;
        private CreativeThumb imageCell2;
        private CreativeThumb imageCell3;
        private CreativeThumb imageCell4;
        private CreativeThumb imageCell5;
        private CreativeThumb imageCell6;
        private CreativeThumb imageCell7;
        private CreativeThumb imageCell8;
        private CreativeThumb imageCell9;
        private CreativeThumb imageCell10;
        private CreativeThumb imageCell11;
        private CreativeThumb imageCell12;
		/// <summary>
		/// Cached by MyController so repeated reads return the same object.
		/// </summary>
		private DummyController _dummy;

		/// <summary>
		/// Array of Controls
		/// </summary>
        private CreativeThumb[] _imageCells;
        /// <summary>
        /// Parallel to _imageCells: the selection marker at index i overlays grid cell i.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox[] _imageCellSelections;

		/// <summary>
		/// Page Wrapping Enabled
		/// </summary>
		private bool m_PageWrappingEnabled = false;

		/// <summary>
		/// Page
		/// </summary>
		private int _page = -1;

		/// <summary>
		/// Initial Image
		/// </summary>
		private int _initialImage = 0;

		/// <summary>
		/// Current Number of ImageCells (either 1 or 12)
		/// </summary>
		private int ImageCellCount = 12;

		/// <summary>
		/// Media State
		/// </summary>
		private string _MediaState;

		/// <summary>
		/// The text string displayed in the error label when no creatives are available
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel errorLabel;

		/// <summary>
		/// The label for the 1- and 12-up buttons.
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel viewLabel;

		/// <summary>
		/// The buttons to change between a 12-up and 1-up display
		/// </summary>
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton view12Btn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButton view1Btn;

		/// <summary>
		/// Creative Count
		/// </summary>
		private int _CreativeCount;

		/// <summary>
		/// Calendar Quantity
		/// </summary>
		private int _calQty = 1;

		/// <summary>
		/// Maximum Quantity
		/// </summary>
		private int _maxQty;

		/// <summary>
		/// Preview/Selection state 
		/// </summary>
		private Dictionary<int, Bitmap> _cellRenderPads;
		/// <summary>
		/// Per on-page cell index in duplex mode, counts how many of the two halves have been drawn
		/// into the matching _cellRenderPads bitmap; reaching 2 hands the bitmap to the cell.
		/// </summary>
		private Dictionary<int, int> _piecesRendered;
		/// <summary>
		/// Review mode is _modePreview false; the two select flags are only ever set alongside
		/// preview mode.
		/// </summary>
		private bool _modePreview = true;
		private bool _modePreviewSelect = false;
		private bool _modePreviewSelectMulti = false;

		/// <summary>
		/// Both flags come from navigator attributes in KioskViewActivated.
		/// </summary>
		private bool _showQtyPanel = false;
		private bool _showMultiUpPanel = false;

		/// <summary>
		/// Gates ThumbnailReady callbacks so images that arrive after leaving the form are ignored.
		/// </summary>
		private bool _formActive = false;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxSelectionBox1;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxSelectionBox2;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxSelectionBox3;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxSelectionBox4;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxSelectionBox5;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxSelectionBox6;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxSelectionBox7;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxSelectionBox8;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxSelectionBox9;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxSelectionBox10;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxSelectionBox12;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxSelectionBox11;

		/// <summary>
		/// Kept so KioskViewActivated can read navigator attributes on each activation.
		/// </summary>
		private ViewSettings _viewSettings = null;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="viewSettings">Views Settings</param>
		public FormViewMonths(ViewSettings viewSettings)
			: base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//

			#region Data/Objects

			#region Views Layer Code

			InitializeComponent();

            _logger = new LoggingHelper("FormViewMonths");

			_viewSettings = viewSettings;

			// Any viewMode starting with "Review" selects review mode; every other value,
			// including an empty one, is preview, and only the exact strings "PreviewSelect" and
			// "PreviewSelectMulti" add a select mode.
			string whatMode = viewSettings.Navigator.GetAttribute("viewMode", "");
			if (whatMode.StartsWith("Review"))
			{
				_modePreview = false;
				if (PricingHelper.PricingEnabled)
				{
					// The order total is shown only in review mode and only with pricing enabled.
					orderFields.OrderTotalVisible = true;
				}
			}
			else
			{
				_modePreview = true;

				// special modes for batch selection
				if (whatMode.Equals("PreviewSelect"))
				{
					_modePreviewSelect = true;
				}
				else if (whatMode.Equals("PreviewSelectMulti"))
				{
					_modePreviewSelectMulti = true;
				}
			}

			// Array order follows the grid left to right, then top to bottom, so on-page index i
			// maps to the ith position on screen.
			_imageCells = new CreativeThumb[] {
												  imageCell1,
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
												  imageCell12
											  };
			_imageCellSelections = new Velneto.RetailPlatform.Gui.WinForm.ImageBox[] {
																				   imageBoxSelectionBox1, 
																				   imageBoxSelectionBox2, 
																				   imageBoxSelectionBox3, 
																				   imageBoxSelectionBox4, 
																				   imageBoxSelectionBox5, 
																				   imageBoxSelectionBox6, 
																				   imageBoxSelectionBox7, 
																				   imageBoxSelectionBox8, 
																				   imageBoxSelectionBox9, 
																				   imageBoxSelectionBox10, 
																				   imageBoxSelectionBox11, 
																				   imageBoxSelectionBox12 };

			// Stored here and passed to the controller on every activation.
			_MediaState = viewSettings.Navigator.GetAttribute("MediaState", "");

			#endregion

			#region Persistence Code

			// Set up the ImageCell controls

			for (int i = 1; i <= _imageCells.Length; i++)
			{
				// Builds a two-digit suffix, for example i = 7 gives "07" and i = 12 stays "12".
				string index = i.ToString();

				// Pad the index out to two characters if it's only one

				if (index.Length == 1)
					index = "0" + index;

				// Replaces the designer background key with a per-position key.
				_imageCells[i - 1].BackgroundDBKey =
					"FormViewMonths.cellBackground" + index;
				_imageCells[i - 1].IdentifierForControl = "imageCell" + index;
				// Overrides the designer's 190x190 view area; in duplex mode ViewSize is also the
				// render pad size and the background crop.
				_imageCells[i - 1].ViewSize = new Size(130, 162);
				_imageCells[i - 1].ViewLocation = new Point(15, 17);
			}
			#endregion

			#endregion

		}

		#endregion

		#region Methods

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

		#region Persistence Code for the Designer

		/// <summary>
		/// Designer layout for a 1024x768 screen; the quantity controls, the big cell and all
		/// selection markers start hidden and are shown by activation or page code.
		/// </summary>
		private void InitializeComponent()
		{
            this.arrowPrev = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.arrowNext = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.arrowUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.arrowDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.calendarQty = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.calendarQtyLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageCellBig = new CreativeThumb();
            this.imageCell1 = new CreativeThumb();
            this.imageCell2 = new CreativeThumb();
            this.imageCell3 = new CreativeThumb();
            this.imageCell4 = new CreativeThumb();
            this.imageCell5 = new CreativeThumb();
            this.imageCell6 = new CreativeThumb();
            this.imageCell7 = new CreativeThumb();
            this.imageCell8 = new CreativeThumb();
            this.imageCell9 = new CreativeThumb();
            this.imageCell10 = new CreativeThumb();
            this.imageCell11 = new CreativeThumb();
            this.imageCell12 = new CreativeThumb();
            this.bigButtonPlatform = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.smallButtonPlatform = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFields();
            this.errorLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.viewLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.view12Btn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.view1Btn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageBoxSelectionBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBoxSelectionBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBoxSelectionBox3 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBoxSelectionBox4 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBoxSelectionBox5 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBoxSelectionBox6 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBoxSelectionBox7 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBoxSelectionBox8 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBoxSelectionBox9 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBoxSelectionBox10 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBoxSelectionBox11 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBoxSelectionBox12 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // arrowPrev
            // 
            this.arrowPrev.DatabaseKey = "Common.ScrollNoBarArrowPrev";
            this.arrowPrev.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenPrompt;
            this.arrowPrev.Hilighted = false;
            this.arrowPrev.IdentifierForControl = null;
            this.arrowPrev.Location = new System.Drawing.Point(1, 687);
            this.arrowPrev.Name = "arrowPrev";
            this.arrowPrev.Size = new System.Drawing.Size(53, 76);
            this.arrowPrev.StaticContentControl = true;
            this.arrowPrev.TabIndex = 19;
            this.arrowPrev.Text = null;
            this.arrowPrev.TextAlignLocked = false;
            this.arrowPrev.TextColorKey = null;
            this.arrowPrev.TextDatabaseKey = null;
            this.arrowPrev.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenPrompt;
            this.arrowPrev.TextMargin = 0;
            this.arrowPrev.TextOpacity = 255;
            this.arrowPrev.TextTrimming = System.Drawing.StringTrimming.Word;
            this.arrowPrev.TextUseParentText = false;
            this.arrowPrev.Trimming = System.Drawing.StringTrimming.Word;
            this.arrowPrev.Click += new System.EventHandler(this.arrowPrev_Click);
            // 
            // arrowNext
            // 
            this.arrowNext.DatabaseKey = "Common.ScrollNoBarArrowNext";
            this.arrowNext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenPrompt;
            this.arrowNext.Hilighted = false;
            this.arrowNext.IdentifierForControl = null;
            this.arrowNext.Location = new System.Drawing.Point(700, 687);
            this.arrowNext.Name = "arrowNext";
            this.arrowNext.Size = new System.Drawing.Size(53, 76);
            this.arrowNext.StaticContentControl = true;
            this.arrowNext.TabIndex = 9;
            this.arrowNext.Text = "imageButton1";
            this.arrowNext.TextAlignLocked = false;
            this.arrowNext.TextColorKey = null;
            this.arrowNext.TextDatabaseKey = null;
            this.arrowNext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenPrompt;
            this.arrowNext.TextMargin = 0;
            this.arrowNext.TextOpacity = 255;
            this.arrowNext.TextTrimming = System.Drawing.StringTrimming.Word;
            this.arrowNext.TextUseParentText = false;
            this.arrowNext.Trimming = System.Drawing.StringTrimming.Word;
            this.arrowNext.Click += new System.EventHandler(this.arrowNext_Click);
            // 
            // arrowUp
            // 
            this.arrowUp.DatabaseKey = "TN6ImageCell.QuantityUp";
            this.arrowUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenPrompt;
            this.arrowUp.Hilighted = false;
            this.arrowUp.IdentifierForControl = null;
            this.arrowUp.Location = new System.Drawing.Point(737, 248);
            this.arrowUp.Name = "arrowUp";
            this.arrowUp.Size = new System.Drawing.Size(75, 43);
            this.arrowUp.StaticContentControl = true;
            this.arrowUp.TabIndex = 13;
            this.arrowUp.Text = "arrowUp";
            this.arrowUp.TextAlignLocked = false;
            this.arrowUp.TextColorKey = null;
            this.arrowUp.TextDatabaseKey = null;
            this.arrowUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenPrompt;
            this.arrowUp.TextMargin = 0;
            this.arrowUp.TextOpacity = 255;
            this.arrowUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.arrowUp.TextUseParentText = false;
            this.arrowUp.Trimming = System.Drawing.StringTrimming.Word;
            this.arrowUp.Visible = false;
            this.arrowUp.Click += new System.EventHandler(this.arrowUp_Click);
            // 
            // arrowDown
            // 
            this.arrowDown.DatabaseKey = "TN6ImageCell.QuantityDown";
            this.arrowDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenPrompt;
            this.arrowDown.Hilighted = false;
            this.arrowDown.IdentifierForControl = null;
            this.arrowDown.Location = new System.Drawing.Point(737, 328);
            this.arrowDown.Name = "arrowDown";
            this.arrowDown.Size = new System.Drawing.Size(75, 43);
            this.arrowDown.StaticContentControl = true;
            this.arrowDown.TabIndex = 12;
            this.arrowDown.Text = "arrowDown";
            this.arrowDown.TextAlignLocked = false;
            this.arrowDown.TextColorKey = null;
            this.arrowDown.TextDatabaseKey = null;
            this.arrowDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenPrompt;
            this.arrowDown.TextMargin = 0;
            this.arrowDown.TextOpacity = 255;
            this.arrowDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.arrowDown.TextUseParentText = false;
            this.arrowDown.Trimming = System.Drawing.StringTrimming.Word;
            this.arrowDown.Visible = false;
            this.arrowDown.Click += new System.EventHandler(this.arrowDown_Click);
            // 
            // calendarQty
            // 
            this.calendarQty.DatabaseKey = "TN6ImageCell.QuantityFieldBackground";
            this.calendarQty.ForeColor = System.Drawing.Color.White;
            this.calendarQty.Location = new System.Drawing.Point(742, 293);
            this.calendarQty.Name = "calendarQty";
            this.calendarQty.Size = new System.Drawing.Size(63, 34);
            this.calendarQty.TabIndex = 15;
            this.calendarQty.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.calendarQty.TextAlignLocked = false;
            this.calendarQty.TextColorKey = null;
            this.calendarQty.TextDatabaseKey = null;
            this.calendarQty.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenNumerics;
            this.calendarQty.TextMargin = 5;
            this.calendarQty.TextOpacity = 255;
            this.calendarQty.TextTrimming = System.Drawing.StringTrimming.Word;
            this.calendarQty.TextUseParentText = true;
            this.calendarQty.Visible = false;
            // 
            // calendarQtyLabel
            // 
            this.calendarQtyLabel.DatabaseKey = "FormViewMonths.Calendar";
            this.calendarQtyLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.calendarQtyLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenGeneral;
            this.calendarQtyLabel.ForeColor = System.Drawing.Color.White;
            this.calendarQtyLabel.IdentifierForControl = null;
            this.calendarQtyLabel.Location = new System.Drawing.Point(821, 293);
            this.calendarQtyLabel.Name = "calendarQtyLabel";
            this.calendarQtyLabel.Size = new System.Drawing.Size(180, 34);
            this.calendarQtyLabel.StaticContentControl = true;
            this.calendarQtyLabel.TabIndex = 19;
            this.calendarQtyLabel.Text = "calendarQtyLabel";
            this.calendarQtyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.calendarQtyLabel.TextAlignLocked = false;
            this.calendarQtyLabel.TextColorKey = null;
            this.calendarQtyLabel.TextDatabaseKey = "FormViewMonths.Calendar";
            this.calendarQtyLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenGeneral;
            this.calendarQtyLabel.TextMargin = 0;
            this.calendarQtyLabel.TextOpacity = 255;
            this.calendarQtyLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.calendarQtyLabel.TextUseParentText = true;
            this.calendarQtyLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.calendarQtyLabel.Visible = false;
            // 
            // imageCellBig
            // 
            this.imageCellBig.AdditionalInfoText = "label";
            this.imageCellBig.AdditionalInfoVisible = true;
            this.imageCellBig.BackgroundDBKey = "TN1ImageCell.RegularBackground";
            this.imageCellBig.CellSize = new System.Drawing.Size(648, 609);
            this.imageCellBig.CreativeLabelColorKey = null;
            this.imageCellBig.CreativeLabelDatabaseKey = null;
            this.imageCellBig.ExtraCreativeDBKey = null;
            this.imageCellBig.IdentifierForControl = "imageCellBig";
            this.imageCellBig.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCellBig.LabelSize = new System.Drawing.Size(190, 30);
            this.imageCellBig.LocalizedCoordsLanguage = "";
            this.imageCellBig.Location = new System.Drawing.Point(54, 84);
            this.imageCellBig.Name = "imageCellBig";
            this.imageCellBig.Size = new System.Drawing.Size(648, 609);
            this.imageCellBig.StaticContentControl = false;
            this.imageCellBig.TabIndex = 18;
            this.imageCellBig.ViewLocation = new System.Drawing.Point(15, 10);
            this.imageCellBig.ViewSize = new System.Drawing.Size(616, 581);
            this.imageCellBig.Visible = false;
            this.imageCellBig.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell1
            // 
            this.imageCell1.AdditionalInfoText = "label";
            this.imageCell1.AdditionalInfoVisible = true;
            this.imageCell1.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell1.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell1.CreativeLabelColorKey = null;
            this.imageCell1.CreativeLabelDatabaseKey = null;
            this.imageCell1.ExtraCreativeDBKey = null;
            this.imageCell1.IdentifierForControl = "";
            this.imageCell1.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell1.LabelSize = new System.Drawing.Size(190, 30);
            this.imageCell1.LocalizedCoordsLanguage = "";
            this.imageCell1.Location = new System.Drawing.Point(55, 83);
            this.imageCell1.Name = "imageCell1";
            this.imageCell1.Size = new System.Drawing.Size(161, 194);
            this.imageCell1.StaticContentControl = false;
            this.imageCell1.TabIndex = 18;
            this.imageCell1.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell1.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell1.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell2
            // 
            this.imageCell2.AdditionalInfoText = "label";
            this.imageCell2.AdditionalInfoVisible = true;
            this.imageCell2.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell2.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell2.CreativeLabelColorKey = null;
            this.imageCell2.CreativeLabelDatabaseKey = null;
            this.imageCell2.ExtraCreativeDBKey = null;
            this.imageCell2.IdentifierForControl = "";
            this.imageCell2.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell2.LabelSize = new System.Drawing.Size(190, 30);
            this.imageCell2.LocalizedCoordsLanguage = "";
            this.imageCell2.Location = new System.Drawing.Point(216, 83);
            this.imageCell2.Name = "imageCell2";
            this.imageCell2.Size = new System.Drawing.Size(161, 194);
            this.imageCell2.StaticContentControl = false;
            this.imageCell2.TabIndex = 18;
            this.imageCell2.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell2.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell2.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell3
            // 
            this.imageCell3.AdditionalInfoText = "label";
            this.imageCell3.AdditionalInfoVisible = true;
            this.imageCell3.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell3.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell3.CreativeLabelColorKey = null;
            this.imageCell3.CreativeLabelDatabaseKey = null;
            this.imageCell3.ExtraCreativeDBKey = null;
            this.imageCell3.IdentifierForControl = "";
            this.imageCell3.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell3.LabelSize = new System.Drawing.Size(190, 30);
            this.imageCell3.LocalizedCoordsLanguage = "";
            this.imageCell3.Location = new System.Drawing.Point(377, 83);
            this.imageCell3.Name = "imageCell3";
            this.imageCell3.Size = new System.Drawing.Size(161, 194);
            this.imageCell3.StaticContentControl = false;
            this.imageCell3.TabIndex = 18;
            this.imageCell3.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell3.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell3.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell4
            // 
            this.imageCell4.AdditionalInfoText = "label";
            this.imageCell4.AdditionalInfoVisible = true;
            this.imageCell4.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell4.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell4.CreativeLabelColorKey = null;
            this.imageCell4.CreativeLabelDatabaseKey = null;
            this.imageCell4.ExtraCreativeDBKey = null;
            this.imageCell4.IdentifierForControl = "";
            this.imageCell4.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell4.LabelSize = new System.Drawing.Size(190, 30);
            this.imageCell4.LocalizedCoordsLanguage = "";
            this.imageCell4.Location = new System.Drawing.Point(538, 83);
            this.imageCell4.Name = "imageCell4";
            this.imageCell4.Size = new System.Drawing.Size(161, 194);
            this.imageCell4.StaticContentControl = false;
            this.imageCell4.TabIndex = 18;
            this.imageCell4.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell4.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell4.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell5
            // 
            this.imageCell5.AdditionalInfoText = "label";
            this.imageCell5.AdditionalInfoVisible = true;
            this.imageCell5.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell5.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell5.CreativeLabelColorKey = null;
            this.imageCell5.CreativeLabelDatabaseKey = null;
            this.imageCell5.ExtraCreativeDBKey = null;
            this.imageCell5.IdentifierForControl = "";
            this.imageCell5.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell5.LabelSize = new System.Drawing.Size(190, 30);
            this.imageCell5.LocalizedCoordsLanguage = "";
            this.imageCell5.Location = new System.Drawing.Point(55, 278);
            this.imageCell5.Name = "imageCell5";
            this.imageCell5.Size = new System.Drawing.Size(161, 194);
            this.imageCell5.StaticContentControl = false;
            this.imageCell5.TabIndex = 18;
            this.imageCell5.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell5.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell5.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell6
            // 
            this.imageCell6.AdditionalInfoText = "label";
            this.imageCell6.AdditionalInfoVisible = true;
            this.imageCell6.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell6.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell6.CreativeLabelColorKey = null;
            this.imageCell6.CreativeLabelDatabaseKey = null;
            this.imageCell6.ExtraCreativeDBKey = null;
            this.imageCell6.IdentifierForControl = "";
            this.imageCell6.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell6.LabelSize = new System.Drawing.Size(190, 30);
            this.imageCell6.LocalizedCoordsLanguage = "";
            this.imageCell6.Location = new System.Drawing.Point(216, 278);
            this.imageCell6.Name = "imageCell6";
            this.imageCell6.Size = new System.Drawing.Size(161, 194);
            this.imageCell6.StaticContentControl = false;
            this.imageCell6.TabIndex = 18;
            this.imageCell6.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell6.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell6.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell7
            // 
            this.imageCell7.AdditionalInfoText = "label";
            this.imageCell7.AdditionalInfoVisible = true;
            this.imageCell7.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell7.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell7.CreativeLabelColorKey = null;
            this.imageCell7.CreativeLabelDatabaseKey = null;
            this.imageCell7.ExtraCreativeDBKey = null;
            this.imageCell7.IdentifierForControl = "";
            this.imageCell7.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell7.LabelSize = new System.Drawing.Size(190, 30);
            this.imageCell7.LocalizedCoordsLanguage = "";
            this.imageCell7.Location = new System.Drawing.Point(377, 278);
            this.imageCell7.Name = "imageCell7";
            this.imageCell7.Size = new System.Drawing.Size(161, 194);
            this.imageCell7.StaticContentControl = false;
            this.imageCell7.TabIndex = 18;
            this.imageCell7.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell7.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell7.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell8
            // 
            this.imageCell8.AdditionalInfoText = "label";
            this.imageCell8.AdditionalInfoVisible = true;
            this.imageCell8.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell8.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell8.CreativeLabelColorKey = null;
            this.imageCell8.CreativeLabelDatabaseKey = null;
            this.imageCell8.ExtraCreativeDBKey = null;
            this.imageCell8.IdentifierForControl = "";
            this.imageCell8.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell8.LabelSize = new System.Drawing.Size(190, 30);
            this.imageCell8.LocalizedCoordsLanguage = "";
            this.imageCell8.Location = new System.Drawing.Point(538, 278);
            this.imageCell8.Name = "imageCell8";
            this.imageCell8.Size = new System.Drawing.Size(161, 194);
            this.imageCell8.StaticContentControl = false;
            this.imageCell8.TabIndex = 18;
            this.imageCell8.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell8.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell8.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell9
            // 
            this.imageCell9.AdditionalInfoText = "label";
            this.imageCell9.AdditionalInfoVisible = true;
            this.imageCell9.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell9.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell9.CreativeLabelColorKey = null;
            this.imageCell9.CreativeLabelDatabaseKey = null;
            this.imageCell9.ExtraCreativeDBKey = null;
            this.imageCell9.IdentifierForControl = "";
            this.imageCell9.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell9.LabelSize = new System.Drawing.Size(190, 30);
            this.imageCell9.LocalizedCoordsLanguage = "";
            this.imageCell9.Location = new System.Drawing.Point(55, 473);
            this.imageCell9.Name = "imageCell9";
            this.imageCell9.Size = new System.Drawing.Size(161, 194);
            this.imageCell9.StaticContentControl = false;
            this.imageCell9.TabIndex = 18;
            this.imageCell9.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell9.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell9.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell10
            // 
            this.imageCell10.AdditionalInfoText = "label";
            this.imageCell10.AdditionalInfoVisible = true;
            this.imageCell10.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell10.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell10.CreativeLabelColorKey = null;
            this.imageCell10.CreativeLabelDatabaseKey = null;
            this.imageCell10.ExtraCreativeDBKey = null;
            this.imageCell10.IdentifierForControl = "";
            this.imageCell10.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell10.LabelSize = new System.Drawing.Size(190, 30);
            this.imageCell10.LocalizedCoordsLanguage = "";
            this.imageCell10.Location = new System.Drawing.Point(216, 473);
            this.imageCell10.Name = "imageCell10";
            this.imageCell10.Size = new System.Drawing.Size(161, 194);
            this.imageCell10.StaticContentControl = false;
            this.imageCell10.TabIndex = 18;
            this.imageCell10.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell10.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell10.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell11
            // 
            this.imageCell11.AdditionalInfoText = "label";
            this.imageCell11.AdditionalInfoVisible = true;
            this.imageCell11.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell11.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell11.CreativeLabelColorKey = null;
            this.imageCell11.CreativeLabelDatabaseKey = null;
            this.imageCell11.ExtraCreativeDBKey = null;
            this.imageCell11.IdentifierForControl = "";
            this.imageCell11.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell11.LabelSize = new System.Drawing.Size(190, 30);
            this.imageCell11.LocalizedCoordsLanguage = "";
            this.imageCell11.Location = new System.Drawing.Point(377, 473);
            this.imageCell11.Name = "imageCell11";
            this.imageCell11.Size = new System.Drawing.Size(161, 194);
            this.imageCell11.StaticContentControl = false;
            this.imageCell11.TabIndex = 18;
            this.imageCell11.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell11.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell11.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // imageCell12
            // 
            this.imageCell12.AdditionalInfoText = "label";
            this.imageCell12.AdditionalInfoVisible = true;
            this.imageCell12.BackgroundDBKey = "FormCreatives.ThumbPlatform";
            this.imageCell12.CellSize = new System.Drawing.Size(161, 194);
            this.imageCell12.CreativeLabelColorKey = null;
            this.imageCell12.CreativeLabelDatabaseKey = null;
            this.imageCell12.ExtraCreativeDBKey = null;
            this.imageCell12.IdentifierForControl = "";
            this.imageCell12.LabelLocation = new System.Drawing.Point(12, 12);
            this.imageCell12.LabelSize = new System.Drawing.Size(190, 30);
            this.imageCell12.LocalizedCoordsLanguage = "";
            this.imageCell12.Location = new System.Drawing.Point(538, 473);
            this.imageCell12.Name = "imageCell12";
            this.imageCell12.Size = new System.Drawing.Size(161, 194);
            this.imageCell12.StaticContentControl = false;
            this.imageCell12.TabIndex = 18;
            this.imageCell12.ViewLocation = new System.Drawing.Point(12, 49);
            this.imageCell12.ViewSize = new System.Drawing.Size(190, 190);
            this.imageCell12.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
            // 
            // bigButtonPlatform
            // 
            this.bigButtonPlatform.DatabaseKey = "Setup.OneButtonPlatform2";
            this.bigButtonPlatform.ForeColor = System.Drawing.Color.White;
            this.bigButtonPlatform.Location = new System.Drawing.Point(704, 241);
            this.bigButtonPlatform.Name = "bigButtonPlatform";
            this.bigButtonPlatform.Size = new System.Drawing.Size(320, 310);
            this.bigButtonPlatform.TabIndex = 21;
            // 
            // smallButtonPlatform
            // 
            this.smallButtonPlatform.DatabaseKey = "FormPrintScannerInstructions.buttonBackground2";
            this.smallButtonPlatform.ForeColor = System.Drawing.Color.White;
            this.smallButtonPlatform.Location = new System.Drawing.Point(704, 241);
            this.smallButtonPlatform.Name = "smallButtonPlatform";
            this.smallButtonPlatform.Size = new System.Drawing.Size(320, 147);
            this.smallButtonPlatform.TabIndex = 20;
            // 
            // orderFields
            // 
            this.orderFields.LocalizedCoordsLanguage = "";
            this.orderFields.Location = new System.Drawing.Point(748, 640);
            this.orderFields.MaxSelectable = "";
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
            this.orderFields.Size = new System.Drawing.Size(276, 128);
            this.orderFields.TabIndex = 24;
            this.orderFields.TotalPictures = "";
            this.orderFields.TotalPicturesVisible = false;
            // 
            // errorLabel
            // 
            this.errorLabel.DatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
            this.errorLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.errorLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenList;
            this.errorLabel.ForeColor = System.Drawing.Color.White;
            this.errorLabel.IdentifierForControl = null;
            this.errorLabel.Location = new System.Drawing.Point(64, 264);
            this.errorLabel.Name = "errorLabel";
            this.errorLabel.Size = new System.Drawing.Size(536, 80);
            this.errorLabel.StaticContentControl = true;
            this.errorLabel.TabIndex = 8;
            this.errorLabel.Text = "There are no borders available.";
            this.errorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.errorLabel.TextAlignLocked = false;
            this.errorLabel.TextColorKey = null;
            this.errorLabel.TextDatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
            this.errorLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenList;
            this.errorLabel.TextMargin = 0;
            this.errorLabel.TextOpacity = 255;
            this.errorLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.errorLabel.TextUseParentText = true;
            this.errorLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // viewLabel
            // 
            this.viewLabel.DatabaseKey = "FormViewMonths.CalendarView";
            this.viewLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.viewLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenLargeButtonLabel;
            this.viewLabel.ForeColor = System.Drawing.Color.White;
            this.viewLabel.IdentifierForControl = null;
            this.viewLabel.Location = new System.Drawing.Point(728, 396);
            this.viewLabel.Name = "viewLabel";
            this.viewLabel.Size = new System.Drawing.Size(285, 18);
            this.viewLabel.StaticContentControl = true;
            this.viewLabel.TabIndex = 7;
            this.viewLabel.Text = "label";
            this.viewLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.viewLabel.TextAlignLocked = false;
            this.viewLabel.TextColorKey = null;
            this.viewLabel.TextDatabaseKey = "FormViewMonths.CalendarView";
            this.viewLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenLargeButtonLabel;
            this.viewLabel.TextMargin = 0;
            this.viewLabel.TextOpacity = 255;
            this.viewLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.viewLabel.TextUseParentText = true;
            this.viewLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // view12Btn
            // 
            this.view12Btn.DatabaseKey = "FormViewMonths.12View";
            this.view12Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenPrompt;
            this.view12Btn.Hilighted = true;
            this.view12Btn.IdentifierForControl = null;
            this.view12Btn.Location = new System.Drawing.Point(762, 421);
            this.view12Btn.Name = "view12Btn";
            this.view12Btn.Size = new System.Drawing.Size(79, 79);
            this.view12Btn.StaticContentControl = true;
            this.view12Btn.TabIndex = 9;
            this.view12Btn.Text = "previewBtn";
            this.view12Btn.TextAlignLocked = false;
            this.view12Btn.TextColorKey = null;
            this.view12Btn.TextDatabaseKey = null;
            this.view12Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenPrompt;
            this.view12Btn.TextMargin = 0;
            this.view12Btn.TextOpacity = 255;
            this.view12Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.view12Btn.TextUseParentText = false;
            this.view12Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.view12Btn.Click += new System.EventHandler(this.view12Btn_Click);
            // 
            // view1Btn
            // 
            this.view1Btn.DatabaseKey = "FormViewMonths.1View";
            this.view1Btn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenPrompt;
            this.view1Btn.Hilighted = false;
            this.view1Btn.IdentifierForControl = null;
            this.view1Btn.Location = new System.Drawing.Point(896, 421);
            this.view1Btn.Name = "view1Btn";
            this.view1Btn.Size = new System.Drawing.Size(77, 77);
            this.view1Btn.StaticContentControl = true;
            this.view1Btn.TabIndex = 9;
            this.view1Btn.Text = "previewBtn";
            this.view1Btn.TextAlignLocked = false;
            this.view1Btn.TextColorKey = null;
            this.view1Btn.TextDatabaseKey = null;
            this.view1Btn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ScreenPrompt;
            this.view1Btn.TextMargin = 0;
            this.view1Btn.TextOpacity = 255;
            this.view1Btn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.view1Btn.TextUseParentText = false;
            this.view1Btn.Trimming = System.Drawing.StringTrimming.Word;
            this.view1Btn.Click += new System.EventHandler(this.view1Btn_Click);
            // 
            // imageBoxSelectionBox1
            // 
            this.imageBoxSelectionBox1.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
            this.imageBoxSelectionBox1.Location = new System.Drawing.Point(64, 91);
            this.imageBoxSelectionBox1.Name = "imageBoxSelectionBox1";
            this.imageBoxSelectionBox1.Size = new System.Drawing.Size(22, 21);
            this.imageBoxSelectionBox1.TabIndex = 25;
            this.imageBoxSelectionBox1.Visible = false;
            // 
            // imageBoxSelectionBox2
            // 
            this.imageBoxSelectionBox2.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
            this.imageBoxSelectionBox2.Location = new System.Drawing.Point(225, 91);
            this.imageBoxSelectionBox2.Name = "imageBoxSelectionBox2";
            this.imageBoxSelectionBox2.Size = new System.Drawing.Size(22, 21);
            this.imageBoxSelectionBox2.TabIndex = 26;
            this.imageBoxSelectionBox2.Visible = false;
            // 
            // imageBoxSelectionBox3
            // 
            this.imageBoxSelectionBox3.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
            this.imageBoxSelectionBox3.Location = new System.Drawing.Point(386, 91);
            this.imageBoxSelectionBox3.Name = "imageBoxSelectionBox3";
            this.imageBoxSelectionBox3.Size = new System.Drawing.Size(22, 21);
            this.imageBoxSelectionBox3.TabIndex = 27;
            this.imageBoxSelectionBox3.Visible = false;
            // 
            // imageBoxSelectionBox4
            // 
            this.imageBoxSelectionBox4.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
            this.imageBoxSelectionBox4.Location = new System.Drawing.Point(547, 91);
            this.imageBoxSelectionBox4.Name = "imageBoxSelectionBox4";
            this.imageBoxSelectionBox4.Size = new System.Drawing.Size(22, 21);
            this.imageBoxSelectionBox4.TabIndex = 28;
            this.imageBoxSelectionBox4.Visible = false;
            // 
            // imageBoxSelectionBox5
            // 
            this.imageBoxSelectionBox5.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
            this.imageBoxSelectionBox5.Location = new System.Drawing.Point(64, 286);
            this.imageBoxSelectionBox5.Name = "imageBoxSelectionBox5";
            this.imageBoxSelectionBox5.Size = new System.Drawing.Size(22, 21);
            this.imageBoxSelectionBox5.TabIndex = 29;
            this.imageBoxSelectionBox5.Visible = false;
            // 
            // imageBoxSelectionBox6
            // 
            this.imageBoxSelectionBox6.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
            this.imageBoxSelectionBox6.Location = new System.Drawing.Point(225, 286);
            this.imageBoxSelectionBox6.Name = "imageBoxSelectionBox6";
            this.imageBoxSelectionBox6.Size = new System.Drawing.Size(22, 21);
            this.imageBoxSelectionBox6.TabIndex = 30;
            this.imageBoxSelectionBox6.Visible = false;
            // 
            // imageBoxSelectionBox7
            // 
            this.imageBoxSelectionBox7.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
            this.imageBoxSelectionBox7.Location = new System.Drawing.Point(386, 286);
            this.imageBoxSelectionBox7.Name = "imageBoxSelectionBox7";
            this.imageBoxSelectionBox7.Size = new System.Drawing.Size(22, 21);
            this.imageBoxSelectionBox7.TabIndex = 31;
            this.imageBoxSelectionBox7.Visible = false;
            // 
            // imageBoxSelectionBox8
            // 
            this.imageBoxSelectionBox8.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
            this.imageBoxSelectionBox8.Location = new System.Drawing.Point(547, 286);
            this.imageBoxSelectionBox8.Name = "imageBoxSelectionBox8";
            this.imageBoxSelectionBox8.Size = new System.Drawing.Size(22, 21);
            this.imageBoxSelectionBox8.TabIndex = 32;
            this.imageBoxSelectionBox8.Visible = false;
            // 
            // imageBoxSelectionBox9
            // 
            this.imageBoxSelectionBox9.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
            this.imageBoxSelectionBox9.Location = new System.Drawing.Point(64, 481);
            this.imageBoxSelectionBox9.Name = "imageBoxSelectionBox9";
            this.imageBoxSelectionBox9.Size = new System.Drawing.Size(22, 21);
            this.imageBoxSelectionBox9.TabIndex = 33;
            this.imageBoxSelectionBox9.Visible = false;
            // 
            // imageBoxSelectionBox10
            // 
            this.imageBoxSelectionBox10.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
            this.imageBoxSelectionBox10.Location = new System.Drawing.Point(225, 481);
            this.imageBoxSelectionBox10.Name = "imageBoxSelectionBox10";
            this.imageBoxSelectionBox10.Size = new System.Drawing.Size(22, 21);
            this.imageBoxSelectionBox10.TabIndex = 34;
            this.imageBoxSelectionBox10.Visible = false;
            // 
            // imageBoxSelectionBox11
            // 
            this.imageBoxSelectionBox11.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
            this.imageBoxSelectionBox11.Location = new System.Drawing.Point(386, 481);
            this.imageBoxSelectionBox11.Name = "imageBoxSelectionBox11";
            this.imageBoxSelectionBox11.Size = new System.Drawing.Size(22, 21);
            this.imageBoxSelectionBox11.TabIndex = 35;
            this.imageBoxSelectionBox11.Visible = false;
            // 
            // imageBoxSelectionBox12
            // 
            this.imageBoxSelectionBox12.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
            this.imageBoxSelectionBox12.Location = new System.Drawing.Point(547, 481);
            this.imageBoxSelectionBox12.Name = "imageBoxSelectionBox12";
            this.imageBoxSelectionBox12.Size = new System.Drawing.Size(22, 21);
            this.imageBoxSelectionBox12.TabIndex = 36;
            this.imageBoxSelectionBox12.Visible = false;
            // 
            // FormViewMonths
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.imageBoxSelectionBox12);
            this.Controls.Add(this.imageBoxSelectionBox11);
            this.Controls.Add(this.imageBoxSelectionBox10);
            this.Controls.Add(this.imageBoxSelectionBox9);
            this.Controls.Add(this.imageBoxSelectionBox8);
            this.Controls.Add(this.imageBoxSelectionBox7);
            this.Controls.Add(this.imageBoxSelectionBox6);
            this.Controls.Add(this.imageBoxSelectionBox5);
            this.Controls.Add(this.imageBoxSelectionBox4);
            this.Controls.Add(this.imageBoxSelectionBox3);
            this.Controls.Add(this.imageBoxSelectionBox2);
            this.Controls.Add(this.imageBoxSelectionBox1);
            this.Controls.Add(this.viewLabel);
            this.Controls.Add(this.errorLabel);
            this.Controls.Add(this.imageCell12);
            this.Controls.Add(this.imageCell11);
            this.Controls.Add(this.imageCell10);
            this.Controls.Add(this.imageCell9);
            this.Controls.Add(this.imageCell8);
            this.Controls.Add(this.imageCell7);
            this.Controls.Add(this.imageCell6);
            this.Controls.Add(this.imageCell5);
            this.Controls.Add(this.imageCell4);
            this.Controls.Add(this.imageCell3);
            this.Controls.Add(this.imageCell2);
            this.Controls.Add(this.imageCell1);
            this.Controls.Add(this.imageCellBig);
            this.Controls.Add(this.arrowNext);
            this.Controls.Add(this.arrowPrev);
            this.Controls.Add(this.calendarQty);
            this.Controls.Add(this.calendarQtyLabel);
            this.Controls.Add(this.arrowUp);
            this.Controls.Add(this.arrowDown);
            this.Controls.Add(this.view12Btn);
            this.Controls.Add(this.view1Btn);
            this.Controls.Add(this.smallButtonPlatform);
            this.Controls.Add(this.bigButtonPlatform);
            this.Controls.Add(this.orderFields);
            this.MessageTextKey = "FormViewMonths.Message";
            this.Name = "FormViewMonths";
            this.ShowInTaskbar = false;
            this.Text = "FormViewMonths";
            this.Controls.SetChildIndex(this.orderFields, 0);
            this.Controls.SetChildIndex(this.bigButtonPlatform, 0);
            this.Controls.SetChildIndex(this.smallButtonPlatform, 0);
            this.Controls.SetChildIndex(this.view1Btn, 0);
            this.Controls.SetChildIndex(this.view12Btn, 0);
            this.Controls.SetChildIndex(this.arrowDown, 0);
            this.Controls.SetChildIndex(this.arrowUp, 0);
            this.Controls.SetChildIndex(this.calendarQtyLabel, 0);
            this.Controls.SetChildIndex(this.calendarQty, 0);
            this.Controls.SetChildIndex(this.arrowPrev, 0);
            this.Controls.SetChildIndex(this.arrowNext, 0);
            this.Controls.SetChildIndex(this.imageCellBig, 0);
            this.Controls.SetChildIndex(this.imageCell1, 0);
            this.Controls.SetChildIndex(this.imageCell2, 0);
            this.Controls.SetChildIndex(this.imageCell3, 0);
            this.Controls.SetChildIndex(this.imageCell4, 0);
            this.Controls.SetChildIndex(this.imageCell5, 0);
            this.Controls.SetChildIndex(this.imageCell6, 0);
            this.Controls.SetChildIndex(this.imageCell7, 0);
            this.Controls.SetChildIndex(this.imageCell8, 0);
            this.Controls.SetChildIndex(this.imageCell9, 0);
            this.Controls.SetChildIndex(this.imageCell10, 0);
            this.Controls.SetChildIndex(this.imageCell11, 0);
            this.Controls.SetChildIndex(this.imageCell12, 0);
            this.Controls.SetChildIndex(this.errorLabel, 0);
            this.Controls.SetChildIndex(this.viewLabel, 0);
            this.Controls.SetChildIndex(this.imageBoxSelectionBox1, 0);
            this.Controls.SetChildIndex(this.imageBoxSelectionBox2, 0);
            this.Controls.SetChildIndex(this.imageBoxSelectionBox3, 0);
            this.Controls.SetChildIndex(this.imageBoxSelectionBox4, 0);
            this.Controls.SetChildIndex(this.imageBoxSelectionBox5, 0);
            this.Controls.SetChildIndex(this.imageBoxSelectionBox6, 0);
            this.Controls.SetChildIndex(this.imageBoxSelectionBox7, 0);
            this.Controls.SetChildIndex(this.imageBoxSelectionBox8, 0);
            this.Controls.SetChildIndex(this.imageBoxSelectionBox9, 0);
            this.Controls.SetChildIndex(this.imageBoxSelectionBox10, 0);
            this.Controls.SetChildIndex(this.imageBoxSelectionBox11, 0);
            this.Controls.SetChildIndex(this.imageBoxSelectionBox12, 0);
            this.ResumeLayout(false);

		}

		#endregion

			#endregion

		#region KioskViewActivated

		/// <summary>
		/// KioskViewActivated
		/// </summary>
		public void KioskViewActivated()
		{

            // Set before the ThumbnailReady subscription below, so the first images are not
            // dropped.
            _formActive = true;

			// retrieve strings from attributes
			MessageTextKey = _viewSettings.Navigator.GetAttribute("MessageTextKey", "");

			// Only a case-insensitive "true" turns a panel on, and nothing here sets either flag
			// back to false on a later activation.
			string ShowMultiUpPanel = _viewSettings.Navigator.GetAttribute("ShowMultiUpPanel", "");
			if (ShowMultiUpPanel.ToLower().Equals("true"))
			{
				_showMultiUpPanel = true;
			}
			string ShowQtyPanel = _viewSettings.Navigator.GetAttribute("ShowQtyPanel", "");
			if (ShowQtyPanel.ToLower().Equals("true"))
			{
				_showQtyPanel = true;
			}

			if (_showMultiUpPanel)
			{
				view1Btn.Visible = true;
				view12Btn.Visible = true;
				bigButtonPlatform.Visible = true;
                viewLabel.Visible = true;
			}
			else
			{
				view1Btn.Visible = false;
				view12Btn.Visible = false;
				bigButtonPlatform.Visible = false;
                viewLabel.Visible = false;
			}

            #region Data/Objects

			// Initialize the current page number
			if (_modePreview)
			{
				view1Btn.Hilighted = false;
				view12Btn.Hilighted = true;
                // 190 goes with the 12-up grid; view1Btn_Click uses 600 for the single large cell.
                MyController.ThumbnailSize = 190;

				ImageCellCount = 12;

				this.imageCellBig.Visible = false;
				for (int i = 0; i < 12; i++)
					_imageCells[i].Visible = true;

				_page = -1;
			}

			// Markers are hidden here; ShowPage shows them again for visible cells in multi-select
			// mode.
			for (int i = 0; i < 12; i++)
			{
				_imageCellSelections[i].Visible = false;
			}

            // Order of calls to the controller: media state, thumbs per page, review flag if
            // needed, then EnteringForm.
            MyController.MediaState = _MediaState;

			MyController.ThumbsPerPage(ThumbsPerPage());
			if (!_modePreview)
			{
				MyController.ReviewMode();
			}

			MyController.EnteringForm();

			if (_showQtyPanel)
			{
				// get maximum quantity
				_maxQty = MyController.MaximumPrintCount;
				// A negative maximum means no limit from the controller, so the ceiling becomes
				// 999.
				if (_maxQty < 0)
				{
					_maxQty = 999;
				}
				else
				{
					// Otherwise the prints still available are shared across the creatives. For
					// example, a maximum of 50, 14 already ordered and 12 creatives gives (50 -
					// 14) / 12 = 3; in duplex mode 24 items count as 12. With zero creatives the
					// raw maximum is kept.
					int numCreatives = MyController.NumberOfCreatives(0);
					if (MyController.HaveDuplex)
						numCreatives /= 2;

					if (numCreatives > 0)
						_maxQty = (_maxQty - MyController.PrintsOrdered) / numCreatives;

					// Clamps the ceiling to at least 1 so the quantity field can always show 1.
					if (_maxQty <= 0)
						_maxQty = 1;
				}

				arrowUp.Visible = true;
				arrowDown.Visible = true;
				calendarQty.Visible = true;

				arrowUp.BringToFront();
				arrowDown.BringToFront();
				calendarQty.BringToFront();

				calendarQtyLabel.Visible = true;
				calendarQtyLabel.BringToFront();
				smallButtonPlatform.Visible = true;

				// Shows the current quantity, sets the arrow states and reports the quantity to
				// the controller.
				UpdateQuantityControl();
			}
			else
			{
				arrowUp.Visible = false;
				arrowDown.Visible = false;
				calendarQty.Visible = false;

				calendarQtyLabel.Visible = false;
				smallButtonPlatform.Visible = false;
			}
			#endregion

			PlayAudio();

			// listen for thumbnails ready
            MyController.ThumbnailReady -= new FSSThumbNailReadyHandler(MyController_ThumbnailReady);
            // The preceding removal makes re-activation safe: removing a delegate that is not
            // attached does nothing, and the add then leaves exactly one subscription.
            MyController.ThumbnailReady += new FSSThumbNailReadyHandler(MyController_ThumbnailReady);

			// -1 means no page yet, so it falls back to page 0; _page is reset so ShowPage does
			// not skip the page it already holds.
			int forcePage = _page == -1 ? 0 : _page;
			_page = -1;
			ForceShowPage(forcePage);
		}

		#endregion

		#region IKioskViewTransition

		/// <summary>
		/// Previous is offered in either select mode, and otherwise only in review mode.
		/// </summary>
		public override bool PreviousVisible
		{
			get
			{
				if (_modePreviewSelect || _modePreviewSelectMulti)
				{
					return true;
				}
				else
				{
					return !_modePreview;
				}
			}
		}

		/// <summary>
		/// Unlike Previous, StartOver is offered for PreviewSelect but not PreviewSelectMulti.
		/// </summary>
		public override bool StartOverVisible
		{
			get
			{
				if (_modePreviewSelect)
				{
					return true;
				}
				else
				{
					return !_modePreview;
				}
			}
		}
		
		#endregion

		#region IKioskActionSettings

		/// <summary>
		/// Action is hidden only in single PreviewSelect mode, where touching a cell is itself the
		/// action.
		/// </summary>
		public bool ActionVisible
		{
			get
			{
				if (_modePreviewSelectMulti)
				{
					return true;
				}

				return !_modePreviewSelect;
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
				return "FormBatchSelectTN.ActionLabel";
			}
		}

		#endregion

		#region KioskFormBase Methods

		/// <summary>
		/// HandleAction
		/// </summary>
		public override void HandleAction()
		{
			// In multi-select mode the chosen cells are saved before the controller is told to
			// act.
			if (null != MyController)
			{
				if (_modePreviewSelectMulti)
				{
					// collect user's choices
					CreativeThumb c;

					ArrayList newSelections = new ArrayList();
					// Only the current page's cells are scanned, so the saved list holds only
					// items on this page. For example, on 12-up page 1 these are cells with
					// CellIndex 12 to 23.
					for (int i = 0; i < ImageCellCount; i++)
					{
						c = _imageCells[i];
						// Visible excludes cells past the end of the creative list; a marker
						// counts as chosen only if its key is exactly the selected icon key.
						if (c.Visible && _imageCellSelections[i].DatabaseKey.Equals("TN6ImageCell.SelectedIcon"))
						{
							newSelections.Add(c.CellIndex);
						}
					}

					// With nothing chosen the form stays active and subscribed, and a warning is
					// shown instead of acting.
					if (newSelections.Count == 0)
					{
						ShowNoCreativesWarning();
						return;
					}
                    else
                    {

                        MyController.CreativeSetSelectionList = newSelections;
                    }
				}

				// Deactivate and unsubscribe before HandleAction, so no late thumbnail touches
				// this form after the controller moves on; -1 means no single cell was chosen.
				_formActive = false;

				Unhook();

                MyController.HandleAction(-1, false);
			}
		}

		/// <summary>
		/// HandlePrevious
		/// </summary>
		public override void HandlePrevious()
		{
			// Same exit pattern as HandleAction: stop accepting thumbnails, then let the base form
			// navigate.
			_formActive = false;

			Unhook();

			base.HandlePrevious();
		}

		/// <summary>
		/// HandleStartOver
		/// </summary>
		/// <returns>Whether to really start over or not</returns>
		public override bool HandleStartOver()
		{
			// Stop accepting thumbnails before the base decides whether to start over.
			_formActive = false;

			Unhook();

			return base.HandleStartOver();
		}

		#endregion

		#region TimeoutDialog Methods

		/// <summary>
		/// By default, when a timeout occurs, it's the same as the user hitting
		/// the "start over" button, so just send the event to that method.
		/// </summary>
		public override void TimeoutDialogTimedOut()
		{
			// Timeout leaves the form too, so it unsubscribes the same way.
			_formActive = false;

			Unhook();

			base.TimeoutDialogTimedOut();
		}

		/// <summary>
		/// StartOverAction
		/// </summary>
		public override void TimeoutDialogStartOver()
		{
			// Same exit sequence as TimeoutDialogTimedOut.
			_formActive = false;

			Unhook();

			base.TimeoutDialogStartOver();
		}

		#endregion

		#region Callbacks

		/// <summary>
		/// EndInvoke
		/// </summary>
		private void RenderSubmitsFinished(IAsyncResult result)
		{
			((EventHandler)result.AsyncState).EndInvoke(result);
		}

		/// <summary>
		/// imageCell_ImageCellTouched
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">EventArgs</param>
		private void imageCell_ImageCellTouched(object sender, EventArgs e)
		{
			CreativeThumb cell = sender as CreativeThumb;

			if (cell == null)
				return;

			// Touches do nothing in plain preview mode; only review and the select modes react.
			if (_modePreview && !_modePreviewSelect && !_modePreviewSelectMulti)
			{
				return;
			}

			if (_modePreviewSelectMulti)
			{
				// toggle selection state
				int cellIndexOnPage = cell.CellIndex - (_page * ImageCellCount);
				// Converts the absolute index to a marker slot. For example, 12-up page 2 with
				// CellIndex 29 gives 29 - 24 = 5. The touch then flips that marker between
				// selected and unselected.
				if (_imageCellSelections[cellIndexOnPage].DatabaseKey.Equals("TN6ImageCell.SelectedIcon"))
				{
					_imageCellSelections[cellIndexOnPage].DatabaseKey = "TN6ImageCell.UnselectedIcon";
				}
				else
				{
					_imageCellSelections[cellIndexOnPage].DatabaseKey = "TN6ImageCell.SelectedIcon";
				}
			}
			else
			{
				// In review or single-select mode a touch leaves the form: audio is stopped, the
				// form unsubscribes, and the controller gets the absolute CellIndex of the touched
				// item.
				AudioHelper.ActiveAudiosStopAll();

				Unhook();

                MyController.HandleAction(cell.CellIndex, false);
			}
		}

		#endregion

		#region Local Methods

		/// <summary>
		/// Calculate the number of thumbnails to display on each page.
		/// </summary>
		/// <returns>The maximum number of images thumbnails.</returns>
		private int ThumbsPerPage()
		{
			// 12 for the grid or 1 for the big cell, doubled in duplex mode because each displayed
			// cell draws two controller items.
			int ImagesPerPage = 12;
			if (view1Btn.Hilighted)
			{
				ImagesPerPage = 1;
			}

			if (MyController.HaveDuplex)
			{
				ImagesPerPage *= 2;
			}

			return ImagesPerPage;
		}

		/// <summary>
		/// LastPage determines what page represents the end of the pageable area of the form.
		/// </summary>
		private int LastPage
		{
			get
			{
				// Ceiling division of the item count by cells per page, minus one. For example, 25
				// items at 12 per page gives 2 pages, and 25 > 24 adds one for 3, so LastPage is
				// 2. Zero items gives -1.
				int count = MyController.NumberOfCreatives(0);
				if (MyController.HaveDuplex)
					count /= 2;

				int pages = count / ImageCellCount;
				if (count > (pages * ImageCellCount))
					pages += 1;

				return pages - 1;
			}
		}

		/// <summary>
		/// ForceShowPage forces a page to display the given page, regardless of the current page.
		/// The thumbnail size can change between calls to this method, re - creating the entire
		/// pageable area of the form.
		/// </summary>
		/// <param name="page">The page to force the display to.</param>
		private void ForceShowPage(int page)
		{
			// Clearing _page guarantees ShowPage redraws even when asked for the same page number.
			_page = -1;
			_CreativeCount = MyController.NumberOfCreatives(0);
			if (MyController.HaveDuplex)
				_CreativeCount /= 2;

			// The arrows appear once there are at least as many items as cells. With exactly 12 in
			// the grid, LastPage is 0, so ShowPage shows both arrows but disables them.
			if (_CreativeCount >= ImageCellCount)
				m_PageWrappingEnabled = true;
			else
				m_PageWrappingEnabled = false;

			arrowPrev.Visible = arrowNext.Visible = m_PageWrappingEnabled;

			ShowPage(page);
		}

		/// <summary>
		/// ShowPage displays the selected page after enforcing page boundaries and ensure the buttons are in a
		/// valid enabled state according to the current display.
		/// </summary>
		/// <param name="page">The page to show</param>
		private void ShowPage(int page)
		{
			// Repeated requests for the current page are ignored; ForceShowPage bypasses this by
			// resetting _page first.
			if (_page == page)
				return;

			_page = page;
			_initialImage = _page * ImageCellCount;
			// Next and previous arrows are enabled only inside the range 0 to LastPage; the click
			// handlers wrap at either end.
			arrowNext.Enabled = (_page < LastPage);
			arrowPrev.Enabled = (_page > 0);

			// Number of displayable cells after duplex halving, used to hide cells past the end.
			int V2Pages = MyController.NumberOfCreatives(0);
			if (MyController.HaveDuplex)
				V2Pages /= 2;

			for (int i = 0; i < ImageCellCount; i++)
			{
				CreativeThumb thisCell;
				// In 1-up mode ImageCellCount is 1, so the loop runs once on the big cell.
				if (view1Btn.Hilighted)
				{
					thisCell = imageCellBig;
				}
				else
				{
					thisCell = _imageCells[i];
				}

				thisCell.PleaseWaitVisible = false;

				// Absolute item index. For example, 12-up page 2, slot 3 gives 27; ThumbnailReady
				// and touches map back from this value.
				thisCell.CellIndex = (_page * ImageCellCount) + i;
				thisCell.Visible = (thisCell.CellIndex < V2Pages);

				if (thisCell.Visible)
				{
					// The picture stays hidden until ThumbnailReady supplies an image for this
					// cell.
					thisCell.PictureVisible = false;
					thisCell.CreativeLabelText = "";
					thisCell.AdditionalInfoVisible = false;

					if (_modePreviewSelectMulti)
					{
						_imageCellSelections[i].Visible = true;

						// With no stored selection list, every visible cell starts marked as
						// selected.
						ArrayList RetainSelections = MyController.CreativeSetSelectionList;
						if (RetainSelections != null)
						{
							if (RetainSelections.Contains(thisCell.CellIndex))
							{
								_imageCellSelections[i].DatabaseKey = "TN6ImageCell.SelectedIcon";
							}
							else
							{
								_imageCellSelections[i].DatabaseKey = "TN6ImageCell.UnselectedIcon";
							}
						}
						else
						{
							_imageCellSelections[i].DatabaseKey = "TN6ImageCell.SelectedIcon";
						}
					}
				}

				thisCell.Update();
			}

			// An empty creative list shows the error label instead of cells.
			if (V2Pages == 0)
			{
				errorLabel.Visible = true;
			}
			else
			{
				errorLabel.Visible = false;
			}

            // Fresh dictionaries mean that duplex halves from the previous page never combine with
            // this page's cells.
            _cellRenderPads = new Dictionary<int, Bitmap>();
            _piecesRendered = new Dictionary<int, int>();

			// Called after the cells carry their new indices, so images the controller sends back
			// map onto the right cells.
			MyController.PageChanged(page);

			Update();
		}

		/// <summary>
		/// Handle the Shell Creatives Previous button being clicked, this should display the previous page.
		/// </summary>
		/// <param name="sender">The standard event sender variable.</param>
		/// <param name="e">The standard event parameter variable.</param>
		private void arrowPrev_Click(object sender, EventArgs e)
		{
			int newPage;

			// Going back from page 0 wraps to the last page.
			if (_page == 0)
				newPage = LastPage;
			else
				newPage = _page - 1;

			ShowPage(newPage);
		}

		/// <summary>
		/// Handle the Shell Creatives Next button being clicked, this should display the next page.
		/// </summary>
		/// <param name="sender">The standard event sender variable.</param>
		/// <param name="e">The standard event parameter variable.</param>
		private void arrowNext_Click(object sender, EventArgs e)
		{
			int newPage;

			// Going forward from the last page wraps to page 0.
			if (_page == LastPage)
				newPage = 0;
			else
				newPage = _page + 1;

			ShowPage(newPage);
		}

		/// <summary>
		/// The quantity UP button has been selected
		/// </summary>
		private void arrowUp_Click(object sender, EventArgs e)
		{
			// The up and down buttons rely on UpdateQuantityControl disabling them at the limits,
			// which keeps the quantity between 1 and _maxQty.
			_calQty++;
			UpdateQuantityControl();
		}

		/// <summary>
		/// The quantity Down button has been selected.
		/// </summary>
		private void arrowDown_Click(object sender, EventArgs e)
		{
			_calQty--;
			UpdateQuantityControl();
		}
		
		private void view12Btn_Click(object sender, EventArgs e)
		{
			// Clicking the already active view is ignored.
			if (view12Btn.Hilighted)
				return;

			view1Btn.Hilighted = false;
			view12Btn.Hilighted = true;
            MyController.ThumbnailSize = 190;

			// Pending duplex pads are sized for the old view and are dropped before switching.
			CleanUpCellRenderPadInfo();

			MyController.ThumbsPerPage(ThumbsPerPage());
			ImageCellCount = 12;

			this.imageCellBig.Visible = false;
			for (int i = 0; i < 12; i++)
				_imageCells[i].Visible = true;

			// Maps a 1-up page, which is an item index, to the grid page that contains it. For
			// example, item 27 gives 27 / 12 = page 2.
			_page = _page / 12;
			ForceShowPage(_page);
		}

		private void view1Btn_Click(object sender, EventArgs e)
		{
			if (view1Btn.Hilighted)
				return;

			view1Btn.Hilighted = true;
			view12Btn.Hilighted = false;
            MyController.ThumbnailSize = 600;

			CleanUpCellRenderPadInfo();

			MyController.ThumbsPerPage(ThumbsPerPage());
			ImageCellCount = 1;

			for (int i = 0; i < 12; i++)
				_imageCells[i].Visible = false;

			this.imageCellBig.Visible = true;
			this.imageCellBig.BringToFront();

			// Maps grid page p to the 1-up page of its first item. For example, page 2 gives item
			// 24. ImageCellCount is already 1 when ForceShowPage runs.
			_page = _page * 12;
			ForceShowPage(_page);
		}

		/// <summary>
		/// MyController_ThumbnailReady(index, img)
		/// tests the index range and then renders the given Image into the thumbnail for the selected completed cell.
		/// </summary>
		/// <param name="index">index of thumbnail rendered</param>
		/// <param name="img">the rendered image</param>
		private void MyController_ThumbnailReady(int index, Image img)
		{
            // Images that arrive after the form has been left are dropped.
            if (!_formActive)
            {
                return;
            }

			if (this.InvokeRequired)
			{
				// A call from a worker thread is re-posted to the UI thread and returns; the
				// posted call checks _formActive again when it runs.
				this.BeginInvoke(new FSSThumbNailReadyHandler(MyController_ThumbnailReady), index, img);
				return;
			}

			// Converts the absolute index to a slot on the current page.
			int cellIndexOnPage = index - (_page * ImageCellCount);

			if (MyController.HaveDuplex)
			{
				// In duplex mode two controller indices share one cell. For example, index 27 on
				// 12-up page 1 gives 13 - 12 = slot 1.
				cellIndexOnPage = (index / 2) - (_page * ImageCellCount);
			}

			// Images for items not on the current page are ignored.
			if (cellIndexOnPage < 0 || cellIndexOnPage >= ImageCellCount)
			{
				return;
			}

			CreativeThumb thisCell;
			if (view1Btn.Hilighted)
			{
				thisCell = imageCellBig;
			}
			else
			{
				thisCell = _imageCells[cellIndexOnPage];
			}

			if (MyController.HaveDuplex)
			{
                // Pixel gap kept between the upper and lower halves.
                int SplitBandWidth = 4;
                Rectangle MediaCrop = new Rectangle(thisCell.ViewLocation, thisCell.ViewSize);

                // The first half to arrive creates the cell's pad; the second increments the
                // count.
                if (!_cellRenderPads.ContainsKey(cellIndexOnPage))
                {
                    _cellRenderPads[cellIndexOnPage] = new Bitmap(thisCell.ViewSize.Width, thisCell.ViewSize.Height);
                    _piecesRendered[cellIndexOnPage] = 1;
                }
                else
                {
                    _piecesRendered[cellIndexOnPage]++;

                }

                Bitmap TargetRenderPad = _cellRenderPads[cellIndexOnPage];
                Rectangle TargetRectangle = new Rectangle(new Point(0, 0), thisCell.ViewSize);
                using (Graphics g = Graphics.FromImage(TargetRenderPad))
                {
                    // The cell background is painted onto the pad only once, with whichever half
                    // arrives first.
                    if (_piecesRendered[cellIndexOnPage] == 1)
                    {
                        g.DrawImage(thisCell.creativeBackgroundImage, TargetRectangle, MediaCrop, GraphicsUnit.Pixel);
                    }

                    // Each half gets (height - gap) / 2. For example, a view height of 162 gives
                    // 79; odd indices are drawn lower, at Y = 83.
                    int DestHeight = (thisCell.ViewSize.Height - SplitBandWidth) / 2;
                    TargetRectangle.Height = DestHeight;

                    if (index % 2 == 1)
                    {
                        TargetRectangle.Y += DestHeight + SplitBandWidth;
                    }

                    if (img != null)
                    {
                       // Fits the image inside the half and keeps its aspect ratio. For example, a
                       // 400x300 image in a 130x79 half would be 97.5 high at full width, which
                       // exceeds 79, so the width becomes 400 / 300 * 79 = 105, centred at X + 12.
                       if (((double)img.Height / (double)img.Width * TargetRectangle.Width) > TargetRectangle.Height)
                        {
                            int newWidth = (int)((double)img.Width / (double)img.Height * TargetRectangle.Height);
                            TargetRectangle.X += (TargetRectangle.Width - newWidth) / 2;
                            TargetRectangle.Width = newWidth;
                        }
                        else
                        {
                            int newHeight = (int)((double)img.Height / (double)img.Width * TargetRectangle.Width);
                            TargetRectangle.Y += (TargetRectangle.Height - newHeight) / 2;
                            TargetRectangle.Height = newHeight;
                        }

                        // SourceCopy writes the image pixels over the background instead of
                        // blending them.
                        g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
                        g.DrawImage(img, TargetRectangle);
                    }
                    else
                    {
                        // A null image is drawn as a white box with a red X in its half.
                        using (Brush backgroundBrush = new SolidBrush(Color.FromArgb(255, 255, 255)))
                        {
                            g.FillRectangle(backgroundBrush, TargetRectangle);
                        }

                        using (Pen eyesoreRed = new Pen(Color.Red, 1.0f))
                        {
                            g.DrawLine(eyesoreRed, TargetRectangle.Left, TargetRectangle.Top,
                                                   TargetRectangle.Right, TargetRectangle.Bottom);
                            g.DrawLine(eyesoreRed, TargetRectangle.Left, TargetRectangle.Bottom,
                                                   TargetRectangle.Right, TargetRectangle.Top);
                        }
                    }

                    // Once both halves are drawn, the pad goes to the cell and the cell's entries
                    // are removed, so a later image for that slot starts a new pad.
                    if (_piecesRendered[cellIndexOnPage] == 2)
                    {
                        thisCell.Picture = TargetRenderPad;
                        thisCell.PictureVisible = true;
                        thisCell.PleaseWaitVisible = false;
                        TargetRenderPad.Dispose();
                        TargetRenderPad = null;
                        _cellRenderPads.Remove(cellIndexOnPage);
                        _piecesRendered.Remove(cellIndexOnPage);
                    }
                }							
			}
			else
			{
				// Without duplex the image goes straight into the cell.
				thisCell.Picture = img;
				thisCell.PictureVisible = true;
				thisCell.PleaseWaitVisible = false;
			}
		}

		/// <summary>
		/// Update the 'Calendar' quantity display on the form
		/// </summary>
		private void UpdateQuantityControl()
		{
			calendarQty.Text = _calQty.ToString();

			// Up is disabled at or above the ceiling, and down at or below 1.
			if (_calQty >= _maxQty)
			{
				arrowUp.Enabled = false;
			}
			else
			{
				arrowUp.Enabled = true;
			}

			if (_calQty <= 1)
			{
				arrowDown.Enabled = false;
			}
			else
			{
				arrowDown.Enabled = true;
			}

			// The controller gets every quantity change; the total shown is refreshed from it only
			// when pricing is enabled.
			MyController.UpdateQuantity(_calQty);
			if (PricingHelper.PricingEnabled)
			{
				orderFields.OrderTotal = MyController.FormattedOrderTotal;
			}
		}

		/// <summary>
		/// Detaches the ThumbnailReady handler; every exit path calls this.
		/// </summary>
		private void Unhook()
		{
            MyController.ThumbnailReady -= new FSSThumbNailReadyHandler(MyController_ThumbnailReady);
		}

		/// <summary>
		/// Modal warning shown when multi-select ends with nothing chosen; it blocks until
		/// dismissed.
		/// </summary>
		private void ShowNoCreativesWarning()
		{
			KioskMessageBox dlgbox = new KioskMessageBox();
			dlgbox.ButtonDatabaseKeys = "Dialog.Button.OK";
			dlgbox.LabelDatabaseKeys = "Common.OK";

			dlgbox.AutoDismissButtonIndex = 0;
			dlgbox.AutoDismissSeconds = 0;
			dlgbox.MessageDatabaseKey = "FormViewMonths.NothingSelectedWarning";

			dlgbox.BackgroundDatabaseKey = "Dialog.Background.Info";
			dlgbox.Owner = this;

			dlgbox.ShowDialog();
		}

		/// <summary>
		/// Disposes any partly composed duplex bitmaps and clears both dictionaries; ShowPage
		/// creates new ones.
		/// </summary>
		private void CleanUpCellRenderPadInfo()
		{
			if (_cellRenderPads != null)
			{
				foreach (Bitmap thisBitmap in _cellRenderPads.Values)
				{
					thisBitmap.Dispose();
				}
				_cellRenderPads = null;
			}
			_piecesRendered = null;
		}
			#endregion
	}
}
