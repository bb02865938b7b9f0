namespace Velneto.PM.Views.Keyboards
{
    partial class EmailOptInAndTermsUserControl
    {
        private System.ComponentModel.IContainer components;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel optInCheckbox;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton termsButton;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox backgroundImageBox;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.optInCheckbox = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.termsButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.backgroundImageBox = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // optInCheckbox
            // 
            this.optInCheckbox.ButtonClickTogglesHighlight = true;
            this.optInCheckbox.ButtonSize = new System.Drawing.Size(61, 61);
            this.optInCheckbox.Checked = false;
            this.optInCheckbox.DatabaseKey = "Common.CheckBox";
            this.optInCheckbox.FontCategory = (Velneto.RetailPlatform.Media.TextCategory)1;
            this.optInCheckbox.Hilighted = false;
            this.optInCheckbox.IdentifierForControl = null;
            this.optInCheckbox.Location = new System.Drawing.Point(583, 0);
            this.optInCheckbox.Name = "optInCheckbox";
            this.optInCheckbox.SecureLogging = false;
            this.optInCheckbox.Size = new System.Drawing.Size(701, 106);
            this.optInCheckbox.StaticContentControl = true;
            this.optInCheckbox.TabIndex = 0;
            this.optInCheckbox.Text = "imageButtonWithLabel1";
            this.optInCheckbox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.optInCheckbox.TextAlignLocked = false;
            this.optInCheckbox.TextColorKey = null;
            this.optInCheckbox.TextDatabaseKey = "FormEnterCustomerInfo.OptInCheckBox";
            this.optInCheckbox.TextFontCategory = (Velneto.RetailPlatform.Media.TextCategory)1;
            this.optInCheckbox.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.optInCheckbox.TextMargin = 10;
            this.optInCheckbox.TextOpacity = 255;
            this.optInCheckbox.TextTrimming = System.Drawing.StringTrimming.Word;
            this.optInCheckbox.TextUseParentText = false;
            this.optInCheckbox.Trimming = System.Drawing.StringTrimming.Word;
            this.optInCheckbox.UseVisualStyleBackColor = true;
            // 
            // termsButton
            // 
            this.termsButton.DatabaseKey = "Navigate.Previous";
            this.termsButton.FontCategory = (Velneto.RetailPlatform.Media.TextCategory)4;
            this.termsButton.Hilighted = false;
            this.termsButton.IdentifierForControl = null;
            this.termsButton.Location = new System.Drawing.Point(330, 20);
            this.termsButton.Margin = new System.Windows.Forms.Padding(0);
            this.termsButton.Name = "termsButton";
            this.termsButton.SecureLogging = false;
            this.termsButton.Size = new System.Drawing.Size(203, 66);
            this.termsButton.StaticContentControl = true;
            this.termsButton.TabIndex = 1;
            this.termsButton.Text = "imageButtonWithLabel2";
            this.termsButton.TextAlignLocked = false;
            this.termsButton.TextColorKey = "PreviousButton.Foreground";
            this.termsButton.TextDatabaseKey = "FormEnterCustomerInfo.TandCButton";
            this.termsButton.TextFontCategory = (Velneto.RetailPlatform.Media.TextCategory)4;
            this.termsButton.TextMargin = 0;
            this.termsButton.TextOpacity = 255;
            this.termsButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.termsButton.TextUseParentText = false;
            this.termsButton.Trimming = System.Drawing.StringTrimming.Word;
            this.termsButton.UseVisualStyleBackColor = true;
            this.termsButton.Click += new System.EventHandler(this.termsButton_Click);
            // 
            // backgroundImageBox
            // 
            this.backgroundImageBox.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.backgroundImageBox.DatabaseKey = null;
            this.backgroundImageBox.IdentifierForControl = null;
            this.backgroundImageBox.Location = new System.Drawing.Point(0, 0);
            this.backgroundImageBox.Name = "backgroundImageBox";
            this.backgroundImageBox.Size = new System.Drawing.Size(1350, 106);
            this.backgroundImageBox.StaticContentControl = false;
            this.backgroundImageBox.TabIndex = 2;
            // 
            // EmailOptInAndTermsUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(54, 54, 54);
            this.Controls.Add(this.termsButton);
            this.Controls.Add(this.optInCheckbox);
            this.Controls.Add(this.backgroundImageBox);
            this.Name = "EmailOptInAndTermsUserControl";
            this.Size = new System.Drawing.Size(1350, 106);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
