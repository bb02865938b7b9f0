/*
 * Shows an alert screen on the XL station: up to two scrolling lists of alert lines supplied by
 * the FormManifestAlert controller, and up to three action buttons whose images and captions come
 * from the view's navigator attributes. The settings constructor hides the tab bar and groups the
 * buttons and labels into parallel arrays, so UpdateGraphics can configure them by index. On
 * activation UpdateGraphics runs first, then the lists are rebuilt and laid out from what the
 * controller returns. Every button click follows one order: optional setup password, optional
 * yes/no confirmation, the controller's work for that button, then either a reboot or
 * HandleAction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.GUIComponents;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Views.MainScreen;
using Velneto.PM.Views.Keyboards;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Logging;
using static Velneto.PM.Views.MainScreen.FormManifestAlert;


namespace Velneto.DPS.Main
{
    /// <summary>
    /// Summary description for FormManifestAlertXL.
    /// </summary>
    public class FormManifestAlertXL : FormDPSBaseXL, IKioskViewTransition, IKioskVersionLabelSettings, IKioskActionHandler
    {
        /// <summary>
        /// Kept from the constructor; handed to the controller in InitializeKioskFormView and read
        /// for attributes in UpdateGraphics.
        /// </summary>
        private ViewSettings _viewSettings = null;
        private LoggingHelper _logger = null;
        /// <summary>
        /// Used only to resolve the confirmation dialog's text key.
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance;
        /// <summary>
        /// Stays false in this class, so VersionLabelVisible reports true.
        /// </summary>
        private bool _useInternalVersionLabel = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Parallel arrays: index i pairs Button(i+1) with lblButton(i+1) and with the i-th entry
        /// of the comma lists read in UpdateGraphics.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton[] _buttons;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel[] _buttonLabels;

        private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox smoothScrollBoxTop;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelTopScrollBox;
        private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox smoothScrollBoxBottom;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelBottomScrollBox;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox startupPlatform;
        protected Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblTitle;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblButton1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton Button1;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblButton2;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblButton3;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton Button3;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton Button2;
        public FormManifestAlertXL()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _logger = new LoggingHelper("FormManifestSWAlert");
        }

        public FormManifestAlertXL(ViewSettings settings) : base(settings)
        {
            _logger = new LoggingHelper("FormManifestSWAlert");

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _viewSettings = settings;
            // Built after InitializeComponent, because that call creates the controls the arrays
            // hold.
            _buttons = new Velneto.RetailPlatform.Gui.WinForm.ImageButton[] { this.Button1, this.Button2, this.Button3 };
            _buttonLabels = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel[] { this.lblButton1, this.lblButton2, this.lblButton3 };
            // The station's tabs are hidden on this screen; with them hidden, the base's
            // ConfigureLanguageButton also leaves the language button alone.
            this.NavigationButtonsVisible(false);
        }

        /// <summary>
        /// Direct cast of the base controller; throws if the controller is not a
        /// FormManifestAlert.IController.
        /// </summary>
        private FormManifestAlert.IController MyController
        {
            get {return (FormManifestAlert.IController) base.Controller;}
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.smoothScrollBoxTop = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.transparentLabelTopScrollBox = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.smoothScrollBoxBottom = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.transparentLabelBottomScrollBox = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.startupPlatform = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lblTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblButton1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Button1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblButton2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Button2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblButton3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.Button3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // smoothScrollBoxTop
            // 
            this.smoothScrollBoxTop.BackColor = System.Drawing.Color.Black;
            this.smoothScrollBoxTop.BorderAroundScrollList = 1;
            this.smoothScrollBoxTop.BorderBetweenControls = 10;
            this.smoothScrollBoxTop.BorderBetweenRows = 5;
            this.smoothScrollBoxTop.HideScrollBar = false;
            this.smoothScrollBoxTop.ImageKeyBackground = "CommonForm.scrollBoxBackground";
            this.smoothScrollBoxTop.ImageKeyDivider = "CommonForm.scrollBoxLine";
            this.smoothScrollBoxTop.ImageKeyDownButton = "CommonForm.btnScrollDownBig";
            this.smoothScrollBoxTop.ImageKeyScrollBar = "CommonForm.scrollBar";
            this.smoothScrollBoxTop.ImageKeyScrollKnob = "CommonForm.btnScrollTrackerBig";
            this.smoothScrollBoxTop.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScrollBoxTop.ImageKeyUpButton = "CommonForm.btnScrollUpBig";
            this.smoothScrollBoxTop.Location = new System.Drawing.Point(300, 257);
            this.smoothScrollBoxTop.Name = "smoothScrollBoxTop";
            this.smoothScrollBoxTop.NumberOfSelectedRow = -1;
            this.smoothScrollBoxTop.PauseLayoutRedrawing = false;
            this.smoothScrollBoxTop.ScrollingAmount = 1;
            this.smoothScrollBoxTop.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Auto;
            this.smoothScrollBoxTop.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.smoothScrollBoxTop.ScrollingSpeed = 0;
            this.smoothScrollBoxTop.ScrollingSteps = 5;
            this.smoothScrollBoxTop.Size = new System.Drawing.Size(771, 265);
            this.smoothScrollBoxTop.TabIndex = 33;
            this.smoothScrollBoxTop.UseDeselection = true;
            this.smoothScrollBoxTop.UseDividers = false;
            this.smoothScrollBoxTop.UseScrollWrap = false;
            this.smoothScrollBoxTop.UseSelectedRow = false;
            this.smoothScrollBoxTop.UseSelectionAlwaysVisible = false;
            this.smoothScrollBoxTop.UseSlideScrolling = false;
            this.smoothScrollBoxTop.UseSnapToGrid = true;
            this.smoothScrollBoxTop.UseTopRowAlwaysSelected = false;
            // 
            // transparentLabelTopScrollBox
            // 
            this.transparentLabelTopScrollBox.DatabaseKey = "";
            this.transparentLabelTopScrollBox.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabelTopScrollBox.FontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_Background;
            this.transparentLabelTopScrollBox.ForeColor = System.Drawing.Color.Black;
            this.transparentLabelTopScrollBox.IdentifierForControl = null;
            this.transparentLabelTopScrollBox.Location = new System.Drawing.Point(300, 160);
            this.transparentLabelTopScrollBox.Name = "transparentLabelTopScrollBox";
            this.transparentLabelTopScrollBox.Size = new System.Drawing.Size(770, 85);
            this.transparentLabelTopScrollBox.StaticContentControl = true;
            this.transparentLabelTopScrollBox.TabIndex = 34;
            this.transparentLabelTopScrollBox.Text = "labelTop";
            this.transparentLabelTopScrollBox.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.transparentLabelTopScrollBox.TextAlignLocked = false;
            this.transparentLabelTopScrollBox.TextColorKey = "Dialog.ButtonText";
            this.transparentLabelTopScrollBox.TextDatabaseKey = "";
            this.transparentLabelTopScrollBox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_Background;
            this.transparentLabelTopScrollBox.TextMargin = 0;
            this.transparentLabelTopScrollBox.TextOpacity = 255;
            this.transparentLabelTopScrollBox.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelTopScrollBox.TextUseParentText = true;
            this.transparentLabelTopScrollBox.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // smoothScrollBoxBottom
            // 
            this.smoothScrollBoxBottom.BackColor = System.Drawing.Color.Black;
            this.smoothScrollBoxBottom.BorderAroundScrollList = 1;
            this.smoothScrollBoxBottom.BorderBetweenControls = 10;
            this.smoothScrollBoxBottom.BorderBetweenRows = 10;
            this.smoothScrollBoxBottom.HideScrollBar = false;
            this.smoothScrollBoxBottom.ImageKeyBackground = "CommonForm.scrollBoxBackground";
            this.smoothScrollBoxBottom.ImageKeyDivider = "CommonForm.scrollBoxLine";
            this.smoothScrollBoxBottom.ImageKeyDownButton = "CommonForm.btnScrollDownBig";
            this.smoothScrollBoxBottom.ImageKeyScrollBar = "CommonForm.scrollBar";
            this.smoothScrollBoxBottom.ImageKeyScrollKnob = "CommonForm.btnScrollTrackerBig";
            this.smoothScrollBoxBottom.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScrollBoxBottom.ImageKeyUpButton = "CommonForm.btnScrollUpBig";
            this.smoothScrollBoxBottom.Location = new System.Drawing.Point(300, 631);
            this.smoothScrollBoxBottom.Name = "smoothScrollBoxBottom";
            this.smoothScrollBoxBottom.NumberOfSelectedRow = -1;
            this.smoothScrollBoxBottom.PauseLayoutRedrawing = false;
            this.smoothScrollBoxBottom.ScrollingAmount = 1;
            this.smoothScrollBoxBottom.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Auto;
            this.smoothScrollBoxBottom.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Vertical;
            this.smoothScrollBoxBottom.ScrollingSpeed = 0;
            this.smoothScrollBoxBottom.ScrollingSteps = 5;
            this.smoothScrollBoxBottom.Size = new System.Drawing.Size(771, 265);
            this.smoothScrollBoxBottom.TabIndex = 35;
            this.smoothScrollBoxBottom.UseDeselection = true;
            this.smoothScrollBoxBottom.UseDividers = false;
            this.smoothScrollBoxBottom.UseScrollWrap = false;
            this.smoothScrollBoxBottom.UseSelectedRow = false;
            this.smoothScrollBoxBottom.UseSelectionAlwaysVisible = false;
            this.smoothScrollBoxBottom.UseSlideScrolling = false;
            this.smoothScrollBoxBottom.UseSnapToGrid = true;
            this.smoothScrollBoxBottom.UseTopRowAlwaysSelected = false;
            // 
            // transparentLabelBottomScrollBox
            // 
            this.transparentLabelBottomScrollBox.DatabaseKey = "";
            this.transparentLabelBottomScrollBox.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.transparentLabelBottomScrollBox.FontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_Background;
            this.transparentLabelBottomScrollBox.ForeColor = System.Drawing.Color.Black;
            this.transparentLabelBottomScrollBox.IdentifierForControl = null;
            this.transparentLabelBottomScrollBox.Location = new System.Drawing.Point(300, 534);
            this.transparentLabelBottomScrollBox.Name = "transparentLabelBottomScrollBox";
            this.transparentLabelBottomScrollBox.Size = new System.Drawing.Size(770, 85);
            this.transparentLabelBottomScrollBox.StaticContentControl = true;
            this.transparentLabelBottomScrollBox.TabIndex = 36;
            this.transparentLabelBottomScrollBox.Text = "labelbottom";
            this.transparentLabelBottomScrollBox.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.transparentLabelBottomScrollBox.TextAlignLocked = false;
            this.transparentLabelBottomScrollBox.TextColorKey = "Dialog.ButtonText";
            this.transparentLabelBottomScrollBox.TextDatabaseKey = "";
            this.transparentLabelBottomScrollBox.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_Background;
            this.transparentLabelBottomScrollBox.TextMargin = 0;
            this.transparentLabelBottomScrollBox.TextOpacity = 255;
            this.transparentLabelBottomScrollBox.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelBottomScrollBox.TextUseParentText = true;
            this.transparentLabelBottomScrollBox.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // startupPlatform
            // 
            this.startupPlatform.DatabaseKey = "FormStartupServicesXL.StartupPlatform";
            this.startupPlatform.IdentifierForControl = "FormStartupServicesXL.StartupPlatform";
            this.startupPlatform.Location = new System.Drawing.Point(0, -9);
            this.startupPlatform.Name = "startupPlatform";
            this.startupPlatform.Size = new System.Drawing.Size(1920, 1080);
            this.startupPlatform.StaticContentControl = false;
            this.startupPlatform.TabIndex = 42;
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.DatabaseKey = "FormManifestSWAlert.Message";
            this.lblTitle.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_Background;
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblTitle.IdentifierForControl = null;
            this.lblTitle.Location = new System.Drawing.Point(300, 32);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(770, 40);
            this.lblTitle.StaticContentControl = true;
            this.lblTitle.TabIndex = 210;
            this.lblTitle.Text = "label";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTitle.TextAlignLocked = false;
            this.lblTitle.TextColorKey = null;
            this.lblTitle.TextDatabaseKey = "FormManifestSWAlert.Message";
            this.lblTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_Background;
            this.lblTitle.TextMargin = 0;
            this.lblTitle.TextOpacity = 255;
            this.lblTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblTitle.TextUseParentText = true;
            this.lblTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblButton1
            // 
            this.lblButton1.DatabaseKey = "FormManifestSWAlert.RemindLater";
            this.lblButton1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_Button;
            this.lblButton1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblButton1.IdentifierForControl = null;
            this.lblButton1.Location = new System.Drawing.Point(1340, 260);
            this.lblButton1.Name = "lblButton1";
            this.lblButton1.Size = new System.Drawing.Size(300, 85);
            this.lblButton1.StaticContentControl = true;
            this.lblButton1.TabIndex = 226;
            this.lblButton1.Text = "label";
            this.lblButton1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblButton1.TextAlignLocked = false;
            this.lblButton1.TextColorKey = null;
            this.lblButton1.TextDatabaseKey = "FormManifestSWAlert.RemindLater";
            this.lblButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_Button;
            this.lblButton1.TextMargin = 0;
            this.lblButton1.TextOpacity = 255;
            this.lblButton1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblButton1.TextUseParentText = true;
            this.lblButton1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Button1
            // 
            this.Button1.DatabaseKey = "FormManifestAlert.RemindMeLater";
            this.Button1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_ImageButton;
            this.Button1.Hilighted = false;
            this.Button1.IdentifierForControl = null;
            this.Button1.Location = new System.Drawing.Point(1240, 260);
            this.Button1.Name = "Button1";
            this.Button1.SecureLogging = false;
            this.Button1.Size = new System.Drawing.Size(85, 85);
            this.Button1.StaticContentControl = true;
            this.Button1.TabIndex = 225;
            this.Button1.Text = null;
            this.Button1.TextAlignLocked = false;
            this.Button1.TextColorKey = null;
            this.Button1.TextDatabaseKey = null;
            this.Button1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_ImageButton;
            this.Button1.TextMargin = 0;
            this.Button1.TextOpacity = 255;
            this.Button1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button1.TextUseParentText = false;
            this.Button1.Trimming = System.Drawing.StringTrimming.Word;
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            // 
            // lblButton2
            // 
            this.lblButton2.DatabaseKey = "FormManifestSWAlert.RemindOneWeek";
            this.lblButton2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblButton2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_Button;
            this.lblButton2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblButton2.IdentifierForControl = null;
            this.lblButton2.Location = new System.Drawing.Point(1340, 400);
            this.lblButton2.Name = "lblButton2";
            this.lblButton2.Size = new System.Drawing.Size(300, 85);
            this.lblButton2.StaticContentControl = true;
            this.lblButton2.TabIndex = 228;
            this.lblButton2.Text = "label";
            this.lblButton2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblButton2.TextAlignLocked = false;
            this.lblButton2.TextColorKey = null;
            this.lblButton2.TextDatabaseKey = "FormManifestSWAlert.RemindOneWeek";
            this.lblButton2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_Button;
            this.lblButton2.TextMargin = 0;
            this.lblButton2.TextOpacity = 255;
            this.lblButton2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblButton2.TextUseParentText = true;
            this.lblButton2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Button2
            // 
            this.Button2.DatabaseKey = "FormManifestAlert.RemindMeInAWeek";
            this.Button2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_ImageButton;
            this.Button2.Hilighted = false;
            this.Button2.IdentifierForControl = null;
            this.Button2.Location = new System.Drawing.Point(1240, 400);
            this.Button2.Name = "Button2";
            this.Button2.SecureLogging = false;
            this.Button2.Size = new System.Drawing.Size(85, 85);
            this.Button2.StaticContentControl = true;
            this.Button2.TabIndex = 227;
            this.Button2.Text = null;
            this.Button2.TextAlignLocked = false;
            this.Button2.TextColorKey = null;
            this.Button2.TextDatabaseKey = null;
            this.Button2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_ImageButton;
            this.Button2.TextMargin = 0;
            this.Button2.TextOpacity = 255;
            this.Button2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button2.TextUseParentText = false;
            this.Button2.Trimming = System.Drawing.StringTrimming.Word;
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            // 
            // lblButton3
            // 
            this.lblButton3.DatabaseKey = "FormManifestSettingsAlert.UseBackup";
            this.lblButton3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblButton3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_Button;
            this.lblButton3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblButton3.IdentifierForControl = null;
            this.lblButton3.Location = new System.Drawing.Point(1340, 540);
            this.lblButton3.Name = "lblButton3";
            this.lblButton3.Size = new System.Drawing.Size(300, 85);
            this.lblButton3.StaticContentControl = true;
            this.lblButton3.TabIndex = 230;
            this.lblButton3.Text = "label";
            this.lblButton3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblButton3.TextAlignLocked = false;
            this.lblButton3.TextColorKey = null;
            this.lblButton3.TextDatabaseKey = "FormManifestSettingsAlert.UseBackup";
            this.lblButton3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_Button;
            this.lblButton3.TextMargin = 0;
            this.lblButton3.TextOpacity = 255;
            this.lblButton3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblButton3.TextUseParentText = true;
            this.lblButton3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // Button3
            // 
            this.Button3.DatabaseKey = "FormManifestAlert.UseBackupSettings";
            this.Button3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_ImageButton;
            this.Button3.Hilighted = false;
            this.Button3.IdentifierForControl = null;
            this.Button3.Location = new System.Drawing.Point(1240, 540);
            this.Button3.Name = "Button3";
            this.Button3.SecureLogging = false;
            this.Button3.Size = new System.Drawing.Size(85, 85);
            this.Button3.StaticContentControl = true;
            this.Button3.TabIndex = 229;
            this.Button3.Text = null;
            this.Button3.TextAlignLocked = false;
            this.Button3.TextColorKey = null;
            this.Button3.TextDatabaseKey = null;
            this.Button3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_ImageButton;
            this.Button3.TextMargin = 0;
            this.Button3.TextOpacity = 255;
            this.Button3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.Button3.TextUseParentText = false;
            this.Button3.Trimming = System.Drawing.StringTrimming.Word;
            this.Button3.Click += new System.EventHandler(this.Button3_Click);
            // 
            // FormManifestAlertXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1062);
            this.Controls.Add(this.lblButton3);
            this.Controls.Add(this.Button3);
            this.Controls.Add(this.lblButton2);
            this.Controls.Add(this.Button2);
            this.Controls.Add(this.lblButton1);
            this.Controls.Add(this.Button1);
            this.Controls.Add(this.transparentLabelTopScrollBox);
            this.Controls.Add(this.transparentLabelBottomScrollBox);
            this.Controls.Add(this.smoothScrollBoxTop);
            this.Controls.Add(this.smoothScrollBoxBottom);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.startupPlatform);
            this.Name = "FormManifestAlertXL";
            this.Text = "FormManifestAlertXL";
            this.Controls.SetChildIndex(this.startupPlatform, 0);
            this.Controls.SetChildIndex(this.backgroundPanel, 0);
            this.Controls.SetChildIndex(this.btnAdmin, 0);
            this.Controls.SetChildIndex(this.btnDevices, 0);
            this.Controls.SetChildIndex(this.btnAlarms, 0);
            this.Controls.SetChildIndex(this.btnLanguage, 0);
            this.Controls.SetChildIndex(this.btnPreview, 0);
            this.Controls.SetChildIndex(this.btnManageOrders, 0);
            this.Controls.SetChildIndex(this.btnEnterOrder, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.smoothScrollBoxBottom, 0);
            this.Controls.SetChildIndex(this.smoothScrollBoxTop, 0);
            this.Controls.SetChildIndex(this.transparentLabelBottomScrollBox, 0);
            this.Controls.SetChildIndex(this.transparentLabelTopScrollBox, 0);
            this.Controls.SetChildIndex(this.Button1, 0);
            this.Controls.SetChildIndex(this.lblButton1, 0);
            this.Controls.SetChildIndex(this.Button2, 0);
            this.Controls.SetChildIndex(this.lblButton2, 0);
            this.Controls.SetChildIndex(this.Button3, 0);
            this.Controls.SetChildIndex(this.lblButton3, 0);
            ((System.ComponentModel.ISupportInitialize)(this.backgroundPanel)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

        // IKioskViewTransition
        public override ViewChange InitializeKioskFormView()
        {
            // The settings are set before the controller's own InitializeKioskFormView runs, and
            // its ViewChange is returned unchanged.
            MyController.MyViewSettings = _viewSettings;
            return MyController.InitializeKioskFormView();
        }

        public void KioskViewActivated()
        {
            // Button and scroll-box images are applied before any rows are added.
            UpdateGraphics();

            try
            {
                // Both lists are emptied and the bottom one hidden first, so every layout below
                // starts from the same state. This matters because AddAlertMsg returns without
                // clearing when it gets no entries.
                smoothScrollBoxTop.RemoveAllRows(true);
                smoothScrollBoxBottom.RemoveAllRows(true);
                transparentLabelBottomScrollBox.Visible = false;
                smoothScrollBoxBottom.Visible = false;

                var topListAlerts = MyController.GetAlertEntriesForTopListBox();
                var bottomListAlerts = MyController.GetAlertEntriesForBottomListBox();

                // In two-list mode, top entries get the 265 px top box, and the bottom box appears
                // only when it has entries of its own. Bottom entries alone are shown in the top
                // box, 537 px tall, under the bottom list's message. With neither, only a warning
                // is logged. Example: 0 top and 4 bottom entries show one 537 px box with 4 lines.
                if (MyController.UsingBottomListBox)
                { 
                    int topListEntryCnt = 0;
                    int bottomListEntryCnt = 0;

                    // A null list and an empty list both count as 0.
                    if (topListAlerts != null && topListAlerts.Count > 0)
                    {
                        topListEntryCnt = topListAlerts.Count;
                    }

                    if (bottomListAlerts != null && bottomListAlerts.Count > 0)
                    {
                        bottomListEntryCnt = bottomListAlerts.Count;
                    }

                    if (topListEntryCnt > 0)
                    {
                        transparentLabelTopScrollBox.Text = MyController.GetAlertMessageForTopListBox();

                        AddAlertMsg(smoothScrollBoxTop, topListAlerts);

                        // Size and location are reset each time because other branches make the
                        // top box taller.
                        smoothScrollBoxTop.Size = new System.Drawing.Size(771, 265);
                        smoothScrollBoxTop.Location = new System.Drawing.Point(300, 257);

                        if (bottomListEntryCnt > 0)
                        {
                            transparentLabelBottomScrollBox.Text = MyController.GetAlertMessageForBottomListBox();

                            AddAlertMsg(smoothScrollBoxBottom, bottomListAlerts);

                            transparentLabelBottomScrollBox.Visible = true;
                            smoothScrollBoxBottom.Visible = true;
                        }
                        else
                        {
                            transparentLabelBottomScrollBox.Visible = false;
                            smoothScrollBoxBottom.Visible = false;
                        }
                    }
                    else if (bottomListEntryCnt > 0)
                    {
                        // Move bottom list up into the location where the top list alert is normally displayed
                        transparentLabelTopScrollBox.Text = MyController.GetAlertMessageForBottomListBox();

                        // The bottom list's entries fill the top box, so no empty box sits above
                        // them.
                        AddAlertMsg(smoothScrollBoxTop, bottomListAlerts);

                        smoothScrollBoxTop.Size = new System.Drawing.Size(771, 537);
                        smoothScrollBoxTop.Location = new System.Drawing.Point(300, 257);
                        transparentLabelBottomScrollBox.Visible = false;
                        smoothScrollBoxBottom.Visible = false;
                    }
                    else
                    {
                        _logger.LogWarn("KioskViewActivated - configured to use both scroll boxes, but no entries are available for display in either scroll box");
                    }
                }
                else
                {
                    // Single-list mode always uses the full-height top box and sets its message
                    // even when there are no entries.
                    transparentLabelTopScrollBox.Text = MyController.GetAlertMessageForTopListBox();

                    AddAlertMsg(smoothScrollBoxTop, topListAlerts);

                    smoothScrollBoxTop.Size = new System.Drawing.Size(771, 537);
                    smoothScrollBoxTop.Location = new System.Drawing.Point(300, 257);

                    if (topListAlerts == null || topListAlerts.Count <= 0)
                    {
                        _logger.LogWarn("KioskViewActivated - only configured to use top scroll box, but no entries are available for display");
                    }

                    transparentLabelBottomScrollBox.Visible = false;
                    smoothScrollBoxBottom.Visible = false;
                }
    
            }
            catch (Exception e)
            {
                // Any failure while filling the lists is logged, and the view stays as far as it
                // got.
                _logger.LogErr("Exception occurred while initializing the form. {0}", e.ToString());
            }
        }
        /// <summary>
        /// Reads the navigator attributes that customise the view. ButtonDatabaseKey and
        /// LabelDatabaseKey are comma lists matched by position to the three buttons. With "K1,K2"
        /// and "L1", button 1 gets K1 and L1, button 2 gets K2 with its label hidden, and button 3
        /// is hidden with its label. An empty ButtonDatabaseKey hides all three buttons and labels.
        /// </summary>
        private void UpdateGraphics()
        {
            try
            {
                string alertTextKey = _viewSettings.Navigator.GetAttribute("MessageTextKey", "");

                // The title keeps its designer key unless MessageTextKey is present and non-empty.
                if (alertTextKey != null && alertTextKey.Length > 0)
                {
                    lblTitle.DatabaseKey = alertTextKey;
                }

                string buttonDatabaseKeyAttribute = _viewSettings.Navigator.GetAttribute("ButtonDatabaseKey", "");
                string buttonLblDatabaseKeyAttribute = _viewSettings.Navigator.GetAttribute("LabelDatabaseKey", "");

                if (string.IsNullOrEmpty(buttonDatabaseKeyAttribute))
                {
                    for (int i = 0; i < _buttons.Length; ++i)
                    {
                        _buttons[i].Visible = false;
                        _buttonLabels[i].Visible = false;
                    }
                }
                else
                {
                    string[] buttonDatabaseKeys = buttonDatabaseKeyAttribute.Split(',');
                    string[] buttonLblDatabaseKeys = buttonLblDatabaseKeyAttribute.Split(',');
                    for (int i = 0; i < _buttons.Length; ++i)
                    {
                        // A missing or empty position hides both the button and its label.
                        if (i >= buttonDatabaseKeys.Length || string.IsNullOrEmpty(buttonDatabaseKeys[i]))
                        {
                            _buttons[i].Visible = false;
                            _buttonLabels[i].Visible = false;
                        }
                        else
                        {
                            _buttons[i].DatabaseKey = buttonDatabaseKeys[i];
                            _buttons[i].Visible = true;
                            if (i >= buttonLblDatabaseKeys.Length || string.IsNullOrEmpty(buttonLblDatabaseKeys[i]))
                            {
                                _buttonLabels[i].Visible = false;
                            }
                            else
                            {
                                // Only the caption key is set here; the label's visibility is left
                                // as it was.
                                _buttonLabels[i].TextDatabaseKey = buttonLblDatabaseKeys[i];
                            }
                        }
                    }
                }
            
                // IMAGES
                string backgroundimageKey = _viewSettings.Navigator.GetAttribute("BackgroundImageKey", "");
                string upbuttonImageKey = _viewSettings.Navigator.GetAttribute("UpButtonImageKey", "");
                string downbuttonImageKey = _viewSettings.Navigator.GetAttribute("DownButtonImageKey", "");
                string verticalscrollbarImageKey = _viewSettings.Navigator.GetAttribute("VerticalScrollBarImageKey", "");
                string scrollKnobImageKey = _viewSettings.Navigator.GetAttribute("ScrollKnobImageKey", "");

                // -----------------
                // show
                //-----------------
                smoothScrollBoxTop.ImageKeyBackground = backgroundimageKey;
                // Both boxes take the same image keys, whatever the attributes yield, replacing
                // the designer defaults.
                smoothScrollBoxBottom.ImageKeyBackground = backgroundimageKey;

                smoothScrollBoxTop.ImageKeyDownButton = downbuttonImageKey;
                smoothScrollBoxBottom.ImageKeyDownButton = downbuttonImageKey;

                smoothScrollBoxTop.ImageKeyUpButton = upbuttonImageKey;
                smoothScrollBoxBottom.ImageKeyUpButton = upbuttonImageKey;

                smoothScrollBoxTop.ImageKeyScrollBar = verticalscrollbarImageKey;
                smoothScrollBoxBottom.ImageKeyScrollBar = verticalscrollbarImageKey;

                smoothScrollBoxTop.ImageKeyScrollBar = verticalscrollbarImageKey;
                smoothScrollBoxBottom.ImageKeyScrollBar = verticalscrollbarImageKey;
                smoothScrollBoxTop.ImageKeyScrollKnob = scrollKnobImageKey;
                smoothScrollBoxBottom.ImageKeyScrollKnob = scrollKnobImageKey;


            }
            catch (Exception e)
            {
                _logger.LogErr("Exception occurred while updating the graphics. {0}", e.ToString());
            }

        }

        /// <summary>
        /// Rebuilds a scroll box with one row per non-empty string, each row a single label as wide
        /// as the box and 30 px high. Null and empty entries are skipped, so ["a", "", "b"] gives
        /// two rows. A null or empty list returns before the box is cleared.
        /// </summary>
        private void AddAlertMsg(Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox smoothScrollBoxControl, List<string> alertStrs)
        {
            if (alertStrs == null || alertStrs.Count == 0)
            {
                return;
            }

            try
            {
                smoothScrollBoxControl.RemoveAllRows(true);

                foreach (var entry in alertStrs)
                {
                    if (!String.IsNullOrEmpty(entry))
                    {
                        ArrayList rowControls = new ArrayList();
                        Velneto.RetailPlatform.Gui.WinForm.TransparentLabel label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
                        label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.APEX_Button;
                        label.Size = new System.Drawing.Size(smoothScrollBoxControl.Width, 30);
                        label.Text = entry;
                        label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                        label.TextColorKey = "Text.White";
                        label.Visible = true;
                        rowControls.Add(label);
                        smoothScrollBoxControl.AddControls(rowControls);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception is logged and stops adding rows; rows already added stay in the
                // box.
                _logger.LogErr("Exception occurred while adding an alert. {0}", e.ToString());
            }
        }
        /// <summary>
        /// Button2_Click and Button3_Click follow the same sequence, each reading its own
        /// controller flags.
        /// </summary>
        private void Button1_Click(object sender, EventArgs e)
        {
            if (MyController.Button1_SetupPasswordRequired)
            {
                // ShowPasswordDialog returns true only when the keypad was cancelled, which ends
                // the click here.
                if (ShowPasswordDialog())
                {
                    _logger.LogInfo("Displayed the password dialog but the value enter was invalid or the user canceled the dialog");
                    return;
                }
            }

            if (MyController.Button1_ShowAreYouSureDialog)
            {
                // Index 0 is the dialog's first button, "No", given the key order in
                // ShowAreYouSureDialog.
                if (ShowAreYouSureDialog(MyController.Button1_AreYouSureDialogDbKey) == 0)
                {
                    _logger.LogInfo("The user selected No on the Are you sure dialog");
                    return;
                }
            }

            // The controller's work runs only after both checks have passed or were not required.
            MyController.Button1_DoWork();

            // A reboot takes the place of the normal HandleAction navigation.
            if (MyController.Button1_RebootRequired)
            {
                RebootSystem();
            }
            else
            {
                this.HandleAction();
            }
        }

        /// <summary>
        /// Shows a modal OK box with the reboot message, then restarts through ShutdownHelper once
        /// the box is closed; the box offers no way to decline.
        /// </summary>
        private static void RebootSystem()
        {
            Velneto.DPS.GUIComponents.APEXMessageBox dlg = new Velneto.DPS.GUIComponents.APEXMessageBox();
            dlg.LabelDatabaseKeys = "Common.OK";
            dlg.ButtonDatabaseKeys = "DialogXL.Button.OK";
            dlg.BackgroundDatabaseKey = "DialogXL.Background.Info";

            StringBuilder sb = new StringBuilder();
            sb.Append(MediaSupport.Instance.GetTextString("FormManifestAlert.RebootRequired"));
            dlg.MessageText = sb.ToString();
            dlg.ShowDialog();
            Velneto.PM.AppObjects.ShutdownHelper.Restart();
        }


        /// <summary>
        /// Same order as Button1_Click, using the Button2 flags, password check and work.
        /// </summary>
        private void Button2_Click(object sender, System.EventArgs e)
        {
            if (MyController.Button2_SetupPasswordRequired)
            {
                if (ShowPasswordDialog())
                {
                    _logger.LogInfo("Displayed the password dialog but the value enter was invalid or the user canceled the dialog");
                    return;
                }
            }

            if (MyController.Button2_ShowAreYouSureDialog)
            {
                if (ShowAreYouSureDialog(MyController.Button2_AreYouSureDialogDbKey) == 0)
                {
                    _logger.LogInfo("The user selected No on the Are you sure dialog");
                    return;
                }
            }

            MyController.Button2_DoWork();

            if (MyController.Button2_RebootRequired)
            {
                RebootSystem();
            }
            else
            {
                this.HandleAction();
            }
        }

        /// <summary>
        /// Same order as Button1_Click, using the Button3 flags, password check and work.
        /// </summary>
        private void Button3_Click(object sender, System.EventArgs e)
        {
            if (MyController.Button3_SetupPasswordRequired)
            {
                if (ShowPasswordDialog())
                {
                    _logger.LogInfo("Displayed the password dialog but the value enter was invalid or the user canceled the dialog");
                    return;
                }
            }

            if (MyController.Button3_ShowAreYouSureDialog)
            {
                if (ShowAreYouSureDialog(MyController.Button3_AreYouSureDialogDbKey) == 0)
                {
                    _logger.LogInfo("The user selected No on the Are you sure dialog");
                    return;
                }
            }

            MyController.Button3_DoWork();

            if (MyController.Button3_RebootRequired)
            {
                RebootSystem();
            }
            else
            {
                this.HandleAction();
            }
        }

        /// <summary>
        /// Returns the index of the pressed button: 0 for No, 1 for Yes, following the order the
        /// keys are listed.
        /// </summary>
        private int ShowAreYouSureDialog(string dialogDbKey)
        {
            Velneto.DPS.GUIComponents.APEXMessageBox dlg = new Velneto.DPS.GUIComponents.APEXMessageBox();
            dlg.LabelDatabaseKeys = "Common.No,Common.Yes";
            dlg.ButtonDatabaseKeys = "DialogXL.Button.No,DialogXL.Button.Yes";
            dlg.BackgroundDatabaseKey = "DialogXL.Background.Alert";
            // The text is resolved from dialogDbKey here, before it is handed to the box.
            dlg.MessageDatabaseKey = _mm.GetTextString(dialogDbKey);
            dlg.ShowDialog();
            return dlg.ButtonPressed;
        }

        /// <summary>
        /// Shows a fresh numeric keypad in password mode, again and again, until the entry equals
        /// the controller's SetupPassword or the user cancels. After a wrong entry the title
        /// switches to the password error key. Returns true when cancelled and false on a match;
        /// the number of attempts is not limited.
        /// </summary>
        private bool ShowPasswordDialog()
        {
            bool pwDoesNotMatch = true;

            string dbKey = "FormManifestAlert.SetupPasswordPrompt";
            while (pwDoesNotMatch)
            {
                NumericKeyboard keyboard = new NumericKeyboard();
                keyboard.SetPasswordMode(true);
                keyboard.TitleDatabaseKey = dbKey;
                keyboard.ShowDialog();
                if (keyboard.DialogResult == DialogResult.Cancel)
                {
                    break;
                }

                // Exact string comparison of the typed plain text with the controller's password.
                if (!keyboard.GetPlainText().Equals(MyController.SetupPassword))
                {
                    dbKey = "FormAdminAuthorization.errPassword";
                }
                else
                {
                    pwDoesNotMatch = false;
                }
            }
            return pwDoesNotMatch;
        }

        #region IKioskVersionLabelSettings Members

        /// <summary>
        /// True here, since _useInternalVersionLabel is never set in this class.
        /// </summary>
        public override bool VersionLabelVisible
        {
            get { return (!_useInternalVersionLabel); }
        }
        #endregion
    }
}
