/*
 * Lets the user position three guidelines (crown, chin and a vertical center line) over a rendered
 * preview of a passport photo, and derives a crop rectangle from them using the country's
 * head-size rules. Assigning Product calls LoadView, which loads the country, the adult or child
 * rule percentages, the preview image, the guideline and button positions, and the cropped output
 * preview, in that order. While a drag button moves, its LocationChanged handler turns the button
 * position into a guideline fraction, and CalcRoi recomputes the _roi* fields or flags a bad crop.
 * Repositioned pushes those fields back into the viewer. MouseUp writes the result to the product
 * image and raises RoiChanged. The _InitDone and _settingRoi flags stop programmatic button moves
 * from re-entering that recalculation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using Velneto.RetailPlatform.Logging;
using Velneto.DPS.AppObjects;

namespace Velneto.DPS.Preview2
{
	public class PassportEditControl : Velneto.RetailPlatform.Gui.WinForm.KioskUserControlBase, Velneto.RetailPlatform.Gui.WinForm.ITopLevelKioskWindow
	{
        /// <summary>
        /// Designer container; Dispose releases it when it is not null.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Stays false while LoadView places the buttons, so the LocationChanged handlers ignore
        /// those moves and do not recalculate the crop.
        /// </summary>
        private bool _InitDone;
		private Velneto.RetailPlatform.Logging.LoggingHelper _log;
		private PreviewProductImage _product;
		/// <summary>
		/// Set when rendering either preview throws.
		/// </summary>
		private bool _bBadImage;
		/// <summary>
		/// True only inside SetRoi, so LocationChanged handlers fired by its own button moves skip
		/// CalcRoi.
		/// </summary>
		private bool _settingRoi;
		/// <summary>
		/// Working crop as fractions (0 to 1) of the guideline viewer's image, written by CalcRoi
		/// and pushed to the viewer by SetRoi.
		/// </summary>
		private float _roiTop;
		private float _roiLeft;
		private float _roiWidth;
		private float _roiHeight;
		/// <summary>
		/// Last in-bounds crop; CalcRoi falls back to these when new guidelines would push the crop
		/// outside the image.
		/// </summary>
		private float _roiTopOrig;
		private float _roiLeftOrig;
		private float _roiWidthOrig;
		private float _roiHeightOrig;
		/// <summary>
		/// True when the last CalcRoi went out of bounds. It shows the warning and stops
		/// ReloadOutputProductHoleImage from writing the crop to the product.
		/// </summary>
		private bool _showBadCropWarning;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel backgroundPanel;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel warningLabel;
		private Velneto.RetailPlatform.Gui.WinForm.ImageBox warningGlyph;
		private Velneto.RetailPlatform.Gui.WinForm.DragButton chinDragBtn;
		private Velneto.RetailPlatform.Gui.WinForm.DragButton crownDragBtn;
		private Velneto.RetailPlatform.Gui.WinForm.DragButton centerDragBtn;
		private Velneto.RetailPlatform.Gui.WinForm.GuidelineImageViewer guidelineViewer;
		private Velneto.RetailPlatform.Gui.WinForm.ImaViewer renderedHoleImaViewer;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel previewLbl;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel headSelectionLbl;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel PassportFormatAdultLbl;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel PassportFormatChildLbl;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel PassportFormatLbl;
		private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton PassportFormatAdultBtn;
		private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton PassportFormatChildBtn;
		private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel countryNameLbl;
		/// <summary>
		/// Filled from the product by LoadCountryName and used to look up head-size rules and
		/// format visibility.
		/// </summary>
		private string _countryName = "";
		private bool _rulesAdultChecked = true;
		/// <summary>
		/// Fraction of the crop height taken by the head (crown to chin), from the country rules;
		/// 0.70 until LoadHeadRules succeeds.
		/// </summary>
		private double _rulesConfigHeadPercent = 0.70;
		/// <summary>
		/// Fraction of the crop height above the crown line.
		/// </summary>
		private double _rulesConfigCrownPercent = 0.20;
		/// <summary>
		/// Clamped copy of the viewer's crop, exposed through RegionOfInterest and filled by
		/// UpdateROI.
		/// </summary>
		private Velneto.RetailPlatform.Imaging.Common.Roi _roi = new Velneto.RetailPlatform.Imaging.Common.Roi(0,0,1,1);
		/// <summary>
		/// Guideline being dragged ("crown", "chin", "center") or "none"; mirrored into
		/// guidelineViewer.ActiveGuideline.
		/// </summary>
		private string _composeMode = "chin";
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel guidelineViewer_BorderPanel;
		private Velneto.RetailPlatform.Gui.WinForm.BorderPanel renderedHoleImaViewer_BorderPanel;
		/// <summary>
		/// Guideline positions as fractions of the viewer height (crown, chin) or width (center),
		/// set by AdjustGuidelineViewer.
		/// </summary>
		private float _crownPercent = 0.30f;
		private float _chinPercent = 0.70f;
		private float _centerPercent = 0.50f;

		/// <summary>
		/// Builds the child controls before creating the logger; the control shows nothing useful
		/// until Product is assigned.
		/// </summary>
		public PassportEditControl()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			// init
			_log = new LoggingHelper("PassportEditControl");
		} // constructor

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit dispose, not when called from a
			// finalizer.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		} // Dispose
        
		#region src_PreviewProductImage

		/// <summary>
		/// Access the source object for this Preview User Control.
		/// </summary>
		[System.ComponentModel.Description("The Preview Product Image")]
		public PreviewProductImage Product
		{
			// Returns the product last assigned, or null if none has been.
			get
			{
				return _product;
			}
			set
			{
				// A null assignment is ignored, so the previous product and its view remain.
				if (value == null)
					return;

				// The field is set before the view is reloaded, because every Load* method reads
				// _product.
				_product = value;
                
                // save current
                SaveView();

                // load new
                LoadView();
			}
		} // Product
        #endregion
        
		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PassportEditControl));
            this.backgroundPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.warningLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.warningGlyph = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.chinDragBtn = new Velneto.RetailPlatform.Gui.WinForm.DragButton();
            this.crownDragBtn = new Velneto.RetailPlatform.Gui.WinForm.DragButton();
            this.centerDragBtn = new Velneto.RetailPlatform.Gui.WinForm.DragButton();
            this.guidelineViewer = new Velneto.RetailPlatform.Gui.WinForm.GuidelineImageViewer();
            this.renderedHoleImaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.previewLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.headSelectionLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.PassportFormatAdultLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.PassportFormatChildLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.PassportFormatLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.PassportFormatAdultBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.PassportFormatChildBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.countryNameLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.guidelineViewer_BorderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.renderedHoleImaViewer_BorderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();
            // 
            // backgroundPanel
            // 
            this.backgroundPanel.BackColor = System.Drawing.SystemColors.Control;
            this.backgroundPanel.DatabaseKey = "PrinterSetup.PrinterList.Item.Unselected";
            this.backgroundPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundPanel.Location = new System.Drawing.Point(0, 0);
            this.backgroundPanel.Name = "backgroundPanel";
            this.backgroundPanel.Size = new System.Drawing.Size(647, 455);
            this.backgroundPanel.TabIndex = 18;
            // 
            // warningLabel
            // 
            this.warningLabel.DatabaseKey = "IDPhotoPreview.Warning.BadGuides";
            this.warningLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.warningLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.warningLabel.ForeColor = System.Drawing.Color.White;
            this.warningLabel.IdentifierForControl = null;
            this.warningLabel.Location = new System.Drawing.Point(43, 416);
            this.warningLabel.Name = "warningLabel";
            this.warningLabel.Size = new System.Drawing.Size(310, 36);
            this.warningLabel.StaticContentControl = true;
            this.warningLabel.TabIndex = 58;
            this.warningLabel.Text = "label";
            this.warningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.warningLabel.TextAlignLocked = false;
            this.warningLabel.TextColorKey = null;
            this.warningLabel.TextDatabaseKey = "IDPhotoPreview.Warning.BadGuides";
            this.warningLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.warningLabel.TextMargin = 0;
            this.warningLabel.TextOpacity = ((byte)(255));
            this.warningLabel.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.warningLabel.TextUseParentText = true;
            this.warningLabel.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // warningGlyph
            // 
            this.warningGlyph.DatabaseKey = "FormManageAlarms.FatalAlarmIcon";
            this.warningGlyph.Location = new System.Drawing.Point(1, 417);
            this.warningGlyph.Name = "warningGlyph";
            this.warningGlyph.Size = new System.Drawing.Size(41, 33);
            this.warningGlyph.TabIndex = 57;
            // 
            // chinDragBtn
            // 
            this.chinDragBtn.DatabaseKey = "IDPhoto.HeadSelection.ChinButton";
            this.chinDragBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.chinDragBtn.Hilighted = false;
            this.chinDragBtn.IdentifierForControl = null;
            this.chinDragBtn.Location = new System.Drawing.Point(354, 256);
            this.chinDragBtn.MaxX = 2000;
            this.chinDragBtn.MaxY = 2000;
            this.chinDragBtn.MinX = -2000;
            this.chinDragBtn.MinY = -2000;
            this.chinDragBtn.Name = "chinDragBtn";
            this.chinDragBtn.Size = new System.Drawing.Size(53, 50);
            this.chinDragBtn.StaticContentControl = true;
            this.chinDragBtn.TabIndex = 55;
            this.chinDragBtn.Tag = "chin";
            this.chinDragBtn.Text = "Chin";
            this.chinDragBtn.TextAlignLocked = false;
            this.chinDragBtn.TextColorKey = null;
            this.chinDragBtn.TextDatabaseKey = null;
            this.chinDragBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.chinDragBtn.TextMargin = 0;
            this.chinDragBtn.TextOpacity = ((byte)(255));
            this.chinDragBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.chinDragBtn.TextUseParentText = false;
            this.chinDragBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.chinDragBtn.XLocked = false;
            this.chinDragBtn.YLocked = false;
            this.chinDragBtn.LocationChanged += new System.EventHandler(this.chinToggle_LocationChanged);
            this.chinDragBtn.Repositioned += new System.EventHandler(this.chinToggle_Repositioned);
            this.chinDragBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chinToggle_MouseDown);
            this.chinDragBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chinToggle_MouseUp);
            // 
            // crownDragBtn
            // 
            this.crownDragBtn.DatabaseKey = "IDPhoto.HeadSelection.CrownButton";
            this.crownDragBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.crownDragBtn.Hilighted = false;
            this.crownDragBtn.IdentifierForControl = null;
            this.crownDragBtn.Location = new System.Drawing.Point(354, 145);
            this.crownDragBtn.MaxX = 2000;
            this.crownDragBtn.MaxY = 2000;
            this.crownDragBtn.MinX = -2000;
            this.crownDragBtn.MinY = -2000;
            this.crownDragBtn.Name = "crownDragBtn";
            this.crownDragBtn.Size = new System.Drawing.Size(53, 50);
            this.crownDragBtn.StaticContentControl = true;
            this.crownDragBtn.TabIndex = 56;
            this.crownDragBtn.Tag = "crown";
            this.crownDragBtn.Text = "Top of Head";
            this.crownDragBtn.TextAlignLocked = false;
            this.crownDragBtn.TextColorKey = null;
            this.crownDragBtn.TextDatabaseKey = null;
            this.crownDragBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.crownDragBtn.TextMargin = 0;
            this.crownDragBtn.TextOpacity = ((byte)(255));
            this.crownDragBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.crownDragBtn.TextUseParentText = false;
            this.crownDragBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.crownDragBtn.XLocked = false;
            this.crownDragBtn.YLocked = false;
            this.crownDragBtn.LocationChanged += new System.EventHandler(this.crownToggle_LocationChanged);
            this.crownDragBtn.Repositioned += new System.EventHandler(this.crownToggle_Repositioned);
            this.crownDragBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.crownToggle_MouseDown);
            this.crownDragBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.crownToggle_MouseUp);
            // 
            // centerDragBtn
            // 
            this.centerDragBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.centerDragBtn.DatabaseKey = "IDPhoto.HeadSelection.CenterButton";
            this.centerDragBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.centerDragBtn.Hilighted = false;
            this.centerDragBtn.IdentifierForControl = null;
            this.centerDragBtn.Location = new System.Drawing.Point(176, 29);
            this.centerDragBtn.MaxX = 2000;
            this.centerDragBtn.MaxY = 2000;
            this.centerDragBtn.MinX = -2000;
            this.centerDragBtn.MinY = -2000;
            this.centerDragBtn.Name = "centerDragBtn";
            this.centerDragBtn.Size = new System.Drawing.Size(50, 53);
            this.centerDragBtn.StaticContentControl = true;
            this.centerDragBtn.TabIndex = 53;
            this.centerDragBtn.Tag = "center";
            this.centerDragBtn.Text = "Center";
            this.centerDragBtn.TextAlignLocked = false;
            this.centerDragBtn.TextColorKey = null;
            this.centerDragBtn.TextDatabaseKey = null;
            this.centerDragBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.centerDragBtn.TextMargin = 0;
            this.centerDragBtn.TextOpacity = ((byte)(255));
            this.centerDragBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.centerDragBtn.TextUseParentText = false;
            this.centerDragBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.centerDragBtn.UseVisualStyleBackColor = false;
            this.centerDragBtn.XLocked = false;
            this.centerDragBtn.YLocked = false;
            this.centerDragBtn.LocationChanged += new System.EventHandler(this.noseToggle_LocationChanged);
            this.centerDragBtn.Repositioned += new System.EventHandler(this.noseToggle_Repositioned);
            this.centerDragBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.noseToggle_MouseDown);
            this.centerDragBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.noseToggle_MouseUp);
            // 
            // guidelineViewer
            // 
            this.guidelineViewer.ActiveGuidelineColor = System.Drawing.Color.Yellow;
            this.guidelineViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.guidelineViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.guidelineViewer.ForeColor = System.Drawing.Color.White;
            this.guidelineViewer.HilightColor = System.Drawing.Color.White;
            this.guidelineViewer.Hilighted = false;
            this.guidelineViewer.Location = new System.Drawing.Point(25, 84);
            this.guidelineViewer.Name = "guidelineViewer";
            this.guidelineViewer.NonActiveGuidelineColor = System.Drawing.Color.Red;
            this.guidelineViewer.Roi = ((System.Drawing.RectangleF)(resources.GetObject("guidelineViewer.Roi")));
            this.guidelineViewer.ShowRoi = true;
            this.guidelineViewer.Size = new System.Drawing.Size(328, 328);
            this.guidelineViewer.TabIndex = 54;
            // 
            // renderedHoleImaViewer
            // 
            this.renderedHoleImaViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.renderedHoleImaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.renderedHoleImaViewer.ForeColor = System.Drawing.Color.White;
            this.renderedHoleImaViewer.Location = new System.Drawing.Point(424, 84);
            this.renderedHoleImaViewer.Name = "renderedHoleImaViewer";
            this.renderedHoleImaViewer.Size = new System.Drawing.Size(200, 200);
            this.renderedHoleImaViewer.TabIndex = 59;
            // 
            // previewLbl
            // 
            this.previewLbl.DatabaseKey = "IDPhotoPreview.Preview";
            this.previewLbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.previewLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.previewLbl.ForeColor = System.Drawing.Color.White;
            this.previewLbl.IdentifierForControl = null;
            this.previewLbl.Location = new System.Drawing.Point(424, 63);
            this.previewLbl.Name = "previewLbl";
            this.previewLbl.Size = new System.Drawing.Size(200, 14);
            this.previewLbl.StaticContentControl = true;
            this.previewLbl.TabIndex = 60;
            this.previewLbl.Text = "label";
            this.previewLbl.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.previewLbl.TextAlignLocked = false;
            this.previewLbl.TextColorKey = null;
            this.previewLbl.TextDatabaseKey = "IDPhotoPreview.Preview";
            this.previewLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.previewLbl.TextMargin = 0;
            this.previewLbl.TextOpacity = ((byte)(255));
            this.previewLbl.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.previewLbl.TextUseParentText = true;
            this.previewLbl.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // headSelectionLbl
            // 
            this.headSelectionLbl.DatabaseKey = "IDPhotoPreview.HeadSelection";
            this.headSelectionLbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.headSelectionLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.headSelectionLbl.ForeColor = System.Drawing.Color.White;
            this.headSelectionLbl.IdentifierForControl = null;
            this.headSelectionLbl.Location = new System.Drawing.Point(25, 3);
            this.headSelectionLbl.Name = "headSelectionLbl";
            this.headSelectionLbl.Size = new System.Drawing.Size(331, 21);
            this.headSelectionLbl.StaticContentControl = true;
            this.headSelectionLbl.TabIndex = 61;
            this.headSelectionLbl.Text = "label";
            this.headSelectionLbl.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.headSelectionLbl.TextAlignLocked = false;
            this.headSelectionLbl.TextColorKey = null;
            this.headSelectionLbl.TextDatabaseKey = "IDPhotoPreview.HeadSelection";
            this.headSelectionLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.headSelectionLbl.TextMargin = 0;
            this.headSelectionLbl.TextOpacity = ((byte)(255));
            this.headSelectionLbl.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.headSelectionLbl.TextUseParentText = true;
            this.headSelectionLbl.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // PassportFormatAdultLbl
            // 
            this.PassportFormatAdultLbl.DatabaseKey = "IDPhotoPreview.Format.Adult";
            this.PassportFormatAdultLbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PassportFormatAdultLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.PassportFormatAdultLbl.ForeColor = System.Drawing.Color.White;
            this.PassportFormatAdultLbl.IdentifierForControl = null;
            this.PassportFormatAdultLbl.Location = new System.Drawing.Point(533, 349);
            this.PassportFormatAdultLbl.Name = "PassportFormatAdultLbl";
            this.PassportFormatAdultLbl.Size = new System.Drawing.Size(86, 20);
            this.PassportFormatAdultLbl.StaticContentControl = true;
            this.PassportFormatAdultLbl.TabIndex = 62;
            this.PassportFormatAdultLbl.Text = "label";
            this.PassportFormatAdultLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PassportFormatAdultLbl.TextAlignLocked = false;
            this.PassportFormatAdultLbl.TextColorKey = null;
            this.PassportFormatAdultLbl.TextDatabaseKey = "IDPhotoPreview.Format.Adult";
            this.PassportFormatAdultLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.PassportFormatAdultLbl.TextMargin = 0;
            this.PassportFormatAdultLbl.TextOpacity = ((byte)(255));
            this.PassportFormatAdultLbl.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.PassportFormatAdultLbl.TextUseParentText = true;
            this.PassportFormatAdultLbl.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // PassportFormatChildLbl
            // 
            this.PassportFormatChildLbl.DatabaseKey = "IDPhotoPreview.Format.Child";
            this.PassportFormatChildLbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PassportFormatChildLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.PassportFormatChildLbl.ForeColor = System.Drawing.Color.White;
            this.PassportFormatChildLbl.IdentifierForControl = null;
            this.PassportFormatChildLbl.Location = new System.Drawing.Point(533, 400);
            this.PassportFormatChildLbl.Name = "PassportFormatChildLbl";
            this.PassportFormatChildLbl.Size = new System.Drawing.Size(86, 20);
            this.PassportFormatChildLbl.StaticContentControl = true;
            this.PassportFormatChildLbl.TabIndex = 63;
            this.PassportFormatChildLbl.Text = "label";
            this.PassportFormatChildLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PassportFormatChildLbl.TextAlignLocked = false;
            this.PassportFormatChildLbl.TextColorKey = null;
            this.PassportFormatChildLbl.TextDatabaseKey = "IDPhotoPreview.Format.Child";
            this.PassportFormatChildLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.PassportFormatChildLbl.TextMargin = 0;
            this.PassportFormatChildLbl.TextOpacity = ((byte)(255));
            this.PassportFormatChildLbl.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.PassportFormatChildLbl.TextUseParentText = true;
            this.PassportFormatChildLbl.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // PassportFormatLbl
            // 
            this.PassportFormatLbl.DatabaseKey = "IDPhotoPreview.Format";
            this.PassportFormatLbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PassportFormatLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.PassportFormatLbl.ForeColor = System.Drawing.Color.White;
            this.PassportFormatLbl.IdentifierForControl = null;
            this.PassportFormatLbl.Location = new System.Drawing.Point(465, 293);
            this.PassportFormatLbl.Name = "PassportFormatLbl";
            this.PassportFormatLbl.Size = new System.Drawing.Size(163, 39);
            this.PassportFormatLbl.StaticContentControl = true;
            this.PassportFormatLbl.TabIndex = 64;
            this.PassportFormatLbl.Text = "label";
            this.PassportFormatLbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.PassportFormatLbl.TextAlignLocked = false;
            this.PassportFormatLbl.TextColorKey = null;
            this.PassportFormatLbl.TextDatabaseKey = "IDPhotoPreview.Format";
            this.PassportFormatLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.PassportFormatLbl.TextMargin = 0;
            this.PassportFormatLbl.TextOpacity = ((byte)(255));
            this.PassportFormatLbl.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.PassportFormatLbl.TextUseParentText = true;
            this.PassportFormatLbl.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // PassportFormatAdultBtn
            // 
            this.PassportFormatAdultBtn.Checked = true;
            this.PassportFormatAdultBtn.DatabaseKey = "CommonAdminForm.RadioButton";
            this.PassportFormatAdultBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.PassportFormatAdultBtn.Hilighted = true;
            this.PassportFormatAdultBtn.IdentifierForControl = null;
            this.PassportFormatAdultBtn.Location = new System.Drawing.Point(483, 342);
            this.PassportFormatAdultBtn.Name = "PassportFormatAdultBtn";
            this.PassportFormatAdultBtn.Size = new System.Drawing.Size(40, 40);
            this.PassportFormatAdultBtn.StaticContentControl = true;
            this.PassportFormatAdultBtn.TabIndex = 229;
            this.PassportFormatAdultBtn.Text = null;
            this.PassportFormatAdultBtn.TextAlignLocked = false;
            this.PassportFormatAdultBtn.TextColorKey = null;
            this.PassportFormatAdultBtn.TextDatabaseKey = null;
            this.PassportFormatAdultBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.PassportFormatAdultBtn.TextMargin = 0;
            this.PassportFormatAdultBtn.TextOpacity = ((byte)(255));
            this.PassportFormatAdultBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.PassportFormatAdultBtn.TextUseParentText = false;
            this.PassportFormatAdultBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.PassportFormatAdultBtn.Click += new System.EventHandler(this.PassportFormatAdultBtn_Click);
            // 
            // PassportFormatChildBtn
            // 
            this.PassportFormatChildBtn.Checked = false;
            this.PassportFormatChildBtn.DatabaseKey = "CommonAdminForm.RadioButton";
            this.PassportFormatChildBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.PassportFormatChildBtn.Hilighted = false;
            this.PassportFormatChildBtn.IdentifierForControl = null;
            this.PassportFormatChildBtn.Location = new System.Drawing.Point(483, 392);
            this.PassportFormatChildBtn.Name = "PassportFormatChildBtn";
            this.PassportFormatChildBtn.Size = new System.Drawing.Size(40, 40);
            this.PassportFormatChildBtn.StaticContentControl = true;
            this.PassportFormatChildBtn.TabIndex = 230;
            this.PassportFormatChildBtn.Text = null;
            this.PassportFormatChildBtn.TextAlignLocked = false;
            this.PassportFormatChildBtn.TextColorKey = null;
            this.PassportFormatChildBtn.TextDatabaseKey = null;
            this.PassportFormatChildBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.PassportFormatChildBtn.TextMargin = 0;
            this.PassportFormatChildBtn.TextOpacity = ((byte)(255));
            this.PassportFormatChildBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.PassportFormatChildBtn.TextUseParentText = false;
            this.PassportFormatChildBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.PassportFormatChildBtn.Click += new System.EventHandler(this.PassportFormatChildBtn_Click);
            // 
            // countryNameLbl
            // 
            this.countryNameLbl.DatabaseKey = "";
            this.countryNameLbl.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.countryNameLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.countryNameLbl.ForeColor = System.Drawing.Color.White;
            this.countryNameLbl.IdentifierForControl = null;
            this.countryNameLbl.Location = new System.Drawing.Point(422, 26);
            this.countryNameLbl.Name = "countryNameLbl";
            this.countryNameLbl.Size = new System.Drawing.Size(200, 32);
            this.countryNameLbl.StaticContentControl = true;
            this.countryNameLbl.TabIndex = 231;
            this.countryNameLbl.Text = "CountrY NamE";
            this.countryNameLbl.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.countryNameLbl.TextAlignLocked = false;
            this.countryNameLbl.TextColorKey = null;
            this.countryNameLbl.TextDatabaseKey = "";
            this.countryNameLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.countryNameLbl.TextMargin = 0;
            this.countryNameLbl.TextOpacity = ((byte)(255));
            this.countryNameLbl.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.countryNameLbl.TextUseParentText = true;
            this.countryNameLbl.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // guidelineViewer_BorderPanel
            // 
            this.guidelineViewer_BorderPanel.DatabaseKey = "FormOrderDetails.Cell1";
            this.guidelineViewer_BorderPanel.Location = new System.Drawing.Point(24, 83);
            this.guidelineViewer_BorderPanel.Name = "guidelineViewer_BorderPanel";
            this.guidelineViewer_BorderPanel.Size = new System.Drawing.Size(330, 330);
            this.guidelineViewer_BorderPanel.TabIndex = 232;
            this.guidelineViewer_BorderPanel.TabStop = false;
            // 
            // renderedHoleImaViewer_BorderPanel
            // 
            this.renderedHoleImaViewer_BorderPanel.DatabaseKey = "FormOrderDetails.Cell6";
            this.renderedHoleImaViewer_BorderPanel.Location = new System.Drawing.Point(422, 83);
            this.renderedHoleImaViewer_BorderPanel.Name = "renderedHoleImaViewer_BorderPanel";
            this.renderedHoleImaViewer_BorderPanel.Size = new System.Drawing.Size(203, 203);
            this.renderedHoleImaViewer_BorderPanel.TabIndex = 233;
            this.renderedHoleImaViewer_BorderPanel.TabStop = false;
            // 
            // PassportEditControl
            // 
            this.Controls.Add(this.renderedHoleImaViewer);
            this.Controls.Add(this.renderedHoleImaViewer_BorderPanel);
            this.Controls.Add(this.chinDragBtn);
            this.Controls.Add(this.crownDragBtn);
            this.Controls.Add(this.centerDragBtn);
            this.Controls.Add(this.guidelineViewer);
            this.Controls.Add(this.guidelineViewer_BorderPanel);
            this.Controls.Add(this.countryNameLbl);
            this.Controls.Add(this.PassportFormatChildBtn);
            this.Controls.Add(this.PassportFormatAdultBtn);
            this.Controls.Add(this.PassportFormatLbl);
            this.Controls.Add(this.PassportFormatChildLbl);
            this.Controls.Add(this.PassportFormatAdultLbl);
            this.Controls.Add(this.headSelectionLbl);
            this.Controls.Add(this.previewLbl);
            this.Controls.Add(this.warningLabel);
            this.Controls.Add(this.warningGlyph);
            this.Controls.Add(this.backgroundPanel);
            this.DoubleBuffered = true;
            this.Name = "PassportEditControl";
            this.Size = new System.Drawing.Size(647, 455);
            this.ResumeLayout(false);

		} // InitializeComponent

		#endregion

		#region private methods

		/// <summary>
		/// Load the data model with the current settings.
		/// </summary>
		private void LoadView()
		{
			try
			{
                // Cleared first so that buttons moved by AdjustGuidelineViewer during loading do
                // not trigger CalcRoi.
                _InitDone = false;
                // Must run before LoadHeadRules and LoadPassportFormatVisibility, which both look
                // up rules by _countryName.
                LoadCountryName();
  
				guidelineViewer.ShowRoi = IDPhotoHelper.Instance.PreviewShowCropBox;

                // Make a copy of the original ROI
                Velneto.RetailPlatform.Imaging.Common.Roi imageRoi = _product.Image.RegionOfInterest;
				// Current and fallback crop both start from the product image's existing region of
				// interest.
				_roiTop = _roiTopOrig = (float)imageRoi.YLoc;
				_roiLeft = _roiLeftOrig = (float)imageRoi.XLoc;
				_roiHeight = _roiHeightOrig = (float)imageRoi.Height;
				_roiWidth = _roiWidthOrig = (float)imageRoi.Width;
  
                LoadHeadRules();
                LoadPassportFormatVisibility(); // Based on Country
                // Format choice and guideline buttons can only be changed for a product whose
                // _accepted flag is set.
                PassportFormatAdultBtn.Enabled = _product._accepted;
                PassportFormatChildBtn.Enabled = _product._accepted;

                LoadGuidelineViewerImage();
                // A product saved with an out-of-bounds crop reopens with the warning showing.
                // AdjustGuidelineViewer then restores its stored guideline fractions instead of
                // deriving them.
                _showBadCropWarning = _product._productPassportInError;
                UpdateBadCropWarning();
                crownDragBtn.Enabled = _product._accepted;
                chinDragBtn.Enabled = _product._accepted;
                centerDragBtn.Enabled = _product._accepted;

                // Renders the small output preview using the product image as it stands.
                LoadOutputProductHoleImage();
				_InitDone = true;
			}
			catch(Exception e)
			{
				_log.LogErr("LoadView error: {0}", e.ToString()); 
				// Set on failure too, so the drag handlers still work after a partial load.
				_InitDone = true;
			}
		} // LoadView

		/// <summary>
		/// Save the view defaults to the data model.
		/// </summary>
		private void SaveView()
		{
		} // SaveView


        /// <summary>
        /// Based on the country name and which head rule chosen (adult or child), load the rule percents.
        /// </summary>
        private void LoadHeadRules()
        {
            // Any lookup failure is logged, and the previous percentages and button states are
            // kept.
            try
            {
                // The adult/child choice is stored on the product, so it survives reloading the
                // product.
                _rulesAdultChecked = _product._productPassportAdultRules;

                HeadSizeInfo info;
                if (_rulesAdultChecked)
                {
                    // The country-specific head size supplies both percentages used by CalcRoi and
                    // AdjustGuidelineViewer.
                    info = IDPhotoHelper.Instance.GetCountryAdultHeadSize(_countryName);
                } else
                {
                    info = IDPhotoHelper.Instance.GetCountryChildHeadSize(_countryName);
                }
                _rulesConfigHeadPercent = (double)info.HeadPercent;
                _rulesConfigCrownPercent = (double)info.CrownPercent;

                // Buttons act as a radio pair: exactly one is checked after a successful load.
                PassportFormatAdultBtn.Checked = _rulesAdultChecked;
                PassportFormatChildBtn.Checked = !_rulesAdultChecked;
            }
            catch (Exception e)
            {
                _log.LogErr("LoadHeadRules failed: {0}", e.ToString());
            }
        }

        /// <summary>
        /// Load the country name/flag.
        /// </summary>
        private void LoadCountryName()
        {
            // Any failure leaves the label showing "??" instead of a country name.
            try
            {
                _countryName = _product._productPassportCountry;
                if (IDPhotoHelper.Instance.PreviewShowCountryName)
                {
                    countryNameLbl.Visible = true;

                    // See if we have a local database key for the country
                    string key = IDPhotoHelper.Instance.GetCountryText(_countryName);
                    // The helper maps the country name to a text database key for the label, not
                    // to display text itself.
                    countryNameLbl.TextDatabaseKey = key;
                }
                else
                {
                    countryNameLbl.Visible = false;
                }
            } catch (Exception)
            {
                countryNameLbl.Text = "??";
            }
        }

        /// <summary>
        /// Adult/Child rules only visible for select countries
        /// </summary>
        private void LoadPassportFormatVisibility()
        {
            // The format label, both buttons and both captions are shown or hidden together.
            bool showMulti = IDPhotoHelper.Instance.DoesCountrySupportMultiHeadSizes(_countryName);
            bool show = showMulti;

            PassportFormatLbl.Visible = show;
            PassportFormatAdultBtn.Visible = show;
            PassportFormatAdultLbl.Visible = show;
            PassportFormatChildBtn.Visible = show;
            PassportFormatChildLbl.Visible = show;
        }

		/// <summary>
		/// Load the Guideline Viewer with the rendered product image
		/// </summary>
		private void LoadGuidelineViewerImage()
		{
			// this try catch corrects an error in a logical print that may include 
			// a deleted image.
			try
			{
                // Render at the larger dimension of the GuidelineImageViewer.
                int maxDimension = (guidelineViewer.Width > guidelineViewer.Height ? guidelineViewer.Width : guidelineViewer.Height);
            
				// get the image to be displayed.
                Image img = RenderGuidelineViewerImage(maxDimension);
				// A null image from a failed render is still assigned; CalcRoi returns early while
				// the viewer has no image.
				guidelineViewer.Image = img;

                // Ensure the guidelines don't escape the image view control.
                AdjustGuidelineViewerLimits();

                // Set guidelines
				AdjustGuidelineViewer(_product.Image.RegionOfInterest);

                // Update the image
                guidelineViewer.Invalidate();
			}
			catch(Exception e)
			{
				// A failure here leaves the guidelines and limits as they were.
				_log.LogErr("Exception occurred while getting the image to display : {0}.", e.ToString()); 
				_bBadImage = true;
			} // catch

		} // LoadGuidelineViewerImage

		/// <summary>
		/// Get a rendered image as a .Net Image
		/// </summary>
		/// <param name="maxDimension"></param>
		/// <returns></returns>
		public Image RenderGuidelineViewerImage(int maxDimension)
		{
			// Stays null if the render request throws, so callers must handle a null image.
			Image renderedImage = null;
			try
			{
				// Renders the product's edits to a preview whose larger side is maxDimension; for
				// the 328x328 viewer that is 328 pixels.
				Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest request = new Velneto.RetailPlatform.Imaging.ImageObjects.RenderRequest("GetPreviewImage", _product.Edits, null, (uint)maxDimension, Velneto.RetailPlatform.Imaging.Common.ImageSize.Preview);
                // Blocks the calling (UI) thread until the render queue delivers the image.
                Velneto.RetailPlatform.Imaging.ImageObjects.RenderThread.Queue.AddAndWait(request, out renderedImage);
			}
			catch (Exception e)
			{
				_log.LogErr("An error occurred while getting a renderable image. {0}", e.ToString()); 
			}
			return renderedImage;
		} // RenderGuidelineViewerImage


        /// <summary>
        /// Render the output product image
        /// </summary>
        private void LoadOutputProductHoleImage( )
        {
            // this try catch corrects an error in a logical print that may include 
            // a deleted image.
            try
            {
                // Renders the product image with its current region of interest, giving the
                // cropped result preview.
                renderedHoleImaViewer.Render("ProdHoleRender", _product.Image, Velneto.RetailPlatform.Imaging.Common.ImageSize.Preview, null);
                renderedHoleImaViewer.Invalidate();
            }
            catch (Exception e)
            {
                _log.LogErr("Exception occurred while getting the image to display : {0}.", e.ToString());
                _bBadImage = true;
            } // catch

        } // LoadOutputProductHoleImage

        /// <summary>
        /// ROI changed, update the rendered image.
        /// </summary>
        private void ReloadOutputProductHoleImage()
        {
            // While the crop is flagged as bad, the product keeps its previous ROI and the output
            // preview is not re-rendered.
            if (!_showBadCropWarning)
            {
                try
                {
                    // Viewer and product both hold the crop as fractions, so Rec2Roi copies the
                    // rectangle straight across.
                    _product.Image.RegionOfInterest = Rec2Roi(guidelineViewer.Roi);
                }
                catch (Exception e)
                {
                    _log.LogErr("ReloadOutputProductHoleImage failed attempting to set the product ROI: {0}", e.ToString());
                    _showBadCropWarning = true;
                    // Returns before storing the guideline fractions and before RoiChanged is
                    // raised.
                    return;
                }
                LoadOutputProductHoleImage();
            }
            // Guideline fractions are stored even when the crop is bad, so AdjustGuidelineViewer
            // can restore them on the next load.
            _product._productPassportCrownPercent = guidelineViewer.GetHorzGuideline("crown");
            _product._productPassportChinPercent = guidelineViewer.GetHorzGuideline("chin");
            _product._productPassportCenterPercent = guidelineViewer.GetVertGuideline("center");

            RaiseRoiChangedEvent();
        }

        /// <summary>
        /// Show the Adult head size method.
        /// </summary>
        private void PassportFormatAdultBtn_Click(object sender, EventArgs e)
        {
            // After the product's flag is set, LoadHeadRules reads the adult percentages.
            // LoadGuidelineViewerImage then re-renders and re-places the guidelines from the
            // product's current ROI. The ROI itself is not recalculated here.
            PassportFormatAdultBtn.Checked = true;
            PassportFormatChildBtn.Checked = false;
            _product._productPassportAdultRules = true;
            LoadHeadRules();
            LoadGuidelineViewerImage();
            LoadOutputProductHoleImage();
        }

        /// <summary>
        /// Show the Child head size method.
        /// </summary>
        private void PassportFormatChildBtn_Click(object sender, EventArgs e)
        {
            // Mirror of the adult handler; it stores false so LoadHeadRules picks the child head
            // size.
            PassportFormatAdultBtn.Checked = false;
            PassportFormatChildBtn.Checked = true;
            _product._productPassportAdultRules = false;
            LoadHeadRules();
            LoadGuidelineViewerImage();
            LoadOutputProductHoleImage();
        }

		/// <summary>
		/// Access the ROI of the image
		/// </summary>
		public Velneto.RetailPlatform.Imaging.Common.Roi RegionOfInterest
		{
			// Returns a new Roi built from the stored one each time.
			get 
			{
  				Velneto.RetailPlatform.Imaging.Common.Roi retVal = new Velneto.RetailPlatform.Imaging.Common.Roi(_roi);
				return retVal;
			}
			set 
			{				
				// Each component is clamped to 0..1 on its own. For example, XLoc -0.1 becomes 0
				// and Height 1.3 becomes 1.
				_roi = new Velneto.RetailPlatform.Imaging.Common.Roi(value);

				// Check ROI to keep it inside the image area...
				if(_roi.XLoc < 0) 
				{
					_roi.XLoc = 0;
				}
				else if (_roi.XLoc > 1)
				{
					_roi.XLoc = 1;
				}

				if(_roi.YLoc < 0)
				{
					_roi.YLoc = 0;
				}
				else if (_roi.YLoc > 1)
				{
					_roi.YLoc = 1;
				}

				if(_roi.Width < 0)
				{
					_roi.Width = 0;
				}
				else if (_roi.Width > 1)
				{
					_roi.Width = 1;
				}	

				if(_roi.Height < 0)
				{
					_roi.Height = 0;
				}
				else if (_roi.Height > 1)
				{
					_roi.Height = 1;
				}
			}
		}

		/// <summary>
		/// Update the ROI based on SelectedRegion
		/// </summary>
		private void UpdateROI()
		{
			// Get current selected region from image viewer
			RectangleF rect = guidelineViewer.Roi;

			// The viewer rectangle is copied field by field, then passed through the clamping
			// RegionOfInterest setter.
			Velneto.RetailPlatform.Imaging.Common.Roi ii = new Velneto.RetailPlatform.Imaging.Common.Roi();
			ii.XLoc = (double)rect.Left;
			ii.YLoc = (double)rect.Top;
			ii.Width = (double)rect.Width;
			ii.Height = (double)rect.Height;

			RegionOfInterest = ii;
		}

        /// <summary>
        /// Given the three guidelines (crown, chin and center), calc proper ROI.
        /// </summary>
		private void CalcRoi(string buttonToMove)
		{
            // Without a rendered image there are no pixel dimensions to work from, so the crop
            // stays unchanged.
            if (guidelineViewer.Image == null)
                return;

            double crownPercent = guidelineViewer.GetHorzGuideline("crown");
            double chinPercent = guidelineViewer.GetHorzGuideline("chin");
            double centerPercent = guidelineViewer.GetVertGuideline("center");

            double imageWidth = (double)guidelineViewer.Image.Width;        // include previous cropping
            double imageHeight = (double)guidelineViewer.Image.Height;

            double crownPixels = imageHeight * crownPercent;
            double chinPixels = imageHeight * chinPercent;
            double centerPixels = imageWidth * centerPercent;
            double headSizePixels = chinPixels - crownPixels;       // top of head to chin
            // Worked example with a 200x300 image, crown 0.2, chin 0.6, center 0.5, head 0.70,
            // crown rule 0.20 and aspect 0.8. Crown = 60 px and chin = 180 px, so the head is 120
            // px and the crop height is 171.4 px.
            double roiHeightPixels = headSizePixels * (1.0 / _rulesConfigHeadPercent);      // roiHeight in percent of image height    (head percentage is 0.0 to 1.0)
            double roiHeightWidthPercentAdjust = AspectRatio(_product.Image.RegionOfInterest);
            double roiWidthPixels = roiHeightPixels * roiHeightWidthPercentAdjust;
            // The crop width is 137.1 px. Crop top = 60 - 0.2*171.4 = 25.7 px and left = 100 -
            // 68.6 = 31.4 px. These become fractions 0.086, 0.157, 0.686 and 0.571, which are in
            // bounds.
            double roiTopPixels = crownPixels - (_rulesConfigCrownPercent * roiHeightPixels);
            double roiLeftPixels = centerPixels - (roiWidthPixels / 2.0);
            double roiTop = roiTopPixels / imageHeight;
            double roiLeft = roiLeftPixels / imageWidth;
            double roiWidth = roiWidthPixels / imageWidth;
            double roiHeight = roiHeightPixels / imageHeight;

            // See if we reached out of bounds
            if ((roiTop < 0) || (roiLeft < 0) || ((roiLeft + roiWidth) > 1.0) || ((roiTop + roiHeight) > 1.0))
            {
                // On out-of-bounds the working crop reverts to the last good one, so the viewer
                // keeps showing a valid rectangle.
                _showBadCropWarning = true;
                _roiLeft = _roiLeftOrig;
                _roiTop = _roiTopOrig;
                _roiWidth = _roiWidthOrig;
                _roiHeight = _roiHeightOrig;
            } else
            {
                _showBadCropWarning = false;
                _roiLeft = (float)roiLeft;
                _roiTop = (float)roiTop;
                _roiWidth = (float)roiWidth;
                _roiHeight = (float)roiHeight;

                // A good result becomes the new fallback for the next out-of-bounds drag.
                _roiTopOrig = _roiTop;
                _roiLeftOrig = _roiLeft;
                _roiHeightOrig = _roiHeight;
                _roiWidthOrig = _roiWidth;
            }
            // The error state is stored on the product so that LoadView can reopen it with the
            // warning.
            _product._productPassportInError = _showBadCropWarning;
 		}

        /// <summary>
        /// Set the GuidelineViewer based on the current ROI.
        /// </summary>
        private void SetRoi(string buttonToMove)
        {
            // Suppresses recalculation in the LocationChanged handlers while
            // RefreshHeadSelectionButton moves buttons.
            _settingRoi = true;
 
            // Rectangle order is left, top, width, height, taken from the fractions CalcRoi
            // produced.
            guidelineViewer.Roi = new RectangleF(_roiLeft, _roiTop, _roiWidth, _roiHeight);
            // "none" matches no branch, so the repositioned handlers only push the crop without
            // moving any button.
            RefreshHeadSelectionButton(buttonToMove);

            guidelineViewer.Update();
            _settingRoi = false;
        }

        /// <summary>
        /// Refresh one or more drag buttons based on what was moved.
        /// </summary>
        private void RefreshHeadSelectionButton(string buttonToMove)
        {
            // Each button is re-centred on its guideline. For example, viewer Y 84, height 328,
            // crown 0.25 and button height 50 put the crown button's top at 84 + 82 - 25 = 141.
            float crownPercent = guidelineViewer.GetHorzGuideline("crown");
            float chinPercent = guidelineViewer.GetHorzGuideline("chin");
            float centerPercent = guidelineViewer.GetVertGuideline("center");

            if (buttonToMove.Equals("crown") || buttonToMove.Equals("all"))
            {
                crownDragBtn.Location = new Point(guidelineViewer.Location.X + guidelineViewer.Width, guidelineViewer.Location.Y + (int)(crownPercent * guidelineViewer.Height) - crownDragBtn.Height / 2); ;
            }
            if (buttonToMove.Equals("chin") || buttonToMove.Equals("all"))
            {
                chinDragBtn.Location = new Point(guidelineViewer.Location.X + guidelineViewer.Width, guidelineViewer.Location.Y + (int)(chinPercent * guidelineViewer.Height) - chinDragBtn.Height / 2);
            }
            if (buttonToMove.Equals("center") || buttonToMove.Equals("all"))
            {
                centerDragBtn.Location = new Point(guidelineViewer.Location.X + (int)(centerPercent * guidelineViewer.Width) - centerDragBtn.Width / 2, guidelineViewer.Location.Y - centerDragBtn.Height);
            }
        }

        #region GuidelineViewer behavior

        /// <summary>
        /// The crown drag button changed its location.
        /// </summary>
        private void crownToggle_LocationChanged(object sender, System.EventArgs e)
        {
            if (!_InitDone)
                return;

            if (!_settingRoi)
            {
                // Inverse of AdjustHorzGuidelineButton: the button's vertical centre minus the
                // viewer top, over the viewer height. A centre at 166 with top 84 and height 328
                // gives 0.25.
                float lineHorzPercent = (float)(crownDragBtn.Location.Y + crownDragBtn.Height / 2 - guidelineViewer.Location.Y) / (float)guidelineViewer.Height;
                this.Parent.Update();
                guidelineViewer.SetHorzGuideline("crown", lineHorzPercent);
                guidelineViewer.Update();
                CalcRoi(_composeMode);
            }
            
            // Runs even during SetRoi, so the chin button can never be dragged above the crown
            // button.
            chinDragBtn.MinY = crownDragBtn.Location.Y + crownDragBtn.Height + 1;
        }

        /// <summary>
        /// The nose drag button changed its location.
        /// </summary>
        private void noseToggle_LocationChanged(object sender, System.EventArgs e)
        {
            if (!_InitDone)
                return;

            if (!_settingRoi)
            {
                // The button's horizontal centre relative to the viewer's left edge, as a fraction
                // of the viewer width.
                float lineVertPercent = (float)(centerDragBtn.Location.X + centerDragBtn.Width / 2 - guidelineViewer.Location.X) / (float)guidelineViewer.Width;
                this.Parent.Update();
                guidelineViewer.SetVertGuideline("center", lineVertPercent);
                guidelineViewer.Update();
                CalcRoi(_composeMode);
            }
        }

        /// <summary>
        /// The chin drag button changed its location.
        /// </summary>
        private void chinToggle_LocationChanged(object sender, System.EventArgs e)
        {
            if (!_InitDone)
                return;

            if (!_settingRoi)
            {
                // Same conversion as for the crown, applied to the chin line.
                float lineHorzPercent = (float)(chinDragBtn.Location.Y + chinDragBtn.Height / 2 - guidelineViewer.Location.Y) / (float)guidelineViewer.Height;
                this.Parent.Update();
                guidelineViewer.SetHorzGuideline("chin", lineHorzPercent);
                guidelineViewer.Update();
                CalcRoi(_composeMode);
            }

            // Keeps the crown button above the chin button, mirroring the chin MinY set by the
            // crown handler.
            crownDragBtn.MaxY = chinDragBtn.Location.Y - crownDragBtn.Height - 1;
        }

        /// <summary>
        /// Finished repositioning the crown drag button, re-compute ROI.
        /// </summary>
        private void crownToggle_Repositioned(object sender, System.EventArgs e)
        {
            // Pushes the crop computed during the drag into the viewer, copies it into _roi and
            // shows or hides the warning.
            SetRoi("none");
            UpdateROI();
            UpdateBadCropWarning();
        }

        /// <summary>
        /// Finished repositioning the chin drag button, re-compute ROI.
        /// </summary>
        private void chinToggle_Repositioned(object sender, System.EventArgs e)
        {
            SetRoi("none");
            UpdateROI();
            UpdateBadCropWarning();
        }

        /// <summary>
        /// Finished repositioning the nose drag button, re-compute ROI.
        /// </summary>
        private void noseToggle_Repositioned(object sender, System.EventArgs e)
        {
            SetRoi("none");
            UpdateROI();
            UpdateBadCropWarning();
        }

        /// <summary>
        /// The nose drag button gained focus.
        /// </summary>
        private void noseToggle_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Marks the centre line as active so the viewer can draw it in its active colour while
            // it is dragged.
            _composeMode = "center";
            guidelineViewer.ActiveGuideline = _composeMode;
        }

        /// <summary>
        /// The chin drag button gained focus.
        /// </summary>
        private void chinToggle_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _composeMode = "chin";
            guidelineViewer.ActiveGuideline = _composeMode;
        }

        /// <summary>
        /// The crown drag button gained focus.
        /// </summary>
        private void crownToggle_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _composeMode = "crown";
            guidelineViewer.ActiveGuideline = _composeMode;
        }
 
        /// <summary>
        /// The nose drag button lost focus.
        /// </summary>
        private void noseToggle_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Right-button releases are ignored, leaving the guideline active and the product
            // unchanged.
            if (e.Button == MouseButtons.Right)
                return;

            _composeMode = "none";
            guidelineViewer.ActiveGuideline = _composeMode;

            // Commits the drag: writes the crop to the product, re-renders the output preview and
            // raises RoiChanged.
            ReloadOutputProductHoleImage();
        }

        /// <summary>
        /// The chin drag button lost focus.
        /// </summary>
        private void chinToggle_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
 
            if (e.Button == MouseButtons.Right)
                return;

            _composeMode = "none";
            guidelineViewer.ActiveGuideline = _composeMode;

            ReloadOutputProductHoleImage();
        }

        /// <summary>
        /// The crown drag button lost focus.
        /// </summary>
        private void crownToggle_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
                return;
 
            _composeMode = "none";
            guidelineViewer.ActiveGuideline = _composeMode;

            ReloadOutputProductHoleImage();
        }

        /// <summary>
        /// Adjust the bad crop warning items.
        /// </summary>
        private void UpdateBadCropWarning()
        {
            // Glyph and label are always shown or hidden together.
            if (_showBadCropWarning)
            {
                warningGlyph.Visible = true;
                warningLabel.Visible = true;
            } else
            {
                warningGlyph.Visible = false;
                warningLabel.Visible = false;
            }
        }

        /// <summary>
        /// Adjust the guideViewer with the give ROI and position the button to match.
        /// </summary>
        private void AdjustGuidelineViewer(Velneto.RetailPlatform.Imaging.Common.Roi roi)
        {
            // The viewer shows the given crop rectangle before the guidelines are placed inside
            // it.
            guidelineViewer.Roi = Roi2Rec(roi);

            // For a crop in error the guidelines cannot be derived from the ROI, so the positions
            // stored on the product are reused.
            if (_product._productPassportInError)
            {
                _crownPercent = _product._productPassportCrownPercent;
                _chinPercent = _product._productPassportChinPercent;
                _centerPercent = _product._productPassportCenterPercent;
            } else
            {
                // Derived from the crop and the rules. For ROI top 0.1, height 0.8, crown 0.20 and
                // head 0.70: crown = 0.1 + 0.16 = 0.26 and chin = 0.1 + 0.9*0.8 = 0.82.
                _crownPercent = (float)(roi.YLoc + (_rulesConfigCrownPercent * roi.Height));
                _chinPercent = (float)(roi.YLoc + ((_rulesConfigCrownPercent + _rulesConfigHeadPercent) * roi.Height));
                _centerPercent = (float)(roi.XLoc + (roi.Width / 2.0));
            }
            guidelineViewer.SetHorzGuideline("crown", _crownPercent);
            guidelineViewer.SetHorzGuideline("chin", _chinPercent);
            guidelineViewer.SetVertGuideline("center", _centerPercent);

            // Buttons are moved while _InitDone is false during LoadView, so their LocationChanged
            // handlers do nothing then.
            AdjustHorzGuidelineButton(crownDragBtn, _crownPercent);
            AdjustHorzGuidelineButton(chinDragBtn, _chinPercent);
            AdjustVertGuidelineButton(centerDragBtn, _centerPercent);
        }

        /// <summary>
        /// Ensure the guidelines don't escape the bounds of the image view control.
        /// </summary>
        private void AdjustGuidelineViewerLimits()
        {
            // Lets a button's centre travel from the viewer's top edge to its bottom edge. With
            // viewer Y 84, height 328 and button height 50, MinY = 59 and MaxY = 387.
            crownDragBtn.MinY = guidelineViewer.Location.Y - crownDragBtn.Height / 2;
            crownDragBtn.MaxY = guidelineViewer.Location.Y + guidelineViewer.Height - crownDragBtn.Height / 2;
            // Horizontal-guideline buttons move only vertically; the centre button moves only
            // horizontally.
            crownDragBtn.XLocked = true;

            chinDragBtn.MinY = guidelineViewer.Location.Y - chinDragBtn.Height / 2;
            chinDragBtn.MaxY = guidelineViewer.Location.Y + guidelineViewer.Height - chinDragBtn.Height / 2;
            chinDragBtn.XLocked = true;

            centerDragBtn.MinX = guidelineViewer.Location.X - centerDragBtn.Width / 2;
            centerDragBtn.MaxX = guidelineViewer.Location.X + guidelineViewer.Width - centerDragBtn.Width / 2;
            centerDragBtn.YLocked = true;
        }

        /// <summary>
        /// Adjust the horzizontal guideline drag button.
        /// </summary>
        private void AdjustHorzGuidelineButton(Velneto.RetailPlatform.Gui.WinForm.DragButton dragBtn, float newPercent)
        {
            // Places the button just right of the viewer, vertically centred on the guideline at
            // newPercent of the viewer height.
            int percentPixels = guidelineViewer.Location.Y + (int)(guidelineViewer.Size.Height * newPercent) - dragBtn.Size.Height / 2; ;
            int x_offset = guidelineViewer.Location.X + guidelineViewer.Size.Width;
            dragBtn.Location = new Point(x_offset, percentPixels);
        }

        /// <summary>
        /// Adjust the vertical guideline drag button.
        /// </summary>
        private void AdjustVertGuidelineButton(Velneto.RetailPlatform.Gui.WinForm.DragButton dragBtn, float newPercent)
        {
            // Places the button just above the viewer, horizontally centred on the guideline at
            // newPercent of the viewer width.
            int percentPixels = guidelineViewer.Location.X + (int)(guidelineViewer.Size.Width * newPercent) - dragBtn.Size.Width / 2;
            int y_offset = guidelineViewer.Location.Y - dragBtn.Height;
            dragBtn.Location = new Point(percentPixels, y_offset);
        }

        /// <summary>
        /// Convert Roi into float float float float
        /// </summary>
        private RectangleF Roi2Rec(Velneto.RetailPlatform.Imaging.Common.Roi roi)
        {
            // NOTE:  think float is safe since our roi values are < 1.0
            return new RectangleF((float)roi.XLoc, (float)roi.YLoc, (float)roi.Width, (float)roi.Height);
        }

        /// <summary>
        /// Convert RectangleF into Roi
        /// </summary>
        private Velneto.RetailPlatform.Imaging.Common.Roi Rec2Roi(RectangleF rec)
        {
            // Left, Top, Width and Height map to XLoc, YLoc, Width and Height, keeping the values
            // as fractions.
            return new Velneto.RetailPlatform.Imaging.Common.Roi((double)rec.Left, (double)rec.Top, (double)rec.Width, (double)rec.Height);
        }


        /// <summary>
        /// Get the Pixel width/height aspect ratio.
        /// </summary>
        private float AspectRatio(Velneto.RetailPlatform.Imaging.Common.Roi roi)
        {
            // Pixel width over pixel height of the crop on the viewer image. Width 200 * 0.6 = 120
            // over height 300 * 0.5 = 150 gives 0.8.
            double height1 = guidelineViewer.Image.Width * roi.Width;    // image sizes include any previous cropping
            double width1 = guidelineViewer.Image.Height * roi.Height;
            float size = (float)(height1 / width1);
            // A ratio above 1 is inverted, so the result never exceeds 1. For example, 1.25
            // becomes 0.8.
            if (size > 1.0)     // then head will be a width, not a height!
                size = 1.0f / size;
            return size;      
        }

        #region ROI events

        /// <summary>
        /// Defines the event that's fired when the ROI has changed.
        /// </summary>
        public event EventHandler RoiChanged;

        /// <summary>
        /// Raises the RoiChanged event.
        /// </summary>
        private void RaiseRoiChangedEvent()
        {
            // Subscribers receive null event arguments; only the sender identifies the control.
            if (RoiChanged != null)
            {
                RoiChanged(this, null);
            }
        }

        #endregion

        #endregion

        #endregion
    }
} // namespace
