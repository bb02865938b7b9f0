/*
 * Shows a kiosk screen with a paged grid of six creative thumbnails, supplied by an IController,
 * where the user picks one, previews it or confirms it with the action button. KioskViewActivated
 * pushes navigator attributes into the controller, subscribes to ThumbnailReady and forces a page
 * to show. ShowPage fills each cell's index, label and info text at once, while pictures arrive
 * later through MyController_ThumbnailReady; in duplex mode that handler composes two thumbnails
 * into the top and bottom halves of one cell. Selection state is shared through _page, _cell,
 * _relCell and _savedCell. Each exit handler clears _formActive and calls Unhook before leaving,
 * so later thumbnail callbacks are ignored.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.DeviceManager;
using System;
using System.Collections; 
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Velneto.PM.Views.Products
{
	public class FormSelectStyle : KioskFormBase, IKioskViewTransition, IKioskActionSettings
	{
		const int bottomRowStartsAt = 3;
		private Container components = null;
        private LoggingHelper _logger;
        /// <summary>
        /// When Controller is null and DebugMode is true, a DummyController is created on first use
        /// and cached in _dummy. Otherwise Controller is cast with "as", which yields null if it
        /// does not implement IController.
        /// </summary>
        private IController MyController { get { return (Controller == null && DebugMode == true) ? _dummy ?? (_dummy = new DummyController(null)) : Controller as IController;}}
        private RetailPlatform.Gui.WinForm.ImageButton arrowPrev;
		private RetailPlatform.Gui.WinForm.ImageButton arrowNext;
		private RetailPlatform.Gui.WinForm.ImageButton previewBtn;
		private CreativeThumb imageCell1;
		private CreativeThumb imageCell2;
		private CreativeThumb imageCell3;
		private CreativeThumb imageCell4;
		private CreativeThumb imageCell5;
		private CreativeThumb imageCell6;   
        private DummyController _dummy;
		private CreativeThumb [] _imageCells = {null,null,null,null,null,null};
		private RetailPlatform.Gui.WinForm.ImageBox[] _imageCellSelections = {null,null,null,null,null,null};
        private RetailPlatform.Media.IMediaSupport _mm = RetailPlatform.Media.MediaSupport.Instance;
		/// <summary>
		/// -1 means no page is shown yet. ShowPage returns early when asked for the page already in
		/// _page, so ForceShowPage resets it to -1 first.
		/// </summary>
		private int _page=-1;
		/// <summary>
		/// _cell is the absolute creative index that is selected, or -1 for none. _relCell is its
		/// position 0..5 on the current page and can fall outside that range when the selection is
		/// on another page. _savedCell is the index passed on the last confirmation.
		/// </summary>
		private int _relCell=-1, _cell=-1, _savedCell=-1;
        /// <summary>
        /// Must match the six CreativeThumb cells and six selection boxes held in the arrays.
        /// </summary>
        private int ImageCellCount = 6;
		private bool m_PageWrappingEnabled = false;
		private int _CreativeCount;
		private int _initialImage = 0;
        /// <summary>
        /// Read from the navigator in the constructor and handed to the controller on each
        /// activation.
        /// </summary>
        private string _MediaState;

        private RetailPlatform.Gui.WinForm.TransparentLabel  errorLabel;
		private RetailPlatform.Gui.WinForm.TransparentLabel previewLabel;
		/// <summary>
		/// Text keys for a cell's additional info line: one for a count of exactly one, the other
		/// substituted with the count.
		/// </summary>
		private string MultipleStyleMessage = "FormSelectPhotoBookStyle.RotatingNumInSet";
		private string OneStyleMessage = "FormSelectPhotoBookStyle.OneCreativeInSet";	
        private string _creativeLabelColorKey = "";

        private ViewSettings _viewSettings;
		private RetailPlatform.Gui.WinForm.ImageBox imageBox1SelectionBox;
		private RetailPlatform.Gui.WinForm.ImageBox imageBox2SelectionBox;
		private RetailPlatform.Gui.WinForm.ImageBox imageBox3SelectionBox;
		private RetailPlatform.Gui.WinForm.ImageBox imageBox4SelectionBox;
		private RetailPlatform.Gui.WinForm.ImageBox imageBox5SelectionBox;
		private RetailPlatform.Gui.WinForm.ImageBox imageBox6SelectionBox;
		
        /// <summary>
        /// Set on activation and cleared by every exit handler; MyController_ThumbnailReady drops
        /// callbacks while it is false.
        /// </summary>
        private bool _formActive = false;
        private RetailPlatform.Gui.WinForm.BorderPanel borderPanel1;
        
        /// <summary>
        /// In duplex mode this bitmap carries the half-composed cell image between the even-index
        /// (top) callback and the odd-index (bottom) callback. After the odd half it is set back to
        /// null.
        /// </summary>
        private System.Drawing.Bitmap _renderPad=null;
		/// <summary>
		/// Order matters: the arrays can only be filled after InitializeComponent creates the
		/// controls, and SetInitialView reads both the arrays and _creativeLabelColorKey.
		/// </summary>
		public FormSelectStyle(ViewSettings viewSettings) : base(viewSettings)
		{           
            InitializeComponent(); 
            _logger = new LoggingHelper("FormSelectStyle");
            // Replaces the null-filled field initializers so a cell position indexes both its
            // thumbnail and its selection icon.
            _imageCells = new CreativeThumb[] { imageCell1, imageCell2, imageCell3, imageCell4, imageCell5, imageCell6 };  
            _imageCellSelections = new RetailPlatform.Gui.WinForm.ImageBox[] { imageBox1SelectionBox, imageBox2SelectionBox, imageBox3SelectionBox, imageBox4SelectionBox, imageBox5SelectionBox, imageBox6SelectionBox };

		    _MediaState = viewSettings.Navigator.GetAttribute("MediaState", "");   
            _creativeLabelColorKey = viewSettings.Navigator.GetAttribute("DescriptionTextColor", "");   
            _viewSettings = viewSettings;
            SetInitialView();
		}

		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Lays out two rows of three 214x242 cells at y 82 and y 424, with a selection icon over
		/// each cell. Every cell's CreativeClicked and every icon's Click go to
		/// imageCell_ImageCellTouched, which ignores any sender that is not a CreativeThumb.
		/// </summary>
		private void InitializeComponent()
		{
			this.arrowPrev = new RetailPlatform.Gui.WinForm.ImageButton();
			this.arrowNext = new RetailPlatform.Gui.WinForm.ImageButton();
			this.previewBtn = new RetailPlatform.Gui.WinForm.ImageButton();
			this.errorLabel = new RetailPlatform.Gui.WinForm.TransparentLabel();
			this.previewLabel = new RetailPlatform.Gui.WinForm.TransparentLabel();
			this.imageBox1SelectionBox = new RetailPlatform.Gui.WinForm.ImageBox();
			this.imageBox2SelectionBox = new RetailPlatform.Gui.WinForm.ImageBox();
			this.imageBox3SelectionBox = new RetailPlatform.Gui.WinForm.ImageBox();
			this.imageBox4SelectionBox = new RetailPlatform.Gui.WinForm.ImageBox();
			this.imageBox5SelectionBox = new RetailPlatform.Gui.WinForm.ImageBox();
			this.imageBox6SelectionBox = new RetailPlatform.Gui.WinForm.ImageBox();
			this.imageCell6 = new Velneto.PM.Views.Products.CreativeThumb();
			this.imageCell5 = new Velneto.PM.Views.Products.CreativeThumb();
			this.imageCell4 = new Velneto.PM.Views.Products.CreativeThumb();
			this.imageCell3 = new Velneto.PM.Views.Products.CreativeThumb();
			this.imageCell2 = new Velneto.PM.Views.Products.CreativeThumb();
			this.imageCell1 = new Velneto.PM.Views.Products.CreativeThumb();
			this.borderPanel1 = new RetailPlatform.Gui.WinForm.BorderPanel();
			this.SuspendLayout();
			// 
			// arrowPrev
			// 
			this.arrowPrev.DatabaseKey = "Common.ScrollNoBarArrowPrev";
			this.arrowPrev.FontCategory = RetailPlatform.Media.TextCategory.Tiny;
			this.arrowPrev.Hilighted = false;
			this.arrowPrev.IdentifierForControl = null;
			this.arrowPrev.Location = new System.Drawing.Point(1, 687);
			this.arrowPrev.Name = "arrowPrev";
			this.arrowPrev.Size = new System.Drawing.Size(53, 76);
			this.arrowPrev.StaticContentControl = true;
			this.arrowPrev.TabIndex = 8;
			this.arrowPrev.Text = "imageButton1";
			this.arrowPrev.TextAlignLocked = false;
			this.arrowPrev.TextColorKey = null;
			this.arrowPrev.TextDatabaseKey = null;
			this.arrowPrev.TextFontCategory = RetailPlatform.Media.TextCategory.Tiny;
			this.arrowPrev.TextMargin = 0;
			this.arrowPrev.TextOpacity = ((System.Byte)(255));
			this.arrowPrev.TextTrimming = System.Drawing.StringTrimming.Word;
			this.arrowPrev.TextUseParentText = false;
			this.arrowPrev.Trimming = System.Drawing.StringTrimming.Word;
			this.arrowPrev.Click += new System.EventHandler(this.arrowPrev_Click);
			// 
			// arrowNext
			// 
			this.arrowNext.DatabaseKey = "Common.ScrollNoBarArrowNext";
			this.arrowNext.FontCategory = RetailPlatform.Media.TextCategory.Tiny;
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
			this.arrowNext.TextFontCategory = RetailPlatform.Media.TextCategory.Tiny;
			this.arrowNext.TextMargin = 0;
			this.arrowNext.TextOpacity = ((System.Byte)(255));
			this.arrowNext.TextTrimming = System.Drawing.StringTrimming.Word;
			this.arrowNext.TextUseParentText = false;
			this.arrowNext.Trimming = System.Drawing.StringTrimming.Word;
			this.arrowNext.Click += new System.EventHandler(this.arrowNext_Click);
			// 
			// previewBtn
			// 
			this.previewBtn.DatabaseKey = "FormSelectStyle.Preview";
			this.previewBtn.FontCategory = RetailPlatform.Media.TextCategory.Tiny;
			this.previewBtn.Hilighted = false;
			this.previewBtn.IdentifierForControl = null;
			this.previewBtn.Location = new System.Drawing.Point(0, 0);
			this.previewBtn.Name = "previewBtn";
			this.previewBtn.Size = new System.Drawing.Size(79, 79);
			this.previewBtn.StaticContentControl = true;
			this.previewBtn.TabIndex = 9;
			this.previewBtn.Text = "previewBtn";
			this.previewBtn.TextAlignLocked = false;
			this.previewBtn.TextColorKey = null;
			this.previewBtn.TextDatabaseKey = null;
			this.previewBtn.TextFontCategory = RetailPlatform.Media.TextCategory.Tiny;
			this.previewBtn.TextMargin = 0;
			this.previewBtn.TextOpacity = ((System.Byte)(255));
			this.previewBtn.TextTrimming = System.Drawing.StringTrimming.Word;
			this.previewBtn.TextUseParentText = false;
			this.previewBtn.Trimming = System.Drawing.StringTrimming.Word;
			this.previewBtn.Click += new System.EventHandler(this.previewBtn_Click);
			// 
			// errorLabel
			// 
			this.errorLabel.DatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
			this.errorLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.errorLabel.FontCategory = RetailPlatform.Media.TextCategory.Medium;
			this.errorLabel.ForeColor = System.Drawing.Color.White;
			this.errorLabel.IdentifierForControl = null;
			this.errorLabel.Location = new System.Drawing.Point(64, 264);
			this.errorLabel.Name = "errorLabel";
			this.errorLabel.Size = new System.Drawing.Size(536, 80);
			this.errorLabel.StaticContentControl = true;
			this.errorLabel.TabIndex = 7;
			this.errorLabel.Text = "label";
			this.errorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.errorLabel.TextAlignLocked = false;
			this.errorLabel.TextColorKey = null;
			this.errorLabel.TextDatabaseKey = "FormCreatives.NO_BORDERS_AVAILABLE";
			this.errorLabel.TextFontCategory = RetailPlatform.Media.TextCategory.Medium;
			this.errorLabel.TextMargin = 0;
			this.errorLabel.TextOpacity = ((System.Byte)(255));
			this.errorLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.errorLabel.TextUseParentText = true;
			this.errorLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// previewLabel
			// 
			this.previewLabel.DatabaseKey = "FormSelectStyle.Preview";
			this.previewLabel.Font = new System.Drawing.Font("Arial", 10F);
			this.previewLabel.FontCategory = RetailPlatform.Media.TextCategory.Small;
			this.previewLabel.ForeColor = System.Drawing.Color.White;
			this.previewLabel.IdentifierForControl = null;
			this.previewLabel.Location = new System.Drawing.Point(0, 0);
			this.previewLabel.Name = "previewLabel";
			this.previewLabel.Size = new System.Drawing.Size(190, 17);
			this.previewLabel.StaticContentControl = true;
			this.previewLabel.TabIndex = 8;
			this.previewLabel.Text = "label";
			this.previewLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.previewLabel.TextAlignLocked = false;
			this.previewLabel.TextColorKey = null;
			this.previewLabel.TextDatabaseKey = "FormSelectStyle.Preview";
			this.previewLabel.TextFontCategory = RetailPlatform.Media.TextCategory.Small;
			this.previewLabel.TextMargin = 0;
			this.previewLabel.TextOpacity = ((System.Byte)(255));
			this.previewLabel.TextTrimming = System.Drawing.StringTrimming.Word;
			this.previewLabel.TextUseParentText = true;
			this.previewLabel.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imageBox1SelectionBox
			// 
			this.imageBox1SelectionBox.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
			this.imageBox1SelectionBox.Location = new System.Drawing.Point(63, 90);
			this.imageBox1SelectionBox.Name = "imageBox1SelectionBox";
			this.imageBox1SelectionBox.Size = new System.Drawing.Size(22, 21);
			this.imageBox1SelectionBox.TabIndex = 19;
			this.imageBox1SelectionBox.Visible = false;
			this.imageBox1SelectionBox.Click += new System.EventHandler(this.imageCell_ImageCellTouched);
			// 
			// imageBox2SelectionBox
			// 
			this.imageBox2SelectionBox.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
			this.imageBox2SelectionBox.Location = new System.Drawing.Point(279, 90);
			this.imageBox2SelectionBox.Name = "imageBox2SelectionBox";
			this.imageBox2SelectionBox.Size = new System.Drawing.Size(22, 21);
			this.imageBox2SelectionBox.TabIndex = 20;
			this.imageBox2SelectionBox.Visible = false;
			this.imageBox2SelectionBox.Click += new System.EventHandler(this.imageCell_ImageCellTouched);
			// 
			// imageBox3SelectionBox
			// 
			this.imageBox3SelectionBox.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
			this.imageBox3SelectionBox.Location = new System.Drawing.Point(495, 90);
			this.imageBox3SelectionBox.Name = "imageBox3SelectionBox";
			this.imageBox3SelectionBox.Size = new System.Drawing.Size(22, 21);
			this.imageBox3SelectionBox.TabIndex = 21;
			this.imageBox3SelectionBox.Visible = false;
			this.imageBox3SelectionBox.Click += new System.EventHandler(this.imageCell_ImageCellTouched);
			// 
			// imageBox4SelectionBox
			// 
			this.imageBox4SelectionBox.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
			this.imageBox4SelectionBox.Location = new System.Drawing.Point(63, 432);
			this.imageBox4SelectionBox.Name = "imageBox4SelectionBox";
			this.imageBox4SelectionBox.Size = new System.Drawing.Size(22, 21);
			this.imageBox4SelectionBox.TabIndex = 22;
			this.imageBox4SelectionBox.Visible = false;
			this.imageBox4SelectionBox.Click += new System.EventHandler(this.imageCell_ImageCellTouched);
			// 
			// imageBox5SelectionBox
			// 
			this.imageBox5SelectionBox.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
			this.imageBox5SelectionBox.Location = new System.Drawing.Point(279, 432);
			this.imageBox5SelectionBox.Name = "imageBox5SelectionBox";
			this.imageBox5SelectionBox.Size = new System.Drawing.Size(22, 21);
			this.imageBox5SelectionBox.TabIndex = 23;
			this.imageBox5SelectionBox.Visible = false;
			this.imageBox5SelectionBox.Click += new System.EventHandler(this.imageCell_ImageCellTouched);
			// 
			// imageBox6SelectionBox
			// 
			this.imageBox6SelectionBox.DatabaseKey = "TN6ImageCell.UnSelectedIcon";
			this.imageBox6SelectionBox.Location = new System.Drawing.Point(495, 432);
			this.imageBox6SelectionBox.Name = "imageBox6SelectionBox";
			this.imageBox6SelectionBox.Size = new System.Drawing.Size(22, 21);
			this.imageBox6SelectionBox.TabIndex = 24;
			this.imageBox6SelectionBox.Visible = false;
			this.imageBox6SelectionBox.Click += new System.EventHandler(this.imageCell_ImageCellTouched);
			// 
			// imageCell6
			// 
			this.imageCell6.AdditionalInfoText = "label";
			this.imageCell6.AdditionalInfoVisible = true;
			this.imageCell6.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			this.imageCell6.CellSize = new System.Drawing.Size(214, 242);
			this.imageCell6.CreativeLabelColorKey = null;
			this.imageCell6.CreativeLabelDatabaseKey = null;
			this.imageCell6.ExtraCreativeDBKey = null;
			this.imageCell6.IdentifierForControl = "";
			this.imageCell6.LabelLocation = new System.Drawing.Point(13, 9);
			this.imageCell6.LabelSize = new System.Drawing.Size(190, 17);
			this.imageCell6.LocalizedCoordsLanguage = "";
			this.imageCell6.Location = new System.Drawing.Point(486, 424);
			this.imageCell6.Name = "imageCell6";
			this.imageCell6.Size = new System.Drawing.Size(214, 242);
			this.imageCell6.StaticContentControl = false;
			this.imageCell6.TabIndex = 18;
			this.imageCell6.ViewLocation = new System.Drawing.Point(13, 28);
			this.imageCell6.ViewSize = new System.Drawing.Size(190, 201);
			this.imageCell6.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
			// 
			// imageCell5
			// 
			this.imageCell5.AdditionalInfoText = "label";
			this.imageCell5.AdditionalInfoVisible = true;
			this.imageCell5.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			this.imageCell5.CellSize = new System.Drawing.Size(214, 242);
			this.imageCell5.CreativeLabelColorKey = null;
			this.imageCell5.CreativeLabelDatabaseKey = null;
			this.imageCell5.ExtraCreativeDBKey = null;
			this.imageCell5.IdentifierForControl = "";
			this.imageCell5.LabelLocation = new System.Drawing.Point(13, 9);
			this.imageCell5.LabelSize = new System.Drawing.Size(190, 17);
			this.imageCell5.LocalizedCoordsLanguage = "";
			this.imageCell5.Location = new System.Drawing.Point(270, 424);
			this.imageCell5.Name = "imageCell5";
			this.imageCell5.Size = new System.Drawing.Size(214, 242);
			this.imageCell5.StaticContentControl = false;
			this.imageCell5.TabIndex = 18;
			this.imageCell5.ViewLocation = new System.Drawing.Point(13, 28);
			this.imageCell5.ViewSize = new System.Drawing.Size(190, 201);
			this.imageCell5.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
			// 
			// imageCell4
			// 
			this.imageCell4.AdditionalInfoText = "label";
			this.imageCell4.AdditionalInfoVisible = true;
			this.imageCell4.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			this.imageCell4.CellSize = new System.Drawing.Size(214, 242);
			this.imageCell4.CreativeLabelColorKey = null;
			this.imageCell4.CreativeLabelDatabaseKey = null;
			this.imageCell4.ExtraCreativeDBKey = null;
			this.imageCell4.IdentifierForControl = "";
			this.imageCell4.LabelLocation = new System.Drawing.Point(13, 9);
			this.imageCell4.LabelSize = new System.Drawing.Size(190, 17);
			this.imageCell4.LocalizedCoordsLanguage = "";
			this.imageCell4.Location = new System.Drawing.Point(54, 424);
			this.imageCell4.Name = "imageCell4";
			this.imageCell4.Size = new System.Drawing.Size(214, 242);
			this.imageCell4.StaticContentControl = false;
			this.imageCell4.TabIndex = 18;
			this.imageCell4.ViewLocation = new System.Drawing.Point(13, 28);
			this.imageCell4.ViewSize = new System.Drawing.Size(190, 201);
			this.imageCell4.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
			// 
			// imageCell3
			// 
			this.imageCell3.AdditionalInfoText = "label";
			this.imageCell3.AdditionalInfoVisible = true;
			this.imageCell3.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			this.imageCell3.CellSize = new System.Drawing.Size(214, 242);
			this.imageCell3.CreativeLabelColorKey = null;
			this.imageCell3.CreativeLabelDatabaseKey = null;
			this.imageCell3.ExtraCreativeDBKey = null;
			this.imageCell3.IdentifierForControl = "";
			this.imageCell3.LabelLocation = new System.Drawing.Point(13, 9);
			this.imageCell3.LabelSize = new System.Drawing.Size(190, 17);
			this.imageCell3.LocalizedCoordsLanguage = "";
			this.imageCell3.Location = new System.Drawing.Point(486, 82);
			this.imageCell3.Name = "imageCell3";
			this.imageCell3.Size = new System.Drawing.Size(214, 242);
			this.imageCell3.StaticContentControl = false;
			this.imageCell3.TabIndex = 18;
			this.imageCell3.ViewLocation = new System.Drawing.Point(13, 28);
			this.imageCell3.ViewSize = new System.Drawing.Size(190, 201);
			this.imageCell3.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
			// 
			// imageCell2
			// 
			this.imageCell2.AdditionalInfoText = "label";
			this.imageCell2.AdditionalInfoVisible = true;
			this.imageCell2.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			this.imageCell2.CellSize = new System.Drawing.Size(214, 242);
			this.imageCell2.CreativeLabelColorKey = null;
			this.imageCell2.CreativeLabelDatabaseKey = null;
			this.imageCell2.ExtraCreativeDBKey = null;
			this.imageCell2.IdentifierForControl = "";
			this.imageCell2.LabelLocation = new System.Drawing.Point(13, 9);
			this.imageCell2.LabelSize = new System.Drawing.Size(190, 17);
			this.imageCell2.LocalizedCoordsLanguage = "";
			this.imageCell2.Location = new System.Drawing.Point(270, 82);
			this.imageCell2.Name = "imageCell2";
			this.imageCell2.Size = new System.Drawing.Size(214, 242);
			this.imageCell2.StaticContentControl = false;
			this.imageCell2.TabIndex = 18;
			this.imageCell2.ViewLocation = new System.Drawing.Point(13, 28);
			this.imageCell2.ViewSize = new System.Drawing.Size(190, 201);
			this.imageCell2.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);
			// 
			// imageCell1
			// 
			this.imageCell1.AdditionalInfoText = "label";
			this.imageCell1.AdditionalInfoVisible = true;
			this.imageCell1.BackgroundDBKey = "FormCreatives.ThumbPlatform";
			this.imageCell1.CellSize = new System.Drawing.Size(214, 242);
			this.imageCell1.CreativeLabelColorKey = null;
			this.imageCell1.CreativeLabelDatabaseKey = null;
			this.imageCell1.ExtraCreativeDBKey = null;
			this.imageCell1.IdentifierForControl = "";
			this.imageCell1.LabelLocation = new System.Drawing.Point(13, 9);
			this.imageCell1.LabelSize = new System.Drawing.Size(190, 17);
			this.imageCell1.LocalizedCoordsLanguage = "";
			this.imageCell1.Location = new System.Drawing.Point(54, 82);
			this.imageCell1.Name = "imageCell1";
			this.imageCell1.Size = new System.Drawing.Size(214, 242);
			this.imageCell1.StaticContentControl = false;
			this.imageCell1.TabIndex = 18;
			this.imageCell1.ViewLocation = new System.Drawing.Point(13, 28);
			this.imageCell1.ViewSize = new System.Drawing.Size(190, 201);
            this.imageCell1.CreativeClicked += new System.EventHandler(this.imageCell_ImageCellTouched);            
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "Setup.OneButtonPlatform2";
            this.borderPanel1.ForeColor = System.Drawing.Color.White;
            this.borderPanel1.Location = new System.Drawing.Point(704, 241);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(320, 310);
            this.borderPanel1.TabIndex = 106;
            // 
            // FormSelectStyle
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.imageBox6SelectionBox);
            this.Controls.Add(this.imageBox5SelectionBox);
            this.Controls.Add(this.imageBox4SelectionBox);
            this.Controls.Add(this.imageBox3SelectionBox);
            this.Controls.Add(this.imageBox2SelectionBox);
            this.Controls.Add(this.imageBox1SelectionBox);
            this.Controls.Add(this.previewLabel);
            this.Controls.Add(this.errorLabel);
            this.Controls.Add(this.previewBtn);
            this.Controls.Add(this.imageCell6);
            this.Controls.Add(this.imageCell5);
            this.Controls.Add(this.imageCell4);
            this.Controls.Add(this.imageCell3);
            this.Controls.Add(this.imageCell2);
            this.Controls.Add(this.imageCell1);
            this.Controls.Add(this.arrowNext);
            this.Controls.Add(this.arrowPrev);
            this.MessageTextKey = "FormSelectStyle.Message";
            this.Name = "FormSelectStyle";
            this.ShowInTaskbar = false;
            this.Text = "FormSelectStyle";
            this.Controls.SetChildIndex(this.arrowPrev, 0);
            this.Controls.SetChildIndex(this.arrowNext, 0);
            this.Controls.SetChildIndex(this.imageCell1, 0);
            this.Controls.SetChildIndex(this.imageCell2, 0);
            this.Controls.SetChildIndex(this.imageCell3, 0);
            this.Controls.SetChildIndex(this.imageCell4, 0);
            this.Controls.SetChildIndex(this.imageCell5, 0);
            this.Controls.SetChildIndex(this.imageCell6, 0);
            this.Controls.SetChildIndex(this.previewBtn, 0);
            this.Controls.SetChildIndex(this.errorLabel, 0);
            this.Controls.SetChildIndex(this.previewLabel, 0);
            this.Controls.SetChildIndex(this.imageBox1SelectionBox, 0);
            this.Controls.SetChildIndex(this.imageBox2SelectionBox, 0);
            this.Controls.SetChildIndex(this.imageBox3SelectionBox, 0);
            this.Controls.SetChildIndex(this.imageBox4SelectionBox, 0);
            this.Controls.SetChildIndex(this.imageBox5SelectionBox, 0);
            this.Controls.SetChildIndex(this.imageBox6SelectionBox, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.ResumeLayout(false);

		}

        #region IKioskView
        /// <summary>
        /// Runs each time the view is shown and re-reads its navigator attributes, so one form
        /// instance can serve differently configured steps.
        /// </summary>
        public void KioskViewActivated()
        {
            _formActive = true;
            MessageTextKey = _viewSettings.Navigator.GetAttribute("MessageTextKey", "");
            previewLabel.TextDatabaseKey = _viewSettings.Navigator.GetAttribute("SelectedButtonTextKey", "");
            MyController.ImageHoleCount = _viewSettings.Navigator.GetAttribute("ImageHoleCount", "");
            MyController.AdditionalSetInfo = _viewSettings.Navigator.GetAttribute("AdditionalSetInformation", "");
            MyController.RetainSelection = _viewSettings.Navigator.GetAttribute("RetainSelection", "");
            // With no selection on this page there is no cell to anchor the preview button and
            // label to.
            if (_relCell == -1)
            {
                this.previewBtn.Visible = false;
                this.previewLabel.Visible = false;
            }            
            MyController.MediaState = _MediaState;
            MyController.HaveSets();
            // In duplex mode each cell shows two thumbnails, so the controller is asked for 12 per
            // page instead of 6.
            int dup = 1;
            if (MyController.HaveDuplex)
            {
                dup = 2;
            }
            MyController.ThumbsPerPage(ImageCellCount*dup);
            MyController.EnteringForm();
            PlayAudio();
            // Removing the handler before adding it keeps repeated activations from subscribing
            // twice.
            MyController.ThumbnailReady -= new FSSThumbNailReadyHandler(MyController_ThumbnailReady);
            MyController.ThumbnailReady += new FSSThumbNailReadyHandler(MyController_ThumbnailReady);

            // force showing the begining page            
            int page = (_page == -1)? 0: _page;
            // Returns to the page last shown, or page 0 after SetInitialView. ForceShowPage
            // redraws it even when _page already holds that number.
            ForceShowPage(page);
          

        }
        #endregion

        #region IKioskActionSettings
        public bool ActionVisible
        {
            get
            {
                return true;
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

		/// <summary>
		/// Completes an asynchronous EventHandler call whose delegate was passed as the AsyncState.
		/// </summary>
		private void RenderSubmitsFinished(IAsyncResult result)
		{
			((EventHandler)result.AsyncState).EndInvoke(result);
		}
		private void imageCell_ImageCellTouched(object sender, System.EventArgs e)
		{
            CreativeThumb senderCell = (sender as CreativeThumb);
            // Tapping the cell that is already selected changes nothing.
            if (senderCell == null || this._cell == senderCell.CellIndex)
            {
                return;
            }
            // Clears the controller's set selection before the selection moves to another
            // creative.
            MyController.CreativeSetSelectionList = null;
            UpdateSelectedImage(senderCell.CellIndex);
		}

        /// <summary>
        /// First restores the previously highlighted cell to its regular 214x242 look. The
        /// background key takes the 1-based position, so _relCell 2 gives
        /// "TN6ImageCell.RegularBackground3".
        /// </summary>
        private void UpdateSelectedImage(int newCell)
        {
            // unhighlight existing cell
            if (_relCell >= 0 && _relCell < ImageCellCount)
            {
                string backgroundNameBase = "TN6ImageCell.RegularBackground";
                int index = _relCell + 1;
                string backgroundName = backgroundNameBase + index.ToString();
                this._imageCells[_relCell].BackgroundDBKey = backgroundName;
                this._imageCells[_relCell].CellSize = new Size(214,242);
                    this._imageCellSelections[_relCell].DatabaseKey = "TN6ImageCell.UnselectedIcon";
                
            }

            // highlight new cell
            _relCell = newCell - ((_page) * ImageCellCount);  // we need to make sure the new cell is on this page...
            // newCell is absolute. For example, on page 1 newCell 8 gives _relCell 2. ShowPage
            // passes _cell, and when _cell is -1 the result is negative, so the preview controls
            // are hidden.
            _cell = newCell;          

            if (_relCell < 0 || _relCell >= ImageCellCount)  // Image is not on this page.
            {
                this.previewBtn.Visible = false;
                this.previewLabel.Visible = false;
            }
            else
            {
                // Grows the cell to 214x342 and places the preview button at (x+70, y+235) and its
                // label at (x+13, y+316) inside the extra height.
                this._imageCells[_relCell].CellSize = new Size(214, 342);
                this.previewBtn.Location = new Point(this._imageCells[_relCell].Location.X + 70, this._imageCells[_relCell].Location.Y + 235);
                this.previewBtn.Visible = true;
                this.previewLabel.Location = new Point(this._imageCells[_relCell].Location.X + 13, this._imageCells[_relCell].Location.Y + 316);
                this.previewLabel.Visible = true;
                string backgroundNameBase = "TN6ImageCell.ExpandedBackground";
                int index = _relCell + 1;
                string backgroundName = backgroundNameBase + index.ToString();
                this._imageCells[_relCell].BackgroundDBKey = backgroundName;
                this._imageCellSelections[_relCell].DatabaseKey = "TN6ImageCell.SelectedIcon";
            }

        }

        /// <summary>
        /// Clears page and selection and restores every cell's regular background, size, unselected
        /// icon and label colour. It is called from the constructor and HandlePrevious, so the next
        /// activation starts on page 0 with nothing selected.
        /// </summary>
        private void SetInitialView()
        {
            _relCell = -1;
            _cell = -1;
            _savedCell = -1;
            _page = -1;
            _initialImage = 0;
            _CreativeCount = 0;
            for (int i = 1; i <= _imageCells.Length; i++)
            {
                       
                string backgroundNameBase = "TN6ImageCell.RegularBackground";
                string backgroundName = backgroundNameBase + i.ToString();
                this._imageCells[i - 1].BackgroundDBKey = backgroundName;
                this._imageCells[i - 1].CellSize = new Size(214,242);
                    this._imageCellSelections[i - 1].DatabaseKey = "TN6ImageCell.UnselectedIcon";
                    this._imageCells[i - 1].CreativeLabelColorKey = this._creativeLabelColorKey;
                
            }
        }

        /// <summary>
        /// Ceiling division minus one, queried from the controller on every read. For example, 13
        /// creatives gives pg 2, which rises to 3 and returns 2; 12 returns 1; 0 returns -1.
        /// </summary>
        private int LastPage
        {
            get
            {
                int numberOfItems = MyController.NumberOfCreatives(-1);
                int pg = numberOfItems / ImageCellCount;
                if (numberOfItems > (pg * ImageCellCount))
                {
                    pg++;
                }
                return pg - 1;
            }
        }
		
		private void ForceShowPage(int page)
		{
            this._page = -1;
            _CreativeCount = MyController.NumberOfCreatives(-1);

            // Arrows appear once there are at least six creatives. With exactly six, LastPage is
            // 0, so ShowPage leaves them visible but disabled.
            if (_CreativeCount >= ImageCellCount)
			{
				m_PageWrappingEnabled = true;
			}
			else
			{
				m_PageWrappingEnabled = false;
			}

			arrowPrev.Visible = m_PageWrappingEnabled ;
			arrowNext.Visible = m_PageWrappingEnabled ;

			ShowPage(page);

		}
		private void ShowPage(int page)
		{		
            if (this._page == page)
            {
                return;
            }
			this._page = page;
            _initialImage = _page * ImageCellCount;

            // Both arrows are enabled only when there is more than one page.
            bool enabled = (LastPage > 0);
			this.arrowPrev.Enabled = enabled;
			this.arrowNext.Enabled = enabled;

            int count = MyController.NumberOfCreatives(-1);
            if ( count == 0 )
            {
                this.errorLabel.Visible = true;
            }
            else
            {
                this.errorLabel.Visible = false;
            }

			for (int ixImageCell = 0; ixImageCell < ImageCellCount; ixImageCell++)
				{
                    CreativeThumb imageCell = _imageCells[ixImageCell];
                    imageCell.PleaseWaitVisible = false;
					// Absolute index of this cell. For example, on page 2 cell 4 maps to 16. The
					// controller calls below use it.
					imageCell.CellIndex = (_page * ImageCellCount) + ixImageCell;

					// Hide the selection box first.
					this._imageCellSelections[ixImageCell].Visible = false;

                    // Cells past the last creative stay hidden, and so do their selection icons.
                    imageCell.Visible = imageCell.CellIndex < count; 

					if (imageCell.Visible)
					{
						// Reset the stuff synchronously.
						imageCell.PictureVisible = false;

						imageCell.CreativeLabelText = _mm.GetTextString(MyController.GetCreativeID(imageCell.CellIndex, 0));
                        // Built as "creativeId,label,productId" from the controller's answers for
                        // this absolute index.
                        imageCell.IdentifierForControl = MyController.GetCreativeID(imageCell.CellIndex, 0) + "," + imageCell.CreativeLabelText + "," + MyController.GetProductID(imageCell.CellIndex, 0);
                        // The count line appears only when the AdditionalSetInformation attribute
                        // set a non-empty value.
                        if (MyController.AdditionalSetInfo == null || MyController.AdditionalSetInfo.Length == 0)
						{
							imageCell.AdditionalInfoVisible = false;
						}
						else
						{
							int selCnt = MyController.NumberOfSelectedCreatives(imageCell.CellIndex);
							if (selCnt == 1)
							{
								imageCell.AdditionalInfoText = _mm.GetTextString(OneStyleMessage);
							}
							else
							{
                                // Any count other than one, including zero, uses the substituted
                                // message. For example, 3 gives MultipleStyleMessage with "3".
                                imageCell.AdditionalInfoText = _mm.GetTextStringSubst(MultipleStyleMessage, new string[1] { selCnt.ToString() });
							}
							imageCell.AdditionalInfoVisible = true;
						}

                        					
						// Show the ImageBox highlighter...
						this._imageCellSelections[ixImageCell].Visible = true;

                    }

                    imageCell.Update();
				}
			MyController.PageChanged(page);
			// Re-applies the highlight if the selected creative lies on the new page; otherwise
			// the preview controls are hidden.
			UpdateSelectedImage(_cell);
			this.Update();
		}

		private void arrowPrev_Click(object sender, System.EventArgs e)
		{       
			int nextPage;
            // Wraps from the first page to the last.
            if (_page == 0)
			{
				nextPage = LastPage;
			}
			else
			{
                nextPage = _page - 1;				
            }
			ShowPage(nextPage);
        }

		private void arrowNext_Click(object sender, System.EventArgs e)
		{       
			int nextPage;
            // Wraps from the last page back to page 0.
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

		/// <summary>
		/// The preview button is only visible when the selection lies on this page, so the sum
		/// equals _cell.
		/// </summary>
		private void previewBtn_Click(object sender, System.EventArgs e)
		{
            _formActive = false;
            Unhook();		    
			MyController.GoPreview(_relCell+(_page * ImageCellCount));
		}

		private void MyController_ThumbnailReady(int index, Image img)
		{
            // Callbacks that arrive after the form has been left are dropped.
            if (!_formActive)
            {
                return;
            }
			
			if (this.InvokeRequired)
			{
				// Re-enters this same method on the UI thread, because the controls may only be
				// touched there.
				this.BeginInvoke(new FSSThumbNailReadyHandler(MyController_ThumbnailReady), new object[]{index,img});
				return;
			}
			int indexOnPage = index-((_page) * ImageCellCount);
            if (MyController.HaveDuplex)
            {
                // Duplex sends two thumbnails per cell. For example, on page 1 index 15 gives 7 -
                // 6 = 1, the second cell, and because 15 is odd it fills the bottom half.
                indexOnPage = index / 2 - ((_page) * ImageCellCount);
            }		    
			if (indexOnPage < 0 || indexOnPage >= ImageCellCount) // not on this page...
			{
				return;
			}
			CreativeThumb iCell = _imageCells[indexOnPage];
            if (MyController.HaveDuplex)
            {
                const int BORDERHEIGHT = 4;
                Rectangle r = new Rectangle(iCell.ViewLocation, iCell.ViewSize);
                if (this._renderPad == null)
                {
                    this._renderPad = new Bitmap(iCell.ViewSize.Width, iCell.ViewSize.Height);
                }
                Rectangle dr = new Rectangle(new Point(0, 0), iCell.ViewSize);
                using (Graphics g = Graphics.FromImage(this._renderPad))
                {
                    // The even (top-half) callback first copies the cell's background behind the
                    // view area into the pad, so the gap between the halves shows the background.
                    if (index % 2 == 0)
                    {
                        g.DrawImage(iCell.creativeBackgroundImage, dr, r, GraphicsUnit.Pixel);
                    }

                    // With a view height of 201, each half is (201-4)/2 = 98 pixels, and the
                    // bottom half starts at y 102.
                    int halfImageHeight = (iCell.ViewSize.Height - BORDERHEIGHT) / 2;
                    dr.Height = halfImageHeight; // only half the image
                    if (index % 2 == 1)
                    {
                        dr.Y += (halfImageHeight + BORDERHEIGHT); // bottom half of image
                    }                   
                    if (img != null)
                    {              
                        // Fits the image inside its half and centres it on the spare axis. For
                        // example, 400x300 into 190x98: 0.75*190 = 142.5 > 98, so width becomes
                        // 130 and x moves right by 30.
                        if (((double)img.Height / (double)img.Width) * dr.Width > dr.Height)
                        {
                            int newWidth = (int)(((double)img.Width / (double)img.Height) * dr.Height);
                            dr.X += (dr.Width - newWidth) / 2;
                            dr.Width = newWidth;
                        }
                        else
                        {
                            int newHeight = (int)(((double)img.Height / (double)img.Width) * dr.Width);
                            dr.Y += (dr.Height - newHeight) / 2;
                            dr.Height = newHeight;                
                        }
                        g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;	//overwrite background when images overlap
                        g.DrawImage(img, dr);
                    }
                    else
                    {
                        // A null image is drawn as a white box with a red cross.
                        using (Brush brush = new SolidBrush(Color.FromArgb(255, 255, 255)))
                        {
                            g.FillRectangle(brush, dr);
                        }
                        using (Pen pen = new Pen(Color.Red, 1))
                        {
                            g.DrawLine(pen, dr.Left, dr.Top, dr.Right, dr.Bottom);
                            g.DrawLine(pen, dr.Left, dr.Bottom, dr.Right, dr.Top);
                        }
                    }
                    // Only after the bottom half is drawn is the pad handed to the cell and
                    // cleared, so the next pair starts on a new bitmap.
                    if (index % 2 == 1)
                    {
                        iCell.Picture = this._renderPad;
                        iCell.PictureVisible = true;
                        iCell.PleaseWaitVisible = false;
                        this._renderPad.Dispose();
                        this._renderPad = null;
                    }
                }
            }
            else
            {
                // Without duplex, one thumbnail fills the cell directly.
                iCell.Picture = img;
                iCell.PictureVisible = true;
                iCell.PleaseWaitVisible = false;
            }
		}
        
        public override void HandleAction()
        {
            if (MyController != null)
            {
                // Confirming with nothing selected shows an alert that closes itself after 120
                // seconds and keeps the user on this screen.
                if (_cell < 0)  // no image has been selected...
                {
                    KioskMessageBox messageBox = new KioskMessageBox();
                    messageBox.TextColor = System.Drawing.Color.White;
                    messageBox.LabelDatabaseKeys = "Common.OK";
                    messageBox.ButtonDatabaseKeys = "Dialog.Button.Continue";
                    messageBox.MessageDatabaseKey = this._viewSettings.Navigator.GetAttribute("ErrorDialogTextKey", "");
                    messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                    messageBox.AutoDismissSeconds = 120;
                    messageBox.AutoDismissButtonIndex = -1;
                    messageBox.ShowDialog();
                    return;
                }

                _formActive = false;
                this.Unhook();
                // _relCell is recomputed for the current page on every ShowPage, so this equals
                // _cell.
                int actualCellNumber = _relCell + (_page * ImageCellCount);
                bool newSelection = false;
                // The first confirmation reports no change. Later ones report a change only when
                // the index differs from the one last confirmed.
                if (_savedCell != -1)
                {
                    newSelection = (actualCellNumber != _savedCell);
                }
                _savedCell = actualCellNumber;
                MyController.HandleAction(actualCellNumber, newSelection);
            }
        }
        /// <summary>
        /// Stops the controller's thumbnail caching and detaches the callback. Removing a handler
        /// that is not attached has no effect, so each exit path can call this.
        /// </summary>
        private void Unhook()
        {
            MyController.StopCaching();
            MyController.ThumbnailReady -= new FSSThumbNailReadyHandler(MyController_ThumbnailReady);
        }
        /// <summary>
        /// Unlike start-over and timeout, going back also clears the selection and page through
        /// SetInitialView.
        /// </summary>
        public override void HandlePrevious()
        {
            this._formActive = false;
            this.Unhook();
            this.SetInitialView();
            base.HandlePrevious();            
        }

        public override bool HandleStartOver()
        {
            _formActive = false;
            this.Unhook();
            return base.HandleStartOver();
        }

        public override void TimeoutDialogTimedOut()
        {
            _formActive = false;
            this.Unhook();
            base.TimeoutDialogTimedOut();
        }
        public override void TimeoutDialogStartOver()
        {
            _formActive = false;
            this.Unhook();
            base.TimeoutDialogStartOver();
        }

        /// <summary>
        /// Answers with fixed values: one creative, one selected, no duplex and no additional info.
        /// MyController uses it when no Controller is set in debug mode, so the form can lay out
        /// pages without one.
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
			public DummyController(Navigator navigator) : base (navigator){}
			#region IController Members

            public void EnteringForm()
            {
            }

            public string ImageHoleCount
            {
                get
                {
                    return "1";
                }
                set
                {
                }
            }
            public ViewChange ShouldShowForm()
            {
                return ViewChange.NoChange;
            }


            public string GetCreativeID(int whichList, int index)
            {
                return "BorderA";
            }

            public void PageChanged(int newPageNumber)
            {
            }

            public void UpdateQuantity(int qty)
            {
            }

            public int NumberOfCreatives(int whichList)
            {
                return 1 ;
            }
            public int NumberOfSelectedCreatives(int whichList)
            {
                return 1;
            }


            public int MaximumPrintCount
            {
                get
                {
                    return -1;
                }
            }

            public int PrintsOrdered
            {
                get
                {
                    return 1;
                }
            }

            public string MediaState
            {
                set
                {
                }
            }

            public string FormattedOrderTotal
            {
                get
                {
                    return "";
                }
            }

            public void HandleAction(int index, bool changed)
            {
            }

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
			public event FSSThumbNailReadyHandler ThumbnailReady;

            public string AdditionalSetInfo
            {
                get
                {
                    return null;
                }
                set
                {
                }
            }

            public System.Collections.ArrayList CreativeSetSelectionList
            {
                get
                {
                    return null;
                }
                set{}
            }

            public string RetainSelection
            {
                get
                {
                    return null;
                }
                set
                {
                }
            }

            public void StopCaching()
            {
                
            }
            public bool HaveDuplex
            {
                get
                {
                    return false;
                }
            }

            public string GetProductID(int whichList, int index)
            {
                return "4L1234" + "test";
            }
           
			#endregion
		}

        #region IControl
        /// <summary>
        /// Everything the form asks of its controller. The form passes an absolute cell index as
        /// the first argument and 0 as the second to the two-argument lookups.
        /// </summary>
        public interface IController
        {
			void EnteringForm();

            string ImageHoleCount
            {
                get;
                set;
            }

            string GetCreativeID(int whichList, int index);
            void PageChanged(int page);
            void UpdateQuantity(int qty);
            string MediaState
            {
                set;
            }
            string FormattedOrderTotal
            {
                get;
            }

            int MaximumPrintCount
            {
                get;
            }

            int PrintsOrdered
            {
                get;
            }
			/// <summary>
			/// Delivers a thumbnail by its absolute index, two indexes per cell in duplex mode, and
			/// possibly from another thread.
			/// </summary>
			event FSSThumbNailReadyHandler ThumbnailReady;
            void HandleAction(int index, bool changed);
            void GoPreview(int index);
            void HaveSets();
            void ReviewMode();
			void ThumbsPerPage(int num);
			int ThumbnailSize {get; set;}

            /// <summary>
            /// The form passes -1 to NumberOfCreatives for the total, and a cell's absolute index
            /// to NumberOfSelectedCreatives.
            /// </summary>
            int NumberOfCreatives(int whichList);
            int NumberOfSelectedCreatives(int whichList);
            string AdditionalSetInfo { get; set; }
            ArrayList CreativeSetSelectionList { get; set; }
            string RetainSelection { get; set; }
            void StopCaching();
            bool HaveDuplex { get; }
            string GetProductID(int whichList, int index);
			
        }
        #endregion

	}

}
