/*
 * Runs a kiosk setup screen for promise-time settings: an on/off flag, a count of shipping days,
 * one checkbox per weekday and an add-pickup-day option. KioskViewActivated copies the
 * controller's current values into the controls and clears the dirty flag. Each click handler
 * writes its new value straight to the controller and marks the form dirty, but nothing is saved
 * until HandleAction. HandleAction saves and moves on only after the controller validates the
 * settings. PromptForVerify reports the dirty flag to the base form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Gui.WinForm;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Setup.PhotoGifting {
    public class FormSetupPromiseTimeXL : Velneto.PM.GUIComponents.SetupKioskFormBaseXL , IKioskViewTransition, IKioskActionSettings {
    	private System.ComponentModel.Container components = null;
        private LoggingHelper _logger;
        /// <summary>
        /// Copy of the controller's ShippingDays used by the spin handlers; the up and down buttons
        /// are enabled or disabled from this value.
        /// </summary>
        private int shippingDays;
        private ImageButtonWithLabel enablePromiseTimeButton;
        private ImageButtonWithLabel sundayButton;
        private ImageButtonWithLabel mondayButton;
        private ImageButtonWithLabel tuesdayButton;
        private ImageButtonWithLabel wedButton;
        private ImageButtonWithLabel thursButton;
        private ImageButtonWithLabel satButton;
        private ImageButtonWithLabel friButton;
        private ImageButton upButton1;
        private ImageButton downButton2;
        private TransparentLabel shippingDaysLabel;
        private TextField shippingTextField;
        private TransparentLabel deliveryLabel;
        /// <summary>
        /// Set by every click handler and cleared only in KioskViewActivated, so it means a user
        /// change since the screen was last entered.
        /// </summary>
        private bool _dirty;
        private TransparentLabel shippingLabel1;
        private BorderPanel borderPanel1;
        private ImageBox imageBox1;
        private ImageButtonWithLabel pickUpButton;

        /// <summary>
        /// Because of the cast with as, this is null when the base Controller is not a
        /// FormSetupPromiseTime.IController; only PromptForVerify checks for that.
        /// </summary>
        private FormSetupPromiseTime.IController MyController {
            get { 
                return base.Controller as FormSetupPromiseTime.IController ;}
        }

        public FormSetupPromiseTimeXL(ViewSettings viewSettings) : base (viewSettings)
        {
            InitializeComponent();
            _logger = new LoggingHelper("FormSetupPromiseTime"); 
        }

        protected override void Dispose( bool disposing ){
			if (disposing && components != null)
                components.Dispose();
			base.Dispose (disposing);
		}

        /// <summary>
        /// Validation gates both SaveSettings and base.HandleAction, so an invalid state is never
        /// saved. On failure the modal alert keyed by "FormSetupPromiseTime.SelectOneDay" is shown
        /// and the form stays open.
        /// </summary>
        public override void HandleAction() {
            if (MyController.VerifyValidSettings()) {
                MyController.SaveSettings();
                base.HandleAction();
            }
            else {
                KioskMessageBoxXL filenamesEqualBox = new KioskMessageBoxXL();
                filenamesEqualBox.TextColor = Color.White;
                filenamesEqualBox.LabelDatabaseKeys = "Common.OK"; ;
                filenamesEqualBox.ButtonDatabaseKeys = "Dialog.Button.OK"; ;
                filenamesEqualBox.MessageDatabaseKey = "FormSetupPromiseTime.SelectOneDay"; ;
                filenamesEqualBox.BackgroundDatabaseKey = "Dialog.Background.Alert";
                filenamesEqualBox.ShowDialog();
            }
        }

        /// <summary>
        /// True only when a controller is present and a control was changed since activation.
        /// </summary>
        override protected bool PromptForVerify(){
            if(MyController != null) {
                if (_dirty == true)
                    return true; // we're dirty, so go ahead and prompt them.               
                else 
                    return false;
            }
            return false;

        }

        /// <summary>
        /// Each SetChildIndex call with index 0 moves that control to the front, so pickUpButton,
        /// placed last, ends up frontmost.
        /// </summary>
        private void InitializeComponent(){
            this.enablePromiseTimeButton = new ImageButtonWithLabel();
            this.sundayButton = new ImageButtonWithLabel();
            this.mondayButton = new ImageButtonWithLabel();
            this.tuesdayButton = new ImageButtonWithLabel();
            this.wedButton = new ImageButtonWithLabel();
            this.thursButton = new ImageButtonWithLabel();
            this.satButton = new ImageButtonWithLabel();
            this.friButton = new ImageButtonWithLabel();
            this.upButton1 = new ImageButton();
            this.downButton2 = new ImageButton();
            this.shippingDaysLabel = new TransparentLabel();
            this.shippingTextField = new TextField();
            this.deliveryLabel = new TransparentLabel();
            this.shippingLabel1 = new TransparentLabel();
            this.borderPanel1 = new BorderPanel();
            this.imageBox1 = new ImageBox();
            this.pickUpButton = new ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // enablePromiseTimeButton
            // 
            this.enablePromiseTimeButton.ButtonClickTogglesHighlight = true;
            this.enablePromiseTimeButton.ButtonSize = new System.Drawing.Size(61, 61);
            this.enablePromiseTimeButton.Checked = false;
            this.enablePromiseTimeButton.DatabaseKey = "Common.CheckBox";
            this.enablePromiseTimeButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.enablePromiseTimeButton.Hilighted = false;
            this.enablePromiseTimeButton.IdentifierForControl = null;
            this.enablePromiseTimeButton.Location = new System.Drawing.Point(40, 100);
            this.enablePromiseTimeButton.Name = "enablePromiseTimeButton";
            this.enablePromiseTimeButton.SecureLogging = false;
            this.enablePromiseTimeButton.Size = new System.Drawing.Size(300, 60);
            this.enablePromiseTimeButton.StaticContentControl = true;
            this.enablePromiseTimeButton.TabIndex = 8;
            this.enablePromiseTimeButton.Text = "enablePromiselabel";
            this.enablePromiseTimeButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.enablePromiseTimeButton.TextAlignLocked = false;
            this.enablePromiseTimeButton.TextColorKey = null;
            this.enablePromiseTimeButton.TextDatabaseKey = "Promise.Enabled";
            this.enablePromiseTimeButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.enablePromiseTimeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.enablePromiseTimeButton.TextMargin = 0;
            this.enablePromiseTimeButton.TextOpacity = 255;
            this.enablePromiseTimeButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.enablePromiseTimeButton.TextUseParentText = true;
            this.enablePromiseTimeButton.Trimming = System.Drawing.StringTrimming.Word;
            this.enablePromiseTimeButton.UseVisualStyleBackColor = true;
            this.enablePromiseTimeButton.Click += new System.EventHandler(this.enablePromiseTimeButton_Click);
            // 
            // sundayButton
            // 
            this.sundayButton.ButtonClickTogglesHighlight = true;
            this.sundayButton.ButtonSize = new System.Drawing.Size(61, 61);
            this.sundayButton.Checked = false;
            this.sundayButton.DatabaseKey = "Common.CheckBox";
            this.sundayButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.sundayButton.Hilighted = false;
            this.sundayButton.IdentifierForControl = null;
            this.sundayButton.Location = new System.Drawing.Point(40, 420);
            this.sundayButton.Name = "sundayButton";
            this.sundayButton.SecureLogging = false;
            this.sundayButton.Size = new System.Drawing.Size(300, 60);
            this.sundayButton.StaticContentControl = true;
            this.sundayButton.TabIndex = 9;
            this.sundayButton.Text = "sunLabel";
            this.sundayButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.sundayButton.TextAlignLocked = false;
            this.sundayButton.TextColorKey = null;
            this.sundayButton.TextDatabaseKey = "Promise.Sun";
            this.sundayButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.sundayButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.sundayButton.TextMargin = 0;
            this.sundayButton.TextOpacity = 255;
            this.sundayButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.sundayButton.TextUseParentText = true;
            this.sundayButton.Trimming = System.Drawing.StringTrimming.Word;
            this.sundayButton.UseVisualStyleBackColor = true;
            this.sundayButton.Click += new System.EventHandler(this.sundayButton_Click);
            // 
            // mondayButton
            // 
            this.mondayButton.ButtonClickTogglesHighlight = true;
            this.mondayButton.ButtonSize = new System.Drawing.Size(61, 61);
            this.mondayButton.Checked = false;
            this.mondayButton.DatabaseKey = "Common.CheckBox";
            this.mondayButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.mondayButton.Hilighted = false;
            this.mondayButton.IdentifierForControl = null;
            this.mondayButton.Location = new System.Drawing.Point(40, 520);
            this.mondayButton.Name = "mondayButton";
            this.mondayButton.SecureLogging = false;
            this.mondayButton.Size = new System.Drawing.Size(300, 60);
            this.mondayButton.StaticContentControl = true;
            this.mondayButton.TabIndex = 10;
            this.mondayButton.Text = "mondayButton";
            this.mondayButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mondayButton.TextAlignLocked = false;
            this.mondayButton.TextColorKey = null;
            this.mondayButton.TextDatabaseKey = "Promise.Mon";
            this.mondayButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.mondayButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.mondayButton.TextMargin = 0;
            this.mondayButton.TextOpacity = 255;
            this.mondayButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.mondayButton.TextUseParentText = true;
            this.mondayButton.Trimming = System.Drawing.StringTrimming.Word;
            this.mondayButton.UseVisualStyleBackColor = true;
            this.mondayButton.Click += new System.EventHandler(this.mondayButton_Click);
            // 
            // tuesdayButton
            // 
            this.tuesdayButton.ButtonClickTogglesHighlight = true;
            this.tuesdayButton.ButtonSize = new System.Drawing.Size(61, 61);
            this.tuesdayButton.Checked = false;
            this.tuesdayButton.DatabaseKey = "Common.CheckBox";
            this.tuesdayButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.tuesdayButton.Hilighted = false;
            this.tuesdayButton.IdentifierForControl = null;
            this.tuesdayButton.Location = new System.Drawing.Point(40, 620);
            this.tuesdayButton.Name = "tuesdayButton";
            this.tuesdayButton.SecureLogging = false;
            this.tuesdayButton.Size = new System.Drawing.Size(300, 60);
            this.tuesdayButton.StaticContentControl = true;
            this.tuesdayButton.TabIndex = 11;
            this.tuesdayButton.Text = "tuesdayButton";
            this.tuesdayButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tuesdayButton.TextAlignLocked = false;
            this.tuesdayButton.TextColorKey = null;
            this.tuesdayButton.TextDatabaseKey = "Promise.Tue";
            this.tuesdayButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.tuesdayButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.tuesdayButton.TextMargin = 0;
            this.tuesdayButton.TextOpacity = 255;
            this.tuesdayButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.tuesdayButton.TextUseParentText = true;
            this.tuesdayButton.Trimming = System.Drawing.StringTrimming.Word;
            this.tuesdayButton.UseVisualStyleBackColor = true;
            this.tuesdayButton.Click += new System.EventHandler(this.tuesdayButton_Click);
            // 
            // wedButton
            // 
            this.wedButton.ButtonClickTogglesHighlight = true;
            this.wedButton.ButtonSize = new System.Drawing.Size(61, 61);
            this.wedButton.Checked = false;
            this.wedButton.DatabaseKey = "Common.CheckBox";
            this.wedButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.wedButton.Hilighted = false;
            this.wedButton.IdentifierForControl = null;
            this.wedButton.Location = new System.Drawing.Point(40, 720);
            this.wedButton.Name = "wedButton";
            this.wedButton.SecureLogging = false;
            this.wedButton.Size = new System.Drawing.Size(300, 60);
            this.wedButton.StaticContentControl = true;
            this.wedButton.TabIndex = 12;
            this.wedButton.Text = "wedButton";
            this.wedButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.wedButton.TextAlignLocked = false;
            this.wedButton.TextColorKey = null;
            this.wedButton.TextDatabaseKey = "Promise.Wed";
            this.wedButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.wedButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.wedButton.TextMargin = 0;
            this.wedButton.TextOpacity = 255;
            this.wedButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.wedButton.TextUseParentText = true;
            this.wedButton.Trimming = System.Drawing.StringTrimming.Word;
            this.wedButton.UseVisualStyleBackColor = true;
            this.wedButton.Click += new System.EventHandler(this.wedButton_Click);
            // 
            // thursButton
            // 
            this.thursButton.ButtonClickTogglesHighlight = true;
            this.thursButton.ButtonSize = new System.Drawing.Size(61, 61);
            this.thursButton.Checked = false;
            this.thursButton.DatabaseKey = "Common.CheckBox";
            this.thursButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.thursButton.Hilighted = false;
            this.thursButton.IdentifierForControl = null;
            this.thursButton.Location = new System.Drawing.Point(40, 820);
            this.thursButton.Name = "thursButton";
            this.thursButton.SecureLogging = false;
            this.thursButton.Size = new System.Drawing.Size(300, 60);
            this.thursButton.StaticContentControl = true;
            this.thursButton.TabIndex = 13;
            this.thursButton.Text = "thursButton";
            this.thursButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.thursButton.TextAlignLocked = false;
            this.thursButton.TextColorKey = null;
            this.thursButton.TextDatabaseKey = "Promise.Thu";
            this.thursButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.thursButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.thursButton.TextMargin = 0;
            this.thursButton.TextOpacity = 255;
            this.thursButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.thursButton.TextUseParentText = true;
            this.thursButton.Trimming = System.Drawing.StringTrimming.Word;
            this.thursButton.UseVisualStyleBackColor = true;
            this.thursButton.Click += new System.EventHandler(this.thursButton_Click);
            // 
            // satButton
            // 
            this.satButton.ButtonClickTogglesHighlight = true;
            this.satButton.ButtonSize = new System.Drawing.Size(61, 61);
            this.satButton.Checked = false;
            this.satButton.DatabaseKey = "Common.CheckBox";
            this.satButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.satButton.Hilighted = false;
            this.satButton.IdentifierForControl = null;
            this.satButton.Location = new System.Drawing.Point(500, 520);
            this.satButton.Name = "satButton";
            this.satButton.SecureLogging = false;
            this.satButton.Size = new System.Drawing.Size(300, 60);
            this.satButton.StaticContentControl = true;
            this.satButton.TabIndex = 14;
            this.satButton.Text = "satButton";
            this.satButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.satButton.TextAlignLocked = false;
            this.satButton.TextColorKey = null;
            this.satButton.TextDatabaseKey = "Promise.Sat";
            this.satButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.satButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.satButton.TextMargin = 0;
            this.satButton.TextOpacity = 255;
            this.satButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.satButton.TextUseParentText = true;
            this.satButton.Trimming = System.Drawing.StringTrimming.Word;
            this.satButton.UseVisualStyleBackColor = true;
            this.satButton.Click += new System.EventHandler(this.satButton_Click);
            // 
            // friButton
            // 
            this.friButton.ButtonClickTogglesHighlight = true;
            this.friButton.ButtonSize = new System.Drawing.Size(61, 61);
            this.friButton.Checked = false;
            this.friButton.DatabaseKey = "Common.CheckBox";
            this.friButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.friButton.Hilighted = false;
            this.friButton.IdentifierForControl = null;
            this.friButton.Location = new System.Drawing.Point(500, 420);
            this.friButton.Name = "friButton";
            this.friButton.SecureLogging = false;
            this.friButton.Size = new System.Drawing.Size(300, 60);
            this.friButton.StaticContentControl = true;
            this.friButton.TabIndex = 15;
            this.friButton.Text = "friButton";
            this.friButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.friButton.TextAlignLocked = false;
            this.friButton.TextColorKey = null;
            this.friButton.TextDatabaseKey = "Promise.Fri";
            this.friButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.friButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.friButton.TextMargin = 0;
            this.friButton.TextOpacity = 255;
            this.friButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.friButton.TextUseParentText = true;
            this.friButton.Trimming = System.Drawing.StringTrimming.Word;
            this.friButton.UseVisualStyleBackColor = true;
            this.friButton.Click += new System.EventHandler(this.friButton_Click);
            // 
            // upButton1
            // 
            this.upButton1.DatabaseKey = "IMAGECELL_SPIN_UP_BTN";
            this.upButton1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.upButton1.Hilighted = false;
            this.upButton1.IdentifierForControl = null;
            this.upButton1.Location = new System.Drawing.Point(48, 211);
            this.upButton1.Name = "upButton1";
            this.upButton1.SecureLogging = false;
            this.upButton1.Size = new System.Drawing.Size(73, 44);
            this.upButton1.StaticContentControl = true;
            this.upButton1.TabIndex = 24;
            this.upButton1.Text = "imageButton1";
            this.upButton1.TextAlignLocked = false;
            this.upButton1.TextColorKey = null;
            this.upButton1.TextDatabaseKey = null;
            this.upButton1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.upButton1.TextMargin = 0;
            this.upButton1.TextOpacity = 255;
            this.upButton1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.upButton1.TextUseParentText = false;
            this.upButton1.Trimming = System.Drawing.StringTrimming.Word;
            this.upButton1.UseVisualStyleBackColor = true;
            this.upButton1.Click += new System.EventHandler(this.upButton1_Click);
            // 
            // downButton2
            // 
            this.downButton2.DatabaseKey = "IMAGECELL_SPIN_DOWN_BTN";
            this.downButton2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.downButton2.Hilighted = false;
            this.downButton2.IdentifierForControl = null;
            this.downButton2.Location = new System.Drawing.Point(48, 316);
            this.downButton2.Name = "downButton2";
            this.downButton2.SecureLogging = false;
            this.downButton2.Size = new System.Drawing.Size(73, 47);
            this.downButton2.StaticContentControl = true;
            this.downButton2.TabIndex = 25;
            this.downButton2.Text = "imageButton2";
            this.downButton2.TextAlignLocked = false;
            this.downButton2.TextColorKey = null;
            this.downButton2.TextDatabaseKey = null;
            this.downButton2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.downButton2.TextMargin = 0;
            this.downButton2.TextOpacity = 255;
            this.downButton2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.downButton2.TextUseParentText = false;
            this.downButton2.Trimming = System.Drawing.StringTrimming.Word;
            this.downButton2.UseVisualStyleBackColor = true;
            this.downButton2.Click += new System.EventHandler(this.downButton2_Click);
            // 
            // shippingDaysLabel
            // 
            this.shippingDaysLabel.DatabaseKey = "Promise.ShippingDays";
            this.shippingDaysLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.shippingDaysLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.shippingDaysLabel.ForeColor = System.Drawing.Color.White;
            this.shippingDaysLabel.IdentifierForControl = null;
            this.shippingDaysLabel.Location = new System.Drawing.Point(138, 258);
            this.shippingDaysLabel.Name = "shippingDaysLabel";
            this.shippingDaysLabel.Size = new System.Drawing.Size(212, 36);
            this.shippingDaysLabel.StaticContentControl = true;
            this.shippingDaysLabel.TabIndex = 26;
            this.shippingDaysLabel.Text = "transparentLabel1";
            this.shippingDaysLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.shippingDaysLabel.TextAlignLocked = false;
            this.shippingDaysLabel.TextColorKey = null;
            this.shippingDaysLabel.TextDatabaseKey = "Promise.ShippingDays";
            this.shippingDaysLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.shippingDaysLabel.TextMargin = 0;
            this.shippingDaysLabel.TextOpacity = 255;
            this.shippingDaysLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.shippingDaysLabel.TextUseParentText = true;
            this.shippingDaysLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // shippingTextField
            // 
            this.shippingTextField.DatabaseKey = "Pricing.FieldMedNotSelected";
            this.shippingTextField.ForeColor = System.Drawing.Color.White;
            this.shippingTextField.Location = new System.Drawing.Point(42, 258);
            this.shippingTextField.Name = "shippingTextField";
            this.shippingTextField.Size = new System.Drawing.Size(79, 43);
            this.shippingTextField.TabIndex = 27;
            this.shippingTextField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.shippingTextField.TextAlignLocked = false;
            this.shippingTextField.TextColorKey = null;
            this.shippingTextField.TextDatabaseKey = null;
            this.shippingTextField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.shippingTextField.TextMargin = 5;
            this.shippingTextField.TextOpacity = 255;
            this.shippingTextField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.shippingTextField.TextUseParentText = true;
            // 
            // deliveryLabel
            // 
            this.deliveryLabel.DatabaseKey = "Promise.DeliveryDays";
            this.deliveryLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.deliveryLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.deliveryLabel.ForeColor = System.Drawing.Color.White;
            this.deliveryLabel.IdentifierForControl = null;
            this.deliveryLabel.Location = new System.Drawing.Point(45, 367);
            this.deliveryLabel.Name = "deliveryLabel";
            this.deliveryLabel.Size = new System.Drawing.Size(457, 36);
            this.deliveryLabel.StaticContentControl = true;
            this.deliveryLabel.TabIndex = 28;
            this.deliveryLabel.Text = "transparentLabel1";
            this.deliveryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.deliveryLabel.TextAlignLocked = false;
            this.deliveryLabel.TextColorKey = null;
            this.deliveryLabel.TextDatabaseKey = "Promise.DeliveryDays";
            this.deliveryLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.deliveryLabel.TextMargin = 0;
            this.deliveryLabel.TextOpacity = 255;
            this.deliveryLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.deliveryLabel.TextUseParentText = true;
            this.deliveryLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // shippingLabel1
            // 
            this.shippingLabel1.DatabaseKey = "Promise.Shipping";
            this.shippingLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.shippingLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.shippingLabel1.ForeColor = System.Drawing.Color.White;
            this.shippingLabel1.IdentifierForControl = null;
            this.shippingLabel1.Location = new System.Drawing.Point(45, 181);
            this.shippingLabel1.Name = "shippingLabel1";
            this.shippingLabel1.Size = new System.Drawing.Size(457, 36);
            this.shippingLabel1.StaticContentControl = true;
            this.shippingLabel1.TabIndex = 30;
            this.shippingLabel1.Text = "shippingLabel1";
            this.shippingLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.shippingLabel1.TextAlignLocked = false;
            this.shippingLabel1.TextColorKey = null;
            this.shippingLabel1.TextDatabaseKey = "Promise.Shipping";
            this.shippingLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.shippingLabel1.TextMargin = 0;
            this.shippingLabel1.TextOpacity = 255;
            this.shippingLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.shippingLabel1.TextUseParentText = true;
            this.shippingLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel1.Location = new System.Drawing.Point(31, 360);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(649, 3);
            this.borderPanel1.TabIndex = 33;
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "Setup.HorizontalLine";
            this.imageBox1.IdentifierForControl = "Setup.HorizontalLine";
            this.imageBox1.Location = new System.Drawing.Point(31, 175);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(649, 3);
            this.imageBox1.StaticContentControl = false;
            this.imageBox1.TabIndex = 31;
            // 
            // pickUpButton
            // 
            this.pickUpButton.ButtonClickTogglesHighlight = true;
            this.pickUpButton.ButtonSize = new System.Drawing.Size(61, 61);
            this.pickUpButton.Checked = false;
            this.pickUpButton.DatabaseKey = "Common.CheckBox";
            this.pickUpButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.pickUpButton.Hilighted = false;
            this.pickUpButton.IdentifierForControl = null;
            this.pickUpButton.Location = new System.Drawing.Point(373, 201);
            this.pickUpButton.Name = "pickUpButton";
            this.pickUpButton.SecureLogging = false;
            this.pickUpButton.Size = new System.Drawing.Size(129, 132);
            this.pickUpButton.StaticContentControl = true;
            this.pickUpButton.TabIndex = 34;
            this.pickUpButton.Text = "pickUpButton";
            this.pickUpButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pickUpButton.TextAlignLocked = false;
            this.pickUpButton.TextColorKey = null;
            this.pickUpButton.TextDatabaseKey = "Promise.AddPickup";
            this.pickUpButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Kiosk;
            this.pickUpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.pickUpButton.TextMargin = 0;
            this.pickUpButton.TextOpacity = 255;
            this.pickUpButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pickUpButton.TextUseParentText = true;
            this.pickUpButton.Trimming = System.Drawing.StringTrimming.Word;
            this.pickUpButton.UseVisualStyleBackColor = true;
            this.pickUpButton.Click += new System.EventHandler(this.pickUpButton_Click);
            // 
            // FormSetupPromiseTimeXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.pickUpButton);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.imageBox1);
            this.Controls.Add(this.shippingLabel1);
            this.Controls.Add(this.deliveryLabel);
            this.Controls.Add(this.shippingTextField);
            this.Controls.Add(this.shippingDaysLabel);
            this.Controls.Add(this.downButton2);
            this.Controls.Add(this.upButton1);
            this.Controls.Add(this.friButton);
            this.Controls.Add(this.satButton);
            this.Controls.Add(this.thursButton);
            this.Controls.Add(this.wedButton);
            this.Controls.Add(this.tuesdayButton);
            this.Controls.Add(this.mondayButton);
            this.Controls.Add(this.sundayButton);
            this.Controls.Add(this.enablePromiseTimeButton);
            this.MessageTextKey = "FormSetupPromiseTime.Message";
            this.Name = "FormSetupPromiseTimeXL";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupPromiseTime";
            this.Controls.SetChildIndex(this.enablePromiseTimeButton, 0);
            this.Controls.SetChildIndex(this.sundayButton, 0);
            this.Controls.SetChildIndex(this.mondayButton, 0);
            this.Controls.SetChildIndex(this.tuesdayButton, 0);
            this.Controls.SetChildIndex(this.wedButton, 0);
            this.Controls.SetChildIndex(this.thursButton, 0);
            this.Controls.SetChildIndex(this.satButton, 0);
            this.Controls.SetChildIndex(this.friButton, 0);
            this.Controls.SetChildIndex(this.upButton1, 0);
            this.Controls.SetChildIndex(this.downButton2, 0);
            this.Controls.SetChildIndex(this.shippingDaysLabel, 0);
            this.Controls.SetChildIndex(this.shippingTextField, 0);
            this.Controls.SetChildIndex(this.deliveryLabel, 0);
            this.Controls.SetChildIndex(this.shippingLabel1, 0);
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.Controls.SetChildIndex(this.pickUpButton, 0);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// EnteringForm runs before any controller property is read. _dirty is reset last so that
        /// loading values does not count as a user change.
        /// </summary>
        public void KioskViewActivated(){
            MyController.EnteringForm();
            enablePromiseTimeButton.Checked = MyController.PromiseTimeEnabled;
            sundayButton.Checked = MyController.SundayEnabled;
            mondayButton.Checked = MyController.MondayEnabled;
            tuesdayButton.Checked = MyController.TuesdayEnabled;
            wedButton.Checked = MyController.WednesdayEnabled;
            thursButton.Checked = MyController.ThursdayEnabled;
            friButton.Checked = MyController.FridayEnabled;
            satButton.Checked = MyController.SaturdayEnabled;
            shippingDays = MyController.ShippingDays;
            shippingTextField.Text = shippingDays.ToString();
            // Spinner state from the loaded value: with a maximum of 5, a value of 0 disables down
            // and enables up, and a value of 5 disables up.
            if(shippingDays > 0){
                downButton2.Enabled = true;
            }else{
                downButton2.Enabled = false;
            }
            if(shippingDays < MyController.MaxShippingDays){
                upButton1.Enabled = true;
            }else{
                upButton1.Enabled = false;
            }
            pickUpButton.Checked = MyController.AddPickupDayEnabled;
            
            _dirty = false;
        }

        public bool ActionVisible{get{return true;}}
        public string ActionGraphicKey{get{return "Navigate.Action.Done";}}
        public string ActionTextKey{get{return "Navigate.Save";}}
        
        /// <summary>
        /// Copies the checkbox state into the controller at once; the value is saved only if
        /// HandleAction later passes validation.
        /// </summary>
        private void enablePromiseTimeButton_Click(object sender, EventArgs e) {
            MyController.PromiseTimeEnabled = enablePromiseTimeButton.Checked;
            _dirty = true;
        }

        /// <summary>
        /// The upper bound is kept only by disabling this button at the maximum; there is no check
        /// before the increment. Example with a maximum of 3: going from 2 to 3 disables up and
        /// leaves down enabled.
        /// </summary>
        private void upButton1_Click(object sender, EventArgs e) {
            shippingDays++;
            MyController.ShippingDays = shippingDays;
            shippingTextField.Text = shippingDays.ToString();
            if(shippingDays >= MyController.MaxShippingDays){
                upButton1.Enabled = false;
            }
            if(shippingDays > 0){
                 downButton2.Enabled = true;
            }
            _dirty = true;
        }

        /// <summary>
        /// Mirror of the up handler, with zero as the floor. Going from 1 to 0 disables down, and
        /// any value below the maximum re-enables up.
        /// </summary>
        private void downButton2_Click(object sender, EventArgs e) {
            shippingDays--;
            MyController.ShippingDays = shippingDays;
            shippingTextField.Text = shippingDays.ToString();
            if(shippingDays <= 0){
                downButton2.Enabled = false;
            }
            if(shippingDays < MyController.MaxShippingDays){
                upButton1.Enabled = true;
            }
             _dirty = true;
        }

        /// <summary>
        /// Each weekday handler copies its checkbox into the matching controller flag and marks the
        /// form dirty.
        /// </summary>
        private void sundayButton_Click(object sender, EventArgs e) {
            MyController.SundayEnabled = sundayButton.Checked;
            _dirty = true;
        }

        private void mondayButton_Click(object sender, EventArgs e) {
            MyController.MondayEnabled = mondayButton.Checked;
            _dirty = true;
        }

        private void tuesdayButton_Click(object sender, EventArgs e) {
            MyController.TuesdayEnabled = tuesdayButton.Checked;
            _dirty = true;
        }

        private void wedButton_Click(object sender, EventArgs e) {
            MyController.WednesdayEnabled = wedButton.Checked;
            _dirty = true;
        }

        private void thursButton_Click(object sender, EventArgs e) {
            MyController.ThursdayEnabled = thursButton.Checked;
            _dirty = true;
        }

        private void friButton_Click(object sender, EventArgs e) {
            MyController.FridayEnabled = friButton.Checked;
            _dirty = true;
        }

        private void satButton_Click(object sender, EventArgs e) {
            MyController.SaturdayEnabled = satButton.Checked;
            _dirty = true;
        }

        /// <summary>
        /// Same pattern for the add-pickup-day option.
        /// </summary>
        private void pickUpButton_Click(object sender, EventArgs e) {
            MyController.AddPickupDayEnabled = pickUpButton.Checked;
            _dirty = true;
        }

    }
}
