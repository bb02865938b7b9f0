/*
 * Lets the user apply and undo a correction at a region of a picture chosen with a zoomable crop
 * reticle, showing the whole image in a large crop viewer and the reticle's area in a linked
 * fine-pan viewer. On activation the controller begins editing, both viewers get its cached image,
 * and the reticle is centred at a starting size. The more-correction button copies the reticle
 * rectangle into the controller before asking it to correct. Undo first moves the reticle back to
 * the last corrected region. The _rendering flag blocks navigation and repeated clicks while a
 * correction or undo runs. A one-shot 200 ms timer started on each activation checks once for a
 * controller render error.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.ImageObjects;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormEditPetEyeXL : KioskEditFormBaseXL, IKioskActionSettings, IKioskViewTransition
    {
        private IMediaSupport _mm = MediaSupport.Instance;

        /// <summary>
        /// Set by the viewer's error event or by a failed image refresh, and ORed with the
        /// controller's RenderError after each correction or undo; cleared on each activation.
        /// </summary>
        private bool _renderFailed = false;
        /// <summary>
        /// Created on every activation and released either by its own first tick or by DisposeTimer
        /// during Dispose.
        /// </summary>
        private Timer mErrorCheckTimer=null;

        protected LoggingHelper m_EventLogger;
        /// <summary>
        /// True only while a correction or undo handler runs; Done, Previous and Start Over return
        /// early while it is set.
        /// </summary>
        private bool _rendering = false;

        private TransparentLabel undoCorrectionLbl;
        private TransparentLabel makeCorrectionLbl;
        private FinePanViewer redeyeView;
        private ImaCropViewer viewer;
        private BorderPanel viewerBorderPanel;
        private BorderPanel finePanBorderPanel;
        private ImageButton makeCorrectionBtn;
        private ImageButton undoCorrectionBtn;
        private TransparentLabel finePositionLabel;
        private TextField correctionLevel;
        private ImageButtonWithLabel zoomIn;
        private ImageButtonWithLabel zoomOut;
        private System.ComponentModel.IContainer components = null;

        #region Reticle manipulation parameters
        /// <summary>
        /// Reticle sizes are fractions of the viewer's larger side (see SetCropReticle), kept
        /// between 0.01667 and 0.25. Each step multiplies or divides by 1.05, so from 0.06667 about
        /// 28 zoom-out steps reach the maximum and about 29 zoom-in steps reach the minimum, with
        /// the last step clamped.
        /// </summary>
        private double maximumReticleWidth = 0.25;
        private double minimumReticleWidth = 0.01667;
        private double startingReticleWidth = 0.06667;
        private double reticleZoomFactor = 1.05;
        private double reticleContinuousZoomFactor = 1.05;
        /// <summary>
        /// Holds the zoom state; the Enabled state of the zoom buttons is derived from it, and
        /// SetupFullViewer resets it on each activation.
        /// </summary>
        private double currentReticleWidth = 0.06667;
        #endregion

        #region NonVisualComponent Constructor
        public FormEditPetEyeXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            m_EventLogger = new LoggingHelper("FormEditPetEye");
            InitializeComponent();
            // wire up FinePan View/crop viewer combination
            redeyeView.ImaCropViewer = viewer;
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Each SetChildIndex(x, 0) brings x to the front of the z-order, so the two border panels,
        /// moved first, end up behind the viewers and the zoom buttons, moved last, end up in
        /// front.
        /// </summary>
        private void InitializeComponent()
        {
            this.undoCorrectionLbl = new TransparentLabel();
            this.makeCorrectionLbl = new TransparentLabel();
            this.makeCorrectionBtn = new ImageButton();
            this.undoCorrectionBtn = new ImageButton();
            this.redeyeView = new FinePanViewer();
            this.viewer = new ImaCropViewer();
            this.viewerBorderPanel = new BorderPanel();
            this.finePanBorderPanel = new BorderPanel();
            this.finePositionLabel = new TransparentLabel();
            this.correctionLevel = new TextField();
            this.zoomIn = new ImageButtonWithLabel();
            this.zoomOut = new ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // undoCorrectionLbl
            // 
            this.undoCorrectionLbl.DatabaseKey = "Edit.LessCorrection";
            this.undoCorrectionLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.undoCorrectionLbl.FontCategory = (TextCategory)11;
            this.undoCorrectionLbl.ForeColor = System.Drawing.Color.White;
            this.undoCorrectionLbl.IdentifierForControl = null;
            this.undoCorrectionLbl.Location = new System.Drawing.Point(1021, 925);
            this.undoCorrectionLbl.Name = "undoCorrectionLbl";
            this.undoCorrectionLbl.Size = new System.Drawing.Size(332, 50);
            this.undoCorrectionLbl.StaticContentControl = true;
            this.undoCorrectionLbl.TabIndex = 5;
            this.undoCorrectionLbl.Text = "label";
            this.undoCorrectionLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.undoCorrectionLbl.TextAlignLocked = false;
            this.undoCorrectionLbl.TextColorKey = "Dialog.ButtonText";
            this.undoCorrectionLbl.TextDatabaseKey = "Edit.LessCorrection";
            this.undoCorrectionLbl.TextFontCategory = (TextCategory)11;
            this.undoCorrectionLbl.TextMargin = 0;
            this.undoCorrectionLbl.TextOpacity = 255;
            this.undoCorrectionLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.undoCorrectionLbl.TextUseParentText = true;
            this.undoCorrectionLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // makeCorrectionLbl
            // 
            this.makeCorrectionLbl.DatabaseKey = "Edit.MoreCorrection";
            this.makeCorrectionLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.makeCorrectionLbl.FontCategory = (TextCategory)11;
            this.makeCorrectionLbl.ForeColor = System.Drawing.Color.White;
            this.makeCorrectionLbl.IdentifierForControl = null;
            this.makeCorrectionLbl.Location = new System.Drawing.Point(1021, 847);
            this.makeCorrectionLbl.Name = "makeCorrectionLbl";
            this.makeCorrectionLbl.Size = new System.Drawing.Size(332, 50);
            this.makeCorrectionLbl.StaticContentControl = true;
            this.makeCorrectionLbl.TabIndex = 8;
            this.makeCorrectionLbl.Text = "label";
            this.makeCorrectionLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.makeCorrectionLbl.TextAlignLocked = false;
            this.makeCorrectionLbl.TextColorKey = "Dialog.ButtonText";
            this.makeCorrectionLbl.TextDatabaseKey = "Edit.MoreCorrection";
            this.makeCorrectionLbl.TextFontCategory = (TextCategory)11;
            this.makeCorrectionLbl.TextMargin = 0;
            this.makeCorrectionLbl.TextOpacity = 255;
            this.makeCorrectionLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.makeCorrectionLbl.TextUseParentText = true;
            this.makeCorrectionLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // makeCorrectionBtn
            // 
            this.makeCorrectionBtn.DatabaseKey = "Common.SmallArrowUp";
            this.makeCorrectionBtn.FontCategory = (TextCategory)12;
            this.makeCorrectionBtn.Hilighted = false;
            this.makeCorrectionBtn.IdentifierForControl = null;
            this.makeCorrectionBtn.Location = new System.Drawing.Point(946, 851);
            this.makeCorrectionBtn.Name = "makeCorrectionBtn";
            this.makeCorrectionBtn.SecureLogging = false;
            this.makeCorrectionBtn.Size = new System.Drawing.Size(55, 46);
            this.makeCorrectionBtn.StaticContentControl = true;
            this.makeCorrectionBtn.TabIndex = 9;
            this.makeCorrectionBtn.Text = "moreCorrectionBtn";
            this.makeCorrectionBtn.TextAlignLocked = false;
            this.makeCorrectionBtn.TextColorKey = null;
            this.makeCorrectionBtn.TextDatabaseKey = null;
            this.makeCorrectionBtn.TextFontCategory = (TextCategory)12;
            this.makeCorrectionBtn.TextMargin = 0;
            this.makeCorrectionBtn.TextOpacity = 255;
            this.makeCorrectionBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.makeCorrectionBtn.TextUseParentText = false;
            this.makeCorrectionBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.makeCorrectionBtn.Click += new System.EventHandler(this.makeCorrectionBtn_Click);
            // 
            // undoCorrectionBtn
            // 
            this.undoCorrectionBtn.DatabaseKey = "Common.SmallArrowDown";
            this.undoCorrectionBtn.FontCategory = (TextCategory)12;
            this.undoCorrectionBtn.Hilighted = false;
            this.undoCorrectionBtn.IdentifierForControl = null;
            this.undoCorrectionBtn.Location = new System.Drawing.Point(946, 925);
            this.undoCorrectionBtn.Name = "undoCorrectionBtn";
            this.undoCorrectionBtn.SecureLogging = false;
            this.undoCorrectionBtn.Size = new System.Drawing.Size(55, 46);
            this.undoCorrectionBtn.StaticContentControl = true;
            this.undoCorrectionBtn.TabIndex = 10;
            this.undoCorrectionBtn.Text = "lessCorrectionBtn";
            this.undoCorrectionBtn.TextAlignLocked = false;
            this.undoCorrectionBtn.TextColorKey = null;
            this.undoCorrectionBtn.TextDatabaseKey = null;
            this.undoCorrectionBtn.TextFontCategory = (TextCategory)12;
            this.undoCorrectionBtn.TextMargin = 0;
            this.undoCorrectionBtn.TextOpacity = 255;
            this.undoCorrectionBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.undoCorrectionBtn.TextUseParentText = false;
            this.undoCorrectionBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.undoCorrectionBtn.Click += new System.EventHandler(this.undoCorrectionBtn_Click);
            // 
            // redeyeView
            // 
            this.redeyeView.BackColor = System.Drawing.Color.SteelBlue;
            this.redeyeView.CrossHairDatabaseKey = "FormEditPetEye.Crosshair";
            this.redeyeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.redeyeView.ForeColor = System.Drawing.Color.White;
            this.redeyeView.Location = new System.Drawing.Point(911, 257);
            this.redeyeView.Name = "redeyeView";
            this.redeyeView.Size = new System.Drawing.Size(421, 421);
            this.redeyeView.TabIndex = 16;
            this.redeyeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.viewer_MouseUp);
            // 
            // viewer
            // 
            this.viewer.AllowCropBoxMovement = true;
            this.viewer.BackColor = System.Drawing.Color.SteelBlue;
            this.viewer.CropHeight = 1D;
            this.viewer.CropLineColor = System.Drawing.Color.Red;
            this.viewer.CropLineWidth = 3;
            this.viewer.CropMaxHeight = 1D;
            this.viewer.CropMaxWidth = 1D;
            this.viewer.CropMinHeight = 0D;
            this.viewer.CropMinWidth = 0D;
            this.viewer.CropWidth = 1D;
            this.viewer.CropX = 0D;
            this.viewer.CropY = 0D;
            this.viewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.viewer.ForeColor = System.Drawing.Color.White;
            this.viewer.Location = new System.Drawing.Point(145, 205);
            this.viewer.MaintainAspectRatio = true;
            this.viewer.Name = "viewer";
            this.viewer.ProcessMouseClicks = true;
            this.viewer.ShadeAlpha = 0;
            this.viewer.ShadeColor = System.Drawing.Color.Gray;
            this.viewer.ShowCropBox = true;
            this.viewer.Size = new System.Drawing.Size(564, 564);
            this.viewer.TabIndex = 18;
            this.viewer.EventError += new System.EventHandler(this.viewer_EventError);
            this.viewer.ImageChanged += new System.EventHandler(this.viewer_ImageChanged);
            this.viewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.viewer_MouseUp);
            // 
            // viewerBorderPanel
            // 
            this.viewerBorderPanel.DatabaseKey = "Edit.LargeBackground";
            this.viewerBorderPanel.Location = new System.Drawing.Point(59, 109);
            this.viewerBorderPanel.Name = "viewerBorderPanel";
            this.viewerBorderPanel.Size = new System.Drawing.Size(735, 949);
            this.viewerBorderPanel.TabIndex = 18;
            // 
            // finePanBorderPanel
            // 
            this.finePanBorderPanel.DatabaseKey = "Edit.SmallBackground";
            this.finePanBorderPanel.Location = new System.Drawing.Point(822, 110);
            this.finePanBorderPanel.Name = "finePanBorderPanel";
            this.finePanBorderPanel.Size = new System.Drawing.Size(600, 949);
            this.finePanBorderPanel.TabIndex = 19;
            // 
            // finePositionLabel
            // 
            this.finePositionLabel.DatabaseKey = "FormEditRedEye.FinePositionLabel";
            this.finePositionLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.finePositionLabel.FontCategory = (TextCategory)11;
            this.finePositionLabel.ForeColor = System.Drawing.Color.White;
            this.finePositionLabel.IdentifierForControl = null;
            this.finePositionLabel.Location = new System.Drawing.Point(891, 735);
            this.finePositionLabel.Name = "finePositionLabel";
            this.finePositionLabel.Size = new System.Drawing.Size(462, 60);
            this.finePositionLabel.StaticContentControl = true;
            this.finePositionLabel.TabIndex = 46;
            this.finePositionLabel.Text = "finePositionLabel";
            this.finePositionLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.finePositionLabel.TextAlignLocked = false;
            this.finePositionLabel.TextColorKey = "Dialog.ButtonText";
            this.finePositionLabel.TextDatabaseKey = "FormEditRedEye.FinePositionLabel";
            this.finePositionLabel.TextFontCategory = (TextCategory)11;
            this.finePositionLabel.TextMargin = 0;
            this.finePositionLabel.TextOpacity = 255;
            this.finePositionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.finePositionLabel.TextUseParentText = true;
            this.finePositionLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // correctionLevel
            // 
            this.correctionLevel.CaretBackgroundColor = System.Drawing.Color.White;
            this.correctionLevel.CaretColor = System.Drawing.Color.Black;
            this.correctionLevel.CaretHeight = 20;
            this.correctionLevel.CaretPosition = 0;
            this.correctionLevel.CaretWidth = 2;
            this.correctionLevel.DatabaseKey = "Common.QuantityBackground";
            this.correctionLevel.ForeColor = System.Drawing.Color.White;
            this.correctionLevel.Location = new System.Drawing.Point(948, 898);
            this.correctionLevel.Name = "correctionLevel";
            this.correctionLevel.Size = new System.Drawing.Size(51, 24);
            this.correctionLevel.SpaceWidth = 6;
            this.correctionLevel.TabIndex = 51;
            this.correctionLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.correctionLevel.TextAlignLocked = false;
            this.correctionLevel.TextColorKey = "Common.Color.Blue";
            this.correctionLevel.TextDatabaseKey = null;
            this.correctionLevel.TextFontCategory = (TextCategory)11;
            this.correctionLevel.TextMargin = 5;
            this.correctionLevel.TextOpacity = 255;
            this.correctionLevel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.correctionLevel.TextUseParentText = true;
            // 
            // zoomIn
            // 
            this.zoomIn.ButtonSize = new System.Drawing.Size(111, 92);
            this.zoomIn.Checked = false;
            this.zoomIn.DatabaseKey = "FormEditZoomCrop.ZoomIn";
            this.zoomIn.FontCategory = (TextCategory)11;
            this.zoomIn.Hilighted = false;
            this.zoomIn.IdentifierForControl = null;
            this.zoomIn.Location = new System.Drawing.Point(211, 881);
            this.zoomIn.Name = "zoomIn";
            this.zoomIn.SecureLogging = false;
            this.zoomIn.Size = new System.Drawing.Size(191, 153);
            this.zoomIn.StaticContentControl = true;
            this.zoomIn.TabIndex = 81;
            this.zoomIn.Text = "zoomIn";
            this.zoomIn.TextAlignLocked = false;
            this.zoomIn.TextColorKey = "Dialog.ButtonText";
            this.zoomIn.TextDatabaseKey = "Edit.ZoomIn";
            this.zoomIn.TextFontCategory = (TextCategory)11;
            this.zoomIn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.zoomIn.TextMargin = 0;
            this.zoomIn.TextOpacity = 255;
            this.zoomIn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomIn.TextUseParentText = false;
            this.zoomIn.Trimming = System.Drawing.StringTrimming.Word;
            this.zoomIn.UseVisualStyleBackColor = true;
            this.zoomIn.AutoClick += new System.EventHandler(this.zoomIn_AutoClick);
            this.zoomIn.Click += new System.EventHandler(this.zoomIn_Click);
            // 
            // zoomOut
            // 
            this.zoomOut.ButtonSize = new System.Drawing.Size(111, 92);
            this.zoomOut.Checked = false;
            this.zoomOut.DatabaseKey = "FormEditZoomCrop.ZoomOut";
            this.zoomOut.FontCategory = (TextCategory)11;
            this.zoomOut.Hilighted = false;
            this.zoomOut.IdentifierForControl = null;
            this.zoomOut.Location = new System.Drawing.Point(450, 881);
            this.zoomOut.Name = "zoomOut";
            this.zoomOut.SecureLogging = false;
            this.zoomOut.Size = new System.Drawing.Size(191, 153);
            this.zoomOut.StaticContentControl = true;
            this.zoomOut.TabIndex = 82;
            this.zoomOut.Text = "zoomOut";
            this.zoomOut.TextAlignLocked = false;
            this.zoomOut.TextColorKey = "Dialog.ButtonText";
            this.zoomOut.TextDatabaseKey = "Edit.ZoomOut";
            this.zoomOut.TextFontCategory = (TextCategory)11;
            this.zoomOut.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.zoomOut.TextMargin = 0;
            this.zoomOut.TextOpacity = 255;
            this.zoomOut.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomOut.TextUseParentText = false;
            this.zoomOut.Trimming = System.Drawing.StringTrimming.Word;
            this.zoomOut.UseVisualStyleBackColor = true;
            this.zoomOut.AutoClick += new System.EventHandler(this.zoomOut_AutoClick);
            this.zoomOut.Click += new System.EventHandler(this.zoomOut_Click);
            // 
            // FormEditPetEyeXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.zoomOut);
            this.Controls.Add(this.zoomIn);
            this.Controls.Add(this.correctionLevel);
            this.Controls.Add(this.finePositionLabel);
            this.Controls.Add(this.undoCorrectionBtn);
            this.Controls.Add(this.makeCorrectionBtn);
            this.Controls.Add(this.undoCorrectionLbl);
            this.Controls.Add(this.makeCorrectionLbl);
            this.Controls.Add(this.redeyeView);
            this.Controls.Add(this.viewer);
            this.Controls.Add(this.finePanBorderPanel);
            this.Controls.Add(this.viewerBorderPanel);
            this.MessageTextKey = "FormEditPetEye.Message";
            this.Name = "FormEditPetEyeXL";
            this.Controls.SetChildIndex(this.viewerBorderPanel, 0);
            this.Controls.SetChildIndex(this.finePanBorderPanel, 0);
            this.Controls.SetChildIndex(this.viewer, 0);
            this.Controls.SetChildIndex(this.redeyeView, 0);
            this.Controls.SetChildIndex(this.makeCorrectionLbl, 0);
            this.Controls.SetChildIndex(this.undoCorrectionLbl, 0);
            this.Controls.SetChildIndex(this.makeCorrectionBtn, 0);
            this.Controls.SetChildIndex(this.undoCorrectionBtn, 0);
            this.Controls.SetChildIndex(this.finePositionLabel, 0);
            this.Controls.SetChildIndex(this.correctionLevel, 0);
            this.Controls.SetChildIndex(this.zoomIn, 0);
            this.Controls.SetChildIndex(this.zoomOut, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region Implementation of IKioskActionSettings

        /// <summary>
        /// The Done action is always shown.
        /// </summary>
        public bool ActionVisible
        {
            get
            {
                return true;
            }
        }

        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        public string ActionTextKey
        {
            get { return "Common.Done"; }
        }

        #endregion

        #region Implementation of IKioskViewTransition
        public override bool PreviousVisible
        {
            get
            {
                return true;
            }
        }

        public override bool StartOverVisible
        {
            get
            {
                return true;
            }
        }
        #endregion

        /// <summary>
        /// Yields null when the controller does not implement FormEditPetEye.IController; the event
        /// handlers that can fire early check for this.
        /// </summary>
        private FormEditPetEye.IController MyController
        {
            get
            {
                return this.Controller as FormEditPetEye.IController;
            }
        }

        /// <summary>
        /// The fine-pan viewer is detached while both images are loaded and the reticle is placed,
        /// and it is reattached only after that. Any exception shows a modal alert and then goes
        /// back through HandlePrevious.
        /// </summary>
        public override void KioskViewActivated()
        {
            _rendering = false;
            _renderFailed = false;
            _changesMade = false;
            redeyeView.ImaCropViewer = null;

            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                MyController.BeginEditing();                
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                
                // The controller is asked for the cached image separately for each viewer.
                viewer.PreRenderedImageSource = MyController.GetCachedImage();
                SetupFullViewer();

                redeyeView.PreRenderedImageSource = MyController.GetCachedImage();
                redeyeView.ImaCropViewer = viewer;
                
                SetButtonStates(true);
                SetZoomInOutButtonStates();
                Update();


                // The tick handler stops and disposes this timer, so the render-error check runs
                // once, roughly 200 ms after activation.
                mErrorCheckTimer = new Timer();
                mErrorCheckTimer.Interval = 200;
                mErrorCheckTimer.Tick += new EventHandler(mErrorCheckTimer_Tick);
                mErrorCheckTimer.Enabled = true;
            }
            catch (Exception e)
            {
                //NoCrash
                _rendering = false;

                var logger = new LoggingHelper("FormEditPetEye");
                logger.LogErr("Exception occurred in KioskViewActivated() : {0}.", e.ToString());

                KioskMessageBoxXL msgBox = new KioskMessageBoxXL();
                msgBox.TextColor = Color.White;
                msgBox.LabelDatabaseKeys = "Common.OK";
                msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                msgBox.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                msgBox.ShowDialog();
                msgBox.Dispose();
                msgBox = null;

                // _rendering was cleared above, so this reaches VerifyPrevious and the
                // controller's Previous handling.
                this.HandlePrevious();
            }
        }

        /// <summary>
        /// Ignored while a correction runs; otherwise the fine-pan link is removed before the base
        /// class leaves the view.
        /// </summary>
        public override void HandleAction()
        {
            if (_rendering)
            {
                return;
            }
            else
            {
                redeyeView.ImaCropViewer = null;
                base.HandleAction();
            }
        }

        public override void HandlePrevious()
        {
            if (_rendering)
            {
                return;
            }
            else
            {
                if (VerifyPrevious())
                {
                    redeyeView.ImaCropViewer = null;
                    MyController.HandlePrevious();
                }
            }
        }

        /// <summary>
        /// Returns false while rendering. If the base class declines the start-over, the fine-pan
        /// link is restored because the form stays on screen.
        /// </summary>
        public override bool HandleStartOver()
        {
            if (_rendering)
            {
                return false;
            }
            else
            {
                redeyeView.ImaCropViewer = null;

                bool retVal = base.HandleStartOver();
                if (!retVal)
                    redeyeView.ImaCropViewer = viewer;

                return retVal;
            }
        }

        /// <summary>
        /// Centres the reticle at (0.5, 0.5) at the starting width.
        /// </summary>
        private void SetupFullViewer()
        {
            currentReticleWidth = startingReticleWidth;
            SetCropReticle(0.5, 0.5, currentReticleWidth);
        }

        /// <summary>
        /// A failure here is recorded in _renderFailed and logged instead of thrown; the caller
        /// reads the flag right after.
        /// </summary>
        private void DisplayCurrentImage()
        {
            try
            {
                viewer.PreRenderedImageSource = MyController.GetCachedImage();
                redeyeView.PreRenderedImageSource = MyController.GetCachedImage();
            }
            catch (Exception ex)
            {
                _renderFailed = true;

                m_EventLogger.LogEvent(EventSeverity.Debug, EventCategory.ImageScience, ex.Message);
            }
        }

        public override void TimeoutDialogTimedOut()
        {
            redeyeView.ImaCropViewer = null;
            base.TimeoutDialogTimedOut();
        }

        public override void TimeoutDialogStartOver()
        {
            redeyeView.ImaCropViewer = null;
            base.TimeoutDialogStartOver();
        }

        /// <summary>
        /// The order matters: guard, lock both buttons, copy the viewer's crop into the controller,
        /// correct, refresh both viewers, report any failure, then unlock using the controller's
        /// new availability.
        /// </summary>
        private void makeCorrectionBtn_Click(object sender, EventArgs e)
        {
            if (_rendering)
                return;

            _rendering = true;

            SetButtonStates(false);

            Cursor.Current = Cursors.WaitCursor;
            _changesMade = true;

            MyController.CropX = viewer.CropX;
            MyController.CropY = viewer.CropY;
            MyController.CropWidth = viewer.CropWidth;
            MyController.CropHeight = viewer.CropHeight;
            
            MyController.MakeACorrection();
            DisplayCurrentImage();
            
            // A failure can come from the controller's own rendering or from refreshing the
            // viewers.
            HandleRenderFailure(MyController.RenderError || _renderFailed);
            
            SetButtonStates(true);

            Cursor.Current = Cursors.Default;

            _rendering = false;
        }

        /// <summary>
        /// When false, both buttons are disabled regardless of the controller. The correction level
        /// is always refreshed, and the invariant culture keeps its decimal separator fixed.
        /// </summary>
        private void SetButtonStates(bool availableToUser)
        {
            if (availableToUser)
            {
                makeCorrectionBtn.Enabled = MyController.MoreAvailable;
                undoCorrectionBtn.Enabled = MyController.UndoAvailable;
            }
            else
            {
                makeCorrectionBtn.Enabled = false;
                undoCorrectionBtn.Enabled = false;
            }

            this.correctionLevel.Text = MyController.CorrectionValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
        }

        /// <summary>
        /// Moves the reticle back onto the region of the last correction before undoing it. Width,
        /// height and X are set without redraw and Y with redraw, so the viewer redraws once. A
        /// null ROI leaves the reticle where it is.
        /// </summary>
        private void undoCorrectionBtn_Click(object sender, EventArgs e)
        {
            if (_rendering)
                return;

            _rendering = true;

            SetButtonStates(false);

            Cursor.Current = Cursors.WaitCursor;
            _changesMade = true;

            Roi lastCorrectionROI = MyController.LastCorrectionLocation;
            if (lastCorrectionROI != null)
            {
                viewer.CropHeightNoRedraw = lastCorrectionROI.Height;
                viewer.CropWidthNoRedraw = lastCorrectionROI.Width;
                viewer.CropXNoRedraw = lastCorrectionROI.XLoc;
                viewer.CropY = lastCorrectionROI.YLoc;
            }

            // Repaints the moved reticle before the undo call blocks the UI thread.
            this.Update();
            
            MyController.UndoLastCorrection();                        
            DisplayCurrentImage();

            HandleRenderFailure(MyController.RenderError || _renderFailed);

            SetButtonStates(true);

            Cursor.Current = Cursors.Default;
            _rendering = false;
        }

        /// <summary>
        /// Raised from the viewer; it is marshalled to the UI thread when needed and only raises
        /// the failure flag.
        /// </summary>
        private void viewer_EventError(object sender, EventArgs e)
        {
            if (InvokeRequired)
                this.Invoke(new EventHandler(viewer_EventError), new object[] { sender, e });
            _renderFailed = true;
        }

        /// <summary>
        /// Moves to the UI thread first, then resyncs the zoom buttons, the controller's crop and
        /// the correction buttons with the new image.
        /// </summary>
        private void viewer_ImageChanged(object sender, EventArgs e)
        {
            if (MyController == null) return; // NoCrash
            if (InvokeRequired)
            {
                this.Invoke(new EventHandler(viewer_ImageChanged), new object[] { sender, e });
                return;
            }

            SetZoomInOutButtonStates();
            SetButtonStates(true);
        }

        /// <summary>
        /// On failure, shows a modal alert, detaches the fine-pan viewer and passes control to the
        /// controller's render-error handling.
        /// </summary>
        private void HandleRenderFailure(bool renderFailed)
        {
            if (renderFailed)
            {
                KioskMessageBoxXL msgBox = new KioskMessageBoxXL();
                msgBox.TextColor = Color.White;
                msgBox.LabelDatabaseKeys = "Common.OK";
                msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                msgBox.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                msgBox.ShowDialog();
                
                redeyeView.ImaCropViewer = null;
                MyController.HandleRenderError();
            }
        }

        private void zoomOut_Click(object sender, EventArgs e)
        {
            ZoomOutBy(reticleZoomFactor);            
        }

        private void zoomOut_AutoClick(object sender, EventArgs e)
        {
            ZoomOutBy(reticleContinuousZoomFactor);
        }

        /// <summary>
        /// The centre is read before resizing, so the reticle grows about a fixed point. For
        /// example, 0.24 × 1.05 = 0.252 is clamped to 0.25, which then disables zoom-out.
        /// </summary>
        private void ZoomOutBy(double zoomFactor)
        {
            if (currentReticleWidth >= maximumReticleWidth)
                return;

            double centerX = viewer.CropX + viewer.CropWidth / 2;
            double centerY = viewer.CropY + viewer.CropHeight / 2;

            currentReticleWidth *= zoomFactor;
            if (currentReticleWidth > maximumReticleWidth)
                currentReticleWidth = maximumReticleWidth;

            SetCropReticle(centerX, centerY, currentReticleWidth);
            SetZoomInOutButtonStates();
            Update();
        }

        private void zoomIn_Click(object sender, EventArgs e)
        {
            ZoomInBy(reticleZoomFactor);
        }

        private void zoomIn_AutoClick(object sender, EventArgs e)
        {
            ZoomInBy(reticleContinuousZoomFactor);
        }

        /// <summary>
        /// This mirrors ZoomOutBy. For example, 0.017 / 1.05 ≈ 0.01619 is clamped up to 0.01667,
        /// which then disables zoom-in.
        /// </summary>
        private void ZoomInBy(double zoomFactor)
        {
            if (currentReticleWidth <= minimumReticleWidth)
                return;

            double centerX = viewer.CropX + viewer.CropWidth / 2;
            double centerY = viewer.CropY + viewer.CropHeight / 2;

            currentReticleWidth /= zoomFactor;
            if (currentReticleWidth < minimumReticleWidth)
                currentReticleWidth = minimumReticleWidth;

            SetCropReticle(centerX, centerY, currentReticleWidth);
            SetZoomInOutButtonStates();
            Update();
        }

        /// <summary>
        /// Sizes the reticle so its width is `size` of the viewer's larger side and its height
        /// follows the fine-pan viewer's aspect. Aspect locking is switched off so both values
        /// hold. Worked example: with a 564×564 viewer and size 0.06667, multiple = 56400 and
        /// maxSize = 3760, so CropWidth = 3760/56400 ≈ 0.0667; a 421×421 fine pan gives the same
        /// height; centred at 0.5, X = Y ≈ 0.4667.
        /// </summary>
        private void SetCropReticle(double centerX, double centerY, double size)
        {
            // Scaling by 100 before the int cast keeps the truncation at hundredths of a pixel.
            int multiple = Math.Max(viewer.Width, viewer.Height)*100;
            int maxSize = (int)(multiple*size);
            
            viewer.MaintainAspectRatio = false;
            viewer.CropWidthNoRedraw = (double)maxSize / (double)(viewer.Width*100);
            viewer.CropHeightNoRedraw = (double) redeyeView.Height * (double) maxSize / (double) redeyeView.Width / (double)(viewer.Height*100);
            viewer.MaintainAspectRatio = true;

            viewer.CropXNoRedraw = centerX - viewer.CropWidth / 2.0;
            // Y is set last, with redraw, so the viewer repaints once with the final rectangle.
            viewer.CropY = centerY - viewer.CropHeight / 2.0;
        }

        /// <summary>
        /// Besides enabling the zoom buttons, this copies the viewer's crop into the controller, so
        /// the controller follows every zoom and image change.
        /// </summary>
        private void SetZoomInOutButtonStates()
        {
            bool zoomInAvailable = true;
            bool zoomOutAvailable = true;

            if (currentReticleWidth <= minimumReticleWidth)
                zoomInAvailable = false;

            if (currentReticleWidth >= maximumReticleWidth)
                zoomOutAvailable = false;

            zoomIn.Enabled = zoomInAvailable;
            zoomOut.Enabled = zoomOutAvailable;            
            MyController.CropX = viewer.CropX;
            MyController.CropY = viewer.CropY;
            MyController.CropWidth = viewer.CropWidth;
            MyController.CropHeight = viewer.CropHeight;
        }

        /// <summary>
        /// Unhooks and disposes the timer before checking, so the alert can appear at most once per
        /// activation.
        /// </summary>
        private void mErrorCheckTimer_Tick(object sender, EventArgs e)
        {
            mErrorCheckTimer.Enabled = false;
            mErrorCheckTimer.Tick -= new System.EventHandler(mErrorCheckTimer_Tick);
            mErrorCheckTimer.Dispose();
            mErrorCheckTimer = null;
            HandleRenderFailure(MyController.RenderError);
        }

        /// <summary>
        /// Repeats the _rendering guard that HandleAction already applies.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            if (_rendering)
                return;
            else
                HandleAction();
        }

        private void previousButton_Click(object sender, EventArgs e)
        {
            if (_rendering)
                return;
            else
                HandlePrevious();
        }

        private void startOverButton_Click(object sender, EventArgs e)
        {
            if (_rendering)
                return;
            else
                HandleStartOver();
        }

        /// <summary>
        /// Does nothing when the timer has already ticked or was never started.
        /// </summary>
        private void DisposeTimer()
        {

            if (mErrorCheckTimer != null)
            {
                mErrorCheckTimer.Stop();
                mErrorCheckTimer.Tick -= new System.EventHandler(mErrorCheckTimer_Tick);                
                mErrorCheckTimer.Dispose();
                mErrorCheckTimer = null;
            }
        }

        /// <summary>
        /// Detaches the fine-pan viewer, stops any pending timer and unhooks the handlers wired in
        /// InitializeComponent before the base class disposes the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                redeyeView.ImaCropViewer = null;

                if (components != null)
                {
                    components.Dispose();
                }
                DisposeTimer();

                makeCorrectionBtn.Click -= new EventHandler(this.makeCorrectionBtn_Click);
                undoCorrectionBtn.Click -= new EventHandler(this.undoCorrectionBtn_Click);

                zoomIn.Click -= new EventHandler(this.zoomIn_Click);
                zoomIn.AutoClick -= new EventHandler(this.zoomIn_AutoClick);

                zoomOut.Click -= new EventHandler(this.zoomOut_Click);
                zoomOut.AutoClick -= new EventHandler(this.zoomOut_AutoClick);
                redeyeView.MouseUp -= new MouseEventHandler(this.viewer_MouseUp);

                viewer.ImageChanged -= new EventHandler(this.viewer_ImageChanged);
                viewer.EventError -= new EventHandler(this.viewer_EventError);
                viewer.MouseUp -= new MouseEventHandler(this.viewer_MouseUp);
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs after a mouse release on either viewer, for example after the reticle is dragged,
        /// and refreshes the correction buttons from the controller.
        /// </summary>
        private void viewer_MouseUp(object sender, MouseEventArgs e)
        {
            if (MyController == null) return; // NoCrash
            if (InvokeRequired)
                this.Invoke(new EventHandler(viewer_EventError), new object[] { sender, e });
            SetButtonStates(true);
        }
    }
}
