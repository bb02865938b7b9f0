/*
 * Shows a full-screen alert with up to two scrolling lists, each under a heading label, and up to
 * three action buttons below them. KioskViewActivated first calls UpdateGraphics, which reads
 * attributes from the view settings' navigator to set the message, version-label, button and
 * scroll-box image keys. It then asks the controller for the entry lists and headings and fills
 * the boxes through AddAlertMsg. Each button click runs the same chain against the controller: an
 * optional setup-password prompt, an optional No/Yes confirmation, the controller's work call,
 * then either a reboot or HandleAction. The controller is reached through MyController, which
 * receives the view settings in InitializeKioskFormView.
 */
namespace Velneto.PM.Views.MainScreen
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using Velneto.PM.AppObjects;
    using Velneto.PM.GUIComponents;
    using Velneto.PM.SaveLoadSettings;
    using Velneto.PM.Views.Keyboards;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Gui.WPF;
    using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.Media;
    using Microsoft.ApplicationBlocks.UIProcess;
    using EPXCONFIGLib;
    using MainScreen;
    public class FormManifestAlertXL : KioskFormBaseXL, IKioskViewTransition, IKioskVersionLabelSettings
        {
        #region Private Fields
        /// <summary>
        /// A list with more entries than this switches its box to slide scrolling; at 7 or fewer
        /// the designer's buttons-only scrolling is left alone.
        /// </summary>
        private const int MAX_ENTRIES_BEFORE_USING_SLIDE_SCROLL = 7;
        /// <summary>
        /// Pixel height of each per-line label that AddAlertMsg creates; the label width follows
        /// the scroll box.
        /// </summary>
        private const int SOFTWARE_ALERT_MESSAGE_LINE_HEIGHT = 30;

        private ViewSettings            _viewSettings;
        private LoggingHelper           _logger;
        /// <summary>
        /// Set by UpdateGraphics from the UseInternalVersionLabel attribute; it drives
        /// VersionLabel's visibility and, inverted, VersionLabelVisible.
        /// </summary>
        private bool                    _useInternalVersionLabel;
        private TransparentLabel        VersionLabel;
        private System.ComponentModel.IContainer components;
        private TransparentLabel        alternateMessageLabel;
        /// <summary>
        /// Built in the settings constructor; index i matches the i-th comma-separated key in the
        /// ButtonDatabaseKey attribute, so the order must stay Button1, Button2, Button3.
        /// </summary>
        private ImageButtonWithLabel[]  _buttons;
        private SmoothScrollBox         smoothScrollBoxTop;
        private TransparentLabel        transparentLabelTopScrollBox;
        private SmoothScrollBox         smoothScrollBoxBottom;
        private TransparentLabel        transparentLabelBottomScrollBox;
        private ImageButtonWithLabel    Button1;
        private ImageButtonWithLabel    Button2;
        private TransparentLabel        OSVersionLabel;
        private ImageButtonWithLabel    Button3;
        /// <summary>
        /// Used by ShowAreYouSureDialog to resolve the caller's dialog key into display text.
        /// </summary>
        private IMediaSupport           _mm = MediaSupport.Instance;
        #endregion Private Fields
        #region Constructors
        /// <summary>
        /// Builds the controls only; _viewSettings and _buttons stay null with this constructor,
        /// and UpdateGraphics reads both.
        /// </summary>
        public FormManifestAlertXL()
            {
            InitializeComponent();

            _logger = new LoggingHelper("FormManifestSWAlert");
            }
        public FormManifestAlertXL(ViewSettings settings)
            :base(settings)
            {
            _logger = new LoggingHelper("FormManifestSWAlert");

            // Must run before _buttons is built, because Button1 to Button3 are null until
            // InitializeComponent creates them.
            InitializeComponent();
            _viewSettings = settings;
            // NOTE: these need to be in the same order that they are in in the aplexation
            _buttons = new ImageButtonWithLabel[] { Button1, Button2, Button3 };
            }
        #endregion Constructors
        #region Implementation - Overrides
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
            {
            // The container is disposed only on an explicit Dispose call (disposing true);
            // base.Dispose runs in both cases.
            if (disposing && (components != null))
                {
                components.Dispose();
                }
            base.Dispose(disposing);
            }
        /// <summary>
        /// Designer layout for a 1920x1080 client area: two heading-and-scroll-box pairs stacked at
        /// x=338, three 200x164 buttons along y=872, and hidden version and OS labels in the
        /// bottom-right corner. Each SetChildIndex(x, 0) moves x to the top of the z-order, so the
        /// last one, OSVersionLabel, ends up frontmost. Image keys and button keys set here are
        /// overwritten by UpdateGraphics on activation.
        /// </summary>
        private void InitializeComponent()
            {
            this.alternateMessageLabel = new TransparentLabel();
            this.smoothScrollBoxTop = new SmoothScrollBox();
            this.transparentLabelTopScrollBox = new TransparentLabel();
            this.smoothScrollBoxBottom = new SmoothScrollBox();
            this.transparentLabelBottomScrollBox = new TransparentLabel();
            this.VersionLabel = new TransparentLabel();
            this.Button1 = new ImageButtonWithLabel();
            this.Button2 = new ImageButtonWithLabel();
            this.Button3 = new ImageButtonWithLabel();
            this.OSVersionLabel = new TransparentLabel();
            this.SuspendLayout();
            // 
            // alternateMessageLabel
            // 
            this.alternateMessageLabel.DatabaseKey = null;
            this.alternateMessageLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.alternateMessageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ManifestSubTitle;
            this.alternateMessageLabel.ForeColor = System.Drawing.Color.White;
            this.alternateMessageLabel.IdentifierForControl = null;
            this.alternateMessageLabel.Location = new System.Drawing.Point(136, 5);
            this.alternateMessageLabel.Name = "alternateMessageLabel";
            this.alternateMessageLabel.Size = new System.Drawing.Size(880, 59);
            this.alternateMessageLabel.StaticContentControl = true;
            this.alternateMessageLabel.TabIndex = 37;
            this.alternateMessageLabel.Text = "MessagE";
            this.alternateMessageLabel.TextAlignLocked = false;
            this.alternateMessageLabel.TextColorKey = "KioskFormBase.Instructions";
            this.alternateMessageLabel.TextDatabaseKey = null;
            this.alternateMessageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ManifestSubTitle;
            this.alternateMessageLabel.TextMargin = 0;
            this.alternateMessageLabel.TextOpacity = ((byte)(255));
            this.alternateMessageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.alternateMessageLabel.TextUseParentText = true;
            this.alternateMessageLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // smoothScrollBoxTop
            // 
            this.smoothScrollBoxTop.AllowDeselection = true;
            this.smoothScrollBoxTop.AllowScrollWrap = false;
            this.smoothScrollBoxTop.AllowSlideScrolling = false;
            this.smoothScrollBoxTop.BackColor = System.Drawing.Color.Black;
            this.smoothScrollBoxTop.BackgroundImageKey = "FormSetupRoutingTier.InfoArea";
            this.smoothScrollBoxTop.BorderAroundScrollList = 1;
            this.smoothScrollBoxTop.BorderBetweenControls = 5;
            this.smoothScrollBoxTop.BorderBetweenRows = 5;
            this.smoothScrollBoxTop.BorderSize = 1;
            this.smoothScrollBoxTop.DownButtonImageKey = "Common.ScrollArrowDown";
            this.smoothScrollBoxTop.EnhanceSlideScrollingControl = 0;
            this.smoothScrollBoxTop.HideControlsIfNoScrolling = false;
            this.smoothScrollBoxTop.HideScrollBar = false;
            this.smoothScrollBoxTop.HorizontalBuffer = 5;
            this.smoothScrollBoxTop.ImageKeyBackground = "FormSetupRoutingTier.InfoArea";
            this.smoothScrollBoxTop.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.smoothScrollBoxTop.ImageKeyDownButton = "Common.ScrollArrowDown";
            this.smoothScrollBoxTop.ImageKeyScrollBar = "FormManifestAlert.ScrollBarVert";
            this.smoothScrollBoxTop.ImageKeyScrollKnob = "FormManifestAlertTrackBar.VerticalKnob";
            this.smoothScrollBoxTop.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScrollBoxTop.ImageKeyUpButton = "Common.ScrollArrowUp";
            this.smoothScrollBoxTop.LeftMargin = 0;
            this.smoothScrollBoxTop.Location = new System.Drawing.Point(338, 204);
            this.smoothScrollBoxTop.Name = "smoothScrollBoxTop";
            this.smoothScrollBoxTop.NumberOfSelectedRow = -1;
            this.smoothScrollBoxTop.PauseLayoutRedrawing = false;
            this.smoothScrollBoxTop.PauseUpdating = false;
            this.smoothScrollBoxTop.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.ScrollButtonsOnly;
            this.smoothScrollBoxTop.ScrollBarImageKey = "FormManifestAlert.ScrollBarVert";
            this.smoothScrollBoxTop.ScrollingAmount = 1;
            this.smoothScrollBoxTop.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.ScrollButtonsOnly;
            this.smoothScrollBoxTop.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.smoothScrollBoxTop.ScrollingSpeed = 0;
            this.smoothScrollBoxTop.ScrollingSteps = 5;
            this.smoothScrollBoxTop.ScrollKnobImageKey = "FormManifestAlertTrackBar.VerticalKnob";
            this.smoothScrollBoxTop.SelectedRow = -1;
            this.smoothScrollBoxTop.SelectionAlwaysVisible = false;
            this.smoothScrollBoxTop.ShowSelectedRow = false;
            this.smoothScrollBoxTop.Size = new System.Drawing.Size(773, 252);
            this.smoothScrollBoxTop.TabIndex = 33;
            this.smoothScrollBoxTop.TopMargin = 0;
            this.smoothScrollBoxTop.TopRowAlwaysSelected = false;
            this.smoothScrollBoxTop.UpButtonImageKey = "Common.ScrollArrowUp";
            this.smoothScrollBoxTop.UseDeselection = true;
            this.smoothScrollBoxTop.UseDividers = false;
            this.smoothScrollBoxTop.UseScrollWrap = false;
            this.smoothScrollBoxTop.UseSelectedRow = false;
            this.smoothScrollBoxTop.UseSelectionAlwaysVisible = false;
            this.smoothScrollBoxTop.UseSlideScrolling = false;
            this.smoothScrollBoxTop.UseSnapToGrid = true;
            this.smoothScrollBoxTop.UseTopRowAlwaysSelected = false;
            this.smoothScrollBoxTop.UseVerticalDivider = false;
            this.smoothScrollBoxTop.VerticalBuffer = 5;
            this.smoothScrollBoxTop.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            // 
            // transparentLabelTopScrollBox
            // 
            this.transparentLabelTopScrollBox.DatabaseKey = "";
            this.transparentLabelTopScrollBox.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabelTopScrollBox.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ManifestActionTitle;
            this.transparentLabelTopScrollBox.ForeColor = System.Drawing.Color.Black;
            this.transparentLabelTopScrollBox.IdentifierForControl = null;
            this.transparentLabelTopScrollBox.Location = new System.Drawing.Point(338, 100);
            this.transparentLabelTopScrollBox.Name = "transparentLabelTopScrollBox";
            this.transparentLabelTopScrollBox.Size = new System.Drawing.Size(773, 95);
            this.transparentLabelTopScrollBox.StaticContentControl = true;
            this.transparentLabelTopScrollBox.TabIndex = 34;
            this.transparentLabelTopScrollBox.Text = "labelTop";
            this.transparentLabelTopScrollBox.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.transparentLabelTopScrollBox.TextAlignLocked = false;
            this.transparentLabelTopScrollBox.TextColorKey = "Dialog.ButtonText";
            this.transparentLabelTopScrollBox.TextDatabaseKey = "";
            this.transparentLabelTopScrollBox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ManifestActionTitle;
            this.transparentLabelTopScrollBox.TextMargin = 0;
            this.transparentLabelTopScrollBox.TextOpacity = ((byte)(255));
            this.transparentLabelTopScrollBox.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelTopScrollBox.TextUseParentText = true;
            this.transparentLabelTopScrollBox.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // smoothScrollBoxBottom
            // 
            this.smoothScrollBoxBottom.AllowDeselection = true;
            this.smoothScrollBoxBottom.AllowScrollWrap = false;
            this.smoothScrollBoxBottom.AllowSlideScrolling = false;
            this.smoothScrollBoxBottom.BackColor = System.Drawing.Color.Black;
            this.smoothScrollBoxBottom.BackgroundImageKey = "FormSetupRoutingTier.InfoArea";
            this.smoothScrollBoxBottom.BorderAroundScrollList = 1;
            this.smoothScrollBoxBottom.BorderBetweenControls = 10;
            this.smoothScrollBoxBottom.BorderBetweenRows = 10;
            this.smoothScrollBoxBottom.BorderSize = 1;
            this.smoothScrollBoxBottom.DownButtonImageKey = "Common.ScrollArrowDown";
            this.smoothScrollBoxBottom.EnhanceSlideScrollingControl = 0;
            this.smoothScrollBoxBottom.HideControlsIfNoScrolling = false;
            this.smoothScrollBoxBottom.HideScrollBar = false;
            this.smoothScrollBoxBottom.HorizontalBuffer = 10;
            this.smoothScrollBoxBottom.ImageKeyBackground = "FormSetupRoutingTier.InfoArea";
            this.smoothScrollBoxBottom.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.smoothScrollBoxBottom.ImageKeyDownButton = "Common.ScrollArrowDown";
            this.smoothScrollBoxBottom.ImageKeyScrollBar = "FormManifestAlert.ScrollBarVert";
            this.smoothScrollBoxBottom.ImageKeyScrollKnob = "FormManifestAlertTrackBar.VerticalKnob";
            this.smoothScrollBoxBottom.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScrollBoxBottom.ImageKeyUpButton = "Common.ScrollArrowUp";
            this.smoothScrollBoxBottom.LeftMargin = 0;
            this.smoothScrollBoxBottom.Location = new System.Drawing.Point(338, 579);
            this.smoothScrollBoxBottom.Name = "smoothScrollBoxBottom";
            this.smoothScrollBoxBottom.NumberOfSelectedRow = -1;
            this.smoothScrollBoxBottom.PauseLayoutRedrawing = false;
            this.smoothScrollBoxBottom.PauseUpdating = false;
            this.smoothScrollBoxBottom.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.ScrollButtonsOnly;
            this.smoothScrollBoxBottom.ScrollBarImageKey = "FormManifestAlert.ScrollBarVert";
            this.smoothScrollBoxBottom.ScrollingAmount = 1;
            this.smoothScrollBoxBottom.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.ScrollButtonsOnly;
            this.smoothScrollBoxBottom.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.smoothScrollBoxBottom.ScrollingSpeed = 0;
            this.smoothScrollBoxBottom.ScrollingSteps = 5;
            this.smoothScrollBoxBottom.ScrollKnobImageKey = "FormManifestAlertTrackBar.VerticalKnob";
            this.smoothScrollBoxBottom.SelectedRow = -1;
            this.smoothScrollBoxBottom.SelectionAlwaysVisible = false;
            this.smoothScrollBoxBottom.ShowSelectedRow = false;
            this.smoothScrollBoxBottom.Size = new System.Drawing.Size(773, 252);
            this.smoothScrollBoxBottom.TabIndex = 35;
            this.smoothScrollBoxBottom.TopMargin = 0;
            this.smoothScrollBoxBottom.TopRowAlwaysSelected = false;
            this.smoothScrollBoxBottom.UpButtonImageKey = "Common.ScrollArrowUp";
            this.smoothScrollBoxBottom.UseDeselection = true;
            this.smoothScrollBoxBottom.UseDividers = false;
            this.smoothScrollBoxBottom.UseScrollWrap = false;
            this.smoothScrollBoxBottom.UseSelectedRow = false;
            this.smoothScrollBoxBottom.UseSelectionAlwaysVisible = false;
            this.smoothScrollBoxBottom.UseSlideScrolling = false;
            this.smoothScrollBoxBottom.UseSnapToGrid = true;
            this.smoothScrollBoxBottom.UseTopRowAlwaysSelected = false;
            this.smoothScrollBoxBottom.UseVerticalDivider = false;
            this.smoothScrollBoxBottom.VerticalBuffer = 10;
            this.smoothScrollBoxBottom.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            // 
            // transparentLabelBottomScrollBox
            // 
            this.transparentLabelBottomScrollBox.DatabaseKey = "";
            this.transparentLabelBottomScrollBox.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabelBottomScrollBox.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ManifestActionTitle;
            this.transparentLabelBottomScrollBox.ForeColor = System.Drawing.Color.Black;
            this.transparentLabelBottomScrollBox.IdentifierForControl = null;
            this.transparentLabelBottomScrollBox.Location = new System.Drawing.Point(338, 478);
            this.transparentLabelBottomScrollBox.Name = "transparentLabelBottomScrollBox";
            this.transparentLabelBottomScrollBox.Size = new System.Drawing.Size(773, 95);
            this.transparentLabelBottomScrollBox.StaticContentControl = true;
            this.transparentLabelBottomScrollBox.TabIndex = 36;
            this.transparentLabelBottomScrollBox.Text = "labelbottom";
            this.transparentLabelBottomScrollBox.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.transparentLabelBottomScrollBox.TextAlignLocked = false;
            this.transparentLabelBottomScrollBox.TextColorKey = "Dialog.ButtonText";
            this.transparentLabelBottomScrollBox.TextDatabaseKey = "";
            this.transparentLabelBottomScrollBox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ManifestActionTitle;
            this.transparentLabelBottomScrollBox.TextMargin = 0;
            this.transparentLabelBottomScrollBox.TextOpacity = ((byte)(255));
            this.transparentLabelBottomScrollBox.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelBottomScrollBox.TextUseParentText = true;
            this.transparentLabelBottomScrollBox.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // VersionLabel
            // 
            this.VersionLabel.DatabaseKey = null;
            this.VersionLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VersionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ManifestStatement;
            this.VersionLabel.ForeColor = System.Drawing.Color.White;
            this.VersionLabel.IdentifierForControl = null;
            this.VersionLabel.Location = new System.Drawing.Point(1134, 1042);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(312, 29);
            this.VersionLabel.StaticContentControl = true;
            this.VersionLabel.TabIndex = 38;
            this.VersionLabel.Text = "APEX Version....";
            this.VersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.VersionLabel.TextAlignLocked = false;
            this.VersionLabel.TextColorKey = "Dialog.ButtonText";
            this.VersionLabel.TextDatabaseKey = null;
            this.VersionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ManifestStatement;
            this.VersionLabel.TextMargin = 0;
            this.VersionLabel.TextOpacity = ((byte)(255));
            this.VersionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.VersionLabel.TextUseParentText = true;
            this.VersionLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.VersionLabel.Visible = false;
            // 
            // Button1
            // 
            this.Button1.BorderColor = System.Drawing.Color.Red;
            this.Button1.BorderVisible = false;
            this.Button1.BorderWidth = 1;
            this.Button1.ButtonSize = new System.Drawing.Size(111, 91);
            this.Button1.Checked = false;
            this.Button1.DatabaseKey = "FormManifestSWAlert.RemindLater";
            this.Button1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ManifestActionTitle;
            this.Button1.Hilighted = false;
            this.Button1.IdentifierForControl = null;
            this.Button1.Location = new System.Drawing.Point(357, 872);
            this.Button1.Name = "Button1";
            this.Button1.SecureLogging = false;
            this.Button1.Size = new System.Drawing.Size(200, 164);
            this.Button1.StaticContentControl = true;
            this.Button1.TabIndex = 39;
            this.Button1.Text = null;
            this.Button1.TextAlignLocked = false;
            this.Button1.TextColorKey = "Dialog.ButtonText";
            this.Button1.TextDatabaseKey = "FormManifestSWAlert.RemindLater";
            this.Button1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ManifestActionTitle;
            this.Button1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.Button1.TextMargin = 0;
            this.Button1.TextOpacity = ((byte)(255));
            this.Button1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button1.TextUseParentText = false;
            this.Button1.Trimming = System.Drawing.StringTrimming.Word;
            this.Button1.UseVisualStyleBackColor = true;
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            // 
            // Button2
            // 
            this.Button2.BorderColor = System.Drawing.Color.Red;
            this.Button2.BorderVisible = false;
            this.Button2.BorderWidth = 1;
            this.Button2.ButtonSize = new System.Drawing.Size(111, 91);
            this.Button2.Checked = false;
            this.Button2.DatabaseKey = "FormManifestSWAlert.RemindOneWeek";
            this.Button2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ManifestActionTitle;
            this.Button2.Hilighted = false;
            this.Button2.IdentifierForControl = null;
            this.Button2.Location = new System.Drawing.Point(630, 872);
            this.Button2.Name = "Button2";
            this.Button2.SecureLogging = false;
            this.Button2.Size = new System.Drawing.Size(200, 164);
            this.Button2.StaticContentControl = true;
            this.Button2.TabIndex = 40;
            this.Button2.Text = "imageButtonWithLabel2";
            this.Button2.TextAlignLocked = false;
            this.Button2.TextColorKey = "Dialog.ButtonText";
            this.Button2.TextDatabaseKey = "FormManifestSWAlert.RemindOneWeek";
            this.Button2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ManifestActionTitle;
            this.Button2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.Button2.TextMargin = 0;
            this.Button2.TextOpacity = ((byte)(255));
            this.Button2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button2.TextUseParentText = false;
            this.Button2.Trimming = System.Drawing.StringTrimming.Word;
            this.Button2.UseVisualStyleBackColor = true;
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            // 
            // Button3
            // 
            this.Button3.BorderColor = System.Drawing.Color.Red;
            this.Button3.BorderVisible = false;
            this.Button3.BorderWidth = 1;
            this.Button3.ButtonSize = new System.Drawing.Size(111, 91);
            this.Button3.Checked = false;
            this.Button3.DatabaseKey = "FormManifestSWAlert.UpdateManifest";
            this.Button3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ManifestActionTitle;
            this.Button3.Hilighted = false;
            this.Button3.IdentifierForControl = null;
            this.Button3.Location = new System.Drawing.Point(902, 872);
            this.Button3.Name = "Button3";
            this.Button3.SecureLogging = false;
            this.Button3.Size = new System.Drawing.Size(200, 164);
            this.Button3.StaticContentControl = true;
            this.Button3.TabIndex = 41;
            this.Button3.Text = "imageButtonWithLabel3";
            this.Button3.TextAlignLocked = false;
            this.Button3.TextColorKey = "Dialog.ButtonText";
            this.Button3.TextDatabaseKey = "FormManifestSWAlert.UpdateManifest";
            this.Button3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ManifestActionTitle;
            this.Button3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.Button3.TextMargin = 0;
            this.Button3.TextOpacity = ((byte)(255));
            this.Button3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button3.TextUseParentText = false;
            this.Button3.Trimming = System.Drawing.StringTrimming.Word;
            this.Button3.UseVisualStyleBackColor = true;
            this.Button3.Click += new System.EventHandler(this.Button3_Click);
            // 
            // OSVersionLabel
            // 
            this.OSVersionLabel.DatabaseKey = null;
            this.OSVersionLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OSVersionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ManifestStatement;
            this.OSVersionLabel.ForeColor = System.Drawing.Color.White;
            this.OSVersionLabel.IdentifierForControl = null;
            this.OSVersionLabel.Location = new System.Drawing.Point(1452, 1042);
            this.OSVersionLabel.Name = "OSVersionLabel";
            this.OSVersionLabel.Size = new System.Drawing.Size(31, 29);
            this.OSVersionLabel.StaticContentControl = true;
            this.OSVersionLabel.TabIndex = 42;
            this.OSVersionLabel.Text = "OS...";
            this.OSVersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.OSVersionLabel.TextAlignLocked = false;
            this.OSVersionLabel.TextColorKey = "Dialog.ButtonText";
            this.OSVersionLabel.TextDatabaseKey = null;
            this.OSVersionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ManifestStatement;
            this.OSVersionLabel.TextMargin = 0;
            this.OSVersionLabel.TextOpacity = ((byte)(255));
            this.OSVersionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.OSVersionLabel.TextUseParentText = true;
            this.OSVersionLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.OSVersionLabel.Visible = false;
            // 
            // FormManifestAlertXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.OSVersionLabel);
            this.Controls.Add(this.Button3);
            this.Controls.Add(this.Button2);
            this.Controls.Add(this.Button1);
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.alternateMessageLabel);
            this.Controls.Add(this.transparentLabelBottomScrollBox);
            this.Controls.Add(this.smoothScrollBoxBottom);
            this.Controls.Add(this.transparentLabelTopScrollBox);
            this.Controls.Add(this.smoothScrollBoxTop);
            this.MessageText = "";
            this.MessageTextKey = "FormManifestSWAlert.Message";
            this.Name = "FormManifestAlertXL";
            this.Text = "FormManifestAlertXL";
            this.Controls.SetChildIndex(this.smoothScrollBoxTop, 0);
            this.Controls.SetChildIndex(this.transparentLabelTopScrollBox, 0);
            this.Controls.SetChildIndex(this.smoothScrollBoxBottom, 0);
            this.Controls.SetChildIndex(this.transparentLabelBottomScrollBox, 0);
            this.Controls.SetChildIndex(this.alternateMessageLabel, 0);
            this.Controls.SetChildIndex(this.VersionLabel, 0);
            this.Controls.SetChildIndex(this.Button1, 0);
            this.Controls.SetChildIndex(this.Button2, 0);
            this.Controls.SetChildIndex(this.Button3, 0);
            this.Controls.SetChildIndex(this.OSVersionLabel, 0);
            this.ResumeLayout(false);
        }
        #endregion Implementation - Overrides
        #region Implementation - Properties
        /// <summary>
        /// To avoid the tight coupling to the controller those component will need after this override 
        /// </summary>
        private FormManifestAlert.IController MyController
            {
            get
                {
                // A plain cast, so a controller of any other type raises InvalidCastException on
                // first use instead of yielding null.
                return (FormManifestAlert.IController)Controller;
                }
            }
        public override ViewChange InitializeKioskFormView()
            {
            // The controller gets the view settings before its own InitializeKioskFormView runs,
            // so that call can use them.
            MyController.MyViewSettings = _viewSettings;
            return MyController.InitializeKioskFormView();
            }
        #endregion Implementation - Properties
        #region Implementation - IKioskViewTransition Members
            public void KioskViewActivated()
            {
            //get the Graphics (from navigator XML) and update things.
            UpdateGraphics();

            // Both boxes are emptied and the bottom pair hidden up front, so rows and bottom
            // visibility from an earlier activation do not carry over into this one.
            this.smoothScrollBoxTop.RemoveAllRows(true);
            this.smoothScrollBoxBottom.RemoveAllRows(true);
            this.transparentLabelBottomScrollBox.Visible = false;
            this.smoothScrollBoxBottom.Visible = false;

            // Either list may come back null; the counts below treat null the same as empty.
            List<string> topListBoxEntries = MyController.GetAlertEntriesForTopListBox();
            List<string> bottomListBoxEntries = MyController.GetAlertEntriesForBottomListBox();

            // With two boxes in use there are four cases: both lists filled (two boxes), top only
            // (one box), bottom only (its entries and heading move into the top box), and neither
            // (a warning is logged and both boxes stay empty).
            if (MyController.UsingBottomListBox == true)
                {
                int topEntryCount = 0;
                int bottomEntryCount = 0;
                if ((topListBoxEntries != null) && (topListBoxEntries.Count > 0))
                    {
                    topEntryCount = topListBoxEntries.Count;
                    }
                if ((bottomListBoxEntries != null) && (bottomListBoxEntries.Count > 0))
                    {
                    bottomEntryCount = bottomListBoxEntries.Count;
                    }

                // if there are entries to display in the top listbox, fill it
                if (topEntryCount > 0)
                    {
                    this.transparentLabelTopScrollBox.Text = MyController.GetAlertMessageForTopListBox(); 
                    this.AddAlertMsg(this.smoothScrollBoxTop, topListBoxEntries);

                    // For example, 9 top entries exceed 7 and turn on slide scrolling, while
                    // exactly 7 do not.
                    if (topEntryCount > MAX_ENTRIES_BEFORE_USING_SLIDE_SCROLL)
                        {
                        this.smoothScrollBoxTop.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.ScrollButtonsOnly;
                        this.smoothScrollBoxTop.UseSlideScrolling = true;
                        }

                    // if there are also entries to display in the bottom listbox, fill it
                    if (bottomEntryCount > 0)
                        {
                        this.transparentLabelBottomScrollBox.Text = MyController.GetAlertMessageForBottomListBox();
                        this.AddAlertMsg(this.smoothScrollBoxBottom, bottomListBoxEntries);
                        this.transparentLabelBottomScrollBox.Visible = true;
                        this.smoothScrollBoxBottom.Visible = true;

                        // Same threshold as the top box, checked on the bottom list's own count.
                        if (bottomEntryCount > MAX_ENTRIES_BEFORE_USING_SLIDE_SCROLL)
                            {
                            this.smoothScrollBoxBottom.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.ScrollButtonsOnly;
                            this.smoothScrollBoxBottom.UseSlideScrolling = true;
                            }
                        }
                    else// Since there is no entries to display in the bottom, hide the label and smooth scroll.
                        {
                        this.transparentLabelBottomScrollBox.Visible = false;
                        this.smoothScrollBoxBottom.Visible = false;
                        }
                    }
                else
                    {// if there isn't any entries to populate the top listbox, try to populate the bottom
                    // if there are no entries populating the bottom.
                    if(bottomEntryCount > 0)
                        {
                        // The bottom list is promoted into the top box so a filled list does not
                        // sit below an empty top area; the early return skips the warning below.
                        this.transparentLabelTopScrollBox.Text = MyController.GetAlertMessageForBottomListBox();
                        this.AddAlertMsg(this.smoothScrollBoxTop, bottomListBoxEntries );
                        this.transparentLabelBottomScrollBox.Visible = false;
                        this.smoothScrollBoxBottom.Visible = false;
                        return;
                        }

                    // Reached only when both counts are zero; the top heading keeps whatever text
                    // it had before, since nothing sets it in this case.
                    _logger.LogWarn("KioskViewActivated - configured to use both scroll boxes, but no entries are available for display in either scroll box");
                    }

                }
            else
                {
                // when UsingBottomListBox is false, we only want to populate the top listbox no matter what
                this.transparentLabelTopScrollBox.Text = MyController.GetAlertMessageForTopListBox();
                // AddAlertMsg returns at once on a null or empty list, leaving the box cleared
                // above with only the heading shown. No slide-scroll check is made in this branch,
                // whatever the count.
                this.AddAlertMsg(this.smoothScrollBoxTop, topListBoxEntries);

                if ((topListBoxEntries == null) || (topListBoxEntries.Count <= 0))
                    {
                    _logger.LogWarn("KioskViewActivated - only configured to use top scroll box, but no entries are available for display");
                    }
                this.transparentLabelBottomScrollBox.Visible = false;
                this.smoothScrollBoxBottom.Visible = false;
                }
            }

        #endregion Implementation - IKioskViewTransition Members
        #region Implementation - Private Methods
        private void UpdateGraphics()
            {
            // Every setting here is re-read from the navigator on each activation, so changes to
            // these attributes take effect the next time the view is shown.
            string messageTextKey = _viewSettings.Navigator.GetAttribute("MessageTextKey", "");
            this.MessageTextKey = messageTextKey;
            this.alternateMessageLabel.TextDatabaseKey = messageTextKey;

            bool useMessageBox = true;
            string propValue = _viewSettings.Navigator.GetAttribute("UseMessageBox", "");
            if(string.IsNullOrEmpty(propValue) == false)
                {
                // Case-insensitive: "TRUE" or "True" shows the message box, any other non-empty
                // value hides it and shows alternateMessageLabel instead, and a missing value
                // keeps the default true.
                useMessageBox = propValue.ToLower() == "true" ? true : false;
                }
            this.MessageVisible = useMessageBox;
            this.alternateMessageLabel.Visible = !useMessageBox;

            // Reset on every call so an earlier true does not persist when the attribute is
            // absent; only a case-insensitive "true" turns the internal label on.
            _useInternalVersionLabel = false;
            string useVersionLabelKey = _viewSettings.Navigator.GetAttribute("UseInternalVersionLabel", "");

            if (string.IsNullOrEmpty(useVersionLabelKey) == false)
                {
                _useInternalVersionLabel = useVersionLabelKey.ToLower() == "true" ? true : false;
                }

            this.VersionLabel.Visible = _useInternalVersionLabel;
            // Both texts are filled even while the labels are hidden; OSVersionLabel stays hidden,
            // since nothing here changes the designer's Visible = false.
            this.VersionLabel.Text = VersionService.ProductVersion;
            this.OSVersionLabel.Text = VersionService.OSVersion;

            string buttonDatabaseKeys = _viewSettings.Navigator.GetAttribute("ButtonDatabaseKey", "");
            string labelDatabaseKeys = _viewSettings.Navigator.GetAttribute("LabelDatabaseKey", "");
            // With no button keys at all, every button is hidden and LabelDatabaseKey is not read.
            if (string.IsNullOrEmpty(buttonDatabaseKeys))
                {
                // NOTE: instead of setting the DatabaseKey to empty, it is better to just make the
                // buttons invisible if they are not needed.
                for (int i = 0; i < _buttons.Length; i++)
                    {
                    _buttons[i].Visible = false;
                    }
                }
            else
                {
                // Keys map by position: "A,,B" gives Button1 key A, hides Button2 for its empty
                // slot and gives Button3 key B, while "A" shows only Button1. LabelDatabaseKey is
                // indexed in step, so it needs an entry at every position where a button key is
                // given.
                string[] ButtonDBKeys = buttonDatabaseKeys.Split(',');
                string[] LabelDBKeys = labelDatabaseKeys.Split(',');
                for (int i = 0; i < _buttons.Length; i++)
                    {
                    if (i < ButtonDBKeys.Length && !string.IsNullOrEmpty(ButtonDBKeys[i]))
                        {
                        _buttons[i].DatabaseKey = ButtonDBKeys[i];
                        _buttons[i].TextDatabaseKey = LabelDBKeys[i];
                        _buttons[i].Visible = true;
                        }
                    else
                        {
                        _buttons[i].Visible = false;
                        }
                    }
                }

            // The same five image keys go to both boxes, replacing the designer's values.
            string bkgnImageKey = _viewSettings.Navigator.GetAttribute("BackgroundImageKey", "");
            string upImageKey = _viewSettings.Navigator.GetAttribute("UpButtonImageKey", "");
            string downImageKey = _viewSettings.Navigator.GetAttribute("DownButtonImageKey", "");
            string scrollBarImageKey = _viewSettings.Navigator.GetAttribute("VerticalScrollBarImageKey", "");
            string scrollButtonImageKey = _viewSettings.Navigator.GetAttribute("ScrollKnobImageKey", "");

            this.smoothScrollBoxTop.ImageKeyBackground = bkgnImageKey;
            this.smoothScrollBoxBottom.ImageKeyBackground = bkgnImageKey;
            this.smoothScrollBoxTop.ImageKeyDownButton = (downImageKey);
            this.smoothScrollBoxBottom.ImageKeyDownButton = (downImageKey);
            this.smoothScrollBoxTop.ImageKeyUpButton = (upImageKey);
            this.smoothScrollBoxBottom.ImageKeyUpButton = (upImageKey);
            this.smoothScrollBoxTop.ImageKeyScrollBar = (scrollBarImageKey);
            this.smoothScrollBoxBottom.ImageKeyScrollBar = (scrollBarImageKey);
            this.smoothScrollBoxTop.ImageKeyScrollBar = (scrollBarImageKey);
            this.smoothScrollBoxBottom.ImageKeyScrollBar = (scrollBarImageKey);
            this.smoothScrollBoxTop.ImageKeyScrollKnob = (scrollButtonImageKey);
            this.smoothScrollBoxBottom.ImageKeyScrollKnob = (scrollButtonImageKey);
            }
        /// <summary>
        /// Replaces a box's rows with one label per non-empty string, each as wide as the box and
        /// 30 pixels tall, aligned middle-left. A null or empty list returns before clearing, so
        /// the caller must clear the box itself, as KioskViewActivated does. Null or empty strings
        /// are skipped, so three strings with one empty give two labels.
        /// </summary>
        private void AddAlertMsg(SmoothScrollBox smoothScrollBoxControl, List<string> alertStrs)
            {
            if (alertStrs == null || alertStrs.Count == 0)
                {
                return;
                }
            smoothScrollBoxControl.RemoveAllRows(true);

            foreach (string msgStr in alertStrs)
                {
                if (!string.IsNullOrEmpty(msgStr))
                    {
                    //for each message line, we need to create a separate transparent label. 
                    //This makes line spacing/wrapping consistant with UI design spec.
                    ArrayList infoList = new ArrayList();
                    TransparentLabel lineLabel = new TransparentLabel();
                    lineLabel.FontCategory = TextCategory.ManifestAlert;
                    lineLabel.Size = new Size(smoothScrollBoxControl.Width, SOFTWARE_ALERT_MESSAGE_LINE_HEIGHT);
                    lineLabel.Text = msgStr;
                    lineLabel.TextAlign = ContentAlignment.MiddleLeft;
                    lineLabel.TextColorKey = null;
                    lineLabel.Visible = true;

                    // Important to add control to Ararylist.
                    infoList.Add(lineLabel);
                    // AddControls takes an ArrayList; here each call passes a list holding a
                    // single label.
                    smoothScrollBoxControl.AddControls(infoList);
                    }
                }
            }
        /// <summary>
        /// Order matters: password prompt, then confirmation, then the controller's work. Backing
        /// out of either dialog returns before Button1_DoWork runs. After the work, a required
        /// reboot takes the place of HandleAction, so the two never both run.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
            {
            if (MyController.Button1_SetupPasswordRequired == true)
                {
                // ShowPasswordDialog returns true only when the user cancels; a wrong password
                // re-prompts instead of returning.
                if (ShowPasswordDialog() == true)
                    {
                    // the user did NOT enter the setup password, bail
                    _logger.LogInfo("Displayed the password dialog but the value enter was invalid or the user canceled the dialog");
                    return;     // bail w/o doing anything
                    }
                }

            if (MyController.Button1_ShowAreYouSureDialog == true)
                {
                int ndx = this.ShowAreYouSureDialog(MyController.Button1_AreYouSureDialogDbKey);
                // The code treats 0 as No, the first of the two keys passed to the dialog; any
                // other value goes on to the work.
                if(ndx == 0)
                    {
                    _logger.LogInfo("The user selected No on the Are you sure dialog");
                    return;     // bail w/o doing anything
                    }
                }

            MyController.Button1_DoWork();
            if (MyController.Button1_RebootRequired)
                {
                RebootSystem();
                }
            else
                {
                HandleAction();
                }
            }

        /// <summary>
        /// Shows a modal OK notice, closes database connections through the EpxConfig COM object,
        /// then requests a reboot. ShowDialog blocks, so the connections stay open until the user
        /// dismisses the notice.
        /// </summary>
        private static void RebootSystem()
            {
            KioskMessageWindowXL box = new KioskMessageWindowXL();
            box.LabelDatabaseKeys = "Common.OK";
            box.ButtonDatabaseKeys = "Dialog.Button.OK";
            box.BackgroundDatabaseKey = "Dialog.Background.Info";

            StringBuilder message = new StringBuilder();
            message.Append(MediaSupport.Instance.GetTextString("FormManifestAlert.RebootRequired"));

            box.MessageText = message.ToString();

            box.ShowDialog();

            //Shutdown module needs EpxConfig object and in order to call CloseAllDatabaseConnectionsImmediately(),so, this is a workaround.
            IEpxConfigGoByeBye obj = new EpxConfigClass();
            obj.CloseAllDatabaseConnectionsImmediately();

            SystemManagementUtils.ShutDown(ShutDownOption.Reboot);
            }
        /// <summary>
        /// Same sequence as Button1_Click, driven by the controller's Button2 members.
        /// </summary>
        private void Button2_Click(object sender, EventArgs e)
            {
            if (MyController.Button2_SetupPasswordRequired == true)
                {
                if (ShowPasswordDialog() == true)
                    {
                    // the user did NOT enter the setup password, bail
                    _logger.LogInfo("Displayed the password dialog but the value enter was invalid or the user canceled the dialog");
                    return;     // bail w/o doing anything
                    }
                }

            if (MyController.Button2_ShowAreYouSureDialog == true)
                {
                int ndx = this.ShowAreYouSureDialog(MyController.Button2_AreYouSureDialogDbKey);
                if (ndx == 0)
                    {
                    _logger.LogInfo("The user selected No on the Are you sure dialog");
                    return;     // bail w/o doing anything
                    }
                }

            MyController.Button2_DoWork();
            if (MyController.Button2_RebootRequired)
                {
                RebootSystem();
                }
            else
                {
                HandleAction();
                }
            }
        /// <summary>
        /// Same sequence as Button1_Click, driven by the controller's Button3 members.
        /// </summary>
        private void Button3_Click(object sender, EventArgs e)
            {
            if (MyController.Button3_SetupPasswordRequired == true)
                {
                if (ShowPasswordDialog() == true)
                    {
                    // the user did NOT enter the setup password, bail
                    _logger.LogInfo("Displayed the password dialog but the value enter was invalid or the user canceled the dialog");
                    return;     // bail w/o doing anything
                    }
                }

            if (MyController.Button3_ShowAreYouSureDialog == true)
                {
                int ndx = this.ShowAreYouSureDialog(MyController.Button3_AreYouSureDialogDbKey);
                if (ndx == 0)
                    {
                    _logger.LogInfo("The user selected No on the Are you sure dialog");
                    return;     // bail w/o doing anything
                    }
                }

            MyController.Button3_DoWork();
            if (MyController.Button3_RebootRequired)
                {
                RebootSystem();
                }
            else
                {
                HandleAction();
                }
            }

        /// <summary>
        /// Shows a modal No/Yes dialog on the alert background and returns the pressed button's
        /// index, which callers read with 0 as No. The caller's key is first resolved to text
        /// through _mm, and that text is what goes into MessageDatabaseKey.
        /// </summary>
        private int ShowAreYouSureDialog(string dialogDbKey)
            {
            KioskMessageWindowXL box = new KioskMessageWindowXL();
            box.LabelDatabaseKeys = "Common.No,Common.Yes";
            box.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.Yes";
            box.BackgroundDatabaseKey = "Dialog.Background.Alert";
            box.MessageDatabaseKey = _mm.GetTextString(dialogDbKey);
            box.ShowDialog();
            return box.ButtonPressed;
            }

        /// <summary>
        /// Loops until the user cancels or enters text equal to the controller's SetupPassword. It
        /// returns true when canceled, since only the break leaves done set, and false when the
        /// password matched. After a wrong entry the next keyboard shows the
        /// Keyboard.InvalidSetupPassword title, and each keyboard is disposed before the next one
        /// is created.
        /// </summary>
        private bool ShowPasswordDialog()
            {
            bool done = true;
            string titleDatabaseKey = "FormManifestAlert.SetupPasswordPrompt";

            while (done == true)
                {
                NumericKeyboardXL keyboard = new NumericKeyboardXL();

                keyboard.SetPasswordMode(true);
                keyboard.TitleDatabaseKey = titleDatabaseKey;
                keyboard.ShowDialog();

                if (keyboard.DialogResult == DialogResult.Cancel)
                    {
                    keyboard.Dispose();
                    keyboard = null;
                    break; // bail immediately if the user cancels the dialog
                    }

                // An exact, case-sensitive string comparison; a null SetupPassword matches
                // nothing, so in that case only cancelling leaves the loop.
                if (keyboard.GetPlainText().Equals(MyController.SetupPassword))
                    {
                    // successfully entered the setup password, we can go now
                    done = false;
                    }
                else
                    {
                    titleDatabaseKey = "Keyboard.InvalidSetupPassword";
                    }
                keyboard.Dispose();
                keyboard = null;
                }
            return done;
            }
        #endregion Implementation - Private Methods
        #region Event/Virtual Functions - StartOver/Previous/HandleTimeout
        /// <summary>
        /// Both navigation controls report hidden and HandleTimeout does nothing, so in this
        /// class's code the action buttons are the only way off this screen.
        /// </summary>
        public override bool StartOverVisible
            {
            get { return false; }
            }
        public override bool PreviousVisible
            {
            get { return false; }
            }

        #endregion Event/Virtual Functions - StartOver/Previous/HandleTimeout
        #region Event/Virtual Functions - HandleTimeout
        //override to take no action.  This screen has no timeout
        public override void HandleTimeout()
            {
            //actions overridden to NOP
            }
        #endregion Event/Virtual Functions - HandleTimeout
        #region IKioskVersionLabelSettings Member
        /// <summary>
        /// Inverse of _useInternalVersionLabel: true until UpdateGraphics reads a "true"
        /// UseInternalVersionLabel attribute, after which this form shows its own VersionLabel and
        /// reports false.
        /// </summary>
        public bool VersionLabelVisible
            {
            get { return !_useInternalVersionLabel; }
            }
        #endregion IKioskVersionLabelSettings Member
        }
    }
