/*
 * Shows a full-screen kiosk alert with up to two scrolling lists of messages and up to three
 * action buttons, all configured from the view's settings attributes and a controller that
 * implements the nested IController interface. On activation, UpdateGraphics applies text keys,
 * visibility and images from the settings navigator, then KioskViewActivated asks the controller
 * for headings and entries and fills the scroll boxes through AddAlertMsg. Each button click runs
 * the same gate: an optional setup-password prompt, an optional Yes/No confirmation, then the
 * controller's work method. After the work, either the system is rebooted or the base form's
 * HandleAction moves on. The controller must be assigned and InitializeKioskFormView called before
 * activation, because every screen decision reads from it.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;  // For ArrayList 

using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.PM.TaskEndManagement;
using Velneto.PM.DiskDrives;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.Views.Keyboards;

namespace Velneto.PM.Views.MainScreen
{
    /// <summary>
    /// Summary description for FormManifestAlert.
    /// </summary>
    public class FormManifestAlert : KioskFormBase, IKioskViewTransition, IKioskVersionLabelSettings
    {
        #region Private members

        /// <summary>
        /// Supplies the Navigator whose attributes drive UpdateGraphics. Only the constructor that
        /// takes settings assigns it, and InitializeKioskFormView hands it on to the controller.
        /// </summary>
        private ViewSettings _viewSettings = null;

        /// <summary>
        /// Text lookup used to resolve the confirmation message in ShowAreYouSureDialog.
        /// RebootSystem is static, so it reads MediaSupport.Instance directly instead of this
        /// field.
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance;
        private LoggingHelper _logger = null;

        /// <summary>
        /// Written by UpdateGraphics from the UseInternalVersionLabel attribute and read by
        /// VersionLabelVisible, so the form's own label and the common one are never both shown.
        /// </summary>
        private bool _useInternalVersionLabel;

        #endregion //Private members

        #region User Interface Members

        private TransparentLabel VersionLabel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TransparentLabel ButtonLabel1;
        private ImageButton Button1;
        private TransparentLabel ButtonLabel2;
        private ImageButton Button2;
        private TransparentLabel ButtonLabel3;
        private ImageButton Button3;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel alternateMessageLabel;

        /// <summary>
        /// Index i of this array pairs with index i of _buttonLabels. UpdateGraphics loops over
        /// _buttons.Length and indexes both arrays, so they must stay the same length and order.
        /// </summary>
        private ImageButton[] _buttons;

        private SmoothScrollBox smoothScrollBoxTop;
        private TransparentLabel transparentLabelTopScrollBox;
        private SmoothScrollBox smoothScrollBoxBottom;
        private TransparentLabel transparentLabelBottomScrollBox;
        private TransparentLabel[] _buttonLabels;

        #endregion //User Interface Members

        #region Construction & Controller Pattern

        /// <summary>
        /// Constructor.
        /// </summary>
        public FormManifestAlert()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            // The logger is created after InitializeComponent here but before it in the other
            // constructor. Neither order matters, because the designer code does not log.
            _logger = new LoggingHelper("FormManifestSWAlert");
        }
        
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="settings"></param>
        public FormManifestAlert(ViewSettings settings)
            : base(settings)
        {
            // Created first so that a logger exists for any later code in this constructor.
            _logger = new LoggingHelper("FormManifestSWAlert");

            // Required for Windows Form Designer support
            InitializeComponent();

            // Kept so that UpdateGraphics and InitializeKioskFormView can read the configuration
            // after construction.
            _viewSettings = settings;

            // Built after InitializeComponent, because before that call the button fields are
            // still null and the array would hold nulls.
            _buttons = new ImageButton[] { Button1, Button2, Button3 };

            _buttonLabels = new TransparentLabel[] { ButtonLabel1, ButtonLabel2, ButtonLabel3 };
        }
       
        #endregion //Construction & Controller Pattern

        #region Clean up

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is released here. The base form handles its own
            // resources in base.Dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion // Clean up

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Button1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.ButtonLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Button2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.ButtonLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Button3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.alternateMessageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.smoothScrollBoxTop = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.transparentLabelTopScrollBox = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.smoothScrollBoxBottom = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.transparentLabelBottomScrollBox = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.VersionLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // ButtonLabel1
            // 
            this.ButtonLabel1.DatabaseKey = "FormManifestSWAlert.RemindLater";
            this.ButtonLabel1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.ButtonLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
            this.ButtonLabel1.ForeColor = System.Drawing.Color.Black;
            this.ButtonLabel1.IdentifierForControl = null;
            this.ButtonLabel1.Location = new System.Drawing.Point(86, 686);
            this.ButtonLabel1.Name = "ButtonLabel1";
            this.ButtonLabel1.Size = new System.Drawing.Size(278, 47);
            this.ButtonLabel1.StaticContentControl = true;
            this.ButtonLabel1.TabIndex = 27;
            this.ButtonLabel1.Text = "label";
            this.ButtonLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonLabel1.TextAlignLocked = false;
            this.ButtonLabel1.TextColorKey = null;
            this.ButtonLabel1.TextDatabaseKey = "FormManifestSWAlert.RemindLater";
            this.ButtonLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
            this.ButtonLabel1.TextMargin = 0;
            this.ButtonLabel1.TextOpacity = ((byte)(255));
            this.ButtonLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ButtonLabel1.TextUseParentText = true;
            this.ButtonLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Button1
            // 
            this.Button1.DatabaseKey = "FormManifestSWAlert.RemindLater";
            this.Button1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.Button1.Hilighted = false;
            this.Button1.IdentifierForControl = null;
            this.Button1.Location = new System.Drawing.Point(158, 553);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(128, 128);
            this.Button1.StaticContentControl = true;
            this.Button1.TabIndex = 28;
            this.Button1.Text = null;
            this.Button1.TextAlignLocked = false;
            this.Button1.TextColorKey = null;
            this.Button1.TextDatabaseKey = null;
            this.Button1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.Button1.TextMargin = 0;
            this.Button1.TextOpacity = ((byte)(255));
            this.Button1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button1.TextUseParentText = false;
            this.Button1.Trimming = System.Drawing.StringTrimming.Word;
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            // 
            // ButtonLabel2
            // 
            this.ButtonLabel2.DatabaseKey = "FormManifestSWAlert.RemindOneWeek";
            this.ButtonLabel2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.ButtonLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
            this.ButtonLabel2.ForeColor = System.Drawing.Color.Black;
            this.ButtonLabel2.IdentifierForControl = null;
            this.ButtonLabel2.Location = new System.Drawing.Point(364, 686);
            this.ButtonLabel2.Name = "ButtonLabel2";
            this.ButtonLabel2.Size = new System.Drawing.Size(264, 73);
            this.ButtonLabel2.StaticContentControl = true;
            this.ButtonLabel2.TabIndex = 29;
            this.ButtonLabel2.Text = "label";
            this.ButtonLabel2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonLabel2.TextAlignLocked = false;
            this.ButtonLabel2.TextColorKey = null;
            this.ButtonLabel2.TextDatabaseKey = "FormManifestSWAlert.RemindOneWeek";
            this.ButtonLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
            this.ButtonLabel2.TextMargin = 0;
            this.ButtonLabel2.TextOpacity = ((byte)(255));
            this.ButtonLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ButtonLabel2.TextUseParentText = true;
            this.ButtonLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Button2
            // 
            this.Button2.ClickSoundMode = Velneto.RetailPlatform.Gui.WinForm.ImageButton.SoundMode.AlwaysPlaySound;
            this.Button2.DatabaseKey = "FormManifestSWAlert.RemindOneWeek";
            this.Button2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.Button2.Hilighted = false;
            this.Button2.IdentifierForControl = null;
            this.Button2.Location = new System.Drawing.Point(431, 553);
            this.Button2.Name = "Button2";
            this.Button2.Size = new System.Drawing.Size(128, 128);
            this.Button2.StaticContentControl = true;
            this.Button2.TabIndex = 30;
            this.Button2.Text = null;
            this.Button2.TextAlignLocked = false;
            this.Button2.TextColorKey = null;
            this.Button2.TextDatabaseKey = null;
            this.Button2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.Button2.TextMargin = 0;
            this.Button2.TextOpacity = ((byte)(255));
            this.Button2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button2.TextUseParentText = false;
            this.Button2.Trimming = System.Drawing.StringTrimming.Word;
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            // 
            // ButtonLabel3
            // 
            this.ButtonLabel3.DatabaseKey = "FormManifestSWAlert.UpdateManifest";
            this.ButtonLabel3.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.ButtonLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
            this.ButtonLabel3.ForeColor = System.Drawing.Color.Black;
            this.ButtonLabel3.IdentifierForControl = null;
            this.ButtonLabel3.Location = new System.Drawing.Point(634, 686);
            this.ButtonLabel3.Name = "ButtonLabel3";
            this.ButtonLabel3.Size = new System.Drawing.Size(265, 73);
            this.ButtonLabel3.StaticContentControl = true;
            this.ButtonLabel3.TabIndex = 31;
            this.ButtonLabel3.Text = "label";
            this.ButtonLabel3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.ButtonLabel3.TextAlignLocked = false;
            this.ButtonLabel3.TextColorKey = null;
            this.ButtonLabel3.TextDatabaseKey = "FormManifestSWAlert.UpdateManifest";
            this.ButtonLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
            this.ButtonLabel3.TextMargin = 0;
            this.ButtonLabel3.TextOpacity = ((byte)(255));
            this.ButtonLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ButtonLabel3.TextUseParentText = true;
            this.ButtonLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Button3
            // 
            this.Button3.DatabaseKey = "FormManifestSWAlert.UpdateManifest";
            this.Button3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.Button3.Hilighted = false;
            this.Button3.IdentifierForControl = null;
            this.Button3.Location = new System.Drawing.Point(703, 553);
            this.Button3.Name = "Button3";
            this.Button3.Size = new System.Drawing.Size(128, 128);
            this.Button3.StaticContentControl = true;
            this.Button3.TabIndex = 32;
            this.Button3.Text = null;
            this.Button3.TextAlignLocked = false;
            this.Button3.TextColorKey = null;
            this.Button3.TextDatabaseKey = null;
            this.Button3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.Button3.TextMargin = 0;
            this.Button3.TextOpacity = ((byte)(255));
            this.Button3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button3.TextUseParentText = false;
            this.Button3.Trimming = System.Drawing.StringTrimming.Word;
            this.Button3.Click += new System.EventHandler(this.Button3_Click);
            // 
            // alternateMessageLabel
            // 
            this.alternateMessageLabel.DatabaseKey = null;
            this.alternateMessageLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.alternateMessageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instruction;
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
            this.alternateMessageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instruction;
            this.alternateMessageLabel.TextMargin = 0;
            this.alternateMessageLabel.TextOpacity = ((byte)(255));
            this.alternateMessageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.alternateMessageLabel.TextUseParentText = true;
            this.alternateMessageLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // smoothScrollBoxTop
            // 
            this.smoothScrollBoxTop.BorderAroundScrollList = 1;
            this.smoothScrollBoxTop.BorderBetweenControls = 10;
            this.smoothScrollBoxTop.BorderBetweenRows = 5;
            this.smoothScrollBoxTop.HideScrollBar = false;
            this.smoothScrollBoxTop.ImageKeyBackground = "FormSetupRoutingTier.InfoArea";
            this.smoothScrollBoxTop.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.smoothScrollBoxTop.ImageKeyDownButton = "Common.SmoothScrollDownButton";
            this.smoothScrollBoxTop.ImageKeyScrollBar = "FormNHCScrollBar.VerticalBackground";
            this.smoothScrollBoxTop.ImageKeyScrollKnob = "Common.SmoothScrollVerticalKnob";
            this.smoothScrollBoxTop.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScrollBoxTop.ImageKeyUpButton = "Common.SmoothScrollUpButton";
            this.smoothScrollBoxTop.Location = new System.Drawing.Point(100, 154);
            this.smoothScrollBoxTop.Name = "smoothScrollBoxTop";
            this.smoothScrollBoxTop.NumberOfSelectedRow = -1;
            this.smoothScrollBoxTop.PauseLayoutRedrawing = false;
            this.smoothScrollBoxTop.ScrollingAmount = 1;
            this.smoothScrollBoxTop.ScrollingAppearance = ScrollBarType.Conditional;
            this.smoothScrollBoxTop.ScrollingDirection = ScrollDirection.Vertical;
            this.smoothScrollBoxTop.ScrollingSpeed = 0;
            this.smoothScrollBoxTop.ScrollingSteps = 5;
            this.smoothScrollBoxTop.Size = new System.Drawing.Size(773, 165);
            this.smoothScrollBoxTop.TabIndex = 33;
            this.smoothScrollBoxTop.UseDeselection = true;
            this.smoothScrollBoxTop.UseDividers = false;
            this.smoothScrollBoxTop.UseScrollWrap = false;
            this.smoothScrollBoxTop.UseSelectedRow = false;
            this.smoothScrollBoxTop.UseSelectionAlwaysVisible = false;
            this.smoothScrollBoxTop.UseSlideScrolling = false;
            this.smoothScrollBoxTop.UseTopRowAlwaysSelected = false;
            // 
            // transparentLabelTopScrollBox
            // 
            this.transparentLabelTopScrollBox.DatabaseKey = "";
            this.transparentLabelTopScrollBox.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabelTopScrollBox.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
            this.transparentLabelTopScrollBox.ForeColor = System.Drawing.Color.Black;
            this.transparentLabelTopScrollBox.IdentifierForControl = null;
            this.transparentLabelTopScrollBox.Location = new System.Drawing.Point(100, 96);
            this.transparentLabelTopScrollBox.Name = "transparentLabelTopScrollBox";
            this.transparentLabelTopScrollBox.Size = new System.Drawing.Size(773, 56);
            this.transparentLabelTopScrollBox.StaticContentControl = true;
            this.transparentLabelTopScrollBox.TabIndex = 34;
            this.transparentLabelTopScrollBox.Text = "labelTop";
            this.transparentLabelTopScrollBox.TextAlignLocked = false;
            this.transparentLabelTopScrollBox.TextColorKey = null;
            this.transparentLabelTopScrollBox.TextDatabaseKey = "";
            this.transparentLabelTopScrollBox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
            this.transparentLabelTopScrollBox.TextMargin = 0;
            this.transparentLabelTopScrollBox.TextOpacity = ((byte)(255));
            this.transparentLabelTopScrollBox.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelTopScrollBox.TextUseParentText = true;
            this.transparentLabelTopScrollBox.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // smoothScrollBoxBottom
            // 
            this.smoothScrollBoxBottom.BorderAroundScrollList = 1;
            this.smoothScrollBoxBottom.BorderBetweenControls = 10;
            this.smoothScrollBoxBottom.BorderBetweenRows = 10;
            this.smoothScrollBoxBottom.HideScrollBar = false;
            this.smoothScrollBoxBottom.ImageKeyBackground = "FormSetupRoutingTier.InfoArea";
            this.smoothScrollBoxBottom.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this.smoothScrollBoxBottom.ImageKeyDownButton = "Common.SmoothScrollDownButton";
            this.smoothScrollBoxBottom.ImageKeyScrollBar = "FormNHCScrollBar.VerticalBackground";
            this.smoothScrollBoxBottom.ImageKeyScrollKnob = "Common.SmoothScrollVerticalKnob";
            this.smoothScrollBoxBottom.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScrollBoxBottom.ImageKeyUpButton = "Common.SmoothScrollUpButton";
            this.smoothScrollBoxBottom.Location = new System.Drawing.Point(100, 402);
            this.smoothScrollBoxBottom.Name = "smoothScrollBoxBottom";
            this.smoothScrollBoxBottom.NumberOfSelectedRow = -1;
            this.smoothScrollBoxBottom.PauseLayoutRedrawing = false;
            this.smoothScrollBoxBottom.ScrollingAmount = 1;
            this.smoothScrollBoxBottom.ScrollingAppearance = ScrollBarType.Conditional;
            this.smoothScrollBoxBottom.ScrollingDirection = ScrollDirection.Vertical;
            this.smoothScrollBoxBottom.ScrollingSpeed = 0;
            this.smoothScrollBoxBottom.ScrollingSteps = 5;
            this.smoothScrollBoxBottom.Size = new System.Drawing.Size(773, 165);
            this.smoothScrollBoxBottom.TabIndex = 35;
            this.smoothScrollBoxBottom.UseDeselection = true;
            this.smoothScrollBoxBottom.UseDividers = false;
            this.smoothScrollBoxBottom.UseScrollWrap = false;
            this.smoothScrollBoxBottom.UseSelectedRow = false;
            this.smoothScrollBoxBottom.UseSelectionAlwaysVisible = false;
            this.smoothScrollBoxBottom.UseSlideScrolling = false;
            this.smoothScrollBoxBottom.UseTopRowAlwaysSelected = false;
            // 
            // transparentLabelBottomScrollBox
            // 
            this.transparentLabelBottomScrollBox.DatabaseKey = "";
            this.transparentLabelBottomScrollBox.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabelBottomScrollBox.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
            this.transparentLabelBottomScrollBox.ForeColor = System.Drawing.Color.Black;
            this.transparentLabelBottomScrollBox.IdentifierForControl = null;
            this.transparentLabelBottomScrollBox.Location = new System.Drawing.Point(100, 343);
            this.transparentLabelBottomScrollBox.Name = "transparentLabelBottomScrollBox";
            this.transparentLabelBottomScrollBox.Size = new System.Drawing.Size(773, 56);
            this.transparentLabelBottomScrollBox.StaticContentControl = true;
            this.transparentLabelBottomScrollBox.TabIndex = 36;
            this.transparentLabelBottomScrollBox.Text = "labelbottom";
            this.transparentLabelBottomScrollBox.TextAlignLocked = false;
            this.transparentLabelBottomScrollBox.TextColorKey = null;
            this.transparentLabelBottomScrollBox.TextDatabaseKey = "";
            this.transparentLabelBottomScrollBox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Misc;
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
            this.VersionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Unknown;
            this.VersionLabel.ForeColor = System.Drawing.Color.White;
            this.VersionLabel.Location = new System.Drawing.Point(680, 750);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(312, 16);
            this.VersionLabel.TabIndex = 38;
            this.VersionLabel.Text = "APEX Version....";
            this.VersionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.VersionLabel.TextAlignLocked = false;
            this.VersionLabel.TextColorKey = null;
            this.VersionLabel.TextDatabaseKey = null;
            this.VersionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Unknown;
            this.VersionLabel.TextMargin = 0;
            this.VersionLabel.TextOpacity = ((byte)(255));
            this.VersionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.VersionLabel.TextUseParentText = true;
            this.VersionLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.VersionLabel.Visible = false;
            // 
            // FormManifestAlert
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.VersionLabel);
            this.Controls.Add(this.alternateMessageLabel);
            this.Controls.Add(this.transparentLabelBottomScrollBox);
            this.Controls.Add(this.smoothScrollBoxBottom);
            this.Controls.Add(this.transparentLabelTopScrollBox);
            this.Controls.Add(this.smoothScrollBoxTop);
            this.Controls.Add(this.ButtonLabel3);
            this.Controls.Add(this.Button3);
            this.Controls.Add(this.ButtonLabel2);
            this.Controls.Add(this.Button2);
            this.Controls.Add(this.ButtonLabel1);
            this.Controls.Add(this.Button1);
            this.MessageText = "";
            this.MessageTextKey = "FormManifestSWAlert.Message";
            this.Name = "FormManifestAlert";
            this.Text = "FormHealthChecks";
            this.Controls.SetChildIndex(this.Button1, 0);
            this.Controls.SetChildIndex(this.ButtonLabel1, 0);
            this.Controls.SetChildIndex(this.Button2, 0);
            this.Controls.SetChildIndex(this.ButtonLabel2, 0);
            this.Controls.SetChildIndex(this.Button3, 0);
            this.Controls.SetChildIndex(this.ButtonLabel3, 0);
            this.Controls.SetChildIndex(this.smoothScrollBoxTop, 0);
            this.Controls.SetChildIndex(this.transparentLabelTopScrollBox, 0);
            this.Controls.SetChildIndex(this.smoothScrollBoxBottom, 0);
            this.Controls.SetChildIndex(this.transparentLabelBottomScrollBox, 0);
            this.Controls.SetChildIndex(this.alternateMessageLabel, 0);
            this.Controls.SetChildIndex(this.VersionLabel, 0);
            this.ResumeLayout(false);

        }
        #endregion
        
        #region Properties
        private IController MyController
        {
            // A direct cast, so a Controller that does not implement IController throws
            // InvalidCastException on first use instead of returning null.
            get { return (IController)Controller; }
        }

               
        #endregion //Properties

        #region Public methods

        public override ViewChange InitializeKioskFormView()
        {
            // The controller gets the settings before its own initialization runs, so that it can
            // read them during that call.
            MyController.MyViewSettings = _viewSettings;
            return MyController.InitializeKioskFormView();
        }

        #endregion

        #region IKioskViewTransition Members

        /// <summary>
        /// Implements IKioskViewTransition.KioskViewActivated. Fills the scroll
        /// boxes with the alert entries supplied by the controller.
        /// </summary>
        public void KioskViewActivated()
        {
            // Runs first so that message keys, button keys and scroll-box images from the current
            // settings are in place before any rows are added.
            UpdateGraphics();

            // Both boxes are cleared here because AddAlertMsg returns without clearing when it
            // gets an empty list, and rows from an earlier activation would otherwise stay on
            // screen.
            smoothScrollBoxTop.RemoveAllRows(true);
            smoothScrollBoxBottom.RemoveAllRows(true);

            // The bottom pair starts hidden. Only the branch that has entries for both lists turns
            // it back on.
            transparentLabelBottomScrollBox.Visible = false;
            smoothScrollBoxBottom.Visible = false;

            List<String> topList = MyController.GetAlertEntriesForTopListBox();
            List<string> bottomList = MyController.GetAlertEntriesForBottomListBox();

            // Example: with both boxes configured, 0 top entries and 3 bottom entries, the else-if
            // branch puts the bottom heading and the 3 entries into the top box and leaves the
            // bottom box hidden.
            if (MyController.UsingBottomListBox)
            {
                int topListCount = 0;
                int bottomListCount = 0;

                // A null list and an empty list both count as 0 here, so the branches below never
                // touch a null list's Count.
                if ((topList != null) && (topList.Count > 0))
                {
                    topListCount = topList.Count;
                }
                if ((bottomList != null) && (bottomList.Count > 0))
                {
                    bottomListCount = bottomList.Count;
                }

                if (topListCount > 0)
                {
                    transparentLabelTopScrollBox.Text = MyController.GetAlertMessageForTopListBox();

                    AddAlertMsg(smoothScrollBoxTop, topList);

                    if (bottomListCount > 0)
                    {
                        transparentLabelBottomScrollBox.Text = MyController.GetAlertMessageForBottomListBox();
                        AddAlertMsg(smoothScrollBoxBottom, bottomList);

                        transparentLabelBottomScrollBox.Visible = true;
                        smoothScrollBoxBottom.Visible = true;
                    }
                    else
                    {
                        // we do not have any entries for the bottom scroll box, so don't use it!
                        transparentLabelBottomScrollBox.Visible = false;
                        smoothScrollBoxBottom.Visible = false;
                    }
                }
                else if (bottomListCount > 0)
                {
                    // The bottom list's heading is paired with the bottom entries, even though
                    // both are shown in the top box.
                    transparentLabelTopScrollBox.Text = MyController.GetAlertMessageForBottomListBox();

                    AddAlertMsg(smoothScrollBoxTop, bottomList);

                    transparentLabelBottomScrollBox.Visible = false;
                    smoothScrollBoxBottom.Visible = false;
                }
                else
                {
                    // Both boxes stay empty and the heading keeps whatever text it had. Only a
                    // warning is logged.
                    _logger.LogWarn("KioskViewActivated - configured to use both scroll boxes, but no entries are available for display in either scroll box");
                }
            }
            else
            {
                // In single-box mode the heading is set even when the list is null or empty.
                // AddAlertMsg then adds nothing, and a warning follows.
                transparentLabelTopScrollBox.Text = MyController.GetAlertMessageForTopListBox();

                AddAlertMsg(smoothScrollBoxTop, topList);

                if ((topList == null) || (topList.Count <= 0))
                {
                    _logger.LogWarn("KioskViewActivated - only configured to use top scroll box, but no entries are available for display");
                }

                transparentLabelBottomScrollBox.Visible = false;
                smoothScrollBoxBottom.Visible = false;
            }

            // Runs last, after every control for this activation has been set up.
            PlayAudio();
        }
        #endregion //IKioskViewTransition Members

        #region UI helper methods
        /// <summary>
        /// This method is updating buttons based on xml file
        /// </summary>
        private void UpdateGraphics()
        {
            // A missing attribute returns "" and replaces the designer's message key. Both the
            // base message area and the alternate label get the same key, so whichever one is
            // shown displays the same text.
            string MessageKey = _viewSettings.Navigator.GetAttribute("MessageTextKey", "");
            this.MessageTextKey = MessageKey;
            alternateMessageLabel.TextDatabaseKey = MessageKey;

            bool useMessageBox = true;
            // Defaults to true when the attribute is absent or empty. Otherwise the comparison
            // ignores case, so "TRUE" gives true and "yes" gives false.
            string useMessageBoxStr = _viewSettings.Navigator.GetAttribute("UseMessageBox", "");
            if (!String.IsNullOrEmpty(useMessageBoxStr))
            {
                useMessageBox = (useMessageBoxStr.ToLower() == "true");
            }
            this.MessageVisible = useMessageBox;
            // Exactly one of the base message area and alternateMessageLabel is visible at a time.
            alternateMessageLabel.Visible = (useMessageBox == false);

            _useInternalVersionLabel = false;
            string useInternalVersionLabel = _viewSettings.Navigator.GetAttribute("UseInternalVersionLabel", "");
            if (!String.IsNullOrEmpty(useInternalVersionLabel))
            {
                _useInternalVersionLabel = (useInternalVersionLabel.ToLower() == "true");
            }
            VersionLabel.Visible = _useInternalVersionLabel;
            // The version text is filled in even while the label is hidden, so that turning it
            // visible later shows current text.
            VersionLabel.Text = VersionService.ProductVersion;

            // Both attributes are comma-separated lists, matched to buttons by position.
            String ButtonKeyCSVs = _viewSettings.Navigator.GetAttribute("ButtonDatabaseKey", "");
            String LabelKeyCSVs = _viewSettings.Navigator.GetAttribute("LabelDatabaseKey", "");
            
            // With no button keys at all, every button and every label is hidden.
            if (String.IsNullOrEmpty(ButtonKeyCSVs))
            {
                for (int i = 0; i < _buttons.Length; i++)
                {
                    _buttons[i].Visible = false;
                    _buttonLabels[i].Visible = false;
                }
            }
            else
            {
                 // split the button key csvs into individual strings
                String[] bKeys = ButtonKeyCSVs.Split(',');
                // An empty LabelDatabaseKey splits into a single "" entry, so every label fails
                // the check below and is hidden. For example, ButtonDatabaseKey "A,,C" with
                // LabelDatabaseKey "L1" gives Button1 key A with label L1, hides Button2 and its
                // label, and shows Button3 with key C while its label stays hidden.
                String[] lKeys = LabelKeyCSVs.Split(',');

                for (int i = 0; i < _buttons.Length; i++)
                {
                    // Missing entries, whether from a shorter list or from ",," gaps, hide both
                    // the button and its label.
                    if (i >= bKeys.Length || String.IsNullOrEmpty(bKeys[i]))
                    {
                        _buttons[i].Visible = false;
                        _buttonLabels[i].Visible = false;
                    }
                    else
                    {
                        _buttons[i].DatabaseKey = bKeys[i];
                        _buttons[i].Visible = true;

                        if (i >= lKeys.Length || String.IsNullOrEmpty(lKeys[i]))
                        {
                            _buttonLabels[i].Visible = false;
                        }
                        else
                        {
                            // Only the text key is set on this path. The label's Visible property
                            // is left as it is.
                            _buttonLabels[i].TextDatabaseKey = lKeys[i];                            
                        }
                    }
                }
            }

            // Every key defaults to "" when its attribute is missing. That empty value overwrites
            // the image keys set in the designer for both scroll boxes.
            string backgroundKey = _viewSettings.Navigator.GetAttribute("BackgroundImageKey", "");
            string upKey = _viewSettings.Navigator.GetAttribute("UpButtonImageKey", "");
            string downKey = _viewSettings.Navigator.GetAttribute("DownButtonImageKey", "");
            string scrollBarKey = _viewSettings.Navigator.GetAttribute("VerticalScrollBarImageKey", "");
            string scrollKnobKey = _viewSettings.Navigator.GetAttribute("ScrollKnobImageKey", "");

            smoothScrollBoxTop.ImageKeyBackground = backgroundKey;
            smoothScrollBoxBottom.ImageKeyBackground = backgroundKey;
            smoothScrollBoxTop.ImageKeyDownButton = downKey;
            smoothScrollBoxBottom.ImageKeyDownButton = downKey;
            smoothScrollBoxTop.ImageKeyUpButton = upKey;
            smoothScrollBoxBottom.ImageKeyUpButton = upKey;
            smoothScrollBoxTop.ImageKeyScrollBar = scrollBarKey;
            smoothScrollBoxBottom.ImageKeyScrollBar = scrollBarKey;
            smoothScrollBoxTop.ImageKeyScrollBar = scrollBarKey;
            smoothScrollBoxBottom.ImageKeyScrollBar = scrollBarKey;
            smoothScrollBoxTop.ImageKeyScrollKnob = scrollKnobKey;
            smoothScrollBoxBottom.ImageKeyScrollKnob = scrollKnobKey;
        }

        // This function adds a row of TransparentLabel to the list of rows to be shown on the scroll box.
        private void AddAlertMsg(SmoothScrollBox smoothScrollBoxControl, List<String> alertStrs)
        {
            // Returns without clearing the box. Callers that need an empty box must call
            // RemoveAllRows themselves.
            if (alertStrs == null || alertStrs.Count == 0)
            {
                return;
            }
            // First remove any entries  
            smoothScrollBoxControl.RemoveAllRows(true);

            // Each non-empty string becomes one row holding a single label as wide as the box and
            // 30 pixels high. Null or empty strings are skipped, so 3 entries with one "" produce
            // 2 rows.
            foreach (String alertMsg in alertStrs)
            {
                if (!String.IsNullOrEmpty(alertMsg))
                {
                    // AddControls takes a list of the controls that make up one row. Here each row
                    // has exactly one label.
                    ArrayList rowControls = new ArrayList();

                    TransparentLabel aRow = new TransparentLabel();
                    aRow.FontCategory = TextCategory.DynamicContent;
                    aRow.Size = new Size(smoothScrollBoxControl.Width, 30);
                    aRow.Text = alertMsg;
                    aRow.TextAlign = ContentAlignment.MiddleLeft;
                    aRow.TextColorKey = "Text.White";
                    aRow.Visible = true;

                    rowControls.Add(aRow);

                    smoothScrollBoxControl.AddControls(rowControls); 
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// The password prompt runs before the confirmation, and the controller's work runs only
        /// after both gates pass. The reboot check comes after the work, so the work always runs
        /// before a shutdown.
        /// </summary>
        private void Button1_Click(object sender, System.EventArgs e)
        {
            if (MyController.Button1_SetupPasswordRequired)
            {
                bool passwordDialogFailed = ShowPasswordDialog();
                if (passwordDialogFailed)
                {
                    _logger.LogInfo("Displayed the password dialog but the value enter was invalid or the user canceled the dialog");
                    return;  // do nothing - user failed to enter valid password and dialog is still being displayed
                }
            }

            if (MyController.Button1_ShowAreYouSureDialog)
            {
                // The dialog's buttons are "Yes,No", and this code treats index 1 as No. Any other
                // result, including 0 for Yes, goes on to the work.
                int dialogResult = ShowAreYouSureDialog(MyController.Button1_AreYouSureDialogDbKey);
                if (dialogResult == 1) // we know from above xml that 1 = NO
                {
                    _logger.LogInfo("The user selected No on the Are you sure dialog");
                    return; // do nothing - user failed to select yes
                }
            }

            // Ok, got the password and pressed yes to the are you sure go ahead and do the work associated with the button
            MyController.Button1_DoWork();

            // do we need to reboot as part of the application for button 1
            if (MyController.Button1_RebootRequired)
            {
                // The return skips HandleAction, because the system is being shut down.
                RebootSystem();
                return;
            }

            // Reached only when no reboot is needed. The base form's action handling then takes
            // over.
            this.HandleAction();
        }

        private static void RebootSystem()
        {
            // A single OK button. The shutdown steps below run only after the user closes this
            // dialog, because ShowDialog is modal.
            KioskMessageBox dialog = new KioskMessageBox();
            dialog.LabelDatabaseKeys = "Common.OK";
            dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
            dialog.BackgroundDatabaseKey = "Dialog.Background.Info";
            StringBuilder message = new StringBuilder();
            message.Append(MediaSupport.Instance.GetTextString("FormManifestAlert.RebootRequired"));
            dialog.MessageText = message.ToString();
            dialog.ShowDialog();

            // shutdown the config manager
            // Take ConfigMgr Offline...to keep it from writing to the database while we are shutting down...
            EPXCONFIGLib.IEpxConfig ecm = new EPXCONFIGLib.EpxConfigClass();
            ((EPXCONFIGLib.IEpxConfigGoByeBye)ecm).CloseAllDatabaseConnectionsImmediately();
            // Database connections are closed before the power-off call, as the comment above
            // requires.
            ecm = null;

            // Requests a shutdown with power-off.
            SystemManagementUtils.ShutDown(ShutDownOption.ShutDownAndPowerOff);
        }

        /// <summary>
        /// Follows the same flow as Button1_Click, but uses the controller's Button2 members.
        /// </summary>
        private void Button2_Click(object sender, System.EventArgs e)
        {
            if (MyController.Button2_SetupPasswordRequired)
            {
                bool passwordDialogFailed = ShowPasswordDialog();
                if (passwordDialogFailed)
                {
                    _logger.LogInfo("Displayed the password dialog but the value enter was invalid or the user canceled the dialog");
                    return;  // do nothing - user failed to enter valid password and dialog is still being displayed
                }
            }

            if (MyController.Button2_ShowAreYouSureDialog)
            {
                int dialogResult = ShowAreYouSureDialog(MyController.Button2_AreYouSureDialogDbKey);
                if (dialogResult == 1) // we know from above xml that 1 = NO
                {
                    _logger.LogInfo("The user selected No on the Are you sure dialog");
                    return; // do nothing - user failed to select yes
                }
            }

            // Ok, got the password and pressed yes to the are you sure go ahead and do the work associated with the button
            MyController.Button2_DoWork();

            // do we need to reboot as part of the application for button 2
            if (MyController.Button2_RebootRequired)
            {
                RebootSystem();
                return;
            }
            this.HandleAction();
        }

        /// <summary>
        /// Follows the same flow as Button1_Click, but uses the controller's Button3 members.
        /// </summary>
        private void Button3_Click(object sender, System.EventArgs e)
        {
            if (MyController.Button3_SetupPasswordRequired)
            {
                bool passwordDialogFailed = ShowPasswordDialog();
                if (passwordDialogFailed)
                {
                    _logger.LogInfo("Displayed the password dialog but the value enter was invalid or the user canceled the dialog");
                    return;  // do nothing - user failed to enter valid password and dialog is still being displayed
                }
            }

            if (MyController.Button3_ShowAreYouSureDialog)
            {
                int dialogResult = ShowAreYouSureDialog(MyController.Button3_AreYouSureDialogDbKey);
                if (dialogResult == 1) // we know from above xml that 1 = NO
                {
                    _logger.LogInfo("The user selected No on the Are you sure dialog");
                    return; // do nothing - user failed to select yes
                }
            }

            // Ok, got the password and pressed yes to the are you sure go ahead and do the work associated with the button
            MyController.Button3_DoWork();

            // do we need to reboot as part of the application for button 3
            if (MyController.Button3_RebootRequired)
            {
                RebootSystem();
                return;
            }

            this.HandleAction();
        }

        /// <summary>
        /// Returns the ButtonPressed index of the modal Yes/No box. The caller treats 1 as No.
        /// </summary>
        private int ShowAreYouSureDialog(String areYouSureDialogDbKey)
        {
            KioskMessageBox areYouSureDialog = new KioskMessageBox();
            areYouSureDialog.LabelDatabaseKeys = "Common.Yes,Common.No";
            areYouSureDialog.ButtonDatabaseKeys = "Dialog.Button.Yes,Dialog.Button.No";
            areYouSureDialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
            // The key is first resolved through the media text lookup, and the result is then used
            // as the message key.
            areYouSureDialog.MessageDatabaseKey = _mm.GetTextString(areYouSureDialogDbKey);
            areYouSureDialog.ShowDialog();
            return areYouSureDialog.ButtonPressed;
        }

        /// <summary>
        /// Returns true when the user cancels and false on a match. The result means "failed", so
        /// callers return early when it is true.
        /// </summary>
        private bool ShowPasswordDialog()
        {
            bool MissMatchOrUserCancel = true;
            string keyboardTitle = "FormManifestAlert.SetupPasswordPrompt";
            // Keeps prompting until the typed text matches or the user cancels. If SetupPassword
            // is null, string.Equals never matches and only Cancel can end the loop.
            while (MissMatchOrUserCancel)
            {
                // A new keyboard is created on each try, so no text is carried over from the
                // previous attempt.
                NumericKeyboard messKeyboard = new NumericKeyboard();
                messKeyboard.SetPasswordMode(true);
                messKeyboard.TitleDatabaseKey = keyboardTitle;
                messKeyboard.ShowDialog();
                if (messKeyboard.DialogResult == DialogResult.Cancel)
                {
                    break;  // user clicked cancel - break out of while
                }
                if (messKeyboard.GetPlainText().Equals(MyController.SetupPassword))
                {
                    MissMatchOrUserCancel = false; //break loop
                }
                // After the first miss, the title switches to the invalid-password prompt for
                // every later attempt. On a match the loop ends before the new title is used.
                keyboardTitle = "Keyboard.InvalidSetupPassword";
            }
            return MissMatchOrUserCancel;
        }


        #endregion //Events

        #region IKioskFormBaseSettings overrides

        /// <summary>
        /// IKioskFormBaseSettings - StartOverVisible
        /// </summary>
        public override bool StartOverVisible
        {
            // Hides the start-over navigation for this form.
            get { return false; }
        }

        /// <summary>
        /// IKioskFormBaseSettings - PreviousButtonVisible
        /// </summary>
        public override bool PreviousVisible
        {
            // Hides the previous-screen navigation for this form.
            get { return false; }
        }

        #endregion

        #region IKioskVersionLabelSettings overrides

        /// <summary>
        /// Property VersionLabelVisible. The common version label is hidden when the form's own version label is used.
        /// </summary>
        public bool VersionLabelVisible { get { return !_useInternalVersionLabel; } }
        #endregion


        #region IController Interface

        /// <summary>
        /// Interface IController
        /// </summary>    
        public interface IController
        {
            /// <summary>
            /// Set by InitializeKioskFormView before the controller's own initialization is called.
            /// </summary>
            ViewSettings MyViewSettings { get; set; }

            ViewChange InitializeKioskFormView();

            String GetAlertMessageForTopListBox();

            /// <summary>
            /// May return null or an empty list. KioskViewActivated treats both as no entries.
            /// </summary>
            List<String> GetAlertEntriesForTopListBox();

            /// <summary>
            /// When false, only the top box is used and the bottom list is still fetched but
            /// ignored.
            /// </summary>
            bool UsingBottomListBox { get; }

            String GetAlertMessageForBottomListBox();

            List<String> GetAlertEntriesForBottomListBox();

            /// <summary>
            /// Compared with the plain text typed into the numeric keyboard using string.Equals.
            /// </summary>
            String SetupPassword { get; }

            /// <summary>
            /// The five Button1 members are read in order by Button1_Click: password needed,
            /// confirmation needed, confirmation text key, the work itself, then the reboot
            /// decision.
            /// </summary>
            bool Button1_SetupPasswordRequired { get; }
            bool Button1_ShowAreYouSureDialog { get; }
            String Button1_AreYouSureDialogDbKey { get; }
            void Button1_DoWork();
            /// <summary>
            /// Read after Button1_DoWork returns, so the work can change it.
            /// </summary>
            bool Button1_RebootRequired { get; }

            /// <summary>
            /// These members follow the same pattern as the Button1 group and are read by
            /// Button2_Click.
            /// </summary>
            bool Button2_SetupPasswordRequired { get; }
            bool Button2_ShowAreYouSureDialog { get; }
            String Button2_AreYouSureDialogDbKey { get; }
            void Button2_DoWork();
            bool Button2_RebootRequired { get; }

            /// <summary>
            /// These members follow the same pattern as the Button1 group and are read by
            /// Button3_Click.
            /// </summary>
            bool Button3_SetupPasswordRequired { get; }
            bool Button3_ShowAreYouSureDialog { get; }
            String Button3_AreYouSureDialogDbKey { get; }
            void Button3_DoWork();
            bool Button3_RebootRequired { get; }
        }

        #endregion
    }
}
