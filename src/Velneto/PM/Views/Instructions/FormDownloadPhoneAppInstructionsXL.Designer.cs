namespace Velneto.PM.Views.Instructions
{
    partial class FormDownloadPhoneAppInstructionsXL
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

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
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.chooseLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.optionLabel2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.optionLabel1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.orLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.qrBackground = new System.Windows.Forms.PictureBox();
            this.tipsButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.qrBackground)).BeginInit();
            this.SuspendLayout();
            // 
            // chooseLabel
            // 
            this.chooseLabel.DatabaseKey = "FormDownloadPhoneAppInstructions.Choose";
            this.chooseLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.chooseLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.chooseLabel.ForeColor = System.Drawing.Color.White;
            this.chooseLabel.IdentifierForControl = null;
            this.chooseLabel.Location = new System.Drawing.Point(94, 138);
            this.chooseLabel.Name = "chooseLabel";
            this.chooseLabel.Size = new System.Drawing.Size(850, 36);
            this.chooseLabel.StaticContentControl = true;
            this.chooseLabel.TabIndex = 8;
            this.chooseLabel.Text = "label";
            this.chooseLabel.TextAlignLocked = false;
            this.chooseLabel.TextColorKey = null;
            this.chooseLabel.TextDatabaseKey = "FormDownloadPhoneAppInstructions.Choose";
            this.chooseLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.chooseLabel.TextMargin = 0;
            this.chooseLabel.TextOpacity = 255;
            this.chooseLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.chooseLabel.TextUseParentText = true;
            this.chooseLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // optionLabel2
            // 
            this.optionLabel2.DatabaseKey = "";
            this.optionLabel2.Font = new System.Drawing.Font("Arial", 10F);
            this.optionLabel2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryMessage;
            this.optionLabel2.ForeColor = System.Drawing.Color.White;
            this.optionLabel2.IdentifierForControl = null;
            this.optionLabel2.Location = new System.Drawing.Point(325, 200);
            this.optionLabel2.Name = "optionLabel2";
            this.optionLabel2.Size = new System.Drawing.Size(600, 63);
            this.optionLabel2.StaticContentControl = true;
            this.optionLabel2.TabIndex = 9;
            this.optionLabel2.Text = "label";
            this.optionLabel2.TextAlignLocked = false;
            this.optionLabel2.TextColorKey = "Dialog.TitleText";
            this.optionLabel2.TextDatabaseKey = "";
            this.optionLabel2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryMessage;
            this.optionLabel2.TextMargin = 0;
            this.optionLabel2.TextOpacity = 255;
            this.optionLabel2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.optionLabel2.TextUseParentText = true;
            this.optionLabel2.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // optionLabel1
            // 
            this.optionLabel1.DatabaseKey = "";
            this.optionLabel1.Font = new System.Drawing.Font("Arial", 10F);
            this.optionLabel1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryMessage;
            this.optionLabel1.ForeColor = System.Drawing.Color.White;
            this.optionLabel1.IdentifierForControl = null;
            this.optionLabel1.Location = new System.Drawing.Point(959, 200);
            this.optionLabel1.Name = "optionLabel1";
            this.optionLabel1.Size = new System.Drawing.Size(275, 63);
            this.optionLabel1.StaticContentControl = true;
            this.optionLabel1.TabIndex = 10;
            this.optionLabel1.Text = "label";
            this.optionLabel1.TextAlignLocked = false;
            this.optionLabel1.TextColorKey = "Dialog.TitleText";
            this.optionLabel1.TextDatabaseKey = "";
            this.optionLabel1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.PrimaryMessage;
            this.optionLabel1.TextMargin = 0;
            this.optionLabel1.TextOpacity = 255;
            this.optionLabel1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.optionLabel1.TextUseParentText = true;
            this.optionLabel1.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox2
            // 
            this.imageBox2.DatabaseKey = null;
            this.imageBox2.IdentifierForControl = null;
            this.imageBox2.Location = new System.Drawing.Point(315, 267);
            this.imageBox2.Name = "imageBox2";
            this.imageBox2.Size = new System.Drawing.Size(180, 180);
            this.imageBox2.StaticContentControl = false;
            this.imageBox2.TabIndex = 12;
            this.imageBox2.Click += new System.EventHandler(this.tipsButton_Click);
            // 
            // orLabel
            // 
            this.orLabel.DatabaseKey = "FormDownloadPhoneAppInstructions.Or";
            this.orLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.orLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.TitleText;
            this.orLabel.ForeColor = System.Drawing.Color.White;
            this.orLabel.IdentifierForControl = null;
            this.orLabel.Location = new System.Drawing.Point(802, 341);
            this.orLabel.Name = "orLabel";
            this.orLabel.Size = new System.Drawing.Size(131, 33);
            this.orLabel.StaticContentControl = true;
            this.orLabel.TabIndex = 15;
            this.orLabel.Text = "label";
            this.orLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.orLabel.TextAlignLocked = false;
            this.orLabel.TextColorKey = null;
            this.orLabel.TextDatabaseKey = "FormDownloadPhoneAppInstructions.Or";
            this.orLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.TitleText;
            this.orLabel.TextMargin = 0;
            this.orLabel.TextOpacity = 255;
            this.orLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.orLabel.TextUseParentText = true;
            this.orLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(959, 267);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(200, 200);
            this.pictureBox1.TabIndex = 16;
            this.pictureBox1.TabStop = false;
            // 
            // panel
            // 
            this.panel.DatabaseKey = "FormDownloadPhoneAppInstructions.Panel";
            this.panel.IdentifierForControl = "FormDownloadPhoneAppInstructions.Panel";
            this.panel.Location = new System.Drawing.Point(232, 188);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(1016, 355);
            this.panel.StaticContentControl = false;
            this.panel.TabIndex = 17;
            // 
            // qrBackground
            // 
            this.qrBackground.BackColor = System.Drawing.Color.White;
            this.qrBackground.Location = new System.Drawing.Point(931, 252);
            this.qrBackground.Name = "qrBackground";
            this.qrBackground.Size = new System.Drawing.Size(250, 224);
            this.qrBackground.TabIndex = 18;
            this.qrBackground.TabStop = false;
            // 
            // tipsButton
            // 
            this.tipsButton.ButtonSize = new System.Drawing.Size(47, 47);
            this.tipsButton.Checked = false;
            this.tipsButton.DatabaseKey = "Navigate.Tips";
            this.tipsButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.tipsButton.Hilighted = false;
            this.tipsButton.IdentifierForControl = null;
            this.tipsButton.Location = new System.Drawing.Point(271, 455);
            this.tipsButton.Margin = new System.Windows.Forms.Padding(0, 5, 20, 0);
            this.tipsButton.Name = "tipsButton";
            this.tipsButton.SecureLogging = false;
            this.tipsButton.Size = new System.Drawing.Size(467, 80);
            this.tipsButton.StaticContentControl = true;
            this.tipsButton.TabIndex = 19;
            this.tipsButton.Text = "imageButtonWithLabel1";
            this.tipsButton.TextAlignLocked = false;
            this.tipsButton.TextColorKey = "Dialog.TitleText";
            this.tipsButton.TextDatabaseKey = "Common.TouchTips";
            this.tipsButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Instructions;
            this.tipsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.tipsButton.TextMargin = 0;
            this.tipsButton.TextOpacity = 255;
            this.tipsButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.tipsButton.TextUseParentText = false;
            this.tipsButton.Trimming = System.Drawing.StringTrimming.Word;
            this.tipsButton.UseVisualStyleBackColor = true;
            this.tipsButton.Click += new System.EventHandler(this.tipsButton_Click);
            // 
            // FormDownloadPhoneAppInstructionsXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.tipsButton);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.qrBackground);
            this.Controls.Add(this.optionLabel1);
            this.Controls.Add(this.optionLabel2);
            this.Controls.Add(this.chooseLabel);
            this.Controls.Add(this.orLabel);
            this.Controls.Add(this.imageBox2);
            this.Controls.Add(this.panel);
            this.Name = "FormDownloadPhoneAppInstructionsXL";
            this.ShowInTaskbar = false;
            this.Text = "FormDownloadPhoneAppInstructions";
            this.Controls.SetChildIndex(this.panel, 0);
            this.Controls.SetChildIndex(this.imageBox2, 0);
            this.Controls.SetChildIndex(this.orLabel, 0);
            this.Controls.SetChildIndex(this.chooseLabel, 0);
            this.Controls.SetChildIndex(this.optionLabel2, 0);
            this.Controls.SetChildIndex(this.optionLabel1, 0);
            this.Controls.SetChildIndex(this.qrBackground, 0);
            this.Controls.SetChildIndex(this.pictureBox1, 0);
            this.Controls.SetChildIndex(this.tipsButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.qrBackground)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel chooseLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel optionLabel2;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel optionLabel1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox2;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel orLabel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox panel;
        private System.Windows.Forms.PictureBox qrBackground;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel tipsButton;
    }
}
