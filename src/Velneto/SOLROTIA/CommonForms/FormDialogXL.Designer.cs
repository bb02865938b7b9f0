#pragma warning disable 1591

namespace Velneto.SOLROTIA.CommonForms
{
    partial class FormDialogXL
    {
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel messageLabel;
        private Velneto.RetailPlatform.Gui.WinForm.BorderPanel ProgressBkgnd;
        private System.ComponentModel.Container components = null;

        private void InitializeComponent()
        {
            this.messageLabel = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.ProgressBkgnd = new Velneto.RetailPlatform.Gui.WinForm.BorderPanel();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.DatabaseKey = "Common.OK";
            this.messageLabel.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.messageLabel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.messageLabel.ForeColor = System.Drawing.Color.White;
            this.messageLabel.IdentifierForControl = null;
            this.messageLabel.Location = new System.Drawing.Point(696, 440);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(530, 130);
            this.messageLabel.StaticContentControl = true;
            this.messageLabel.TabIndex = 1;
            this.messageLabel.Text = "transparentLabel1";
            this.messageLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.messageLabel.TextAlignLocked = false;
            this.messageLabel.TextColorKey = "TextInput.Forecolor";
            this.messageLabel.TextDatabaseKey = "Common.OK";
            this.messageLabel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Small;
            this.messageLabel.TextMargin = 0;
            this.messageLabel.TextOpacity = ((byte)(255));
            this.messageLabel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.messageLabel.TextUseParentText = true;
            this.messageLabel.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // ProgressBkgnd
            // 
            this.ProgressBkgnd.DatabaseKey = "DialogXL.Background.Info";
			this.ProgressBkgnd.Location = new System.Drawing.Point(660, 320);
            this.ProgressBkgnd.Name = "ProgressBkgnd";
            this.ProgressBkgnd.Size = new System.Drawing.Size(600, 425);
            this.ProgressBkgnd.TabIndex = 7;
            // 
            // FormDialogXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.ProgressBkgnd);
            this.Name = "FormDialogXL";
            this.Controls.SetChildIndex(this.ProgressBkgnd, 0);
            this.Controls.SetChildIndex(this.messageLabel, 0);
            this.ResumeLayout(false);
        }

    }
}
