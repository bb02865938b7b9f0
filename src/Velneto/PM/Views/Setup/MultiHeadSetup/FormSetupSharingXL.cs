/*
 * Lets the user mark each device in a settings array as shared or not, showing the array a page at
 * a time on eleven checkbox toggles. On activation the form asks the controller to enter, takes
 * its settings array, keeps a Clone of it, and shows the page starting at index 0. The previous
 * and next buttons move that start index by the page size, and each toggle click writes its
 * checked state into the entry at the start index plus the toggle's position. The action handler
 * hands the array back to the controller, shows any save warning, and then navigates.
 */
namespace Velneto.PM.Views.Setup.MultiHeadSetup {
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.ApplicationBlocks.UIProcess;
    using Velneto.RetailPlatform.Gui.WinForm;
    using Velneto.RetailPlatform.Logging;

    /// <summary>
    /// Setup form for choosing which devices are shared between the stations.
    /// </summary>
    public class FormSetupSharingXL : Velneto.PM.GUIComponents.SetupKioskFormBaseXL, IKioskViewTransition, IKioskActionSettings, IKioskNavigationPanelSettings {

        /// <summary>
        /// Array being edited; toggle clicks write Shared values straight into its entries.
        /// </summary>
        private FormSetupSharing.DeviceShareability[] _settings;
        /// <summary>
        /// Clone taken on activation; PromptForVerify compares Shared values against it position by
        /// position.
        /// </summary>
        private FormSetupSharing.DeviceShareability[] _originalSettings;
        /// <summary>
        /// Index in _settings of the entry shown on the first toggle.
        /// </summary>
        private int _pageStartIndex;
        private ImageButtonWithLabel[] _buttons;
        /// <summary>
        /// Page size; equals the number of toggles in _buttons, so 11.
        /// </summary>
        private int nButtonsPerPage;
        /// <summary>
        /// Navigator attribute read once at construction; when empty, saving goes to "previous" and
        /// Previous and Start Over are shown.
        /// </summary>
        private string _saveAction;

        private System.ComponentModel.Container components = null;

        // Set up a logger
        LoggingHelper _logger;

        private ImageButton nextBtn;
        private ImageButton previousBtn;
        private BorderPanel pagingPanel;
        private ImageButtonWithLabel dest0Toggle;
        private ImageButtonWithLabel dest1Toggle;
        private ImageButtonWithLabel dest2Toggle;
        private ImageButtonWithLabel dest3Toggle;
        private ImageButtonWithLabel dest4Toggle;
        private ImageButtonWithLabel dest5Toggle;
        private TransparentLabel noDevicesLabel;
        private ImageButtonWithLabel dest7Toggle;
        private ImageButtonWithLabel dest8Toggle;
        private ImageButtonWithLabel dest9Toggle;
        private ImageButtonWithLabel dest10Toggle;
        private ImageButtonWithLabel dest6Toggle;

        private FormSetupSharing.IController MyController {
            get {
                return Controller as FormSetupSharing.IController;
            }
        }


        public FormSetupSharingXL( Microsoft.ApplicationBlocks.UIProcess.ViewSettings viewSettings ) : base( viewSettings ) {

            // Required for Win Form Designer support
            InitializeComponent();

            _logger = new LoggingHelper("FormSetupSharing");

            _saveAction = viewSettings.Navigator.GetAttribute("SaveAction", "" );

            // Position in this array is what maps a toggle to a settings entry. dest6Toggle sits
            // sixth here, matching its screen position at y 607 between dest5 (527) and dest7
            // (687).
            _buttons = new ImageButtonWithLabel[]{
                dest0Toggle,
                dest1Toggle,
                dest2Toggle,
                dest3Toggle,
                dest4Toggle,
                dest5Toggle,
                dest6Toggle,
                dest7Toggle,
                dest8Toggle,
                dest9Toggle,
                dest10Toggle
            };
            // With 25 settings, pages start at 0, 11 and 22.
            nButtonsPerPage = Buttons.Length;
        }

