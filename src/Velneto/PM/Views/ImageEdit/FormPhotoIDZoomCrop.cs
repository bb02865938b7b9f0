/*
 * Runs a kiosk screen where the user frames an ID photo by dragging three handles over a preview:
 * crown and chin set horizontal guidelines and center sets a vertical one. On activation the form
 * loads the region of interest from the controller, renders a preview and, half a second later,
 * reports any render failure. Each handle move updates its guideline and CalcRoi derives a crop
 * rectangle, as fractions of the image, from the guideline spacing, the head and crown percentages
 * and the preview aspect. When a handle is repositioned, SetRoi draws that rectangle and UpdateROI
 * writes it back to the controller. A crop that falls outside the image keeps the region from
 * activation and raises a warning that blocks the Done action. _settingRoi stops the
 * LocationChanged handlers from recalculating while SetRoi moves the handles itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Media;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.ImageEdit
{
	/// <summary>
	/// Summary description for FormPhotoIDZoomCrop.
	/// </summary>
	public class FormPhotoIDZoomCrop : KioskEditFormBase, IKioskActionSettings, IKioskViewTransition
	{
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Member Variables..
        // Platform Logger
        private LoggingHelper _logger;
        /// <summary>
        /// Contract the form needs from its controller: it supplies preview rendering, edit
        /// parameters, passport guide settings and warning flags, and it receives the region of
        /// interest and the viewer reference.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            ViewChange ShouldShowView();
            void LoadEditParameters();
            Image GetPreviewImage(int maxDimension);
            void HandleRenderError();

            //legacy stuff from the old form
            Roi RegionOfInterest { get; set; }
            double ZoomInPercent { get; }
            double ZoomOutPercent { get; }
            double MinCropSize { get; }
            double CropMovePercent { get; }
            double MaxZoomCropRatio { get; }
            double MinZoomCropRatio { get; }
            bool PassportGuideEnabled { get; }
            int PassportGuideHeadPercentage { get; }
            int PassportGuideAboveCrownPercentage { get; }
            double CropAspect { get; }
            double ImageWidth { get; }
            double ImageHeight { get; }
            double HoleAspect { get; }
            double HoleWidth { get; }
            double HoleHeight { get; }
            void rotatePicClicked();
            void SaveRotateCropEdit(int editID);
            void SaveCropEdit(int editID);
            Roi StartingRegionOfInterest { get; }
            bool FitMode { get; set; }
            string ProductID { get; }
            string EditMode { get; set; }
            bool RenderError { get; }
            GuidelineImageViewer axImxViewer { get; set; }
            Image GetCachedImage();
            bool ShouldShowLowResWarning { get; }
            bool CropModeAdult { get; set; }
            bool ShowRoiBox { get; }
        }

		// The controller used to get/set sale
		private IController MyController
		{
			// When no controller is attached and DebugMode is set, a lazily created
			// DummyController is returned instead. Otherwise the controller is cast with "as", so
			// a controller that does not implement IController yields null.
			get 
			{
				if((Controller == null) && DebugMode)
				{
					if(_dummy == null)
						_dummy = new DummyController(null); // hacking, just so we can bring up designer
					return _dummy as IController; //legacy code
				}
				else 
					return Controller as IController; //legacy code
			}
		}

        //Start, Legacy member variables
        private Velneto.RetailPlatform.Media.IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// Created only on the first debug-mode access of MyController and reused after that.
        /// </summary>
        private DummyController _dummy;
        /// <summary>
        /// Re-entry guard for DisplayImage; it stays true only while a preview render is in
        /// progress.
        /// </summary>
        private bool _rendering;
        /// <summary>
        /// One-shot timer created on each activation and disposed by ReadyToStart after its first
        /// tick.
        /// </summary>
        private System.Windows.Forms.Timer DelayTimer;
        /// <summary>
        /// Names the guideline being dragged ("crown", "chin", "center" or "none"); MouseDown sets
        /// it and MouseUp resets it to "none".
        /// </summary>
        private string _composeMode = "chin";
        /// <summary>
        /// True while SetRoi is moving the handles, so that their LocationChanged handlers skip
        /// recalculating the crop.
        /// </summary>
        private bool _settingRoi = false;

        private ImageBox buttonPanel;
        private GuidelineImageViewer axImxViewer;

	    private ImageBox warningGlyph;
	    private TransparentLabel warningLabel;

        /// <summary>
        /// Fraction of the crop height that the crown-to-chin distance should fill; a 200 px head
        /// gives a 250 px crop at 0.8. CalcRoi overwrites it with the passport value in adult mode.
        /// </summary>
        private double _configHeadPercent = 0.8;

        private ImageBox setupPanel;
        private DragButton chinDragBtn;
        private DragButton crownDragBtn;
        private DragButton centerDragBtn;
        /// <summary>
        /// Current crop in image fractions (0 to 1), produced by CalcRoi and applied to the viewer
        /// by SetRoi.
        /// </summary>
        private float _roiTop;
        private float _roiLeft;
        private float _roiWidth;
        private float _roiHeight;
        /// <summary>
        /// Crop captured at activation; CalcRoi restores it whenever a computed crop is out of
        /// bounds.
        /// </summary>
        private float _roiTopOrig;
        private float _roiLeftOrig;
        private float _roiWidthOrig;
        private float _roiHeightOrig;
        /// <summary>
        /// Set when SetPreviewerImage throws; HandleRenderFailure then shows the error dialog and
        /// hands off to the controller.
        /// </summary>
        private bool m_bBadImage = false;
        /// <summary>
        /// Set by CalcRoi when the derived crop leaves the image; it blocks HandleAction and
        /// selects the crop warning text.
        /// </summary>
        private bool _showBadCropWarning = false;

        private double _configCrownPercent = 0.1; // fraction up from crown top to top of heads + or - 20% when in adult mode.

        /// <summary>
        /// Width over height of the crop in preview pixels, folded to at most 1 by
        /// SetPreviewerImage; CalcRoi multiplies the crop height by it.
        /// </summary>
        private float _destAR = 1;
        /// <summary>
        /// Starting guideline positions as fractions of the viewer; RefreshForm applies them each
        /// time it runs.
        /// </summary>
        private float _crownPercent = 0.3f; // = _roiTop!
        private float _chinPercent = 0.7f;  // = _roiTop + _roiHeight
        private float _centerPercent = 0.5f; // = _roiLeft + _roiWidth/2
        /// <summary>
        /// Adult-mode values derived from the controller's passport guide percentages on every
        /// CalcRoi call.
        /// </summary>
        private float _adultCrownPercent = 0;
        private float _adultHeadPercent = 0;
        private ImageButton rotatePic;
        private TransparentLabel transparentLabel3;
        // End Legacy Member Variables

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormPhotoIDZoomCrop));
            this.axImxViewer = new Velneto.RetailPlatform.Gui.WinForm.GuidelineImageViewer();
            this.setupPanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.buttonPanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.warningGlyph = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.warningLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.chinDragBtn = new Velneto.RetailPlatform.Gui.WinForm.DragButton();
            this.crownDragBtn = new Velneto.RetailPlatform.Gui.WinForm.DragButton();
            this.centerDragBtn = new Velneto.RetailPlatform.Gui.WinForm.DragButton();
            this.rotatePic = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // axImxViewer
            // 
            this.axImxViewer.ActiveGuidelineColor = System.Drawing.Color.Yellow;
            this.axImxViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.axImxViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.axImxViewer.ForeColor = System.Drawing.Color.White;
            this.axImxViewer.HilightColor = System.Drawing.Color.Red;
            this.axImxViewer.Hilighted = false;
            this.axImxViewer.Location = new System.Drawing.Point(36, 200);
            this.axImxViewer.Name = "axImxViewer";
            this.axImxViewer.NonActiveGuidelineColor = System.Drawing.Color.Gray;
            this.axImxViewer.Roi = ((System.Drawing.RectangleF)(resources.GetObject("axImxViewer.Roi")));
            this.axImxViewer.ShowRoi = false;
            this.axImxViewer.Size = new System.Drawing.Size(564, 536);
            this.axImxViewer.TabIndex = 46;
            this.axImxViewer.Text = "axImxViewer";
            // 
            // setupPanel
            // 
            this.setupPanel.DatabaseKey = "FormEditZoomCrop.LargeViewerBackground";
            this.setupPanel.Location = new System.Drawing.Point(0, 81);
            this.setupPanel.Name = "setupPanel";
            this.setupPanel.Size = new System.Drawing.Size(702, 679);
            this.setupPanel.TabIndex = 47;
            // 
            // buttonPanel
            // 
            this.buttonPanel.DatabaseKey = "FormEditZoomCrop.ButtonPanel";
            this.buttonPanel.Location = new System.Drawing.Point(704, 241);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(320, 520);
            this.buttonPanel.TabIndex = 48;
            // 
            // warningGlyph
            // 
            this.warningGlyph.DatabaseKey = "TN6ImageCell.WarningGlyph";
            this.warningGlyph.Location = new System.Drawing.Point(32, 712);
            this.warningGlyph.Name = "warningGlyph";
            this.warningGlyph.Size = new System.Drawing.Size(22, 21);
            this.warningGlyph.TabIndex = 5;
            // 
            // warningLabel
            // 
            this.warningLabel.DatabaseKey = "FormPhotoIDZoopCrop.LowResWarning";
            this.warningLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.warningLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Hint;
            this.warningLabel.ForeColor = System.Drawing.Color.White;
            this.warningLabel.Location = new System.Drawing.Point(64, 704);
            this.warningLabel.Name = "warningLabel";
            this.warningLabel.Size = new System.Drawing.Size(592, 40);
            this.warningLabel.TabIndex = 15;
            this.warningLabel.Text = "warningLabel";
            this.warningLabel.TextAlignLocked = false;
            this.warningLabel.TextColorKey = null;
            this.warningLabel.TextDatabaseKey = "FormPhotoIDZoopCrop.LowResWarning";
            this.warningLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Hint;
            this.warningLabel.TextMargin = 0;
            this.warningLabel.TextOpacity = 255;
            this.warningLabel.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.warningLabel.TextUseParentText = true;
            this.warningLabel.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // chinDragBtn
            // 
            this.chinDragBtn.DatabaseKey = "FormIDPhotoImageEdit.ChinButton";
            this.chinDragBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.chinDragBtn.Hilighted = false;
            this.chinDragBtn.Location = new System.Drawing.Point(600, 368);
            this.chinDragBtn.MaxX = 2000;
            this.chinDragBtn.MaxY = 2000;
            this.chinDragBtn.MinX = -2000;
            this.chinDragBtn.MinY = -2000;
            this.chinDragBtn.Name = "chinDragBtn";
            this.chinDragBtn.Size = new System.Drawing.Size(84, 98);
            this.chinDragBtn.TabIndex = 7;
            this.chinDragBtn.Tag = "chin";
            this.chinDragBtn.Text = "Chin";
            this.chinDragBtn.TextAlignLocked = false;
            this.chinDragBtn.TextColorKey = null;
            this.chinDragBtn.TextDatabaseKey = null;
            this.chinDragBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.chinDragBtn.TextMargin = 0;
            this.chinDragBtn.TextOpacity = 255;
            this.chinDragBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.chinDragBtn.TextUseParentText = false;
            this.chinDragBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.chinDragBtn.XLocked = false;
            this.chinDragBtn.YLocked = false;
            this.chinDragBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chinToggle_MouseUp);
            this.chinDragBtn.Repositioned += new System.EventHandler(this.chinToggle_Repositioned);
            this.chinDragBtn.LocationChanged += new System.EventHandler(this.chinToggle_LocationChanged);
            this.chinDragBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chinToggle_MouseDown);
            // 
            // crownDragBtn
            // 
            this.crownDragBtn.DatabaseKey = "FormIDPhotoImageEdit.CrownButton";
            this.crownDragBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.crownDragBtn.Hilighted = false;
            this.crownDragBtn.Location = new System.Drawing.Point(600, 208);
            this.crownDragBtn.MaxX = 2000;
            this.crownDragBtn.MaxY = 2000;
            this.crownDragBtn.MinX = -2000;
            this.crownDragBtn.MinY = -2000;
            this.crownDragBtn.Name = "crownDragBtn";
            this.crownDragBtn.Size = new System.Drawing.Size(84, 98);
            this.crownDragBtn.TabIndex = 8;
            this.crownDragBtn.Tag = "crown";
            this.crownDragBtn.Text = "Top of Head";
            this.crownDragBtn.TextAlignLocked = false;
            this.crownDragBtn.TextColorKey = null;
            this.crownDragBtn.TextDatabaseKey = null;
            this.crownDragBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.crownDragBtn.TextMargin = 0;
            this.crownDragBtn.TextOpacity = 255;
            this.crownDragBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.crownDragBtn.TextUseParentText = false;
            this.crownDragBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.crownDragBtn.XLocked = false;
            this.crownDragBtn.YLocked = false;
            this.crownDragBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.crownToggle_MouseUp);
            this.crownDragBtn.Repositioned += new System.EventHandler(this.crownToggle_Repositioned);
            this.crownDragBtn.LocationChanged += new System.EventHandler(this.crownToggle_LocationChanged);
            this.crownDragBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.crownToggle_MouseDown);
            // 
            // centerDragBtn
            // 
            this.centerDragBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.centerDragBtn.DatabaseKey = "FormIDPhotoImageEdit.CenterButton";
            this.centerDragBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.centerDragBtn.Hilighted = false;
            this.centerDragBtn.Location = new System.Drawing.Point(352, 88);
            this.centerDragBtn.MaxX = 2000;
            this.centerDragBtn.MaxY = 2000;
            this.centerDragBtn.MinX = -2000;
            this.centerDragBtn.MinY = -2000;
            this.centerDragBtn.Name = "centerDragBtn";
            this.centerDragBtn.Size = new System.Drawing.Size(69, 107);
            this.centerDragBtn.TabIndex = 9;
            this.centerDragBtn.Tag = "center";
            this.centerDragBtn.Text = "Center";
            this.centerDragBtn.TextAlignLocked = false;
            this.centerDragBtn.TextColorKey = null;
            this.centerDragBtn.TextDatabaseKey = null;
            this.centerDragBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.centerDragBtn.TextMargin = 0;
            this.centerDragBtn.TextOpacity = 255;
            this.centerDragBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.centerDragBtn.TextUseParentText = false;
            this.centerDragBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.centerDragBtn.XLocked = false;
            this.centerDragBtn.YLocked = false;
            this.centerDragBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.noseToggle_MouseUp);
            this.centerDragBtn.Repositioned += new System.EventHandler(this.noseToggle_Repositioned);
            this.centerDragBtn.LocationChanged += new System.EventHandler(this.noseToggle_LocationChanged);
            this.centerDragBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.noseToggle_MouseDown);
            // 
            // rotatePic
            // 
            this.rotatePic.DatabaseKey = "Edit.Rotate";
            this.rotatePic.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.rotatePic.Hilighted = false;
            this.rotatePic.Location = new System.Drawing.Point(832, 296);
            this.rotatePic.Name = "rotatePic";
            this.rotatePic.Size = new System.Drawing.Size(79, 79);
            this.rotatePic.TabIndex = 49;
            this.rotatePic.Text = "imageButton1";
            this.rotatePic.TextAlignLocked = false;
            this.rotatePic.TextColorKey = null;
            this.rotatePic.TextDatabaseKey = null;
            this.rotatePic.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Normal;
            this.rotatePic.TextMargin = 0;
            this.rotatePic.TextOpacity = 255;
            this.rotatePic.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rotatePic.TextUseParentText = false;
            this.rotatePic.Trimming = System.Drawing.StringTrimming.Word;
            this.rotatePic.Click += new System.EventHandler(this.rotatePic_Click);
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = "FormComboLayout.Rotate";
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
            this.transparentLabel3.ForeColor = System.Drawing.Color.White;
            this.transparentLabel3.Location = new System.Drawing.Point(832, 376);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(72, 32);
            this.transparentLabel3.TabIndex = 51;
            this.transparentLabel3.Text = "transparentLabel3";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = "FormComboLayout.Rotate";
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Title;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = 255;
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormPhotoIDZoomCrop
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.rotatePic);
            this.Controls.Add(this.warningLabel);
            this.Controls.Add(this.warningGlyph);
            this.Controls.Add(this.chinDragBtn);
            this.Controls.Add(this.crownDragBtn);
            this.Controls.Add(this.centerDragBtn);
            this.Controls.Add(this.axImxViewer);
            this.Controls.Add(this.setupPanel);
            this.Controls.Add(this.buttonPanel);
            this.MessageTextKey = "FormPhotoIDZoomCrop.Message";
            this.Name = "FormPhotoIDZoomCrop";
            this.ShowInTaskbar = false;
            this.Text = "FormPhotoIDZoomCrop";
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.setupPanel, 0);
            this.Controls.SetChildIndex(this.axImxViewer, 0);
            this.Controls.SetChildIndex(this.centerDragBtn, 0);
            this.Controls.SetChildIndex(this.crownDragBtn, 0);
            this.Controls.SetChildIndex(this.chinDragBtn, 0);
            this.Controls.SetChildIndex(this.warningGlyph, 0);
            this.Controls.SetChildIndex(this.warningLabel, 0);
            this.Controls.SetChildIndex(this.rotatePic, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Builds the designer controls, creates the logger and hides the base platform button;
        /// controller-dependent setup waits until KioskViewActivated.
        /// </summary>
        public FormPhotoIDZoomCrop(ViewSettings viewSettings) : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		    _logger = new LoggingHelper("FormPhotoIDZoomCrop");
			//
			// Prohibit the base class button(s) from being used
			// 
			ButtonPlatformVisible = false;

            MessageTextKey = "FormPhotoIDZoomCrop.Message";
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; everything else is released by the
            // base class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
	
        #region KioskViewActivated
        /// <summary>
        /// called when this view is about to be activated
        /// </summary>
        public void KioskViewActivated()
        {
            // Whether the crop rectangle is drawn depends on the controller, so this is set again
            // on every activation.
            axImxViewer.ShowRoi = MyController.ShowRoiBox;

            warningGlyph.Visible = false;
            warningLabel.Visible = false;
            // Resets the change flag and the render guard so that each activation starts clean.
            _changesMade = false;
            _rendering = false;
            
            // Must run before RegionOfInterest is read so that the crop below comes from the
            // current edit parameters.
            MyController.LoadEditParameters();

            Roi CurrAttr = MyController.RegionOfInterest;
            _roiTop = (float)CurrAttr.YLoc;
            _roiLeft = (float)CurrAttr.XLoc;
            _roiHeight = (float)CurrAttr.Height;
            _roiWidth = (float)CurrAttr.Width;

            // storing original values in case of warning
            _roiTopOrig = (float)CurrAttr.YLoc;
            // Copies of the same values; CalcRoi falls back to these, not to the last good crop.
            _roiLeftOrig = (float)CurrAttr.XLoc;
            _roiHeightOrig = (float)CurrAttr.Height;
            _roiWidthOrig = (float)CurrAttr.Width;

            // Tells the controller this session edits the crop.
            MyController.EditMode = "CROP";

   			// Hidden until RefreshForm makes it visible with the guidelines already set, so a
   			// failed render leaves it hidden.
   			axImxViewer.Visible = false;
            SetPreviewerImage();
            
            // After a failed render the guidelines and handles are not set up; the error dialog
            // comes later from the timer.
            if (!m_bBadImage)
            {
                RefreshForm();
                PlayAudio();
            }
            // expose viewer to the controller
            MyController.axImxViewer = axImxViewer;

            // delay before starting

            DelayTimer = new System.Windows.Forms.Timer();
            // The failure check runs on a timer tick from the message loop after activation
            // returns, 500 ms later, rather than inside activation.
            DelayTimer.Tick += new EventHandler(ReadyToStart);
            DelayTimer.Interval = 500;
            DelayTimer.Start();
        }

        /// <summary>
        /// Stops, unhooks and disposes the timer so the check runs once per activation, then
        /// reports any render failure.
        /// </summary>
        private void ReadyToStart(object myObject, EventArgs myEventArgs)
        {
            DelayTimer.Stop();
            DelayTimer.Enabled = false;
            DelayTimer.Tick -= new EventHandler(ReadyToStart);
            DelayTimer.Dispose();
            DelayTimer = null;

            HandleRenderFailure();
        }
        #endregion

        /// <summary>
        /// With an out-of-bounds crop the alert is shown and the method returns without saving or
        /// calling the base action. Otherwise the viewer's rectangle is written to the controller
        /// before the base action proceeds.
        /// </summary>
        public override void HandleAction()
        {
            if (_showBadCropWarning)
            {
                KioskMessageBox dialog = new KioskMessageBox();
                dialog.TextColor = Color.White;
                dialog.LabelDatabaseKeys = "Common.OK";
                dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
                dialog.MessageDatabaseKey = "FormPhotoIDZoopCrop.CropWarningDialog";
                dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
                dialog.ShowDialog();
                return; 
            }
            else
            {
                UpdateROI(); 
                base.HandleAction(); 
            }
         }
		
        /// <summary>
        /// If the user has made any changes to the roi then display a warning to let him know
        /// that to keep those changes he must press the same button again.
        /// </summary>
        /// <returns>true if user wants to discard edit changes, otherwise false</returns>
        protected override bool VerifyPrevious()
        {
            // The warning is shown unconditionally; its answer decides whether the edit is
            // abandoned.
            bool discardChanges = ShowDiscardChangesWarning();
            return discardChanges;
        }

        #region Discard Changes Warning

        /// <summary>
        /// Displays a warning when the user forgets whether or not he has made a change and clicks the same
        /// button again.
        /// </summary>
        /// <returns>true if user wants to discard edit changes, otherwise false</returns>
        private bool ShowDiscardChangesWarning()
        {
            // Modal two-button prompt; index 0 is the first key in ButtonDatabaseKeys.
            // Auto-dismiss is configured to that button but disabled with zero seconds.
            KioskMessageBox dialog = new KioskMessageBox();
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            dialog.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0; // no auto dismiss by default
            dialog.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";

            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialog.Owner = (Form)this;
            dialog.ShowDialog();

            // True only when the first button, the confirm choice, was pressed.
            return (dialog.ButtonPressed == 0);
        }
        #endregion

        #region KioskFormBase Implementations

        /// <summary>
        /// Give the child form instance a chance to influence 
        /// whether the form is displayed
        /// </summary>
        public override ViewChange InitializeKioskFormView()
        {
            // A missing controller stops the view. In debug mode MyController returns the dummy,
            // so this branch is not reached there.
            if (MyController == null)
            {
                _logger.LogInfo("Controller id null");
                return ViewChange.Stop;
            }

            // Parameters are loaded here as well so that ShouldShowView decides on current data;
            // activation loads them again.
            MyController.LoadEditParameters();

            return MyController.ShouldShowView();
        }

        #endregion

        #region IKioskActionSettings Members

        /// <summary>
        /// The Done action button is always shown, with fixed graphic and text keys.
        /// </summary>
        public bool ActionVisible
        {
            get { return true; }
        }

        public string ActionGraphicKey
        {
            get { return ("Navigate.Action.Done"); }
        }

        public string ActionTextKey
        {
            get { return ("Common.Done"); }
        }

        #endregion

        #region Set and Display Image
        /// <summary>
        /// Render the thumbnail image into an image and then assign the image in the picture
        /// box.  Not HdImage Resolution. 
        /// </summary>
        ///
        private void SetPreviewerImage()
        {
            // Cleared first so that a successful render after an earlier failure is no longer
            // treated as bad.
            m_bBadImage = false;
            try
            {
            // get largest viewing dimension
            int maxDim = (axImxViewer.Width > axImxViewer.Height) ? axImxViewer.Width : axImxViewer.Height;

            // Render an image 
            Image img = MyController.GetPreviewImage(maxDim);
            // The render is sized to the larger viewer dimension, for example 564 for the 564x536
            // viewer.
            axImxViewer.Image = img;

            // calculate the aspect of the roi region in destination units
            Roi Attr = MyController.RegionOfInterest;
            double roiWidthPixels = img.Width * Attr.Width;
            double roiHeightPixels = img.Height * Attr.Height;
            // Example: a 400x500 preview with a crop of 0.5 by 0.8 gives 200/400 = 0.5. A 300x200
            // pixel crop gives 1.5, which is inverted to about 0.667, so the ratio is always
            // portrait.
            _destAR = (float)(roiWidthPixels / roiHeightPixels);
            if (_destAR > 1.0)
                _destAR = 1f / _destAR;
            }
            catch (Exception ex)
            {
                // Any exception, including one from a null preview image, marks the image as bad
                // instead of propagating.
                _logger.LogErr("Exception occurred in FormPhotoIDZoomCrop.SetPreviewerImage() : {0}.", ex.Message);
                m_bBadImage = true;
            }
        }
        #endregion

        #region drag buttons
        /// <summary>
        /// Converts the handle's vertical centre to a fraction of viewer height and moves the crown
        /// guideline to it. The crop is recalculated but redrawn only on Repositioned.
        /// </summary>
        private void crownToggle_LocationChanged(object sender, EventArgs e)
        {
            if (!_settingRoi)
            {
                System.Drawing.Point loc = crownDragBtn.Location;
                // Example: viewer at y=200 with height 536 and a handle of height 98 at y=400
                // gives (400 + 49 - 200) / 536, about 0.465. Height/2 uses integer division.
                float newCrown = ((float)(loc.Y + crownDragBtn.Height / 2 - axImxViewer.Location.Y)) / axImxViewer.Height;
                // Repaints the parent and then the viewer immediately so the guideline follows the
                // drag without waiting for queued paints.
                Parent.Update();

                axImxViewer.SetHorzGuideline("crown", newCrown);
                axImxViewer.Update();

                CalcRoi(_composeMode);
            }

            // min chin position determined by crown toggle location
            chinDragBtn.MinY = crownDragBtn.Location.Y + crownDragBtn.Height + 1;
        }

        /// <summary>
        /// Same conversion as the crown handler but on the X axis: the handle's horizontal centre
        /// becomes a fraction of the viewer width for the center guideline.
        /// </summary>
        private void noseToggle_LocationChanged(object sender, EventArgs e)
        {
            if (!_settingRoi)
            {
                System.Drawing.Point loc = centerDragBtn.Location;
                float newCenter = ((float)(loc.X + centerDragBtn.Width / 2 - axImxViewer.Location.X)) / axImxViewer.Width;
                Parent.Update();

                axImxViewer.SetVertGuideline("center", newCenter);
                axImxViewer.Update();

                CalcRoi(_composeMode);
            }
        }

        /// <summary>
        /// Mirror of the crown handler for the chin guideline.
        /// </summary>
        private void chinToggle_LocationChanged(object sender, EventArgs e)
        {
            if (!_settingRoi)
            {
                System.Drawing.Point loc = chinDragBtn.Location;
                float newChin = ((float)(loc.Y + chinDragBtn.Height / 2 - axImxViewer.Location.Y)) / axImxViewer.Height;
                Parent.Update();

                axImxViewer.SetHorzGuideline("chin", newChin);
                axImxViewer.Update();

                CalcRoi(_composeMode);
            }
            // max crown position determined by chin toggle location
            crownDragBtn.MaxY = chinDragBtn.Location.Y - crownDragBtn.Height - 1;
        }

        /// <summary>
        /// "none" makes SetRoi apply the rectangle that CalcRoi last computed without moving any
        /// handle. The crop is then pushed to the controller and the warnings refreshed.
        /// </summary>
        private void crownToggle_Repositioned(object sender, EventArgs e)
        {
            SetRoi("none");
            UpdateROI();
            UpdateLowResWarning();
        }

        /// <summary>
        /// Same sequence as for the crown handle.
        /// </summary>
        private void chinToggle_Repositioned(object sender, EventArgs e)
        {
            SetRoi("none");
            UpdateROI();
            UpdateLowResWarning();
        }

        /// <summary>
        /// Same sequence as for the crown handle.
        /// </summary>
        private void noseToggle_Repositioned(object sender, EventArgs e)
        {
            SetRoi("none");
            UpdateROI();
            UpdateLowResWarning();
        }

        /// <summary>
        /// Marks the center guideline as active so the viewer draws it in its active colour while
        /// it is dragged.
        /// </summary>
        private void noseToggle_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _composeMode = "center";
            axImxViewer.ActiveGuideline = _composeMode;
        }

        /// <summary>
        /// Marks the chin guideline as active during the drag.
        /// </summary>
        private void chinToggle_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _composeMode = "chin";
            axImxViewer.ActiveGuideline = _composeMode;
        }

        /// <summary>
        /// Marks the crown guideline as active during the drag.
        /// </summary>
        private void crownToggle_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _composeMode = "crown";
            axImxViewer.ActiveGuideline = _composeMode;
        }

        /// <summary>
        /// Releasing any handle clears the active guideline.
        /// </summary>
        private void noseToggle_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _composeMode = "none";
            axImxViewer.ActiveGuideline = _composeMode;
        }

        private void chinToggle_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _composeMode = "none";
            axImxViewer.ActiveGuideline = _composeMode;
        }

        private void crownToggle_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _composeMode = "none";
            axImxViewer.ActiveGuideline = _composeMode;
        }
        #endregion

        /// <summary>
        /// Low resolution takes precedence over a bad crop; both share one label, which is switched
        /// by changing its DatabaseKey.
        /// </summary>
        private void UpdateLowResWarning()
        {
            if (MyController.ShouldShowLowResWarning)
            {
                warningLabel.DatabaseKey = "FormPhotoIDZoopCrop.LowResWarning";
                warningGlyph.Visible = true;
                warningLabel.Visible = true;
                _logger.LogInfo("Low Res Warning");
            }
            else if (_showBadCropWarning)
            {
                warningLabel.DatabaseKey = "FormPhotoIDZoopCrop.CropWarning";
                warningGlyph.Visible = true;
                warningLabel.Visible = true;
                _logger.LogInfo("Bad Crop Warning");
            }
            else
            {
                warningGlyph.Visible = false;
                warningLabel.Visible = false;
            }
        }

        #region roi functions
        /// <summary>
        /// Reads the rectangle from the viewer, not from the _roi fields, so SetRoi must run first
        /// for the newest CalcRoi result to be saved.
        /// </summary>
        private void UpdateROI()
        {
            //
            // Here's how the Roi works
            // XLoc and YLoc represent the upper left hand corner of the Roi.  The Width and Height are both 
            // specified as percentages relative to the image, so that if the image size changes, the Roi will
            // remain correct
            // 
            System.Drawing.RectangleF imgRoi = axImxViewer.Roi;
            Roi Attr = new Roi();
            Attr.XLoc = (double)imgRoi.Left;
            Attr.YLoc = (double)imgRoi.Top;
            Attr.Width = (double)imgRoi.Width;
            Attr.Height = (double)imgRoi.Height;
            MyController.RegionOfInterest = Attr;
        }
        #endregion
        /// <summary>
        /// Derives the crop from the three guidelines. Its argument is not read; the result is
        /// stored in the _roi fields and _showBadCropWarning.
        /// </summary>
        private void CalcRoi(string buttonToMove)
        {
            _adultHeadPercent = (float)MyController.PassportGuideHeadPercentage / 100.0f;
            float nAdultAboveCrownPct = (float)MyController.PassportGuideAboveCrownPercentage / 100.0f;
            // Example: head 70 and above-crown 50 give 0.7 and (1 - 0.7) * 0.5 = 0.15. The result
            // is capped at 0.25.
            _adultCrownPercent = (1.0f - _adultHeadPercent) * nAdultAboveCrownPct;
            if (_adultCrownPercent >= 0.25f)
                _adultCrownPercent = 0.25f;

            // In adult mode the passport values replace the configured ones, and the replaced
            // values stay in the fields for later calls.
            if (MyController.CropModeAdult)
            {
                _configHeadPercent = _adultHeadPercent;
                _configCrownPercent = _adultCrownPercent;
            }

            float crown = axImxViewer.GetHorzGuideline("crown");
            float chin = axImxViewer.GetHorzGuideline("chin");
            float center = axImxViewer.GetVertGuideline("center");

            float imgWidth = axImxViewer.Image.Width;
            float imgHeight = axImxViewer.Image.Height;
            float crownPixels = imgHeight * crown;
            float chinPixels = imgHeight * chin;
            float centerPixels = imgWidth * center;

            float deltaPixels = chinPixels - crownPixels;

            // Example: a 400x500 image with crown 0.2, chin 0.6 and center 0.5 gives a head of 300
            // - 100 = 200 px, so the height is 200 / 0.8 = 250. With _destAR 0.8 the width is 200.
            float roiH = (float)(deltaPixels * (1.0 / (_configHeadPercent)));
            float roiW = roiH * _destAR;

            // Continuing the example: top = 100 - 0.1 * 250 = 75 and left = 200 - 100 = 100. In
            // fractions that is top 0.15, left 0.25, width 0.5 and height 0.5.
            float roiTop = (float)(crownPixels - _configCrownPercent * roiH);
            float roiLeft = (float)(centerPixels - (roiW / 2.0));


            float roiYorig = roiTop / imgHeight;
            float roiXorig = roiLeft / imgWidth;
            float roiWorig = roiW / imgWidth;
            float roiHorig = roiH / imgHeight;


            // Rejects a crop that starts outside the image, extends past its right or bottom edge,
            // or has no positive size. A chin above the crown makes the height negative and is
            // rejected here.
            if (roiYorig < 0 || roiYorig >= 1 || roiXorig < 0 || roiXorig >= 1 || roiWorig <= 0 || roiHorig <= 0 || (roiXorig + roiWorig) > 1 || (roiYorig + roiHorig) > 1)
            {
                _showBadCropWarning = true;
                _roiLeft = _roiLeftOrig;
                _roiTop = _roiTopOrig;
                _roiWidth = _roiWidthOrig;
                _roiHeight = _roiHeightOrig;
            }
            else
            {
                _showBadCropWarning = false;
                _roiLeft = roiXorig;
                _roiTop = roiYorig;
                _roiWidth = roiWorig;
                _roiHeight = roiHorig;
            }
        }

        /// <summary>
        /// Position and resize the roi rectangle to be consistent with the ROI, and position
        /// the compose buttons to be consstent with the guidelines in the view.
        /// </summary>
        /// <remarks>
        /// ROI coordinates are 0 - 1
        /// Guideline coords are 0 to 1 relative to view size
        /// </remarks>
        private void SetRoi(string buttonToMove)
        {
            // Handle moves below would otherwise re-enter CalcRoi through LocationChanged.
            _settingRoi = true; // Calling this turns on _settingRoi to prevent exceptions from events that call this method

            float newCrown = axImxViewer.GetHorzGuideline("crown");
            float newChin = axImxViewer.GetHorzGuideline("chin");
            float newCenter = axImxViewer.GetVertGuideline("center");

            // Rectangle in image fractions, taken from the last CalcRoi result or from the
            // activation values.
            axImxViewer.Roi = new System.Drawing.RectangleF(_roiLeft, _roiTop, _roiWidth, _roiHeight);

            // The crown and chin handles sit just right of the viewer, centred vertically on their
            // guideline. "all" moves every handle and "none" moves none.
            if (buttonToMove.Equals("crown") || buttonToMove.Equals("all"))
            {
                crownDragBtn.Location = new System.Drawing.Point((axImxViewer.Location.X + axImxViewer.Width),
                    axImxViewer.Location.Y + (int)(newCrown * axImxViewer.Height) - crownDragBtn.Height / 2);
            }
            if (buttonToMove.Equals("chin") || buttonToMove.Equals("all"))
            {
                chinDragBtn.Location = new System.Drawing.Point((axImxViewer.Location.X + axImxViewer.Width),
                    axImxViewer.Location.Y + (int)(newChin * axImxViewer.Height) - chinDragBtn.Height / 2);
            }
            if (buttonToMove.Equals("center") || buttonToMove.Equals("all"))
            {
                // The center handle sits directly above the viewer, centred horizontally on its
                // guideline.
                centerDragBtn.Location = new System.Drawing.Point(axImxViewer.Location.X + (int)(newCenter * axImxViewer.Width) - centerDragBtn.Width / 2,
                    axImxViewer.Location.Y - centerDragBtn.Height);
            }

            axImxViewer.Update(); // update screen after all 3 buttons have been positioned.
            _settingRoi = false;  // unlock repositioned event
        }

        /// <summary>
        /// check for Image access failure and send this form to the 
        /// error controller
        /// </summary>
        private void HandleRenderFailure()
        {
            // make this dialog and hop out of here in case of a render error
            if (m_bBadImage)
            {
                // Modal alert shown before control passes to the controller's render-error
                // handling.
                KioskMessageBox dialog = new KioskMessageBox();
                dialog.TextColor = Color.White;
                dialog.LabelDatabaseKeys = "Common.OK";
                dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
                dialog.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";

                dialog.ShowDialog();
                MyController.HandleRenderError();
            }
        }


        /// <summary>
        /// The flag makes a nested call return immediately. A render error is only logged, and the
        /// flag is cleared afterwards in either case.
        /// </summary>
        private void DisplayImage()
        {
            if (_rendering == true)
                return;

            try
            {
                _rendering = true;
                int maxSize = (axImxViewer.Width > axImxViewer.Height) ? axImxViewer.Width : axImxViewer.Height;
                axImxViewer.Image = MyController.GetPreviewImage(maxSize);
            }
            catch (Exception ex)
            {
                _logger.LogErr("FormPhotoIDZoomCrop: exception rendering image in viewer in constructor : {0}.", ex.Message);
            }

            _rendering = false;
        }

        #region RefreshForm
        /// <summary>
        /// Order matters: the guidelines are set first, then the crop is computed, drawn and saved,
        /// and only then are the drag limits applied.
        /// </summary>
        private void RefreshForm() 
        {
            // I need to set the visibility property of the new objects BEFORE the previewer
            //  because the Previewer triggers events in these windows

            axImxViewer.Visible = true;
            chinDragBtn.Visible = true;
            crownDragBtn.Visible = true;
            centerDragBtn.Visible = true;

            
            // finding position of elements from the roi values
            axImxViewer.SetHorzGuideline("crown", _crownPercent);
            // The guidelines are placed at the default fractions, not derived from the
            // controller's crop, so every refresh starts from 0.3, 0.7 and 0.5.
            axImxViewer.SetHorzGuideline("chin", _chinPercent);
            axImxViewer.SetVertGuideline("center", _centerPercent);

            // Computes the crop for the default guidelines; SetRoi then places all three handles
            // from them.
            CalcRoi("all");
            SetRoi("all");              // update roi representation
            UpdateROI();                // update our rendering objects representation of the roi
            UpdateLowResWarning();

            // setting limits on dragging
            crownDragBtn.MinY = (axImxViewer.Location.Y - crownDragBtn.Height / 2);
            // The handle's centre can travel from the top to the bottom of the viewer, for example
            // MinY 151 and MaxY 687 for a viewer at y=200 with height 536. This limit replaces the
            // one the LocationChanged handlers set.
            crownDragBtn.MaxY = (axImxViewer.Location.Y + axImxViewer.Height - crownDragBtn.Height / 2);
            crownDragBtn.XLocked = true;

            chinDragBtn.MinY = (axImxViewer.Location.Y - chinDragBtn.Height / 2);
            chinDragBtn.MaxY = (axImxViewer.Location.Y + axImxViewer.Height - chinDragBtn.Height / 2);
            chinDragBtn.XLocked = true;

            // The center handle can move only horizontally across the viewer's width.
            centerDragBtn.MinX = (axImxViewer.Location.X - centerDragBtn.Width / 2);
            centerDragBtn.MaxX = (axImxViewer.Location.X + axImxViewer.Width - centerDragBtn.Width / 2);
            centerDragBtn.YLocked = true;
	    }
        #endregion


        #region rotate pic

        /// <summary>
        /// After the controller rotates, its parameters are reloaded, the preview is re-rendered,
        /// which also recomputes _destAR, and the form is refreshed, which resets the guidelines to
        /// their defaults.
        /// </summary>
        private void rotatePic_Click(object sender, EventArgs e)
        {
            MyController.rotatePicClicked();
            MyController.LoadEditParameters();
            SetPreviewerImage();
            RefreshForm();
        }
        #endregion
    }
}
