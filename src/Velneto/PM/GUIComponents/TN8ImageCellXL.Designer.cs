using Velneto.RetailPlatform.Media;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.PM.GUIComponents {    
    public partial class TN8ImageCellXL {

        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxBackground;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxSelectionBox;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxWarning;
        private Velneto.RetailPlatform.Gui.WinForm.TextField textFieldQuantity;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonQuantityUp;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton imageButtonQuantityDown;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelFilename;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelID;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelPleaseWait;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBoxVideoGlyph;
        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer imaViewer;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel imageButtonExtractVideo;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel imageButtonEdits;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel imageButtonRotate;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelVideoTime;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabelProduct;
        private System.ComponentModel.Container components;

        private void InitializeComponent() {
            this.imageBoxBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBoxSelectionBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageBoxWarning = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.textFieldQuantity = new Velneto.RetailPlatform.Gui.WinForm.TextField();
            this.imageButtonQuantityUp = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imageButtonQuantityDown = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.transparentLabelFilename = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabelID = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imaViewer = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.transparentLabelPleaseWait = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBoxVideoGlyph = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imageButtonExtractVideo = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.imageButtonEdits = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.imageButtonRotate = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.transparentLabelVideoTime = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabelProduct = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // imageBoxBackground
            // 
            this.imageBoxBackground.BackColor = System.Drawing.Color.Transparent;
            this.imageBoxBackground.DatabaseKey = "TN8ImageCellXL.ExpandedBackground";
            this.imageBoxBackground.IdentifierForControl = "TN8ImageCellXL.ExpandedBackground";
            this.imageBoxBackground.Location = new System.Drawing.Point(0, 0);
            this.imageBoxBackground.MaximumSize = new System.Drawing.Size(302, 479);
            this.imageBoxBackground.Name = "imageBoxBackground";
            this.imageBoxBackground.Size = new System.Drawing.Size(302, 479);
            this.imageBoxBackground.StaticContentControl = false;
            this.imageBoxBackground.TabIndex = 0;
            this.imageBoxBackground.Click += new System.EventHandler(this.imaViewer_Click);
            this.imageBoxBackground.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // imageBoxSelectionBox
            // 
            this.imageBoxSelectionBox.DatabaseKey = "TN8ImageCellXL.UnSelectedIcon";
            this.imageBoxSelectionBox.IdentifierForControl = "TN8ImageCellXL.UnSelectedIcon";
            this.imageBoxSelectionBox.Location = new System.Drawing.Point(1, 1);
            this.imageBoxSelectionBox.Name = "imageBoxSelectionBox";
            this.imageBoxSelectionBox.Size = new System.Drawing.Size(32, 32);
            this.imageBoxSelectionBox.StaticContentControl = false;
            this.imageBoxSelectionBox.TabIndex = 1;
            this.imageBoxSelectionBox.Click += new System.EventHandler(this.imaViewer_Click);
            this.imageBoxSelectionBox.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // imageBoxWarning
            // 
            this.imageBoxWarning.DatabaseKey = "TN8ImageCellXL.WarningGlyph";
            this.imageBoxWarning.IdentifierForControl = "TN8ImageCellXL.WarningGlyph";
            this.imageBoxWarning.Location = new System.Drawing.Point(31, 290);
            this.imageBoxWarning.Name = "imageBoxWarning";
            this.imageBoxWarning.Size = new System.Drawing.Size(25, 23);
            this.imageBoxWarning.StaticContentControl = false;
            this.imageBoxWarning.TabIndex = 2;
            this.imageBoxWarning.Visible = false;
            this.imageBoxWarning.Click += new System.EventHandler(this.imaViewer_Click);
            this.imageBoxWarning.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // textFieldQuantity
            // 
            this.textFieldQuantity.BackColor = System.Drawing.Color.Transparent;
            this.textFieldQuantity.CaretBackgroundColor = System.Drawing.Color.White;
            this.textFieldQuantity.CaretColor = System.Drawing.Color.Black;
            this.textFieldQuantity.CaretHeight = 20;
            this.textFieldQuantity.CaretPosition = 0;
            this.textFieldQuantity.CaretWidth = 2;
            this.textFieldQuantity.DatabaseKey = "TN8ImageCellXL.QuantityFieldBackground";
            this.textFieldQuantity.ForeColor = System.Drawing.Color.White;
            this.textFieldQuantity.Location = new System.Drawing.Point(55, 376);
            this.textFieldQuantity.Name = "textFieldQuantity";
            this.textFieldQuantity.Size = new System.Drawing.Size(53, 26);
            this.textFieldQuantity.SpaceWidth = 6;
            this.textFieldQuantity.TabIndex = 3;
            this.textFieldQuantity.TextAlign = ContentAlignment.MiddleCenter;
            this.textFieldQuantity.TextAlignLocked = false;
            this.textFieldQuantity.TextColorKey = "ImageCell.Quantity";
            this.textFieldQuantity.TextDatabaseKey = "";
            this.textFieldQuantity.TextFontCategory = TextCategory.ButtonFont;
            this.textFieldQuantity.TextMargin = 5;
            this.textFieldQuantity.TextOpacity = ((byte)(255));
            this.textFieldQuantity.TextTrimming = StringTrimming.Word;
            this.textFieldQuantity.TextUseParentText = true;
            this.textFieldQuantity.Click += new System.EventHandler(this.imaViewer_Click);
            this.textFieldQuantity.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // imageButtonQuantityUp
            // 
            this.imageButtonQuantityUp.AutoClickEnabled = true;
            this.imageButtonQuantityUp.AutoClicksPerSecond = 10F;
            this.imageButtonQuantityUp.DatabaseKey = "TN8ImageCellXL.QuantityUp";
            this.imageButtonQuantityUp.FontCategory = TextCategory.ButtonFont;
            this.imageButtonQuantityUp.Hilighted = false;
            this.imageButtonQuantityUp.IdentifierForControl = null;
            this.imageButtonQuantityUp.Location = new System.Drawing.Point(55, 328);
            this.imageButtonQuantityUp.Name = "imageButtonQuantityUp";
            this.imageButtonQuantityUp.SecureLogging = false;
            this.imageButtonQuantityUp.Size = new System.Drawing.Size(55, 46);
            this.imageButtonQuantityUp.StaticContentControl = true;
            this.imageButtonQuantityUp.TabIndex = 5;
            this.imageButtonQuantityUp.Text = "imageButtonQuantityUp";
            this.imageButtonQuantityUp.TextAlignLocked = false;
            this.imageButtonQuantityUp.TextColorKey = null;
            this.imageButtonQuantityUp.TextDatabaseKey = null;
            this.imageButtonQuantityUp.TextFontCategory = TextCategory.ButtonFont;
            this.imageButtonQuantityUp.TextMargin = 0;
            this.imageButtonQuantityUp.TextOpacity = ((byte)(255));
            this.imageButtonQuantityUp.TextTrimming = StringTrimming.Word;
            this.imageButtonQuantityUp.TextUseParentText = false;
            this.imageButtonQuantityUp.Trimming = StringTrimming.Word;
            this.imageButtonQuantityUp.AutoClick += new System.EventHandler(this.imageButtonQuantityUp_Click);
            this.imageButtonQuantityUp.Click += new System.EventHandler(this.imageButtonQuantityUp_Click);
            this.imageButtonQuantityUp.MouseUp += new MouseEventHandler(imageButtonQuantityUp_MouseUp);
            // 
            // imageButtonQuantityDown
            // 
            this.imageButtonQuantityDown.AutoClickEnabled = true;
            this.imageButtonQuantityDown.AutoClicksPerSecond = 10F;
            this.imageButtonQuantityDown.DatabaseKey = "TN8ImageCellXL.QuantityDown";
            this.imageButtonQuantityDown.FontCategory = TextCategory.ButtonFont;
            this.imageButtonQuantityDown.Hilighted = false;
            this.imageButtonQuantityDown.IdentifierForControl = null;
            this.imageButtonQuantityDown.Location = new System.Drawing.Point(55, 405);
            this.imageButtonQuantityDown.Name = "imageButtonQuantityDown";
            this.imageButtonQuantityDown.SecureLogging = false;
            this.imageButtonQuantityDown.Size = new System.Drawing.Size(55, 46);
            this.imageButtonQuantityDown.StaticContentControl = true;
            this.imageButtonQuantityDown.TabIndex = 6;
            this.imageButtonQuantityDown.Text = "imageButtonQuantityDown";
            this.imageButtonQuantityDown.TextAlignLocked = false;
            this.imageButtonQuantityDown.TextColorKey = null;
            this.imageButtonQuantityDown.TextDatabaseKey = null;
            this.imageButtonQuantityDown.TextFontCategory = TextCategory.ButtonFont;
            this.imageButtonQuantityDown.TextMargin = 0;
            this.imageButtonQuantityDown.TextOpacity = ((byte)(255));
            this.imageButtonQuantityDown.TextTrimming = StringTrimming.Word;
            this.imageButtonQuantityDown.TextUseParentText = false;
            this.imageButtonQuantityDown.Trimming = StringTrimming.Word;
            this.imageButtonQuantityDown.AutoClick += new System.EventHandler(this.imageButtonQuantityDown_Click);
            this.imageButtonQuantityDown.Click += new System.EventHandler(this.imageButtonQuantityDown_Click);
            this.imageButtonQuantityDown.MouseUp += new MouseEventHandler(imageButtonQuantityDown_MouseUp);
            // 
            // transparentLabelFilename
            // 
            this.transparentLabelFilename.DatabaseKey = null;
            this.transparentLabelFilename.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelFilename.FontCategory = TextCategory.ImageCellFilename;
            this.transparentLabelFilename.ForeColor = System.Drawing.Color.White;
            this.transparentLabelFilename.IdentifierForControl = null;
            this.transparentLabelFilename.Location = new System.Drawing.Point(44, 10);
            this.transparentLabelFilename.Name = "transparentLabelFilename";
            this.transparentLabelFilename.Size = new System.Drawing.Size(208, 25);
            this.transparentLabelFilename.StaticContentControl = true; 
            this.transparentLabelFilename.TabIndex = 9;
            this.transparentLabelFilename.Text = "transparentLabel1isjusttoolong!";
            this.transparentLabelFilename.TextAlign = ContentAlignment.TopCenter;
            this.transparentLabelFilename.TextAlignLocked = true;
            this.transparentLabelFilename.TextColorKey = "ImageCell.Filename";
            this.transparentLabelFilename.TextDatabaseKey = null;
            this.transparentLabelFilename.TextFontCategory = TextCategory.ImageCellFilename;
            this.transparentLabelFilename.TextMargin = 0;
            this.transparentLabelFilename.TextOpacity = ((byte)(255));
            this.transparentLabelFilename.TextTrimming = StringTrimming.EllipsisPath;
            this.transparentLabelFilename.TextUseParentText = true;
            this.transparentLabelFilename.Trimming = StringTrimming.EllipsisPath;
            this.transparentLabelFilename.UseMnemonic = false;
            this.transparentLabelFilename.Click += new System.EventHandler(this.imaViewer_Click);
            this.transparentLabelFilename.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // transparentLabelID
            // 
            this.transparentLabelID.DatabaseKey = null;
            this.transparentLabelID.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelID.FontCategory = TextCategory.ImageCellID;
            this.transparentLabelID.ForeColor = System.Drawing.Color.White;
            this.transparentLabelID.IdentifierForControl = null;
            this.transparentLabelID.Location = new System.Drawing.Point(246, 10);
            this.transparentLabelID.Name = "transparentLabelID";
            this.transparentLabelID.Size = new System.Drawing.Size(46, 25);
            this.transparentLabelID.StaticContentControl = true;
            this.transparentLabelID.TabIndex = 10;
            this.transparentLabelID.Text = "1999A";
            this.transparentLabelID.TextAlign = ContentAlignment.TopRight;
            this.transparentLabelID.TextAlignLocked = true;
            this.transparentLabelID.TextColorKey = "ImageCell.ID";
            this.transparentLabelID.TextDatabaseKey = null;
            this.transparentLabelID.TextFontCategory = TextCategory.ImageCellID;
            this.transparentLabelID.TextMargin = 0;
            this.transparentLabelID.TextOpacity = ((byte)(255));
            this.transparentLabelID.TextTrimming = StringTrimming.Word;
            this.transparentLabelID.TextUseParentText = true;
            this.transparentLabelID.Trimming = StringTrimming.Word;
            this.transparentLabelID.Click += new System.EventHandler(this.imaViewer_Click);
            this.transparentLabelID.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // imaViewer
            // 
            this.imaViewer.BackColor = System.Drawing.Color.SteelBlue;
            this.imaViewer.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imaViewer.ForeColor = System.Drawing.Color.White;
            this.imaViewer.Location = new System.Drawing.Point(28, 38);
            this.imaViewer.Name = "imaViewer";
            this.imaViewer.Size = new System.Drawing.Size(243, 243);
            this.imaViewer.TabIndex = 11;
            this.imaViewer.Click += new System.EventHandler(this.imaViewer_Click);
            this.imaViewer.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // transparentLabelPleaseWait
            // 
            this.transparentLabelPleaseWait.DatabaseKey = "TN6ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelPleaseWait.FontCategory = TextCategory.Medium;
            this.transparentLabelPleaseWait.ForeColor = System.Drawing.Color.White;
            this.transparentLabelPleaseWait.IdentifierForControl = null;
            this.transparentLabelPleaseWait.Location = new System.Drawing.Point(28, 38);
            this.transparentLabelPleaseWait.Name = "transparentLabelPleaseWait";
            this.transparentLabelPleaseWait.Size = new System.Drawing.Size(243, 243);
            this.transparentLabelPleaseWait.StaticContentControl = true;
            this.transparentLabelPleaseWait.TabIndex = 12;
            this.transparentLabelPleaseWait.Text = "label";
            this.transparentLabelPleaseWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.transparentLabelPleaseWait.TextAlignLocked = false;
            this.transparentLabelPleaseWait.TextColorKey = "ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.TextDatabaseKey = "TN6ImageCell.PleaseWait";
            this.transparentLabelPleaseWait.TextFontCategory = TextCategory.Medium;
            this.transparentLabelPleaseWait.TextMargin = 0;
            this.transparentLabelPleaseWait.TextOpacity = ((byte)(255));
            this.transparentLabelPleaseWait.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.TextUseParentText = true;
            this.transparentLabelPleaseWait.Trimming = System.Drawing.StringTrimming.Word;
            this.transparentLabelPleaseWait.Visible = false;
            this.transparentLabelPleaseWait.Click += new System.EventHandler(this.imaViewer_Click);
            this.transparentLabelPleaseWait.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // imageBoxVideoGlyph
            // 
            this.imageBoxVideoGlyph.DatabaseKey = "TN8ImageCellXL.VideoGlyphMedium";
            this.imageBoxVideoGlyph.IdentifierForControl = "TN8ImageCellXL.VideoGlyphMedium";
            this.imageBoxVideoGlyph.Location = new System.Drawing.Point(105, 121);
            this.imageBoxVideoGlyph.Name = "imageBoxVideoGlyph";
            this.imageBoxVideoGlyph.Size = new System.Drawing.Size(87, 74);
            this.imageBoxVideoGlyph.StaticContentControl = false;
            this.imageBoxVideoGlyph.TabIndex = 16;
            this.imageBoxVideoGlyph.Visible = false;
            this.imageBoxVideoGlyph.Click += new System.EventHandler(this.imaViewer_Click);
            this.imageBoxVideoGlyph.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // imageButtonExtractVideo
            // 
            this.imageButtonExtractVideo.ButtonSize = new Size(137, 58);
            this.imageButtonExtractVideo.Checked = false;
            this.imageButtonExtractVideo.DatabaseKey = "TN8ImageCellXL.ExtractVideo";
            this.imageButtonExtractVideo.FontCategory =  TextCategory.ButtonFont;
            this.imageButtonExtractVideo.Hilighted = false;
            this.imageButtonExtractVideo.IdentifierForControl = null;
            this.imageButtonExtractVideo.Location = new System.Drawing.Point(136, 326);
            this.imageButtonExtractVideo.Name = "imageButtonExtractVideo";
            this.imageButtonExtractVideo.SecureLogging = false;
            this.imageButtonExtractVideo.Size = new System.Drawing.Size(150, 130);
            this.imageButtonExtractVideo.StaticContentControl = true;
            this.imageButtonExtractVideo.TabIndex = 18;
            this.imageButtonExtractVideo.Text = "imageButtonExtractVideo";
            this.imageButtonExtractVideo.TextAlignLocked = false;
            this.imageButtonExtractVideo.TextColorKey = "Dialog.ButtonText";
            this.imageButtonExtractVideo.TextDatabaseKey = "TN6ImageCell.Extract";
            this.imageButtonExtractVideo.TextFontCategory = TextCategory.ButtonFont;
            this.imageButtonExtractVideo.TextImageRelation = TextImageRelation.ImageAboveText;
            this.imageButtonExtractVideo.TextMargin = 0;
            this.imageButtonExtractVideo.TextOpacity = ((byte)(255));
            this.imageButtonExtractVideo.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonExtractVideo.TextUseParentText = false;
            this.imageButtonExtractVideo.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonExtractVideo.UseVisualStyleBackColor = true;
            this.imageButtonExtractVideo.Visible = false;
            this.imageButtonExtractVideo.Click += new System.EventHandler(this.imageButtonExtractVideo_Click);
            // 
            // imageButtonEdits
            // 
            this.imageButtonEdits.ButtonSize = new Size(139, 59);
            this.imageButtonEdits.Checked = false;
            this.imageButtonEdits.DatabaseKey = "TN8ImageCellXL.EditsEnlargements";
            this.imageButtonEdits.FontCategory = TextCategory.ButtonFont;
            this.imageButtonEdits.Hilighted = false;
            this.imageButtonEdits.IdentifierForControl = null;
            this.imageButtonEdits.Location = new System.Drawing.Point(136, 326);
            this.imageButtonEdits.Name = "imageButtonEdits";
            this.imageButtonEdits.SecureLogging = false;
            this.imageButtonEdits.Size = new System.Drawing.Size(150, 130);
            this.imageButtonEdits.StaticContentControl = true;
            this.imageButtonEdits.TabIndex = 19;
            this.imageButtonEdits.Text = "imageButtonEdits";
            this.imageButtonEdits.TextAlignLocked = false;
            this.imageButtonEdits.TextColorKey = "Dialog.ButtonText";
            this.imageButtonEdits.TextDatabaseKey = "FormBatchSelectTN.EditsAndEnlargements";
            this.imageButtonEdits.TextFontCategory = TextCategory.ButtonFont;
            this.imageButtonEdits.TextImageRelation = TextImageRelation.ImageAboveText;
            this.imageButtonEdits.TextMargin = 0;
            this.imageButtonEdits.TextOpacity = ((byte)(255));
            this.imageButtonEdits.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonEdits.TextUseParentText = false;
            this.imageButtonEdits.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonEdits.UseVisualStyleBackColor = true;
            this.imageButtonEdits.DoubleClick += new System.EventHandler(this.imageButtonEdits_Click);
            this.imageButtonEdits.Click += new System.EventHandler(this.imageButtonEdits_Click);
            // 
            // imageButtonRotate
            // 
            this.imageButtonRotate.ButtonSize = new Size(137, 58);
            this.imageButtonRotate.Checked = false;
            this.imageButtonRotate.DatabaseKey = "TN8ImageCellXL.RotateRight";
            this.imageButtonRotate.FontCategory = TextCategory.ButtonFont;
            this.imageButtonRotate.Hilighted = false;
            this.imageButtonRotate.IdentifierForControl = null;
            this.imageButtonRotate.Location = new System.Drawing.Point(12, 326);
            this.imageButtonRotate.Name = "imageButtonRotate";
            this.imageButtonRotate.SecureLogging = false;
            this.imageButtonRotate.Size = new System.Drawing.Size(126, 130);
            this.imageButtonRotate.StaticContentControl = true;
            this.imageButtonRotate.TabIndex = 20;
            this.imageButtonRotate.Text = "imageButtonRotate";
            this.imageButtonRotate.TextAlignLocked = false;
            this.imageButtonRotate.TextColorKey = "Dialog.ButtonText";
            this.imageButtonRotate.TextDatabaseKey = "FormBatchCustomSelect2.RotateButton";
            this.imageButtonRotate.TextFontCategory = TextCategory.ButtonFont;
            this.imageButtonRotate.TextImageRelation = TextImageRelation.ImageAboveText;
            this.imageButtonRotate.TextMargin = 0;
            this.imageButtonRotate.TextOpacity = ((byte)(255));
            this.imageButtonRotate.TextTrimming = System.Drawing.StringTrimming.Word;
            this.imageButtonRotate.TextUseParentText = false;
            this.imageButtonRotate.Trimming = System.Drawing.StringTrimming.Word;
            this.imageButtonRotate.UseVisualStyleBackColor = true;
            this.imageButtonRotate.Click += new System.EventHandler(this.imageButtonRotate_Click);
            // 
            // transparentLabelVideoTime
            // 
            this.transparentLabelVideoTime.DatabaseKey = null;
            this.transparentLabelVideoTime.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelVideoTime.FontCategory = TextCategory.ButtonFont;
            this.transparentLabelVideoTime.ForeColor = System.Drawing.Color.White;
            this.transparentLabelVideoTime.IdentifierForControl = null;
            this.transparentLabelVideoTime.Location = new System.Drawing.Point(62, 291);
            this.transparentLabelVideoTime.Name = "transparentLabelVideoTime";
            this.transparentLabelVideoTime.Size = new System.Drawing.Size(185, 19);
            this.transparentLabelVideoTime.StaticContentControl = true;
            this.transparentLabelVideoTime.TabIndex = 21;
            this.transparentLabelVideoTime.Text = "transparentLabelVideoTime";
            this.transparentLabelVideoTime.TextAlign = ContentAlignment.TopCenter;
            this.transparentLabelVideoTime.TextAlignLocked = false;
            this.transparentLabelVideoTime.TextColorKey = "ImageCell.Quantity";
            this.transparentLabelVideoTime.TextDatabaseKey = null;
            this.transparentLabelVideoTime.TextFontCategory = TextCategory.ButtonFont;
            this.transparentLabelVideoTime.TextMargin = 0;
            this.transparentLabelVideoTime.TextOpacity = ((byte)(255));
            this.transparentLabelVideoTime.TextTrimming = StringTrimming.Word;
            this.transparentLabelVideoTime.TextUseParentText = true;
            this.transparentLabelVideoTime.Trimming = StringTrimming.Word;
            this.transparentLabelVideoTime.Click += new System.EventHandler(this.imaViewer_Click);
            this.transparentLabelVideoTime.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // transparentLabelProduct
            // 
            this.transparentLabelProduct.DatabaseKey = null;
            this.transparentLabelProduct.Font = new System.Drawing.Font("Arial", 10F);
            this.transparentLabelProduct.FontCategory = TextCategory.ProductInfo;
            this.transparentLabelProduct.ForeColor = System.Drawing.Color.White;
            this.transparentLabelProduct.IdentifierForControl = null;
            this.transparentLabelProduct.Location = new System.Drawing.Point(59, 284);
            this.transparentLabelProduct.Name = "transparentLabelProduct";
            this.transparentLabelProduct.Size = new System.Drawing.Size(185, 39);
            this.transparentLabelProduct.StaticContentControl = true;
            this.transparentLabelProduct.TabIndex = 22;
            this.transparentLabelProduct.Text = "transparentLabelProduct";
            this.transparentLabelProduct.TextAlign = ContentAlignment.MiddleCenter;
            this.transparentLabelProduct.TextAlignLocked = false;
            this.transparentLabelProduct.TextColorKey = "ImageCell.Quantity";
            this.transparentLabelProduct.TextDatabaseKey = null;
            this.transparentLabelProduct.TextFontCategory = TextCategory.ProductInfo;
            this.transparentLabelProduct.TextMargin = 0;
            this.transparentLabelProduct.TextOpacity = ((byte)(255));
            this.transparentLabelProduct.TextTrimming = StringTrimming.Word;
            this.transparentLabelProduct.TextUseParentText = true;
            this.transparentLabelProduct.Trimming = StringTrimming.Word;
            this.transparentLabelProduct.Click += new System.EventHandler(this.imaViewer_Click);
            this.transparentLabelProduct.DoubleClick += new System.EventHandler(this.imaViewer_Click);
            // 
            // TN8ImageCellXL
            // 
            this.Controls.Add(this.transparentLabelID);
            this.Controls.Add(this.imageButtonQuantityUp);
            this.Controls.Add(this.imageButtonQuantityDown);
            this.Controls.Add(this.transparentLabelProduct);
            this.Controls.Add(this.transparentLabelVideoTime);
            this.Controls.Add(this.imageButtonRotate);
            this.Controls.Add(this.imageButtonEdits);
            this.Controls.Add(this.imageButtonExtractVideo);
            this.Controls.Add(this.imageBoxVideoGlyph);
            this.Controls.Add(this.transparentLabelFilename);
            this.Controls.Add(this.imageBoxWarning);
            this.Controls.Add(this.imageBoxSelectionBox);
            this.Controls.Add(this.imaViewer);
            this.Controls.Add(this.textFieldQuantity);
            this.Controls.Add(this.transparentLabelPleaseWait);
            this.Controls.Add(this.imageBoxBackground);
            this.Name = "TN8ImageCellXL";
            this.Size = new System.Drawing.Size(303, 483);
            this.ResumeLayout(false);
        }       
                      
    }
}
