using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.ImageEdit
{
    partial class FormAutoCollageCompositionXL
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ImaCompositionEditor pagePreviewComposition;
        private System.Windows.Forms.ProgressBar progressBar;
        private TransparentLabel pageLayoutLbl;
        private ImageButtonWithLabel editPictureBtn;
        private ImageButtonWithLabel effectsBtn;
        private ImageButtonWithLabel editPageBtn;
        private ImageButtonWithLabel addPageTextBtn;
        private ImageButtonWithLabel makeSmallerBtn;
        private ImageButtonWithLabel makeBiggerBtn;
        private ImageButtonWithLabel changeLayoutBtn;
        private ImageButtonWithLabel undoBtn;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.pagePreviewComposition = new ImaCompositionEditor();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.pageLayoutLbl = new TransparentLabel();
            this.editPictureBtn = new ImageButtonWithLabel();
            this.effectsBtn = new ImageButtonWithLabel();
            this.editPageBtn = new ImageButtonWithLabel();
            this.addPageTextBtn = new ImageButtonWithLabel();
            this.makeSmallerBtn = new ImageButtonWithLabel();
            this.makeBiggerBtn = new ImageButtonWithLabel();
            this.changeLayoutBtn = new ImageButtonWithLabel();
            this.undoBtn = new ImageButtonWithLabel();
            this.SuspendLayout();
            // 
            // pagePreviewComposition
            // 
            this.pagePreviewComposition.ActiveLayerCorners = ImaCompositionEditor.LayerCorners.All;
            this.pagePreviewComposition.BackColor = System.Drawing.Color.White;
            this.pagePreviewComposition.DefaultDropShadowAngle = 135F;
            this.pagePreviewComposition.DefaultDropShadowBlurWidth = 0.01F;
            this.pagePreviewComposition.DefaultDropShadowColor = System.Drawing.Color.Black;
            this.pagePreviewComposition.DefaultDropShadowOffset = 0.01F;
            this.pagePreviewComposition.DefaultDropShadowOpacity = 0.5F;
            this.pagePreviewComposition.DefaultLocationLimitMode = ImaCompositionEditor.LocationLimitMode.None;
            this.pagePreviewComposition.DefaultPrimaryLayerRoiTreatment = ImaCompositionEditor.PrimaryLayerRoiTreatment.ApplyConstraints;
            this.pagePreviewComposition.DefaultScaleApplicationMode = ScaleApplicationMode.Post;
            this.pagePreviewComposition.DefaultScaleLimitMode = ImaCompositionEditor.ScaleLimitMode.FillBoundaries;
            this.pagePreviewComposition.DefaultSolidMarginColor = System.Drawing.Color.White;
            this.pagePreviewComposition.DefaultSolidMarginCropBias = 0.2F;
            this.pagePreviewComposition.DefaultSolidMarginWidth = 0.005F;
            this.pagePreviewComposition.DisabledColor = System.Drawing.Color.FromArgb(128, 128, 128, 128);
            this.pagePreviewComposition.ForeColor = System.Drawing.Color.White;
            this.pagePreviewComposition.HighlightWidth = 3F;
            this.pagePreviewComposition.HilightColor = System.Drawing.Color.Red;
            this.pagePreviewComposition.LayerHitTestMode = ImaCompositionEditor.HitTestMode.OpaqueLayerHitTest;
            this.pagePreviewComposition.Location = new System.Drawing.Point(312, 158);
            this.pagePreviewComposition.MinimumContentRoiWH = 0F;
            this.pagePreviewComposition.MinimumLayerRoiWH = 0.5F;
            this.pagePreviewComposition.MouseWheelMode = ImaCompositionEditor.WheelMode.Zoom;
            this.pagePreviewComposition.MouseWheelRotateSnaps = false;
            this.pagePreviewComposition.Name = "pagePreviewComposition";
            this.pagePreviewComposition.RoiPanFactor = 0.1F;
            this.pagePreviewComposition.RotateSnapDegrees = 0F;
            this.pagePreviewComposition.Selectable = true;
            this.pagePreviewComposition.SelectionHilightVisibility = ImaCompositionEditor.HilightVisibility.Always;
            this.pagePreviewComposition.SelectNextLayerOnClick = ImaCompositionEditor.SelectNextLayerOnClickMode.Never;
            this.pagePreviewComposition.ShiftFactor = 0.01F;
            this.pagePreviewComposition.Size = new System.Drawing.Size(854, 854);
            this.pagePreviewComposition.SizeHandleDimension = 25;
            this.pagePreviewComposition.TabIndex = 8;
            this.pagePreviewComposition.Text = "pagePreviewComposition";
            this.pagePreviewComposition.ZoomFactor = 1.05F;
            this.pagePreviewComposition.LayerChanged += new ImaCompositionEditor.LayerChangedEvent(this.pagePreviewComposition_LayerChanged);
            this.pagePreviewComposition.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pagePreviewComposition_MouseDown);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(432, 560);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(643, 33);
            this.progressBar.TabIndex = 27;
            // 
            // pageLayoutLbl
            // 
            this.pageLayoutLbl.DatabaseKey = "PhotoBook.CreatingPageLayouts";
            this.pageLayoutLbl.Font = new System.Drawing.Font("Arial", 10F);
            this.pageLayoutLbl.FontCategory = TextCategory.Instructions;
            this.pageLayoutLbl.ForeColor = System.Drawing.Color.White;
            this.pageLayoutLbl.IdentifierForControl = null;
            this.pageLayoutLbl.Location = new System.Drawing.Point(455, 605);
            this.pageLayoutLbl.Name = "pageLayoutLbl";
            this.pageLayoutLbl.Size = new System.Drawing.Size(604, 62);
            this.pageLayoutLbl.StaticContentControl = true;
            this.pageLayoutLbl.TabIndex = 28;
            this.pageLayoutLbl.Text = "pageLayoutLbl";
            this.pageLayoutLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.pageLayoutLbl.TextAlignLocked = false;
            this.pageLayoutLbl.TextColorKey = null;
            this.pageLayoutLbl.TextDatabaseKey = "PhotoBook.CreatingPageLayouts";
            this.pageLayoutLbl.TextFontCategory = TextCategory.Instructions;
            this.pageLayoutLbl.TextMargin = 0;
            this.pageLayoutLbl.TextOpacity = 255;
            this.pageLayoutLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.pageLayoutLbl.TextUseParentText = true;
            this.pageLayoutLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // editPictureBtn
            // 
            this.editPictureBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.editPictureBtn.Checked = false;
            this.editPictureBtn.DatabaseKey = "Edit.EditPicture";
            this.editPictureBtn.FontCategory = TextCategory.ButtonLabel;
            this.editPictureBtn.Hilighted = false;
            this.editPictureBtn.IdentifierForControl = null;
            this.editPictureBtn.Location = new System.Drawing.Point(1716, 643);
            this.editPictureBtn.Name = "editPictureBtn";
            this.editPictureBtn.SecureLogging = false;
            this.editPictureBtn.Size = new System.Drawing.Size(186, 159);
            this.editPictureBtn.StaticContentControl = true;
            this.editPictureBtn.TabIndex = 99;
            this.editPictureBtn.Text = "editPictureBtn";
            this.editPictureBtn.TextAlignLocked = false;
            this.editPictureBtn.TextColorKey = "Form.SmallButtonLabel";
            this.editPictureBtn.TextDatabaseKey = "Edit.EditPicture";
            this.editPictureBtn.TextFontCategory = TextCategory.ButtonLabel;
            this.editPictureBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.editPictureBtn.TextMargin = 0;
            this.editPictureBtn.TextOpacity = 255;
            this.editPictureBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editPictureBtn.TextUseParentText = false;
            this.editPictureBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.editPictureBtn.UseVisualStyleBackColor = true;
            this.editPictureBtn.Click += new System.EventHandler(this.editPictureBtn_Click);
            // 
            // effectsBtn
            // 
            this.effectsBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.effectsBtn.Checked = false;
            this.effectsBtn.DatabaseKey = "Edit.Effects";
            this.effectsBtn.FontCategory = TextCategory.ButtonLabel;
            this.effectsBtn.Hilighted = false;
            this.effectsBtn.IdentifierForControl = null;
            this.effectsBtn.Location = new System.Drawing.Point(1716, 828);
            this.effectsBtn.Name = "effectsBtn";
            this.effectsBtn.SecureLogging = false;
            this.effectsBtn.Size = new System.Drawing.Size(186, 159);
            this.effectsBtn.StaticContentControl = true;
            this.effectsBtn.TabIndex = 100;
            this.effectsBtn.Text = "effectsBtn";
            this.effectsBtn.TextAlignLocked = false;
            this.effectsBtn.TextColorKey = "Form.SmallButtonLabel";
            this.effectsBtn.TextDatabaseKey = "PhotoBook.Effects";
            this.effectsBtn.TextFontCategory = TextCategory.ButtonLabel;
            this.effectsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.effectsBtn.TextMargin = 0;
            this.effectsBtn.TextOpacity = 255;
            this.effectsBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.effectsBtn.TextUseParentText = false;
            this.effectsBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.effectsBtn.UseVisualStyleBackColor = true;
            this.effectsBtn.Click += new System.EventHandler(this.effectsBtn_Click);
            // 
            // editPageBtn
            // 
            this.editPageBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.editPageBtn.Checked = false;
            this.editPageBtn.DatabaseKey = "PhotoBook.EditPage";
            this.editPageBtn.FontCategory = TextCategory.ButtonLabel;
            this.editPageBtn.Hilighted = false;
            this.editPageBtn.IdentifierForControl = null;
            this.editPageBtn.Location = new System.Drawing.Point(1506, 828);
            this.editPageBtn.Name = "editPageBtn";
            this.editPageBtn.SecureLogging = false;
            this.editPageBtn.Size = new System.Drawing.Size(186, 159);
            this.editPageBtn.StaticContentControl = true;
            this.editPageBtn.TabIndex = 101;
            this.editPageBtn.Text = "editPageBtn";
            this.editPageBtn.TextAlignLocked = false;
            this.editPageBtn.TextColorKey = "Form.SmallButtonLabel";
            this.editPageBtn.TextDatabaseKey = "PhotoBook.EditPage";
            this.editPageBtn.TextFontCategory = TextCategory.ButtonLabel;
            this.editPageBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.editPageBtn.TextMargin = 0;
            this.editPageBtn.TextOpacity = 255;
            this.editPageBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.editPageBtn.TextUseParentText = false;
            this.editPageBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.editPageBtn.UseVisualStyleBackColor = true;
            this.editPageBtn.Click += new System.EventHandler(this.editPageBtn_Click);
            // 
            // addPageTextBtn
            // 
            this.addPageTextBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.addPageTextBtn.Checked = false;
            this.addPageTextBtn.DatabaseKey = "Edit.AddText";
            this.addPageTextBtn.FontCategory = TextCategory.ButtonLabel;
            this.addPageTextBtn.Hilighted = false;
            this.addPageTextBtn.IdentifierForControl = null;
            this.addPageTextBtn.Location = new System.Drawing.Point(1506, 643);
            this.addPageTextBtn.Name = "addPageTextBtn";
            this.addPageTextBtn.SecureLogging = false;
            this.addPageTextBtn.Size = new System.Drawing.Size(186, 159);
            this.addPageTextBtn.StaticContentControl = true;
            this.addPageTextBtn.TabIndex = 102;
            this.addPageTextBtn.Text = "addPageTextBtn";
            this.addPageTextBtn.TextAlignLocked = false;
            this.addPageTextBtn.TextColorKey = "Form.SmallButtonLabel";
            this.addPageTextBtn.TextDatabaseKey = "PhotoBook.AddTextToPage";
            this.addPageTextBtn.TextFontCategory = TextCategory.ButtonLabel;
            this.addPageTextBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.addPageTextBtn.TextMargin = 0;
            this.addPageTextBtn.TextOpacity = 255;
            this.addPageTextBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.addPageTextBtn.TextUseParentText = false;
            this.addPageTextBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.addPageTextBtn.UseVisualStyleBackColor = true;
            this.addPageTextBtn.Click += new System.EventHandler(this.addPageTextBtn_Click);
            // 
            // makeSmallerBtn
            // 
            this.makeSmallerBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.makeSmallerBtn.Checked = false;
            this.makeSmallerBtn.DatabaseKey = "FormBorderCompositionEditPanel2.PictureSmaller";
            this.makeSmallerBtn.FontCategory = TextCategory.ButtonLabel;
            this.makeSmallerBtn.Hilighted = false;
            this.makeSmallerBtn.IdentifierForControl = null;
            this.makeSmallerBtn.Location = new System.Drawing.Point(1716, 459);
            this.makeSmallerBtn.Name = "makeSmallerBtn";
            this.makeSmallerBtn.SecureLogging = false;
            this.makeSmallerBtn.Size = new System.Drawing.Size(186, 159);
            this.makeSmallerBtn.StaticContentControl = true;
            this.makeSmallerBtn.TabIndex = 103;
            this.makeSmallerBtn.Text = "makeSmallerBtn";
            this.makeSmallerBtn.TextAlignLocked = false;
            this.makeSmallerBtn.TextColorKey = "Form.SmallButtonLabel";
            this.makeSmallerBtn.TextDatabaseKey = "Collage.SmallerPicture";
            this.makeSmallerBtn.TextFontCategory = TextCategory.ButtonLabel;
            this.makeSmallerBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.makeSmallerBtn.TextMargin = 0;
            this.makeSmallerBtn.TextOpacity = 255;
            this.makeSmallerBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.makeSmallerBtn.TextUseParentText = false;
            this.makeSmallerBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.makeSmallerBtn.UseVisualStyleBackColor = true;
            this.makeSmallerBtn.Click += new System.EventHandler(this.makeSmallerBtn_Click);
            // 
            // makeBiggerBtn
            // 
            this.makeBiggerBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.makeBiggerBtn.Checked = false;
            this.makeBiggerBtn.DatabaseKey = "FormBorderCompositionEditPanel2.PictureBigger";
            this.makeBiggerBtn.FontCategory = TextCategory.ButtonLabel;
            this.makeBiggerBtn.Hilighted = false;
            this.makeBiggerBtn.IdentifierForControl = null;
            this.makeBiggerBtn.Location = new System.Drawing.Point(1506, 459);
            this.makeBiggerBtn.Name = "makeBiggerBtn";
            this.makeBiggerBtn.SecureLogging = false;
            this.makeBiggerBtn.Size = new System.Drawing.Size(186, 159);
            this.makeBiggerBtn.StaticContentControl = true;
            this.makeBiggerBtn.TabIndex = 104;
            this.makeBiggerBtn.Text = "makeBiggerBtn";
            this.makeBiggerBtn.TextAlignLocked = false;
            this.makeBiggerBtn.TextColorKey = "Form.SmallButtonLabel";
            this.makeBiggerBtn.TextDatabaseKey = "Collage.BiggerPicture";
            this.makeBiggerBtn.TextFontCategory = TextCategory.ButtonLabel;
            this.makeBiggerBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.makeBiggerBtn.TextMargin = 0;
            this.makeBiggerBtn.TextOpacity = 255;
            this.makeBiggerBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.makeBiggerBtn.TextUseParentText = false;
            this.makeBiggerBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.makeBiggerBtn.UseVisualStyleBackColor = true;
            this.makeBiggerBtn.Click += new System.EventHandler(this.makeBiggerBtn_Click);
            // 
            // changeLayoutBtn
            // 
            this.changeLayoutBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.changeLayoutBtn.Checked = false;
            this.changeLayoutBtn.DatabaseKey = "FormComboLayout.changeLayout";
            this.changeLayoutBtn.FontCategory = TextCategory.ButtonLabel;
            this.changeLayoutBtn.Hilighted = false;
            this.changeLayoutBtn.IdentifierForControl = null;
            this.changeLayoutBtn.Location = new System.Drawing.Point(1506, 270);
            this.changeLayoutBtn.Name = "changeLayoutBtn";
            this.changeLayoutBtn.SecureLogging = false;
            this.changeLayoutBtn.Size = new System.Drawing.Size(186, 159);
            this.changeLayoutBtn.StaticContentControl = true;
            this.changeLayoutBtn.TabIndex = 105;
            this.changeLayoutBtn.Text = "changeLayoutBtn";
            this.changeLayoutBtn.TextAlignLocked = false;
            this.changeLayoutBtn.TextColorKey = "Form.SmallButtonLabel";
            this.changeLayoutBtn.TextDatabaseKey = "FormComboLayout.ChangeLayout";
            this.changeLayoutBtn.TextFontCategory = TextCategory.ButtonLabel;
            this.changeLayoutBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.changeLayoutBtn.TextMargin = 0;
            this.changeLayoutBtn.TextOpacity = 255;
            this.changeLayoutBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.changeLayoutBtn.TextUseParentText = false;
            this.changeLayoutBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.changeLayoutBtn.UseVisualStyleBackColor = true;
            this.changeLayoutBtn.Click += new System.EventHandler(this.changeLayoutBtn_Click);
            // 
            // undoBtn
            // 
            this.undoBtn.ButtonSize = new System.Drawing.Size(111, 91);
            this.undoBtn.Checked = false;
            this.undoBtn.DatabaseKey = "Edit.Reset";
            this.undoBtn.FontCategory = TextCategory.ButtonLabel;
            this.undoBtn.Hilighted = false;
            this.undoBtn.IdentifierForControl = null;
            this.undoBtn.Location = new System.Drawing.Point(1716, 270);
            this.undoBtn.Name = "undoBtn";
            this.undoBtn.SecureLogging = false;
            this.undoBtn.Size = new System.Drawing.Size(186, 159);
            this.undoBtn.StaticContentControl = true;
            this.undoBtn.TabIndex = 106;
            this.undoBtn.Text = "undoBtn";
            this.undoBtn.TextAlignLocked = false;
            this.undoBtn.TextColorKey = "Form.SmallButtonLabel";
            this.undoBtn.TextDatabaseKey = "ICE_BTN_UNDO";
            this.undoBtn.TextFontCategory = TextCategory.ButtonLabel;
            this.undoBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.undoBtn.TextMargin = 0;
            this.undoBtn.TextOpacity = 255;
            this.undoBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.undoBtn.TextUseParentText = false;
            this.undoBtn.Trimming = System.Drawing.StringTrimming.Word;
            this.undoBtn.UseVisualStyleBackColor = true;
            this.undoBtn.Click += new System.EventHandler(this.undoBtn_Click);
            // 
            // FormAutoCollageCompositionXL
            // 
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.pagePreviewComposition);
            this.Controls.Add(this.undoBtn);
            this.Controls.Add(this.changeLayoutBtn);
            this.Controls.Add(this.makeBiggerBtn);
            this.Controls.Add(this.makeSmallerBtn);
            this.Controls.Add(this.addPageTextBtn);
            this.Controls.Add(this.editPageBtn);
            this.Controls.Add(this.effectsBtn);
            this.Controls.Add(this.editPictureBtn);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.pageLayoutLbl);
            this.Name = "FormAutoCollageCompositionXL";
            this.ScreenTitleTextKey = "FormAutoCollageCompositionXL.ScreenTitle";
            this.Text = "FormAutoCollageCompositionXL";
            this.Controls.SetChildIndex(this.pageLayoutLbl, 0);
            this.Controls.SetChildIndex(this.progressBar, 0);
            this.Controls.SetChildIndex(this.editPictureBtn, 0);
            this.Controls.SetChildIndex(this.effectsBtn, 0);
            this.Controls.SetChildIndex(this.editPageBtn, 0);
            this.Controls.SetChildIndex(this.addPageTextBtn, 0);
            this.Controls.SetChildIndex(this.makeSmallerBtn, 0);
            this.Controls.SetChildIndex(this.makeBiggerBtn, 0);
            this.Controls.SetChildIndex(this.changeLayoutBtn, 0);
            this.Controls.SetChildIndex(this.undoBtn, 0);
            this.Controls.SetChildIndex(this.pagePreviewComposition, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
