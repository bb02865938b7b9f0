namespace Velneto.PM.Views.Misc
{
    partial class FormComboCopyrightLOL
    {
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton agreeButton;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel scroll;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton disagreeButton;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel copyrightTextLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel disagreeLabel;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel agreeLabel;
        private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox1;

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
            this.agreeButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.scroll = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.disagreeButton = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.copyrightTextLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.disagreeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.agreeLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.imageBox1 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
            this.SuspendLayout();
            // 
            // agreeButton
            // 
            this.agreeButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.StandardButton;
            this.agreeButton.DatabaseKey = "FormCopyright.Accept";
            this.agreeButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.agreeButton.Hilighted = false;
            this.agreeButton.Location = new System.Drawing.Point(657, 385);
            this.agreeButton.Name = "agreeButton";
            this.agreeButton.Size = new System.Drawing.Size(104, 104);
            this.agreeButton.TabIndex = 13;
            this.agreeButton.Text = "imageButton1";
            this.agreeButton.TextAlignLocked = false;
            this.agreeButton.TextColorKey = null;
            this.agreeButton.TextDatabaseKey = null;
            this.agreeButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.agreeButton.TextMargin = 0;
            this.agreeButton.TextOpacity = 255;
            this.agreeButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.agreeButton.TextUseParentText = false;
            this.agreeButton.Trimming = System.Drawing.StringTrimming.Word;
            this.agreeButton.Click += new System.EventHandler(this.agreeButton_Click);
            // 
            // scroll
            // 
            this.scroll.DatabaseKey = "COPYRIGHT_BACKGROUND";
            this.scroll.Location = new System.Drawing.Point(105, 105);
            this.scroll.Name = "scroll";
            this.scroll.Size = new System.Drawing.Size(501, 619);
            this.scroll.TabIndex = 14;
            this.scroll.TabStop = false;
            // 
            // disagreeButton
            // 
            this.disagreeButton.AudioCategory = Velneto.RetailPlatform.Media.AudioCategory.StandardButton;
            this.disagreeButton.DatabaseKey = "FormCopyright.DoNotAccept";
            this.disagreeButton.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.disagreeButton.Hilighted = false;
            this.disagreeButton.Location = new System.Drawing.Point(657, 547);
            this.disagreeButton.Name = "disagreeButton";
            this.disagreeButton.Size = new System.Drawing.Size(104, 104);
            this.disagreeButton.TabIndex = 15;
            this.disagreeButton.Text = "imageButton2";
            this.disagreeButton.TextAlignLocked = false;
            this.disagreeButton.TextColorKey = null;
            this.disagreeButton.TextDatabaseKey = null;
            this.disagreeButton.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonText;
            this.disagreeButton.TextMargin = 0;
            this.disagreeButton.TextOpacity = 255;
            this.disagreeButton.TextTrimming = System.Drawing.StringTrimming.Word;
            this.disagreeButton.TextUseParentText = false;
            this.disagreeButton.Trimming = System.Drawing.StringTrimming.Word;
            this.disagreeButton.Click += new System.EventHandler(this.disagreeButton_Click);
            // 
            // copyrightTextLabel
            // 
            this.copyrightTextLabel.DatabaseKey = "COPYRIGHT_TEXT";
            this.copyrightTextLabel.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.copyrightTextLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.COPYRIGHT_TEXT;
            this.copyrightTextLabel.ForeColor = System.Drawing.Color.White;
            this.copyrightTextLabel.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.copyrightTextLabel.Location = new System.Drawing.Point(197, 140);
            this.copyrightTextLabel.Name = "copyrightTextLabel";
            this.copyrightTextLabel.Size = new System.Drawing.Size(377, 549);
            this.copyrightTextLabel.TabIndex = 16;
            this.copyrightTextLabel.Text = "label";
            this.copyrightTextLabel.TextAlignLocked = false;
            this.copyrightTextLabel.TextColorKey = null;
            this.copyrightTextLabel.TextDatabaseKey = "COPYRIGHT_TEXT";
            this.copyrightTextLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.COPYRIGHT_TEXT;
            this.copyrightTextLabel.TextMargin = 0;
            this.copyrightTextLabel.TextOpacity = 255;
            this.copyrightTextLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.copyrightTextLabel.TextUseParentText = true;
            this.copyrightTextLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // disagreeLabel
            // 
            this.disagreeLabel.DatabaseKey = "Common.DoNotAccept";
            this.disagreeLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.disagreeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VKButtonText;
            this.disagreeLabel.ForeColor = System.Drawing.Color.White;
            this.disagreeLabel.Location = new System.Drawing.Point(640, 656);
            this.disagreeLabel.Name = "disagreeLabel";
            this.disagreeLabel.Size = new System.Drawing.Size(137, 46);
            this.disagreeLabel.TabIndex = 17;
            this.disagreeLabel.Text = "transparentLabel1";
            this.disagreeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.disagreeLabel.TextAlignLocked = false;
            this.disagreeLabel.TextColorKey = null;
            this.disagreeLabel.TextDatabaseKey = "Common.DoNotAccept";
            this.disagreeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VKButtonText;
            this.disagreeLabel.TextMargin = 0;
            this.disagreeLabel.TextOpacity = 255;
            this.disagreeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.disagreeLabel.TextUseParentText = true;
            this.disagreeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // agreeLabel
            // 
            this.agreeLabel.DatabaseKey = "Common.Accept";
            this.agreeLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.agreeLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.VKButtonText;
            this.agreeLabel.ForeColor = System.Drawing.Color.White;
            this.agreeLabel.Location = new System.Drawing.Point(640, 496);
            this.agreeLabel.Name = "agreeLabel";
            this.agreeLabel.Size = new System.Drawing.Size(137, 46);
            this.agreeLabel.TabIndex = 18;
            this.agreeLabel.Text = "transparentLabel1";
            this.agreeLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.agreeLabel.TextAlignLocked = false;
            this.agreeLabel.TextColorKey = null;
            this.agreeLabel.TextDatabaseKey = "Common.Accept";
            this.agreeLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.VKButtonText;
            this.agreeLabel.TextMargin = 0;
            this.agreeLabel.TextOpacity = 255;
            this.agreeLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.agreeLabel.TextUseParentText = true;
            this.agreeLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // imageBox1
            // 
            this.imageBox1.DatabaseKey = "Common.WidePlatform";
            this.imageBox1.Location = new System.Drawing.Point(5, 82);
            this.imageBox1.Name = "imageBox1";
            this.imageBox1.Size = new System.Drawing.Size(818, 677);
            this.imageBox1.TabIndex = 19;
            // 
            // FormComboCopyrightLOL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ButtonPlatformVisible = false;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.agreeLabel);
            this.Controls.Add(this.disagreeLabel);
            this.Controls.Add(this.copyrightTextLabel);
            this.Controls.Add(this.disagreeButton);
            this.Controls.Add(this.scroll);
            this.Controls.Add(this.agreeButton);
            this.Controls.Add(this.imageBox1);
            this.Name = "FormCopyright";
            this.Text = "FormCopyright";
            this.Controls.SetChildIndex(this.imageBox1, 0);
            this.Controls.SetChildIndex(this.agreeButton, 0);
            this.Controls.SetChildIndex(this.scroll, 0);
            this.Controls.SetChildIndex(this.disagreeButton, 0);
            this.Controls.SetChildIndex(this.copyrightTextLabel, 0);
            this.Controls.SetChildIndex(this.disagreeLabel, 0);
            this.Controls.SetChildIndex(this.agreeLabel, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
