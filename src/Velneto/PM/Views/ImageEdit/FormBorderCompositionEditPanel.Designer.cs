namespace Velneto.PM.Views.ImageEdit
{
    public partial class FormBorderCompositionEditPanel
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.zoomOutLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.zoomInLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.zoomOut = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.zoomIn = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moveLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.okButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.doneButton = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.rotateImageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.rotateImageButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.autoEnhanceLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.autoEnhanceButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.moreEditsLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.moreEditsButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.yellowReflect = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "FormBorderCompositionEditPanel.CollageEditPopup";
            this.imageBox1.Location = new System.Drawing.Point(0, 0);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(300, 678);
            this.imageBox1.TabIndex = 17;
            // 
            // zoomOutLabel
            // 
            this.zoomOutLabel.DatabaseKey = "Edit.ZoomOut";
            this.zoomOutLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.zoomOutLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory2WL;
            this.zoomOutLabel.ForeColor = System.Drawing.Color.White;
            this.zoomOutLabel.IdentifierForControl = null;
            this.zoomOutLabel.Location = new System.Drawing.Point(152, 368);
            this.zoomOutLabel.Name = "zoomOutLabel";
            this.zoomOutLabel.Size = new System.Drawing.Size(137, 46);
            this.zoomOutLabel.StaticContentControl = true;
            this.zoomOutLabel.TabIndex = 68;
            this.zoomOutLabel.Text = "Zoom Out";
            this.zoomOutLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.zoomOutLabel.TextAlignLocked = false;
            this.zoomOutLabel.TextColorKey = null;
            this.zoomOutLabel.TextDatabaseKey = "Edit.ZoomOut";
            this.zoomOutLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory2WL;
            this.zoomOutLabel.TextMargin = 0;
            this.zoomOutLabel.TextOpacity = 255;
            this.zoomOutLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomOutLabel.TextUseParentText = true;
            this.zoomOutLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // zoomInLabel
            // 
            this.zoomInLabel.DatabaseKey = "Edit.ZoomIn";
            this.zoomInLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.zoomInLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory2WL;
            this.zoomInLabel.ForeColor = System.Drawing.Color.White;
            this.zoomInLabel.IdentifierForControl = null;
            this.zoomInLabel.Location = new System.Drawing.Point(8, 368);
            this.zoomInLabel.Name = "zoomInLabel";
            this.zoomInLabel.Size = new System.Drawing.Size(137, 46);
            this.zoomInLabel.StaticContentControl = true;
            this.zoomInLabel.TabIndex = 67;
            this.zoomInLabel.Text = "Zoom In";
            this.zoomInLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.zoomInLabel.TextAlignLocked = false;
            this.zoomInLabel.TextColorKey = null;
            this.zoomInLabel.TextDatabaseKey = "Edit.ZoomIn";
            this.zoomInLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory2WL;
            this.zoomInLabel.TextMargin = 0;
            this.zoomInLabel.TextOpacity = 255;
            this.zoomInLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomInLabel.TextUseParentText = true;
            this.zoomInLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // zoomOut
            // 
            this.zoomOut.AutoClickDelay = 250;
            this.zoomOut.AutoClicksPerSecond = 4F;
            this.zoomOut.DatabaseKey = "FormEditZoomCrop.ZoomOut";
            this.zoomOut.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.zoomOut.Hilighted = false;
            this.zoomOut.IdentifierForControl = null;
            this.zoomOut.Location = new System.Drawing.Point(184, 283);
            this.zoomOut.Name = "zoomOut";
            this.zoomOut.Size = new System.Drawing.Size(79, 79);
            this.zoomOut.StaticContentControl = true;
            this.zoomOut.TabIndex = 66;
            this.zoomOut.Text = null;
            this.zoomOut.TextAlignLocked = false;
            this.zoomOut.TextColorKey = null;
            this.zoomOut.TextDatabaseKey = null;
            this.zoomOut.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.zoomOut.TextMargin = 0;
            this.zoomOut.TextOpacity = 255;
            this.zoomOut.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomOut.TextUseParentText = false;
            this.zoomOut.Trimming = System.Drawing.StringTrimming.Word;
            this.zoomOut.Click += new System.EventHandler(this.zoomOut_Click);
            this.zoomOut.AutoClick += new System.EventHandler(this.zoomOut_Click);
            // 
            // zoomIn
            // 
            this.zoomIn.AutoClickDelay = 250;
            this.zoomIn.AutoClicksPerSecond = 4F;
            this.zoomIn.DatabaseKey = "FormEditZoomCrop.ZoomIn";
            this.zoomIn.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.zoomIn.Hilighted = false;
            this.zoomIn.IdentifierForControl = null;
            this.zoomIn.Location = new System.Drawing.Point(39, 283);
            this.zoomIn.Name = "zoomIn";
            this.zoomIn.Size = new System.Drawing.Size(79, 79);
            this.zoomIn.StaticContentControl = true;
            this.zoomIn.TabIndex = 65;
            this.zoomIn.Text = "zoomIn";
            this.zoomIn.TextAlignLocked = false;
            this.zoomIn.TextColorKey = null;
            this.zoomIn.TextDatabaseKey = null;
            this.zoomIn.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.zoomIn.TextMargin = 0;
            this.zoomIn.TextOpacity = 255;
            this.zoomIn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.zoomIn.TextUseParentText = false;
            this.zoomIn.Trimming = System.Drawing.StringTrimming.Word;
            this.zoomIn.Click += new System.EventHandler(this.zoomIn_Click);
            this.zoomIn.AutoClick += new System.EventHandler(this.zoomIn_Click);
            // 
            // moveUp
            // 
            this.moveUp.AutoClickDelay = 250;
            this.moveUp.AutoClicksPerSecond = 4F;
            this.moveUp.DatabaseKey = "Common.ScrollNoBarArrowUp";
            this.moveUp.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.moveUp.Hilighted = false;
            this.moveUp.IdentifierForControl = null;
            this.moveUp.Location = new System.Drawing.Point(114, 101);
            this.moveUp.Name = "moveUp";
            this.moveUp.Size = new System.Drawing.Size(76, 53);
            this.moveUp.StaticContentControl = true;
            this.moveUp.TabIndex = 64;
            this.moveUp.Text = null;
            this.moveUp.TextAlignLocked = false;
            this.moveUp.TextColorKey = null;
            this.moveUp.TextDatabaseKey = null;
            this.moveUp.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.moveUp.TextMargin = 0;
            this.moveUp.TextOpacity = 255;
            this.moveUp.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveUp.TextUseParentText = false;
            this.moveUp.Trimming = System.Drawing.StringTrimming.Word;
            this.moveUp.Click += new System.EventHandler(this.moveUp_Click);
            this.moveUp.AutoClick += new System.EventHandler(this.moveUp_Click);
            // 
            // moveRight
            // 
            this.moveRight.AutoClickDelay = 250;
            this.moveRight.AutoClicksPerSecond = 4F;
            this.moveRight.DatabaseKey = "Common.ScrollNoBarArrowNext";
            this.moveRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.moveRight.Hilighted = false;
            this.moveRight.IdentifierForControl = null;
            this.moveRight.Location = new System.Drawing.Point(189, 153);
            this.moveRight.Name = "moveRight";
            this.moveRight.Size = new System.Drawing.Size(53, 76);
            this.moveRight.StaticContentControl = true;
            this.moveRight.TabIndex = 63;
            this.moveRight.Text = null;
            this.moveRight.TextAlignLocked = false;
            this.moveRight.TextColorKey = null;
            this.moveRight.TextDatabaseKey = null;
            this.moveRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.moveRight.TextMargin = 0;
            this.moveRight.TextOpacity = 255;
            this.moveRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveRight.TextUseParentText = false;
            this.moveRight.Trimming = System.Drawing.StringTrimming.Word;
            this.moveRight.Click += new System.EventHandler(this.moveRight_Click);
            this.moveRight.AutoClick += new System.EventHandler(this.moveRight_Click);
            // 
            // moveDown
            // 
            this.moveDown.AutoClickDelay = 250;
            this.moveDown.AutoClicksPerSecond = 4F;
            this.moveDown.DatabaseKey = "Common.ScrollNoBarArrowDown";
            this.moveDown.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.moveDown.Hilighted = false;
            this.moveDown.IdentifierForControl = null;
            this.moveDown.Location = new System.Drawing.Point(114, 228);
            this.moveDown.Name = "moveDown";
            this.moveDown.Size = new System.Drawing.Size(76, 53);
            this.moveDown.StaticContentControl = true;
            this.moveDown.TabIndex = 62;
            this.moveDown.Text = null;
            this.moveDown.TextAlignLocked = false;
            this.moveDown.TextColorKey = null;
            this.moveDown.TextDatabaseKey = null;
            this.moveDown.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.moveDown.TextMargin = 0;
            this.moveDown.TextOpacity = 255;
            this.moveDown.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveDown.TextUseParentText = false;
            this.moveDown.Trimming = System.Drawing.StringTrimming.Word;
            this.moveDown.Click += new System.EventHandler(this.moveDown_Click);
            this.moveDown.AutoClick += new System.EventHandler(this.moveDown_Click);
            // 
            // moveLeft
            // 
            this.moveLeft.AutoClickDelay = 250;
            this.moveLeft.AutoClicksPerSecond = 4F;
            this.moveLeft.DatabaseKey = "Common.ScrollNoBarArrowPrev";
            this.moveLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.moveLeft.Hilighted = false;
            this.moveLeft.IdentifierForControl = null;
            this.moveLeft.Location = new System.Drawing.Point(62, 153);
            this.moveLeft.Name = "moveLeft";
            this.moveLeft.Size = new System.Drawing.Size(53, 76);
            this.moveLeft.StaticContentControl = true;
            this.moveLeft.TabIndex = 61;
            this.moveLeft.Text = null;
            this.moveLeft.TextAlignLocked = false;
            this.moveLeft.TextColorKey = null;
            this.moveLeft.TextDatabaseKey = null;
            this.moveLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.moveLeft.TextMargin = 0;
            this.moveLeft.TextOpacity = 255;
            this.moveLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moveLeft.TextUseParentText = false;
            this.moveLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.moveLeft.Click += new System.EventHandler(this.moveLeft_Click);
            this.moveLeft.AutoClick += new System.EventHandler(this.moveLeft_Click);
            // 
            // okButton
            // 
            this.okButton.DatabaseKey = "Common.SmallDone";
            this.okButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.okButton.Hilighted = false;
            this.okButton.IdentifierForControl = null;
            this.okButton.Location = new System.Drawing.Point(200, 23);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(77, 77);
            this.okButton.StaticContentControl = true;
            this.okButton.TabIndex = 69;
            this.okButton.Text = "okButton";
            this.okButton.TextAlignLocked = false;
            this.okButton.TextColorKey = null;
            this.okButton.TextDatabaseKey = null;
            this.okButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.okButton.TextMargin = 0;
            this.okButton.TextOpacity = 255;
            this.okButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.okButton.TextUseParentText = false;
            this.okButton.Trimming = System.Drawing.StringTrimming.Word;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // doneButton
            // 
            this.doneButton.DatabaseKey = "Common.OK";
            this.doneButton.Font = new System.Drawing.Font("Arial", 10F);
            this.doneButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory2WL;
            this.doneButton.ForeColor = System.Drawing.Color.White;
            this.doneButton.IdentifierForControl = null;
            this.doneButton.Location = new System.Drawing.Point(189, 104);
            this.doneButton.Name = "doneButton";
            this.doneButton.Size = new System.Drawing.Size(99, 36);
            this.doneButton.StaticContentControl = true;
            this.doneButton.TabIndex = 70;
            this.doneButton.Text = "doneButton";
            this.doneButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.doneButton.TextAlignLocked = false;
            this.doneButton.TextColorKey = null;
            this.doneButton.TextDatabaseKey = "Common.OK";
            this.doneButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory2WL;
            this.doneButton.TextMargin = 0;
            this.doneButton.TextOpacity = 255;
            this.doneButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.doneButton.TextUseParentText = true;
            this.doneButton.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // rotateImageLabel
            // 
            this.rotateImageLabel.DatabaseKey = "FormBatchCustomSelect2.RotateButton";
            this.rotateImageLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.rotateImageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory2WL;
            this.rotateImageLabel.ForeColor = System.Drawing.Color.White;
            this.rotateImageLabel.IdentifierForControl = null;
            this.rotateImageLabel.Location = new System.Drawing.Point(16, 496);
            this.rotateImageLabel.Name = "rotateImageLabel";
            this.rotateImageLabel.Size = new System.Drawing.Size(136, 40);
            this.rotateImageLabel.StaticContentControl = true;
            this.rotateImageLabel.TabIndex = 72;
            this.rotateImageLabel.Text = "Rotate Red Box";
            this.rotateImageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.rotateImageLabel.TextAlignLocked = false;
            this.rotateImageLabel.TextColorKey = null;
            this.rotateImageLabel.TextDatabaseKey = "FormBatchCustomSelect2.RotateButton";
            this.rotateImageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory2WL;
            this.rotateImageLabel.TextMargin = 0;
            this.rotateImageLabel.TextOpacity = 255;
            this.rotateImageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rotateImageLabel.TextUseParentText = true;
            this.rotateImageLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // rotateImageButton
            // 
            this.rotateImageButton.DatabaseKey = "Edit.Rotate";
            this.rotateImageButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.rotateImageButton.Hilighted = false;
            this.rotateImageButton.IdentifierForControl = null;
            this.rotateImageButton.Location = new System.Drawing.Point(39, 411);
            this.rotateImageButton.Name = "rotateImageButton";
            this.rotateImageButton.Size = new System.Drawing.Size(79, 79);
            this.rotateImageButton.StaticContentControl = true;
            this.rotateImageButton.TabIndex = 71;
            this.rotateImageButton.Text = null;
            this.rotateImageButton.TextAlignLocked = false;
            this.rotateImageButton.TextColorKey = null;
            this.rotateImageButton.TextDatabaseKey = null;
            this.rotateImageButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.rotateImageButton.TextMargin = 0;
            this.rotateImageButton.TextOpacity = 255;
            this.rotateImageButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.rotateImageButton.TextUseParentText = false;
            this.rotateImageButton.Trimming = System.Drawing.StringTrimming.Word;
            this.rotateImageButton.Click += new System.EventHandler(this.rotateImageButton_Click);
            // 
            // autoEnhanceLabel
            // 
            this.autoEnhanceLabel.DatabaseKey = "Edit.Enhancement";
            this.autoEnhanceLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.autoEnhanceLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory2WL;
            this.autoEnhanceLabel.ForeColor = System.Drawing.Color.White;
            this.autoEnhanceLabel.IdentifierForControl = null;
            this.autoEnhanceLabel.Location = new System.Drawing.Point(152, 496);
            this.autoEnhanceLabel.Name = "autoEnhanceLabel";
            this.autoEnhanceLabel.Size = new System.Drawing.Size(136, 40);
            this.autoEnhanceLabel.StaticContentControl = true;
            this.autoEnhanceLabel.TabIndex = 74;
            this.autoEnhanceLabel.Text = "Rotate Red Box";
            this.autoEnhanceLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.autoEnhanceLabel.TextAlignLocked = false;
            this.autoEnhanceLabel.TextColorKey = null;
            this.autoEnhanceLabel.TextDatabaseKey = "Edit.Enhancement";
            this.autoEnhanceLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory2WL;
            this.autoEnhanceLabel.TextMargin = 0;
            this.autoEnhanceLabel.TextOpacity = 255;
            this.autoEnhanceLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.autoEnhanceLabel.TextUseParentText = true;
            this.autoEnhanceLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // autoEnhanceButton
            // 
            this.autoEnhanceButton.DatabaseKey = "Edit.Enhancement";
            this.autoEnhanceButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.autoEnhanceButton.Hilighted = false;
            this.autoEnhanceButton.IdentifierForControl = null;
            this.autoEnhanceButton.Location = new System.Drawing.Point(184, 411);
            this.autoEnhanceButton.Name = "autoEnhanceButton";
            this.autoEnhanceButton.Size = new System.Drawing.Size(79, 79);
            this.autoEnhanceButton.StaticContentControl = true;
            this.autoEnhanceButton.TabIndex = 73;
            this.autoEnhanceButton.Text = null;
            this.autoEnhanceButton.TextAlignLocked = false;
            this.autoEnhanceButton.TextColorKey = null;
            this.autoEnhanceButton.TextDatabaseKey = null;
            this.autoEnhanceButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.autoEnhanceButton.TextMargin = 0;
            this.autoEnhanceButton.TextOpacity = 255;
            this.autoEnhanceButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.autoEnhanceButton.TextUseParentText = false;
            this.autoEnhanceButton.Trimming = System.Drawing.StringTrimming.Word;
            this.autoEnhanceButton.Click += new System.EventHandler(this.autoEnhanceButton_Click);
            // 
            // moreEditsLabel
            // 
            this.moreEditsLabel.DatabaseKey = "FormBatchCustomSelect2.MoreEditsButton";
            this.moreEditsLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.moreEditsLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory2WL;
            this.moreEditsLabel.ForeColor = System.Drawing.Color.White;
            this.moreEditsLabel.IdentifierForControl = null;
            this.moreEditsLabel.Location = new System.Drawing.Point(16, 624);
            this.moreEditsLabel.Name = "moreEditsLabel";
            this.moreEditsLabel.Size = new System.Drawing.Size(136, 40);
            this.moreEditsLabel.StaticContentControl = true;
            this.moreEditsLabel.TabIndex = 76;
            this.moreEditsLabel.Text = "Rotate Red Box";
            this.moreEditsLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.moreEditsLabel.TextAlignLocked = false;
            this.moreEditsLabel.TextColorKey = null;
            this.moreEditsLabel.TextDatabaseKey = "FormBatchCustomSelect2.MoreEditsButton";
            this.moreEditsLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FontCategory2WL;
            this.moreEditsLabel.TextMargin = 0;
            this.moreEditsLabel.TextOpacity = 255;
            this.moreEditsLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moreEditsLabel.TextUseParentText = true;
            this.moreEditsLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // moreEditsButton
            // 
            this.moreEditsButton.DatabaseKey = "TN6ImageCell.EditsNoEnlargements";
            this.moreEditsButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.moreEditsButton.Hilighted = false;
            this.moreEditsButton.IdentifierForControl = null;
            this.moreEditsButton.Location = new System.Drawing.Point(39, 539);
            this.moreEditsButton.Name = "moreEditsButton";
            this.moreEditsButton.Size = new System.Drawing.Size(79, 79);
            this.moreEditsButton.StaticContentControl = true;
            this.moreEditsButton.TabIndex = 75;
            this.moreEditsButton.Text = null;
            this.moreEditsButton.TextAlignLocked = false;
            this.moreEditsButton.TextColorKey = null;
            this.moreEditsButton.TextDatabaseKey = null;
            this.moreEditsButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.BodyBL2;
            this.moreEditsButton.TextMargin = 0;
            this.moreEditsButton.TextOpacity = 255;
            this.moreEditsButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.moreEditsButton.TextUseParentText = false;
            this.moreEditsButton.Trimming = System.Drawing.StringTrimming.Word;
            this.moreEditsButton.Click += new System.EventHandler(this.moreEditsButton_Click);
            // 
            // yellowReflect
            // 
            this.yellowReflect.DatabaseKey = "Common.SmallYellowReflection";
            this.yellowReflect.Location = new System.Drawing.Point(205, 93);
            this.yellowReflect.Name = "yellowReflect";
            this.yellowReflect.Size = new System.Drawing.Size(67, 29);
            this.yellowReflect.TabIndex = 77;
            // 
            // timer1
            // 
            this.timer1.Interval = 5;
            this.timer1.Tick += new System.EventHandler(this.easeIn);
            // 
            // timer2
            // 
            this.timer2.Interval = 5;
            this.timer2.Tick += new System.EventHandler(this.easeOut);
            // 
            // FormBorderCompositionEditPanel
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.ClientSize = new System.Drawing.Size(300, 678);
            this.ControlBox = false;
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.doneButton);
            this.Controls.Add(this.yellowReflect);
            this.Controls.Add(this.moreEditsLabel);
            this.Controls.Add(this.moreEditsButton);
            this.Controls.Add(this.autoEnhanceButton);
            this.Controls.Add(this.rotateImageButton);
            this.Controls.Add(this.zoomOut);
            this.Controls.Add(this.zoomIn);
            this.Controls.Add(this.moveUp);
            this.Controls.Add(this.moveRight);
            this.Controls.Add(this.moveDown);
            this.Controls.Add(this.moveLeft);
            this.Controls.Add(this.autoEnhanceLabel);
            this.Controls.Add(this.rotateImageLabel);
            this.Controls.Add(this.zoomOutLabel);
            this.Controls.Add(this.zoomInLabel);
            this.Controls.Add(this.imageBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(718, 81);
            this.Name = "FormBorderCompositionEditPanel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FormBorderCompositionEditPanel";
            this.TopMost = true;
            this.Activated += new System.EventHandler(this.FormBorderCompositionEditPanel_Activated);
            this.ResumeLayout(false);
        }

        #endregion
        private System.ComponentModel.IContainer components;
				private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel zoomOutLabel;
				private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel zoomInLabel;
				private Velneto.RetailPlatform.Gui.WinForm.ImageButton zoomOut;
				private Velneto.RetailPlatform.Gui.WinForm.ImageButton zoomIn;
				private Velneto.RetailPlatform.Gui.WinForm.ImageButton moveUp;
				private Velneto.RetailPlatform.Gui.WinForm.ImageButton moveRight;
				private Velneto.RetailPlatform.Gui.WinForm.ImageButton moveDown;
				private Velneto.RetailPlatform.Gui.WinForm.ImageButton moveLeft;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton okButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel doneButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel rotateImageLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton rotateImageButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel autoEnhanceLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton autoEnhanceButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel moreEditsLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton moreEditsButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox yellowReflect;
				private System.Windows.Forms.Timer timer1;
				private System.Windows.Forms.Timer timer2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox1;
				}
				}
