namespace Velneto.PM.Views.Setup
{
    partial class FormSetupCollageXL
    {
        private System.ComponentModel.IContainer components = null;

        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel AskButtonWithLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel GuideMeButtonWithLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel ExpressButtonWithLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel DefaultStartOptionLabel;

        private void InitializeComponent()
        {
            this.AskButtonWithLabel = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.GuideMeButtonWithLabel = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.ExpressButtonWithLabel = new Velneto.RetailPlatform.Gui.WinForm.ImageButtonWithLabel();
            this.DefaultStartOptionLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();

            // AskButtonWithLabel
            this.AskButtonWithLabel.ButtonClickTogglesHighlight = true;
            this.AskButtonWithLabel.ButtonSize = new System.Drawing.Size(65, 65);
            this.AskButtonWithLabel.Checked = false;
            this.AskButtonWithLabel.DatabaseKey = "Common.Radio";
            this.AskButtonWithLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.AskButtonWithLabel.Hilighted = false;
            this.AskButtonWithLabel.IdentifierForControl = null;
            this.AskButtonWithLabel.Location = new System.Drawing.Point(154, 467);
            this.AskButtonWithLabel.Name = "AskButtonWithLabel";
            this.AskButtonWithLabel.SecureLogging = false;
            this.AskButtonWithLabel.Size = new System.Drawing.Size(429, 65);
            this.AskButtonWithLabel.StaticContentControl = true;
            this.AskButtonWithLabel.TabIndex = 93;
            this.AskButtonWithLabel.Text = "personalityBtn";
            this.AskButtonWithLabel.TextAlignLocked = false;
            this.AskButtonWithLabel.TextColorKey = null;
            this.AskButtonWithLabel.TextDatabaseKey = "labelBorderAsk";
            this.AskButtonWithLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.AskButtonWithLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.AskButtonWithLabel.TextMargin = 6;
            this.AskButtonWithLabel.TextOpacity = 255;
            this.AskButtonWithLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.AskButtonWithLabel.TextUseParentText = false;
            this.AskButtonWithLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.AskButtonWithLabel.UseVisualStyleBackColor = true;
            this.AskButtonWithLabel.Click += new System.EventHandler(this.AskButtonWithLabel_Click);

            // GuideMeButtonWithLabel
            this.GuideMeButtonWithLabel.ButtonClickTogglesHighlight = true;
            this.GuideMeButtonWithLabel.ButtonSize = new System.Drawing.Size(65, 65);
            this.GuideMeButtonWithLabel.Checked = false;
            this.GuideMeButtonWithLabel.DatabaseKey = "Common.Radio";
            this.GuideMeButtonWithLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.GuideMeButtonWithLabel.Hilighted = false;
            this.GuideMeButtonWithLabel.IdentifierForControl = null;
            this.GuideMeButtonWithLabel.Location = new System.Drawing.Point(154, 374);
            this.GuideMeButtonWithLabel.Name = "GuideMeButtonWithLabel";
            this.GuideMeButtonWithLabel.SecureLogging = false;
            this.GuideMeButtonWithLabel.Size = new System.Drawing.Size(429, 65);
            this.GuideMeButtonWithLabel.StaticContentControl = true;
            this.GuideMeButtonWithLabel.TabIndex = 92;
            this.GuideMeButtonWithLabel.Text = "GuideMeButtonWithLabel";
            this.GuideMeButtonWithLabel.TextAlignLocked = false;
            this.GuideMeButtonWithLabel.TextColorKey = null;
            this.GuideMeButtonWithLabel.TextDatabaseKey = "FormCollageStartOptionsXL.GuideMe";
            this.GuideMeButtonWithLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.GuideMeButtonWithLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.GuideMeButtonWithLabel.TextMargin = 6;
            this.GuideMeButtonWithLabel.TextOpacity = 255;
            this.GuideMeButtonWithLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.GuideMeButtonWithLabel.TextUseParentText = false;
            this.GuideMeButtonWithLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.GuideMeButtonWithLabel.UseVisualStyleBackColor = true;
            this.GuideMeButtonWithLabel.Click += new System.EventHandler(this.GuideMeButtonWithLabel_Click);

            // ExpressButtonWithLabel
            this.ExpressButtonWithLabel.ButtonClickTogglesHighlight = true;
            this.ExpressButtonWithLabel.ButtonSize = new System.Drawing.Size(65, 65);
            this.ExpressButtonWithLabel.Checked = false;
            this.ExpressButtonWithLabel.DatabaseKey = "Common.Radio";
            this.ExpressButtonWithLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.ExpressButtonWithLabel.Hilighted = false;
            this.ExpressButtonWithLabel.IdentifierForControl = null;
            this.ExpressButtonWithLabel.Location = new System.Drawing.Point(154, 281);
            this.ExpressButtonWithLabel.Name = "ExpressButtonWithLabel";
            this.ExpressButtonWithLabel.SecureLogging = false;
            this.ExpressButtonWithLabel.Size = new System.Drawing.Size(429, 65);
            this.ExpressButtonWithLabel.StaticContentControl = true;
            this.ExpressButtonWithLabel.TabIndex = 91;
            this.ExpressButtonWithLabel.Text = "ExpressButtonWithLabel";
            this.ExpressButtonWithLabel.TextAlignLocked = false;
            this.ExpressButtonWithLabel.TextColorKey = null;
            this.ExpressButtonWithLabel.TextDatabaseKey = "FormCollageStartOptionsXL.Express";
            this.ExpressButtonWithLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.ExpressButtonWithLabel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ExpressButtonWithLabel.TextMargin = 6;
            this.ExpressButtonWithLabel.TextOpacity = 255;
            this.ExpressButtonWithLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.ExpressButtonWithLabel.TextUseParentText = false;
            this.ExpressButtonWithLabel.Trimming = System.Drawing.StringTrimming.Word;
            this.ExpressButtonWithLabel.UseVisualStyleBackColor = true;
            this.ExpressButtonWithLabel.Click += new System.EventHandler(this.ExpressButtonWithLabel_Click);

            // DefaultStartOptionLabel
            this.DefaultStartOptionLabel.DatabaseKey = "Default Start Option:";
            this.DefaultStartOptionLabel.Font = new System.Drawing.Font("Arial", 10F);
            this.DefaultStartOptionLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.DefaultStartOptionLabel.ForeColor = System.Drawing.Color.White;
            this.DefaultStartOptionLabel.IdentifierForControl = null;
            this.DefaultStartOptionLabel.Location = new System.Drawing.Point(135, 158);
            this.DefaultStartOptionLabel.Name = "DefaultStartOptionLabel";
            this.DefaultStartOptionLabel.Size = new System.Drawing.Size(448, 119);
            this.DefaultStartOptionLabel.StaticContentControl = true;
            this.DefaultStartOptionLabel.TabIndex = 90;
            this.DefaultStartOptionLabel.Text = " DefaultStartOptionLabel";
            this.DefaultStartOptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.DefaultStartOptionLabel.TextAlignLocked = false;
            this.DefaultStartOptionLabel.TextColorKey = null;
            this.DefaultStartOptionLabel.TextDatabaseKey = "FormSetupCollageXL.DefaultStartOption";
            this.DefaultStartOptionLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button;
            this.DefaultStartOptionLabel.TextMargin = 0;
            this.DefaultStartOptionLabel.TextOpacity = 255;
            this.DefaultStartOptionLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.DefaultStartOptionLabel.TextUseParentText = true;
            this.DefaultStartOptionLabel.Trimming = System.Drawing.StringTrimming.Word;

            // FormSetupCollageXL
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1612, 912);
            this.Controls.Add(this.AskButtonWithLabel);
            this.Controls.Add(this.GuideMeButtonWithLabel);
            this.Controls.Add(this.ExpressButtonWithLabel);
            this.Controls.Add(this.DefaultStartOptionLabel);
            this.MessageTextKey = "FormSetupCollageXL.Message";
            this.Name = "FormSetupCollageXL";
            this.ShowInTaskbar = false;
            this.Text = "FormSetupWideFormatOptions";
            this.Controls.SetChildIndex(this.DefaultStartOptionLabel, 0);
            this.Controls.SetChildIndex(this.ExpressButtonWithLabel, 0);
            this.Controls.SetChildIndex(this.GuideMeButtonWithLabel, 0);
            this.Controls.SetChildIndex(this.AskButtonWithLabel, 0);
            this.ResumeLayout(false);
        }
    }
}
