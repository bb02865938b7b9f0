namespace Velneto.DPS.ManageOrders
{
	/// <summary>
	/// Designer class for SimpleLoadPaper message.
	/// </summary>
	partial class FormLoadPaperDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
#pragma warning disable 0414
		private System.ComponentModel.IContainer components = null;
#pragma warning restore 0414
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
            this.loadPaperBackground = new Velneto.RetailPlatform.Gui.WinForm.TextPictureBox();
            this.lblMessage = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.btnCancel = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.btnOK = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.loadPaperBackground)).BeginInit();
            this.SuspendLayout();
            // 
            // loadPaperBackground
            // 
            this.loadPaperBackground.DatabaseKey = "FormSimpleNavDialog.imgBackground";
            this.loadPaperBackground.Location = new System.Drawing.Point(0, 0);
            this.loadPaperBackground.Name = "loadPaperBackground";
            this.loadPaperBackground.Size = new System.Drawing.Size(1024, 768);
            this.loadPaperBackground.TabIndex = 27;
            this.loadPaperBackground.TabStop = false;
            // 
            // lblMessage
            // 
            this.lblMessage.DatabaseKey = "";
            this.lblMessage.Font = new System.Drawing.Font("Arial", 16F, System.Drawing.FontStyle.Bold);
            this.lblMessage.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleLabels;
            this.lblMessage.ForeColor = System.Drawing.Color.White;
            this.lblMessage.IdentifierForControl = null;
            this.lblMessage.Location = new System.Drawing.Point(213, 180);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(600, 65);
            this.lblMessage.StaticContentControl = true;
            this.lblMessage.TabIndex = 33;
            this.lblMessage.Text = "label";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblMessage.TextAlignLocked = false;
            this.lblMessage.TextColorKey = "Text.SimpleLabels";
            this.lblMessage.TextDatabaseKey = "";
            this.lblMessage.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleLabels;
            this.lblMessage.TextMargin = 0;
            this.lblMessage.TextOpacity = 255;
            this.lblMessage.TextTrimming = System.Drawing.StringTrimming.Word;
            this.lblMessage.TextUseParentText = true;
            this.lblMessage.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // btnCancel
            // 
            this.btnCancel.BorderColor = System.Drawing.Color.Red;
            this.btnCancel.BorderVisible = false;
            this.btnCancel.BorderWidth = 1;
            this.btnCancel.DatabaseKey = "SimpleDialog.Button.Secondary";
            this.btnCancel.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleLabels;
            this.btnCancel.Hilighted = false;
            this.btnCancel.IdentifierForControl = null;
            this.btnCancel.Location = new System.Drawing.Point(314, 543);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.SecureLogging = false;
            this.btnCancel.Size = new System.Drawing.Size(180, 50);
            this.btnCancel.StaticContentControl = true;
            this.btnCancel.TabIndex = 372;
            this.btnCancel.Text = null;
            this.btnCancel.TextAlignLocked = false;
            this.btnCancel.TextColorKey = "Text.SimpleAlertsBlue";
            this.btnCancel.TextDatabaseKey = "Common.Cancel";
            this.btnCancel.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleLabels;
            this.btnCancel.TextMargin = 0;
            this.btnCancel.TextOpacity = 255;
            this.btnCancel.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnCancel.TextUseParentText = false;
            this.btnCancel.Trimming = System.Drawing.StringTrimming.Word;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.BorderColor = System.Drawing.Color.Red;
            this.btnOK.BorderVisible = false;
            this.btnOK.BorderWidth = 1;
            this.btnOK.DatabaseKey = "SimpleDialog.Button.Primary";
            this.btnOK.FontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleLabels;
            this.btnOK.Hilighted = false;
            this.btnOK.IdentifierForControl = null;
            this.btnOK.Location = new System.Drawing.Point(530, 543);
            this.btnOK.Name = "btnOK";
            this.btnOK.SecureLogging = false;
            this.btnOK.Size = new System.Drawing.Size(180, 50);
            this.btnOK.StaticContentControl = true;
            this.btnOK.TabIndex = 373;
            this.btnOK.Text = null;
            this.btnOK.TextAlignLocked = false;
            this.btnOK.TextColorKey = "Text.White";
            this.btnOK.TextDatabaseKey = "Common.OK";
            this.btnOK.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.SimpleLabels;
            this.btnOK.TextMargin = 0;
            this.btnOK.TextOpacity = 255;
            this.btnOK.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOK.TextUseParentText = false;
            this.btnOK.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FormLoadPaperDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.loadPaperBackground);
            this.Name = "FormLoadPaperDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormLoadPaperDialog";
            this.Controls.SetChildIndex(this.loadPaperBackground, 0);
            this.Controls.SetChildIndex(this.lblMessage, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            ((System.ComponentModel.ISupportInitialize)(this.loadPaperBackground)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Integration.ElementHost elementHost;
        private Velneto.RetailPlatform.Gui.WPF.RpMediaElement mediaElement;
        /// <summary>
        /// Background img.
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.TextPictureBox loadPaperBackground;
        /// <summary>
        /// message to user
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel lblMessage;
        /// <summary>
        /// image button
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnCancel;
        /// <summary>
        /// image button
        /// </summary>
        private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnOK;
    }
}
