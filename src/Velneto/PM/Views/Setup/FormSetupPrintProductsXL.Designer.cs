namespace Velneto.PM.Views.Setup
{
    public partial class FormSetupPrintProductsXL : Velneto.PM.GUIComponents.SetupKioskFormBaseXL,
        Microsoft.ApplicationBlocks.UIProcess.IKioskViewTransition,
        Microsoft.ApplicationBlocks.UIProcess.IKioskActionSettings
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelCategory = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.buttonUpCategory = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDownCategory = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textCategory = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.toggleSize1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleSize2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleSize3 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleSize4 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleSize5 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleSize6 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleSize7 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleSize8 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleSize9 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleSize10 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleSize11 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleSize12 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleSize13 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleSize14 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleSize15 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleSize16 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleSize17 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleSize18 = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonUpPage = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDownPage = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textPageValue = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.labelPageText = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.panelExtra2 = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.labelBatchEnlargement = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelHeadSize = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonUpHeadSize = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonDownHeadSize = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.textValueHeadSize = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.labelPrintSize = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonPrintSizeDefault = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPrintSizeFavorite1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPrintSizeFavorite2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.labelPrintSizeFavoriteOther = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.toggleEnablePassportGuide = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleEnableBatchEnlargement = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleBatchEnlargementLab = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.toggleBatchEnlargementPM = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonSquarePrintSizeFavorite2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonSquarePrintSizeFavorite1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonSquarePrintSizeDefault = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.labelSquarePrintSize = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.labelPanoramicPrintSize = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.buttonPanoramicPrintSizeFavorite2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPanoramicPrintSizeFavorite1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPanoramicPrintSizeDefault = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.toggleEnableBiometricIDAdjust = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.buttonDefaultBiometricServiceLevel = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // panelCategory
            // 
            this.panelCategory.DatabaseKey = "Setup.HorizontalLine";
            this.panelCategory.Location = new System.Drawing.Point(33, 207);
            this.panelCategory.Name = "panelCategory";
            this.panelCategory.Size = new System.Drawing.Size(668, 3);
            this.panelCategory.TabIndex = 2;
            // 
            // buttonUpCategory
            // 
            this.buttonUpCategory.DatabaseKey = "Common.ScrollArrowUp";
            this.buttonUpCategory.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonUpCategory.Hilighted = false;
            this.buttonUpCategory.IdentifierForControl = null;
            this.buttonUpCategory.Location = new System.Drawing.Point(84, 97);
            this.buttonUpCategory.Name = "buttonUpCategory";
            this.buttonUpCategory.SecureLogging = false;
            this.buttonUpCategory.Size = new System.Drawing.Size(44, 48);
            this.buttonUpCategory.StaticContentControl = true;
            this.buttonUpCategory.TabIndex = 3;
            this.buttonUpCategory.Text = "buttonUpCategory";
            this.buttonUpCategory.TextAlignLocked = false;
            this.buttonUpCategory.TextColorKey = null;
            this.buttonUpCategory.TextDatabaseKey = null;
            this.buttonUpCategory.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonUpCategory.TextMargin = 0;
            this.buttonUpCategory.TextOpacity = ((byte)(255));
            this.buttonUpCategory.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonUpCategory.TextUseParentText = false;
            this.buttonUpCategory.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonUpCategory.Click += new System.EventHandler(this.buttonUpCategory_Click);
            // 
            // buttonDownCategory
            // 
            this.buttonDownCategory.DatabaseKey = "Common.ScrollArrowDown";
            this.buttonDownCategory.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonDownCategory.Hilighted = false;
            this.buttonDownCategory.IdentifierForControl = null;
            this.buttonDownCategory.Location = new System.Drawing.Point(84, 154);
            this.buttonDownCategory.Name = "buttonDownCategory";
            this.buttonDownCategory.SecureLogging = false;
            this.buttonDownCategory.Size = new System.Drawing.Size(44, 48);
            this.buttonDownCategory.StaticContentControl = true;
            this.buttonDownCategory.TabIndex = 4;
            this.buttonDownCategory.Text = "buttonDownCategory";
            this.buttonDownCategory.TextAlignLocked = false;
            this.buttonDownCategory.TextColorKey = null;
            this.buttonDownCategory.TextDatabaseKey = null;
            this.buttonDownCategory.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonDownCategory.TextMargin = 0;
            this.buttonDownCategory.TextOpacity = ((byte)(255));
            this.buttonDownCategory.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDownCategory.TextUseParentText = false;
            this.buttonDownCategory.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDownCategory.Click += new System.EventHandler(this.buttonDownCategory_Click);
            // 
            // textCategory
            // 
            this.textCategory.CaretBackgroundColor = System.Drawing.Color.White;
            this.textCategory.CaretColor = System.Drawing.Color.Black;
            this.textCategory.CaretHeight = 20;
            this.textCategory.CaretPosition = 0;
            this.textCategory.CaretWidth = 2;
            this.textCategory.DatabaseKey = "Setup.LongTextField.DarkGray";
            this.textCategory.ForeColor = System.Drawing.Color.Black;
            this.textCategory.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.textCategory.Location = new System.Drawing.Point(156, 127);
            this.textCategory.Name = "textCategory";
            this.textCategory.Size = new System.Drawing.Size(470, 41);
            this.textCategory.SpaceWidth = 6;
            this.textCategory.TabIndex = 5;
            this.textCategory.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textCategory.TextAlignLocked = false;
            this.textCategory.TextColorKey = "ReadOnlyTextField.Text";
            this.textCategory.TextDatabaseKey = "textCategory";
            this.textCategory.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.textCategory.TextMargin = 5;
            this.textCategory.TextOpacity = ((byte)(255));
            this.textCategory.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textCategory.TextUseParentText = true;
            // 
            // toggleSize1
            // 
            this.toggleSize1.ButtonClickTogglesHighlight = true;
            this.toggleSize1.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize1.Checked = false;
            this.toggleSize1.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize1.ForeColor = System.Drawing.Color.White;
            this.toggleSize1.Hilighted = false;
            this.toggleSize1.IdentifierForControl = null;
            this.toggleSize1.Location = new System.Drawing.Point(32, 238);
            this.toggleSize1.Name = "toggleSize1";
            this.toggleSize1.SecureLogging = false;
            this.toggleSize1.Size = new System.Drawing.Size(337, 78);
            this.toggleSize1.StaticContentControl = true;
            this.toggleSize1.TabIndex = 67;
            this.toggleSize1.Text = "labelSize1";
            this.toggleSize1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize1.TextAlignLocked = false;
            this.toggleSize1.TextColorKey = null;
            this.toggleSize1.TextDatabaseKey = "labelSize1";
            this.toggleSize1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize1.TextMargin = 10;
            this.toggleSize1.TextOpacity = ((byte)(255));
            this.toggleSize1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize1.TextUseParentText = false;
            this.toggleSize1.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize1.UseVisualStyleBackColor = true;
            this.toggleSize1.Click += new System.EventHandler(this.toggleSize1_Click);
            // 
            // toggleSize2
            // 
            this.toggleSize2.ButtonClickTogglesHighlight = true;
            this.toggleSize2.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize2.Checked = false;
            this.toggleSize2.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize2.ForeColor = System.Drawing.Color.White;
            this.toggleSize2.Hilighted = false;
            this.toggleSize2.IdentifierForControl = null;
            this.toggleSize2.Location = new System.Drawing.Point(381, 238);
            this.toggleSize2.Name = "toggleSize2";
            this.toggleSize2.SecureLogging = false;
            this.toggleSize2.Size = new System.Drawing.Size(337, 78);
            this.toggleSize2.StaticContentControl = true;
            this.toggleSize2.TabIndex = 67;
            this.toggleSize2.Text = "labelSize2";
            this.toggleSize2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize2.TextAlignLocked = false;
            this.toggleSize2.TextColorKey = null;
            this.toggleSize2.TextDatabaseKey = "labelSize2";
            this.toggleSize2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize2.TextMargin = 10;
            this.toggleSize2.TextOpacity = ((byte)(255));
            this.toggleSize2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize2.TextUseParentText = false;
            this.toggleSize2.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize2.UseVisualStyleBackColor = true;
            this.toggleSize2.Click += new System.EventHandler(this.toggleSize2_Click);
            // 
            // toggleSize3
            // 
            this.toggleSize3.ButtonClickTogglesHighlight = true;
            this.toggleSize3.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize3.Checked = false;
            this.toggleSize3.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize3.ForeColor = System.Drawing.Color.White;
            this.toggleSize3.Hilighted = false;
            this.toggleSize3.IdentifierForControl = null;
            this.toggleSize3.Location = new System.Drawing.Point(730, 238);
            this.toggleSize3.Name = "toggleSize3";
            this.toggleSize3.SecureLogging = false;
            this.toggleSize3.Size = new System.Drawing.Size(337, 78);
            this.toggleSize3.StaticContentControl = true;
            this.toggleSize3.TabIndex = 67;
            this.toggleSize3.Text = "labelSize3";
            this.toggleSize3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize3.TextAlignLocked = false;
            this.toggleSize3.TextColorKey = null;
            this.toggleSize3.TextDatabaseKey = "labelSize3";
            this.toggleSize3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize3.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize3.TextMargin = 10;
            this.toggleSize3.TextOpacity = ((byte)(255));
            this.toggleSize3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize3.TextUseParentText = false;
            this.toggleSize3.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize3.UseVisualStyleBackColor = true;
            this.toggleSize3.Click += new System.EventHandler(this.toggleSize3_Click);
            // 
            // toggleSize4
            // 
            this.toggleSize4.ButtonClickTogglesHighlight = true;
            this.toggleSize4.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize4.Checked = false;
            this.toggleSize4.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize4.ForeColor = System.Drawing.Color.White;
            this.toggleSize4.Hilighted = false;
            this.toggleSize4.IdentifierForControl = null;
            this.toggleSize4.Location = new System.Drawing.Point(32, 338);
            this.toggleSize4.Name = "toggleSize4";
            this.toggleSize4.SecureLogging = false;
            this.toggleSize4.Size = new System.Drawing.Size(337, 78);
            this.toggleSize4.StaticContentControl = true;
            this.toggleSize4.TabIndex = 67;
            this.toggleSize4.Text = "labelSize4";
            this.toggleSize4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize4.TextAlignLocked = false;
            this.toggleSize4.TextColorKey = null;
            this.toggleSize4.TextDatabaseKey = "labelSize4";
            this.toggleSize4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize4.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize4.TextMargin = 10;
            this.toggleSize4.TextOpacity = ((byte)(255));
            this.toggleSize4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize4.TextUseParentText = false;
            this.toggleSize4.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize4.UseVisualStyleBackColor = true;
            this.toggleSize4.Click += new System.EventHandler(this.toggleSize4_Click);
            // 
            // toggleSize5
            // 
            this.toggleSize5.ButtonClickTogglesHighlight = true;
            this.toggleSize5.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize5.Checked = false;
            this.toggleSize5.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize5.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize5.ForeColor = System.Drawing.Color.White;
            this.toggleSize5.Hilighted = false;
            this.toggleSize5.IdentifierForControl = null;
            this.toggleSize5.Location = new System.Drawing.Point(381, 338);
            this.toggleSize5.Name = "toggleSize5";
            this.toggleSize5.SecureLogging = false;
            this.toggleSize5.Size = new System.Drawing.Size(337, 78);
            this.toggleSize5.StaticContentControl = true;
            this.toggleSize5.TabIndex = 67;
            this.toggleSize5.Text = "labelSize5";
            this.toggleSize5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize5.TextAlignLocked = false;
            this.toggleSize5.TextColorKey = null;
            this.toggleSize5.TextDatabaseKey = "labelSize5";
            this.toggleSize5.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize5.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize5.TextMargin = 10;
            this.toggleSize5.TextOpacity = ((byte)(255));
            this.toggleSize5.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize5.TextUseParentText = false;
            this.toggleSize5.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize5.UseVisualStyleBackColor = true;
            this.toggleSize5.Click += new System.EventHandler(this.toggleSize5_Click);
            // 
            // toggleSize6
            // 
            this.toggleSize6.ButtonClickTogglesHighlight = true;
            this.toggleSize6.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize6.Checked = false;
            this.toggleSize6.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize6.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize6.ForeColor = System.Drawing.Color.White;
            this.toggleSize6.Hilighted = false;
            this.toggleSize6.IdentifierForControl = null;
            this.toggleSize6.Location = new System.Drawing.Point(730, 338);
            this.toggleSize6.Name = "toggleSize6";
            this.toggleSize6.SecureLogging = false;
            this.toggleSize6.Size = new System.Drawing.Size(337, 78);
            this.toggleSize6.StaticContentControl = true;
            this.toggleSize6.TabIndex = 67;
            this.toggleSize6.Text = "labelSize6";
            this.toggleSize6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize6.TextAlignLocked = false;
            this.toggleSize6.TextColorKey = null;
            this.toggleSize6.TextDatabaseKey = "labelSize6";
            this.toggleSize6.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize6.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize6.TextMargin = 10;
            this.toggleSize6.TextOpacity = ((byte)(255));
            this.toggleSize6.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize6.TextUseParentText = false;
            this.toggleSize6.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize6.UseVisualStyleBackColor = true;
            this.toggleSize6.Click += new System.EventHandler(this.toggleSize6_Click);
            // 
            // toggleSize7
            // 
            this.toggleSize7.ButtonClickTogglesHighlight = true;
            this.toggleSize7.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize7.Checked = false;
            this.toggleSize7.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize7.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize7.ForeColor = System.Drawing.Color.White;
            this.toggleSize7.Hilighted = false;
            this.toggleSize7.IdentifierForControl = null;
            this.toggleSize7.Location = new System.Drawing.Point(32, 438);
            this.toggleSize7.Name = "toggleSize7";
            this.toggleSize7.SecureLogging = false;
            this.toggleSize7.Size = new System.Drawing.Size(337, 78);
            this.toggleSize7.StaticContentControl = true;
            this.toggleSize7.TabIndex = 67;
            this.toggleSize7.Text = "labelSize7";
            this.toggleSize7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize7.TextAlignLocked = false;
            this.toggleSize7.TextColorKey = null;
            this.toggleSize7.TextDatabaseKey = "labelSize7";
            this.toggleSize7.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize7.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize7.TextMargin = 10;
            this.toggleSize7.TextOpacity = ((byte)(255));
            this.toggleSize7.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize7.TextUseParentText = false;
            this.toggleSize7.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize7.UseVisualStyleBackColor = true;
            this.toggleSize7.Click += new System.EventHandler(this.toggleSize7_Click);
            // 
            // toggleSize8
            // 
            this.toggleSize8.ButtonClickTogglesHighlight = true;
            this.toggleSize8.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize8.Checked = false;
            this.toggleSize8.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize8.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize8.ForeColor = System.Drawing.Color.White;
            this.toggleSize8.Hilighted = false;
            this.toggleSize8.IdentifierForControl = null;
            this.toggleSize8.Location = new System.Drawing.Point(381, 438);
            this.toggleSize8.Name = "toggleSize8";
            this.toggleSize8.SecureLogging = false;
            this.toggleSize8.Size = new System.Drawing.Size(337, 78);
            this.toggleSize8.StaticContentControl = true;
            this.toggleSize8.TabIndex = 67;
            this.toggleSize8.Text = "labelSize8";
            this.toggleSize8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize8.TextAlignLocked = false;
            this.toggleSize8.TextColorKey = null;
            this.toggleSize8.TextDatabaseKey = "labelSize8";
            this.toggleSize8.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize8.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize8.TextMargin = 10;
            this.toggleSize8.TextOpacity = ((byte)(255));
            this.toggleSize8.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize8.TextUseParentText = false;
            this.toggleSize8.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize8.UseVisualStyleBackColor = true;
            this.toggleSize8.Click += new System.EventHandler(this.toggleSize8_Click);
            // 
            // toggleSize9
            // 
            this.toggleSize9.ButtonClickTogglesHighlight = true;
            this.toggleSize9.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize9.Checked = false;
            this.toggleSize9.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize9.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize9.ForeColor = System.Drawing.Color.White;
            this.toggleSize9.Hilighted = false;
            this.toggleSize9.IdentifierForControl = null;
            this.toggleSize9.Location = new System.Drawing.Point(730, 438);
            this.toggleSize9.Name = "toggleSize9";
            this.toggleSize9.SecureLogging = false;
            this.toggleSize9.Size = new System.Drawing.Size(337, 78);
            this.toggleSize9.StaticContentControl = true;
            this.toggleSize9.TabIndex = 67;
            this.toggleSize9.Text = "labelSize9";
            this.toggleSize9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize9.TextAlignLocked = false;
            this.toggleSize9.TextColorKey = null;
            this.toggleSize9.TextDatabaseKey = "labelSize9";
            this.toggleSize9.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize9.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize9.TextMargin = 10;
            this.toggleSize9.TextOpacity = ((byte)(255));
            this.toggleSize9.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize9.TextUseParentText = false;
            this.toggleSize9.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize9.UseVisualStyleBackColor = true;
            this.toggleSize9.Click += new System.EventHandler(this.toggleSize9_Click);
            // 
            // toggleSize10
            // 
            this.toggleSize10.ButtonClickTogglesHighlight = true;
            this.toggleSize10.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize10.Checked = false;
            this.toggleSize10.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize10.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize10.ForeColor = System.Drawing.Color.White;
            this.toggleSize10.Hilighted = false;
            this.toggleSize10.IdentifierForControl = null;
            this.toggleSize10.Location = new System.Drawing.Point(32, 538);
            this.toggleSize10.Name = "toggleSize10";
            this.toggleSize10.SecureLogging = false;
            this.toggleSize10.Size = new System.Drawing.Size(337, 78);
            this.toggleSize10.StaticContentControl = true;
            this.toggleSize10.TabIndex = 67;
            this.toggleSize10.Text = "labelSize10";
            this.toggleSize10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize10.TextAlignLocked = false;
            this.toggleSize10.TextColorKey = null;
            this.toggleSize10.TextDatabaseKey = "labelSize10";
            this.toggleSize10.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize10.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize10.TextMargin = 10;
            this.toggleSize10.TextOpacity = ((byte)(255));
            this.toggleSize10.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize10.TextUseParentText = false;
            this.toggleSize10.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize10.UseVisualStyleBackColor = true;
            this.toggleSize10.Click += new System.EventHandler(this.toggleSize10_Click);
            // 
            // toggleSize11
            // 
            this.toggleSize11.ButtonClickTogglesHighlight = true;
            this.toggleSize11.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize11.Checked = false;
            this.toggleSize11.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize11.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize11.ForeColor = System.Drawing.Color.White;
            this.toggleSize11.Hilighted = false;
            this.toggleSize11.IdentifierForControl = null;
            this.toggleSize11.Location = new System.Drawing.Point(381, 538);
            this.toggleSize11.Name = "toggleSize11";
            this.toggleSize11.SecureLogging = false;
            this.toggleSize11.Size = new System.Drawing.Size(337, 78);
            this.toggleSize11.StaticContentControl = true;
            this.toggleSize11.TabIndex = 67;
            this.toggleSize11.Text = "labelSize11";
            this.toggleSize11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize11.TextAlignLocked = false;
            this.toggleSize11.TextColorKey = null;
            this.toggleSize11.TextDatabaseKey = "labelSize11";
            this.toggleSize11.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize11.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize11.TextMargin = 10;
            this.toggleSize11.TextOpacity = ((byte)(255));
            this.toggleSize11.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize11.TextUseParentText = false;
            this.toggleSize11.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize11.UseVisualStyleBackColor = true;
            this.toggleSize11.Click += new System.EventHandler(this.toggleSize11_Click);
            // 
            // toggleSize12
            // 
            this.toggleSize12.ButtonClickTogglesHighlight = true;
            this.toggleSize12.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize12.Checked = false;
            this.toggleSize12.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize12.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize12.ForeColor = System.Drawing.Color.White;
            this.toggleSize12.Hilighted = false;
            this.toggleSize12.IdentifierForControl = null;
            this.toggleSize12.Location = new System.Drawing.Point(730, 538);
            this.toggleSize12.Name = "toggleSize12";
            this.toggleSize12.SecureLogging = false;
            this.toggleSize12.Size = new System.Drawing.Size(337, 78);
            this.toggleSize12.StaticContentControl = true;
            this.toggleSize12.TabIndex = 67;
            this.toggleSize12.Text = "labelSize12";
            this.toggleSize12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize12.TextAlignLocked = false;
            this.toggleSize12.TextColorKey = null;
            this.toggleSize12.TextDatabaseKey = "labelSize12";
            this.toggleSize12.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize12.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize12.TextMargin = 10;
            this.toggleSize12.TextOpacity = ((byte)(255));
            this.toggleSize12.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize12.TextUseParentText = false;
            this.toggleSize12.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize12.UseVisualStyleBackColor = true;
            this.toggleSize12.Click += new System.EventHandler(this.toggleSize12_Click);
            // 
            // toggleSize13
            // 
            this.toggleSize13.ButtonClickTogglesHighlight = true;
            this.toggleSize13.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize13.Checked = false;
            this.toggleSize13.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize13.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize13.ForeColor = System.Drawing.Color.White;
            this.toggleSize13.Hilighted = false;
            this.toggleSize13.IdentifierForControl = null;
            this.toggleSize13.Location = new System.Drawing.Point(32, 638);
            this.toggleSize13.Name = "toggleSize13";
            this.toggleSize13.SecureLogging = false;
            this.toggleSize13.Size = new System.Drawing.Size(337, 78);
            this.toggleSize13.StaticContentControl = true;
            this.toggleSize13.TabIndex = 67;
            this.toggleSize13.Text = "labelSize13";
            this.toggleSize13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize13.TextAlignLocked = false;
            this.toggleSize13.TextColorKey = null;
            this.toggleSize13.TextDatabaseKey = "labelSize13";
            this.toggleSize13.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize13.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize13.TextMargin = 10;
            this.toggleSize13.TextOpacity = ((byte)(255));
            this.toggleSize13.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize13.TextUseParentText = false;
            this.toggleSize13.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize13.UseVisualStyleBackColor = true;
            this.toggleSize13.Click += new System.EventHandler(this.toggleSize13_Click);
            // 
            // toggleSize14
            // 
            this.toggleSize14.ButtonClickTogglesHighlight = true;
            this.toggleSize14.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize14.Checked = false;
            this.toggleSize14.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize14.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize14.ForeColor = System.Drawing.Color.White;
            this.toggleSize14.Hilighted = false;
            this.toggleSize14.IdentifierForControl = null;
            this.toggleSize14.Location = new System.Drawing.Point(381, 638);
            this.toggleSize14.Name = "toggleSize14";
            this.toggleSize14.SecureLogging = false;
            this.toggleSize14.Size = new System.Drawing.Size(337, 78);
            this.toggleSize14.StaticContentControl = true;
            this.toggleSize14.TabIndex = 67;
            this.toggleSize14.Text = "labelSize14";
            this.toggleSize14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize14.TextAlignLocked = false;
            this.toggleSize14.TextColorKey = null;
            this.toggleSize14.TextDatabaseKey = "labelSize14";
            this.toggleSize14.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize14.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize14.TextMargin = 10;
            this.toggleSize14.TextOpacity = ((byte)(255));
            this.toggleSize14.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize14.TextUseParentText = false;
            this.toggleSize14.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize14.UseVisualStyleBackColor = true;
            this.toggleSize14.Click += new System.EventHandler(this.toggleSize14_Click);
            // 
            // toggleSize15
            // 
            this.toggleSize15.ButtonClickTogglesHighlight = true;
            this.toggleSize15.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize15.Checked = false;
            this.toggleSize15.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize15.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize15.ForeColor = System.Drawing.Color.White;
            this.toggleSize15.Hilighted = false;
            this.toggleSize15.IdentifierForControl = null;
            this.toggleSize15.Location = new System.Drawing.Point(730, 638);
            this.toggleSize15.Name = "toggleSize15";
            this.toggleSize15.SecureLogging = false;
            this.toggleSize15.Size = new System.Drawing.Size(337, 78);
            this.toggleSize15.StaticContentControl = true;
            this.toggleSize15.TabIndex = 67;
            this.toggleSize15.Text = "labelSize15";
            this.toggleSize15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize15.TextAlignLocked = false;
            this.toggleSize15.TextColorKey = null;
            this.toggleSize15.TextDatabaseKey = "labelSize15";
            this.toggleSize15.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize15.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize15.TextMargin = 10;
            this.toggleSize15.TextOpacity = ((byte)(255));
            this.toggleSize15.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize15.TextUseParentText = false;
            this.toggleSize15.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize15.UseVisualStyleBackColor = true;
            this.toggleSize15.Click += new System.EventHandler(this.toggleSize15_Click);
            // 
            // toggleSize16
            // 
            this.toggleSize16.ButtonClickTogglesHighlight = true;
            this.toggleSize16.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize16.Checked = false;
            this.toggleSize16.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize16.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize16.ForeColor = System.Drawing.Color.White;
            this.toggleSize16.Hilighted = false;
            this.toggleSize16.IdentifierForControl = null;
            this.toggleSize16.Location = new System.Drawing.Point(32, 738);
            this.toggleSize16.Name = "toggleSize16";
            this.toggleSize16.SecureLogging = false;
            this.toggleSize16.Size = new System.Drawing.Size(337, 78);
            this.toggleSize16.StaticContentControl = true;
            this.toggleSize16.TabIndex = 67;
            this.toggleSize16.Text = "labelSize16";
            this.toggleSize16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize16.TextAlignLocked = false;
            this.toggleSize16.TextColorKey = null;
            this.toggleSize16.TextDatabaseKey = "labelSize16";
            this.toggleSize16.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize16.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize16.TextMargin = 10;
            this.toggleSize16.TextOpacity = ((byte)(255));
            this.toggleSize16.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize16.TextUseParentText = false;
            this.toggleSize16.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize16.UseVisualStyleBackColor = true;
            this.toggleSize16.Click += new System.EventHandler(this.toggleSize16_Click);
            // 
            // toggleSize17
            // 
            this.toggleSize17.ButtonClickTogglesHighlight = true;
            this.toggleSize17.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize17.Checked = false;
            this.toggleSize17.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize17.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize17.ForeColor = System.Drawing.Color.White;
            this.toggleSize17.Hilighted = false;
            this.toggleSize17.IdentifierForControl = null;
            this.toggleSize17.Location = new System.Drawing.Point(381, 738);
            this.toggleSize17.Name = "toggleSize17";
            this.toggleSize17.SecureLogging = false;
            this.toggleSize17.Size = new System.Drawing.Size(337, 78);
            this.toggleSize17.StaticContentControl = true;
            this.toggleSize17.TabIndex = 67;
            this.toggleSize17.Text = "labelSize17";
            this.toggleSize17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize17.TextAlignLocked = false;
            this.toggleSize17.TextColorKey = null;
            this.toggleSize17.TextDatabaseKey = "labelSize17";
            this.toggleSize17.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize17.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize17.TextMargin = 10;
            this.toggleSize17.TextOpacity = ((byte)(255));
            this.toggleSize17.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize17.TextUseParentText = false;
            this.toggleSize17.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize17.UseVisualStyleBackColor = true;
            this.toggleSize17.Click += new System.EventHandler(this.toggleSize17_Click);
            // 
            // toggleSize18
            // 
            this.toggleSize18.ButtonClickTogglesHighlight = true;
            this.toggleSize18.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleSize18.Checked = false;
            this.toggleSize18.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleSize18.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize18.ForeColor = System.Drawing.Color.White;
            this.toggleSize18.Hilighted = false;
            this.toggleSize18.IdentifierForControl = null;
            this.toggleSize18.Location = new System.Drawing.Point(730, 738);
            this.toggleSize18.Name = "toggleSize18";
            this.toggleSize18.SecureLogging = false;
            this.toggleSize18.Size = new System.Drawing.Size(337, 78);
            this.toggleSize18.StaticContentControl = true;
            this.toggleSize18.TabIndex = 67;
            this.toggleSize18.Text = "labelSize18";
            this.toggleSize18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleSize18.TextAlignLocked = false;
            this.toggleSize18.TextColorKey = null;
            this.toggleSize18.TextDatabaseKey = "labelSize18";
            this.toggleSize18.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleSize18.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleSize18.TextMargin = 10;
            this.toggleSize18.TextOpacity = ((byte)(255));
            this.toggleSize18.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleSize18.TextUseParentText = false;
            this.toggleSize18.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleSize18.UseVisualStyleBackColor = true;
            this.toggleSize18.Click += new System.EventHandler(this.toggleSize18_Click);
            // 
            // buttonUpPage
            // 
            this.buttonUpPage.DatabaseKey = "Common.LongArrowPrev";
            this.buttonUpPage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonUpPage.Hilighted = false;
            this.buttonUpPage.IdentifierForControl = null;
            this.buttonUpPage.Location = new System.Drawing.Point(20, 856);
            this.buttonUpPage.Name = "buttonUpPage";
            this.buttonUpPage.SecureLogging = false;
            this.buttonUpPage.Size = new System.Drawing.Size(44, 44);
            this.buttonUpPage.StaticContentControl = true;
            this.buttonUpPage.TabIndex = 43;
            this.buttonUpPage.Text = "buttonUpPage";
            this.buttonUpPage.TextAlignLocked = false;
            this.buttonUpPage.TextColorKey = null;
            this.buttonUpPage.TextDatabaseKey = null;
            this.buttonUpPage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonUpPage.TextMargin = 0;
            this.buttonUpPage.TextOpacity = ((byte)(255));
            this.buttonUpPage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonUpPage.TextUseParentText = false;
            this.buttonUpPage.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonUpPage.Click += new System.EventHandler(this.buttonUpPage_Click);
            // 
            // buttonDownPage
            // 
            this.buttonDownPage.DatabaseKey = "Common.LongArrowNext";
            this.buttonDownPage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonDownPage.Hilighted = false;
            this.buttonDownPage.IdentifierForControl = null;
            this.buttonDownPage.Location = new System.Drawing.Point(1021, 856);
            this.buttonDownPage.Name = "buttonDownPage";
            this.buttonDownPage.SecureLogging = false;
            this.buttonDownPage.Size = new System.Drawing.Size(44, 44);
            this.buttonDownPage.StaticContentControl = true;
            this.buttonDownPage.TabIndex = 44;
            this.buttonDownPage.Text = "buttonDownPage";
            this.buttonDownPage.TextAlignLocked = false;
            this.buttonDownPage.TextColorKey = null;
            this.buttonDownPage.TextDatabaseKey = null;
            this.buttonDownPage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonDownPage.TextMargin = 0;
            this.buttonDownPage.TextOpacity = ((byte)(255));
            this.buttonDownPage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDownPage.TextUseParentText = false;
            this.buttonDownPage.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDownPage.Click += new System.EventHandler(this.buttonDownPage_Click);
            // 
            // textPageValue
            // 
            this.textPageValue.CaretBackgroundColor = System.Drawing.Color.White;
            this.textPageValue.CaretColor = System.Drawing.Color.Black;
            this.textPageValue.CaretHeight = 20;
            this.textPageValue.CaretPosition = 0;
            this.textPageValue.CaretWidth = 2;
            this.textPageValue.DatabaseKey = "Setup.SingleNumberField";
            this.textPageValue.ForeColor = System.Drawing.Color.White;
            this.textPageValue.Location = new System.Drawing.Point(334, 857);
            this.textPageValue.Name = "textPageValue";
            this.textPageValue.Size = new System.Drawing.Size(70, 41);
            this.textPageValue.SpaceWidth = 6;
            this.textPageValue.TabIndex = 45;
            this.textPageValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textPageValue.TextAlignLocked = false;
            this.textPageValue.TextColorKey = null;
            this.textPageValue.TextDatabaseKey = "textPageValue";
            this.textPageValue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.textPageValue.TextMargin = 5;
            this.textPageValue.TextOpacity = ((byte)(255));
            this.textPageValue.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textPageValue.TextUseParentText = true;
            // 
            // labelPageText
            // 
            this.labelPageText.DatabaseKey = "FormSetupPrintProducts.SizesSelected";
            this.labelPageText.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelPageText.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.labelPageText.ForeColor = System.Drawing.Color.White;
            this.labelPageText.IdentifierForControl = null;
            this.labelPageText.Location = new System.Drawing.Point(423, 858);
            this.labelPageText.Name = "labelPageText";
            this.labelPageText.Size = new System.Drawing.Size(434, 40);
            this.labelPageText.StaticContentControl = true;
            this.labelPageText.TabIndex = 46;
            this.labelPageText.Text = "labelPageText";
            this.labelPageText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPageText.TextAlignLocked = false;
            this.labelPageText.TextColorKey = null;
            this.labelPageText.TextDatabaseKey = "FormSetupPrintProducts.SizesSelected";
            this.labelPageText.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.labelPageText.TextMargin = 0;
            this.labelPageText.TextOpacity = ((byte)(255));
            this.labelPageText.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPageText.TextUseParentText = true;
            this.labelPageText.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // panelExtra2
            // 
            this.panelExtra2.DatabaseKey = "Setup.HorizontalLine";
            this.panelExtra2.Location = new System.Drawing.Point(1114, 308);
            this.panelExtra2.Name = "panelExtra2";
            this.panelExtra2.Size = new System.Drawing.Size(310, 3);
            this.panelExtra2.TabIndex = 48;
            // 
            // labelBatchEnlargement
            // 
            this.labelBatchEnlargement.DatabaseKey = "labelBatchEnlargement";
            this.labelBatchEnlargement.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelBatchEnlargement.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.labelBatchEnlargement.ForeColor = System.Drawing.Color.White;
            this.labelBatchEnlargement.IdentifierForControl = null;
            this.labelBatchEnlargement.Location = new System.Drawing.Point(1110, 314);
            this.labelBatchEnlargement.Name = "labelBatchEnlargement";
            this.labelBatchEnlargement.Size = new System.Drawing.Size(318, 60);
            this.labelBatchEnlargement.StaticContentControl = true;
            this.labelBatchEnlargement.TabIndex = 51;
            this.labelBatchEnlargement.Text = "labelBatchEnlargement";
            this.labelBatchEnlargement.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelBatchEnlargement.TextAlignLocked = false;
            this.labelBatchEnlargement.TextColorKey = null;
            this.labelBatchEnlargement.TextDatabaseKey = "labelBatchEnlargement";
            this.labelBatchEnlargement.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.labelBatchEnlargement.TextMargin = 0;
            this.labelBatchEnlargement.TextOpacity = ((byte)(255));
            this.labelBatchEnlargement.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelBatchEnlargement.TextUseParentText = true;
            this.labelBatchEnlargement.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelHeadSize
            // 
            this.labelHeadSize.DatabaseKey = "labelHeadSize";
            this.labelHeadSize.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelHeadSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.labelHeadSize.ForeColor = System.Drawing.Color.White;
            this.labelHeadSize.IdentifierForControl = null;
            this.labelHeadSize.Location = new System.Drawing.Point(1188, 386);
            this.labelHeadSize.Name = "labelHeadSize";
            this.labelHeadSize.Size = new System.Drawing.Size(187, 96);
            this.labelHeadSize.StaticContentControl = true;
            this.labelHeadSize.TabIndex = 58;
            this.labelHeadSize.Text = "labelHeadSize";
            this.labelHeadSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelHeadSize.TextAlignLocked = false;
            this.labelHeadSize.TextColorKey = null;
            this.labelHeadSize.TextDatabaseKey = "labelHeadSize";
            this.labelHeadSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.labelHeadSize.TextMargin = 0;
            this.labelHeadSize.TextOpacity = ((byte)(255));
            this.labelHeadSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelHeadSize.TextUseParentText = true;
            this.labelHeadSize.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonUpHeadSize
            // 
            this.buttonUpHeadSize.DatabaseKey = "Common.ScrollArrowUp";
            this.buttonUpHeadSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonUpHeadSize.Hilighted = false;
            this.buttonUpHeadSize.IdentifierForControl = null;
            this.buttonUpHeadSize.Location = new System.Drawing.Point(1111, 372);
            this.buttonUpHeadSize.Name = "buttonUpHeadSize";
            this.buttonUpHeadSize.SecureLogging = false;
            this.buttonUpHeadSize.Size = new System.Drawing.Size(44, 44);
            this.buttonUpHeadSize.StaticContentControl = true;
            this.buttonUpHeadSize.TabIndex = 59;
            this.buttonUpHeadSize.Text = "buttonUpHeadSize";
            this.buttonUpHeadSize.TextAlignLocked = false;
            this.buttonUpHeadSize.TextColorKey = null;
            this.buttonUpHeadSize.TextDatabaseKey = null;
            this.buttonUpHeadSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonUpHeadSize.TextMargin = 0;
            this.buttonUpHeadSize.TextOpacity = ((byte)(255));
            this.buttonUpHeadSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonUpHeadSize.TextUseParentText = false;
            this.buttonUpHeadSize.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonUpHeadSize.Click += new System.EventHandler(this.buttonUpHeadSize_Click);
            // 
            // buttonDownHeadSize
            // 
            this.buttonDownHeadSize.DatabaseKey = "Common.ScrollArrowDown";
            this.buttonDownHeadSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonDownHeadSize.Hilighted = false;
            this.buttonDownHeadSize.IdentifierForControl = null;
            this.buttonDownHeadSize.Location = new System.Drawing.Point(1111, 454);
            this.buttonDownHeadSize.Name = "buttonDownHeadSize";
            this.buttonDownHeadSize.SecureLogging = false;
            this.buttonDownHeadSize.Size = new System.Drawing.Size(44, 44);
            this.buttonDownHeadSize.StaticContentControl = true;
            this.buttonDownHeadSize.TabIndex = 60;
            this.buttonDownHeadSize.Text = "buttonDownHeadSize";
            this.buttonDownHeadSize.TextAlignLocked = false;
            this.buttonDownHeadSize.TextColorKey = null;
            this.buttonDownHeadSize.TextDatabaseKey = null;
            this.buttonDownHeadSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.buttonDownHeadSize.TextMargin = 0;
            this.buttonDownHeadSize.TextOpacity = ((byte)(255));
            this.buttonDownHeadSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDownHeadSize.TextUseParentText = false;
            this.buttonDownHeadSize.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDownHeadSize.Click += new System.EventHandler(this.buttonDownHeadSize_Click);
            // 
            // textValueHeadSize
            // 
            this.textValueHeadSize.CaretBackgroundColor = System.Drawing.Color.White;
            this.textValueHeadSize.CaretColor = System.Drawing.Color.Black;
            this.textValueHeadSize.CaretHeight = 20;
            this.textValueHeadSize.CaretPosition = 0;
            this.textValueHeadSize.CaretWidth = 2;
            this.textValueHeadSize.DatabaseKey = "Setup.SingleNumberField";
            this.textValueHeadSize.ForeColor = System.Drawing.Color.White;
            this.textValueHeadSize.Location = new System.Drawing.Point(1108, 412);
            this.textValueHeadSize.Name = "textValueHeadSize";
            this.textValueHeadSize.Size = new System.Drawing.Size(63, 41);
            this.textValueHeadSize.SpaceWidth = 6;
            this.textValueHeadSize.TabIndex = 61;
            this.textValueHeadSize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.textValueHeadSize.TextAlignLocked = false;
            this.textValueHeadSize.TextColorKey = null;
            this.textValueHeadSize.TextDatabaseKey = "textValueHeadSize";
            this.textValueHeadSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Headline;
            this.textValueHeadSize.TextMargin = 5;
            this.textValueHeadSize.TextOpacity = ((byte)(255));
            this.textValueHeadSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.textValueHeadSize.TextUseParentText = true;
            // 
            // labelPrintSize
            // 
            this.labelPrintSize.DatabaseKey = "labelPrintSize";
            this.labelPrintSize.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelPrintSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.labelPrintSize.ForeColor = System.Drawing.Color.White;
            this.labelPrintSize.IdentifierForControl = null;
            this.labelPrintSize.Location = new System.Drawing.Point(1104, 538);
            this.labelPrintSize.Name = "labelPrintSize";
            this.labelPrintSize.Size = new System.Drawing.Size(324, 66);
            this.labelPrintSize.StaticContentControl = true;
            this.labelPrintSize.TabIndex = 62;
            this.labelPrintSize.Text = "labelPrintSize";
            this.labelPrintSize.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelPrintSize.TextAlignLocked = false;
            this.labelPrintSize.TextColorKey = null;
            this.labelPrintSize.TextDatabaseKey = "labelPrintSize";
            this.labelPrintSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.labelPrintSize.TextMargin = 0;
            this.labelPrintSize.TextOpacity = ((byte)(255));
            this.labelPrintSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPrintSize.TextUseParentText = true;
            this.labelPrintSize.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonPrintSizeDefault
            // 
            this.buttonPrintSizeDefault.DatabaseKey = "Setup.DoubleLineText";
            this.buttonPrintSizeDefault.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonPrintSizeDefault.Hilighted = false;
            this.buttonPrintSizeDefault.IdentifierForControl = null;
            this.buttonPrintSizeDefault.Location = new System.Drawing.Point(1121, 611);
            this.buttonPrintSizeDefault.Name = "buttonPrintSizeDefault";
            this.buttonPrintSizeDefault.SecureLogging = false;
            this.buttonPrintSizeDefault.Size = new System.Drawing.Size(290, 54);
            this.buttonPrintSizeDefault.StaticContentControl = true;
            this.buttonPrintSizeDefault.TabIndex = 63;
            this.buttonPrintSizeDefault.Text = "buttonPrintSizeDefault";
            this.buttonPrintSizeDefault.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPrintSizeDefault.TextAlignLocked = false;
            this.buttonPrintSizeDefault.TextColorKey = "Common.Color.Black";
            this.buttonPrintSizeDefault.TextDatabaseKey = "";
            this.buttonPrintSizeDefault.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonPrintSizeDefault.TextMargin = 5;
            this.buttonPrintSizeDefault.TextOpacity = ((byte)(255));
            this.buttonPrintSizeDefault.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPrintSizeDefault.TextUseParentText = false;
            this.buttonPrintSizeDefault.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPrintSizeDefault.Click += new System.EventHandler(this.buttonPrintSizeDefault_Click);
            // 
            // buttonPrintSizeFavorite1
            // 
            this.buttonPrintSizeFavorite1.DatabaseKey = "Setup.DoubleLineText";
            this.buttonPrintSizeFavorite1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonPrintSizeFavorite1.Hilighted = false;
            this.buttonPrintSizeFavorite1.IdentifierForControl = null;
            this.buttonPrintSizeFavorite1.Location = new System.Drawing.Point(1121, 674);
            this.buttonPrintSizeFavorite1.Name = "buttonPrintSizeFavorite1";
            this.buttonPrintSizeFavorite1.SecureLogging = false;
            this.buttonPrintSizeFavorite1.Size = new System.Drawing.Size(290, 54);
            this.buttonPrintSizeFavorite1.StaticContentControl = true;
            this.buttonPrintSizeFavorite1.TabIndex = 64;
            this.buttonPrintSizeFavorite1.Text = "buttonPrintSizeFavorite1";
            this.buttonPrintSizeFavorite1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPrintSizeFavorite1.TextAlignLocked = false;
            this.buttonPrintSizeFavorite1.TextColorKey = "Common.Color.Black";
            this.buttonPrintSizeFavorite1.TextDatabaseKey = null;
            this.buttonPrintSizeFavorite1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonPrintSizeFavorite1.TextMargin = 5;
            this.buttonPrintSizeFavorite1.TextOpacity = ((byte)(255));
            this.buttonPrintSizeFavorite1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPrintSizeFavorite1.TextUseParentText = false;
            this.buttonPrintSizeFavorite1.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPrintSizeFavorite1.Click += new System.EventHandler(this.buttonPrintSizeFavorite1_Click);
            // 
            // buttonPrintSizeFavorite2
            // 
            this.buttonPrintSizeFavorite2.DatabaseKey = "Setup.DoubleLineText";
            this.buttonPrintSizeFavorite2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonPrintSizeFavorite2.Hilighted = false;
            this.buttonPrintSizeFavorite2.IdentifierForControl = null;
            this.buttonPrintSizeFavorite2.Location = new System.Drawing.Point(1121, 737);
            this.buttonPrintSizeFavorite2.Name = "buttonPrintSizeFavorite2";
            this.buttonPrintSizeFavorite2.SecureLogging = false;
            this.buttonPrintSizeFavorite2.Size = new System.Drawing.Size(290, 54);
            this.buttonPrintSizeFavorite2.StaticContentControl = true;
            this.buttonPrintSizeFavorite2.TabIndex = 65;
            this.buttonPrintSizeFavorite2.Text = "buttonPrintSizeFavorite2";
            this.buttonPrintSizeFavorite2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPrintSizeFavorite2.TextAlignLocked = false;
            this.buttonPrintSizeFavorite2.TextColorKey = "Common.Color.Black";
            this.buttonPrintSizeFavorite2.TextDatabaseKey = null;
            this.buttonPrintSizeFavorite2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonPrintSizeFavorite2.TextMargin = 5;
            this.buttonPrintSizeFavorite2.TextOpacity = ((byte)(255));
            this.buttonPrintSizeFavorite2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPrintSizeFavorite2.TextUseParentText = false;
            this.buttonPrintSizeFavorite2.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPrintSizeFavorite2.Click += new System.EventHandler(this.buttonPrintSizeFavorite2_Click);
            // 
            // labelPrintSizeFavoriteOther
            // 
            this.labelPrintSizeFavoriteOther.DatabaseKey = "labelPrintSizeFavoriteOther";
            this.labelPrintSizeFavoriteOther.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelPrintSizeFavoriteOther.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.labelPrintSizeFavoriteOther.ForeColor = System.Drawing.Color.White;
            this.labelPrintSizeFavoriteOther.IdentifierForControl = null;
            this.labelPrintSizeFavoriteOther.Location = new System.Drawing.Point(1104, 626);
            this.labelPrintSizeFavoriteOther.Name = "labelPrintSizeFavoriteOther";
            this.labelPrintSizeFavoriteOther.Size = new System.Drawing.Size(324, 148);
            this.labelPrintSizeFavoriteOther.StaticContentControl = true;
            this.labelPrintSizeFavoriteOther.TabIndex = 66;
            this.labelPrintSizeFavoriteOther.Text = "labelPrintSizeFavoriteOther";
            this.labelPrintSizeFavoriteOther.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelPrintSizeFavoriteOther.TextAlignLocked = false;
            this.labelPrintSizeFavoriteOther.TextColorKey = null;
            this.labelPrintSizeFavoriteOther.TextDatabaseKey = "labelPrintSizeFavoriteOther";
            this.labelPrintSizeFavoriteOther.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.labelPrintSizeFavoriteOther.TextMargin = 0;
            this.labelPrintSizeFavoriteOther.TextOpacity = ((byte)(255));
            this.labelPrintSizeFavoriteOther.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPrintSizeFavoriteOther.TextUseParentText = true;
            this.labelPrintSizeFavoriteOther.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // toggleEnablePassportGuide
            // 
            this.toggleEnablePassportGuide.ButtonClickTogglesHighlight = true;
            this.toggleEnablePassportGuide.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleEnablePassportGuide.Checked = false;
            this.toggleEnablePassportGuide.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleEnablePassportGuide.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.toggleEnablePassportGuide.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleEnablePassportGuide.ForeColor = System.Drawing.Color.White;
            this.toggleEnablePassportGuide.Hilighted = false;
            this.toggleEnablePassportGuide.IdentifierForControl = null;
            this.toggleEnablePassportGuide.Location = new System.Drawing.Point(1108, 238);
            this.toggleEnablePassportGuide.Name = "toggleEnablePassportGuide";
            this.toggleEnablePassportGuide.SecureLogging = false;
            this.toggleEnablePassportGuide.Size = new System.Drawing.Size(355, 50);
            this.toggleEnablePassportGuide.StaticContentControl = true;
            this.toggleEnablePassportGuide.TabIndex = 68;
            this.toggleEnablePassportGuide.Text = "labelEnablePassportGuide";
            this.toggleEnablePassportGuide.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleEnablePassportGuide.TextAlignLocked = false;
            this.toggleEnablePassportGuide.TextColorKey = null;
            this.toggleEnablePassportGuide.TextDatabaseKey = "labelEnablePassportGuide";
            this.toggleEnablePassportGuide.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleEnablePassportGuide.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleEnablePassportGuide.TextMargin = 10;
            this.toggleEnablePassportGuide.TextOpacity = ((byte)(255));
            this.toggleEnablePassportGuide.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleEnablePassportGuide.TextUseParentText = false;
            this.toggleEnablePassportGuide.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleEnablePassportGuide.UseVisualStyleBackColor = true;
            this.toggleEnablePassportGuide.Click += new System.EventHandler(this.toggleEnablePassportGuide_Click);
            // 
            // toggleEnableBatchEnlargement
            // 
            this.toggleEnableBatchEnlargement.ButtonClickTogglesHighlight = true;
            this.toggleEnableBatchEnlargement.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleEnableBatchEnlargement.Checked = false;
            this.toggleEnableBatchEnlargement.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleEnableBatchEnlargement.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toggleEnableBatchEnlargement.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleEnableBatchEnlargement.ForeColor = System.Drawing.Color.White;
            this.toggleEnableBatchEnlargement.Hilighted = false;
            this.toggleEnableBatchEnlargement.IdentifierForControl = null;
            this.toggleEnableBatchEnlargement.Location = new System.Drawing.Point(1108, 238);
            this.toggleEnableBatchEnlargement.Name = "toggleEnableBatchEnlargement";
            this.toggleEnableBatchEnlargement.SecureLogging = false;
            this.toggleEnableBatchEnlargement.Size = new System.Drawing.Size(355, 64);
            this.toggleEnableBatchEnlargement.StaticContentControl = true;
            this.toggleEnableBatchEnlargement.TabIndex = 69;
            this.toggleEnableBatchEnlargement.Text = "labelEnableBatchEnlargement";
            this.toggleEnableBatchEnlargement.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleEnableBatchEnlargement.TextAlignLocked = false;
            this.toggleEnableBatchEnlargement.TextColorKey = null;
            this.toggleEnableBatchEnlargement.TextDatabaseKey = "labelEnableBatchEnlargement";
            this.toggleEnableBatchEnlargement.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleEnableBatchEnlargement.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleEnableBatchEnlargement.TextMargin = 10;
            this.toggleEnableBatchEnlargement.TextOpacity = ((byte)(255));
            this.toggleEnableBatchEnlargement.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleEnableBatchEnlargement.TextUseParentText = false;
            this.toggleEnableBatchEnlargement.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleEnableBatchEnlargement.UseVisualStyleBackColor = true;
            this.toggleEnableBatchEnlargement.Click += new System.EventHandler(this.toggleEnableBatchEnlargement_Click);
            // 
            // toggleBatchEnlargementLab
            // 
            this.toggleBatchEnlargementLab.ButtonClickTogglesHighlight = true;
            this.toggleBatchEnlargementLab.ButtonSize = new System.Drawing.Size(65, 65);
            this.toggleBatchEnlargementLab.Checked = false;
            this.toggleBatchEnlargementLab.DatabaseKey = "Common.Radio";
            this.toggleBatchEnlargementLab.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.toggleBatchEnlargementLab.Hilighted = false;
            this.toggleBatchEnlargementLab.IdentifierForControl = null;
            this.toggleBatchEnlargementLab.Location = new System.Drawing.Point(1108, 378);
            this.toggleBatchEnlargementLab.Name = "toggleBatchEnlargementLab";
            this.toggleBatchEnlargementLab.SecureLogging = false;
            this.toggleBatchEnlargementLab.Size = new System.Drawing.Size(318, 60);
            this.toggleBatchEnlargementLab.StaticContentControl = true;
            this.toggleBatchEnlargementLab.TabIndex = 70;
            this.toggleBatchEnlargementLab.Text = "labelBatchEnlargementLab";
            this.toggleBatchEnlargementLab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleBatchEnlargementLab.TextAlignLocked = false;
            this.toggleBatchEnlargementLab.TextColorKey = null;
            this.toggleBatchEnlargementLab.TextDatabaseKey = "labelBatchEnlargementLab";
            this.toggleBatchEnlargementLab.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.toggleBatchEnlargementLab.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleBatchEnlargementLab.TextMargin = 0;
            this.toggleBatchEnlargementLab.TextOpacity = ((byte)(255));
            this.toggleBatchEnlargementLab.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleBatchEnlargementLab.TextUseParentText = false;
            this.toggleBatchEnlargementLab.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleBatchEnlargementLab.UseVisualStyleBackColor = true;
            this.toggleBatchEnlargementLab.Click += new System.EventHandler(this.toggleBatchEnlargementLab_Click);
            // 
            // toggleBatchEnlargementPM
            // 
            this.toggleBatchEnlargementPM.ButtonClickTogglesHighlight = true;
            this.toggleBatchEnlargementPM.ButtonSize = new System.Drawing.Size(65, 65);
            this.toggleBatchEnlargementPM.Checked = false;
            this.toggleBatchEnlargementPM.DatabaseKey = "Common.Radio";
            this.toggleBatchEnlargementPM.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.toggleBatchEnlargementPM.Hilighted = false;
            this.toggleBatchEnlargementPM.IdentifierForControl = null;
            this.toggleBatchEnlargementPM.Location = new System.Drawing.Point(1108, 443);
            this.toggleBatchEnlargementPM.Name = "toggleBatchEnlargementPM";
            this.toggleBatchEnlargementPM.SecureLogging = false;
            this.toggleBatchEnlargementPM.Size = new System.Drawing.Size(318, 60);
            this.toggleBatchEnlargementPM.StaticContentControl = true;
            this.toggleBatchEnlargementPM.TabIndex = 71;
            this.toggleBatchEnlargementPM.Text = "labelBatchEnlargementPM";
            this.toggleBatchEnlargementPM.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleBatchEnlargementPM.TextAlignLocked = false;
            this.toggleBatchEnlargementPM.TextColorKey = null;
            this.toggleBatchEnlargementPM.TextDatabaseKey = "labelBatchEnlargementPM";
            this.toggleBatchEnlargementPM.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.toggleBatchEnlargementPM.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleBatchEnlargementPM.TextMargin = 0;
            this.toggleBatchEnlargementPM.TextOpacity = ((byte)(255));
            this.toggleBatchEnlargementPM.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleBatchEnlargementPM.TextUseParentText = false;
            this.toggleBatchEnlargementPM.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleBatchEnlargementPM.UseVisualStyleBackColor = true;
            this.toggleBatchEnlargementPM.Click += new System.EventHandler(this.toggleBatchEnlargementPM_Click);
            // 
            // buttonSquarePrintSizeFavorite2
            // 
            this.buttonSquarePrintSizeFavorite2.DatabaseKey = "Setup.DoubleLineText";
            this.buttonSquarePrintSizeFavorite2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonSquarePrintSizeFavorite2.Hilighted = false;
            this.buttonSquarePrintSizeFavorite2.IdentifierForControl = null;
            this.buttonSquarePrintSizeFavorite2.Location = new System.Drawing.Point(1508, 737);
            this.buttonSquarePrintSizeFavorite2.Name = "buttonSquarePrintSizeFavorite2";
            this.buttonSquarePrintSizeFavorite2.SecureLogging = false;
            this.buttonSquarePrintSizeFavorite2.Size = new System.Drawing.Size(290, 54);
            this.buttonSquarePrintSizeFavorite2.StaticContentControl = true;
            this.buttonSquarePrintSizeFavorite2.TabIndex = 74;
            this.buttonSquarePrintSizeFavorite2.Text = "buttonSquarePrintSizeFavorite2";
            this.buttonSquarePrintSizeFavorite2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSquarePrintSizeFavorite2.TextAlignLocked = false;
            this.buttonSquarePrintSizeFavorite2.TextColorKey = "Common.Color.Black";
            this.buttonSquarePrintSizeFavorite2.TextDatabaseKey = null;
            this.buttonSquarePrintSizeFavorite2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonSquarePrintSizeFavorite2.TextMargin = 5;
            this.buttonSquarePrintSizeFavorite2.TextOpacity = ((byte)(255));
            this.buttonSquarePrintSizeFavorite2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonSquarePrintSizeFavorite2.TextUseParentText = false;
            this.buttonSquarePrintSizeFavorite2.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonSquarePrintSizeFavorite2.Click += new System.EventHandler(this.buttonSquarePrintSizeFavorite2_Click);
            // 
            // buttonSquarePrintSizeFavorite1
            // 
            this.buttonSquarePrintSizeFavorite1.DatabaseKey = "Setup.DoubleLineText";
            this.buttonSquarePrintSizeFavorite1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonSquarePrintSizeFavorite1.Hilighted = false;
            this.buttonSquarePrintSizeFavorite1.IdentifierForControl = null;
            this.buttonSquarePrintSizeFavorite1.Location = new System.Drawing.Point(1508, 674);
            this.buttonSquarePrintSizeFavorite1.Name = "buttonSquarePrintSizeFavorite1";
            this.buttonSquarePrintSizeFavorite1.SecureLogging = false;
            this.buttonSquarePrintSizeFavorite1.Size = new System.Drawing.Size(290, 54);
            this.buttonSquarePrintSizeFavorite1.StaticContentControl = true;
            this.buttonSquarePrintSizeFavorite1.TabIndex = 73;
            this.buttonSquarePrintSizeFavorite1.Text = "buttonSquarePrintSizeFavorite1";
            this.buttonSquarePrintSizeFavorite1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSquarePrintSizeFavorite1.TextAlignLocked = false;
            this.buttonSquarePrintSizeFavorite1.TextColorKey = "Common.Color.Black";
            this.buttonSquarePrintSizeFavorite1.TextDatabaseKey = null;
            this.buttonSquarePrintSizeFavorite1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonSquarePrintSizeFavorite1.TextMargin = 5;
            this.buttonSquarePrintSizeFavorite1.TextOpacity = ((byte)(255));
            this.buttonSquarePrintSizeFavorite1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonSquarePrintSizeFavorite1.TextUseParentText = false;
            this.buttonSquarePrintSizeFavorite1.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonSquarePrintSizeFavorite1.Click += new System.EventHandler(this.buttonSquarePrintSizeFavorite1_Click);
            // 
            // buttonSquarePrintSizeDefault
            // 
            this.buttonSquarePrintSizeDefault.DatabaseKey = "Setup.DoubleLineText";
            this.buttonSquarePrintSizeDefault.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonSquarePrintSizeDefault.Hilighted = false;
            this.buttonSquarePrintSizeDefault.IdentifierForControl = null;
            this.buttonSquarePrintSizeDefault.Location = new System.Drawing.Point(1508, 611);
            this.buttonSquarePrintSizeDefault.Name = "buttonSquarePrintSizeDefault";
            this.buttonSquarePrintSizeDefault.SecureLogging = false;
            this.buttonSquarePrintSizeDefault.Size = new System.Drawing.Size(290, 54);
            this.buttonSquarePrintSizeDefault.StaticContentControl = true;
            this.buttonSquarePrintSizeDefault.TabIndex = 72;
            this.buttonSquarePrintSizeDefault.Text = "buttonSquarePrintSizeDefault";
            this.buttonSquarePrintSizeDefault.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSquarePrintSizeDefault.TextAlignLocked = false;
            this.buttonSquarePrintSizeDefault.TextColorKey = "Common.Color.Black";
            this.buttonSquarePrintSizeDefault.TextDatabaseKey = "";
            this.buttonSquarePrintSizeDefault.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonSquarePrintSizeDefault.TextMargin = 5;
            this.buttonSquarePrintSizeDefault.TextOpacity = ((byte)(255));
            this.buttonSquarePrintSizeDefault.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonSquarePrintSizeDefault.TextUseParentText = false;
            this.buttonSquarePrintSizeDefault.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonSquarePrintSizeDefault.Click += new System.EventHandler(this.buttonSquarePrintSizeDefault_Click);
            // 
            // labelSquarePrintSize
            // 
            this.labelSquarePrintSize.DatabaseKey = "MenuItem.square-prints";
            this.labelSquarePrintSize.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelSquarePrintSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.labelSquarePrintSize.ForeColor = System.Drawing.Color.White;
            this.labelSquarePrintSize.IdentifierForControl = null;
            this.labelSquarePrintSize.Location = new System.Drawing.Point(1483, 538);
            this.labelSquarePrintSize.Name = "labelSquarePrintSize";
            this.labelSquarePrintSize.Size = new System.Drawing.Size(324, 66);
            this.labelSquarePrintSize.StaticContentControl = true;
            this.labelSquarePrintSize.TabIndex = 75;
            this.labelSquarePrintSize.Text = "labelSquarePrintSize";
            this.labelSquarePrintSize.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelSquarePrintSize.TextAlignLocked = false;
            this.labelSquarePrintSize.TextColorKey = null;
            this.labelSquarePrintSize.TextDatabaseKey = "MenuItem.square-prints";
            this.labelSquarePrintSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.labelSquarePrintSize.TextMargin = 0;
            this.labelSquarePrintSize.TextOpacity = ((byte)(255));
            this.labelSquarePrintSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelSquarePrintSize.TextUseParentText = true;
            this.labelSquarePrintSize.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // labelPanoramicPrintSize
            // 
            this.labelPanoramicPrintSize.DatabaseKey = "MenuItem.panoramic-prints";
            this.labelPanoramicPrintSize.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.labelPanoramicPrintSize.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.labelPanoramicPrintSize.ForeColor = System.Drawing.Color.White;
            this.labelPanoramicPrintSize.IdentifierForControl = null;
            this.labelPanoramicPrintSize.Location = new System.Drawing.Point(1483, 795);
            this.labelPanoramicPrintSize.Name = "labelPanoramicPrintSize";
            this.labelPanoramicPrintSize.Size = new System.Drawing.Size(324, 56);
            this.labelPanoramicPrintSize.StaticContentControl = true;
            this.labelPanoramicPrintSize.TabIndex = 79;
            this.labelPanoramicPrintSize.Text = "transparentLabel1";
            this.labelPanoramicPrintSize.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.labelPanoramicPrintSize.TextAlignLocked = false;
            this.labelPanoramicPrintSize.TextColorKey = null;
            this.labelPanoramicPrintSize.TextDatabaseKey = "MenuItem.panoramic-prints";
            this.labelPanoramicPrintSize.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.labelPanoramicPrintSize.TextMargin = 0;
            this.labelPanoramicPrintSize.TextOpacity = ((byte)(255));
            this.labelPanoramicPrintSize.TextTrimming = System.Drawing.StringTrimming.Word;
            this.labelPanoramicPrintSize.TextUseParentText = true;
            this.labelPanoramicPrintSize.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonPanoramicPrintSizeFavorite2
            // 
            this.buttonPanoramicPrintSizeFavorite2.DatabaseKey = "Setup.DoubleLineText";
            this.buttonPanoramicPrintSizeFavorite2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonPanoramicPrintSizeFavorite2.Hilighted = false;
            this.buttonPanoramicPrintSizeFavorite2.IdentifierForControl = null;
            this.buttonPanoramicPrintSizeFavorite2.Location = new System.Drawing.Point(1508, 984);
            this.buttonPanoramicPrintSizeFavorite2.Name = "buttonPanoramicPrintSizeFavorite2";
            this.buttonPanoramicPrintSizeFavorite2.SecureLogging = false;
            this.buttonPanoramicPrintSizeFavorite2.Size = new System.Drawing.Size(290, 54);
            this.buttonPanoramicPrintSizeFavorite2.StaticContentControl = true;
            this.buttonPanoramicPrintSizeFavorite2.TabIndex = 78;
            this.buttonPanoramicPrintSizeFavorite2.Text = "imageButton1";
            this.buttonPanoramicPrintSizeFavorite2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPanoramicPrintSizeFavorite2.TextAlignLocked = false;
            this.buttonPanoramicPrintSizeFavorite2.TextColorKey = "Common.Color.Black";
            this.buttonPanoramicPrintSizeFavorite2.TextDatabaseKey = null;
            this.buttonPanoramicPrintSizeFavorite2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonPanoramicPrintSizeFavorite2.TextMargin = 5;
            this.buttonPanoramicPrintSizeFavorite2.TextOpacity = ((byte)(255));
            this.buttonPanoramicPrintSizeFavorite2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPanoramicPrintSizeFavorite2.TextUseParentText = false;
            this.buttonPanoramicPrintSizeFavorite2.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPanoramicPrintSizeFavorite2.Click += new System.EventHandler(this.buttonPanoramicPrintSizeFavorite2_Click);
            // 
            // buttonPanoramicPrintSizeFavorite1
            // 
            this.buttonPanoramicPrintSizeFavorite1.DatabaseKey = "Setup.DoubleLineText";
            this.buttonPanoramicPrintSizeFavorite1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonPanoramicPrintSizeFavorite1.Hilighted = false;
            this.buttonPanoramicPrintSizeFavorite1.IdentifierForControl = null;
            this.buttonPanoramicPrintSizeFavorite1.Location = new System.Drawing.Point(1508, 921);
            this.buttonPanoramicPrintSizeFavorite1.Name = "buttonPanoramicPrintSizeFavorite1";
            this.buttonPanoramicPrintSizeFavorite1.SecureLogging = false;
            this.buttonPanoramicPrintSizeFavorite1.Size = new System.Drawing.Size(290, 54);
            this.buttonPanoramicPrintSizeFavorite1.StaticContentControl = true;
            this.buttonPanoramicPrintSizeFavorite1.TabIndex = 77;
            this.buttonPanoramicPrintSizeFavorite1.Text = "imageButton2";
            this.buttonPanoramicPrintSizeFavorite1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPanoramicPrintSizeFavorite1.TextAlignLocked = false;
            this.buttonPanoramicPrintSizeFavorite1.TextColorKey = "Common.Color.Black";
            this.buttonPanoramicPrintSizeFavorite1.TextDatabaseKey = null;
            this.buttonPanoramicPrintSizeFavorite1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonPanoramicPrintSizeFavorite1.TextMargin = 5;
            this.buttonPanoramicPrintSizeFavorite1.TextOpacity = ((byte)(255));
            this.buttonPanoramicPrintSizeFavorite1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPanoramicPrintSizeFavorite1.TextUseParentText = false;
            this.buttonPanoramicPrintSizeFavorite1.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPanoramicPrintSizeFavorite1.Click += new System.EventHandler(this.buttonPanoramicPrintSizeFavorite1_Click);
            // 
            // buttonPanoramicPrintSizeDefault
            // 
            this.buttonPanoramicPrintSizeDefault.DatabaseKey = "Setup.DoubleLineText";
            this.buttonPanoramicPrintSizeDefault.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonPanoramicPrintSizeDefault.Hilighted = false;
            this.buttonPanoramicPrintSizeDefault.IdentifierForControl = null;
            this.buttonPanoramicPrintSizeDefault.Location = new System.Drawing.Point(1508, 858);
            this.buttonPanoramicPrintSizeDefault.Name = "buttonPanoramicPrintSizeDefault";
            this.buttonPanoramicPrintSizeDefault.SecureLogging = false;
            this.buttonPanoramicPrintSizeDefault.Size = new System.Drawing.Size(290, 54);
            this.buttonPanoramicPrintSizeDefault.StaticContentControl = true;
            this.buttonPanoramicPrintSizeDefault.TabIndex = 76;
            this.buttonPanoramicPrintSizeDefault.Text = "imageButton3";
            this.buttonPanoramicPrintSizeDefault.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonPanoramicPrintSizeDefault.TextAlignLocked = false;
            this.buttonPanoramicPrintSizeDefault.TextColorKey = "Common.Color.Black";
            this.buttonPanoramicPrintSizeDefault.TextDatabaseKey = "";
            this.buttonPanoramicPrintSizeDefault.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonPanoramicPrintSizeDefault.TextMargin = 5;
            this.buttonPanoramicPrintSizeDefault.TextOpacity = ((byte)(255));
            this.buttonPanoramicPrintSizeDefault.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPanoramicPrintSizeDefault.TextUseParentText = false;
            this.buttonPanoramicPrintSizeDefault.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonPanoramicPrintSizeDefault.Click += new System.EventHandler(this.buttonPanoramicPrintSizeDefault_Click);
            // 
            // toggleEnableBiometricIDAdjust
            // 
            this.toggleEnableBiometricIDAdjust.ButtonClickTogglesHighlight = true;
            this.toggleEnableBiometricIDAdjust.ButtonSize = new System.Drawing.Size(32, 32);
            this.toggleEnableBiometricIDAdjust.Checked = false;
            this.toggleEnableBiometricIDAdjust.DatabaseKey = "Setup.CheckboxSmall";
            this.toggleEnableBiometricIDAdjust.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toggleEnableBiometricIDAdjust.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleEnableBiometricIDAdjust.ForeColor = System.Drawing.Color.White;
            this.toggleEnableBiometricIDAdjust.Hilighted = false;
            this.toggleEnableBiometricIDAdjust.IdentifierForControl = null;
            this.toggleEnableBiometricIDAdjust.Location = new System.Drawing.Point(1108, 752);
            this.toggleEnableBiometricIDAdjust.Name = "toggleEnableBiometricIDAdjust";
            this.toggleEnableBiometricIDAdjust.SecureLogging = false;
            this.toggleEnableBiometricIDAdjust.Size = new System.Drawing.Size(355, 64);
            this.toggleEnableBiometricIDAdjust.StaticContentControl = true;
            this.toggleEnableBiometricIDAdjust.TabIndex = 76;
            this.toggleEnableBiometricIDAdjust.Text = "labelEnableBiometricIDAdjust";
            this.toggleEnableBiometricIDAdjust.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toggleEnableBiometricIDAdjust.TextAlignLocked = false;
            this.toggleEnableBiometricIDAdjust.TextColorKey = null;
            this.toggleEnableBiometricIDAdjust.TextDatabaseKey = "labelEnableBiometricIDAdjust";
            this.toggleEnableBiometricIDAdjust.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Smaller;
            this.toggleEnableBiometricIDAdjust.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toggleEnableBiometricIDAdjust.TextMargin = 10;
            this.toggleEnableBiometricIDAdjust.TextOpacity = ((byte)(255));
            this.toggleEnableBiometricIDAdjust.TextTrimming = System.Drawing.StringTrimming.Word;
            this.toggleEnableBiometricIDAdjust.TextUseParentText = false;
            this.toggleEnableBiometricIDAdjust.Trimming = System.Drawing.StringTrimming.Word;
            this.toggleEnableBiometricIDAdjust.UseVisualStyleBackColor = true;
            this.toggleEnableBiometricIDAdjust.Click += new System.EventHandler(this.toggleEnableBiometricIDAdjust_Click);
            // 
            // buttonDefaultBiometricServiceLevel
            // 
            this.buttonDefaultBiometricServiceLevel.DatabaseKey = "Setup.DoubleLineText";
            this.buttonDefaultBiometricServiceLevel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonDefaultBiometricServiceLevel.Hilighted = false;
            this.buttonDefaultBiometricServiceLevel.IdentifierForControl = null;
            this.buttonDefaultBiometricServiceLevel.Location = new System.Drawing.Point(1121, 674);
            this.buttonDefaultBiometricServiceLevel.Name = "buttonDefaultBiometricServiceLevel";
            this.buttonDefaultBiometricServiceLevel.SecureLogging = false;
            this.buttonDefaultBiometricServiceLevel.Size = new System.Drawing.Size(290, 54);
            this.buttonDefaultBiometricServiceLevel.StaticContentControl = true;
            this.buttonDefaultBiometricServiceLevel.TabIndex = 80;
            this.buttonDefaultBiometricServiceLevel.Text = "buttonDefaultBiometricServiceLevel";
            this.buttonDefaultBiometricServiceLevel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDefaultBiometricServiceLevel.TextAlignLocked = false;
            this.buttonDefaultBiometricServiceLevel.TextColorKey = "Common.Color.Black";
            this.buttonDefaultBiometricServiceLevel.TextDatabaseKey = null;
            this.buttonDefaultBiometricServiceLevel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Tiny;
            this.buttonDefaultBiometricServiceLevel.TextMargin = 5;
            this.buttonDefaultBiometricServiceLevel.TextOpacity = ((byte)(255));
            this.buttonDefaultBiometricServiceLevel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonDefaultBiometricServiceLevel.TextUseParentText = false;
            this.buttonDefaultBiometricServiceLevel.Trimming = System.Drawing.StringTrimming.Word;
            this.buttonDefaultBiometricServiceLevel.Click += new System.EventHandler(this.buttonDefaultBiometricServiceLevel_Click);
            // 
            // FormSetupPrintProductsXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.buttonDefaultBiometricServiceLevel);
            this.Controls.Add(this.toggleEnableBiometricIDAdjust);
            this.Controls.Add(this.labelPanoramicPrintSize);
            this.Controls.Add(this.buttonPanoramicPrintSizeFavorite2);
            this.Controls.Add(this.buttonPanoramicPrintSizeFavorite1);
            this.Controls.Add(this.buttonPanoramicPrintSizeDefault);
            this.Controls.Add(this.labelSquarePrintSize);
            this.Controls.Add(this.buttonSquarePrintSizeFavorite2);
            this.Controls.Add(this.buttonSquarePrintSizeFavorite1);
            this.Controls.Add(this.buttonSquarePrintSizeDefault);
            this.Controls.Add(this.buttonPrintSizeFavorite2);
            this.Controls.Add(this.buttonPrintSizeFavorite1);
            this.Controls.Add(this.buttonPrintSizeDefault);
            this.Controls.Add(this.toggleEnableBatchEnlargement);
            this.Controls.Add(this.toggleEnablePassportGuide);
            this.Controls.Add(this.labelPrintSizeFavoriteOther);
            this.Controls.Add(this.labelPrintSize);
            this.Controls.Add(this.textValueHeadSize);
            this.Controls.Add(this.buttonDownHeadSize);
            this.Controls.Add(this.buttonUpHeadSize);
            this.Controls.Add(this.labelHeadSize);
            this.Controls.Add(this.labelBatchEnlargement);
            this.Controls.Add(this.panelExtra2);
            this.Controls.Add(this.textPageValue);
            this.Controls.Add(this.labelPageText);
            this.Controls.Add(this.buttonDownPage);
            this.Controls.Add(this.buttonUpPage);
            this.Controls.Add(this.textCategory);
            this.Controls.Add(this.buttonDownCategory);
            this.Controls.Add(this.buttonUpCategory);
            this.Controls.Add(this.panelCategory);
            this.Controls.Add(this.toggleSize18);
            this.Controls.Add(this.toggleSize17);
            this.Controls.Add(this.toggleSize16);
            this.Controls.Add(this.toggleSize15);
            this.Controls.Add(this.toggleSize14);
            this.Controls.Add(this.toggleSize13);
            this.Controls.Add(this.toggleSize12);
            this.Controls.Add(this.toggleSize11);
            this.Controls.Add(this.toggleSize10);
            this.Controls.Add(this.toggleSize9);
            this.Controls.Add(this.toggleSize8);
            this.Controls.Add(this.toggleSize7);
            this.Controls.Add(this.toggleSize6);
            this.Controls.Add(this.toggleSize5);
            this.Controls.Add(this.toggleSize4);
            this.Controls.Add(this.toggleSize3);
            this.Controls.Add(this.toggleSize2);
            this.Controls.Add(this.toggleSize1);
            this.Controls.Add(this.toggleBatchEnlargementLab);
            this.Controls.Add(this.toggleBatchEnlargementPM);
            this.MessageTextKey = "FormSetupPrintProducts.Message";
            this.Name = "FormSetupPrintProductsXL";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupPrintProducts";
            this.Controls.SetChildIndex(this.toggleBatchEnlargementPM, 0);
            this.Controls.SetChildIndex(this.toggleBatchEnlargementLab, 0);
            this.Controls.SetChildIndex(this.toggleSize1, 0);
            this.Controls.SetChildIndex(this.toggleSize2, 0);
            this.Controls.SetChildIndex(this.toggleSize3, 0);
            this.Controls.SetChildIndex(this.toggleSize4, 0);
            this.Controls.SetChildIndex(this.toggleSize5, 0);
            this.Controls.SetChildIndex(this.toggleSize6, 0);
            this.Controls.SetChildIndex(this.toggleSize7, 0);
            this.Controls.SetChildIndex(this.toggleSize8, 0);
            this.Controls.SetChildIndex(this.toggleSize9, 0);
            this.Controls.SetChildIndex(this.toggleSize10, 0);
            this.Controls.SetChildIndex(this.toggleSize11, 0);
            this.Controls.SetChildIndex(this.toggleSize12, 0);
            this.Controls.SetChildIndex(this.toggleSize13, 0);
            this.Controls.SetChildIndex(this.toggleSize14, 0);
            this.Controls.SetChildIndex(this.toggleSize15, 0);
            this.Controls.SetChildIndex(this.toggleSize16, 0);
            this.Controls.SetChildIndex(this.toggleSize17, 0);
            this.Controls.SetChildIndex(this.toggleSize18, 0);
            this.Controls.SetChildIndex(this.panelCategory, 0);
            this.Controls.SetChildIndex(this.buttonUpCategory, 0);
            this.Controls.SetChildIndex(this.buttonDownCategory, 0);
            this.Controls.SetChildIndex(this.textCategory, 0);
            this.Controls.SetChildIndex(this.buttonUpPage, 0);
            this.Controls.SetChildIndex(this.buttonDownPage, 0);
            this.Controls.SetChildIndex(this.labelPageText, 0);
            this.Controls.SetChildIndex(this.textPageValue, 0);
            this.Controls.SetChildIndex(this.panelExtra2, 0);
            this.Controls.SetChildIndex(this.labelBatchEnlargement, 0);
            this.Controls.SetChildIndex(this.labelHeadSize, 0);
            this.Controls.SetChildIndex(this.buttonUpHeadSize, 0);
            this.Controls.SetChildIndex(this.buttonDownHeadSize, 0);
            this.Controls.SetChildIndex(this.textValueHeadSize, 0);
            this.Controls.SetChildIndex(this.labelPrintSize, 0);
            this.Controls.SetChildIndex(this.labelPrintSizeFavoriteOther, 0);
            this.Controls.SetChildIndex(this.toggleEnablePassportGuide, 0);
            this.Controls.SetChildIndex(this.toggleEnableBatchEnlargement, 0);
            this.Controls.SetChildIndex(this.buttonPrintSizeDefault, 0);
            this.Controls.SetChildIndex(this.buttonPrintSizeFavorite1, 0);
            this.Controls.SetChildIndex(this.buttonPrintSizeFavorite2, 0);
            this.Controls.SetChildIndex(this.buttonSquarePrintSizeDefault, 0);
            this.Controls.SetChildIndex(this.buttonSquarePrintSizeFavorite1, 0);
            this.Controls.SetChildIndex(this.buttonSquarePrintSizeFavorite2, 0);
            this.Controls.SetChildIndex(this.labelSquarePrintSize, 0);
            this.Controls.SetChildIndex(this.buttonPanoramicPrintSizeDefault, 0);
            this.Controls.SetChildIndex(this.buttonPanoramicPrintSizeFavorite1, 0);
            this.Controls.SetChildIndex(this.buttonPanoramicPrintSizeFavorite2, 0);
            this.Controls.SetChildIndex(this.labelPanoramicPrintSize, 0);
            this.Controls.SetChildIndex(this.toggleEnableBiometricIDAdjust, 0);
            this.Controls.SetChildIndex(this.buttonDefaultBiometricServiceLevel, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
