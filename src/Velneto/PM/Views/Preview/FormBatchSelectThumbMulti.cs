/*
 * Runs a kiosk screen that pages through a grid of photo thumbnails, lets the customer add
 * pictures to product sheets, previews the current sheet and shows order totals. The form holds no
 * order data of its own; counts, quantities, sheets and images all come from the controller
 * reached through MyController, and in debug mode with no controller attached that is a
 * DummyController that does nothing. KioskViewActivated must run first: it sizes the controller's
 * pages, subscribes to its ThumbnailReady, SheetReady and LeavingForm events, and shows the first
 * page and the last sheet. Thumbnails and sheet images arrive later through those events and are
 * moved onto the UI thread, where _page and _sheet decide whether a result still matches what is
 * on screen. Cell touches, the middle and bottom buttons and the Done action call the controller
 * and then refresh quantities, the sheet preview and the totals.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.MIKEObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.AppObjects;
using Velneto.PM.CommonForms;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.Preview
{
	[System.CLSCompliant(false)]
	public class FormBatchSelectThumbMulti : KioskFormBase, IKioskViewTransition, IKioskViewTransition3, IKioskActionSettings, IKioskVersionLabelSettings
	{
		#region Controller

		/// <summary>
		/// Contract the form needs from its controller. Thumbnails are addressed by a zero-based
		/// index across all pages, sheets by a zero-based sheet index, and images are delivered
		/// later through the two ThumbNailReadyHandler events.
		/// </summary>
		public interface IController
		{
			// Events

			event ThumbNailReadyHandler ThumbnailReady;

			event EventHandler LeavingForm;

			/// <summary>
			/// Raised with a sheet index and its rendered image. MyController_SheetReady drops the
			/// image unless the index still equals _sheet.
			/// </summary>
			event ThumbNailReadyHandler SheetReady;

			// Operations

			void EnteringForm();

			/// <summary>
			/// ShowPage calls this after it has reset every cell for the new page, so thumbnails
			/// that then arrive through ThumbnailReady land on cells that are already prepared.
			/// </summary>
			void PageChanged(int newPageNumber);

			void RefreshCartTotals();

			void EditThumbnailClicked(int index);

			/// <summary>
			/// Returns the sheet index that buttonAddAll_Click passes straight to ShowSheet.
			/// </summary>
			int AddAll();

			bool AnyThumbNailsAvailable();

			void RemoveAll();

			/// <summary>
			/// Returns the sheet index to display. A negative value puts ShowSheet into its
			/// no-sheet state.
			/// </summary>
			int RemoveLastPicture();

			/// <summary>
			/// Receives ContextIndex, which is the expanded cell's thumbnail index or, if no cell
			/// is expanded, _initialImage.
			/// </summary>
			void HandleAction(int index);

			/// <summary>
			/// Returns the number of sheets available.
			/// </summary>
			/// <returns>An int that indicates the number of sheets available.</returns>
			int GetNumberOfSheets();


			/// <summary>
			/// Displays the resulting sheet.
			/// </summary>
			void ShowSheet(int index);

			/// <summary>
			/// Add the current thumbnail to the sheet builder.
			/// </summary>
			/// <returns>Returns the index of the sheet.</returns>
			int AddThumbnailToSheet(int index);

			string GetSheetProductID(int index);

            /// <summary>
            /// Creates a directory listing for the selected batchpointer.  
            /// Should only be used for a debug tool when nothing appears
            /// to be on the first Batch Select screen.
            /// </summary>
            /// <returns>Directory Listing</returns>
            StringBuilder DirListing();

			// Properties

			int NumberOfThumbnails { get; }

			/// <summary>
			/// Written once per activation with ImageCellCount, so the controller pages thumbnails
			/// the same way the grid does.
			/// </summary>
			int PageSize { set; }

			/// <summary>
			/// Set to MaximumImageDimension on activation.
			/// </summary>
			int ThumbnailSize { get; set; }

			/// <summary>
			/// Picks the page shown on entry, as index / ImageCellCount.
			/// </summary>
			int InitialDisplayImageIndex { get; }

			string GetThumbnailID(int index);

			string GetThumbnailFilename(int index);

			int GetThumbnailQuantity(int index);

			bool ShowWarningForThumbnail(int index);				// See PR #113214

			string GetThumbnailInfo(int index);

			/// <summary>
			/// Forms the media key "FormBatchSelectThumbMulti.blank_" plus this ID for the empty
			/// sheet preview.
			/// </summary>
			string DefaultProductID { get; }						// Used for blank preview

			/// <summary>
			/// ShowPrintsExceededWarning sets this to true, and both HandleAction and
			/// MaximumPrintCountCheck skip the optional warning while it is true.
			/// </summary>
			bool PrintsExceededWarningDisplayed { get; set; }

			int PrintsOrdered { get; }

			int TotalImages { get; }

			bool ShowOrderTotal { get; }

			string OrderTotal { get; }

			/// <summary>
			/// -1 means no limit: HandleAction and MaximumPrintCountCheck skip every limit check
			/// for it.
			/// </summary>
			int MaximumPrintCount { get; }

			bool PassportGuideEnabled { get; }

			/// <summary>
			/// ShowSheet enables the Remove All button only when this is true.
			/// </summary>
			bool AllowMiddleButton { get; }
		}

        // Extends IController for supporting video.
        public interface IController2
        {
            /// <summary>
            /// Determine if a source image is a video.
            /// </summary>
            /// <param name="index">The index within the vector of source images.</param> 
            /// <returns>True if the source image is a video</returns>
            bool IsVideoSource(int index);

            /// <summary>
            /// Copied into VideoSelectable on each cell whose source is a video.
            /// </summary>
            bool IsVideoSelectable { get; }
            
            void ExtractVideoThumbnailClicked(int index);

            /// <summary>
            /// The number of selectable thumbnails.
            /// </summary>
            int NumberOfSelectableThumbnails { get; }

            /// <summary>
            /// Shown on a video cell once its thumbnail arrives.
            /// </summary>
            string VideoTime(int index);

            bool IsVideoFrameExtractionSupported(int index);
        }

		/// <summary>
		/// Inert controller that MyController returns only when no controller is attached and
		/// DebugMode is on. It reports zero thumbnails and zero sheets, so KioskViewActivated takes
		/// its no-images path.
		/// </summary>
		private class DummyController : IController, IController2
		{
			public void EnteringForm()
			{
				// Do nothing
			}

			public int NumberOfThumbnails { get { return 0; } }

			public int PageSize { set { /* Do nothing */ } }

			public void PageChanged(int newPageNumber)
			{
				// Do nothing
			}

			public int ThumbnailSize
			{
				get { return 0; }
				set { /* Do nothing */ }
			}

			public int InitialDisplayImageIndex { get { return 0; } }

			public string GetThumbnailID(int index) { return null; }

			public string GetThumbnailFilename(int index) { return null; }

			public int GetThumbnailQuantity(int index) { return 0; }

			public void SetThumbnailQuantity(int index, int quantity)
			{
				// Do nothing
			}

			public bool ShowWarningForThumbnail(int index) { return false; }

			public string GetThumbnailInfo(int index) { return null; }

			/// <summary>
			/// With this ID the blank preview key becomes "FormBatchSelectThumbMulti.blank_mini".
			/// </summary>
			public string DefaultProductID { get { return "mini"; } }

			public event ThumbNailReadyHandler ThumbnailReady;

			public event EventHandler LeavingForm;

			public void RefreshCartTotals()
			{
				// Do nothing
			}

			public int PrintsOrdered { get { return 0; } }
			public int TotalImages { get { return 0; } }

			public bool ShowOrderTotal { get { return false; } }
			public string OrderTotal { get { return null; } }

			public int MaximumPrintCount { get { return 0; } }

			public bool PrintsExceededWarningDisplayed
			{
				get { return false; }
				set { }
			}

			public void EditThumbnailClicked(int index) {}

			public int AddAll() { return 0; }
			/// <summary>
			/// Returns true, so buttonAddAll_Click still goes on to call AddAll.
			/// </summary>
			public bool AnyThumbNailsAvailable() { return true; }
			public void RemoveAll() { }

			public int RemoveLastPicture() { return 0; }

			public void HandleAction(int index) { }

			public int GetNumberOfSheets()
			{
				return 0;
			}

			public event ThumbNailReadyHandler SheetReady;

			public void ShowSheet(int index)
			{
				// Do nothing
			}

			public int AddThumbnailToSheet(int index)
			{
				return 0;
			}

			public string GetSheetProductID(int index)
			{
				return null;
			}

			public bool PassportGuideEnabled { get { return false; } }

			public bool AllowMiddleButton { get { return true; } }

            public StringBuilder DirListing()
            {
                return null;
            }

            public bool IsVideoSource(int index)
            {
                return false;
            }

            public bool IsVideoSelectable
            {
                get { return false; }
            }

            public void ExtractVideoThumbnailClicked(int index) { }

            public int NumberOfSelectableThumbnails
            {
                // Reports one selectable thumbnail, so UpdateOrderTotals shows 1 in the total
                // pictures field and in the select-all label even though NumberOfThumbnails is 0.
                get { return 1; }
            }

            public string VideoTime(int index)
            {
                return "";
            }

            public bool IsVideoFrameExtractionSupported(int index)
            {
                return false;
            }
        }

		/// <summary>
		/// Lets KioskViewActivated post NoImagesFound through BeginInvoke, so navigating back runs
		/// only after activation has returned.
		/// </summary>
		private delegate void NoImagesFoundDelegate();

		#endregion

		#region Fields

		private System.ComponentModel.Container components = null;
		private LoggingHelper _logger;
		private ImageButton buttonPageLeft;
		private ImageButton buttonPageRight;
		private KioskTrackBar trackBar;
		protected OrderInformationFields orderFields;
		protected TransparentLabel labelSelectAll;
		protected TransparentLabel labelDeselectAll;
		protected TransparentLabel labelDoublePrints;
		protected ImageButton buttonAddAll;
		protected ImageButton buttonRemoveAll;
		protected ImageButton buttonRemoveLast;
		/// <summary>
		/// Created lazily and then kept, so every MyController call in debug mode reaches the same
		/// object and its event subscriptions.
		/// </summary>
		private DummyController _dummy;
        /// <summary>
        /// Set from the AllowChangeLayout view attribute. When true, Remove All asks for
        /// confirmation and leaves the cells and sheet as they are, and the button stays enabled
        /// even when there is no sheet.
        /// </summary>
        private bool _allowChangeLayout = false;
		/// <summary>
		/// Format string for the trackbar position text, loaded on first use and then cached.
		/// </summary>
		private string _positionText;
		/// <summary>
		/// Thumbnail index used as ContextIndex when no cell is expanded. ShowPage sets it to the
		/// first index of the page, a non-video touch sets it to the touched cell, and activation
		/// sets it to InitialDisplayImageIndex.
		/// </summary>
		protected int _initialImage;
		protected TransparentLabel transparentLabelSheetInfo;
		protected ImageButton imageButtonSheetDown;
		protected ImageButton imageButtonSheetUp;
		private ImageBox imageBoxSheetBackground;
		private ImageBox imageBoxHorzLine;
		private ImaViewer imaViewerSheet;
		private TransparentLabel transparentLabelPleaseWait;
		private System.Windows.Forms.Timer _pleaseWaitTimer;
		/// <summary>
		/// Shown in the sheet viewer while a requested sheet image has not arrived yet.
		/// </summary>
		private Image _blankProductPreview;
        /// <summary>
        /// Built once in the constructor with ImageCellCount cells and reused for every page by
        /// changing each cell's CellIndex.
        /// </summary>
        private IBatchSelectionImageCell3[] _imageCells;
        /// <summary>
        /// Toggle mode for non-video cells. SetVideoMode always turns toggle mode on for video
        /// cells.
        /// </summary>
        private bool _toggleMode = false;

        #endregion

		#region Controller Access

		/// <summary>
		/// In debug mode with no controller this returns the cached DummyController. Otherwise it
		/// is the attached controller cast to IController, and it is null when the controller does
		/// not implement it.
		/// </summary>
		private IController MyController
		{
			get
			{
				if (this.Controller == null && this.DebugMode)
				{
					if (_dummy == null)
					{
						_dummy = new DummyController();
					}
					return _dummy;
				}
				return this.Controller as IController;
			}
		}

		/// <summary>
		/// Null when the controller does not implement IController2, so callers check it before
		/// using the video members.
		/// </summary>
		private IController2 MyController2
		{
			get
			{
				return MyController as IController2;
			}
		}

		#endregion
		
		#region Initialization

		/// <summary>
		/// Reads optional view attributes to change the defaults, then builds the thumbnail cells.
		/// The cells come after InitializeComponent so they are added on top of the designer
		/// controls.
		/// </summary>
		public FormBatchSelectThumbMulti(ViewSettings viewSettings) : base(viewSettings)
		{
			InitializeComponent();
   
			transparentLabelPleaseWait.Visible = false;

			_logger = new LoggingHelper("FormBatchSelectThumbMulti");
			
			var nav = viewSettings.Navigator;
			string xml = nav.GetAttribute("EnforceMaxPrints", "");
			// Only the value "false", in any letter case, turns enforcement off; a missing or
			// other value keeps the default true.
			if (xml != null && xml.ToLower().Equals("false"))
            {
				_enforceMaxPrints = false;
            }
			xml = nav.GetAttribute("NotifyMaxPrints", "");
			if (xml != null && xml.ToLower().Equals("false"))
            {
				_notifyMaxPrints = false;
            }

            xml = nav.GetAttribute("AllowChangeLayout", "");
            // Only "true", in any letter case, turns layout changes on; the default is false.
            if (xml != null && xml.ToLower().Equals("true"))
            {
                _allowChangeLayout = true;
            }
			
            xml = nav.GetAttribute("Btn1Bitamp", "");
			// A non-empty value replaces the designer's button image key; an empty or missing
			// attribute keeps it.
			if (xml != null && xml.Length > 0)
			{
				buttonAddAll.DatabaseKey = xml;
			}
			
			
			xml = nav.GetAttribute("Btn1Text", "");
			if (xml != null && xml.Length > 0)
			{
				labelSelectAll.TextDatabaseKey = xml;
			}
			
			xml = nav.GetAttribute("Btn2Bitamp", "");
			if (xml != null && xml.Length > 0)
			{
				buttonRemoveAll.DatabaseKey = xml;
			}
			
			xml = nav.GetAttribute("Btn2Text", "");
			if (xml != null && xml.Length > 0)
			{
				labelDeselectAll.TextDatabaseKey = xml;
			}

			_imageCells = CreateImageCells();
		}


		/// <summary>
		/// Releases the designer component container when disposing, then lets the base form clean
		/// up.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Designer layout for a 1024x768 screen. Each SetChildIndex(…, 0) moves a control to the
		/// front, so the trackBar, moved last, ends up frontmost.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonAddAll = new ImageButton();
			this.buttonRemoveAll = new ImageButton();
			this.buttonRemoveLast = new ImageButton();
			this.buttonPageLeft = new ImageButton();
			this.buttonPageRight = new ImageButton();
			this.trackBar = new KioskTrackBar();
			this.orderFields = new OrderInformationFields();
			this.labelSelectAll = new TransparentLabel();
			this.labelDeselectAll = new TransparentLabel();
			this.labelDoublePrints = new TransparentLabel();
			this.transparentLabelSheetInfo = new TransparentLabel();
			this.imageButtonSheetDown = new ImageButton();
			this.imageButtonSheetUp = new ImageButton();
			this.imageBoxSheetBackground = new ImageBox();
			this.imageBoxHorzLine = new ImageBox();
			this.imaViewerSheet = new ImaViewer();
			this.transparentLabelPleaseWait = new TransparentLabel();
			this.SuspendLayout();
			// 
			// buttonAddAll
			// 
			this.buttonAddAll.DatabaseKey = "FormBatchSelectTN.SelectAll";
			this.buttonAddAll.FontCategory = TextCategory.Button;
			this.buttonAddAll.Hilighted = false;
			this.buttonAddAll.Location = new System.Drawing.Point(728, 514);
			this.buttonAddAll.Name = "buttonAddAll";
			this.buttonAddAll.Size = new System.Drawing.Size(79, 79);
			this.buttonAddAll.TabIndex = 8;
			this.buttonAddAll.Text = "imageButton1";
			this.buttonAddAll.TextAlignLocked = false;
			this.buttonAddAll.TextColorKey = null;
			this.buttonAddAll.TextDatabaseKey = null;
			this.buttonAddAll.TextFontCategory = TextCategory.Button;
			this.buttonAddAll.TextMargin = 0;
			this.buttonAddAll.TextOpacity = 255;
			this.buttonAddAll.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonAddAll.TextUseParentText = false;
			this.buttonAddAll.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonAddAll.Click += new System.EventHandler(this.buttonAddAll_Click);
			// 
			// buttonRemoveAll
			// 
			this.buttonRemoveAll.DatabaseKey = "FormBatchSelectTN.DeselectAll";
			this.buttonRemoveAll.FontCategory = TextCategory.Button;
			this.buttonRemoveAll.Hilighted = false;
			this.buttonRemoveAll.Location = new System.Drawing.Point(829, 514);
			this.buttonRemoveAll.Name = "buttonRemoveAll";
			this.buttonRemoveAll.Size = new System.Drawing.Size(79, 79);
			this.buttonRemoveAll.TabIndex = 9;
			this.buttonRemoveAll.Text = "buttonRemoveAll";
			this.buttonRemoveAll.TextAlignLocked = false;
			this.buttonRemoveAll.TextColorKey = null;
			this.buttonRemoveAll.TextDatabaseKey = null;
			this.buttonRemoveAll.TextFontCategory = TextCategory.Button;
			this.buttonRemoveAll.TextMargin = 0;
			this.buttonRemoveAll.TextOpacity = 255;
			this.buttonRemoveAll.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonRemoveAll.TextUseParentText = false;
			this.buttonRemoveAll.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonRemoveAll.Click += new System.EventHandler(this.buttonRemoveAll_Click);
			// 
			// buttonRemoveLast
			// 
			this.buttonRemoveLast.DatabaseKey = "FormBatchSelectTN.RemoveLast";
			this.buttonRemoveLast.FontCategory = TextCategory.Button;
			this.buttonRemoveLast.Hilighted = false;
			this.buttonRemoveLast.Location = new System.Drawing.Point(930, 514);
			this.buttonRemoveLast.Name = "buttonRemoveLast";
			this.buttonRemoveLast.Size = new System.Drawing.Size(79, 79);
			this.buttonRemoveLast.TabIndex = 11;
			this.buttonRemoveLast.Text = "buttonRemoveLast";
			this.buttonRemoveLast.TextAlignLocked = false;
			this.buttonRemoveLast.TextColorKey = null;
			this.buttonRemoveLast.TextDatabaseKey = null;
			this.buttonRemoveLast.TextFontCategory = TextCategory.Button;
			this.buttonRemoveLast.TextMargin = 0;
			this.buttonRemoveLast.TextOpacity = 255;
			this.buttonRemoveLast.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonRemoveLast.TextUseParentText = false;
			this.buttonRemoveLast.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonRemoveLast.Click += new System.EventHandler(this.buttonRemoveLast_Click);
			// 
			// buttonPageLeft
			// 
			this.buttonPageLeft.AutoClickEnabled = true;
			this.buttonPageLeft.AutoClicksPerSecond = 10F;
			this.buttonPageLeft.DatabaseKey = "FormBatchSelectTN.PageLeft";
			this.buttonPageLeft.FontCategory = TextCategory.Button;
			this.buttonPageLeft.Hilighted = false;
			this.buttonPageLeft.Location = new System.Drawing.Point(6, 687);
			this.buttonPageLeft.Name = "buttonPageLeft";
			this.buttonPageLeft.Size = new System.Drawing.Size(53, 76);
			this.buttonPageLeft.TabIndex = 15;
			this.buttonPageLeft.Text = "imageButton1";
			this.buttonPageLeft.TextAlignLocked = false;
			this.buttonPageLeft.TextColorKey = null;
			this.buttonPageLeft.TextDatabaseKey = null;
			this.buttonPageLeft.TextFontCategory = TextCategory.Button;
			this.buttonPageLeft.TextMargin = 0;
			this.buttonPageLeft.TextOpacity = 255;
			this.buttonPageLeft.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonPageLeft.TextUseParentText = false;
			this.buttonPageLeft.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonPageLeft.Click += new System.EventHandler(this.buttonPageLeft_Click);
			this.buttonPageLeft.AutoClick += new System.EventHandler(this.buttonPageLeft_Click);
			// 
			// buttonPageRight
			// 
			this.buttonPageRight.AutoClickEnabled = true;
			this.buttonPageRight.AutoClicksPerSecond = 10F;
			this.buttonPageRight.DatabaseKey = "FormBatchSelectTN.PageRight";
			this.buttonPageRight.FontCategory = TextCategory.Button;
			this.buttonPageRight.Hilighted = false;
			this.buttonPageRight.Location = new System.Drawing.Point(699, 687);
			this.buttonPageRight.Name = "buttonPageRight";
			this.buttonPageRight.Size = new System.Drawing.Size(53, 76);
			this.buttonPageRight.TabIndex = 16;
			this.buttonPageRight.Text = "buttonPageRight";
			this.buttonPageRight.TextAlignLocked = false;
			this.buttonPageRight.TextColorKey = null;
			this.buttonPageRight.TextDatabaseKey = null;
			this.buttonPageRight.TextFontCategory = TextCategory.Button;
			this.buttonPageRight.TextMargin = 0;
			this.buttonPageRight.TextOpacity = 255;
			this.buttonPageRight.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonPageRight.TextUseParentText = false;
			this.buttonPageRight.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonPageRight.Click += new System.EventHandler(this.buttonPageRight_Click);
			this.buttonPageRight.AutoClick += new System.EventHandler(this.buttonPageRight_Click);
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
			this.trackBar.PositionTextBorderVisible = true;
			this.trackBar.Size = new System.Drawing.Size(642, 65);
			this.trackBar.TabIndex = 17;
			this.trackBar.TextFontCategory = TextCategory.Label;
			this.trackBar.Value = 100;
			this.trackBar.Click += new System.EventHandler(this.trackBar_Click);
			this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
			this.trackBar.PositionTextNeeded += new KioskTrackBar.StringRequest(this.trackBar_PositionTextNeeded);
			// 
			// orderFields
			// 
			this.orderFields.LocalizedCoordsLanguage = "";
			this.orderFields.Location = new System.Drawing.Point(748, 640);
			this.orderFields.Name = "orderFields";
			this.orderFields.OrderTotal = "";
			this.orderFields.OrderTotalVisible = true;
			this.orderFields.PrintsOrdered = "";
			this.orderFields.PrintsOrderedVisible = true;
			this.orderFields.Size = new System.Drawing.Size(276, 128);
			this.orderFields.TabIndex = 24;
			this.orderFields.TotalPictures = "";
			this.orderFields.TotalPicturesVisible = true;
			// 
			// labelSelectAll
			// 
			this.labelSelectAll.DatabaseKey = "FormBatchSelectThumbMulti.SelectAll";
			this.labelSelectAll.Font = new System.Drawing.Font("Arial", 10F);
			this.labelSelectAll.FontCategory = TextCategory.Label;
			this.labelSelectAll.ForeColor = System.Drawing.Color.White;
			this.labelSelectAll.Location = new System.Drawing.Point(717, 592);
			this.labelSelectAll.Name = "labelSelectAll";
			this.labelSelectAll.Size = new System.Drawing.Size(101, 52);
			this.labelSelectAll.TabIndex = 25;
			this.labelSelectAll.Text = "Select All";
			this.labelSelectAll.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelSelectAll.TextAlignLocked = false;
			this.labelSelectAll.TextColorKey = null;
			this.labelSelectAll.TextDatabaseKey = "FormBatchSelectThumbMulti.SelectAll";
			this.labelSelectAll.TextFontCategory = TextCategory.Label;
			this.labelSelectAll.TextMargin = 0;
			this.labelSelectAll.TextOpacity = 255;
			this.labelSelectAll.TextTrimming = System.Drawing.StringTrimming.Word;
			this.labelSelectAll.TextUseParentText = true;
			this.labelSelectAll.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// labelDeselectAll
			// 
			this.labelDeselectAll.DatabaseKey = "FormBatchSelectThumbMulti.DeselectAll";
			this.labelDeselectAll.Font = new System.Drawing.Font("Arial", 10F);
			this.labelDeselectAll.FontCategory = TextCategory.Label;
			this.labelDeselectAll.ForeColor = System.Drawing.Color.White;
			this.labelDeselectAll.Location = new System.Drawing.Point(818, 592);
			this.labelDeselectAll.Name = "labelDeselectAll";
			this.labelDeselectAll.Size = new System.Drawing.Size(101, 52);
			this.labelDeselectAll.TabIndex = 26;
			this.labelDeselectAll.Text = "Deselect All";
			this.labelDeselectAll.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelDeselectAll.TextAlignLocked = false;
			this.labelDeselectAll.TextColorKey = null;
			this.labelDeselectAll.TextDatabaseKey = "FormBatchSelectThumbMulti.DeselectAll";
			this.labelDeselectAll.TextFontCategory = TextCategory.Label;
			this.labelDeselectAll.TextMargin = 0;
			this.labelDeselectAll.TextOpacity = 255;
			this.labelDeselectAll.TextTrimming = System.Drawing.StringTrimming.Word;
			this.labelDeselectAll.TextUseParentText = true;
			this.labelDeselectAll.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// labelDoublePrints
			// 
			this.labelDoublePrints.DatabaseKey = "FormBatchSelectThumbMulti.RemoveLast";
			this.labelDoublePrints.Font = new System.Drawing.Font("Arial", 10F);
			this.labelDoublePrints.FontCategory = TextCategory.Label;
			this.labelDoublePrints.ForeColor = System.Drawing.Color.White;
			this.labelDoublePrints.Location = new System.Drawing.Point(919, 592);
			this.labelDoublePrints.Name = "labelDoublePrints";
			this.labelDoublePrints.Size = new System.Drawing.Size(101, 52);
			this.labelDoublePrints.TabIndex = 28;
			this.labelDoublePrints.Text = "label";
			this.labelDoublePrints.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelDoublePrints.TextAlignLocked = false;
			this.labelDoublePrints.TextColorKey = null;
			this.labelDoublePrints.TextDatabaseKey = "FormBatchSelectThumbMulti.RemoveLast";
			this.labelDoublePrints.TextFontCategory = TextCategory.Label;
			this.labelDoublePrints.TextMargin = 0;
			this.labelDoublePrints.TextOpacity = 255;
			this.labelDoublePrints.TextTrimming = System.Drawing.StringTrimming.Word;
			this.labelDoublePrints.TextUseParentText = true;
			this.labelDoublePrints.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// transparentLabelSheetInfo
			// 
			this.transparentLabelSheetInfo.DatabaseKey = null;
			this.transparentLabelSheetInfo.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabelSheetInfo.FontCategory = TextCategory.Label;
			this.transparentLabelSheetInfo.ForeColor = System.Drawing.Color.White;
			this.transparentLabelSheetInfo.Location = new System.Drawing.Point(720, 471);
			this.transparentLabelSheetInfo.Name = "transparentLabelSheetInfo";
			this.transparentLabelSheetInfo.Size = new System.Drawing.Size(290, 32);
			this.transparentLabelSheetInfo.TabIndex = 29;
			this.transparentLabelSheetInfo.Text = "label";
			this.transparentLabelSheetInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.transparentLabelSheetInfo.TextAlignLocked = false;
			this.transparentLabelSheetInfo.TextColorKey = null;
			this.transparentLabelSheetInfo.TextDatabaseKey = null;
			this.transparentLabelSheetInfo.TextFontCategory = TextCategory.Label;
			this.transparentLabelSheetInfo.TextMargin = 0;
			this.transparentLabelSheetInfo.TextOpacity = 255;
			this.transparentLabelSheetInfo.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelSheetInfo.TextUseParentText = true;
			this.transparentLabelSheetInfo.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imageButtonSheetDown
			// 
			this.imageButtonSheetDown.DatabaseKey = "Common.SmallArrowDown";
			this.imageButtonSheetDown.FontCategory = TextCategory.Button;
			this.imageButtonSheetDown.Hilighted = false;
			this.imageButtonSheetDown.Location = new System.Drawing.Point(828, 424);
			this.imageButtonSheetDown.Name = "imageButtonSheetDown";
			this.imageButtonSheetDown.Size = new System.Drawing.Size(75, 43);
			this.imageButtonSheetDown.TabIndex = 30;
			this.imageButtonSheetDown.TextAlignLocked = false;
			this.imageButtonSheetDown.TextColorKey = null;
			this.imageButtonSheetDown.TextDatabaseKey = null;
			this.imageButtonSheetDown.TextFontCategory = TextCategory.Button;
			this.imageButtonSheetDown.TextMargin = 0;
			this.imageButtonSheetDown.TextOpacity = 255;
			this.imageButtonSheetDown.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonSheetDown.TextUseParentText = false;
			this.imageButtonSheetDown.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonSheetDown.Click += new System.EventHandler(this.imageButtonSheetDown_Click);
			// 
			// imageButtonSheetUp
			// 
			this.imageButtonSheetUp.DatabaseKey = "Common.SmallArrowUp";
			this.imageButtonSheetUp.FontCategory = TextCategory.Button;
			this.imageButtonSheetUp.Hilighted = false;
			this.imageButtonSheetUp.Location = new System.Drawing.Point(828, 243);
			this.imageButtonSheetUp.Name = "imageButtonSheetUp";
			this.imageButtonSheetUp.Size = new System.Drawing.Size(75, 43);
			this.imageButtonSheetUp.TabIndex = 31;
			this.imageButtonSheetUp.TextAlignLocked = false;
			this.imageButtonSheetUp.TextColorKey = null;
			this.imageButtonSheetUp.TextDatabaseKey = null;
			this.imageButtonSheetUp.TextFontCategory = TextCategory.Button;
			this.imageButtonSheetUp.TextMargin = 0;
			this.imageButtonSheetUp.TextOpacity = 255;
			this.imageButtonSheetUp.TextTrimming = System.Drawing.StringTrimming.Word;
			this.imageButtonSheetUp.TextUseParentText = false;
			this.imageButtonSheetUp.Trimming = System.Drawing.StringTrimming.Word;
			this.imageButtonSheetUp.Click += new System.EventHandler(this.imageButtonSheetUp_Click);
			// 
			// imageBoxSheetBackground
			// 
			this.imageBoxSheetBackground.DatabaseKey = "FormBatchSelectThumbMulti.SheetBackground";
			this.imageBoxSheetBackground.Location = new System.Drawing.Point(751, 282);
			this.imageBoxSheetBackground.Name = "imageBoxSheetBackground";
			this.imageBoxSheetBackground.Size = new System.Drawing.Size(227, 146);
			this.imageBoxSheetBackground.TabIndex = 32;
			// 
			// imageBoxHorzLine
			// 
			this.imageBoxHorzLine.DatabaseKey = "FormBatchSelectThumbMulti.HorizontalLine";
			this.imageBoxHorzLine.Location = new System.Drawing.Point(720, 506);
			this.imageBoxHorzLine.Name = "imageBoxHorzLine";
			this.imageBoxHorzLine.Size = new System.Drawing.Size(290, 3);
			this.imageBoxHorzLine.TabIndex = 33;
			// 
			// imaViewerSheet
			// 
			this.imaViewerSheet.BackColor = System.Drawing.Color.Gray;
			this.imaViewerSheet.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imaViewerSheet.ForeColor = System.Drawing.Color.White;
			this.imaViewerSheet.Location = new System.Drawing.Point(768, 290);
			this.imaViewerSheet.Name = "imaViewerSheet";
			this.imaViewerSheet.Text = "imaViewerSheet";
			this.imaViewerSheet.Size = new System.Drawing.Size(195, 130);
			this.imaViewerSheet.TabIndex = 34;
			// 
			// transparentLabelPleaseWait
			// 
			this.transparentLabelPleaseWait.DatabaseKey = "TN6ImageCell.PleaseWait";
			this.transparentLabelPleaseWait.Font = new System.Drawing.Font("Arial", 10F);
			this.transparentLabelPleaseWait.FontCategory = TextCategory.PleaseWait;
			this.transparentLabelPleaseWait.ForeColor = System.Drawing.Color.White;
			this.transparentLabelPleaseWait.Location = new System.Drawing.Point(768, 290);
			this.transparentLabelPleaseWait.Name = "transparentLabelPleaseWait";
			this.transparentLabelPleaseWait.Size = new System.Drawing.Size(195, 130);
			this.transparentLabelPleaseWait.TabIndex = 35;
			this.transparentLabelPleaseWait.Text = "transparentLabel1";
			this.transparentLabelPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.transparentLabelPleaseWait.TextAlignLocked = false;
			this.transparentLabelPleaseWait.TextColorKey = "ImageCell.PleaseWait";
			this.transparentLabelPleaseWait.TextDatabaseKey = "TN6ImageCell.PleaseWait";
			this.transparentLabelPleaseWait.TextFontCategory = TextCategory.PleaseWait;
			this.transparentLabelPleaseWait.TextMargin = 0;
			this.transparentLabelPleaseWait.TextOpacity = 255;
			this.transparentLabelPleaseWait.TextTrimming = System.Drawing.StringTrimming.Word;
			this.transparentLabelPleaseWait.TextUseParentText = false;
			this.transparentLabelPleaseWait.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// FormBatchSelectThumbMulti
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1024, 768);
			this.Controls.Add(this.trackBar);
			this.Controls.Add(this.transparentLabelPleaseWait);
			this.Controls.Add(this.labelDoublePrints);
			this.Controls.Add(this.labelDeselectAll);
			this.Controls.Add(this.labelSelectAll);
			this.Controls.Add(this.imaViewerSheet);
			this.Controls.Add(this.imageBoxHorzLine);
			this.Controls.Add(this.imageBoxSheetBackground);
			this.Controls.Add(this.imageButtonSheetUp);
			this.Controls.Add(this.imageButtonSheetDown);
			this.Controls.Add(this.transparentLabelSheetInfo);
			this.Controls.Add(this.buttonRemoveLast);
			this.Controls.Add(this.buttonAddAll);
			this.Controls.Add(this.buttonPageRight);
			this.Controls.Add(this.orderFields);
			this.Controls.Add(this.buttonPageLeft);
			this.Controls.Add(this.buttonRemoveAll);
			this.Name = "FormBatchSelectThumbMulti";
			this.ShowInTaskbar = false;
			this.Text = "FormBatchSelectTN6";
			this.Controls.SetChildIndex(this.buttonRemoveAll, 0);
			this.Controls.SetChildIndex(this.buttonPageLeft, 0);
			this.Controls.SetChildIndex(this.orderFields, 0);
			this.Controls.SetChildIndex(this.buttonPageRight, 0);
			this.Controls.SetChildIndex(this.buttonAddAll, 0);
			this.Controls.SetChildIndex(this.buttonRemoveLast, 0);
			this.Controls.SetChildIndex(this.transparentLabelSheetInfo, 0);
			this.Controls.SetChildIndex(this.imageButtonSheetDown, 0);
			this.Controls.SetChildIndex(this.imageButtonSheetUp, 0);
			this.Controls.SetChildIndex(this.imageBoxSheetBackground, 0);
			this.Controls.SetChildIndex(this.imageBoxHorzLine, 0);
			this.Controls.SetChildIndex(this.imaViewerSheet, 0);
			this.Controls.SetChildIndex(this.labelSelectAll, 0);
			this.Controls.SetChildIndex(this.labelDeselectAll, 0);
			this.Controls.SetChildIndex(this.labelDoublePrints, 0);
			this.Controls.SetChildIndex(this.transparentLabelPleaseWait, 0);
			this.Controls.SetChildIndex(this.trackBar, 0);
			this.ResumeLayout(false);
		}

		#endregion

		#endregion
		#region Control

		#region IKioskViewTransition Members

		/// <summary>
		/// Entry point each time the view is shown. Setting _page to -1 makes the later ShowPage
		/// call redraw even if the page number has not changed.
		/// </summary>
		public virtual void KioskViewActivated()
		{
			_formActive = true;
			_page = -1;
			MyController.ThumbnailSize = MaximumImageDimension;
			MyController.PageSize = ImageCellCount;
			MyController.EnteringForm();
			// Removing each handler before adding it keeps a single subscription when the view is
			// activated again.
			MyController.ThumbnailReady -= MyController_ThumbnailReady;
			MyController.ThumbnailReady += MyController_ThumbnailReady;
			MyController.SheetReady -= new ThumbNailReadyHandler(MyController_SheetReady);
			MyController.SheetReady += new ThumbNailReadyHandler(MyController_SheetReady);
			MyController.LeavingForm -= MyController_LeavingForm;
			MyController.LeavingForm += MyController_LeavingForm;

			string blank = "FormBatchSelectThumbMulti.blank_" + MyController.DefaultProductID;
            // Uses the product-specific blank preview if that bitmap exists, and the generic blank
            // layout otherwise.
            if (MediaSupport.Instance.IsValidBitmap(blank))
            {
                _blankProductPreview = MediaSupport.Instance.GetBitmap(blank);
            }
			else
            {
				_blankProductPreview = MediaSupport.Instance.GetBitmap("FormBatchSelectThumbMulti.blank_layout");
            }
    
			// Update the cell buttons.
			for ( int i = 0; i < ImageCellCount; i++ )
			{
				// Replaces the edits-and-enlargements key that InitializeImageCell gave each cell
				// with the edits-only key.
				ImageCell[i].EditsButtonDatabaseKey = CellEditsNoEnlargementsButtonKey;
                ImageCell[i].EditsButtonLabelDatabaseKey = "FormBatchSelectTN.Edits";
			}

			orderFields.OrderTotalVisible = MyController.ShowOrderTotal;
			UpdateOrderTotals();

			// With no thumbnails the form shows an alert. If the second button (index 1) is
			// pressed, it also lists the controller's directory listing, one line per
			// ';'-separated entry, and then posts a move back to the previous screen.
			if ( MyController.NumberOfThumbnails <= 0 )
			{
				_logger.LogWarn("No valid images - backing up");
				KioskMessageBox errorBox = new KioskMessageBox();
				errorBox.TextColor = Color.White;
				errorBox.LabelDatabaseKeys = "Common.OK,Common.CheckMedia";
				errorBox.ButtonDatabaseKeys = "Dialog.Button.OK,FormOrderSummary.ReviewItems";
				errorBox.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
				errorBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				errorBox.ShowDialog();
				if (errorBox.ButtonPressed == 1)
				{
					FormViewFileList viewBox = new FormViewFileList();
					viewBox.LabelDatabaseKeys = "Common.OK";
					viewBox.ButtonDatabaseKeys = "Dialog.Button.OK";
					viewBox.messageLabel.Items.Clear();
                    String dirListing = MyController.DirListing().ToString();
                    String[] listBegin = dirListing.Split(';');
                    foreach (String s in listBegin)
                    {
                        viewBox.messageLabel.Items.Add(s);
                    }
					viewBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
					viewBox.ShowDialog();
				}

                // Posted instead of called, so HandlePrevious runs after this activation method
                // has finished.
                this.BeginInvoke(new NoImagesFoundDelegate(this.NoImagesFound));
                return;
			}

			int bestImage = MyController.InitialDisplayImageIndex;

			// For example, bestImage 14 with 6 cells shows page 2. _initialImage is set afterwards
			// because ShowPage overwrites it with 12.
			ShowPage(bestImage / ImageCellCount);
			_initialImage = bestImage;
			// Starts on the last sheet. With no sheets the index is -1 and ShowSheet enters its
			// no-sheet state.
			ShowSheet(MyController.GetNumberOfSheets() - 1);
			this.PlayAudio();
		}

        public void KioskViewRemoved()
        {
            _formActive = false;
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
			get { return "FormBatchSelectTN.ActionLabel"; }
		}

		/// <summary>
		/// Done action. With nothing ordered it warns and stays. Within the limit, or with no limit
		/// (-1), it proceeds. For example, with max 10 and 12 ordered: if enforcement is on it
		/// warns and stays; if not, it warns once (when notification is on) and proceeds.
		/// </summary>
		public override void HandleAction()
		{
			int printsOrdered = MyController.PrintsOrdered;
			int max = MyController.MaximumPrintCount;
			if (printsOrdered == 0)
			{
				ShowNoPrintsWarning();
				return;
			}
			else if (max == -1 || printsOrdered <= max)
			{
                MyController.HandleAction(ContextIndex);
				return;
			}

			if (_enforceMaxPrints)
			{
				ShowPrintsExceededWarning(max);
				return;
			}

			if (!MyController.PrintsExceededWarningDisplayed && _notifyMaxPrints)
			{
				ShowPrintsExceededWarning(max);
			}
			MyController.HandleAction(ContextIndex);
		}
		
		#endregion

		#region IKioskBackupHandler

        /// <summary>
        /// Keeps the base start-over check unchanged.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            bool canContinue = base.VerifyStartOver();
            return canContinue;
        }
        
        /// <summary>
        /// Going back is allowed only if the user presses the first (OK) button in the
        /// discard-changes dialog.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            bool result = ShowDiscardChangesWarning();
            return result;
        }
		
		#endregion

        /// <summary>
        /// Goes back only when the controller implements IKioskPreviousHandler; otherwise it does
        /// nothing.
        /// </summary>
        protected void NoImagesFound()
        {
            IKioskPreviousHandler nav = this.Controller as IKioskPreviousHandler;
            if (nav != null)
            {
                nav.HandlePrevious();
            }
        }

		#endregion
		#region Implementation

		
		#region Thumbnail Cells

		
		#region Cell methods

		/// <summary>
		/// Adds each cell to Controls and moves it to the front, so cells draw above the designer
		/// controls.
		/// </summary>
		private IBatchSelectionImageCell3[] CreateImageCells()
		{
			IBatchSelectionImageCell3[] cells = new IBatchSelectionImageCell3[ImageCellCount];
			for ( int i = 0; i < ImageCellCount; i++ )
			{
				cells[i] = CreateImageCell(i);
				this.Controls.Add(cells[i] as Control);
				this.Controls.SetChildIndex(cells[i] as Control, 0);
			}

			return cells;
		}

		/// <summary>
		/// Creates a cell in an empty, hidden-picture state. CellIndex 0 here is replaced by
		/// ShowPage before the cell is shown.
		/// </summary>
		private IBatchSelectionImageCell3 CreateImageCell(int index)
		{
			IBatchSelectionImageCell3 cell = InstantiateImageCell();
			cell.CellIndex = 0;
			cell.EditsButtonVisible = true;
			cell.Expanded = false;
			// Cells implementing IBatchSelectionImageCell4 show their name through Title; other
			// cells use Filename.
			if (cell is IBatchSelectionImageCell4)
            {
				((IBatchSelectionImageCell4)cell).Title = "";
            }
			else
            {
				cell.Filename = "";
            }
			cell.ImageID = "";
			cell.MaximumQuantity = -1;
			cell.PictureVisible = false;
			cell.ProductInfo = "0 - 0 - ";
			cell.Quantity = 0;
			cell.QuantityControlsVisible = false;
			cell.Selectable = true;
			cell.ToggleMode = _toggleMode;
			cell.WarningVisible = false;

			cell.EditsButtonClicked += new EventHandler(this.imageCell_EditsButtonClicked);
			cell.ImageCellTouched += new EventHandler(this.imageCell_ImageCellTouched);
			cell.ExtractVideoButtonClicked += new EventHandler(this.imageCell_ExtractVideoButtonClicked);

			(cell as Control).Location = ImageCellLocation(index, cell as Control);
			// The default InitializeImageCell casts to TN6ImageCell, so a subclass that overrides
			// InstantiateImageCell with another cell type must also override InitializeImageCell
			// or the cast throws.
			InitializeImageCell(cell, index);
		
			return cell;
		}
        
		/// <summary>
		/// Locks the trackbar knob while any cell from BottomRowStartsAt to the end is expanded,
		/// and unlocks it otherwise.
		/// </summary>
		private void LockTrackbarKnobIfNecessary()		// See PR109162
		{
			for (int i = BottomRowStartsAt; i < ImageCellCount; i++)
			{
				if (ImageCell[i].Expanded)
				{
					trackBar.KnobLocked = true;
					return;
				}
			}
			trackBar.KnobLocked = false;
		}

		/// <summary>
		/// Clears _page so ShowPage redraws even when asked for the page that is already shown.
		/// </summary>
		private void ForceShowPage(int page)
		{
			_page = -1;
			ShowPage(page);
		}



		/// <summary>
		/// Does nothing if the page is already shown. Otherwise it reassigns every cell to the
		/// page's thumbnail range, hides the pictures until they arrive, and asks the controller
		/// for the page.
		/// </summary>
		private void ShowPage(int page)
		{
			if (_page == page)
            {
				return;
            }
			_page = page;
			_initialImage = _page * ImageCellCount;
			
			// LastPage is 0 when every thumbnail fits on one page; paging and the trackbar are
			// then disabled.
			bool multiPage = LastPage != 0;
			buttonPageRight.Enabled = multiPage;
			buttonPageLeft.Enabled = multiPage;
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

			int numberOfThumbnails = MyController.NumberOfThumbnails;
			for (int i = 0; i < ImageCellCount; i++)
			{
				IBatchSelectionImageCell3 cell = ImageCell[i];
				cell.PleaseWaitVisible = false;
				cell.Selectable = true;
				cell.CellIndex = _page * ImageCellCount + i;
				// For example, 14 thumbnails on page 2 with 6 cells give indices 12 to 17; only
				// cells for 12 and 13 are visible.
				cell.Visible = cell.CellIndex < numberOfThumbnails;
				cell.Expanded = false;
				if (cell.Visible)
				{
					cell.Quantity = MyController.GetThumbnailQuantity(cell.CellIndex);					
					String prodInfo = MyController.GetThumbnailInfo(cell.CellIndex);
					ProductNameHelper productHelper = new ProductNameHelper();
					// The product name key plus "_SINGLE" is looked up as the text shown on the
					// cell.
					String nameKey = productHelper.ProductMetricNameKey(prodInfo);
					nameKey += "_SINGLE";
                    cell.ProductInfo = MediaSupport.Instance.GetTextString(nameKey);
					if (cell is IBatchSelectionImageCell4)
                    {
						((IBatchSelectionImageCell4)cell).Title = MyController.GetThumbnailFilename(cell.CellIndex);
                    }
					else
                    {
						cell.Filename = MyController.GetThumbnailFilename(cell.CellIndex);
                    }
					cell.ImageID = MyController.GetThumbnailID(cell.CellIndex);
					cell.PictureVisible = false; // Hidden until the image comes back.
				}
                // Runs for hidden cells too, so each cell's video state always matches its current
                // index.
                SetVideoMode(cell);
				cell.Update();
			}
			MyController.PageChanged(page);
			this.Update();

			// Marks the first cell still waiting for its picture. MyController_ThumbnailReady
			// moves the marker on as images arrive.
			PleaseWaitNextCell();
 		}

		#endregion

		#region Quantities

		protected IBatchSelectionImageCell3[] ImageCell
		{
			get
			{
				return _imageCells;
			}
		}

		/// <summary>
		/// Zero-based index of the last page, found by rounding the page count up. For example, 14
		/// thumbnails with 6 cells gives 14/6 = 2, then 14 &gt; 12 makes 3 pages, so it returns 2.
		/// 12 thumbnails return 1, and 0 thumbnails return -1.
		/// </summary>
		private int LastPage
		{
			get
			{
				int numberOfThumbnails = MyController.NumberOfThumbnails;
				int lastPage = numberOfThumbnails / ImageCellCount;
				if (numberOfThumbnails > lastPage * ImageCellCount)
                {
					lastPage++;
                }
				return lastPage - 1;
			}
		}

		/// <summary>
		/// -1 when the controller has no sheets, which ShowSheet treats as the no-sheet state.
		/// </summary>
		private int LastSheet
		{
			get
			{
				return MyController.GetNumberOfSheets() - 1;
			}
		}

		/// <summary>
		/// Reloads one cell's quantity and product label from the controller after its selection
		/// changes.
		/// </summary>
		protected void QuantityChanged(IBatchSelectionImageCell3 cell)
		{
			cell.Quantity = MyController.GetThumbnailQuantity(cell.CellIndex);
			String prodInfo = MyController.GetThumbnailInfo(cell.CellIndex);	// See PR #113214 
            string baseKey = MediaSupport.Instance.GetMetricOrEnglishKey(prodInfo);
            baseKey += "_SINGLE";
            cell.ProductInfo = MediaSupport.Instance.GetTextString(baseKey);
		}

		/// <summary>
		/// Refreshes the order fields and the select-all and deselect-all labels from the
		/// controller, then checks the print limit. Cart totals are recalculated only when a field
		/// that shows them is visible.
		/// </summary>
		protected void UpdateOrderTotals()
		{

			// optimize processing by performing RefreshCartTotals if needed.
			if (orderFields.OrderTotalVisible || orderFields.PrintsOrderedVisible)
            {
				MyController.RefreshCartTotals();
            }

			if (orderFields.OrderTotalVisible)
            {
				orderFields.OrderTotal = MyController.OrderTotal;
            }

			if (orderFields.TotalPicturesVisible) 
            {
				// With a video-capable controller this counts only selectable thumbnails;
				// otherwise it counts all thumbnails.
				orderFields.TotalPictures = (MyController2 != null ? MyController2.NumberOfSelectableThumbnails : MyController.NumberOfThumbnails).ToString();
            }

			if (orderFields.PrintsOrderedVisible) 
            {
				orderFields.PrintsOrdered = MyController.PrintsOrdered.ToString();
            }

            string thumbnailsSelectable = (MyController2 != null ? MyController2.NumberOfSelectableThumbnails : MyController.NumberOfThumbnails).ToString();
            string[] subs = { thumbnailsSelectable };

			labelSelectAll.Text = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.SelectAll", subs);
			labelDeselectAll.Text = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.DeselectAll", subs);

			MaximumPrintCountCheck();
		}

		/// <summary>
		/// Shows the limit warning only when notification is on, a limit is set (not -1), the order
		/// exceeds it, and the warning has not been shown yet. _enforceMaxPrints is not consulted
		/// here.
		/// </summary>
		private void MaximumPrintCountCheck()
		{
			if (!_notifyMaxPrints)
            {
				return;
            }

			int maximum = MyController.MaximumPrintCount;
			if (maximum == -1)
            {
				return;
            }

			if (MyController.PrintsOrdered <= maximum)
            {
				return;
            }

			if (MyController.PrintsExceededWarningDisplayed)
            {
				return;
            }

			ShowPrintsExceededWarning(maximum);
		}

		/// <summary>
		/// Collapses every cell except the given one; passing null collapses them all.
		/// </summary>
		protected void CollapseAllCells(IBatchSelectionImageCell3 cell)
		{
			for (int i = 0; i < ImageCellCount; i++)
            {
				if (ImageCell[i] != cell)
                {
					ImageCell[i].Expanded = false;
                }
            }
		}

		/// <summary>
		/// In a one-cell grid that cell counts as expanded whatever its Expanded flag is. Otherwise
		/// this returns the first expanded cell, or null.
		/// </summary>
		private IBatchSelectionImageCell3 FindExpandedCell()
		{
			if (ImageCellCount == 1)
            {
				return ImageCell[0];
            }
            
			for (int i = 0; i < ImageCellCount; i++)
            {
				if (ImageCell[i].Expanded)
                {
					return ImageCell[i];
                }
            }
			return null;
		}

		/// <summary>
		/// Acts as if the cell currently showing that thumbnail index was touched, which also adds
		/// it to a sheet. It does nothing if that index is not on the current page.
		/// </summary>
		private void ExpandCellByIndex(int index)
		{
			for (int i = 0; i < ImageCellCount; i++)
			{
				if (ImageCell[i].CellIndex == index)
				{
					imageCell_ImageCellTouched(ImageCell[i], null);
					return;
				}
			}
		}
		
		/// <summary>
		/// The thumbnail the Done action applies to: the expanded cell if there is one, otherwise
		/// _initialImage.
		/// </summary>
		private int ContextIndex
		{
			get
			{
				int index = _initialImage;
				IBatchSelectionImageCell3 cell = FindExpandedCell();
				if (cell != null)
                {
					index = cell.CellIndex;
                }
				return index;
			}
		}
		#endregion

		#region Event Handler(s)
		
		/// <summary>
		/// For a photo, every touch expands the cell, adds the thumbnail to a sheet, shows that
		/// sheet and refreshes the quantity and totals. For a video, a touch only toggles expansion
		/// and adds nothing.
		/// </summary>
		protected virtual void imageCell_ImageCellTouched(object sender, EventArgs e)
		{
			IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
			if (cell == null)
            {
				return;
            }
            
	        if (cell.VideoMode == false)
            {
            	_initialImage = cell.CellIndex;
            	if (cell.Expanded == false)
            	{
            		CollapseAllCells(cell);
            		cell.Expanded = true;
            	}
            	int sheetIndex = MyController.AddThumbnailToSheet(cell.CellIndex);
            	ShowSheet(sheetIndex);
            	QuantityChanged(cell);
            	UpdateOrderTotals();
                LockTrackbarKnobIfNecessary();		// See PR109162
            	// With the passport guide on, the touch that brings the quantity to 1 collapses
            	// the grid and opens the editor for that thumbnail.
            	if (MyController.PassportGuideEnabled && cell.Quantity == 1)
            	{
            		CollapseAllCells(null);
            		MyController.EditThumbnailClicked(cell.CellIndex);
            	}
            } 
            else
            {
                if (!cell.Expanded)
                {
                    cell.Expanded = true;
                    CollapseAllCells(cell);
                }
                else
                    CollapseAllCells(null);
            }
		}

        /// <summary>
        /// Only has an effect when the controller implements IController2. Video cells are forced
        /// into toggle mode and take their selectability and glyph from the controller; photo cells
        /// get the form defaults back.
        /// </summary>
        private void SetVideoMode(IBatchSelectionImageCell3 cell)
        {
            if (Controller is IController2)
            {
                if (MyController2.IsVideoSource(cell.CellIndex))
                {
                    // Force minimized selection mode (MO:16093) 
                    Velneto.RetailPlatform.Config.UserModeSettings.UserModeSetting userModeEnabled = new Velneto.RetailPlatform.Config.UserModeSettings.UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
                    // Minimized selection is turned on when the video extraction user mode is
                    // hidden or not enabled.
                    if (userModeEnabled.Hidden || !userModeEnabled.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED"))
                        cell.MinimizedSelection = true;
                    cell.VideoMode = true;
                    cell.ToggleMode = true;
                    cell.VideoSelectable = MyController2.IsVideoSelectable;
                    cell.ShowVideoGlyph = MyController2.IsVideoFrameExtractionSupported(cell.CellIndex);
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
		/// Passed to the controller as ThumbnailSize when the view is activated.
		/// </summary>
		protected virtual int MaximumImageDimension
		{
			get
			{
				return 190;
			}
		}

        /// <summary>
        /// Override this in order to contruct larger page sizes.
        /// </summary>
        protected virtual int ImageCellCount
		{
			// Sets the grid size, the page size and the paging arithmetic used throughout the
			// form.
			get
			{
				return 6;
			}
		}

        /// <summary>
        /// Override this to use a taller grid (if using more than 3 columns wide).
        /// </summary>
        protected virtual int BottomRowStartsAt
		{
			// First cell index that LockTrackbarKnobIfNecessary treats as the bottom row.
			get
			{
				return 3;
			}
		}

		/// <summary>
		/// Gives each cell position its own background keys, numbered from 1, for example
		/// "TN6ImageCell.RegularBackground1" for index 0.
		/// </summary>
		protected virtual void InitializeImageCell(IBatchSelectionImageCell3 cell, int index)
		{
			TN6ImageCell c = (TN6ImageCell)cell;
			c.EditsButtonVisible = true;
			c.ExpandedBackgroundDatabaseKey = "TN6ImageCell.ExpandedBackground" + (index + 1).ToString();
			c.EditsButtonDatabaseKey = CellEditsAndEnlargementsButtonKey;
            c.EditsButtonLabelDatabaseKey = "FormBatchSelectTN.EditsAndEnlargements";
			c.ProductTextFieldDatabaseKey = "TN6ImageCell.ProductFieldbackground";
			c.QuantityTextFieldDatabaseKey = "TN6ImageCell.QuantityFieldBackground";
			c.RegularBackgroundDatabaseKey = "TN6ImageCell.RegularBackground" + (index + 1).ToString();
			c.SelectionIconNotSelectedDatabaseKey = "TN6ImageCell.UnselectedIcon";
			c.SelectionIconSelectedDatabaseKey = "TN6ImageCell.SelectedIcon";
			c.WarningGlyphDatabaseKey = "TN6ImageCell.WarningGlyph";
			c.Name = "imageCell" + index;
		}
		
		/// <summary>
		/// Lays out cells in three columns with a 3-pixel gap between columns and 100 pixels
		/// between rows. For example, index 4 gives row 1, column 1, so the cell sits at (53 +
		/// width + 3, 82 + height + 100).
		/// </summary>
		protected virtual Point ImageCellLocation(int index, Control cell)
		{
			int columns = 3;
			int cellWidth = cell.Width + 3;
			int cellHeight = 100 + cell.Height;
      
			int row = index / columns;
			int column = index % columns;
			return new Point(53 + (column * cellWidth), 82 + (row * cellHeight));
		}

		protected virtual IBatchSelectionImageCell3 InstantiateImageCell()
		{
			return new TN6ImageCell();
		}

		protected virtual string CellEditsNoEnlargementsButtonKey
		{
			get
			{
				return "TN6ImageCell.EditsNoEnlargements";
			}
		}

		protected virtual string CellEditsAndEnlargementsButtonKey
		{
			get
			{
				return "TN6ImageCell.EditsEnlargements";
			}
		}
        
		
		#endregion
        
		#region Thumbnail Cell Event Handlers
		/// <summary>
		/// Passes the cell's thumbnail index to the controller's video frame extraction.
		/// </summary>
		protected virtual void imageCell_ExtractVideoButtonClicked(object sender, EventArgs e)
        {
            IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
            if (cell != null)
            {
                MyController2.ExtractVideoThumbnailClicked(cell.CellIndex);
            }
        }
		
		/// <summary>
		/// Opens the editor for the thumbnail shown in the clicked cell.
		/// </summary>
		protected virtual void imageCell_EditsButtonClicked(object sender, EventArgs e)
		{
			IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;
			if (cell != null)
            {
				MyController.EditThumbnailClicked(cell.CellIndex);
            }
		}

		/// <summary>
		/// Places an arriving thumbnail in its cell. Results that come after the form has left, or
		/// that belong to another page, are dropped.
		/// </summary>
		private void MyController_ThumbnailReady(int index, Image img)
		{
			if (!_formActive)
            {
				return;
            }
			if (this.InvokeRequired)
			{
				// Re-posts itself on the UI thread with the same arguments, so all changes to the
				// cells happen there.
				this.BeginInvoke(new ThumbNailReadyHandler(MyController_ThumbnailReady), new object[] { index, img });
				return;
			}

			// Turns the overall index into a cell slot. For example, on page 2 with 6 cells, index
			// 13 becomes slot 1 and index 8 becomes -2, which is dropped.
			int cellIndex = index - (_page * ImageCellCount);
			if (cellIndex < 0 || cellIndex >= ImageCellCount)
            {
				return;
            }
            
			IBatchSelectionImageCell3 cell = ImageCell[cellIndex];
			cell.PleaseWaitVisible = false;
			cell.Picture = img;
			cell.PictureVisible = true;
			// A null image makes the cell unselectable. If that cell already had a quantity, the
			// quantity and totals are reloaded.
			cell.Selectable = (img != null);
            if (MyController2 != null && MyController2.IsVideoSource(cell.CellIndex))
                cell.VideoTime = MyController2.VideoTime(cell.CellIndex);
			if (img == null && cell.Quantity > 0)
			{
				QuantityChanged(cell);
				UpdateOrderTotals();
			}

			if (cell.Selectable)									//Shows the warning glyph if the image has a warning.
            {
					cell.WarningVisible = MyController.ShowWarningForThumbnail(cell.CellIndex);
            }

			// Moves the please-wait marker on only while the next slot holds a visible thumbnail.
			int nextCellIndex = cellIndex + 1;
			if (nextCellIndex < ImageCellCount && ImageCell[nextCellIndex].Visible)
            {
				PleaseWaitNextCell();
            }
		}
		#endregion
		#region Page Navigation

		/// <summary>
		/// Wraps around: from page 0 it goes to LastPage.
		/// </summary>
		private void buttonPageLeft_Click(object sender, System.EventArgs e)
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
		/// Wraps around: from LastPage it goes back to page 0.
		/// </summary>
		private void buttonPageRight_Click(object sender, System.EventArgs e)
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



		/// <summary>
		/// Touching the trackbar collapses every cell, which also removes the reason
		/// LockTrackbarKnobIfNecessary had for locking the knob.
		/// </summary>
		private void trackBar_Click(object sender, System.EventArgs e)
		{
			CollapseAllCells(null);
			trackBar.KnobLocked = false;
		}

		/// <summary>
		/// ShowPage ignores the value if it is already the current page.
		/// </summary>
		private void trackBar_ValueModified(object sender, System.EventArgs e)
		{
			ShowPage(trackBar.Value);
		}

		/// <summary>
		/// Builds the label for the trackbar's current value from the first and last thumbnail IDs
		/// on that page. The last page uses the final thumbnail, and a page with a single ID shows
		/// just that ID.
		/// </summary>
		private string trackBar_PositionTextNeeded(object sender, int position)
		{
			int page = trackBar.Value;
			string firstID = MyController.GetThumbnailID(page * ImageCellCount);
			string lastID;
			if (page < LastPage)
            {
				lastID = MyController.GetThumbnailID(page * ImageCellCount + ImageCellCount - 1);
            }
			else
            {
				lastID = MyController.GetThumbnailID(MyController.NumberOfThumbnails - 1);
            }
			if (lastID.Equals(firstID))
            {
				return lastID;
            }

			if (_positionText == null)
            {
				_positionText = MediaSupport.Instance.GetTextString("FormBatchSelectTN.ScrollPosition");
            }
			return String.Format(_positionText, firstID, lastID);
		}

		/// <summary>
		/// Marks only the first cell without a picture, so the please-wait indicator moves one cell
		/// at a time as thumbnails arrive.
		/// </summary>
		private void PleaseWaitNextCell()
		{
			for (int i = 0; i < ImageCellCount; i++)
			{
				IBatchSelectionImageCell3 cell = ImageCell[i];
				if (!cell.PictureVisible)
				{
					cell.PleaseWaitVisible = true;
					return;
				}
			}
		}
		#endregion
		#region Dialogs

		/// <summary>
		/// Returns true only when the first (OK) button is pressed.
		/// </summary>
		private bool ShowDiscardChangesWarning()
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
			return (box.ButtonPressed == 0);
		}

		/// <summary>
		/// The message gets the limit and the current print count, and the controller's flag is set
		/// once the dialog closes.
		/// </summary>
		private void ShowPrintsExceededWarning(int maximum)
		{
			KioskMessageBox box = new KioskMessageBox();
			box.ButtonDatabaseKeys = "Dialog.Button.OK";
			box.LabelDatabaseKeys = "Common.OK";
			box.AutoDismissButtonIndex = 0;
			box.AutoDismissSeconds = 0;
			string[] substitutions = new string[2];
			substitutions[0] = maximum.ToString();
			substitutions[1] = MyController.PrintsOrdered.ToString();
			string message = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.TooManyPictures", substitutions);
			box.MessageDatabaseKey = message;
			box.Owner = this;
			box.BackgroundDatabaseKey = "Dialog.Background.Info";
			box.ShowDialog();
            MyController.PrintsExceededWarningDisplayed = true;
		}

		private void ShowNoPrintsWarning()
		{
			KioskMessageBox box = new KioskMessageBox();
			box.ButtonDatabaseKeys = "Dialog.Button.OK";
			box.LabelDatabaseKeys = "Common.OK";
			box.AutoDismissButtonIndex = 0;
			box.AutoDismissSeconds = 0;
			box.MessageDatabaseKey = "FormBatchSelectTN.NoPicturesWarning";
			box.BackgroundDatabaseKey = "Dialog.Background.Info";
			box.Owner = this;
			box.ShowDialog();
		}

		private void ShowNoPictureSelectedWarning()
		{
			KioskMessageBox box = new KioskMessageBox();
			box.ButtonDatabaseKeys = "Dialog.Button.OK";
			box.LabelDatabaseKeys = "Common.OK";
			box.AutoDismissButtonIndex = 0;
			box.AutoDismissSeconds = 0;
			box.MessageDatabaseKey = "FormBatchSelectTN.MustSelectPicture";
			box.BackgroundDatabaseKey = "Dialog.Background.Info";
			box.Owner = this;
			box.ShowDialog();
		}
		#endregion
		#region Middle Button(s)

		/// <summary>
		/// After adding all thumbnails it shows the sheet the controller returned and refreshes
		/// every visible cell and the totals.
		/// </summary>
		private void buttonAddAll_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			if ( MyController.AnyThumbNailsAvailable() ) 
			{
				int sheetIndex;
				
				sheetIndex = MyController.AddAll();
				ShowSheet(sheetIndex);

                foreach (IBatchSelectionImageCell3 cell in ImageCell)
                {
                    if (cell.Visible)
                    {
                        QuantityChanged(cell);
                    }
                }
				UpdateOrderTotals();
			}
			
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// In change-layout mode the controller clears the layout only after confirmation, and the
		/// cells and sheet are not refreshed here. Otherwise it clears, refreshes cells that had a
		/// quantity, and shows the last remaining sheet.
		/// </summary>
		private void buttonRemoveAll_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
            if (_allowChangeLayout)
            {
                if (ConfirmChangeLayout())
                {
                    MyController.RemoveAll();
                }
            }
            else
            {
               MyController.RemoveAll();
                foreach (IBatchSelectionImageCell3 cell in ImageCell)
                {
					if (cell.Quantity > 0 && cell.Visible)
					{
						QuantityChanged(cell);
					}
                }
                ShowSheet(LastSheet); //TPS #102172 & 102337. When 'RemoveAll' is clicked, display the last sheet.
                UpdateOrderTotals();
            }
			Cursor.Current = Cursors.Default;
		}
		
		#endregion
		#region Bottom Button(s)

		/// <summary>
		/// Removes the last picture, shows the returned sheet and totals, then reloads quantities
		/// on visible cells. Product labels are left unchanged.
		/// </summary>
		private void buttonRemoveLast_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			int sheet = MyController.RemoveLastPicture();
			ShowSheet(sheet);
			UpdateOrderTotals();
			for (int i = 0; i < ImageCellCount; i++)
			{
				IBatchSelectionImageCell3 cell = ImageCell[i];
				if (cell.Visible)
                {
					cell.Quantity = MyController.GetThumbnailQuantity(cell.CellIndex);
                }
			}

			Cursor.Current = Cursors.Default;
		}

		#region Sheet Handling
		/// <summary>
		/// Shows a rendered sheet image only while the form is active and the image is for the
		/// sheet currently selected in _sheet.
		/// </summary>
		private void MyController_SheetReady(int index, Image img)
		{
			// See If we have to update the background or not.
			if (!_formActive)
            {
				return;
            }

			// Don't go update the UI in another thread, this will cause the UI thread to hang if there are other messages to process.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new ThumbNailReadyHandler(MyController_SheetReady), new object[] { index, img });
				return;
			}

			// See if we have the right index.
			if (index != _sheet)
            {
				return;
            }
			try
			{
                imaViewerSheet.PreRenderedImageSource = img;
				imaViewerSheet.Visible = true;
			}
			catch
			{
				// Ignore any errors.
			}
		}

		/// <summary>
		/// Stops at LastSheet instead of wrapping like the page buttons.
		/// </summary>
		private void imageButtonSheetDown_Click(object sender, System.EventArgs e)
		{
			int newIndex = _sheet + 1;
			if (newIndex > LastSheet)
            {
				newIndex = LastSheet;
            }
			ShowSheet(newIndex);
		}

		/// <summary>
		/// Stops at sheet 0 instead of wrapping.
		/// </summary>
		private void imageButtonSheetUp_Click(object sender, System.EventArgs e)
		{
			int newIndex = _sheet - 1;
			if (newIndex < 0)
            {
				newIndex = 0;
            }

			ShowSheet(newIndex);
		}

		/// <summary>
		/// Selects a sheet. A change of sheet shows the blank preview until SheetReady delivers the
		/// image. A negative index means no sheet, which disables Remove Last and clears the label.
		/// Otherwise it asks the controller to render the sheet and shows a label, for example "1"
		/// of "3" for index 0 of three sheets.
		/// </summary>
		private void ShowSheet(int index)
		{
			// Show the blank preview until the new sheet image is ready.
			if (_sheet != index)
            {
				imaViewerSheet.PreRenderedImageSource = _blankProductPreview;
            }
			_sheet = index;
			
            imageButtonSheetUp.Enabled = _sheet > 0;
            imageButtonSheetDown.Enabled = _sheet < LastSheet;
		
			if (index < 0)
			{
				buttonRemoveLast.Enabled = false;
				CollapseAllCells(null);
                if (_allowChangeLayout && MyController.AllowMiddleButton)
                {
                    buttonRemoveAll.Enabled = true;
                }
                else
                {
                    buttonRemoveAll.Enabled = false;
                }
				transparentLabelSheetInfo.Text = "";
				return;
			}
			else
			{
				buttonRemoveLast.Enabled = true;
                if (MyController.AllowMiddleButton)
                {
                    buttonRemoveAll.Enabled = true;
                }
                else
                {
                    buttonRemoveAll.Enabled = false;
                }

				MyController.ShowSheet(index);
			}

            string productKey = MediaSupport.Instance.GetMetricOrEnglishKey(MyController.GetSheetProductID(index));

            string[] substitutions = new string[3];
            substitutions[0] = (index + 1).ToString();
            substitutions[1] = MyController.GetNumberOfSheets().ToString();
            substitutions[2] = MediaSupport.Instance.GetTextString(productKey);
			string text = MediaSupport.Instance.GetTextStringSubst("FormBatchSelectThumbMulti.SheetInfo", substitutions);
            transparentLabelSheetInfo.Text = text; 
		}
		#endregion
		#region Please Wait Sheet

		private void ShowPleaseWaitNotification()
		{
			// The timer is created on first use and reused after that.
			if (_pleaseWaitTimer == null)
			{
				_pleaseWaitTimer = new System.Windows.Forms.Timer();
				_pleaseWaitTimer.Tick += new EventHandler(_pleaseWaitTimer_Tick);
			}
			transparentLabelPleaseWait.Visible = false;
			_pleaseWaitTimer.Stop();
			_pleaseWaitTimer.Interval = 1000;
			// The first tick comes after 1000 ms; each tick then shortens the interval to 250 ms.
			_pleaseWaitTimer.Start();
		}

		/// <summary>
		/// Hides the label and disposes of the timer, so the next ShowPleaseWaitNotification
		/// creates a new one.
		/// </summary>
		private void HidePleaseWaitNotification()
		{
			transparentLabelPleaseWait.Visible = false;
			if (_pleaseWaitTimer != null)
			{
				_pleaseWaitTimer.Stop();
				_pleaseWaitTimer.Tick -= new EventHandler(_pleaseWaitTimer_Tick);
				_pleaseWaitTimer.Dispose();
				_pleaseWaitTimer = null;
			}
		}

		/// <summary>
		/// Blinks the please-wait label every 250 ms and keeps the blank preview in the viewer
		/// while it does.
		/// </summary>
		private void _pleaseWaitTimer_Tick(object sender, EventArgs e)
		{
			if (_pleaseWaitTimer == null)
            {
				return;
            }

			_pleaseWaitTimer.Stop();
			imaViewerSheet.PreRenderedImageSource = _blankProductPreview;
			transparentLabelPleaseWait.Visible = !transparentLabelPleaseWait.Visible;
			_pleaseWaitTimer.Interval = 250;
			_pleaseWaitTimer.Start();
		}
		#endregion
		
		#endregion

		#region Scrolling Page

		/// <summary>
		/// Marks the form inactive so queued ThumbnailReady and SheetReady calls are dropped,
		/// unsubscribes from the controller, and clears every please-wait marker.
		/// </summary>
		private void MyController_LeavingForm(object sender, EventArgs e)
		{
			_formActive = false;

			MyController.ThumbnailReady -= MyController_ThumbnailReady;
			MyController.SheetReady -= MyController_SheetReady;
			MyController.LeavingForm -= MyController_LeavingForm;
			for ( int i = 0; i < ImageCellCount; i++)
			{
				ImageCell[i].PleaseWaitVisible = false;
			}
		}

		#endregion

		/// <summary>
		/// True between activation and leaving or removal. Both image handlers drop results while
		/// it is false.
		/// </summary>
		protected bool _formActive;

		private bool _enforceMaxPrints = true;
		private bool _notifyMaxPrints = true;

        /// <summary>
        /// -1 means no page is shown yet, so the first ShowPage always redraws.
        /// </summary>
        int _page = -1;
        /// <summary>
        /// Starts at -2, which differs from the -1 no-sheet value, so even a first ShowSheet(-1)
        /// resets the preview to the blank image.
        /// </summary>
        int _sheet = -2;

        /// <summary>
        /// Asks only when prints are already ordered. Button 0 (Cancel) returns false, button 1
        /// (OK) returns true, and any other result keeps true.
        /// </summary>
        private bool ConfirmChangeLayout()
        {
            bool allowProceed = true;

            if (MyController.PrintsOrdered > 0)
            {
                KioskMessageBox box = new KioskMessageBox();
                box.LabelDatabaseKeys = "Common.Cancel,Common.OK";
                box.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.OK";
                box.AutoDismissButtonIndex = 0;
                box.AutoDismissSeconds = 0;
                box.MessageDatabaseKey = "FormBatchSelectTN.ConfirmChangeLayout";
                box.BackgroundDatabaseKey = "Dialog.Background.Question";
                box.Owner = this;
                box.ShowDialog();
                switch (box.ButtonPressed)
                {
                    case 0:
                        allowProceed = false;
                        break;
                    case 1:
                        allowProceed = true;
                        break;
                    default:
                        break;
                }
            }
            return allowProceed;
        }

        /// <summary>
        /// The version label is always hidden on this screen.
        /// </summary>
        public bool VersionLabelVisible
        {
            get
            {
                return false;
            }
        }
		#endregion

		#endregion
	}
}
