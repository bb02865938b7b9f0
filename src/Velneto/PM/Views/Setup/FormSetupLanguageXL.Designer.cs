namespace Velneto.PM.Views.Setup
{
  partial class FormSetupLanguageXL
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.englishUnitTogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.metricUnitTogBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.primaryDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.secondaryDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.primaryUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.secondaryUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.primaryLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.secondaryLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.primaryField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.secondaryField = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.primaryLang = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.secondaryLang = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.measurementLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.languagePanel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.lanaguageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.borderPanel1 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();
            // 
            // englishUnitTogBtn
            // 
            this.englishUnitTogBtn.ButtonClickTogglesHighlight = true;
            this.englishUnitTogBtn.ButtonSize = new System.Drawing.Size(65, 65);
            this.englishUnitTogBtn.Checked = true;
            this.englishUnitTogBtn.DatabaseKey = "Common.Radio";
            this.englishUnitTogBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Large;
            this.englishUnitTogBtn.Hilighted = true;
            this.englishUnitTogBtn.IdentifierForControl = null;
            this.englishUnitTogBtn.Location = new System.Drawing.Point(31, 151);
            this.englishUnitTogBtn.Name = "englishUnitTogBtn";
            this.englishUnitTogBtn.SecureLogging = false;
            this.englishUnitTogBtn.Size = new System.Drawing.Size(279, 65);
            this.englishUnitTogBtn.StaticContentControl = true;
            this.englishUnitTogBtn.TabIndex = 84;
            this.englishUnitTogBtn.Text = "englishUnitTogBtn";
            this.englishUnitTogBtn.TextAlignLocked = false;
            this.englishUnitTogBtn.TextColorKey = "Form.SmallButtonLabel";
            this.englishUnitTogBtn.TextDatabaseKey = "FormSetupLanguage.English";
            this.englishUnitTogBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Large;
            this.englishUnitTogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.englishUnitTogBtn.TextMargin = 0;
            this.englishUnitTogBtn.TextOpacity = 255;
            this.englishUnitTogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.englishUnitTogBtn.TextUseParentText = false;
            this.englishUnitTogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.englishUnitTogBtn.UseVisualStyleBackColor = true;
            this.englishUnitTogBtn.Click += new System.EventHandler(this.englishUnitTogBtn_Click);
            // 
            // metricUnitTogBtn
            // 
            this.metricUnitTogBtn.ButtonClickTogglesHighlight = true;
            this.metricUnitTogBtn.ButtonSize = new System.Drawing.Size(65, 65);
            this.metricUnitTogBtn.Checked = true;
            this.metricUnitTogBtn.DatabaseKey = "Common.Radio";
            this.metricUnitTogBtn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Large;
            this.metricUnitTogBtn.Hilighted = true;
            this.metricUnitTogBtn.IdentifierForControl = null;
            this.metricUnitTogBtn.Location = new System.Drawing.Point(369, 151);
            this.metricUnitTogBtn.Name = "metricUnitTogBtn";
            this.metricUnitTogBtn.SecureLogging = false;
            this.metricUnitTogBtn.Size = new System.Drawing.Size(279, 65);
            this.metricUnitTogBtn.StaticContentControl = true;
            this.metricUnitTogBtn.TabIndex = 84;
            this.metricUnitTogBtn.Text = "metricUnitTogBtn";
            this.metricUnitTogBtn.TextAlignLocked = false;
            this.metricUnitTogBtn.TextColorKey = "Form.SmallButtonLabel";
            this.metricUnitTogBtn.TextDatabaseKey = "FormSetupLanguage.Metric";
            this.metricUnitTogBtn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Large;
            this.metricUnitTogBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.metricUnitTogBtn.TextMargin = 0;
            this.metricUnitTogBtn.TextOpacity = 255;
            this.metricUnitTogBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.metricUnitTogBtn.TextUseParentText = false;
            this.metricUnitTogBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.metricUnitTogBtn.UseVisualStyleBackColor = true;
            this.metricUnitTogBtn.Click += new System.EventHandler(this.metricUnitTogBtn_Click);
            // 
            // primaryDown
            // 
            this.primaryDown.DatabaseKey = "Common.SmallArrowDown";
            this.primaryDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ExtraSmall;
            this.primaryDown.Hilighted = false;
            this.primaryDown.IdentifierForControl = null;
            this.primaryDown.Location = new System.Drawing.Point(514, 378);
            this.primaryDown.Name = "primaryDown";
            this.primaryDown.SecureLogging = false;
            this.primaryDown.Size = new System.Drawing.Size(75, 43);
            this.primaryDown.StaticContentControl = true;
            this.primaryDown.TabIndex = 8;
            this.primaryDown.Text = "primaryDown";
            this.primaryDown.TextAlignLocked = false;
            this.primaryDown.TextColorKey = null;
            this.primaryDown.TextDatabaseKey = null;
            this.primaryDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ExtraSmall;
            this.primaryDown.TextMargin = 0;
            this.primaryDown.TextOpacity = 255;
            this.primaryDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.primaryDown.TextUseParentText = false;
            this.primaryDown.Trimming = System.Drawing.StringTrimming.Word;
            this.primaryDown.Click += new System.EventHandler(this.primaryDown_Click);
            // 
            // secondaryDown
            // 
            this.secondaryDown.DatabaseKey = "Common.SmallArrowDown";
            this.secondaryDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ExtraSmall;
            this.secondaryDown.Hilighted = false;
            this.secondaryDown.IdentifierForControl = null;
            this.secondaryDown.Location = new System.Drawing.Point(514, 496);
            this.secondaryDown.Name = "secondaryDown";
            this.secondaryDown.SecureLogging = false;
            this.secondaryDown.Size = new System.Drawing.Size(75, 43);
            this.secondaryDown.StaticContentControl = true;
            this.secondaryDown.TabIndex = 9;
            this.secondaryDown.Text = "secondaryDown";
            this.secondaryDown.TextAlignLocked = false;
            this.secondaryDown.TextColorKey = null;
            this.secondaryDown.TextDatabaseKey = null;
            this.secondaryDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ExtraSmall;
            this.secondaryDown.TextMargin = 0;
            this.secondaryDown.TextOpacity = 255;
            this.secondaryDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.secondaryDown.TextUseParentText = false;
            this.secondaryDown.Trimming = System.Drawing.StringTrimming.Word;
            this.secondaryDown.Click += new System.EventHandler(this.secondaryDown_Click);
            // 
            // primaryUp
            // 
            this.primaryUp.DatabaseKey = "Common.SmallArrowUp";
            this.primaryUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ExtraSmall;
            this.primaryUp.Hilighted = false;
            this.primaryUp.IdentifierForControl = null;
            this.primaryUp.Location = new System.Drawing.Point(514, 329);
            this.primaryUp.Name = "primaryUp";
            this.primaryUp.SecureLogging = false;
            this.primaryUp.Size = new System.Drawing.Size(75, 43);
            this.primaryUp.StaticContentControl = true;
            this.primaryUp.TabIndex = 10;
            this.primaryUp.Text = "imageButton1";
            this.primaryUp.TextAlignLocked = false;
            this.primaryUp.TextColorKey = null;
            this.primaryUp.TextDatabaseKey = null;
            this.primaryUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ExtraSmall;
            this.primaryUp.TextMargin = 0;
            this.primaryUp.TextOpacity = 255;
            this.primaryUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.primaryUp.TextUseParentText = false;
            this.primaryUp.Trimming = System.Drawing.StringTrimming.Word;
            this.primaryUp.Click += new System.EventHandler(this.primaryUp_Click);
            // 
            // secondaryUp
            // 
            this.secondaryUp.DatabaseKey = "Common.SmallArrowUp";
            this.secondaryUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ExtraSmall;
            this.secondaryUp.Hilighted = false;
            this.secondaryUp.IdentifierForControl = null;
            this.secondaryUp.Location = new System.Drawing.Point(514, 447);
            this.secondaryUp.Name = "secondaryUp";
            this.secondaryUp.SecureLogging = false;
            this.secondaryUp.Size = new System.Drawing.Size(75, 43);
            this.secondaryUp.StaticContentControl = true;
            this.secondaryUp.TabIndex = 11;
            this.secondaryUp.Text = "secondaryUp";
            this.secondaryUp.TextAlignLocked = false;
            this.secondaryUp.TextColorKey = null;
            this.secondaryUp.TextDatabaseKey = null;
            this.secondaryUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ExtraSmall;
            this.secondaryUp.TextMargin = 0;
            this.secondaryUp.TextOpacity = 255;
            this.secondaryUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.secondaryUp.TextUseParentText = false;
            this.secondaryUp.Trimming = System.Drawing.StringTrimming.Word;
            this.secondaryUp.Click += new System.EventHandler(this.secondaryUp_Click);
            // 
            // primaryLabel
            // 
            this.primaryLabel.DatabaseKey = "FormSetupLanguage.Primary";
            this.primaryLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.primaryLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListHeader;
            this.primaryLabel.ForeColor = System.Drawing.Color.White;
            this.primaryLabel.IdentifierForControl = null;
            this.primaryLabel.Location = new System.Drawing.Point(64, 351);
            this.primaryLabel.Name = "primaryLabel";
            this.primaryLabel.Size = new System.Drawing.Size(192, 43);
            this.primaryLabel.StaticContentControl = true;
            this.primaryLabel.TabIndex = 15;
            this.primaryLabel.Text = "transparentLabel3";
            this.primaryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.primaryLabel.TextAlignLocked = false;
            this.primaryLabel.TextColorKey = null;
            this.primaryLabel.TextDatabaseKey = "FormSetupLanguage.Primary";
            this.primaryLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListHeader;
            this.primaryLabel.TextMargin = 0;
            this.primaryLabel.TextOpacity = 255;
            this.primaryLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.primaryLabel.TextUseParentText = true;
            this.primaryLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // secondaryLabel
            // 
            this.secondaryLabel.DatabaseKey = "FormSetupLanguage.Secondary";
            this.secondaryLabel.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.secondaryLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListHeader;
            this.secondaryLabel.ForeColor = System.Drawing.Color.White;
            this.secondaryLabel.IdentifierForControl = null;
            this.secondaryLabel.Location = new System.Drawing.Point(64, 469);
            this.secondaryLabel.Name = "secondaryLabel";
            this.secondaryLabel.Size = new System.Drawing.Size(192, 43);
            this.secondaryLabel.StaticContentControl = true;
            this.secondaryLabel.TabIndex = 16;
            this.secondaryLabel.Text = "transparentLabel3";
            this.secondaryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.secondaryLabel.TextAlignLocked = false;
            this.secondaryLabel.TextColorKey = null;
            this.secondaryLabel.TextDatabaseKey = "FormSetupLanguage.Secondary";
            this.secondaryLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListHeader;
            this.secondaryLabel.TextMargin = 0;
            this.secondaryLabel.TextOpacity = 255;
            this.secondaryLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.secondaryLabel.TextUseParentText = true;
            this.secondaryLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // primaryField
            // 
            this.primaryField.DatabaseKey = "Pricing.FieldMedNotSelected";
            this.primaryField.ForeColor = System.Drawing.Color.White;
            this.primaryField.Location = new System.Drawing.Point(269, 354);
            this.primaryField.Name = "primaryField";
            this.primaryField.Size = new System.Drawing.Size(218, 43);
            this.primaryField.TabIndex = 30;
            this.primaryField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.primaryField.TextAlignLocked = true;
            this.primaryField.TextColorKey = null;
            this.primaryField.TextDatabaseKey = null;
            this.primaryField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.CustomerTable;
            this.primaryField.TextMargin = 5;
            this.primaryField.TextOpacity = 255;
            this.primaryField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.primaryField.TextUseParentText = true;
            // 
            // secondaryField
            // 
            this.secondaryField.DatabaseKey = "Pricing.FieldMedNotSelected";
            this.secondaryField.ForeColor = System.Drawing.Color.White;
            this.secondaryField.Location = new System.Drawing.Point(269, 475);
            this.secondaryField.Name = "secondaryField";
            this.secondaryField.Size = new System.Drawing.Size(218, 43);
            this.secondaryField.TabIndex = 30;
            this.secondaryField.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.secondaryField.TextAlignLocked = true;
            this.secondaryField.TextColorKey = null;
            this.secondaryField.TextDatabaseKey = null;
            this.secondaryField.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form3;
            this.secondaryField.TextMargin = 5;
            this.secondaryField.TextOpacity = 255;
            this.secondaryField.TextTrimming = System.Drawing.StringTrimming.Word;
            this.secondaryField.TextUseParentText = true;
            // 
            // primaryLang
            // 
            this.primaryLang.DatabaseKey = null;
            this.primaryLang.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.primaryLang.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form3;
            this.primaryLang.ForeColor = System.Drawing.Color.White;
            this.primaryLang.IdentifierForControl = null;
            this.primaryLang.Location = new System.Drawing.Point(295, 356);
            this.primaryLang.Name = "primaryLang";
            this.primaryLang.Size = new System.Drawing.Size(200, 32);
            this.primaryLang.StaticContentControl = true;
            this.primaryLang.TabIndex = 20;
            this.primaryLang.Text = "primarylang";
            this.primaryLang.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.primaryLang.TextAlignLocked = false;
            this.primaryLang.TextColorKey = null;
            this.primaryLang.TextDatabaseKey = null;
            this.primaryLang.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form3;
            this.primaryLang.TextMargin = 0;
            this.primaryLang.TextOpacity = 255;
            this.primaryLang.TextTrimming = System.Drawing.StringTrimming.Word;
            this.primaryLang.TextUseParentText = true;
            this.primaryLang.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // secondaryLang
            // 
            this.secondaryLang.DatabaseKey = null;
            this.secondaryLang.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.secondaryLang.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Form3;
            this.secondaryLang.ForeColor = System.Drawing.Color.White;
            this.secondaryLang.IdentifierForControl = null;
            this.secondaryLang.Location = new System.Drawing.Point(295, 474);
            this.secondaryLang.Name = "secondaryLang";
            this.secondaryLang.Size = new System.Drawing.Size(200, 32);
            this.secondaryLang.StaticContentControl = true;
            this.secondaryLang.TabIndex = 21;
            this.secondaryLang.Text = "secondarylang";
            this.secondaryLang.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.secondaryLang.TextAlignLocked = false;
            this.secondaryLang.TextColorKey = null;
            this.secondaryLang.TextDatabaseKey = null;
            this.secondaryLang.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Form3;
            this.secondaryLang.TextMargin = 0;
            this.secondaryLang.TextOpacity = 255;
            this.secondaryLang.TextTrimming = System.Drawing.StringTrimming.Word;
            this.secondaryLang.TextUseParentText = true;
            this.secondaryLang.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // measurementLabel
            // 
            this.measurementLabel.DatabaseKey = "FormSetupLanguage.MeasurementSystem";
            this.measurementLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.measurementLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListHeader;
            this.measurementLabel.ForeColor = System.Drawing.Color.White;
            this.measurementLabel.IdentifierForControl = null;
            this.measurementLabel.Location = new System.Drawing.Point(30, 97);
            this.measurementLabel.Name = "measurementLabel";
            this.measurementLabel.Size = new System.Drawing.Size(479, 33);
            this.measurementLabel.StaticContentControl = true;
            this.measurementLabel.TabIndex = 31;
            this.measurementLabel.Text = "transparentLabel1";
            this.measurementLabel.TextAlignLocked = false;
            this.measurementLabel.TextColorKey = null;
            this.measurementLabel.TextDatabaseKey = "FormSetupLanguage.MeasurementSystem";
            this.measurementLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListHeader;
            this.measurementLabel.TextMargin = 0;
            this.measurementLabel.TextOpacity = 255;
            this.measurementLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.measurementLabel.TextUseParentText = true;
            this.measurementLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // languagePanel
            // 
            this.languagePanel.DatabaseKey = "Pricing.LayoutPanel2";
            this.languagePanel.IdentifierForControl = "Pricing.LayoutPanel2";
            this.languagePanel.Location = new System.Drawing.Point(26, 274);
            this.languagePanel.Name = "languagePanel";
            this.languagePanel.Size = new System.Drawing.Size(660, 274);
            this.languagePanel.StaticContentControl = false;
            this.languagePanel.TabIndex = 32;
            // 
            // lanaguageLabel
            // 
            this.lanaguageLabel.DatabaseKey = "FormSetupLanguage.Language";
            this.lanaguageLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.lanaguageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ListHeader;
            this.lanaguageLabel.ForeColor = System.Drawing.Color.White;
            this.lanaguageLabel.IdentifierForControl = null;
            this.lanaguageLabel.Location = new System.Drawing.Point(30, 274);
            this.lanaguageLabel.Name = "lanaguageLabel";
            this.lanaguageLabel.Size = new System.Drawing.Size(410, 22);
            this.lanaguageLabel.StaticContentControl = true;
            this.lanaguageLabel.TabIndex = 33;
            this.lanaguageLabel.Text = "FormSetupLanguage.Language";
            this.lanaguageLabel.TextAlignLocked = false;
            this.lanaguageLabel.TextColorKey = null;
            this.lanaguageLabel.TextDatabaseKey = "FormSetupLanguage.Language";
            this.lanaguageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ListHeader;
            this.lanaguageLabel.TextMargin = 0;
            this.lanaguageLabel.TextOpacity = 255;
            this.lanaguageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lanaguageLabel.TextUseParentText = true;
            this.lanaguageLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // borderPanel1
            // 
            this.borderPanel1.DatabaseKey = "Setup.HorizontalLine";
            this.borderPanel1.Location = new System.Drawing.Point(31, 240);
            this.borderPanel1.Name = "borderPanel1";
            this.borderPanel1.Size = new System.Drawing.Size(649, 3);
            this.borderPanel1.TabIndex = 34;
            // 
            // FormSetupLanguageXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.borderPanel1);
            this.Controls.Add(this.englishUnitTogBtn);
            this.Controls.Add(this.metricUnitTogBtn);
            this.Controls.Add(this.measurementLabel);
            this.Controls.Add(this.lanaguageLabel);
            this.Controls.Add(this.primaryLang);
            this.Controls.Add(this.primaryLabel);
            this.Controls.Add(this.primaryField);
            this.Controls.Add(this.primaryDown);
            this.Controls.Add(this.primaryUp);
            this.Controls.Add(this.secondaryLabel);
            this.Controls.Add(this.secondaryLang);
            this.Controls.Add(this.secondaryField);
            this.Controls.Add(this.secondaryUp);
            this.Controls.Add(this.secondaryDown);
            this.Controls.Add(this.languagePanel);
            this.MessageTextKey = "FormSetupLanguage.PrimaryMsg";
            this.Name = "FormSetupLanguageXL";
            this.Text = "FormSetupLanguageXL";
            this.Controls.SetChildIndex(this.languagePanel, 0);
            this.Controls.SetChildIndex(this.secondaryDown, 0);
            this.Controls.SetChildIndex(this.secondaryUp, 0);
            this.Controls.SetChildIndex(this.secondaryField, 0);
            this.Controls.SetChildIndex(this.secondaryLang, 0);
            this.Controls.SetChildIndex(this.secondaryLabel, 0);
            this.Controls.SetChildIndex(this.primaryUp, 0);
            this.Controls.SetChildIndex(this.primaryDown, 0);
            this.Controls.SetChildIndex(this.primaryField, 0);
            this.Controls.SetChildIndex(this.primaryLabel, 0);
            this.Controls.SetChildIndex(this.primaryLang, 0);
            this.Controls.SetChildIndex(this.lanaguageLabel, 0);
            this.Controls.SetChildIndex(this.measurementLabel, 0);
            this.Controls.SetChildIndex(this.metricUnitTogBtn, 0);
            this.Controls.SetChildIndex(this.englishUnitTogBtn, 0);
            this.Controls.SetChildIndex(this.borderPanel1, 0);
            this.ResumeLayout(false);

    }

    #endregion

    private RetailPlatform.Gui.WinForm.ImageButtonWithLabel englishUnitTogBtn;
    private RetailPlatform.Gui.WinForm.ImageButtonWithLabel metricUnitTogBtn;
    private RetailPlatform.Gui.WinForm.ImageButton primaryDown;
    private RetailPlatform.Gui.WinForm.ImageButton secondaryDown;
    private RetailPlatform.Gui.WinForm.ImageButton primaryUp;
    private RetailPlatform.Gui.WinForm.ImageButton secondaryUp;
    private RetailPlatform.Gui.WinForm.TransparentLabel primaryLabel;
    private RetailPlatform.Gui.WinForm.TransparentLabel secondaryLabel;
    private RetailPlatform.Gui.WinForm.TextField primaryField;
    private RetailPlatform.Gui.WinForm.TextField secondaryField;
    private RetailPlatform.Gui.WinForm.TransparentLabel primaryLang;
    private RetailPlatform.Gui.WinForm.TransparentLabel secondaryLang;
    private RetailPlatform.Gui.WinForm.TransparentLabel measurementLabel;
    private RetailPlatform.Gui.WinForm.ImageBox languagePanel;
    private RetailPlatform.Gui.WinForm.TransparentLabel lanaguageLabel;
    private RetailPlatform.Gui.WinForm.BorderPanel borderPanel1;
  }
}
