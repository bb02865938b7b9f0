using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.DPS.Admin.PrintProductsSetup
{
    partial class FormSetupPosterOptions
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            transparentLabel2 = new TransparentLabel();
            lblMediaLuster = new TransparentLabel();
            btnMediaLuster = new ImageToggleButton();
            lblMediaCanvas = new TransparentLabel();
            btnMediaCanvas = new ImageToggleButton();
            btnCanvasOperation = new ImageToggleButton();
            lblEnableCanvas = new TransparentLabel();
            lblPaperCutTitle = new TransparentLabel();
            lblSingleCut = new TransparentLabel();
            btnSingleCut = new ImageToggleButton();
            lblDoubleCut = new TransparentLabel();
            btnDoubleCut = new ImageToggleButton();
            imgSingleCut = new ImageBox();
            imgDoubleCut = new ImageBox();
            lblSize42Paper = new TransparentLabel();
            btnSize42Paper = new ImageToggleButton();
            lblSelectPaperSize = new TransparentLabel();
            lblSize24Paper = new TransparentLabel();
            btnSize24Paper = new ImageToggleButton();
            lblSize24And42Paper = new TransparentLabel();
            btnSize24And42Paper = new ImageToggleButton();
            lblPaper = new TransparentLabel();
            lblCanvas = new TransparentLabel();
            lblSize24And42Canvas = new TransparentLabel();
            btnSize24And42Canvas = new ImageToggleButton();
            lblSize42Canvas = new TransparentLabel();
            btnSize42Canvas = new ImageToggleButton();
            lblSize24Canvas = new TransparentLabel();
            btnSize24Canvas = new ImageToggleButton();
            lblEnableFauxCanvas = new TransparentLabel();
            btnFauxCanvasOperation = new ImageToggleButton();
            SuspendLayout();
            // 
            // lblTitle
            // 
            lblTitle.DatabaseKey = "FormSetupPosterOptions.ScreenTitle";
            lblTitle.FontCategory = TextCategory.ScreenTitle;
            lblTitle.TextDatabaseKey = "FormSetupPosterOptions.ScreenTitle";
            lblTitle.TextFontCategory = TextCategory.ScreenTitle;
            // 
            // transparentLabel2
            // 
            transparentLabel2.DatabaseKey = "FormSetupPosterOptions.MediaTitle";
            transparentLabel2.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            transparentLabel2.FontCategory = TextCategory.SectionTitle;
            transparentLabel2.ForeColor = Color.FromArgb(72, 72, 72);
            transparentLabel2.IdentifierForControl = null;
            transparentLabel2.Location = new Point(20, 214);
            transparentLabel2.Name = "transparentLabel2";
            transparentLabel2.Size = new Size(403, 48);
            transparentLabel2.StaticContentControl = true;
            transparentLabel2.TabIndex = 227;
            transparentLabel2.Text = "HDDStorageEnableLbl";
            transparentLabel2.TextAlignLocked = false;
            transparentLabel2.TextColorKey = null;
            transparentLabel2.TextDatabaseKey = "FormSetupPosterOptions.MediaTitle";
            transparentLabel2.TextFontCategory = TextCategory.SectionTitle;
            transparentLabel2.TextMargin = 0;
            transparentLabel2.TextOpacity = 255;
            transparentLabel2.TextTrimming = StringTrimming.Word;
            transparentLabel2.TextUseParentText = true;
            transparentLabel2.Trimming = StringTrimming.Word;
            // 
            // lblMediaLuster
            // 
            lblMediaLuster.DatabaseKey = "FormSetupPosterOptions.MediaLuster";
            lblMediaLuster.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblMediaLuster.FontCategory = TextCategory.Body;
            lblMediaLuster.ForeColor = Color.FromArgb(72, 72, 72);
            lblMediaLuster.IdentifierForControl = null;
            lblMediaLuster.Location = new Point(71, 231);
            lblMediaLuster.Name = "lblMediaLuster";
            lblMediaLuster.Size = new Size(375, 48);
            lblMediaLuster.StaticContentControl = true;
            lblMediaLuster.TabIndex = 226;
            lblMediaLuster.Text = "HDDStorageEnableLbl";
            lblMediaLuster.TextAlign = ContentAlignment.MiddleLeft;
            lblMediaLuster.TextAlignLocked = true;
            lblMediaLuster.TextColorKey = null;
            lblMediaLuster.TextDatabaseKey = "FormSetupPosterOptions.MediaLuster";
            lblMediaLuster.TextFontCategory = TextCategory.Body;
            lblMediaLuster.TextMargin = 0;
            lblMediaLuster.TextOpacity = 255;
            lblMediaLuster.TextTrimming = StringTrimming.Word;
            lblMediaLuster.TextUseParentText = true;
            lblMediaLuster.Trimming = StringTrimming.Word;
            lblMediaLuster.Visible = false;
            // 
            // btnMediaLuster
            // 
            btnMediaLuster.Checked = false;
            btnMediaLuster.DatabaseKey = "CommonAdminForm.RadioButton";
            btnMediaLuster.FontCategory = TextCategory.ButtonText;
            btnMediaLuster.Hilighted = false;
            btnMediaLuster.IdentifierForControl = "lusterRadio";
            btnMediaLuster.Location = new Point(20, 231);
            btnMediaLuster.Name = "btnMediaLuster";
            btnMediaLuster.SecureLogging = false;
            btnMediaLuster.Size = new Size(40, 40);
            btnMediaLuster.StaticContentControl = true;
            btnMediaLuster.TabIndex = 225;
            btnMediaLuster.Tag = "luster";
            btnMediaLuster.Text = null;
            btnMediaLuster.TextAlignLocked = false;
            btnMediaLuster.TextColorKey = null;
            btnMediaLuster.TextDatabaseKey = null;
            btnMediaLuster.TextFontCategory = TextCategory.ButtonText;
            btnMediaLuster.TextMargin = 0;
            btnMediaLuster.TextOpacity = 255;
            btnMediaLuster.TextTrimming = StringTrimming.Word;
            btnMediaLuster.TextUseParentText = false;
            btnMediaLuster.Trimming = StringTrimming.Word;
            btnMediaLuster.Visible = false;
            // 
            // lblMediaCanvas
            // 
            lblMediaCanvas.DatabaseKey = "FormSetupPosterOptions.MediaCanvas";
            lblMediaCanvas.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblMediaCanvas.FontCategory = TextCategory.Body;
            lblMediaCanvas.ForeColor = Color.FromArgb(72, 72, 72);
            lblMediaCanvas.IdentifierForControl = null;
            lblMediaCanvas.Location = new Point(71, 298);
            lblMediaCanvas.Name = "lblMediaCanvas";
            lblMediaCanvas.Size = new Size(375, 48);
            lblMediaCanvas.StaticContentControl = true;
            lblMediaCanvas.TabIndex = 229;
            lblMediaCanvas.Text = "HDDStorageEnableLbl";
            lblMediaCanvas.TextAlign = ContentAlignment.MiddleLeft;
            lblMediaCanvas.TextAlignLocked = true;
            lblMediaCanvas.TextColorKey = null;
            lblMediaCanvas.TextDatabaseKey = "FormSetupPosterOptions.MediaCanvas";
            lblMediaCanvas.TextFontCategory = TextCategory.Body;
            lblMediaCanvas.TextMargin = 0;
            lblMediaCanvas.TextOpacity = 255;
            lblMediaCanvas.TextTrimming = StringTrimming.Word;
            lblMediaCanvas.TextUseParentText = true;
            lblMediaCanvas.Trimming = StringTrimming.Word;
            lblMediaCanvas.Visible = false;
            // 
            // btnMediaCanvas
            // 
            btnMediaCanvas.Checked = false;
            btnMediaCanvas.DatabaseKey = "CommonAdminForm.RadioButton";
            btnMediaCanvas.FontCategory = TextCategory.ButtonText;
            btnMediaCanvas.Hilighted = false;
            btnMediaCanvas.IdentifierForControl = "canvasRadio";
            btnMediaCanvas.Location = new Point(20, 298);
            btnMediaCanvas.Name = "btnMediaCanvas";
            btnMediaCanvas.SecureLogging = false;
            btnMediaCanvas.Size = new Size(40, 40);
            btnMediaCanvas.StaticContentControl = true;
            btnMediaCanvas.TabIndex = 228;
            btnMediaCanvas.Tag = "canvas";
            btnMediaCanvas.Text = null;
            btnMediaCanvas.TextAlignLocked = false;
            btnMediaCanvas.TextColorKey = null;
            btnMediaCanvas.TextDatabaseKey = null;
            btnMediaCanvas.TextFontCategory = TextCategory.ButtonText;
            btnMediaCanvas.TextMargin = 0;
            btnMediaCanvas.TextOpacity = 255;
            btnMediaCanvas.TextTrimming = StringTrimming.Word;
            btnMediaCanvas.TextUseParentText = false;
            btnMediaCanvas.Trimming = StringTrimming.Word;
            btnMediaCanvas.Visible = false;
            // 
            // btnCanvasOperation
            // 
            btnCanvasOperation.Checked = false;
            btnCanvasOperation.DatabaseKey = "CommonForm.checkbox";
            btnCanvasOperation.FontCategory = TextCategory.ButtonText;
            btnCanvasOperation.Hilighted = false;
            btnCanvasOperation.IdentifierForControl = null;
            btnCanvasOperation.Location = new Point(20, 86);
            btnCanvasOperation.Name = "btnCanvasOperation";
            btnCanvasOperation.SecureLogging = false;
            btnCanvasOperation.Size = new Size(50, 50);
            btnCanvasOperation.StaticContentControl = true;
            btnCanvasOperation.TabIndex = 316;
            btnCanvasOperation.Text = null;
            btnCanvasOperation.TextAlignLocked = false;
            btnCanvasOperation.TextColorKey = null;
            btnCanvasOperation.TextDatabaseKey = null;
            btnCanvasOperation.TextFontCategory = TextCategory.ButtonText;
            btnCanvasOperation.TextMargin = 0;
            btnCanvasOperation.TextOpacity = 255;
            btnCanvasOperation.TextTrimming = StringTrimming.Word;
            btnCanvasOperation.TextUseParentText = false;
            btnCanvasOperation.Trimming = StringTrimming.Word;
            btnCanvasOperation.UseVisualStyleBackColor = true;
            btnCanvasOperation.Click += new System.EventHandler(btnCanvasOperation_Click);
            // 
            // lblEnableCanvas
            // 
            lblEnableCanvas.DatabaseKey = "FormSetupPosterOptions.lblCanvasProducts";
            lblEnableCanvas.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblEnableCanvas.FontCategory = TextCategory.Body;
            lblEnableCanvas.ForeColor = Color.FromArgb(72, 72, 72);
            lblEnableCanvas.IdentifierForControl = null;
            lblEnableCanvas.Location = new Point(73, 86);
            lblEnableCanvas.Name = "lblEnableCanvas";
            lblEnableCanvas.Size = new Size(375, 48);
            lblEnableCanvas.StaticContentControl = true;
            lblEnableCanvas.TabIndex = 317;
            lblEnableCanvas.Text = "FormSetupPosterOptions.MediaLuster";
            lblEnableCanvas.TextAlign = ContentAlignment.MiddleLeft;
            lblEnableCanvas.TextAlignLocked = true;
            lblEnableCanvas.TextColorKey = null;
            lblEnableCanvas.TextDatabaseKey = "FormSetupPosterOptions.lblCanvasProducts";
            lblEnableCanvas.TextFontCategory = TextCategory.Body;
            lblEnableCanvas.TextMargin = 0;
            lblEnableCanvas.TextOpacity = 255;
            lblEnableCanvas.TextTrimming = StringTrimming.Word;
            lblEnableCanvas.TextUseParentText = true;
            lblEnableCanvas.Trimming = StringTrimming.Word;
            // 
            // lblPaperCutTitle
            // 
            lblPaperCutTitle.DatabaseKey = "FormSetupPosterOptions.PaperCutMode";
            lblPaperCutTitle.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblPaperCutTitle.FontCategory = TextCategory.SectionTitle;
            lblPaperCutTitle.ForeColor = Color.FromArgb(72, 72, 72);
            lblPaperCutTitle.IdentifierForControl = null;
            lblPaperCutTitle.Location = new Point(450, 97);
            lblPaperCutTitle.Name = "lblPaperCutTitle";
            lblPaperCutTitle.Size = new Size(538, 24);
            lblPaperCutTitle.StaticContentControl = true;
            lblPaperCutTitle.TabIndex = 320;
            lblPaperCutTitle.Text = "HDDStorageEnableLbl";
            lblPaperCutTitle.TextAlign = ContentAlignment.BottomLeft;
            lblPaperCutTitle.TextAlignLocked = false;
            lblPaperCutTitle.TextColorKey = null;
            lblPaperCutTitle.TextDatabaseKey = "FormSetupPosterOptions.PaperCutMode";
            lblPaperCutTitle.TextFontCategory = TextCategory.SectionTitle;
            lblPaperCutTitle.TextMargin = 0;
            lblPaperCutTitle.TextOpacity = 255;
            lblPaperCutTitle.TextTrimming = StringTrimming.Word;
            lblPaperCutTitle.TextUseParentText = true;
            lblPaperCutTitle.Trimming = StringTrimming.Word;
            // 
            // lblSingleCut
            // 
            lblSingleCut.DatabaseKey = "FormSetupPosterOptions.SingleCut";
            lblSingleCut.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblSingleCut.FontCategory = TextCategory.Body;
            lblSingleCut.ForeColor = Color.FromArgb(72, 72, 72);
            lblSingleCut.IdentifierForControl = null;
            lblSingleCut.Location = new Point(501, 144);
            lblSingleCut.Name = "lblSingleCut";
            lblSingleCut.Size = new Size(190, 40);
            lblSingleCut.StaticContentControl = true;
            lblSingleCut.TabIndex = 319;
            lblSingleCut.Text = "label";
            lblSingleCut.TextAlign = ContentAlignment.MiddleLeft;
            lblSingleCut.TextAlignLocked = true;
            lblSingleCut.TextColorKey = null;
            lblSingleCut.TextDatabaseKey = "FormSetupPosterOptions.SingleCut";
            lblSingleCut.TextFontCategory = TextCategory.Body;
            lblSingleCut.TextMargin = 0;
            lblSingleCut.TextOpacity = 255;
            lblSingleCut.TextTrimming = StringTrimming.Word;
            lblSingleCut.TextUseParentText = true;
            lblSingleCut.Trimming = StringTrimming.Word;
            // 
            // btnSingleCut
            // 
            btnSingleCut.Checked = false;
            btnSingleCut.DatabaseKey = "CommonAdminForm.RadioButton";
            btnSingleCut.FontCategory = TextCategory.ButtonText;
            btnSingleCut.Hilighted = false;
            btnSingleCut.IdentifierForControl = "lusterRadio";
            btnSingleCut.Location = new Point(450, 144);
            btnSingleCut.Name = "btnSingleCut";
            btnSingleCut.SecureLogging = false;
            btnSingleCut.Size = new Size(40, 40);
            btnSingleCut.StaticContentControl = true;
            btnSingleCut.TabIndex = 318;
            btnSingleCut.Tag = "Single";
            btnSingleCut.Text = null;
            btnSingleCut.TextAlignLocked = false;
            btnSingleCut.TextColorKey = null;
            btnSingleCut.TextDatabaseKey = null;
            btnSingleCut.TextFontCategory = TextCategory.ButtonText;
            btnSingleCut.TextMargin = 0;
            btnSingleCut.TextOpacity = 255;
            btnSingleCut.TextTrimming = StringTrimming.Word;
            btnSingleCut.TextUseParentText = false;
            btnSingleCut.Trimming = StringTrimming.Word;
            btnSingleCut.Click += new System.EventHandler(btnPaperMode_Click);
            // 
            // lblDoubleCut
            // 
            lblDoubleCut.DatabaseKey = "FormSetupPosterOptions.DoubleCut";
            lblDoubleCut.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblDoubleCut.FontCategory = TextCategory.Body;
            lblDoubleCut.ForeColor = Color.FromArgb(72, 72, 72);
            lblDoubleCut.IdentifierForControl = null;
            lblDoubleCut.Location = new Point(799, 144);
            lblDoubleCut.Name = "lblDoubleCut";
            lblDoubleCut.Size = new Size(190, 40);
            lblDoubleCut.StaticContentControl = true;
            lblDoubleCut.TabIndex = 322;
            lblDoubleCut.Tag = "";
            lblDoubleCut.Text = "label";
            lblDoubleCut.TextAlign = ContentAlignment.MiddleLeft;
            lblDoubleCut.TextAlignLocked = true;
            lblDoubleCut.TextColorKey = null;
            lblDoubleCut.TextDatabaseKey = "FormSetupPosterOptions.DoubleCut";
            lblDoubleCut.TextFontCategory = TextCategory.Body;
            lblDoubleCut.TextMargin = 0;
            lblDoubleCut.TextOpacity = 255;
            lblDoubleCut.TextTrimming = StringTrimming.Word;
            lblDoubleCut.TextUseParentText = true;
            lblDoubleCut.Trimming = StringTrimming.Word;
            // 
            // btnDoubleCut
            // 
            btnDoubleCut.Checked = false;
            btnDoubleCut.DatabaseKey = "CommonAdminForm.RadioButton";
            btnDoubleCut.FontCategory = TextCategory.ButtonText;
            btnDoubleCut.Hilighted = false;
            btnDoubleCut.IdentifierForControl = "lusterRadio";
            btnDoubleCut.Location = new Point(748, 144);
            btnDoubleCut.Name = "btnDoubleCut";
            btnDoubleCut.SecureLogging = false;
            btnDoubleCut.Size = new Size(40, 40);
            btnDoubleCut.StaticContentControl = true;
            btnDoubleCut.TabIndex = 321;
            btnDoubleCut.Tag = "Double";
            btnDoubleCut.Text = null;
            btnDoubleCut.TextAlignLocked = false;
            btnDoubleCut.TextColorKey = null;
            btnDoubleCut.TextDatabaseKey = null;
            btnDoubleCut.TextFontCategory = TextCategory.ButtonText;
            btnDoubleCut.TextMargin = 0;
            btnDoubleCut.TextOpacity = 255;
            btnDoubleCut.TextTrimming = StringTrimming.Word;
            btnDoubleCut.TextUseParentText = false;
            btnDoubleCut.Trimming = StringTrimming.Word;
            btnDoubleCut.Click += new System.EventHandler(btnPaperMode_Click);
            // 
            // imgSingleCut
            // 
            imgSingleCut.DatabaseKey = "PosterSetup.ImageSingleCut";
            imgSingleCut.IdentifierForControl = "PosterSetup.ImageSingleCut";
            imgSingleCut.Location = new Point(501, 205);
            imgSingleCut.Name = "imgSingleCut";
            imgSingleCut.Size = new Size(189, 288);
            imgSingleCut.StaticContentControl = false;
            imgSingleCut.TabIndex = 323;
            // 
            // imgDoubleCut
            // 
            imgDoubleCut.DatabaseKey = "PosterSetup.ImageDoubleCut";
            imgDoubleCut.IdentifierForControl = "PosterSetup.ImageDoubleCut";
            imgDoubleCut.Location = new Point(799, 205);
            imgDoubleCut.Name = "imgDoubleCut";
            imgDoubleCut.Size = new Size(189, 288);
            imgDoubleCut.StaticContentControl = false;
            imgDoubleCut.TabIndex = 324;
            // 
            // lblSize42Paper
            // 
            lblSize42Paper.DatabaseKey = "FormSetupPosterOptions.lblSize42";
            lblSize42Paper.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblSize42Paper.FontCategory = TextCategory.Body;
            lblSize42Paper.ForeColor = Color.FromArgb(72, 72, 72);
            lblSize42Paper.IdentifierForControl = null;
            lblSize42Paper.Location = new Point(282, 447);
            lblSize42Paper.Name = "lblSize42Paper";
            lblSize42Paper.Size = new Size(154, 48);
            lblSize42Paper.StaticContentControl = true;
            lblSize42Paper.TabIndex = 329;
            lblSize42Paper.Text = "lblSize42";
            lblSize42Paper.TextAlign = ContentAlignment.MiddleLeft;
            lblSize42Paper.TextAlignLocked = true;
            lblSize42Paper.TextColorKey = null;
            lblSize42Paper.TextDatabaseKey = "FormSetupPosterOptions.lblSize42";
            lblSize42Paper.TextFontCategory = TextCategory.Body;
            lblSize42Paper.TextMargin = 0;
            lblSize42Paper.TextOpacity = 255;
            lblSize42Paper.TextTrimming = StringTrimming.Word;
            lblSize42Paper.TextUseParentText = true;
            lblSize42Paper.Trimming = StringTrimming.Word;
            // 
            // btnSize42Paper
            // 
            btnSize42Paper.Checked = false;
            btnSize42Paper.DatabaseKey = "CommonAdminForm.RadioButton";
            btnSize42Paper.FontCategory = TextCategory.ButtonText;
            btnSize42Paper.Hilighted = false;
            btnSize42Paper.IdentifierForControl = "canvasRadio";
            btnSize42Paper.Location = new Point(231, 447);
            btnSize42Paper.Name = "btnSize42Paper";
            btnSize42Paper.SecureLogging = false;
            btnSize42Paper.Size = new Size(40, 40);
            btnSize42Paper.StaticContentControl = true;
            btnSize42Paper.TabIndex = 328;
            btnSize42Paper.Tag = "canvas";
            btnSize42Paper.Text = null;
            btnSize42Paper.TextAlignLocked = false;
            btnSize42Paper.TextColorKey = null;
            btnSize42Paper.TextDatabaseKey = null;
            btnSize42Paper.TextFontCategory = TextCategory.ButtonText;
            btnSize42Paper.TextMargin = 0;
            btnSize42Paper.TextOpacity = 255;
            btnSize42Paper.TextTrimming = StringTrimming.Word;
            btnSize42Paper.TextUseParentText = false;
            btnSize42Paper.Trimming = StringTrimming.Word;
            btnSize42Paper.Click += new System.EventHandler(btnSize42Paper_Click);
            // 
            // lblSelectPaperSize
            // 
            lblSelectPaperSize.DatabaseKey = "FormSetupPosterOptions.SelectPaperSize";
            lblSelectPaperSize.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblSelectPaperSize.FontCategory = TextCategory.SectionTitle;
            lblSelectPaperSize.ForeColor = Color.FromArgb(72, 72, 72);
            lblSelectPaperSize.IdentifierForControl = null;
            lblSelectPaperSize.Location = new Point(20, 353);
            lblSelectPaperSize.Name = "lblSelectPaperSize";
            lblSelectPaperSize.Size = new Size(458, 24);
            lblSelectPaperSize.StaticContentControl = true;
            lblSelectPaperSize.TabIndex = 327;
            lblSelectPaperSize.Text = "FormSetupPosterOptions.SelectPaperSize";
            lblSelectPaperSize.TextAlign = ContentAlignment.BottomLeft;
            lblSelectPaperSize.TextAlignLocked = false;
            lblSelectPaperSize.TextColorKey = null;
            lblSelectPaperSize.TextDatabaseKey = "FormSetupPosterOptions.SelectPaperSize";
            lblSelectPaperSize.TextFontCategory = TextCategory.SectionTitle;
            lblSelectPaperSize.TextMargin = 0;
            lblSelectPaperSize.TextOpacity = 255;
            lblSelectPaperSize.TextTrimming = StringTrimming.Word;
            lblSelectPaperSize.TextUseParentText = true;
            lblSelectPaperSize.Trimming = StringTrimming.Word;
            // 
            // lblSize24Paper
            // 
            lblSize24Paper.DatabaseKey = "FormSetupPosterOptions.lblSize24";
            lblSize24Paper.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblSize24Paper.FontCategory = TextCategory.Body;
            lblSize24Paper.ForeColor = Color.FromArgb(72, 72, 72);
            lblSize24Paper.IdentifierForControl = null;
            lblSize24Paper.Location = new Point(71, 447);
            lblSize24Paper.Name = "lblSize24Paper";
            lblSize24Paper.Size = new Size(154, 48);
            lblSize24Paper.StaticContentControl = true;
            lblSize24Paper.TabIndex = 326;
            lblSize24Paper.Text = "lblSize24";
            lblSize24Paper.TextAlign = ContentAlignment.MiddleLeft;
            lblSize24Paper.TextAlignLocked = true;
            lblSize24Paper.TextColorKey = null;
            lblSize24Paper.TextDatabaseKey = "FormSetupPosterOptions.lblSize24";
            lblSize24Paper.TextFontCategory = TextCategory.Body;
            lblSize24Paper.TextMargin = 0;
            lblSize24Paper.TextOpacity = 255;
            lblSize24Paper.TextTrimming = StringTrimming.Word;
            lblSize24Paper.TextUseParentText = true;
            lblSize24Paper.Trimming = StringTrimming.Word;
            // 
            // btnSize24Paper
            // 
            btnSize24Paper.Checked = false;
            btnSize24Paper.DatabaseKey = "CommonAdminForm.RadioButton";
            btnSize24Paper.FontCategory = TextCategory.ButtonText;
            btnSize24Paper.Hilighted = false;
            btnSize24Paper.IdentifierForControl = "lusterRadio";
            btnSize24Paper.Location = new Point(20, 447);
            btnSize24Paper.Name = "btnSize24Paper";
            btnSize24Paper.SecureLogging = false;
            btnSize24Paper.Size = new Size(40, 40);
            btnSize24Paper.StaticContentControl = true;
            btnSize24Paper.TabIndex = 325;
            btnSize24Paper.Tag = "luster";
            btnSize24Paper.Text = null;
            btnSize24Paper.TextAlignLocked = false;
            btnSize24Paper.TextColorKey = null;
            btnSize24Paper.TextDatabaseKey = null;
            btnSize24Paper.TextFontCategory = TextCategory.ButtonText;
            btnSize24Paper.TextMargin = 0;
            btnSize24Paper.TextOpacity = 255;
            btnSize24Paper.TextTrimming = StringTrimming.Word;
            btnSize24Paper.TextUseParentText = false;
            btnSize24Paper.Trimming = StringTrimming.Word;
            btnSize24Paper.Click += new System.EventHandler(btnSize24Paper_Click);
            // 
            // lblSize24And42Paper
            // 
            lblSize24And42Paper.DatabaseKey = "FormSetupPosterOptions.lblSize24And42";
            lblSize24And42Paper.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblSize24And42Paper.FontCategory = TextCategory.Body;
            lblSize24And42Paper.ForeColor = Color.FromArgb(72, 72, 72);
            lblSize24And42Paper.IdentifierForControl = null;
            lblSize24And42Paper.Location = new Point(71, 514);
            lblSize24And42Paper.Name = "lblSize24And42Paper";
            lblSize24And42Paper.Size = new Size(154, 48);
            lblSize24And42Paper.StaticContentControl = true;
            lblSize24And42Paper.TabIndex = 331;
            lblSize24And42Paper.Text = "HDDStorageEnableLbl";
            lblSize24And42Paper.TextAlign = ContentAlignment.MiddleLeft;
            lblSize24And42Paper.TextAlignLocked = true;
            lblSize24And42Paper.TextColorKey = null;
            lblSize24And42Paper.TextDatabaseKey = "FormSetupPosterOptions.lblSize24And42";
            lblSize24And42Paper.TextFontCategory = TextCategory.Body;
            lblSize24And42Paper.TextMargin = 0;
            lblSize24And42Paper.TextOpacity = 255;
            lblSize24And42Paper.TextTrimming = StringTrimming.Word;
            lblSize24And42Paper.TextUseParentText = true;
            lblSize24And42Paper.Trimming = StringTrimming.Word;
            // 
            // btnSize24And42Paper
            // 
            btnSize24And42Paper.Checked = false;
            btnSize24And42Paper.DatabaseKey = "CommonAdminForm.RadioButton";
            btnSize24And42Paper.FontCategory = TextCategory.ButtonText;
            btnSize24And42Paper.Hilighted = false;
            btnSize24And42Paper.IdentifierForControl = "canvasRadio";
            btnSize24And42Paper.Location = new Point(20, 514);
            btnSize24And42Paper.Name = "btnSize24And42Paper";
            btnSize24And42Paper.SecureLogging = false;
            btnSize24And42Paper.Size = new Size(40, 40);
            btnSize24And42Paper.StaticContentControl = true;
            btnSize24And42Paper.TabIndex = 330;
            btnSize24And42Paper.Tag = "canvas";
            btnSize24And42Paper.Text = null;
            btnSize24And42Paper.TextAlignLocked = false;
            btnSize24And42Paper.TextColorKey = null;
            btnSize24And42Paper.TextDatabaseKey = null;
            btnSize24And42Paper.TextFontCategory = TextCategory.ButtonText;
            btnSize24And42Paper.TextMargin = 0;
            btnSize24And42Paper.TextOpacity = 255;
            btnSize24And42Paper.TextTrimming = StringTrimming.Word;
            btnSize24And42Paper.TextUseParentText = false;
            btnSize24And42Paper.Trimming = StringTrimming.Word;
            btnSize24And42Paper.Click += new System.EventHandler(btnSize24And42Paper_Click);
            // 
            // lblPaper
            // 
            lblPaper.DatabaseKey = "FormSetupPosterOptions.lblPaper";
            lblPaper.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblPaper.FontCategory = TextCategory.SectionTitle;
            lblPaper.ForeColor = Color.FromArgb(72, 72, 72);
            lblPaper.IdentifierForControl = null;
            lblPaper.Location = new Point(20, 401);
            lblPaper.Name = "lblPaper";
            lblPaper.Size = new Size(192, 24);
            lblPaper.StaticContentControl = true;
            lblPaper.TabIndex = 332;
            lblPaper.Text = "Paper";
            lblPaper.TextAlign = ContentAlignment.BottomLeft;
            lblPaper.TextAlignLocked = false;
            lblPaper.TextColorKey = null;
            lblPaper.TextDatabaseKey = "FormSetupPosterOptions.lblPaper";
            lblPaper.TextFontCategory = TextCategory.SectionTitle;
            lblPaper.TextMargin = 0;
            lblPaper.TextOpacity = 255;
            lblPaper.TextTrimming = StringTrimming.Word;
            lblPaper.TextUseParentText = true;
            lblPaper.Trimming = StringTrimming.Word;
            // 
            // lblCanvas
            // 
            lblCanvas.DatabaseKey = "FormSetupPosterOptions.lblCanvas";
            lblCanvas.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblCanvas.FontCategory = TextCategory.SectionTitle;
            lblCanvas.ForeColor = Color.FromArgb(72, 72, 72);
            lblCanvas.IdentifierForControl = null;
            lblCanvas.Location = new Point(20, 572);
            lblCanvas.Name = "lblCanvas";
            lblCanvas.Size = new Size(233, 24);
            lblCanvas.StaticContentControl = true;
            lblCanvas.TabIndex = 339;
            lblCanvas.Text = "Canvas";
            lblCanvas.TextAlign = ContentAlignment.BottomLeft;
            lblCanvas.TextAlignLocked = false;
            lblCanvas.TextColorKey = null;
            lblCanvas.TextDatabaseKey = "FormSetupPosterOptions.lblCanvas";
            lblCanvas.TextFontCategory = TextCategory.SectionTitle;
            lblCanvas.TextMargin = 0;
            lblCanvas.TextOpacity = 255;
            lblCanvas.TextTrimming = StringTrimming.Word;
            lblCanvas.TextUseParentText = true;
            lblCanvas.Trimming = StringTrimming.Word;
            // 
            // lblSize24And42Canvas
            // 
            lblSize24And42Canvas.DatabaseKey = "FormSetupPosterOptions.lblSize24And42";
            lblSize24And42Canvas.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblSize24And42Canvas.FontCategory = TextCategory.Body;
            lblSize24And42Canvas.ForeColor = Color.FromArgb(72, 72, 72);
            lblSize24And42Canvas.IdentifierForControl = null;
            lblSize24And42Canvas.Location = new Point(71, 685);
            lblSize24And42Canvas.Name = "lblSize24And42Canvas";
            lblSize24And42Canvas.Size = new Size(154, 48);
            lblSize24And42Canvas.StaticContentControl = true;
            lblSize24And42Canvas.TabIndex = 338;
            lblSize24And42Canvas.Text = "HDDStorageEnableLbl";
            lblSize24And42Canvas.TextAlign = ContentAlignment.MiddleLeft;
            lblSize24And42Canvas.TextAlignLocked = true;
            lblSize24And42Canvas.TextColorKey = null;
            lblSize24And42Canvas.TextDatabaseKey = "FormSetupPosterOptions.lblSize24And42";
            lblSize24And42Canvas.TextFontCategory = TextCategory.Body;
            lblSize24And42Canvas.TextMargin = 0;
            lblSize24And42Canvas.TextOpacity = 255;
            lblSize24And42Canvas.TextTrimming = StringTrimming.Word;
            lblSize24And42Canvas.TextUseParentText = true;
            lblSize24And42Canvas.Trimming = StringTrimming.Word;
            // 
            // btnSize24And42Canvas
            // 
            btnSize24And42Canvas.Checked = false;
            btnSize24And42Canvas.DatabaseKey = "CommonAdminForm.RadioButton";
            btnSize24And42Canvas.FontCategory = TextCategory.ButtonText;
            btnSize24And42Canvas.Hilighted = false;
            btnSize24And42Canvas.IdentifierForControl = "canvasRadio";
            btnSize24And42Canvas.Location = new Point(20, 685);
            btnSize24And42Canvas.Name = "btnSize24And42Canvas";
            btnSize24And42Canvas.SecureLogging = false;
            btnSize24And42Canvas.Size = new Size(40, 40);
            btnSize24And42Canvas.StaticContentControl = true;
            btnSize24And42Canvas.TabIndex = 337;
            btnSize24And42Canvas.Tag = "canvas";
            btnSize24And42Canvas.Text = null;
            btnSize24And42Canvas.TextAlignLocked = false;
            btnSize24And42Canvas.TextColorKey = null;
            btnSize24And42Canvas.TextDatabaseKey = null;
            btnSize24And42Canvas.TextFontCategory = TextCategory.ButtonText;
            btnSize24And42Canvas.TextMargin = 0;
            btnSize24And42Canvas.TextOpacity = 255;
            btnSize24And42Canvas.TextTrimming = StringTrimming.Word;
            btnSize24And42Canvas.TextUseParentText = false;
            btnSize24And42Canvas.Trimming = StringTrimming.Word;
            btnSize24And42Canvas.Click += new System.EventHandler(btnSize24And42Canvas_Click);
            // 
            // lblSize42Canvas
            // 
            lblSize42Canvas.DatabaseKey = "FormSetupPosterOptions.lblSize42";
            lblSize42Canvas.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblSize42Canvas.FontCategory = TextCategory.Body;
            lblSize42Canvas.ForeColor = Color.FromArgb(72, 72, 72);
            lblSize42Canvas.IdentifierForControl = null;
            lblSize42Canvas.Location = new Point(282, 618);
            lblSize42Canvas.Name = "lblSize42Canvas";
            lblSize42Canvas.Size = new Size(154, 48);
            lblSize42Canvas.StaticContentControl = true;
            lblSize42Canvas.TabIndex = 336;
            lblSize42Canvas.Text = "transparentLabel5";
            lblSize42Canvas.TextAlign = ContentAlignment.MiddleLeft;
            lblSize42Canvas.TextAlignLocked = true;
            lblSize42Canvas.TextColorKey = null;
            lblSize42Canvas.TextDatabaseKey = "FormSetupPosterOptions.lblSize42";
            lblSize42Canvas.TextFontCategory = TextCategory.Body;
            lblSize42Canvas.TextMargin = 0;
            lblSize42Canvas.TextOpacity = 255;
            lblSize42Canvas.TextTrimming = StringTrimming.Word;
            lblSize42Canvas.TextUseParentText = true;
            lblSize42Canvas.Trimming = StringTrimming.Word;
            // 
            // btnSize42Canvas
            // 
            btnSize42Canvas.Checked = false;
            btnSize42Canvas.DatabaseKey = "CommonAdminForm.RadioButton";
            btnSize42Canvas.FontCategory = TextCategory.ButtonText;
            btnSize42Canvas.Hilighted = false;
            btnSize42Canvas.IdentifierForControl = "canvasRadio";
            btnSize42Canvas.Location = new Point(231, 618);
            btnSize42Canvas.Name = "btnSize42Canvas";
            btnSize42Canvas.SecureLogging = false;
            btnSize42Canvas.Size = new Size(40, 40);
            btnSize42Canvas.StaticContentControl = true;
            btnSize42Canvas.TabIndex = 335;
            btnSize42Canvas.Tag = "canvas";
            btnSize42Canvas.Text = null;
            btnSize42Canvas.TextAlignLocked = false;
            btnSize42Canvas.TextColorKey = null;
            btnSize42Canvas.TextDatabaseKey = null;
            btnSize42Canvas.TextFontCategory = TextCategory.ButtonText;
            btnSize42Canvas.TextMargin = 0;
            btnSize42Canvas.TextOpacity = 255;
            btnSize42Canvas.TextTrimming = StringTrimming.Word;
            btnSize42Canvas.TextUseParentText = false;
            btnSize42Canvas.Trimming = StringTrimming.Word;
            btnSize42Canvas.Click += new System.EventHandler(btnSize42Canvas_Click);
            // 
            // lblSize24Canvas
            // 
            lblSize24Canvas.DatabaseKey = "FormSetupPosterOptions.lblSize24";
            lblSize24Canvas.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblSize24Canvas.FontCategory = TextCategory.Body;
            lblSize24Canvas.ForeColor = Color.FromArgb(72, 72, 72);
            lblSize24Canvas.IdentifierForControl = null;
            lblSize24Canvas.Location = new Point(71, 618);
            lblSize24Canvas.Name = "lblSize24Canvas";
            lblSize24Canvas.Size = new Size(154, 48);
            lblSize24Canvas.StaticContentControl = true;
            lblSize24Canvas.TabIndex = 334;
            lblSize24Canvas.Text = "transparentLabel6";
            lblSize24Canvas.TextAlign = ContentAlignment.MiddleLeft;
            lblSize24Canvas.TextAlignLocked = true;
            lblSize24Canvas.TextColorKey = null;
            lblSize24Canvas.TextDatabaseKey = "FormSetupPosterOptions.lblSize24";
            lblSize24Canvas.TextFontCategory = TextCategory.Body;
            lblSize24Canvas.TextMargin = 0;
            lblSize24Canvas.TextOpacity = 255;
            lblSize24Canvas.TextTrimming = StringTrimming.Word;
            lblSize24Canvas.TextUseParentText = true;
            lblSize24Canvas.Trimming = StringTrimming.Word;
            // 
            // btnSize24Canvas
            // 
            btnSize24Canvas.Checked = false;
            btnSize24Canvas.DatabaseKey = "CommonAdminForm.RadioButton";
            btnSize24Canvas.FontCategory = TextCategory.ButtonText;
            btnSize24Canvas.Hilighted = false;
            btnSize24Canvas.IdentifierForControl = "lusterRadio";
            btnSize24Canvas.Location = new Point(20, 618);
            btnSize24Canvas.Name = "btnSize24Canvas";
            btnSize24Canvas.SecureLogging = false;
            btnSize24Canvas.Size = new Size(40, 40);
            btnSize24Canvas.StaticContentControl = true;
            btnSize24Canvas.TabIndex = 333;
            btnSize24Canvas.Tag = "luster";
            btnSize24Canvas.Text = null;
            btnSize24Canvas.TextAlignLocked = false;
            btnSize24Canvas.TextColorKey = null;
            btnSize24Canvas.TextDatabaseKey = null;
            btnSize24Canvas.TextFontCategory = TextCategory.ButtonText;
            btnSize24Canvas.TextMargin = 0;
            btnSize24Canvas.TextOpacity = 255;
            btnSize24Canvas.TextTrimming = StringTrimming.Word;
            btnSize24Canvas.TextUseParentText = false;
            btnSize24Canvas.Trimming = StringTrimming.Word;
            btnSize24Canvas.Click += new System.EventHandler(btnSize24Canvas_Click);
            // 
            // lblEnableFauxCanvas
            // 
            lblEnableFauxCanvas.DatabaseKey = "FormSetupPosterOptions.lblFauxCanvasProducts";
            lblEnableFauxCanvas.Font = new Font("Arial", 11.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblEnableFauxCanvas.FontCategory = TextCategory.Body;
            lblEnableFauxCanvas.ForeColor = Color.FromArgb(72, 72, 72);
            lblEnableFauxCanvas.IdentifierForControl = null;
            lblEnableFauxCanvas.Location = new Point(73, 59);
            lblEnableFauxCanvas.Name = "lblEnableFauxCanvas";
            lblEnableFauxCanvas.Size = new Size(375, 48);
            lblEnableFauxCanvas.StaticContentControl = true;
            lblEnableFauxCanvas.TabIndex = 341;
            lblEnableFauxCanvas.Text = "FormSetupPosterOptions.MediaLuster";
            lblEnableFauxCanvas.TextAlign = ContentAlignment.MiddleLeft;
            lblEnableFauxCanvas.TextAlignLocked = true;
            lblEnableFauxCanvas.TextColorKey = null;
            lblEnableFauxCanvas.TextDatabaseKey = "FormSetupPosterOptions.lblFauxCanvasProducts";
            lblEnableFauxCanvas.TextFontCategory = TextCategory.Body;
            lblEnableFauxCanvas.TextMargin = 0;
            lblEnableFauxCanvas.TextOpacity = 255;
            lblEnableFauxCanvas.TextTrimming = StringTrimming.Word;
            lblEnableFauxCanvas.TextUseParentText = true;
            lblEnableFauxCanvas.Trimming = StringTrimming.Word;
            // 
            // btnFauxCanvasOperation
            // 
            btnFauxCanvasOperation.Checked = false;
            btnFauxCanvasOperation.DatabaseKey = "CommonForm.checkbox";
            btnFauxCanvasOperation.FontCategory = TextCategory.ButtonText;
            btnFauxCanvasOperation.Hilighted = false;
            btnFauxCanvasOperation.IdentifierForControl = null;
            btnFauxCanvasOperation.Location = new Point(20, 59);
            btnFauxCanvasOperation.Name = "btnFauxCanvasOperation";
            btnFauxCanvasOperation.SecureLogging = false;
            btnFauxCanvasOperation.Size = new Size(50, 50);
            btnFauxCanvasOperation.StaticContentControl = true;
            btnFauxCanvasOperation.TabIndex = 340;
            btnFauxCanvasOperation.Text = null;
            btnFauxCanvasOperation.TextAlignLocked = false;
            btnFauxCanvasOperation.TextColorKey = null;
            btnFauxCanvasOperation.TextDatabaseKey = null;
            btnFauxCanvasOperation.TextFontCategory = TextCategory.ButtonText;
            btnFauxCanvasOperation.TextMargin = 0;
            btnFauxCanvasOperation.TextOpacity = 255;
            btnFauxCanvasOperation.TextTrimming = StringTrimming.Word;
            btnFauxCanvasOperation.TextUseParentText = false;
            btnFauxCanvasOperation.Trimming = StringTrimming.Word;
            btnFauxCanvasOperation.UseVisualStyleBackColor = true;
            btnFauxCanvasOperation.Click += new System.EventHandler(btnFauxCanvasOperation_Click);
            // 
            // FormSetupPosterOptions
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1024, 768);
            Controls.Add(lblEnableFauxCanvas);
            Controls.Add(btnFauxCanvasOperation);
            Controls.Add(lblCanvas);
            Controls.Add(lblSize24And42Canvas);
            Controls.Add(btnSize24And42Canvas);
            Controls.Add(lblSize42Canvas);
            Controls.Add(btnSize42Canvas);
            Controls.Add(lblSize24Canvas);
            Controls.Add(btnSize24Canvas);
            Controls.Add(lblPaper);
            Controls.Add(lblSize24And42Paper);
            Controls.Add(btnSize24And42Paper);
            Controls.Add(lblSize42Paper);
            Controls.Add(btnSize42Paper);
            Controls.Add(lblSelectPaperSize);
            Controls.Add(lblSize24Paper);
            Controls.Add(btnSize24Paper);
            Controls.Add(imgDoubleCut);
            Controls.Add(imgSingleCut);
            Controls.Add(lblDoubleCut);
            Controls.Add(btnDoubleCut);
            Controls.Add(lblPaperCutTitle);
            Controls.Add(lblSingleCut);
            Controls.Add(btnSingleCut);
            Controls.Add(lblEnableCanvas);
            Controls.Add(btnCanvasOperation);
            Controls.Add(lblMediaCanvas);
            Controls.Add(btnMediaCanvas);
            Controls.Add(transparentLabel2);
            Controls.Add(lblMediaLuster);
            Controls.Add(btnMediaLuster);
            Name = "FormSetupPosterOptions";
            Text = "FormSetupPosterOptions";
            Controls.SetChildIndex(platform, 0);
            Controls.SetChildIndex(VersionLabel, 0);
            Controls.SetChildIndex(btnMediaLuster, 0);
            Controls.SetChildIndex(lblMediaLuster, 0);
            Controls.SetChildIndex(transparentLabel2, 0);
            Controls.SetChildIndex(btnMediaCanvas, 0);
            Controls.SetChildIndex(lblMediaCanvas, 0);
            Controls.SetChildIndex(btnCanvasOperation, 0);
            Controls.SetChildIndex(lblEnableCanvas, 0);
            Controls.SetChildIndex(btnSingleCut, 0);
            Controls.SetChildIndex(lblSingleCut, 0);
            Controls.SetChildIndex(lblPaperCutTitle, 0);
            Controls.SetChildIndex(btnDoubleCut, 0);
            Controls.SetChildIndex(lblDoubleCut, 0);
            Controls.SetChildIndex(imgSingleCut, 0);
            Controls.SetChildIndex(imgDoubleCut, 0);
            Controls.SetChildIndex(btnSave, 0);
            Controls.SetChildIndex(btnCancel, 0);
            Controls.SetChildIndex(lblSave, 0);
            Controls.SetChildIndex(lblCancel, 0);
            Controls.SetChildIndex(rule, 0);
            Controls.SetChildIndex(lblTitle, 0);
            Controls.SetChildIndex(btnSize24Paper, 0);
            Controls.SetChildIndex(lblSize24Paper, 0);
            Controls.SetChildIndex(lblSelectPaperSize, 0);
            Controls.SetChildIndex(btnSize42Paper, 0);
            Controls.SetChildIndex(lblSize42Paper, 0);
            Controls.SetChildIndex(btnSize24And42Paper, 0);
            Controls.SetChildIndex(lblSize24And42Paper, 0);
            Controls.SetChildIndex(lblPaper, 0);
            Controls.SetChildIndex(btnSize24Canvas, 0);
            Controls.SetChildIndex(lblSize24Canvas, 0);
            Controls.SetChildIndex(btnSize42Canvas, 0);
            Controls.SetChildIndex(lblSize42Canvas, 0);
            Controls.SetChildIndex(btnSize24And42Canvas, 0);
            Controls.SetChildIndex(lblSize24And42Canvas, 0);
            Controls.SetChildIndex(lblCanvas, 0);
            Controls.SetChildIndex(btnFauxCanvasOperation, 0);
            Controls.SetChildIndex(lblEnableFauxCanvas, 0);
            ResumeLayout(false);
        }

        #endregion

        private TransparentLabel transparentLabel2;
        private TransparentLabel lblMediaLuster;
        private ImageToggleButton btnMediaLuster;
        private TransparentLabel lblMediaCanvas;
        private ImageToggleButton btnMediaCanvas;
        private ImageToggleButton btnCanvasOperation;
        private TransparentLabel lblEnableCanvas;
        private TransparentLabel lblPaperCutTitle;
        private TransparentLabel lblSingleCut;
        private ImageToggleButton btnSingleCut;
        private TransparentLabel lblDoubleCut;
        private ImageToggleButton btnDoubleCut;
        private ImageBox imgSingleCut;
        private ImageBox imgDoubleCut;
        private TransparentLabel lblSize42Paper;
        private ImageToggleButton btnSize42Paper;
        private TransparentLabel lblSelectPaperSize;
        private TransparentLabel lblSize24Paper;
        private ImageToggleButton btnSize24Paper;
        private TransparentLabel lblSize24And42Paper;
        private ImageToggleButton btnSize24And42Paper;
        private TransparentLabel lblPaper;
        private TransparentLabel lblCanvas;
        private TransparentLabel lblSize24And42Canvas;
        private ImageToggleButton btnSize24And42Canvas;
        private TransparentLabel lblSize42Canvas;
        private ImageToggleButton btnSize42Canvas;
        private TransparentLabel lblSize24Canvas;
        private ImageToggleButton btnSize24Canvas;
        private TransparentLabel lblEnableFauxCanvas;
        private ImageToggleButton btnFauxCanvasOperation;
    }
}
