/*
 * Runs a kiosk screen where the user frames a crop region over a preview image by panning,
 * zooming, turning the crop box and, when configured, rotating the image. On activation the form
 * asks the controller for edit parameters, crop limits, a preview image and the stored region,
 * then shows the viewer. Each button handler marks a change, asks previewViewer to move or resize
 * the crop, logs any exception and calls SetupButtons. SetupButtons recomputes which buttons are
 * enabled and refreshes _cropMax, which the zoom-out handlers read. HandleAction writes the final
 * crop back to the controller as a Roi, and m_bBadImage decides whether audio plays and whether
 * ReadyToStart shows an alert.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.PM.CommonForms;

#endregion

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Summary description for FormEditZoomCrop.
    /// </summary>
    public partial class FormEditZoomCropXL : KioskEditFormBaseXL, IKioskActionSettings, IKioskViewTransition, IKioskViewTransition3
    {
        Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
        private bool m_bPlayAudio = true;  // whether to play audio for this form (can be target from caller navigator on initialize)
        private ImageBox previewBackground;
        private System.ComponentModel.IContainer components;
        private ImaCropViewer previewViewer;
        private ImageButton moveLeft;
        private ImageButton moveRight;
        private ImageButton moveUp;
        private ImageButton moveDown;
        /// <summary>
        /// Becomes true from the LoadEditParameters result, from a SetPreviewerImage exception or
        /// from the viewer's EventError; while true, AudioKey returns null and HandleRenderFailure
        /// shows the alert.
        /// </summary>
        private bool m_bBadImage;
        /// <summary>
        /// Larger of CropWidth and CropHeight, refreshed only inside SetupButtons; the zoom-out
        /// handlers compare it with MaxZoomCropRatio, so it reflects the crop as of the last
        /// SetupButtons call.
        /// </summary>
        private double _cropMax;
        private LoggingHelper m_log;
        private ImageButtonWithLabel zoomIn;
        private ImageButtonWithLabel zoomOut;
        private ImageButtonWithLabel rotateImageButton;
        private ImageButtonWithLabel rotateButton;
        private PictureBox panelLine1;
        /// <summary>
        /// True from KioskViewActivated until KioskViewRemoved or saveButton_Click; ReadyToStart
        /// reads it so no alert appears after the user has already left this view.
        /// </summary>
        private bool _isActiveForm;

        /// <summary>
        /// Reads two navigator attributes that change behaviour for this instance: one shows the
        /// image-rotate button, the other can mute audio.
        /// </summary>
        public FormEditZoomCropXL(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

            m_log = new LoggingHelper("EditZoomCrop");
            m_log.LogInfo("EditZoomCrop form created");

            string showRotateImage = viewSettings.Navigator.GetAttribute("ShowRotateImage", "");
            // Only the exact lowercase string "true" shows the button; null, empty, "True" or any
            // other value hides it.
            bool visible = showRotateImage != null && showRotateImage.Length > 0 && showRotateImage.Equals("true");
            this.rotateImageButton.Visible = visible;
            this.rotateImageButton.Visible = visible;

            // allow input action to specify whether to play audio
            string playAudio = viewSettings.Navigator.GetAttribute("PlayAudio", "");
            // Only the exact lowercase string "false" turns audio off; any other value, including
            // "False", leaves it on.
            if (playAudio != null && playAudio.Length > 0 && playAudio.Equals("false"))
            {
                m_bPlayAudio = false;
            }
        }

        private DummyController _dummy;
        /// <summary>
        /// Returns the framework Controller cast to the edit interface; if Controller is set but is
        /// another type, the cast gives null. When no controller exists and DebugMode is on, a
        /// single DummyController is created on first use and reused after that.
        /// </summary>
        private FormEditZoomCrop.IController MyController
        {
            get
            {
                if (Controller == null && DebugMode)
                {
                    if (_dummy == null)
                        _dummy = new DummyController(null);
                    return _dummy;
                }

                return Controller as FormEditZoomCrop.IController;
            }
        }


        #region Stuff I could care less about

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

        /// <summary>
        /// Lays out the form on a 1920x1080 canvas with crop values held as fractions of the image
        /// (width and height 1, origin 0). The pan buttons auto-repeat at 15 clicks per second
        /// after a 250 ms hold and fire their AutoClick handlers. Each SetChildIndex(…, 0) brings
        /// that control to the front, so the calls run from the back: previewBackground ends up
        /// behind the viewer and panelLine1 ends up frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            this.previewBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.previewViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer();
            this.moveLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.zoomIn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.zoomOut = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.rotateImageButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.rotateButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.panelLine1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.panelLine1)).BeginInit();
            this.SuspendLayout();
            // 
            // previewBackground
            // 
            this.previewBackground.DatabaseKey = "Common.LargeBackground";
            this.previewBackground.Location = new System.Drawing.Point(129, 108);
            this.previewBackground.Name = "previewBackground";
            this.previewBackground.Size = new System.Drawing.Size(1226, 950);
            this.previewBackground.TabIndex = 4;
            this.previewBackground.TabStop = false;
            // 
            // previewViewer
            // 
            this.previewViewer.AllowCropBoxMovement = true;
            this.previewViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.previewViewer.CropHeight = 1;
            this.previewViewer.CropLineColor = System.Drawing.Color.Red;
            this.previewViewer.CropLineWidth = 3;
            this.previewViewer.CropMaxHeight = 1;
            this.previewViewer.CropMaxWidth = 1;
            this.previewViewer.CropMinHeight = 0;
            this.previewViewer.CropMinWidth = 0;
            this.previewViewer.CropWidth = 1;
            this.previewViewer.CropX = 0;
            this.previewViewer.CropY = 0;
            this.previewViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.previewViewer.ForeColor = System.Drawing.Color.White;
            this.previewViewer.Location = new System.Drawing.Point(317, 158);
            this.previewViewer.MaintainAspectRatio = true;
            this.previewViewer.Name = "previewViewer";
            this.previewViewer.ProcessMouseClicks = true;
            this.previewViewer.ShadeAlpha = 150;
            this.previewViewer.ShadeColor = System.Drawing.Color.Gray;
            this.previewViewer.ShowCropBox = true;
            this.previewViewer.Size = new System.Drawing.Size(854, 854);
            this.previewViewer.TabIndex = 5;
            this.previewViewer.EventError += new System.EventHandler(this.previewViewer_EventError);
            this.previewViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
            // 
            // moveLeft
            // 
            this.moveLeft.AutoClickDelay = 250;
            this.moveLeft.AutoClickEnabled = true;
            this.moveLeft.AutoClicksPerSecond = ((float)(15));
            this.moveLeft.DatabaseKey = "FormEditZoomCrop.PanLeft";
            this.moveLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.moveLeft.Hilighted = false;
            this.moveLeft.IdentifierForControl = null;
            this.moveLeft.Location = new System.Drawing.Point(1596, 370);
            this.moveLeft.Name = "moveLeft";
            this.moveLeft.SecureLogging = false;
            this.moveLeft.Size = new System.Drawing.Size(46, 71);
            this.moveLeft.StaticContentControl = true;
            this.moveLeft.TabIndex = 9;
            this.moveLeft.Text = null;
            this.moveLeft.TextAlignLocked = false;
            this.moveLeft.TextColorKey = null;
            this.moveLeft.TextDatabaseKey = null;
            this.moveLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.moveLeft.TextMargin = 0;
            this.moveLeft.TextOpacity = ((byte)(255));
            this.moveLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveLeft.TextUseParentText = false;
            this.moveLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.moveLeft.AutoClick += new System.EventHandler(this.moveLeft_AutoClick);
            this.moveLeft.Click += new System.EventHandler(this.moveLeft_Click);
            // 
            // moveDown
            // 
            this.moveDown.AutoClickDelay = 250;
            this.moveDown.AutoClickEnabled = true;
            this.moveDown.AutoClicksPerSecond = ((float)(15));
            this.moveDown.DatabaseKey = "FormEditZoomCrop.PanDown";
            this.moveDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.moveDown.Hilighted = false;
            this.moveDown.IdentifierForControl = null;
            this.moveDown.Location = new System.Drawing.Point(1675, 479);
            this.moveDown.Name = "moveDown";
            this.moveDown.SecureLogging = false;
            this.moveDown.Size = new System.Drawing.Size(71, 46);
            this.moveDown.StaticContentControl = true;
            this.moveDown.TabIndex = 10;
            this.moveDown.Text = null;
            this.moveDown.TextAlignLocked = false;
            this.moveDown.TextColorKey = null;
            this.moveDown.TextDatabaseKey = null;
            this.moveDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.moveDown.TextMargin = 0;
            this.moveDown.TextOpacity = ((byte)(255));
            this.moveDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveDown.TextUseParentText = false;
            this.moveDown.Trimming = System.Drawing.StringTrimming.Word;
            this.moveDown.AutoClick += new System.EventHandler(this.moveDown_AutoClick);
            this.moveDown.Click += new System.EventHandler(this.moveDown_Click);
            // 
            // moveRight
            // 
            this.moveRight.AutoClickDelay = 250;
            this.moveRight.AutoClickEnabled = true;
            this.moveRight.AutoClicksPerSecond = ((float)(15));
            this.moveRight.DatabaseKey = "FormEditZoomCrop.PanRight";
            this.moveRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.moveRight.Hilighted = false;
            this.moveRight.IdentifierForControl = null;
            this.moveRight.Location = new System.Drawing.Point(1780, 370);
            this.moveRight.Name = "moveRight";
            this.moveRight.SecureLogging = false;
            this.moveRight.Size = new System.Drawing.Size(46, 71);
            this.moveRight.StaticContentControl = true;
            this.moveRight.TabIndex = 11;
            this.moveRight.Text = null;
            this.moveRight.TextAlignLocked = false;
            this.moveRight.TextColorKey = null;
            this.moveRight.TextDatabaseKey = null;
            this.moveRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.moveRight.TextMargin = 0;
            this.moveRight.TextOpacity = ((byte)(255));
            this.moveRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveRight.TextUseParentText = false;
            this.moveRight.Trimming = System.Drawing.StringTrimming.Word;
            this.moveRight.AutoClick += new System.EventHandler(this.moveRight_AutoClick);
            this.moveRight.Click += new System.EventHandler(this.moveRight_Click);
            // 
            // moveUp
            // 
            this.moveUp.AutoClickDelay = 250;
            this.moveUp.AutoClickEnabled = true;
            this.moveUp.AutoClicksPerSecond = ((float)(15));
            this.moveUp.DatabaseKey = "FormEditZoomCrop.PanUp";
            this.moveUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.moveUp.Hilighted = false;
            this.moveUp.IdentifierForControl = null;
            this.moveUp.Location = new System.Drawing.Point(1675, 290);
            this.moveUp.Name = "moveUp";
            this.moveUp.SecureLogging = false;
            this.moveUp.Size = new System.Drawing.Size(71, 46);
            this.moveUp.StaticContentControl = true;
            this.moveUp.TabIndex = 12;
            this.moveUp.Text = null;
            this.moveUp.TextAlignLocked = false;
            this.moveUp.TextColorKey = null;
            this.moveUp.TextDatabaseKey = null;
            this.moveUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Dialog;
            this.moveUp.TextMargin = 0;
            this.moveUp.TextOpacity = ((byte)(255));
            this.moveUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveUp.TextUseParentText = false;
            this.moveUp.Trimming = System.Drawing.StringTrimming.Word;
            this.moveUp.AutoClick += new System.EventHandler(this.moveUp_AutoClick);
            this.moveUp.Click += new System.EventHandler(this.moveUp_Click);
            // 
            // zoomIn
            // 
            this.zoomIn.ButtonSize = new System.Drawing.Size(111, 92);
            this.zoomIn.Checked = false;
            this.zoomIn.DatabaseKey = "FormEditZoomCrop.ZoomIn";
            this.zoomIn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Selection;
            this.zoomIn.Hilighted = false;
            this.zoomIn.IdentifierForControl = null;
            this.zoomIn.Location = new System.Drawing.Point(1506, 584);
            this.zoomIn.Name = "zoomIn";
            this.zoomIn.SecureLogging = false;
            this.zoomIn.Size = new System.Drawing.Size(191, 173);
            this.zoomIn.StaticContentControl = true;
            this.zoomIn.TabIndex = 80;
            this.zoomIn.Text = "zoomIn";
            this.zoomIn.TextAlignLocked = false;
            this.zoomIn.TextColorKey = "Dialog.ButtonText";
            this.zoomIn.TextDatabaseKey = "Edit.ZoomIn";
            this.zoomIn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Selection;
            this.zoomIn.TextImageRelation = TextImageRelation.ImageAboveText;
            this.zoomIn.TextMargin = 0;
            this.zoomIn.TextOpacity = ((byte)(255));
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
            this.zoomOut.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Selection;
            this.zoomOut.Hilighted = false;
            this.zoomOut.IdentifierForControl = null;
            this.zoomOut.Location = new System.Drawing.Point(1721, 584);
            this.zoomOut.Name = "zoomOut";
            this.zoomOut.SecureLogging = false;
            this.zoomOut.Size = new System.Drawing.Size(191, 173);
            this.zoomOut.StaticContentControl = true;
            this.zoomOut.TabIndex = 81;
            this.zoomOut.Text = "zoomOut";
            this.zoomOut.TextAlignLocked = false;
            this.zoomOut.TextColorKey = "Dialog.ButtonText";
            this.zoomOut.TextDatabaseKey = "Edit.ZoomOut";
            this.zoomOut.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Selection;
            this.zoomOut.TextImageRelation = TextImageRelation.ImageAboveText;
            this.zoomOut.TextMargin = 0;
            this.zoomOut.TextOpacity = ((byte)(255));
            this.zoomOut.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomOut.TextUseParentText = false;
            this.zoomOut.Trimming = System.Drawing.StringTrimming.Word;
            this.zoomOut.UseVisualStyleBackColor = true;
            this.zoomOut.AutoClick += new System.EventHandler(this.zoomOut_AutoClick);
            this.zoomOut.Click += new System.EventHandler(this.zoomOut_Click);
            // 
            // rotateImageButton
            // 
            this.rotateImageButton.ButtonSize = new System.Drawing.Size(79, 74);
            this.rotateImageButton.Checked = false;
            this.rotateImageButton.DatabaseKey = "FormEditZoomCrop.RotateImage";
            this.rotateImageButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Selection;
            this.rotateImageButton.Hilighted = false;
            this.rotateImageButton.IdentifierForControl = null;
            this.rotateImageButton.Location = new System.Drawing.Point(1506, 761);
            this.rotateImageButton.Name = "rotateImageButton";
            this.rotateImageButton.SecureLogging = false;
            this.rotateImageButton.Size = new System.Drawing.Size(191, 173);
            this.rotateImageButton.StaticContentControl = true;
            this.rotateImageButton.TabIndex = 82;
            this.rotateImageButton.Text = "rotateImageButton";
            this.rotateImageButton.TextAlignLocked = false;
            this.rotateImageButton.TextColorKey = "Dialog.ButtonText";
            this.rotateImageButton.TextDatabaseKey = "FormEditZoomCrop.RotateImage";
            this.rotateImageButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Selection;
            this.rotateImageButton.TextImageRelation = TextImageRelation.ImageAboveText;
            this.rotateImageButton.TextMargin = 0;
            this.rotateImageButton.TextOpacity = ((byte)(255));
            this.rotateImageButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rotateImageButton.TextUseParentText = false;
            this.rotateImageButton.Trimming = System.Drawing.StringTrimming.Word;
            this.rotateImageButton.UseVisualStyleBackColor = true;
            this.rotateImageButton.Click += new System.EventHandler(this.RotateImageButton_Click);
            // 
            // rotateButton
            // 
            this.rotateButton.ButtonSize = new System.Drawing.Size(111, 91);
            this.rotateButton.Checked = false;
            this.rotateButton.DatabaseKey = "FormEditZoomCrop.RotateCropBox";
            this.rotateButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Selection;
            this.rotateButton.Hilighted = false;
            this.rotateButton.IdentifierForControl = null;
            this.rotateButton.Location = new System.Drawing.Point(1721, 761);
            this.rotateButton.Name = "rotateButton";
            this.rotateButton.SecureLogging = false;
            this.rotateButton.Size = new System.Drawing.Size(191, 173);
            this.rotateButton.StaticContentControl = true;
            this.rotateButton.TabIndex = 83;
            this.rotateButton.Text = "rotateButton";
            this.rotateButton.TextAlignLocked = false;
            this.rotateButton.TextColorKey = "Dialog.ButtonText";
            this.rotateButton.TextDatabaseKey = "Edit.RotateCropBox";
            this.rotateButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Selection;
            this.rotateButton.TextImageRelation = TextImageRelation.ImageAboveText;
            this.rotateButton.TextMargin = 0;
            this.rotateButton.TextOpacity = ((byte)(255));
            this.rotateButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rotateButton.TextUseParentText = false;
            this.rotateButton.Trimming = System.Drawing.StringTrimming.Word;
            this.rotateButton.UseVisualStyleBackColor = true;
            this.rotateButton.Click += new System.EventHandler(this.rotateButton_Click);
            // 
            // panelLine1
            // 
            this.panelLine1.BackColor = System.Drawing.Color.FromArgb(58, 58, 58);
            this.panelLine1.Location = new System.Drawing.Point(1488, 577);
            this.panelLine1.Name = "panelLine1";
            this.panelLine1.Size = new System.Drawing.Size(421, 1);
            this.panelLine1.TabIndex = 84;
            this.panelLine1.TabStop = false;
            // 
            // FormEditZoomCropXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.panelLine1);
            this.Controls.Add(this.rotateButton);
            this.Controls.Add(this.rotateImageButton);
            this.Controls.Add(this.zoomOut);
            this.Controls.Add(this.zoomIn);
            this.Controls.Add(this.moveUp);
            this.Controls.Add(this.moveRight);
            this.Controls.Add(this.moveDown);
            this.Controls.Add(this.moveLeft);
            this.Controls.Add(this.previewViewer);
            this.Controls.Add(this.previewBackground);
            this.MessageTextKey = "FormEditZoomCrop.Message";
            this.Name = "FormEditZoomCrop";
            this.Text = "FormEditZoomCrop";
            this.Controls.SetChildIndex(this.previewBackground, 0);
            this.Controls.SetChildIndex(this.previewViewer, 0);
            this.Controls.SetChildIndex(this.moveLeft, 0);
            this.Controls.SetChildIndex(this.moveDown, 0);
            this.Controls.SetChildIndex(this.moveRight, 0);
            this.Controls.SetChildIndex(this.moveUp, 0);
            this.Controls.SetChildIndex(this.zoomIn, 0);
            this.Controls.SetChildIndex(this.zoomOut, 0);
            this.Controls.SetChildIndex(this.rotateImageButton, 0);
            this.Controls.SetChildIndex(this.rotateButton, 0);
            this.Controls.SetChildIndex(this.panelLine1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.panelLine1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion


        #region Event Handlers
        /// <summary>
        /// Suppresses the form's audio by returning null when the image failed or the navigator
        /// muted it; otherwise it defers to the base key. The setter always passes through to the
        /// base.
        /// </summary>
        protected override String AudioKey
        {
            get
            {
                if (m_bBadImage)
                    return null;
                
                if (!m_bPlayAudio)
                    return null;

                return base.AudioKey;
            }
            set
            {
                base.AudioKey = value;
            }
        }

        /// <summary>
        /// Called by framework when form is ready to be displayed.
        /// </summary>
        public override void KioskViewActivated()
        {
            // Resets per-visit state, because the same form instance can be shown again.
            _changesMade = false;
            _isActiveForm = true;
            // The controller's return value is stored directly as the bad-image flag, so true
            // skips all preview setup below.
            m_bBadImage = MyController.LoadEditParameters();

            if (m_bBadImage == false)
            {
                // immediately set preview to hidden to avoid flicker during load
                this.previewViewer.Visible = false;
                this.previewViewer.MaintainAspectRatio = true;
                // Limits are set before the image and crop so the viewer clamps the region using
                // this view's ratios.
                this.previewViewer.CropMaxHeight = MyController.MaxZoomCropRatio;
                this.previewViewer.CropMaxWidth = MyController.MaxZoomCropRatio;
                this.previewViewer.CropMinHeight = MyController.MinCropSize;
                this.previewViewer.CropMinWidth = MyController.MinCropSize;

                // May set m_bBadImage in its catch block, which is why the flag is checked again
                // below.
                SetPreviewerImage();

                if (m_bBadImage == false)
                {
                    // SetCrop must run before SetupButtons because SetupButtons reads CropX,
                    // CropY, CropWidth and CropHeight to decide which buttons to enable.
                    SetCrop();
                    SetupButtons();
                    this.previewViewer.Visible = true;
                }
            }

            // Runs on every activation; it only shows an alert when m_bBadImage is set and the
            // form is still active.
            ReadyToStart();
        }

        public override void KioskViewRemoved()
        {
            // Clearing this stops a queued ReadyToStart from showing the failure alert over a view
            // that has replaced this one.
            _isActiveForm = false;
        }

        /// <summary>
        /// These three members supply the framework's action button with fixed settings: always
        /// visible, using the Done graphic and text keys.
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
            get
            {
                return "Navigate.Action.Done";
            }
        }

        public string ActionTextKey
        {
            get
            {
                return "Common.Done";
            }
        }

        public override bool QueueManagerButtonVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Clears the active flag before HandleAction so a pending ReadyToStart will not show the
        /// alert during the transition.
        /// </summary>
        private void saveButton_Click(object sender, System.EventArgs e)
        {
            _isActiveForm = false;
            HandleAction();
        }


        #region Rotate

        /// <summary>
        /// Asks the viewer to switch the crop box orientation; SetupButtons runs even if that
        /// throws, so button states follow whatever crop the viewer now holds.
        /// </summary>
        private void rotateButton_Click(object sender, System.EventArgs e)
        {
            _changesMade = true;
            try
            {
                this.previewViewer.RotateCrop();
            }
            catch (Exception ex)
            {
                m_log.LogErr(string.Format("FormEditZoomCrop: Error in rotateButton_Click() {0}", ex.ToString()));
            }

            SetupButtons();
        }
        #endregion


        #region Zoom functions

        /// <summary>
        /// In fit mode the first press only leaves fit mode and does not zoom; later presses shrink
        /// the crop by ZoomInPercent (0.05 with the debug controller).
        /// </summary>
        private void zoomIn_Click(object sender, System.EventArgs e)
        {
            _changesMade = true;
            if (MyController.FitMode)
            {
                MyController.FitMode = false;
            }
            else
            {
                try
                {
                    this.previewViewer.ZoomIn(MyController.ZoomInPercent);
                }
                catch (Exception ex)
                {
                    m_log.LogErr(string.Format("FormEditZoomCrop Error in zoomIn_Click() {0}", ex.ToString()));
                }
            }

            SetupButtons();
        }

        /// <summary>
        /// Each auto-repeat zooms by a third of a normal step, for example 0.05 / 3 ≈ 0.0167; at 15
        /// repeats per second that is about 0.25 per second. Unlike a single click, it zooms even
        /// in fit mode and then leaves fit mode.
        /// </summary>
        private void zoomIn_AutoClick(object sender, System.EventArgs e)
        {
            _changesMade = true;
            try
            {
                this.previewViewer.ZoomIn(MyController.ZoomInPercent / 3);
            }
            catch (Exception ex)
            {
                m_log.LogErr(string.Format("FormEditZoomCrop Error in zoomIn_AutoClick() {0}", ex.ToString()));
            }

            if (MyController.FitMode)
            {
                MyController.FitMode = false;
            }

            SetupButtons();
        }

        private void zoomOut_Click(object sender, EventArgs e)
        {
            _changesMade = true;
            // Zooms out while the crop's larger side is below MaxZoomCropRatio; at or above it,
            // the press switches to fit mode instead. With the debug ratio 0.5, a 0.4 x 0.3 crop
            // (_cropMax 0.4) zooms out, while a 0.5-wide crop enters fit mode.
            if (_cropMax < MyController.MaxZoomCropRatio)
            {
                // zoom out
                try
                {
                    this.previewViewer.ZoomOut(MyController.ZoomOutPercent);
                }
                catch (Exception ex)
                {
                    m_log.LogErr(string.Format("FormEditZoomCrop Error in zoomOut_Click() {0}", ex.ToString()));
                }
            }
            else
            {
                MyController.FitMode = true;
            }
            SetupButtons();
        }

        private void zoomOut_AutoClick(object sender, EventArgs e)
        {
            _changesMade = true;
            // Holding the button stops at the limit and never enters fit mode; only a single click
            // does that.
            if (_cropMax >= MyController.MaxZoomCropRatio)
                return;

            try
            {
                this.previewViewer.ZoomOut(MyController.ZoomOutPercent / 3);
            }
            catch (Exception ex)
            {
                m_log.LogErr(string.Format("FormEditZoomCrop Error in zoomOut_AutoClick() {0}", ex.ToString()));
            }
            SetupButtons();
        }
        #endregion


        #region Pan buttons

        /// <summary>
        /// Each pan click moves the crop by CropMovePercent in the viewer's fractional units, then
        /// refreshes the buttons so a side that reaches the edge gets disabled.
        /// </summary>
        private void moveUp_Click(object sender, System.EventArgs e)
        {
            _changesMade = true;
            try
            {
                this.previewViewer.MoveUp(MyController.CropMovePercent);
            }
            catch (Exception ex)
            {
                m_log.LogErr(string.Format("FormEditZoomCrop Error in moveUp_Click() {0}", ex.ToString()));
            }
            SetupButtons();
        }

        /// <summary>
        /// The divisor applies to a double, so 0.05 gives about 0.0167 per repeat instead of being
        /// truncated.
        /// </summary>
        private void moveUp_AutoClick(object sender, System.EventArgs e)
        {
            _changesMade = true;
            try
            {
                this.previewViewer.MoveUp(MyController.CropMovePercent / 3);
            }
            catch (Exception ex)
            {
                m_log.LogErr(string.Format("FormEditZoomCrop Error in moveUp_AutoClick() {0}", ex.ToString()));
            }
            SetupButtons();
        }

        /// <summary>
        /// Left pan mirrors moveUp: a full step for a click, a third of a step for each
        /// auto-repeat.
        /// </summary>
        private void moveLeft_Click(object sender, System.EventArgs e)
        {
            _changesMade = true;
            try
            {
                this.previewViewer.MoveLeft(MyController.CropMovePercent);
            }
            catch (Exception ex)
            {
                m_log.LogErr(string.Format("FormEditZoomCrop Error in moveLeft_Click() {0}", ex.ToString()));
            }
            SetupButtons();
        }

        private void moveLeft_AutoClick(object sender, System.EventArgs e)
        {
            _changesMade = true;
            try
            {
                this.previewViewer.MoveLeft(MyController.CropMovePercent / 3);
            }
            catch (Exception ex)
            {
                m_log.LogErr(string.Format("FormEditZoomCrop Error in moveLeft_AutoClick() {0}", ex.ToString()));
            }
            SetupButtons();
        }

        /// <summary>
        /// Down pan uses the same step rules as up; its button is disabled once the crop's bottom
        /// edge equals MaxZoomCropRatio.
        /// </summary>
        private void moveDown_Click(object sender, System.EventArgs e)
        {
            _changesMade = true;
            try
            {
                this.previewViewer.MoveDown(MyController.CropMovePercent);
            }
            catch (Exception ex)
            {
                m_log.LogErr(string.Format("FormEditZoomCrop Error in moveDown_Click() {0}", ex.ToString()));
            }
            SetupButtons();
        }

        private void moveDown_AutoClick(object sender, System.EventArgs e)
        {
            _changesMade = true;
            try
            {
                this.previewViewer.MoveDown(MyController.CropMovePercent / 3.0);
            }
            catch (Exception ex)
            {
                m_log.LogErr(string.Format("FormEditZoomCrop Error in moveDown_AutoClick() {0}", ex.ToString()));
            }
            SetupButtons();
        }

        /// <summary>
        /// Right pan uses the same step rules; its button is disabled once CropX + CropWidth equals
        /// MaxZoomCropRatio.
        /// </summary>
        private void moveRight_Click(object sender, System.EventArgs e)
        {
            _changesMade = true;
            try
            {
                this.previewViewer.MoveRight(MyController.CropMovePercent);
            }
            catch (Exception ex)
            {
                m_log.LogErr(string.Format("FormEditZoomCrop Error in moveRight_Click() {0}", ex.ToString()));
            }
            SetupButtons();
        }


        private void moveRight_AutoClick(object sender, System.EventArgs e)
        {
            _changesMade = true;
            try
            {
                this.previewViewer.MoveRight(MyController.CropMovePercent / 3.0);
            }
            catch (Exception ex)
            {
                m_log.LogErr(string.Format("FormEditZoomCrop Error in moveRight_AutoClick() {0}", ex.ToString()));
            }
            SetupButtons();
        }
        #endregion


        #region previewViewer
        /// <summary>
        /// The viewer accepts mouse clicks and allows crop-box movement, so a drag outside fit mode
        /// counts as a change and refreshes the pan and zoom buttons. In fit mode the release is
        /// ignored.
        /// </summary>
        private void previewViewer_MouseUp(object sender, MouseEventArgs e)
        {
            if (MyController.FitMode == true)
                return;

            _changesMade = true;
            SetupButtons();
        }
        #endregion
        #endregion


        #region Helpers
        /// <summary>
        /// Make sure that we don't attempt to open a form before the screen is ready.
        /// </summary>
        private void ReadyToStart()
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues this method on the UI thread and returns at once, so the
                // _isActiveForm check happens later and may see a changed value.
                BeginInvoke((ReadyToStartForm)ReadyToStart);
            }
            else
            {
                // check first to see if this form is still the active form, because a very
                // quick user could move to the next view before this form gets a chance to render,
                // resulting in an exception
                if (_isActiveForm)
                {
                    // if there was a problem, exit form
                    HandleRenderFailure();
                }
            }
        }

        /// <summary>
        /// Defines delegate ReadyToStart to invoke in the UI thread.
        /// </summary>
        public delegate void ReadyToStartForm();

        /// <summary>
        /// Copies the controller's stored region into the viewer; the values are fractions of the
        /// image, so the debug controller's (0, 0, 1, 1) selects the whole image.
        /// </summary>
        private void SetCrop()
        {
            Roi roi = MyController.RegionOfInterest;
            this.previewViewer.CropHeight = roi.Height;
            this.previewViewer.CropWidth = roi.Width;
            this.previewViewer.CropX = roi.XLoc;
            this.previewViewer.CropY = roi.YLoc;
        }

        /// <summary>
        /// Recomputes every button's enabled state and _cropMax from the viewer's current crop;
        /// every handler calls it after changing the crop.
        /// </summary>
        private void SetupButtons()
        {
            double minDim = 0;
            try
            {
                // if crop is at maximum up direction
                if (previewViewer.CropY == 0 )
                {
                    moveUp.Enabled = false;
                }
                else
                {
                    moveUp.Enabled = true;
                }
                // if crop is at maximum down direction
                if (previewViewer.CropY + previewViewer.CropHeight == MyController.MaxZoomCropRatio)
                {
                    moveDown.Enabled = false;
                }
                else
                {
                    moveDown.Enabled = true;
                }
                if (previewViewer.CropX == 0)
                {
                    moveLeft.Enabled = false;
                }
                else
                {
                    moveLeft.Enabled = true;
                }
                if (previewViewer.CropX + previewViewer.CropWidth == MyController.MaxZoomCropRatio)
                {
                    moveRight.Enabled = false;
                }
                else
                {
                    moveRight.Enabled = true;
                }

                if (previewViewer.CropHeight > previewViewer.CropWidth)
                {
                    _cropMax = previewViewer.CropHeight;
                }
                else
                {
                    _cropMax = previewViewer.CropWidth;
                }
                // Fit mode overrides the pan results above: zoom out, all four pans and crop
                // rotation are turned off, and the viewer shows the full image for the product.
                if (MyController.FitMode == true)
                {
                    zoomOut.Enabled = false;
                    moveRight.Enabled = false;
                    moveLeft.Enabled = false;
                    moveUp.Enabled = false;
                    moveDown.Enabled = false;
                    this.rotateButton.Enabled = false;
                    // set visible, images are too small and error checking for dim<500 etc. results in invalid image
                    this.previewViewer.EnablePrintFullImage(MyController.ProductID);
                }
                else
                {
                    // zoomIn is not set here; the minimum-size test below decides it.
                    zoomOut.Enabled = true;
                    this.previewViewer.DisablePrintFullImage();
                    this.rotateButton.Enabled = true;
                }

                // Converts the crop's shorter side to pixels relative to the viewer's larger side.
                // On the 854 x 854 viewer, a crop of 0.25 x 0.4 gives min(213.5, 341.6) / 854 =
                // 0.25, which is at or below a MinCropSize of 0.3, so zoomIn is disabled.
                double maxPreviewDimension = Math.Max(this.previewViewer.Width, this.previewViewer.Height);
                double cropHeightInPixels = this.previewViewer.Height * this.previewViewer.CropHeight;
                double cropWidthInPixels = this.previewViewer.Width * this.previewViewer.CropWidth;
                double minCropDimensionInPixels = Math.Min(cropHeightInPixels, cropWidthInPixels);
                minDim = minCropDimensionInPixels / maxPreviewDimension;
                // In fit mode zoomIn stays enabled because pressing it is the way out of fit mode.
                if ((minDim <= MyController.MinCropSize) && !MyController.FitMode)
                {
                    zoomIn.Enabled = false;
                }
                else
                {
                    zoomIn.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; buttons changed before the exception keep their new
                // states.
                m_log.LogErr(string.Format("Exception occurred in EditZoomCrop::SetupButtons() : {0}.", ex.Message));
            }
        }
    
        private void SetPreviewerImage()
        {
            try
            {
                // Requests a preview sized to the viewer's larger side, 854 pixels for the
                // designed size.
                int maxDimension = this.previewViewer.Width > this.previewViewer.Height ? this.previewViewer.Width : this.previewViewer.Height;
                Image previewImage = MyController.GetPreviewImage(maxDimension);
                this.previewViewer.PreRenderedImageSource = previewImage;
                if (previewImage != null)
                {
                    previewImage.Dispose();
                    previewImage = null;
                }

            }
            catch (Exception ex)
            {
                m_log.LogErr(string.Format("Exception occurred in EditZoomCrop.SetPreviewerImage() : {0}.", ex.Message));
                // Marks the image bad so KioskViewActivated skips the crop setup and ReadyToStart
                // shows the alert.
                m_bBadImage = true;
            }
        }


        #region Rotate Stuff
        /// <summary>
        /// The controller rotates its stored image and reports the transform it used; the same
        /// RotateFlipType is applied to the preview so both stay in step.
        /// </summary>
        private void RotateImageButton_Click(object sender, System.EventArgs e)
        {
            _changesMade = true;
            RotateFlipType rotateFlip = MyController.RotateCurrentImage();

            // rotate image in preview
            this.previewViewer.RotateFlip(rotateFlip);
        }
        #endregion
        #endregion
        #region Error Handling
        /// <summary>
        /// When raised off the UI thread, the handler re-enters through a blocking Invoke; either
        /// way the bad-image flag ends up set for ReadyToStart and AudioKey.
        /// </summary>
        private void previewViewer_EventError(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new EventHandler(previewViewer_EventError), new object[] { sender, e });
            }
            m_bBadImage = true;
        }

        /// <summary>
        /// Show alert and return to menu.
        /// </summary>
        private void HandleRenderFailure()
        {
            if (m_bBadImage == true)
            {
                // tell user, then exit
                KioskMessageBoxXL twoButtonMessageBox;
                twoButtonMessageBox = new KioskMessageBoxXL();
                twoButtonMessageBox.TextColor = Color.White;
                twoButtonMessageBox.LabelDatabaseKeys = "Common.OK";
                twoButtonMessageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                twoButtonMessageBox.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                twoButtonMessageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                twoButtonMessageBox.ShowDialog();
                MyController.HandleRenderError();
            }
        }
        #endregion

        /// <summary>
        /// Stores the chosen crop region and hands off to the framework.
        /// </summary>
        public override void HandleAction()
        {
            // Reads the crop back from the viewer, where the user's adjustments live, and stores
            // it on the controller before the base class completes the action.
            Roi roi = new Roi();
            roi.Height = this.previewViewer.CropHeight;
            roi.Width = this.previewViewer.CropWidth;
            roi.XLoc = this.previewViewer.CropX;
            roi.YLoc = this.previewViewer.CropY;
            MyController.RegionOfInterest = roi;
            // The viewer is hidden and repainted before base.HandleAction so it is not drawn
            // during the transition.
            this.previewViewer.Visible = false;
            this.previewViewer.Update();
            base.HandleAction();
        }

        #region Nested Types
        public class DummyController : KioskFormController, FormEditZoomCrop.IController
        {
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }

            #region IController Members

            public void EnteringForm()
            {
            }

            public bool LoadEditParameters()
            {
                return true;
            }

            public System.Drawing.Image GetPreviewImage(int maxDimension)
            {
                // Returns a blank square bitmap of the requested size, so the viewer has something
                // to show.
                return new Bitmap(maxDimension, maxDimension);
            }

            public void HandleRenderError()
            {
            }

            public RotateFlipType RotateCurrentImage()
            {
                return RotateFlipType.Rotate270FlipNone;
            }

            /// <summary>
            /// Always returns the full-image region, and the setter ignores the value, so
            /// HandleAction's crop is dropped in debug mode.
            /// </summary>
            public Roi RegionOfInterest
            {
                get
                {
                    return new Roi(0, 0, 1, 1);
                }
                set
                {
                }
            }

            /// <summary>
            /// Always false, so debug runs never enter fit mode, even after zoomOut_Click assigns
            /// true.
            /// </summary>
            public bool FitMode
            {
                get
                {
                    return false;
                }
                set
                {
                }
            }

            public double ZoomInPercent
            {
                get { return 0.05; }
            }

            public double ZoomOutPercent
            {
                get { return 0.05; }
            }

            public double MinCropSize
            {
                get { return 0.3; }
            }

            public double CropMovePercent
            {
                get { return 0.05; }
            }

            /// <summary>
            /// With this 0.5 ratio, the zoom-out and edge checks treat half of the image as the
            /// crop limit.
            /// </summary>
            public double MaxZoomCropRatio
            {
                get { return 0.5; }
            }

            public double MinZoomCropRatio
            {
                get { return 0.5; }
            }

            public string ProductID
            {
                get { return "4x6"; }
            }
            #endregion
        }
        #endregion
    }
}
