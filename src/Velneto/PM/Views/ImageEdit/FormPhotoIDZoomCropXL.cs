/*
 * Crop editor for ID photos. The user drags three buttons to place a crown line, a chin line and a
 * vertical center line over a preview image, and the form turns those lines into a normalized crop
 * rectangle with a fixed aspect ratio. While a button is dragged, its LocationChanged handler
 * converts its position into a guideline fraction and calls CalcRoi, which stores the rectangle in
 * the _roi fields. On release, SetRoi shows the rectangle in the viewer and UpdateROI copies it to
 * the controller. KioskViewActivated has to run first: it loads the controller parameters, keeps
 * the starting rectangle as a fallback and loads the preview whose shape sets the aspect ratio.
 */
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponentsXL;
using Velneto.PM.Views.ImageEdit;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Edit logic and persisted state go through MyController. The form keeps only the guideline,
    /// aspect-ratio and rectangle state it needs to draw and validate the crop.
    /// </summary>
    public class FormPhotoIDZoomCropXL : KioskEditFormBaseXL, IKioskActionSettings, IKioskViewTransition
    {
        private System.ComponentModel.Container components = null;
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        private DummyController _dummy;
        private IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// Guideline being dragged: "chin", "crown", "center" or "none". The same value is passed
        /// to the viewer as ActiveGuideline.
        /// </summary>
        private string _composeMode = "chin";
        /// <summary>
        /// Fraction of the crop height that the crown-to-chin span should fill. CalcRoi overwrites
        /// it with the adult value when CropModeAdult is set.
        /// </summary>
        private double _configHeadPercent = 0.8;
        /// <summary>
        /// Fraction of the crop height placed above the crown line.
        /// </summary>
        private double _configCrownPercent = 0.1;
        private bool _rendering = false;
        /// <summary>
        /// Width over height of the crop, kept at or below 1 by SetPreviewerImage. CalcRoi
        /// multiplies the crop height by it to get the crop width.
        /// </summary>
        private float _destAR = 1.0F;
        private Timer DelayTimer;
        private GuidelineImageViewer axImxViewer;

        private ImageBox warningGlyph;
        private TransparentLabel warningLabel;
        private ImageBox setupPanel;

        private DragButton chinDragBtn;
        private DragButton crownDragBtn;
        private DragButton centerDragBtn;

        /// <summary>
        /// Starting guideline positions, as fractions of viewer height for crown and chin and of
        /// viewer width for center. RefreshForm applies them on activation and after each rotation.
        /// </summary>
        private float _crownPercent = 0.3f;
        private float _chinPercent = 0.7f;
        private float _centerPercent = 0.5f;
        /// <summary>
        /// True while SetRoi moves the buttons itself, so the LocationChanged handlers do not
        /// recompute the rectangle from positions being set in code.
        /// </summary>
        private bool _settingRoi = false;
        /// <summary>
        /// Current crop, normalized to 0..1 of image width and height. CalcRoi writes it and SetRoi
        /// displays it.
        /// </summary>
        private float _roiTop;
        private float _roiLeft;
        private float _roiWidth;
        private float _roiHeight;

        /// <summary>
        /// Rectangle read from the controller on activation. CalcRoi falls back to it when the
        /// guideline crop would leave the image.
        /// </summary>
        private float _roiTopOrig;
        private float _roiLeftOrig;
        private float _roiWidthOrig;
        private float _roiHeightOrig;

        /// <summary>
        /// Set when the preview fails to load. It skips RefreshForm, silences AudioKey and makes
        /// HandleRenderFailure show the error dialog.
        /// </summary>
        private bool m_bBadImage;
        /// <summary>
        /// Set by CalcRoi for an out-of-bounds crop. While it is true, HandleAction will not leave
        /// the view.
        /// </summary>
        private bool _showBadCropWarning = false;
        private float _adultCrownPercent;
        private float _adultHeadPercent;
        private ImageButtonWithLabel rotatePic_WL;

        public FormPhotoIDZoomCropXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            if (_logger == null)
                _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormPhotoIDZoomCrop");
            base.MessageTextKey = "FormPhotoIDZoomCrop.Message";
        }

        /// <summary>
        /// Each SetChildIndex(..., 0) below brings its control to the front, so the last call wins.
        /// warningGlyph ends frontmost, then the viewer, the rotate button, the warning label and
        /// the chin, crown and center buttons, with setupPanel behind them all. RefreshForm later
        /// replaces the ±2000 drag limits set here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPhotoIDZoomCropXL));
            this.axImxViewer = new Velneto.RetailPlatform.Gui.WinForm.GuidelineImageViewer();
            this.setupPanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.warningGlyph = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.warningLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.chinDragBtn = new Velneto.RetailPlatform.Gui.WinForm.DragButton();
            this.crownDragBtn = new Velneto.RetailPlatform.Gui.WinForm.DragButton();
            this.centerDragBtn = new Velneto.RetailPlatform.Gui.WinForm.DragButton();
            this.rotatePic_WL = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // axImxViewer
            // 
            this.axImxViewer.ActiveGuidelineColor = System.Drawing.Color.Yellow;
            this.axImxViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.axImxViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.axImxViewer.ForeColor = System.Drawing.Color.White;
            this.axImxViewer.HilightColor = System.Drawing.Color.Red;
            this.axImxViewer.Hilighted = false;
            this.axImxViewer.Location = new System.Drawing.Point(378, 258);
            this.axImxViewer.Name = "axImxViewer";
            this.axImxViewer.NonActiveGuidelineColor = System.Drawing.Color.Gray;
            this.axImxViewer.Roi = ((System.Drawing.RectangleF)(resources.GetObject("axImxViewer.Roi")));
            this.axImxViewer.ShowRoi = false;
            this.axImxViewer.Size = new System.Drawing.Size(722, 722);
            this.axImxViewer.TabIndex = 46;
            // 
            // setupPanel
            // 
            this.setupPanel.DatabaseKey = "Common.LargeBackground";
            this.setupPanel.IdentifierForControl = "Common.LargeBackground";
            this.setupPanel.Location = new System.Drawing.Point(129, 108);
            this.setupPanel.Name = "setupPanel";
            this.setupPanel.Size = new System.Drawing.Size(1226, 950);
            this.setupPanel.StaticContentControl = false;
            this.setupPanel.TabIndex = 47;
            // 
            // warningGlyph
            // 
            this.warningGlyph.DatabaseKey = "TN8ImageCellXL.WarningGlyph";
            this.warningGlyph.IdentifierForControl = "TN8ImageCellXL.WarningGlyph";
            this.warningGlyph.Location = new System.Drawing.Point(726, 986);
            this.warningGlyph.Name = "warningGlyph";
            this.warningGlyph.Size = new System.Drawing.Size(25, 23);
            this.warningGlyph.StaticContentControl = false;
            this.warningGlyph.TabIndex = 5;
            // 
            // warningLabel
            // 
            this.warningLabel.DatabaseKey = "FormPhotoIDZoopCrop.LowResWarning";
            this.warningLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.warningLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Size1;
            this.warningLabel.ForeColor = System.Drawing.Color.White;
            this.warningLabel.IdentifierForControl = null;
            this.warningLabel.Location = new System.Drawing.Point(234, 1028);
            this.warningLabel.Name = "warningLabel";
            this.warningLabel.Size = new System.Drawing.Size(1010, 24);
            this.warningLabel.StaticContentControl = true;
            this.warningLabel.TabIndex = 15;
            this.warningLabel.Text = "warningLabel";
            this.warningLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.warningLabel.TextAlignLocked = false;
            this.warningLabel.TextColorKey = null;
            this.warningLabel.TextDatabaseKey = "FormPhotoIDZoopCrop.LowResWarning";
            this.warningLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Size1;
            this.warningLabel.TextMargin = 0;
            this.warningLabel.TextOpacity = ((byte)(255));
            this.warningLabel.TextTrimming = System.Drawing.StringTrimming.EllipsisCharacter;
            this.warningLabel.TextUseParentText = true;
            this.warningLabel.Trimming = System.Drawing.StringTrimming.EllipsisCharacter;
            // 
            // chinDragBtn
            // 
            this.chinDragBtn.DatabaseKey = "FormIDPhotoImageEdit.ChinButton";
            this.chinDragBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Size2;
            this.chinDragBtn.Hilighted = false;
            this.chinDragBtn.IdentifierForControl = null;
            this.chinDragBtn.Location = new System.Drawing.Point(1097, 418);
            this.chinDragBtn.MaxX = 2000;
            this.chinDragBtn.MaxY = 2000;
            this.chinDragBtn.MinX = -2000;
            this.chinDragBtn.MinY = -2000;
            this.chinDragBtn.Name = "chinDragBtn";
            this.chinDragBtn.SecureLogging = false;
            this.chinDragBtn.Size = new System.Drawing.Size(118, 138);
            this.chinDragBtn.StaticContentControl = true;
            this.chinDragBtn.TabIndex = 7;
            this.chinDragBtn.Tag = "chin";
            this.chinDragBtn.Text = "Chin";
            this.chinDragBtn.TextAlignLocked = false;
            this.chinDragBtn.TextColorKey = null;
            this.chinDragBtn.TextDatabaseKey = null;
            this.chinDragBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Size2;
            this.chinDragBtn.TextMargin = 0;
            this.chinDragBtn.TextOpacity = ((byte)(255));
            this.chinDragBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.chinDragBtn.TextUseParentText = false;
            this.chinDragBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.chinDragBtn.XLocked = false;
            this.chinDragBtn.YLocked = false;
            this.chinDragBtn.Repositioned += new System.EventHandler(this.chinToggle_Repositioned);
            this.chinDragBtn.LocationChanged += new System.EventHandler(this.chinToggle_LocationChanged);
            this.chinDragBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chinToggle_MouseDown);
            this.chinDragBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.chinToggle_MouseUp);
            // 
            // crownDragBtn
            // 
            this.crownDragBtn.DatabaseKey = "FormIDPhotoImageEdit.CrownButton";
            this.crownDragBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Size2;
            this.crownDragBtn.Hilighted = false;
            this.crownDragBtn.IdentifierForControl = null;
            this.crownDragBtn.Location = new System.Drawing.Point(1097, 264);
            this.crownDragBtn.MaxX = 2000;
            this.crownDragBtn.MaxY = 2000;
            this.crownDragBtn.MinX = -2000;
            this.crownDragBtn.MinY = -2000;
            this.crownDragBtn.Name = "crownDragBtn";
            this.crownDragBtn.SecureLogging = false;
            this.crownDragBtn.Size = new System.Drawing.Size(118, 138);
            this.crownDragBtn.StaticContentControl = true;
            this.crownDragBtn.TabIndex = 8;
            this.crownDragBtn.Tag = "crown";
            this.crownDragBtn.Text = "Top of Head";
            this.crownDragBtn.TextAlignLocked = false;
            this.crownDragBtn.TextColorKey = null;
            this.crownDragBtn.TextDatabaseKey = null;
            this.crownDragBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Size2;
            this.crownDragBtn.TextMargin = 0;
            this.crownDragBtn.TextOpacity = ((byte)(255));
            this.crownDragBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.crownDragBtn.TextUseParentText = false;
            this.crownDragBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.crownDragBtn.XLocked = false;
            this.crownDragBtn.YLocked = false;
            this.crownDragBtn.Repositioned += new System.EventHandler(this.crownToggle_Repositioned);
            this.crownDragBtn.LocationChanged += new System.EventHandler(this.crownToggle_LocationChanged);
            this.crownDragBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.crownToggle_MouseDown);
            this.crownDragBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.crownToggle_MouseUp);
            // 
            // centerDragBtn
            // 
            this.centerDragBtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.centerDragBtn.DatabaseKey = "FormIDPhotoImageEdit.CenterButton";
            this.centerDragBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Size2;
            this.centerDragBtn.Hilighted = false;
            this.centerDragBtn.IdentifierForControl = null;
            this.centerDragBtn.Location = new System.Drawing.Point(704, 131);
            this.centerDragBtn.MaxX = 2000;
            this.centerDragBtn.MaxY = 2000;
            this.centerDragBtn.MinX = -2000;
            this.centerDragBtn.MinY = -2000;
            this.centerDragBtn.Name = "centerDragBtn";
            this.centerDragBtn.SecureLogging = false;
            this.centerDragBtn.Size = new System.Drawing.Size(99, 143);
            this.centerDragBtn.StaticContentControl = true;
            this.centerDragBtn.TabIndex = 9;
            this.centerDragBtn.Tag = "center";
            this.centerDragBtn.Text = "Center";
            this.centerDragBtn.TextAlignLocked = false;
            this.centerDragBtn.TextColorKey = null;
            this.centerDragBtn.TextDatabaseKey = null;
            this.centerDragBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Size2;
            this.centerDragBtn.TextMargin = 0;
            this.centerDragBtn.TextOpacity = ((byte)(255));
            this.centerDragBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.centerDragBtn.TextUseParentText = false;
            this.centerDragBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.centerDragBtn.UseVisualStyleBackColor = false;
            this.centerDragBtn.XLocked = false;
            this.centerDragBtn.YLocked = false;
            this.centerDragBtn.Repositioned += new System.EventHandler(this.noseToggle_Repositioned);
            this.centerDragBtn.LocationChanged += new System.EventHandler(this.noseToggle_LocationChanged);
            this.centerDragBtn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.noseToggle_MouseDown);
            this.centerDragBtn.MouseUp += new System.Windows.Forms.MouseEventHandler(this.noseToggle_MouseUp);
            // 
            // rotatePic_WL
            // 
            this.rotatePic_WL.ButtonSize = new System.Drawing.Size(111, 91);
            this.rotatePic_WL.Checked = false;
            this.rotatePic_WL.DatabaseKey = "Edit.Rotate";
            this.rotatePic_WL.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Size1;
            this.rotatePic_WL.Hilighted = false;
            this.rotatePic_WL.IdentifierForControl = null;
            this.rotatePic_WL.Location = new System.Drawing.Point(1614, 313);
            this.rotatePic_WL.Name = "rotatePic_WL";
            this.rotatePic_WL.SecureLogging = false;
            this.rotatePic_WL.Size = new System.Drawing.Size(191, 153);
            this.rotatePic_WL.StaticContentControl = true;
            this.rotatePic_WL.TabIndex = 52;
            this.rotatePic_WL.Text = "rotatePic";
            this.rotatePic_WL.TextAlignLocked = false;
            this.rotatePic_WL.TextColorKey = "Dialog.ButtonText";
            this.rotatePic_WL.TextDatabaseKey = "FormBatchCustomSelect2.RotateButton";
            this.rotatePic_WL.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Size1;
            this.rotatePic_WL.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.rotatePic_WL.TextMargin = 0;
            this.rotatePic_WL.TextOpacity = ((byte)(255));
            this.rotatePic_WL.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rotatePic_WL.TextUseParentText = true;
            this.rotatePic_WL.Trimming = System.Drawing.StringTrimming.Word;
            this.rotatePic_WL.UseVisualStyleBackColor = true;
            this.rotatePic_WL.Click += new System.EventHandler(this.rotatePic_Click);
            // 
            // FormPhotoIDZoomCropXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(warningGlyph);
            this.Controls.Add(this.axImxViewer);
            this.Controls.Add(this.rotatePic_WL);
            this.Controls.Add(this.warningLabel);
            this.Controls.Add(this.chinDragBtn);
            this.Controls.Add(this.crownDragBtn);
            this.Controls.Add(this.centerDragBtn);
            this.Controls.Add(this.setupPanel);
            this.MessageTextKey = "FormPhotoIDZoomCrop.Message";
            this.Name = "FormPhotoIDZoomCropXL";
            this.ShowInTaskbar = false;
            this.Text = "FormPhotoIDZoomCropXL";
            this.Controls.SetChildIndex(this.setupPanel, 0);
            this.Controls.SetChildIndex(this.centerDragBtn, 0);
            this.Controls.SetChildIndex(this.crownDragBtn, 0);
            this.Controls.SetChildIndex(this.chinDragBtn, 0);
            this.Controls.SetChildIndex(this.warningLabel, 0);
            this.Controls.SetChildIndex(this.rotatePic_WL, 0);
            this.Controls.SetChildIndex(this.axImxViewer, 0);
            this.Controls.SetChildIndex(warningGlyph, 0);
            this.ResumeLayout(false);
        }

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

        public void KioskViewActivated()
        {
            axImxViewer.ShowRoi = MyController.ShowRoiBox;

            warningGlyph.Visible = false;
            this.warningLabel.Visible = false;
            _changesMade = false;
            _rendering = false;

            // Parameters are reloaded before RegionOfInterest is read, because that one rectangle
            // becomes both the current crop and the fallback.
            MyController.LoadEditParameters();

            Roi roi = MyController.RegionOfInterest;

            _roiTop = (float)roi.YLoc;
            _roiLeft = (float)roi.XLoc;
            _roiHeight = (float)roi.Height;
            _roiWidth = (float)roi.Width;

            _roiTopOrig = (float)roi.YLoc;
            _roiLeftOrig = (float)roi.XLoc;
            _roiHeightOrig = (float)roi.Height;
            _roiWidthOrig = (float)roi.Width;

            MyController.EditMode = "CROP";

            // The viewer stays hidden unless the image loads, since RefreshForm is what makes the
            // viewer and the buttons visible.
            axImxViewer.Visible = false;
            SetPreviewerImage();

            if (!m_bBadImage)
                RefreshForm();

            MyController.axImxViewer = axImxViewer;

            // The bad-image dialog is deferred by 500 ms to ReadyToStart instead of being shown
            // during activation.
            DelayTimer = new Timer();
            this.DelayTimer.Tick += new EventHandler(ReadyToStart);
            this.DelayTimer.Interval = 500;
            this.DelayTimer.Start();
        }

        private void ReadyToStart(object myObject, EventArgs myEventArgs)
        {
            // The timer is used once: it is stopped, unhooked and disposed before the check, so
            // Tick cannot fire a second time.
            DelayTimer.Stop();
            DelayTimer.Enabled = false;
            this.DelayTimer.Tick -= new EventHandler(ReadyToStart);
            DelayTimer.Dispose();
            DelayTimer = null;
            HandleRenderFailure();
        }

        protected override string AudioKey
        {
            get
            {
                // No audio prompt is played when the image failed to load.
                if (m_bBadImage)
                    return null;
                else
                    return base.AudioKey;
            }
            set
            {
                base.AudioKey = value;
            }
        }

        public override void HandleAction()
        {
            // An out-of-bounds crop keeps the user here. Only a valid crop reaches UpdateROI and
            // the base action.
            if (_showBadCropWarning)
            {
                KioskMessageBoxXL messageForm = new KioskMessageBoxXL();
                messageForm.TextColor = Color.White; // Note: using 'message text color'
                messageForm.LabelDatabaseKeys = "Common.OK";
                messageForm.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageForm.MessageDatabaseKey = "FormPhotoIDZoopCrop.CropWarningDialog";
                messageForm.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageForm.ShowDialog();
                // stay on this view so that the correct Region of Interest can be set
                return;
            }

            UpdateROI();

            base.HandleAction();
        }

        protected override Boolean VerifyPrevious()
        {
            bool verify = ShowDiscardChangesWarning();
            return verify;
        }

        private bool ShowDiscardChangesWarning()
        {
            KioskMessageBoxXL messageForm = new KioskMessageBoxXL();

            messageForm.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            messageForm.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
            messageForm.AutoDismissButtonIndex = 0;
            messageForm.AutoDismissSeconds = 0;   // don't automatically handle a time-out 
            messageForm.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            messageForm.BackgroundDatabaseKey = "Dialog.Background.Alert";
            messageForm.Owner = this;
            messageForm.ShowDialog();

            // Returns true only when the first button, the OK/"BackupYes" one, was pressed. Any
            // other button makes VerifyPrevious return false.
            return (messageForm.ButtonPressed == 0);
        }

        public override Microsoft.ApplicationBlocks.UIProcess.ViewChange InitializeKioskFormView()
        {
            // Without a controller the original view is kept. Otherwise the controller decides
            // after loading its parameters.
            if (MyController == null)
            {
                _logger.LogInfo("Controller id null");
                return ViewChange.OriginalView;
            }
            MyController.LoadEditParameters();
            return MyController.ShouldShowView();
        }

        #region IActionSettings Members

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

        #endregion IActionSettings Members
        #region Private Helpers

        private FormPhotoIDZoomCrop.IController MyController
        {
            get
            {
                // A DummyController is used only in DebugMode when no controller is attached. It
                // is built on first use and then reused. Otherwise the "as" cast yields null for a
                // controller that lacks this interface.
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy as FormPhotoIDZoomCrop.IController;
                }
                else
                    return Controller as FormPhotoIDZoomCrop.IController;
            }
        }

        private void SetPreviewerImage()
        {
            this.m_bBadImage = false;
            try
            {
                // Requests the larger of the viewer's two dimensions, which is 722 for the 722x722
                // viewer.
                int minSize = (axImxViewer.Width > axImxViewer.Height) ? axImxViewer.Width : axImxViewer.Height;

                Image image = MyController.GetPreviewImage(minSize);

                axImxViewer.Image = image;
                Roi roi = MyController.RegionOfInterest;
                // Crop size in image pixels. For example, an 1200x800 image with a 0.5 by 1.0
                // region gives 600/800 = 0.75. A ratio above 1 is inverted, so 800/600 also
                // becomes 0.75.
                double iW = image.Width * (double)roi.Width;
                double iH = image.Height * (double)roi.Height;
                _destAR = (float)(iW / iH);

                if (_destAR > 1)
                    _destAR = 1 / _destAR;
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception occurred in FormPhotoIDZoomCrop.SetPreviewerImage() : {0}.", e.Message);
                // Any exception, including a null image whose Width is read, marks the image bad
                // instead of propagating.
                this.m_bBadImage = true;
            }
        }

        private void crownToggle_LocationChanged(object sender, EventArgs e)
        {
            if (!_settingRoi)
            {
                float val;

                Point p = ((Control)sender).Location;
                // The button's vertical center as a fraction of viewer height. A 138-high button
                // at Y 264 over a viewer at Y 258, 722 high, gives (264+69-258)/722 ≈ 0.104.
                // Integer division halves odd heights downward.
                val = (p.Y + ((Control)sender).Height / 2 - axImxViewer.Location.Y) / (float)axImxViewer.Height;

                Parent.Update();
                axImxViewer.SetHorzGuideline("crown", val);

                axImxViewer.Update();
                CalcRoi(_composeMode);
            }
            // Keeps the chin button below the crown button: a crown button at Y 264, 138 high,
            // makes 403 the lowest Y the chin may take.
            this.chinDragBtn.MinY = this.crownDragBtn.Location.Y + this.crownDragBtn.Height + 1;
        }

        private void noseToggle_LocationChanged(object sender, EventArgs e)
        {
            if (!_settingRoi)
            {
                float val;

                Point p = ((Control)sender).Location;
                // The same conversion on the horizontal axis, giving the center line as a fraction
                // of viewer width.
                val = (p.X + ((Control)sender).Width / 2 - axImxViewer.Location.X) / (float)axImxViewer.Width;

                Parent.Update();
                axImxViewer.SetVertGuideline("center", val);

                axImxViewer.Update();
                CalcRoi(_composeMode);
            }
        }

        private void chinToggle_LocationChanged(object sender, EventArgs e)
        {
            if (!_settingRoi)
            {
                float val;

                Point p = ((Control)sender).Location;
                val = (p.Y + ((Control)sender).Height / 2 - axImxViewer.Location.Y) / (float)axImxViewer.Height;

                Parent.Update();
                axImxViewer.SetHorzGuideline("chin", val);

                axImxViewer.Update();

                CalcRoi(_composeMode);
            }
            // Mirror of the crown rule. A chin button at Y 418 caps the crown button at 418-138-1
            // = 279.
            this.crownDragBtn.MaxY = this.chinDragBtn.Location.Y - this.crownDragBtn.Height - 1;
        }

        private void crownToggle_Repositioned(object sender, EventArgs e)
        {
            // On release, SetRoi with "none" only shows the rectangle CalcRoi computed during the
            // drag and moves no button. The rectangle is then saved to the controller and the
            // warning is refreshed.
            SetRoi("none");
            UpdateROI();
            UpdateLowResWarning();
        }

        private void chinToggle_Repositioned(object sender, EventArgs e)
        {
            SetRoi("none");
            UpdateROI();
            UpdateLowResWarning();
        }

        private void noseToggle_Repositioned(object sender, EventArgs e)
        {
            SetRoi("none");
            UpdateROI();
            UpdateLowResWarning();
        }

        private void noseToggle_MouseDown(object sender, MouseEventArgs e)
        {
            // Pressing a button makes its guideline the active one, and each MouseUp handler
            // clears it back to "none".
            _composeMode = "center";
            this.axImxViewer.ActiveGuideline = _composeMode;
        }

        private void chinToggle_MouseDown(object sender, MouseEventArgs e)
        {
            _composeMode = "chin";
            this.axImxViewer.ActiveGuideline = _composeMode;
        }

        private void crownToggle_MouseDown(object sender, MouseEventArgs e)
        {
            _composeMode = "crown";
            this.axImxViewer.ActiveGuideline = _composeMode;
        }

        private void noseToggle_MouseUp(object sender, MouseEventArgs e)
        {
            _composeMode = "none";
            this.axImxViewer.ActiveGuideline = _composeMode;
        }

        private void chinToggle_MouseUp(object sender, MouseEventArgs e)
        {
            _composeMode = "none";
            this.axImxViewer.ActiveGuideline = _composeMode;
        }

        private void crownToggle_MouseUp(object sender, MouseEventArgs e)
        {
            _composeMode = "none";
            this.axImxViewer.ActiveGuideline = _composeMode;
        }

        private void UpdateLowResWarning()
        {
            // Low resolution takes precedence over a bad crop. Both share one label, which
            // switches its text key.
            if (MyController.ShouldShowLowResWarning)
            {
                this.warningLabel.DatabaseKey = "FormPhotoIDZoopCrop.LowResWarning";
                warningGlyph.Visible = true;
                warningLabel.Visible = true;

                _logger.LogInfo("Low Res Warning");
            }
            else if (_showBadCropWarning)
            {
                this.warningLabel.DatabaseKey = "FormPhotoIDZoopCrop.CropWarning";
                warningGlyph.Visible = true;
                warningLabel.Visible = true;

                _logger.LogInfo("Bad Crop Warning");
            }
            else
            {
                warningGlyph.Visible = false;
                this.warningLabel.Visible = false;
            }
        }

        private void UpdateROI()
        {
            // Copies the viewer's normalized rectangle into a new Roi. This is the only place the
            // crop reaches the controller.
            RectangleF rect = axImxViewer.Roi;

            Velneto.RetailPlatform.Imaging.Common.Roi roi = new Velneto.RetailPlatform.Imaging.Common.Roi();
            roi.XLoc = rect.Left;
            roi.YLoc = rect.Top;

            roi.Width = rect.Width;
            roi.Height = rect.Height;

            MyController.RegionOfInterest = roi;
        }

        private void CalcRoi(string buttonToMove)
        {
            // Guidelines are fractions of the viewer, applied here to image pixels.
            float crown = axImxViewer.GetHorzGuideline("crown");
            float chin = axImxViewer.GetHorzGuideline("chin");
            float nose = axImxViewer.GetVertGuideline("center");

            float imgWidth = axImxViewer.Image.Width;
            float imgHeight = axImxViewer.Image.Height;

            //multiply fractional location by actual image height
            // to get pixel offset from top of image.
            float crownPos = imgHeight * crown;
            float chinPos = imgHeight * chin;
            float centerPos = imgWidth * nose;

            // Example in non-adult mode: a 1000x1000 image with crown 0.3, chin 0.7 and center 0.5
            // gives headHeight 400 and crop height 400/0.8 = 500. With _destAR 0.8 the width is
            // 400, top is 300-0.1*500 = 250 and left is 500-200 = 300. This normalizes to (0.3,
            // 0.25, 0.4, 0.5).
            float headHeight = chinPos - crownPos;

            // The adult crown reserve is a share of the space the head leaves free. With 70
            // percent head and 50 percent above the crown, that gives 0.3*0.5 = 0.15, capped at
            // 0.25.
            _adultHeadPercent = this.MyController.PassportGuideHeadPercentage / 100f;
            float crownReserve = this.MyController.PassportGuideAboveCrownPercentage / 100f;
            _adultCrownPercent = (1.0f - _adultHeadPercent) * crownReserve;
            if (_adultCrownPercent >= 0.25F)
                _adultCrownPercent = 0.25F;

            // Once adult mode applies, these fields keep the adult values for later calls.
            if (this.MyController.CropModeAdult)
            {
                _configHeadPercent = _adultHeadPercent;
                _configCrownPercent = _adultCrownPercent;
            }
            //scale the percentage by the pixel height of the hair to chin area.
            float headHt = (float)(headHeight * (1 / _configHeadPercent));

            //now multiply by aspect ratio to find the normalized area of the new image.
            float imageWidth = headHt * _destAR;

            // now calculate left and top of image by subtracting crownReserve from crown 
            // as a percentage of pixel height of hair to chin area.
            float roiTop = (float)(crownPos - (_configCrownPercent * headHt));

            // find pixel left of new area by finding pixel center of roi and subtracting
            // half the pixel width of the new image.
            float roiLeft = (float)(centerPos - (imageWidth / 2));

            //we now have pixel roi left, top, width, and height.  Normalize.
            //normalize left and top by dividing pixel left and top by width and height of image in pixels
            float fLeft = roiLeft / imgWidth;
            float fTop = roiTop / imgHeight;
            float fWidth = imageWidth / imgWidth;
            float fHeight = headHt / imgHeight;

            // Any part outside the image, or an empty size, rejects the whole crop, sets the
            // warning flag and restores the starting rectangle.
            if (fLeft < 0 || fLeft >= 1.0f ||
                fTop < 0 || fTop >= 1.0f ||
                fWidth <= 0 || fHeight <= 0 ||
                (fLeft + fWidth) > 1.0f ||
                (fTop + fHeight) > 1.0f)
            {
                _showBadCropWarning = true;

                // fall back to the original region of interest
                _roiLeft = _roiLeftOrig;
                _roiTop = _roiTopOrig;
                _roiWidth = _roiWidthOrig;
                _roiHeight = _roiHeightOrig;
            }
            else
            {
                _showBadCropWarning = false;

                //we now have normalized left, top, width, and height.
                _roiLeft = fLeft;
                _roiTop = fTop;
                _roiWidth = fWidth;
                _roiHeight = fHeight;
            }
        }

        private void SetRoi(string buttonToMove)
        {
            _settingRoi = true;
            float crown = axImxViewer.GetHorzGuideline("crown");
            float chin = axImxViewer.GetHorzGuideline("chin");
            float nose = axImxViewer.GetVertGuideline("center");

            // Inverse of the LocationChanged formulas. Crown 0.3 on the 722-high viewer at Y 258
            // puts a 138-high button at 216+258-69 = 405.
            axImxViewer.Roi = new RectangleF(_roiLeft, _roiTop, _roiWidth, _roiHeight);

            if (buttonToMove.Equals("crown") || buttonToMove.Equals("all"))
            {
                // Horizontal buttons sit just right of the viewer, at X 378+722 = 1100.
                this.crownDragBtn.Location = new Point(axImxViewer.Location.X + axImxViewer.Width,
                    ((int)(crown * axImxViewer.Height)) + axImxViewer.Location.Y - this.crownDragBtn.Height / 2);
            }
            if (buttonToMove.Equals("chin") || buttonToMove.Equals("all"))
            {
                this.chinDragBtn.Location = new Point(axImxViewer.Location.X + axImxViewer.Width,
                    ((int)(chin * axImxViewer.Height)) + axImxViewer.Location.Y - this.chinDragBtn.Height / 2);
            }
            if (buttonToMove.Equals("center") || buttonToMove.Equals("all"))
            {
                // The center button sits directly above the viewer, centered on the vertical line.
                this.centerDragBtn.Location = new Point((int)(nose * axImxViewer.Width) + axImxViewer.Location.X - this.centerDragBtn.Width / 2,
                    axImxViewer.Location.Y - this.centerDragBtn.Height);
            }

            axImxViewer.Update();

            _settingRoi = false;
        }

        private void HandleRenderFailure()
        {
            // Does nothing for a good image. Otherwise it shows the alert and leaves recovery to
            // the controller.
            if (m_bBadImage)
            {
                KioskMessageBoxXL messageForm = new KioskMessageBoxXL();
                messageForm.TextColor = Color.White; // Note: using 'message text color'
                messageForm.LabelDatabaseKeys = "Common.OK";
                messageForm.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageForm.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                messageForm.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageForm.ShowDialog();
                MyController.HandleRenderError();
            }
        }

        private void DisplayImage()
        {
            // Reentrancy guard. A failed load is logged and leaves the previous image in place.
            if (_rendering)
                return;

            try
            {
                _rendering = true;

                int minSize = (axImxViewer.Width > axImxViewer.Height) ? axImxViewer.Width : axImxViewer.Height;

                axImxViewer.Image = this.MyController.GetPreviewImage(minSize);
            }
            catch (Exception e)
            {
                _logger.LogErr("FormPhotoIDZoomCrop: exception rendering image in viewer in constructor : {0}.", e.Message);
            }

            _rendering = false;
        }

        private void RefreshForm()
        {
            axImxViewer.Visible = true;
            chinDragBtn.Visible = true;

            crownDragBtn.Visible = true;

            centerDragBtn.Visible = true;
            // Guidelines reset to the defaults, so any earlier adjustment is discarded.
            axImxViewer.SetHorzGuideline("crown", _crownPercent);
            axImxViewer.SetHorzGuideline("chin", _chinPercent);
            axImxViewer.SetVertGuideline("center", _centerPercent);

            // The order matters: CalcRoi fills the _roi fields, SetRoi displays them and places
            // all three buttons, and UpdateROI stores them.
            CalcRoi("all");
            SetRoi("all");
            UpdateROI();
            UpdateLowResWarning();

            // init min max values of toggles
            this.crownDragBtn.MinY = this.axImxViewer.Location.Y - (this.crownDragBtn.Height / 2);
            // These limits keep each button's center inside the viewer and lock the other axis.
            // They replace the crown/chin spacing limits set while SetRoi moved the buttons, and
            // that spacing applies again after the next move.
            this.crownDragBtn.MaxY = this.axImxViewer.Location.Y + this.axImxViewer.Height - (this.crownDragBtn.Height / 2);
            this.crownDragBtn.XLocked = true;
            this.chinDragBtn.MinY = this.axImxViewer.Location.Y - (this.chinDragBtn.Height / 2);
            this.chinDragBtn.MaxY = this.axImxViewer.Location.Y + this.axImxViewer.Height - (this.chinDragBtn.Height / 2);
            this.chinDragBtn.XLocked = true;
            this.centerDragBtn.MinX = this.axImxViewer.Location.X - (this.centerDragBtn.Width / 2);
            this.centerDragBtn.MaxX = this.axImxViewer.Location.X + this.axImxViewer.Width - (this.centerDragBtn.Width / 2);
            this.centerDragBtn.YLocked = true;
        }

        private void rotatePic_Click(object sender, EventArgs e)
        {
            // After the controller rotates, parameters and preview are reloaded so _destAR matches
            // the new orientation. RefreshForm then runs even if the reload failed.
            MyController.rotatePicClicked();
            MyController.LoadEditParameters();
            SetPreviewerImage();
            RefreshForm();
        }

        #endregion Private Helpers
    }
}
