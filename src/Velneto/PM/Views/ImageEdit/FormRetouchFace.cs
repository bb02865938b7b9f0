/*
 * Shows a before/after face-retouch screen. One viewer holds the original preview and the other
 * holds the smoothed preview, and up/down buttons step an integer smoothing level between the
 * controller's minimum and maximum. Each step writes the new level to the controller and
 * re-renders the after viewer through SetViewerImage, which times the render; that time, kept in
 * _retouchTime, decides whether the next step shows a please-wait overlay. KioskViewActivated must
 * run first, because it starts the edit session and records the level that VerifyPrevious compares
 * against. The _rendering flag makes handlers ignore clicks during a render, and the overlay is
 * closed by a short timer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;

using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.ImageEdit
{
    /// <summary>
    /// Delegates all image and smoothing work to an IController reached through MyController; the
    /// form itself only keeps button state, the overlay and render timing.
    /// </summary>
    public class FormRetouchFace : KioskEditFormBase, IKioskActionSettings, IKioskViewTransition
    {
        #region Fields

        private Velneto.RetailPlatform.Media.IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
        /// <summary>
        /// Current please-wait overlay, or null; only the MyPleaseWaitDialog setter creates or
        /// disposes it.
        /// </summary>
        private Velneto.PM.CommonForms.PleaseWaitDialog _pleaseWaitBox;
        /// <summary>
        /// Created lazily by StopPleaseWaitDialog and disposed on its first tick, so it is null
        /// whenever no close is pending.
        /// </summary>
        private System.Windows.Forms.Timer _pleaseWaitTimer;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton moreRetouch;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton lessRetouch;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton resetButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel retouchLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel beforeLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel afterLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel britEditValue;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel resetLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton saveButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel saveLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox originalBackground;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox editedBackground;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox navigationBackground;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox yellowReflect;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel previousLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton previousButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox blueReflection1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton startOverButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel startOverLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox blueReflection2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox originalPlatform;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox editedPlatform;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox retouchBackground;
        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer beforeViewer;
        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer afterViewer;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Seconds the last preview render took, compared against 3 by the smoothing buttons; each
        /// successful SetViewerImage overwrites it, e.g. a 3500 ms render stores 3.5.
        /// </summary>
        private float _retouchTime = 4f;


        #endregion
        /// <summary>
        /// Only builds controls and the logger; no controller or image work happens until
        /// KioskViewActivated.
        /// </summary>
        public FormRetouchFace(ViewSettings viewSettings) : base(viewSettings) 
        {
            InitializeComponent();
            this._logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormRetouchFace");
        }
       
        #region Handlers

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code
        private void InitializeComponent()
        {
            this.moreRetouch = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lessRetouch = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.resetButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.retouchLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.resetLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.beforeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.afterLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.britEditValue = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.saveButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.saveLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.beforeViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.afterViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.originalBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.editedBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.navigationBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.yellowReflect = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.previousLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previousButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.blueReflection1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.startOverButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.startOverLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.blueReflection2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.originalPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.editedPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.retouchBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.RotateLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.manualFaceSelect = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // moreRetouch
            // 
            this.moreRetouch.DatabaseKey = "Common.SmallArrowUp";
            this.moreRetouch.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.moreRetouch.Hilighted = false;
            this.moreRetouch.IdentifierForControl = null;
            this.moreRetouch.Location = new System.Drawing.Point(496, 592);
            this.moreRetouch.Name = "moreRetouch";
            this.moreRetouch.Size = new System.Drawing.Size(75, 43);
            this.moreRetouch.StaticContentControl = true;
            this.moreRetouch.TabIndex = 6;
            this.moreRetouch.Text = null;
            this.moreRetouch.TextAlignLocked = false;
            this.moreRetouch.TextColorKey = null;
            this.moreRetouch.TextDatabaseKey = null;
            this.moreRetouch.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.moreRetouch.TextMargin = 0;
            this.moreRetouch.TextOpacity = ((byte)(255));
            this.moreRetouch.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moreRetouch.TextUseParentText = false;
            this.moreRetouch.Trimming = System.Drawing.StringTrimming.Word;
            this.moreRetouch.Click += new System.EventHandler(this.moreRetouch_Click);
            // 
            // lessRetouch
            // 
            this.lessRetouch.DatabaseKey = "Common.SmallArrowDown";
            this.lessRetouch.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lessRetouch.Hilighted = false;
            this.lessRetouch.IdentifierForControl = null;
            this.lessRetouch.Location = new System.Drawing.Point(496, 664);
            this.lessRetouch.Name = "lessRetouch";
            this.lessRetouch.Size = new System.Drawing.Size(75, 43);
            this.lessRetouch.StaticContentControl = true;
            this.lessRetouch.TabIndex = 7;
            this.lessRetouch.Text = null;
            this.lessRetouch.TextAlignLocked = false;
            this.lessRetouch.TextColorKey = null;
            this.lessRetouch.TextDatabaseKey = null;
            this.lessRetouch.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.lessRetouch.TextMargin = 0;
            this.lessRetouch.TextOpacity = ((byte)(255));
            this.lessRetouch.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lessRetouch.TextUseParentText = false;
            this.lessRetouch.Trimming = System.Drawing.StringTrimming.Word;
            this.lessRetouch.Click += new System.EventHandler(this.lessRetouch_Click);
            // 
            // resetButton
            // 
            this.resetButton.DatabaseKey = "Edit.Reset";
            this.resetButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.resetButton.Hilighted = false;
            this.resetButton.IdentifierForControl = null;
            this.resetButton.Location = new System.Drawing.Point(680, 608);
            this.resetButton.Name = "resetButton";
            this.resetButton.Size = new System.Drawing.Size(79, 79);
            this.resetButton.StaticContentControl = true;
            this.resetButton.TabIndex = 10;
            this.resetButton.Text = null;
            this.resetButton.TextAlignLocked = false;
            this.resetButton.TextColorKey = null;
            this.resetButton.TextDatabaseKey = null;
            this.resetButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.resetButton.TextMargin = 0;
            this.resetButton.TextOpacity = ((byte)(255));
            this.resetButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.resetButton.TextUseParentText = false;
            this.resetButton.Trimming = System.Drawing.StringTrimming.Word;
            this.resetButton.Visible = false;
            this.resetButton.Click += new System.EventHandler(this.resetButton_Click);
            // 
            // retouchLabel
            // 
            this.retouchLabel.DatabaseKey = "RetouchFace.Smoothing";
            this.retouchLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.retouchLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButtonLabels;
            this.retouchLabel.ForeColor = System.Drawing.Color.White;
            this.retouchLabel.IdentifierForControl = null;
            this.retouchLabel.Location = new System.Drawing.Point(472, 714);
            this.retouchLabel.Name = "retouchLabel";
            this.retouchLabel.Size = new System.Drawing.Size(126, 38);
            this.retouchLabel.StaticContentControl = true;
            this.retouchLabel.TabIndex = 16;
            this.retouchLabel.Text = "Retouch";
            this.retouchLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.retouchLabel.TextAlignLocked = false;
            this.retouchLabel.TextColorKey = null;
            this.retouchLabel.TextDatabaseKey = "RetouchFace.Smoothing";
            this.retouchLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButtonLabels;
            this.retouchLabel.TextMargin = 0;
            this.retouchLabel.TextOpacity = ((byte)(255));
            this.retouchLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.retouchLabel.TextUseParentText = true;
            this.retouchLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // resetLabel
            // 
            this.resetLabel.DatabaseKey = "Edit.Reset";
            this.resetLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.resetLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButtonLabels;
            this.resetLabel.ForeColor = System.Drawing.Color.White;
            this.resetLabel.IdentifierForControl = null;
            this.resetLabel.Location = new System.Drawing.Point(672, 690);
            this.resetLabel.Name = "resetLabel";
            this.resetLabel.Size = new System.Drawing.Size(96, 48);
            this.resetLabel.StaticContentControl = true;
            this.resetLabel.TabIndex = 18;
            this.resetLabel.Text = "Reset";
            this.resetLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.resetLabel.TextAlignLocked = false;
            this.resetLabel.TextColorKey = null;
            this.resetLabel.TextDatabaseKey = "Edit.Reset";
            this.resetLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButtonLabels;
            this.resetLabel.TextMargin = 0;
            this.resetLabel.TextOpacity = ((byte)(255));
            this.resetLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.resetLabel.TextUseParentText = true;
            this.resetLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.resetLabel.Visible = false;
            // 
            // beforeLabel
            // 
            this.beforeLabel.DatabaseKey = "Edit.OriginalPicture";
            this.beforeLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.beforeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.beforeLabel.ForeColor = System.Drawing.Color.White;
            this.beforeLabel.IdentifierForControl = null;
            this.beforeLabel.Location = new System.Drawing.Point(48, 536);
            this.beforeLabel.Name = "beforeLabel";
            this.beforeLabel.Size = new System.Drawing.Size(360, 24);
            this.beforeLabel.StaticContentControl = true;
            this.beforeLabel.TabIndex = 19;
            this.beforeLabel.Text = "Original Picture";
            this.beforeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.beforeLabel.TextAlignLocked = false;
            this.beforeLabel.TextColorKey = null;
            this.beforeLabel.TextDatabaseKey = "Edit.OriginalPicture";
            this.beforeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.beforeLabel.TextMargin = 0;
            this.beforeLabel.TextOpacity = ((byte)(255));
            this.beforeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.beforeLabel.TextUseParentText = true;
            this.beforeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // afterLabel
            // 
            this.afterLabel.DatabaseKey = "RetouchFace.EditedPicture";
            this.afterLabel.Font = new System.Drawing.Font("Arial", 13F);
            this.afterLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.afterLabel.ForeColor = System.Drawing.Color.White;
            this.afterLabel.IdentifierForControl = null;
            this.afterLabel.Location = new System.Drawing.Point(480, 536);
            this.afterLabel.Name = "afterLabel";
            this.afterLabel.Size = new System.Drawing.Size(368, 24);
            this.afterLabel.StaticContentControl = true;
            this.afterLabel.TabIndex = 20;
            this.afterLabel.Text = "Edited Picture";
            this.afterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.afterLabel.TextAlignLocked = false;
            this.afterLabel.TextColorKey = null;
            this.afterLabel.TextDatabaseKey = "RetouchFace.EditedPicture";
            this.afterLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.afterLabel.TextMargin = 0;
            this.afterLabel.TextOpacity = ((byte)(255));
            this.afterLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.afterLabel.TextUseParentText = true;
            this.afterLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // britEditValue
            // 
            this.britEditValue.DatabaseKey = null;
            this.britEditValue.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.britEditValue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.britEditValue.ForeColor = System.Drawing.Color.White;
            this.britEditValue.IdentifierForControl = null;
            this.britEditValue.Location = new System.Drawing.Point(508, 640);
            this.britEditValue.Name = "britEditValue";
            this.britEditValue.Size = new System.Drawing.Size(51, 24);
            this.britEditValue.StaticContentControl = true;
            this.britEditValue.TabIndex = 21;
            this.britEditValue.Text = "label";
            this.britEditValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.britEditValue.TextAlignLocked = false;
            this.britEditValue.TextColorKey = null;
            this.britEditValue.TextDatabaseKey = null;
            this.britEditValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.britEditValue.TextMargin = 0;
            this.britEditValue.TextOpacity = ((byte)(255));
            this.britEditValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.britEditValue.TextUseParentText = true;
            this.britEditValue.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // saveButton
            // 
            this.saveButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonClickSecondary;
            this.saveButton.DatabaseKey = "Navigate.Action.Done";
            this.saveButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.saveButton.Hilighted = false;
            this.saveButton.IdentifierForControl = null;
            this.saveButton.Location = new System.Drawing.Point(905, 83);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(104, 104);
            this.saveButton.StaticContentControl = true;
            this.saveButton.TabIndex = 24;
            this.saveButton.Text = null;
            this.saveButton.TextAlignLocked = false;
            this.saveButton.TextColorKey = null;
            this.saveButton.TextDatabaseKey = null;
            this.saveButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.saveButton.TextMargin = 0;
            this.saveButton.TextOpacity = ((byte)(255));
            this.saveButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveButton.TextUseParentText = false;
            this.saveButton.Trimming = System.Drawing.StringTrimming.Word;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // saveLabel
            // 
            this.saveLabel.DatabaseKey = "Common.Continue";
            this.saveLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.saveLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonTextSecondary2;
            this.saveLabel.ForeColor = System.Drawing.Color.White;
            this.saveLabel.IdentifierForControl = null;
            this.saveLabel.Location = new System.Drawing.Point(904, 190);
            this.saveLabel.Name = "saveLabel";
            this.saveLabel.Size = new System.Drawing.Size(106, 40);
            this.saveLabel.StaticContentControl = true;
            this.saveLabel.TabIndex = 25;
            this.saveLabel.Text = "Save";
            this.saveLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.saveLabel.TextAlignLocked = false;
            this.saveLabel.TextColorKey = null;
            this.saveLabel.TextDatabaseKey = "Common.Continue";
            this.saveLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonTextSecondary2;
            this.saveLabel.TextMargin = 0;
            this.saveLabel.TextOpacity = ((byte)(255));
            this.saveLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveLabel.TextUseParentText = true;
            this.saveLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // beforeViewer
            // 
            this.beforeViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.beforeViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.beforeViewer.ForeColor = System.Drawing.Color.White;
            this.beforeViewer.Location = new System.Drawing.Point(23, 92);
            this.beforeViewer.Name = "beforeViewer";
            this.beforeViewer.Size = new System.Drawing.Size(412, 412);
            this.beforeViewer.TabIndex = 28;
            // 
            // afterViewer
            // 
            this.afterViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.afterViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.afterViewer.ForeColor = System.Drawing.Color.White;
            this.afterViewer.Location = new System.Drawing.Point(459, 92);
            this.afterViewer.Name = "afterViewer";
            this.afterViewer.Size = new System.Drawing.Size(412, 412);
            this.afterViewer.TabIndex = 29;
            // 
            // originalBackground
            // 
            this.originalBackground.DatabaseKey = "Edit.OriginalBackground";
            this.originalBackground.Location = new System.Drawing.Point(9, 79);
            this.originalBackground.Name = "originalBackground";
            this.originalBackground.Size = new System.Drawing.Size(438, 440);
            this.originalBackground.TabIndex = 30;
            // 
            // editedBackground
            // 
            this.editedBackground.DatabaseKey = "Edit.EditedBackground";
            this.editedBackground.Location = new System.Drawing.Point(447, 79);
            this.editedBackground.Name = "editedBackground";
            this.editedBackground.Size = new System.Drawing.Size(438, 440);
            this.editedBackground.TabIndex = 31;
            // 
            // navigationBackground
            // 
            this.navigationBackground.DatabaseKey = "Edit.NavigationPanel";
            this.navigationBackground.Location = new System.Drawing.Point(887, 79);
            this.navigationBackground.Name = "navigationBackground";
            this.navigationBackground.Size = new System.Drawing.Size(137, 441);
            this.navigationBackground.TabIndex = 32;
            // 
            // yellowReflect
            // 
            this.yellowReflect.DatabaseKey = "Common.LargeYellowReflection";
            this.yellowReflect.Location = new System.Drawing.Point(910, 182);
            this.yellowReflect.Name = "yellowReflect";
            this.yellowReflect.Size = new System.Drawing.Size(94, 29);
            this.yellowReflect.TabIndex = 33;
            // 
            // previousLabel
            // 
            this.previousLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.previousLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButtonLabels;
            this.previousLabel.ForeColor = System.Drawing.Color.White;
            this.previousLabel.IdentifierForControl = null;
            this.previousLabel.Location = new System.Drawing.Point(902, 320);
            this.previousLabel.Name = "previousLabel";
            this.previousLabel.Size = new System.Drawing.Size(112, 40);
            this.previousLabel.StaticContentControl = true;
            this.previousLabel.TabIndex = 35;
            this.previousLabel.Text = "Reset";
            this.previousLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.previousLabel.TextAlignLocked = false;
            this.previousLabel.TextColorKey = null;
            this.previousLabel.TextDatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButtonLabels;
            this.previousLabel.TextMargin = 0;
            this.previousLabel.TextOpacity = ((byte)(255));
            this.previousLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousLabel.TextUseParentText = true;
            this.previousLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousButton
            // 
            this.previousButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonClickSecondary;
            this.previousButton.DatabaseKey = "Navigate.Previous";
            this.previousButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.previousButton.Hilighted = false;
            this.previousButton.IdentifierForControl = null;
            this.previousButton.Location = new System.Drawing.Point(919, 237);
            this.previousButton.Name = "previousButton";
            this.previousButton.Size = new System.Drawing.Size(77, 77);
            this.previousButton.StaticContentControl = true;
            this.previousButton.TabIndex = 34;
            this.previousButton.Text = null;
            this.previousButton.TextAlignLocked = false;
            this.previousButton.TextColorKey = null;
            this.previousButton.TextDatabaseKey = null;
            this.previousButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.previousButton.TextMargin = 0;
            this.previousButton.TextOpacity = ((byte)(255));
            this.previousButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousButton.TextUseParentText = false;
            this.previousButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
            // 
            // blueReflection1
            // 
            this.blueReflection1.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection1.Location = new System.Drawing.Point(924, 307);
            this.blueReflection1.Name = "blueReflection1";
            this.blueReflection1.Size = new System.Drawing.Size(67, 29);
            this.blueReflection1.TabIndex = 36;
            // 
            // startOverButton
            // 
            this.startOverButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.ButtonClickSecondary;
            this.startOverButton.DatabaseKey = "Navigate.StartOver";
            this.startOverButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.startOverButton.Hilighted = false;
            this.startOverButton.IdentifierForControl = null;
            this.startOverButton.Location = new System.Drawing.Point(919, 372);
            this.startOverButton.Name = "startOverButton";
            this.startOverButton.Size = new System.Drawing.Size(77, 77);
            this.startOverButton.StaticContentControl = true;
            this.startOverButton.TabIndex = 37;
            this.startOverButton.Text = null;
            this.startOverButton.TextAlignLocked = false;
            this.startOverButton.TextColorKey = null;
            this.startOverButton.TextDatabaseKey = null;
            this.startOverButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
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
            this.startOverLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButtonLabels;
            this.startOverLabel.ForeColor = System.Drawing.Color.White;
            this.startOverLabel.IdentifierForControl = null;
            this.startOverLabel.Location = new System.Drawing.Point(906, 452);
            this.startOverLabel.Name = "startOverLabel";
            this.startOverLabel.Size = new System.Drawing.Size(104, 48);
            this.startOverLabel.StaticContentControl = true;
            this.startOverLabel.TabIndex = 38;
            this.startOverLabel.Text = "Reset";
            this.startOverLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.startOverLabel.TextAlignLocked = false;
            this.startOverLabel.TextColorKey = null;
            this.startOverLabel.TextDatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButtonLabels;
            this.startOverLabel.TextMargin = 0;
            this.startOverLabel.TextOpacity = ((byte)(255));
            this.startOverLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverLabel.TextUseParentText = true;
            this.startOverLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // blueReflection2
            // 
            this.blueReflection2.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection2.Location = new System.Drawing.Point(924, 442);
            this.blueReflection2.Name = "blueReflection2";
            this.blueReflection2.Size = new System.Drawing.Size(67, 29);
            this.blueReflection2.TabIndex = 39;
            // 
            // originalPlatform
            // 
            this.originalPlatform.DatabaseKey = "Edit.OriginalPlatform";
            this.originalPlatform.Location = new System.Drawing.Point(9, 512);
            this.originalPlatform.Name = "originalPlatform";
            this.originalPlatform.Size = new System.Drawing.Size(438, 79);
            this.originalPlatform.TabIndex = 40;
            // 
            // editedPlatform
            // 
            this.editedPlatform.DatabaseKey = "Edit.EditedPlatform";
            this.editedPlatform.Location = new System.Drawing.Point(447, 512);
            this.editedPlatform.Name = "editedPlatform";
            this.editedPlatform.Size = new System.Drawing.Size(438, 249);
            this.editedPlatform.TabIndex = 41;
            // 
            // retouchBackground
            // 
            this.retouchBackground.DatabaseKey = "FormBatchCustomSelect2.QuantityBackground";
            this.retouchBackground.Location = new System.Drawing.Point(502, 640);
            this.retouchBackground.Name = "retouchBackground";
            this.retouchBackground.Size = new System.Drawing.Size(63, 22);
            this.retouchBackground.TabIndex = 42;
            // 
            // RotateLabel
            // 
            this.RotateLabel.DatabaseKey = "FormRetouchFace.RedoFaceSelection";
            this.RotateLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.RotateLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButtonLabels;
            this.RotateLabel.ForeColor = System.Drawing.Color.Black;
            this.RotateLabel.IdentifierForControl = null;
            this.RotateLabel.Location = new System.Drawing.Point(902, 634);
            this.RotateLabel.Name = "RotateLabel";
            this.RotateLabel.Size = new System.Drawing.Size(112, 48);
            this.RotateLabel.StaticContentControl = true;
            this.RotateLabel.TabIndex = 56;
            this.RotateLabel.Text = "RotateLabel";
            this.RotateLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.RotateLabel.TextAlignLocked = false;
            this.RotateLabel.TextColorKey = null;
            this.RotateLabel.TextDatabaseKey = "FormRetouchFace.RedoFaceSelection";
            this.RotateLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryButtonLabels;
            this.RotateLabel.TextMargin = 0;
            this.RotateLabel.TextOpacity = ((byte)(255));
            this.RotateLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.RotateLabel.TextUseParentText = true;
            this.RotateLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // manualFaceSelect
            // 
            this.manualFaceSelect.DatabaseKey = "FormSelectFaces.ManualFaceSelect";
            this.manualFaceSelect.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.manualFaceSelect.Hilighted = false;
            this.manualFaceSelect.IdentifierForControl = null;
            this.manualFaceSelect.Location = new System.Drawing.Point(918, 554);
            this.manualFaceSelect.Name = "manualFaceSelect";
            this.manualFaceSelect.Size = new System.Drawing.Size(80, 80);
            this.manualFaceSelect.StaticContentControl = true;
            this.manualFaceSelect.TabIndex = 55;
            this.manualFaceSelect.Text = null;
            this.manualFaceSelect.TextAlignLocked = false;
            this.manualFaceSelect.TextColorKey = null;
            this.manualFaceSelect.TextDatabaseKey = null;
            this.manualFaceSelect.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.manualFaceSelect.TextMargin = 0;
            this.manualFaceSelect.TextOpacity = ((byte)(255));
            this.manualFaceSelect.TextTrimming = System.Drawing.StringTrimming.Word;
            this.manualFaceSelect.TextUseParentText = false;
            this.manualFaceSelect.Trimming = System.Drawing.StringTrimming.Word;
            this.manualFaceSelect.Click += new System.EventHandler(this.manualFaceSelect_Click);
            // 
            // FormRetouchFace
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.RotateLabel);
            this.Controls.Add(this.manualFaceSelect);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.resetLabel);
            this.Controls.Add(this.resetButton);
            this.Controls.Add(this.moreRetouch);
            this.Controls.Add(this.lessRetouch);
            this.Controls.Add(this.retouchLabel);
            this.Controls.Add(this.britEditValue);
            this.Controls.Add(this.retouchBackground);
            this.Controls.Add(this.afterLabel);
            this.Controls.Add(this.editedPlatform);
            this.Controls.Add(this.beforeLabel);
            this.Controls.Add(this.originalPlatform);
            this.Controls.Add(this.startOverButton);
            this.Controls.Add(this.startOverLabel);
            this.Controls.Add(this.blueReflection2);
            this.Controls.Add(this.previousButton);
            this.Controls.Add(this.previousLabel);
            this.Controls.Add(this.blueReflection1);
            this.Controls.Add(this.saveLabel);
            this.Controls.Add(this.yellowReflect);
            this.Controls.Add(this.navigationBackground);
            this.Controls.Add(this.afterViewer);
            this.Controls.Add(this.editedBackground);
            this.Controls.Add(this.beforeViewer);
            this.Controls.Add(this.originalBackground);
            this.MessageTextKey = "FormRetouchFace.Message";
            this.Name = "FormRetouchFace";
            this.Controls.SetChildIndex(this.originalBackground, 0);
            this.Controls.SetChildIndex(this.beforeViewer, 0);
            this.Controls.SetChildIndex(this.editedBackground, 0);
            this.Controls.SetChildIndex(this.afterViewer, 0);
            this.Controls.SetChildIndex(this.navigationBackground, 0);
            this.Controls.SetChildIndex(this.yellowReflect, 0);
            this.Controls.SetChildIndex(this.saveLabel, 0);
            this.Controls.SetChildIndex(this.blueReflection1, 0);
            this.Controls.SetChildIndex(this.previousLabel, 0);
            this.Controls.SetChildIndex(this.previousButton, 0);
            this.Controls.SetChildIndex(this.blueReflection2, 0);
            this.Controls.SetChildIndex(this.startOverLabel, 0);
            this.Controls.SetChildIndex(this.startOverButton, 0);
            this.Controls.SetChildIndex(this.originalPlatform, 0);
            this.Controls.SetChildIndex(this.beforeLabel, 0);
            this.Controls.SetChildIndex(this.editedPlatform, 0);
            this.Controls.SetChildIndex(this.afterLabel, 0);
            this.Controls.SetChildIndex(this.retouchBackground, 0);
            this.Controls.SetChildIndex(this.britEditValue, 0);
            this.Controls.SetChildIndex(this.retouchLabel, 0);
            this.Controls.SetChildIndex(this.lessRetouch, 0);
            this.Controls.SetChildIndex(this.moreRetouch, 0);
            this.Controls.SetChildIndex(this.resetButton, 0);
            this.Controls.SetChildIndex(this.resetLabel, 0);
            this.Controls.SetChildIndex(this.saveButton, 0);
            this.Controls.SetChildIndex(this.manualFaceSelect, 0);
            this.Controls.SetChildIndex(this.RotateLabel, 0);
            this.ResumeLayout(false);

        }
        #endregion        

        #endregion

        #region Private/Protected helpers
      
        /// <summary>
        /// Returns the base controller cast to IController, which is null if it does not implement
        /// the interface. Only when there is no controller and DebugMode is set does it fall back
        /// to one DummyController, created on first use and reused afterwards.
        /// </summary>
        private IController MyController
        {
            get
            {
                if (base.Controller == null && base.DebugMode)
                {
                    if (this._dummy == null)
                    {
                        this._dummy = new DummyController(null);
                    }
                    return _dummy;
                }
                return base.Controller as IController;
            }
        }

        #region IKioskActionSettings Members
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
        /// <summary>
        /// Ends the edit session with commit set to true before the base implementation runs; the
        /// save button also routes here.
        /// </summary>
        public override void HandleAction()
        {
            MyController.EndEditing(true);
            base.HandleAction();
        }
        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// The before viewer is rendered before BeginEditing and InitializeRetouching, while the
        /// after viewer is rendered only after them and after SetupButtons. _entrySmoothing
        /// captures the starting level so VerifyPrevious can tell whether anything changed. The
        /// overlay shown at the start is closed through the delayed timer, not at once.
        /// </summary>
        public void KioskViewActivated()
        {
            _changesMade = false;
            _rendering = false;
            MyPleaseWaitDialog = "Dialog.Retouching";

            SetViewerImage(beforeViewer);

            MyController.BeginEditing();
            MyController.InitializeRetouching();
            _entrySmoothing = MyController.Smoothing;
            
            // show buttons and handles.
            SetupButtons();


            SetViewerImage(afterViewer);

            StopPleaseWaitDialog();
            PlayAudio();
        }
        #endregion


        private void saveButton_Click(object sender, EventArgs e)
        {
            HandleAction();
        }

        /// <summary>
        /// Ignored while a render is in progress. The overlay is shown only if the previous render
        /// took over 3 seconds. Example: at level 8 with MaxSmoothing 9, the new level 9 disables
        /// this button, is written to the controller and shown in britEditValue, and the after
        /// preview is re-rendered.
        /// </summary>
        private void moreRetouch_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }
            bool showDialogOverlay = false;
            if (_retouchTime > 3f)
            {
                showDialogOverlay = true;
            }

            if (showDialogOverlay)
            {
                MyPleaseWaitDialog = "Dialog.Retouching";
            }

            Cursor currentCursor = System.Windows.Forms.Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            _changesMade = true;

            // make sure the less button is enabled
            if (!lessRetouch.Enabled)
            {
                lessRetouch.Enabled = true;
            }

            int smoothness = MyController.Smoothing;
            smoothness++;
            // The button is disabled on reaching the top before the level is applied, so a later
            // click cannot exceed the maximum.
            if (smoothness == MyController.MaxSmoothing)
            {
                moreRetouch.Enabled = false;
            }

            // Guard so a level above MaxSmoothing is never written to the controller.
            if (smoothness <= MyController.MaxSmoothing)
            {
                MyController.Smoothing = smoothness;
                this.britEditValue.Text = smoothness.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                SetViewerImage(this.afterViewer);
            }

            Cursor.Current = currentCursor;

            if (showDialogOverlay)
            {
                StopPleaseWaitDialog();
            }
        }

        /// <summary>
        /// Mirrors moreRetouch_Click going down. Example: at level 1 with MinSmoothing 0, the new
        /// level 0 disables this button and is still applied, because the check below is inclusive.
        /// </summary>
        private void lessRetouch_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }

            bool showDialogOverlay = false;
            if (_retouchTime > 3f)
            {
                showDialogOverlay = true;
            }

            if (showDialogOverlay)
            {
                MyPleaseWaitDialog = "Dialog.PleaseWait";
            }
            
            Cursor currentCursor = System.Windows.Forms.Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            

            _changesMade = true;

            // make sure the more button is enabled
            if (!moreRetouch.Enabled)
            {
                moreRetouch.Enabled = true;
            }

            int smoothness = MyController.Smoothing;
            smoothness--;
            if (smoothness == MyController.MinSmoothing)
            {
                lessRetouch.Enabled = false;
            }

            // Guard so a level below MinSmoothing is never written to the controller.
            if (smoothness >= MyController.MinSmoothing)
            {
                MyController.Smoothing = smoothness;
                britEditValue.Text = smoothness.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);                
                SetViewerImage(afterViewer);
            }

            Cursor.Current = currentCursor;

            if (showDialogOverlay)
            {
                StopPleaseWaitDialog();
            }
        }

        /// <summary>
        /// ShowDialog blocks, so the controller is notified only after the user closes the notice,
        /// and the box is disposed before that call.
        /// </summary>
        private void manualFaceSelect_Click(object sender, EventArgs e)
        {
            KioskMessageBox MsgBox = new KioskMessageBox();

            MsgBox.TextColor = Color.White;
            MsgBox.LabelDatabaseKeys = "Common.OK";
            MsgBox.ButtonDatabaseKeys = "Dialog.Button.OK";
            MsgBox.MessageDatabaseKey = "ADJUST_FACE_DIALOG";
            MsgBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
            MsgBox.ShowDialog();
            MsgBox.Dispose();
            MsgBox = null;

            MyController.ManualFaceSelectButtonClicked();
        }

        /// <summary>
        /// Ignored during a render. After the controller resets, SetupButtons re-reads its level so
        /// the label and both arrows match it before the preview is redrawn. No overlay is shown
        /// here.
        /// </summary>
        private void resetButton_Click(object sender, EventArgs e)
        {
            if (_rendering)
            {
                return;
            }

            Cursor currentCursor = System.Windows.Forms.Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            _changesMade = false;
            MyController.Reset();
            SetupButtons();
            SetViewerImage(afterViewer);

            Cursor.Current = currentCursor;
        }

        /// <summary>
        /// Write-only. Null hides and disposes the current overlay. Any other value is a text key:
        /// the old overlay is disposed and a new one is shown with that text, and Update is called
        /// so it can paint before the caller continues with synchronous render work.
        /// </summary>
        private string MyPleaseWaitDialog
        {
            set
            {
                if (value == null)
                {
                    if (_pleaseWaitBox != null)
                    {
                        _pleaseWaitBox.Visible = false;
                        _pleaseWaitBox.Dispose();
                        _pleaseWaitBox = null;
                    }
                    
                }
                else
                {

                    if (_pleaseWaitBox != null)
                    {
                        _pleaseWaitBox.Visible = false;
                        _pleaseWaitBox.Dispose();
                    }
                    _pleaseWaitBox = new Velneto.PM.CommonForms.PleaseWaitDialog();
                    _pleaseWaitBox.SetLabelText(value);
                    _pleaseWaitBox.SetLabelFontCategory(TextCategory.ScreenTitleText);
                    _pleaseWaitBox.Visible = true;

                    _pleaseWaitBox.Update();                    
                }
            }
        }

        /// <summary>
        /// Does not close the overlay directly; it (re)starts a 600 ms countdown. A second call
        /// before the tick restarts the countdown, so the overlay closes 600 ms after the last
        /// call.
        /// </summary>
        private void StopPleaseWaitDialog()
        {
            if (_pleaseWaitTimer == null)
            {
                _pleaseWaitTimer = new System.Windows.Forms.Timer();
                _pleaseWaitTimer.Tick += new EventHandler(StopThePleaseWaitDialog);
            }

            _pleaseWaitTimer.Stop();
            _pleaseWaitTimer.Interval = 600;
            _pleaseWaitTimer.Start();
        }

        /// <summary>
        /// Stops, unhooks and disposes the timer so it fires only once, then clears the overlay;
        /// the next StopPleaseWaitDialog creates a fresh timer.
        /// </summary>
        private void StopThePleaseWaitDialog(object sender, System.EventArgs e)
        {
            if (_pleaseWaitTimer != null)
            {
                _pleaseWaitTimer.Stop();
                _pleaseWaitTimer.Tick -= new EventHandler(StopThePleaseWaitDialog);                
                _pleaseWaitTimer.Dispose();
                _pleaseWaitTimer = null;
            }

            MyPleaseWaitDialog = null;
        }

        /// <summary>
        /// Returns at once if a render is already running. Requests a square preview sized to the
        /// viewer's larger side (412 by 412 gives 412) and times it in wall-clock ticks.
        /// </summary>
        private void SetViewerImage(Velneto.RetailPlatform.Gui.WinForm.ImaViewer viewer)
        {
            if (_rendering)
            {
                return;
            }

            try
            {
                long start = DateTime.Now.Ticks;
                _rendering = true;

                int maxDimension = (viewer.Width > viewer.Height) ? viewer.Width : viewer.Height;

                Image img = MyController.GetPreviewImage(maxDimension);
                viewer.PreRenderedImageSource = img;
                if (img != null)
                {
                    img.Dispose();
                    img = null;
                }

                long stop = DateTime.Now.Ticks;
                // Ticks become milliseconds and then seconds, e.g. 35,000,000 ticks give 3500 ms
                // and then 3.5 s. This line is not reached when the render throws, so _retouchTime
                // keeps its older value.
                long ticks = (stop - start) / TimeSpan.TicksPerMillisecond;
                _retouchTime = ticks / 1000f;

                this._logger.LogInfo("Retouching Time in milliseconds: " + ticks.ToString());
            }
            catch (Exception e)
            {
                this._logger.LogErr("Exception occurred in FormRetouchFace.SetViewerImage() : {0}.", e.Message);
            }

            // Placed after the try block, so a failed render still clears the flag and later
            // clicks are not blocked.
            _rendering = false;
        }

        /// <summary>
        /// Re-derives the label and both arrow states from the controller's current level, e.g. at
        /// MinSmoothing only the up arrow is enabled.
        /// </summary>
        private void SetupButtons()
        {
            britEditValue.Text = MyController.Smoothing.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);

            if (MyController.Smoothing == MyController.MinSmoothing)
            {
                lessRetouch.Enabled = false;
            }
            else
            {
                lessRetouch.Enabled = true;
            }

            if (MyController.Smoothing == MyController.MaxSmoothing)
            {
                moreRetouch.Enabled = false;
            }
            else
            {
                moreRetouch.Enabled = true;
            }

        }

        /// <summary>
        /// Modal with two buttons, owned by this form; returns true only when button index 0, the
        /// OK button, was pressed.
        /// </summary>
        protected bool ShowDiscardChangesWarning()
        {
            KioskMessageBox dialog = new KioskMessageBox();

            dialog.ButtonDatabaseKeys = "Dialog.Button.OK,Common.SmallRedCancel";
            dialog.LabelDatabaseKeys = "FormBatchSelectTN.BackupYes,FormBatchSelectTN.BackupNo";
            dialog.AutoDismissButtonIndex = 0;
            dialog.AutoDismissSeconds = 0;
            dialog.MessageDatabaseKey = "FormBatchSelectTN.LoseChangesWarning";
            dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            dialog.Owner = this;
            dialog.ShowDialog();
            return (dialog.ButtonPressed == 0);
        }

        private void previousButton_Click(object sender, EventArgs e)
        {
            HandlePrevious();
        }

        private void startOverButton_Click(object sender, System.EventArgs e)
        {
            HandleStartOver();
        }

        /// <summary>
        /// Reports false to the base form, while this screen's own previous and start-over buttons
        /// still call HandlePrevious and HandleStartOver.
        /// </summary>
        public override bool PreviousVisible
        {
            get { return false; }
        }

        public override bool StartOverVisible
        {
            get { return false; }
        }

        /// <summary>
        /// Passes without a prompt when the level equals the one recorded on activation, e.g.
        /// raising from 3 to 4 and lowering back to 3. Because of short-circuit evaluation, the
        /// discard warning appears only when the levels differ.
        /// </summary>
        protected override bool VerifyPrevious()
        {
            return (MyController.Smoothing == _entrySmoothing || ShowDiscardChangesWarning());
        }

        #endregion

        /// <summary>
        /// What the form needs from its controller: an edit session (BeginEditing, EndEditing,
        /// Reset), previews rendered to a given maximum side, and an integer smoothing level with
        /// its bounds.
        /// </summary>
        public interface IController
        {
            void ManualFaceSelectButtonClicked();

            void EnteringForm();
            void BeginEditing();
            void EndEditing(bool commit);
            void Reset();            
            
            void InitializeRetouching();
            Image GetPreviewImage(int maxDimension);

            int MaxSmoothing { get;}
            int MinSmoothing { get;}
            int Smoothing { get;set;}            
        }

        #region Classes
        /// <summary>
        /// No-op controller returned by MyController in debug mode when no real controller is set.
        /// Smoothing always reads 0 and ignores writes, so the displayed level never moves from 0
        /// within the 0 to 9 range.
        /// </summary>
        public class DummyController : KioskFormController, IController
        {
            public DummyController(Navigator navigator) : base(navigator)
            {
            }
            #region IController Members

            public void ManualFaceSelectButtonClicked()
            {
               
            }

            public void EnteringForm()
            {
            }

            public void BeginEditing()
            {
            }

            public void EndEditing(bool commit)
            {
            }

            public void Reset()
            {
            }

            public void InitializeRetouching()
            {
            }

            public Image GetPreviewImage(int maxDimension)
            {
                // A blank square bitmap with maxDimension on each side.
                return new Bitmap(maxDimension, maxDimension);
            }

            public int MaxSmoothing
            {
                get { return 9; }
            }

            public int MinSmoothing
            {
                get { return 0; }
            }

            public int Smoothing
            {
                get
                {
                    return 0;
                }
                set
                {
                }
            }
            #endregion
        }
        #endregion
        #region Fields

        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
        private DummyController _dummy;

        #endregion
        /// <summary>
        /// True only while SetViewerImage is rendering; the click handlers and SetViewerImage
        /// return early while it is set.
        /// </summary>
        private bool _rendering;        
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel RotateLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton manualFaceSelect;
        /// <summary>
        /// Smoothing level read right after InitializeRetouching in KioskViewActivated, for
        /// comparison in VerifyPrevious.
        /// </summary>
        private int _entrySmoothing;
    }
}
