/*
 * A kiosk screen for pet eye correction on a photo. It shows the image in a large crop viewer and
 * a close-up panel, and lets the user grow or shrink a crop reticle, then apply or undo
 * corrections through an IController supplied by the base form. KioskViewActivated starts an
 * editing session, loads the controller's cached image into both viewers, centres the reticle and
 * starts a one-shot 200 ms timer that checks the controller's RenderError. The correction buttons
 * copy the viewer's crop box into the controller, call it, reload the image and report any render
 * failure. Before each navigation, redeyeView is detached from viewer; the _rendering flag blocks
 * clicks while a correction is running.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Pet eye screen.
    /// </summary>
    public class FormEditPetEye : KioskEditFormBase,  
        IKioskActionSettings, IKioskViewTransition
    {
        /// <summary>
        /// Interface that controller must implement
        /// </summary>
        public interface IController
        {
            /// <summary>
            /// Called in KioskViewActivated before GetCachedImage, so the controller has its image
            /// ready before either viewer asks for it.
            /// </summary>
            void BeginEditing();

            void EndEditing(bool commit);

            /// <summary>
            /// Both viewers are given the result of this call, which is made twice on activation
            /// and twice after each correction or undo.
            /// </summary>
            System.Drawing.Image GetCachedImage();

            /// <summary>
            /// Handle previous action.
            /// </summary>
            void HandlePrevious();

            /// <summary>
            /// Handle Previous Render Error.
            /// </summary>
            void HandleRenderError();

            /// <summary>
            /// Applies another pet eye correction to the image.
            /// </summary>
            void MakeACorrection();

            /// <summary>
            /// Undoes last correction, and returns Roi to
            /// indicate what part of the image was affected.
            /// </summary>
            /// <returns>
            /// returns null if there are no more corrections to undo</returns>
            Roi UndoLastCorrection();

            /// <summary>
            /// Returns the location of the last correction,
            /// so that it can be highlighted.
            /// </summary>
            Roi LastCorrectionLocation {get;}

            /// <summary>
            /// Error has occured during last render.
            /// </summary>
            bool RenderError { get; }

            /// <summary>
            /// The four crop properties receive the viewer's crop box, whose designer bounds are 0
            /// to 1. They are set before each correction and every time the zoom button states are
            /// refreshed.
            /// </summary>
            double CropWidth { get; set; }
            
            double CropHeight { get; set; }
            
            double CropX { get; set; }
            
            double CropY { get; set; }

            /// <summary>
            /// Are we able to undo another pet eye correction?
            /// </summary>
            bool UndoAvailable { get; }

            /// <summary>
            /// Are we able to apply another pet eye correction?
            /// </summary>
            bool MoreAvailable { get; }

            /// <summary>
            /// the amount of correction used to correct the
            /// pet eye.
            /// </summary>
			int CorrectionValue {get; set;}

            /// <summary>
            /// The maximum value the CorrectionValue can be set to
            /// </summary>
            int MaxCorrectionValue { get; }

            /// <summary>
            /// The minimum value the CorrectionValue can be set to
            /// </summary>
            int MinCorrectionValue { get; }
        }

        #region Constructors and Destructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="viewSettings">Settings for view</param>
        public FormEditPetEye(ViewSettings viewSettings) : 
            base(viewSettings)
        {
			// The logger is created before InitializeComponent so DisplayCurrentImage can log from
			// any handler that the designer code wires up.
			m_EventLogger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormEditPetEye");
            InitializeComponent();

            // The close-up panel can only be linked to the main viewer once InitializeComponent
            // has created both controls.
            this.redeyeView.ImaCropViewer = viewer;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be 
        /// disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            // Managed teardown only: unhook every handler the designer and this form attached, so
            // no event reaches a half-disposed form.
            if (disposing)
            {
                // Unlink the close-up panel first so it stops drawing from viewer while the other
                // controls are torn down.
                this.redeyeView.ImaCropViewer = null;

                if (components != null)
                {
                    components.Dispose();
                }

                // DisposeTimer returns early when the error-check timer has already fired and
                // removed itself.
                DisposeTimer();

                this.makeCorrectionBtn.Click -= 
                    new EventHandler(makeCorrectionBtn_Click);
                this.undoCorrectionBtn.Click -= 
                    new EventHandler(undoCorrectionBtn_Click);

                this.zoomIn.Click -= new System.EventHandler(this.zoomIn_Click);
                this.zoomIn.AutoClick -= 
                    new System.EventHandler(this.zoomIn_AutoClick);

                this.zoomOut.Click -= new EventHandler(this.zoomOut_Click);
                this.zoomOut.AutoClick -= 
                    new EventHandler(this.zoomOut_AutoClick);

                // viewer_MouseUp is attached to both redeyeView and viewer, so it is removed from
                // each.
                this.redeyeView.MouseUp -= new MouseEventHandler(viewer_MouseUp);

                viewer.ImageChanged -= 
                    new EventHandler(viewer_ImageChanged);

                viewer.EventError -= new EventHandler(viewer_EventError);

                this.viewer.MouseUp -= new MouseEventHandler(viewer_MouseUp);

                this.saveButton.Click -= new System.EventHandler(this.saveButton_Click);
                this.startOverButton.Click -= new System.EventHandler(this.startOverButton_Click);
                this.previousButton.Click -= new System.EventHandler(this.previousButton_Click);
            }

            base.Dispose( disposing );
        }
        #endregion Constructors and Destructors

		Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;

		#region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.undoCorrectionLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.makeCorrectionLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.makeCorrectionBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.undoCorrectionBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.zoomIn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.zoomOut = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.zoomInLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.zoomOutLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.redeyeView = new Velneto.RetailPlatform.Gui.WinForm.FinePanViewer();
            this.viewer = new Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer();
            this.viewerBorderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.finePanBorderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.originalPlatform = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.saveButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.startOverButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.startOverLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previousButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.previousLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.saveLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.navigationBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.finePositionLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.yellowReflect = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.blueReflection1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.blueReflection2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.correctionLevel = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.SuspendLayout();
            // 
            // undoCorrectionLbl
            // 
            this.undoCorrectionLbl.DatabaseKey = "Edit.LessCorrection";
            this.undoCorrectionLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.undoCorrectionLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Guide;
            this.undoCorrectionLbl.ForeColor = System.Drawing.Color.White;
            this.undoCorrectionLbl.IdentifierForControl = null;
            this.undoCorrectionLbl.Location = new System.Drawing.Point(664, 656);
            this.undoCorrectionLbl.Name = "undoCorrectionLbl";
            this.undoCorrectionLbl.Size = new System.Drawing.Size(192, 38);
            this.undoCorrectionLbl.StaticContentControl = true;
            this.undoCorrectionLbl.TabIndex = 5;
            this.undoCorrectionLbl.Text = "label";
            this.undoCorrectionLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.undoCorrectionLbl.TextAlignLocked = false;
            this.undoCorrectionLbl.TextColorKey = null;
            this.undoCorrectionLbl.TextDatabaseKey = "Edit.LessCorrection";
            this.undoCorrectionLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Guide;
            this.undoCorrectionLbl.TextMargin = 0;
            this.undoCorrectionLbl.TextOpacity = ((byte)(255));
            this.undoCorrectionLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.undoCorrectionLbl.TextUseParentText = true;
            this.undoCorrectionLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // makeCorrectionLbl
            // 
            this.makeCorrectionLbl.DatabaseKey = "Edit.MoreCorrection";
            this.makeCorrectionLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.makeCorrectionLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Guide;
            this.makeCorrectionLbl.ForeColor = System.Drawing.Color.White;
            this.makeCorrectionLbl.IdentifierForControl = null;
            this.makeCorrectionLbl.Location = new System.Drawing.Point(664, 600);
            this.makeCorrectionLbl.Name = "makeCorrectionLbl";
            this.makeCorrectionLbl.Size = new System.Drawing.Size(192, 38);
            this.makeCorrectionLbl.StaticContentControl = true;
            this.makeCorrectionLbl.TabIndex = 8;
            this.makeCorrectionLbl.Text = "label";
            this.makeCorrectionLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.makeCorrectionLbl.TextAlignLocked = false;
            this.makeCorrectionLbl.TextColorKey = null;
            this.makeCorrectionLbl.TextDatabaseKey = "Edit.MoreCorrection";
            this.makeCorrectionLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Guide;
            this.makeCorrectionLbl.TextMargin = 0;
            this.makeCorrectionLbl.TextOpacity = ((byte)(255));
            this.makeCorrectionLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.makeCorrectionLbl.TextUseParentText = true;
            this.makeCorrectionLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // makeCorrectionBtn
            // 
            this.makeCorrectionBtn.DatabaseKey = "Common.SmallArrowUp";
            this.makeCorrectionBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.makeCorrectionBtn.Hilighted = false;
            this.makeCorrectionBtn.IdentifierForControl = null;
            this.makeCorrectionBtn.Location = new System.Drawing.Point(585, 588);
            this.makeCorrectionBtn.Name = "makeCorrectionBtn";
            this.makeCorrectionBtn.Size = new System.Drawing.Size(75, 43);
            this.makeCorrectionBtn.StaticContentControl = true;
            this.makeCorrectionBtn.TabIndex = 9;
            this.makeCorrectionBtn.Text = "moreCorrectionBtn";
            this.makeCorrectionBtn.TextAlignLocked = false;
            this.makeCorrectionBtn.TextColorKey = null;
            this.makeCorrectionBtn.TextDatabaseKey = null;
            this.makeCorrectionBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.makeCorrectionBtn.TextMargin = 0;
            this.makeCorrectionBtn.TextOpacity = ((byte)(255));
            this.makeCorrectionBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.makeCorrectionBtn.TextUseParentText = false;
            this.makeCorrectionBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.makeCorrectionBtn.Click += new System.EventHandler(this.makeCorrectionBtn_Click);
            // 
            // undoCorrectionBtn
            // 
            this.undoCorrectionBtn.DatabaseKey = "Common.SmallArrowDown";
            this.undoCorrectionBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.undoCorrectionBtn.Hilighted = false;
            this.undoCorrectionBtn.IdentifierForControl = null;
            this.undoCorrectionBtn.Location = new System.Drawing.Point(585, 660);
            this.undoCorrectionBtn.Name = "undoCorrectionBtn";
            this.undoCorrectionBtn.Size = new System.Drawing.Size(75, 43);
            this.undoCorrectionBtn.StaticContentControl = true;
            this.undoCorrectionBtn.TabIndex = 10;
            this.undoCorrectionBtn.Text = "lessCorrectionBtn";
            this.undoCorrectionBtn.TextAlignLocked = false;
            this.undoCorrectionBtn.TextColorKey = null;
            this.undoCorrectionBtn.TextDatabaseKey = null;
            this.undoCorrectionBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.undoCorrectionBtn.TextMargin = 0;
            this.undoCorrectionBtn.TextOpacity = ((byte)(255));
            this.undoCorrectionBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.undoCorrectionBtn.TextUseParentText = false;
            this.undoCorrectionBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.undoCorrectionBtn.Click += new System.EventHandler(this.undoCorrectionBtn_Click);
            // 
            // zoomIn
            // 
            this.zoomIn.AutoClickDelay = 250;
            this.zoomIn.AutoClickEnabled = true;
            this.zoomIn.AutoClicksPerSecond = 10F;
            this.zoomIn.DatabaseKey = "FormEditRedEye.ZoomIn";
            this.zoomIn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.zoomIn.Hilighted = false;
            this.zoomIn.IdentifierForControl = null;
            this.zoomIn.Location = new System.Drawing.Point(155, 621);
            this.zoomIn.Name = "zoomIn";
            this.zoomIn.Size = new System.Drawing.Size(79, 79);
            this.zoomIn.StaticContentControl = true;
            this.zoomIn.TabIndex = 11;
            this.zoomIn.Text = null;
            this.zoomIn.TextAlignLocked = false;
            this.zoomIn.TextColorKey = null;
            this.zoomIn.TextDatabaseKey = null;
            this.zoomIn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.zoomIn.TextMargin = 0;
            this.zoomIn.TextOpacity = ((byte)(255));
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
            this.zoomOut.AutoClicksPerSecond = 10F;
            this.zoomOut.DatabaseKey = "FormEditRedEye.ZoomOut";
            this.zoomOut.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.zoomOut.Hilighted = false;
            this.zoomOut.IdentifierForControl = null;
            this.zoomOut.Location = new System.Drawing.Point(324, 621);
            this.zoomOut.Name = "zoomOut";
            this.zoomOut.Size = new System.Drawing.Size(79, 79);
            this.zoomOut.StaticContentControl = true;
            this.zoomOut.TabIndex = 12;
            this.zoomOut.Text = null;
            this.zoomOut.TextAlignLocked = false;
            this.zoomOut.TextColorKey = null;
            this.zoomOut.TextDatabaseKey = null;
            this.zoomOut.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.zoomOut.TextMargin = 0;
            this.zoomOut.TextOpacity = ((byte)(255));
            this.zoomOut.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomOut.TextUseParentText = false;
            this.zoomOut.Trimming = System.Drawing.StringTrimming.Word;
            this.zoomOut.Click += new System.EventHandler(this.zoomOut_Click);
            this.zoomOut.AutoClick += new System.EventHandler(this.zoomOut_AutoClick);
            // 
            // zoomInLbl
            // 
            this.zoomInLbl.DatabaseKey = "Edit.ZoomIn";
            this.zoomInLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.zoomInLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Guide;
            this.zoomInLbl.ForeColor = System.Drawing.Color.White;
            this.zoomInLbl.IdentifierForControl = null;
            this.zoomInLbl.Location = new System.Drawing.Point(120, 704);
            this.zoomInLbl.Name = "zoomInLbl";
            this.zoomInLbl.Size = new System.Drawing.Size(150, 40);
            this.zoomInLbl.StaticContentControl = true;
            this.zoomInLbl.TabIndex = 13;
            this.zoomInLbl.Text = "label";
            this.zoomInLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.zoomInLbl.TextAlignLocked = false;
            this.zoomInLbl.TextColorKey = null;
            this.zoomInLbl.TextDatabaseKey = "Edit.ZoomIn";
            this.zoomInLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Guide;
            this.zoomInLbl.TextMargin = 0;
            this.zoomInLbl.TextOpacity = ((byte)(255));
            this.zoomInLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomInLbl.TextUseParentText = true;
            this.zoomInLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // zoomOutLbl
            // 
            this.zoomOutLbl.DatabaseKey = "Edit.ZoomOut";
            this.zoomOutLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.zoomOutLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Guide;
            this.zoomOutLbl.ForeColor = System.Drawing.Color.White;
            this.zoomOutLbl.IdentifierForControl = null;
            this.zoomOutLbl.Location = new System.Drawing.Point(288, 704);
            this.zoomOutLbl.Name = "zoomOutLbl";
            this.zoomOutLbl.Size = new System.Drawing.Size(150, 40);
            this.zoomOutLbl.StaticContentControl = true;
            this.zoomOutLbl.TabIndex = 14;
            this.zoomOutLbl.Text = "label";
            this.zoomOutLbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.zoomOutLbl.TextAlignLocked = false;
            this.zoomOutLbl.TextColorKey = null;
            this.zoomOutLbl.TextDatabaseKey = "Edit.ZoomOut";
            this.zoomOutLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Guide;
            this.zoomOutLbl.TextMargin = 0;
            this.zoomOutLbl.TextOpacity = ((byte)(255));
            this.zoomOutLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomOutLbl.TextUseParentText = true;
            this.zoomOutLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // redeyeView
            // 
            this.redeyeView.BackColor = System.Drawing.Color.SteelBlue;
            this.redeyeView.CrossHairDatabaseKey = "FormEditPetEye.Crosshair";
            this.redeyeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.redeyeView.ForeColor = System.Drawing.Color.White;
            this.redeyeView.Location = new System.Drawing.Point(563, 197);
            this.redeyeView.Name = "redeyeView";
            this.redeyeView.Size = new System.Drawing.Size(300, 300);
            this.redeyeView.TabIndex = 16;
            this.redeyeView.MouseUp += new MouseEventHandler(viewer_MouseUp);
            // 
            // viewer
            // 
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
            this.viewer.Location = new System.Drawing.Point(25, 95);
            this.viewer.MaintainAspectRatio = true;
            this.viewer.Name = "viewer";
            this.viewer.ProcessMouseClicks = true;
            this.viewer.ShadeAlpha = 0;
            this.viewer.ShadeColor = System.Drawing.Color.Gray;
            this.viewer.ShowCropBox = true;
            this.viewer.Size = new System.Drawing.Size(505, 505);
            this.viewer.TabIndex = 17;
            this.viewer.ImageChanged += new EventHandler(viewer_ImageChanged);
            this.viewer.EventError += new EventHandler(viewer_EventError);
            this.viewer.MouseUp += new MouseEventHandler(viewer_MouseUp);
            
            // 
            // viewerBorderPanel
            // 
            this.viewerBorderPanel.DatabaseKey = "Edit.RedEyePicturePlatform";
            this.viewerBorderPanel.Location = new System.Drawing.Point(9, 79);
            this.viewerBorderPanel.Name = "viewerBorderPanel";
            this.viewerBorderPanel.Size = new System.Drawing.Size(536, 539);
            this.viewerBorderPanel.TabIndex = 18;
            // 
            // finePanBorderPanel
            // 
            this.finePanBorderPanel.DatabaseKey = "Edit.RedEyeCloseUpPlatform";
            this.finePanBorderPanel.Location = new System.Drawing.Point(544, 177);
            this.finePanBorderPanel.Name = "finePanBorderPanel";
            this.finePanBorderPanel.Size = new System.Drawing.Size(340, 342);
            this.finePanBorderPanel.TabIndex = 19;
            // 
            // originalPlatform
            // 
            this.originalPlatform.DatabaseKey = "Edit.RedEyeOriginalPlatform";
            this.originalPlatform.Location = new System.Drawing.Point(18, 609);
            this.originalPlatform.Name = "originalPlatform";
            this.originalPlatform.Size = new System.Drawing.Size(516, 152);
            this.originalPlatform.TabIndex = 21;
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "Edit.RedEyeToolPlatform";
            this.borderPanel1.Location = new System.Drawing.Point(552, 512);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(321, 249);
            this.borderPanel1.TabIndex = 22;
            // 
            // saveButton
            // 
            this.saveButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.NB_BACK;
            this.saveButton.DatabaseKey = "Navigate.Action.Done";
            this.saveButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.saveButton.Hilighted = false;
            this.saveButton.IdentifierForControl = null;
            this.saveButton.Location = new System.Drawing.Point(905, 83);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(104, 104);
            this.saveButton.StaticContentControl = true;
            this.saveButton.TabIndex = 39;
            this.saveButton.Text = null;
            this.saveButton.TextAlignLocked = false;
            this.saveButton.TextColorKey = null;
            this.saveButton.TextDatabaseKey = null;
            this.saveButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.saveButton.TextMargin = 0;
            this.saveButton.TextOpacity = ((byte)(255));
            this.saveButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveButton.TextUseParentText = false;
            this.saveButton.Trimming = System.Drawing.StringTrimming.Word;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // startOverButton
            // 
            this.startOverButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.NB_BACK;
            this.startOverButton.DatabaseKey = "Navigate.StartOver";
            this.startOverButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.startOverButton.Hilighted = false;
            this.startOverButton.IdentifierForControl = null;
            this.startOverButton.Location = new System.Drawing.Point(919, 372);
            this.startOverButton.Name = "startOverButton";
            this.startOverButton.Size = new System.Drawing.Size(77, 77);
            this.startOverButton.StaticContentControl = true;
            this.startOverButton.TabIndex = 44;
            this.startOverButton.Text = null;
            this.startOverButton.TextAlignLocked = false;
            this.startOverButton.TextColorKey = null;
            this.startOverButton.TextDatabaseKey = null;
            this.startOverButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.startOverButton.TextMargin = 0;
            this.startOverButton.TextOpacity = ((byte)(255));
            this.startOverButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverButton.TextUseParentText = false;
            this.startOverButton.Trimming = System.Drawing.StringTrimming.Word;
            this.startOverButton.Click += new System.EventHandler(this.startOverButton_Click);
            // 
            // startOverLabel
            // 
            this.startOverLabel.DatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.startOverLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Guide;
            this.startOverLabel.ForeColor = System.Drawing.Color.White;
            this.startOverLabel.IdentifierForControl = null;
            this.startOverLabel.Location = new System.Drawing.Point(906, 452);
            this.startOverLabel.Name = "startOverLabel";
            this.startOverLabel.Size = new System.Drawing.Size(104, 48);
            this.startOverLabel.StaticContentControl = true;
            this.startOverLabel.TabIndex = 45;
            this.startOverLabel.Text = "Reset";
            this.startOverLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.startOverLabel.TextAlignLocked = false;
            this.startOverLabel.TextColorKey = null;
            this.startOverLabel.TextDatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Guide;
            this.startOverLabel.TextMargin = 0;
            this.startOverLabel.TextOpacity = ((byte)(255));
            this.startOverLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverLabel.TextUseParentText = true;
            this.startOverLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousButton
            // 
            this.previousButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.NB_BACK;
            this.previousButton.DatabaseKey = "Navigate.Previous";
            this.previousButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.previousButton.Hilighted = false;
            this.previousButton.IdentifierForControl = null;
            this.previousButton.Location = new System.Drawing.Point(919, 237);
            this.previousButton.Name = "previousButton";
            this.previousButton.Size = new System.Drawing.Size(77, 77);
            this.previousButton.StaticContentControl = true;
            this.previousButton.TabIndex = 42;
            this.previousButton.Text = null;
            this.previousButton.TextAlignLocked = false;
            this.previousButton.TextColorKey = null;
            this.previousButton.TextDatabaseKey = null;
            this.previousButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.previousButton.TextMargin = 0;
            this.previousButton.TextOpacity = ((byte)(255));
            this.previousButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousButton.TextUseParentText = false;
            this.previousButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
            // 
            // previousLabel
            // 
            this.previousLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.previousLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Guide;
            this.previousLabel.ForeColor = System.Drawing.Color.White;
            this.previousLabel.IdentifierForControl = null;
            this.previousLabel.Location = new System.Drawing.Point(902, 320);
            this.previousLabel.Name = "previousLabel";
            this.previousLabel.Size = new System.Drawing.Size(112, 40);
            this.previousLabel.StaticContentControl = true;
            this.previousLabel.TabIndex = 43;
            this.previousLabel.Text = "Reset";
            this.previousLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.previousLabel.TextAlignLocked = false;
            this.previousLabel.TextColorKey = null;
            this.previousLabel.TextDatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Guide;
            this.previousLabel.TextMargin = 0;
            this.previousLabel.TextOpacity = ((byte)(255));
            this.previousLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousLabel.TextUseParentText = true;
            this.previousLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // saveLabel
            // 
            this.saveLabel.DatabaseKey = "Common.Done";
            this.saveLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.saveLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralButton;
            this.saveLabel.ForeColor = System.Drawing.Color.White;
            this.saveLabel.IdentifierForControl = null;
            this.saveLabel.Location = new System.Drawing.Point(904, 190);
            this.saveLabel.Name = "saveLabel";
            this.saveLabel.Size = new System.Drawing.Size(106, 40);
            this.saveLabel.StaticContentControl = true;
            this.saveLabel.TabIndex = 40;
            this.saveLabel.Text = "Save";
            this.saveLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.saveLabel.TextAlignLocked = false;
            this.saveLabel.TextColorKey = null;
            this.saveLabel.TextDatabaseKey = "Common.Done";
            this.saveLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.GeneralButton;
            this.saveLabel.TextMargin = 0;
            this.saveLabel.TextOpacity = ((byte)(255));
            this.saveLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveLabel.TextUseParentText = true;
            this.saveLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // navigationBackground
            // 
            this.navigationBackground.DatabaseKey = "Edit.NavigationPanel";
            this.navigationBackground.Location = new System.Drawing.Point(887, 79);
            this.navigationBackground.Name = "navigationBackground";
            this.navigationBackground.Size = new System.Drawing.Size(137, 441);
            this.navigationBackground.TabIndex = 41;
            // 
            // finePositionLabel
            // 
            this.finePositionLabel.DatabaseKey = "FormEditRedEye.FinePositionLabel";
            this.finePositionLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.finePositionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Guide;
            this.finePositionLabel.ForeColor = System.Drawing.Color.White;
            this.finePositionLabel.IdentifierForControl = null;
            this.finePositionLabel.Location = new System.Drawing.Point(568, 528);
            this.finePositionLabel.Name = "finePositionLabel";
            this.finePositionLabel.Size = new System.Drawing.Size(288, 40);
            this.finePositionLabel.StaticContentControl = true;
            this.finePositionLabel.TabIndex = 46;
            this.finePositionLabel.Text = "finePositionLabel";
            this.finePositionLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.finePositionLabel.TextAlignLocked = false;
            this.finePositionLabel.TextColorKey = null;
            this.finePositionLabel.TextDatabaseKey = "FormEditRedEye.FinePositionLabel";
            this.finePositionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Guide;
            this.finePositionLabel.TextMargin = 0;
            this.finePositionLabel.TextOpacity = ((byte)(255));
            this.finePositionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.finePositionLabel.TextUseParentText = true;
            this.finePositionLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // yellowReflect
            // 
            this.yellowReflect.DatabaseKey = "Common.LargeYellowReflection";
            this.yellowReflect.Location = new System.Drawing.Point(910, 182);
            this.yellowReflect.Name = "yellowReflect";
            this.yellowReflect.Size = new System.Drawing.Size(94, 29);
            this.yellowReflect.TabIndex = 48;
            // 
            // blueReflection1
            // 
            this.blueReflection1.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection1.Location = new System.Drawing.Point(924, 307);
            this.blueReflection1.Name = "blueReflection1";
            this.blueReflection1.Size = new System.Drawing.Size(67, 29);
            this.blueReflection1.TabIndex = 49;
            // 
            // blueReflection2
            // 
            this.blueReflection2.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection2.Location = new System.Drawing.Point(924, 442);
            this.blueReflection2.Name = "blueReflection2";
            this.blueReflection2.Size = new System.Drawing.Size(67, 29);
            this.blueReflection2.TabIndex = 50;
            // 
            // correctionLevel
            // 
            this.correctionLevel.DatabaseKey = "FormEditRedEye.CorrectionLevelBox";
            this.correctionLevel.ForeColor = System.Drawing.Color.White;
            this.correctionLevel.Location = new System.Drawing.Point(591, 636);
            this.correctionLevel.Name = "correctionLevel";
            this.correctionLevel.Size = new System.Drawing.Size(63, 22);
            this.correctionLevel.TabIndex = 51;
            this.correctionLevel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.correctionLevel.TextAlignLocked = false;
            this.correctionLevel.TextColorKey = null;
            this.correctionLevel.TextDatabaseKey = null;
            this.correctionLevel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Guide;
            this.correctionLevel.TextMargin = 5;
            this.correctionLevel.TextOpacity = ((byte)(255));
            this.correctionLevel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.correctionLevel.TextUseParentText = true;
            // 
            // FormEditPetEye
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.correctionLevel);
            this.Controls.Add(this.startOverButton);
            this.Controls.Add(this.startOverLabel);
            this.Controls.Add(this.blueReflection2);
            this.Controls.Add(this.previousButton);
            this.Controls.Add(this.previousLabel);
            this.Controls.Add(this.blueReflection1);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.saveLabel);
            this.Controls.Add(this.yellowReflect);
            this.Controls.Add(this.finePositionLabel);
            this.Controls.Add(this.navigationBackground);
            this.Controls.Add(this.undoCorrectionBtn);
            this.Controls.Add(this.makeCorrectionBtn);
            this.Controls.Add(this.undoCorrectionLbl);
            this.Controls.Add(this.makeCorrectionLbl);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.zoomOut);
            this.Controls.Add(this.zoomIn);
            this.Controls.Add(this.zoomOutLbl);
            this.Controls.Add(this.zoomInLbl);
            this.Controls.Add(this.originalPlatform);
            this.Controls.Add(this.redeyeView);
            this.Controls.Add(this.viewer);
            this.Controls.Add(this.finePanBorderPanel);
            this.Controls.Add(this.viewerBorderPanel);
            this.MessageTextKey = "FormEditPetEye.Message";
            this.Name = "FormEditPetEye";
            this.Controls.SetChildIndex(this.viewerBorderPanel, 0);
            this.Controls.SetChildIndex(this.finePanBorderPanel, 0);
            this.Controls.SetChildIndex(this.viewer, 0);
            this.Controls.SetChildIndex(this.redeyeView, 0);
            this.Controls.SetChildIndex(this.originalPlatform, 0);
            this.Controls.SetChildIndex(this.zoomInLbl, 0);
            this.Controls.SetChildIndex(this.zoomOutLbl, 0);
            this.Controls.SetChildIndex(this.zoomIn, 0);
            this.Controls.SetChildIndex(this.zoomOut, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.makeCorrectionLbl, 0);
            this.Controls.SetChildIndex(this.undoCorrectionLbl, 0);
            this.Controls.SetChildIndex(this.makeCorrectionBtn, 0);
            this.Controls.SetChildIndex(this.undoCorrectionBtn, 0);
            this.Controls.SetChildIndex(this.navigationBackground, 0);
            this.Controls.SetChildIndex(this.finePositionLabel, 0);
            this.Controls.SetChildIndex(this.yellowReflect, 0);
            this.Controls.SetChildIndex(this.saveLabel, 0);
            this.Controls.SetChildIndex(this.saveButton, 0);
            this.Controls.SetChildIndex(this.blueReflection1, 0);
            this.Controls.SetChildIndex(this.previousLabel, 0);
            this.Controls.SetChildIndex(this.previousButton, 0);
            this.Controls.SetChildIndex(this.blueReflection2, 0);
            this.Controls.SetChildIndex(this.startOverLabel, 0);
            this.Controls.SetChildIndex(this.startOverButton, 0);
            this.Controls.SetChildIndex(this.correctionLevel, 0);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Controller cast to interface type
        /// </summary>
        private IController MyController
        {
            // Yields null when the base Controller is missing or of another type; the viewer event
            // handlers check for this before using it.
            get {return Controller as IController;}
        }

        #region IKioskActionSettings Members

        /// <summary>
        /// Indicates whether the action button is visible.
        /// </summary>
        public bool ActionVisible
        {
            // The base action button is hidden because saveButton on this form triggers
            // HandleAction itself.
            get { return false; }
        }

        /// <summary>
        /// Graphic for action button
        /// </summary>
        public string ActionGraphicKey
        {
            get { return "Navigate.Action.Done"; }
        }

        /// <summary>
        /// Text To the right of action button.
        /// </summary>
        public string ActionTextKey
        {
            get
            {
                // Pass through
                return "PM2K_CONTINUE_LBL";
            }
        }

        /// <summary>
        /// Indicates whether the previous button is visible.
        /// </summary>
        public override bool PreviousVisible
        {
            // Hidden because this form draws its own previousButton, which calls HandlePrevious.
            get { return false; }
        }

        /// <summary>
        /// Indicates whether the start over button is visible.
        /// </summary>
        public override bool StartOverVisible
        {
            // Hidden because this form draws its own startOverButton, which calls HandleStartOver.
            get { return false; }
        }

        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// Signal that view has been activated
        /// </summary>
        public override void KioskViewActivated()
        {
            // Reset per-visit state, since the same form instance may be activated again after an
            // earlier visit left these flags set.
            _rendering = false;
            _renderFailed = false;
            _changesMade = false;

            // Prevent drawing while setting controller state
            redeyeView.ImaCropViewer = null;

            try
            {
                // Set up controller and set the image into the image viewer display area               
                
                Cursor.Current = Cursors.WaitCursor;
                // BeginEditing must come before GetCachedImage. If anything in this block throws,
                // the catch below sends the user back.
                MyController.BeginEditing();
                Cursor.Current = Cursors.Default;

                // The main viewer gets its image before SetupFullViewer places the reticle on it.
                viewer.PreRenderedImageSource = MyController.GetCachedImage();
                SetupFullViewer();

                // image used in the whole image viewer is also used
                // in the close-up viewer
                redeyeView.PreRenderedImageSource = 
                    MyController.GetCachedImage();

                // Set up viewer event handling
                redeyeView.ImaCropViewer = viewer;

                // Enable the correction buttons as the controller allows and show the current
                // CorrectionValue.
                SetButtonStates(true);
                SetZoomInOutButtonStates();
                Update();

                // A one-shot check: on the first tick the handler disposes this timer and then
                // shows the error dialog if the controller reported a render error.
                mErrorCheckTimer = new Timer();
                mErrorCheckTimer.Interval = 200;
                mErrorCheckTimer.Tick += new EventHandler(
                    mErrorCheckTimer_Tick);
                mErrorCheckTimer.Enabled = true;

                PlayAudio();
            }
            catch (Exception ex)
            {
                // On failure, clear the busy flag, log the full exception, show the
                // CANNOT_DISPLAY_IMAGE dialog, then try to leave through HandlePrevious.
                _rendering = false;
                Velneto.RetailPlatform.Logging.LoggingHelper eventLogger =
                    new Velneto.RetailPlatform.Logging.LoggingHelper("FormEditPetEye");

                eventLogger.LogErr(
                    "Exception occurred in KioskViewActivated() : {0}.",
                    ex.ToString());
                KioskMessageBox msgBox = new KioskMessageBox();
                msgBox.TextColor = Color.White;
                msgBox.LabelDatabaseKeys = "Common.OK";
                msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                msgBox.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                msgBox.ShowDialog();
                msgBox.Dispose();
                msgBox = null;
                
                // This still goes through VerifyPrevious, so the user may stay on this screen
                // after the error dialog.
                HandlePrevious();
            }
        }

        /// <summary>
        /// Override handle action.
        /// </summary>
        public override void HandleAction()
        {
            // Prevent drawing on unloaded views
            redeyeView.ImaCropViewer = null;
            
            // redeyeView is already detached here, and HandleAction does not reattach it.
            base.HandleAction();
        }

        /// <summary>
        /// Handle previous action.
        /// </summary>
        public override void HandlePrevious()
        {
            // Only when the base class confirms leaving is the close-up unlinked and the
            // controller told; otherwise nothing changes.
            if (VerifyPrevious())
            {
                // Prevent drawing on unloaded views
                redeyeView.ImaCropViewer = null;
                MyController.HandlePrevious();
            }
        }

        /// <summary>
        /// Handle Start over action.
        /// </summary>
        public override bool HandleStartOver()
        {
            // Prevent drawing on unloaded views
            redeyeView.ImaCropViewer = null;
            // If the base declines to start over, the form stays up, so the link unhooked above
            // must be restored.
            bool startedOver = base.HandleStartOver();
            if (!startedOver)
            {
                // restore viewer event handling
                redeyeView.ImaCropViewer = viewer;
            }
            return startedOver;
        }

        /// <summary>
        /// Setup full viewer.
        /// </summary>
        private void SetupFullViewer()
        {
            // set the reticle
            currentReticleWidth = startingReticleWidth;
            // Centre a reticle of startingReticleWidth (0.06667) on the image, at relative
            // coordinates 0.5, 0.5.
            SetCropReticle(.5, .5, currentReticleWidth);
        }

        /// <summary>
        /// Get the correct images and display them.
        /// </summary>
        private void DisplayCurrentImage()
        {
            // Reload both viewers after the controller has changed the image. An exception is
            // logged and recorded in _renderFailed, which the caller then passes to
            // HandleRenderFailure.
            try
            {
                viewer.PreRenderedImageSource = 
                    MyController.GetCachedImage();

                redeyeView.PreRenderedImageSource =
                    MyController.GetCachedImage();
            }
            catch (Exception ex)
            {
                // Only KioskViewActivated clears this flag, so once it is set it stays set until
                // the next activation.
                _renderFailed = true;
				m_EventLogger.LogEvent(Velneto.RetailPlatform.Logging.EventSeverity.Error, 
					Velneto.RetailPlatform.Logging.EventCategory.ImageScience, ex.Message);
            }
        }

        /// <summary>
        /// Timeout Dialog Action method.
        /// </summary>
        public override void TimeoutDialogTimedOut()
        {
            // prevent drawing on unloaded views
            redeyeView.ImaCropViewer = null;

            // Same unlinking as the other exits before the base handles the timeout.
            base.TimeoutDialogTimedOut();
        }

        /// <summary>
        /// Timeout dialong Start Over action.
        /// </summary>
        public override void TimeoutDialogStartOver()
        {
            // prevent drawing on unloaded views
            redeyeView.ImaCropViewer = null;

            base.TimeoutDialogStartOver();
        }
        /// <summary>
        /// Apply one correction inside the current crop box. _rendering and the disabled buttons
        /// stop a second click from starting another correction while this one runs.
        /// </summary>
        private void makeCorrectionBtn_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }
            _rendering = true;
            SetButtonStates(false);
            
            Cursor.Current = Cursors.WaitCursor;
            _changesMade = true;
            // The controller works on whatever crop box the viewer holds now, including any drag
            // the user made since the last zoom.
            MyController.CropX = viewer.CropX;
            MyController.CropY = viewer.CropY;
            MyController.CropWidth = viewer.CropWidth;
            MyController.CropHeight = viewer.CropHeight;
            MyController.MakeACorrection();
            DisplayCurrentImage();
            // Either the controller's own flag or a failure while reloading the viewers shows the
            // error dialog.
            HandleRenderFailure(MyController.RenderError || _renderFailed);
            SetButtonStates(true);
            Cursor.Current = Cursors.Default;
            _rendering = false;
        }
		/// <summary>
		/// With availableToUser false, both correction buttons are disabled no matter what the
		/// controller reports. In every case, the correction level box is refreshed.
		/// </summary>
		private void SetButtonStates(bool availableToUser)
        {
            // If the buttons are available to the user, enable or
            // disable them depending on the controller.
            // If not available to the user, both buttons are greyed out.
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
			// Invariant formatting keeps the number free of culture-specific digit grouping.
			correctionLevel.Text = 
				MyController.CorrectionValue.ToString(NumberFormatInfo.InvariantInfo);
 		}
		/// <summary>
		/// Undo the last correction, first moving the crop box onto the area that correction
		/// covered.
		/// </summary>
		private void undoCorrectionBtn_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }
            _rendering = true;
            SetButtonStates(false);
            Cursor.Current = Cursors.WaitCursor;
            _changesMade = true;
            // A null location leaves the crop box where it is, and the undo is still requested.
            Roi correctionArea = MyController.LastCorrectionLocation;
            if (correctionArea != null)
            {
                // Three values use the NoRedraw setters and CropY is set last with the plain
                // setter, the same order SetCropReticle uses.
                viewer.CropHeightNoRedraw = correctionArea.Height;
                viewer.CropWidthNoRedraw = correctionArea.Width;
                viewer.CropXNoRedraw = correctionArea.XLoc;
                viewer.CropY = correctionArea.YLoc;
            }
            // Paint the moved crop box now, before the undo work holds the UI thread.
            Update();
            MyController.UndoLastCorrection();
            DisplayCurrentImage();
            HandleRenderFailure(MyController.RenderError || _renderFailed);
            SetButtonStates(true);
            Cursor.Current = Cursors.Default;
            _rendering = false;
        }
        /// <summary>
        /// Event handler for viewer render error.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void viewer_EventError(object sender, EventArgs e)
        {
            // Render errors can be raised off the UI thread, so the call is marshalled to the
            // form's thread.
            if (InvokeRequired)
            {
                Invoke(new EventHandler(viewer_EventError), new object[]{sender, e});
            }
            _renderFailed = true;
        }

        /// <summary>
        /// Update the state of the buttons.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void viewer_ImageChanged(object sender, System.EventArgs e)
        {
            // During shutdown the controller can already be gone while the viewer still raises
            // events.
            if (MyController == null)
            {   // Form is in the process of closing
                return;
            }

            // Re-enter on the UI thread and return, so the button updates run there only.
            if (InvokeRequired)
            {
                Invoke(new EventHandler(viewer_ImageChanged), new object[]{sender, e});
                return;
            }

            SetZoomInOutButtonStates();
            SetButtonStates(true);
        }
        /// <summary>
        /// Handle render failure.
        /// </summary>
        /// <param name="renderFailed">Did rendering fail?</param>>
        private void HandleRenderFailure(bool renderFailed)
        {
            // Show the error dialog, unlink the close-up panel, and let the controller decide what
            // happens next.
            if (renderFailed)
            {
                KioskMessageBox msgBox = new KioskMessageBox();
                msgBox.TextColor = Color.White;
                msgBox.LabelDatabaseKeys = "Common.OK";
                msgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
                msgBox.MessageDatabaseKey = "CANNOT_DISPLAY_IMAGE";
                msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                msgBox.ShowDialog();

                // Prevent drawing on unloaded views
                redeyeView.ImaCropViewer = null;
                MyController.HandleRenderError();
            }
        }

        /// <summary>
        /// Zoom out by standard amount
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">event arguments.</param>
        private void zoomOut_Click(object sender, EventArgs e)
        {
            // A single click changes the width by reticleZoomFactor. Holding the button fires
            // AutoClick ten times a second after 250 ms, using reticleContinuousZoomFactor, which
            // is also 1.05.
            ZoomOutBy(reticleZoomFactor);
        }

        /// <summary>
        /// Zoom out by continuous amount.
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">event arguments.</param>
        private void zoomOut_AutoClick(object sender, EventArgs e)
        {
            ZoomOutBy(reticleContinuousZoomFactor);
        }

        /// <summary>
        /// Zoom out by given factor.
        /// </summary>
        /// <param name="zoomFactor">zoom factor.</param>
        private void ZoomOutBy(double zoomFactor)
        {
            // Zooming out widens the reticle. Keep its current centre and multiply the width,
            // stopping at maximumReticleWidth.
            if (currentReticleWidth >= maximumReticleWidth)
            {
                return;
            }

            double centerX = viewer.CropX + (viewer.CropWidth / 2);
            double centerY = viewer.CropY + (viewer.CropHeight / 2);

            // Example: 0.06667 × 1.05 = 0.0700; 0.2400 × 1.05 = 0.2520, which the next check
            // clamps to 0.25.
            currentReticleWidth *= zoomFactor;

            if (currentReticleWidth > maximumReticleWidth)
            {
                currentReticleWidth = maximumReticleWidth;
            }

            SetCropReticle(centerX, centerY, currentReticleWidth);

            SetZoomInOutButtonStates();

            Update();
        }

        /// <summary>
        /// Zoom in by standard amount.
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">event arguments.</param>
        private void zoomIn_Click(object sender, EventArgs e)
        {
            ZoomInBy(reticleZoomFactor);
        }

        /// <summary>
        /// Zoom in by continuous amount.
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">event arguments.</param>
        private void zoomIn_AutoClick(object sender, EventArgs e)
        {
            ZoomInBy(reticleContinuousZoomFactor);
        }

        /// <summary>
        /// Zoom in by given factor.
        /// </summary>
        /// <param name="zoomFactor">zoom factor.</param>
        private void ZoomInBy(double zoomFactor)
        {
            // Zooming in narrows the reticle around its current centre, dividing the width down to
            // minimumReticleWidth.
            if (currentReticleWidth <= minimumReticleWidth)
            {
                return;
            }
            double centerX = viewer.CropX + (viewer.CropWidth / 2);
            double centerY = viewer.CropY + (viewer.CropHeight / 2);

            // Example: 0.06667 / 1.05 = 0.0635; 0.0170 / 1.05 = 0.0162, which the next check
            // raises to 0.01667.
            currentReticleWidth /= zoomFactor;

            if (currentReticleWidth < minimumReticleWidth)
            {
                currentReticleWidth = minimumReticleWidth;
            }

            SetCropReticle(centerX, centerY, currentReticleWidth);

            SetZoomInOutButtonStates();

            Update();
        }
        /// <summary>
        /// Set the parameters of the cropping reticle.
        /// </summary>
        /// <param name="centerX">center X.</param>
        /// <param name="centerY">center Y.</param>
        /// <param name="size">width as fraction of viewer width.</param>
        private void SetCropReticle(double centerX, double centerY, 
            double size)
        {

            // Represent the dimensions with 2 decimal places
            // to ensure our values are loaded correctly.
            int max = 
                Math.Max(viewer.Width, 
                    viewer.Height) * 100;
            // size is a fraction of the larger viewer side, scaled to hundredths of a pixel and
            // truncated. Example: a 505×505 viewer with size 0.06667 gives max 50500 and w = 3366.
            int w = (int)(max * size);

            // Aspect locking is turned off so width and height can be set separately, then turned
            // back on.
            viewer.MaintainAspectRatio = false;
            viewer.CropWidthNoRedraw = w / 
                (viewer.Width * 100.0);
            // The height follows the close-up panel's shape, height over width. For the 300×300
            // panel with w 3366, it is 3366 / 50500 ≈ 0.06665, the same as the width.
            viewer.CropHeightNoRedraw = (double) redeyeView.Height * w / 
                redeyeView.Width / 
                (viewer.Height * 100.0);
            viewer.MaintainAspectRatio = true;
            // Placement reads back the viewer's own CropWidth and CropHeight. Centre 0.5 gives
            // CropX ≈ 0.5 − 0.0333 = 0.4667.
            viewer.CropXNoRedraw = (centerX - viewer.CropWidth / 2);
            viewer.CropY = (centerY - viewer.CropHeight / 2);
        }

        /// <summary>
        /// Set the enabled states of the zoom in/out buttons.
        /// </summary>
        private void SetZoomInOutButtonStates()
        {
            // Each flag ends up true only while currentReticleWidth is strictly inside its limit,
            // and that value becomes the zoom button's Enabled state.
            bool minZoomReached = true;
            bool maxZoomReached = true;
            if (currentReticleWidth <= minimumReticleWidth)
            {
                minZoomReached = false;
            }
            if (currentReticleWidth >= maximumReticleWidth)
            {
                maxZoomReached = false;
            }
            zoomIn.Enabled = minZoomReached;
            zoomOut.Enabled = maxZoomReached;
			// Every zoom and activation also pushes the resulting crop box into the controller.
			MyController.CropX = viewer.CropX;
			MyController.CropY = viewer.CropY;
			MyController.CropWidth = viewer.CropWidth;
			MyController.CropHeight = viewer.CropHeight;

        }

        /// <summary>
        /// Tear down the timer before showing any dialog, since the modal dialog keeps processing
        /// messages and could otherwise receive another tick.
        /// </summary>
        private void mErrorCheckTimer_Tick(object sender, EventArgs e)
        {
            mErrorCheckTimer.Enabled = false;
            mErrorCheckTimer.Tick -= 
                new EventHandler(mErrorCheckTimer_Tick);
            mErrorCheckTimer.Dispose();
            mErrorCheckTimer = null;
            // Only the controller's flag is checked here, not _renderFailed.
            HandleRenderFailure(MyController.RenderError);
        }

        /// <summary>
        /// Save the image, then go the next screen.
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">event arguments.</param>
        private void saveButton_Click(object sender, System.EventArgs e)
        {
            // Ignored while a correction or undo is running.
            if (_rendering)
            {
                return;
            }
            HandleAction();
        }

        /// <summary>
        /// Go to the previous screen.
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">event arguments.</param>
        private void previousButton_Click(object sender, System.EventArgs e)
        {
            if (_rendering)
            {
                return;
            }
            HandlePrevious();
        }

        /// <summary>
        /// Start this screen over.
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">event arguments.</param>
        private void startOverButton_Click(object sender, System.EventArgs e)
        {
            if (_rendering)
            {
                return;
            }
            HandleStartOver();
        }
        /// <summary>
        /// Disposes of the error check timer.
        /// </summary>
        private void DisposeTimer()
        {
            // The timer is null before activation and after its single tick.
            if (mErrorCheckTimer == null)
            {
                return;
            }
            // stop / remove / dispose timer object.
            mErrorCheckTimer.Stop();
            mErrorCheckTimer.Tick -= 
                new EventHandler(mErrorCheckTimer_Tick);
            mErrorCheckTimer.Dispose();
            mErrorCheckTimer = null;
        }
        /// <summary>
        /// After the user moves the reticle, re-read which corrections the controller now allows.
        /// </summary>
        private void viewer_MouseUp(object sender, MouseEventArgs e)
        {
            if (MyController == null)
            {   // Form is in the process of closing
                return;
            }

            if (InvokeRequired)
            {
                Invoke(new EventHandler(viewer_EventError), new object[]{sender, e});
            }

            SetButtonStates(true);
        }


        #endregion
        #region Private Data Members

        /// <summary>
        /// Set only from activation until the first tick or disposal.
        /// </summary>
        private Timer mErrorCheckTimer;
        protected Velneto.RetailPlatform.Logging.LoggingHelper m_EventLogger;
        // If the image was unable to render, this will be set to true.
        private bool _renderFailed;

		/// <summary>
		/// True while a correction or undo runs; it blocks the correction and navigation button
		/// handlers.
		/// </summary>
		bool _rendering;

        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel undoCorrectionLbl;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel makeCorrectionLbl;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton zoomIn;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton zoomOut;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel zoomInLbl;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel zoomOutLbl;
        /// <summary>
        /// Close-up panel showing the same image as viewer, linked to it through ImaCropViewer
        /// whenever drawing is allowed.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.FinePanViewer redeyeView;
        private Velneto.RetailPlatform.Gui.WinForm.ImaCropViewer viewer;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel viewerBorderPanel;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel finePanBorderPanel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton makeCorrectionBtn;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton undoCorrectionBtn;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel originalPlatform;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel borderPanel1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton saveButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton startOverButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel startOverLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton previousButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel previousLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel saveLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox navigationBackground;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel finePositionLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox yellowReflect;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox blueReflection1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox blueReflection2;
        private Velneto.RetailPlatform.Gui.WinForm.TextField correctionLevel;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Reticle widths are fractions of the larger viewer side. The zoom factors multiply or
        /// divide currentReticleWidth one step at a time.
        /// </summary>
        private double maximumReticleWidth = 0.25;
        private double minimumReticleWidth = 0.01667;
        private double startingReticleWidth = 0.06667;
        private double reticleZoomFactor = 1.05;
        private double reticleContinuousZoomFactor = 1.05;
        /// <summary>
        /// Reset to startingReticleWidth by SetupFullViewer on each activation.
        /// </summary>
        private double currentReticleWidth = 0.06667;
        #endregion
    }
}
