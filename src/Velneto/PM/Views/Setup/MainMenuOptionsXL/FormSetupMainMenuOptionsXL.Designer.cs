namespace Velneto.PM.Views.Setup.MainMenuOptionsXL
{
    partial class FormSetupMainMenuOptionsXL
    {       
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.DefaultMainMenuOptViewLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.OriginalKpkMainOptLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.MoreOptTabMenuOptLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.MoreOptBtnMenuOptLbl = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.TouchHereMenuOptLb1 = new Velneto.RetailPlatform.Gui.WinForm.TransparentLabel();
            this.OriginalKpkMainOptBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.MoreOptTabMenuOptBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.MoreOptBtnMenuOptBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.TouchHereMenuOptBtn = new Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton();
            this.SuspendLayout();
            // 
            // DefaultMainMenuOptViewLbl
            // 
            this.DefaultMainMenuOptViewLbl.DatabaseKey = "FormSetupMainMenuOptionsXL.DefaultMainViewOpt";
            this.DefaultMainMenuOptViewLbl.Font = new System.Drawing.Font("Arial", 18F, System.Drawing.FontStyle.Bold);
            this.DefaultMainMenuOptViewLbl.FontCategory = RetailPlatform.Media.TextCategory.FluidButtonTextLg;
            this.DefaultMainMenuOptViewLbl.ForeColor = System.Drawing.Color.White;
            this.DefaultMainMenuOptViewLbl.IdentifierForControl = null;
            this.DefaultMainMenuOptViewLbl.Location = new System.Drawing.Point(222, 124);
            this.DefaultMainMenuOptViewLbl.Name = "DefaultMainMenuOptViewLbl";
            this.DefaultMainMenuOptViewLbl.Size = new System.Drawing.Size(586, 92);
            this.DefaultMainMenuOptViewLbl.StaticContentControl = true;
            this.DefaultMainMenuOptViewLbl.TabIndex = 30;
            this.DefaultMainMenuOptViewLbl.Text = "DefaultMainMenuOptViewLbl";
            this.DefaultMainMenuOptViewLbl.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.DefaultMainMenuOptViewLbl.TextAlignLocked = false;
            this.DefaultMainMenuOptViewLbl.TextColorKey = null;
            this.DefaultMainMenuOptViewLbl.TextDatabaseKey = "FormSetupMainMenuOptionsXL.DefaultMainViewOpt";
            this.DefaultMainMenuOptViewLbl.TextFontCategory = RetailPlatform.Media.TextCategory.FluidButtonTextLg;
            this.DefaultMainMenuOptViewLbl.TextMargin = 0;
            this.DefaultMainMenuOptViewLbl.TextOpacity = 255;
            this.DefaultMainMenuOptViewLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.DefaultMainMenuOptViewLbl.TextUseParentText = true;
            this.DefaultMainMenuOptViewLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // OriginalKpkMainOptLbl
            // 
            this.OriginalKpkMainOptLbl.DatabaseKey = "FormSetupMainMenuOptionsXL.OriginalKPK+Menu";
            this.OriginalKpkMainOptLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.OriginalKpkMainOptLbl.FontCategory = RetailPlatform.Media.TextCategory.SetupTextLabelMed;
            this.OriginalKpkMainOptLbl.ForeColor = System.Drawing.Color.White;
            this.OriginalKpkMainOptLbl.IdentifierForControl = null;
            this.OriginalKpkMainOptLbl.Location = new System.Drawing.Point(283, 259);
            this.OriginalKpkMainOptLbl.Name = "OriginalKpkMainOptLbl";
            this.OriginalKpkMainOptLbl.Size = new System.Drawing.Size(525, 40);
            this.OriginalKpkMainOptLbl.StaticContentControl = true;
            this.OriginalKpkMainOptLbl.TabIndex = 31;
            this.OriginalKpkMainOptLbl.Text = "labelBorderYes";
            this.OriginalKpkMainOptLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.OriginalKpkMainOptLbl.TextAlignLocked = false;
            this.OriginalKpkMainOptLbl.TextColorKey = null;
            this.OriginalKpkMainOptLbl.TextDatabaseKey = "FormSetupMainMenuOptionsXL.OriginalKPK+Menu";
            this.OriginalKpkMainOptLbl.TextFontCategory = RetailPlatform.Media.TextCategory.SetupTextLabelMed;
            this.OriginalKpkMainOptLbl.TextMargin = 0;
            this.OriginalKpkMainOptLbl.TextOpacity = 255;
            this.OriginalKpkMainOptLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.OriginalKpkMainOptLbl.TextUseParentText = true;
            this.OriginalKpkMainOptLbl.Trimming = System.Drawing.StringTrimming.Word;            
            // 
            // MoreOptTabMenuOptLbl
            // 
            this.MoreOptTabMenuOptLbl.DatabaseKey = "FormSetupMainMenuOptionsXL.MoreOptTabMenu";
            this.MoreOptTabMenuOptLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.MoreOptTabMenuOptLbl.FontCategory = RetailPlatform.Media.TextCategory.SetupTextLabelMed;
            this.MoreOptTabMenuOptLbl.ForeColor = System.Drawing.Color.White;
            this.MoreOptTabMenuOptLbl.IdentifierForControl = null;
            this.MoreOptTabMenuOptLbl.Location = new System.Drawing.Point(283, 339);
            this.MoreOptTabMenuOptLbl.Name = "MoreOptTabMenuOptLbl";
            this.MoreOptTabMenuOptLbl.Size = new System.Drawing.Size(525, 40);
            this.MoreOptTabMenuOptLbl.StaticContentControl = true;
            this.MoreOptTabMenuOptLbl.TabIndex = 32;
            this.MoreOptTabMenuOptLbl.Text = "MoreOptTabMenuOptLbl";
            this.MoreOptTabMenuOptLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.MoreOptTabMenuOptLbl.TextAlignLocked = false;
            this.MoreOptTabMenuOptLbl.TextColorKey = null;
            this.MoreOptTabMenuOptLbl.TextDatabaseKey = "FormSetupMainMenuOptionsXL.MoreOptTabMenu";
            this.MoreOptTabMenuOptLbl.TextFontCategory = RetailPlatform.Media.TextCategory.SetupTextLabelMed;
            this.MoreOptTabMenuOptLbl.TextMargin = 0;
            this.MoreOptTabMenuOptLbl.TextOpacity = 255;
            this.MoreOptTabMenuOptLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.MoreOptTabMenuOptLbl.TextUseParentText = true;
            this.MoreOptTabMenuOptLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // MoreOptBtnMenuOptLbl
            // 
            this.MoreOptBtnMenuOptLbl.DatabaseKey = "FormSetupMainMenuOptionsXL.MoreOptBtnMenu";
            this.MoreOptBtnMenuOptLbl.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.MoreOptBtnMenuOptLbl.FontCategory = RetailPlatform.Media.TextCategory.SetupTextLabelMed;
            this.MoreOptBtnMenuOptLbl.ForeColor = System.Drawing.Color.White;
            this.MoreOptBtnMenuOptLbl.IdentifierForControl = null;
            this.MoreOptBtnMenuOptLbl.Location = new System.Drawing.Point(283, 428);
            this.MoreOptBtnMenuOptLbl.Name = "MoreOptBtnMenuOptLbl";
            this.MoreOptBtnMenuOptLbl.Size = new System.Drawing.Size(525, 40);
            this.MoreOptBtnMenuOptLbl.StaticContentControl = true;
            this.MoreOptBtnMenuOptLbl.TabIndex = 33;
            this.MoreOptBtnMenuOptLbl.Text = "MoreOptBtnMenuOptLbl";
            this.MoreOptBtnMenuOptLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.MoreOptBtnMenuOptLbl.TextAlignLocked = false;
            this.MoreOptBtnMenuOptLbl.TextColorKey = null;
            this.MoreOptBtnMenuOptLbl.TextDatabaseKey = "FormSetupMainMenuOptionsXL.MoreOptBtnMenu";
            this.MoreOptBtnMenuOptLbl.TextFontCategory = RetailPlatform.Media.TextCategory.SetupTextLabelMed;
            this.MoreOptBtnMenuOptLbl.TextMargin = 0;
            this.MoreOptBtnMenuOptLbl.TextOpacity = 255;
            this.MoreOptBtnMenuOptLbl.TextTrimming = System.Drawing.StringTrimming.Word;
            this.MoreOptBtnMenuOptLbl.TextUseParentText = true;
            this.MoreOptBtnMenuOptLbl.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // TouchHereMenuOptLb1
            // 
            this.TouchHereMenuOptLb1.DatabaseKey = "FormSetupMainMenuOptionsXL.TouchHereOpt";
            this.TouchHereMenuOptLb1.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Bold);
            this.TouchHereMenuOptLb1.FontCategory = RetailPlatform.Media.TextCategory.SetupTextLabelMed;
            this.TouchHereMenuOptLb1.ForeColor = System.Drawing.Color.White;
            this.TouchHereMenuOptLb1.IdentifierForControl = null;
            this.TouchHereMenuOptLb1.Location = new System.Drawing.Point(283, 506);
            this.TouchHereMenuOptLb1.Name = "MoreOptBtnMenuOptLbl";
            this.TouchHereMenuOptLb1.Size = new System.Drawing.Size(525, 40);
            this.TouchHereMenuOptLb1.StaticContentControl = true;
            this.TouchHereMenuOptLb1.TabIndex = 34;
            this.TouchHereMenuOptLb1.Text = "MoreOptBtnMenuOptLbl";
            this.TouchHereMenuOptLb1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TouchHereMenuOptLb1.TextAlignLocked = false;
            this.TouchHereMenuOptLb1.TextColorKey = null;
            this.TouchHereMenuOptLb1.TextDatabaseKey = "FormSetupMainMenuOptionsXL.TouchHereOpt";
            this.TouchHereMenuOptLb1.TextFontCategory = RetailPlatform.Media.TextCategory.SetupTextLabelMed;
            this.TouchHereMenuOptLb1.TextMargin = 0;
            this.TouchHereMenuOptLb1.TextOpacity = 255;
            this.TouchHereMenuOptLb1.TextTrimming = System.Drawing.StringTrimming.Word;
            this.TouchHereMenuOptLb1.TextUseParentText = true;
            this.TouchHereMenuOptLb1.Trimming = System.Drawing.StringTrimming.Word;
            
            // 
            // OriginalKpkMainOptBtn
            // 
            this.OriginalKpkMainOptBtn.Checked = false;
            this.OriginalKpkMainOptBtn.DatabaseKey = "Common.Radio";
            this.OriginalKpkMainOptBtn.FontCategory = RetailPlatform.Media.TextCategory.SetupButtonText;
            this.OriginalKpkMainOptBtn.Hilighted = false;
            this.OriginalKpkMainOptBtn.IdentifierForControl = null;
            this.OriginalKpkMainOptBtn.Location = new System.Drawing.Point(215, 249);
            this.OriginalKpkMainOptBtn.Name = "OriginalKpkMainOptBn";
            this.OriginalKpkMainOptBtn.SecureLogging = false;
            this.OriginalKpkMainOptBtn.Size = new System.Drawing.Size(62, 62);
            this.OriginalKpkMainOptBtn.StaticContentControl = true;
            this.OriginalKpkMainOptBtn.TabIndex = 34;
            this.OriginalKpkMainOptBtn.Text = "OriginalKpkMainOptBn";
            this.OriginalKpkMainOptBtn.TextAlignLocked = false;
            this.OriginalKpkMainOptBtn.TextColorKey = null;
            this.OriginalKpkMainOptBtn.TextDatabaseKey = null;
            this.OriginalKpkMainOptBtn.TextFontCategory = RetailPlatform.Media.TextCategory.SetupButtonText;
            this.OriginalKpkMainOptBtn.TextMargin = 0;
            this.OriginalKpkMainOptBtn.TextOpacity = 255;
            this.OriginalKpkMainOptBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.OriginalKpkMainOptBtn.TextUseParentText = false;
            this.OriginalKpkMainOptBtn.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // MoreOptTabMenuOptBtn
            // 
            this.MoreOptTabMenuOptBtn.Checked = false;
            this.MoreOptTabMenuOptBtn.DatabaseKey = "Common.Radio";
            this.MoreOptTabMenuOptBtn.FontCategory = RetailPlatform.Media.TextCategory.SetupButtonText;
            this.MoreOptTabMenuOptBtn.Hilighted = false;
            this.MoreOptTabMenuOptBtn.IdentifierForControl = null;
            this.MoreOptTabMenuOptBtn.Location = new System.Drawing.Point(215, 329);
            this.MoreOptTabMenuOptBtn.Name = "MoreOptTabMenuOptBtn";
            this.MoreOptTabMenuOptBtn.SecureLogging = false;
            this.MoreOptTabMenuOptBtn.Size = new System.Drawing.Size(62, 62);
            this.MoreOptTabMenuOptBtn.StaticContentControl = true;
            this.MoreOptTabMenuOptBtn.TabIndex = 35;
            this.MoreOptTabMenuOptBtn.Text = "MoreOptTabMenuOptBtn";
            this.MoreOptTabMenuOptBtn.TextAlignLocked = false;
            this.MoreOptTabMenuOptBtn.TextColorKey = null;
            this.MoreOptTabMenuOptBtn.TextDatabaseKey = null;
            this.MoreOptTabMenuOptBtn.TextFontCategory = RetailPlatform.Media.TextCategory.SetupButtonText;
            this.MoreOptTabMenuOptBtn.TextMargin = 0;
            this.MoreOptTabMenuOptBtn.TextOpacity = 255;
            this.MoreOptTabMenuOptBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.MoreOptTabMenuOptBtn.TextUseParentText = false;
            this.MoreOptTabMenuOptBtn.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // MoreOptBtnMenuOptBtn
            // 
            this.MoreOptBtnMenuOptBtn.Checked = false;
            this.MoreOptBtnMenuOptBtn.DatabaseKey = "Common.Radio";
            this.MoreOptBtnMenuOptBtn.FontCategory = RetailPlatform.Media.TextCategory.SetupButtonText;
            this.MoreOptBtnMenuOptBtn.Hilighted = false;
            this.MoreOptBtnMenuOptBtn.IdentifierForControl = null;
            this.MoreOptBtnMenuOptBtn.Location = new System.Drawing.Point(215, 418);
            this.MoreOptBtnMenuOptBtn.Name = "MoreOptBtnMenuOptBtn";
            this.MoreOptBtnMenuOptBtn.SecureLogging = false;
            this.MoreOptBtnMenuOptBtn.Size = new System.Drawing.Size(62, 62);
            this.MoreOptBtnMenuOptBtn.StaticContentControl = true;
            this.MoreOptBtnMenuOptBtn.TabIndex = 40;
            this.MoreOptBtnMenuOptBtn.Text = "MoreOptBtnMenuOptBtn";
            this.MoreOptBtnMenuOptBtn.TextAlignLocked = false;
            this.MoreOptBtnMenuOptBtn.TextColorKey = null;
            this.MoreOptBtnMenuOptBtn.TextDatabaseKey = null;
            this.MoreOptBtnMenuOptBtn.TextFontCategory = RetailPlatform.Media.TextCategory.SetupButtonText;
            this.MoreOptBtnMenuOptBtn.TextMargin = 0;
            this.MoreOptBtnMenuOptBtn.TextOpacity = 255;
            this.MoreOptBtnMenuOptBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.MoreOptBtnMenuOptBtn.TextUseParentText = false;
            this.MoreOptBtnMenuOptBtn.Trimming = System.Drawing.StringTrimming.Word;
            // 
            // TouchHereMenuOptBtn
            // 
            this.TouchHereMenuOptBtn.Checked = false;
            this.TouchHereMenuOptBtn.DatabaseKey = "Common.Radio";
            this.TouchHereMenuOptBtn.FontCategory = RetailPlatform.Media.TextCategory.SetupButtonText;
            this.TouchHereMenuOptBtn.Hilighted = false;
            this.TouchHereMenuOptBtn.IdentifierForControl = null;
            this.TouchHereMenuOptBtn.Location = new System.Drawing.Point(215, 496);
            this.TouchHereMenuOptBtn.Name = "TouchHereMenuOptBtn";
            this.TouchHereMenuOptBtn.SecureLogging = false;
            this.TouchHereMenuOptBtn.Size = new System.Drawing.Size(62, 62);
            this.TouchHereMenuOptBtn.StaticContentControl = true;
            this.TouchHereMenuOptBtn.TabIndex = 41;
            this.TouchHereMenuOptBtn.Text = "TouchHereMenuOptBtn";
            this.TouchHereMenuOptBtn.TextAlignLocked = false;
            this.TouchHereMenuOptBtn.TextColorKey = null;
            this.TouchHereMenuOptBtn.TextDatabaseKey = null;
            this.TouchHereMenuOptBtn.TextFontCategory = RetailPlatform.Media.TextCategory.SetupButtonText;
            this.TouchHereMenuOptBtn.TextMargin = 0;
            this.TouchHereMenuOptBtn.TextOpacity = 255;
            this.TouchHereMenuOptBtn.TextTrimming = System.Drawing.StringTrimming.Word;
            this.TouchHereMenuOptBtn.TextUseParentText = false;
            this.TouchHereMenuOptBtn.Trimming = System.Drawing.StringTrimming.Word;

            // 
            // FormSetupMainMenuOptionsXL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(1920, 1080);
            this.Controls.Add(this.TouchHereMenuOptBtn);
            this.Controls.Add(this.MoreOptBtnMenuOptBtn);
            this.Controls.Add(this.MoreOptTabMenuOptBtn);
            this.Controls.Add(this.OriginalKpkMainOptBtn);            
            this.Controls.Add(this.TouchHereMenuOptLb1);
            this.Controls.Add(this.MoreOptBtnMenuOptLbl);
            this.Controls.Add(this.MoreOptTabMenuOptLbl);
            this.Controls.Add(this.OriginalKpkMainOptLbl);
            this.Controls.Add(this.DefaultMainMenuOptViewLbl);            
            this.Name = "FormSetupMainMenuOptionsXL";
            this.Text = "FormSetupThermalOptions";
            this.Controls.SetChildIndex(this.DefaultMainMenuOptViewLbl, 0);
            this.Controls.SetChildIndex(this.OriginalKpkMainOptLbl, 0);
            this.Controls.SetChildIndex(this.MoreOptTabMenuOptLbl, 0);
            this.Controls.SetChildIndex(this.MoreOptBtnMenuOptLbl, 0);
            this.Controls.SetChildIndex(this.TouchHereMenuOptLb1, 0);
            
            this.Controls.SetChildIndex(this.OriginalKpkMainOptBtn, 0);
            this.Controls.SetChildIndex(this.MoreOptTabMenuOptBtn, 0);
            this.Controls.SetChildIndex(this.MoreOptBtnMenuOptBtn, 0);
            this.Controls.SetChildIndex(this.TouchHereMenuOptBtn, 0);
            this.ResumeLayout(false);           
        }

        #endregion
        #region Control Definitions

        private System.ComponentModel.IContainer components;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel DefaultMainMenuOptViewLbl;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel OriginalKpkMainOptLbl;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel MoreOptTabMenuOptLbl;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel MoreOptBtnMenuOptLbl;
        private Velneto.RetailPlatform.Gui.WinForm.TransparentLabel TouchHereMenuOptLb1;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton MoreOptBtnMenuOptBtn;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton MoreOptTabMenuOptBtn;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton OriginalKpkMainOptBtn;
        private Velneto.RetailPlatform.Gui.WinForm.ImageToggleButton TouchHereMenuOptBtn;

        #endregion
        
    }
}
