/*
 * Admin setup screen for the ID photo feature: the operator turns the feature on or off, picks
 * which passport countries and which print sizes are offered, and sees the custom-country size and
 * head percentage. Each time the view is activated it reads the current values from the controller
 * and rebuilds two scroll boxes, one row per country or size, each row a toggle button followed by
 * a label. Any toggle click marks the form as changed and enables Save. Save writes every toggle
 * back through the controller, sending disables before enables, and the controller then handles
 * navigation for Save, Cancel and Modify.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;


namespace Velneto.DPS.Admin.PrintProductsSetup
{
	/// <summary>
	/// Summary description for FormIDPhotoSetup.
	/// </summary>
	public class FormIDPhotoSetup : FormSetupBase, Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition {

		private const int MAX_COUNTRIES_PER_LINE = 1;

        private System.ComponentModel.Container components = null;
		private LoggingHelper _logger;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel _customPanel_BorderPanel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _enable_Label;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton _enable_ToggleBtn;
        private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox _passportCountryList_SmoothScrollBox;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _passportCountryList_Label;
        private Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox _SizesList_SmoothScrollBox;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _SizesList_Label;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton _customEnable_ToggleButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _customEnable_Label;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _customPanelHeader_Label;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton _customModify_Button;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _customSize_Data_Label;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel _customSize_BorderPanel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _customSize_Label;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _customHeadPercent_Data_Label;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel _customHeadPercent_BorderPanel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _customHeadPercent_Label;
        /// <summary>
        /// Dirty flag set by SettingChanged and cleared on activation; Save and Modify check it to
        /// decide whether anything must be written.
        /// </summary>
        private bool m_haveChanges = false;

        /// <summary>
        /// This is the type of list to add to the scrollbox.
        /// </summary>
        private enum ListItemType
        {
            /// <summary>
            /// Chooses which controller getter gives a row's initial checked state and how its
            /// label key is found.
            /// </summary>
            eCOUNTRY,
            ePRODUCT

        }

        /// <summary>
        /// Casts the base Controller to the nested interface with "as", so a controller that does
        /// not implement it yields null and every call below would throw NullReferenceException.
        /// </summary>
        private IController MyController
		{
			get { return Controller as IController; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public FormIDPhotoSetup(ViewSettings viewSettings) : base(viewSettings)
        {
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();

            lblTitle.DatabaseKey = "IDPhotoSetup.Title";
            _logger = new LoggingHelper("FormIDPhotoSetup");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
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
            this._customPanel_BorderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this._enable_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._enable_ToggleBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._passportCountryList_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._SizesList_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._customEnable_ToggleButton = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._customEnable_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._customPanelHeader_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._customModify_Button = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this._customSize_Data_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._customSize_BorderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this._customSize_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._customHeadPercent_Data_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._customHeadPercent_BorderPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this._customHeadPercent_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this._passportCountryList_SmoothScrollBox = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this._SizesList_SmoothScrollBox = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "IDPhotoSetup.Title";
            this.lblTitle.TextDatabaseKey = "IDPhotoSetup.Title";
            // 
            // _customPanel_BorderPanel
            // 
            this._customPanel_BorderPanel.DatabaseKey = "FormRBMAutoLicense.txtInstructionBox";
            this._customPanel_BorderPanel.Location = new System.Drawing.Point(24, 470);
            this._customPanel_BorderPanel.Name = "_customPanel_BorderPanel";
            this._customPanel_BorderPanel.Size = new System.Drawing.Size(361, 248);
            this._customPanel_BorderPanel.TabIndex = 231;
            this._customPanel_BorderPanel.TabStop = false;
            // 
            // _enable_Label
            // 
            this._enable_Label.DatabaseKey = "IDPhotoSetup.Enable";
            this._enable_Label.Font = new System.Drawing.Font("Arial", 10F);
            this._enable_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Field;
            this._enable_Label.ForeColor = System.Drawing.Color.White;
            this._enable_Label.IdentifierForControl = null;
            this._enable_Label.Location = new System.Drawing.Point(77, 60);
            this._enable_Label.Name = "_enable_Label";
            this._enable_Label.Size = new System.Drawing.Size(345, 52);
            this._enable_Label.StaticContentControl = true;
            this._enable_Label.TabIndex = 232;
            this._enable_Label.Text = "transparentLabel2";
            this._enable_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._enable_Label.TextAlignLocked = false;
            this._enable_Label.TextColorKey = null;
            this._enable_Label.TextDatabaseKey = "IDPhotoSetup.Enable";
            this._enable_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Field;
            this._enable_Label.TextMargin = 0;
            this._enable_Label.TextOpacity = ((byte)(255));
            this._enable_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._enable_Label.TextUseParentText = true;
            this._enable_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _enable_ToggleBtn
            // 
            this._enable_ToggleBtn.Checked = false;
            this._enable_ToggleBtn.DatabaseKey = "CommonAdminForm.Checkbox";
            this._enable_ToggleBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImgBtn;
            this._enable_ToggleBtn.Hilighted = false;
            this._enable_ToggleBtn.IdentifierForControl = null;
            this._enable_ToggleBtn.Location = new System.Drawing.Point(28, 65);
            this._enable_ToggleBtn.Name = "_enable_ToggleBtn";
            this._enable_ToggleBtn.Size = new System.Drawing.Size(43, 43);
            this._enable_ToggleBtn.StaticContentControl = true;
            this._enable_ToggleBtn.TabIndex = 233;
            this._enable_ToggleBtn.TabStop = false;
            this._enable_ToggleBtn.Text = null;
            this._enable_ToggleBtn.TextAlignLocked = false;
            this._enable_ToggleBtn.TextColorKey = null;
            this._enable_ToggleBtn.TextDatabaseKey = null;
            this._enable_ToggleBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImgBtn;
            this._enable_ToggleBtn.TextMargin = 0;
            this._enable_ToggleBtn.TextOpacity = ((byte)(255));
            this._enable_ToggleBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this._enable_ToggleBtn.TextUseParentText = false;
            this._enable_ToggleBtn.Trimming = System.Drawing.StringTrimming.Word;
            this._enable_ToggleBtn.Click += new System.EventHandler(this._enable_ToggleBtn_Click);
            // 
            // _passportCountryList_Label
            // 
            this._passportCountryList_Label.DatabaseKey = "IDPhotoSetup.CountryList";
            this._passportCountryList_Label.Font = new System.Drawing.Font("Arial", 10F);
            this._passportCountryList_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Field;
            this._passportCountryList_Label.ForeColor = System.Drawing.Color.White;
            this._passportCountryList_Label.IdentifierForControl = null;
            this._passportCountryList_Label.Location = new System.Drawing.Point(28, 123);
            this._passportCountryList_Label.Name = "_passportCountryList_Label";
            this._passportCountryList_Label.Size = new System.Drawing.Size(345, 26);
            this._passportCountryList_Label.StaticContentControl = true;
            this._passportCountryList_Label.TabIndex = 234;
            this._passportCountryList_Label.Text = "transparentLabel2";
            this._passportCountryList_Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._passportCountryList_Label.TextAlignLocked = false;
            this._passportCountryList_Label.TextColorKey = null;
            this._passportCountryList_Label.TextDatabaseKey = "IDPhotoSetup.CountryList";
            this._passportCountryList_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Field;
            this._passportCountryList_Label.TextMargin = 0;
            this._passportCountryList_Label.TextOpacity = ((byte)(255));
            this._passportCountryList_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._passportCountryList_Label.TextUseParentText = true;
            this._passportCountryList_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _SizesList_Label
            // 
            this._SizesList_Label.DatabaseKey = "IDPhotoSetup.SizeList";
            this._SizesList_Label.Font = new System.Drawing.Font("Arial", 10F);
            this._SizesList_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Field;
            this._SizesList_Label.ForeColor = System.Drawing.Color.White;
            this._SizesList_Label.IdentifierForControl = null;
            this._SizesList_Label.Location = new System.Drawing.Point(531, 123);
            this._SizesList_Label.Name = "_SizesList_Label";
            this._SizesList_Label.Size = new System.Drawing.Size(345, 26);
            this._SizesList_Label.StaticContentControl = true;
            this._SizesList_Label.TabIndex = 235;
            this._SizesList_Label.Text = "transparentLabel2";
            this._SizesList_Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._SizesList_Label.TextAlignLocked = false;
            this._SizesList_Label.TextColorKey = null;
            this._SizesList_Label.TextDatabaseKey = "IDPhotoSetup.SizeList";
            this._SizesList_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Field;
            this._SizesList_Label.TextMargin = 0;
            this._SizesList_Label.TextOpacity = ((byte)(255));
            this._SizesList_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._SizesList_Label.TextUseParentText = true;
            this._SizesList_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _customEnable_ToggleButton
            // 
            this._customEnable_ToggleButton.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this._customEnable_ToggleButton.Checked = false;
            this._customEnable_ToggleButton.DatabaseKey = "CommonAdminForm.Checkbox";
            this._customEnable_ToggleButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ImgBtn;
            this._customEnable_ToggleButton.Hilighted = false;
            this._customEnable_ToggleButton.IdentifierForControl = null;
            this._customEnable_ToggleButton.Location = new System.Drawing.Point(36, 478);
            this._customEnable_ToggleButton.Name = "_customEnable_ToggleButton";
            this._customEnable_ToggleButton.Size = new System.Drawing.Size(43, 43);
            this._customEnable_ToggleButton.StaticContentControl = true;
            this._customEnable_ToggleButton.TabIndex = 236;
            this._customEnable_ToggleButton.TabStop = false;
            this._customEnable_ToggleButton.Text = null;
            this._customEnable_ToggleButton.TextAlignLocked = false;
            this._customEnable_ToggleButton.TextColorKey = null;
            this._customEnable_ToggleButton.TextDatabaseKey = null;
            this._customEnable_ToggleButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ImgBtn;
            this._customEnable_ToggleButton.TextMargin = 0;
            this._customEnable_ToggleButton.TextOpacity = ((byte)(255));
            this._customEnable_ToggleButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this._customEnable_ToggleButton.TextUseParentText = false;
            this._customEnable_ToggleButton.Trimming = System.Drawing.StringTrimming.Word;
            this._customEnable_ToggleButton.Click += new System.EventHandler(this._customEnable_ToggleButton_Click);
            // 
            // _customEnable_Label
            // 
            this._customEnable_Label.DatabaseKey = "IDPhotoSetup.Custom.Enable";
            this._customEnable_Label.Font = new System.Drawing.Font("Arial", 10F);
            this._customEnable_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FieldAlt;
            this._customEnable_Label.ForeColor = System.Drawing.Color.White;
            this._customEnable_Label.IdentifierForControl = null;
            this._customEnable_Label.Location = new System.Drawing.Point(86, 480);
            this._customEnable_Label.Name = "_customEnable_Label";
            this._customEnable_Label.Size = new System.Drawing.Size(287, 35);
            this._customEnable_Label.StaticContentControl = true;
            this._customEnable_Label.TabIndex = 237;
            this._customEnable_Label.Text = "transparentLabel2";
            this._customEnable_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._customEnable_Label.TextAlignLocked = false;
            this._customEnable_Label.TextColorKey = null;
            this._customEnable_Label.TextDatabaseKey = "IDPhotoSetup.Custom.Enable";
            this._customEnable_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FieldAlt;
            this._customEnable_Label.TextMargin = 0;
            this._customEnable_Label.TextOpacity = ((byte)(255));
            this._customEnable_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._customEnable_Label.TextUseParentText = true;
            this._customEnable_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _customPanelHeader_Label
            // 
            this._customPanelHeader_Label.DatabaseKey = "IDPhotoSetup.Custom";
            this._customPanelHeader_Label.Font = new System.Drawing.Font("Arial", 10F);
            this._customPanelHeader_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Field;
            this._customPanelHeader_Label.ForeColor = System.Drawing.Color.White;
            this._customPanelHeader_Label.IdentifierForControl = null;
            this._customPanelHeader_Label.Location = new System.Drawing.Point(27, 442);
            this._customPanelHeader_Label.Name = "_customPanelHeader_Label";
            this._customPanelHeader_Label.Size = new System.Drawing.Size(345, 25);
            this._customPanelHeader_Label.StaticContentControl = true;
            this._customPanelHeader_Label.TabIndex = 238;
            this._customPanelHeader_Label.Text = "transparentLabel2";
            this._customPanelHeader_Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._customPanelHeader_Label.TextAlignLocked = false;
            this._customPanelHeader_Label.TextColorKey = null;
            this._customPanelHeader_Label.TextDatabaseKey = "IDPhotoSetup.Custom";
            this._customPanelHeader_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Field;
            this._customPanelHeader_Label.TextMargin = 0;
            this._customPanelHeader_Label.TextOpacity = ((byte)(255));
            this._customPanelHeader_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._customPanelHeader_Label.TextUseParentText = true;
            this._customPanelHeader_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _customModify_Button
            // 
            this._customModify_Button.DatabaseKey = "Setup.Common.btnButton";
            this._customModify_Button.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonAlt;
            this._customModify_Button.Hilighted = false;
            this._customModify_Button.IdentifierForControl = null;
            this._customModify_Button.Location = new System.Drawing.Point(149, 655);
            this._customModify_Button.Name = "_customModify_Button";
            this._customModify_Button.Size = new System.Drawing.Size(139, 56);
            this._customModify_Button.StaticContentControl = true;
            this._customModify_Button.TabIndex = 239;
            this._customModify_Button.TabStop = false;
            this._customModify_Button.Text = null;
            this._customModify_Button.TextAlignLocked = false;
            this._customModify_Button.TextColorKey = null;
            this._customModify_Button.TextDatabaseKey = "IDPhotoSetup.Custom.Modify";
            this._customModify_Button.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonAlt;
            this._customModify_Button.TextMargin = 0;
            this._customModify_Button.TextOpacity = ((byte)(255));
            this._customModify_Button.TextTrimming = System.Drawing.StringTrimming.Word;
            this._customModify_Button.TextUseParentText = false;
            this._customModify_Button.Trimming = System.Drawing.StringTrimming.Word;
            this._customModify_Button.Click += new System.EventHandler(this._customModify_Button_Click);
            // 
            // _customSize_Data_Label
            // 
            this._customSize_Data_Label.DatabaseKey = null;
            this._customSize_Data_Label.Font = new System.Drawing.Font("Arial", 10F);
            this._customSize_Data_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FieldAlt;
            this._customSize_Data_Label.ForeColor = System.Drawing.Color.Black;
            this._customSize_Data_Label.IdentifierForControl = null;
            this._customSize_Data_Label.Location = new System.Drawing.Point(48, 556);
            this._customSize_Data_Label.Name = "_customSize_Data_Label";
            this._customSize_Data_Label.Size = new System.Drawing.Size(311, 25);
            this._customSize_Data_Label.StaticContentControl = true;
            this._customSize_Data_Label.TabIndex = 240;
            this._customSize_Data_Label.Text = "-";
            this._customSize_Data_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._customSize_Data_Label.TextAlignLocked = false;
            this._customSize_Data_Label.TextColorKey = "Text.Value";
            this._customSize_Data_Label.TextDatabaseKey = null;
            this._customSize_Data_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FieldAlt;
            this._customSize_Data_Label.TextMargin = 0;
            this._customSize_Data_Label.TextOpacity = ((byte)(255));
            this._customSize_Data_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._customSize_Data_Label.TextUseParentText = true;
            this._customSize_Data_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _customSize_BorderPanel
            // 
            this._customSize_BorderPanel.DatabaseKey = "CommonAdminForm.LanguageField";
            this._customSize_BorderPanel.Location = new System.Drawing.Point(41, 550);
            this._customSize_BorderPanel.Name = "_customSize_BorderPanel";
            this._customSize_BorderPanel.Size = new System.Drawing.Size(331, 38);
            this._customSize_BorderPanel.TabIndex = 242;
            // 
            // _customSize_Label
            // 
            this._customSize_Label.DatabaseKey = "IDPhotoSetup.Custom.Size";
            this._customSize_Label.Font = new System.Drawing.Font("Arial", 10F);
            this._customSize_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FieldAlt;
            this._customSize_Label.ForeColor = System.Drawing.Color.White;
            this._customSize_Label.IdentifierForControl = null;
            this._customSize_Label.Location = new System.Drawing.Point(45, 531);
            this._customSize_Label.Name = "_customSize_Label";
            this._customSize_Label.Size = new System.Drawing.Size(208, 17);
            this._customSize_Label.StaticContentControl = true;
            this._customSize_Label.TabIndex = 241;
            this._customSize_Label.Text = "transparentLabel1";
            this._customSize_Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._customSize_Label.TextAlignLocked = false;
            this._customSize_Label.TextColorKey = null;
            this._customSize_Label.TextDatabaseKey = "IDPhotoSetup.Custom.Size";
            this._customSize_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FieldAlt;
            this._customSize_Label.TextMargin = 0;
            this._customSize_Label.TextOpacity = ((byte)(255));
            this._customSize_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._customSize_Label.TextUseParentText = true;
            this._customSize_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _customHeadPercent_Data_Label
            // 
            this._customHeadPercent_Data_Label.DatabaseKey = null;
            this._customHeadPercent_Data_Label.Font = new System.Drawing.Font("Arial", 10F);
            this._customHeadPercent_Data_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FieldAlt;
            this._customHeadPercent_Data_Label.ForeColor = System.Drawing.Color.Black;
            this._customHeadPercent_Data_Label.IdentifierForControl = null;
            this._customHeadPercent_Data_Label.Location = new System.Drawing.Point(51, 621);
            this._customHeadPercent_Data_Label.Name = "_customHeadPercent_Data_Label";
            this._customHeadPercent_Data_Label.Size = new System.Drawing.Size(89, 16);
            this._customHeadPercent_Data_Label.StaticContentControl = true;
            this._customHeadPercent_Data_Label.TabIndex = 243;
            this._customHeadPercent_Data_Label.Text = "-";
            this._customHeadPercent_Data_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._customHeadPercent_Data_Label.TextAlignLocked = false;
            this._customHeadPercent_Data_Label.TextColorKey = "Text.Value";
            this._customHeadPercent_Data_Label.TextDatabaseKey = null;
            this._customHeadPercent_Data_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FieldAlt;
            this._customHeadPercent_Data_Label.TextMargin = 0;
            this._customHeadPercent_Data_Label.TextOpacity = ((byte)(255));
            this._customHeadPercent_Data_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._customHeadPercent_Data_Label.TextUseParentText = true;
            this._customHeadPercent_Data_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _customHeadPercent_BorderPanel
            // 
            this._customHeadPercent_BorderPanel.DatabaseKey = "CommonAdminForm.LanguageField";
            this._customHeadPercent_BorderPanel.Location = new System.Drawing.Point(41, 615);
            this._customHeadPercent_BorderPanel.Name = "_customHeadPercent_BorderPanel";
            this._customHeadPercent_BorderPanel.Size = new System.Drawing.Size(125, 27);
            this._customHeadPercent_BorderPanel.TabIndex = 245;
            // 
            // _customHeadPercent_Label
            // 
            this._customHeadPercent_Label.DatabaseKey = "IDPhotoSetup.Custom.HeadPercent";
            this._customHeadPercent_Label.Font = new System.Drawing.Font("Arial", 10F);
            this._customHeadPercent_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FieldAlt;
            this._customHeadPercent_Label.ForeColor = System.Drawing.Color.White;
            this._customHeadPercent_Label.IdentifierForControl = null;
            this._customHeadPercent_Label.Location = new System.Drawing.Point(45, 594);
            this._customHeadPercent_Label.Name = "_customHeadPercent_Label";
            this._customHeadPercent_Label.Size = new System.Drawing.Size(208, 19);
            this._customHeadPercent_Label.StaticContentControl = true;
            this._customHeadPercent_Label.TabIndex = 244;
            this._customHeadPercent_Label.Text = "transparentLabel1";
            this._customHeadPercent_Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this._customHeadPercent_Label.TextAlignLocked = false;
            this._customHeadPercent_Label.TextColorKey = null;
            this._customHeadPercent_Label.TextDatabaseKey = "IDPhotoSetup.Custom.HeadPercent";
            this._customHeadPercent_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FieldAlt;
            this._customHeadPercent_Label.TextMargin = 0;
            this._customHeadPercent_Label.TextOpacity = ((byte)(255));
            this._customHeadPercent_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._customHeadPercent_Label.TextUseParentText = true;
            this._customHeadPercent_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _passportCountryList_SmoothScrollBox
            // 
            this._passportCountryList_SmoothScrollBox.AllowDeselection = true;
            this._passportCountryList_SmoothScrollBox.AllowScrollWrap = false;
            this._passportCountryList_SmoothScrollBox.AllowSlideScrolling = false;
            this._passportCountryList_SmoothScrollBox.BackgroundImageKey = "FormOrderEntry.orderSummaryScrollbox";
            this._passportCountryList_SmoothScrollBox.BorderAroundScrollList = 1;
            this._passportCountryList_SmoothScrollBox.BorderBetweenControls = 10;
            this._passportCountryList_SmoothScrollBox.BorderBetweenRows = 10;
            this._passportCountryList_SmoothScrollBox.BorderSize = 1;
            this._passportCountryList_SmoothScrollBox.CausesValidation = false;
            this._passportCountryList_SmoothScrollBox.DownButtonImageKey = "CommonForm.btnScrollDown";
            this._passportCountryList_SmoothScrollBox.EnhanceSlideScrollingControl = 0;
            this._passportCountryList_SmoothScrollBox.HideScrollBar = false;
            this._passportCountryList_SmoothScrollBox.HorizontalBuffer = 10;
            this._passportCountryList_SmoothScrollBox.ImageKeyBackground = "FormOrderEntry.orderSummaryScrollbox";
            this._passportCountryList_SmoothScrollBox.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this._passportCountryList_SmoothScrollBox.ImageKeyDownButton = "CommonForm.btnScrollDown";
            this._passportCountryList_SmoothScrollBox.ImageKeyScrollBar = "FormLargeImageSet.Scrollbar";
            this._passportCountryList_SmoothScrollBox.ImageKeyScrollKnob = "CommonForm.btnScrollTracker";
            this._passportCountryList_SmoothScrollBox.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this._passportCountryList_SmoothScrollBox.ImageKeyUpButton = "CommonForm.btnScrollUp";
            this._passportCountryList_SmoothScrollBox.LeftMargin = 0;
            this._passportCountryList_SmoothScrollBox.Location = new System.Drawing.Point(24, 152);
            this._passportCountryList_SmoothScrollBox.Name = "_passportCountryList_SmoothScrollBox";
            this._passportCountryList_SmoothScrollBox.NumberOfSelectedRow = -1;
            this._passportCountryList_SmoothScrollBox.PauseLayoutRedrawing = false;
            this._passportCountryList_SmoothScrollBox.PauseUpdating = false;
            this._passportCountryList_SmoothScrollBox.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Slider;
            this._passportCountryList_SmoothScrollBox.ScrollBarImageKey = "FormLargeImageSet.Scrollbar";
            this._passportCountryList_SmoothScrollBox.ScrollingAmount = 1;
            this._passportCountryList_SmoothScrollBox.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Slider;
            this._passportCountryList_SmoothScrollBox.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.TopToBottom;
            this._passportCountryList_SmoothScrollBox.ScrollingSpeed = 10;
            this._passportCountryList_SmoothScrollBox.ScrollingSteps = 10;
            this._passportCountryList_SmoothScrollBox.ScrollKnobImageKey = "CommonForm.btnScrollTracker";
            this._passportCountryList_SmoothScrollBox.SelectedRow = -1;
            this._passportCountryList_SmoothScrollBox.SelectionAlwaysVisible = false;
            this._passportCountryList_SmoothScrollBox.ShowSelectedRow = false;
            this._passportCountryList_SmoothScrollBox.Size = new System.Drawing.Size(407, 276);
            this._passportCountryList_SmoothScrollBox.TabIndex = 292;
            this._passportCountryList_SmoothScrollBox.TopMargin = 0;
            this._passportCountryList_SmoothScrollBox.TopRowAlwaysSelected = false;
            this._passportCountryList_SmoothScrollBox.UpButtonImageKey = "CommonForm.btnScrollUp";
            this._passportCountryList_SmoothScrollBox.UseDeselection = true;
            this._passportCountryList_SmoothScrollBox.UseDividers = true;
            this._passportCountryList_SmoothScrollBox.UseScrollWrap = false;
            this._passportCountryList_SmoothScrollBox.UseSelectedRow = false;
            this._passportCountryList_SmoothScrollBox.UseSelectionAlwaysVisible = false;
            this._passportCountryList_SmoothScrollBox.UseSlideScrolling = false;
            this._passportCountryList_SmoothScrollBox.UseTopRowAlwaysSelected = false;
            this._passportCountryList_SmoothScrollBox.UseVerticalDivider = true;
            this._passportCountryList_SmoothScrollBox.VerticalBuffer = 10;
            this._passportCountryList_SmoothScrollBox.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            // 
            // _SizesList_SmoothScrollBox
            // 
            this._SizesList_SmoothScrollBox.AllowDeselection = true;
            this._SizesList_SmoothScrollBox.AllowScrollWrap = false;
            this._SizesList_SmoothScrollBox.AllowSlideScrolling = false;
            this._SizesList_SmoothScrollBox.BackgroundImageKey = "FormOrderEntry.orderSummaryScrollbox";
            this._SizesList_SmoothScrollBox.BorderAroundScrollList = 1;
            this._SizesList_SmoothScrollBox.BorderBetweenControls = 10;
            this._SizesList_SmoothScrollBox.BorderBetweenRows = 10;
            this._SizesList_SmoothScrollBox.BorderSize = 1;
            this._SizesList_SmoothScrollBox.CausesValidation = false;
            this._SizesList_SmoothScrollBox.DownButtonImageKey = "CommonForm.btnScrollDown";
            this._SizesList_SmoothScrollBox.EnhanceSlideScrollingControl = 0;
            this._SizesList_SmoothScrollBox.HideScrollBar = false;
            this._SizesList_SmoothScrollBox.HorizontalBuffer = 10;
            this._SizesList_SmoothScrollBox.ImageKeyBackground = "FormOrderEntry.orderSummaryScrollbox";
            this._SizesList_SmoothScrollBox.ImageKeyDivider = "FormOrderSettings.ScrollboxLine";
            this._SizesList_SmoothScrollBox.ImageKeyDownButton = "CommonForm.btnScrollDown";
            this._SizesList_SmoothScrollBox.ImageKeyScrollBar = "FormLargeImageSet.Scrollbar";
            this._SizesList_SmoothScrollBox.ImageKeyScrollKnob = "CommonForm.btnScrollTracker";
            this._SizesList_SmoothScrollBox.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this._SizesList_SmoothScrollBox.ImageKeyUpButton = "CommonForm.btnScrollUp";
            this._SizesList_SmoothScrollBox.LeftMargin = 0;
            this._SizesList_SmoothScrollBox.Location = new System.Drawing.Point(530, 152);
            this._SizesList_SmoothScrollBox.Name = "_SizesList_SmoothScrollBox";
            this._SizesList_SmoothScrollBox.NumberOfSelectedRow = -1;
            this._SizesList_SmoothScrollBox.PauseLayoutRedrawing = false;
            this._SizesList_SmoothScrollBox.PauseUpdating = false;
            this._SizesList_SmoothScrollBox.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Slider;
            this._SizesList_SmoothScrollBox.ScrollBarImageKey = "FormLargeImageSet.Scrollbar";
            this._SizesList_SmoothScrollBox.ScrollingAmount = 1;
            this._SizesList_SmoothScrollBox.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.Slider;
            this._SizesList_SmoothScrollBox.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.TopToBottom;
            this._SizesList_SmoothScrollBox.ScrollingSpeed = 10;
            this._SizesList_SmoothScrollBox.ScrollingSteps = 10;
            this._SizesList_SmoothScrollBox.ScrollKnobImageKey = "CommonForm.btnScrollTracker";
            this._SizesList_SmoothScrollBox.SelectedRow = -1;
            this._SizesList_SmoothScrollBox.SelectionAlwaysVisible = false;
            this._SizesList_SmoothScrollBox.ShowSelectedRow = false;
            this._SizesList_SmoothScrollBox.Size = new System.Drawing.Size(407, 381);
            this._SizesList_SmoothScrollBox.TabIndex = 293;
            this._SizesList_SmoothScrollBox.TopMargin = 0;
            this._SizesList_SmoothScrollBox.TopRowAlwaysSelected = false;
            this._SizesList_SmoothScrollBox.UpButtonImageKey = "CommonForm.btnScrollUp";
            this._SizesList_SmoothScrollBox.UseDeselection = true;
            this._SizesList_SmoothScrollBox.UseDividers = true;
            this._SizesList_SmoothScrollBox.UseScrollWrap = false;
            this._SizesList_SmoothScrollBox.UseSelectedRow = false;
            this._SizesList_SmoothScrollBox.UseSelectionAlwaysVisible = false;
            this._SizesList_SmoothScrollBox.UseSlideScrolling = false;
            this._SizesList_SmoothScrollBox.UseTopRowAlwaysSelected = false;
            this._SizesList_SmoothScrollBox.UseVerticalDivider = true;
            this._SizesList_SmoothScrollBox.VerticalBuffer = 10;
            this._SizesList_SmoothScrollBox.VerticalDividerImageKey = "FormOrderSettings.ScrollboxLine";
            // 
            // FormIDPhotoSetup
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this._SizesList_SmoothScrollBox);
            this.Controls.Add(this._passportCountryList_SmoothScrollBox);
            this.Controls.Add(this._customHeadPercent_Data_Label);
            this.Controls.Add(this._customHeadPercent_BorderPanel);
            this.Controls.Add(this._customHeadPercent_Label);
            this.Controls.Add(this._customSize_Data_Label);
            this.Controls.Add(this._customSize_BorderPanel);
            this.Controls.Add(this._customSize_Label);
            this.Controls.Add(this._customModify_Button);
            this.Controls.Add(this._customPanelHeader_Label);
            this.Controls.Add(this._customEnable_Label);
            this.Controls.Add(this._customEnable_ToggleButton);
            this.Controls.Add(this._SizesList_Label);
            this.Controls.Add(this._passportCountryList_Label);
            this.Controls.Add(this._enable_ToggleBtn);
            this.Controls.Add(this._enable_Label);
            this.Controls.Add(this._customPanel_BorderPanel);
            this.Name = "FormIDPhotoSetup";
            this.ShowInTaskbar = false;
            this.Text = "FormIDPhotoSetup";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this._customPanel_BorderPanel, 0);
            this.Controls.SetChildIndex(this._enable_Label, 0);
            this.Controls.SetChildIndex(this._enable_ToggleBtn, 0);
            this.Controls.SetChildIndex(this._passportCountryList_Label, 0);
            this.Controls.SetChildIndex(this._SizesList_Label, 0);
            this.Controls.SetChildIndex(this._customEnable_ToggleButton, 0);
            this.Controls.SetChildIndex(this._customEnable_Label, 0);
            this.Controls.SetChildIndex(this._customPanelHeader_Label, 0);
            this.Controls.SetChildIndex(this._customModify_Button, 0);
            this.Controls.SetChildIndex(this._customSize_Label, 0);
            this.Controls.SetChildIndex(this._customSize_BorderPanel, 0);
            this.Controls.SetChildIndex(this._customSize_Data_Label, 0);
            this.Controls.SetChildIndex(this._customHeadPercent_Label, 0);
            this.Controls.SetChildIndex(this._customHeadPercent_BorderPanel, 0);
            this.Controls.SetChildIndex(this._customHeadPercent_Data_Label, 0);
            this.Controls.SetChildIndex(this._passportCountryList_SmoothScrollBox, 0);
            this.Controls.SetChildIndex(this._SizesList_SmoothScrollBox, 0);
            this.ResumeLayout(false);

        }
		#endregion


		#region Implementation of IKioskViewTransition
		/// <summary>
		/// Runs each time the view is shown: EnteringForm is called before RefreshView reads any
		/// controller values, and the dirty flag and Save button are reset only after the lists are
		/// rebuilt, so the freshly loaded state counts as unchanged.
		/// </summary>
		public void KioskViewActivated()
		{
			_logger.LogInfo("KioskViewActivated");
			MyController.EnteringForm();
			RefreshView();
            m_haveChanges = false;
            btnSave.Enabled = false;
		}
		#endregion

        #region Base Class Methods
        /// <summary>
        /// With no pending changes Save acts exactly like Cancel, so the controller is not asked to
        /// save anything.
        /// </summary>
        protected override void btnSave_Click(object sender, EventArgs e)
        {
            if (!m_haveChanges)
            {
                MyController.CancelBtnClicked();
                return;
            }

            // Values are written first so the controller already holds them when it handles the
            // save.
            SaveChanges();
            MyController.SaveBtnClicked();
        }

        protected override void btnCancel_Click(object sender, EventArgs e)
        {
            MyController.CancelBtnClicked();
        }
        #endregion

        #region Misc Methods

        /// <summary>
        /// Shared by every toggle on the form; toggling a box back to its old state still counts as
        /// a change.
        /// </summary>
        private void SettingChanged()
        {
            btnSave.Enabled = true;
            m_haveChanges = true;
        }

        /// <summary>
        /// Rebuilds both lists from scratch, so any unsaved toggle states are discarded.
        /// </summary>
        private void RefreshView()
        {
            _logger.LogInfo("RefreshView");
            // load wigets on the left side that are going to effect the right side.
            LoadCustomCountryData();

            // load the countrys that can be enabled for ID Photos
            LoadScollerList(_passportCountryList_SmoothScrollBox, ListItemType.eCOUNTRY, MyController.GetCountryList());

            // load the sizes of the prints that can be created for ID Photos.
            LoadScollerList(_SizesList_SmoothScrollBox, ListItemType.ePRODUCT, MyController.GetIDPhotoProductList());

            _enable_ToggleBtn.Checked = MyController.FeatureEnabled;
        }

        private void LoadCustomCountryData()
        {
            _customEnable_ToggleButton.Checked = MyController.CustomCounrtyEnabled;
            // The product id is turned into a metric or English text key, and the label shows it
            // through DatabaseKey, while head percent is shown as raw text.
            string productKey = MediaSupport.Instance.GetMetricOrEnglishKey(MyController.CustomCounrtyProduct);
            _customSize_Data_Label.DatabaseKey = productKey;
            _customHeadPercent_Data_Label.Text = MyController.CustomCounrtyHeadPercent;
           
        }

        /// <summary>
        /// Clears the box, then adds one row per item in list order, so row n holds item n;
        /// SaveChanges depends on this to read row n back with GetControlsInRow(n). An empty list
        /// leaves the box empty.
        /// </summary>
        private void LoadScollerList(SmoothScrollBox scBox, ListItemType scType, List<string> items)
        {
            _logger.LogInfo("LoadScollerList: " + scType);
            scBox.ResetControlList();
            ArrayList itemControls;
            int index = 0;

            // loop through the items to be added to the list.
            foreach (string item in items)
            {
                // create rows of items and its associated label
                itemControls = new ArrayList();
                // Each row holds the toggle button first and the label second; SaveChanges reads
                // controls[0] as the toggle.
                AddNewItem(item, scType, itemControls);

                // add the new row to the scrollbox at the specified index.
                scBox.AddControls(itemControls, index++);
            }
        }

        private void AddNewItem(string item, ListItemType scType, ArrayList controls)
        {
            // setup the checkbox
            ImageToggleButton myImageToggleButton = new ImageToggleButton();

            myImageToggleButton.DatabaseKey = "CommonAdminForm.Checkbox";
            // SaveChanges gets the item back from the part after the first dot, so "itb.US" gives
            // "US", and an item that itself contains dots survives intact.
            myImageToggleButton.Tag = "itb." + item;
            myImageToggleButton.Name = "itb." + item;
            myImageToggleButton.Size = new System.Drawing.Size(43, 43);
            // Row toggles only mark the form dirty; their state is read later, in SaveChanges.
            myImageToggleButton.Click +=new EventHandler(itb_Click);

            // Set checkbox to true/false
            if (scType == ListItemType.eCOUNTRY)
            {
                // A country row starts with the controller's enabled state for that country.
                myImageToggleButton.Checked = MyController.GetCountryEnabled(item);
            }
            else
            {
                // A size row starts with the controller's enabled state for that product id.
                myImageToggleButton.Checked = MyController.GetIDPhotoProductEnabled(item);
            }
            controls.Add(myImageToggleButton);

            // setup the label
            TransparentLabel myTransparentLabel = new TransparentLabel();

            // Change Size of Label.
            myTransparentLabel.Size = new System.Drawing.Size(260, 41);

            // The products require a special key because they are used as part of the key for more than one thing.
            if (scType == ListItemType.ePRODUCT)
            {
                // set value of label
                myTransparentLabel.DatabaseKey = MediaSupport.Instance.GetMetricOrEnglishKey(item);
            }
            else
            {
                // set value of label
                myTransparentLabel.DatabaseKey = MyController.GetCountryTextKey(item);
            }
            // Label styling is set in code because these rows are created at run time and not by
            // the designer.
            myTransparentLabel.FontCategory = TextCategory.FieldAlt;
            myTransparentLabel.ForeColor = System.Drawing.Color.White;
            myTransparentLabel.TextColorKey = "Text.White";
            myTransparentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            myTransparentLabel.Tag = "lbl." + item;
            myTransparentLabel.Name = "lbl." + item;
            // add control to list of controls
            controls.Add(myTransparentLabel);
        }
        #endregion

        #region Button Click Methiods

        private void itb_Click(object sender, EventArgs e)
        {
            SettingChanged();
        }

        /// <summary>
        /// With pending changes the operator is asked whether to save; Yes writes them, No leaves
        /// them unsaved. In both cases the controller's Modify handler then runs. The dirty flag is
        /// not cleared after this save.
        /// </summary>
        private void _customModify_Button_Click(object sender, EventArgs e)
        {
            if (m_haveChanges)
            {
                if (YesNoIsYes("IDPhotoSetup.Custom.Modify.Confirm"))
                {
                    SaveChanges();
                }
            }
            MyController.CustomPassportModifyClicked();
        }

        private void _enable_ToggleBtn_Click(object sender, EventArgs e)
        {
            SettingChanged();
        }

        private void _customEnable_ToggleButton_Click(object sender, EventArgs e)
        {
            SettingChanged();
        }
        #endregion



        #region Save Methods

        private void SaveChanges()
        {
            // The feature on/off flag is written before any list values.
            MyController.FeatureEnabled = _enable_ToggleBtn.Checked;

            // This logic assumes that the first item in the list contains a toggle button.
            int numberOfCountries = MyController.GetCountryList().Count;
            List<Control> controls;
            // Custom-country disable is sent before the countries are updated, and custom-country
            // enable only after them, mirroring the disable-first order used for the countries.
            if (_customEnable_ToggleButton.Checked == false)
            {
                MyController.CustomCounrtyEnabled = _customEnable_ToggleButton.Checked;
            }
            
            // first do all the disable toggles.
            for (int index = 0; index < numberOfCountries; index++)
            {
                controls = _passportCountryList_SmoothScrollBox.GetControlsInRow(index);
                ImageToggleButton imageToggleButton = controls[0] as ImageToggleButton;
                // Recovers the country from the toggle's Name, e.g. "itb.FR" gives "FR".
                string country = imageToggleButton.Name.Substring(imageToggleButton.Name.IndexOf(".") + 1);

                // The first pass sends only false values, so the controller gets every disable
                // before any enable from the second pass.
                if (imageToggleButton.Checked == false)
                {
                    MyController.SetCountryEnabled(country, imageToggleButton.Checked);
                }
            }

            // then do all the enable toggles.
            for (int index = 0; index < numberOfCountries; index++)
            {
                controls = _passportCountryList_SmoothScrollBox.GetControlsInRow(index);
                ImageToggleButton imageToggleButton = controls[0] as ImageToggleButton;
                string country = imageToggleButton.Name.Substring(imageToggleButton.Name.IndexOf(".") + 1);

                if (imageToggleButton.Checked == true)
                {
                    MyController.SetCountryEnabled(country, imageToggleButton.Checked);
                }                
            }
            if (_customEnable_ToggleButton.Checked == true)
            {
                MyController.CustomCounrtyEnabled = _customEnable_ToggleButton.Checked;
            }

            // This logic assumes that the first item in the list contains a toggle button.
            int numberOfSizes = MyController.GetIDPhotoProductList().Count;

            // Sizes go in a single pass, sending every toggle's value whether true or false.
            for (int index = 0; index < numberOfSizes; index++)
            {
                controls = _SizesList_SmoothScrollBox.GetControlsInRow(index);
                ImageToggleButton imageToggleButton = controls[0] as ImageToggleButton;
                string size = imageToggleButton.Name.Substring(imageToggleButton.Name.IndexOf(".") + 1);
                MyController.SetIDPhotoProductEnabled(size, imageToggleButton.Checked);
            }
        }

        #endregion

        /// <summary>
        /// Shows a modal Yes/No box whose message comes from the given text key and blocks until a
        /// button is pressed.
        /// </summary>
        private bool YesNoIsYes(string tag)
        {
            bool retValue = true;

            KioskMessageBox kmb = new KioskMessageBox();

            kmb.TextColor = System.Drawing.Color.White;
            kmb.LabelDatabaseKeys = "Common.Yes,Common.No";
            kmb.ButtonDatabaseKeys = "Dialog.Button.OK,Dialog.Button.No";
            kmb.MessageDatabaseKey = tag;
            kmb.BackgroundDatabaseKey = "Dialog.Background.Question";

            kmb.ShowDialog();

            // Any ButtonPressed value other than 1 counts as Yes; e.g. 0 returns true and 1
            // returns false.
            retValue = (kmb.ButtonPressed != 1);

            return retValue;
        }

        #region IController
        // Define our controller, this should be inherited from the base interface IController
        public interface IController
        {
            /// <summary>
            /// Called on each activation before the form reads any values.
            /// </summary>
            void EnteringForm();
            ViewChange ShouldShowForm();
            // Declare a Save and Cancel events
            void SaveBtnClicked();
            void CancelBtnClicked();
            void CustomPassportModifyClicked();
            bool FeatureEnabled { get; set; }

            /// <summary>
            /// The order of this list sets the row order in the country scroll box and the order
            /// SaveChanges walks it.
            /// </summary>
            List<string> GetCountryList();
            /// <summary>
            /// Returns the text key that a country row's label displays.
            /// </summary>
            string GetCountryTextKey(string country);
            bool GetCountryEnabled(string country);
            void SetCountryEnabled(string country, bool enabled);

            bool CustomCounrtyEnabled { get; set; }
            /// <summary>
            /// Shown as given in the custom head-percent field, with no formatting.
            /// </summary>
            string CustomCounrtyHeadPercent { get; }
            /// <summary>
            /// A product id that the form converts to a metric or English text key before display.
            /// </summary>
            string CustomCounrtyProduct { get; }

            /// <summary>
            /// The order of this list sets the row order in the size scroll box, and each entry is
            /// also used to build that row's label key.
            /// </summary>
            List<string> GetIDPhotoProductList();
            bool GetIDPhotoProductEnabled(string prodId);
            void SetIDPhotoProductEnabled(string prodId, bool enabled);
        }
        #endregion
	}
}
