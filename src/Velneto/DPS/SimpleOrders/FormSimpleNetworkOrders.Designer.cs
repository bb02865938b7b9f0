namespace Velneto.DPS.SimpleOrders
{
    partial class FormSimpleNetworkOrders
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        Velneto.RetailPlatform.Gui.WinForm.ImageButton btnStatus;
        Velneto.RetailPlatform.Gui.WinForm.ImageButton btnDate;
        Velneto.RetailPlatform.Gui.WinForm.ImageButton btnName;
        Velneto.RetailPlatform.Gui.WinForm.ImageButton btnOrderNumber;
        Velneto.RetailPlatform.Gui.WinForm.ImageButton btnN2RSource;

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
            btnStatus = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            btnDate = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            btnName = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            btnOrderNumber = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            btnN2RSource = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
            this.SuspendLayout();
            // 
            // btnStatus
            // 
            this.btnStatus.BackColor = System.Drawing.Color.Transparent;
            this.btnStatus.BorderColor = System.Drawing.Color.Red;
            this.btnStatus.BorderVisible = false;
            this.btnStatus.BorderWidth = 1;
            this.btnStatus.DatabaseKey = "FormSimpleOrders.btnColumnMedAsc";
            this.btnStatus.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStatus.FontCategory = RetailPlatform.Media.TextCategory.Large;
            this.btnStatus.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.btnStatus.Hilighted = false;
            this.btnStatus.IdentifierForControl = null;
            this.btnStatus.Location = new System.Drawing.Point(674, 130);
            this.btnStatus.Name = "btnStatus";
            this.btnStatus.SecureLogging = false;
            this.btnStatus.Size = new System.Drawing.Size(100, 60);
            this.btnStatus.StaticContentControl = true;
            this.btnStatus.TabIndex = 348;
            this.btnStatus.Text = null;
            this.btnStatus.TextAlignLocked = false;
            this.btnStatus.TextColorKey = "Text.White";
            this.btnStatus.TextDatabaseKey = "FormManageOrders.lblStatus";
            this.btnStatus.TextFontCategory = RetailPlatform.Media.TextCategory.Large;
            this.btnStatus.TextMargin = 0;
            this.btnStatus.TextOpacity = ((byte)(255));
            this.btnStatus.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnStatus.TextUseParentText = false;
            this.btnStatus.Trimming = System.Drawing.StringTrimming.Word;
            this.btnStatus.UseVisualStyleBackColor = false;
            this.btnStatus.Click += new System.EventHandler(this.btnStatus_Click);
            // 
            // btnDate
            // 
            this.btnDate.BackColor = System.Drawing.Color.Transparent;
            this.btnDate.BorderColor = System.Drawing.Color.Red;
            this.btnDate.BorderVisible = false;
            this.btnDate.BorderWidth = 1;
            this.btnDate.DatabaseKey = "FormSimpleOrders.btnColumnMedAsc";
            this.btnDate.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDate.FontCategory = RetailPlatform.Media.TextCategory.Large;
            this.btnDate.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.btnDate.Hilighted = false;
            this.btnDate.IdentifierForControl = null;
            this.btnDate.Location = new System.Drawing.Point(372, 130);
            this.btnDate.Name = "btnDate";
            this.btnDate.SecureLogging = false;
            this.btnDate.Size = new System.Drawing.Size(100, 60);
            this.btnDate.StaticContentControl = true;
            this.btnDate.TabIndex = 345;
            this.btnDate.Text = null;
            this.btnDate.TextAlignLocked = false;
            this.btnDate.TextColorKey = "Text.White";
            this.btnDate.TextDatabaseKey = "FormManageOrders.lblDate";
            this.btnDate.TextFontCategory = RetailPlatform.Media.TextCategory.Large;
            this.btnDate.TextMargin = 0;
            this.btnDate.TextOpacity = ((byte)(255));
            this.btnDate.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnDate.TextUseParentText = false;
            this.btnDate.Trimming = System.Drawing.StringTrimming.Word;
            this.btnDate.UseVisualStyleBackColor = false;
            this.btnDate.Click += new System.EventHandler(this.btnDate_Click);
            // 
            // btnName
            // 
            this.btnName.BackColor = System.Drawing.Color.Transparent;
            this.btnName.BorderColor = System.Drawing.Color.Red;
            this.btnName.BorderVisible = false;
            this.btnName.BorderWidth = 1;
            this.btnName.DatabaseKey = "FormSimpleOrders.btnColumnNetworkLrgAsc";
            this.btnName.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnName.FontCategory = RetailPlatform.Media.TextCategory.Large;
            this.btnName.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.btnName.Hilighted = false;
            this.btnName.IdentifierForControl = null;
            this.btnName.Location = new System.Drawing.Point(171, 130);
            this.btnName.Name = "btnName";
            this.btnName.SecureLogging = false;
            this.btnName.Size = new System.Drawing.Size(200, 60);
            this.btnName.StaticContentControl = true;
            this.btnName.TabIndex = 347;
            this.btnName.Text = null;
            this.btnName.TextAlignLocked = false;
            this.btnName.TextColorKey = "Text.White";
            this.btnName.TextDatabaseKey = "FormManageOrders.lblCustomer";
            this.btnName.TextFontCategory = RetailPlatform.Media.TextCategory.Large;
            this.btnName.TextMargin = 0;
            this.btnName.TextOpacity = ((byte)(255));
            this.btnName.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnName.TextUseParentText = false;
            this.btnName.Trimming = System.Drawing.StringTrimming.Word;
            this.btnName.UseVisualStyleBackColor = false;
            this.btnName.Click += new System.EventHandler(this.btnName_Click);
            // 
            // btnOrderNumber
            // 
            this.btnOrderNumber.BackColor = System.Drawing.Color.Transparent;
            this.btnOrderNumber.BorderColor = System.Drawing.Color.Red;
            this.btnOrderNumber.BorderVisible = false;
            this.btnOrderNumber.BorderWidth = 1;
            this.btnOrderNumber.DatabaseKey = "FormSimpleOrders.btnColumnNetworkMedAsc";
            this.btnOrderNumber.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOrderNumber.FontCategory = RetailPlatform.Media.TextCategory.Large;
            this.btnOrderNumber.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.btnOrderNumber.Hilighted = false;
            this.btnOrderNumber.IdentifierForControl = null;
            this.btnOrderNumber.Location = new System.Drawing.Point(20, 130);
            this.btnOrderNumber.Name = "btnOrderNumber";
            this.btnOrderNumber.SecureLogging = false;
            this.btnOrderNumber.Size = new System.Drawing.Size(150, 60);
            this.btnOrderNumber.StaticContentControl = true;
            this.btnOrderNumber.TabIndex = 344;
            this.btnOrderNumber.Text = null;
            this.btnOrderNumber.TextAlignLocked = false;
            this.btnOrderNumber.TextColorKey = "Text.White";
            this.btnOrderNumber.TextDatabaseKey = "FormSimpleOrdersBase.lblNetworkID";
            this.btnOrderNumber.TextFontCategory = RetailPlatform.Media.TextCategory.Large;
            this.btnOrderNumber.TextMargin = 0;
            this.btnOrderNumber.TextOpacity = ((byte)(255));
            this.btnOrderNumber.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnOrderNumber.TextUseParentText = false;
            this.btnOrderNumber.Trimming = System.Drawing.StringTrimming.Word;
            this.btnOrderNumber.UseVisualStyleBackColor = false;
            this.btnOrderNumber.Click += new System.EventHandler(this.btnOrderNumber_Click);
            // 
            // btnN2RSource
            // 
            this.btnN2RSource.BackColor = System.Drawing.Color.Transparent;
            this.btnN2RSource.BorderColor = System.Drawing.Color.Red;
            this.btnN2RSource.BorderVisible = false;
            this.btnN2RSource.BorderWidth = 1;
            this.btnN2RSource.DatabaseKey = "FormSimpleOrders.btnColumnNetworkLrgAsc";
            this.btnN2RSource.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnN2RSource.FontCategory = RetailPlatform.Media.TextCategory.Large;
            this.btnN2RSource.ForeColor = System.Drawing.Color.FromArgb(72, 72, 72);
            this.btnN2RSource.Hilighted = false;
            this.btnN2RSource.IdentifierForControl = null;
            this.btnN2RSource.Location = new System.Drawing.Point(473, 130);
            this.btnN2RSource.Name = "btnN2RSource";
            this.btnN2RSource.SecureLogging = false;
            this.btnN2RSource.Size = new System.Drawing.Size(200, 60);
            this.btnN2RSource.StaticContentControl = true;
            this.btnN2RSource.TabIndex = 349;
            this.btnN2RSource.Text = null;
            this.btnN2RSource.TextAlignLocked = false;
            this.btnN2RSource.TextColorKey = "Text.White";
            this.btnN2RSource.TextDatabaseKey = "FormManageOrders.lblNet2RetailSource";
            this.btnN2RSource.TextFontCategory = RetailPlatform.Media.TextCategory.Large;
            this.btnN2RSource.TextMargin = 0;
            this.btnN2RSource.TextOpacity = ((byte)(255));
            this.btnN2RSource.TextTrimming = System.Drawing.StringTrimming.Word;
            this.btnN2RSource.TextUseParentText = false;
            this.btnN2RSource.Trimming = System.Drawing.StringTrimming.Word;
            this.btnN2RSource.UseVisualStyleBackColor = false;
            this.btnN2RSource.Click += new System.EventHandler(this.btnSource_Click);
            // 
            // FormSimpleNetworkOrders
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 768);
            this.Controls.Add(this.btnN2RSource);
            this.Controls.Add(this.btnStatus);
            this.Controls.Add(this.btnDate);
            this.Controls.Add(this.btnName);
            this.Controls.Add(this.btnOrderNumber);
            this.Name = "FormSimpleNetworkOrders";
            this.Text = "FormSimpleNetworkOrders";
            this.Controls.SetChildIndex(this.btnPassport, 0);
            this.Controls.SetChildIndex(this.lblPassport, 0);
            this.Controls.SetChildIndex(this.imgSearch, 0);
            this.Controls.SetChildIndex(this.imgColumnHeaders, 0);
            this.Controls.SetChildIndex(this.imgChartRule, 0);
            this.Controls.SetChildIndex(this.simpleOrderListItemCtrl1, 0);
            this.Controls.SetChildIndex(this.simpleOrderListItemCtrl2, 0);
            this.Controls.SetChildIndex(this.simpleOrderListItemCtrl3, 0);
            this.Controls.SetChildIndex(this.simpleOrderListItemCtrl4, 0);
            this.Controls.SetChildIndex(this.simpleOrderListItemCtrl5, 0);
            this.Controls.SetChildIndex(this.simpleOrderListItemCtrl6, 0);
            this.Controls.SetChildIndex(this.simpleOrderListItemCtrl7, 0);
            this.Controls.SetChildIndex(this.simpleOrderListItemCtrl8, 0);
            this.Controls.SetChildIndex(this.imgScrollbar, 0);
            this.Controls.SetChildIndex(this.btnCompleted, 0);
            this.Controls.SetChildIndex(this.btnNetwork, 0);
            this.Controls.SetChildIndex(this.btnSearch, 0);
            this.Controls.SetChildIndex(this.txtSearch, 0);
            this.Controls.SetChildIndex(this.btnActive, 0);
            this.Controls.SetChildIndex(this.lblTools, 0);
            this.Controls.SetChildIndex(this.lblSetup, 0);
            this.Controls.SetChildIndex(this.btnSetup, 0);
            this.Controls.SetChildIndex(this.btnOrders, 0);
            this.Controls.SetChildIndex(this.btnSystemInfo, 0);
            this.Controls.SetChildIndex(this.btnTools, 0);
            this.Controls.SetChildIndex(this.btnScrollUp, 0);
            this.Controls.SetChildIndex(this.btnScrollScrubber, 0);
            this.Controls.SetChildIndex(this.btnScrollDown, 0);
            this.Controls.SetChildIndex(this.btnOrderNumber, 0);
            this.Controls.SetChildIndex(this.btnName, 0);
            this.Controls.SetChildIndex(this.btnDate, 0);
            this.Controls.SetChildIndex(this.btnStatus, 0);
            this.Controls.SetChildIndex(this.btnDeleteSearch, 0);
            this.Controls.SetChildIndex(this.btnOrderTracker, 0);
            this.Controls.SetChildIndex(this.lblOrderTracker, 0);
            this.Controls.SetChildIndex(this.btnN2RSource, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
