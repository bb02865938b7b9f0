namespace Velneto.DPS.Preview2
{
    partial class FormPreviewComposition
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.lblCrop = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnCrop = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblRotateLeft = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblRotateRight = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnRotateRight = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnRotateLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.imaPreview = new Velneto.RetailPlatform.Gui.WinForm.ImaViewer();
            this.editboxEnterText = new Velneto.DPS.AppObjects.ColorfulTextInput();
            this.imgEnterText = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.lblDfltAreaCode = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // dlistView
            // 
            this.dlistView.TextLangLoaded = "Nederlands";
            // 
            // lblCrop
            // 
            this.lblCrop.DatabaseKey = "FormPreviewOrder.lblCrop";
            this.lblCrop.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCrop.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header3;
            this.lblCrop.ForeColor = System.Drawing.Color.White;
            this.lblCrop.IdentifierForControl = null;
            this.lblCrop.Location = new System.Drawing.Point(841, 476);
            this.lblCrop.Name = "lblCrop";
            this.lblCrop.Size = new System.Drawing.Size(80, 45);
            this.lblCrop.StaticContentControl = true;
            this.lblCrop.TabIndex = 369;
            this.lblCrop.Text = "transparentLabel2";
            this.lblCrop.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblCrop.TextAlignLocked = false;
            this.lblCrop.TextColorKey = "";
            this.lblCrop.TextDatabaseKey = "FormPreviewOrder.lblCrop";
            this.lblCrop.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header3;
            this.lblCrop.TextMargin = 0;
            this.lblCrop.TextOpacity = ((byte)(255));
            this.lblCrop.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblCrop.TextUseParentText = true;
            this.lblCrop.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnCrop
            // 
            this.btnCrop.DatabaseKey = "FormPreviewOrder.btnCrop";
            this.btnCrop.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Banner;
            this.btnCrop.Hilighted = false;
            this.btnCrop.IdentifierForControl = null;
            this.btnCrop.Location = new System.Drawing.Point(853, 421);
            this.btnCrop.Name = "btnCrop";
            this.btnCrop.SecureLogging = false;
            this.btnCrop.Size = new System.Drawing.Size(56, 56);
            this.btnCrop.StaticContentControl = true;
            this.btnCrop.TabIndex = 368;
            this.btnCrop.Text = null;
            this.btnCrop.TextAlignLocked = false;
            this.btnCrop.TextColorKey = null;
            this.btnCrop.TextDatabaseKey = null;
            this.btnCrop.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Banner;
            this.btnCrop.TextMargin = 0;
            this.btnCrop.TextOpacity = ((byte)(255));
            this.btnCrop.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnCrop.TextUseParentText = false;
            this.btnCrop.Trimming = System.Drawing.StringTrimming.Word;
            this.btnCrop.Click += new System.EventHandler(this.btnCrop_Click);
            // 
            // lblRotateLeft
            // 
            this.lblRotateLeft.DatabaseKey = "FormPreviewOrder.lblRotateLeft";
            this.lblRotateLeft.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRotateLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header3;
            this.lblRotateLeft.ForeColor = System.Drawing.Color.White;
            this.lblRotateLeft.IdentifierForControl = null;
            this.lblRotateLeft.Location = new System.Drawing.Point(667, 476);
            this.lblRotateLeft.Name = "lblRotateLeft";
            this.lblRotateLeft.Size = new System.Drawing.Size(80, 45);
            this.lblRotateLeft.StaticContentControl = true;
            this.lblRotateLeft.TabIndex = 367;
            this.lblRotateLeft.Text = "transparentLabel5";
            this.lblRotateLeft.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblRotateLeft.TextAlignLocked = false;
            this.lblRotateLeft.TextColorKey = "";
            this.lblRotateLeft.TextDatabaseKey = "FormPreviewOrder.lblRotateLeft";
            this.lblRotateLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header3;
            this.lblRotateLeft.TextMargin = 0;
            this.lblRotateLeft.TextOpacity = ((byte)(255));
            this.lblRotateLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblRotateLeft.TextUseParentText = true;
            this.lblRotateLeft.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblRotateRight
            // 
            this.lblRotateRight.DatabaseKey = "FormPreviewOrder.lblRotateRight";
            this.lblRotateRight.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRotateRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header3;
            this.lblRotateRight.ForeColor = System.Drawing.Color.White;
            this.lblRotateRight.IdentifierForControl = null;
            this.lblRotateRight.Location = new System.Drawing.Point(754, 476);
            this.lblRotateRight.Name = "lblRotateRight";
            this.lblRotateRight.Size = new System.Drawing.Size(80, 45);
            this.lblRotateRight.StaticContentControl = true;
            this.lblRotateRight.TabIndex = 366;
            this.lblRotateRight.Text = "transparentLabel3";
            this.lblRotateRight.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblRotateRight.TextAlignLocked = false;
            this.lblRotateRight.TextColorKey = "";
            this.lblRotateRight.TextDatabaseKey = "FormPreviewOrder.lblRotateRight";
            this.lblRotateRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header3;
            this.lblRotateRight.TextMargin = 0;
            this.lblRotateRight.TextOpacity = ((byte)(255));
            this.lblRotateRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblRotateRight.TextUseParentText = true;
            this.lblRotateRight.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnRotateRight
            // 
            this.btnRotateRight.DatabaseKey = "FormPreviewOrder.btnRotateRight";
            this.btnRotateRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Banner;
            this.btnRotateRight.Hilighted = false;
            this.btnRotateRight.IdentifierForControl = null;
            this.btnRotateRight.Location = new System.Drawing.Point(766, 421);
            this.btnRotateRight.Name = "btnRotateRight";
            this.btnRotateRight.SecureLogging = false;
            this.btnRotateRight.Size = new System.Drawing.Size(56, 56);
            this.btnRotateRight.StaticContentControl = true;
            this.btnRotateRight.TabIndex = 365;
            this.btnRotateRight.Text = null;
            this.btnRotateRight.TextAlignLocked = false;
            this.btnRotateRight.TextColorKey = null;
            this.btnRotateRight.TextDatabaseKey = null;
            this.btnRotateRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Banner;
            this.btnRotateRight.TextMargin = 0;
            this.btnRotateRight.TextOpacity = ((byte)(255));
            this.btnRotateRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnRotateRight.TextUseParentText = false;
            this.btnRotateRight.Trimming = System.Drawing.StringTrimming.Word;
            this.btnRotateRight.Click += new System.EventHandler(this.btnRotateRight_Click);
            // 
            // btnRotateLeft
            // 
            this.btnRotateLeft.DatabaseKey = "FormPreviewOrder.btnRotateLeft";
            this.btnRotateLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Banner;
            this.btnRotateLeft.Hilighted = false;
            this.btnRotateLeft.IdentifierForControl = null;
            this.btnRotateLeft.Location = new System.Drawing.Point(679, 421);
            this.btnRotateLeft.Name = "btnRotateLeft";
            this.btnRotateLeft.SecureLogging = false;
            this.btnRotateLeft.Size = new System.Drawing.Size(56, 56);
            this.btnRotateLeft.StaticContentControl = true;
            this.btnRotateLeft.TabIndex = 364;
            this.btnRotateLeft.Text = null;
            this.btnRotateLeft.TextAlignLocked = false;
            this.btnRotateLeft.TextColorKey = null;
            this.btnRotateLeft.TextDatabaseKey = null;
            this.btnRotateLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Banner;
            this.btnRotateLeft.TextMargin = 0;
            this.btnRotateLeft.TextOpacity = ((byte)(255));
            this.btnRotateLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnRotateLeft.TextUseParentText = false;
            this.btnRotateLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.btnRotateLeft.Click += new System.EventHandler(this.btnRotateLeft_Click);
            // 
            // imaPreview
            // 
            this.imaPreview.AutoScroll = true;
            this.imaPreview.BackColor = System.Drawing.Color.SteelBlue;
            this.imaPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imaPreview.ForeColor = System.Drawing.Color.White;
            this.imaPreview.Location = new System.Drawing.Point(677, 167);
            this.imaPreview.Name = "imaPreview";
            this.imaPreview.Size = new System.Drawing.Size(325, 250);
            this.imaPreview.TabIndex = 370;
            // 
            // editboxEnterText
            // 
            this.editboxEnterText.BackColor = System.Drawing.Color.Black;
            this.editboxEnterText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.editboxEnterText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.editboxEnterText.ForeColor = System.Drawing.Color.White;
            this.editboxEnterText.Location = new System.Drawing.Point(667, 555);
            this.editboxEnterText.MaxLength = 79;
            this.editboxEnterText.Multiline = true;
            this.editboxEnterText.Name = "editboxEnterText";
            this.editboxEnterText.Size = new System.Drawing.Size(346, 71);
            this.editboxEnterText.TabIndex = 373;
            this.editboxEnterText.TextChanged += new System.EventHandler(this.editboxEnterText_TextChanged);
            this.editboxEnterText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.editboxEnterText_KeyDown);
            // 
            // imgEnterText
            // 
            this.imgEnterText.DatabaseKey = "FormOrderSetup.AreaCodeField";
            this.imgEnterText.Location = new System.Drawing.Point(665, 553);
            this.imgEnterText.Name = "imgEnterText";
            this.imgEnterText.Size = new System.Drawing.Size(350, 75);
            this.imgEnterText.TabIndex = 372;
            this.imgEnterText.TabStop = false;
            // 
            // lblDfltAreaCode
            // 
            this.lblDfltAreaCode.DatabaseKey = "FormPreviewComp.lblEnterText";
            this.lblDfltAreaCode.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDfltAreaCode.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header3;
            this.lblDfltAreaCode.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblDfltAreaCode.IdentifierForControl = null;
            this.lblDfltAreaCode.Location = new System.Drawing.Point(667, 521);
            this.lblDfltAreaCode.Name = "lblDfltAreaCode";
            this.lblDfltAreaCode.Size = new System.Drawing.Size(348, 31);
            this.lblDfltAreaCode.StaticContentControl = true;
            this.lblDfltAreaCode.TabIndex = 371;
            this.lblDfltAreaCode.Text = "DfltAreaCodeLbl";
            this.lblDfltAreaCode.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.lblDfltAreaCode.TextAlignLocked = false;
            this.lblDfltAreaCode.TextColorKey = null;
            this.lblDfltAreaCode.TextDatabaseKey = "FormPreviewComp.lblEnterText";
            this.lblDfltAreaCode.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header3;
            this.lblDfltAreaCode.TextMargin = 0;
            this.lblDfltAreaCode.TextOpacity = ((byte)(255));
            this.lblDfltAreaCode.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblDfltAreaCode.TextUseParentText = true;
            this.lblDfltAreaCode.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "FormPreviewComp.lblInstructions";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Header2;
            this.transparentLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(663, 97);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(339, 59);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 374;
            this.transparentLabel1.Text = "DfltAreaCodeLbl";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel1.TextAlignLocked = false;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "FormPreviewComp.lblInstructions";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Header2;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = ((byte)(255));
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormPreviewComposition
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.editboxEnterText);
            this.Controls.Add(this.imgEnterText);
            this.Controls.Add(this.lblDfltAreaCode);
            this.Controls.Add(this.imaPreview);
            this.Controls.Add(this.lblCrop);
            this.Controls.Add(this.btnCrop);
            this.Controls.Add(this.lblRotateLeft);
            this.Controls.Add(this.lblRotateRight);
            this.Controls.Add(this.btnRotateRight);
            this.Controls.Add(this.btnRotateLeft);
            this.Name = "FormPreviewComposition";
            this.Text = "FormPreviewComposition";
            this.Controls.SetChildIndex(this.dlistView, 0);
            this.Controls.SetChildIndex(this.labelOrderNumber, 0);
            this.Controls.SetChildIndex(this.labelViewListTitle, 0);
            this.Controls.SetChildIndex(this.btnSaveOrder, 0);
            this.Controls.SetChildIndex(this.btnDeleteOrder, 0);
            this.Controls.SetChildIndex(this.OrderedProductList_SmoothScrollBox, 0);
            this.Controls.SetChildIndex(this.ssb_images, 0);
            this.Controls.SetChildIndex(this.btnRotateLeft, 0);
            this.Controls.SetChildIndex(this.btnRotateRight, 0);
            this.Controls.SetChildIndex(this.lblRotateRight, 0);
            this.Controls.SetChildIndex(this.lblRotateLeft, 0);
            this.Controls.SetChildIndex(this.btnCrop, 0);
            this.Controls.SetChildIndex(this.lblCrop, 0);
            this.Controls.SetChildIndex(this.imaPreview, 0);
            this.Controls.SetChildIndex(this.lblDfltAreaCode, 0);
            this.Controls.SetChildIndex(this.imgEnterText, 0);
            this.Controls.SetChildIndex(this.editboxEnterText, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblCrop;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnCrop;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblRotateLeft;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblRotateRight;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRotateRight;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRotateLeft;
        private Velneto.RetailPlatform.Gui.WinForm.ImaViewer imaPreview;
        private Velneto.DPS.AppObjects.ColorfulTextInput editboxEnterText;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel imgEnterText;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblDfltAreaCode;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel1;
    }
}
