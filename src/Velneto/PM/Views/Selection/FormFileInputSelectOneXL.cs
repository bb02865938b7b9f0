/*
 * A kiosk screen that shows the files of an input source as thumbnails in a fifteen-cell grid,
 * paged with arrow buttons and a track bar, and lets the user pick one file. The controller
 * supplies the thumbnail count, names and IDs. Images arrive later through its ThumbnailReady
 * event, are moved onto the UI thread, and are placed in the matching cell of the current page. A
 * "please wait" marker moves from cell to cell as each image lands. LeavingView must run before
 * the screen is left: it stops image handling, reports page -1 and unsubscribes. Touching a normal
 * cell passes its index to the controller's HandleAction, while touching a video cell expands or
 * collapses it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Velneto.RetailPlatform.Logging;
using System.IO;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Gui;
using Velneto.RetailPlatform.Media;
using Velneto.PM.MIKEObjects;
using Velneto.PM.Views.Preview;
using Velneto.PM.GUIComponents;

namespace Velneto.PM.Views.Selection
{
	/// <summary>
	/// Summary description for FormFileInputSelectOne.
	/// </summary>
	public class FormFileInputSelectOneXL : Velneto.PM.GUIComponents.KpkFormBaseXL, IKioskViewTransition
	{
		private System.ComponentModel.Container components;

		private Velneto.PM.GUIComponents.TN15ImageCellXL imageCell1;
		private Velneto.PM.GUIComponents.TN15ImageCellXL imageCell2;
		private Velneto.PM.GUIComponents.TN15ImageCellXL imageCell3;
		private Velneto.PM.GUIComponents.TN15ImageCellXL imageCell4;
		private Velneto.PM.GUIComponents.TN15ImageCellXL imageCell5;
		private Velneto.PM.GUIComponents.TN15ImageCellXL imageCell6;
		private Velneto.PM.GUIComponents.TN15ImageCellXL imageCell7;
		private Velneto.PM.GUIComponents.TN15ImageCellXL imageCell8;
		private Velneto.PM.GUIComponents.TN15ImageCellXL imageCell9;

		private Velneto.PM.GUIComponents.OrderInformationFieldsXL orderFields;
		private ImageButton buttonPageLeft;
		private ImageButton buttonPageRight;
		private KioskTrackBar trackBar;
		private ViewSettings _viewSettings;
		// This is so that the controller doesn't have to be null before 
		// this control can be displayed in the win form designer.
		private FileInputSelectOneController _dummy;
		
		protected int _initialImage;

		private LoggingHelper _logger;
		/// <summary>
		/// Array order fixes each cell's slot on a page: slot i on page p shows thumbnail p*15+i,
		/// and the order matches the grid row by row.
		/// </summary>
		private TN15ImageCellXL[] _imageCells;
		/// <summary>
		/// Set true in KioskViewActivated and false in LeavingView; thumbnails that arrive while it
		/// is false are dropped without being reserved.
		/// </summary>
		private bool _formActive;
		private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel buttonNewSource;
		private Velneto.PM.GUIComponents.TN15ImageCellXL imageCell10;
		private Velneto.PM.GUIComponents.TN15ImageCellXL imageCell11;
		private Velneto.PM.GUIComponents.TN15ImageCellXL imageCell12;
		private Velneto.PM.GUIComponents.TN15ImageCellXL imageCell13;
		private Velneto.PM.GUIComponents.TN15ImageCellXL imageCell14;
		private Velneto.PM.GUIComponents.TN15ImageCellXL imageCell15;
		/// <summary>
		/// The toggle mode that SetVideoMode gives to cells that are not video sources.
		/// </summary>
		private bool _toggleMode = false;
		/// <summary>
		/// Read once in the constructor and passed to the controller in InitializeKioskFormView.
		/// </summary>
		private bool _viewSettingsShowDeviceInputButton = true;

		/// <summary>
		/// In DebugMode with no controller, a FileInputSelectOneController is made once with null
		/// and reused. Otherwise this is a cast, so a controller that lacks IController gives null.
		/// </summary>
		private FormFileInputSelectOne.IController MyController
		{
			get
			{
				if (Controller == null && DebugMode)
				{
					if (_dummy == null)
						_dummy = new FileInputSelectOneController(null);

					return _dummy;
				}

				return Controller as FormFileInputSelectOne.IController;
			}
		}

		/// <summary>
		/// Null when the controller does not implement IController2; SetVideoMode and
		/// DoThumbnailProcessing check for this before using it.
		/// </summary>
		private FormFileInputSelectOne.IController2 MyController2
		{
			get
			{
				return Controller as FormFileInputSelectOne.IController2;
			}
		}
	

		public FormFileInputSelectOneXL(ViewSettings viewSettings) : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_viewSettings = viewSettings;
			_logger = new LoggingHelper("FormFileInputSelectOne");

			// Fifteen cells, so ImageCellCount and the page size set in KioskViewActivated are
			// both 15.
			_imageCells = new TN15ImageCellXL[]
			{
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
				imageCell12,
				imageCell13,
				imageCell14,
				imageCell15,
			};

			// Subscribe to underlying ImageChanged events for ImageButton to Hilight ImageButton where needed.
			trackBar.ImageChanged += buttonPageLeft.UnderlyingImageChangedHandler;
			// Both arrow buttons follow the track bar's ImageChanged event so they can hilight
			// along with it.
			trackBar.ImageChanged += buttonPageRight.UnderlyingImageChangedHandler;

			// A missing attribute yields "", so only a case-insensitive "true" turns the
			// change-device button setting on.
			_viewSettingsShowDeviceInputButton = _viewSettings.Navigator.GetAttribute("ShowChangeInputButton", "").ToLower().Equals("true");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a call from Dispose() frees the designer components; the finalizer path goes
			// straight to the base.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			this.imageCell1 = new Velneto.PM.GUIComponents.TN15ImageCellXL();
			this.imageCell2 = new Velneto.PM.GUIComponents.TN15ImageCellXL();
			this.imageCell3 = new Velneto.PM.GUIComponents.TN15ImageCellXL();
			this.imageCell4 = new Velneto.PM.GUIComponents.TN15ImageCellXL();
			this.imageCell5 = new Velneto.PM.GUIComponents.TN15ImageCellXL();
			this.imageCell6 = new Velneto.PM.GUIComponents.TN15ImageCellXL();
			this.imageCell7 = new Velneto.PM.GUIComponents.TN15ImageCellXL();
			this.imageCell8 = new Velneto.PM.GUIComponents.TN15ImageCellXL();
			this.imageCell9 = new Velneto.PM.GUIComponents.TN15ImageCellXL();
			this.orderFields = new Velneto.PM.GUIComponents.OrderInformationFieldsXL();
			this.buttonNewSource = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
			this.imageCell10 = new Velneto.PM.GUIComponents.TN15ImageCellXL();
			this.imageCell11 = new Velneto.PM.GUIComponents.TN15ImageCellXL();
			this.imageCell12 = new Velneto.PM.GUIComponents.TN15ImageCellXL();
			this.imageCell13 = new Velneto.PM.GUIComponents.TN15ImageCellXL();
			this.imageCell14 = new Velneto.PM.GUIComponents.TN15ImageCellXL();
			this.imageCell15 = new Velneto.PM.GUIComponents.TN15ImageCellXL();
			this.SuspendLayout();
			// 
			// buttonPageLeft
			// 
			this.buttonPageLeft.DatabaseKey = "Common.LongArrowPrev";
			this.buttonPageLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Menu;
			this.buttonPageLeft.Hilighted = false;
			this.buttonPageLeft.IdentifierForControl = null;
			this.buttonPageLeft.Location = new System.Drawing.Point(61, 985);
			this.buttonPageLeft.Name = "buttonPageLeft";
			this.buttonPageLeft.SecureLogging = false;
			this.buttonPageLeft.Size = new System.Drawing.Size(44, 44);
			this.buttonPageLeft.StaticContentControl = true;
			this.buttonPageLeft.TabIndex = 15;
			this.buttonPageLeft.Text = "imageButton1";
			this.buttonPageLeft.TextAlignLocked = false;
			this.buttonPageLeft.TextColorKey = null;
			this.buttonPageLeft.TextDatabaseKey = null;
			this.buttonPageLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Menu;
			this.buttonPageLeft.TextMargin = 0;
			this.buttonPageLeft.TextOpacity = 255;
			this.buttonPageLeft.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonPageLeft.TextUseParentText = false;
			this.buttonPageLeft.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonPageLeft.Click += new System.EventHandler(this.buttonPageLeft_Click);
			// 
			// buttonPageRight
			// 
			this.buttonPageRight.DatabaseKey = "Common.LongArrowNext";
			this.buttonPageRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Menu;
			this.buttonPageRight.Hilighted = false;
			this.buttonPageRight.IdentifierForControl = null;
			this.buttonPageRight.Location = new System.Drawing.Point(1378, 985);
			this.buttonPageRight.Name = "buttonPageRight";
			this.buttonPageRight.SecureLogging = false;
			this.buttonPageRight.Size = new System.Drawing.Size(44, 44);
			this.buttonPageRight.StaticContentControl = true;
			this.buttonPageRight.TabIndex = 16;
			this.buttonPageRight.Text = "imageButton2";
			this.buttonPageRight.TextAlignLocked = false;
			this.buttonPageRight.TextColorKey = null;
			this.buttonPageRight.TextDatabaseKey = null;
			this.buttonPageRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Menu;
			this.buttonPageRight.TextMargin = 0;
			this.buttonPageRight.TextOpacity = 255;
			this.buttonPageRight.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonPageRight.TextUseParentText = false;
			this.buttonPageRight.Trimming = System.Drawing.StringTrimming.Word;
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
			this.trackBar.Location = new System.Drawing.Point(112, 985);
			this.trackBar.Maximum = 100;
			this.trackBar.Minimum = 0;
			this.trackBar.Name = "trackBar";
			this.trackBar.PositionTextBackgroundVisible = true;
			this.trackBar.PositionTextBorderVisible = true;
			this.trackBar.Size = new System.Drawing.Size(1260, 44);
			this.trackBar.StaticContentControl = true;
			this.trackBar.TabIndex = 17;
			this.trackBar.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
			this.trackBar.Value = 100;
			this.trackBar.ValueModified += new System.EventHandler(this.trackBar_ValueModified);
			this.trackBar.PositionTextNeeded += new Velneto.RetailPlatform.Gui.WinForm.KioskTrackBar.StringRequest(this.trackBar_PositionTextNeeded);
			this.trackBar.Click += new System.EventHandler(this.trackBar_Click);
			// 
			// imageCell1
			// 
			this.imageCell1.EditsButtonDatabaseKey = null;
			this.imageCell1.EditsButtonLabelDatabaseKey = null;
			this.imageCell1.EditsButtonVisible = false;
			this.imageCell1.Expanded = false;
			this.imageCell1.ExpandedBackgroundDatabaseKey = null;
			this.imageCell1.IdentifierForControl = "imageCell1";
			this.imageCell1.LocalizedCoordsLanguage = "";
			this.imageCell1.Location = new System.Drawing.Point(85, 107);
			this.imageCell1.ProductInfo = null;
			this.imageCell1.RegularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
			this.imageCell1.Size = new System.Drawing.Size(242, 266);
			this.imageCell1.StaticContentControl = true;
			this.imageCell1.TabIndex = 18;
			this.imageCell1.Title = "File Name";
			this.imageCell1.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell1.ImageCellTouched += new System.EventHandler(imageCell_ImageCellTouched);
			this.imageCell1.ExtractVideoButtonClicked += new System.EventHandler(imageCell_ExtractVideoButtonClicked);
			// 
			// imageCell2
			// 
			this.imageCell2.EditsButtonDatabaseKey = null;
			this.imageCell2.EditsButtonLabelDatabaseKey = null;
			this.imageCell2.EditsButtonVisible = false;
			this.imageCell2.Expanded = false;
			this.imageCell2.ExpandedBackgroundDatabaseKey = null;
			this.imageCell2.IdentifierForControl = "imageCell2";
			this.imageCell2.LocalizedCoordsLanguage = "";
			this.imageCell2.Location = new System.Drawing.Point(354, 107);
			this.imageCell2.ProductInfo = null;
			this.imageCell2.RegularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
			this.imageCell2.Size = new System.Drawing.Size(242, 266);
			this.imageCell2.StaticContentControl = true;
			this.imageCell2.TabIndex = 19;
			this.imageCell2.Title = "File Name";
			this.imageCell2.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell2.ImageCellTouched += new System.EventHandler(imageCell_ImageCellTouched);
			this.imageCell2.ExtractVideoButtonClicked += new System.EventHandler(imageCell_ExtractVideoButtonClicked);
			// 
			// imageCell3
			// 
			this.imageCell3.EditsButtonDatabaseKey = null;
			this.imageCell3.EditsButtonLabelDatabaseKey = null;
			this.imageCell3.EditsButtonVisible = false;
			this.imageCell3.Expanded = false;
			this.imageCell3.ExpandedBackgroundDatabaseKey = null;
			this.imageCell3.IdentifierForControl = "imageCell3";
			this.imageCell3.LocalizedCoordsLanguage = "";
			this.imageCell3.Location = new System.Drawing.Point(620, 107);
			this.imageCell3.ProductInfo = null;
			this.imageCell3.RegularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
			this.imageCell3.Size = new System.Drawing.Size(242, 266);
			this.imageCell3.StaticContentControl = true;
			this.imageCell3.TabIndex = 20;
			this.imageCell3.Title = "File Name";
			this.imageCell3.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell3.ImageCellTouched += new System.EventHandler(imageCell_ImageCellTouched);
			this.imageCell3.ExtractVideoButtonClicked += new System.EventHandler(imageCell_ExtractVideoButtonClicked);
			// 
			// imageCell4
			// 
			this.imageCell4.EditsButtonDatabaseKey = null;
			this.imageCell4.EditsButtonLabelDatabaseKey = null;
			this.imageCell4.EditsButtonVisible = false;
			this.imageCell4.Expanded = false;
			this.imageCell4.ExpandedBackgroundDatabaseKey = null;
			this.imageCell4.IdentifierForControl = "imageCell4";
			this.imageCell4.LocalizedCoordsLanguage = "";
			this.imageCell4.Location = new System.Drawing.Point(889, 107);
			this.imageCell4.ProductInfo = null;
			this.imageCell4.RegularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
			this.imageCell4.Size = new System.Drawing.Size(242, 266);
			this.imageCell4.StaticContentControl = true;
			this.imageCell4.TabIndex = 21;
			this.imageCell4.Title = "File Name";
			this.imageCell4.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell4.ImageCellTouched += new System.EventHandler(imageCell_ImageCellTouched);
			this.imageCell4.ExtractVideoButtonClicked += new System.EventHandler(imageCell_ExtractVideoButtonClicked);
			// 
			// imageCell5
			// 
			this.imageCell5.EditsButtonDatabaseKey = null;
			this.imageCell5.EditsButtonLabelDatabaseKey = null;
			this.imageCell5.EditsButtonVisible = false;
			this.imageCell5.Expanded = false;
			this.imageCell5.ExpandedBackgroundDatabaseKey = null;
			this.imageCell5.IdentifierForControl = "imageCell5";
			this.imageCell5.LocalizedCoordsLanguage = "";
			this.imageCell5.Location = new System.Drawing.Point(1153, 107);
			this.imageCell5.ProductInfo = null;
			this.imageCell5.RegularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
			this.imageCell5.Size = new System.Drawing.Size(242, 266);
			this.imageCell5.StaticContentControl = true;
			this.imageCell5.TabIndex = 22;
			this.imageCell5.Title = "File Name";
			this.imageCell5.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell5.ImageCellTouched += new System.EventHandler(imageCell_ImageCellTouched);
			this.imageCell5.ExtractVideoButtonClicked += new System.EventHandler(imageCell_ExtractVideoButtonClicked);
			// 
			// imageCell6
			// 
			this.imageCell6.EditsButtonDatabaseKey = null;
			this.imageCell6.EditsButtonLabelDatabaseKey = null;
			this.imageCell6.EditsButtonVisible = false;
			this.imageCell6.Expanded = false;
			this.imageCell6.ExpandedBackgroundDatabaseKey = null;
			this.imageCell6.IdentifierForControl = "imageCell6";
			this.imageCell6.LocalizedCoordsLanguage = "";
			this.imageCell6.Location = new System.Drawing.Point(85, 396);
			this.imageCell6.ProductInfo = null;
			this.imageCell6.RegularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
			this.imageCell6.Size = new System.Drawing.Size(242, 266);
			this.imageCell6.StaticContentControl = true;
			this.imageCell6.TabIndex = 23;
			this.imageCell6.Title = "File Name";
			this.imageCell6.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell6.ImageCellTouched += new System.EventHandler(imageCell_ImageCellTouched);
			this.imageCell6.ExtractVideoButtonClicked += new System.EventHandler(imageCell_ExtractVideoButtonClicked);
			// 
			// imageCell7
			// 
			this.imageCell7.EditsButtonDatabaseKey = null;
			this.imageCell7.EditsButtonLabelDatabaseKey = null;
			this.imageCell7.EditsButtonVisible = false;
			this.imageCell7.Expanded = false;
			this.imageCell7.ExpandedBackgroundDatabaseKey = null;
			this.imageCell7.IdentifierForControl = "imageCell7";
			this.imageCell7.LocalizedCoordsLanguage = "";
			this.imageCell7.Location = new System.Drawing.Point(354, 396);
			this.imageCell7.ProductInfo = null;
			this.imageCell7.RegularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
			this.imageCell7.Size = new System.Drawing.Size(242, 266);
			this.imageCell7.StaticContentControl = true;
			this.imageCell7.TabIndex = 21;
			this.imageCell7.Title = "File Name";
			this.imageCell7.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell7.ImageCellTouched += new System.EventHandler(imageCell_ImageCellTouched);
			this.imageCell7.ExtractVideoButtonClicked += new System.EventHandler(imageCell_ExtractVideoButtonClicked);
			// 
			// imageCell8
			// 
			this.imageCell8.EditsButtonDatabaseKey = null;
			this.imageCell8.EditsButtonLabelDatabaseKey = null;
			this.imageCell8.EditsButtonVisible = false;
			this.imageCell8.Expanded = false;
			this.imageCell8.ExpandedBackgroundDatabaseKey = null;
			this.imageCell8.IdentifierForControl = "imageCell8";
			this.imageCell8.LocalizedCoordsLanguage = "";
			this.imageCell8.Location = new System.Drawing.Point(620, 396);
			this.imageCell8.ProductInfo = null;
			this.imageCell8.RegularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
			this.imageCell8.Size = new System.Drawing.Size(242, 266);
			this.imageCell8.StaticContentControl = true;
			this.imageCell8.TabIndex = 22;
			this.imageCell8.Title = "File Name";
			this.imageCell8.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell8.ImageCellTouched += new System.EventHandler(imageCell_ImageCellTouched);
			this.imageCell8.ExtractVideoButtonClicked += new System.EventHandler(imageCell_ExtractVideoButtonClicked);
			// 
			// imageCell9
			// 
			this.imageCell9.EditsButtonDatabaseKey = null;
			this.imageCell9.EditsButtonLabelDatabaseKey = null;
			this.imageCell9.EditsButtonVisible = false;
			this.imageCell9.Expanded = false;
			this.imageCell9.ExpandedBackgroundDatabaseKey = null;
			this.imageCell9.IdentifierForControl = "imageCell9";
			this.imageCell9.LocalizedCoordsLanguage = "";
			this.imageCell9.Location = new System.Drawing.Point(889, 396);
			this.imageCell9.ProductInfo = null;
			this.imageCell9.RegularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
			this.imageCell9.Size = new System.Drawing.Size(242, 266);
			this.imageCell9.StaticContentControl = true;
			this.imageCell9.TabIndex = 23;
			this.imageCell9.Title = "File Name";
			this.imageCell9.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell9.ImageCellTouched += new System.EventHandler(imageCell_ImageCellTouched);
			this.imageCell9.ExtractVideoButtonClicked += new System.EventHandler(imageCell_ExtractVideoButtonClicked);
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
			this.orderFields.setTotalPicturesLabel = "OrderInformation.TotalPictures";
			this.orderFields.Size = new System.Drawing.Size(421, 175);
			this.orderFields.StaticContentControl = true;
			this.orderFields.TabIndex = 24;
			this.orderFields.TotalPictures = "";
			this.orderFields.TotalPicturesVisible = true;
			// 
			// buttonNewSource
			// 
			this.buttonNewSource.ButtonSize = new System.Drawing.Size(111, 91);
			this.buttonNewSource.Checked = false;
			this.buttonNewSource.DatabaseKey = "Common.ChangeDevice";
			this.buttonNewSource.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.buttonNewSource.Hilighted = false;
			this.buttonNewSource.IdentifierForControl = null;
			this.buttonNewSource.Location = new System.Drawing.Point(1614, 294);
			this.buttonNewSource.Name = "buttonNewSource";
			this.buttonNewSource.SecureLogging = false;
			this.buttonNewSource.Size = new System.Drawing.Size(191, 173);
			this.buttonNewSource.StaticContentControl = true;
			this.buttonNewSource.TabIndex = 81;
			this.buttonNewSource.Text = "buttonNewSource";
			this.buttonNewSource.TextAlignLocked = false;
			this.buttonNewSource.TextColorKey = "Dialog.ButtonText";
			this.buttonNewSource.TextDatabaseKey = "Common.ChangeDevice";
			this.buttonNewSource.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Label;
			this.buttonNewSource.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.buttonNewSource.TextMargin = 0;
			this.buttonNewSource.TextOpacity = 255;
			this.buttonNewSource.TextTrimming = System.Drawing.StringTrimming.Word;
			this.buttonNewSource.TextUseParentText = false;
			this.buttonNewSource.Trimming = System.Drawing.StringTrimming.Word;
			this.buttonNewSource.UseVisualStyleBackColor = true;
			this.buttonNewSource.Click += new System.EventHandler(this.buttonNewSource_Click);
			// 
			// imageCell10
			// 
			this.imageCell10.EditsButtonDatabaseKey = null;
			this.imageCell10.EditsButtonLabelDatabaseKey = null;
			this.imageCell10.EditsButtonVisible = false;
			this.imageCell10.Expanded = false;
			this.imageCell10.ExpandedBackgroundDatabaseKey = null;
			this.imageCell10.IdentifierForControl = "imageCell10";
			this.imageCell10.LocalizedCoordsLanguage = "";
			this.imageCell10.Location = new System.Drawing.Point(1153, 396);
			this.imageCell10.ProductInfo = null;
			this.imageCell10.RegularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
			this.imageCell10.Size = new System.Drawing.Size(242, 266);
			this.imageCell10.StaticContentControl = true;
			this.imageCell10.TabIndex = 82;
			this.imageCell10.Title = "File Name";
			this.imageCell10.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell10.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell10.ExtractVideoButtonClicked += new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
			// 
			// imageCell11
			// 
			this.imageCell11.EditsButtonDatabaseKey = null;
			this.imageCell11.EditsButtonLabelDatabaseKey = null;
			this.imageCell11.EditsButtonVisible = false;
			this.imageCell11.Expanded = false;
			this.imageCell11.ExpandedBackgroundDatabaseKey = null;
			this.imageCell11.IdentifierForControl = "imageCell11";
			this.imageCell11.LocalizedCoordsLanguage = "";
			this.imageCell11.Location = new System.Drawing.Point(85, 684);
			this.imageCell11.ProductInfo = null;
			this.imageCell11.RegularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
			this.imageCell11.Size = new System.Drawing.Size(242, 266);
			this.imageCell11.StaticContentControl = true;
			this.imageCell11.TabIndex = 83;
			this.imageCell11.Title = "File Name";
			this.imageCell11.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell11.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell11.ExtractVideoButtonClicked += new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
			// 
			// imageCell12
			// 
			this.imageCell12.EditsButtonDatabaseKey = null;
			this.imageCell12.EditsButtonLabelDatabaseKey = null;
			this.imageCell12.EditsButtonVisible = false;
			this.imageCell12.Expanded = false;
			this.imageCell12.ExpandedBackgroundDatabaseKey = null;
			this.imageCell12.IdentifierForControl = "imageCell12";
			this.imageCell12.LocalizedCoordsLanguage = "";
			this.imageCell12.Location = new System.Drawing.Point(354, 684);
			this.imageCell12.ProductInfo = null;
			this.imageCell12.RegularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
			this.imageCell12.Size = new System.Drawing.Size(242, 266);
			this.imageCell12.StaticContentControl = true;
			this.imageCell12.TabIndex = 84;
			this.imageCell12.Title = "File Name";
			this.imageCell12.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell12.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell12.ExtractVideoButtonClicked += new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
			// 
			// imageCell13
			// 
			this.imageCell13.EditsButtonDatabaseKey = null;
			this.imageCell13.EditsButtonLabelDatabaseKey = null;
			this.imageCell13.EditsButtonVisible = false;
			this.imageCell13.Expanded = false;
			this.imageCell13.ExpandedBackgroundDatabaseKey = null;
			this.imageCell13.IdentifierForControl = "imageCell13";
			this.imageCell13.LocalizedCoordsLanguage = "";
			this.imageCell13.Location = new System.Drawing.Point(620, 684);
			this.imageCell13.ProductInfo = null;
			this.imageCell13.RegularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
			this.imageCell13.Size = new System.Drawing.Size(242, 266);
			this.imageCell13.StaticContentControl = true;
			this.imageCell13.TabIndex = 85;
			this.imageCell13.Title = "File Name";
			this.imageCell13.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell13.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell13.ExtractVideoButtonClicked += new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
			// 
			// imageCell14
			// 
			this.imageCell14.EditsButtonDatabaseKey = null;
			this.imageCell14.EditsButtonLabelDatabaseKey = null;
			this.imageCell14.EditsButtonVisible = false;
			this.imageCell14.Expanded = false;
			this.imageCell14.ExpandedBackgroundDatabaseKey = null;
			this.imageCell14.IdentifierForControl = "imageCell14";
			this.imageCell14.LocalizedCoordsLanguage = "";
			this.imageCell14.Location = new System.Drawing.Point(889, 684);
			this.imageCell14.ProductInfo = null;
			this.imageCell14.RegularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
			this.imageCell14.Size = new System.Drawing.Size(242, 266);
			this.imageCell14.StaticContentControl = true;
			this.imageCell14.TabIndex = 86;
			this.imageCell14.Title = "File Name";
			this.imageCell14.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell14.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell14.ExtractVideoButtonClicked += new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
			// 
			// imageCell15
			// 
			this.imageCell15.EditsButtonDatabaseKey = null;
			this.imageCell15.EditsButtonLabelDatabaseKey = null;
			this.imageCell15.EditsButtonVisible = false;
			this.imageCell15.Expanded = false;
			this.imageCell15.ExpandedBackgroundDatabaseKey = null;
			this.imageCell15.IdentifierForControl = "imageCell15";
			this.imageCell15.LocalizedCoordsLanguage = "";
			this.imageCell15.Location = new System.Drawing.Point(1153, 684);
			this.imageCell15.ProductInfo = null;
			this.imageCell15.RegularBackgroundDatabaseKey = "TN8ImageCellXL.RegularBackground";
			this.imageCell15.Size = new System.Drawing.Size(242, 266);
			this.imageCell15.StaticContentControl = true;
			this.imageCell15.TabIndex = 87;
			this.imageCell15.Title = "File Name";
			this.imageCell15.WarningGlyphDatabaseKey = "TN32ImageCellXL.WarningGlyph";
			this.imageCell15.ImageCellTouched += new System.EventHandler(this.imageCell_ImageCellTouched);
			this.imageCell15.ExtractVideoButtonClicked += new System.EventHandler(this.imageCell_ExtractVideoButtonClicked);
			// 
			// FormFileInputSelectOneXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.imageCell15);
			this.Controls.Add(this.imageCell14);
			this.Controls.Add(this.imageCell13);
			this.Controls.Add(this.imageCell12);
			this.Controls.Add(this.imageCell11);
			this.Controls.Add(this.imageCell10);
			this.Controls.Add(this.buttonNewSource);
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
			this.MessageTextKey = "FormFileInputSelectOne.Message";
			this.Name = "FormFileInputSelectOneXL";
			this.ScreenTitleTextKey = "FormFileInputSelectOneXL.ScreenTitle";
			this.ShowInTaskbar = false;
			this.Text = "FormFileInputSelectOne";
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
			this.Controls.SetChildIndex(this.buttonNewSource, 0);
			this.Controls.SetChildIndex(this.imageCell10, 0);
			this.Controls.SetChildIndex(this.imageCell11, 0);
			this.Controls.SetChildIndex(this.imageCell12, 0);
			this.Controls.SetChildIndex(this.imageCell13, 0);
			this.Controls.SetChildIndex(this.imageCell14, 0);
			this.Controls.SetChildIndex(this.imageCell15, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Returns null when there are no thumbnails, so nothing is played on an empty source.
		/// </summary>
		protected override string AudioKey
		{
			get
			{
				// The base class (KpkFormBaseXL) plays the audio file after the 
				// screen is displayed. That causes a pause in the audio file when
				// SmartMedia or VideoExtraction reads the images.
				// Don't play the audio file for this reason, until the pause
				// can be resolved.
				if (MyController.NumberOfThumbnails < 1)
					return null;
	
				return base.AudioKey;
			}


			set 
			{
				base.AudioKey = value;
			}
		}


		/// <summary>
		/// Cancels when the controller asks for it. With zero thumbnails it shows a no-images
		/// dialog, then backs up to the previous view, so the grid is never shown empty.
		/// </summary>
		public override ViewChange InitializeKioskFormView()
		{
			// adorn this in case the controller runs the thumnail factory thing.
			if ( MyController.ShouldShowForm() == ViewChange.cancel)
				return ViewChange.cancel;
            
			MyController.ViewSettingsChangeDeviceButton = _viewSettingsShowDeviceInputButton;

			if (MyController.NumberOfThumbnails <= 0)
			{
				// The second "review items" button is offered only when the controller can list
				// directories.
				string buttonKeys = "Dialog.Button.OK,FormOrderSummary.ReviewItems";
				if (MyController.SupportsDirListing == false)
					buttonKeys = "Dialog.Button.OK";

				_logger.LogWarn("No valid images - backing up");
				KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
	                
				messageBox.TextColor = Color.White;
				messageBox.LabelDatabaseKeys = "Common.OK,Common.CheckMedia";
				messageBox.ButtonDatabaseKeys = buttonKeys;
				messageBox.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
				messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				messageBox.ShowDialog();
				int index = messageBox.ButtonPressed;
				messageBox.Dispose();

				// Index 1 is the second button. The controller's listing is split on ';' and each
				// entry is shown as one line.
				if (index == 1)
				{
					Velneto.PM.CommonForms.FormViewFileList fvf = new Velneto.PM.CommonForms.FormViewFileList();
					fvf.LabelDatabaseKeys = "Common.OK";
					fvf.ButtonDatabaseKeys = "Dialog.Button.OK";
					fvf.messageLabel.Items.Clear();
					string[] UriList = MyController.DirListing().ToString().Split(';');
					foreach (string item in UriList)
					{
						fvf.messageLabel.Items.Add(item); // append each uri to the list
					}
					fvf.BackgroundDatabaseKey = "Dialog.Background.Alert";
					fvf.ShowDialog();
					fvf.Dispose();
					fvf = null;
				}

				// HandlePrevious runs before the cancel is returned, so the user lands on the
				// previous view after the dialogs close.
				HandlePrevious();

				return ViewChange.cancel;
			}
			else
			{
				return ViewChange.ok;
			}

		}

		/// <summary>
		/// The thumbnail size and page size are set before EnteringForm, and ThumbnailReady is
		/// subscribed after it. The first page is InitialDisplayImageIndex / 15, so an index of 37
		/// opens page 2 showing thumbnails 30 to 44.
		/// </summary>
		public virtual void KioskViewActivated()
		{
			// Start checking for the media to go away
			StartCheckingForMediaGone();

			_formActive = true;
			// This is the first version of the form so set the thumbnail 
			// size.
			MyController.ThumbnailSize = 190;
			MyController.PageSize = 15;
			MyController.EnteringForm();
			MyController.ThumbnailReady += new ThumbNailReadyHandler(MyController_ThumbnailReady);

			// A non-empty navigator attribute overrides the controller's message key.
			string key = _viewSettings.Navigator.GetAttribute("MessageTextKey", "");

			if (key != null && key.Length > 0)
			{
				MessageTextKey = key;
			}
			else
			{
				MessageTextKey = MyController.MessageKey;
			}

			if (MyController.ShowTheChangeDeviceButton())
			{
				buttonNewSource.Visible = true;
			}
			else
			{
				buttonNewSource.Visible = false;
			}
			if (MyController.NumberOfThumbnails > 0)
			{
				UpdateOrderTotals();

				// ForceShowPage is used here so the page is drawn even when _page already matches
				// the page from an earlier visit.
				ForceShowPage(MyController.InitialDisplayImageIndex / ImageCellCount);

				string audioKey = MyController.AudioKey;

				if (audioKey != null)
				{
					AudioKey = audioKey;
				}
				return;
			}
			else
			{
				// Unlike InitializeKioskFormView, this dialog always offers both buttons and does
				// not call HandlePrevious.
				_logger.LogWarn("No valid images - backing up");
				KioskMessageBoxXL messageBox = new KioskMessageBoxXL();
	                
				messageBox.TextColor = Color.White;
				messageBox.LabelDatabaseKeys = "Common.OK,Common.CheckMedia";
				messageBox.ButtonDatabaseKeys = "Dialog.Button.OK,FormOrderSummary.ReviewItems";
				messageBox.MessageDatabaseKey = "FormCheckForImages.Failure.NoImagesFound";
				messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
				messageBox.ShowDialog();
				int index = messageBox.ButtonPressed;
				messageBox.Dispose();

				if (index == 1)
				{
					Velneto.PM.CommonForms.FormViewFileList fvf = new Velneto.PM.CommonForms.FormViewFileList();
					fvf.LabelDatabaseKeys = "Common.OK";
					fvf.ButtonDatabaseKeys = "Dialog.Button.OK";
					fvf.messageLabel.Items.Clear();
					string[] UriList = MyController.DirListing().ToString().Split(';');
					foreach (string item in UriList)
					{
						fvf.messageLabel.Items.Add(item); // append each uri to the list
					}
					fvf.BackgroundDatabaseKey = "Dialog.Background.Alert";
					fvf.ShowDialog();
					fvf.Dispose();
					fvf = null;
				}
			}
		}
		/// <summary>
		/// LeavingView runs only when the base class confirms the start-over.
		/// </summary>
		protected override bool VerifyStartOver()
		{
			bool result = base.VerifyStartOver();

			if (result)
			{
				LeavingView();
			}

			return result;
		}

		/// <summary>
		/// Always allows going back, after detaching from the controller.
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
		/// A null argument collapses every cell; otherwise the given cell keeps its state and all
		/// others collapse.
		/// </summary>
		private void CollapseAllCells(IBatchSelectionImageCell3 cell)
		{
			for (int index = 0; index < ImageCellCount; index++)
			{
				if (ImageCell[index] != cell)
				{
					ImageCell[index].Expanded = false;
				}
			}
		}

		/// <summary>
		/// Sets up the cell to display the video extraction user interface.
		/// </summary>
		/// <param name="cell"></param>
		private void SetVideoMode(IBatchSelectionImageCell3 cell)
		{
			// Without IController2 the cell keeps the values ShowPage gave it.
			if (Controller is FormFileInputSelectOne.IController2)
			{
				if (MyController2.IsVideoSource(cell.CellIndex))
				{
					// Display Expandable cells when User Mode Settings is disabled for video extraction
					Velneto.RetailPlatform.Config.UserModeSettings.UserModeSetting setting = new Velneto.RetailPlatform.Config.UserModeSettings.UserModeSetting("UM_VIDEO_EXTRACTION_ENABLED");
					// A hidden or disabled video extraction setting puts the cell into minimized
					// selection, but it stays in video mode.
					if (setting.Hidden || setting.IsEnabled("UM_VIDEO_EXTRACTION_ENABLED") == false)
					{
						cell.MinimizedSelection = true;
					}

					cell.VideoMode = true;
					cell.ToggleMode = true;
					cell.VideoSelectable = MyController2.IsVideoSelectable;
					cell.VideoTime = MyController2.VideoTime(cell.CellIndex);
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
		/// Setting _page to -1 defeats ShowPage's same-page check, so the cells are rebuilt.
		/// </summary>
		private void ForceShowPage(int page)
		{
			_page = -1;

			ShowPage(page);
		}

		private int _page = -1;
		private void ShowPage(int page)
		{
			if (_page == page)
				return;

			_page = page;
			// The index of the first thumbnail on the page, e.g. 30 on page 2.
			_initialImage = _page * ImageCellCount;

			// A LastPage of 0 means there is a single page, so the arrows and the track bar are
			// disabled.
			bool enabled = (LastPage != 0);

			buttonPageRight.Enabled = enabled;
			buttonPageLeft.Enabled = enabled;

			if (enabled)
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

			int total = MyController.NumberOfThumbnails;

			for (int index = 0; index < ImageCellCount; index++)
			{
				IBatchSelectionImageCell3 cell = ImageCell[index];
				cell.PleaseWaitVisible = false;
				cell.Selectable = true;
				// On page 2, slot 4 gets index 34. With 40 thumbnails, slots 10 to 14 (indexes 40
				// to 44) are hidden.
				cell.CellIndex = (_page * ImageCellCount) + index;
				cell.Visible = cell.CellIndex < total;
				cell.Expanded = false;
				// The toggle mode is reset here and may be set again by SetVideoMode below.
				cell.ToggleMode = false;
				if (cell.Visible)
				{
					// Cells that implement IBatchSelectionImageCell4 show the file name as their
					// Title instead of their Filename.
					if (cell is IBatchSelectionImageCell4)
					{
						((IBatchSelectionImageCell4)cell).Title = MyController.GetThumbnailFilename(cell.CellIndex);
					}
					else
					{
						cell.Filename = MyController.GetThumbnailFilename(cell.CellIndex);
					}

					cell.ImageID = MyController.GetThumbnailID(cell.CellIndex);
					// The picture stays hidden until its thumbnail arrives; PleaseWaitNextCell
					// uses this flag to find the next waiting cell.
					cell.PictureVisible = false;
				}


				SetVideoMode(cell);
                
				cell.Update();
			}

			// Reports the new page to the controller; LeavingView reports -1 instead.
			MyController.PageChanged(page);

			Update();

			PleaseWaitNextCell();
		}

		private IBatchSelectionImageCell3[] ImageCell
		{
			get
			{
				return _imageCells;
			}
		}

		private int ImageCellCount
		{
			get
			{
				return _imageCells.Length;
			}
		}

		/// <summary>
		/// Rounds up total / 15, then subtracts one. With 31 thumbnails that is 2 rounded up to 3,
		/// giving 2. With 30 it gives 1, and with 0 it gives -1.
		/// </summary>
		private int LastPage
		{
			get
			{
				int total = MyController.NumberOfThumbnails;
				int temp = total / ImageCellCount;

				if (total > (temp * ImageCellCount))
					temp++;

				return temp - 1;
			}
		}

		private void QuantityChanged()
		{
		}

		private void QuantityChanged(IBatchSelectionImageCell3 cell)
		{
		}

		/// <summary>
		/// The total is written only when that field is shown.
		/// </summary>
		private void UpdateOrderTotals()
		{
			if (orderFields.TotalPicturesVisible)
			{
				orderFields.TotalPictures = MyController.TotalImages.ToString();
			}
		}

        #region Barrowed from FormBatchSelectTN

		private void buttonSelectAll_Click(object sender, System.EventArgs e)
		{
		}

		private void imageCell_ImageCellTouched(object sender, EventArgs e)
		{
			TN15ImageCellXL cell = sender as TN15ImageCellXL;

			if (cell == null) return;

			if (!cell.VideoMode)
			{
				// LeavingView runs before HandleAction, so thumbnails that arrive during the
				// hand-off are ignored.
				CollapseAllCells(null); // None of the cells should be expanded.
				LeavingView();
				MyController.HandleAction(cell.CellIndex);
				return;
			}

			// Touching a collapsed video cell expands it and collapses the others. Touching an
			// expanded one collapses every cell, itself included.
			if (!cell.Expanded)
			{
				cell.Expanded = true;
				CollapseAllCells(cell); // collapses all except this cell.
			}
			else
				CollapseAllCells(null); // this cell by that action.
		}

		/// <summary>
		/// Based on image cell video extraction glyph being clicked. Cast to Controller2 to get an 
		/// extracted thumbmnail for video extraction as well as have a hook to use 
		/// preview tool with iControllerBase retrieved image
		/// </summary>
        protected virtual void imageCell_ExtractVideoButtonClicked(object sender, EventArgs e)
        {
            // Passes the cell's global thumbnail index, not its slot.
            IBatchSelectionImageCell3 cell = sender as IBatchSelectionImageCell3;

			if (cell != null)
				MyController2.ExtractVideoThumbnailClicked(cell.CellIndex);
        }	

		private void imageCell_QuantityChanged(object sender, EventArgs e)
		{
		}

		private void imageCell_EditsButtonClicked(object sender, EventArgs e)
		{
		}

		private void buttonDoublePrints_Click(object sender, System.EventArgs e)
		{
		}

		private void buttonDeselectAll_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The image is reserved with the controller before it is queued, and every path through
		/// DoThumbnailProcessing unreserves it.
		/// </summary>
		private void MyController_ThumbnailReady(int index, System.Drawing.Image img)
		{
			if (!_formActive)
				return;

			MyController.ReserveThumbnailImage(img);

			if (InvokeRequired)
			{
				// BeginInvoke queues the work on the UI thread without waiting for it.
				BeginInvoke(new ThumbNailReadyHandler(DoThumbnailProcessing), new object[] {index, img});
			}
			else
			{
				DoThumbnailProcessing(index, img);
			}
		}

		private void DoThumbnailProcessing(int index, Image img)
		{
			// Turns the global index into a slot. Index 33 on page 2 gives slot 3, while images
			// for another page fall out of range and are only released.
			int cellIndex = index - (_page * ImageCellCount);
			if (cellIndex < 0 || cellIndex >= ImageCellCount)
			{
				MyController.UnreserveThumbnailImage(img);
				return;
			}
			IBatchSelectionImageCell3 cell = ImageCell[cellIndex];

			cell.PleaseWaitVisible = false;
			cell.Picture = img;
			cell.PictureVisible = true;
            // A missing image leaves the cell unselectable and sets its quantity to zero.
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

			int nextCellIndex = cellIndex + 1;
			// The wait marker moves on only when the next slot holds a thumbnail.
			if (nextCellIndex < ImageCellCount && ImageCell[nextCellIndex].Visible)
			{
				PleaseWaitNextCell();
			}
		}

		/// <summary>
		/// Going left from page 0 wraps to the last page.
		/// </summary>
		private void buttonPageLeft_Click(object sender, System.EventArgs e)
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
		/// Going right from the last page wraps to page 0.
		/// </summary>
		private void buttonPageRight_Click(object sender, System.EventArgs e)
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

		private void trackBar_Click(object sender, System.EventArgs e)
		{
			trackBar.KnobLocked = false;
		}

		private void trackBar_ValueModified(object sender, EventArgs e)
		{
			ShowPage(trackBar.Value);
		}

		/// <summary>
		/// Uses trackBar.Value rather than the position argument. With 40 thumbnails at page 2 it
		/// shows the IDs of thumbnails 30 and 39; the last page always ends at the final thumbnail.
		/// </summary>
		private string trackBar_PositionTextNeeded(object sender, int position)
		{
			int pos = trackBar.Value;
			string startPic = MyController.GetThumbnailID(pos * ImageCellCount);
			string endPic;

			if (pos < LastPage)
			{
				endPic = MyController.GetThumbnailID((pos * ImageCellCount) + ImageCellCount - 1);
			}
			else
			{
				endPic = MyController.GetThumbnailID(MyController.NumberOfThumbnails - 1);
			}
			

			return MediaSupport.Instance.GetTextStringSubst("FormBatchSelectTN.ScrollPosition", new string[] {startPic, endPic});
		}

		#endregion

		/// <summary>
		/// The controller is told first. LeavingView then disables image handling before the
		/// navigation to "changedevice".
		/// </summary>
		private void buttonNewSource_Click(object sender, System.EventArgs e)
		{
			MyController.ChangeDevice();

			// Disable controls and delay changing views until controller is done with its ChangeDevice();
			LeavingView();

			Navigator.Navigate("changedevice");
		}

		private void RenderSubmitsFinished(IAsyncResult result)
		{
			// AsyncState must be the EventHandler that was begun asynchronously; EndInvoke
			// completes that call.
			EventHandler finalizer = (EventHandler)result.AsyncState;

			finalizer.EndInvoke(result);
		}



		/// <summary>
		/// Shows "please wait" on the first cell, in grid order, whose picture is not yet visible.
		/// At most one cell is marked per call.
		/// </summary>
		private void PleaseWaitNextCell()
		{
			for (int index = 0; index < ImageCellCount; index++)
			{
				IBatchSelectionImageCell3 cell = ImageCell[index];

				if (!cell.PictureVisible)
				{
					cell.PleaseWaitVisible = true;
					return;
				}
			}
		}

		/// <summary>
		/// Clears every wait marker, so no cell keeps a spinner once the view is left.
		/// </summary>
		private void LeavingView()
		{
			_formActive = false;
			MyController.PageChanged(-1);
			MyController.ThumbnailReady -= new ThumbNailReadyHandler(MyController_ThumbnailReady);

			for (int index = 0; index < ImageCellCount; index++)
			{
				ImageCell[index].PleaseWaitVisible = false;
			}
		}
	}
}
