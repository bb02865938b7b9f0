using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.Setup {
    partial class FormManageUpsells {
        private System.ComponentModel.Container components = null;
        private TransparentLabel upsellLabel;
        private TransparentLabel offerWhenLabel;
        private ImageToggleButton bundle1ToggleButton;
        private TransparentLabel bundle1Label;
        private TextField triggerQty1;
        private ImageButton trigger1Up;
        private ImageButton trigger1Down;
        private TransparentLabel product1Label;
        private TransparentLabel product2Label;
        private ImageButton trigger2Down;
        private ImageButton trigger2Up;
        private TextField triggerQty2;
        private TransparentLabel bundle2Label;
        private ImageToggleButton bundle2ToggleButton;
        private TransparentLabel product3Label;
        private ImageButton trigger3Down;
        private ImageButton trigger3Up;
        private TextField triggerQty3;
        private TransparentLabel autoCollageLabel;
        private ImageToggleButton autoCollageToggleButton;
        private TransparentLabel noUpsellLabel;
        private ImageToggleButton noUpsellToggleButton;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.upsellLabel = new TransparentLabel();
            this.offerWhenLabel = new TransparentLabel();
            this.bundle1ToggleButton = new ImageToggleButton();
            this.bundle1Label = new TransparentLabel();
            this.triggerQty1 = new TextField();
            this.trigger1Up = new ImageButton();
            this.trigger1Down = new ImageButton();
            this.product1Label = new TransparentLabel();
            this.product2Label = new TransparentLabel();
            this.trigger2Down = new ImageButton();
            this.trigger2Up = new ImageButton();
            this.triggerQty2 = new TextField();
            this.bundle2Label = new TransparentLabel();
            this.bundle2ToggleButton = new ImageToggleButton();
            this.product3Label = new TransparentLabel();
            this.trigger3Down = new ImageButton();
            this.trigger3Up = new ImageButton();
            this.triggerQty3 = new TextField();
            this.autoCollageLabel = new TransparentLabel();
            this.autoCollageToggleButton = new ImageToggleButton();
            this.noUpsellLabel = new TransparentLabel();
            this.noUpsellToggleButton = new ImageToggleButton();
            this.SuspendLayout();
            // 
            // upsellLabel
            // 
            this.upsellLabel.DatabaseKey = "FormManageUpsells.UpsellLabel";
            this.upsellLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.upsellLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Warning;
            this.upsellLabel.ForeColor = System.Drawing.Color.White;
            this.upsellLabel.Location = new System.Drawing.Point(32, 128);
            this.upsellLabel.Name = "upsellLabel";
            this.upsellLabel.Size = new System.Drawing.Size(248, 48);
            this.upsellLabel.TabIndex = 7;
            this.upsellLabel.Text = "label";
            this.upsellLabel.TextAlignLocked = false;
            this.upsellLabel.TextColorKey = null;
            this.upsellLabel.TextDatabaseKey = "FormManageUpsells.UpsellLabel";
            this.upsellLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Warning;
            this.upsellLabel.TextMargin = 0;
            this.upsellLabel.TextOpacity = 255;
            this.upsellLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.upsellLabel.TextUseParentText = true;
            this.upsellLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // offerWhenLabel
            // 
            this.offerWhenLabel.DatabaseKey = "FormManageUpsells.OfferWhen";
            this.offerWhenLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.offerWhenLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Warning;
            this.offerWhenLabel.ForeColor = System.Drawing.Color.White;
            this.offerWhenLabel.Location = new System.Drawing.Point(360, 128);
            this.offerWhenLabel.Name = "offerWhenLabel";
            this.offerWhenLabel.Size = new System.Drawing.Size(320, 48);
            this.offerWhenLabel.TabIndex = 8;
            this.offerWhenLabel.Text = "label";
            this.offerWhenLabel.TextAlignLocked = false;
            this.offerWhenLabel.TextColorKey = null;
            this.offerWhenLabel.TextDatabaseKey = "FormManageUpsells.OfferWhen";
            this.offerWhenLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Warning;
            this.offerWhenLabel.TextMargin = 0;
            this.offerWhenLabel.TextOpacity = 255;
            this.offerWhenLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.offerWhenLabel.TextUseParentText = true;
            this.offerWhenLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // bundle1ToggleButton
            // 
            this.bundle1ToggleButton.Checked = false;
            this.bundle1ToggleButton.DatabaseKey = "Common.Radio";
            this.bundle1ToggleButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.bundle1ToggleButton.Hilighted = false;
            this.bundle1ToggleButton.Location = new System.Drawing.Point(40, 216);
            this.bundle1ToggleButton.Name = "bundle1ToggleButton";
            this.bundle1ToggleButton.Size = new System.Drawing.Size(62, 62);
            this.bundle1ToggleButton.TabIndex = 9;
            this.bundle1ToggleButton.TextAlignLocked = false;
            this.bundle1ToggleButton.TextColorKey = null;
            this.bundle1ToggleButton.TextDatabaseKey = null;
            this.bundle1ToggleButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.bundle1ToggleButton.TextMargin = 0;
            this.bundle1ToggleButton.TextOpacity = 255;
            this.bundle1ToggleButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.bundle1ToggleButton.TextUseParentText = false;
            this.bundle1ToggleButton.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // bundle1Label
            // 
            this.bundle1Label.DatabaseKey = null;
            this.bundle1Label.Font = new System.Drawing.Font("Arial", 10F);
            this.bundle1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.bundle1Label.ForeColor = System.Drawing.Color.White;
            this.bundle1Label.Location = new System.Drawing.Point(128, 216);
            this.bundle1Label.Name = "bundle1Label";
            this.bundle1Label.Size = new System.Drawing.Size(192, 56);
            this.bundle1Label.TabIndex = 10;
            this.bundle1Label.Text = "a";
            this.bundle1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bundle1Label.TextAlignLocked = false;
            this.bundle1Label.TextColorKey = null;
            this.bundle1Label.TextDatabaseKey = null;
            this.bundle1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.bundle1Label.TextMargin = 0;
            this.bundle1Label.TextOpacity = 255;
            this.bundle1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.bundle1Label.TextUseParentText = true;
            this.bundle1Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // triggerQty1
            // 
            this.triggerQty1.DatabaseKey = "Setup.LongTextField";
            this.triggerQty1.ForeColor = System.Drawing.Color.White;
            this.triggerQty1.Location = new System.Drawing.Point(352, 224);
            this.triggerQty1.Name = "triggerQty1";
            this.triggerQty1.Size = new System.Drawing.Size(80, 40);
            this.triggerQty1.TabIndex = 116;
            this.triggerQty1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.triggerQty1.TextAlignLocked = false;
            this.triggerQty1.TextColorKey = null;
            this.triggerQty1.TextDatabaseKey = null;
            this.triggerQty1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.triggerQty1.TextMargin = 0;
            this.triggerQty1.TextOpacity = 255;
            this.triggerQty1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.triggerQty1.TextUseParentText = true;
            // 
            // trigger1Up
            // 
            this.trigger1Up.AutoClickEnabled = true;
            this.trigger1Up.AutoClicksPerSecond = 10F;
            this.trigger1Up.DatabaseKey = "IMAGECELL_SPIN_UP_BTN";
            this.trigger1Up.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.trigger1Up.Hilighted = false;
            this.trigger1Up.Location = new System.Drawing.Point(440, 208);
            this.trigger1Up.Name = "trigger1Up";
            this.trigger1Up.Size = new System.Drawing.Size(67, 38);
            this.trigger1Up.TabIndex = 117;
            this.trigger1Up.TextAlignLocked = false;
            this.trigger1Up.TextColorKey = null;
            this.trigger1Up.TextDatabaseKey = null;
            this.trigger1Up.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.trigger1Up.TextMargin = 0;
            this.trigger1Up.TextOpacity = 255;
            this.trigger1Up.TextTrimming = System.Drawing.StringTrimming.Word;
            this.trigger1Up.TextUseParentText = false;
            this.trigger1Up.Trimming = System.Drawing.StringTrimming.Word;
            this.trigger1Up.Click += new System.EventHandler(this.trigger1Up_Click);
            this.trigger1Up.AutoClick += new System.EventHandler(this.trigger1Up_Click);
            // 
            // trigger1Down
            // 
            this.trigger1Down.AutoClickEnabled = true;
            this.trigger1Down.AutoClicksPerSecond = 10F;
            this.trigger1Down.DatabaseKey = "IMAGECELL_SPIN_DOWN_BTN";
            this.trigger1Down.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.trigger1Down.Hilighted = false;
            this.trigger1Down.Location = new System.Drawing.Point(440, 248);
            this.trigger1Down.Name = "trigger1Down";
            this.trigger1Down.Size = new System.Drawing.Size(67, 38);
            this.trigger1Down.TabIndex = 118;
            this.trigger1Down.TextAlignLocked = false;
            this.trigger1Down.TextColorKey = null;
            this.trigger1Down.TextDatabaseKey = null;
            this.trigger1Down.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.trigger1Down.TextMargin = 0;
            this.trigger1Down.TextOpacity = 255;
            this.trigger1Down.TextTrimming = System.Drawing.StringTrimming.Word;
            this.trigger1Down.TextUseParentText = false;
            this.trigger1Down.Trimming = System.Drawing.StringTrimming.Word;
            this.trigger1Down.Click += new System.EventHandler(this.trigger1Down_Click);
            this.trigger1Down.AutoClick += new System.EventHandler(this.trigger1Down_Click);
            // 
            // product1Label
            // 
            this.product1Label.DatabaseKey = null;
            this.product1Label.Font = new System.Drawing.Font("Arial", 10F);
            this.product1Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.product1Label.ForeColor = System.Drawing.Color.White;
            this.product1Label.Location = new System.Drawing.Point(512, 216);
            this.product1Label.Name = "product1Label";
            this.product1Label.Size = new System.Drawing.Size(192, 56);
            this.product1Label.TabIndex = 119;
            this.product1Label.Text = "a";
            this.product1Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.product1Label.TextAlignLocked = false;
            this.product1Label.TextColorKey = null;
            this.product1Label.TextDatabaseKey = null;
            this.product1Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.product1Label.TextMargin = 0;
            this.product1Label.TextOpacity = 255;
            this.product1Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.product1Label.TextUseParentText = true;
            this.product1Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // product2Label
            // 
            this.product2Label.DatabaseKey = null;
            this.product2Label.Font = new System.Drawing.Font("Arial", 10F);
            this.product2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.product2Label.ForeColor = System.Drawing.Color.White;
            this.product2Label.Location = new System.Drawing.Point(512, 312);
            this.product2Label.Name = "product2Label";
            this.product2Label.Size = new System.Drawing.Size(192, 56);
            this.product2Label.TabIndex = 125;
            this.product2Label.Text = "a";
            this.product2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.product2Label.TextAlignLocked = false;
            this.product2Label.TextColorKey = null;
            this.product2Label.TextDatabaseKey = null;
            this.product2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.product2Label.TextMargin = 0;
            this.product2Label.TextOpacity = 255;
            this.product2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.product2Label.TextUseParentText = true;
            this.product2Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // trigger2Down
            // 
            this.trigger2Down.AutoClickEnabled = true;
            this.trigger2Down.AutoClicksPerSecond = 10F;
            this.trigger2Down.DatabaseKey = "IMAGECELL_SPIN_DOWN_BTN";
            this.trigger2Down.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.trigger2Down.Hilighted = false;
            this.trigger2Down.Location = new System.Drawing.Point(440, 344);
            this.trigger2Down.Name = "trigger2Down";
            this.trigger2Down.Size = new System.Drawing.Size(67, 38);
            this.trigger2Down.TabIndex = 124;
            this.trigger2Down.TextAlignLocked = false;
            this.trigger2Down.TextColorKey = null;
            this.trigger2Down.TextDatabaseKey = null;
            this.trigger2Down.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.trigger2Down.TextMargin = 0;
            this.trigger2Down.TextOpacity = 255;
            this.trigger2Down.TextTrimming = System.Drawing.StringTrimming.Word;
            this.trigger2Down.TextUseParentText = false;
            this.trigger2Down.Trimming = System.Drawing.StringTrimming.Word;
            this.trigger2Down.Click += new System.EventHandler(this.trigger2Down_Click);
            this.trigger2Down.AutoClick += new System.EventHandler(this.trigger2Down_Click);
            // 
            // trigger2Up
            // 
            this.trigger2Up.AutoClickEnabled = true;
            this.trigger2Up.AutoClicksPerSecond = 10F;
            this.trigger2Up.DatabaseKey = "IMAGECELL_SPIN_UP_BTN";
            this.trigger2Up.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.trigger2Up.Hilighted = false;
            this.trigger2Up.Location = new System.Drawing.Point(440, 304);
            this.trigger2Up.Name = "trigger2Up";
            this.trigger2Up.Size = new System.Drawing.Size(67, 38);
            this.trigger2Up.TabIndex = 123;
            this.trigger2Up.TextAlignLocked = false;
            this.trigger2Up.TextColorKey = null;
            this.trigger2Up.TextDatabaseKey = null;
            this.trigger2Up.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.trigger2Up.TextMargin = 0;
            this.trigger2Up.TextOpacity = 255;
            this.trigger2Up.TextTrimming = System.Drawing.StringTrimming.Word;
            this.trigger2Up.TextUseParentText = false;
            this.trigger2Up.Trimming = System.Drawing.StringTrimming.Word;
            this.trigger2Up.Click += new System.EventHandler(this.trigger2Up_Click);
            this.trigger2Up.AutoClick += new System.EventHandler(this.trigger2Up_Click);
            // 
            // triggerQty2
            // 
            this.triggerQty2.DatabaseKey = "Setup.LongTextField";
            this.triggerQty2.ForeColor = System.Drawing.Color.White;
            this.triggerQty2.Location = new System.Drawing.Point(352, 320);
            this.triggerQty2.Name = "triggerQty2";
            this.triggerQty2.Size = new System.Drawing.Size(80, 40);
            this.triggerQty2.TabIndex = 122;
            this.triggerQty2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.triggerQty2.TextAlignLocked = false;
            this.triggerQty2.TextColorKey = null;
            this.triggerQty2.TextDatabaseKey = null;
            this.triggerQty2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.triggerQty2.TextMargin = 0;
            this.triggerQty2.TextOpacity = 255;
            this.triggerQty2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.triggerQty2.TextUseParentText = true;
            // 
            // bundle2Label
            // 
            this.bundle2Label.DatabaseKey = null;
            this.bundle2Label.Font = new System.Drawing.Font("Arial", 10F);
            this.bundle2Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.bundle2Label.ForeColor = System.Drawing.Color.White;
            this.bundle2Label.Location = new System.Drawing.Point(128, 312);
            this.bundle2Label.Name = "bundle2Label";
            this.bundle2Label.Size = new System.Drawing.Size(192, 56);
            this.bundle2Label.TabIndex = 121;
            this.bundle2Label.Text = "a";
            this.bundle2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bundle2Label.TextAlignLocked = false;
            this.bundle2Label.TextColorKey = null;
            this.bundle2Label.TextDatabaseKey = null;
            this.bundle2Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.bundle2Label.TextMargin = 0;
            this.bundle2Label.TextOpacity = 255;
            this.bundle2Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.bundle2Label.TextUseParentText = true;
            this.bundle2Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // bundle2ToggleButton
            // 
            this.bundle2ToggleButton.Checked = false;
            this.bundle2ToggleButton.DatabaseKey = "Common.Radio";
            this.bundle2ToggleButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.bundle2ToggleButton.Hilighted = false;
            this.bundle2ToggleButton.Location = new System.Drawing.Point(40, 312);
            this.bundle2ToggleButton.Name = "bundle2ToggleButton";
            this.bundle2ToggleButton.Size = new System.Drawing.Size(62, 62);
            this.bundle2ToggleButton.TabIndex = 120;
            this.bundle2ToggleButton.TextAlignLocked = false;
            this.bundle2ToggleButton.TextColorKey = null;
            this.bundle2ToggleButton.TextDatabaseKey = null;
            this.bundle2ToggleButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.bundle2ToggleButton.TextMargin = 0;
            this.bundle2ToggleButton.TextOpacity = 255;
            this.bundle2ToggleButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.bundle2ToggleButton.TextUseParentText = false;
            this.bundle2ToggleButton.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // product3Label
            // 
            this.product3Label.DatabaseKey = "FormManageUpsells.Images";
            this.product3Label.Font = new System.Drawing.Font("Arial", 10F);
            this.product3Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.product3Label.ForeColor = System.Drawing.Color.White;
            this.product3Label.Location = new System.Drawing.Point(512, 400);
            this.product3Label.Name = "product3Label";
            this.product3Label.Size = new System.Drawing.Size(192, 56);
            this.product3Label.TabIndex = 131;
            this.product3Label.Text = "a";
            this.product3Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.product3Label.TextAlignLocked = false;
            this.product3Label.TextColorKey = null;
            this.product3Label.TextDatabaseKey = "FormManageUpsells.Images";
            this.product3Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.product3Label.TextMargin = 0;
            this.product3Label.TextOpacity = 255;
            this.product3Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.product3Label.TextUseParentText = true;
            this.product3Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // trigger3Down
            // 
            this.trigger3Down.AutoClickEnabled = true;
            this.trigger3Down.AutoClicksPerSecond = 10F;
            this.trigger3Down.DatabaseKey = "IMAGECELL_SPIN_DOWN_BTN";
            this.trigger3Down.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.trigger3Down.Hilighted = false;
            this.trigger3Down.Location = new System.Drawing.Point(440, 432);
            this.trigger3Down.Name = "trigger3Down";
            this.trigger3Down.Size = new System.Drawing.Size(67, 38);
            this.trigger3Down.TabIndex = 130;
            this.trigger3Down.TextAlignLocked = false;
            this.trigger3Down.TextColorKey = null;
            this.trigger3Down.TextDatabaseKey = null;
            this.trigger3Down.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.trigger3Down.TextMargin = 0;
            this.trigger3Down.TextOpacity = 255;
            this.trigger3Down.TextTrimming = System.Drawing.StringTrimming.Word;
            this.trigger3Down.TextUseParentText = false;
            this.trigger3Down.Trimming = System.Drawing.StringTrimming.Word;
            this.trigger3Down.Click += new System.EventHandler(this.trigger3Down_Click);
            this.trigger3Down.AutoClick += new System.EventHandler(this.trigger3Down_Click);
            // 
            // trigger3Up
            // 
            this.trigger3Up.AutoClickEnabled = true;
            this.trigger3Up.AutoClicksPerSecond = 10F;
            this.trigger3Up.DatabaseKey = "IMAGECELL_SPIN_UP_BTN";
            this.trigger3Up.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.trigger3Up.Hilighted = false;
            this.trigger3Up.Location = new System.Drawing.Point(440, 392);
            this.trigger3Up.Name = "trigger3Up";
            this.trigger3Up.Size = new System.Drawing.Size(67, 38);
            this.trigger3Up.TabIndex = 129;
            this.trigger3Up.TextAlignLocked = false;
            this.trigger3Up.TextColorKey = null;
            this.trigger3Up.TextDatabaseKey = null;
            this.trigger3Up.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.trigger3Up.TextMargin = 0;
            this.trigger3Up.TextOpacity = 255;
            this.trigger3Up.TextTrimming = System.Drawing.StringTrimming.Word;
            this.trigger3Up.TextUseParentText = false;
            this.trigger3Up.Trimming = System.Drawing.StringTrimming.Word;
            this.trigger3Up.Click += new System.EventHandler(this.trigger3Up_Click);
            this.trigger3Up.AutoClick += new System.EventHandler(this.trigger3Up_Click);
            // 
            // triggerQty3
            // 
            this.triggerQty3.DatabaseKey = "Setup.LongTextField";
            this.triggerQty3.ForeColor = System.Drawing.Color.White;
            this.triggerQty3.Location = new System.Drawing.Point(352, 408);
            this.triggerQty3.Name = "triggerQty3";
            this.triggerQty3.Size = new System.Drawing.Size(80, 40);
            this.triggerQty3.TabIndex = 128;
            this.triggerQty3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.triggerQty3.TextAlignLocked = false;
            this.triggerQty3.TextColorKey = null;
            this.triggerQty3.TextDatabaseKey = null;
            this.triggerQty3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.triggerQty3.TextMargin = 0;
            this.triggerQty3.TextOpacity = 255;
            this.triggerQty3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.triggerQty3.TextUseParentText = true;
            // 
            // autoCollageLabel
            // 
            this.autoCollageLabel.DatabaseKey = null;
            this.autoCollageLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.autoCollageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.autoCollageLabel.ForeColor = System.Drawing.Color.White;
            this.autoCollageLabel.Location = new System.Drawing.Point(128, 400);
            this.autoCollageLabel.Name = "autoCollageLabel";
            this.autoCollageLabel.Size = new System.Drawing.Size(192, 56);
            this.autoCollageLabel.TabIndex = 127;
            this.autoCollageLabel.Text = "a";
            this.autoCollageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.autoCollageLabel.TextAlignLocked = false;
            this.autoCollageLabel.TextColorKey = null;
            this.autoCollageLabel.TextDatabaseKey = null;
            this.autoCollageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.autoCollageLabel.TextMargin = 0;
            this.autoCollageLabel.TextOpacity = 255;
            this.autoCollageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.autoCollageLabel.TextUseParentText = true;
            this.autoCollageLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // autoCollageToggleButton
            // 
            this.autoCollageToggleButton.Checked = false;
            this.autoCollageToggleButton.DatabaseKey = "Common.Radio";
            this.autoCollageToggleButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.autoCollageToggleButton.Hilighted = false;
            this.autoCollageToggleButton.Location = new System.Drawing.Point(40, 400);
            this.autoCollageToggleButton.Name = "autoCollageToggleButton";
            this.autoCollageToggleButton.Size = new System.Drawing.Size(62, 62);
            this.autoCollageToggleButton.TabIndex = 126;
            this.autoCollageToggleButton.TextAlignLocked = false;
            this.autoCollageToggleButton.TextColorKey = null;
            this.autoCollageToggleButton.TextDatabaseKey = null;
            this.autoCollageToggleButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.autoCollageToggleButton.TextMargin = 0;
            this.autoCollageToggleButton.TextOpacity = 255;
            this.autoCollageToggleButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.autoCollageToggleButton.TextUseParentText = false;
            this.autoCollageToggleButton.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // noUpsellLabel
            // 
            this.noUpsellLabel.DatabaseKey = "FormManageUpsells.NoUpsell";
            this.noUpsellLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.noUpsellLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.noUpsellLabel.ForeColor = System.Drawing.Color.White;
            this.noUpsellLabel.Location = new System.Drawing.Point(128, 488);
            this.noUpsellLabel.Name = "noUpsellLabel";
            this.noUpsellLabel.Size = new System.Drawing.Size(192, 56);
            this.noUpsellLabel.TabIndex = 133;
            this.noUpsellLabel.Text = "a";
            this.noUpsellLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.noUpsellLabel.TextAlignLocked = false;
            this.noUpsellLabel.TextColorKey = null;
            this.noUpsellLabel.TextDatabaseKey = "FormManageUpsells.NoUpsell";
            this.noUpsellLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Secondary;
            this.noUpsellLabel.TextMargin = 0;
            this.noUpsellLabel.TextOpacity = 255;
            this.noUpsellLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.noUpsellLabel.TextUseParentText = true;
            this.noUpsellLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // noUpsellToggleButton
            // 
            this.noUpsellToggleButton.Checked = false;
            this.noUpsellToggleButton.DatabaseKey = "Common.Radio";
            this.noUpsellToggleButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.noUpsellToggleButton.Hilighted = false;
            this.noUpsellToggleButton.Location = new System.Drawing.Point(40, 488);
            this.noUpsellToggleButton.Name = "noUpsellToggleButton";
            this.noUpsellToggleButton.Size = new System.Drawing.Size(62, 62);
            this.noUpsellToggleButton.TabIndex = 132;
            this.noUpsellToggleButton.TextAlignLocked = false;
            this.noUpsellToggleButton.TextColorKey = null;
            this.noUpsellToggleButton.TextDatabaseKey = null;
            this.noUpsellToggleButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Primary;
            this.noUpsellToggleButton.TextMargin = 0;
            this.noUpsellToggleButton.TextOpacity = 255;
            this.noUpsellToggleButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.noUpsellToggleButton.TextUseParentText = false;
            this.noUpsellToggleButton.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormManageUpsells
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = true;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.noUpsellLabel);
            this.Controls.Add(this.noUpsellToggleButton);
            this.Controls.Add(this.product3Label);
            this.Controls.Add(this.trigger3Down);
            this.Controls.Add(this.trigger3Up);
            this.Controls.Add(this.triggerQty3);
            this.Controls.Add(this.autoCollageLabel);
            this.Controls.Add(this.autoCollageToggleButton);
            this.Controls.Add(this.product2Label);
            this.Controls.Add(this.trigger2Down);
            this.Controls.Add(this.trigger2Up);
            this.Controls.Add(this.triggerQty2);
            this.Controls.Add(this.bundle2Label);
            this.Controls.Add(this.bundle2ToggleButton);
            this.Controls.Add(this.product1Label);
            this.Controls.Add(this.trigger1Down);
            this.Controls.Add(this.trigger1Up);
            this.Controls.Add(this.triggerQty1);
            this.Controls.Add(this.bundle1Label);
            this.Controls.Add(this.bundle1ToggleButton);
            this.Controls.Add(this.offerWhenLabel);
            this.Controls.Add(this.upsellLabel);
            this.MessageTextKey = "";
            this.Name = "FormManageUpsells";
            this.ShowInTaskbar = false;
            this.Text = "FormManageUpsells";
            this.Controls.SetChildIndex(this.upsellLabel, 0);
            this.Controls.SetChildIndex(this.offerWhenLabel, 0);
            this.Controls.SetChildIndex(this.bundle1ToggleButton, 0);
            this.Controls.SetChildIndex(this.bundle1Label, 0);
            this.Controls.SetChildIndex(this.triggerQty1, 0);
            this.Controls.SetChildIndex(this.trigger1Up, 0);
            this.Controls.SetChildIndex(this.trigger1Down, 0);
            this.Controls.SetChildIndex(this.product1Label, 0);
            this.Controls.SetChildIndex(this.bundle2ToggleButton, 0);
            this.Controls.SetChildIndex(this.bundle2Label, 0);
            this.Controls.SetChildIndex(this.triggerQty2, 0);
            this.Controls.SetChildIndex(this.trigger2Up, 0);
            this.Controls.SetChildIndex(this.trigger2Down, 0);
            this.Controls.SetChildIndex(this.product2Label, 0);
            this.Controls.SetChildIndex(this.autoCollageToggleButton, 0);
            this.Controls.SetChildIndex(this.autoCollageLabel, 0);
            this.Controls.SetChildIndex(this.triggerQty3, 0);
            this.Controls.SetChildIndex(this.trigger3Up, 0);
            this.Controls.SetChildIndex(this.trigger3Down, 0);
            this.Controls.SetChildIndex(this.product3Label, 0);
            this.Controls.SetChildIndex(this.noUpsellToggleButton, 0);
            this.Controls.SetChildIndex(this.noUpsellLabel, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }

}