        protected override void Dispose( bool disposing ) {
            if ( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.nextBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.previousBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.pagingPanel = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.dest0Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.dest1Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.dest2Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.dest3Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.dest4Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.dest5Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.dest6Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.noDevicesLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.dest7Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.dest8Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.dest9Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.dest10Toggle = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // nextBtn
            // 
            this.nextBtn.AutoClickEnabled = true;
            this.nextBtn.DatabaseKey = "Common.LongArrowNext";
            this.nextBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.nextBtn.Hilighted = false;
            this.nextBtn.IdentifierForControl = null;
            this.nextBtn.Location = new System.Drawing.Point(481, 1012);
            this.nextBtn.Name = "nextBtn";
            this.nextBtn.SecureLogging = false;
            this.nextBtn.Size = new System.Drawing.Size(76, 56);
            this.nextBtn.StaticContentControl = true;
            this.nextBtn.TabIndex = 10;
            this.nextBtn.Text = "nextBtn";
            this.nextBtn.TextAlignLocked = false;
            this.nextBtn.TextColorKey = null;
            this.nextBtn.TextDatabaseKey = null;
            this.nextBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.nextBtn.TextMargin = 0;
            this.nextBtn.TextOpacity = ((byte)(255));
            this.nextBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextBtn.TextUseParentText = false;
            this.nextBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.nextBtn.Click += new System.EventHandler(this.nextBtn_Click);
            // 
            // previousBtn
            // 
            this.previousBtn.AutoClickEnabled = true;
            this.previousBtn.DatabaseKey = "Common.LongArrowPrev";
            this.previousBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.previousBtn.Hilighted = false;
            this.previousBtn.IdentifierForControl = null;
            this.previousBtn.Location = new System.Drawing.Point(86, 1012);
            this.previousBtn.Name = "previousBtn";
            this.previousBtn.SecureLogging = false;
            this.previousBtn.Size = new System.Drawing.Size(76, 56);
            this.previousBtn.StaticContentControl = true;
            this.previousBtn.TabIndex = 9;
            this.previousBtn.Text = "previousBtn";
            this.previousBtn.TextAlignLocked = false;
            this.previousBtn.TextColorKey = null;
            this.previousBtn.TextDatabaseKey = null;
            this.previousBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.previousBtn.TextMargin = 0;
            this.previousBtn.TextOpacity = ((byte)(255));
            this.previousBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousBtn.TextUseParentText = false;
            this.previousBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.previousBtn.Click += new System.EventHandler(this.previousBtn_Click);
            // 
            // pagingPanel
            // 
            this.pagingPanel.DatabaseKey = "Setup.ShortArrowBar";
            this.pagingPanel.Location = new System.Drawing.Point(0, 693);
            this.pagingPanel.Name = "pagingPanel";
            this.pagingPanel.Size = new System.Drawing.Size(704, 68);
            this.pagingPanel.TabIndex = 8;
            // 
            // dest0Toggle
            // 
            this.dest0Toggle.ButtonClickTogglesHighlight = true;
            this.dest0Toggle.ButtonSize = new System.Drawing.Size(32, 32);
            this.dest0Toggle.Checked = false;
            this.dest0Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest0Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest0Toggle.Hilighted = false;
            this.dest0Toggle.IdentifierForControl = null;
            this.dest0Toggle.Location = new System.Drawing.Point(37, 127);
            this.dest0Toggle.Name = "dest0Toggle";
            this.dest0Toggle.SecureLogging = false;
            this.dest0Toggle.Size = new System.Drawing.Size(575, 55);
            this.dest0Toggle.StaticContentControl = true;
            this.dest0Toggle.TabIndex = 12;
            this.dest0Toggle.Text = "option1TogBtn";
            this.dest0Toggle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest0Toggle.TextAlignLocked = false;
            this.dest0Toggle.TextColorKey = null;
            this.dest0Toggle.TextDatabaseKey = "option1Label";
            this.dest0Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest0Toggle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.dest0Toggle.TextMargin = 0;
            this.dest0Toggle.TextOpacity = ((byte)(255));
            this.dest0Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest0Toggle.TextUseParentText = true;
            this.dest0Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest0Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // dest1Toggle
            // 
            this.dest1Toggle.ButtonClickTogglesHighlight = true;
            this.dest1Toggle.ButtonSize = new System.Drawing.Size(32, 32);
            this.dest1Toggle.Checked = false;
            this.dest1Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest1Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest1Toggle.Hilighted = false;
            this.dest1Toggle.IdentifierForControl = null;
            this.dest1Toggle.Location = new System.Drawing.Point(37, 207);
            this.dest1Toggle.Name = "dest1Toggle";
            this.dest1Toggle.SecureLogging = false;
            this.dest1Toggle.Size = new System.Drawing.Size(575, 55);
            this.dest1Toggle.StaticContentControl = true;
            this.dest1Toggle.TabIndex = 14;
            this.dest1Toggle.Text = "option1TogBtn";
            this.dest1Toggle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest1Toggle.TextAlignLocked = false;
            this.dest1Toggle.TextColorKey = null;
            this.dest1Toggle.TextDatabaseKey = "option1Label";
            this.dest1Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest1Toggle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.dest1Toggle.TextMargin = 0;
            this.dest1Toggle.TextOpacity = ((byte)(255));
            this.dest1Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest1Toggle.TextUseParentText = true;
            this.dest1Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest1Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // dest2Toggle
            // 
            this.dest2Toggle.ButtonClickTogglesHighlight = true;
            this.dest2Toggle.ButtonSize = new System.Drawing.Size(32, 32);
            this.dest2Toggle.Checked = false;
            this.dest2Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest2Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest2Toggle.Hilighted = false;
            this.dest2Toggle.IdentifierForControl = null;
            this.dest2Toggle.Location = new System.Drawing.Point(37, 287);
            this.dest2Toggle.Name = "dest2Toggle";
            this.dest2Toggle.SecureLogging = false;
            this.dest2Toggle.Size = new System.Drawing.Size(575, 55);
            this.dest2Toggle.StaticContentControl = true;
            this.dest2Toggle.TabIndex = 16;
            this.dest2Toggle.Text = "option1TogBtn";
            this.dest2Toggle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest2Toggle.TextAlignLocked = false;
            this.dest2Toggle.TextColorKey = null;
            this.dest2Toggle.TextDatabaseKey = "option1Label";
            this.dest2Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest2Toggle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.dest2Toggle.TextMargin = 0;
            this.dest2Toggle.TextOpacity = ((byte)(255));
            this.dest2Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest2Toggle.TextUseParentText = true;
            this.dest2Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest2Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // dest3Toggle
            // 
            this.dest3Toggle.ButtonClickTogglesHighlight = true;
            this.dest3Toggle.ButtonSize = new System.Drawing.Size(32, 32);
            this.dest3Toggle.Checked = false;
            this.dest3Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest3Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest3Toggle.Hilighted = false;
            this.dest3Toggle.IdentifierForControl = null;
            this.dest3Toggle.Location = new System.Drawing.Point(37, 367);
            this.dest3Toggle.Name = "dest3Toggle";
            this.dest3Toggle.SecureLogging = false;
            this.dest3Toggle.Size = new System.Drawing.Size(575, 55);
            this.dest3Toggle.StaticContentControl = true;
            this.dest3Toggle.TabIndex = 18;
            this.dest3Toggle.Text = "option1TogBtn";
            this.dest3Toggle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest3Toggle.TextAlignLocked = false;
            this.dest3Toggle.TextColorKey = null;
            this.dest3Toggle.TextDatabaseKey = "option1Label";
            this.dest3Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest3Toggle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.dest3Toggle.TextMargin = 0;
            this.dest3Toggle.TextOpacity = ((byte)(255));
            this.dest3Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest3Toggle.TextUseParentText = true;
            this.dest3Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest3Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // dest4Toggle
            // 
            this.dest4Toggle.ButtonClickTogglesHighlight = true;
            this.dest4Toggle.ButtonSize = new System.Drawing.Size(32, 32);
            this.dest4Toggle.Checked = false;
            this.dest4Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest4Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest4Toggle.Hilighted = false;
            this.dest4Toggle.IdentifierForControl = null;
            this.dest4Toggle.Location = new System.Drawing.Point(37, 447);
            this.dest4Toggle.Name = "dest4Toggle";
            this.dest4Toggle.SecureLogging = false;
            this.dest4Toggle.Size = new System.Drawing.Size(575, 55);
            this.dest4Toggle.StaticContentControl = true;
            this.dest4Toggle.TabIndex = 20;
            this.dest4Toggle.Text = "option1TogBtn";
            this.dest4Toggle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest4Toggle.TextAlignLocked = false;
            this.dest4Toggle.TextColorKey = null;
            this.dest4Toggle.TextDatabaseKey = "option1Label";
            this.dest4Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest4Toggle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.dest4Toggle.TextMargin = 0;
            this.dest4Toggle.TextOpacity = ((byte)(255));
            this.dest4Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest4Toggle.TextUseParentText = true;
            this.dest4Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest4Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // dest5Toggle
            // 
            this.dest5Toggle.ButtonClickTogglesHighlight = true;
            this.dest5Toggle.ButtonSize = new System.Drawing.Size(32, 32);
            this.dest5Toggle.Checked = false;
            this.dest5Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest5Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest5Toggle.Hilighted = false;
            this.dest5Toggle.IdentifierForControl = null;
            this.dest5Toggle.Location = new System.Drawing.Point(37, 527);
            this.dest5Toggle.Name = "dest5Toggle";
            this.dest5Toggle.SecureLogging = false;
            this.dest5Toggle.Size = new System.Drawing.Size(575, 55);
            this.dest5Toggle.StaticContentControl = true;
            this.dest5Toggle.TabIndex = 22;
            this.dest5Toggle.Text = "option1TogBtn";
            this.dest5Toggle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest5Toggle.TextAlignLocked = false;
            this.dest5Toggle.TextColorKey = null;
            this.dest5Toggle.TextDatabaseKey = "option1Label";
            this.dest5Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest5Toggle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.dest5Toggle.TextMargin = 0;
            this.dest5Toggle.TextOpacity = ((byte)(255));
            this.dest5Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest5Toggle.TextUseParentText = true;
            this.dest5Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest5Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // dest6Toggle
            // 
            this.dest6Toggle.ButtonClickTogglesHighlight = true;
            this.dest6Toggle.ButtonSize = new System.Drawing.Size(32, 32);
            this.dest6Toggle.Checked = false;
            this.dest6Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest6Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest6Toggle.Hilighted = false;
            this.dest6Toggle.IdentifierForControl = null;
            this.dest6Toggle.Location = new System.Drawing.Point(37, 607);
            this.dest6Toggle.Name = "dest6Toggle";
            this.dest6Toggle.SecureLogging = false;
            this.dest6Toggle.Size = new System.Drawing.Size(575, 55);
            this.dest6Toggle.StaticContentControl = true;
            this.dest6Toggle.TabIndex = 24;
            this.dest6Toggle.Text = "option1TogBtn";
            this.dest6Toggle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest6Toggle.TextAlignLocked = false;
            this.dest6Toggle.TextColorKey = null;
            this.dest6Toggle.TextDatabaseKey = "option1Label";
            this.dest6Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest6Toggle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.dest6Toggle.TextMargin = 0;
            this.dest6Toggle.TextOpacity = ((byte)(255));
            this.dest6Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest6Toggle.TextUseParentText = true;
            this.dest6Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest6Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // noDevicesLabel
            // 
            this.noDevicesLabel.DatabaseKey = "FormSetupSharing.NoDevicesToShare";
            this.noDevicesLabel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.noDevicesLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.noDevicesLabel.ForeColor = System.Drawing.Color.White;
            this.noDevicesLabel.IdentifierForControl = null;
            this.noDevicesLabel.Location = new System.Drawing.Point(111, 130);
            this.noDevicesLabel.Name = "noDevicesLabel";
            this.noDevicesLabel.Size = new System.Drawing.Size(552, 132);
            this.noDevicesLabel.StaticContentControl = true;
            this.noDevicesLabel.TabIndex = 26;
            this.noDevicesLabel.Text = "option1Label";
            this.noDevicesLabel.TextAlignLocked = false;
            this.noDevicesLabel.TextColorKey = null;
            this.noDevicesLabel.TextDatabaseKey = "FormSetupSharing.NoDevicesToShare";
            this.noDevicesLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.noDevicesLabel.TextMargin = 0;
            this.noDevicesLabel.TextOpacity = ((byte)(255));
            this.noDevicesLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.noDevicesLabel.TextUseParentText = true;
            this.noDevicesLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.noDevicesLabel.Visible = false;
            // 
            // dest7Toggle
            // 
            this.dest7Toggle.ButtonClickTogglesHighlight = true;
            this.dest7Toggle.ButtonSize = new System.Drawing.Size(32, 32);
            this.dest7Toggle.Checked = false;
            this.dest7Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest7Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest7Toggle.Hilighted = false;
            this.dest7Toggle.IdentifierForControl = null;
            this.dest7Toggle.Location = new System.Drawing.Point(37, 687);
            this.dest7Toggle.Name = "dest7Toggle";
            this.dest7Toggle.SecureLogging = false;
            this.dest7Toggle.Size = new System.Drawing.Size(575, 55);
            this.dest7Toggle.StaticContentControl = true;
            this.dest7Toggle.TabIndex = 27;
            this.dest7Toggle.Text = "option1TogBtn";
            this.dest7Toggle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest7Toggle.TextAlignLocked = false;
            this.dest7Toggle.TextColorKey = null;
            this.dest7Toggle.TextDatabaseKey = "option1Label";
            this.dest7Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest7Toggle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.dest7Toggle.TextMargin = 0;
            this.dest7Toggle.TextOpacity = ((byte)(255));
            this.dest7Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest7Toggle.TextUseParentText = true;
            this.dest7Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest7Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // dest8Toggle
            // 
            this.dest8Toggle.ButtonClickTogglesHighlight = true;
            this.dest8Toggle.ButtonSize = new System.Drawing.Size(32, 32);
            this.dest8Toggle.Checked = false;
            this.dest8Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest8Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest8Toggle.Hilighted = false;
            this.dest8Toggle.IdentifierForControl = null;
            this.dest8Toggle.Location = new System.Drawing.Point(37, 767);
            this.dest8Toggle.Name = "dest8Toggle";
            this.dest8Toggle.SecureLogging = false;
            this.dest8Toggle.Size = new System.Drawing.Size(575, 55);
            this.dest8Toggle.StaticContentControl = true;
            this.dest8Toggle.TabIndex = 28;
            this.dest8Toggle.Text = "option1TogBtn";
            this.dest8Toggle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest8Toggle.TextAlignLocked = false;
            this.dest8Toggle.TextColorKey = null;
            this.dest8Toggle.TextDatabaseKey = "option1Label";
            this.dest8Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest8Toggle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.dest8Toggle.TextMargin = 0;
            this.dest8Toggle.TextOpacity = ((byte)(255));
            this.dest8Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest8Toggle.TextUseParentText = true;
            this.dest8Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest8Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // dest9Toggle
            // 
            this.dest9Toggle.ButtonClickTogglesHighlight = true;
            this.dest9Toggle.ButtonSize = new System.Drawing.Size(32, 32);
            this.dest9Toggle.Checked = false;
            this.dest9Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest9Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest9Toggle.Hilighted = false;
            this.dest9Toggle.IdentifierForControl = null;
            this.dest9Toggle.Location = new System.Drawing.Point(37, 847);
            this.dest9Toggle.Name = "dest9Toggle";
            this.dest9Toggle.SecureLogging = false;
            this.dest9Toggle.Size = new System.Drawing.Size(575, 55);
            this.dest9Toggle.StaticContentControl = true;
            this.dest9Toggle.TabIndex = 29;
            this.dest9Toggle.Text = "option1TogBtn";
            this.dest9Toggle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest9Toggle.TextAlignLocked = false;
            this.dest9Toggle.TextColorKey = null;
            this.dest9Toggle.TextDatabaseKey = "option1Label";
            this.dest9Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest9Toggle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.dest9Toggle.TextMargin = 0;
            this.dest9Toggle.TextOpacity = ((byte)(255));
            this.dest9Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest9Toggle.TextUseParentText = true;
            this.dest9Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest9Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // dest10Toggle
            // 
            this.dest10Toggle.ButtonClickTogglesHighlight = true;
            this.dest10Toggle.ButtonSize = new System.Drawing.Size(32, 32);
            this.dest10Toggle.Checked = false;
            this.dest10Toggle.DatabaseKey = "Setup.CheckboxSmall";
            this.dest10Toggle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest10Toggle.Hilighted = false;
            this.dest10Toggle.IdentifierForControl = null;
            this.dest10Toggle.Location = new System.Drawing.Point(37, 927);
            this.dest10Toggle.Name = "dest10Toggle";
            this.dest10Toggle.SecureLogging = false;
            this.dest10Toggle.Size = new System.Drawing.Size(575, 55);
            this.dest10Toggle.StaticContentControl = true;
            this.dest10Toggle.TabIndex = 30;
            this.dest10Toggle.Text = "option1TogBtn";
            this.dest10Toggle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dest10Toggle.TextAlignLocked = false;
            this.dest10Toggle.TextColorKey = null;
            this.dest10Toggle.TextDatabaseKey = "option1Label";
            this.dest10Toggle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.HeadlineSmall;
            this.dest10Toggle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.dest10Toggle.TextMargin = 0;
            this.dest10Toggle.TextOpacity = ((byte)(255));
            this.dest10Toggle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.dest10Toggle.TextUseParentText = true;
            this.dest10Toggle.Trimming = System.Drawing.StringTrimming.Word;
            this.dest10Toggle.Click += new System.EventHandler(this.destToggle_Click);
            // 
            // FormSetupSharingXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.dest10Toggle);
            this.Controls.Add(this.dest9Toggle);
            this.Controls.Add(this.dest8Toggle);
            this.Controls.Add(this.dest7Toggle);
            this.Controls.Add(this.noDevicesLabel);
            this.Controls.Add(this.dest6Toggle);
            this.Controls.Add(this.dest5Toggle);
            this.Controls.Add(this.dest4Toggle);
            this.Controls.Add(this.dest3Toggle);
            this.Controls.Add(this.dest2Toggle);
            this.Controls.Add(this.dest1Toggle);
            this.Controls.Add(this.dest0Toggle);
            this.Controls.Add(this.nextBtn);
            this.Controls.Add(this.previousBtn);
            this.Controls.Add(this.pagingPanel);
            this.MessageTextKey = "FormSetupSharing.Message";
            this.Name = "FormSetupSharingXL";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupSharing";
            this.Controls.SetChildIndex(this.pagingPanel, 0);
            this.Controls.SetChildIndex(this.previousBtn, 0);
            this.Controls.SetChildIndex(this.nextBtn, 0);
            this.Controls.SetChildIndex(this.dest0Toggle, 0);
            this.Controls.SetChildIndex(this.dest1Toggle, 0);
            this.Controls.SetChildIndex(this.dest2Toggle, 0);
            this.Controls.SetChildIndex(this.dest3Toggle, 0);
            this.Controls.SetChildIndex(this.dest4Toggle, 0);
            this.Controls.SetChildIndex(this.dest5Toggle, 0);
            this.Controls.SetChildIndex(this.dest6Toggle, 0);
            this.Controls.SetChildIndex(this.noDevicesLabel, 0);
            this.Controls.SetChildIndex(this.dest7Toggle, 0);
            this.Controls.SetChildIndex(this.dest8Toggle, 0);
            this.Controls.SetChildIndex(this.dest9Toggle, 0);
            this.Controls.SetChildIndex(this.dest10Toggle, 0);
            this.ResumeLayout(false);

        }
        #endregion

        public void KioskViewActivated() {
            MyController.EnteringForm();
            _settings = MyController.Settings;
            // The Clone is taken before any toggle can change _settings, so it holds the values as
            // they were on entry.
            _originalSettings = (FormSetupSharing.DeviceShareability[])_settings.Clone();
            Start = 0;
            ShowPage();
            // ActionVisible reads this label, so the save action is hidden whenever there are no
            // devices.
            noDevicesLabel.Visible = _settings == null || _settings.Length == 0;
        }


        #region IKioskActionSettings Members
        public bool ActionVisible {
            get {
                return !noDevicesLabel.Visible;
            }
        }

        public string ActionGraphicKey {
            get {
                return "Navigate.Action.Done";
            }
        }

        public string ActionTextKey {
            get {
                return "Navigate.Save";
            }
        }
        #endregion


        /// <summary>
        /// No bounds check here; ShowPage disables this button whenever Start is 0.
        /// </summary>
        private void previousBtn_Click( object sender, EventArgs e ) {
            Start -= nButtonsPerPage;
            ShowPage();
        }

        /// <summary>
        /// ShowPage disables this button on the last page, so Start never passes the end of
        /// Settings.
        /// </summary>
        private void nextBtn_Click( object sender, EventArgs e ) {
            Start += nButtonsPerPage;
            ShowPage();
        }

        private int Start {
            get {
                return _pageStartIndex;
            }
            set {
                _pageStartIndex = value;
            }
        }

        private ImageToggleButton[] Buttons {
            get {
                return _buttons;
            }
        }

        private FormSetupSharing.DeviceShareability[] Settings {
            get {
                return _settings;
            }
        }

        private void ShowPage() {
            for ( int i = 0; i < nButtonsPerPage; i++ ) {
                // Toggles past the end are hidden. With 25 entries and Start 22, toggles 0 to 2
                // show entries 22 to 24 and the other 8 are hidden.
                if ( (Start + i) >= Settings.Length ) {
                    Buttons[i].Visible = false;
                }
                else {
                    Buttons[i].Checked = Settings[Start + i].Shared;
                    Buttons[i].Visible = true;
                    // The label text key is built from the device Name, so each device needs a
                    // matching "FormSetupSharing.Device." entry.
                    Buttons[i].TextDatabaseKey = "FormSetupSharing.Device." + Settings[Start + i].Name;
                }
            }
            previousBtn.Enabled = Start > 0;
            // With Start 22 and 25 entries, 22 + 11 = 33 is not below 25, so next is disabled.
            nextBtn.Enabled = Start + nButtonsPerPage < Settings.Length;
        }

        /// <summary>
        /// Returns true as soon as one Shared value differs from the snapshot taken on activation.
        /// </summary>
        protected override bool PromptForVerify() {
            // Determine if any values have been toggled from original
            bool modified = false;
            for ( int i = 0; i < _settings.Length; i++ ) {
                if ( _settings[i].Shared != _originalSettings[i].Shared ) {
                    modified = true;
                    break;
                }
            }
            return modified;
        }

        #region IKioskController overrides
        public override void HandleAction() {
            // The edited array is handed back as a whole; the controller's SaveWarning is read
            // only after this assignment.
            MyController.Settings = Settings;
            // If we have a warning, display it
            string warning = MyController.SaveWarning;
            if ( warning != null && warning.Length > 0 ) {
                InfoDialog( warning );
            }
            // Navigate with the indicator specified in the XML
            if ( _saveAction == null || _saveAction.Length == 0 ) {
                Navigator.Navigate( "previous" );
            }
            else {
                Navigator.Navigate( _saveAction );
            }
        }
        #endregion

        private void destToggle_Click( object sender, EventArgs e ) {
            int index;
            // Determine which toggle was activated
            for ( index = 0; index < nButtonsPerPage; index++ ) {
                if ( (object)Buttons[index] == sender ) {
                    break;
                }
            }
            // The toggle has already flipped its own Checked state (ButtonClickTogglesHighlight),
            // so its current value is copied into the entry.
            Settings[Start + index].Shared = Buttons[index].Checked;
        }

        #region IKioskNavigationPanelSettings Members
        /// <summary>
        /// Previous and Start Over are only shown when no save action is configured
        /// </summary>
        public override bool PreviousVisible {
            get {
                return _saveAction == null || _saveAction.Length == 0;
            }
        }
        public override bool StartOverVisible {
            get {
                return _saveAction == null || _saveAction.Length == 0;
            }
        }
        #endregion

        /// <summary>
        /// Informational message with the Info background, used for the save warning.
        /// </summary>
        private void InfoDialog( string tag ) {
            DisplayDialog( tag, "Dialog.Background.Info" );
        }

        /// <summary>
        /// Same dialog as InfoDialog but with the Alert background.
        /// </summary>
        private void WarningDialog( string tag ) {
            DisplayDialog( tag, "Dialog.Background.Alert" );
        }

        /// <summary>
        /// The message box is shown modally, so the caller waits until the user dismisses it.
        /// </summary>
        private void DisplayDialog( string tag, string background ) {
            KioskMessageBoxXL dlg = new KioskMessageBoxXL();
            dlg.TextColor = Color.White;
            dlg.LabelDatabaseKeys = "Common.OK";
            dlg.ButtonDatabaseKeys = "Common.SmallDone";
            dlg.MessageDatabaseKey = tag;
            dlg.BackgroundDatabaseKey = background;
            dlg.ShowDialog();
        }

    }
}
