namespace Velneto.PM.Views.ImageEdit
{
    partial class FormBorderComposition2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonPagePrevious = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.buttonPageNext = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this._imaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.XofYLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.navigationBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.startOverButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.startOverLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previousButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.previousLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.saveButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.saveLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.collageArea = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.previousProductButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.nextProductButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.yellowReflect = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.blueReflection1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.blueReflection2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.newSourceButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.newSourceLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.previousProductLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.nextProductLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.pleaseWaitLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.editButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.editLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.resolutionWarnIcon = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.smoothScrollBox1 = new Velneto.RetailPlatform.Gui.WinForm.SmoothScrollBox();
            this.SuspendLayout();
            // 
            // buttonPagePrevious
            // 
            this.buttonPagePrevious.DatabaseKey = "";
            this.buttonPagePrevious.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.buttonPagePrevious.Hilighted = false;
            this.buttonPagePrevious.IdentifierForControl = null;
            this.buttonPagePrevious.Location = new System.Drawing.Point(0, 0);
            this.buttonPagePrevious.Name = "buttonPagePrevious";
            this.buttonPagePrevious.Size = new System.Drawing.Size(75, 23);
            this.buttonPagePrevious.StaticContentControl = true;
            this.buttonPagePrevious.TabIndex = 0;
            this.buttonPagePrevious.Text = null;
            this.buttonPagePrevious.TextAlignLocked = false;
            this.buttonPagePrevious.TextColorKey = null;
            this.buttonPagePrevious.TextDatabaseKey = null;
            this.buttonPagePrevious.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.buttonPagePrevious.TextMargin = 0;
            this.buttonPagePrevious.TextOpacity = ((byte)(255));
            this.buttonPagePrevious.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPagePrevious.TextUseParentText = false;
            this.buttonPagePrevious.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // buttonPageNext
            // 
            this.buttonPageNext.DatabaseKey = "";
            this.buttonPageNext.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.buttonPageNext.Hilighted = false;
            this.buttonPageNext.IdentifierForControl = null;
            this.buttonPageNext.Location = new System.Drawing.Point(0, 0);
            this.buttonPageNext.Name = "buttonPageNext";
            this.buttonPageNext.Size = new System.Drawing.Size(75, 23);
            this.buttonPageNext.StaticContentControl = true;
            this.buttonPageNext.TabIndex = 0;
            this.buttonPageNext.Text = null;
            this.buttonPageNext.TextAlignLocked = false;
            this.buttonPageNext.TextColorKey = null;
            this.buttonPageNext.TextDatabaseKey = null;
            this.buttonPageNext.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.buttonPageNext.TextMargin = 0;
            this.buttonPageNext.TextOpacity = ((byte)(255));
            this.buttonPageNext.TextTrimming = System.Drawing.StringTrimming.Word;
            this.buttonPageNext.TextUseParentText = false;
            this.buttonPageNext.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // _imaViewer
            // 
            this._imaViewer.BackColor = System.Drawing.Color.Black;
            this._imaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._imaViewer.ForeColor = System.Drawing.Color.Black;
            this._imaViewer.Location = new System.Drawing.Point(77, 92);
            this._imaViewer.Name = "_imaViewer";
            this._imaViewer.Size = new System.Drawing.Size(635, 451);
            this._imaViewer.TabIndex = 17;
            this._imaViewer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.imaViewer_MouseUp);
            // 
            // XofYLabel
            // 
            this.XofYLabel.DatabaseKey = null;
            this.XofYLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.XofYLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttLabel;
            this.XofYLabel.ForeColor = System.Drawing.Color.White;
            this.XofYLabel.IdentifierForControl = null;
            this.XofYLabel.Location = new System.Drawing.Point(748, 527);
            this.XofYLabel.Name = "XofYLabel";
            this.XofYLabel.Size = new System.Drawing.Size(123, 16);
            this.XofYLabel.StaticContentControl = true;
            this.XofYLabel.TabIndex = 85;
            this.XofYLabel.Text = "Reset";
            this.XofYLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.XofYLabel.TextAlignLocked = false;
            this.XofYLabel.TextColorKey = null;
            this.XofYLabel.TextDatabaseKey = null;
            this.XofYLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttLabel;
            this.XofYLabel.TextMargin = 0;
            this.XofYLabel.TextOpacity = ((byte)(255));
            this.XofYLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.XofYLabel.TextUseParentText = true;
            this.XofYLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // navigationBackground
            // 
            this.navigationBackground.DatabaseKey = "FormBorderComposition.EditNavigationExtra";
            this.navigationBackground.Location = new System.Drawing.Point(887, 79);
            this.navigationBackground.Name = "navigationBackground";
            this.navigationBackground.Size = new System.Drawing.Size(137, 682);
            this.navigationBackground.TabIndex = 61;
            // 
            // startOverButton
            // 
            this.startOverButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acButtonPress;
            this.startOverButton.DatabaseKey = "Navigate.StartOver";
            this.startOverButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.startOverButton.Hilighted = false;
            this.startOverButton.IdentifierForControl = null;
            this.startOverButton.Location = new System.Drawing.Point(919, 372);
            this.startOverButton.Name = "startOverButton";
            this.startOverButton.Size = new System.Drawing.Size(77, 77);
            this.startOverButton.StaticContentControl = true;
            this.startOverButton.TabIndex = 51;
            this.startOverButton.Text = null;
            this.startOverButton.TextAlignLocked = false;
            this.startOverButton.TextColorKey = null;
            this.startOverButton.TextDatabaseKey = null;
            this.startOverButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.startOverButton.TextMargin = 0;
            this.startOverButton.TextOpacity = ((byte)(255));
            this.startOverButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverButton.TextUseParentText = false;
            this.startOverButton.Trimming = System.Drawing.StringTrimming.Word;
            this.startOverButton.Click += new System.EventHandler(this.startOverButton_Click);
            // 
            // startOverLabel
            // 
            this.startOverLabel.DatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.startOverLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttLabel;
            this.startOverLabel.ForeColor = System.Drawing.Color.White;
            this.startOverLabel.IdentifierForControl = null;
            this.startOverLabel.Location = new System.Drawing.Point(900, 453);
            this.startOverLabel.Name = "startOverLabel";
            this.startOverLabel.Size = new System.Drawing.Size(116, 45);
            this.startOverLabel.StaticContentControl = true;
            this.startOverLabel.TabIndex = 52;
            this.startOverLabel.Text = "Reset";
            this.startOverLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.startOverLabel.TextAlignLocked = false;
            this.startOverLabel.TextColorKey = null;
            this.startOverLabel.TextDatabaseKey = "ICE_BTN_STARTOVER";
            this.startOverLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttLabel;
            this.startOverLabel.TextMargin = 0;
            this.startOverLabel.TextOpacity = ((byte)(255));
            this.startOverLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.startOverLabel.TextUseParentText = true;
            this.startOverLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousButton
            // 
            this.previousButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acButtonPress;
            this.previousButton.DatabaseKey = "Navigate.Previous";
            this.previousButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.previousButton.Hilighted = false;
            this.previousButton.IdentifierForControl = null;
            this.previousButton.Location = new System.Drawing.Point(919, 237);
            this.previousButton.Name = "previousButton";
            this.previousButton.Size = new System.Drawing.Size(77, 77);
            this.previousButton.StaticContentControl = true;
            this.previousButton.TabIndex = 49;
            this.previousButton.Text = null;
            this.previousButton.TextAlignLocked = false;
            this.previousButton.TextColorKey = null;
            this.previousButton.TextDatabaseKey = null;
            this.previousButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.previousButton.TextMargin = 0;
            this.previousButton.TextOpacity = ((byte)(255));
            this.previousButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousButton.TextUseParentText = false;
            this.previousButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousButton.Click += new System.EventHandler(this.previousButton_Click);
            // 
            // previousLabel
            // 
            this.previousLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.previousLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttLabel;
            this.previousLabel.ForeColor = System.Drawing.Color.White;
            this.previousLabel.IdentifierForControl = null;
            this.previousLabel.Location = new System.Drawing.Point(900, 318);
            this.previousLabel.Name = "previousLabel";
            this.previousLabel.Size = new System.Drawing.Size(116, 45);
            this.previousLabel.StaticContentControl = true;
            this.previousLabel.TabIndex = 50;
            this.previousLabel.Text = "Reset";
            this.previousLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.previousLabel.TextAlignLocked = false;
            this.previousLabel.TextColorKey = null;
            this.previousLabel.TextDatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttLabel;
            this.previousLabel.TextMargin = 0;
            this.previousLabel.TextOpacity = ((byte)(255));
            this.previousLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousLabel.TextUseParentText = true;
            this.previousLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // saveButton
            // 
            this.saveButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acButtonPress;
            this.saveButton.DatabaseKey = "Navigate.Action.Done";
            this.saveButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.saveButton.Hilighted = false;
            this.saveButton.IdentifierForControl = null;
            this.saveButton.Location = new System.Drawing.Point(905, 83);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(104, 104);
            this.saveButton.StaticContentControl = true;
            this.saveButton.TabIndex = 46;
            this.saveButton.Text = null;
            this.saveButton.TextAlignLocked = false;
            this.saveButton.TextColorKey = null;
            this.saveButton.TextDatabaseKey = null;
            this.saveButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.saveButton.TextMargin = 0;
            this.saveButton.TextOpacity = ((byte)(255));
            this.saveButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveButton.TextUseParentText = false;
            this.saveButton.Trimming = System.Drawing.StringTrimming.Word;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // saveLabel
            // 
            this.saveLabel.DatabaseKey = "Common.Done";
            this.saveLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.saveLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttUpCase;
            this.saveLabel.ForeColor = System.Drawing.Color.White;
            this.saveLabel.IdentifierForControl = null;
            this.saveLabel.Location = new System.Drawing.Point(900, 190);
            this.saveLabel.Name = "saveLabel";
            this.saveLabel.Size = new System.Drawing.Size(116, 45);
            this.saveLabel.StaticContentControl = true;
            this.saveLabel.TabIndex = 47;
            this.saveLabel.Text = "Save";
            this.saveLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.saveLabel.TextAlignLocked = false;
            this.saveLabel.TextColorKey = null;
            this.saveLabel.TextDatabaseKey = "Common.Done";
            this.saveLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttUpCase;
            this.saveLabel.TextMargin = 0;
            this.saveLabel.TextOpacity = ((byte)(255));
            this.saveLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.saveLabel.TextUseParentText = true;
            this.saveLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // collageArea
            // 
            this.collageArea.DatabaseKey = "FormBorderComposition.LandscapeCollageArea";
            this.collageArea.Location = new System.Drawing.Point(0, 79);
            this.collageArea.Name = "collageArea";
            this.collageArea.Size = new System.Drawing.Size(889, 480);
            this.collageArea.TabIndex = 62;
            // 
            // previousProductButton
            // 
            this.previousProductButton.DatabaseKey = "Common.ScrollNoBarArrowPrev";
            this.previousProductButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.previousProductButton.Hilighted = false;
            this.previousProductButton.IdentifierForControl = null;
            this.previousProductButton.Location = new System.Drawing.Point(22, 282);
            this.previousProductButton.Name = "previousProductButton";
            this.previousProductButton.Size = new System.Drawing.Size(53, 76);
            this.previousProductButton.StaticContentControl = true;
            this.previousProductButton.TabIndex = 63;
            this.previousProductButton.Text = null;
            this.previousProductButton.TextAlignLocked = false;
            this.previousProductButton.TextColorKey = null;
            this.previousProductButton.TextDatabaseKey = null;
            this.previousProductButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.previousProductButton.TextMargin = 0;
            this.previousProductButton.TextOpacity = ((byte)(255));
            this.previousProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.TextUseParentText = false;
            this.previousProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.previousProductButton.Click += new System.EventHandler(this.previousProductButton_Click);
            // 
            // nextProductButton
            // 
            this.nextProductButton.DatabaseKey = "Common.ScrollNoBarArrowNext";
            this.nextProductButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.nextProductButton.Hilighted = false;
            this.nextProductButton.IdentifierForControl = null;
            this.nextProductButton.Location = new System.Drawing.Point(822, 282);
            this.nextProductButton.Name = "nextProductButton";
            this.nextProductButton.Size = new System.Drawing.Size(53, 76);
            this.nextProductButton.StaticContentControl = true;
            this.nextProductButton.TabIndex = 64;
            this.nextProductButton.Text = null;
            this.nextProductButton.TextAlignLocked = false;
            this.nextProductButton.TextColorKey = null;
            this.nextProductButton.TextDatabaseKey = null;
            this.nextProductButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.nextProductButton.TextMargin = 0;
            this.nextProductButton.TextOpacity = ((byte)(255));
            this.nextProductButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.TextUseParentText = false;
            this.nextProductButton.Trimming = System.Drawing.StringTrimming.Word;
            this.nextProductButton.Click += new System.EventHandler(this.nextProductButton_Click);
            // 
            // yellowReflect
            // 
            this.yellowReflect.DatabaseKey = "Common.LargeYellowReflection";
            this.yellowReflect.Location = new System.Drawing.Point(910, 182);
            this.yellowReflect.Name = "yellowReflect";
            this.yellowReflect.Size = new System.Drawing.Size(94, 29);
            this.yellowReflect.TabIndex = 78;
            // 
            // blueReflection1
            // 
            this.blueReflection1.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection1.Location = new System.Drawing.Point(924, 307);
            this.blueReflection1.Name = "blueReflection1";
            this.blueReflection1.Size = new System.Drawing.Size(67, 29);
            this.blueReflection1.TabIndex = 79;
            // 
            // blueReflection2
            // 
            this.blueReflection2.DatabaseKey = "Common.SmallBlueReflection";
            this.blueReflection2.Location = new System.Drawing.Point(924, 442);
            this.blueReflection2.Name = "blueReflection2";
            this.blueReflection2.Size = new System.Drawing.Size(67, 29);
            this.blueReflection2.TabIndex = 80;
            // 
            // newSourceButton
            // 
            this.newSourceButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acButtonPress;
            this.newSourceButton.DatabaseKey = "Common.ChangeDevice";
            this.newSourceButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.newSourceButton.Hilighted = false;
            this.newSourceButton.IdentifierForControl = null;
            this.newSourceButton.Location = new System.Drawing.Point(918, 632);
            this.newSourceButton.Name = "newSourceButton";
            this.newSourceButton.Size = new System.Drawing.Size(79, 79);
            this.newSourceButton.StaticContentControl = true;
            this.newSourceButton.TabIndex = 81;
            this.newSourceButton.Text = null;
            this.newSourceButton.TextAlignLocked = false;
            this.newSourceButton.TextColorKey = null;
            this.newSourceButton.TextDatabaseKey = null;
            this.newSourceButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.newSourceButton.TextMargin = 0;
            this.newSourceButton.TextOpacity = ((byte)(255));
            this.newSourceButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.newSourceButton.TextUseParentText = false;
            this.newSourceButton.Trimming = System.Drawing.StringTrimming.Word;
            this.newSourceButton.Click += new System.EventHandler(this.newSourceButton_Click);
            // 
            // newSourceLabel
            // 
            this.newSourceLabel.DatabaseKey = "FormBorderComposition.ChangeInput";
            this.newSourceLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.newSourceLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttLabel;
            this.newSourceLabel.ForeColor = System.Drawing.Color.White;
            this.newSourceLabel.IdentifierForControl = null;
            this.newSourceLabel.Location = new System.Drawing.Point(900, 712);
            this.newSourceLabel.Name = "newSourceLabel";
            this.newSourceLabel.Size = new System.Drawing.Size(116, 32);
            this.newSourceLabel.StaticContentControl = true;
            this.newSourceLabel.TabIndex = 82;
            this.newSourceLabel.Text = "Reset";
            this.newSourceLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.newSourceLabel.TextAlignLocked = false;
            this.newSourceLabel.TextColorKey = null;
            this.newSourceLabel.TextDatabaseKey = "FormBorderComposition.ChangeInput";
            this.newSourceLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttLabel;
            this.newSourceLabel.TextMargin = 0;
            this.newSourceLabel.TextOpacity = ((byte)(255));
            this.newSourceLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.newSourceLabel.TextUseParentText = true;
            this.newSourceLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // previousProductLabel
            // 
            this.previousProductLabel.DatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousProductLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.previousProductLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttLabel;
            this.previousProductLabel.ForeColor = System.Drawing.Color.White;
            this.previousProductLabel.IdentifierForControl = null;
            this.previousProductLabel.Location = new System.Drawing.Point(18, 359);
            this.previousProductLabel.Name = "previousProductLabel";
            this.previousProductLabel.Size = new System.Drawing.Size(57, 54);
            this.previousProductLabel.StaticContentControl = true;
            this.previousProductLabel.TabIndex = 83;
            this.previousProductLabel.Text = "Reset";
            this.previousProductLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.previousProductLabel.TextAlignLocked = false;
            this.previousProductLabel.TextColorKey = null;
            this.previousProductLabel.TextDatabaseKey = "ICE_BTN_PREVIOUS";
            this.previousProductLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttLabel;
            this.previousProductLabel.TextMargin = 0;
            this.previousProductLabel.TextOpacity = ((byte)(255));
            this.previousProductLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.previousProductLabel.TextUseParentText = true;
            this.previousProductLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // nextProductLabel
            // 
            this.nextProductLabel.DatabaseKey = "ICE_BTN_NEXT";
            this.nextProductLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.nextProductLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttLabel;
            this.nextProductLabel.ForeColor = System.Drawing.Color.White;
            this.nextProductLabel.IdentifierForControl = null;
            this.nextProductLabel.Location = new System.Drawing.Point(818, 359);
            this.nextProductLabel.Name = "nextProductLabel";
            this.nextProductLabel.Size = new System.Drawing.Size(57, 54);
            this.nextProductLabel.StaticContentControl = true;
            this.nextProductLabel.TabIndex = 84;
            this.nextProductLabel.Text = "Reset";
            this.nextProductLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.nextProductLabel.TextAlignLocked = false;
            this.nextProductLabel.TextColorKey = null;
            this.nextProductLabel.TextDatabaseKey = "ICE_BTN_NEXT";
            this.nextProductLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttLabel;
            this.nextProductLabel.TextMargin = 0;
            this.nextProductLabel.TextOpacity = ((byte)(255));
            this.nextProductLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.nextProductLabel.TextUseParentText = true;
            this.nextProductLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // pleaseWaitLbl
            // 
            this.pleaseWaitLbl.DatabaseKey = "Dialog.PleaseWait";
            this.pleaseWaitLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.pleaseWaitLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttGreeting;
            this.pleaseWaitLbl.ForeColor = System.Drawing.Color.White;
            this.pleaseWaitLbl.IdentifierForControl = null;
            this.pleaseWaitLbl.Location = new System.Drawing.Point(77, 92);
            this.pleaseWaitLbl.Name = "pleaseWaitLbl";
            this.pleaseWaitLbl.Size = new System.Drawing.Size(739, 451);
            this.pleaseWaitLbl.StaticContentControl = true;
            this.pleaseWaitLbl.TabIndex = 86;
            this.pleaseWaitLbl.Text = "transparentLabel1";
            this.pleaseWaitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pleaseWaitLbl.TextAlignLocked = false;
            this.pleaseWaitLbl.TextColorKey = "ImageCell1.PleaseWait";
            this.pleaseWaitLbl.TextDatabaseKey = "Dialog.PleaseWait";
            this.pleaseWaitLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttGreeting;
            this.pleaseWaitLbl.TextMargin = 0;
            this.pleaseWaitLbl.TextOpacity = ((byte)(255));
            this.pleaseWaitLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pleaseWaitLbl.TextUseParentText = true;
            this.pleaseWaitLbl.Trimming = System.Drawing.StringTrimming.Word;
            this.pleaseWaitLbl.Visible = false;
            // 
            // editButton
            // 
            this.editButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.acButtonPress;
            this.editButton.DatabaseKey = "TN6ImageCell.EditsEnlargements";
            this.editButton.Enabled = false;
            this.editButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.editButton.Hilighted = false;
            this.editButton.IdentifierForControl = null;
            this.editButton.Location = new System.Drawing.Point(918, 516);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(79, 79);
            this.editButton.StaticContentControl = true;
            this.editButton.TabIndex = 87;
            this.editButton.Text = null;
            this.editButton.TextAlignLocked = false;
            this.editButton.TextColorKey = null;
            this.editButton.TextDatabaseKey = null;
            this.editButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttButton;
            this.editButton.TextMargin = 0;
            this.editButton.TextOpacity = ((byte)(255));
            this.editButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editButton.TextUseParentText = false;
            this.editButton.Trimming = System.Drawing.StringTrimming.Word;
            this.editButton.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // editLabel
            // 
            this.editLabel.DatabaseKey = "FormBorderComposition.edit";
            this.editLabel.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
            this.editLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ttLabel;
            this.editLabel.ForeColor = System.Drawing.Color.White;
            this.editLabel.IdentifierForControl = null;
            this.editLabel.Location = new System.Drawing.Point(900, 596);
            this.editLabel.Name = "editLabel";
            this.editLabel.Size = new System.Drawing.Size(116, 32);
            this.editLabel.StaticContentControl = true;
            this.editLabel.TabIndex = 88;
            this.editLabel.Text = "Reset";
            this.editLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.editLabel.TextAlignLocked = false;
            this.editLabel.TextColorKey = null;
            this.editLabel.TextDatabaseKey = "FormBorderComposition.edit";
            this.editLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ttLabel;
            this.editLabel.TextMargin = 0;
            this.editLabel.TextOpacity = ((byte)(255));
            this.editLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editLabel.TextUseParentText = true;
            this.editLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // resolutionWarnIcon
            // 
            this.resolutionWarnIcon.DatabaseKey = "TN6ImageCell.WarningGlyph";
            this.resolutionWarnIcon.Location = new System.Drawing.Point(839, 104);
            this.resolutionWarnIcon.Name = "resolutionWarnIcon";
            this.resolutionWarnIcon.Size = new System.Drawing.Size(22, 21);
            this.resolutionWarnIcon.TabIndex = 97;
            // 
            // smoothScrollBox1
            // 
            this.smoothScrollBox1.AllowDeselection = true;
            this.smoothScrollBox1.AllowScrollWrap = false;
            this.smoothScrollBox1.AllowSlideScrolling = false;
            this.smoothScrollBox1.BackgroundImageKey = "Photobook.PageScrollerBackground";
            this.smoothScrollBox1.BorderAroundScrollList = 1;
            this.smoothScrollBox1.BorderBetweenControls = 10;
            this.smoothScrollBox1.BorderBetweenRows = 10;
            this.smoothScrollBox1.BorderSize = 1;
            this.smoothScrollBox1.DownButtonImageKey = "Common.ScrollNoBarArrowNext";
            this.smoothScrollBox1.EnhanceSlideScrollingControl = 0;
            this.smoothScrollBox1.HideScrollBar = false;
            this.smoothScrollBox1.HorizontalBuffer = 10;
            this.smoothScrollBox1.ImageKeyBackground = "Photobook.PageScrollerBackground";
            this.smoothScrollBox1.ImageKeyDivider = "";
            this.smoothScrollBox1.ImageKeyDownButton = "Common.ScrollNoBarArrowNext";
            this.smoothScrollBox1.ImageKeyScrollBar = "EditPanel.ScrollerBackground";
            this.smoothScrollBox1.ImageKeyScrollKnob = "Common.SmoothScrollVerticalKnob";
            this.smoothScrollBox1.ImageKeySelectionBox = "FormManageFilmProcessorLog.DisplayFieldCyan";
            this.smoothScrollBox1.ImageKeyUpButton = "Common.ScrollNoBarArrowPrev";
            this.smoothScrollBox1.LeftMargin = 0;
            this.smoothScrollBox1.Location = new System.Drawing.Point(54, 549);
            this.smoothScrollBox1.Name = "smoothScrollBox1";
            this.smoothScrollBox1.NumberOfSelectedRow = -1;
            this.smoothScrollBox1.PauseLayoutRedrawing = false;
            this.smoothScrollBox1.PauseUpdating = false;
            this.smoothScrollBox1.ScrollBarAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.IfNeeded;
            this.smoothScrollBox1.ScrollBarImageKey = "EditPanel.ScrollerBackground";
            this.smoothScrollBox1.ScrollingAmount = 4;
            this.smoothScrollBox1.ScrollingAppearance = Velneto.RetailPlatform.Gui.WinForm.ScrollBarType.IfNeeded;
            this.smoothScrollBox1.ScrollingDirection = Velneto.RetailPlatform.Gui.WinForm.ScrollDirection.Horizontal;
            this.smoothScrollBox1.ScrollingSpeed = 10;
            this.smoothScrollBox1.ScrollingSteps = 15;
            this.smoothScrollBox1.ScrollKnobImageKey = "Common.SmoothScrollVerticalKnob";
            this.smoothScrollBox1.SelectedRow = -1;
            this.smoothScrollBox1.SelectionAlwaysVisible = false;
            this.smoothScrollBox1.ShowSelectedRow = false;
            this.smoothScrollBox1.Size = new System.Drawing.Size(677, 195);
            this.smoothScrollBox1.TabIndex = 11;
            this.smoothScrollBox1.TopMargin = 0;
            this.smoothScrollBox1.TopRowAlwaysSelected = false;
            this.smoothScrollBox1.UpButtonImageKey = "Common.ScrollNoBarArrowPrev";
            this.smoothScrollBox1.UseDeselection = true;
            this.smoothScrollBox1.UseDividers = false;
            this.smoothScrollBox1.UseScrollWrap = false;
            this.smoothScrollBox1.UseSelectedRow = false;
            this.smoothScrollBox1.UseSelectionAlwaysVisible = false;
            this.smoothScrollBox1.UseSlideScrolling = false;
            this.smoothScrollBox1.UseSnapToGrid = true;
            this.smoothScrollBox1.UseTopRowAlwaysSelected = false;
            this.smoothScrollBox1.UseVerticalDivider = false;
            this.smoothScrollBox1.VerticalBuffer = 10;
            this.smoothScrollBox1.VerticalDividerImageKey = "";
            // 
            // FormBorderComposition2
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.smoothScrollBox1);
            this.Controls.Add(this.resolutionWarnIcon);
            this.Controls.Add(this.editLabel);
            this.Controls.Add(this.editButton);
            this.Controls.Add(this.startOverButton);
            this.Controls.Add(this.previousButton);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.pleaseWaitLbl);
            this.Controls.Add(this.XofYLabel);
            this.Controls.Add(this.nextProductLabel);
            this.Controls.Add(this.previousProductLabel);
            this.Controls.Add(this.newSourceLabel);
            this.Controls.Add(this.newSourceButton);
            this.Controls.Add(this.startOverLabel);
            this.Controls.Add(this.previousLabel);
            this.Controls.Add(this.blueReflection2);
            this.Controls.Add(this.blueReflection1);
            this.Controls.Add(this.saveLabel);
            this.Controls.Add(this.yellowReflect);
            this.Controls.Add(this.nextProductButton);
            this.Controls.Add(this.previousProductButton);
            this.Controls.Add(this.navigationBackground);
            this.Controls.Add(this._imaViewer);
            this.Controls.Add(this.collageArea);
            this.MessageTextKey = "FormBorderComposition.Message";
            this.Name = "FormBorderComposition2";
            this.ShowInTaskbar = false;
            this.Text = "FormBorderComposition2";
            this.Controls.SetChildIndex(this.collageArea, 0);
            this.Controls.SetChildIndex(this._imaViewer, 0);
            this.Controls.SetChildIndex(this.navigationBackground, 0);
            this.Controls.SetChildIndex(this.previousProductButton, 0);
            this.Controls.SetChildIndex(this.nextProductButton, 0);
            this.Controls.SetChildIndex(this.yellowReflect, 0);
            this.Controls.SetChildIndex(this.saveLabel, 0);
            this.Controls.SetChildIndex(this.blueReflection1, 0);
            this.Controls.SetChildIndex(this.blueReflection2, 0);
            this.Controls.SetChildIndex(this.previousLabel, 0);
            this.Controls.SetChildIndex(this.startOverLabel, 0);
            this.Controls.SetChildIndex(this.newSourceButton, 0);
            this.Controls.SetChildIndex(this.newSourceLabel, 0);
            this.Controls.SetChildIndex(this.previousProductLabel, 0);
            this.Controls.SetChildIndex(this.nextProductLabel, 0);
            this.Controls.SetChildIndex(this.XofYLabel, 0);
            this.Controls.SetChildIndex(this.pleaseWaitLbl, 0);
            this.Controls.SetChildIndex(this.saveButton, 0);
            this.Controls.SetChildIndex(this.previousButton, 0);
            this.Controls.SetChildIndex(this.startOverButton, 0);
            this.Controls.SetChildIndex(this.editButton, 0);
            this.Controls.SetChildIndex(this.editLabel, 0);
            this.Controls.SetChildIndex(this.resolutionWarnIcon, 0);
            this.Controls.SetChildIndex(this.smoothScrollBox1, 0);
            this.ResumeLayout(false);
        }

        #endregion

        private Velneto.RetailPlatform.Gui.WinForm.ImageButton startOverButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel startOverLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton previousButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel previousLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton saveButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel saveLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox navigationBackground;

        private Velneto.RetailPlatform.Gui.WinForm.ImageBox collageArea;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox yellowReflect;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox blueReflection1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox blueReflection2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton newSourceButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel newSourceLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton previousProductButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton nextProductButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel previousProductLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel nextProductLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel XofYLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer _imaViewer;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonPagePrevious;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel pleaseWaitLbl;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton editButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel editLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox resolutionWarnIcon;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton buttonPageNext;
    }
}
