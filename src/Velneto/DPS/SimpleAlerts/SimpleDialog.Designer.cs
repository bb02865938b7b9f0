namespace Velneto.DPS.SimpleAlerts
{
    partial class FormSimpleDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblMessage;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnSecondary2;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnPrimary;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblTitle;
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnSecondary1;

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
            this.lblMessage = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnSecondary2 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnPrimary = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.lblTitle = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnSecondary1 = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.DatabaseKey = "";
            this.lblMessage.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.lblMessage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FC6;
            this.lblMessage.ForeColor = System.Drawing.Color.White;
            this.lblMessage.IdentifierForControl = null;
            this.lblMessage.Location = new System.Drawing.Point(113, 150);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(470, 176);
            this.lblMessage.StaticContentControl = true;
            this.lblMessage.TabIndex = 8;
            this.lblMessage.Text = "Message";
            this.lblMessage.TextAlignLocked = false;
            this.lblMessage.TextColorKey = "Text.SimpleLabels";
            this.lblMessage.TextDatabaseKey = "";
            this.lblMessage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FC6;
            this.lblMessage.TextMargin = 0;
            this.lblMessage.TextOpacity = ((byte)(255));
            this.lblMessage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblMessage.TextUseParentText = true;
            this.lblMessage.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnSecondary2
            // 
            this.btnSecondary2.DatabaseKey = "SimpleDialog.Button.Secondary";
            this.btnSecondary2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FC6;
            this.btnSecondary2.Hilighted = false;
            this.btnSecondary2.IdentifierForControl = null;
            this.btnSecondary2.Location = new System.Drawing.Point(248, 378);
            this.btnSecondary2.Name = "btnSecondary2";
            this.btnSecondary2.SecureLogging = false;
            this.btnSecondary2.Size = new System.Drawing.Size(180, 50);
            this.btnSecondary2.StaticContentControl = true;
            this.btnSecondary2.TabIndex = 10;
            this.btnSecondary2.Text = "btnSecondary";
            this.btnSecondary2.TextAlignLocked = false;
            this.btnSecondary2.TextColorKey = "Text.SimpleAlertsBlue";
            this.btnSecondary2.TextDatabaseKey = null;
            this.btnSecondary2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FC6;
            this.btnSecondary2.TextMargin = 0;
            this.btnSecondary2.TextOpacity = ((byte)(255));
            this.btnSecondary2.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSecondary2.TextUseParentText = false;
            this.btnSecondary2.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSecondary2.UseVisualStyleBackColor = true;
            this.btnSecondary2.Visible = false;
            // 
            // btnPrimary
            // 
            this.btnPrimary.DatabaseKey = "SimpleDialog.Button.Primary";
            this.btnPrimary.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FC6;
            this.btnPrimary.Hilighted = false;
            this.btnPrimary.IdentifierForControl = null;
            this.btnPrimary.Location = new System.Drawing.Point(464, 378);
            this.btnPrimary.Name = "btnPrimary";
            this.btnPrimary.SecureLogging = false;
            this.btnPrimary.Size = new System.Drawing.Size(180, 50);
            this.btnPrimary.StaticContentControl = true;
            this.btnPrimary.TabIndex = 11;
            this.btnPrimary.Text = "btnPrimary";
            this.btnPrimary.TextAlignLocked = false;
            this.btnPrimary.TextColorKey = "Text.White";
            this.btnPrimary.TextDatabaseKey = null;
            this.btnPrimary.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FC6;
            this.btnPrimary.TextMargin = 0;
            this.btnPrimary.TextOpacity = ((byte)(255));
            this.btnPrimary.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnPrimary.TextUseParentText = false;
            this.btnPrimary.Trimming = System.Drawing.StringTrimming.Word;
            this.btnPrimary.UseVisualStyleBackColor = true;
            this.btnPrimary.Visible = false;
            // 
            // lblTitle
            // 
            this.lblTitle.DatabaseKey = "";
            this.lblTitle.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.lblTitle.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FC6;
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.IdentifierForControl = null;
            this.lblTitle.Location = new System.Drawing.Point(113, 63);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(470, 50);
            this.lblTitle.StaticContentControl = true;
            this.lblTitle.TabIndex = 12;
            this.lblTitle.Text = "Title";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.lblTitle.TextAlignLocked = false;
            this.lblTitle.TextColorKey = "Text.SimpleLabels";
            this.lblTitle.TextDatabaseKey = "";
            this.lblTitle.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FC6;
            this.lblTitle.TextMargin = 0;
            this.lblTitle.TextOpacity = ((byte)(255));
            this.lblTitle.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblTitle.TextUseParentText = true;
            this.lblTitle.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnSecondary1
            // 
            this.btnSecondary1.DatabaseKey = "SimpleDialog.Button.Secondary";
            this.btnSecondary1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.FC6;
            this.btnSecondary1.Hilighted = false;
            this.btnSecondary1.IdentifierForControl = null;
            this.btnSecondary1.Location = new System.Drawing.Point(28, 378);
            this.btnSecondary1.Name = "btnSecondary1";
            this.btnSecondary1.SecureLogging = false;
            this.btnSecondary1.Size = new System.Drawing.Size(180, 50);
            this.btnSecondary1.StaticContentControl = true;
            this.btnSecondary1.TabIndex = 14;
            this.btnSecondary1.Text = "imageButton1";
            this.btnSecondary1.TextAlignLocked = false;
            this.btnSecondary1.TextColorKey = "Text.SimpleAlertsBlue";
            this.btnSecondary1.TextDatabaseKey = null;
            this.btnSecondary1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.FC6;
            this.btnSecondary1.TextMargin = 0;
            this.btnSecondary1.TextOpacity = ((byte)(255));
            this.btnSecondary1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnSecondary1.TextUseParentText = false;
            this.btnSecondary1.Trimming = System.Drawing.StringTrimming.Word;
            this.btnSecondary1.UseVisualStyleBackColor = true;
            this.btnSecondary1.Visible = false;
            // 
            // FormSimpleDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundDatabaseKey = "SimpleDialog.popupBackground";
            this.ClientSize = new System.Drawing.Size(700, 450);
            this.Controls.Add(this.btnSecondary1);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnSecondary2);
            this.Controls.Add(this.btnPrimary);
            this.KeyPreview = false;
            this.Location = new System.Drawing.Point(0, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSimpleDialog";
            this.Text = "FormSimpleDialog";
            this.Controls.SetChildIndex(this.btnPrimary, 0);
            this.Controls.SetChildIndex(this.btnSecondary2, 0);
            this.Controls.SetChildIndex(this.lblMessage, 0);
            this.Controls.SetChildIndex(this.lblTitle, 0);
            this.Controls.SetChildIndex(this.btnSecondary1, 0);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
