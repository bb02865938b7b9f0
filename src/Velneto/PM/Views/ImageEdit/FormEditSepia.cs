/*
 * Kiosk screen that shows an unedited preview and an effect-applied preview side by side, above a
 * horizontal scroller with one thumbnail cell per color effect. On activation it wires its
 * buttons, asks the controller to begin editing, and renders the left viewer at effect index 0 and
 * the right viewer at the current effect. It then builds the cells, subscribes to ThumbnailReady
 * and requests page 0, so thumbnails fill in as the controller reports them. Clicking a cell sets
 * the controller's effect index and re-renders the right viewer. Every exit path (save, timeout,
 * previous, start over) unhooks events and calls LeavingForm; only save also commits through
 * EndEditing(true).
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.ImageEdit
{
    public class FormEditSepia : KioskEditFormBase, Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition
    {
        #region Constants

        /// <summary>
        /// Number of cells the scroller moves per scroll step; PopulatePageScroller assigns it to
        /// ScrollingAmount.
        /// </summary>
        protected const int ImageCellCount = 7;
        #endregion //End Constants

        #region Fields

        /// <summary>
        /// One cell per effect name, where array index, scroller row number and controller effect
        /// index are the same value; rebuilt on every activation.
        /// </summary>
        protected MyImageCell[] ColorEffectTNs;
        /// <summary>
        /// Copied from the controller in KioskViewActivated before PopulatePageScroller, whose
        /// array sizing and loop depend on its length.
        /// </summary>
        protected string[] ColorEffectNames;

        /// <summary>
        /// Class for logging info/Debug/trace
        /// </summary>
        private LoggingHelper _logger = null;

        /// <summary>
        /// Reentrancy guard for SetViewerImage: a call made while a render is in progress returns
        /// without rendering. It is cleared on activation and after each render, including one that
        /// threw.
        /// </summary>
        private bool _rendering = false;

        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel beforeLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer beforeViewer;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox originalBackground;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel afterLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer afterViewer;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox editedBackground;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton startOverButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel startOverLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton previousButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel previousLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel saveLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox yellowReflect;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton saveButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox navigationBackground;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox blueReflection1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox blueReflection2;
        private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox smoothScroller;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton resetButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel resetLabel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion //End Fields

        #region Delegates

        /// <summary>
        /// Signature of the controller's thumbnail event, also reused to marshal
        /// DoThumbnailReadyProcessing onto the UI thread through BeginInvoke.
        /// </summary>
        public delegate void ThumbNailReadyHandler(int index, System.Drawing.Image img);
        #endregion //End Delegates

        #region Controller Interface

        public interface IController
        {
            /// <summary>Display the edit now.</summary>
            void EnteringForm();
            /// <summary>Tells the edit to start editing the image.</summary>
            void BeginEditing();
            /// <summary>Tells the edit to finish editing the image.</summary>
            void EndEditing(bool commit);

            /// <summary>Get the image to display in the preview after applying 
            /// edits.</summary>
            /// <param name="maxDimension">The maximum view size that the image 
            /// needs.</param>
            Image GetPreviewImage(int maxDimension);
        } //End IController

        public interface IController2
        {
            string[] ColorEffectNames { get; }

            event ThumbNailReadyHandler ThumbnailReady;
            int ThumbnailSize { set; }
            int PageSize { set; }
            void PageChanged(int newPageNumber);
            int CurrentEffectIndex { get; set; }
            void LeavingForm();
        } //End IController2
        #endregion //End Controller Interface

        /// <summary>
        /// Used by PopulatePageScroller to look up each effect's display text under the key
        /// "ColorEffect." plus the effect name.
        /// </summary>
        IMediaSupport _mm = MediaSupport.Instance;

        public FormEditSepia(ViewSettings viewSettings) : base(viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormEditSepia");
        } //End Constructor

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose, not from the finalizer path.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.beforeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.beforeViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.originalBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.afterLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.afterViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.editedBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.startOverButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.startOverLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previousButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.previousLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.saveLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.yellowReflect = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.saveButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.navigationBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.blueReflection1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.blueReflection2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.smoothScroller = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.resetButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.resetLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // beforeLabel
            // 
            this.beforeLabel.DatabaseKey = "Edit.OriginalPicture";
            this.beforeLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.beforeLabel.FontCategory = TextCategory.MSP_TitleFontCategory;
            this.beforeLabel.ForeColor = System.Drawing.Color.White;
            this.beforeLabel.IdentifierForControl = null;
            this.beforeLabel.Location = new System.Drawing.Point(35, 517);
            this.beforeLabel.Name = "beforeLabel";
            this.beforeLabel.Size = new System.Drawing.Size(380, 21);
            this.beforeLabel.StaticContentControl = true;
            this.beforeLabel.TabIndex = 41;
            this.beforeLabel.Text = "Original Picture";
            this.beforeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.beforeLabel.TextAlignLocked = false;
            this.beforeLabel.TextColorKey = null;
            this.beforeLabel.TextDatabaseKey = "Edit.OriginalPicture";
            this.beforeLabel.TextFontCategory = TextCategory.MSP_TitleFontCategory;
            this.beforeLabel.TextMargin = 0;
            this.beforeLabel.TextOpacity = 255;
            this.beforeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.beforeLabel.TextUseParentText = true;
            this.beforeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // beforeViewer
            // 
            this.beforeViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.beforeViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.beforeViewer.ForeColor = System.Drawing.Color.White;
            this.beforeViewer.Location = new System.Drawing.Point(18, 97);
            this.beforeViewer.Name = "beforeViewer";
            this.beforeViewer.Size = new System.Drawing.Size(413, 413);
            this.beforeViewer.TabIndex = 42;
            // 
            // originalBackground
            // 
            this.originalBackground.DatabaseKey = "Edit.EffectOriginal";
            this.originalBackground.IdentifierForControl = "Edit.EffectOriginal";
            this.originalBackground.Location = new System.Drawing.Point(6, 79);
            this.originalBackground.Name = "originalBackground";
            this.originalBackground.Size = new System.Drawing.Size(438, 475);
            this.originalBackground.StaticContentControl = false;
            this.originalBackground.TabIndex = 43;
            // 
            // afterLabel
            // 
            this.afterLabel.DatabaseKey = "Edit.EditedPicture";
            this.afterLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.afterLabel.FontCategory = TextCategory.MSP_TitleFontCategory;
            this.afterLabel.ForeColor = System.Drawing.Color.White;
            this.afterLabel.IdentifierForControl = null;
            this.afterLabel.Location = new System.Drawing.Point(472, 517);
            this.afterLabel.Name = "afterLabel";
            this.afterLabel.Size = new System.Drawing.Size(380, 21);
            this.afterLabel.StaticContentControl = true;
            this.afterLabel.TabIndex = 45;
            this.afterLabel.Text = "Edited Picture";
            this.afterLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.afterLabel.TextAlignLocked = false;
            this.afterLabel.TextColorKey = null;
            this.afterLabel.TextDatabaseKey = "Edit.EditedPicture";
            this.afterLabel.TextFontCategory = TextCategory.MSP_TitleFontCategory;
            this.afterLabel.TextMargin = 0;
            this.afterLabel.TextOpacity = 255;
            this.afterLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.afterLabel.TextUseParentText = true;
            this.afterLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // afterViewer
            // 
            this.afterViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.afterViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.afterViewer.ForeColor = System.Drawing.Color.White;
            this.afterViewer.Location = new System.Drawing.Point(462, 97);
            this.afterViewer.Name = "afterViewer";
            this.afterViewer.Size = new System.Drawing.Size(413, 413);
            this.afterViewer.TabIndex = 46;
            // 
            // editedBackground
            // 
            this.editedBackground.DatabaseKey = "Edit.EffectOriginal";
            this.editedBackground.IdentifierForControl = "Edit.EffectOriginal";
            this.editedBackground.Location = new System.Drawing.Point(444, 79);
            this.editedBackground.Name = "editedBackground";
            this.editedBackground.Size = new System.Drawing.Size(438, 475);
            this.editedBackground.StaticContentControl = false;
            this.editedBackground.TabIndex = 47;
            // 
            // startOverButton
            // 
            this.startOverButton.AudioCategory = AudioCategory.ScreenActionSound;
            this.startOverButton.DatabaseKey = "Navigate.StartOver";
            this.startOverButton.FontCategory = TextCategory.MSP_ButtonFontCategory;
            this.startOverButton.Hilighted = false;
            this.startOverButton.IdentifierForControl = null;
            this.startOverButton.Location = new System.Drawing.Point(919, 372);
            this.startOverButton.Name = "startOverButton";
            this.startOverButton.SecureLogging = false;
            this.startOverButton.Size = new System.Drawing.Size(77, 77);
            this.startOverButton.StaticContentControl = true;
            this.startOverButton.TabIndex = 55;
            this.startOverButton.Text = null;
            this.startOverButton.TextAlignLocked = false;
            this.startOverButton.TextColorKey = null;
            this.startOverButton.TextDatabaseKey = null;
            this.startOverButton.TextFontCategory = TextCategory.MSP_ButtonFontCategory;
            this.startOverButton.TextMargin = 0;
            this.startOverButton.TextOpacity = 255;
            this.startOverButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverButton.TextUseParentText = false;
            this.startOverButton.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // startOverLabel
            // 
            this.startOverLabel.DatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.startOverLabel.FontCategory = TextCategory.MSP_MinorHeadingFontCategory;
            this.startOverLabel.ForeColor = System.Drawing.Color.White;
            this.startOverLabel.IdentifierForControl = null;
            this.startOverLabel.Location = new System.Drawing.Point(906, 452);
            this.startOverLabel.Name = "startOverLabel";
            this.startOverLabel.Size = new System.Drawing.Size(104, 48);
            this.startOverLabel.StaticContentControl = true;
            this.startOverLabel.TabIndex = 56;
            this.startOverLabel.Text = "Reset";
            this.startOverLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.startOverLabel.TextAlignLocked = false;
            this.startOverLabel.TextColorKey = null;
            this.startOverLabel.TextDatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.TextFontCategory = TextCategory.MSP_MinorHeadingFontCategory;
            this.startOverLabel.TextMargin = 0;
            this.startOverLabel.TextOpacity = 255;
            this.startOverLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverLabel.TextUseParentText = true;
            this.startOverLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousButton
            // 
            this.previousButton.AudioCategory = AudioCategory.ScreenActionSound;
            this.previousButton.DatabaseKey = "Navigate.Previous";
            this.previousButton.FontCategory = TextCategory.MSP_ButtonFontCategory;
            this.previousButton.Hilighted = false;
            this.previousButton.IdentifierForControl = null;
            this.previousButton.Location = new System.Drawing.Point(919, 237);
            this.previousButton.Name = "previousButton";
            this.previousButton.SecureLogging = false;
            this.previousButton.Size = new System.Drawing.Size(77, 77);
            this.previousButton.StaticContentControl = true;
            this.previousButton.TabIndex = 53;
            this.previousButton.Text = null;
            this.previousButton.TextAlignLocked = false;
            this.previousButton.TextColorKey = null;
            this.previousButton.TextDatabaseKey = null;
            this.previousButton.TextFontCategory = TextCategory.MSP_ButtonFontCategory;
            this.previousButton.TextMargin = 0;
            this.previousButton.TextOpacity = 255;
            this.previousButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousButton.TextUseParentText = false;
            this.previousButton.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousLabel
            // 
            this.previousLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.previousLabel.FontCategory = TextCategory.MSP_MinorHeadingFontCategory;
            this.previousLabel.ForeColor = System.Drawing.Color.White;
            this.previousLabel.IdentifierForControl = null;
            this.previousLabel.Location = new System.Drawing.Point(902, 320);
            this.previousLabel.Name = "previousLabel";
            this.previousLabel.Size = new System.Drawing.Size(112, 40);
            this.previousLabel.StaticContentControl = true;
            this.previousLabel.TabIndex = 54;
            this.previousLabel.Text = "Reset";
            this.previousLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.previousLabel.TextAlignLocked = false;
            this.previousLabel.TextColorKey = null;
            this.previousLabel.TextDatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.TextFontCategory = TextCategory.MSP_MinorHeadingFontCategory;
            this.previousLabel.TextMargin = 0;
            this.previousLabel.TextOpacity = 255;
            this.previousLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousLabel.TextUseParentText = true;
            this.previousLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // saveLabel
            // 
            this.saveLabel.DatabaseKey = "Common.Done";
            this.saveLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.saveLabel.FontCategory = TextCategory.MSP_HeadingFontCategory;
            this.saveLabel.ForeColor = System.Drawing.Color.White;
            this.saveLabel.IdentifierForControl = null;
            this.saveLabel.Location = new System.Drawing.Point(904, 190);
            this.saveLabel.Name = "saveLabel";
            this.saveLabel.Size = new System.Drawing.Size(106, 40);
            this.saveLabel.StaticContentControl = true;
            this.saveLabel.TabIndex = 50;
            this.saveLabel.Text = "Save";
            this.saveLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.saveLabel.TextAlignLocked = false;
            this.saveLabel.TextColorKey = null;
            this.saveLabel.TextDatabaseKey = "Common.Done";
            this.saveLabel.TextFontCategory = TextCategory.MSP_HeadingFontCategory;
            this.saveLabel.TextMargin = 0;
            this.saveLabel.TextOpacity = 255;
            this.saveLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveLabel.TextUseParentText = true;
            this.saveLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // yellowReflect
            // 
            this.yellowReflect.DatabaseKey = "Common.LargeYellowReflection";
            this.yellowReflect.IdentifierForControl = "Common.LargeYellowReflection";
            this.yellowReflect.Location = new System.Drawing.Point(910, 182);
            this.yellowReflect.Name = "yellowReflect";
            this.yellowReflect.Size = new System.Drawing.Size(94, 29);
            this.yellowReflect.StaticContentControl = false;
            this.yellowReflect.TabIndex = 52;
            // 
            // saveButton
            // 
            this.saveButton.AudioCategory = AudioCategory.ScreenActionSound;
            this.saveButton.DatabaseKey = "Navigate.Action.Done";
            this.saveButton.FontCategory = TextCategory.MSP_ButtonFontCategory;
            this.saveButton.Hilighted = false;
            this.saveButton.IdentifierForControl = null;
            this.saveButton.Location = new System.Drawing.Point(905, 83);
            this.saveButton.Name = "saveButton";
            this.saveButton.SecureLogging = false;
            this.saveButton.Size = new System.Drawing.Size(104, 104);
            this.saveButton.StaticContentControl = true;
            this.saveButton.TabIndex = 49;
            this.saveButton.Text = null;
            this.saveButton.TextAlignLocked = false;
            this.saveButton.TextColorKey = null;
            this.saveButton.TextDatabaseKey = null;
            this.saveButton.TextFontCategory = TextCategory.MSP_ButtonFontCategory;
            this.saveButton.TextMargin = 0;
            this.saveButton.TextOpacity = 255;
            this.saveButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveButton.TextUseParentText = false;
            this.saveButton.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // navigationBackground
            // 
            this.navigationBackground.DatabaseKey = "FormBorderComposition.EditNavigationExtra";
            this.navigationBackground.IdentifierForControl = "FormBorderComposition.EditNavigationExtra";
            this.navigationBackground.Location = new System.Drawing.Point(887, 78);
            this.navigationBackground.Name = "navigationBackground";
            this.navigationBackground.Size = new System.Drawing.Size(137, 682);
            this.navigationBackground.StaticContentControl = false;
            this.navigationBackground.TabIndex = 51;
            // 
            // blueReflection1
            // 
            this.blueReflection1.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection1.IdentifierForControl = "Common.SmallBlueReflection";
            this.blueReflection1.Location = new System.Drawing.Point(924, 307);
            this.blueReflection1.Name = "blueReflection1";
            this.blueReflection1.Size = new System.Drawing.Size(67, 29);
            this.blueReflection1.StaticContentControl = false;
            this.blueReflection1.TabIndex = 57;
            // 
            // blueReflection2
            // 
            this.blueReflection2.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection2.IdentifierForControl = "Common.SmallBlueReflection";
            this.blueReflection2.Location = new System.Drawing.Point(924, 442);
            this.blueReflection2.Name = "blueReflection2";
            this.blueReflection2.Size = new System.Drawing.Size(67, 29);
            this.blueReflection2.StaticContentControl = false;
            this.blueReflection2.TabIndex = 58;
            // 
            // smoothScroller
            // 
            this.smoothScroller.AllowDeselection = false;
            this.smoothScroller.AllowScrollWrap = false;
            this.smoothScroller.AllowSlideScrolling = true;
            this.smoothScroller.BackgroundImageKey = "Photobook.PageScrollerBackground";
            this.smoothScroller.BorderAroundScrollList = 0;
            this.smoothScroller.BorderBetweenControls = 1;
            this.smoothScroller.BorderBetweenRows = 0;
            this.smoothScroller.BorderSize = 0;
            this.smoothScroller.DownButtonImageKey = "Common.LongArrowNext";
            this.smoothScroller.EnhanceSlideScrollingControl = 0;
            this.smoothScroller.HideScrollBar = false;
            this.smoothScroller.HorizontalBuffer = 0;
            this.smoothScroller.ImageKeyBackground = "Photobook.PageScrollerBackground";
            this.smoothScroller.ImageKeyDivider = "";
            this.smoothScroller.ImageKeyDownButton = "Common.LongArrowNext";
            this.smoothScroller.ImageKeyScrollBar = "FormBorderComposition.LandscapeTrackbar";
            this.smoothScroller.ImageKeyScrollKnob = "FormBatchSelectTN.TrackbarKnob";
            this.smoothScroller.ImageKeySelectionBox = "";
            this.smoothScroller.ImageKeyUpButton = "Common.LongArrowPrev";
            this.smoothScroller.LeftMargin = 0;
            this.smoothScroller.Location = new System.Drawing.Point(2, 557);
            this.smoothScroller.Name = "smoothScroller";
            this.smoothScroller.NumberOfSelectedRow = -1;
            this.smoothScroller.PauseLayoutRedrawing = false;
            this.smoothScroller.PauseUpdating = false;
            this.smoothScroller.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Dynamic;
            this.smoothScroller.ScrollBarImageKey = "FormBorderComposition.LandscapeTrackbar";
            this.smoothScroller.ScrollingAmount = 1;
            this.smoothScroller.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Dynamic;
            this.smoothScroller.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Horizontal;
            this.smoothScroller.ScrollingSpeed = 10;
            this.smoothScroller.ScrollingSteps = 7;
            this.smoothScroller.ScrollKnobImageKey = "FormBatchSelectTN.TrackbarKnob";
            this.smoothScroller.SelectedRow = -1;
            this.smoothScroller.SelectionAlwaysVisible = true;
            this.smoothScroller.ShowSelectedRow = false;
            this.smoothScroller.Size = new System.Drawing.Size(895, 194);
            this.smoothScroller.TabIndex = 48;
            this.smoothScroller.TopMargin = 0;
            this.smoothScroller.TopRowAlwaysSelected = false;
            this.smoothScroller.UpButtonImageKey = "Common.LongArrowPrev";
            this.smoothScroller.UseDeselection = false;
            this.smoothScroller.UseDividers = false;
            this.smoothScroller.UseScrollWrap = false;
            this.smoothScroller.UseSelectedRow = false;
            this.smoothScroller.UseSelectionAlwaysVisible = true;
            this.smoothScroller.UseSlideScrolling = true;
            this.smoothScroller.UseSnapToGrid = true;
            this.smoothScroller.UseTopRowAlwaysSelected = false;
            this.smoothScroller.UseVerticalDivider = false;
            this.smoothScroller.VerticalBuffer = 0;
            this.smoothScroller.VerticalDividerImageKey = "";
            // 
            // resetButton
            // 
            this.resetButton.AudioCategory = AudioCategory.ScreenActionSound;
            this.resetButton.DatabaseKey = "Edit.Reset";
            this.resetButton.FontCategory = TextCategory.MSP_ButtonFontCategory;
            this.resetButton.Hilighted = false;
            this.resetButton.IdentifierForControl = null;
            this.resetButton.Location = new System.Drawing.Point(919, 644);
            this.resetButton.Name = "resetButton";
            this.resetButton.SecureLogging = false;
            this.resetButton.Size = new System.Drawing.Size(77, 77);
            this.resetButton.StaticContentControl = true;
            this.resetButton.TabIndex = 59;
            this.resetButton.Text = null;
            this.resetButton.TextAlignLocked = false;
            this.resetButton.TextColorKey = null;
            this.resetButton.TextDatabaseKey = null;
            this.resetButton.TextFontCategory = TextCategory.MSP_ButtonFontCategory;
            this.resetButton.TextMargin = 0;
            this.resetButton.TextOpacity = 255;
            this.resetButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.resetButton.TextUseParentText = false;
            this.resetButton.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // resetLabel
            // 
            this.resetLabel.DatabaseKey = "Edit.Reset";
            this.resetLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.resetLabel.FontCategory = TextCategory.MSP_MinorHeadingFontCategory;
            this.resetLabel.ForeColor = System.Drawing.Color.White;
            this.resetLabel.IdentifierForControl = null;
            this.resetLabel.Location = new System.Drawing.Point(905, 727);
            this.resetLabel.Name = "resetLabel";
            this.resetLabel.Size = new System.Drawing.Size(104, 40);
            this.resetLabel.StaticContentControl = true;
            this.resetLabel.TabIndex = 60;
            this.resetLabel.Text = "Reset";
            this.resetLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.resetLabel.TextAlignLocked = false;
            this.resetLabel.TextColorKey = null;
            this.resetLabel.TextDatabaseKey = "Edit.Reset";
            this.resetLabel.TextFontCategory = TextCategory.MSP_MinorHeadingFontCategory;
            this.resetLabel.TextMargin = 0;
            this.resetLabel.TextOpacity = 255;
            this.resetLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.resetLabel.TextUseParentText = true;
            this.resetLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormEditSepia
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.smoothScroller);
            this.Controls.Add(this.afterLabel);
            this.Controls.Add(this.beforeLabel);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.resetLabel);
            this.Controls.Add(this.startOverButton);
            this.Controls.Add(this.previousButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.startOverLabel);
            this.Controls.Add(this.blueReflection2);
            this.Controls.Add(this.previousLabel);
            this.Controls.Add(this.blueReflection1);
            this.Controls.Add(this.saveLabel);
            this.Controls.Add(this.yellowReflect);
            this.Controls.Add(this.navigationBackground);
            this.Controls.Add(this.afterViewer);
            this.Controls.Add(this.editedBackground);
            this.Controls.Add(this.beforeViewer);
            this.Controls.Add(this.originalBackground);
            this.MessageText = "";
            this.MessageTextKey = "FormEditSepia.Message";
            this.Name = "FormEditSepia";
            this.Controls.SetChildIndex(this.originalBackground, 0);
            this.Controls.SetChildIndex(this.beforeViewer, 0);
            this.Controls.SetChildIndex(this.editedBackground, 0);
            this.Controls.SetChildIndex(this.afterViewer, 0);
            this.Controls.SetChildIndex(this.navigationBackground, 0);
            this.Controls.SetChildIndex(this.yellowReflect, 0);
            this.Controls.SetChildIndex(this.saveLabel, 0);
            this.Controls.SetChildIndex(this.blueReflection1, 0);
            this.Controls.SetChildIndex(this.previousLabel, 0);
            this.Controls.SetChildIndex(this.blueReflection2, 0);
            this.Controls.SetChildIndex(this.startOverLabel, 0);
            this.Controls.SetChildIndex(this.saveButton, 0);
            this.Controls.SetChildIndex(this.previousButton, 0);
            this.Controls.SetChildIndex(this.startOverButton, 0);
            this.Controls.SetChildIndex(this.resetLabel, 0);
            this.Controls.SetChildIndex(this.resetButton, 0);
            this.Controls.SetChildIndex(this.beforeLabel, 0);
            this.Controls.SetChildIndex(this.afterLabel, 0);
            this.Controls.SetChildIndex(this.smoothScroller, 0);
            this.ResumeLayout(false);

        } //End InitializeComponent

        #endregion // End Component Designer generated code

        #region Controller Property

        /// <summary>
        /// The as cast yields null when Controller does not implement IController, and every caller
        /// here dereferences the result without checking.
        /// </summary>
        private IController MyController
        {
            get
            {
                return Controller as IController;
            }
        } //End MyController

        private IController2 MyController2
        {
            get
            {
                return Controller as IController2;
            }
        } //End MyController2
        #endregion // End Controller Property

        #region Events

        /// <summary>
        /// Called from KioskViewActivated. ThumbnailReady is subscribed there too, but only after
        /// the cells exist.
        /// </summary>
        protected void ConnectMyEvents()
        {
            startOverButton.Click += new EventHandler(this.startOverButton_Click);
            previousButton.Click += new EventHandler(this.previousButton_Click);
            saveButton.Click += new EventHandler(this.saveButton_Click);
            this.smoothScroller.ClickEvent += new ClickEventHandler(this.smoothScroller_ClickEvent);
            resetButton.Click += new EventHandler(this.resetButton_Click);
        }

        /// <summary>
        /// Also unhooks ThumbnailReady, so thumbnails arriving after the form is left do not touch
        /// its cells. Removing a freshly created delegate works because delegates compare by target
        /// and method.
        /// </summary>
        protected void DisconnectMyEvents()
        {
            startOverButton.Click -= new EventHandler(this.startOverButton_Click);
            previousButton.Click -= new EventHandler(this.previousButton_Click);
            saveButton.Click -= new EventHandler(this.saveButton_Click);
            this.smoothScroller.ClickEvent -= new ClickEventHandler(this.smoothScroller_ClickEvent);
            resetButton.Click -= new EventHandler(this.resetButton_Click);
            MyController2.ThumbnailReady -= new ThumbNailReadyHandler(MyController2_ThumbnailReady);
        }

        /// <summary>
        /// Save path: unhook events, commit the edit, notify the controller that the form is being
        /// left, then let the base class navigate onward.
        /// </summary>
        public override void HandleAction()
        {
            DisconnectMyEvents();
            MyController.EndEditing(true);
            MyController2.LeavingForm();
            base.HandleAction();
        }

        /// <summary>
        /// Unlike the save path, no EndEditing call is made here, so the edit is not committed.
        /// </summary>
        public override void HandleTimeout()
        {
            DisconnectMyEvents();
            MyController2.LeavingForm();
            base.HandleTimeout();
        }

        /// <summary>
        /// Navigation back proceeds only if the user confirms discarding changes; on Cancel the
        /// form stays active with its events still connected.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            if (ShowDiscardChangesWarning(true))
            {
                DisconnectMyEvents();
                MyController2.LeavingForm();
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Same as VerifyPrevious, but with the start-over wording in the warning dialog.
        /// </summary>
        protected override bool VerifyStartOver()
        {
            if (ShowDiscardChangesWarning(false))
            {
                DisconnectMyEvents();
                MyController2.LeavingForm();
                return true;
            }
            else return false;
        }

        /// <summary>
        /// The order matters: events and guards are reset, editing begins, both previews render,
        /// and the cells are built before they are selected or receive thumbnails.
        /// </summary>
        public override void KioskViewActivated()
        {
            ConnectMyEvents();
            _rendering = false;
            _changesMade = false;

            MyController.BeginEditing();
            // The original preview is produced by temporarily switching the controller to effect
            // 0, which UpdateAfterLabel treats as "no edit". The saved index is then restored for
            // the edited preview.
            int currentEffectIndex = MyController2.CurrentEffectIndex;
            MyController2.CurrentEffectIndex = 0;

            SetViewerImage(beforeViewer, beforeLabel);

            MyController2.CurrentEffectIndex = currentEffectIndex;

            SetViewerImage(afterViewer, afterLabel);

            this.ColorEffectNames = MyController2.ColorEffectNames;

            //Set the scene label
            UpdateAfterLabel(MyController2.CurrentEffectIndex);

            PopulatePageScroller();

            // Assumes the controller's current index lies within the effect list; otherwise the
            // array access throws.
            this.ColorEffectTNs[MyController2.CurrentEffectIndex].SelectedState = true;
            smoothScroller.ScrollUntilRowAtTop(MyController2.CurrentEffectIndex);

            // PageSize equals the number of effects, so a single page, requested by
            // PageChanged(0), covers every cell.
            MyController2.ThumbnailSize = 124;
            MyController2.PageSize = this.ColorEffectNames.Length;
            MyController2.ThumbnailReady += new ThumbNailReadyHandler(MyController2_ThumbnailReady);
            MyController2.PageChanged(0);

            PlayAudio();
        }

        /// <summary>
        /// The base class's navigation buttons are hidden, because this form supplies its own
        /// previous, start-over and save buttons.
        /// </summary>
        public override bool PreviousVisible
        {
            get{return false;}
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }

        public bool ActionVisible
        {
            get { return false; }
        }

        public string ActionGraphicKey
        {
            get { return "ICE_SAVE"; }
        }

        public string ActionTextKey
        {
            get { return "ICE_SAVE"; }
        }
        #endregion Events

        #region Event Handlers
        /// <summary>
        /// Clicks that reach the form while it is not the active form are ignored; the other button
        /// handlers use the same guard.
        /// </summary>
        private void saveButton_Click(object sender, System.EventArgs e)
        {
            if (!this.IsActiveForm)
                return;

            HandleAction();
        }

        /// <summary>
        /// Method called when one of the thumbnails in smoothScroller is selected.
        /// </summary>
        private void smoothScroller_ClickEvent(int rownum)
        {
            if (!this.IsActiveForm)
                return;

            // Exactly one cell ends up selected: the one whose index equals the clicked row.
            for (int i = 0; i < ColorEffectTNs.Length; i++)
                ColorEffectTNs[i].SelectedState = i == rownum;

            // The effect index is set before SetViewerImage, because GetPreviewImage renders
            // whatever effect is current.
            MyController2.CurrentEffectIndex = rownum;

            smoothScroller.NumberOfSelectedRow = rownum;
            smoothScroller.UseSelectedRow = true;

            SetViewerImage(afterViewer, afterLabel);

            UpdateAfterLabel(rownum);
        } //End smoothScroller_ClickEvent

        /// <summary>
        /// Asks the controller for a preview sized to the viewer's larger side. For the 413x413
        /// viewers that is 413. Each label is then moved 8 px below the image; with the viewer at Y
        /// 97 and a 300 px tall image, the label lands at Y 405. A null image leaves the label
        /// where it is.
        /// </summary>
        private void SetViewerImage(ImaViewer viewer, TransparentLabel label)
        {
            if (_rendering)
                return;

            try
            {
                _rendering = true;

                int maxDim = viewer.Width > viewer.Height ? viewer.Width : viewer.Height;
                Image img = MyController.GetPreviewImage(maxDim);
                viewer.PreRenderedImageSource = img;

                if (img != null)
                {
                    label.Location = new System.Drawing.Point(label.Location.X, (viewer.Location.Y + img.Height + 8));
                    // The image is disposed right after being assigned to the viewer and after its
                    // height has been read.
                    img.Dispose();
                    img = null;
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed; execution then falls through to clear
                // _rendering, so later renders still run.
                _logger.LogErr("Exception occurred in FormEditSepia.SetViewerImage() : {0}.", 
                    e.Message);
            }

            _rendering = false;
        } //End SetViewerImage

        /// <summary>
        /// Updates the Edit name that the user has selected.
        /// </summary>
        /// <param name="rownum">Scroll list row of the name.</param>
        private void UpdateAfterLabel(int rownum)
        {
            // Row 0 is the no-effect entry, so its label key differs from the key used for every
            // other effect.
            afterLabel.TextDatabaseKey = (rownum == 0 ? "Edit.NoEditApplied" : "Edit.EditedPicture");
            afterLabel.Update();
        } //End UpdateAfterLabel

        private void PopulatePageScroller()
        {
            this.smoothScroller.RemoveAllRows(true);

            this.smoothScroller.ScrollingAmount = ImageCellCount;
            this.smoothScroller.BorderBetweenControls = 1;

            this.ColorEffectTNs = new MyImageCell[ColorEffectNames.Length];

            for (int i = 0; i < this.ColorEffectNames.Length; i++)
            {
                // Each scroller row holds a single cell, so row i corresponds to effect i.
                ArrayList arr = new ArrayList(1);

                MyImageCell tn = new MyImageCell();
                tn.EffectName = _mm.GetTextString("ColorEffect." + this.ColorEffectNames[i]);
                // Tag records the cell's effect index.
                tn.Tag = i;
                arr.Add(tn);
                this.smoothScroller.AddControls(arr);

                this.ColorEffectTNs[i] = tn;
            }
        }

        /// <summary>
        /// The controller may raise this event off the UI thread. In that case the work is posted
        /// asynchronously with BeginInvoke; otherwise it runs inline.
        /// </summary>
        private void MyController2_ThumbnailReady(int index, Image img)
        {
            if(InvokeRequired)
            {
                BeginInvoke(new ThumbNailReadyHandler(DoThumbnailReadyProcessing), 
                    new object[] { index, img });
                return;
            }
            DoThumbnailReadyProcessing(index, img);
        }

        private void DoThumbnailReadyProcessing(int index, Image img)
	{
	    // Indexing happens outside the try block, so an out-of-range index throws here rather than
	    // being logged. Only failures while assigning Picture are caught and logged.
	    MyImageCell NextTN = ColorEffectTNs[index];
	    try
	    {
		NextTN.Picture = img;
	    }
	    catch (Exception e)
	    {
		_logger.LogErr("DoThumbnailReadyProcessing: exception, trying to continue: {0}\n{1}", e.Message, e.StackTrace);
	    }
	}

        private void previousButton_Click(object sender, System.EventArgs e)
        {
            if (!this.IsActiveForm)
                return;

            HandlePrevious();
        }

        private void startOverButton_Click(object sender, System.EventArgs e)
        {
            if (!this.IsActiveForm)
                return;

            HandleStartOver();
        }

        /// <summary>
        /// Shows a modal two-button alert and returns true only when button index 1 (Continue) was
        /// pressed. The previous flag selects between the backup labels and message and the
        /// start-over ones.
        /// </summary>
        protected bool ShowDiscardChangesWarning(bool previous)
        {
            KioskMessageBox msgBox = new KioskMessageBox();
            msgBox.ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.Continue";
            msgBox.LabelDatabaseKeys = (previous ? "FormBatchSelectTN.BackupNo,FormBatchSelectTN.BackupYes" : "FormBatchSelectTN.BackupNo,START_OVER_YES");;
            msgBox.AutoDismissButtonIndex = 0;
            msgBox.AutoDismissSeconds = 0;
            msgBox.MessageDatabaseKey = (previous ? "FormBatchSelectTN.LoseChangesWarning" : "START_OVER_MESSAGE");
            msgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            msgBox.Owner = this;
            msgBox.ShowDialog();

            return msgBox.ButtonPressed == 1;
        } //End ShowDiscardChangesWarning

        /// <summary>
        /// Reset reuses the cell-click path with row 0, clearing the effect and re-rendering, and
        /// then scrolls the list back to its first row.
        /// </summary>
        private void resetButton_Click(object sender, System.EventArgs e)
        {
            if (!this.IsActiveForm)
                return;

            smoothScroller_ClickEvent(0);

            smoothScroller.ScrollUntilRowAtTop(0);
        }
        #endregion // End Event Handlers
    } //End FormEditSepia
} //End Velneto.PM.Views.ImageEdit
