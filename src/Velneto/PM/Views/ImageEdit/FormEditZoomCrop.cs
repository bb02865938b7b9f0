/*
 * Presents a kiosk screen where the customer places a crop box over a preview image by zooming,
 * panning, rotating the box and, when configured, rotating the image itself. On activation the
 * form asks its controller for edit parameters, a preview image sized to the viewer and the saved
 * region of interest, and configures the crop viewer from them. If any of those steps marks the
 * image bad, it shows a failure dialog. Every button handler changes the viewer's crop, sets
 * _changesMade and calls SetupButtons, which recomputes which controls are enabled from the crop
 * geometry and the controller's fit mode. HandleAction writes the final crop back to the
 * controller as a Roi before the base class moves on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

// Framework Usings
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;

using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Imaging.Transforms;
using Velneto.RetailPlatform.Imaging.EditHelpers;
using Velneto.RetailPlatform.Imaging.ImageObjects;

//Logging
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using MediaSupport = Velneto.RetailPlatform.Media.MediaSupport;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Summary description for FormEditZoomCrop.
    /// </summary>
    public partial class FormEditZoomCrop : KioskEditFormBase, IKioskActionSettings, IKioskViewTransition3
    {
        #region Fields (5) 

        private ImageBox previewBackground;
        private System.ComponentModel.IContainer components;
        private ImaCropViewer previewViewer;
        private ImageButton rotateButton;
        private ImageButton zoomIn;
        private ImageButton zoomOut;
        private ImageButton moveLeft;
        private ImageButton moveRight;
        private ImageButton moveUp;
        private ImageButton moveDown;
        private TransparentLabel rotateLabel;
        private TransparentLabel zoomInLabel;
        private TransparentLabel zoomOutLabel;
        private ImageButton rotateImageButton;
        private TransparentLabel rotateImageLabel;
        /// <summary>
        /// Set when LoadEditParameters returns true, when fetching the preview image throws, or
        /// when the viewer raises EventError; HandleRenderFailure checks it to decide whether to
        /// show the error dialog.
        /// </summary>
        private bool m_bBadImage = false;
        /// <summary>
        /// Larger of crop height and crop width as of the last SetupButtons call; the zoom-out
        /// handlers compare it with MaxZoomCropRatio to choose between zooming out and switching to
        /// fit mode.
        /// </summary>
        private double _cropMax = 0;
        private System.Windows.Forms.Timer DelayTimer;
        private BorderPanel buttonPanel;
        private LoggingHelper m_log;
        private ImageBox dividerLine;
        /// <summary>
        /// Created lazily by MyController and reused for as long as no real controller is attached
        /// in debug mode.
        /// </summary>
        private DummyController _dummy;
        /// <summary>
        /// True from activation until the view is removed or saved; ReadyToStart only reports a
        /// render failure while it holds.
        /// </summary>
        private bool _isActiveForm = false;
        /// <summary>
        /// Cleared by the constructor only when the navigator's PlayAudio attribute is exactly
        /// "false"; a missing, empty or any other value keeps audio on.
        /// </summary>
        private bool m_bPlayAudio = true;
        private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;

        /// <summary>
        /// Signature used to post ReadyToStart back onto the UI thread with BeginInvoke.
        /// </summary>
        public delegate void ReadyToStartForm();

        #endregion Fields 

        #region Constructors (1) 

        public FormEditZoomCrop(ViewSettings viewSettings)
            : base(viewSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            m_log = new LoggingHelper("EditZoomCrop");
            m_log.LogInfo("EditZoomCrop form created");

            //See if the RotateImage button should be displayed.
            //The RotateImage button must be enable in the EditCategory '.WorkFlow' list (<EditFeature Name="RotateImage" Value="1" />)
            string showRotateImage = viewSettings.Navigator.GetAttribute("ShowRotateImage", "");
            // Only the exact, case-sensitive string "true" shows the button; null, empty or any
            // other text hides it along with its label.
            bool displayRotateImage = (showRotateImage != null) && (showRotateImage.Length > 0) && showRotateImage.Equals("true");
            rotateImageButton.Visible = displayRotateImage;
            rotateImageLabel.Visible = displayRotateImage;

			// Adjust button positions if rotateImage button will not be shown
			if (!displayRotateImage)
			{

				// With the designer positions, (756 - 901) / 2 truncates to -72, so the rotate-box
				// button moves from x 901 to 829 and its label from 872 to 800, re-centring them
				// in the row once the rotate-image button beside them is hidden.
				int xOffset = ((zoomIn.Location.X - zoomOut.Location.X) / 2);
				Point myPoint;
				myPoint = rotateButton.Location;
				myPoint.Offset(xOffset, 0);
				rotateButton.Location = myPoint;
				myPoint = rotateLabel.Location;
				myPoint.Offset(xOffset, 0);
				rotateLabel.Location = myPoint;
			}

            string playAudio = viewSettings.Navigator.GetAttribute("PlayAudio", "");
            if ((playAudio != null) && (playAudio.Length > 0) && playAudio.Equals("false"))
            {
                m_bPlayAudio = false;
            }
        }

        #endregion Constructors 

        #region Methods (33) 

        // Private Methods (31) 

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose call, not from a
            // finalizer, while the base class is disposed in both cases.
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
            this.previewBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.previewViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer();
            this.rotateButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.zoomIn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.zoomOut = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.rotateLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.zoomInLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.zoomOutLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.rotateImageButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.rotateImageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.dividerLine = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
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
            // previewViewer
            // 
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
            this.previewViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.previewViewer.ForeColor = System.Drawing.Color.White;
            this.previewViewer.Location = new System.Drawing.Point(36, 98);
            this.previewViewer.MaintainAspectRatio = true;
            this.previewViewer.Name = "previewViewer";
            this.previewViewer.Text = "previewViewer";
            this.previewViewer.ShadeAlpha = 150;
            this.previewViewer.ShadeColor = System.Drawing.Color.Gray;
            this.previewViewer.ShowCropBox = true;
            this.previewViewer.Size = new System.Drawing.Size(644, 644);
            this.previewViewer.TabIndex = 5;
            this.previewViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.previewViewer_MouseUp);
            this.previewViewer.EventError += new System.EventHandler(this.previewViewer_EventError);
            // 
            // rotateButton
            // 
            this.rotateButton.DatabaseKey = "FormEditZoomCrop.RotateCropBox";
            this.rotateButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.rotateButton.Hilighted = false;
            this.rotateButton.Location = new System.Drawing.Point(901, 626);
            this.rotateButton.Name = "rotateButton";
            this.rotateButton.Size = new System.Drawing.Size(79, 79);
            this.rotateButton.TabIndex = 6;
            this.rotateButton.TextAlignLocked = false;
            this.rotateButton.TextColorKey = null;
            this.rotateButton.TextDatabaseKey = null;
            this.rotateButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.rotateButton.TextMargin = 0;
            this.rotateButton.TextOpacity = ((System.Byte)(255));
            this.rotateButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rotateButton.TextUseParentText = false;
            this.rotateButton.Trimming = System.Drawing.StringTrimming.Word;
            this.rotateButton.Click += new System.EventHandler(this.rotateButton_Click);
            // 
            // zoomIn
            // 
            this.zoomIn.AutoClickDelay = 250;
            this.zoomIn.AutoClickEnabled = true;
            this.zoomIn.AutoClicksPerSecond = 15F;
            this.zoomIn.DatabaseKey = "FormEditZoomCrop.ZoomIn";
            this.zoomIn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.zoomIn.Hilighted = false;
            this.zoomIn.Location = new System.Drawing.Point(756, 488);
            this.zoomIn.Name = "zoomIn";
            this.zoomIn.Size = new System.Drawing.Size(79, 79);
            this.zoomIn.TabIndex = 7;
            this.zoomIn.Text = "zoomIn";
            this.zoomIn.TextAlignLocked = false;
            this.zoomIn.TextColorKey = null;
            this.zoomIn.TextDatabaseKey = null;
            this.zoomIn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.zoomIn.TextMargin = 0;
            this.zoomIn.TextOpacity = ((System.Byte)(255));
            this.zoomIn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomIn.TextUseParentText = false;
            this.zoomIn.Trimming = System.Drawing.StringTrimming.Word;
            this.zoomIn.Click += new System.EventHandler(this.zoomIn_Click);
            this.zoomIn.AutoClick += new System.EventHandler(this.zoomIn_AutoClick);
            // 
            // zoomOut
            // 
            this.zoomOut.AutoClickDelay = 250;
            this.zoomOut.AutoClickEnabled = true;
            this.zoomOut.AutoClicksPerSecond = 15F;
            this.zoomOut.DatabaseKey = "FormEditZoomCrop.ZoomOut";
            this.zoomOut.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.zoomOut.Hilighted = false;
            this.zoomOut.Location = new System.Drawing.Point(901, 488);
            this.zoomOut.Name = "zoomOut";
            this.zoomOut.Size = new System.Drawing.Size(79, 79);
            this.zoomOut.TabIndex = 8;
            this.zoomOut.TextAlignLocked = false;
            this.zoomOut.TextColorKey = null;
            this.zoomOut.TextDatabaseKey = null;
            this.zoomOut.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.zoomOut.TextMargin = 0;
            this.zoomOut.TextOpacity = ((System.Byte)(255));
            this.zoomOut.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomOut.TextUseParentText = false;
            this.zoomOut.Trimming = System.Drawing.StringTrimming.Word;
            this.zoomOut.Click += new System.EventHandler(this.zoomOut_Click);
            this.zoomOut.AutoClick += new System.EventHandler(this.zoomOut_AutoClick);
            // 
            // moveLeft
            // 
            this.moveLeft.AutoClickDelay = 250;
            this.moveLeft.AutoClickEnabled = true;
            this.moveLeft.AutoClicksPerSecond = 15F;
            this.moveLeft.DatabaseKey = "FormEditZoomCrop.PanLeft";
            this.moveLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.moveLeft.Hilighted = false;
            this.moveLeft.Location = new System.Drawing.Point(775, 317);
            this.moveLeft.Name = "moveLeft";
            this.moveLeft.Size = new System.Drawing.Size(53, 76);
            this.moveLeft.TabIndex = 9;
            this.moveLeft.TextAlignLocked = false;
            this.moveLeft.TextColorKey = null;
            this.moveLeft.TextDatabaseKey = null;
            this.moveLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.moveLeft.TextMargin = 0;
            this.moveLeft.TextOpacity = ((System.Byte)(255));
            this.moveLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveLeft.TextUseParentText = false;
            this.moveLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.moveLeft.Click += new System.EventHandler(this.moveLeft_Click);
            this.moveLeft.AutoClick += new System.EventHandler(this.moveLeft_AutoClick);
            // 
            // moveDown
            // 
            this.moveDown.AutoClickDelay = 250;
            this.moveDown.AutoClickEnabled = true;
            this.moveDown.AutoClicksPerSecond = 15F;
            this.moveDown.DatabaseKey = "FormEditZoomCrop.PanDown";
            this.moveDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.moveDown.Hilighted = false;
            this.moveDown.Location = new System.Drawing.Point(832, 397);
            this.moveDown.Name = "moveDown";
            this.moveDown.Size = new System.Drawing.Size(76, 53);
            this.moveDown.TabIndex = 10;
            this.moveDown.TextAlignLocked = false;
            this.moveDown.TextColorKey = null;
            this.moveDown.TextDatabaseKey = null;
            this.moveDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.moveDown.TextMargin = 0;
            this.moveDown.TextOpacity = ((System.Byte)(255));
            this.moveDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveDown.TextUseParentText = false;
            this.moveDown.Trimming = System.Drawing.StringTrimming.Word;
            this.moveDown.Click += new System.EventHandler(this.moveDown_Click);
            this.moveDown.AutoClick += new System.EventHandler(this.moveDown_AutoClick);
            // 
            // moveRight
            // 
            this.moveRight.AutoClickDelay = 250;
            this.moveRight.AutoClickEnabled = true;
            this.moveRight.AutoClicksPerSecond = 15F;
            this.moveRight.DatabaseKey = "FormEditZoomCrop.PanRight";
            this.moveRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.moveRight.Hilighted = false;
            this.moveRight.Location = new System.Drawing.Point(912, 317);
            this.moveRight.Name = "moveRight";
            this.moveRight.Size = new System.Drawing.Size(53, 76);
            this.moveRight.TabIndex = 11;
            this.moveRight.TextAlignLocked = false;
            this.moveRight.TextColorKey = null;
            this.moveRight.TextDatabaseKey = null;
            this.moveRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.moveRight.TextMargin = 0;
            this.moveRight.TextOpacity = ((System.Byte)(255));
            this.moveRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveRight.TextUseParentText = false;
            this.moveRight.Trimming = System.Drawing.StringTrimming.Word;
            this.moveRight.Click += new System.EventHandler(this.moveRight_Click);
            this.moveRight.AutoClick += new System.EventHandler(this.moveRight_AutoClick);
            // 
            // moveUp
            // 
            this.moveUp.AutoClickDelay = 250;
            this.moveUp.AutoClickEnabled = true;
            this.moveUp.AutoClicksPerSecond = 15F;
            this.moveUp.DatabaseKey = "FormEditZoomCrop.PanUp";
            this.moveUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.moveUp.Hilighted = false;
            this.moveUp.Location = new System.Drawing.Point(832, 260);
            this.moveUp.Name = "moveUp";
            this.moveUp.Size = new System.Drawing.Size(76, 53);
            this.moveUp.TabIndex = 12;
            this.moveUp.TextAlignLocked = false;
            this.moveUp.TextColorKey = null;
            this.moveUp.TextDatabaseKey = null;
            this.moveUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.moveUp.TextMargin = 0;
            this.moveUp.TextOpacity = ((System.Byte)(255));
            this.moveUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveUp.TextUseParentText = false;
            this.moveUp.Trimming = System.Drawing.StringTrimming.Word;
            this.moveUp.Click += new System.EventHandler(this.moveUp_Click);
            this.moveUp.AutoClick += new System.EventHandler(this.moveUp_AutoClick);
            // 
            // rotateLabel
            // 
            this.rotateLabel.DatabaseKey = "Edit.RotateCropBox";
            this.rotateLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.rotateLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonCaption;
            this.rotateLabel.ForeColor = System.Drawing.Color.White;
            this.rotateLabel.Location = new System.Drawing.Point(872, 704);
            this.rotateLabel.Name = "rotateLabel";
            this.rotateLabel.Size = new System.Drawing.Size(137, 46);
            this.rotateLabel.TabIndex = 13;
            this.rotateLabel.Text = "Rotate Red Box";
            this.rotateLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rotateLabel.TextAlignLocked = false;
            this.rotateLabel.TextColorKey = null;
            this.rotateLabel.TextDatabaseKey = "Edit.RotateCropBox";
            this.rotateLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonCaption;
            this.rotateLabel.TextMargin = 0;
            this.rotateLabel.TextOpacity = ((System.Byte)(255));
            this.rotateLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rotateLabel.TextUseParentText = true;
            this.rotateLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // zoomInLabel
            // 
            this.zoomInLabel.DatabaseKey = "Edit.ZoomIn";
            this.zoomInLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.zoomInLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonCaption;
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
            this.zoomInLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonCaption;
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
            this.zoomOutLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonCaption;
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
            this.zoomOutLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonCaption;
            this.zoomOutLabel.TextMargin = 0;
            this.zoomOutLabel.TextOpacity = ((System.Byte)(255));
            this.zoomOutLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomOutLabel.TextUseParentText = true;
            this.zoomOutLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // rotateImageButton
            // 
            this.rotateImageButton.DatabaseKey = "FormEditZoomCrop.RotateImage";
            this.rotateImageButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.rotateImageButton.Hilighted = false;
            this.rotateImageButton.Location = new System.Drawing.Point(756, 626);
            this.rotateImageButton.Name = "rotateImageButton";
            this.rotateImageButton.Size = new System.Drawing.Size(75, 75);
            this.rotateImageButton.TabIndex = 26;
            this.rotateImageButton.TextAlignLocked = false;
            this.rotateImageButton.TextColorKey = null;
            this.rotateImageButton.TextDatabaseKey = null;
            this.rotateImageButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.rotateImageButton.TextMargin = 0;
            this.rotateImageButton.TextOpacity = ((System.Byte)(255));
            this.rotateImageButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rotateImageButton.TextUseParentText = false;
            this.rotateImageButton.Trimming = System.Drawing.StringTrimming.Word;
            this.rotateImageButton.Click += new System.EventHandler(this.RotateImageButton_Click);
            // 
            // rotateImageLabel
            // 
            this.rotateImageLabel.DatabaseKey = "FormEditZoomCrop.RotateImage";
            this.rotateImageLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.rotateImageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonCaption;
            this.rotateImageLabel.ForeColor = System.Drawing.Color.White;
            this.rotateImageLabel.Location = new System.Drawing.Point(728, 704);
            this.rotateImageLabel.Name = "rotateImageLabel";
            this.rotateImageLabel.Size = new System.Drawing.Size(136, 40);
            this.rotateImageLabel.TabIndex = 27;
            this.rotateImageLabel.Text = "Rotate Red Box";
            this.rotateImageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rotateImageLabel.TextAlignLocked = false;
            this.rotateImageLabel.TextColorKey = null;
            this.rotateImageLabel.TextDatabaseKey = "FormEditZoomCrop.RotateImage";
            this.rotateImageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonCaption;
            this.rotateImageLabel.TextMargin = 0;
            this.rotateImageLabel.TextOpacity = ((System.Byte)(255));
            this.rotateImageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rotateImageLabel.TextUseParentText = true;
            this.rotateImageLabel.Trimming = System.Drawing.StringTrimming.Word;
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
            // FormEditZoomCrop
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.dividerLine);
            this.Controls.Add(this.rotateImageLabel);
            this.Controls.Add(this.rotateImageButton);
            this.Controls.Add(this.zoomOutLabel);
            this.Controls.Add(this.zoomInLabel);
            this.Controls.Add(this.rotateLabel);
            this.Controls.Add(this.moveUp);
            this.Controls.Add(this.moveRight);
            this.Controls.Add(this.moveDown);
            this.Controls.Add(this.moveLeft);
            this.Controls.Add(this.zoomOut);
            this.Controls.Add(this.zoomIn);
            this.Controls.Add(this.rotateButton);
            this.Controls.Add(this.previewViewer);
            this.Controls.Add(this.buttonPanel);
            this.Controls.Add(this.previewBackground);
            this.MessageTextKey = "FormEditZoomCrop.Message";
            this.Name = "FormEditZoomCrop";
            this.Controls.SetChildIndex(this.previewBackground, 0);
            this.Controls.SetChildIndex(this.buttonPanel, 0);
            this.Controls.SetChildIndex(this.previewViewer, 0);
            this.Controls.SetChildIndex(this.rotateButton, 0);
            this.Controls.SetChildIndex(this.zoomIn, 0);
            this.Controls.SetChildIndex(this.zoomOut, 0);
            this.Controls.SetChildIndex(this.moveLeft, 0);
            this.Controls.SetChildIndex(this.moveDown, 0);
            this.Controls.SetChildIndex(this.moveRight, 0);
            this.Controls.SetChildIndex(this.moveUp, 0);
            this.Controls.SetChildIndex(this.rotateLabel, 0);
            this.Controls.SetChildIndex(this.zoomInLabel, 0);
            this.Controls.SetChildIndex(this.zoomOutLabel, 0);
            this.Controls.SetChildIndex(this.rotateImageButton, 0);
            this.Controls.SetChildIndex(this.rotateImageLabel, 0);
            this.Controls.SetChildIndex(this.dividerLine, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Resolves the controller the form works through: in debug mode with no controller
        /// attached it returns a cached DummyController, otherwise it casts Controller to
        /// IController, which yields null when the controller does not implement that interface.
        /// </summary>
        private IController MyController
        {
            get
            {
                if ((Controller == null) && DebugMode)
                {
                    if (_dummy == null)
                    {
                        _dummy = new DummyController(null);
                    }
                    return _dummy;
                }
                return (Controller as IController);
            }
        }

        /// <summary>
        /// IKioskActionSettings members: the action button is always shown, using the Done graphic
        /// and caption keys.
        /// </summary>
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

        /// <summary>
        /// Tells whether Queue manager button is visible or not
        /// </summary>
        public override bool QueueManagerButtonVisible
        {
            // The queue manager button is always hidden on this screen.
            get { return false; }
        }


        // members for KioskView Interface {4} 

        /// <summary> 
        /// This is where your prerendering occurs. 
        /// Setup labels, set values, and load graphics. 
        /// </summary> 
        public override void KioskViewActivated()
        {
            //Reset form state
            _changesMade = false;
            _isActiveForm = true;

            // A true result from LoadEditParameters is stored as a bad image, so all viewer setup
            // below is skipped and ReadyToStart reports the failure.
            m_bBadImage = MyController.LoadEditParameters();

            if (!m_bBadImage)
            {
                // The viewer stays hidden while its limits, image and crop are applied, and it is
                // shown again only if every step succeeds.
                previewViewer.Visible = false;

                //Configure image crop viewer
                previewViewer.MaintainAspectRatio = true;
                // Crop limits come from the controller; the same MaxZoomCropRatio is the edge
                // value SetupButtons compares against when disabling the movement and zoom-out
                // buttons.
                previewViewer.CropMaxHeight = MyController.MaxZoomCropRatio;
                previewViewer.CropMaxWidth = MyController.MaxZoomCropRatio;
                previewViewer.CropMinHeight = MyController.MinCropSize;
                previewViewer.CropMinWidth = MyController.MinCropSize;

                SetPreviewerImage();

                // SetPreviewerImage sets m_bBadImage when it catches an exception, so the flag is
                // checked again before the crop and buttons are set up.
                if (!m_bBadImage)
                {
                    SetCrop();
                    SetupButtons();

                    previewViewer.Visible = true;

                    if (m_bPlayAudio)
                    {
                        this.PlayAudio();
                    }
                }
            }
            
            // At this point, the UI for this form is presented to the user.
            ReadyToStart();

        }

        /// <summary> 
        /// Clear memory etc. 
        /// </summary> 
        public void KioskViewRemoved()
        {
            // Clearing this stops a posted ReadyToStart from showing the failure dialog after the
            // view has gone.
            _isActiveForm = false;
        }

        private void saveButton_Click(object sender, System.EventArgs e)
        {
            // Marked inactive first so that a queued ReadyToStart does nothing once the form is
            // being left.
            _isActiveForm = false;
            HandleAction();
        }

        private void rotateButton_Click(object sender, System.EventArgs e)
        {
            // Exceptions from the viewer are logged rather than thrown, and SetupButtons still
            // runs so the controls match whatever crop the viewer now holds.
            _changesMade = true;
            try
            {
                previewViewer.RotateCrop();
            }
            catch (Exception ex)
            {
                m_log.LogErr("FormEditZoomCrop: Error in rotateButton_Click() {0}", ex.ToString());
            }

            SetupButtons();
        }

        private void zoomIn_Click(object sender, EventArgs e)
        {
            _changesMade = true;
            // A press while in fit mode only leaves fit mode, which lets SetupButtons re-enable
            // zoom out and rotate; later presses zoom by ZoomInPercent.
            if (MyController.FitMode == true)
            {
                MyController.FitMode = false;
            }
            else
            {
                try
                {
                    previewViewer.ZoomIn(MyController.ZoomInPercent);
                }
                catch (Exception ex)
                {
                    m_log.LogErr("FormEditZoomCrop Error in zoomIn_Click() {0}", ex.ToString());
                }
            }

            SetupButtons();
        }

        //  Implements "auto-click" feature of ImageButton.AutoClickEnabled
        //  Called repeatedly by ImageButton while the button is pressed
        private void zoomIn_AutoClick(object sender, System.EventArgs e)
        {
            // While the button is held it repeats at 15 clicks per second after a 250 ms delay.
            // Each step is a third of a normal click, so 0.05 becomes about 0.0167. Unlike the
            // click handler, fit mode is cleared after zooming rather than instead of it.
            _changesMade = true;
            try
            {
                previewViewer.ZoomIn(MyController.ZoomInPercent/3);
            }
            catch (Exception ex)
            {
                m_log.LogErr("FormEditZoomCrop Error in zoomIn_AutoClick() {0}", ex.ToString());
            }

            if (MyController.FitMode == true)
            {
                MyController.FitMode = false;
            }

            SetupButtons();
        }

        private void zoomOut_Click(object sender, EventArgs e)
        {
            _changesMade = true;

            // While the larger crop side is below MaxZoomCropRatio the viewer zooms out by
            // ZoomOutPercent. Once it reaches that ratio, a further press switches to fit mode,
            // where SetupButtons disables zoom out, movement and rotate and has the viewer print
            // the full image.
            if (_cropMax < MyController.MaxZoomCropRatio)
            {
                try
                {
                    previewViewer.ZoomOut(MyController.ZoomOutPercent);
                }
                catch (Exception ex)
                {
                    m_log.LogErr("FormEditZoomCrop Error in zoomOut_Click() {0}", ex.ToString());
                }
            }
            else
            {
                MyController.FitMode = true;
            }

            SetupButtons();
        }
        
        //  Implements "auto-click" feature of ImageButton.AutoClickEnabled
        //  Called repeatedly by ImageButton while the button is pressed
        private void zoomOut_AutoClick(object sender, System.EventArgs e)
        {
            _changesMade = true;

            // At the maximum ratio the repeat does nothing, and unlike a single click it never
            // enters fit mode, so holding the button cannot switch modes.
            if (_cropMax >= MyController.MaxZoomCropRatio)
            {
                return;
            }
            try
            {
                previewViewer.ZoomOut(MyController.ZoomOutPercent/3);
            }
            catch (Exception ex)
            {
                m_log.LogErr("FormEditZoomCrop Error in zoomOut_AutoClick() {0}", ex.ToString());
            }

            SetupButtons();
        }

        private void moveUp_Click(object sender, EventArgs e)
        {
            _changesMade = true;
            try
            {
                // Moves the crop by CropMovePercent; SetupButtons then disables this button once
                // CropY reaches exactly 0.
                previewViewer.MoveUp(MyController.CropMovePercent);
            }
            catch (Exception ex)
            {
                m_log.LogErr("FormEditZoomCrop Error in moveUp_Click() {0}", ex.ToString());
            }

            SetupButtons();
        }

        //  Implements "auto-click" feature of ImageButton.AutoClickEnabled
        //  Called repeatedly by ImageButton while the button is pressed
        private void moveUp_AutoClick(object sender, System.EventArgs e)
        {
            _changesMade = true;
            try
            {
                // Repeated steps are a third of CropMovePercent, so 0.05 gives about 0.0167 per
                // repeat.
                previewViewer.MoveUp(MyController.CropMovePercent/3);
            }
            catch (Exception ex)
            {
                m_log.LogErr("FormEditZoomCrop Error in moveUp_AutoClick() {0}", ex.ToString());
            }

            SetupButtons();
        }

        private void moveLeft_Click(object sender, EventArgs e)
        {
            _changesMade = true;
            try
            {
                // Same pattern as moveUp_Click, with SetupButtons disabling this button when CropX
                // reaches exactly 0.
                previewViewer.MoveLeft(MyController.CropMovePercent);
            }
            catch (Exception ex)
            {
                m_log.LogErr("FormEditZoomCrop Error in moveLeft_Click() {0}", ex.ToString());
            }

            SetupButtons();
        }

        //  Implements "auto-click" feature of ImageButton.AutoClickEnabled
        //  Called repeatedly by ImageButton while the button is pressed
        private void moveLeft_AutoClick(object sender, System.EventArgs e)
        {
            _changesMade = true;
            try
            {
                // One third of CropMovePercent per repeat, as in the other auto-click handlers.
                previewViewer.MoveLeft(MyController.CropMovePercent/3);
            }
            catch (Exception ex)
            {
                m_log.LogErr("FormEditZoomCrop Error in moveLeft_AutoClick() {0}", ex.ToString());
            }

            SetupButtons();
        }

        private void moveDown_Click(object sender, EventArgs e)
        {
            _changesMade = true;
            try
            {
                // SetupButtons disables this button when CropY plus CropHeight equals
                // MaxZoomCropRatio.
                previewViewer.MoveDown(MyController.CropMovePercent);
            }
            catch (Exception ex)
            {
                m_log.LogErr("FormEditZoomCrop Error in moveDown_Click() {0}", ex.ToString());
            }

            SetupButtons();
        }

        //  Implements "auto-click" feature of ImageButton.AutoClickEnabled
        //  Called repeatedly by ImageButton while the button is pressed
        private void moveDown_AutoClick(object sender, System.EventArgs e)
        {
            _changesMade = true;
            try
            {
                // A third of the click step per repeat while the button is held.
                previewViewer.MoveDown(MyController.CropMovePercent/3);
            }
            catch (Exception ex)
            {
                m_log.LogErr("FormEditZoomCrop Error in moveDown_AutoClick() {0}", ex.ToString());
            }

            SetupButtons();
        }

        private void moveRight_Click(object sender, EventArgs e)
        {
            _changesMade = true;
            try
            {
                // SetupButtons disables this button when CropX plus CropWidth equals
                // MaxZoomCropRatio.
                previewViewer.MoveRight(MyController.CropMovePercent);
            }
            catch (Exception ex)
            {
                m_log.LogErr("FormEditZoomCrop Error in moveRight_Click() {0}", ex.ToString());
            }

            SetupButtons();
        }

        //  Implements "auto-click" feature of ImageButton.AutoClickEnabled
        //  Called repeatedly by ImageButton while the button is pressed
        private void moveRight_AutoClick(object sender, System.EventArgs e)
        {
            _changesMade = true;
            try
            {
                // A third of the click step per repeat while the button is held.
                previewViewer.MoveRight(MyController.CropMovePercent/3);
            }
            catch (Exception ex)
            {
                m_log.LogErr("FormEditZoomCrop Error in moveRight_AutoClick() {0}", ex.ToString());
            }

            SetupButtons();
        }

        // This method is necessary because image cropping transform
        // only addresses image data, not crop outline position
        // attributes of crop outline should be written to planner
        private void previewViewer_MouseUp(object sender, MouseEventArgs e)
        {
            // In fit mode a mouse release is ignored entirely. Otherwise a drag in the viewer may
            // have moved the crop, so it counts as a change and the button states are refreshed.
            if (MyController.FitMode == true)
            {
                return;
            }

            _changesMade = true;

            SetupButtons();
        }

        private void ReadyToStart()
        {
            //  Wait for prendering background thread to finish, which indicates the UI
            //  is ready.
            if (InvokeRequired)
            {
                // Off the UI thread the method posts itself with BeginInvoke and returns at once
                // without waiting for it to run.
                ReadyToStartForm d = new ReadyToStartForm(ReadyToStart);
                this.BeginInvoke(d);
            }
            else
            {
                // On the UI thread the dialog appears only if the form is still active and
                // HandleRenderFailure finds m_bBadImage set.
                if (_isActiveForm)
                {
                    HandleRenderFailure();
                }
            }
        }

        private void SetCrop()
        {
            // Copies the controller's stored region of interest onto the viewer's crop, in the
            // same units as the crop limits set in KioskViewActivated; it runs after the preview
            // image has been assigned.
            Roi roi = MyController.RegionOfInterest;

            previewViewer.CropHeight = roi.Height;
            previewViewer.CropWidth = roi.Width;
            previewViewer.CropX = roi.XLoc;
            previewViewer.CropY = roi.YLoc;
        }

        /// <summary>
        /// Recomputes each control's enabled state from the current crop. A movement button is off
        /// when the crop touches that edge, tested by exact equality with 0 or MaxZoomCropRatio.
        /// Fit mode then overrides movement, zoom out and rotate. Exceptions are logged and leave
        /// the controls in whatever state was reached.
        /// </summary>
        private void SetupButtons()
        {
            double minPrintDimension = 0;

            try
            {
                //
                // determine if any movement buttons should be disabled
                //
                if (previewViewer.CropY == 0)
                {
                    moveUp.Enabled = false;
                }
                else
                {
                    moveUp.Enabled = true;
                }

                if ((previewViewer.CropY + previewViewer.CropHeight) == MyController.MaxZoomCropRatio)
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

                if ((previewViewer.CropX + previewViewer.CropWidth) == MyController.MaxZoomCropRatio)
                {
                    moveRight.Enabled = false;
                }
                else
                {
                    moveRight.Enabled = true;
                }
                //
                // determine if zoom out buttons should be disabled
                // 
                if (previewViewer.CropHeight > previewViewer.CropWidth)
                {
                    // The larger side decides zoom out; for example, a crop 0.4 high and 0.6 wide
                    // gives _cropMax 0.6.
                    _cropMax = previewViewer.CropHeight;
                }
                else
                {
                    _cropMax = previewViewer.CropWidth;
                }

                if (MyController.FitMode == true)
                {
                    // Fit mode turns off everything except zoom in and has the viewer print the
                    // full image for the controller's product. Leaving fit mode re-enables zoom
                    // out and rotate, while the movement buttons keep the edge-based states set
                    // above.
                    zoomOut.Enabled = false;
                    moveRight.Enabled = false;
                    moveLeft.Enabled = false;
                    moveUp.Enabled = false;
                    moveDown.Enabled = false;
                    rotateButton.Enabled = false;
                    
                    previewViewer.EnablePrintFullImage(MyController.ProductID);
                    
                }
                else
                {
                    zoomOut.Enabled = true;
                    previewViewer.DisablePrintFullImage();
                    rotateButton.Enabled = true;
                }
                //
                // determine if zoom in button should be disabled
                // 
                double libraryDimension = Math.Max(previewViewer.Width, previewViewer.Height);
                // Converts the smaller crop side to viewer pixels and back to a fraction of the
                // longer viewer side. With the 644 by 644 viewer and a crop 0.3 high and 0.45
                // wide, min(193.2, 289.8) / 644 = 0.3, which at a MinCropSize of 0.30 disables
                // zoom in unless the form is in fit mode.
                double cropHeightResolution = previewViewer.Height * previewViewer.CropHeight;
                double cropWidthResolution = previewViewer.Width * previewViewer.CropWidth;

                double printDimensionToConstrain = Math.Min(
                    cropHeightResolution
                    , cropWidthResolution
                    );

                minPrintDimension = printDimensionToConstrain / libraryDimension;

                if (minPrintDimension <= MyController.MinCropSize && (false == MyController.FitMode))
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
                m_log.LogErr("Exception occurred in EditZoomCrop::SetupButtons() : {0}.", ex.Message);
            }
        }

        private void SetPreviewerImage()
        {
            try
            {
                // Get the max dimension from the target canvas. This will allow
                // the ZoomCrop image to provide a source image that is not much larger
                // than the target canvas.  Previously the logic was hard-coded to 1100, 
                // which made larger library objects appear blurry.

                int maxPreviewDimension = previewViewer.Width > previewViewer.Height ? previewViewer.Width : previewViewer.Height;


                // The preview is requested at the viewer's longer side, 644 with the designer
                // size, so the source image is not much larger than the area it is drawn in.
                System.Drawing.Image img = MyController.GetPreviewImage(maxPreviewDimension);

                previewViewer.PreRenderedImageSource = img;
                if (null != img)
                {
                    img.Dispose();
                    img = null;
                }
            }
            catch (Exception ex)
            {
                // Any failure here marks the image bad, so KioskViewActivated skips crop setup and
                // ReadyToStart shows the failure dialog.
                m_log.LogErr("Exception occurred in EditZoomCrop.SetPreviewerImage() : {0}.", ex.Message);
                m_bBadImage = true;
            }
        }

        private void RotateImageButton_Click(object sender, System.EventArgs e) 
        {
            _changesMade = true;

            // The controller rotates its image and returns the RotateFlipType it applied, which
            // the viewer repeats so the preview matches; button states are not recomputed here.
            System.Drawing.RotateFlipType type = MyController.RotateCurrentImage();
            previewViewer.RotateFlip(type);
        }

        private void previewViewer_EventError(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                // The handler can be raised off the UI thread, so it is replayed synchronously on
                // the UI thread with Invoke.
                this.Invoke(new EventHandler(previewViewer_EventError), new object[] { sender, e });
            }

            // Read later by HandleRenderFailure when ReadyToStart runs on the UI thread.
            m_bBadImage = true;
        }

        private void HandleRenderFailure()
        {
            if (m_bBadImage)
            {
                // Shows a modal alert and tells the controller about the render error only after
                // the alert is dismissed; when the image is not marked bad, nothing happens.
                KioskMessageBox messageBox = new KioskMessageBox();
                messageBox.TextColor = System.Drawing.Color.White;
                messageBox.LabelDatabaseKeys = "Common.OK";
                messageBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                messageBox.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                messageBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                messageBox.ShowDialog();

                MyController.HandleRenderError();
            }
        }

        public override void HandleAction()
        {
            // Captures the viewer's final crop as a Roi and stores it on the controller before the
            // base action runs, so the next step sees the user's choice.
            Roi roi = new Velneto.RetailPlatform.Imaging.Common.Roi();

            roi.Height = previewViewer.CropHeight;
            roi.Width = previewViewer.CropWidth;
            roi.XLoc = previewViewer.CropX;
            roi.YLoc = previewViewer.CropY;

            MyController.RegionOfInterest = roi;

            // Do not display form during rendering of preview image.
            previewViewer.Visible = false;

            // Update paints the hidden state at once, so the viewer is already off the screen
            // while base.HandleAction runs.
            previewViewer.Update();

            base.HandleAction();
        }

        #endregion Methods 

        /// <summary>
        /// Controller that MyController returns in debug mode when no real one is attached. Every
        /// member returns a fixed value: the region of interest is the whole image (0, 0, 1, 1),
        /// FitMode always reads false and ignores writes, RotateCurrentImage reports a 270 degree
        /// turn, and GetPreviewImage returns a blank square bitmap of the requested size.
        /// </summary>
        public class DummyController : KioskFormController, FormEditZoomCrop.IController
        {
            #region Constructors (1) 
        
            public DummyController(Navigator navigator)
                : base(navigator)
            {
            }
        
            #endregion Constructors 

            #region Methods (16) 

            public void EnteringForm()
            {
            }

            public bool LoadEditParameters()
            {
                return true;
            }

            public System.Drawing.Image GetPreviewImage(int maxDimension)
            {
                return new System.Drawing.Bitmap(maxDimension, maxDimension);
            }

            public void HandleRenderError()
            {
            }

            public System.Drawing.RotateFlipType RotateCurrentImage()
            {
                return System.Drawing.RotateFlipType.Rotate270FlipNone;
            }

            public Velneto.RetailPlatform.Imaging.Common.Roi RegionOfInterest
            {
                get
                { 
                    return new Velneto.RetailPlatform.Imaging.Common.Roi(
                        0
                        , 0
                        , 1
                        , 1
                        );
                }
                set
                {
                }
            }

            public bool FitMode
            {
                get { return false; }
                set { }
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
                get { return 0.30; }
            }

            public double CropMovePercent
            {
                get { return 0.05; }
            }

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

            #endregion Methods 
        }
    }
}
