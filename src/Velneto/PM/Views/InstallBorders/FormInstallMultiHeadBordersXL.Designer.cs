using System;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.InstallBorders
{
    partial class FormInstallMultiHeadBordersXL
    {
        private void InitializeComponent()
        {
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.scanNetworkPanel = new Velneto.RetailPlatform.Gui.WinForm.TransparentPanel();
			this.imageBox4 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.setupPanal = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.ExitLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.mapBackground = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.ContinueLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.RetryLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.Label1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.Label2 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
			this.imageBox2 = new Velneto.RetailPlatform.Gui.WinForm.ImageBox();
			this.SystemSummay_listView = new System.Windows.Forms.ListView();
			this.Slot = new System.Windows.Forms.ColumnHeader();
			this.Hostname = new System.Windows.Forms.ColumnHeader();
			this.Group = new System.Windows.Forms.ColumnHeader();
			this.SystemStatus = new System.Windows.Forms.ColumnHeader();
			this.btnExit = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnContinue = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.btnRetry = new Velneto.RetailPlatform.Gui.WinForm.ImageButton();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar.ForeColor = System.Drawing.SystemColors.HotTrack;
			this.progressBar.Location = new System.Drawing.Point(268, 505);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(964, 36);
			this.progressBar.TabIndex = 206;
			// 
			// scanNetworkPanel
			// 
			this.scanNetworkPanel.BorderColor = System.Drawing.Color.Yellow;
			this.scanNetworkPanel.BorderRoundedPercent = 0D;
			this.scanNetworkPanel.BorderVisible = false;
			this.scanNetworkPanel.BorderWidth = 3F;
			this.scanNetworkPanel.IdentifierForControl = null;
			this.scanNetworkPanel.LocalizedCoordsLanguage = "";
			this.scanNetworkPanel.Location = new System.Drawing.Point(295, 560);
			this.scanNetworkPanel.Name = "scanNetworkPanel";
			this.scanNetworkPanel.Size = new System.Drawing.Size(616, 336);
			this.scanNetworkPanel.StaticContentControl = true;
			this.scanNetworkPanel.TabIndex = 92;
			// 
			// imageBox4
			// 
            this.imageBox4.DatabaseKey = "Common.DividerLine";
            this.imageBox4.IdentifierForControl = "Common.DividerLine";
			this.imageBox4.Location = new System.Drawing.Point(676, 413);
			this.imageBox4.Name = "imageBox4";
			this.imageBox4.Size = new System.Drawing.Size(321, 3);
			this.imageBox4.StaticContentControl = false;
			this.imageBox4.TabIndex = 168;
			// 
			// setupPanal
			// 
			this.setupPanal.DatabaseKey = "FormMultiHeadSetupV2.WidePlatform";
			this.setupPanal.IdentifierForControl = "FormMultiHeadSetupV2.WidePlatform";
			this.setupPanal.Location = new System.Drawing.Point(248, 432);
			this.setupPanal.Name = "setupPanal";
			this.setupPanal.Size = new System.Drawing.Size(1004, 509);
			this.setupPanal.StaticContentControl = false;
			this.setupPanal.TabIndex = 87;
			// 
			// ExitLbl
			// 
			this.ExitLbl.DatabaseKey = "MHU.Exit";
			this.ExitLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.ExitLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelTextEnglish24L;
			this.ExitLbl.ForeColor = System.Drawing.Color.White;
			this.ExitLbl.IdentifierForControl = null;
			this.ExitLbl.Location = new System.Drawing.Point(990, 899);
			this.ExitLbl.Name = "ExitLbl";
			this.ExitLbl.Size = new System.Drawing.Size(175, 32);
			this.ExitLbl.StaticContentControl = true;
			this.ExitLbl.TabIndex = 150;
			this.ExitLbl.Text = "transparentLabel1";
			this.ExitLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ExitLbl.TextAlignLocked = false;
			this.ExitLbl.TextColorKey = "Common.Color.Black";
            this.ExitLbl.TextDatabaseKey = "MHU.Exit";
			this.ExitLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelTextEnglish24L;
			this.ExitLbl.TextMargin = 0;
			this.ExitLbl.TextOpacity = 255;
			this.ExitLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.ExitLbl.TextUseParentText = true;
			this.ExitLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// mapBackground
			// 
			this.mapBackground.DatabaseKey = "FormMultiHeadSetupV2.WideMapBackground";
			this.mapBackground.IdentifierForControl = "FormMultiHeadSetupV2.WideMapBackground";
			this.mapBackground.Location = new System.Drawing.Point(272, 621);
			this.mapBackground.Name = "mapBackground";
			this.mapBackground.Size = new System.Drawing.Size(655, 287);
			this.mapBackground.StaticContentControl = false;
			this.mapBackground.TabIndex = 154;
			// 
			// ContinueLbl
			// 
			this.ContinueLbl.DatabaseKey = "MHU.Continue";
			this.ContinueLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.ContinueLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelTextEnglish24L;
			this.ContinueLbl.ForeColor = System.Drawing.Color.White;
			this.ContinueLbl.IdentifierForControl = null;
			this.ContinueLbl.Location = new System.Drawing.Point(990, 782);
			this.ContinueLbl.Name = "ContinueLbl";
			this.ContinueLbl.Size = new System.Drawing.Size(175, 32);
			this.ContinueLbl.StaticContentControl = true;
			this.ContinueLbl.TabIndex = 149;
			this.ContinueLbl.Text = "transparentLabel1";
			this.ContinueLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ContinueLbl.TextAlignLocked = false;
			this.ContinueLbl.TextColorKey = "Common.Color.Black";
            this.ContinueLbl.TextDatabaseKey = "MHU.Continue";
			this.ContinueLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelTextEnglish24L;
			this.ContinueLbl.TextMargin = 0;
			this.ContinueLbl.TextOpacity = 255;
			this.ContinueLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.ContinueLbl.TextUseParentText = true;
			this.ContinueLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// RetryLbl
			// 
			this.RetryLbl.DatabaseKey = "MHU.Retry";
			this.RetryLbl.Font = new System.Drawing.Font("Arial", 10F);
			this.RetryLbl.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelTextEnglish24L;
			this.RetryLbl.ForeColor = System.Drawing.Color.White;
			this.RetryLbl.IdentifierForControl = null;
			this.RetryLbl.Location = new System.Drawing.Point(990, 658);
			this.RetryLbl.Name = "RetryLbl";
			this.RetryLbl.Size = new System.Drawing.Size(175, 32);
			this.RetryLbl.StaticContentControl = true;
			this.RetryLbl.TabIndex = 159;
			this.RetryLbl.Text = "transparentLabel1";
			this.RetryLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.RetryLbl.TextAlignLocked = false;
			this.RetryLbl.TextColorKey = "Common.Color.Black";
            this.RetryLbl.TextDatabaseKey = "MHU.Retry";
			this.RetryLbl.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelTextEnglish24L;
			this.RetryLbl.TextMargin = 0;
			this.RetryLbl.TextOpacity = 255;
			this.RetryLbl.TextTrimming = System.Drawing.StringTrimming.Word;
			this.RetryLbl.TextUseParentText = true;
			this.RetryLbl.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// Label1
			// 
			this.Label1.DatabaseKey = null;
			this.Label1.Font = new System.Drawing.Font("Arial", 10F);
			this.Label1.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelTextEnglish24L;
			this.Label1.ForeColor = System.Drawing.Color.White;
			this.Label1.IdentifierForControl = null;
			this.Label1.Location = new System.Drawing.Point(280, 285);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(640, 75);
			this.Label1.StaticContentControl = true;
			this.Label1.TabIndex = 159;
			this.Label1.Text = "Label1";
			this.Label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Label1.TextAlignLocked = false;
			this.Label1.TextColorKey = "Common.Color.Black";
            this.Label1.TextDatabaseKey = null;
			this.Label1.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelTextEnglish24L;
			this.Label1.TextMargin = 0;
			this.Label1.TextOpacity = 255;
			this.Label1.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Label1.TextUseParentText = true;
			this.Label1.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// Label2
			// 
			this.Label2.DatabaseKey = null;
			this.Label2.Font = new System.Drawing.Font("Arial", 10F);
			this.Label2.FontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelTextEnglish24L;
			this.Label2.ForeColor = System.Drawing.Color.White;
			this.Label2.IdentifierForControl = null;
			this.Label2.Location = new System.Drawing.Point(280, 370);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(640, 36);
			this.Label2.StaticContentControl = true;
			this.Label2.TabIndex = 159;
			this.Label2.Text = "Label2";
			this.Label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Label2.TextAlignLocked = false;
			this.Label2.TextColorKey = "Common.Color.Black";
            this.Label2.TextDatabaseKey = null;
			this.Label2.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.ButtonLabelTextEnglish24L;
			this.Label2.TextMargin = 0;
			this.Label2.TextOpacity = 255;
			this.Label2.TextTrimming = System.Drawing.StringTrimming.Word;
			this.Label2.TextUseParentText = true;
			this.Label2.Trimming = System.Drawing.StringTrimming.Word;
			// 
			// imageBox2
			// 
            this.imageBox2.DatabaseKey = "FormMultiHeadSetupV2.UpperPlatform";
            this.imageBox2.IdentifierForControl = "FormMultiHeadSetupV2.UpperPlatform";
			this.imageBox2.Location = new System.Drawing.Point(250, 265);
			this.imageBox2.Name = "imageBox2";
			this.imageBox2.Size = new System.Drawing.Size(692, 166);
			this.imageBox2.StaticContentControl = false;
			this.imageBox2.TabIndex = 166;
			// 
			// SystemSummay_listView
			// 
			this.SystemSummay_listView.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.SystemSummay_listView.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
			this.SystemSummay_listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Slot,
            this.Hostname,
			this.Group,
            this.SystemStatus});
			this.SystemSummay_listView.Font = new System.Drawing.Font("Arial Unicode MS", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.SystemSummay_listView.ForeColor = System.Drawing.SystemColors.Info;
			this.SystemSummay_listView.GridLines = true;
			this.SystemSummay_listView.HoverSelection = true;
			this.SystemSummay_listView.Location = new System.Drawing.Point(273, 560);
			this.SystemSummay_listView.Name = "SystemSummay_listView";
			this.SystemSummay_listView.Size = new System.Drawing.Size(655, 373);
			this.SystemSummay_listView.TabIndex = 201;
			this.SystemSummay_listView.UseCompatibleStateImageBehavior = false;
			this.SystemSummay_listView.View = System.Windows.Forms.View.Details;
			this.SystemSummay_listView.Visible = false;
			// 
			// Slot
			// 
			this.Slot.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Slot.Width = 78;
			// 
			// Hostname
			// 
			this.Hostname.Width = 185;
			// 
			// Group
			// 
			this.Group.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.Group.Width = 113;
			// 
			// SystemStatus
			// 
			this.SystemStatus.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.SystemStatus.Width = 300;
			// 
			// btnExit
			// 
			this.btnExit.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnExit.BackColor = System.Drawing.Color.Navy;
            this.btnExit.DatabaseKey = "Common.SmallRedCancel";
			this.btnExit.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnExit.FlatAppearance.BorderSize = 10;
			this.btnExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_20L;
			this.btnExit.ForeColor = System.Drawing.Color.White;
			this.btnExit.Hilighted = false;
			this.btnExit.IdentifierForControl = null;
			this.btnExit.Location = new System.Drawing.Point(1040, 817);
			this.btnExit.Name = "btnExit";
			this.btnExit.SecureLogging = false;
			this.btnExit.Size = new System.Drawing.Size(79, 79);
			this.btnExit.StaticContentControl = true;
			this.btnExit.TabIndex = 201;
			this.btnExit.Text = "Exit";
			this.btnExit.TextAlignLocked = false;
            this.btnExit.TextColorKey = null;
			this.btnExit.TextDatabaseKey = null;
            this.btnExit.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_20L;
			this.btnExit.TextMargin = 0;
			this.btnExit.TextOpacity = 255;
			this.btnExit.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnExit.TextUseParentText = false;
			this.btnExit.Trimming = System.Drawing.StringTrimming.Word;
			this.btnExit.UseVisualStyleBackColor = false;
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnContinue
			// 
			this.btnContinue.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnContinue.BackColor = System.Drawing.Color.Navy;
            this.btnContinue.DatabaseKey = "Common.SmallContinue";
			this.btnContinue.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnContinue.FlatAppearance.BorderSize = 10;
			this.btnContinue.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnContinue.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_20L;
			this.btnContinue.ForeColor = System.Drawing.Color.White;
			this.btnContinue.Hilighted = false;
			this.btnContinue.IdentifierForControl = null;
			this.btnContinue.Location = new System.Drawing.Point(1040, 700);
			this.btnContinue.Name = "btnContinue";
			this.btnContinue.SecureLogging = false;
			this.btnContinue.Size = new System.Drawing.Size(79, 79);
			this.btnContinue.StaticContentControl = true;
			this.btnContinue.TabIndex = 200;
			this.btnContinue.Text = "Continue";
			this.btnContinue.TextAlignLocked = false;
            this.btnContinue.TextColorKey = null;
			this.btnContinue.TextDatabaseKey = null;
            this.btnContinue.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_20L;
			this.btnContinue.TextMargin = 0;
			this.btnContinue.TextOpacity = 255;
			this.btnContinue.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnContinue.TextUseParentText = false;
			this.btnContinue.Trimming = System.Drawing.StringTrimming.Word;
			this.btnContinue.UseVisualStyleBackColor = false;
			this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
			// 
			// btnRetry
			// 
			this.btnRetry.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnRetry.BackColor = System.Drawing.Color.Navy;
            this.btnRetry.DatabaseKey = "Photobook.ChangePicture";
			this.btnRetry.FlatAppearance.BorderColor = System.Drawing.Color.White;
			this.btnRetry.FlatAppearance.BorderSize = 10;
			this.btnRetry.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRetry.FontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_20L;
			this.btnRetry.ForeColor = System.Drawing.Color.White;
			this.btnRetry.Hilighted = false;
			this.btnRetry.IdentifierForControl = null;
			this.btnRetry.Location = new System.Drawing.Point(1040, 576);
			this.btnRetry.Name = "btnRetry";
			this.btnRetry.SecureLogging = false;
			this.btnRetry.Size = new System.Drawing.Size(79, 79);
			this.btnRetry.StaticContentControl = true;
			this.btnRetry.TabIndex = 199;
			this.btnRetry.Text = "Retry";
			this.btnRetry.TextAlignLocked = false;
            this.btnRetry.TextColorKey = null;
			this.btnRetry.TextDatabaseKey = null;
            this.btnRetry.TextFontCategory = Velneto.RetailPlatform.Media.TextCategory.Button_20L;
			this.btnRetry.TextMargin = 0;
			this.btnRetry.TextOpacity = 255;
			this.btnRetry.TextTrimming = System.Drawing.StringTrimming.Word;
			this.btnRetry.TextUseParentText = false;
			this.btnRetry.Trimming = System.Drawing.StringTrimming.Word;
			this.btnRetry.UseVisualStyleBackColor = false;
			this.btnRetry.Click += new System.EventHandler(this.btnRetry_Click);
			// 
			// FormInstallMultiHeadBordersXL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1920, 1080);
			this.Controls.Add(this.SystemSummay_listView);
			this.Controls.Add(this.btnRetry);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.btnContinue);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.imageBox2);
			this.Controls.Add(this.RetryLbl);
			this.Controls.Add(this.mapBackground);
			this.Controls.Add(this.ExitLbl);
			this.Controls.Add(this.ContinueLbl);
			this.Controls.Add(this.scanNetworkPanel);
			this.Controls.Add(this.setupPanal);
			this.Controls.Add(this.imageBox4);
            this.MessageTextKey = "ProgressDialogInstallBorders.InstallAllBordersFromCD";
			this.Name = "FormInstallMultiHeadBordersXL";
			this.ShowInTaskbar = false;
			this.Text = "FormInstallMultiHeadBorders";
			this.Controls.SetChildIndex(this.imageBox4, 0);
			this.Controls.SetChildIndex(this.setupPanal, 0);
			this.Controls.SetChildIndex(this.scanNetworkPanel, 0);
			this.Controls.SetChildIndex(this.ContinueLbl, 0);
			this.Controls.SetChildIndex(this.ExitLbl, 0);
			this.Controls.SetChildIndex(this.mapBackground, 0);
			this.Controls.SetChildIndex(this.RetryLbl, 0);
			this.Controls.SetChildIndex(this.imageBox2, 0);
			this.Controls.SetChildIndex(this.progressBar, 0);
			this.Controls.SetChildIndex(this.Label2, 0);
			this.Controls.SetChildIndex(this.Label1, 0);
			this.Controls.SetChildIndex(this.btnContinue, 0);
			this.Controls.SetChildIndex(this.btnExit, 0);
			this.Controls.SetChildIndex(this.btnRetry, 0);
			this.Controls.SetChildIndex(this.SystemSummay_listView, 0);
			this.ResumeLayout(false);

        }

        private Velneto.RetailPlatform.Gui.WinForm.ImageBox setupPanal;
        #region private declarations
            private ProgressBar progressBar;
            private Velneto.RetailPlatform.Gui.WinForm.TransparentPanel scanNetworkPanel;
            private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel ExitLbl;
            private Velneto.RetailPlatform.Gui.WinForm.ImageBox mapBackground;
            private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel RetryLbl;
            private System.Windows.Forms.ListView SystemSummay_listView;
            private System.Windows.Forms.ColumnHeader Hostname;
            private System.Windows.Forms.ColumnHeader Slot;
            private System.Windows.Forms.ColumnHeader Group;
            private System.Windows.Forms.ColumnHeader SystemStatus;
            private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox4;
            private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel ContinueLbl;
            private Velneto.RetailPlatform.Gui.WinForm.ImageBox imageBox2;
            private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnExit;
            private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnContinue;
            private Velneto.RetailPlatform.Gui.WinForm.ImageButton btnRetry;
            private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel Label1;
            private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel Label2;
        #endregion
        #region Properties
            public override bool PreviousVisible
            {
                get
                {
                    return false;
                }
            }

            public override bool StartOverVisible
            {
                get
                {
                    return false;
                }
            }
        #endregion
    }
}
