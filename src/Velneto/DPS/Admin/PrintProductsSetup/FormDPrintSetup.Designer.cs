namespace Velneto.DPS.Admin.PrintProductsSetup
{
    partial class FormDPrintSetup
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.btnEnableDPrints = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this._enable_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblMediaCanvas = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnLocationRight = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.transparentLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.lblMediaLuster = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnLocationLeft = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.transparentLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnDateNo = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.transparentLabel3 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.transparentLabel4 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnDateYes = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.imgSample = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.imgBorderLocation = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.imgDateIncluded = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "DPrintSetup.Title";
            this.lblTitle.TextDatabaseKey = "DPrintSetup.Title";
            // 
            // btnEnableDPrints
            // 
            this.btnEnableDPrints.Checked = false;
            this.btnEnableDPrints.DatabaseKey = "CommonAdminForm.Checkbox";
            this.btnEnableDPrints.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuButtonWhiteText;
            this.btnEnableDPrints.Hilighted = false;
            this.btnEnableDPrints.IdentifierForControl = null;
            this.btnEnableDPrints.Location = new System.Drawing.Point(20, 86);
            this.btnEnableDPrints.Name = "btnEnableDPrints";
            this.btnEnableDPrints.Size = new System.Drawing.Size(43, 43);
            this.btnEnableDPrints.StaticContentControl = true;
            this.btnEnableDPrints.TabIndex = 235;
            this.btnEnableDPrints.TabStop = false;
            this.btnEnableDPrints.Text = null;
            this.btnEnableDPrints.TextAlignLocked = false;
            this.btnEnableDPrints.TextColorKey = null;
            this.btnEnableDPrints.TextDatabaseKey = null;
            this.btnEnableDPrints.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuButtonWhiteText;
            this.btnEnableDPrints.TextMargin = 0;
            this.btnEnableDPrints.TextOpacity = 255;
            this.btnEnableDPrints.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnEnableDPrints.TextUseParentText = false;
            this.btnEnableDPrints.Trimming = System.Drawing.StringTrimming.Word;
            this.btnEnableDPrints.Click += new System.EventHandler(this.btnEnableDPrints_Click);
            // 
            // _enable_Label
            // 
            this._enable_Label.DatabaseKey = "DPrintSetup.Enable";
            this._enable_Label.Font = new System.Drawing.Font("Arial", 10F);
            this._enable_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ModalLabel;
            this._enable_Label.ForeColor = System.Drawing.Color.White;
            this._enable_Label.IdentifierForControl = null;
            this._enable_Label.Location = new System.Drawing.Point(73, 86);
            this._enable_Label.Name = "_enable_Label";
            this._enable_Label.Size = new System.Drawing.Size(345, 43);
            this._enable_Label.StaticContentControl = true;
            this._enable_Label.TabIndex = 234;
            this._enable_Label.Text = "transparentLabel2";
            this._enable_Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._enable_Label.TextAlignLocked = false;
            this._enable_Label.TextColorKey = null;
            this._enable_Label.TextDatabaseKey = "DPrintSetup.Enable";
            this._enable_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ModalLabel;
            this._enable_Label.TextMargin = 0;
            this._enable_Label.TextOpacity = 255;
            this._enable_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this._enable_Label.TextUseParentText = true;
            this._enable_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblMediaCanvas
            // 
            this.lblMediaCanvas.DatabaseKey = "DPrintSetup.Right";
            this.lblMediaCanvas.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMediaCanvas.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaButtonText;
            this.lblMediaCanvas.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblMediaCanvas.IdentifierForControl = null;
            this.lblMediaCanvas.Location = new System.Drawing.Point(135, 253);
            this.lblMediaCanvas.Name = "lblMediaCanvas";
            this.lblMediaCanvas.Size = new System.Drawing.Size(218, 40);
            this.lblMediaCanvas.StaticContentControl = true;
            this.lblMediaCanvas.TabIndex = 240;
            this.lblMediaCanvas.Text = "HDDStorageEnableLbl";
            this.lblMediaCanvas.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMediaCanvas.TextAlignLocked = true;
            this.lblMediaCanvas.TextColorKey = null;
            this.lblMediaCanvas.TextDatabaseKey = "DPrintSetup.Right";
            this.lblMediaCanvas.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaButtonText;
            this.lblMediaCanvas.TextMargin = 0;
            this.lblMediaCanvas.TextOpacity = 255;
            this.lblMediaCanvas.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblMediaCanvas.TextUseParentText = true;
            this.lblMediaCanvas.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnLocationRight
            // 
            this.btnLocationRight.Checked = false;
            this.btnLocationRight.DatabaseKey = "CommonAdminForm.RadioButton";
            this.btnLocationRight.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuButtonWhiteText;
            this.btnLocationRight.Hilighted = false;
            this.btnLocationRight.IdentifierForControl = "btnLocationRight";
            this.btnLocationRight.Location = new System.Drawing.Point(85, 253);
            this.btnLocationRight.Name = "btnLocationRight";
            this.btnLocationRight.Size = new System.Drawing.Size(40, 40);
            this.btnLocationRight.StaticContentControl = true;
            this.btnLocationRight.TabIndex = 239;
            this.btnLocationRight.Tag = "canvas";
            this.btnLocationRight.Text = null;
            this.btnLocationRight.TextAlignLocked = false;
            this.btnLocationRight.TextColorKey = null;
            this.btnLocationRight.TextDatabaseKey = null;
            this.btnLocationRight.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuButtonWhiteText;
            this.btnLocationRight.TextMargin = 0;
            this.btnLocationRight.TextOpacity = 255;
            this.btnLocationRight.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnLocationRight.TextUseParentText = false;
            this.btnLocationRight.Trimming = System.Drawing.StringTrimming.Word;
            this.btnLocationRight.Click += new System.EventHandler(this.btnLocationRight_Click);
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.DatabaseKey = "DPrintSetup.BorderLocation";
            this.transparentLabel2.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ModalLabel;
            this.transparentLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel2.IdentifierForControl = null;
            this.transparentLabel2.Location = new System.Drawing.Point(73, 133);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(346, 36);
            this.transparentLabel2.StaticContentControl = true;
            this.transparentLabel2.TabIndex = 238;
            this.transparentLabel2.Text = "HDDStorageEnableLbl";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.transparentLabel2.TextAlignLocked = false;
            this.transparentLabel2.TextColorKey = null;
            this.transparentLabel2.TextDatabaseKey = "DPrintSetup.BorderLocation";
            this.transparentLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ModalLabel;
            this.transparentLabel2.TextMargin = 0;
            this.transparentLabel2.TextOpacity = 255;
            this.transparentLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel2.TextUseParentText = true;
            this.transparentLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // lblMediaLuster
            // 
            this.lblMediaLuster.DatabaseKey = "DPrintSetup.Left";
            this.lblMediaLuster.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMediaLuster.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaButtonText;
            this.lblMediaLuster.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.lblMediaLuster.IdentifierForControl = null;
            this.lblMediaLuster.Location = new System.Drawing.Point(135, 190);
            this.lblMediaLuster.Name = "lblMediaLuster";
            this.lblMediaLuster.Size = new System.Drawing.Size(218, 40);
            this.lblMediaLuster.StaticContentControl = true;
            this.lblMediaLuster.TabIndex = 237;
            this.lblMediaLuster.Text = "HDDStorageEnableLbl";
            this.lblMediaLuster.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMediaLuster.TextAlignLocked = true;
            this.lblMediaLuster.TextColorKey = null;
            this.lblMediaLuster.TextDatabaseKey = "DPrintSetup.Left";
            this.lblMediaLuster.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaButtonText;
            this.lblMediaLuster.TextMargin = 0;
            this.lblMediaLuster.TextOpacity = 255;
            this.lblMediaLuster.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblMediaLuster.TextUseParentText = true;
            this.lblMediaLuster.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnLocationLeft
            // 
            this.btnLocationLeft.Checked = false;
            this.btnLocationLeft.DatabaseKey = "CommonAdminForm.RadioButton";
            this.btnLocationLeft.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuButtonWhiteText;
            this.btnLocationLeft.Hilighted = false;
            this.btnLocationLeft.IdentifierForControl = "btnLocationLeft";
            this.btnLocationLeft.Location = new System.Drawing.Point(85, 190);
            this.btnLocationLeft.Name = "btnLocationLeft";
            this.btnLocationLeft.Size = new System.Drawing.Size(40, 40);
            this.btnLocationLeft.StaticContentControl = true;
            this.btnLocationLeft.TabIndex = 236;
            this.btnLocationLeft.Tag = "luster";
            this.btnLocationLeft.Text = null;
            this.btnLocationLeft.TextAlignLocked = false;
            this.btnLocationLeft.TextColorKey = null;
            this.btnLocationLeft.TextDatabaseKey = null;
            this.btnLocationLeft.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuButtonWhiteText;
            this.btnLocationLeft.TextMargin = 0;
            this.btnLocationLeft.TextOpacity = 255;
            this.btnLocationLeft.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnLocationLeft.TextUseParentText = false;
            this.btnLocationLeft.Trimming = System.Drawing.StringTrimming.Word;
            this.btnLocationLeft.Click += new System.EventHandler(this.btnLocationLeft_Click);
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.DatabaseKey = "DPrintSetup.NoDate";
            this.transparentLabel1.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaButtonText;
            this.transparentLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel1.IdentifierForControl = null;
            this.transparentLabel1.Location = new System.Drawing.Point(506, 253);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(218, 40);
            this.transparentLabel1.StaticContentControl = true;
            this.transparentLabel1.TabIndex = 245;
            this.transparentLabel1.Text = "HDDStorageEnableLbl";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel1.TextAlignLocked = true;
            this.transparentLabel1.TextColorKey = null;
            this.transparentLabel1.TextDatabaseKey = "DPrintSetup.NoDate";
            this.transparentLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaButtonText;
            this.transparentLabel1.TextMargin = 0;
            this.transparentLabel1.TextOpacity = 255;
            this.transparentLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel1.TextUseParentText = true;
            this.transparentLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnDateNo
            // 
            this.btnDateNo.Checked = false;
            this.btnDateNo.DatabaseKey = "CommonAdminForm.RadioButton";
            this.btnDateNo.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuButtonWhiteText;
            this.btnDateNo.Hilighted = false;
            this.btnDateNo.IdentifierForControl = "btnDateNo";
            this.btnDateNo.Location = new System.Drawing.Point(456, 253);
            this.btnDateNo.Name = "btnDateNo";
            this.btnDateNo.Size = new System.Drawing.Size(40, 40);
            this.btnDateNo.StaticContentControl = true;
            this.btnDateNo.TabIndex = 244;
            this.btnDateNo.Tag = "canvas";
            this.btnDateNo.Text = null;
            this.btnDateNo.TextAlignLocked = false;
            this.btnDateNo.TextColorKey = null;
            this.btnDateNo.TextDatabaseKey = null;
            this.btnDateNo.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuButtonWhiteText;
            this.btnDateNo.TextMargin = 0;
            this.btnDateNo.TextOpacity = 255;
            this.btnDateNo.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDateNo.TextUseParentText = false;
            this.btnDateNo.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDateNo.Click += new System.EventHandler(this.btnDateNo_Click);
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.DatabaseKey = "DPrintSetup.DateIncluded";
            this.transparentLabel3.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel3.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ModalLabel;
            this.transparentLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel3.IdentifierForControl = null;
            this.transparentLabel3.Location = new System.Drawing.Point(444, 133);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(346, 36);
            this.transparentLabel3.StaticContentControl = true;
            this.transparentLabel3.TabIndex = 243;
            this.transparentLabel3.Text = "HDDStorageEnableLbl";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.transparentLabel3.TextAlignLocked = false;
            this.transparentLabel3.TextColorKey = null;
            this.transparentLabel3.TextDatabaseKey = "DPrintSetup.DateIncluded";
            this.transparentLabel3.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ModalLabel;
            this.transparentLabel3.TextMargin = 0;
            this.transparentLabel3.TextOpacity = 255;
            this.transparentLabel3.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel3.TextUseParentText = true;
            this.transparentLabel3.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.DatabaseKey = "DPrintSetup.YesDate";
            this.transparentLabel4.Font = new System.Drawing.Font("Arial", 11.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel4.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaButtonText;
            this.transparentLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(72)))), ((int)(((byte)(72)))));
            this.transparentLabel4.IdentifierForControl = null;
            this.transparentLabel4.Location = new System.Drawing.Point(506, 190);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new System.Drawing.Size(218, 40);
            this.transparentLabel4.StaticContentControl = true;
            this.transparentLabel4.TabIndex = 242;
            this.transparentLabel4.Text = "HDDStorageEnableLbl";
            this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.transparentLabel4.TextAlignLocked = true;
            this.transparentLabel4.TextColorKey = null;
            this.transparentLabel4.TextDatabaseKey = "DPrintSetup.YesDate";
            this.transparentLabel4.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MediaButtonText;
            this.transparentLabel4.TextMargin = 0;
            this.transparentLabel4.TextOpacity = 255;
            this.transparentLabel4.TextTrimming = System.Drawing.StringTrimming.Word;
            this.transparentLabel4.TextUseParentText = true;
            this.transparentLabel4.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnDateYes
            // 
            this.btnDateYes.Checked = false;
            this.btnDateYes.DatabaseKey = "CommonAdminForm.RadioButton";
            this.btnDateYes.FontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuButtonWhiteText;
            this.btnDateYes.Hilighted = false;
            this.btnDateYes.IdentifierForControl = "btnDateYes";
            this.btnDateYes.Location = new System.Drawing.Point(456, 190);
            this.btnDateYes.Name = "btnDateYes";
            this.btnDateYes.Size = new System.Drawing.Size(40, 40);
            this.btnDateYes.StaticContentControl = true;
            this.btnDateYes.TabIndex = 241;
            this.btnDateYes.Tag = "luster";
            this.btnDateYes.Text = null;
            this.btnDateYes.TextAlignLocked = false;
            this.btnDateYes.TextColorKey = null;
            this.btnDateYes.TextDatabaseKey = null;
            this.btnDateYes.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.MenuButtonWhiteText;
            this.btnDateYes.TextMargin = 0;
            this.btnDateYes.TextOpacity = 255;
            this.btnDateYes.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDateYes.TextUseParentText = false;
            this.btnDateYes.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDateYes.Click += new System.EventHandler(this.btnDateYes_Click);
            // 
            // imgSample
            // 
            this.imgSample.DatabaseKey = "DPrintSample.RightDate";
            this.imgSample.Location = new System.Drawing.Point(154, 328);
            this.imgSample.Name = "imgSample";
            this.imgSample.Size = new System.Drawing.Size(480, 320);
            this.imgSample.TabIndex = 246;
            // 
            // imgBorderLocation
            // 
            this.imgBorderLocation.DatabaseKey = "FormEnterOrder.InputBox3";
            this.imgBorderLocation.Location = new System.Drawing.Point(73, 177);
            this.imgBorderLocation.Name = "imgBorderLocation";
            this.imgBorderLocation.Size = new System.Drawing.Size(280, 135);
            this.imgBorderLocation.TabIndex = 282;
            // 
            // imgDateIncluded
            // 
            this.imgDateIncluded.DatabaseKey = "FormEnterOrder.InputBox3";
            this.imgDateIncluded.Location = new System.Drawing.Point(444, 177);
            this.imgDateIncluded.Name = "imgDateIncluded";
            this.imgDateIncluded.Size = new System.Drawing.Size(280, 135);
            this.imgDateIncluded.TabIndex = 283;
            // 
            // FormDPrintSetup
            // 
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.btnDateNo);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.btnDateYes);
            this.Controls.Add(this.lblMediaCanvas);
            this.Controls.Add(this.btnLocationRight);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.lblMediaLuster);
            this.Controls.Add(this.btnLocationLeft);
            this.Controls.Add(this.imgDateIncluded);
            this.Controls.Add(this.imgBorderLocation);
            this.Controls.Add(this.imgSample);
            this.Controls.Add(this.btnEnableDPrints);
            this.Controls.Add(this._enable_Label);
            this.Name = "FormDPrintSetup";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblSave, 0);
            this.Controls.SetChildIndex(this.lblCancel, 0);
            this.Controls.SetChildIndex(this.rule, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this._enable_Label, 0);
            this.Controls.SetChildIndex(this.btnEnableDPrints, 0);
            this.Controls.SetChildIndex(this.imgSample, 0);
            this.Controls.SetChildIndex(this.imgBorderLocation, 0);
            this.Controls.SetChildIndex(this.imgDateIncluded, 0);
            this.Controls.SetChildIndex(this.btnLocationLeft, 0);
            this.Controls.SetChildIndex(this.lblMediaLuster, 0);
            this.Controls.SetChildIndex(this.transparentLabel2, 0);
            this.Controls.SetChildIndex(this.btnLocationRight, 0);
            this.Controls.SetChildIndex(this.lblMediaCanvas, 0);
            this.Controls.SetChildIndex(this.btnDateYes, 0);
            this.Controls.SetChildIndex(this.transparentLabel4, 0);
            this.Controls.SetChildIndex(this.transparentLabel3, 0);
            this.Controls.SetChildIndex(this.btnDateNo, 0);
            this.Controls.SetChildIndex(this.transparentLabel1, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnEnableDPrints;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel _enable_Label;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblMediaCanvas;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnLocationRight;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel2;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblMediaLuster;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnLocationLeft;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnDateNo;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel3;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel transparentLabel4;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton btnDateYes;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imgSample;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel imgBorderLocation;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel imgDateIncluded;
    }
}
