/*
 * Lets a kiosk user zoom and pan a photo inside a decorative border, while all crop state lives in
 * an IController supplied by the base class (or a DummyController in debug mode).
 * KioskViewActivated prepares the controller, loads the edit parameters, sets button states and
 * starts a half-second timer. ReadyToStart then draws the first render. Each zoom or pan click
 * calls one controller operation, then redraws through DrawImage, then refreshes button states
 * with SetupButtons. DrawImage composes the cropped photo into the border's hole on an offscreen
 * bitmap and lays the border over it. The done and change-border actions both commit the edit
 * through the controller.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Imaging.Common;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Zooms and Crops the digital prints product.
    /// </summary>
    public class FormEditBorderZoomCrop : KioskEditFormBase, IKioskActionSettings, IKioskViewTransition
    {
        /// <summary>
        /// Public and static, so one value is shared by every instance and can be changed from
        /// outside. InitializeComponent reads it to size ImageArea, and KioskViewActivated reports
        /// it to the controller as the panel size.
        /// </summary>
        public static int ImageArea_WIDTH = 644;
        public static int ImageArea_HEIGHT = 644;

        #region Local Variables
        private ImageBox previewBackground;
        private System.ComponentModel.IContainer components;
        private ImageButton zoomIn;
        private ImageButton zoomOut;
        private ImageButton moveLeft;
        private ImageButton moveRight;
        private ImageButton moveUp;
        private ImageButton moveDown;
        private TransparentLabel zoomInLabel;
        private TransparentLabel zoomOutLabel;
        /// <summary>
        /// Viewer that receives the composed bitmap. DrawImage uses its bounds to center the
        /// bordered image.
        /// </summary>
        private ImaViewer ImageArea;
        /// <summary>
        /// Set while a zoom is being processed, so a zoom click arriving meanwhile returns at once.
        /// Each activation resets it to false.
        /// </summary>
        private bool _rendering = false;
        /// <summary>
        /// Created anew on each activation and fully torn down in ReadyToStart, so it is null
        /// between activations.
        /// </summary>
        private System.Windows.Forms.Timer DelayTimer;
        private IMediaSupport _mm = MediaSupport.Instance;

        private BorderPanel buttonPanel;
        private bool m_bPlayAudio = true;
        private LoggingHelper m_log = null;
        private ImageBox dividerLine;
        private TransparentLabel transparentLabel1;
        private ImageButton changeBorderButton;
        #endregion
        #region Construction & Cleanup
        public FormEditBorderZoomCrop(ViewSettings viewSettings)
            : base(viewSettings)
        {
            InitializeComponent();

            m_log = new LoggingHelper("EditBorderZoomCrop");

            m_log.LogInfo("EditBorderZoomCrop form created");

            // Any value other than the exact, case-sensitive "false" leaves audio on, including a
            // missing attribute.
            string strattr = viewSettings.Navigator.GetAttribute("PlayAudio", "");

            if (strattr != null && strattr.Length > 0 && strattr.Equals("false"))
                m_bPlayAudio = false;
        }

        

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on an explicit dispose, not when finalizing.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ImageArea = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.previewBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.zoomIn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.zoomOut = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.zoomInLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.zoomOutLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.dividerLine = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.changeBorderButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // ImageArea
            // 
            this.ImageArea.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.ImageArea.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ImageArea.ForeColor = System.Drawing.Color.White;
            this.ImageArea.Location = new System.Drawing.Point(36, 98);
            this.ImageArea.Name = "ImageArea";
            this.ImageArea.Text = "ImageArea";
            this.ImageArea.Size = new System.Drawing.Size(ImageArea_WIDTH, ImageArea_HEIGHT);
            this.ImageArea.TabIndex = 5;
            // 
            // previewBackground
            // 
            this.previewBackground.DatabaseKey = "FormEditZoomCrop.LargeViewerBackground";
            this.previewBackground.Location = new System.Drawing.Point(0, 81);
            this.previewBackground.Name = "previewBackground";
            this.previewBackground.Size = new System.Drawing.Size(702, 679);
            this.previewBackground.TabIndex = 4;
            this.previewBackground.TabStop = false;
            // 
            // zoomIn
            // 
            this.zoomIn.AutoClickDelay = 250;
            this.zoomIn.AutoClickEnabled = false;
            this.zoomIn.AutoClicksPerSecond = 15F;
            this.zoomIn.DatabaseKey = "FormEditZoomCrop.ZoomIn";
            this.zoomIn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HighContrastButtonText;
            this.zoomIn.Hilighted = false;
            this.zoomIn.Location = new System.Drawing.Point(756, 488);
            this.zoomIn.Name = "zoomIn";
            this.zoomIn.Size = new System.Drawing.Size(79, 79);
            this.zoomIn.TabIndex = 7;
            this.zoomIn.Text = "zoomIn";
            this.zoomIn.TextAlignLocked = false;
            this.zoomIn.TextColorKey = null;
            this.zoomIn.TextDatabaseKey = null;
            this.zoomIn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HighContrastButtonText;
            this.zoomIn.TextMargin = 0;
            this.zoomIn.TextOpacity = ((System.Byte)(255));
            this.zoomIn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomIn.TextUseParentText = false;
            this.zoomIn.Trimming = System.Drawing.StringTrimming.Word;
            this.zoomIn.Click += new System.EventHandler(this.zoomIn_Click);
            // 
            // zoomOut
            // 
            this.zoomOut.AutoClickDelay = 250;
            this.zoomOut.AutoClickEnabled = false;
            this.zoomOut.AutoClicksPerSecond = 15F;
            this.zoomOut.DatabaseKey = "FormEditZoomCrop.ZoomOut";
            this.zoomOut.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HighContrastButtonText;
            this.zoomOut.Hilighted = false;
            this.zoomOut.Location = new System.Drawing.Point(901, 488);
            this.zoomOut.Name = "zoomOut";
            this.zoomOut.Size = new System.Drawing.Size(79, 79);
            this.zoomOut.TabIndex = 8;
            this.zoomOut.TextAlignLocked = false;
            this.zoomOut.TextColorKey = null;
            this.zoomOut.TextDatabaseKey = null;
            this.zoomOut.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HighContrastButtonText;
            this.zoomOut.TextMargin = 0;
            this.zoomOut.TextOpacity = ((System.Byte)(255));
            this.zoomOut.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomOut.TextUseParentText = false;
            this.zoomOut.Trimming = System.Drawing.StringTrimming.Word;
            this.zoomOut.Click += new System.EventHandler(this.zoomOut_Click);
            // 
            // moveLeft
            // 
            this.moveLeft.AutoClickDelay = 250;
            this.moveLeft.AutoClickEnabled = false;
            this.moveLeft.AutoClicksPerSecond = 15F;
            this.moveLeft.DatabaseKey = "FormEditZoomCrop.PanLeft";
            this.moveLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HighContrastButtonText;
            this.moveLeft.Hilighted = false;
            this.moveLeft.Location = new System.Drawing.Point(775, 317);
            this.moveLeft.Name = "moveLeft";
            this.moveLeft.Size = new System.Drawing.Size(53, 76);
            this.moveLeft.TabIndex = 9;
            this.moveLeft.TextAlignLocked = false;
            this.moveLeft.TextColorKey = null;
            this.moveLeft.TextDatabaseKey = null;
            this.moveLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HighContrastButtonText;
            this.moveLeft.TextMargin = 0;
            this.moveLeft.TextOpacity = ((System.Byte)(255));
            this.moveLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveLeft.TextUseParentText = false;
            this.moveLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.moveLeft.Click += new System.EventHandler(this.moveLeft_Click);
            // 
            // moveDown
            // 
            this.moveDown.AutoClickDelay = 250;
            this.moveDown.AutoClickEnabled = false;
            this.moveDown.AutoClicksPerSecond = 15F;
            this.moveDown.DatabaseKey = "FormEditZoomCrop.PanDown";
            this.moveDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HighContrastButtonText;
            this.moveDown.Hilighted = false;
            this.moveDown.Location = new System.Drawing.Point(832, 397);
            this.moveDown.Name = "moveDown";
            this.moveDown.Size = new System.Drawing.Size(76, 53);
            this.moveDown.TabIndex = 10;
            this.moveDown.TextAlignLocked = false;
            this.moveDown.TextColorKey = null;
            this.moveDown.TextDatabaseKey = null;
            this.moveDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HighContrastButtonText;
            this.moveDown.TextMargin = 0;
            this.moveDown.TextOpacity = ((System.Byte)(255));
            this.moveDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveDown.TextUseParentText = false;
            this.moveDown.Trimming = System.Drawing.StringTrimming.Word;
            this.moveDown.Click += new System.EventHandler(this.moveDown_Click);
            // 
            // moveRight
            // 
            this.moveRight.AutoClickDelay = 250;
            this.moveRight.AutoClickEnabled = false;
            this.moveRight.AutoClicksPerSecond = 15F;
            this.moveRight.DatabaseKey = "FormEditZoomCrop.PanRight";
            this.moveRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HighContrastButtonText;
            this.moveRight.Hilighted = false;
            this.moveRight.Location = new System.Drawing.Point(912, 317);
            this.moveRight.Name = "moveRight";
            this.moveRight.Size = new System.Drawing.Size(53, 76);
            this.moveRight.TabIndex = 11;
            this.moveRight.TextAlignLocked = false;
            this.moveRight.TextColorKey = null;
            this.moveRight.TextDatabaseKey = null;
            this.moveRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HighContrastButtonText;
            this.moveRight.TextMargin = 0;
            this.moveRight.TextOpacity = ((System.Byte)(255));
            this.moveRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveRight.TextUseParentText = false;
            this.moveRight.Trimming = System.Drawing.StringTrimming.Word;
            this.moveRight.Click += new System.EventHandler(this.moveRight_Click);
            // 
            // moveUp
            // 
            this.moveUp.AutoClickDelay = 250;
            this.moveUp.AutoClickEnabled = false;
            this.moveUp.AutoClicksPerSecond = 15F;
            this.moveUp.DatabaseKey = "FormEditZoomCrop.PanUp";
            this.moveUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HighContrastButtonText;
            this.moveUp.Hilighted = false;
            this.moveUp.Location = new System.Drawing.Point(832, 260);
            this.moveUp.Name = "moveUp";
            this.moveUp.Size = new System.Drawing.Size(76, 53);
            this.moveUp.TabIndex = 12;
            this.moveUp.TextAlignLocked = false;
            this.moveUp.TextColorKey = null;
            this.moveUp.TextDatabaseKey = null;
            this.moveUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HighContrastButtonText;
            this.moveUp.TextMargin = 0;
            this.moveUp.TextOpacity = ((System.Byte)(255));
            this.moveUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveUp.TextUseParentText = false;
            this.moveUp.Trimming = System.Drawing.StringTrimming.Word;
            this.moveUp.Click += new System.EventHandler(this.moveUp_Click);
            // 
            // zoomInLabel
            // 
            this.zoomInLabel.DatabaseKey = "Edit.ZoomIn";
            this.zoomInLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.zoomInLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelText;
            this.zoomInLabel.ForeColor = System.Drawing.Color.White;
            this.zoomInLabel.Location = new System.Drawing.Point(728, 568);
            this.zoomInLabel.Name = "zoomInLabel";
            this.zoomInLabel.Size = new System.Drawing.Size(137, 46);
            this.zoomInLabel.TabIndex = 14;
            this.zoomInLabel.Text = "Zoom In";
            this.zoomInLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.zoomInLabel.TextAlignLocked = false;
            this.zoomInLabel.TextColorKey = null;
            this.zoomInLabel.TextDatabaseKey = "Edit.ZoomIn";
            this.zoomInLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelText;
            this.zoomInLabel.TextMargin = 0;
            this.zoomInLabel.TextOpacity = ((System.Byte)(255));
            this.zoomInLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomInLabel.TextUseParentText = true;
            this.zoomInLabel.Trimming = System.Drawing.StringTrimming.Word;

            // 
            // zoomOutLabel
            // 
            this.zoomOutLabel.DatabaseKey = "Edit.ZoomOut";
            this.zoomOutLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.zoomOutLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelText;
            this.zoomOutLabel.ForeColor = System.Drawing.Color.White;
            this.zoomOutLabel.Location = new System.Drawing.Point(872, 568);
            this.zoomOutLabel.Name = "zoomOutLabel";
            this.zoomOutLabel.Size = new System.Drawing.Size(137, 46);
            this.zoomOutLabel.TabIndex = 15;
            this.zoomOutLabel.Text = "Zoom Out";
            this.zoomOutLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.zoomOutLabel.TextAlignLocked = false;
            this.zoomOutLabel.TextColorKey = null;
            this.zoomOutLabel.TextDatabaseKey = "Edit.ZoomOut";
            this.zoomOutLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelText;
            this.zoomOutLabel.TextMargin = 0;
            this.zoomOutLabel.TextOpacity = ((System.Byte)(255));
            this.zoomOutLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomOutLabel.TextUseParentText = true;
            this.zoomOutLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonPanel
            // 
            this.buttonPanel.DatabaseKey = "FormEditZoomCrop.ButtonPanel";
            this.buttonPanel.Location = new System.Drawing.Point(704, 241);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(320, 520);
            this.buttonPanel.TabIndex = 28;
            // 
            // dividerLine
            // 
            this.dividerLine.DatabaseKey = "FormEditZoomCrop.DividerLine";
            this.dividerLine.Location = new System.Drawing.Point(743, 619);
            this.dividerLine.Name = "dividerLine";
            this.dividerLine.Size = new System.Drawing.Size(247, 2);
            this.dividerLine.TabIndex = 29;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "Edit.ChangeBorder";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelText;
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.Location = new System.Drawing.Point(799, 708);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(137, 46);
            this.transparentLabel1.TabIndex = 31;
            this.transparentLabel1.Text = "Change Border";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "Edit.ChangeBorder";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelText;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = ((System.Byte)(255));
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // changeBorderButton
            // 
            this.changeBorderButton.AutoClickDelay = 250;
            this.changeBorderButton.AutoClickEnabled = false;
            this.changeBorderButton.AutoClicksPerSecond = 15F;
            this.changeBorderButton.DatabaseKey = "Edit.ChangeBorder";
            this.changeBorderButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HighContrastButtonText;
            this.changeBorderButton.Hilighted = false;
            this.changeBorderButton.Location = new System.Drawing.Point(828, 626);
            this.changeBorderButton.Name = "changeBorderButton";
            this.changeBorderButton.Size = new System.Drawing.Size(79, 79);
            this.changeBorderButton.TabIndex = 30;
            this.changeBorderButton.Text = "ChangeBorderButton";
            this.changeBorderButton.TextAlignLocked = false;
            this.changeBorderButton.TextColorKey = null;
            this.changeBorderButton.TextDatabaseKey = null;
            this.changeBorderButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HighContrastButtonText;
            this.changeBorderButton.TextMargin = 0;
            this.changeBorderButton.TextOpacity = ((System.Byte)(255));
            this.changeBorderButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeBorderButton.TextUseParentText = false;
            this.changeBorderButton.Trimming = System.Drawing.StringTrimming.Word;
            this.changeBorderButton.Click += new System.EventHandler(this.changeBorderButton_Click);
            // 
            // FormEditBorderZoomCrop
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.changeBorderButton);
            this.Controls.Add(this.previewBackground);
            this.Controls.Add(this.dividerLine);
            this.Controls.Add(this.zoomOutLabel);
            this.Controls.Add(this.zoomInLabel);
            this.Controls.Add(this.moveUp);
            this.Controls.Add(this.moveRight);
            this.Controls.Add(this.moveDown);
            this.Controls.Add(this.moveLeft);
            this.Controls.Add(this.zoomOut);
            this.Controls.Add(this.zoomIn);
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.ImageArea);
            this.MessageTextKey = "FormEditBorderZoomCrop.Message";
            this.Name = "FormEditBorderZoomCrop";
            this.Controls.SetChildIndex(this.ImageArea, 0);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.zoomIn, 0);
            this.Controls.SetChildIndex(this.zoomOut, 0);
            this.Controls.SetChildIndex(this.moveLeft, 0);
            this.Controls.SetChildIndex(this.moveDown, 0);
            this.Controls.SetChildIndex(this.moveRight, 0);
            this.Controls.SetChildIndex(this.moveUp, 0);
            this.Controls.SetChildIndex(this.zoomInLabel, 0);
            this.Controls.SetChildIndex(this.zoomOutLabel, 0);
            this.Controls.SetChildIndex(this.dividerLine, 0);
            this.Controls.SetChildIndex(this.previewBackground, 0);
            this.Controls.SetChildIndex(this.changeBorderButton, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region IController helpers

        /// <summary>
        /// Returns the base controller cast to IController. In debug mode with no controller, it
        /// lazily creates one DummyController and reuses it. Outside that case, a missing or
        /// non-IController controller gives null, so the form depends on a real IController being
        /// attached.
        /// </summary>
        IController MyController
        {
            get
            {
                if (base.Controller == null && base.DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                }
                else
                {
                    return base.Controller as IController;
                }
            }
        }
        /// <summary>
        /// Cache for the debug-only controller, so repeated MyController reads return the same
        /// instance.
        /// </summary>
        private DummyController _dummy;

        #endregion
        #region IKioskActionSettings interface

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
            get
            {
                
                // When the controller still needs text, the action button is labeled for adding
                // text instead of finishing.
                if (MyController.NeedText)
                    return ("Edit.AddText");
               
                return "Common.Done";
            }
        }
        /// <summary>
        /// Commits the edit through the controller before the base class handles the action.
        /// </summary>
        public override void HandleAction()
        {
            MyController.EndEditing(true);
            base.HandleAction();
        }
        #endregion
        #region IKioskViewTransition interface

        public void KioskViewActivated()
        {
            // ImageArea stays hidden until DrawImage composes an image and makes it visible again.
            _rendering = false;
            ImageArea.Visible = false;
            // The panel size is set before LoadEditParameters runs, so the controller has it when
            // loading.
            MyController.ImagePanelWidth = ImageArea_WIDTH;
            MyController.ImagePanelHeight = ImageArea_WIDTH;
            // The change-border button and its label are shown or hidden together, driven by one
            // controller flag.
            transparentLabel1.Visible = changeBorderButton.Visible = MyController.CanChangeBorder;
            if (MyController.NeedText)
                base.MessageTextKey = "FormEditBorderZoomCrop.Message2";
            else
                base.MessageTextKey = "FormEditBorderZoomCrop.Message";

            // A failed load goes through HandleRenderFailure, which shows an alert only if the
            // controller has also set BadImage.
            bool rv = MyController.LoadEditParameters();
            if (!rv)
            {
                HandleRenderFailure();
            }
            
            // Buttons and audio are set up only for a usable image; the inherited _changesMade
            // flag is raised here.
            if (!MyController.BadImage)
            {
                _changesMade = true;
                SetupButtons();

                if (m_bPlayAudio)
                    _mm.PlayAudio(_mm.GetMultiMedia("AUDIO_FORMEDITBORDERZOOMCROP"), false);
            }


            // Lets install a delay timer so we show the busy cursor until the image finishes rendering.

            DelayTimer = new Timer();
            // Acts as a one-shot delay: ReadyToStart stops and disposes the timer on its first
            // tick, so the first render happens about 500 ms after activation.
            DelayTimer.Tick += new EventHandler(ReadyToStart);
            DelayTimer.Interval = 500;  // 1/2 second delay
            DelayTimer.Start();

        }

        /// <summary>
        /// Tears the timer down completely (stop, unhook, dispose, null) so it cannot tick again.
        /// It then reports a bad image if one is flagged and draws. DrawImage still runs after a
        /// failure but returns early if either image is missing.
        /// </summary>
        private void ReadyToStart(Object myObject, EventArgs myEventArgs)
        {
            DelayTimer.Stop();
            DelayTimer.Enabled = false;
            DelayTimer.Tick -= new EventHandler(ReadyToStart);
            DelayTimer.Dispose();
            DelayTimer = null;

            if (MyController.BadImage == true)
            {
                HandleRenderFailure();
            }

            DrawImage();
        }

        /// <summary>
        /// Keeps the queue manager button hidden on this view.
        /// </summary>
        public override bool QueueManagerButtonVisible
        {
            get { return false; }
        }

        #endregion

        /// <summary>
        /// Commits the edit, then runs the same path as the done action.
        /// </summary>
        private void saveButton_Click(object sender, System.EventArgs e)
        {
            MyController.EndEditing(true);
            HandleAction();
        }


        /// <summary>
        /// Zoom is guarded by _rendering and shows a wait cursor. The buttons are refreshed after
        /// the redraw, so the zoom limits reflect the new state. The previous cursor is restored at
        /// the end.
        /// </summary>
        private void zoomIn_Click(object sender, System.EventArgs e)
        {
            if (_rendering) return;
            _rendering = true;
            Cursor myCurs = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            MyController.ZoomIn();
            DrawImage();
            SetupButtons();
            Cursor.Current = myCurs;
            _rendering = false;
        }

        private void zoomOut_Click(object sender, System.EventArgs e)
        {
            if (_rendering) return;
            _rendering = true;
            Cursor myCurs = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            
            MyController.ZoomOut();
            DrawImage();
            SetupButtons();
            Cursor.Current = myCurs;
            _rendering = false;
        }

        /// <summary>
        /// The pan handlers do not check _rendering. Each click moves the region, redraws, and
        /// re-evaluates which directions remain possible.
        /// </summary>
        private void moveUp_Click(object sender, System.EventArgs e)
        {
            MyController.MoveUp();
            DrawImage();
            SetupButtons();
        }

        private void moveLeft_Click(object sender, System.EventArgs e)
        {
            MyController.MoveLeft();
            DrawImage();
            SetupButtons();
        }

        private void moveDown_Click(object sender, System.EventArgs e)
        {
            MyController.MoveDown();
            DrawImage();
            SetupButtons();
        }

        private void moveRight_Click(object sender, System.EventArgs e)
        {
            MyController.MoveRight();
            DrawImage();
            SetupButtons();
        }

        /// <summary>
        /// Copies each controller Can* flag onto the matching button's Enabled. If a controller
        /// property throws, the remaining assignments are skipped, leaving those buttons as they
        /// were, and the exception is only logged.
        /// </summary>
        private void SetupButtons()
        {

            try
            {
                if (MyController.CanMoveUp)
                    moveUp.Enabled = true;
                else
                    moveUp.Enabled = false;

                if (MyController.CanMoveDown)
                    moveDown.Enabled = true;
                else
                    moveDown.Enabled = false;

                if (MyController.CanMoveLeft)
                    moveLeft.Enabled = true;
                else
                    moveLeft.Enabled = false;

                if (MyController.CanMoveRight)
                    moveRight.Enabled = true;
                else
                    moveRight.Enabled = false;

                if (MyController.CanZoomOut)
                    zoomOut.Enabled = true;
                else
                    zoomOut.Enabled = false;

                if (MyController.CanZoomIn)
                    zoomIn.Enabled = true;
                else
                    zoomIn.Enabled = false;



            }
            catch (Exception e)
            {
                m_log.LogErr("Exception occurred in FormEditBorderZoomCrop::SetupButtons() : {0}.", e.Message);
            }
        }

        /// <summary>
        /// Does nothing unless BadImage is set; otherwise shows the alert and then lets the
        /// controller react.
        /// </summary>
        private void HandleRenderFailure()
        {
            if (MyController.BadImage == true)
            {
                // Display a message. On the image..
                KioskMessageBox myMessageBox = new KioskMessageBox();
                myMessageBox.TextColor = Color.White;

                myMessageBox.LabelDatabaseKeys = "Common.OK";
                myMessageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                myMessageBox.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";

                myMessageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                // Modal, so HandleRenderError runs only after the user dismisses the alert.
                myMessageBox.ShowDialog();

                MyController.HandleRenderError();
            }
        }

        private void DrawImage()
        {
            // Gets an on-screen surface outside of a paint event so clicks can redraw immediately;
            // it is disposed right after drawing.
            Graphics myGfx = this.CreateGraphics();
            DrawImage(myGfx);
            myGfx.Dispose();
        }

        // Draw new crop/zoom border on existing image
        private void DrawImage(Graphics onscreenGfx)
        {
            // With no surface, or when either image is missing (as with DummyController, which
            // returns null for both), nothing is drawn and ImageArea keeps its current state.
            if(onscreenGfx == null) return;
            if (MyController.BorderImage == null || MyController.UserImage == null)
                return;
            // Draw the crop/zoom image and border to a graphic then display it in the image area.
            // First we need to create the cropped/zoomed user image;

            Image userImg = MyController.UserImage;
            Image borderImg = MyController.BorderImage;

            Bitmap bmp = null;
            Graphics myGfx = null;

            try
            {
                // Let the display to first allocate a graphic.
                bmp = new Bitmap(borderImg.Width, borderImg.Height, onscreenGfx);
                myGfx = Graphics.FromImage(bmp);
                // The region is clipped into bounds before CropROI is read, so the source
                // rectangle below stays inside the photo.
                MyController.ClipRoi();
                

                // ROI values are fractions of the photo size, truncated by the int cast. For
                // example, a 2000x1500 photo with XLoc 0.25 and Width 0.5 gives ulX 500 and srcW
                // 1000.
                int ulX = (int)(userImg.Width * MyController.CropROI.XLoc);
                int ulY = (int)(userImg.Height * MyController.CropROI.YLoc);
                int srcW = (int)(userImg.Width * MyController.CropROI.Width);
                int srcH = (int)(userImg.Height * MyController.CropROI.Height);


                // The hole is likewise a fraction of the border image. For a 600-wide border, XLoc
                // 0.1 and Width 0.8 give holeUlX 60 and holeW 480, which is the area the crop is
                // stretched into.
                int holeUlX = (int)(borderImg.Width * MyController.ImageHole.XLoc);
                int holeUlY = (int)(borderImg.Height * MyController.ImageHole.YLoc);
                int holeW = (int)(borderImg.Width * MyController.ImageHole.Width);
                int holeH = (int)(borderImg.Height * MyController.ImageHole.Height);

                Rectangle drawRect = new Rectangle(holeUlX, holeUlY, holeW, holeH);
                // SourceCopy writes the photo pixels without blending. The later switch to
                // SourceOver lets the border's transparent areas reveal the photo while its opaque
                // areas frame it.
                myGfx.CompositingMode = CompositingMode.SourceCopy;

                // First, we should copy the zoomed/cropped image into the graphic.
                myGfx.DrawImage(userImg,
                                    drawRect,
                                    ulX, ulY,
                                    srcW, srcH,
                                    GraphicsUnit.Pixel);


                myGfx.CompositingMode = CompositingMode.SourceOver;
                // Now we can just put the border image on top of it.
                myGfx.DrawImage(borderImg, 0, 0);

                // Calculate where we should be on the screen
                int destW = borderImg.Width;
                int destH = borderImg.Height;
                // Centers the bordered image on ImageArea. For example, Left 36, Width 644 and a
                // 600-wide border give 36 + 22 = 58. A border wider than the area gives a negative
                // offset, so it extends past the area's left edge.
                int centerX = ImageArea.Left + ((ImageArea.Width - destW) / 2);
                int centerY = ImageArea.Top + ((ImageArea.Height - destH) / 2);

                // Now, we have to write the image out onto the screen.
                myGfx.Flush(FlushIntention.Flush);
                // Drawn unscaled at the border's own size, so the screen shows the composed image
                // pixel for pixel.
                onscreenGfx.DrawImageUnscaled(bmp, centerX, centerY, destW, destH);

                // Active Area
                ImageArea.PreRenderedImageSource = bmp;
                ImageArea.Visible = true;
                ImageArea.BringToFront();
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so a failed render leaves the previous
                // display in place.
                m_log.LogErr("Exception occurred in FormEditBorderZoomCrop:trying to draw image on form" + e.ToString());
            }
            finally
            {
                // The offscreen graphics and bitmap are released whether or not composition
                // succeeded.
                if (myGfx != null)
                {
                    myGfx.Dispose();
                }
                if (bmp != null)
                {
                    bmp.Dispose();
                }
            }


        }

        /// <summary>
        /// Recomposes on every repaint, so the bordered image reappears after the form is
        /// invalidated or uncovered.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawImage(e.Graphics);
        }



        /// <summary>
        /// Commits the current crop before asking the controller to switch borders.
        /// </summary>
        private void changeBorderButton_Click(object sender, System.EventArgs e)
        {
            MyController.EndEditing(true);
            MyController.ChangeBorder();
        }


        #region IController interface

        /// <summary>
        /// Contract the form relies on: the controller owns the images, the crop region, the hole
        /// position and every edit limit, while the form only renders and forwards clicks.
        /// </summary>
        public interface IController
        {
            void EnteringForm();
            bool LoadEditParameters();

            // Gives the controller a chance to respond
            // if the image could not be rendered.
            // Typically, this accomplished by flagging the
            // action to be skipped.
            void HandleRenderError();

            // Used to tell the controller how large
            // we think the display area is.
            int ImagePanelWidth { get; set; }
            int ImagePanelHeight { get; set; }
            
            // The image that will end up framing the user's image.
            Image BorderImage { get; }

            // The user image
            Image UserImage { get; } 

            /// <summary>
            /// Checked after loading and again when the startup timer fires, to decide whether to
            /// show the failure alert.
            /// </summary>
            bool BadImage { get; }

            // Image Manipulation
            void ZoomIn();
            void ZoomOut();
            void MoveLeft();
            void MoveRight();
            void MoveUp();
            void MoveDown();

            // Make sure the ROI is within bounds
            void ClipRoi();

            // The dimensions of the ROI as it appears inside
            // the cropping/zooming region.
            Roi CropROI { get; }

            // The location of the ROI inside the framing image.
            Roi ImageHole { get; }

            // Done editing.
            void EndEditing(bool commit);

            /// <summary>
            /// These flags drive the Enabled state of the matching buttons in SetupButtons.
            /// </summary>
            bool CanMoveRight { get; }
            bool CanMoveLeft { get; }
            bool CanMoveUp { get; }
            bool CanMoveDown { get; }

            bool CanZoomIn { get; }
            bool CanZoomOut { get; }

            /// <summary>
            /// Controls whether the change-border button and its label are shown on activation.
            /// </summary>
            bool CanChangeBorder { get; }

            void ChangeBorder();

            /// <summary>
            /// Chooses between the two message keys and the two action labels.
            /// </summary>
            bool NeedText { get; }

        }

        public class DummyController : KioskFormController, IController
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

            public void HandleRenderError()
            {
            }

            public int ImagePanelWidth
            {
                get
                {
                    return 0;
                }
                set
                {
                }
            }

            public int ImagePanelHeight
            {
                get
                {
                    return 0;
                }
                set
                {
                }
            }

            public Image BorderImage
            {
                get
                {
                    return null;
                }
            }

            public Image UserImage
            {
                get
                {
                    return null;
                }
            }
            public bool BadImage
            {
                get
                {
                    return false;
                }
            }

            public void ZoomIn()
            {
            }

            public void ZoomOut()
            {
            }

            public void MoveLeft()
            {
            }

            public void MoveRight()
            {
            }

            public void MoveUp()
            {
            }

            public void MoveDown()
            {
            }
            public void ClipRoi()
            {
            }

            public Roi CropROI
            {
                get
                {
                    // Returns a fresh default Roi on each read, so callers never share one
                    // instance.
                    return new Roi();
                }
            }

            public Roi ImageHole
            {
                get
                {
                    return new Roi();
                }
            }

            public void EndEditing(bool commit)
            {
            }

            public bool CanMoveRight
            {
                get
                {
                    return true;
                }
            }

            public bool CanMoveLeft
            {
                get
                {
                    return true;
                }
            }

            public bool CanMoveUp
            {
                get
                {
                    return true;
                }
            }

            public bool CanMoveDown
            {
                get
                {
                    return true;
                }
            }

            public bool CanZoomIn
            {
                get
                {
                    return true;
                }
            }

            public bool CanZoomOut
            {
                get
                {
                    return true;
                }
            }

            public bool CanChangeBorder
            {
                get
                {
                    return true;
                }
            }
            public void ChangeBorder()
            {
            }

            public bool NeedText
            {
                get { return true; }
            }

            #endregion
        }
        #endregion
    }
}
