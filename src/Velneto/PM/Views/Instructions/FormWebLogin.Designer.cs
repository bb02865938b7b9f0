namespace Velneto.PM.Views.Instructions
{
    partial class FormWebLoginInstructions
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
            this.MoreInfo_Label = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.SuspendLayout();
            // 
            // MoreInfo_Label
            // 
            this.MoreInfo_Label.DatabaseKey = "MoreInfo";
            this.MoreInfo_Label.Font = new System.Drawing.Font("Arial", 10F);
            this.MoreInfo_Label.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallText;
            this.MoreInfo_Label.ForeColor = System.Drawing.Color.White;
            this.MoreInfo_Label.IdentifierForControl = null;
            this.MoreInfo_Label.Location = new System.Drawing.Point(810, 547);
            this.MoreInfo_Label.Name = "MoreInfo_Label";
            this.MoreInfo_Label.Size = new System.Drawing.Size(204, 150);
            this.MoreInfo_Label.StaticContentControl = true;
            this.MoreInfo_Label.TabIndex = 82;
            this.MoreInfo_Label.Text = "label";
            this.MoreInfo_Label.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.MoreInfo_Label.TextAlignLocked = false;
            this.MoreInfo_Label.TextColorKey = null;
            this.MoreInfo_Label.TextDatabaseKey = "MoreInfo";
            this.MoreInfo_Label.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SmallText;
            this.MoreInfo_Label.TextMargin = 0;
            this.MoreInfo_Label.TextOpacity = 255;
            this.MoreInfo_Label.TextTrimming = System.Drawing.StringTrimming.Word;
            this.MoreInfo_Label.TextUseParentText = true;
            this.MoreInfo_Label.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // FormWebLoginInstructions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.MoreInfo_Label);
            this.Name = "FormWebLoginInstructions";
            this.Text = "FormWebLoginInstructions";
            this.Controls.SetChildIndex(this.MoreInfo_Label, 0);
            this.ResumeLayout(false);

        }

        #endregion

        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel MoreInfo_Label;
    }
}
